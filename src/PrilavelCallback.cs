/*
 * Declares the delegate types that connect the native messaging layer with application code: one
 * per outgoing SECS request, two event handlers and three generic send handlers. Every delegate
 * whose name starts with callback_ receives the equipment id, an end status and the caller's
 * upara. Most of them also carry the decoded reply by reference. Send wrappers such as
 * PrilavelS16F11Send and PrilavelS2F37Send keep the user delegate and upara in a GC handle and let
 * the native layer call a private static adapter. That adapter decodes the reply and calls the
 * user delegate with the same upara it was given.
 */
using System;

namespace ObdeLia
{
	/// <summary>
	/// This is PrilavelCallback Wrapper Class
	/// </summary>
	public class PrilavelCallback
	{
		/// <summary>
		/// Unlike the callback_ delegates, this handler returns nothing and takes no upara. The
		/// value arrives as a raw pointer and is not marshalled into a managed type here.
		/// </summary>
		public delegate void PrilavelLimitEventHandle(int eqid, uint vid, IntPtr value, int direction);

		/// <summary>
		/// Polling handler that gets the transaction id together with the message by reference. The
		/// handler can pass that id on as the trid argument of a response class such as
		/// PrilavelS6F12Response.response.
		/// </summary>
		public delegate void PrilavelMsgPollEventHandler(int eqid, UInt32 trid, ref DSHMSG smsg);

