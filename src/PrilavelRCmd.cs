/*
 * Models one remote command: a command name, an equipment id and a growing list of named
 * parameters, each of which may carry a list of sub values. Parameters are appended through
 * add_para and add_sub_para, or filled all at once by decode from an S2F41 message through the
 * native library; copy rebuilds the same content in another instance. The arrays list and sub_list
 * grow together, index for index, and count tells how many slots are in use. Construction, Dispose
 * and finalization each report to PrilavelDebug under the one id this class also passes to
 * reset_count and get_trace_count.
 */
using System;
using System.Collections.Generic;

namespace ObdeLia
{
    /* Remote Command List */
    public class PrilavelRCmd
    {
        public string cmd;
        public int count;       /* CPPARA count */
        public PrilavelObjPara[] list;   /* CPPARA List */
        /// <summary>
        /// Parallel to list: slot n holds a PrilavelObjSubPara only when parameter n was added with
        /// format U_LIST, and stays null otherwise.
        /// </summary>
        public PrilavelObjSubPara[] sub_list;

        public int eqid = 0;

        /*-------- Destructor ---------*/
        private bool disposed = false;

        public PrilavelRCmd() { new_up(); }
        public PrilavelRCmd(string cmd) { set_cmd(cmd); new_up(); }
        public PrilavelRCmd(int eqid) { this.eqid = eqid; new_up(); }
        public PrilavelRCmd(int eqid, string cmd)
        { this.eqid = eqid; set_cmd(cmd); new_up(); }

        /// <summary>
        /// Runs only for instances never disposed, since Dispose suppresses finalization; it then
        /// reports -1 after Dispose has reported 0.
        /// </summary>
        ~PrilavelRCmd()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(57, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                // Walks only the first count slots; the null check is needed because non-list
                // parameters have no sub list.
                for (int n = 0; n < count; n++)
                {
                    list[n].Dispose();
                    if (sub_list[n] != null) sub_list[n].Dispose();
                }
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(57, 0);
            }
        }

        /*-------- Constructor -------*/
        private void new_up() { PrilavelDebug.OutLogN(57, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(57); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(57, ref nc, ref dc, ref fc); }

        /************************ Member ***********************/
        public void set_cmd(string cmd)
        {
            // Releases parameter data but leaves count and the arrays as they are, so parameters
            // added earlier stay listed.
            free();
            this.cmd = cmd;
        }
        private void free()
        {
            for (int n = 0; n < count; n++)
            {
                list[n].free();
                if (sub_list[n] != null) sub_list[n].clear();
            }
        }
        public void clear()
        {
            free();
            count = 0;
            // Shrinking both arrays to zero length keeps them in step with count, which add_para
            // relies on when it grows them by one.
            Array.Resize(ref list, 0);
            Array.Resize(ref sub_list, 0);
        }

        /*-------- add_para ------*/
        public void add_para(string pname, int format, int size, System.IntPtr pval)
        {
            Array.Resize(ref list, count + 1);
            Array.Resize(ref sub_list, count + 1);
            list[count] = new PrilavelObjPara(pname, format, size, pval);
            if (format == prilavel_define.U_LIST) sub_list[count] = new PrilavelObjSubPara();
            ++count;
        }
        //-------- 2001.05.30 --------
        public void add_para(string pname, string value)
        {
            if (value == null) value = "";
            // The string is copied to unmanaged memory for the pointer overload and freed straight
            // after. This only works if PrilavelObjPara keeps its own copy of the data.
            IntPtr dst = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value);
            add_para(pname, prilavel_define.U_ASCII, value.Length, dst);
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(dst);
        }

