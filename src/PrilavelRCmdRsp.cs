using System;

namespace ObdeLia
{
    /// <summary>
    /// One parameter acknowledgement of a remote command reply: the parameter name and its
    /// CPACK / CEPACK code.
    /// </summary>
    public class PrilavelRCmdAck
    {
        public string cp_name = "";
        public int cp_ack;

        public PrilavelRCmdAck(string cp_name, int cp_ack)
        {
            this.cp_name = cp_name;
            this.cp_ack = cp_ack;
        }
    }

    /// <summary>
    /// Reply to a remote command (S2F42 / S2F50): hcack plus one ack per rejected parameter.
    /// count is the number of filled entries in list.
    /// </summary>
    public class PrilavelRCmdRsp : IDisposable
    {
        public int hcack;
        public int count;
        public PrilavelRCmdAck[] list;

        private bool disposed = false;

        public PrilavelRCmdRsp()
        {
            new_up();
        }

        ~PrilavelRCmdRsp()
        {
            Dispose();
            PrilavelDebug.OutLogN(58, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(58, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(58, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(58);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(58, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Empties the ack list only; hcack is kept, because the S2F49 reply decoder sets hcack
        /// before it clears the list.
        /// </summary>
        public void clear()
        {
            count = 0;
            Array.Resize(ref list, 0);
        }

        /// <summary>
        /// Appends one parameter name and its ack code.
        /// </summary>
        public void add_ack(string cp_name, int cp_ack)
        {
            Array.Resize(ref list, count + 1);
            list[count++] = new PrilavelRCmdAck(cp_name, cp_ack);
        }
    }
}