		/// <summary>
		/// Delegates with no reply parameter, such as this one, callback_enable and callback_s7f27,
		/// report only the end status and upara.
		/// </summary>
		public delegate int callback_disable(int eqid, int end_status, uint upara);
		public delegate int callback_prilavel(int eqid, int end_status, int ack, uint upara);
		public delegate int callback_enable(int eqid, int end_status, uint upara);
		public delegate int callback_s10f1(int eqid, int end_status, ref int ackc10, uint upara);
		public delegate int callback_s10f3(int eqid, int end_status, ref int ackc10, uint upara);
		public delegate int callback_s10f5(int eqid, int end_status, ref int ackc10, uint upara);
		/// <summary>
		/// PrilavelS16F11Send invokes this once per asynchronous S16F11 send and passes by
		/// reference the response object it cleared before sending. That object holds decoded data
		/// only when end_status is zero or more.
		/// </summary>
		public delegate int callback_s14f11(int eqid, int end_status, ref PrilavelS14Rsp erinfo, uint upara);
		public delegate int callback_s14f9(int eqid, int end_status, ref PrilavelS14Rsp erinfo, uint upara);
		public delegate int callback_s15f13(int eqid, int end_status, ref PrilavelS15Rsp erinfo, uint upara);
		public delegate int callback_s15f17(int eqid, int end_status, ref PrilavelRcpS15F18Rsp erinfo, uint upara);
		public delegate int callback_s15f3(int eqid, int end_status, ref PrilavelS15Rsp erinfo, uint upara);
		public delegate int callback_s15f5(int eqid, int end_status, ref PrilavelS15Rsp erinfo, uint upara);
		public delegate int callback_s15f7(int eqid, int end_status, ref PrilavelS15Rsp erinfo, uint upara);
		public delegate int callback_s15f9(int eqid, int end_status, ref PrilavelS15Rsp erinfo, uint upara);
		public delegate int callback_s16f11(int eqid, int end_status, ref PrilavelS16Rsp erinfo, uint upara);
		public delegate int callback_s16f15(int eqid, int end_status, ref PrilavelS16MultiPrjRsp erinfo, uint upara);
		public delegate int callback_s16f17(int eqid, int end_status, ref PrilavelS16MultiPrjRsp erinfo, uint upara);
		public delegate int callback_s16f19(int eqid, int end_status,ref PrilavelPrjStateList erinfo, uint upara);
		public delegate int callback_s16f21(int eqid, int end_status, ref int prjspace, uint upara);
		public delegate int callback_s16f27(int eqid, int end_status, ref PrilavelS16F27Rsp erinfo, uint upara);
		public delegate int callback_s16f5(int eqid, int end_status, ref PrilavelS16Rsp erinfo, uint upara);
		public delegate int callback_s1f11(int eqid, int end_status, ref PrilavelSV_NameList vlist, uint upara);
		public delegate int callback_s1f15(int eqid, int end_status, ref int oflack, uint upara);
		public delegate int callback_s1f17(int eqid, int end_status, ref int onlack, uint upara);
		public delegate int callback_s1f3(int eqid, int end_status, ref PrilavelV_ValueList vlist, uint upara);
		public delegate int callback_s2f13(int eqid, int end_status, ref PrilavelV_ValueList vlist, uint upara);
		public delegate int callback_s2f15(int eqid, int end_status, ref int eac, uint upara);
		public delegate int callback_s2f23(int eqid, int end_status, ref int tiaack, uint upara);
		public delegate int callback_s2f29(int eqid, int end_status, ref PrilavelEC_NameList name_list, uint upara);
		public delegate int callback_s2f31(int eqid, int end_status, ref int tiack, uint upara);
		public delegate int callback_s2f33(int eqid, int end_status, ref int drack, uint upara);
		public delegate int callback_s2f35(int eqid, int end_status, ref int lrack, uint upara);
		/// <summary>
		/// PrilavelS2F37Send's adapter forwards the erack value from the native callback unchanged,
		/// along with the upara given to send_s2f37.
		/// </summary>
		public delegate int callback_s2f37(int eqid, int end_status, ref int erack, uint upara);
		public delegate int callback_s2f41(int eqid, int end_status, ref PrilavelRCmdRsp rspinfo, uint upara);
		public delegate int callback_s2f43(int eqid, int end_status, ref PrilavelSpoolRsp rspinfo, uint upara);
		public delegate int callback_s2f45(int eqid, int end_status, ref PrilavelLimitRspList rspinfo, uint upara);
		public delegate int callback_s2f47(int eqid, int end_status, ref PrilavelS2F48LimitRspList rspinfo, uint upara);
		public delegate int callback_s2f49(int eqid, int end_status, ref PrilavelRCmdRsp rspinfo, uint upara);
		public delegate int callback_s3f17(int eqid, int end_status, ref PrilavelCarActionRsp rspinfo, uint upara);
		public delegate int callback_s3f23(int eqid, int end_status, ref PrilavelPortActionRsp rspinfo, uint upara);
		public delegate int callback_s3f25(int eqid, int end_status, ref PrilavelPortActionRsp rspinfo, uint upara);
		public delegate int callback_s3f27(int eqid, int end_status, ref PrilavelPortAccessRsp rspinfo, uint upara);
		/// <summary>
		/// callback_s5f1 and callback_s6f11 hand back a plain uint id by value rather than a
		/// reference to a reply, so the handler cannot write anything back through it.
		/// </summary>
		public delegate int callback_s5f1(int eqid, int end_status, uint id, uint upara);
		public delegate int callback_s5f3(int eqid, int end_status, ref int ackc5, uint upara);
		public delegate int callback_s5f5(int eqid, int end_status, ref PrilavelAlarmList rsinfo, uint upara);
		public delegate int callback_s6f11(int eqid, int end_status, uint id, uint upara);
		public delegate int callback_s6f15(int eqid, int end_status, ref PrilavelCeContent rsinfo, uint upara);
		public delegate int callback_s6f19(int eqid, int end_status, ref PrilavelRpContent rsinfo, uint upara);
		public delegate int callback_s6f23(int eqid, int end_status, ref int rsda, uint upara);
		public delegate int callback_s7f1(int eqid, int end_status, ref int ack7, uint upara);
		public delegate int callback_s7f17(int eqid, int end_status, ref int ack7, uint upara);
		public delegate int callback_s7f19(int eqid, int end_status, ref PrilavelStrList id_list, uint upara);
		public delegate int callback_s7f23(int eqid, int end_status, ref int ack7, uint upara);
		public delegate int callback_s7f25(int eqid, int end_status, ref PrilavelFPP fpp_class, uint upara);
		public delegate int callback_s7f27(int eqid, int end_status, uint upara);
		public delegate int callback_s7f29(int eqid, int end_status, ref int ppgnt, uint upara);
		public delegate int callback_s7f3(int eqid, int end_status, ref int ack7, uint upara);
		public delegate int callback_s7f5(int eqid, int end_status, ref ProcessProgramInfo rspinfo, uint upara);
		/// <summary>
		/// Receives the whole reply as a marshalled DSHMSG by reference instead of a decoded
		/// structure.
		/// </summary>
		public delegate int callback_send_request(int eqid, int end_status, ref DSHMSG rmsg,
			uint upara);
		/// <summary>
		/// Same shape as callback_send_request, but the reply message arrives as a raw pointer
		/// instead of a marshalled DSHMSG reference.
		/// </summary>
		public delegate int callback_send_request_ptr(int eqid, int end_status,
			IntPtr rmsg, uint upara);
		public delegate int callback_send_response(int eqid, int end_status, ref DSHMSG rmsg,
			uint upara);
	}
}
