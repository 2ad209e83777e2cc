/*
 * Builds and sends the S2F46 reply to S2F45. response turns a PrilavelLimitRspList into a native
 * two-level error list: one entry per variable, each carrying its own limit IDs and acknowledges.
 * It encodes the list into the instance's 1024-byte buffer, sends the reply for the transaction
 * ID, and waits for delivery before freeing the list.
 */
using System;

namespace ObdeLia
{
	//----------------------------------------------------------
	// Send Secondary Message  : Response for Secondary Message
	//   S2F46 : response for S2F45
	//----------------------------------------------------------
	public class PrilavelS2F46Response : IDisposable
	{
		public int eqid = 0;   // gem equipment ID

		private DSHMSG prmsg = new DSHMSG();
		private byte[] text_ptr = new byte[1024];
		private bool disposed = false;

		public PrilavelS2F46Response() {
			new_up();
		}

		public PrilavelS2F46Response(int eqid)	{
			this.eqid = eqid;
			new_up();
		}

		~PrilavelS2F46Response() {
			Dispose();
			PrilavelDebug.OutLogN(125, -1);
		}

		public void Dispose() {
			if (!disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(125, 0);
			}
		}

		private void new_up() {
			PrilavelDebug.OutLogN(125, 1);
		}

		//---------------------------------
		// trace
		//---------------------------------
		public static void reset_count() {   // [reset trace count]
			PrilavelDebug.reset_trace_count(125);
		}

		public static int get_trace_count(   // [get trace count]
			ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(125, ref nc, ref dc, ref fc);
		}

		//------------------------------------------------
		//   set record disable : S2F46
		//------------------------------------------------
		public int response(
			uint trid,				// [IN] transaction ID
			ref PrilavelLimitRspList rsp_class) { // [IN] limit list information
			//
			// make S2F46
			//
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 2, 46, 0, text_ptr, 1024);

			TLIMIT_ERR_LIST vlist = new TLIMIT_ERR_LIST();
			// The outer list is created with vlaack and the number of variable entries.
			prilavel_lib.PrilavelInitTLIMIT_ERR_LIST(ref vlist, rsp_class.vlaack, rsp_class.count);

			int n;
			for(n=0; n<rsp_class.count; n++) {
				// Each variable gets a fresh TLIMIT_ERR_INFO sized for its own count; limit_id and
				// limitack are read as pairs by index m.
				TLIMIT_ERR_INFO id = new TLIMIT_ERR_INFO();
				prilavel_lib.PrilavelInitTLIMIT_ERR_INFO(ref id, 
					rsp_class.list[n].vid, rsp_class.list[n].lvack, rsp_class.list[n].count);

				for(int m=0; m<rsp_class.list[n].count; m++) {
					prilavel_lib.PrilavelPutTLIMIT_ERR_ID(ref id, rsp_class.list[n].limit_id[m], 
						rsp_class.list[n].limitack[m]);
				}
				// The entry is appended only after all of its limits have been put, so outer order
				// follows rsp_class.list.
				prilavel_lib.PrilavelPutTLIMIT_ERR_LIST(ref vlist, ref id);
			}
			prilavel_lib.PrilavelMakeS2F45Response(ref vlist, ref prmsg, text_ptr, 1024);

			//
			//  send S2F46
			//
			int ret = prilavel_lib.PrilavelResponseSxFy(
				eqid, trid, ref prmsg, callback_def.cback_rsp);
			// Waits until the reply for trid is sent, and the list is then freed whatever ret was.
			PrilavelEngine.wait_rsp_sent(trid);

			prilavel_lib.PrilavelFreeTLIMIT_ERR_LIST(ref vlist);
			return	ret;
		}
	}
}