        /*-------- add_sub_para -------*/
        public int add_sub_para(int pos, int format, int size, IntPtr value)
        {
            // The position must name an entry added with format U_LIST, because only those have a
            // sub list object; a position at or past count returns -1 and changes nothing.
            if (pos >= count) return -1;
            sub_list[pos].add(format, size, value);
            return 0;
        }
        public int add_sub_para(int pos, string value)
        {
            if (value == null) value = "";
            IntPtr dst = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(value);
            int rc = add_sub_para(pos, prilavel_define.U_ASCII, value.Length, dst);
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(dst);
            return rc;
        }

        /// <summary>
        /// Returns 0 on success and -1 when the native decoder reports a negative code. Example:
        /// two command parameters where the second is a U_LIST of three values give count 2,
        /// sub_list[0] null and sub_list[1] holding three entries.
        /// </summary>
        public int decode(ref DSHMSG smsg)
        {
            // The decoded parameters replace any the object held.
            clear();
            TRCMD_INFO cmdinfo = new TRCMD_INFO();
            if (prilavel_lib.PrilavelDecodeS2F41(ref smsg, ref cmdinfo) < 0) return -1;
            cmd = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cmdinfo.rcmd);
            // cmdinfo.list points to an array of cp_count pointers, one per parameter structure,
            // so the pointers are copied out before each is marshalled.
            int list_count = cmdinfo.cp_count;
            if (list_count > 0)
            {
                IntPtr[] par_point = new IntPtr[list_count];
                System.Runtime.InteropServices.Marshal.Copy(cmdinfo.list, par_point, 0, list_count);
                for (int n = 0; n < list_count; n++)
                {
                    TRCMD_PARA pinfo = (TRCMD_PARA)
                        System.Runtime.InteropServices.Marshal.PtrToStructure(par_point[n], typeof(TRCMD_PARA));
                    add_para(System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pinfo.cpname),
                        pinfo.cpval_fmt, pinfo.cpval_size, pinfo.cpval);
                    if (pinfo.cpval_fmt == prilavel_define.U_LIST)
                    {
                        // For a U_LIST parameter, cpval_size is the number of sub items and cpval
                        // points to an array of that many structure pointers.
                        int list_sub_count = pinfo.cpval_size;
                        if (list_sub_count > 0)
                        {
                            IntPtr[] sub_par_point = new IntPtr[list_sub_count];
                            System.Runtime.InteropServices.Marshal.Copy(pinfo.cpval, sub_par_point, 0, list_sub_count);
                            for (int i = 0; i < list_sub_count; i++)
                            {
                                TRCMD_PARA spinfo = (TRCMD_PARA)
                                    System.Runtime.InteropServices.Marshal.PtrToStructure(sub_par_point[i], typeof(TRCMD_PARA));
                                // count - 1 is the parameter just appended by add_para above, so
                                // sub values attach to their own list entry.
                                add_sub_para(count - 1, spinfo.cpval_fmt, spinfo.cpval_size, spinfo.cpval);
                            }
                        }
                    }
                }
            }
            prilavel_lib.PrilavelFreeTRCMD_INFO(ref cmdinfo);
            return 0;
        }

        public void copy(ref PrilavelRCmd dst)
        {
            dst.clear();
            dst.eqid = eqid;
            dst.cmd = cmd;
            // count is set before the entries exist; the loop then fills every slot from 0 to
            // count - 1.
            dst.count = count;
            if (count > 0)
            {
                Array.Resize(ref dst.list, count);
                Array.Resize(ref dst.sub_list, count);
                for (int n = 0; n < this.count; n++)
                {
                    // Each value pointer is passed to a new PrilavelObjPara, just as add_para
                    // passes it.
                    dst.list[n] = new PrilavelObjPara(this.list[n].name, this.list[n].format, this.list[n].size, this.list[n].value);
                    if (this.sub_list[n] != null)
                    {
                        dst.sub_list[n] = new PrilavelObjSubPara();
                        // A fresh PrilavelObjSubPara is created first so that copy writes into an
                        // object owned by dst.
                        this.sub_list[n].copy(ref dst.sub_list[n]);
                    }
                }
            }
        }
    }
}
