/*
 * Keeps an rpid with a growing array of uint vids, and reports construction, disposal and
 * finalization to PrilavelDebug under class id 67. add_vid and clear keep count equal to the array
 * length, and Dispose empties the list through clear.
 */
using System;

namespace ObdeLia
{
    public class PrilavelRpVList : IDisposable
    {
        private bool disposed = false;

        public uint rpid;
        /// <summary>
        /// Starts null; the first add_vid or clear creates it, because Array.Resize builds a new
        /// array when it is given null.
        /// </summary>
        public uint[] v_list;
        public int count = 0;

        public PrilavelRpVList()
        {
            new_up();
        }
        public PrilavelRpVList(uint rpid)
        {
            this.rpid = rpid;
            new_up();
        }

        // .....
        // Debugging Code
        // .....
        ~PrilavelRpVList()
        {
            Dispose();
            PrilavelDebug.OutLogN(67, -1);  // delete class
        }
        public void Dispose()
        {
            if (disposed) return;

            clear();
            GC.SuppressFinalize(this);
            disposed = true;
            PrilavelDebug.OutLogN(67, 0);   // delete class
        }
        private void new_up()
        {
            PrilavelDebug.OutLogN(67, 1);  // new class
        }

        /// <summary>
        /// Debugging Code
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(67);
        }

        /// <summary>
        /// Debugging Code
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(67, ref nc, ref dc, ref fc);
        }
        // End Debugging Code

        public void set_rpid(uint rpid)
        {
            this.rpid = rpid;
        }

        public void clear()
        {
            count = 0;
            Array.Resize(ref v_list, 0);
        }
        public void add_vid(uint vid)
        {
            // Each call reallocates and copies the array: adding 5 and then 9 to an empty list
            // gives lengths 1 and then 2, with v_list {5, 9} and count 2.
            Array.Resize(ref v_list, count + 1);
            v_list[count++] = vid;
        }
    }
} // end of namespace
