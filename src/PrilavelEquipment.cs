/*
 * Wraps one equipment instance, identified by eqid, around the native Gem library. start sets it
 * up from a config file and registers the receive queue, stop terminates it, and most instance
 * calls forward to native functions with eqid. Received messages are drained on a background
 * thread that polls the native queue and passes each one to the handler given to start_poll. The
 * asynchronous enable, disable and send calls pass the caller's delegate through a GCHandle to
 * static callbacks that call it and free the handle. Static helpers check backup files and keep
 * the latest result in shared static fields.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;
using System.Runtime.InteropServices;

namespace ObdeLia {
	public class PrilavelEquipment: IDisposable {
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetVbPtr@4", CharSet = CharSet.Ansi)]
        public static extern IntPtr PrilavelGetVbPtr(ref DSHMSG ptr);

        public int eqid = 0;
        public string config_file = "";
        public int bkup_flag = 1;
        public bool activated = false;
        bool disposed = false;
        /// <summary>
        /// Shared by all instances and read by each poll thread after its handler returns;
        /// set_msg_free_mode changes it.
        /// </summary>
        public static bool msg_free_mode = false;
        /// <summary>
        /// Stays zero here and is passed as it is to GemInitSecsMsgReq.
        /// </summary>
        IntPtr ev = (System.IntPtr)0;
        const int Q_F = 0;
        const int count = 100;
        private PrilavelCallback.PrilavelMsgPollEventHandler ev_handler;
        private System.Threading.Thread thread;

        /// <summary>
        /// Kept in static fields so the delegates handed to native code stay reachable and are not
        /// collected while a request is pending.
        /// </summary>
        private static prilavel_api.CallbackDefaultPtr cback_enable = new prilavel_api.CallbackDefaultPtr(callback_enable);
        private static prilavel_api.CallbackDefaultPtr cback_disable = new prilavel_api.CallbackDefaultPtr(callback_disable);
        private static prilavel_api.CallbackSendPrimaryPtrA cback_request = new prilavel_api.CallbackSendPrimaryPtrA(callback_send_request);

        /// <summary>
        /// Held by a GCHandle and handed to the native call as the user pointer; the matching
        /// static callback reads it back, runs the caller's delegate and frees the handle.
        /// </summary>
        public struct TEnable_attr_save {
            public UInt32 upara;
            public PrilavelCallback.callback_enable callback;
        }
        /// <summary>
        /// Plays the same role for disable that TEnable_attr_save plays for enable.
        /// </summary>
        public struct TDisable_attr_save {
            public UInt32 upara;
            public PrilavelCallback.callback_disable callback;
        }
        /// <summary>
        /// rptr is the field passed by ref to GemSendPrimary for the reply pointer. The handle
        /// holds a boxed copy made before that call.
        /// </summary>
        public struct TRequest_attr_save {
            public UInt32 upara;
            public DSHMSG rmsg;
            public PrilavelCallback.callback_send_request callback;
            public IntPtr rptr;
        }

        public PrilavelEquipment() {
            new_up();
        }
        public PrilavelEquipment(string config_file, int restore_bkup) {
            this.config_file = config_file;
            this.bkup_flag = restore_bkup;
            new_up();
        }
        public PrilavelEquipment(int eqid) {
            this.eqid = eqid;
            new_up();
        }
        public PrilavelEquipment(int eqid, string config_file, int restore_bkup) {
            this.eqid = eqid;
            this.config_file = config_file;
            this.bkup_flag = restore_bkup;
            new_up();
        }

        ~PrilavelEquipment() {
            Dispose();
            PrilavelDebug.OutLogN(27, -1);
        }
        /// <summary>
        /// Only sets the flag and logs; it releases no native resource and does not call stop.
        /// </summary>
        public void Dispose() {
            if (disposed == false) {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(27, 0);
            }
        }

        void new_up() {
            PrilavelDebug.OutLogN(27, 1);
        }
        public static void reset_count() {
            PrilavelDebug.reset_trace_count(27);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
            return PrilavelDebug.get_trace_count(27, ref nc, ref dc, ref fc);
        }

		/// <summary>
		/// Returns -1 when no config file is set or when the instance is already activated. When
		/// native setup returns 0, it registers the receive queue through init_pri_msg and marks
		/// the instance activated; any other result reads the native error text from the buffer.
		/// </summary>
		public int start(string err_str)				{
            if (this.config_file == "") {
                return -1;
            }
            err_str = "";
			if (activated == true) {
				err_str = "!! EQ-" + eqid.ToString() + " already activated\n";
				return -1;
			}
            // The native setup writes its error text into this 256-byte buffer, which is freed on
            // both paths after the text has been read.
            IntPtr err_buf = Marshal.AllocCoTaskMem(256);
			int rt = prilavel_api.GemSetupEquipment(this.eqid, config_file, bkup_flag, err_buf);
			if (rt == 0) {
				this.init_pri_msg();
                err_str = "";
				activated = true;
			}
			else {
                err_str = Marshal.PtrToStringAnsi(err_buf);

			}
            Marshal.FreeCoTaskMem(err_buf);

            return rt;
		}
		/// <summary>
		/// Does nothing unless start succeeded. The event monitor for this eqid is stopped before
		/// the equipment is terminated, and then the call blocks for one second.
		/// </summary>
		public void stop()	{
			if (this.activated == true) {
				PrilavelLimit.stop_event_monitor(this.eqid);				prilavel_api.GemTerminateEquipment(this.eqid);
				activated = false;
				System.Threading.Thread.Sleep(1000);
			}
		}
		public int set_reserved_ceid(int index, uint ceid) {
            int rt;
			rt = prilavel_api.GemSetReservedCeid(eqid, index, ceid);
			return(rt);
		}

		public int set_reserved_ecid(int index, uint ecid) {
            int rt;
			rt = prilavel_api.GemSetReservedEcid(eqid, index, ecid);
			return(rt);
		}

		public int set_reserved_svid(int index, uint svid) {
            int rt;
			rt = prilavel_api.GemSetReservedSvid(eqid, index, svid);
			return(rt);
		}

		public int get_comm_state() {
			return prilavel_api.GemGetEqCommState(eqid);
		}

		public int set_S1F13_send(int x) {
			return prilavel_api.GemSetS1F13_SEND(eqid, x);
		}

		public int get_S1F13_send() {
			return prilavel_api.GemGetS1F13_SEND(eqid);
		}

		public int get_HSMS_device() {
			return prilavel_api.GemGetHSMS_DEVICE(eqid);
		}

		/// <summary>
		/// Looks up this equipment's HSMS device number and returns what the HSMS layer's readiness
		/// check reports for it.
		/// </summary>
		public int get_HSMS_selection_state() {
			int device = prilavel_api.GemGetHSMS_DEVICE(eqid);
			return HSMS.D_CheckReady(device);
		}

		public static int get_transaction_id_state(uint trid) {
			return HSMS.D_CheckTridBusy(trid);
		}

		void init_pri_msg() {
			prilavel_api.GemInitSecsMsgReq(eqid, count, ev);
		}
		/// <summary>
		/// Registers stream s, function f on queue Q_F. A negative native result is replaced by s *
		/// 256 + f, so a failure comes back as a positive code; for example s 2 and f 49 give 561.
		/// </summary>
		public int set_pri_msg(int s, int f) {
            int Qx = Q_F;
            int rt;
		rt = prilavel_api.GemRegSecsMsg(eqid, s, f, Qx, 0);
			if (rt < 0) rt = s * 256 + f;
			return rt;
		}

		/// <summary>
		/// The handler is stored before the thread starts because PollThread calls it for every
		/// message. Calling this again replaces both the handler and the thread reference.
		/// </summary>
		public void start_poll(PrilavelCallback.PrilavelMsgPollEventHandler handler) {
            this.ev_handler = handler;
			this.thread = new System.Threading.Thread(this.PollThread);
			this.thread.Start();
		}
		/// <summary>
		/// start_poll must have run first, because thread is set only there; the same holds for
		/// get_state.
		/// </summary>
		public void stop_poll() {
			this.thread.Abort();
		}
		public bool get_state() {            
			return this.thread.IsAlive;
		}
        /// <summary>
        /// Loops until aborted. When the queue count is positive it takes one message, copies its
        /// structure into smsg, calls the handler and then frees the native block; otherwise it
        /// sleeps 5 ms and checks again. The handler gets a ref to the copy while the native memory
        /// is still live, so pointers inside it are valid only during that call.
        /// </summary>
        void PollThread() {
            int en;
            int rt;
			TMSG_QUEUE_INFO base0;
			base0 = new TMSG_QUEUE_INFO();
			DSHMSG	smsg;
			smsg = new DSHMSG();
            try {
                while(true) {
                    en = prilavel_api.GemCheckMsgQueueList(eqid);
                    if (en > 0)	{
                        rt = prilavel_api.GemGetSecsMsgReq(eqid, ref base0);
						smsg = (DSHMSG)Marshal.PtrToStructure(base0.smsg, typeof(DSHMSG));
						this.ev_handler(eqid, base0.trid, ref smsg);
						// The global msg_free_mode picks the free routine: PrilavelFreeMsg releases the
						// message structure, while PrilavelFreeMem frees only the block itself.
						if (msg_free_mode) {
							prilavel_lib.PrilavelFreeMsg(base0.smsg);
						}
						else {
							prilavel_lib.PrilavelFreeMem(base0.smsg);
						}
					}
					else{
						System.Threading.Thread.Sleep(5);
					}
				}
            }
            catch(System.Threading.ThreadAbortException) {
            }
        }
        /// <summary>
        /// The handle keeps the boxed save alive until callback_enable frees it. It is freed here
        /// when GemEnable returns a negative result, and callback_enable frees it otherwise.
        /// </summary>
        public int enable(PrilavelCallback.callback_enable callback, UInt32 upara) {
            TEnable_attr_save save;
			save = new TEnable_attr_save();
            save.callback = callback;
            save.upara = upara;
            IntPtr mem = GCHandle.ToIntPtr(GCHandle.Alloc(save));
            int rt = prilavel_api.GemEnable(eqid, cback_enable, mem);
            if (rt < 0) GCHandle.FromIntPtr(mem).Free();
			return rt;
		}
		/// <summary>
		/// Runs once per accepted enable request: it reads the saved delegate back, calls it, then
		/// releases the handle that enable allocated.
		/// </summary>
		static int callback_enable(int eqid, int end_status, IntPtr save_ptr) {
            TEnable_attr_save save = (TEnable_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
			save.callback(eqid, end_status, save.upara);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }
		public int cancel() {
			return prilavel_api.GemCancelEnable(eqid);
		}
		/// <summary>
		/// Works like enable, with ceid passed on to GemDisable and callback_disable freeing the
		/// handle.
		/// </summary>
		public int disable(UInt32 ceid, PrilavelCallback.callback_disable callback, UInt32 upara) {
            TDisable_attr_save save;
			save = new TDisable_attr_save();
            save.callback = callback;
            save.upara = upara;
            IntPtr mem = GCHandle.ToIntPtr(GCHandle.Alloc(save));
            int rt = prilavel_api.GemDisable(eqid, ceid, cback_disable, mem);
            if (rt < 0) GCHandle.FromIntPtr(mem).Free();
			return rt;
		}
		/// <summary>
		/// Reads back the saved delegate, calls it with the saved upara, then frees the handle.
		/// </summary>
		static int callback_disable(int eqid, int end_status, IntPtr save_ptr) {
            TDisable_attr_save save = (TDisable_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
			save.callback(eqid, end_status, save.upara);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }
        /// <summary>
        /// Shortcut that sends on equipment 0.
        /// </summary>
        public static int send_request(ref DSHMSG smsg, ref DSHMSG rmsg, PrilavelCallback.callback_send_request callback, UInt32 upara) {
            return PrilavelEquipment.send_request(0, ref smsg, ref rmsg, callback, upara);
        }
        /// <summary>
        /// The handle is freed here only when GemSendPrimary returns a negative result; otherwise
        /// callback_send_request frees it after calling the delegate.
        /// </summary>
        public static int send_request(int eqid, ref DSHMSG smsg, ref DSHMSG rmsg, PrilavelCallback.callback_send_request callback, UInt32 upara) {
            TRequest_attr_save save;
			save = new TRequest_attr_save();
            save.upara = upara;
            save.callback = callback;
            IntPtr mem = GCHandle.ToIntPtr(GCHandle.Alloc(save));
            int rt = prilavel_api.GemSendPrimary(eqid, ref smsg, ref save.rptr, cback_request, mem);
            if (rt < 0) GCHandle.FromIntPtr(mem).Free();
			return rt;
		}
		/// <summary>
		/// The reply is freed after the delegate returns, and only when end_status is 0, so the
		/// delegate must copy whatever it needs out of rmsg before it returns.
		/// </summary>
		public static int callback_send_request(int eqid, int end_status, ref DSHMSG rmsg, IntPtr save_ptr) {
            TRequest_attr_save save = (TRequest_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            save.callback(eqid, end_status, ref rmsg, save.upara);
			if (end_status == 0) {
				prilavel_lib.PrilavelFreeMsg(ref rmsg);
			}
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }
        /// <summary>
        /// Passing no callback makes the send synchronous. The reply structure is copied into rmsg
        /// and only its outer block is freed, so the caller has to free rmsg's contents with
        /// prilavel_free_msg.
        /// </summary>
        public static int send_request_wait(int eqid, ref DSHMSG smsg, ref DSHMSG rmsg) {
			int rt;
            IntPtr rmsg_ptr;
			rmsg_ptr = new IntPtr();
			DSHMSG rmsg_info;
			rt = prilavel_api.GemSendPrimary(eqid, ref smsg, ref rmsg_ptr, (prilavel_api.CallbackSendPrimary)null, 0);
			// rmsg is written only when the send returns 0; any other result leaves it as the
			// caller passed it.
			if (rt == 0) {
				rmsg_info= (DSHMSG)Marshal.PtrToStructure(rmsg_ptr, typeof(DSHMSG));
				rmsg = rmsg_info;
				prilavel_lib.PrilavelFreeMem(rmsg_ptr);
			}
			return rt;
		}
        /// <summary>
        /// Shortcut for equipment 0.
        /// </summary>
        public static int send_response(UInt32 trid, ref DSHMSG rmsg) {
            return PrilavelEquipment.send_response(0, trid, ref rmsg);
        }
        /// <summary>
        /// Sends the response for trid with the shared response callback, then waits in
        /// PrilavelEngine.wait_rsp_sent(trid) before returning the native result unchanged.
        /// </summary>
        public static int send_response(int eqid, UInt32 trid, ref DSHMSG rmsg) {
			int rt;
			rt = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref rmsg, callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent(trid);
			return rt;
		}

		public static void prilavel_free_msg(ref DSHMSG msg) {
			prilavel_lib.PrilavelFreeMsg(ref msg);
		}
		public static void prilavel_free_buff(IntPtr p) {
			if (p != (System.IntPtr)0) prilavel_lib.PrilavelFreeMem(p);
		}
		/// <summary>
		/// Frees only the buffer, and only when length is positive; the DSHMSG itself is left as it
		/// is.
		/// </summary>
		public static void prilavel_free_msg_buffer(ref DSHMSG msg) {
			if (msg.length > 0) prilavel_lib.PrilavelFreeMem(msg.buffer);
		}
		/// <summary>
		/// Checks each backup kind in a fixed order and stops at the first negative result,
		/// returning that result. error is set before each call so that it names the kind that
		/// failed. The shared binfo is freed after every call, whether the check succeeded or not;
		/// on full success error is empty and 0 is returned.
		/// </summary>
		public static int check_backup_all(string bkup_dir, ref string error) {
            int rt;
			error = "EC backup file error";
			rt = prilavel_lib.PrilavelCkBkupEcInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "SV backup file error";
			rt = prilavel_lib.PrilavelCkBkupSvInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "DVVAL backup file error";
			rt = prilavel_lib.PrilavelCkBkupDvInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "REPORT backup file error";
			rt = prilavel_lib.PrilavelCkBkupRpInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "CE backup file error";
			rt = prilavel_lib.PrilavelCkBkupCeInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "PP backup file error";
			rt = prilavel_lib.PrilavelCkBkupPpInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "FPP backup file error";
			rt = prilavel_lib.PrilavelCkBkupFppInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "RECIPE backup file error";
			rt = prilavel_lib.PrilavelCkBkupRcpInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "CARRIER backup file error";
			rt = prilavel_lib.PrilavelCkBkupCarInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "SUBSTRATE backup file error";
			rt = prilavel_lib.PrilavelCkBkupSubstInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "CJ backup file error";
			rt = prilavel_lib.PrilavelCkBkupCjInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "PRJ backup file error";
			rt = prilavel_lib.PrilavelCkBkupPrjInfo(bkup_dir, 1, ref binfo);
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
			if (rt < 0) return rt;
			error = "";
			return 0;
		}

        /// <summary>
        /// Shared static state: every check writes into it, so the fields below hold only the most
        /// recent successful check.
        /// </summary>
        static TBACKUP_INFO binfo = new TBACKUP_INFO();
		public static string file_name;
		public static string file_name_old;
		public static string time_stamp;
		public static int rec_count;
		public static int generation;
		/// <summary>
		/// Copies the strings and counts out of binfo into the public static fields, then frees
		/// binfo's native contents, so it must run once, right after a successful check.
		/// </summary>
		static void get_backup_info() {
			file_name = Marshal.PtrToStringAnsi(binfo.fname);
			file_name_old = Marshal.PtrToStringAnsi(binfo.fname_old);
			time_stamp = Marshal.PtrToStringAnsi(binfo.time_stamp);
			rec_count = binfo.rec_count;
			generation = binfo.file_index;
			prilavel_lib.PrilavelFreeTBACKUP_INFO(ref binfo);
		}
		/// <summary>
		/// Each check_backup_ method runs one native check and fills the static fields through
		/// get_backup_info when the result is non-negative; on failure those fields keep their
		/// previous values.
		/// </summary>
		public static int check_backup_EC(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupEcInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_SV(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupSvInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_DV(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupDvInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return (rt);
		}
		public static int check_backup_RP(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupRpInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_CE(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupCeInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_PP(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupPpInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_FPP(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupFppInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_RCP(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupRcpInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();			return(rt);
		}
		public static int check_backup_CAR(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupCarInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_SUBST(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupSubstInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_CJ(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupCjInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		public static int check_backup_PRJ(string bkup_dir) {
			int rt = prilavel_lib.PrilavelCkBkupPrjInfo(bkup_dir, 1, ref binfo);
			if (rt >= 0) get_backup_info();
			return(rt);
		}
		/// <summary>
		/// Each of these queries passes eqid to the native library and returns its result
		/// unchanged.
		/// </summary>
		public static int any_xaction_on_send_req_queue(int eqid) {
			return prilavel_api.GemAnySendReqTransaction(eqid);
		}
		public static int any_xaction_on_recv_rsp_queue(int eqid) {
			return prilavel_api.GemAnyRecvRspTransaction(eqid);
		}
		public static int any_xaction_on_recv_req_queue(int eqid) {
			return prilavel_api.GemAnyRecvReqTransaction(eqid);
		}
		public static int any_xaction_on_send_rsp_queue(int eqid) {
			return prilavel_api.GemAnySendRspTransaction(eqid);
		}
		/// <summary>
		/// buff is passed straight to the native call, so the caller owns that memory.
		/// </summary>
		public static int get_busy_send_transaction(int eqid, IntPtr buff) {
			return prilavel_api.GemGetSendReqMgrTabInfo(eqid, buff);
		}
		public static int get_busy_recv_transaction(int eqid, IntPtr buff) {
			return prilavel_api.GemGetRecvReqMgrTabInfo(eqid, buff);
		}
		/// <summary>
		/// Takes effect for every message that any poll thread frees after this call, across all
		/// instances.
		/// </summary>
		public static void set_msg_free_mode(bool mode) {
			PrilavelEquipment.msg_free_mode = mode;
		}
		public static bool get_msg_free_mode() {
			return PrilavelEquipment.msg_free_mode;
		}
	}
}
