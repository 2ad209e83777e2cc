/*
 * Holds a port access request as an access mode plus a growing list of port numbers. The list is
 * filled either by hand through add_port or from a received message by decode.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	/// <summary>
	/// This is PrilavelPortAccess class member wrapper
	/// </summary>
	public class PrilavelPortAccess : IDisposable
	{
		private const int tmode = 43;

		public int eqid = 0;
		public int mode;
		public int count;
		public int[] port_list;

		private bool disposed = false;
		~PrilavelPortAccess()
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

		public PrilavelPortAccess()
		{
			new_up();
		}

		public PrilavelPortAccess(int mode)
		{
			set_info(mode);
			new_up();
		}

		public PrilavelPortAccess(int eqid, int mode)
		{
			this.eqid = eqid;
			set_info(mode);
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
		/// The target is cleared first and refilled port by port, so its count ends equal to this
		/// one's; dst must already exist.
		/// </summary>
		public void copy(ref PrilavelPortAccess dst)
		{
			dst.clear();
			dst.eqid = this.eqid;
			dst.mode = this.mode;
			for (int i = 0; i < this.count; i++) {
				dst.add_port(this.port_list[i]);
			}
		}

		public void set_info(int mode)
		{
			this.clear();
			this.mode = mode;
		}

		public void clear()
		{
			count = 0;
			Array.Resize(ref port_list, 0);
		}

		/// <summary>
		/// The array grows by one element on each call, so count always equals the array length.
		/// </summary>
		public void add_port(int port)
		{
			Array.Resize(ref port_list, count + 1);
			port_list[count++] = port;
		}

		/// <summary>
		/// Clears the ports first but keeps mode, so a negative native result, returned as is,
		/// leaves an empty list and the old mode. On success the native port array is copied into
		/// managed memory before the native structure is freed.
		/// </summary>
		public int decode(ref DSHMSG smsg)
		{
			int rc;
			clear();
			TACCESS_INFO accinfo;
			accinfo = new TACCESS_INFO();

			rc = prilavel_lib.PrilavelDecodeS3F27(ref smsg, ref accinfo);
			if (rc < 0) return rc;
			this.mode = accinfo.accessmode;
			if (accinfo.port_count > 0) {
				int[] vport = new int[accinfo.port_count];
				Marshal.Copy(accinfo.port_list, vport, 0, accinfo.port_count);
				for (int i = 0; i < accinfo.port_count; i++) {
					this.add_port(vport[i]);
				}
			}
			prilavel_lib.PrilavelFreeTACCESS_INFO(ref accinfo);
			return 0;
		}
	}
}
