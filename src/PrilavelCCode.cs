/*
 * Keeps C-Code values and their parameters in unmanaged CoTaskMem blocks, and uses them to build
 * and send SECS stream/function messages through prilavel_lib and prilavel_api. PrilavelCCode owns
 * one code buffer and a growable array of PrilavelPPara, and each parameter owns its own value
 * block. The copy methods clear the destination and refill it through PrilavelLib.PtrToFormatData
 * rather than assigning source pointers. The response classes fill a per-instance DSHMSG, send it
 * against the received transaction id and then call PrilavelEngine.wait_rsp_sent.
 * PrilavelS2F41Send turns its PrilavelRCmd into a native TRCMD_INFO and either blocks for the
 * reply or hands a GCHandle to the native layer, which the static callback unpacks and frees.
 */
using System;
using System.Runtime.InteropServices;

using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia
{
  //=========================================================================
  //PUBLIC CLASS :: PrilavelCCode
  //  C-Code 와 C-Code Parameter 값을 관리
  //=========================================================================
  public class PrilavelCCode : IDisposable {
    /// <summary>
    /// Holds a code buffer in unmanaged memory with its format and item count, plus a list of
    /// parameters. Every loop here takes para_count, not para_list.Length, as the number of valid
    /// entries.
    /// </summary>
    public int       para_count;        // Parameter Count
    public PrilavelPPara [] para_list;
    public int       ccode_format;      // C-Code Format
    public int       ccode_size;        // C-Code Size
    /// <summary>
    /// Owned by this instance. The string and pointer constructors and copy allocate it, and free
    /// or Dispose releases it. It stays IntPtr.Zero after the default constructor.
    /// </summary>
    public  IntPtr    ccode = IntPtr.Zero;  // C-Code
    /// <summary>
    /// Set by the string constructor, and by copy only when the format is PRILAVEL_FORMAT.FA. The
    /// pointer constructor leaves it empty.
    /// </summary>
    public  string    a_ccode = "";      // ASCII C-Code
    /// <summary>
    /// Guards Dispose so the buffer and parameters are released once, even when an explicit Dispose
    /// and the finalizer both run.
    /// </summary>
    private bool disposed = false;

    /// <summary>
    /// Starts empty: no code buffer, no parameters, and the format preset to PRILAVEL_FORMAT.FA.
    /// </summary>
    public PrilavelCCode() {
      new_up();
      ccode_format = PRILAVEL_FORMAT.FA;
    }
    public PrilavelCCode(string ccode) {
      new_up();
      ccode_format = PRILAVEL_FORMAT.FA;
      // Size is the character count, so "ABC" gives ccode_size 3. The unmanaged copy made by
      // StringToCoTaskMemAnsi also carries the ANSI terminator.
      ccode_size = ccode.Length;
      a_ccode = ccode;
      this.ccode = Marshal.StringToCoTaskMemAnsi(ccode);
    }
    public PrilavelCCode(int format, int size, IntPtr ccode) {
      new_up();
      ccode_format = format;
      ccode_size = size;
      // Byte length is the per-item size for the format times the item count. For example, an item
      // size of 4 with size 3 gives 12 copied bytes, and 13 are allocated.
      int format_size = HSMS.D_GetItemCodeSize(format) * size;
      this.ccode  = Marshal.AllocCoTaskMem(format_size + 1);
      // Copies through a managed array, so the instance ends up with its own block and does not
      // keep the caller's pointer.
      byte[] manptr = new byte [ format_size ];
      Marshal.Copy(ccode, manptr, 0, format_size);
      Marshal.Copy(manptr, 0, this.ccode, format_size);
    }
    /// <summary>
    /// Runs only when Dispose was never called, because Dispose suppresses finalization. Dispose
    /// logs 0, and this then logs -1.
    /// </summary>
    ~PrilavelCCode() {
      Dispose();
      PrilavelDebug.OutLogN(180, -1);
    }
    public void Dispose() {
      if (!disposed) {
        if (ccode != IntPtr.Zero) Marshal.FreeCoTaskMem(ccode);
        // Disposes each parameter up to para_count. para_count is then zeroed so later loops over
        // the list do nothing.
        for (int i = 0; i < para_count; i++ ) para_list[i].Dispose();
        para_count = 0;
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(180, 0);
      }
    }
    /// <summary>
    /// Shared by every constructor to log 1 under this class's trace number.
    /// </summary>
    private void new_up() {
      PrilavelDebug.OutLogN(180, 1);
    }
    /// <summary>
    /// Returns the object to the default-constructor state. The code pointer is zeroed after the
    /// free, so a later free or Dispose will not release it again. Each parameter's value is
    /// released before the array shrinks to empty.
    /// </summary>
    public void free() {
      if (ccode != IntPtr.Zero) {
        Marshal.FreeCoTaskMem(ccode);
        ccode = IntPtr.Zero;
      }
      for (int i = 0; i < para_count; i++ ) para_list[i].clear();
      ccode_format = PRILAVEL_FORMAT.FA;
      ccode_size   = 0;
      a_ccode      = "";
      para_count = 0;
      Array.Resize(ref para_list, para_count);
    }
    /// <summary>
    /// Same as free. copy calls it to empty the destination first.
    /// </summary>
    public void clear() {
      free();
    }
    /// <summary>
    /// Appends a copy, not the given object, so the caller keeps ownership of para. With para_count
    /// 2, the array grows to length 3, the copy is placed at index 2, and para_count becomes 3.
    /// </summary>
    public void add_para(PrilavelPPara para) {
      Array.Resize(ref para_list, para_count + 1);
      para_list[para_count] = new PrilavelPPara();
      para.copy(ref para_list[para_count]);
      para_count++;
    }
    public void add_para(int format, int size, IntPtr ptr) {
      Array.Resize(ref para_list, para_count + 1);
      // The post-increment stores at the old count and then advances it. The constructor takes the
      // data through set_data.
      para_list[para_count++] = new PrilavelPPara(format, size, ptr);
    }
    public void add_para(string para) {
      // The temporary ANSI copy can be freed at once, because the PrilavelPPara constructor copies the
      // data into its own block.
      IntPtr ptr = Marshal.StringToCoTaskMemAnsi(para);
      add_para(PRILAVEL_FORMAT.FA, para.Length, ptr);
      Marshal.FreeCoTaskMem(ptr);
    }
    /// <summary>
    /// Empties dst first so its previous buffer and parameters are released. It then copies the
    /// format and size, the a_ccode text only for PRILAVEL_FORMAT.FA, and a buffer from
    /// PrilavelLib.PtrToFormatData. Last, it re-adds each parameter by value through add_para. dst
    /// must already exist.
    /// </summary>
    public void copy(ref PrilavelCCode dst) {
      dst.clear();
      dst.ccode_format = ccode_format;
      dst.ccode_size = ccode_size;
      if (ccode_format == PRILAVEL_FORMAT.FA) {
        dst.a_ccode = a_ccode;
      }
      dst.ccode  = PrilavelLib.PtrToFormatData(ccode, ccode_format, ccode_size);
      for (int i = 0; i < para_count; i++) {
        dst.add_para(para_list[i]);
      }
    }
  }
  //=========================================================================
  //PUBLIC CLASS :: PrilavelPPara
  //  C-Code Parameter (Format, Size, Value) 관리
  //      Value 는 비관리 메모리에 보관
  //=========================================================================
  public class PrilavelPPara : IDisposable {
    /// <summary>
    /// One parameter: a format code, an item count and an unmanaged value block owned by this
    /// instance and released by clear or Dispose.
    /// </summary>
    public int    format;    // C-Code Parameter Format
    public int    size;      // C-Code Parameter Size
    public IntPtr value;   // C-Code Parameter Value
    private bool disposed = false;

    /// <summary>
    /// Leaves value at IntPtr.Zero and format and size at 0, so clear has nothing to free.
    /// </summary>
    public PrilavelPPara() {
      new_up();
    }
    /// <summary>
    /// Stores the string as an ANSI CoTaskMem copy, with size set to its character count.
    /// </summary>
    public PrilavelPPara(string val) {
      format = PRILAVEL_FORMAT.FA;
      size = val.Length;
      value = Marshal.StringToCoTaskMemAnsi(val);
      new_up();
    }
    public PrilavelPPara(int format, int size, IntPtr value) {
      set_data(format, size, value);
      new_up();
    }
    ~PrilavelPPara() {
      Dispose();
      PrilavelDebug.OutLogN(181, -1);
    }
    /// <summary>
    /// The release itself happens in clear. The flag keeps a second call from freeing or logging
    /// again.
    /// </summary>
    public void Dispose() {
      if (!disposed) {
        clear();
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(181, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(181, 1);
    }
    /// <summary>
    /// Zeroing the pointer after the free makes repeated clear calls harmless. Format and size drop
    /// to 0.
    /// </summary>
    public void clear() {      // 파라메터를 해제함
      if (value != IntPtr.Zero) {
        Marshal.FreeCoTaskMem(value);
        value = IntPtr.Zero;
      }
      format = size = 0;
    }
    /// <summary>
    /// Stores the pointer returned by PrilavelLib.PtrToFormatData for this format and size, not the
    /// pointer passed in.
    /// </summary>
    public void set_data(int format, int size, IntPtr value) {
      this.format = format;
      this.size = size;
      this.value = PrilavelLib.PtrToFormatData(value, format, size);
    }
    public void set_data(string value) {
      // A null string becomes empty, which gives size 0 and a block holding only the ANSI
      // terminator.
      if (value == null)  value = "";
      format = PRILAVEL_FORMAT.FA;
      size   = value.Length;
      this.value = Marshal.StringToCoTaskMemAnsi(value);
    }
    /// <summary>
    /// dst must already exist. It receives this format and size, and a value that set_data builds
    /// from this object's pointer.
    /// </summary>
    public void copy(ref PrilavelPPara dst) {
      dst.set_data(this.format, this.size, this.value);
    }
  }
  //=========================================================================
  //PUBLIC CLASS :: PrilavelS5F2Response
  //       S5F2 응답 메시지전송
  //=========================================================================
  public class PrilavelS5F2Response : IDisposable {
    // Public member
    public int    eqid  = 0;    // EQ ID
    /// <summary>
    /// The message header and its 32-byte text buffer belong to the instance, so every response
    /// call reuses them.
    /// </summary>
    private DSHMSG  prmsg = new DSHMSG();
    private byte[] text_ptr = new byte[32];
    private bool disposed = false;

    public PrilavelS5F2Response() { new_up(); }
    public PrilavelS5F2Response(int eqid) {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelS5F2Response() {
      Dispose();
      PrilavelDebug.OutLogN(139, -1);
    }
    /// <summary>
    /// Holds nothing unmanaged, so Dispose only stops finalization and logs 0.
    /// </summary>
    public void Dispose() {
      if (!disposed) {
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(139, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(139, 1);
    }
    //--------------------------
    // Trace methods
    //--------------------------
    public static void reset_count() {
      PrilavelDebug.reset_trace_count(139);
    }
    /// <summary>
    /// Reads the counters that PrilavelDebug keeps under this class's number into nc, dc and fc,
    /// and returns PrilavelDebug's result.
    /// </summary>
    public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
      return PrilavelDebug.get_trace_count(139, ref nc, ref dc, ref fc);
    }
    //--------------------------
    // Public methods
    //--------------------------
    public int response(UInt32 trid, int ackc5) {
      // S5F2 Response
      prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 5, 2, 0, text_ptr, 32);
      // The acknowledge code is added after the header has been set up for stream 5, function 2.
      HSMS.D_PutItem(ref prmsg, 8, ref ackc5, 1);   // Binary

      // Sends the reply against the request's transaction id trid. callback_def.cback_rsp is
      // called back with a message, and it frees that message.
      int res = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
      // res is the send's result. Nothing from wait_rsp_sent reaches the caller.
      PrilavelEngine.wait_rsp_sent(trid);
      return res;
    }
  }
  //=========================================================================
  //PUBLIC CLASS :: PrilavelS2F41Send
  //  S2F41 Request Remote Command 실행 클래스
  //=========================================================================
  public class PrilavelS2F41Send : IDisposable {
    /// <summary>
    /// State boxed behind a GCHandle for the asynchronous send. It holds the user callback and
    /// upara, the PrilavelRCmdRsp to fill, and the unmanaged block that receives the error info.
    /// </summary>
    public struct TS2F41_attr_save {
      public UInt32                    upara;
      public PrilavelCallback.callback_s2f41  callback;
      public PrilavelRCmdRsp                rsp_info;
      public IntPtr                    erptr;
    }
    /// <summary>
    /// Kept in a static field so the delegate handed to native code stays reachable. One delegate
    /// serves every send from every instance.
    /// </summary>
    private static  prilavel_api.CallbackS2F41Ptr cback_s2f41 = new prilavel_api.CallbackS2F41Ptr(callback_S2F41);

    // Public member
    public PrilavelRCmd cmd_info;
    public int      eqid   =  0;

    private bool disposed = false;
    
    public PrilavelS2F41Send() {
      cmd_info = new PrilavelRCmd();
      new_up();
    }
    /// <summary>
    /// Takes a copy of info, so later changes to the caller's object do not affect what is sent.
    /// </summary>
    public PrilavelS2F41Send(ref PrilavelRCmd info) {
      cmd_info = new PrilavelRCmd();
      info.copy(ref cmd_info);
      new_up();
    }
    public PrilavelS2F41Send(int eqid) {
      this.eqid  = eqid;
      cmd_info = new PrilavelRCmd();
      new_up();
    }
    public PrilavelS2F41Send(int eqid, ref PrilavelRCmd info) {
      this.eqid  = eqid;
      cmd_info = new PrilavelRCmd();
      info.copy(ref cmd_info);
      new_up();
    }
    ~PrilavelS2F41Send() {
      Dispose();
      PrilavelDebug.OutLogN(120, -1);
    }
    /// <summary>
    /// Disposes the command copy and nulls it. After that, send_s2f41 and send_wait return -1 until
    /// set_info creates a new one.
    /// </summary>
    public void Dispose() {
      if (!disposed) {
        if (cmd_info != null) {
          cmd_info.Dispose();
          cmd_info  = null;
        }
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(120, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(120, 1);
    }
    //--------------------------
    // Trace methods
    //--------------------------
    public static void reset_count() {
      PrilavelDebug.reset_trace_count(120);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
      return PrilavelDebug.get_trace_count(120, ref nc, ref dc, ref fc);
    }
    //--------------------------
    // Public methods
    //--------------------------
    public void set_info(ref PrilavelRCmd info) {
      // Recreates cmd_info if Dispose has nulled it, then copies info into it.
      if (cmd_info == null) cmd_info = new PrilavelRCmd();
      info.copy(ref cmd_info);
    }
    public int send(ref PrilavelRCmdRsp rsp_info, PrilavelCallback.callback_s2f41 callback, UInt32 upara) {
      return send_s2f41(ref rsp_info, callback, upara);
    }
    /// <summary>
    /// Asynchronous send that returns the result of starting the send, while the reply arrives
    /// through callback_S2F41. It returns -1 without sending when cmd_info or rsp_info is null.
    /// rsp_info is cleared first so the callback finds only the new reply.
    /// </summary>
    public int send_s2f41(ref PrilavelRCmdRsp rsp_info, PrilavelCallback.callback_s2f41 callback, UInt32 upara) {
      if (cmd_info == null) return -1;
      if (rsp_info == null) return -1;
      rsp_info.clear();
      int res = 0;

      // Setup callback function save data
      TS2F41_attr_save  save = new TS2F41_attr_save();
      save.callback = callback;
      save.rsp_info = rsp_info;
      save.upara  = upara;
      TRCMD_HERR_INFO err = new TRCMD_HERR_INFO();
      // The error block and a GCHandle to the boxed save struct outlive this call. The native
      // layer carries only the handle's IntPtr back to callback_S2F41, which turns it back into
      // the struct.
      save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(err));
      Marshal.StructureToPtr(err, save.erptr, false);

      // Create the save handle
      IntPtr saveptr = GCHandle.ToIntPtr(GCHandle.Alloc(save));

      // Setup command class
      TRCMD_INFO info = new TRCMD_INFO();
      // Fills the native TRCMD_INFO from cmd_info. A negative result skips the send and is
      // returned.
      res = setup_cmd_info(ref info, ref cmd_info);
      if (res >= 0) {
        err = new TRCMD_HERR_INFO();
        // S2F41 전송
        res = prilavel_api.GemSendS2F41(eqid, ref info, save.erptr, cback_s2f41, saveptr);
        // On a failed send, the error block and the handle are released here. Otherwise
        // callback_S2F41 releases them.
        if (res < 0) {
          Marshal.FreeCoTaskMem(save.erptr);
          GCHandle.FromIntPtr(saveptr).Free();
        }
      }
      // Released after the call on every path, including a failed setup.
      prilavel_lib.PrilavelFreeTRCMD_INFO(ref info);
      return res;
    }

    /// <summary>
    /// Called by the native layer with the handle passed as save_ptr. It fills rsp_info only when
    /// end_status is 0, but it calls the user callback with end_status in either case. It then
    /// frees the error block and the handle, so each handle serves one reply.
    /// </summary>
    static int callback_S2F41(int eqid, int end_status, ref TRCMD_HERR_INFO rsp, IntPtr save_ptr) {
      TS2F41_attr_save save = (TS2F41_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
      if (end_status == 0) {
        setup_rsp_info(ref save.rsp_info, ref rsp);
      }
      save.callback(eqid, end_status, ref save.rsp_info, save.upara);
      Marshal.FreeCoTaskMem(save.erptr);
      GCHandle.FromIntPtr(save_ptr).Free();
      return 0;
    }

    /// <summary>
    /// Blocking variant: passes no callback and a zero handle, and lets GemSendS2F41 write the
    /// reply into err. That reply is copied into rsp_info only when the result is 0. Returns -1
    /// when cmd_info or rsp_info is null.
    /// </summary>
    public int send_wait(ref PrilavelRCmdRsp rsp_info) {
      if (cmd_info == null) return -1;
      if (rsp_info == null) return -1;
      rsp_info.clear();
      int res = 0;
      TRCMD_HERR_INFO err = new TRCMD_HERR_INFO();
      
      // Setup command class
      TRCMD_INFO info = new TRCMD_INFO();
      res = setup_cmd_info(ref info, ref cmd_info);
      if (res >= 0) {
        err = new TRCMD_HERR_INFO(); 
        // S2F41 전송
        res = prilavel_api.GemSendS2F41(eqid, ref info, ref err, null, IntPtr.Zero);
        prilavel_lib.PrilavelFreeTRCMD_INFO(ref info);
        if (res == 0) {
          setup_rsp_info(ref rsp_info, ref err);
        }
      }
      return res;
    }

    /// <summary>
    /// Starts rinfo from the command name and entry count, then adds each entry. A
    /// PRILAVEL_FORMAT.LIST entry also adds every item of sub_list[i] under index i. The first
    /// negative result stops both loops and is returned, so a failure on entry 2 leaves entries 3
    /// onward unadded.
    /// </summary>
    private int setup_cmd_info(ref TRCMD_INFO rinfo, ref PrilavelRCmd cmd_info) {
      int res = 0;
      prilavel_lib.PrilavelInitTRCMD_INFO(ref rinfo, cmd_info.cmd, cmd_info.count);
      for(int i = 0; i < cmd_info.count; i++) {
        res = prilavel_lib.PrilavelAddTRCMD_INFO(ref rinfo,
                 cmd_info.list[i].name, cmd_info.list[i].format,
                 cmd_info.list[i].size, cmd_info.list[i].value);
        if (res < 0) { break; }
        if (cmd_info.list[i].format == PRILAVEL_FORMAT.LIST) {
          int j, cnt = cmd_info.sub_list[i].count;
          for (j = 0; j < cnt; j++) {
            res = prilavel_lib.PrilavelAddTRCMD_PARA(ref rinfo, i,
                     cmd_info.sub_list[i].list[j].format,
                     cmd_info.sub_list[i].list[j].size, cmd_info.sub_list[i].list[j].value);
            if (res < 0) { break; }
          }
        }
        // Needed because the inner break only leaves the sub-item loop.
        if (res < 0) { break; }
      }
      return res;
    }

    /// <summary>
    /// Copies hcack, then pairs the native name pointers with the ack codes by position. With
    /// err_count 2, it reads two pointers and two ints and calls add_ack twice. The native error
    /// info is freed at the end whatever the count.
    /// </summary>
    private static void setup_rsp_info(ref PrilavelRCmdRsp rsp_info, ref TRCMD_HERR_INFO erlist) {
      rsp_info.hcack = erlist.hcack;
      if (erlist.err_count > 0) {
        IntPtr[] ip_list = new IntPtr[erlist.err_count];
        Marshal.Copy(erlist.cpname_list, ip_list, 0, erlist.err_count);
        int[] ack_list = new int[erlist.err_count];
        Marshal.Copy(erlist.cpack_list, ack_list, 0, erlist.err_count);
        for (int i = 0; i < erlist.err_count; i++) {
          // Each name is read as a null-terminated ANSI string.
          string name = Marshal.PtrToStringAnsi(ip_list[i]);
          rsp_info.add_ack(name, ack_list[i]);
        }
      }
      prilavel_lib.PrilavelFreeTRCMD_HERR_INFO(ref erlist);
    }
  }
  //=========================================================================
  //PUBLIC CLASS :: PrilavelS16F16Response
  //       S16F16 Response
  //=========================================================================
  public class PrilavelS16F16Response : IDisposable {
    // Public member
    public int    eqid = 0;
    /// <summary>
    /// The header and 4096-byte text buffer are reused across calls. The same length goes to both
    /// the setup call and the build call.
    /// </summary>
    private DSHMSG  prmsg = new DSHMSG();
    private byte[] text_ptr = new byte[4096];

    private bool disposed = false;

    public PrilavelS16F16Response() { new_up(); }
    public PrilavelS16F16Response(int eqid) {
      this.eqid = eqid;
      new_up();
    }
    ~PrilavelS16F16Response() {
      Dispose();
      PrilavelDebug.OutLogN(93, -1);
    }
    public void Dispose() {
      if (!disposed) {
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(93, 0);
      }
    }
    private void new_up() {
      PrilavelDebug.OutLogN(93, 1);
    }
    //--------------------------
    // Trace methods
    //--------------------------
    public static void reset_count() {
      PrilavelDebug.reset_trace_count(93);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
      return PrilavelDebug.get_trace_count(93, ref nc, ref dc, ref fc);
    }

    //--------------------------
    // Public methods
    //--------------------------
    public int response(UInt32 trid, ref PrilavelS16MultiPrjRsp rsp_class) {
      // S16F15 Response
      prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 16, 16, 0, text_ptr, 4096);
      // The native error structure is initialized with acka and both counts. It then receives each
      // project id and each code and text pair in list order.
      TPRJ_ERR_INFO cprjob_err = new TPRJ_ERR_INFO();

      prilavel_lib.PrilavelInitTPRJ_ERR_INFO(ref cprjob_err, rsp_class.prj_count,
                                                  rsp_class.acka,
                                                  rsp_class.err_count);
      for (int i = 0; i < rsp_class.prj_count; i++) {
        prilavel_lib.PrilavelPutTPRJ_ERR_PRJID(ref cprjob_err, rsp_class.prj_list[i]);
      }
      for (int i = 0; i < rsp_class.err_count; i++) {
        prilavel_lib.PrilavelPutTPRJ_ERR_INFO(ref cprjob_err, rsp_class.err_list[i].errcode,
                                                   rsp_class.err_list[i].errtext);
      }
      // Writes the prepared structure into prmsg within the 4096-byte buffer before the send.
      prilavel_lib.PrilavelMakeS16F15Response(ref cprjob_err, ref prmsg, text_ptr, 4096);

      int res = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
      PrilavelEngine.wait_rsp_sent(trid);

      // Freed only after wait_rsp_sent has returned.
      prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref cprjob_err);

      return res;
    }
  }
  //=========================================================================
  //PUBLIC CLASS :: callback_def
  //  응답 메시지 전송 Callback 정의
  //=========================================================================
  public class callback_def {
    /// <summary>
    /// The native layer calls this for a sent response with the message, and it releases that
    /// message through PrilavelFreeMsg and returns 0.
    /// </summary>
    public static int callback(int eqid, ref DSHMSG rmsg) {
      prilavel_lib.PrilavelFreeMsg(ref rmsg);
      return 0;
    }
    /// <summary>
    /// One static delegate shared by every response class here, so it stays reachable for the
    /// native layer.
    /// </summary>
    public static prilavel_api.CallbackSendResponse cback_rsp = new prilavel_api.CallbackSendResponse(callback);
  }
}
