/*
 * Sends the S2F24 reply to an S2F23 request carrying a single acknowledge value. response sets up
 * a message in the instance's 32-byte buffer, appends tiaack as one item, sends it for the given
 * transaction ID and waits until the engine reports it sent. prmsg and text_ptr are reused by
 * every call.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia
{
	//----------------------------------------------------------
	//   TIA : Response for Terminal request message
	//----------------------------------------------------------
	public class PrilavelS2F24Response : IDisposable
	{
		public int eqid = 0;   // gem equipment ID

		private DSHMSG prmsg = new DSHMSG();
		/// <summary>
		/// The size argument in the setup call must equal this buffer's length.
		/// </summary>
		private byte[] text_ptr = new byte[32];
		private bool disposed = false;

		public PrilavelS2F24Response() {
			new_up();
		}

		public PrilavelS2F24Response(int eqid)	{
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS2F24Response() {
			Dispose();
			PrilavelDebug.OutLogN(114, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(114, 0);
			}
		}

		private void new_up() {
			PrilavelDebug.OutLogN(114, 1);
		}

		//---------------------------------
		// trace
		//---------------------------------
		public static void reset_count() {   // [reset trace count]
			PrilavelDebug.reset_trace_count(114);
		}

		public static int get_trace_count(
			// [get trace count]
			ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(114, ref nc, ref dc, ref fc);
		}

		//------------------------------------------------
		//   response for S2F23 : S2F24
		//------------------------------------------------
		public int response(
			uint trid,				// [IN] transaction ID
			int tiaack) {			// [IN] TIA acknowledge

			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 2, 24, 0, text_ptr, 32);
			// Appends one element read from tiaack to prmsg through HSMS.D_PutItem.
			HSMS.D_PutItem(ref prmsg, 8, ref tiaack, 1);

			//
			//  send S2F24
			//
			int ret = prilavel_lib.PrilavelResponseSxFy(
				eqid, trid, ref prmsg, callback_def.cback_rsp);
			// Waits for the reply to trid to be sent before returning the send result.
			PrilavelEngine.wait_rsp_sent(trid);
			return	ret;
		}
	}
}
