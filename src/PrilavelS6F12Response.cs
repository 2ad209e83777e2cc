/*
 * Sends the S6F12 reply to a received message identified by trid, carrying one ackc6 value.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia
{
	/// <summary>
	/// This is PrilavelS6F12Response Class - response
	/// </summary>
	public class PrilavelS6F12Response : IDisposable
	{
		private const int tmode = 143;

		public int eqid = 0;
		DSHMSG prmsg = new DSHMSG();
		byte[] text_ptr = new byte[32];

		private bool disposed = false;
		~PrilavelS6F12Response()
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
			PrilavelDebug.OutLogN(tmode, 1);
		}

		public PrilavelS6F12Response()
		{
			new_up();
		}

		public PrilavelS6F12Response(int eqid)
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

		/// <summary>
		/// prmsg and the 32-byte text_ptr buffer are reused on each call. After sending, the
		/// engine's shared wait is applied, but only the send result is returned, so a wait timeout
		/// does not show in the return value.
		/// </summary>
		public int response(uint trid, int ackc6)
		{
			int rc;
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 6, 12, 0, text_ptr, 312);
			HSMS.D_PutItem(ref prmsg, 8, ref ackc6, 1);
			rc = prilavel_lib.PrilavelResponseSxFy(this.eqid, trid, ref prmsg,
				callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent(trid);
			return rc;
		}
	}
}
