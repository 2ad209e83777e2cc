/*
 * Builds and sends a stream 15 function 14 reply for the equipment in eqid and a given trid. It
 * calls prilavel_lib in a fixed order: set up the message, fill an error-info list, make the
 * reply, send it, wait on the trid, then free the list. Construction, disposal and finalization
 * are logged to PrilavelDebug under trace id 80, and the static pair resets or reads those counts.
 */
using System;

namespace ObdeLia
{
	public class ErrorInfoAckExtResponse : IDisposable
	{
		public int eqid;
		/// <summary>
		/// The message header and its 1024-byte text buffer are reused by every call to response on
		/// this instance.
		/// </summary>
		private DSHMSG prmsg = new DSHMSG ();
		private byte[] text_ptr = new byte[1024];
		private bool disposed = false;

		// ---------------------------- 构造函数/析构函数
		public ErrorInfoAckExtResponse()
		{
			new_up();
		}

		public ErrorInfoAckExtResponse(int eqid)
		{
			this.eqid = eqid;
			new_up();
		}

		/// <summary>
		/// Runs only for instances that were never disposed, because Dispose suppresses
		/// finalization; it logs 0 through Dispose and then -1.
		/// </summary>
		~ErrorInfoAckExtResponse ()
		{
			Dispose();
			PrilavelDebug.OutLogN(80, -1);
		}
		
		public void Dispose ()
		{
			if (true != this.disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(80, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(80, 1);
		}

		// ==================================== 追踪相关
		#region 追踪
		/// <summary>
		/// 重置计数
		/// </summary>
		public static void reset_count ()
		{
			PrilavelDebug.reset_trace_count (80);
		}

		/// <summary>
		/// 获取计数
		/// </summary>
		/// <returns>类追踪函数总数</returns>
		public static int get_trace_count (ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count (80, ref nc, ref dc, ref fc);
		}
		#endregion

		// ==================================== 类方法
		#region 发送数据
		/// <summary>
		/// S15F14响应
		/// </summary>
		/// <returns>0表示成功，小于0表示失败<br/>
		/// PRILAVEL_RETURN_CODE_MSG_FOR_TRID_NOT_CONTAIN:TRID table not found.或者Reply message not found on TRIDTable.<br/>
		/// PRILAVEL_RETURN_CODE_MSG_FOR_TRID_OTHER_UTILITY:TID Send request or Message data is invalid.</returns>
		/// <param name="trid">TRID的值</param>
		/// <param name="rsp_class">要响应的数据</param>
		public int response (uint trid, ref PrilavelS15Rsp rsp_class)
		{
			prilavel_lib.PrilavelSetupMsgForSend(ref this.prmsg, 15, 14, 0, text_ptr, 1024);

			TRCP_ERR_INFO trcp = new TRCP_ERR_INFO();
			prilavel_lib.PrilavelInitTRCP_ERR_INFO(ref trcp, rsp_class.rmack, rsp_class.count);
			// rsp_class.list must hold at least rsp_class.count entries; with count 0 the loop
			// adds nothing.
			for (int i = 0; i < rsp_class.count; i++) {
				prilavel_lib.PrilavelPutTRCP_ERR_INFO(ref trcp, rsp_class.list[i].errcode, rsp_class.list[i].errtext);
			}

			prilavel_lib.PrilavelMakeS15F13Response(ref trcp, ref this.prmsg, text_ptr, 1024);
			int rc = prilavel_lib.PrilavelResponseSxFy (eqid, trid, ref this.prmsg, callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent (trid);

			prilavel_lib.PrilavelFreeTRCP_ERR_INFO (ref trcp);

			return rc;
		}
		#endregion
	}
}
