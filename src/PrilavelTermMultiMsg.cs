using System;

namespace ObdeLia
{
    /// <summary>
    /// Multi-block terminal display message (S10F5): terminal id and a list of text lines.
    /// count is the number of filled entries in list.
    /// </summary>
    public class PrilavelTermMultiMsg : IDisposable
    {
        public int tid;
        public int count;
        public string[] list;

        private bool disposed = false;

        public PrilavelTermMultiMsg()
        {
            new_up();
        }

        ~PrilavelTermMultiMsg()
        {
            Dispose();
            PrilavelDebug.OutLogN(172, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                count = 0;
                Array.Resize(ref list, 0);
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(172, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(172, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(172);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(172, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Replaces dst's tid and lines with copies of this message's; dst gets its own array.
        /// A null line is copied as an empty one.
        /// </summary>
        public void copy(ref PrilavelTermMultiMsg dst)
        {
            dst.tid = tid;
            dst.count = 0;
            Array.Resize(ref dst.list, 0);
            for (int i = 0; i < count; i++)
            {
                Array.Resize(ref dst.list, dst.count + 1);
                dst.list[dst.count++] = (list[i] == null) ? "" : list[i];
            }
        }
    }
}
