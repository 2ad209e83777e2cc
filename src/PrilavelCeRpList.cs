/*
 * Stores a CEID with a list of report ids that grows by one slot per add_rpid. Dispose only
 * empties the list, and the constructors, Dispose and the finalizer update the PrilavelDebug
 * counters under tag 11.
 */
using System;

namespace ObdeLia
{
    public class PrilavelCeRpList : IDisposable
    {
        public uint ceid;
        public int count;
        public uint[] rp_list;

        private bool disposed = false;

        public PrilavelCeRpList()
        {
            new_up();
        }

        public PrilavelCeRpList(uint ceid)
        {
            this.ceid = ceid;
            new_up();
        }

        ~PrilavelCeRpList()
        {
            this.Dispose();
            PrilavelDebug.OutLogN(11, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(11, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(11, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(11);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(11, ref nc, ref dc, ref fc);
        }

        public void set_ceid(uint ceid)
        {
            this.ceid = ceid;
        }

        public void clear()
        {
            count = 0;
            // Resizing to 0 also turns a null rp_list into an empty array.
            Array.Resize<uint>(ref this.rp_list, 0);
        }

        public void add_rpid(uint rpid)
        {
            Array.Resize<uint>(ref this.rp_list, count + 1);
            // count serves as both the write index and the number of stored ids, so the two stay
            // in step.
            this.rp_list[count++] = rpid;
        }
    }
}
