using System;
using System.Runtime.InteropServices;	// Marshal API

namespace ObdeLia
{
	/// <summary>
	/// S14F11 (CJobObjectTransferInfo) Send
	/// </summary>
	public class PrilavelS14F11Send : IDisposable
	{
		/// <summary>
		/// Callback context passed through a GCHandle; erptr is the native reply block, freed with
		/// it in callback_S14F11.
		/// </summary>
		public struct TS14F11_para_save	// Save data for PrilavelS14F11Send class S14F11 send
		{
			public PrilavelS14Rsp rsp_info;	// Response information class
			public uint upara;
			public IntPtr erptr;		// TOBJ_S14_ERR_INFO pointer
			public PrilavelCallback.callback_s14f11 callback;
		}
		/// <summary>
		/// Static so the delegate given to native code is not collected before the reply arrives.
		/// </summary>
		private static prilavel_api.CallbackS14F11Ptr cback_s14f11 = new prilavel_api.CallbackS14F11Ptr(callback_S14F11);

		public PrilavelCj cj_class;
		public int eqid = 0;	// Equipment ID

		private bool disposed = false;
		/// <summary>
		/// Shared work structure filled by each send and freed by the native call after sending, so
		/// concurrent sends on one instance would overwrite each other.
		/// </summary>
		private TOBJ_INFO pinfo = new TOBJ_INFO();

		/// <summary>
		/// Default constructor
		/// </summary>
		public PrilavelS14F11Send()
		{
			new_up();
		}

		/// <summary>
		/// Constructor with initial value setting 1 (CJobInfo set)
		/// </summary>
		/// <param name="cj_classx">CJobInfo attribute class</param>
		public PrilavelS14F11Send(PrilavelCj cj_classx)
		{
			cj_class = new PrilavelCj();
			// Copies the caller's object so later changes to cj_classx do not affect what this
			// instance sends.
			cj_classx.copy(ref cj_class);
			new_up();
		}

		/// <summary>
		/// Constructor with initial value setting 2 (Set with equipment ID)
		/// </summary>
		/// <param name="eqid">Equipment ID</param>
		public PrilavelS14F11Send(int eqid)
		{	// With equipment ID set
			this.eqid = eqid;
			new_up();
		}

		/// <summary>
		/// Constructor with initial value setting 3 (CJobInfo setting + equipment ID)
		/// </summary>
		/// <param name="eqid">Equipment ID</param>
		/// <param name="cj_classx">CJobInfo attribute class</param>
		public PrilavelS14F11Send(int eqid, ref PrilavelCj cj_classx)
		{	// With equipment ID set
			this.eqid = eqid;
			cj_class = new PrilavelCj();
			cj_classx.copy(ref cj_class);
			new_up();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~PrilavelS14F11Send()
		{
			Dispose();
			PrilavelDebug.OutLogN(75, -1);
		}

		/// <summary>
		/// Implementation of IDisposable interface.
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				if (cj_class != null)
				{
					cj_class.Dispose();
					cj_class = null;
				}
				System.GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(75, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(75, 1);
		}

		/// <summary>
		/// static method
		/// </summary>
		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(75);
		}

		/// <summary>
		/// Static method: Get internal operation counter
		/// </summary>
		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(75, ref nc, ref dc, ref fc);
		}

