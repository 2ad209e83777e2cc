/*
 * Builds a list of ids with add_ceid and sends it with ceed in an S2F37 request. The send is
 * either asynchronous through a user callback or synchronous through send_wait. The asynchronous
 * path stores the callback and upara in a GC handle, which the static callback_S2F37 unwraps
 * before forwarding erack unchanged and freeing the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	/// <summary>
	/// This is PrilavelS2F37Send Wrapper Class
	/// </summary>
	public class PrilavelS2F37Send : IDisposable
	{
		private const int tmode = 119;

		public int eqid = 0;
		public int count;
		public uint[] id_list;

		/// <summary>
		/// The static field keeps the adapter delegate reachable while native code holds its
		/// function pointer.
		/// </summary>
		private static prilavel_api.CallbackS2F37Ptr cback_s2f37 = callback_S2F37;

		private bool disposed = false;
		~PrilavelS2F37Send()
		{
			Dispose();
			PrilavelDebug.OutLogN(tmode, -1);
		}
		public void Dispose()
		{
			if (!disposed) {
				clear();
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(tmode, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(tmode, 1);
		}

		public PrilavelS2F37Send()
		{
			new_up();
		}

		public PrilavelS2F37Send(int eqid)
		{
			this.eqid = eqid;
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

		public void clear()
		{
			count = 0;
			Array.Resize(ref id_list, 0);
		}

		/// <summary>
		/// The array grows by one element per call, so count matches its length.
		/// </summary>
		public void add_ceid(uint ceid)
		{
			Array.Resize(ref id_list, count + 1);
			id_list[count++] = ceid;
		}

		//------------- S2F37 REQUEST --------------
		public int send(int ceed, ref int erack, PrilavelCallback.callback_s2f37 callback,
			uint upara)
		{
			return send_s2f37(ceed, ref erack, callback, upara);
		}

		public int send_s2f37(int ceed, ref int erack, PrilavelCallback.callback_s2f37 callback,
			uint upara)
		{
			int rc;

			TS2F37_attr_save sa;
			sa = new TS2F37_attr_save();
			sa.callback = callback;
			sa.upara = upara;
			// sa is boxed into the handle so it survives until the native layer calls back; a
			// negative send result frees the handle at once.
			IntPtr save_ptr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(sa));

			rc = prilavel_api.GemSendS2F37(this.eqid, this.id_list, this.count, ceed, ref erack,
								cback_s2f37, save_ptr);
			if (rc < 0) GCHandle.FromIntPtr(save_ptr).Free();
			return rc;
		}

		private static int callback_S2F37(int eqid, int end_status, ref int erack, IntPtr save_ptr)
		{
			TS2F37_attr_save sa = (TS2F37_attr_save)System.Runtime.InteropServices.GCHandle.FromIntPtr(save_ptr).Target;
			sa.callback(eqid, end_status, ref erack, sa.upara);
			GCHandle.FromIntPtr(save_ptr).Free();
			return 0;
		}

		/// <summary>
		/// With a null callback and zero context, erack is filled directly by the native call.
		/// </summary>
		public int send_wait(int ceed, ref int erack)
		{
			int rc;
			rc = prilavel_api.GemSendS2F37(this.eqid, this.id_list, this.count, ceed, ref erack,
				null, IntPtr.Zero);
			return rc;
		}


		public struct TS2F37_attr_save {
			public uint upara;
			public PrilavelCallback.callback_s2f37 callback;
		}
	}
}
