/*
 * Keeps a growing array of PrilavelV_Value entries with an equipment id; add_v_info appends one
 * entry and returns its index, clear releases each entry's data and empties the array, and Dispose
 * disposes every entry.
 */
using System;

namespace ObdeLia
{
    public class PrilavelV_ValueList : IDisposable
    {
        public int eqid;
        public int count;
        public PrilavelV_Value[] list;

        private bool disposed = false;

        public PrilavelV_ValueList() { new_up(); }
        public PrilavelV_ValueList(int eqid) { this.eqid = eqid; new_up(); }
        ~PrilavelV_ValueList()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(178, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                for (int n = 0; n < count; n++) list[n].Dispose();
                count = 0;
                Array.Resize(ref list, 0);
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(178, 0);
            }
        }
        private void new_up() { PrilavelDebug.OutLogN(178, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(178); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(178, ref nc, ref dc, ref fc); }

        /******************* Member ********************/
        public void clear()
        {
            // Only each entry's data block is freed here; nested lists inside entries are left to
            // Dispose.
            for (int n = 0; n < count; n++) list[n].free();
            count = 0;
            Array.Resize(ref list, 0);
        }

        public int add_v_info(uint vid, int format, int size, IntPtr value)
        {
            Array.Resize(ref list, count + 1);
            // Returns the new entry's index: on an empty list, count becomes 1 and 0 is returned.
            list[count++] = new PrilavelV_Value(vid, format, size, value);
            return count - 1;
        }
    }
}
