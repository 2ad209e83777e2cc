/*
 * Answers an S7F3 transaction with an S7F4 reply carrying one acknowledge code, then waits until
 * PrilavelEngine reports the reply for that transaction sent. The message and its 34-byte text
 * buffer are fields reused by every call on an instance.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia
{
    public class PrilavelS7F4Response : IDisposable
    {
        public int eqid;
        private DSHMSG prmsg = new DSHMSG();
        private byte[] text_ptr = new byte[34];

        /*-------- Destructor ---------*/
        private bool disposed = false;

        public PrilavelS7F4Response() { new_up(); }
        public PrilavelS7F4Response(int eqid) { this.eqid = eqid; new_up(); }
        ~PrilavelS7F4Response()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(155, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(155, 0);
            }
        }

        /*-------- Constructor -------*/
        private void new_up() { PrilavelDebug.OutLogN(155, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(155); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(155, ref nc, ref dc, ref fc); }

        /*---------- S7F3 -----------*/
        public int response(uint trid, int ackc7)
        {
            // Sets up stream 7, function 4 in prmsg over text_ptr, so each call overwrites the
            // previous message.
            prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 7, 4, 0, text_ptr, 34);
            HSMS.D_PutItem(ref prmsg, 8, ref ackc7, 1);
            int rc = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
            // The send code is returned only after the engine wait for this trid ends.
            PrilavelEngine.wait_rsp_sent(trid);
            return rc;
        }
    }
}
