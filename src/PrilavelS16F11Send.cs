/*
 * Sends the S16F11 request for a project and fills a PrilavelS16Rsp from the native error info.
 * The send is either asynchronous, reporting through a user callback, or synchronous through
 * send_wait. Each public path first builds the native project description in pinfo and then hands
 * it to a private worker that sends it and frees it. That description comes from a project id
 * looked up by the library, from a caller's PrilavelPrj, or from the held prj_class. In the
 * asynchronous case, the callback, upara, response object and a native error buffer travel through
 * a GC handle into the static callback_S16F11, which decodes the reply, calls the user delegate
 * and releases both.
 */
namespace ObdeLia
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// This is PrilavelS16F11Send Wrapper Class
	/// </summary>
	public class PrilavelS16F11Send : IDisposable
	{
		/// <summary>
		/// Trace category passed to every PrilavelDebug counter call, so the new, dispose and
		/// finalize counts of this class stay separate from other wrapper types.
		/// </summary>
		private const int tmode = 90;

		public PrilavelPrj prj_class = null;
		public int eqid = 0;
		/// <summary>
		/// Scratch native description reused by every send; each worker frees its contents right
		/// after the native send call.
		/// </summary>
		private TPRJ_INFO pinfo;

		/// <summary>
		/// A static field keeps the adapter delegate reachable, so the function pointer given to
		/// native code is not collected while replies are pending.
		/// </summary>
		private static prilavel_api.CallbackS16F11Ptr cback_s16f11 = callback_S16F11;


		private bool disposed = false;
		~PrilavelS16F11Send()
		{
			Dispose();
			PrilavelDebug.OutLogN(tmode, -1);
		}
		public void Dispose()
		{
			if (!disposed) {
				if (prj_class != null) {
					prj_class.Dispose();
					prj_class = null;
				}
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(tmode, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(tmode, 1);
		}

		public PrilavelS16F11Send()
		{
			this.prj_class = new PrilavelPrj();
			new_up();
		}

		public PrilavelS16F11Send(ref PrilavelPrj prj_class)
		{
			this.prj_class = new PrilavelPrj();
			prj_class.copy(ref this.prj_class);
			new_up();
		}

		public PrilavelS16F11Send(int eqid)
		{
			this.eqid = eqid;
			this.prj_class = new PrilavelPrj();
			new_up();
		}

		public PrilavelS16F11Send(int eqid, ref PrilavelPrj prj_class)
		{
			this.eqid = eqid;
			this.prj_class = new PrilavelPrj();
			prj_class.copy(ref this.prj_class);
			new_up();
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(tmode);
		}

		public static int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(tmode, ref nc, ref dc, ref fc);
		}


		/// <summary>
		/// Because the parameter is passed by ref, a null argument is replaced in the caller's
		/// variable too before being copied into prj_class.
		/// </summary>
		public void set_info(ref PrilavelPrj prj_class)
		{
			if (prj_class == null) prj_class = new PrilavelPrj();
			prj_class.copy(ref this.prj_class);
		}

		//------------- S16F11 REQUEST START/PRJCONINFO RESPONSE --------------
		public int send(string prjid, ref PrilavelS16Rsp rsp_info, PrilavelCallback.callback_s16f11 callback,
			uint upara)
		{
			return send_s16f11(prjid, ref rsp_info, callback, upara);
		}
		/// <summary>
		/// Returns -1 without sending when the library cannot supply project info for prjid.
		/// </summary>
		public int send_s16f11(string prjid, ref PrilavelS16Rsp rsp_info, PrilavelCallback.callback_s16f11 callback,
			uint upara)
		{
			int ret;
			ret = prilavel_api.GemGetPrjInfo(this.eqid, prjid, ref pinfo);
			if (ret < 0) return -1;
			return send_s16f11(ref pinfo, rsp_info, callback, upara);
		}

		public int send(ref PrilavelPrj prj_class, ref PrilavelS16Rsp rsp_info, PrilavelCallback.callback_s16f11 callback,
			uint upara)
		{
			return send_s16f11(ref prj_class, ref rsp_info, callback, upara);
		}

		/// <summary>
		/// The caller's project is both copied into prj_class for later use and prepared into pinfo
		/// directly.
		/// </summary>
		public int send_s16f11(ref PrilavelPrj prj_class, ref PrilavelS16Rsp rsp_info, PrilavelCallback.callback_s16f11 callback,
			uint upara)
		{
			int ret;
			if (this.prj_class == null) this.prj_class = new PrilavelPrj();
			prj_class.copy(ref this.prj_class);
			ret = prj_class.prepare_set(ref pinfo);
			if (ret < 0) return -1;
			return send_s16f11(ref pinfo, rsp_info, callback, upara);
		}

		public int send(ref PrilavelS16Rsp rsp_info, PrilavelCallback.callback_s16f11 callback,
			uint upara)
		{
			return send_s16f11(ref rsp_info, callback, upara);
		}

		public int send_s16f11(ref PrilavelS16Rsp rsp_info, PrilavelCallback.callback_s16f11 callback,
			uint upara)
		{
			int ret;
			if (prj_class == null) prj_class = new PrilavelPrj();
			ret = prj_class.prepare_set(ref pinfo);
			if (ret < 0) return -1;
			return send_s16f11(ref pinfo, rsp_info, callback, upara);
		}

		/// <summary>
		/// rsp_info is cleared before sending, so a failed send leaves it empty rather than holding
		/// an earlier reply.
		/// </summary>
		private int send_s16f11(ref TPRJ_INFO pinfo, PrilavelS16Rsp rsp_info,
			PrilavelCallback.callback_s16f11 callback, uint upara)
		{
			int ret;

			if (prj_class == null) return -1;
			if (rsp_info == null) return -1;
			rsp_info.clear();
			TS16F11_attr_save sa;
			sa = new TS16F11_attr_save();
			sa.callback = callback;
			sa.upara = upara;
			sa.rsp_info = rsp_info;
			TPRJ_ERR_INFO errinfo = new TPRJ_ERR_INFO();
			// The native layer writes the reply into this unmanaged buffer, which starts from an
			// empty TPRJ_ERR_INFO. It must live until the callback runs, and the callback frees
			// it.
			sa.erptr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(Marshal.SizeOf(errinfo));
			Marshal.StructureToPtr(errinfo, sa.erptr, false);
			// Allocating the handle boxes sa, so the callback sees the values set above, and the
			// handle keeps that box alive across the native call.
			IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(sa));
			ret = prilavel_api.GemSendS16F11(this.eqid, ref pinfo, sa.erptr, cback_s16f11, save_ptr);
			prilavel_lib.PrilavelFreeTPRJ_INFO(ref pinfo);
			// On a negative result the buffer and handle are released here; otherwise
			// callback_S16F11 releases them.
			if (ret < 0) {
				Marshal.FreeCoTaskMem(sa.erptr);
				GCHandle.FromIntPtr(save_ptr).Free();
			}
			return ret;
		}

		private static int callback_S16F11(int eqid, int end_status, ref TPRJ_ERR_INFO einfo,
			IntPtr save_ptr)
		{
			IntPtr[] sbuf;

			TS16F11_attr_save sa = (TS16F11_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
			// Reply data is decoded only for a non-negative end status. The first project entry
			// gives the project id, and the error list is copied err_count entries long. On a
			// negative status the user still receives the cleared response.
			if (end_status >= 0) {
				sbuf = new IntPtr[einfo.prj_count];
				Marshal.Copy(einfo.prj_list, sbuf, 0, einfo.prj_count);
				int err_cnt = einfo.err_count;
				sa.rsp_info.set_init_info(Marshal.PtrToStringAnsi(sbuf[0]), einfo.acka);
				sa.rsp_info.set_count(einfo.err_count);
				PrilavelObjError.copy_err_list(einfo.err_list, ref sa.rsp_info.list, err_cnt);
				prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref einfo);
			}
			sa.callback(eqid, end_status, ref sa.rsp_info, sa.upara);
			// Both releases come after the user delegate returns, ending the lifetime begun in the
			// send worker.
			Marshal.FreeCoTaskMem(sa.erptr);
			GCHandle.FromIntPtr(save_ptr).Free();
			return 0;
		}
		//-------------- SEND_WAIT --------------
		public int send_wait(ref PrilavelS16Rsp rsp_info)
		{
			int ret;
			if (prj_class == null) prj_class = new PrilavelPrj();
			ret = prj_class.prepare_set(ref pinfo);
			if (ret < 0) return -1;
			return send_wait(ref pinfo, rsp_info);
		}

		public int send_wait(string prjid, ref PrilavelS16Rsp rsp_info)
		{
			int ret;
			ret = prilavel_api.GemGetPrjInfo(this.eqid, prjid, ref pinfo);
			if (ret < 0) return -1;
			return send_wait(ref pinfo, rsp_info);
		}

		public int send_wait(ref PrilavelPrj prj_class, ref PrilavelS16Rsp rsp_info)
		{
			int ret;
			if (this.prj_class == null) this.prj_class = new PrilavelPrj();
			prj_class.copy(ref this.prj_class);
			ret = prj_class.prepare_set(ref pinfo);
			if (ret < 0) return -1;
			return send_wait(ref pinfo, rsp_info);
		}

		private int send_wait(ref TPRJ_INFO pinfo, PrilavelS16Rsp rsp_info)
		{
			int rc;
			TPRJ_ERR_INFO errinfo;
			IntPtr[] sbuf;

			if (prj_class == null) return -1;
			if (rsp_info == null) return -1;
			rsp_info.clear();
			errinfo = new TPRJ_ERR_INFO();
			// With no callback and a zero context, the reply is read from errinfo as soon as the
			// call returns. It is then decoded the same way as in callback_S16F11.
			rc = prilavel_api.GemSendS16F11(this.eqid, ref pinfo, ref errinfo, null, IntPtr.Zero);
			prilavel_lib.PrilavelFreeTPRJ_INFO(ref pinfo);
			if (rc < 0) return rc;
			sbuf = new IntPtr[errinfo.prj_count];
			Marshal.Copy(errinfo.prj_list, sbuf, 0, errinfo.prj_count);
			int cnt = errinfo.err_count;
			rsp_info.set_init_info(Marshal.PtrToStringAnsi(sbuf[0]), errinfo.acka);
			rsp_info.set_count(errinfo.err_count);
			PrilavelObjError.copy_err_list(errinfo.err_list, ref rsp_info.list, cnt);
			prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref errinfo);
			return rc;
		}

		/// <summary>
		/// Held through a GC handle to carry the caller's context through the native call
		/// into the static callback.
		/// </summary>
		public struct TS16F11_attr_save {
			public PrilavelS16Rsp rsp_info;
			public uint upara;
			/// <summary>
			/// Kept so the callback can free the native error buffer.
			/// </summary>
			public IntPtr erptr;
			public PrilavelCallback.callback_s16f11 callback;
		}
	}
}
