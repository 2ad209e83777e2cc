using System;

namespace ObdeLia
{
    /// <summary>
    /// One terminal display message (S10F3): terminal id and a single line of text.
    /// </summary>
    public class PrilavelTermMsg : IDisposable
    {
        public int tid;
        public string text = "";

        private bool disposed = false;

        public PrilavelTermMsg(int tid, string text)
        {
            this.tid = tid;
            // A null text is kept as an empty one, so it can always be sent.
            this.text = (text == null) ? "" : text;
            new_up();
        }

        ~PrilavelTermMsg()
        {
            Dispose();
            PrilavelDebug.OutLogN(171, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(171, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(171, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(171);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(171, ref nc, ref dc, ref fc);
        }
    }
}
