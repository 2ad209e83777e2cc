/*
 * Builds and sends the S14F12 reply to an S14F11 request. response sets up a message in the
 * instance's 4096-byte buffer, fills an object info from the response's job object and an error
 * list from the response entries, and encodes both into the message. It then sends the reply for
 * the given transaction ID and waits until it has gone out before freeing the native structures.
 * prmsg and text_ptr are reused by every call on the instance.
 */
using System;

namespace ObdeLia
{
	//----------------------------------------------------------
	//   S14F12  : Response for S14F11
	//----------------------------------------------------------
	public class PrilavelS14F12Response : IDisposable
	{
		public int eqid = 0;   // gem equipment ID

		/// <summary>
		/// prmsg is the encode target and text_ptr its body buffer; the 4096 passed to the setup
		/// and encode calls must equal text_ptr's length.
		/// </summary>
		private DSHMSG prmsg = new DSHMSG();
		private byte[] text_ptr = new byte[4096];
		private bool disposed = false;

		public PrilavelS14F12Response() {
			new_up();
		}

		public PrilavelS14F12Response(int eqid)	{
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS14F12Response() {
			Dispose();
			PrilavelDebug.OutLogN(76, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(76, 0);
			}
		}

		private void new_up() {
			PrilavelDebug.OutLogN(76, 1);
		}

		//---------------------------------
		// trace
		//---------------------------------
		public static void reset_count()   // [reset trace count]
		{
			PrilavelDebug.reset_trace_count(76);
		}

		public static int get_trace_count(   // [get trace count]
			ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(76, ref nc, ref dc, ref fc);
		}

		//------------------------------------------------
		//   response for S14F11 : S14F12
		//------------------------------------------------
		public int response(
			uint trid,				// [IN] transaction ID
			ref PrilavelS14Rsp rsp_class)	// [IN] response information
		{
			//
			// make S14F12
			//
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 14, 12, 0, text_ptr, 4096);

			TOBJ_INFO oinfo = new TOBJ_INFO();
			rsp_class.cj_class.prepare_set(ref oinfo);

			TOBJ_ERR_INFO eerr = new TOBJ_ERR_INFO();
			// The error list is created with objack and sized for rsp_class.count entries; the
			// loop then adds each entry's code and text in list order.
			prilavel_lib.PrilavelInitTOBJ_ERR_INFO(ref eerr, rsp_class.objack, rsp_class.count);

			for(int n=0; n<rsp_class.count; n++)
			{
				prilavel_lib.PrilavelPutTOBJ_ERR_INFO(ref eerr, rsp_class.list[n].errcode, rsp_class.list[n].errtext);
			}
			prilavel_lib.PrilavelMakeS14F11Response(ref oinfo, ref eerr, ref prmsg, text_ptr, 4096);

			//
			//  send S14F12
			//
			int ret = prilavel_lib.PrilavelResponseSxFy(
				eqid, trid, ref prmsg, callback_def.cback_rsp);
			// Blocks until the engine reports the reply for trid as sent, so the native structures
			// below are freed only after sending.
			PrilavelEngine.wait_rsp_sent(trid);

			// Both native structures are freed whatever ret was.
			prilavel_lib.PrilavelFreeTOBJ_INFO(ref oinfo);
			prilavel_lib.PrilavelFreeTOBJ_ERR_INFO(ref eerr);

			return	ret;
		}
	}
}
