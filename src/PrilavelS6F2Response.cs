using System;
using HSMS = SsDotNet35.SsDotNet35;
using System.Runtime.InteropServices;	// Marshal API

namespace ObdeLia
{
	/// <summary>
	/// S6F2 (Trace data acknowledge) response class
	/// </summary>
	public class PrilavelS6F2Response : IDisposable
	{
		/// <summary>
		/// Used as the target equipment of each response; zero when the default constructor is
		/// used.
		/// </summary>
		public int eqid;

		//========================================
		/// <summary>
		/// Default constructor
		/// </summary>
		public PrilavelS6F2Response()
		{
			new_up();
		}

		/// <summary>
		/// Constructor with initial value setting
		/// </summary>
		/// <param name="eqid">Equipment ID</param>
		public PrilavelS6F2Response(int eqid)
		{
			this.eqid = eqid;
			new_up();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~PrilavelS6F2Response()
		{
			Dispose();
			PrilavelDebug.OutLogN(147, -1);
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
				PrilavelDebug.OutLogN(147, 0);
			}
		}

		bool disposed = false;

		private void new_up()
		{
			PrilavelDebug.OutLogN(147, 1);
		}

		/// <summary>
		/// Static method: Clear internal operation counter
		/// </summary>
		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(147);
		}

		/// <summary>
		/// Static method: Get internal operation counter
		/// </summary>
		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(147, ref nc, ref dc, ref fc);
		}

		//========================================
		/// <summary>
		/// S6F2 (Trace data acknowledge) response
		/// </summary>
		/// <param name="trid">Transaction ID</param>
		/// <param name="ackc6">Acknowledge code</param>
		/// <returns>0 for success, -1 for failure</returns>
		public int response(uint trid, int ackc6)
		{
			// Reuses the same message and 32-byte text buffer on every call, so one instance
			// should not answer two messages at once.
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 6, 2, 0, text_ptr, text_ptr.Length);
			// Puts ackc6 as a single item of length 1 into the message body.
			HSMS.D_PutItem(ref prmsg, 8, ref ackc6, 1);

			int status = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);
			// Blocks until the response for trid has been sent, so prmsg and text_ptr are not
			// reused while still in flight.
			PrilavelEngine.wait_rsp_sent(trid);
			return status;
		}

		// Private variables
		DSHMSG prmsg = new DSHMSG();
		byte[] text_ptr = new byte[32];

		//========================================
	}
}
