/*
 * Sends S16F19 and collects the reply as process job IDs paired with states in a
 * PrilavelPrjStateList. send and send_S16F19 are asynchronous: they wrap a TS16F19_attr_save in a
 * GCHandle and pass it with the static callback to GemSendS16F19. callback_S16F19 then fills the
 * list, calls the user's callback and frees the handle and reply buffer. send_wait blocks instead
 * and fills the list directly.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	//----------------------------------------------------------
	// Send S16F19
	//----------------------------------------------------------
	public class PrilavelS16F19Send : IDisposable
	{
		public int eqid = 0;   // gem equipment ID

		/// <summary>
		/// Carries the caller's callback, user value, result list and unmanaged reply buffer across
		/// the asynchronous call; it travels as a GCHandle pointer and is recovered in
		/// callback_S16F19.
		/// </summary>
		public struct TS16F19_attr_save	// user attribute when calling prilavel_gem_send_s16f19()
		{							// use internally in this class
			public PrilavelPrjStateList rsp_info;		// information
			public uint upara;	// user defined value
			public IntPtr erptr;	// error text pointer
			public PrilavelCallback.callback_s16f19 callback;
		}

		/// <summary>
		/// The delegate is held in a static field so it cannot be collected while native code still
		/// holds its function pointer.
		/// </summary>
		private static prilavel_api.CallbackS16F19Ptr 
			cback_s16f19 = new prilavel_api.CallbackS16F19Ptr(callback_S16F19);

		private bool disposed = false;

		public PrilavelS16F19Send()
		{
			new_up();
		}

		public PrilavelS16F19Send(int eqid)
		{
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS16F19Send() {
			Dispose();
			PrilavelDebug.OutLogN(96, -1);
		}
		public void Dispose()
		{
			if (!disposed)
			{
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(96, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(96, 1);
		}

		//---------------------------------
		// trace
		//---------------------------------
		public static void reset_count()   // [reset trace count]
		{
			PrilavelDebug.reset_trace_count(96);
		}

		public static int get_trace_count(   // [get trace count]
			ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(96, ref nc, ref dc, ref fc);
		}

		//------------------------------------------------
		//   PRJOB Selected Report
		//------------------------------------------------
		public int send	// send S16F19
		(
			ref PrilavelPrjStateList rsp_info,   // response information
			PrilavelCallback.callback_s16f19 callback,     // call back function
			uint upara                 // user parameter
		)
		{
			return send_S16F19(ref rsp_info, callback, upara);
		}

		public int send_S16F19	// send S16F19
		(
			ref PrilavelPrjStateList rsp_info,   // response information
			PrilavelCallback.callback_s16f19 callback,     // call back function
			uint upara                 // user parameter
		)
		{
			// The list is cleared here; on success it is filled later by the callback, not by this
			// method.
			rsp_info.clear();

			TS16F19_attr_save usave = new TS16F19_attr_save();
			usave.callback = callback;
			usave.upara = upara;
			usave.rsp_info = rsp_info;

			TPRJ_STATE_LIST erinf = new TPRJ_STATE_LIST();
			// An unmanaged TPRJ_STATE_LIST is allocated and initialised as the buffer handed to
			// the library for the reply.
			usave.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(erinf));
			Marshal.StructureToPtr(erinf, usave.erptr, false);

			// GCHandle.Alloc boxes the struct, so the callback works on a boxed copy of usave that
			// stays alive until callback_S16F19 frees the handle.
			IntPtr uptr = GCHandle.ToIntPtr(GCHandle.Alloc(usave));

			int ret = prilavel_api.GemSendS16F19(eqid, usave.erptr, cback_s16f19, uptr);
			// A negative return frees the buffer and handle here; otherwise they are freed in
			// callback_S16F19.
			if (ret < 0)
			{
				Marshal.FreeCoTaskMem(usave.erptr);
				GCHandle.FromIntPtr(uptr).Free();
			}

			return	ret;
		}

		/// <summary>
		/// Static entry point called by the native library; save_ptr is the GCHandle pointer made
		/// in send_S16F19.
		/// </summary>
		private static int callback_S16F19(	// callback function for send_S16F19()
			int eqid,      // equipment ID
			int end_status,// ok or fault?
			ref TPRJ_STATE_LIST einfo,  // response information
			IntPtr save_ptr)    // user point pointer
		{
			TS16F19_attr_save usave = 
				(TS16F19_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

			// Only end_status 0 reads the reply; otherwise the list stays empty but the user
			// callback still runs.
			if (end_status == 0)	// OK
			{
				int ncount = einfo.prj_count;
				if (ncount > 0)		// build response info
				{
					// prj_list points to ncount string pointers and state_list to ncount ints;
					// entry n pairs pointer n with state n.
					IntPtr[] ps1 = new IntPtr[ncount];
					Marshal.Copy(einfo.prj_list, ps1, 0, ncount);

					int[] state_ary = new int[ncount];
					Marshal.Copy(einfo.state_list, state_ary, 0, ncount);
					
					for(int n=0; n<ncount; n++)
					{
						usave.rsp_info.add_prj_state(ps1[n], state_ary[n]);
					}
				}

				// The native reply is freed before the user callback, so the callback sees only
				// the managed list.
				prilavel_lib.PrilavelFreeTPRJ_STATE_LIST(ref einfo); 
			}

			// callback
			usave.callback(eqid, end_status, ref usave.rsp_info, usave.upara);

			// free memory space
			Marshal.FreeCoTaskMem(usave.erptr);
			// Freeing the handle ends usave's lifetime, so save_ptr must not be used after this.
			GCHandle.FromIntPtr(save_ptr).Free();

			return(0);
		}

		/// <summary>
		/// Synchronous variant: it uses the overload that takes einfo by ref with a null callback
		/// and a zero user pointer, and the reply is read once the call returns.
		/// </summary>
		public int send_wait // synchronous send S16F19
			(
			ref PrilavelPrjStateList rsp_info	// response information
			)
		{
			rsp_info.clear();

			TPRJ_STATE_LIST einfo = new TPRJ_STATE_LIST();

			int ret = prilavel_api.GemSendS16F19(eqid, ref einfo, null, IntPtr.Zero);
			// Only a return of 0 reads and frees the reply, while the asynchronous path tests
			// end_status instead.
			if (ret == 0)
			{
				int ncount = einfo.prj_count;
				if (ncount > 0)		// build response info
				{
					IntPtr[] ptr_ary = new IntPtr[ncount];
					Marshal.Copy(einfo.prj_list, ptr_ary, 0, ncount);

					int[] state_ary = new int[ncount];
					Marshal.Copy(einfo.state_list, state_ary, 0, ncount);
					
					for(int n=0; n<ncount; n++)
					{
						rsp_info.add_prj_state(ptr_ary[n], state_ary[n]);
					}
				}

				prilavel_lib.PrilavelFreeTPRJ_STATE_LIST(ref einfo); 
			}

			return	ret;
		}
	}
}
