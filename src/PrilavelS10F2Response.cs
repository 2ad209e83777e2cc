/*
 * Sends an S10F2 reply holding one ACKC10 item, then blocks until the engine reports it sent.
 * Constructors, Dispose and the finalizer only bump PrilavelDebug counters under trace id 69,
 * which the two static methods clear and read.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;


namespace ObdeLia
{
  public class PrilavelS10F2Response : IDisposable
  {
    public int eqid;

    private DSHMSG prmsg = new DSHMSG();
    byte[] text_ptr = new byte[32];
    bool disposed = false;

    public PrilavelS10F2Response()
    {
      new_up();
    }

    public PrilavelS10F2Response(int eqid)
    {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelS10F2Response()
    {
      Dispose();
      PrilavelDebug.OutLogN(69, -1);
    }

    public void Dispose()
    {
      if(!this.disposed)
      {
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(69, 0);
      }
    }

    private void new_up()
    {
      PrilavelDebug.OutLogN(69, 1);
    }

    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(69); 
    }

    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return PrilavelDebug.get_trace_count(69, ref nc, ref dc, ref fc);
    }

    /// <summary>
    /// Fills the 32-byte text_ptr with stream 10, function 2, adds ackc10 as one item of type 8,
    /// and returns the send result only after wait_rsp_sent(trid) comes back.
    /// </summary>
    public int response(uint trid, int ackc10)
    {
      prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 10, 2, 0, text_ptr, 32); 
      HSMS.D_PutItem(ref prmsg, 8/* C10 */, ref ackc10, 1);  /* ACKC10 */
      int ret_val = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
      PrilavelEngine.wait_rsp_sent(trid);
      return ret_val;
    }
  }
}
