using System;
using System.Runtime.InteropServices;	// Marshal API

namespace ObdeLia
{
	/// <summary>
	/// S15F7 (Recipe Content Transfer Upload Request) Send
	/// </summary>
	public class PrilavelS15F7Send : IDisposable
	{
		/// <summary>
		/// Callback context held by a GCHandle; erptr holds the native S15F8 reply buffer, and both
		/// are freed in callback_S15F7.
		/// </summary>
		public struct TS15F7_attr_save	// save data for PrilavelS15F7Send class S15F7 send
		{
			public PrilavelS15Rsp rsp_info;	// response information class
			public uint upara;
			public IntPtr erptr;		// TRCP_S15F8_INFO pointer
			public PrilavelCallback.callback_s15f7 callback;
		}
		/// <summary>
		/// Static so the callback delegate stays alive while native code holds it.
		/// </summary>
		private static prilavel_api.CallbackS15F7Ptr cback_s15f7 = new prilavel_api.CallbackS15F7Ptr(callback_S15F7);

		public string objspec;
		public int eqid = 0;	// equipment ID

		private bool disposed = false;

		/// <summary>
		/// Default constructor
		/// </summary>
		public PrilavelS15F7Send()
		{	// No parameter construction
			new_up();
		}

		/// <summary>
		/// Constructor with equipment ID
		/// </summary>
		/// <param name="eqid">equipment ID</param>
		public PrilavelS15F7Send(int eqid)
		{	// With equipment ID set
			this.eqid = eqid;
			new_up();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~PrilavelS15F7Send()
		{
			Dispose();
			PrilavelDebug.OutLogN(87, -1);
		}

		/// <summary>
		/// Implementation of IDisposable interface
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				System.GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(87, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(87, 1);
		}

		/// <summary>
		/// Static method: Clear internal operation counter
		/// </summary>
		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(87);
		}

		/// <summary>
		/// Static method: Get internal operation counter
		/// </summary>
		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(87, ref nc, ref dc, ref fc);
		}

		//========================================
		/// <summary>
		/// Set objspec
		/// </summary>
		/// <param name="objspec">objspec</param>
		public void set_objspec(string objspec)
		{
			this.objspec = objspec;
		}

		/// <summary>
		/// S15F7 (Recipe Content Transfer Upload Request) Send (callback method)
		/// </summary>
		/// <param name="objspec">objspec</param>
		/// <param name="rsp_info">Response data</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send(string objspec, ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f7 callback, uint upara)	// Send S15F7
		{
			return send_S15F7(objspec, ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S15F7 (Recipe Content Transfer Upload Request) Send (callback method)
		/// </summary>
		/// <param name="objspec">objspec</param>
		/// <param name="rsp_info">Response data</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_S15F7(string objspec, ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f7 callback, uint upara)
		{
			// The objspec passed here is kept on the instance and reused by later sends that take
			// no objspec.
			this.objspec = objspec;
			return send_S15F7(ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S15F7 (Recipe Content Transfer Upload Request) Send (callback method)
		/// </summary>
		/// <param name="rsp_info">Response data</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send(ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f7 callback, uint upara)	// Send S15F7
		{
			return send_S15F7(ref rsp_info, callback, upara);
		}

		/// <summary>
		/// S15F7 (Recipe Content Transfer Upload Request) Send (callback method)
		/// </summary>
		/// <param name="rsp_info">Response data</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_S15F7(ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f7 callback, uint upara)
		{
			// The response object is cleared before sending, so on failure it is left empty.
			rsp_info.clear();
			TS15F7_attr_save sp = new TS15F7_attr_save();
			sp.callback = callback;
			sp.upara = upara;
			sp.rsp_info = rsp_info;
			TRCP_S15F8_INFO erinfo = new TRCP_S15F8_INFO();
			sp.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(erinfo));
			Marshal.StructureToPtr(erinfo, sp.erptr, false);
			IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(sp));

			// Send processing
			int status = prilavel_api.GemSendS15F7(eqid, objspec, sp.erptr, cback_s15f7, ptr);
			// A failed send never reaches the callback, so both blocks are released here; on
			// success callback_S15F7 owns them.
			if (status < 0)
			{
				Marshal.FreeCoTaskMem(sp.erptr);
				GCHandle.FromIntPtr(ptr).Free();
			}
			return status;
		}

		/// <summary>
		/// Static method: S15F7 callback
		/// </summary>
		/// <param name="eqid">Equipment ID</param>
		/// <param name="end_status">Callback reason</param>
		/// <param name="einfo">S15F8 information</param>
		/// <param name="save_ptr">Save data</param>
		/// <returns>status</returns>
		static private int callback_S15F7(int eqid, int end_status, ref TRCP_S15F8_INFO einfo, IntPtr save_ptr)
		{	// S15F7 response callback
			// Restore save data from pointer
			TS15F7_attr_save sp = (TS15F7_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

			// Any non-negative end status is treated as a reply and copied; the native reply is
			// freed only in that branch.
			if (end_status >= 0)
			{
				sp.rsp_info.rmack = einfo.rmack;
				sp.rsp_info.count = einfo.err_count;
				// copy_err_list leaves the list untouched when err_count is 0, so the earlier
				// clear decides its contents.
				PrilavelObjError.copy_err_list(einfo.err_list, ref sp.rsp_info.list, einfo.err_count);
				sp.rsp_info.set_space(einfo.rmspace);
				prilavel_lib.PrilavelFreeTRCP_S15F8_INFO(ref einfo);
			}

			// User callback invocation
			sp.callback(eqid, end_status, ref sp.rsp_info, sp.upara);

			// Freed only after the user callback returns, since sp still refers to this memory's
			// contents.
			Marshal.FreeCoTaskMem(sp.erptr);
			GCHandle.FromIntPtr(save_ptr).Free();
			return 0;
		}

		//----------------------------------------

		/// <summary>
		/// S15F7 (Recipe Content Transfer Upload Request) Send (Synchronous communication)
		/// </summary>
		/// <param name="objspec">objspec</param>
		/// <param name="rsp_info">Response data</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_wait(string objspec, ref PrilavelS15Rsp rsp_info)
		{
			this.objspec = objspec;
			return send_wait(ref rsp_info);
		}

		/// <summary>
		/// S15F7 (Recipe Content Transfer Upload Request) Send (Synchronous communication)
		/// </summary>
		/// <param name="rspinfo">Response data</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_wait(ref PrilavelS15Rsp rspinfo)
		{
			rspinfo.clear();
			TRCP_S15F8_INFO einfo = new TRCP_S15F8_INFO();
			// Synchronous form: null callback and zero context, reply written straight into einfo.
			int status = prilavel_api.GemSendS15F7(eqid, objspec, ref einfo, (prilavel_api.CallbackS15F7Ptr)null, IntPtr.Zero);
			if (status >= 0)
			{
				rspinfo.rmack = einfo.rmack;
				rspinfo.set_count(einfo.err_count);
				PrilavelObjError.copy_err_list(einfo.err_list, ref rspinfo.list, einfo.err_count);
				rspinfo.set_space(einfo.rmspace);
				prilavel_lib.PrilavelFreeTRCP_S15F8_INFO(ref einfo);
			}
			return status;
		}
	}
}
