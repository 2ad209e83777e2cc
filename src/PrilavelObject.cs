/*
 * Builds status parameter lists, sends the S2F33 report definition message, and answers with
 * S16F28 and S15F6, all through prilavel_lib and prilavel_api native calls. PrilavelStatusParaList
 * keeps copies of PrilavelStatusPara entries and frees their unmanaged memory on clear.
 * PrilavelS2F33Send collects report ids with their variable ids and turns them into a native
 * TRP_LIST on each send. It either blocks or passes a GCHandle that its static callback frees. The
 * response classes fill a per-instance DSHMSG, send it with callback_def.cback_rsp, call
 * PrilavelEngine.wait_rsp_sent and then release their native error structure.
 */
using System;
using System.Runtime.InteropServices;

using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia
{
  //=========================================================================
  //PUBLIC CLASS :: PrilavelStatusParaList
  //       Status Variable 정의 리스트
  //       Send S1F3
  //=========================================================================
  public class PrilavelStatusParaList : IDisposable {
    // Public member
    public int            count;       // Definied Variable Count
    /// <summary>
    /// count, not para_list.Length, bounds every loop. Entries are copies made by add_para.
    /// </summary>
    public PrilavelStatusPara [] para_list; // Definied Variable Value
    // Private member
    private bool disposed = false;

    public PrilavelStatusParaList() { new_up(); }
    ~PrilavelStatusParaList() {
      Dispose();
      PrilavelDebug.OutLogN(165, -1);
    }
    /// <summary>
    /// Disposes each entry up to count, then zeroes count so no loop reaches those entries again.
    /// </summary>
    public void Dispose() {
      if (!disposed) {
        for (int i = 0; i < count; i++) para_list[i].Dispose();
        count = 0;
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(165, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(165, 1);
    }
    //--------------------------
    // Trace methods
    //--------------------------
    public static void reset_count() {
      PrilavelDebug.reset_trace_count(165);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
      return PrilavelDebug.get_trace_count(165, ref nc, ref dc, ref fc);
    }

    //--------------------------
    // Private methods
    //--------------------------
    private void free() {
      // Entries stay in the array. clear empties it afterwards.
      for (int i = 0; i < count; i++)  para_list[i].free(); // Free unmanaged memory
    }
    //--------------------------
    // Public methods
    //--------------------------
    public void clear() {
      free();
      count = 0;
      Array.Resize(ref para_list, 0);
    }
    /// <summary>
    /// Stores a copy made through para.copy, so the caller keeps its own object, and count grows by
    /// one.
    /// </summary>
    public void add_para(PrilavelStatusPara para) {
      Array.Resize(ref para_list, count + 1);
      para_list[count] = new PrilavelStatusPara();
      para.copy(ref para_list[count]);
      count = count + 1;
    }
    public void add_para(int status, int format, int size, IntPtr value) {
      // Builds a temporary entry from the raw values and stores a copy of it through add_para.
      PrilavelStatusPara para = new PrilavelStatusPara(status, format, size, value);
      add_para(para);
    }
    public void copy(ref PrilavelStatusParaList dst) {
      // Clears dst first, so its old entries are freed before this list's entries are copied in.
      dst.clear();
      for (int i = 0; i < count; i++) {
        dst.add_para(para_list[i]);
      }
    }
  }
  //=========================================================================
  //PUBLIC CLASS :: PrilavelS2F33Send
  //        Send S2F33 메시지
  //=========================================================================
  public class PrilavelS2F33Send : IDisposable {
    /// <summary>
    /// One PrilavelRpVList per report id, in the order added. count is the number of valid entries.
    /// </summary>
    public PrilavelRpVList [] list;
    public int eqid   =  0;
    public int count = 0;

    /// <summary>
    /// Boxed behind a GCHandle so the static callback can reach the user callback and upara.
    /// </summary>
    public struct TS2F33_attr_save {
      public UInt32                    upara;
      public PrilavelCallback.callback_s2f33  callback;
    }
    /// <summary>
    /// Static so the delegate given to native code stays reachable. One delegate serves every send.
    /// </summary>
    private static prilavel_api.CallbackS2F33Ptr cback_s2f33 = new prilavel_api.CallbackS2F33Ptr(callback_S2F33);

    /// <summary>
    /// Shared by both send paths. Each send rebuilds it from list and releases it through
    /// PrilavelFreeTRP_LIST after GemSendS2F33 returns.
    /// </summary>
    TRP_LIST trp_list = new TRP_LIST();
    private bool disposed = false;

    public PrilavelS2F33Send () { new_up(); }
    public PrilavelS2F33Send(int eqid) {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelS2F33Send() {
      Dispose();
      PrilavelDebug.OutLogN(117, -1);
    }
    public void Dispose() {
      if (!disposed) {
        // Disposes each report entry and empties the array.
        for (int i = 0; i < count; i++ ) list[i].Dispose();
        Array.Resize(ref list, 0);
        count = 0;
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(117, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(117, 1);
    }
    //--------------------------
    // Trace methods
    //--------------------------
    public static void reset_count() {
      PrilavelDebug.reset_trace_count(117);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
      return PrilavelDebug.get_trace_count(117, ref nc, ref dc, ref fc);
    }
    //--------------------------
    // Public methods
    //--------------------------
    public void clear() {             // 모든 Report 해제
      // Clears each report, then drops them all. add_vid then returns -1 until add_rpid adds a
      // report again.
      for (int i = 0; i < count; i++ ) list[i].clear();
      Array.Resize(ref list, 0);
      count = 0;
    }
    /// <summary>
    /// Appends a report with this id at index count. Variable ids are later added to it through
    /// that index.
    /// </summary>
    public void add_rpid(UInt32 rpid) {
      Array.Resize(ref list, count + 1);
      list[count++] = new PrilavelRpVList(rpid);
    }
    /// <summary>
    /// index is the position from an earlier add_rpid call. With two reports, index 2 returns -1
    /// and adds nothing.
    /// </summary>
    public int add_vid(int index, UInt32 vid) {
      if (index >= count) return -1;
      list[index].add_vid(vid);
      return 0;
    }
    public int send(ref int drack, PrilavelCallback.callback_s2f33 callback, UInt32 upara) {
      return send_s2f33(ref drack, callback, upara);
    }
    /// <summary>
    /// Asynchronous send. The user callback receives end_status, drack and upara through
    /// callback_S2F33.
    /// </summary>
    public int send_s2f33(ref int drack, PrilavelCallback.callback_s2f33 callback, UInt32 upara) {
      // Setup callback function save data
      TS2F33_attr_save  save = new TS2F33_attr_save();
      save.callback = callback;
      save.upara = upara;

      // Create GCHandle
      IntPtr saveptr = GCHandle.ToIntPtr(GCHandle.Alloc(save));

      // Setup report classes
      prilavel_lib.PrilavelInitTRP_LIST(ref trp_list, count);
      // Each report becomes one link at index i with its rpid and vid count, and its vids are
      // appended in order.
      for(int i = 0; i < count; i++) {
        prilavel_lib.PrilavelInitTRP_LINK(ref trp_list, i, list[i].rpid, list[i].count);
        for (int j = 0; j < list[i].count; j++) {
          prilavel_lib.PrilavelAddTRP_LINK(ref trp_list, i, list[i].v_list[j]);
        }
      }
      // Send S2F33
      int res = prilavel_api.GemSendS2F33(eqid, ref trp_list, ref drack, cback_s2f33, saveptr);
      // On success the block must stay alive; freeing it here would leave the callback reading
      // a freed handle.
      if (res < 0) GCHandle.FromIntPtr(saveptr).Free();
      // Released on every path. The callback handle is separate, and callback_S2F33 frees it.
      prilavel_lib.PrilavelFreeTRP_LIST(ref trp_list);
      return res;
    }

    /// <summary>
    /// Unboxes the saved state and passes end_status and drack to the user callback. It then frees
    /// the handle, so each handle serves one reply.
    /// </summary>
    static int callback_S2F33(int eqid, int end_status, ref int drack, IntPtr save_ptr) {
      TS2F33_attr_save save = (TS2F33_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
      save.callback(eqid, end_status, ref drack, save.upara);
      GCHandle.FromIntPtr(save_ptr).Free();
      return 0;
    }

    /// <summary>
    /// Blocking variant of send_s2f33. It builds the same TRP_LIST but passes no callback and a
    /// zero handle, with drack handed to GemSendS2F33 by reference.
    /// </summary>
    public int send_wait(ref int drack) {
      // Setup report classes
      prilavel_lib.PrilavelInitTRP_LIST(ref trp_list, count);
      for(int i = 0; i < count; i++) {
        prilavel_lib.PrilavelInitTRP_LINK(ref trp_list, i, list[i].rpid, list[i].count);
        for (int j = 0; j < list[i].count; j++) {
          prilavel_lib.PrilavelAddTRP_LINK(ref trp_list, i, list[i].v_list[j]);
        }
      }
      // Send S2F33
      int res = prilavel_api.GemSendS2F33(eqid, ref trp_list, ref drack, null, IntPtr.Zero);
      prilavel_lib.PrilavelFreeTRP_LIST(ref trp_list);
      return res;
    }
  }
  //=========================================================================
  //PUBLIC CLASS :: PrilavelS16F28Response
  //       S16F28 Response
  //=========================================================================
  public class PrilavelS16F28Response : IDisposable {
    // Public member
    public int    eqid = 0;
    /// <summary>
    /// The header and 4096-byte text buffer are reused across calls.
    /// </summary>
    private DSHMSG  prmsg = new DSHMSG();
    private byte[] text_ptr = new byte[4096];

    private bool disposed = false;

    public PrilavelS16F28Response () { new_up(); }
    public PrilavelS16F28Response(int eqid) {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelS16F28Response() {
      Dispose();
      PrilavelDebug.OutLogN(100, -1);
    }
    public void Dispose() {
      if (!disposed) {
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(100, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(100, 1);
    }
    //--------------------------
    // Trace methods
    //--------------------------
    public static void reset_count() {
      PrilavelDebug.reset_trace_count(100);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
      return PrilavelDebug.get_trace_count(100, ref nc, ref dc, ref fc);
    }
    //--------------------------
    // Public methods
    //--------------------------
    public int response(UInt32 trid, ref PrilavelS16F27Rsp rsp_class) {
      // S16F28 Response
      prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 16, 28, 0, text_ptr, 4096);
      // acka, err_flag, errcode and errtext go straight into the native structure.
      // PrilavelMakeS16F27Response then writes that structure into prmsg.
      TCJ_CMD_ERR_INFO cerr_task = new TCJ_CMD_ERR_INFO();
      prilavel_lib.PrilavelInitTCJ_CMD_ERR_INFO(ref cerr_task, rsp_class.acka, rsp_class.err_flag,
       rsp_class.errcode, rsp_class.errtext);
      prilavel_lib.PrilavelMakeS16F27Response(ref cerr_task, ref prmsg, text_ptr, 4096);

      int res = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
      PrilavelEngine.wait_rsp_sent(trid);

      // Freed only after the send and wait_rsp_sent.
      prilavel_lib.PrilavelFreeTCJ_CMD_ERR_INFO(ref cerr_task);

      return res;
    }
  }
  //=========================================================================
  //PUBLIC CLASS :: PrilavelS15F6Response
  //       S15F6 Response
  //=========================================================================
  public class PrilavelS15F6Response : IDisposable {
    // Public member
    public int    eqid = 0;
    private DSHMSG  prmsg = new DSHMSG();
    /// <summary>
    /// The header and 1026-byte text buffer are reused across calls. The same length goes to both
    /// the setup call and the build call.
    /// </summary>
    private byte[] text_ptr = new byte[1026];

    private bool disposed = false;

    public PrilavelS15F6Response () { new_up(); }
    public PrilavelS15F6Response(int eqid) {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelS15F6Response() {
      Dispose();
      PrilavelDebug.OutLogN(86, -1);
    }
    public void Dispose() {
      if (!disposed) {
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(86, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(86, 1);
    }
    //--------------------------
    // Trace methods
    //--------------------------
    public static void reset_count() {
      PrilavelDebug.reset_trace_count(86);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
      return PrilavelDebug.get_trace_count(86, ref nc, ref dc, ref fc);
    }
    //--------------------------
    // Public methods
    //--------------------------
    public int response(UInt32 trid, ref PrilavelS15Rsp rsp_class) {
      // S15F6 Response
      prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 15, 6, 0, text_ptr, 1026);

      TRCP_ERR_INFO crecipe_err = new TRCP_ERR_INFO();

      // Initialized with rmack and count, then given one code and text pair per list entry, so
      // count 3 adds three pairs.
      prilavel_lib.PrilavelInitTRCP_ERR_INFO(ref crecipe_err, rsp_class.rmack, rsp_class.count);
      for (int i = 0; i < rsp_class.count; i++) {
        prilavel_lib.PrilavelPutTRCP_ERR_INFO(ref crecipe_err, rsp_class.list[i].errcode,
           rsp_class.list[i].errtext);
      }
      prilavel_lib.PrilavelMakeS15F5Response(ref crecipe_err, ref prmsg, text_ptr, 1026);

      int res = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
      // The native structure is freed only after this returns.
      PrilavelEngine.wait_rsp_sent(trid);

      prilavel_lib.PrilavelFreeTRCP_ERR_INFO(ref crecipe_err);

      return res;
    }
  }
  //-----------------------
  // Class :: PrilavelLog
  //-----------------------
  public class PrilavelLog {
    // Public member
    public string   common_log_file;
  }
}
