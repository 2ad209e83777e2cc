/*
 * Decodes an S6F11 event report message for one equipment id into managed objects. decode() clears
 * old content, has the native library parse the message, walks the native tree of reports, values
 * and nested list items, and then frees that tree. For each report it builds one PrilavelRpContent
 * through add_rpid and fills it using set_vid followed by add_v_value. Dispose, free and clear
 * pass down to the contained reports. The constructors, Dispose and the finalizer update the
 * PrilavelDebug trace counters under tag 10.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Decoded collection event report: the CEID plus one PrilavelRpContent per report, each sized from
    /// the incoming message rather than the stored report definition.
    /// </summary>
    public class PrilavelCeContent : IDisposable
    {
        public uint ceid;
        /// <summary>
        /// Number of filled entries in rp_list; every loop over reports stops here, not at the
        /// array length.
        /// </summary>
        public int count;
        public PrilavelRpContent[] rp_list;
        public int eqid = 0;

        private bool disposed = false;

        public PrilavelCeContent()
        {
            new_up();
        }

        public PrilavelCeContent(uint ceid)
        {
            set_ceid(ceid);
            new_up();
        }

        public PrilavelCeContent(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        public PrilavelCeContent(int eqid, uint ceid)
        {
            this.eqid = eqid;
            set_ceid(ceid);
            new_up();
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization; a
        /// finalized object logs both a disposal (0) and a finalization (-1).
        /// </summary>
        ~PrilavelCeContent()
        {
            this.Dispose();
            PrilavelDebug.OutLogN(10, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                for (int i = 0; i < count; i++)
                {
                    rp_list[i].Dispose();
                }
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(10, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(10, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(10);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(10, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Releases each report's values but leaves count and rp_list in place; clear() also
        /// empties the list.
        /// </summary>
        public void free()
        {
            for (int i = 0; i < count; i++)
            {
                rp_list[i].free();
            }
        }

        public void clear()
        {
            free();
            count = 0;
            Array.Resize<PrilavelRpContent>(ref this.rp_list, 0);
        }

        public void set_ceid(uint ceid)
        {
            this.ceid = ceid;
        }

        public void add_rpid(uint rpid, int v_count)
        {
            // Grows the array by one slot per call. The eqid constructor skips the stored report
            // lookup, so vid_list is sized from the message's v_count and filled from slot 0.
            Array.Resize<PrilavelRpContent>(ref this.rp_list, count + 1);
            rp_list[count] = new PrilavelRpContent(eqid);
            rp_list[count].rpid = rpid;
            rp_list[count].vid_count = v_count;
            rp_list[count].count = 0;
            rp_list[count].vid_list = new uint[v_count];
            count++;
        }

        public int decode(ref DSHMSG smsg)
        {
            // count must start at 0, because decode_TCE_CONTENT treats rp_list[i] as the report
            // add_rpid just appended.
            clear();
            int rsp;
            TCE_CONTENT info;
            info = new TCE_CONTENT();
            if (prilavel_lib.PrilavelDecodeS6F11(eqid, ref smsg, ref info) < 0) return -1;
            rsp = decode_TCE_CONTENT(ref info);
            prilavel_lib.PrilavelFreeTCE_CONTENT(ref info);
            return rsp;
        }

        public int decode_TCE_CONTENT(ref TCE_CONTENT info)
        {
            int i, j;
            int add_v_rsp = 0;
            int rsp = 0;
            this.ceid = info.ceid;
            PrilavelCE ce = new PrilavelCE(eqid);
            // An event whose CEID the PrilavelCE lookup rejects returns -1 before any report is
            // read.
            rsp = ce.set_ceid(this.ceid);
            if (rsp < 0)
            {
                ce = null;
                return -1;
            }
            int rp_count = info.rp_count;
            if (rp_count > 0)
            {
                Array.Resize<PrilavelRpContent>(ref this.rp_list, rp_count);
                IntPtr[] lk2 = new IntPtr[rp_count];
                // info.rp_list is a native array of rp_count pointers, each to a TRP_CONTENT; they
                // are copied into lk2 and marshalled one by one.
                Marshal.Copy(info.rp_list, lk2, 0, rp_count);
                for (i = 0; i < rp_count; i++)
                {
                    int v_count = 0;
                    TRP_CONTENT ccinfo = (TRP_CONTENT)Marshal.PtrToStructure(lk2[i], typeof(TRP_CONTENT));
                    v_count = ccinfo.v_count;
                    add_rpid(ccinfo.rpid, v_count);
                    if (v_count > 0)
                    {
                        IntPtr[] lk3 = new IntPtr[v_count];
                        Marshal.Copy(ccinfo.v_list, lk3, 0, v_count);
                        for (j = 0; j < v_count; j++)
                        {
                            TV_CONTENT vinfox = (TV_CONTENT)Marshal.PtrToStructure(lk3[j], typeof(TV_CONTENT));
                            IntPtr pdata = PrilavelLib.PtrToFormatData(vinfox.dptr, vinfox.format, vinfox.asize);
                            // set_vid must come first: add_v_value takes the new value's VID from
                            // vid_list[count], the slot set_vid just wrote.
                            rp_list[i].set_vid(vinfox.vid);
                            add_v_rsp = rp_list[i].add_v_value(vinfox.format, vinfox.asize, pdata);
                            Marshal.FreeCoTaskMem(pdata);
                            if (add_v_rsp < 0)
                            {
                                return -1;
                            }
                            // Format 0 with a nonzero size marks a list value; add_v_rsp is the
                            // index just returned, so the nested items go into that value.
                            if (vinfox.format == 0 && vinfox.asize > 0)
                            {
                                rsp = setup_v_L_list(ref vinfox, ref rp_list[i].v_list[add_v_rsp]);
                            }
                            // A failed nested list ends only this report's value loop; the outer
                            // loop continues, and the last rsp is returned.
                            if (rsp < 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            ce.Dispose();
            ce = null;
            return rsp;
        }

        /// <summary>
        /// For a list, vinfox.dptr points to asize pointers to child TV_CONTENT. Example: a
        /// two-item list whose second item is a three-item list gives asize 2 here, and k=1
        /// recurses with asize 3. The first negative rsp from a deeper level breaks the loop and is
        /// returned.
        /// </summary>
        public static int setup_v_L_list(ref TV_CONTENT vinfox, ref PrilavelV_Value v)
        {
            int rsp = 0;
            int asize = vinfox.asize;
            v.resize_v_L_list(asize);
            IntPtr[] lk3 = new IntPtr[asize];
            Marshal.Copy(vinfox.dptr, lk3, 0, asize);
            for (int k = 0; k < asize; k++)
            {
                TV_CONTENT vinfo = (TV_CONTENT)Marshal.PtrToStructure(lk3[k], typeof(TV_CONTENT));
                IntPtr pdata = PrilavelLib.PtrToFormatData(vinfo.dptr, vinfo.format, vinfo.asize);
                v.v_L_list.list[k] = new PrilavelV_Value(vinfo.vid, vinfo.format, vinfo.asize, pdata);
                if (vinfo.format == 0 && vinfo.asize > 0)
                {
                    rsp = setup_v_L_list(ref vinfo, ref v.v_L_list.list[k]);
                    if (rsp < 0)
                    {
                        // Freed here because the break skips the free at the end of the loop body.
                        Marshal.FreeCoTaskMem(pdata);
                        break;
                    }
                }
                Marshal.FreeCoTaskMem(pdata);
            }
            return rsp;
        }
    }
}
