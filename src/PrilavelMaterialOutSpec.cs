/*
 * Pairs a source and a destination slot list under the GEM_MTRL_COUNT_SN trace slot. Dispose
 * disposes both lists and drops them, free only clears them and drops the references without
 * disposing, and copy forwards each non-null list to the matching list of the target.
 */
using System;

namespace ObdeLia
{
    public class PrilavelMaterialOutSpec : IDisposable
    {
        public PrilavelCjCarSlotList  src_car_slot;
        public PrilavelCjCarSlotList  dst_car_slot;

        //---- Constructor
        public PrilavelMaterialOutSpec()
        {
            new_up();
        }

        //---- Destructor
        ~PrilavelMaterialOutSpec()
        {
            this.Dispose();
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_MTRL_COUNT_SN, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                // Each list is disposed before its reference is cleared, so the lists log their
                // own Dispose entries as well.
                if(src_car_slot != null) src_car_slot.Dispose();
                src_car_slot = null;
                if(dst_car_slot != null) dst_car_slot.Dispose();
                dst_car_slot = null;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_MTRL_COUNT_SN, 0);
            }
        }
        private bool disposed = false;
        
        //---- new_up
        private void new_up()
        {
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_MTRL_COUNT_SN, 1);
        }

        //---- for Count
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_MTRL_COUNT_SN);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_MTRL_COUNT_SN, ref nc, ref dc, ref fc));
        }
	
	    //------- free
	    public void free()
	    {
	        if(src_car_slot != null)
	        {
	            // clear empties the list without disposing it, unlike Dispose above.
	            src_car_slot.clear();
	            src_car_slot = null;
	        }
	        if(dst_car_slot != null)
	        {
	            dst_car_slot.clear();
	            dst_car_slot = null;
	        }
	    }

        //--- copy
        public void copy(ref PrilavelMaterialOutSpec dst)
        {
            // PrilavelCjCarSlotList.copy clears its target first, so dst.src_car_slot and
            // dst.dst_car_slot must already exist; a null list here leaves the target's list
            // untouched.
            if(src_car_slot != null) src_car_slot.copy(ref dst.src_car_slot);
            if(dst_car_slot != null) dst_car_slot.copy(ref dst.dst_car_slot);
        }
    }
}