		//========================================
		/// <summary>
		/// Set CJobInfo attribute information
		/// </summary>
		/// <param name="info">CJobInfo attribute class</param>
		public void set_info(ref PrilavelCj info)
		{
			if (cj_class == null) cj_class = new PrilavelCj();
			info.copy(ref cj_class);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (callback method)
		/// </summary>
		/// <param name="cjid">CJobID</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_s14f11(string cjid, ref PrilavelS14Rsp rsp_info, PrilavelCallback.callback_s14f11 callback, uint upara)
		{
			// A cjid unknown to the library returns -1 without allocating anything.
			if (prilavel_api.GemGetCjInfo(eqid, cjid, ref pinfo) < 0) return -1;
			return send_S14F11(ref pinfo, ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (callback method)
		/// </summary>
		/// <param name="cjid">CJobID</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send(string cjid, ref PrilavelS14Rsp rsp_info, PrilavelCallback.callback_s14f11 callback, uint upara)
		{
			if (prilavel_api.GemGetCjInfo(eqid, cjid, ref pinfo) < 0) return -1;
			return send_S14F11(ref pinfo, ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (callback method)
		/// </summary>
		/// <param name="cj_class">CJobInfo attribute class</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_s14f11(ref PrilavelCj cj_class, ref PrilavelS14Rsp rsp_info, PrilavelCallback.callback_s14f11 callback, uint upara)
		{
			// The ref argument is replaced with a new object when null, so the caller's variable
			// is changed too.
			if (cj_class == null) cj_class = new PrilavelCj();
			// The copy runs from the argument into this instance, so a later parameterless send
			// repeats the same job.
			set_info(ref cj_class);
			if (cj_class.prepare_set(ref pinfo) < 0) return -1;
			return send_S14F11(ref pinfo, ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (callback method)
		/// </summary>
		/// <param name="cj_class">CJobInfo attribute class</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send(ref PrilavelCj cj_class, ref PrilavelS14Rsp rsp_info, PrilavelCallback.callback_s14f11 callback, uint upara)
		{
			if (cj_class == null) cj_class = new PrilavelCj();
			set_info(ref cj_class);
			if (cj_class.prepare_set(ref pinfo) < 0) return -1;
			return send_S14F11(ref pinfo, ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (callback method)
		/// </summary>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_s14f11(ref PrilavelS14Rsp rsp_info, PrilavelCallback.callback_s14f11 callback, uint upara)
		{
			// Nothing is sent until a CJob has been set through a constructor, set_info or another
			// send.
			if (cj_class == null) return -1;
			if (cj_class.prepare_set(ref pinfo) < 0) return -1;
			return send_S14F11(ref pinfo, ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (callback method)
		/// </summary>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send(ref PrilavelS14Rsp rsp_info, PrilavelCallback.callback_s14f11 callback, uint upara)
		{
			if (cj_class == null) return -1;
			if (cj_class.prepare_set(ref pinfo) < 0) return -1;
			return send_S14F11(ref pinfo, ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (callback method)
		/// </summary>
		/// <param name="info">TOBJ_INFO structure</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		private int send_S14F11(ref TOBJ_INFO info, ref PrilavelS14Rsp rsp_info, PrilavelCallback.callback_s14f11 callback, uint upara)
		{
			// A null response object is rejected before any unmanaged memory is allocated.
			if (rsp_info == null) return -1;
			rsp_info.clear();

			TS14F11_para_save pwk = new TS14F11_para_save();
			pwk.callback = callback;
			pwk.upara = upara;
			pwk.rsp_info = rsp_info;

			// Add callback save data
			TOBJ_S14_ERR_INFO erinfo = new TOBJ_S14_ERR_INFO();
			pwk.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(erinfo));
			Marshal.StructureToPtr(erinfo, pwk.erptr, false);
			IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(pwk));

			// Send processing
			int status = prilavel_api.GemSendS14F11(eqid, ref info, pwk.erptr, cback_s14f11, ptr);
			// pinfo is released right after the send, so each send must fill it again first.
			prilavel_lib.PrilavelFreeTOBJ_INFO(ref info);
			// A failed send never reaches the callback, so its two blocks are freed here; on
			// success callback_S14F11 owns them.
			if (status < 0)
			{
				Marshal.FreeCoTaskMem(pwk.erptr);
				GCHandle.FromIntPtr(ptr).Free();
			}
			return status;
		}

		/// <summary>
		/// Static method: S14F11 callback
		/// </summary>
		/// <param name="eqid">Equipment ID</param>
		/// <param name="end_status">Callback reason</param>
		/// <param name="einfo">S14F11 response information</param>
		/// <param name="save_ptr">Save data</param>
		/// <returns>Always 0</returns>
		static private int callback_S14F11(int eqid, int end_status, ref TOBJ_S14_ERR_INFO einfo, IntPtr save_ptr)
		{	// S14F11 response callback
			// Restore save data from pointer
			TS14F11_para_save sp = (TS14F11_para_save)GCHandle.FromIntPtr(save_ptr).Target;

			if (end_status >= 0)
			{
				// The response is filled, and the native reply freed below, for any non-negative
				// end status.
				sp.rsp_info.init_set("", einfo.objack);
				sp.rsp_info.cj_class.setup_attr_list(einfo.attr_list, einfo.attr_count);
				sp.rsp_info.count = einfo.err_count;
				PrilavelObjError.copy_err_list(einfo.err_list, ref sp.rsp_info.list, einfo.err_count);
			}

			// User callback invocation
			sp.callback(eqid, end_status, ref sp.rsp_info, sp.upara);

			// Freed after the user callback so the attribute and error pointers stay valid while
			// it runs.
			if (end_status >= 0) prilavel_lib.PrilavelFreeTOBJ_S14_ERR_INFO(ref einfo);
			Marshal.FreeCoTaskMem(sp.erptr);
			GCHandle.FromIntPtr(save_ptr).Free();
			return 0;
		}

		//----------------------------------------

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (Synchronous communication)
		/// </summary>
		/// <param name="cjid">CJobID</param>
		/// <param name="rsp_info">Response data</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_wait(string cjid, ref PrilavelS14Rsp rsp_info)
		{
			// Replaces the instance CJob with a new one built from cjid; the old one is not
			// disposed.
			PrilavelCj cj = new PrilavelCj(cjid);
			return send_wait(ref cj, ref rsp_info);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (Synchronous communication)
		/// </summary>
		/// <param name="cj_class">CJobInfo attribute class</param>
		/// <param name="rsp_info">Response data</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_wait(ref PrilavelCj cj_class, ref PrilavelS14Rsp rsp_info)
		{
			if (cj_class == null) cj_class = new PrilavelCj();
			set_info(ref cj_class);
			return send_wait(ref rsp_info);
		}

		/// <summary>
		/// S14F11 (CjobObjectTransferInfo) Send (Synchronous communication)
		/// </summary>
		/// <param name="rsp_info">Response data</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_wait(ref PrilavelS14Rsp rsp_info)
		{
			if (cj_class == null) return -1;
			if (cj_class.prepare_set(ref pinfo) < 0) return -1;
			TOBJ_S14_ERR_INFO erinfo = new TOBJ_S14_ERR_INFO();

			// Send processing
			int status = prilavel_api.GemSendS14F11(eqid, ref pinfo, ref erinfo, (prilavel_api.CallbackS14F11)null, 0u);	// Send S14F11
			prilavel_lib.PrilavelFreeTOBJ_INFO(ref pinfo);
			// Only a status of exactly 0 copies and frees the reply; a positive status returns it
			// unread.
			if (status == 0)
			{
				rsp_info.init_set("", erinfo.objack);
				rsp_info.cj_class.setup_attr_list(erinfo.attr_list, erinfo.attr_count);
				rsp_info.count = erinfo.err_count;
				PrilavelObjError.copy_err_list(erinfo.err_list, ref rsp_info.list, erinfo.err_count);
				prilavel_lib.PrilavelFreeTOBJ_S14_ERR_INFO(ref erinfo);
			}
			return status;
		}
	}
}
