/*
 * Wraps startup, shutdown and global settings of the native library, and holds the shared wait
 * used after a response is sent. Settings are stored in public fields and take effect only when
 * start() passes them to the library, so they must be assigned beforehand; stop() terminates the
 * library. The static members act on static or library-wide state rather than on one instance.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	/// <summary>
	/// This is PrilavelEngine Wrapper Class
	/// </summary>
	public class PrilavelEngine : IDisposable
	{
		private const int tmode = 26;

		private const int OK = 0;
		private const int NG = -1;

		/// <summary>
		/// Shared by every response class through wait_rsp_sent; zero turns the wait off.
		/// </summary>
		private static uint rsp_sent_wait_time = 0;
		private static int s1f13_mdln_len = 0;

		public string comm_file = null;
		public string common_log_path = null;		// "d:/logfile"
		public string common_log_file = null;		// "common.log"
		public int wm_log_id = 0;
		public int wm_log_id_N = 0;
		public int max_eqid = 1;
		public int common_log_max_line = 100000;
		public IntPtr log_handle = IntPtr.Zero;

		public bool activated = false;
		private bool disposed = false;
		private PrilavelDebug dbg_class = new PrilavelDebug();

		~PrilavelEngine()
		{
			Dispose();
			PrilavelDebug.OutLogN(tmode, -1);
		}
		public void Dispose()
		{
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(tmode, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.init_PrilavelDebug();
			PrilavelDebug.OutLogN(tmode, 1);
		}

		public PrilavelEngine()
		{
			max_eqid = 1;
			new_up();
		}

		public PrilavelEngine(string comm_def)
		{
			max_eqid = 1;
			this.comm_file = comm_def;
			new_up();
		}

		public PrilavelEngine(int max_eqid, string comm_def)
		{
			this.max_eqid = max_eqid;
			this.comm_file = comm_def;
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
		/// The log file and log handle go to the library before GemSetupLibrary so that setup can
		/// use them. activated is set only on a non-negative result, so a failed start can be
		/// retried, while a second start after success returns -1.
		/// </summary>
		public int start()
		{
			if (this.activated) return -1;

			prilavel_api.GemSetCommonLogFile(this.common_log_path,
										this.common_log_file,
										this.common_log_max_line);
			prilavel_api.GemSetLogHandle(this.log_handle, this.wm_log_id);

			int ret = prilavel_api.GemSetupLibrary(this.max_eqid, this.comm_file);
			if (ret >= 0) {
				this.activated = true;
			}
			return ret;
		}

		public int stop()
		{
			// Stopping an engine that never started does nothing and returns OK.
			if (!this.activated) return OK;

			prilavel_api.GemTerminateLibrary();

			this.activated = false;
			return OK;
		}

		public static string get_SN()
		{
			string vsn;
			IntPtr vcsn;

			// A fixed 128-byte buffer receives the serial number as an ANSI string, which is
			// copied into a managed string before the buffer is freed.
			vcsn = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(128);
			prilavel_lib.PrilavelGetSerialNo(vcsn);
			vsn = Marshal.PtrToStringAnsi(vcsn);
			Marshal.FreeCoTaskMem(vcsn);
			return vsn;
		}

		public int set_data_format(int x, int format)
		{
			return prilavel_api.GemSetDataFormat(x, format);
		}

		public int get_data_format(int x)
		{
			return prilavel_api.GemGetDataFormat(x);
		}

		public static void set_rsp_sent_wait_time(uint t)
		{
			rsp_sent_wait_time = t;
		}
		public static uint get_rsp_sent_wait_time()
		{
			return rsp_sent_wait_time;
		}

		/// <summary>
		/// Checks the transaction once per loop and sleeps 1 ms between checks. With a wait time of
		/// 50 it gives up after 50 busy checks (about 50 ms or more), logs the trid and returns 1.
		/// A return of 0 means the transaction went idle or waiting is off.
		/// </summary>
		public static int wait_rsp_sent(UInt32 trid)
		{
			if (rsp_sent_wait_time == 0) return 0;
			for (int i = 0; i < rsp_sent_wait_time; i++) {
				if (HSMS.D_CheckTridBusy(trid) == 0) return 0;
				System.Threading.Thread.Sleep(1);
			}
			PrilavelDebug.OutLog("###### rsp timeout trid = " + trid + " ######\n");
			return 1;
		}

		public static void mdln_len_free(int f)
		{
			s1f13_mdln_len = f;
			prilavel_api.GemSetMdlnLenFree(f);
		}

		public static void set_engine_debug_mode(int flag)
		{
			prilavel_api.GemSetDebug(flag);
		}

		public static void set_common_log_mode(int log_mode, int log_life)
		{
			prilavel_api.GemSetLogMode(log_mode, log_life);
		}
	}
}
