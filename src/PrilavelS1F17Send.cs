/*
 * Sends S1F17 through GemSendS1F17 with or without a callback. With a callback, send_s1f17 stores
 * the user delegate and upara in a struct, pins it in a GCHandle and passes the handle's pointer
 * to native code. The static handler callback_S1F17 gets that pointer back, calls the user
 * delegate with the onlack value and frees the handle. send_wait passes no callback or saved data.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
  public class PrilavelS1F17Send : IDisposable
  {
    public int eqid = 0;

    private bool disposed = false;

    public PrilavelS1F17Send()
    {
      new_up();
    }
    public PrilavelS1F17Send(int eqid)
    {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelS1F17Send()
    {
      Dispose();
      PrilavelDebug.OutLogN(108, -1);
    }
    public void Dispose()
    {
      if (!disposed)
      {
        GC.SuppressFinalize(this);
        disposed=true;
        PrilavelDebug.OutLogN(108, 0);
      }
    }
    private void new_up()
    {
      PrilavelDebug.OutLogN(108, 1);
    }
    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(108);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return (PrilavelDebug.get_trace_count(108, ref nc, ref dc, ref fc));
    }

    //========= call back parameters

    public struct TS1F17_attr_save
    {
      public uint upara;
      public PrilavelCallback.callback_s1f17 callback;
    }

    //========== S1F17, Request On-line

    public int Send(ref int onlack, PrilavelCallback.callback_s1f17 callback, uint upara)
    {
      return (send_s1f17(ref onlack, callback, upara));
    }

    public int send_s1f17(ref int onlack, PrilavelCallback.callback_s1f17 callback, uint upara)
    {
      TS1F17_attr_save attr = new TS1F17_attr_save();
      attr.callback = callback;
      attr.upara = upara;
      // The handle keeps the boxed struct alive until callback_S1F17 or the failure branch below
      // frees it.
      IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr));
      int ret = prilavel_api.GemSendS1F17(eqid, ref onlack, cback_s1f17, save_ptr);
      // A negative result means the handler will not receive save_ptr, so it is freed here.
      if (ret < 0) GCHandle.FromIntPtr(save_ptr).Free();
      return (ret);
    }

    // == Callback for S1F17
    private static prilavel_api.CallbackS1F17Ptr cback_s1f17 = new prilavel_api.CallbackS1F17Ptr(callback_S1F17);

    static private int callback_S1F17(int eqid, int end_status, ref int onlack, IntPtr save_ptr)
    {
      TS1F17_attr_save attr = (TS1F17_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
      attr.callback(eqid, end_status, ref onlack, attr.upara);

      // Freed after the user delegate returns, so attr stays usable during the call.
      GCHandle.FromIntPtr(save_ptr).Free();
      return (0);
    }

    //========== S1F17, Request On-line

    public int send_wait(ref int onlack)
    {
      // No handle is allocated on this path; onlack is passed by reference to the native call.
      int ret = prilavel_api.GemSendS1F17(eqid, ref onlack, null, IntPtr.Zero);
      return (ret);
    }
  }
}
