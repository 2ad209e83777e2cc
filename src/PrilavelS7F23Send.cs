/*
 * Sends an S7F23 built from the formatted process program data in fpp_class, which is either
 * loaded by fppid or copied from a caller's PrilavelFPP. The callback forms of send pass the user
 * callback and upara to native code inside a GCHandle. The static callback_S7F23 recovers them,
 * calls the user callback and frees the handle. send_wait passes neither a callback nor a handle.
 * Each path converts fpp_class to a TFPP_INFO with prepare_set and frees that struct after the
 * native call.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
  public class PrilavelS7F23Send : IDisposable
  {
    public PrilavelFPP fpp_class;

    private IntPtr save_ptr;
    
    /// <summary>
    /// Kept in a static field so the delegate handed to native code stays referenced, and therefore
    /// is not collected, while sends are pending.
    /// </summary>
    private static prilavel_api.CallbackS7F23Ptr cback_s7f23 = new prilavel_api.CallbackS7F23Ptr(callback_S7F23);

    public int eqid = 0;

    private bool disposed = false; 

    /// <summary>
    /// This is held by a GCHandle and passed to native code as upara, so that the static
    /// callback can recover which user callback to call and what value to give it.
    /// </summary>
    public struct TS7F23_para_save
    {
      public uint             upara;
      public PrilavelCallback.callback_s7f23  callback;
    };

    /// <summary>
    /// Because this is a struct, GCHandle.Alloc boxes a copy of it, so changing save after a send
    /// leaves the values a pending callback sees unchanged.
    /// </summary>
    private TS7F23_para_save save=new TS7F23_para_save();

    public PrilavelS7F23Send()
    {
      fpp_class = new PrilavelFPP();
      new_up();
    }

    public PrilavelS7F23Send(ref PrilavelFPP pclass)
    {
      fpp_class = new PrilavelFPP();
      pclass.copy(ref fpp_class);
      new_up();
    }

    public PrilavelS7F23Send(int eqid)
    {
      this.eqid = eqid;
      fpp_class = new PrilavelFPP();
      new_up();
    }

    public PrilavelS7F23Send(int eqid, ref PrilavelFPP pclass)
    {
      this.eqid = eqid;
      fpp_class = new PrilavelFPP();
      pclass.copy(ref fpp_class);
      new_up();
    }
    ~PrilavelS7F23Send()
    {
      Dispose();
      PrilavelDebug.OutLogN(182, -1);
    }

    public void Dispose()
    {
      if(!this.disposed)
      {
        if(this.fpp_class != null) this.fpp_class.Dispose(); 
        this.fpp_class = null;
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(182, 0);
      }
    }

    private void new_up()
    {
      PrilavelDebug.OutLogN(182, 1);
    }

    public void set_ppinfo(ref PrilavelFPP info)
    {
      if (fpp_class == null) fpp_class = new PrilavelFPP();
      info.copy(ref fpp_class);
    }
    public void set_ppinfo(PrilavelFPP info)
    {
      if (fpp_class == null) fpp_class = new PrilavelFPP();
      info.copy(ref fpp_class);
    }

    public int send(string fppid, ref int ackc7, PrilavelCallback.callback_s7f23 callback, uint upara)
    {
      // If the loaded fpp comes back with an empty fppid, the method returns -1 without touching
      // fpp_class. Otherwise its data is copied into fpp_class and the temporary object is
      // disposed.
      PrilavelFPP fpp = new PrilavelFPP(eqid, fppid);
      if(fpp.fppid == "") return -1;
      set_ppinfo(ref fpp);
      fpp.Dispose(); 

      return send_S7F23(ref ackc7, callback, upara);
    }

    public int send(ref int ackc7, PrilavelCallback.callback_s7f23 callback, uint upara)
    {
      return send_S7F23(ref ackc7, callback, upara);
    }

    public int send_S7F23(ref int ackc7, PrilavelCallback.callback_s7f23 callback, uint upara)
    {
      if (fpp_class == null) return -1;

      save.callback = callback;
      save.upara = upara;
      // The handle is allocated before prepare_set, so each failure path below frees it. On
      // success only callback_S7F23 frees it.
      save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(save));

      TFPP_INFO tfpinfo_;
      tfpinfo_ = new TFPP_INFO();

      int ret_val = fpp_class.prepare_set(ref tfpinfo_);
      if (ret_val < 0)
      {
        GCHandle.FromIntPtr(save_ptr).Free();
        return ret_val;
      }

      ret_val = prilavel_api.GemSendS7F23(eqid, ref tfpinfo_, ref ackc7, cback_s7f23, save_ptr);
      prilavel_lib.PrilavelFreeTFPP_INFO(ref tfpinfo_);
      if (ret_val < 0) GCHandle.FromIntPtr(save_ptr).Free();
      return ret_val;
    }

    /// <summary>
    /// Runs when native code completes the send. It casts the handle target back to
    /// TS7F23_para_save, forwards ackc7 by ref and the saved upara to the user callback, then frees
    /// the handle.
    /// </summary>
    static int callback_S7F23(int eqid, int end_status, ref int ackc7, IntPtr save_ptr)
    {
      TS7F23_para_save save_;
      save_=(TS7F23_para_save)GCHandle.FromIntPtr(save_ptr).Target;
      save_.callback(eqid, end_status, ref ackc7, save_.upara);

      GCHandle.FromIntPtr(save_ptr).Free();
      return 0;
    }

    public int send_wait(string fppid, ref int ackc7)
    {
      PrilavelFPP fpp = new PrilavelFPP(eqid, fppid);
      if (fpp.fppid == "") return -1;
      set_ppinfo(ref fpp);
      fpp.Dispose();

      return send_wait(ref ackc7); 
    }

    public int send_wait(ref int ackc7)
    {
      TFPP_INFO tfpinfo_;
      tfpinfo_ = new TFPP_INFO();

      int ret_val = fpp_class.prepare_set(ref tfpinfo_);
      if (ret_val < 0) return ret_val;

      // The null callback and IntPtr.Zero mean no handle is allocated here, so nothing beyond
      // tfpinfo_ needs freeing afterwards.
      ret_val = prilavel_api.GemSendS7F23(eqid, ref tfpinfo_, ref ackc7, null, IntPtr.Zero);
      prilavel_lib.PrilavelFreeTFPP_INFO(ref tfpinfo_);
      return ret_val;
    }
  }
}
