/*
 * Sends the stream 3, function 26 reply for one transaction id. The error list comes from a
 * PrilavelPortActionRsp and is packed into a native TCACT_ERR_INFO, which is encoded into a
 * reusable message buffer. The reply is sent through the engine, and the call waits until that
 * transaction's reply is reported sent.
 */
using System;

namespace ObdeLia
{
  public class CarrierActionResponse : IDisposable
  {
    DSHMSG prmsg = new DSHMSG();
    /// <summary>
    /// The same buffer is reused on every call; 1034 is the size passed to both setup and encoding.
    /// </summary>
    byte[] text_ptr = new byte[1034];
    public int eqid = 0;
    private bool disposed = false;

    //===============================================================================
    // classの構成要素 constructor, destructor
    //===============================================================================
    public CarrierActionResponse()
    {
      new_up();
    }
    public CarrierActionResponse(int eqid)
    {
      this.eqid = eqid;
      new_up();
    }
    ~CarrierActionResponse()
    {
      Dispose();
      PrilavelDebug.OutLogN(135, -1);
    }
    public void Dispose()
    {
      if (!disposed)
      {
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(135, 0);
      }
    }
    private void new_up()
    {
      PrilavelDebug.OutLogN(135, 1);
    }
    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(135);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return (PrilavelDebug.get_trace_count(135, ref nc, ref dc, ref fc));
    }

    //===============================================================================
    //  S3F26送信
    //===============================================================================
    public int response(uint trid, ref PrilavelPortActionRsp rsp_class)
    {
      int ret;
      int i;
      int count;
      TCACT_ERR_INFO rsp;

      prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 3, 26, 0, text_ptr, 1034);
      rsp = new TCACT_ERR_INFO();
      count = rsp_class.count;
      prilavel_lib.PrilavelInitTCACT_ERR_INFO(ref rsp, rsp_class.caack, count);
      // rsp_class.list must hold at least rsp_class.count entries, because each one is read by
      // index.
      for (i=0; i<count; i++)
      {
        prilavel_lib.PrilavelPutTCACT_ERR_INFO(ref rsp, i, rsp_class.list[i].errcode, rsp_class.list[i].errtext);
      }
      prilavel_lib.PrilavelMakeS3F25Response(ref rsp, ref prmsg, text_ptr, 1034);
      ret = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
      // rsp is freed only after the engine reports the reply for trid as sent.
      PrilavelEngine.wait_rsp_sent(trid);
      prilavel_lib.PrilavelFreeTCACT_ERR_INFO(ref rsp);
      return (ret);
    }
  }
}
