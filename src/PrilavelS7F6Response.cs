/*
 * Builds a stream 7, function 6 reply that carries a process program id and body, and sends it to
 * one equipment. The three-argument response stores both strings, then calls the one-argument
 * response, which packs the message into a reused buffer and sends it under the transaction id.
 */
using HSMS = SsDotNet35.SsDotNet35;
namespace ObdeLia {
	public class PrilavelS7F6Response : System.IDisposable {
		public int eqid;

		public string ppid = ""; // PPID

		public string ppbody = ""; // PP_BODY

		bool disposed=false;

		DSHMSG prmsg		=new DSHMSG();
		/// <summary>
		/// Every send reuses this buffer; the 65536 passed at setup must match its length.
		/// </summary>
		byte[] text_ptr		=new byte[65536];

		public PrilavelS7F6Response(int eqid){
			this.eqid	=	eqid;
			new_up();
		}
		public PrilavelS7F6Response(){
			new_up();
		}
#region DISPOSE
		~PrilavelS7F6Response() {
			Dispose();
			PrilavelDebug.OutLogN(186, -1);
		}

		/// <summary>
		/// The disposed flag makes later calls skip the finalizer suppression and the log.
		/// </summary>
		public void Dispose() {
			if(!disposed){
				System.GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(186, 0);
			}
		}
#endregion

		void new_up(){
			PrilavelDebug.OutLogN(186, 1);
		}

		public int response(uint trid,string ppid, string ppbody){
			this.ppid	=ppid;
			this.ppbody	=ppbody;
			return response(trid);
		}

		public int response(uint trid){
			prilavel_lib.PrilavelSetupMsgForSend(ref this.prmsg, 7,6,0, this.text_ptr,65536);

			// Order matters here: this count-2 item goes first, then the id item, then the body
			// item.
			HSMS.D_PutItem(ref this.prmsg, 0        , System.IntPtr.Zero,2);
			HSMS.D_PutItem(ref this.prmsg, 16        ,  this.ppid,PrilavelLib.GetStrByteLength(this.ppid));
			HSMS.D_PutItem(ref this.prmsg, 16        ,  this.ppbody,PrilavelLib.GetStrByteLength(this.ppbody));

			int rtn = prilavel_lib.PrilavelResponseSxFy(this.eqid,trid, ref this.prmsg, callback_def.cback_rsp);
			// Blocks until this transaction's reply is sent, so the return code comes back only
			// after that.
			PrilavelEngine.wait_rsp_sent(trid);
			return rtn;
		}


	}
}
