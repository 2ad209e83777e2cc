using System;
using System.Runtime.InteropServices;	// marshal API

namespace ObdeLia
{
	/// <summary>
	/// .NET class for S7F27 (Process Program Verification Send) Send
	/// </summary>
	public class PrilavelS7F27Send
	{
		/// <summary>
		/// Held by a GCHandle handed to the native send as the callback context; the static
		/// callback reads it back and frees it.
		/// </summary>
		public struct TS7F27_attr_save	// save data for PrilavelS7F27Send class S7F27 send
		{
			public PrilavelPVSList p_class;		// parameter class
			public uint upara;
			public PrilavelCallback.callback_s7f27 callback;
		}
		/// <summary>
		/// Held in a static field so the delegate the native library calls back on stays reachable
		/// for the life of the process and is not collected while a send is pending.
		/// </summary>
		private static prilavel_api.CallbackS7F27Ptr cback_s7f27 = new prilavel_api.CallbackS7F27Ptr(callback_S7F27);

		public PrilavelPVSList pvs_class;
		public int eqid = 0;

		private bool disposed = false;

		/// <summary>
		/// Default constructor
		/// </summary>
		public PrilavelS7F27Send()
		{	// No parameter construction
			pvs_class = new PrilavelPVSList();
			new_up();
		}

		/// <summary>
		/// Constructor with initial value setting
		/// </summary>
		/// <param name="eqid">Equipment ID</param>
		public PrilavelS7F27Send(int eqid)
		{	// With equipment ID set
			this.eqid = eqid;
			pvs_class = new PrilavelPVSList();
			new_up();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~PrilavelS7F27Send()
		{
			// Dispose only suppresses finalization and logs; it frees no native resources, so
			// calling it from the finalizer is harmless.
			Dispose();
			PrilavelDebug.OutLogN(151, -1);
		}

		/// <summary>
		/// Releases the object
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				System.GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(151, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(151, 1);
		}

		/// <summary>
		/// Static method: Clear internal operation counter
		/// </summary>
		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(151);
		}

		/// <summary>
		/// Static method: Get internal operation counter
		/// </summary>
		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(151, ref nc, ref dc, ref fc);
		}

		/// <summary>
		/// S7F27 Send (Callback method)
		/// </summary>
		/// <param name="pvs_class">PVS attribute class</param>
		/// <param name="dummy">Dummy variable</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send(ref PrilavelPVSList pvs_class, ref int dummy, PrilavelCallback.callback_s7f27 callback, uint upara)	// S7F27 send
		{
			return send_s7f27(ref pvs_class, ref dummy, callback, upara);
		}

		/// <summary>
		/// S7F27 Send (Callback method)
		/// </summary>
		/// <param name="pvs_class">PVS attribute class</param>
		/// <param name="dummy">Dummy variable</param>
		/// <param name="callback">Callback method</param>
		/// <param name="upara">User parameter</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_s7f27(ref PrilavelPVSList pvs_class, ref int dummy, PrilavelCallback.callback_s7f27 callback, uint upara)
		{
			TS7F27_attr_save sp = new TS7F27_attr_save();
			sp.p_class = pvs_class;
			sp.callback = callback;
			sp.upara = upara;
			// This block is owned by the pending send: freed here only when the send fails,
			// otherwise freed by callback_S7F27 after the user callback runs.
			IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(sp));

			// PVS information setting
			TPP_PVS_LIST pvs_info = new TPP_PVS_LIST();
			// The native list is sized from count, so count must not exceed the length of list or
			// the loop below indexes past the array.
			prilavel_lib.PrilavelInitTPP_PVS_LIST(ref pvs_info, pvs_class.id, pvs_class.count);
			for (int i = 0; i < pvs_class.count; i++)
			{
				prilavel_lib.PrilavelAddTPP_PVS_LIST(ref pvs_info, pvs_class.list[i].ackc7a, pvs_class.list[i].seqnum, pvs_class.list[i].errw7);
			}

			// Send processing
			int status = prilavel_api.GemSendS7F27(eqid, ref pvs_info, cback_s7f27, ptr);
			// The native PVS list is released right after the send call returns, whether or not it
			// succeeded.
			prilavel_lib.PrilavelFreeTPP_PVS_LIST(ref pvs_info);
			if (status < 0) GCHandle.FromIntPtr(ptr).Free();
			return status;
		}

		/// <summary>
		/// Static method: S7F27 Callback
		/// </summary>
		static private int callback_S7F27(int eqid, int end_status, ref int pvsa, IntPtr save_ptr)
		{
			// Restores the context written in send_s7f27; the block must still be live, so it is
			// freed only after the user callback returns.
			TS7F27_attr_save sp = (TS7F27_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
			sp.callback(eqid, end_status, sp.upara);
			GCHandle.FromIntPtr(save_ptr).Free();
			return 0;
		}

		/// <summary>
		/// S7F27 Send (Synchronous communication)
		/// </summary>
		/// <param name="pvs_class">PVS attribute class</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int send_wait(ref PrilavelPVSList pvs_class)
		{
			// PVS information setting
			TPP_PVS_LIST pvs_info = new TPP_PVS_LIST();
			prilavel_lib.PrilavelInitTPP_PVS_LIST(ref pvs_info, pvs_class.id, pvs_class.count);
			for (int i = 0; i < pvs_class.count; i++)
			{
				prilavel_lib.PrilavelAddTPP_PVS_LIST(ref pvs_info, pvs_class.list[i].ackc7a, pvs_class.list[i].seqnum, pvs_class.list[i].errw7);
			}

			// Send processing
			int status = prilavel_api.GemSendS7F27(eqid, ref pvs_info, (prilavel_api.CallbackS7F27Ptr)null, IntPtr.Zero);
			prilavel_lib.PrilavelFreeTPP_PVS_LIST(ref pvs_info);
			return status;
		}
	}
}
