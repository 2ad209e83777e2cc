/*
 * Holds one substrate location history entry, a location with its time-in and time-out strings,
 * and logs creation and disposal to PrilavelDebug under its own trace key. PrilavelSubst keeps
 * these in hist_list and passes their fields to the native library.
 */
using System;

namespace ObdeLia
{
	//-------------------------------
	//  substrate location history
	//-------------------------------
	public class PrilavelLocHist : IDisposable
	{
		public string location = null;
		public string time_in = null;
		public string time_out = null;
		private bool disposed = false;

		public PrilavelLocHist() {
			new_up();
		}

		public PrilavelLocHist(string loc, string tin, string tout) {
			this.location = loc;
			this.time_in = tin;
			this.time_out = tout;
			new_up();
		}

		/// <summary>
		/// Runs only when Dispose was never called; Dispose then logs 0 before this logs -1.
		/// </summary>
		~PrilavelLocHist() {
			Dispose();
			PrilavelDebug.OutLogN(33, -1);
		}

		public void Dispose() {
			if (!disposed) {
				clear();
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(33, 0);
			}
		}

		private void new_up() {
			PrilavelDebug.OutLogN(33, 1);
		}

		//---------------------------------
		// trace
		//---------------------------------
		public static void reset_count()   // [reset trace count]
		{
			PrilavelDebug.reset_trace_count(33);
		}

		public static int get_trace_count(   // [get trace count]
			ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(33, ref nc, ref dc, ref fc);
		}

		//------------------------------------------------
		//   information details
		//------------------------------------------------
		public void clear() {  // clear information
			// Clearing sets empty strings, not null.
			this.location = "";
			this.time_in = "";
			this.time_out = "";
		}

		/// <summary>
		/// Formats the local clock as 16 digits, year through hundredths of a second
		/// (yyyyMMddHHmmssff); it does not touch any field.
		/// </summary>
		public string GetTime()
		{
			return DateTime.Now.ToString("yyyyMMddHHmmssff");
		}
	}
}
