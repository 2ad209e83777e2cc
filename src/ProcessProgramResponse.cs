/*
 * Sends the stream 7, function 28 reply for one transaction id. The message is set up with a
 * 32-byte buffer that is reused on every call, and nothing is added to it before it is sent. The
 * call then waits until the engine reports that transaction's reply as sent.
 */
using System;

namespace ObdeLia
{
  public class ProcessProgramResponse : IDisposable
  {
    DSHMSG prmsg = new DSHMSG();
    byte[] text_ptr = new byte[32];
    public int eqid = 0;
    private bool disposed = false;

    //===============================================================================
    // classの構成要素 constructor, destructor
    //===============================================================================
    public ProcessProgramResponse()
    {
      new_up();
    }
    public ProcessProgramResponse(int eqid)
    {
      this.eqid = eqid;
      new_up();
    }
    ~ProcessProgramResponse()
    {
      Dispose();
      PrilavelDebug.OutLogN(185, -1);
    }
    public void Dispose()
    {
      if (!disposed)
      {
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(185, 0);
      }
    }
    private void new_up()
    {
      PrilavelDebug.OutLogN(185, 1);
    }
    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(185);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return (PrilavelDebug.get_trace_count(185, ref nc, ref dc, ref fc));
    }

    //===============================================================================
    //  S7F28送信
    //===============================================================================
    public int response(uint trid)
    {
      int ret;

      prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 7, 28, 0, text_ptr, 32);
      // The send status is returned, but only after the wait on the next line completes.
      ret = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
      PrilavelEngine.wait_rsp_sent(trid);
      return (ret);
    }
  }
}
