/*
 * Loads a report definition from the native API for one equipment and report ID: the report name
 * plus the IDs and names of its linked variables. It then builds the report's current content by
 * reading each of those variables. init_info is the only loader; the constructors that take an
 * rpid, set_rpid, and get_content (when valid is false) all go through it, and eqid must already
 * be set when it runs. get_content and setup_v_L_list walk list-format variables recursively into
 * nested value lists. The other methods count and list report IDs, and link variables to this
 * report through a native TRP_LIST.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelReport : IDisposable
    {
        public int eqid = 0;
        public UInt32 rpid = 0;

        public string name = null;
        /// <summary>
        /// Set by init_info on success and cleared on failure; get_content reloads the report while
        /// this is false.
        /// </summary>
        public Boolean valid = false;

        public int v_count;
        public UInt32[] vid_list = null;
        public string[] vname_list = null;

        private Boolean disposed = false;
        

        public PrilavelReport()
        {
            new_up();
        }

        public PrilavelReport(UInt32 rpid)
        {
            init_info(rpid);
            new_up();
        }

        public PrilavelReport(int eqid, UInt32 rpid)
        {
            // eqid is set first because init_info queries with it; the one-argument constructor
            // queries with eqid 0.
            this.eqid = eqid;
            init_info(rpid);
            new_up();
        }

        ~PrilavelReport()
        {
            Dispose();
            PrilavelDebug.OutLogN(65, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(65, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(65, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(65);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(65, ref nc, ref dc, ref fc);
        }

        public void clear()
        {
            name = "";
            Array.Resize(ref vid_list, 0);
            Array.Resize(ref vname_list, 0);
            // valid is not reset, so after clear a report that loaded earlier makes get_content
            // return no variables instead of reloading.
            v_count = 0;
        }

        private int init_info(UInt32 rpid)
        {
            this.rpid = rpid;

            int ret = -1;
            TRP_INFO rpinfo = new TRP_INFO();
            ret = prilavel_api.GemGetRpInfo(eqid, this.rpid, ref rpinfo);
            if (ret >= 0)
            {
                name = Marshal.PtrToStringAnsi(rpinfo.name);
                v_count = rpinfo.v_count;
                // The arrays are replaced only when v_count > 0, so callers should bound loops by
                // v_count, not by the array lengths.
                if (v_count > 0)
                {
                    vid_list = new UInt32[v_count];
                    vname_list = new string[v_count];

                    int[] vid_ptr = new int[v_count];
                    // The native IDs are copied as v_count 32-bit ints and cast to UInt32; the
                    // names arrive as an array of ANSI string pointers.
                    Marshal.Copy(rpinfo.vid, vid_ptr, 0, v_count);
                    IntPtr[] vname_ptr = new IntPtr[v_count];
                    Marshal.Copy(rpinfo.vname, vname_ptr, 0, v_count);

                    for (int i = 0; i < v_count; i++)
                    {
                        vid_list[i] = (UInt32)vid_ptr[i];
                        vname_list[i] = Marshal.PtrToStringAnsi(vname_ptr[i]);
                    }
                }
                prilavel_lib.PrilavelFreeTRP_INFO(ref rpinfo);
                valid = true;
            }
            else
            {
                // On failure, name, v_count and the lists keep their previous values.
                valid = false;
            }
            return ret;
        }

        public int set_rpid(UInt32 rpid)
        {
            return init_info(rpid);
        }

        public int get_content(ref PrilavelRpContent rinfo)
        {
            if (rinfo == null) return -1;
            if (!valid)
            {
                if (init_info(rpid) < 0) return -1;
            }

            // rinfo is reset before it is filled; if a nested list fails, the -1 return leaves
            // rinfo only partly filled.
            rinfo.free();
            rinfo.eqid = eqid;
            rinfo.rpid = rpid;
            rinfo.vid_list = new UInt32[v_count];
            rinfo.vid_count = v_count;
            for (int i=0; i<v_count; ++i)
            {
                EquipmentVariable vinfo = new EquipmentVariable(eqid, vid_list[i]);

                rinfo.vid_list[i] = vinfo.VariableId;                

                // add_v_value returns the index of the new entry, which the nested-list step uses
                // to find it in rinfo.v_list.
                int vidx = rinfo.add_v_value(vinfo.format, vinfo.size, vinfo.value);

                if ((vinfo.format == (int)FormatType.L) && (vinfo.size > 0))
                {
                    int ret = setup_v_L_list(eqid, ref vinfo, ref rinfo.v_list[vidx]);
                    vinfo.Dispose();
                    if (ret < 0)
                    {
                        return -1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Fills v.v_L_list from a list-format variable, depth first. The element count is the
        /// first int at vinfo.nominal, and element j is read as the variable
        /// vinfo.list_vid_list[j]. For example, if an outer list has count 3 and its second element
        /// is a list of 2, both inner values are filled before the third outer element is read. A
        /// negative result from a nested call stops the loop and is returned.
        /// </summary>
        public static int setup_v_L_list(int eqid, ref EquipmentVariable vinfo, ref PrilavelV_Value v)
        {
            int ret = 0;
            int[] L_count_ptr = new int[2];
            Marshal.Copy(vinfo.nominal, L_count_ptr, 0, 1);
            int L_count = L_count_ptr[0];
            v.resize_v_L_list(L_count);
            for (int j = 0; j < L_count; j++)
            {
                EquipmentVariable vlinfo = new EquipmentVariable(eqid, vinfo.list_vid_list[j]);
                v.v_L_list.list[j] = new PrilavelV_Value(vlinfo.VariableId, vlinfo.format, vlinfo.size, vlinfo.value);
                if ((vlinfo.format == (int)FormatType.L) && (vlinfo.size > 0))
                {
                    ret = setup_v_L_list(eqid, ref vlinfo, ref v.v_L_list.list[j]);
                    vlinfo.Dispose();
                    if (ret < 0)
                    {
                        break;
                    }
                }
            }
            return ret;
        }

        //
        // Get List
        //
        public int get_id_count(int eqid)
        {
            this.eqid = eqid;
            return get_id_count();

        }
        public int get_id_count()
        {
            int ret;
            ret = prilavel_api.GemGetRpCount(eqid);
            // An API error and an empty set of reports both come back as 0.
            if (ret < 0) ret = 0;
            return ret;
        }

        public int get_id_list(UInt32[] id_list, string[] name_list, int list_size)
        {
            IntPtr p_rslt;

            p_rslt = new IntPtr();
            int ret = prilavel_api.GemGetRpList(eqid, ref p_rslt);
            if (ret == 0)
            {
                // StoreBIN_DLIST fills the caller's arrays up to list_size, and its result
                // replaces the API status.
                ret = PrilavelIdList.StoreBIN_DLIST(p_rslt, id_list, name_list, list_size);
            }
            return ret;
        }

        //
        // Report linked ot status variable
        //
        public int set_rp_link(int v_count, int[] v_list)
        {
            // The v_count and v_list used below are the parameters, not the report's fields; only
            // rpid comes from this report.
            int sd;
            TRP_DEFINE rp_def = new TRP_DEFINE();

            rp_def.rpid  = this.rpid;
            rp_def.count = v_count;
            if (v_count > 0)
            {
                // Four bytes per ID, so a v_count of 3 allocates 12 bytes.
                rp_def.vid_list = Marshal.AllocCoTaskMem(4 * v_count);
                Marshal.Copy(v_list, 0, rp_def.vid_list, v_count);
            }

            TRP_LIST rp_list = new TRP_LIST();
            rp_list.count = 1;
            IntPtr p_rp_def = Marshal.AllocCoTaskMem(Marshal.SizeOf(rp_def));
            // rp_list.rp_list points to a one-element array of pointers, and its only element
            // points to the marshaled rp_def, which matches count 1.
            IntPtr p_rp     = Marshal.AllocCoTaskMem(Marshal.SizeOf(p_rp_def));
            rp_list.rp_list = p_rp;
            Marshal.StructureToPtr(rp_def, p_rp_def, false);
            Marshal.WriteIntPtr(p_rp, 0, p_rp_def);

            sd = prilavel_api.GemSetRpVLink(eqid, ref rp_list);

            // All three native buffers are released after GemSetRpVLink returns; vid_list stays
            // zero when v_count is 0, so nothing is freed for it.
            if (rp_def.vid_list != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(rp_def.vid_list);
            }
            Marshal.FreeCoTaskMem(p_rp);
            Marshal.FreeCoTaskMem(p_rp_def);
            return sd;
        }
    }
}
