/*
 * Holds one report's values as parallel arrays: VIDs in vid_list (capacity vid_count) and value
 * objects in v_list (count filled). set_rpid fills both from the stored report definition and the
 * current equipment variables. Decoders instead size vid_list themselves and append with set_vid
 * followed by add_v_value. Dispose, free and clear pass down to the values, with trace tag 66.
 */
using System;

namespace ObdeLia
{
    public class PrilavelRpContent : IDisposable
    {
        public uint rpid;
        /// <summary>
        /// add_v_value keeps this at most vid_count; it is also the next free slot in both arrays.
        /// </summary>
        public int count;
        public PrilavelV_Value[] v_list;
        public int vid_count;
        public uint[] vid_list;
        public int eqid = 0;

        private bool disposed = false;

        public PrilavelRpContent()
        {
            new_up();
        }

        public PrilavelRpContent(uint rpid)
        {
            set_rpid(rpid);
            new_up();
        }

        public PrilavelRpContent(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        public PrilavelRpContent(int eqid, uint rpid)
        {
            this.eqid = eqid;
            set_rpid(rpid);
            new_up();
        }

        ~PrilavelRpContent()
        {
            this.Dispose();
            PrilavelDebug.OutLogN(66, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                for (int i = 0; i < count; i++)
                {
                    v_list[i].Dispose();
                }
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(66, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(66, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(66);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(66, ref nc, ref dc, ref fc);
        }

        public void free()
        {
            for (int i = 0; i < count; i++)
            {
                v_list[i].free();
            }
            count = 0;
            Array.Resize<PrilavelV_Value>(ref this.v_list, 0);
        }

        public void clear()
        {
            free();
            vid_count = 0;
            Array.Resize<uint>(ref this.vid_list, 0);
        }

        /// <summary>
        /// Replaces all content. After clear, count is 0, so each add_v_value call pairs with
        /// vid_list[i] at the same index i. List-format values get their children through
        /// PrilavelReport.setup_v_L_list, using the index that add_v_value returned.
        /// </summary>
        public void set_rpid(uint rpid)
        {
            clear();
            this.rpid = rpid;
            PrilavelReport rp = new PrilavelReport(eqid, rpid);
            vid_count = rp.v_count;
            if (vid_count > 0)
            {
                vid_list = new uint[vid_count];
                for (int i = 0; i < vid_count; i++)
                {
                    vid_list[i] = rp.vid_list[i];
                    EquipmentVariable vv = new EquipmentVariable(eqid, vid_list[i]);
                    int sts = add_v_value(vv.format, vv.size, vv.value);
                    if (vv.format == 0 && vv.size > 0)
                    {
                        sts = PrilavelReport.setup_v_L_list(eqid, ref vv, ref v_list[sts]);
                        if (sts < 0) return;
                    }
                    vv.Dispose();
                }
            }
            rp.Dispose();
        }

        /// <summary>
        /// Writes the VID for the next value without advancing count; the following add_v_value
        /// uses it and advances.
        /// </summary>
        public int set_vid(uint vid)
        {
            if (count >= vid_count)
            {
                return -1;
            }
            vid_list[count] = vid;
            return 0;
        }

        /// <summary>
        /// Returns the new value's index, or -1 when full. Example: with vid_count 2, calls return
        /// 0, then 1, then -1. For list format 0 with size n, the value's nested list is pre-sized
        /// to n entries.
        /// </summary>
        public int add_v_value(int format, int size, IntPtr value)
        {
            int rsp = count;
            if (count >= vid_count)
            {
                return -1;
            }
            Array.Resize<PrilavelV_Value>(ref this.v_list, count + 1);
            uint vid = vid_list[count];
            v_list[count] = new PrilavelV_Value(vid, format, size, value);
            if (format == 0 && size > 0)
            {
                v_list[count].resize_v_L_list(size);
            }
            count++;
            return rsp;
        }
    }
}
