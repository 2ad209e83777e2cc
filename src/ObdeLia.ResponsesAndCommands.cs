/*
 * Builds and sends host replies for S15F18, S3F18, S1F16, S16F6 and S16F18, decodes incoming S3F25
 * and S7F1 messages into managed objects, and sends S2F49 commands either synchronously or with a
 * completion callback. Each reply class binds a per-instance DSHMSG to its own byte buffer, fills
 * a native info struct through prilavel_lib, encodes it into the message, sends it with
 * PrilavelResponseSxFy, calls PrilavelEngine.wait_rsp_sent for the transaction id and only then
 * frees the struct. Every class reports construction, Dispose and finalization to PrilavelDebug
 * under its own numeric key, passing 1, 0 and -1 respectively. The static reset_count and
 * get_trace_count methods reset and read back those per-key counters.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;
using System.Runtime.InteropServices;

namespace ObdeLia {
	/* Host S15F18 Response */
	public class PrilavelS15F18Response : IDisposable {
		public int eqid;
		/// <summary>
		/// Loop counters are instance fields, so they are shared by every response call made on
		/// this instance.
		/// </summary>
		int	i, j;
		/// <summary>
		/// The message and its 4096-byte text buffer are reused by each call to response;
		/// PrilavelSetupMsgForSend rebinds them every time.
		/// </summary>
		DSHMSG prmsg = default(DSHMSG);
		byte[] text_ptr = new byte[4096];
		private bool disposed = false;

		public PrilavelS15F18Response() {
			new_up();
		}

		public PrilavelS15F18Response(int eqid) {
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS15F18Response() {
			// The finalizer logs -1 after Dispose has logged 0, so a finalized object records both
			// values while an explicitly disposed one records only 0.
			Dispose();
			PrilavelDebug.OutLogN(82, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(82, 0);
			}
		}

		void new_up() {
			PrilavelDebug.OutLogN(82, 1);
		}

		public static void reset_count() {
			PrilavelDebug.reset_trace_count(82);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(82, ref nc, ref dc, ref fc);
		}

		/* Host S15F18 Response */
		public int response(uint trid, ref PrilavelRcpS15F18Rsp rsp_class) {
			// Binds prmsg to text_ptr with stream 15, function 18 before any content is built.
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, (int)15, (int)18, (int)0, text_ptr, (int)text_ptr.Length);

			TRCP_S15F18_INFO s15f18_info_ptr = default(TRCP_S15F18_INFO);
			// The init call takes every count up front; the loops below then fill exactly that
			// many entries.
			prilavel_lib.PrilavelInitTRCP_S15F18_INFO(ref s15f18_info_ptr,rsp_class.q_count,rsp_class.r_count,rsp_class.rcpbody,rsp_class.s_count,rsp_class.rmack,rsp_class.err_count);
			// The single m_secnm block and its attributes are added only when r_count is positive;
			// at zero it is skipped entirely.
			if (rsp_class.r_count > 0) {
				prilavel_lib.PrilavelPutTRCP_S15F18_M_SECNM_INFO(ref s15f18_info_ptr,rsp_class.m_secnm.secnm, rsp_class.m_secnm.attr_count);
				for (j = 0; j < rsp_class.m_secnm.attr_count; j++) {
					prilavel_lib.PrilavelPutTRCP_M_SECNM_ATTR(ref s15f18_info_ptr,rsp_class.m_secnm.attr_list[j].name, rsp_class.m_secnm.attr_list[j].format, rsp_class.m_secnm.attr_list[j].size, rsp_class.m_secnm.attr_list[j].value);
				}
			}
			// Each secnm_list entry is added and then its attributes are put with index i, so the
			// attribute calls always target the section just added.
			for (i = 0; i < rsp_class.s_count; i++) {
				prilavel_lib.PrilavelPutTRCP_S15F18_SECNM_INFO(ref s15f18_info_ptr,rsp_class.secnm_list[i].secnm,rsp_class.secnm_list[i].attr_count);
				for (j = 0; j < rsp_class.secnm_list[i].attr_count; j++) {
					prilavel_lib.PrilavelPutTRCP_SECNM_ATTR(ref s15f18_info_ptr,i,rsp_class.secnm_list[i].attr_list[j].name,rsp_class.secnm_list[i].attr_list[j].format,rsp_class.secnm_list[i].attr_list[j].size,rsp_class.secnm_list[i].attr_list[j].value);
				}
			}
			// The bound is read from the initialized info struct rather than from rsp_class, while
			// the error data is taken from rsp_class.err_list.
			for (i = 0; i < s15f18_info_ptr.err_count; i++) {
				prilavel_lib.PrilavelPutTRCP_S15F18_ERR(ref s15f18_info_ptr,rsp_class.err_list[i].errcode,rsp_class.err_list[i].errtext);
			}

			prilavel_lib.PrilavelMakeS15F17Response(ref s15f18_info_ptr,ref prmsg,text_ptr,text_ptr.Length);

			// The native send result is returned to the caller unchanged, after the wait and the
			// free below have run.
			int res = prilavel_lib.PrilavelResponseSxFy(eqid,trid,ref prmsg, callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent(trid);

			// The info struct is freed only after the response is encoded, sent and waited on.
			prilavel_lib.PrilavelFreeTRCP_S15F18_INFO(ref s15f18_info_ptr);

			return res;
		}
	}

	/// <summary>
	/// Holds one port action (action name, port number, index) plus a growable list of named
	/// parameters, filled by hand, by decoding an S3F25 message, or by copying another instance.
	/// </summary>
	public class PrilavelPortAction : IDisposable {
		public int port;
		public string action;
		public int action_index;
		public int count;
		/// <summary>
		/// Only the first count entries are live; the array can be longer than count after free().
		/// </summary>
		public PrilavelObjPara[] list;
		public int eqid = 0;
		private bool disposed = false;

		public PrilavelPortAction() {
			new_up();
		}

		public PrilavelPortAction(string action,int port) {
			// set_info runs before new_up, and it releases any existing parameters before
			// replacing port and action.
			set_info(action,port);
			new_up();
		}

		public PrilavelPortAction(int eqid) {
			this.eqid = eqid;
			new_up();
		}

		public PrilavelPortAction(int eqid, string action,int port) {
			this.eqid = eqid;
			set_info(action,port);
			new_up();
		}

		~PrilavelPortAction() {
			Dispose();
			PrilavelDebug.OutLogN(45, -1);
		}

		public void Dispose() {
			if (!disposed) {
				// Disposes only the first count parameters, then zeroes count so a later free()
				// touches nothing.
				for (int i = 0; i < count; i++) list[i].Dispose();
				this.count = 0;
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(45, 0);
			}
		}

		void new_up() {
			PrilavelDebug.OutLogN(45, 1);
		}

		public static void reset_count() {
			PrilavelDebug.reset_trace_count(45);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(45, ref nc, ref dc, ref fc);
		}

		public void set_info(string action,int port){
			// free() keeps the array but drops the count; the next add_para shrinks it to count +
			// 1, so after three stale entries the first new one resizes the array to length 1.
			free();
			this.port = port;
			this.action = action;
		}

		void free() {
			// Releases each live parameter but does not resize the array; clear() is the method
			// that empties it.
			for (int i = 0; i < count; i++) list[i].free();
			this.count = 0;
		}

		public void clear() {
			free();
			this.count = 0; 
			// Array.Resize on a null list creates an empty array, so after clear() the list is
			// never null.
			Array.Resize(ref list, 0);
		}

		public void add_para(string pname, string pval) {
			// The value is marshalled to a temporary ANSI buffer that exists only for the duration
			// of the inner add_para call.
			IntPtr buf = Marshal.StringToCoTaskMemAnsi(pval);
			// Uses format 16 and the string's character count as size, so "ABC" gives size 3 with
			// no terminator counted.
			add_para(pname, 16, (int)pval.Length, buf);
			Marshal.FreeCoTaskMem(buf);
		}

		public void add_para(string pname, int pfmt, int psize, IntPtr pval) {
			// Grows the array by exactly one slot per call: with count 2 it is resized to 3, the
			// new entry lands at index 2, and count becomes 3.
			Array.Resize(ref list, count + 1);
			list[count++] = new PrilavelObjPara(pname, pfmt, psize, pval);
		}

		public int decode(ref DSHMSG smsg) {
			// Earlier parameters are released before decoding, so a failed decode still leaves the
			// object with count 0.
			free();

			TPORT_INFO pinfo = default(TPORT_INFO);
			int res = prilavel_lib.PrilavelDecodeS3F25(ref smsg, ref pinfo);
			// On a negative result the method returns immediately, keeping the previous action and
			// port values.
			if (res < 0) return res;

			action = Marshal.PtrToStringAnsi(pinfo.portaction);
			port = pinfo.ptn;
			// pn_list is a native array of pointers; it is copied into managed memory first, then
			// each pointer is read as a TPORT_PARA.
			if (pinfo.pn_count > 0) {
				IntPtr[] ptr_list = new IntPtr[pinfo.pn_count];
				Marshal.Copy(pinfo.pn_list, ptr_list, 0, pinfo.pn_count);
				for (int i = 0; i < pinfo.pn_count; i++) {
					TPORT_PARA para = (TPORT_PARA)Marshal.PtrToStructure(ptr_list[i], typeof(TPORT_PARA));
					add_para(Marshal.PtrToStringAnsi(para.paramname), para.pval_fmt, para.pval_size, para.paramval);
				}
			}

			// A successful decode returns 0 rather than the decoder's own result.
			prilavel_lib.PrilavelFreeTPORT_INFO(ref pinfo);
			return 0;
		}

		public void copy(ref PrilavelPortAction dst) {
			// dst.clear() empties the destination first, so its parameter list ends up exactly as
			// long as this one's count.
			dst.clear();
			dst.eqid = eqid;
			dst.port = port;
			dst.action = action;
			dst.action_index = action_index;
			for (int i = 0; i < count; i++) {
				// Each live parameter is re-added through add_para, which rebuilds dst.count from
				// zero.
				dst.add_para(list[i].name, list[i].format, list[i].size, list[i].value);
			}
		}
	}

	/// <summary>
	/// Holds a process program identifier and length decoded from an S7F1 message.
	/// </summary>
	public class PrilavelPPI : IDisposable {
		public string id;
		public int length;
		private bool disposed = false;

		public PrilavelPPI() {
			new_up();
		}

		~PrilavelPPI() {
			Dispose();
			PrilavelDebug.OutLogN(49, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(49, 0);
			}
		}

		void new_up() {
			PrilavelDebug.OutLogN(49, 1);
		}

		public static void reset_count() {
			PrilavelDebug.reset_trace_count(49);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(49, ref nc, ref dc, ref fc);
		}

		public int decode(ref DSHMSG smsg) {
			TPPINQ_INFO pinfo = default(TPPINQ_INFO);
			int res = prilavel_lib.PrilavelDecodeS7F1(ref smsg, ref pinfo);
			// Fields and native cleanup are touched only when decoding returns 0; on any other
			// result id and length keep their old values.
			if (res == 0) {
				this.id = Marshal.PtrToStringAnsi(pinfo.ppid);
				this.length = pinfo.length;
				prilavel_lib.PrilavelFreePpInqInfo(ref pinfo);
			}

			return res;
		}
	}

	/// <summary>
	/// Sends an S2F49 enhanced remote command built from a private copy of a PrilavelERCmd, with
	/// either a blocking call or a callback on completion.
	/// </summary>
	public class PrilavelS2F49Send : IDisposable {
		[StructLayout(LayoutKind.Sequential)]
		public struct TS2F49_attr_save {
			public uint upara;
			public PrilavelCallback.callback_s2f49 callback;
			public PrilavelRCmdRsp rsp_info;
			public IntPtr erptr;
		}
        
		/// <summary>
		/// The delegate is held in a static field so it stays reachable for the life of the type
		/// and can be called by native code after send returns.
		/// </summary>
		private static prilavel_api.CallbackS2F49Ptr cback_s2f49 = new prilavel_api.CallbackS2F49Ptr(callback_S2F49);

		public PrilavelERCmd cmd_info;

		public int eqid = 0;
		private bool disposed = false;

		public PrilavelS2F49Send() {
			cmd_info = new PrilavelERCmd();
			new_up();
		}

		public PrilavelS2F49Send(ref PrilavelERCmd info) {
			cmd_info = new PrilavelERCmd();
			// The command is copied into a new PrilavelERCmd, so later changes to the caller's
			// info do not affect this sender.
			info.copy(ref cmd_info);
			new_up();
		}

		public PrilavelS2F49Send(int eqid) {
			this.eqid = eqid;
			cmd_info = new PrilavelERCmd();
			new_up();
		}

		public PrilavelS2F49Send(int eqid, ref PrilavelERCmd info) {
			this.eqid = eqid;
			cmd_info = new PrilavelERCmd();
			info.copy(ref cmd_info);
			new_up();
		}

		~PrilavelS2F49Send() {
			Dispose();
			PrilavelDebug.OutLogN(128, -1);
		}

		public void Dispose() {
			if (!disposed) {
				if (cmd_info != null) {
					cmd_info.Dispose();
					cmd_info = null;
				}

				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(128, 0);
			}
		}

		void new_up() {
			PrilavelDebug.OutLogN(128, 1);
		}

		public static void reset_count() {
			PrilavelDebug.reset_trace_count(128);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(128, ref nc, ref dc, ref fc);
		}

		public void set_info(ref PrilavelERCmd info) {
			// Recreates cmd_info when Dispose has nulled it, so the object can be refilled after
			// disposal.
			if (cmd_info == null) cmd_info = new PrilavelERCmd();
			info.copy(ref cmd_info);
		}

		public int send(ref PrilavelRCmdRsp rsp_info, PrilavelCallback.callback_s2f49 callback, uint upara) {
			return send_s2f49(ref rsp_info, callback,upara);
		}

		public int send_s2f49(ref PrilavelRCmdRsp rsp_info, PrilavelCallback.callback_s2f49 callback,uint upara) {
			if (cmd_info == null) return -1;
			if (rsp_info == null) return -1;

			// The response object is emptied before sending, so a failure leaves no stale
			// acknowledgements in it.
			rsp_info.clear();

			int res = 0;
			TS2F49_attr_save sav;
			IntPtr sav_ptr;

			sav = default(TS2F49_attr_save);
			sav.callback = callback;
			// The caller's callback, rsp_info and upara travel inside the boxed struct and are
			// recovered in callback_S2F49.
			sav.rsp_info = rsp_info;
			sav.upara = upara;

			TERCMD_HERR_INFO err_info;
			err_info = default(TERCMD_HERR_INFO);
			// The error block and the save handle are owned by the native send from here. If the
			// send succeeds, callback_S2F49 frees both; if it fails, the code below frees them.
			// Each must be freed exactly once.
			sav.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(err_info));
			Marshal.StructureToPtr(err_info, sav.erptr, false);

			sav_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(sav));

			//S2F49
			TERCMD_INFO info;
			info = default(TERCMD_INFO);
			res = setup_cmd_info(ref info, ref cmd_info);
			if (res >= 0) {
				// The send runs only when every parameter was added; otherwise res stays negative
				// and cleanup below takes over.
				res = prilavel_api.GemSendS2F49(eqid, ref info, sav.erptr, cback_s2f49, sav_ptr);
			}

			// A negative result covers both a setup failure and a rejected send; in either case no
			// callback will free these blocks.
			if (res < 0) {
				Marshal.FreeCoTaskMem(sav.erptr);
				GCHandle.FromIntPtr(sav_ptr).Free();
			}

			// The command info is freed on every path once the send call has returned.
			prilavel_lib.PrilavelFreeTERCMD_INFO(ref info);

			return res;
		}

		static int callback_S2F49(int eqid, int end_status, ref TERCMD_HERR_INFO rsp, IntPtr save_ptr) {
			// Native completion handler for send_s2f49: recovers the saved state, fills rsp_info
			// on success, calls the caller's callback, then releases the error block and the
			// handle.
			TS2F49_attr_save sav;

			sav = (TS2F49_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
			// rsp_info is cleared before use, so on a non-zero end_status the caller's callback
			// receives an empty response.
			sav.rsp_info.clear();

			if (end_status == 0) {
				setup_rsp_info(ref sav.rsp_info, ref rsp);
			}

			// The user callback runs before the handle is freed, so sav and its rsp_info are still
			// valid during the call.
			sav.callback(eqid, end_status, ref sav.rsp_info, sav.upara);

			Marshal.FreeCoTaskMem(sav.erptr);
			GCHandle.FromIntPtr(save_ptr).Free();

			return 0;
		}

		public int send_wait(ref PrilavelRCmdRsp rsp_info) {
			if (cmd_info == null) return -1;
			if (rsp_info == null) return -1;

			rsp_info.clear();

			int res = 0;
			TERCMD_HERR_INFO err_info;
			TERCMD_INFO info;

			err_info = default(TERCMD_HERR_INFO);
			info = default(TERCMD_INFO);
			res = setup_cmd_info(ref info,ref cmd_info);
			if (res >= 0) {
				// Passing a null callback and a zero pointer makes this call fill err_info
				// directly, so the response can be read as soon as it returns.
				res = prilavel_api.GemSendS2F49(eqid, ref info, ref err_info, null, IntPtr.Zero);
				prilavel_lib.PrilavelFreeTERCMD_INFO(ref info);
				// Only a zero result fills rsp_info; a positive or negative one leaves it cleared.
				if (res == 0) {
					setup_rsp_info(ref rsp_info, ref err_info);
				}
			}

			return res;
		}

		/// <summary>
		/// Translates cmd_info into the native TERCMD_INFO, adding exactly one top-level parameter
		/// per list entry, so native parameter index i always matches list index i; it returns the
		/// first negative result, or the last non-negative one.
		/// </summary>
		int setup_cmd_info(ref TERCMD_INFO rinfo, ref PrilavelERCmd cmd_info) {
			int res = 0;
			prilavel_lib.PrilavelInitTERCMD_INFO(ref rinfo, cmd_info.objspec, cmd_info.cmd, cmd_info.count);
			for (int i = 0; i < cmd_info.count; i++) {
				/* normal and cp_para */
				if (cmd_info.list[i].count == 1 && cmd_info.list[i].multi_flag == 0) {
					// A single parameter with multi_flag 0 is added as a plain name and value.
					res = prilavel_lib.PrilavelAddTERCMD_INFO_PARA(ref rinfo, cmd_info.list[i].para_list[0].name, cmd_info.list[i].para_list[0].format, cmd_info.list[i].para_list[0].size, cmd_info.list[i].para_list[0].value);
					if (res < 0) {
						break;
					}
					// Format 0 marks a value whose items are taken from sub_list[i] and attached
					// to parameter i by index.
					if (cmd_info.list[i].para_list[0].format == 0) {
						int lcount = cmd_info.sub_list[i].count;
						for (int j = 0; j < lcount; j++) {
							res = prilavel_lib.PrilavelAddTERCMD_PARA_VAL(ref rinfo, i, j, cmd_info.sub_list[i].data_list[j].format, cmd_info.sub_list[i].data_list[j].size, cmd_info.sub_list[i].data_list[j].value);
							if (res < 0) {
								// This break leaves only the item loop; the check after the
								// branches stops the outer loop as well.
								break;
							}
						}
					}
				}
				/* nested cp_para: a parameter marked multi nests its mlist entries under its name */
				else {
					bool multi = cmd_info.list[i].multi_flag != 0;
					// A multi parameter nests its mlist[i] entries; otherwise list[i] itself, with
					// more than one entry, is nested under its cp_name.
					PrilavelObjParaList nest = multi ? cmd_info.mlist[i] : cmd_info.list[i];
					int lcount = nest.count;
					// The parent entry has format 0, its size set to the nested count and no
					// value; for a list[i] of 3 entries this gives size 3 followed by children at
					// j = 0, 1 and 2.
					res = prilavel_lib.PrilavelAddTERCMD_INFO_PARA(ref rinfo, multi ? cmd_info.list[i].para_list[0].name : cmd_info.list[i].cp_name, 0, lcount, IntPtr.Zero);
					if (res < 0) {
						break;
					}
					for (int j = 0; j < lcount; j++) {
						res = prilavel_lib.PrilavelAddTERCMD_PARA_EXT(ref rinfo, nest.para_list[j].name, j, nest.para_list[j].format, nest.para_list[j].size, nest.para_list[j].value);
						if (res < 0) {
							break;
						}
					}
				}

				// Propagates a failure from either inner loop so no further entries are added.
				if (res < 0) {
					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Copies the acknowledge code and each per-parameter error name and code into rsp_info,
		/// then frees the native error info.
		/// </summary>
		static void setup_rsp_info(ref PrilavelRCmdRsp rsp_info, ref TERCMD_HERR_INFO einfo) {
			rsp_info.hcack = einfo.hcack;
			rsp_info.clear();

			if (einfo.err_count > 0) {
				IntPtr[] ept_list = new IntPtr[einfo.err_count];
				// The names and codes sit in two parallel native arrays of err_count entries,
				// copied into managed arrays and paired by index.
				Marshal.Copy(einfo.cpname_list, ept_list, 0, einfo.err_count);

				int[] epc_list = new int[einfo.err_count];
				Marshal.Copy(einfo.cepack_list, epc_list, 0, einfo.err_count);

				for (int i = 0; i < einfo.err_count; i++) {
					string name = Marshal.PtrToStringAnsi(ept_list[i]);
					rsp_info.add_ack(name, epc_list[i]);
				}
			}
			// The native error info is freed even when err_count is zero.
			prilavel_lib.PrilavelFreeTERCMD_HERR_INFO(ref einfo);
		}
	}

	/// <summary>
	/// Replies to S3F17 with S3F18: a caack code plus an indexed list of error codes and texts.
	/// </summary>
	public class PrilavelS3F18Response : IDisposable {
		public int eqid;
		DSHMSG prmsg = default(DSHMSG);
		/// <summary>
		/// This reply uses a 1034-byte buffer instead of the 4096 bytes used by the other
		/// multi-item replies.
		/// </summary>
		private byte[] text_ptr = new byte[1034];
		private bool disposed = false;

		public PrilavelS3F18Response() {
			new_up();
		}

		public PrilavelS3F18Response(int eqid) {
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS3F18Response() {
			Dispose();
			PrilavelDebug.OutLogN(131, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(131, 0);
			}
		}

		void new_up() {
			PrilavelDebug.OutLogN(131, 1);
		}

		public static void reset_count() {
			PrilavelDebug.reset_trace_count(131);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(131, ref nc, ref dc, ref fc);
		}

		/* Host S3F18 Response */
		public int response(uint trid, ref PrilavelCarActionRsp rsp_class) {
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, (int)3, (int)18, (int)0, text_ptr, (int)text_ptr.Length);

			TCACT_ERR_INFO err_info;
			err_info = default(TCACT_ERR_INFO);
			// rsp_class.count sets both the size given to the init call and the number of entries
			// put below.
			int err_count = rsp_class.count;
			prilavel_lib.PrilavelInitTCACT_ERR_INFO(ref err_info, rsp_class.caack, err_count);
			for (int i = 0; i < err_count; i++) {
				// Entries are put with an explicit index i, unlike the S15F18 and S16 error puts,
				// which take no index.
				prilavel_lib.PrilavelPutTCACT_ERR_INFO(ref err_info, i, rsp_class.list[i].errcode, rsp_class.list[i].errtext);
			}

			prilavel_lib.PrilavelMakeS3F17Response(ref err_info, ref prmsg, text_ptr, text_ptr.Length);

			// The native send result is returned unchanged after the wait and the free below have
			// run.
			int res = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent(trid);

			prilavel_lib.PrilavelFreeTCACT_ERR_INFO(ref err_info);

			return res;
		}
	}

	/// <summary>
	/// Replies to S1F15 with S1F16, whose body is a single acknowledge item, so a 32-byte buffer
	/// suffices.
	/// </summary>
	public class PrilavelS1F16Response : IDisposable {
		public int eqid;
		DSHMSG prmsg = default(DSHMSG);
		private byte[] text_ptr = new byte[32];
		private bool disposed = false;
        
		public PrilavelS1F16Response() {
			new_up();
		}

		public PrilavelS1F16Response(int eqid) {
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS1F16Response() {
			Dispose();
			PrilavelDebug.OutLogN(107, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(107, 0);
			}
		}

		void new_up() {
			PrilavelDebug.OutLogN(107, 1);
		}

		public static void reset_count() {
			PrilavelDebug.reset_trace_count(107);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(107, ref nc, ref dc, ref fc);
		}

		/* Host S1F16 Response */
		public int response(uint trid, int oflack) {
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, (int)1, (int)16, (int)0, text_ptr, (int)text_ptr.Length);

			// Writes one item with format code 8 and count 1, taken from oflack; no native info
			// struct is built, so nothing needs freeing afterwards.
			HSMS.D_PutItem(ref prmsg, 8, ref oflack, 1);

			int res = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent(trid);

			return res;
		}
	}

	/* Host S16F6  Response */
	public class PrilavelS16F6Response : IDisposable {
		/// <summary>
		/// Sends the S16F6 reply: the project id, acka and an error list built from rsp_class.
		/// </summary>
		public int eqid;
		DSHMSG prmsg = default(DSHMSG);
		private byte[] text_ptr = new byte[4096];
		private bool disposed = false;

		public PrilavelS16F6Response() {
			new_up();
		}

		public PrilavelS16F6Response(int eqid) {
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS16F6Response() {
			Dispose();
			PrilavelDebug.OutLogN(102, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(102, 0);
			}
		}

		void new_up() {
			PrilavelDebug.OutLogN(102, 1);
		}

		public static void reset_count() {
			PrilavelDebug.reset_trace_count(102);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(102, ref nc, ref dc, ref fc);
		}

		/* Host S16F6 Response */
		public int response(uint trid, ref PrilavelS16Rsp rsp_class) {
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, (int)16, (int)6, (int)0, text_ptr, (int)text_ptr.Length);

			TPRJ_CMD_ERR_INFO err_info;
			err_info = default(TPRJ_CMD_ERR_INFO);
			// The init call receives the project id, acka and the error count; exactly count error
			// entries follow.
			prilavel_lib.PrilavelInitTPRJ_CMD_ERR_INFO(ref err_info, rsp_class.prjid, rsp_class.acka, rsp_class.count);
			for (int i = 0; i < rsp_class.count; i++) {
				prilavel_lib.PrilavelPutTPRJ_CMD_ERR_INFO(ref err_info, rsp_class.list[i].errcode, rsp_class.list[i].errtext);
			}

			// Encodes the filled error info into prmsg before sending; the info is freed only
			// after the send has been waited on.
			prilavel_lib.PrilavelMakeS16F5Response(ref err_info, ref prmsg, text_ptr, text_ptr.Length);

			int res = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent(trid);

			prilavel_lib.PrilavelFreeTPRJ_CMD_ERR_INFO(ref err_info);

			return res;
		}
	}

	/* Host S16F18 Response */
	public class PrilavelS16F18Response : IDisposable {
		public int eqid;
		DSHMSG prmsg = default(DSHMSG);
		private byte[] text_ptr = new byte[4096];
		private bool disposed = false;

		public PrilavelS16F18Response() {
			new_up();
		}

		public PrilavelS16F18Response(int eqid) {
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS16F18Response() {
			Dispose();
			PrilavelDebug.OutLogN(95, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(95, 0);
			}
		}

		void new_up() {
			PrilavelDebug.OutLogN(95, 1);
		}

		public static void reset_count() {
			PrilavelDebug.reset_trace_count(95);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(95, ref nc, ref dc, ref fc);
		}

		/* Host S16F18 Response */
		public int response(uint trid, PrilavelS16MultiPrjRsp rsp_class) {
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, (int)16, (int)18, (int)0, text_ptr, (int)text_ptr.Length);

			TPRJ_ERR_INFO prjiderr_info = default(TPRJ_ERR_INFO);
			// The project-id count and the error count are both fixed at init; the two loops below
			// must supply exactly that many entries, in that order.
			prilavel_lib.PrilavelInitTPRJ_ERR_INFO(ref prjiderr_info,rsp_class.prj_count,rsp_class.acka, rsp_class.err_count);

			// Every project id is added before any error entry.
			for (int i = 0; i < rsp_class.prj_count; i++) {
				prilavel_lib.PrilavelPutTPRJ_ERR_PRJID(ref prjiderr_info, rsp_class.prj_list[i]);
			}

			// With err_count 0 only acka and the project ids are encoded.
			for (int i = 0; i < rsp_class.err_count; i++) {
				prilavel_lib.PrilavelPutTPRJ_ERR_INFO(ref prjiderr_info, rsp_class.err_list[i].errcode, rsp_class.err_list[i].errtext);
			}

			prilavel_lib.PrilavelMakeS16F17Response(ref prjiderr_info, ref prmsg, text_ptr, text_ptr.Length);

			int res = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent(trid);

			prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref prjiderr_info);

			return res;
		}
	}
}
