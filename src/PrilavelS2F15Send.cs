/*
 * Sends S2F15 with a list of variable entries. Callers first fill v_list through clear and
 * add_v_info. Each send copies those entries into the native TV_VALUE_LIST val_list and passes it
 * to GemSendS2F15, either with a callback (send_s2f15, using the same GCHandle scheme as the other
 * senders) or without one (send_wait). The native list is initialised at the start of every send
 * and freed afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
  public class PrilavelS2F15Send : IDisposable
  {
    public PrilavelV_ValueList v_list;
    public int eqid = 0;

    /// <summary>
    /// Reused across sends; PrilavelInitTV_VALUE_LIST prepares it again each time.
    /// </summary>
    private TV_VALUE_LIST val_list = new TV_VALUE_LIST();
    private bool disposed = false;

    public PrilavelS2F15Send()
    {
      v_list = new PrilavelV_ValueList();
      new_up();
    }
    public PrilavelS2F15Send(int eqid)
    {
      this.eqid = eqid;
      v_list = new PrilavelV_ValueList();
      new_up();
    }
    ~PrilavelS2F15Send()
    {
      Dispose();
      PrilavelDebug.OutLogN(112, -1);
    }
    public void Dispose()
    {
      if (!disposed)
      {
        // v_list is null after Dispose, so clear, add_v_info and the send methods cannot be used
        // afterwards.
        if (v_list!=null) { v_list.Dispose(); v_list=null; }
        GC.SuppressFinalize(this);
        disposed=true;
        PrilavelDebug.OutLogN(112, 0);
      }
    }
    private void new_up()
    {
      PrilavelDebug.OutLogN(112, 1);
    }
    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(112);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return (PrilavelDebug.get_trace_count(112, ref nc, ref dc, ref fc));
    }
    //========= variable list

    public void clear()
    {
      v_list.clear();
    }
    /// <summary>
    /// Entries are kept in v_list until clear; nothing is sent until Send or send_wait runs.
    /// </summary>
    public void add_v_info(uint vid, int format, int size, IntPtr value)
    {
      v_list.add_v_info(vid, format, size, value);
    }

    //========= call back parameters

    public struct TS2F15_attr_save
    {
      public IntPtr EacPointer;
      public uint upara;
      public PrilavelCallback.callback_s2f15 callback;
    }

    //========== S2F15, New Equipment Constant Send

    public int Send(ref int eac, PrilavelCallback.callback_s2f15 callback, uint upara)
    {
      return (send_s2f15(ref eac, callback, upara));
    }

    public int send_s2f15(ref int eac, PrilavelCallback.callback_s2f15 callback, uint upara)
    {
      int ret = 0;
      TS2F15_attr_save attr = new TS2F15_attr_save();
      attr.callback = callback;
      attr.upara = upara;
      // Stores the current integer value of eac cast to a pointer, not the address of eac.
      attr.EacPointer = (IntPtr)eac;
      // The saved callback data lives in a GCHandle until the callback frees it, or is freed
      // here if sending fails.
      IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr));

      int num = v_list.count;

      // Sized for all num entries in v_list; with num 0 the message is sent with an empty list.
      prilavel_lib.PrilavelInitTV_VALUE_LIST(ref val_list, num);

      // A failed add stops the loop and returns the error without sending the message.
      for (int i=0; i<num; i++)
      {
        ret = prilavel_lib.PrilavelAddTV_VALUE_LIST(ref val_list,
          v_list.list[i].vid, v_list.list[i].format, v_list.list[i].size,
          v_list.list[i].value);
        if (ret < 0)
        {
          GCHandle.FromIntPtr(save_ptr).Free();
          prilavel_lib.PrilavelFreeTV_VALUE_LIST(ref val_list);
          return (ret);
        }
      }
      ret = prilavel_api.GemSendS2F15(eqid, ref val_list, ref eac, cback_s2f15, save_ptr);
      // The native list is freed after the send whether or not it succeeded; only the handle
      // depends on the result.
      if (ret < 0) GCHandle.FromIntPtr(save_ptr).Free();
      prilavel_lib.PrilavelFreeTV_VALUE_LIST(ref val_list);

      return (ret);
    }

    // == Callback for S2F15
    private static prilavel_api.CallbackS2F15Ptr cback_s2f15 = new prilavel_api.CallbackS2F15Ptr(callback_S2F15);

    static private int callback_S2F15(int eqid, int end_status, ref int eac, IntPtr save_ptr)
    {
      TS2F15_attr_save attr = (TS2F15_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
      attr.callback(eqid, end_status, ref eac, attr.upara);

      GCHandle.FromIntPtr(save_ptr).Free();
      return (0);
    }

    //========== S2F15, New Equipment Constant Send

    public int send_wait(ref int eac)
    {
      int ret = 0;

      int num = v_list.count;
      prilavel_lib.PrilavelInitTV_VALUE_LIST(ref val_list, num);

      for (int i=0; i<num; i++)
      {
        ret = prilavel_lib.PrilavelAddTV_VALUE_LIST(ref val_list,
          v_list.list[i].vid, v_list.list[i].format, v_list.list[i].size,
          v_list.list[i].value);
        if (ret < 0)
        {
          // The list built so far is freed before the error is returned.
          prilavel_lib.PrilavelFreeTV_VALUE_LIST(ref val_list);
          return (ret);
        }
      }
      ret = prilavel_api.GemSendS2F15(eqid, ref val_list, ref eac, null, IntPtr.Zero);
      // On this path the native list is freed only when the send returns ACK_OK.
      if (ret == PrilavelDef.ACK_OK)
      {
        prilavel_lib.PrilavelFreeTV_VALUE_LIST(ref val_list);
      }
      return (ret);
    }
  }
}
