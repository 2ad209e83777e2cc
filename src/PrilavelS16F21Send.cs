/*
 * Sends S16F21 through GemSendS16F21, either with a callback (Send or send_S16F21) or with no
 * callback at all (send_wait). The callback path packs the user delegate and upara into a struct
 * and holds it in a GCHandle. The handle's pointer travels through the native layer as save_ptr
 * and comes back to the static cback_s16f21. That handler calls the user delegate and frees the
 * handle; if sending returns a negative value, the handle is freed at once instead.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
  public class PrilavelS16F21Send : IDisposable
  {
    public int eqid = 0;

    private bool disposed = false;

    public PrilavelS16F21Send()
    {
      new_up();
    }
    public PrilavelS16F21Send(int eqid)
    {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelS16F21Send()
    {
      Dispose();
      PrilavelDebug.OutLogN(97, -1);
    }
    public void Dispose()
    {
      if (!disposed)
      {
        GC.SuppressFinalize(this);
        disposed=true;
        PrilavelDebug.OutLogN(97, 0);
      }
    }
    private void new_up()
    {
      PrilavelDebug.OutLogN(97, 1);
    }
    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(97);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return (PrilavelDebug.get_trace_count(97, ref nc, ref dc, ref fc));
    }

    //========= call back parameters

    public struct TS16F21_attr_save
    {
      public IntPtr erinfo;
      public uint upara;
      public PrilavelCallback.callback_s16f21 callback;
    }

    //========== S16F21, Process Job Space Request

    public int Send(ref int prjspace, PrilavelCallback.callback_s16f21 callback, uint upara)
    {
      return (send_S16F21(ref prjspace, callback, upara));
    }

    public int send_S16F21(ref int prjspace, PrilavelCallback.callback_s16f21 callback, uint upara)
    {
      TS16F21_attr_save attr = new TS16F21_attr_save();
      attr.callback = callback;
      attr.upara = upara;
      // Alloc boxes the struct, and the handle keeps the box alive until it is freed.
      IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr));
      int ret = prilavel_api.GemSendS16F21(eqid, ref prjspace, cback_s16f21, save_ptr);
      // On failure no callback will use the handle, so it is released here.
      if (ret < 0) GCHandle.FromIntPtr(save_ptr).Free();

      return (ret);
    }

    // == Callback for S16F21
    private static prilavel_api.CallbackS16F21Ptr cback_s16f21 = new prilavel_api.CallbackS16F21Ptr(callback_S16F21);

    /// <summary>
    /// The user callback is invoked for every end status, and the saved block is then freed.
    /// </summary>
    static private int callback_S16F21(int eqid, int end_status, ref int space, IntPtr save_ptr)
    {
      // Recovers the boxed struct from the pointer given to GemSendS16F21.
      TS16F21_attr_save attr = (TS16F21_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
      attr.callback(eqid, end_status, ref space, attr.upara);

      GCHandle.FromIntPtr(save_ptr).Free();
      return (0);
    }

    //========== S16F21, Process Job Space Request

    public int send_wait(ref int prjspace)
    {
      // With a null callback and a zero pointer no handle is allocated, and the native result is
      // returned as is.
      int ret = prilavel_api.GemSendS16F21(eqid, ref prjspace, null, IntPtr.Zero);
      return (ret);
    }
  }
}
