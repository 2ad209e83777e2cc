/*
 * Sends the stream 15 function 4 reply built from a PrilavelS15Rsp for the equipment in eqid and a
 * given trid. The steps run in order: setup, filling the error-info list, making the S15F3
 * response, sending, waiting on trid, and freeing the list. Lifetime events go to PrilavelDebug
 * under trace id 84.
 */
using System;

namespace ObdeLia
{
	public class ErrorInfoAckResponse : IDisposable
	{
		public int eqid;
		private DSHMSG prmsg = new DSHMSG ();
		private byte[] text_ptr = new byte[1024];
		private bool disposed = false;

		// ---------------------------- 构造函数/析构函数
		public ErrorInfoAckResponse()
		{
			new_up();
		}

		/// <summary>
		/// The default constructor leaves eqid at 0; this one sets the equipment that the reply
		/// goes to.
		/// </summary>
		public ErrorInfoAckResponse(int eqid)
		{
			this.eqid = eqid;
			new_up();
		}

		~ErrorInfoAckResponse ()
		{
			Dispose();
			PrilavelDebug.OutLogN(84, -1);
		}
		
		public void Dispose ()
		{
			// The disposed flag keeps repeated Dispose calls from logging 0 more than once.
			if (true != this.disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(84, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(84, 1);
		}

		// ==================================== 追踪相关
		#region 追踪
		/// <summary>
		/// 重置计数
		/// </summary>
		public static void reset_count ()
		{
			PrilavelDebug.reset_trace_count (84);
		}

		/// <summary>
		/// 获取计数
		/// </summary>
		/// <returns>类追踪函数总数</returns>
		public static int get_trace_count (ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count (84, ref nc, ref dc, ref fc);
		}
		#endregion

		// ==================================== 类方法
		#region 发送数据
		/// <summary>
		/// S15F4响应
		/// </summary>
		/// <returns>0表示成功，小于0表示失败<br/>
		/// PRILAVEL_RETURN_CODE_MSG_FOR_TRID_NOT_CONTAIN:TRID table not found.或者Reply message not found on TRIDTable.<br/>
		/// PRILAVEL_RETURN_CODE_MSG_FOR_TRID_OTHER_UTILITY:TID Send request or Message data is invalid.</returns>
		/// <param name="trid">TRID的值</param>
		/// <param name="rsp_class">要响应的数据</param>
		public int response (uint trid, ref PrilavelS15Rsp rsp_class)
		{
			prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 15, 4, 0, text_ptr, 1024);

			TRCP_ERR_INFO trcp = new TRCP_ERR_INFO();
			prilavel_lib.PrilavelInitTRCP_ERR_INFO(ref trcp, rsp_class.rmack, rsp_class.count);
			for (int i = 0; i < rsp_class.count; i++) {
				prilavel_lib.PrilavelPutTRCP_ERR_INFO(ref trcp, rsp_class.list[i].errcode, rsp_class.list[i].errtext);
			}

			prilavel_lib.PrilavelMakeS15F3Response(ref trcp, ref prmsg, text_ptr, 1024);
			int rc = prilavel_lib.PrilavelResponseSxFy (eqid, trid, ref prmsg, callback_def.cback_rsp);
			PrilavelEngine.wait_rsp_sent (trid);

			// trcp is freed only after the send and the wait on trid, and before rc is returned,
			// whatever value rc has.
			prilavel_lib.PrilavelFreeTRCP_ERR_INFO (ref trcp);

			return rc;
		}
		#endregion
	}
}
