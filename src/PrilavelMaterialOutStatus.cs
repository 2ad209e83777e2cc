/*
 * Carries an integer status together with one slot list under the GEM_MTRLST_COUNT_SN trace slot;
 * Dispose disposes and drops the list, free clears and drops it without disposing, and copy
 * transfers both to another instance.
 */
using System;

namespace ObdeLia
{
    public class PrilavelMaterialOutStatus : IDisposable
    {
        public int status;
        public PrilavelCjCarSlotList car_slot;

        //---- Constructor
        public PrilavelMaterialOutStatus()
        {
            new_up();
        }

        //---- Destructor
        ~PrilavelMaterialOutStatus()
        {
            this.Dispose();
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_MTRLST_COUNT_SN, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
	            if(car_slot != null) car_slot.Dispose();
	            car_slot = null;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_MTRLST_COUNT_SN, 0);
            }
        }
        private bool disposed = false;
        
        //---- new_up
        private void new_up()
        {
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_MTRLST_COUNT_SN, 1);
        }

        //---- for Count
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_MTRLST_COUNT_SN);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_MTRLST_COUNT_SN, ref nc, ref dc, ref fc));
        }
	
	    //------- free
	    public void free()
	    {
	        if(car_slot != null)
	        {
	            // The list is emptied but not disposed, unlike in Dispose.
	            car_slot.clear();
	            car_slot = null;
	        }
	    }

        //---- set status
        public void set_status(int mtrl_status)
        {
            status = mtrl_status;
        }

        //--- copy
        public void copy(ref PrilavelMaterialOutStatus dst)
        {
            // status is copied every time, while the slot ids are copied only when car_slot is
            // set, and then dst.car_slot must already exist because the copy clears it first.
            dst.status = status;
            if(car_slot != null) car_slot.copy(ref dst.car_slot);
        }
    }
}
