/*
 * Sends an S7F2 reply carrying ppgnt for a transaction ID that was already received. Each call
 * rebuilds the instance's prmsg in its 32-byte text_ptr buffer, so all calls on one instance share
 * that message state. Lifetime events go to trace id 153.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia
{
    public class PrilavelS7F2Response : IDisposable
    {
        public int eqid = 0;
        private DSHMSG prmsg = new DSHMSG();
        private byte[] text_ptr = new byte[32];
        private Boolean disposed = false;
        

        public PrilavelS7F2Response()
        {
            new_up();
        }

        public PrilavelS7F2Response(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        ~PrilavelS7F2Response()
        {
            Dispose();
            PrilavelDebug.OutLogN(153, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(153, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(153, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(153);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(153, ref nc, ref dc, ref fc);
        }

        //
        // From this point, deal with the process with
        // premapped transaction ID.
        //
        public int response(UInt32 trid, int ppgnt)
        {
            // prmsg is set up over text_ptr and its 32-byte length before the single ppgnt item is
            // added.
            prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 7, 2, 0, text_ptr, 32);
            HSMS.D_PutItem(ref prmsg, 8, ref ppgnt, 1);

            int sd = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, ObdeLia.callback_def.cback_rsp);
            // Blocks until PrilavelEngine reports the reply for trid as sent, then returns the
            // status of the send request itself.
            PrilavelEngine.wait_rsp_sent(trid);

            return sd;
        }
    }
}
