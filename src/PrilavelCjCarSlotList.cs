/*
 * Keeps a carrier id and a growable array of integer slot ids whose length slot_count is meant to
 * mirror, and reports each instance to the shared GEM_CJCAR_COUNT_SN trace slot with 1 on
 * construction, 0 on Dispose and -1 on finalization. Ids enter one at a time through add_slotid,
 * in bulk from unmanaged memory through copy_slotid, or from another list through copy, while
 * clear and set_carid empty the array.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	public class PrilavelCjCarSlotList : IDisposable
	{
        public string carid;
        public int    slot_count;
        /// <summary>
        /// Starts null; clear and add_slotid still work on it because Array.Resize creates a new
        /// array when given null.
        /// </summary>
        public int[]  slotid_list;

        //---- Constructor
        public PrilavelCjCarSlotList()
        {
            new_up();
        }
        public PrilavelCjCarSlotList(string carid)
        {
            // set_carid also clears, so this constructor leaves slotid_list as an empty array
            // instead of null.
            set_carid(carid);
            new_up();
        }

        //---- Destructor
        ~PrilavelCjCarSlotList()
        {
            this.Dispose();
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CJCAR_COUNT_SN, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                this.clear();
                // After an explicit Dispose the finalizer is suppressed, so only 0 is logged; an
                // object that is finalized instead logs 0 and then -1.
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CJCAR_COUNT_SN, 0);
            }
        }
        private bool disposed = false;
        
        //---- new_up
        private void new_up()
        {
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CJCAR_COUNT_SN, 1);
        }

        //---- for Count
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_CJCAR_COUNT_SN);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_CJCAR_COUNT_SN, ref nc, ref dc, ref fc));
        }

        //---- clear
        public void clear()
        {
            slot_count = 0;
            Array.Resize(ref this.slotid_list, 0);
        }
        public void set_carid(string carid)
        {
            this.carid = carid;
            this.clear();
        }
        public void add_slotid(int id)
        {
            // Grows by one element per call: with slot_count 2 the array becomes length 3, the id
            // goes to index 2 and slot_count becomes 3.
            Array.Resize(ref this.slotid_list, this.slot_count+1);
            this.slotid_list[this.slot_count++] = id;
        }
        public void copy_slotid(IntPtr srcptr, int count)
        {
            slot_count = count;
            // The old array is replaced; srcptr must point to at least count 32-bit ints, and with
            // count 0 it is never read.
            slotid_list = new int[count];
            if(count > 0)
            {
                int[] workid = new int[count];
                Marshal.Copy(srcptr, workid, 0, count);
                for(int i = 0; i < count; ++i)
                {
                    slotid_list[i] = (int)workid[i];
                }
            }
        }
        //--- copy
        public void copy(ref PrilavelCjCarSlotList dst)
        {
            // dst must be non-null; only the ids are copied, and dst.carid keeps its value.
            dst.clear();
            for(int i = 0; i < slot_count; ++i)
            {
                dst.add_slotid(((int)this.slotid_list[i]));
            }        
        }
	}
}
