using System;

namespace ObdeLia
{
	/// <summary>
	/// Sends S10F3 terminal text, either waiting for the reply or through an async callback.
	/// </summary>
	public class PrilavelS10F3Send : IDisposable
	{
		public int eqid = 0;
		/// <summary>
		/// Null unless set by a constructor or the caller; the overloads that read it need it set.
		/// </summary>
		public PrilavelTermMsg t_info;
		private bool disposed = false;

		// ---------------------------- 构造函数/析构函数
		public PrilavelS10F3Send()
		{
			new_up();
		}

		public PrilavelS10F3Send(PrilavelTermMsg info)
		{
			// Copies tid and text, so later changes to the caller's object are not seen here.
			t_info = new PrilavelTermMsg(info.tid, info.text);
			new_up();
		}

		public PrilavelS10F3Send(int eqid)
		{
			this.eqid = eqid;
			new_up();
		}

		public PrilavelS10F3Send(int eqid, PrilavelTermMsg info)
		{
			this.eqid = eqid;
			t_info = new PrilavelTermMsg(info.tid, info.text);
			new_up();
		}

		~PrilavelS10F3Send ()
		{
			Dispose();
			PrilavelDebug.OutLogN(70, -1);
		}
		
		public void Dispose ()
		{
			if (true != this.disposed) {
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(70, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(70, 1);
		}

		// ==================================== 追踪相关
		#region 追踪
		/// <summary>
		/// 重置计数
		/// </summary>
		public static void reset_count ()
		{
			PrilavelDebug.reset_trace_count (70);
		}

		/// <summary>
		/// 获取计数
		/// </summary>
		/// <returns>类追踪函数总数</returns>
		public static int get_trace_count (ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count (70, ref nc, ref dc, ref fc);
		}
		#endregion

		// ==================================== 回调函数
		#region 回调函数
		private static prilavel_api.CallbackS10F3Ptr cback_s10f3 = new prilavel_api.CallbackS10F3Ptr (callback_S10F3);

		/// <summary>
		/// Sequential layout lets this struct be copied to unmanaged memory and read back in the
		/// callback.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
		public struct TS10F3_attr_save
		{
			public uint upara;
			public PrilavelCallback.callback_s10f3 callback;
		}
		#endregion

		// ==================================== 类方法
		#region 发送和回响
		/// <summary>
		/// 发送S10F3
		/// </summary>
		/// <returns>返回码<br/>
		/// PRILAVEL_RETURN_CODE_EQ_IS_NOT_EXIST :No equipment was found with the specified ID.(EQ.eqind=param1)<br/>
		/// PRILAVEL_RETURN_CODE_SEND_MSG_TO_A_LAN_OFF:It was attempted to send to unreachable machine or false during reply waiting.<br/>
		/// PRILAVEL_RETURN_CODE_SEARCH_MSG_FOR_TRID:TRID table not found<br/>
		/// PRILAVEL_RETURN_CODE_ALREADY_RECEIVE_MSG:Reply message already received<br/>
		/// </returns>
		/// <param name="ackc10">返回的ACKC10</param>
		/// <param name="callback">s10f3完成后的回调函数</param>
		/// <param name="upara">用户参数</param>
		public int Send (ref int ackc10, PrilavelCallback.callback_s10f3 callback, uint upara)
		{
			return send_s10f3 (ref ackc10, callback, upara);
		}

		public int send_s10f3 (ref int ackc10, PrilavelCallback.callback_s10f3 callback, uint upara)
		{
			int rc = 0;

			TS10F3_attr_save save;
			save = new TS10F3_attr_save();
			save.callback = callback;
			save.upara = upara;
			// The caller's callback and upara go into a GCHandle that outlives this call.
			// The static callback frees it when the send completes.
			IntPtr p = System.Runtime.InteropServices.GCHandle.ToIntPtr (System.Runtime.InteropServices.GCHandle.Alloc (save));

			rc = prilavel_api.GemSendS10F3 (eqid, t_info.tid, t_info.text, ref ackc10, cback_s10f3, p);
			// On a negative rc no callback will come, so the block is freed here. Otherwise it is
			// left for callback_S10F3 to free.
			if (rc < 0)
				System.Runtime.InteropServices.GCHandle.FromIntPtr (p).Free ();

			return rc;
		}

		private static int callback_S10F3 (int eqid, int end_status, ref int ackc10, IntPtr save_ptr)
		{
			TS10F3_attr_save save = (TS10F3_attr_save)System.Runtime.InteropServices.GCHandle.FromIntPtr (save_ptr).Target;
			save.callback (eqid, end_status, ref ackc10, save.upara);
			// Freed only after the user callback returns, so it frees each allocated block once.
			System.Runtime.InteropServices.GCHandle.FromIntPtr (save_ptr).Free ();
			return 0;
		}

		/// <summary>
		/// 发送并等待返回
		/// </summary>
		/// <returns>PRILAVEL_RSP_NORMAL正常返回<br/>
		/// 小于0异常</returns>
		/// <param name="tid">发送的TID</param>
		/// <param name="text">发送的text</param>
		/// <param name="ackc10">返回的ACKC10</param>
		public int send_wait (int tid, string text, ref int ackc10)
		{
			// A null callback with a zero pointer makes this a blocking send, and no memory is
			// allocated.
			int rc = prilavel_api.GemSendS10F3 (eqid, tid, text, ref ackc10, null, IntPtr.Zero);
			return rc;
		}

		/// <summary>
		/// 用上次发送时的数据发送并等待返回
		/// </summary>
		/// <returns>PRILAVEL_RSP_NORMAL正常返回<br/>
		/// 小于0异常</returns>
		/// <param name="ackc10">返回的ACKC10</param>
		public int send_wait (ref int ackc10)
		{
			int rc = prilavel_api.GemSendS10F3 (eqid, t_info.tid, t_info.text, ref ackc10, null, IntPtr.Zero);
			return rc;
		}
		#endregion
	}
}
