/*
 * Builds and sends the S2F50 reply to a host S2F49 for one equipment. response() prepares a stream
 * 2 function 50 message in the reused 1024-byte text_ptr buffer. It fills a native
 * TERCMD_HERR_INFO with the overall hcack and one name/ack pair per parameter, encodes it and
 * sends it as the reply to transaction trid. It then waits until the engine reports the reply sent
 * and frees the native info. Dispose releases nothing and only updates trace tag 129.
 */
using System;

namespace ObdeLia
{
    public class PrilavelS2F50Response : IDisposable
    {
        public int eqid;
        private DSHMSG prmsg = new DSHMSG();
        private Byte[] text_ptr = new Byte[1024];

        private bool disposed = false;

        public PrilavelS2F50Response()
        {
            new_up();
        }

        public PrilavelS2F50Response(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        ~PrilavelS2F50Response()
        {
            this.Dispose();
            PrilavelDebug.OutLogN(129, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(129, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(129, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(129);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(129, ref nc, ref dc, ref fc);
        }

        public int response(uint trid, ref PrilavelRCmdRsp rsp_class)
        {
            prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 2, 50, 0, text_ptr, 1024);
            TERCMD_HERR_INFO rpt_info;
            rpt_info = new TERCMD_HERR_INFO();
            prilavel_lib.PrilavelInitTERCMD_HERR_INFO(ref rpt_info, rsp_class.hcack, rsp_class.count);
            for (int i = 0; i < rsp_class.count; i++)
            {
                // Parameter index i runs from 0 to rsp_class.count - 1, matching the count given
                // to the init call above.
                prilavel_lib.PrilavelPutTERCMD_HERR_PARA(ref rpt_info, i, rsp_class.list[i].cp_name, rsp_class.list[i].cp_ack);
            }
            prilavel_lib.PrilavelMakeS2F49Response(ref rpt_info, ref prmsg, text_ptr, 1024);
            int sts = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
            // Blocks until the engine reports the reply for trid as sent; the native info is
            // released only after that.
            PrilavelEngine.wait_rsp_sent(trid);
            prilavel_lib.PrilavelFreeTERCMD_HERR_INFO(ref rpt_info);
            return sts;
        }
    }
}
