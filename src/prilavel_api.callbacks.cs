/*
 * Declares the delegate signatures used as callbacks for native send and response routines, mostly
 * in pairs. Most take eqid, end_status, a reply-specific payload and a user parameter, and return
 * int. The two members of a pair differ only in whether that user parameter is a 32-bit uint or a
 * pointer-sized IntPtr. The IntPtr forms can carry a GCHandle pointer, as PrilavelS7F23Send does
 * by passing its static callback_S7F23 as a CallbackS7F23Ptr. Payloads declared ref are marshaled
 * by reference, so a handler can write back into the value the native caller supplied. Many
 * message types share one payload struct, while some look alike but use different structs.
 */
using System;

namespace ObdeLia
{
  public partial class prilavel_api
  {
    /// <summary>
    /// Empty constructor. The delegates are nested types, so naming or instantiating them needs no
    /// prilavel_api instance.
    /// </summary>
    public prilavel_api()
      {
      }

    /// <summary>
    /// The acknowledge codes arrive as an int array. Its Ptr twin below takes upara as IntPtr,
    /// which can hold a full pointer in a 64-bit process where a uint cannot.
    /// </summary>
    public delegate int CallbackAck(int eqid, int end_status, int[] ack, uint upara);
    public delegate int CallbackAckPtr(int eqid, int end_status, int[] ack, IntPtr upara);
    /// <summary>
    /// The payload arrives as a managed byte array rather than a raw pointer.
    /// </summary>
    public delegate int CallbackByte(int eqid, int end_status, byte[] ptr, uint upara);
    public delegate int CallbackBytePtr(int eqid, int end_status, byte[] ptr, IntPtr upara);
    /// <summary>
    /// No payload at all, so end_status is the only result a handler of this shape receives.
    /// </summary>
    public delegate int CallbackDefault(int eqid, int end_status, uint upara);
    public delegate int CallbackDefaultPtr(int eqid, int end_status, IntPtr upara);
    /// <summary>
    /// Hands the handler a raw IntPtr that is not marshaled. Reading it is left entirely to the
    /// handler.
    /// </summary>
    public delegate int CallbackIntPtr(int eqid, int end_status, IntPtr ptr, uint upara);
    public delegate int CallbackIntPtrPtr(int eqid, int end_status, IntPtr ptr, IntPtr upara);
    /// <summary>
    /// The alarm and event forms have identical signatures taking a uint id. They remain distinct
    /// delegate types, though, so an instance of one cannot be assigned to the other without
    /// wrapping.
    /// </summary>
    public delegate int CallbackNotifyAlarm(int eqid, int end_status, uint id, uint upara);
    public delegate int CallbackNotifyAlarmPtr(int eqid, int end_status, uint id, IntPtr upara);
    public delegate int CallbackNotifyEvent(int eqid, int end_status, uint id, uint upara);
    public delegate int CallbackNotifyEventPtr(int eqid, int end_status, uint id, IntPtr upara);
    /// <summary>
    /// S10F1, S10F3 and S10F5 all share the single ref int ack shape.
    /// </summary>
    public delegate int CallbackS10F1(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS10F1Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    public delegate int CallbackS10F3(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS10F3Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    public delegate int CallbackS10F5(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS10F5Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    /// <summary>
    /// Also used by S14F9. Both take the same TOBJ_S14_ERR_INFO struct by ref.
    /// </summary>
    public delegate int CallbackS14F11(int eqid, int end_status, ref TOBJ_S14_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS14F11Ptr(int eqid, int end_status, ref TOBJ_S14_ERR_INFO errinfo, IntPtr upara);
    /// <summary>
    /// Two S14F19 variants exist. This one takes TS14F20_ERR_INFO, while the _Rtc pair takes
    /// TRACT_ERR_INFO, so the chosen delegate must match what the native routine actually passes.
    /// </summary>
    public delegate int CallbackS14F19(int eqid, int end_status, ref TS14F20_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS14F19Ptr(int eqid, int end_status, ref TS14F20_ERR_INFO errinfo, IntPtr upara);
    public delegate int CallbackS14F19_Rtc(int eqid, int end_status, ref TRACT_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS14F19_RtcPtr(int eqid, int end_status, ref TRACT_ERR_INFO errinfo, IntPtr upara);
    /// <summary>
    /// Takes a single int by ref, here named dataack.
    /// </summary>
    public delegate int CallbackS14F21(int eqid, int end_status, ref int dataack, uint upara);
    public delegate int CallbackS14F21Ptr(int eqid, int end_status, ref int dataack, IntPtr upara);
    public delegate int CallbackS14F9(int eqid, int end_status, ref TOBJ_S14_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS14F9Ptr(int eqid, int end_status, ref TOBJ_S14_ERR_INFO errinfo, IntPtr upara);
    /// <summary>
    /// S15F3, S15F5, S15F13 and S15Fx all share TRCP_ERR_INFO. S15F7, S15F9 and S15F17 each use
    /// their own struct instead.
    /// </summary>
    public delegate int CallbackS15F13(int eqid, int end_status, ref TRCP_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS15F13Ptr(int eqid, int end_status, ref TRCP_ERR_INFO errinfo, IntPtr upara);
    public delegate int CallbackS15F17(int eqid, int end_status, ref TRCP_S15F18_INFO errinfo, uint upara);
    public delegate int CallbackS15F17Ptr(int eqid, int end_status, ref TRCP_S15F18_INFO errinfo, IntPtr upara);
    public delegate int CallbackS15F3(int eqid, int end_status, ref TRCP_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS15F3Ptr(int eqid, int end_status, ref TRCP_ERR_INFO errinfo, IntPtr upara);
    public delegate int CallbackS15F5(int eqid, int end_status, ref TRCP_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS15F5Ptr(int eqid, int end_status, ref TRCP_ERR_INFO errinfo, IntPtr upara);
    public delegate int CallbackS15F7(int eqid, int end_status, ref TRCP_S15F8_INFO errinfo, uint upara);
    public delegate int CallbackS15F7Ptr(int eqid, int end_status, ref TRCP_S15F8_INFO errinfo, IntPtr upara);
    public delegate int CallbackS15F9(int eqid, int end_status, ref TRCP_S15F10_INFO errinfo, uint upara);
    public delegate int CallbackS15F9Ptr(int eqid, int end_status, ref TRCP_S15F10_INFO errinfo, IntPtr upara);
    /// <summary>
    /// Same payload struct as S15F3, S15F5 and S15F13.
    /// </summary>
    public delegate int CallbackS15Fx(int eqid, int end_status, ref TRCP_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS15FxPtr(int eqid, int end_status, ref TRCP_ERR_INFO errinfo, IntPtr upara);
    /// <summary>
    /// S16F11, S16F15 and S16F17 share TPRJ_ERR_INFO. S16F5 uses the separate TPRJ_CMD_ERR_INFO and
    /// S16F27 uses TCJ_CMD_ERR_INFO.
    /// </summary>
    public delegate int CallbackS16F11(int eqid, int end_status, ref TPRJ_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS16F11Ptr(int eqid, int end_status, ref TPRJ_ERR_INFO errinfo, IntPtr upara);
    public delegate int CallbackS16F15(int eqid, int end_status, ref TPRJ_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS16F15Ptr(int eqid, int end_status, ref TPRJ_ERR_INFO errinfo, IntPtr upara);
    public delegate int CallbackS16F17(int eqid, int end_status, ref TPRJ_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS16F17Ptr(int eqid, int end_status, ref TPRJ_ERR_INFO errinfo, IntPtr upara);
    /// <summary>
    /// Receives a TPRJ_STATE_LIST even though the parameter is named errinfo.
    /// </summary>
    public delegate int CallbackS16F19(int eqid, int end_status, ref TPRJ_STATE_LIST errinfo, uint upara);
    public delegate int CallbackS16F19Ptr(int eqid, int end_status, ref TPRJ_STATE_LIST errinfo, IntPtr upara);
    /// <summary>
    /// Takes a single int by ref, named prjpace.
    /// </summary>
    public delegate int CallbackS16F21(int eqid, int end_status, ref int prjpace, uint upara);
    public delegate int CallbackS16F21Ptr(int eqid, int end_status, ref int prjpace, IntPtr upara);
    public delegate int CallbackS16F27(int eqid, int end_status, ref TCJ_CMD_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS16F27Ptr(int eqid, int end_status, ref TCJ_CMD_ERR_INFO errinfo, IntPtr upara);
    public delegate int CallbackS16F5(int eqid, int end_status, ref TPRJ_CMD_ERR_INFO errinfo, uint upara);
    public delegate int CallbackS16F5Ptr(int eqid, int end_status, ref TPRJ_CMD_ERR_INFO errinfo, IntPtr upara);
    /// <summary>
    /// The payload is a TSV_NAME_LIST by ref, unlike the value list used by S1F3.
    /// </summary>
    public delegate int CallbackS1F11(int eqid, int end_status, ref TSV_NAME_LIST namelist, uint upara);
    public delegate int CallbackS1F11Ptr(int eqid, int end_status, ref TSV_NAME_LIST namelist, IntPtr upara);
    /// <summary>
    /// S1F15 and S1F17 both use the plain ref int ack shape.
    /// </summary>
    public delegate int CallbackS1F15(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS1F15Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    public delegate int CallbackS1F17(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS1F17Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    /// <summary>
    /// S1F3 and S2F13 share the TV_VALUE_LIST payload.
    /// </summary>
    public delegate int CallbackS1F3(int eqid, int end_status, ref TV_VALUE_LIST vlist, uint upara);
    public delegate int CallbackS1F3Ptr(int eqid, int end_status, ref TV_VALUE_LIST vlist, IntPtr upara);
    public delegate int CallbackS2F13(int eqid, int end_status, ref TV_VALUE_LIST vlist, uint upara);
    public delegate int CallbackS2F13Ptr(int eqid, int end_status, ref TV_VALUE_LIST vlist, IntPtr upara);
    /// <summary>
    /// S2F15, S2F23, S2F31, S2F33, S2F35 and S2F37 all report a single int ack by ref.
    /// </summary>
    public delegate int CallbackS2F15(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS2F15Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    public delegate int CallbackS2F23(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS2F23Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    /// <summary>
    /// Takes a TEC_NAME_LIST, named name_list here.
    /// </summary>
    public delegate int CallbackS2F29(int eqid, int end_status, ref TEC_NAME_LIST name_list, uint upara);
    public delegate int CallbackS2F29Ptr(int eqid, int end_status, ref TEC_NAME_LIST name_list, IntPtr upara);
    public delegate int CallbackS2F31(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS2F31Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    public delegate int CallbackS2F33(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS2F33Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    public delegate int CallbackS2F35(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS2F35Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    public delegate int CallbackS2F37(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS2F37Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    /// <summary>
    /// S2F41 takes TRCMD_HERR_INFO, while S2F49 takes the distinct TERCMD_HERR_INFO, so the two are
    /// not interchangeable.
    /// </summary>
    public delegate int CallbackS2F41(int eqid, int end_status, ref TRCMD_HERR_INFO erinfo, uint upara);
    public delegate int CallbackS2F41Ptr(int eqid, int end_status, ref TRCMD_HERR_INFO erinfo, IntPtr upara);
    public delegate int CallbackS2F43(int eqid, int end_status, ref TSPOOL_ERR_INFO erinfo, uint upara);
    public delegate int CallbackS2F43Ptr(int eqid, int end_status, ref TSPOOL_ERR_INFO erinfo, IntPtr upara);
    /// <summary>
    /// S2F45 receives TLIMIT_ERR_LIST, whereas S2F47 receives TLIMIT_RSP_LIST.
    /// </summary>
    public delegate int CallbackS2F45(int eqid, int end_status, ref TLIMIT_ERR_LIST erlist, uint upara);
    public delegate int CallbackS2F45Ptr(int eqid, int end_status, ref TLIMIT_ERR_LIST erlist, IntPtr upara);
    public delegate int CallbackS2F47(int eqid, int end_status, ref TLIMIT_RSP_LIST list, uint upara);
    public delegate int CallbackS2F47Ptr(int eqid, int end_status, ref TLIMIT_RSP_LIST list, IntPtr upara);
    public delegate int CallbackS2F49(int eqid, int end_status, ref TERCMD_HERR_INFO erinfo, uint upara);
    public delegate int CallbackS2F49Ptr(int eqid, int end_status, ref TERCMD_HERR_INFO erinfo, IntPtr upara);
    /// <summary>
    /// S3F17, S3F23 and S3F25 share TCACT_ERR_INFO. S3F27 and S3F35 each have their own structs.
    /// </summary>
    public delegate int CallbackS3F17(int eqid, int end_status, ref TCACT_ERR_INFO erinfo, uint upara);
    public delegate int CallbackS3F17Ptr(int eqid, int end_status, ref TCACT_ERR_INFO erinfo, IntPtr upara);
    public delegate int CallbackS3F23(int eqid, int end_status, ref TCACT_ERR_INFO erinfo, uint upara);
    public delegate int CallbackS3F23Ptr(int eqid, int end_status, ref TCACT_ERR_INFO erinfo, IntPtr upara);
    public delegate int CallbackS3F25(int eqid, int end_status, ref TCACT_ERR_INFO erinfo, uint upara);
    public delegate int CallbackS3F25Ptr(int eqid, int end_status, ref TCACT_ERR_INFO erinfo, IntPtr upara);
    public delegate int CallbackS3F27(int eqid, int end_status, ref TACCESS_ERR_INFO erinfo, uint upara);
    public delegate int CallbackS3F27Ptr(int eqid, int end_status, ref TACCESS_ERR_INFO erinfo, IntPtr upara);
    public delegate int CallbackS3F35(int eqid, int end_status, ref TS3F36_ERR_INFO erinfo, uint upara);
    public delegate int CallbackS3F35Ptr(int eqid, int end_status, ref TS3F36_ERR_INFO erinfo, IntPtr upara);
    /// <summary>
    /// S5F3 reports a single ack, while S5F5 receives a TAL_S5F6_LIST.
    /// </summary>
    public delegate int CallbackS5F3(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS5F3Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    public delegate int CallbackS5F5(int eqid, int end_status, ref TAL_S5F6_LIST list, uint upara);
    public delegate int CallbackS5F5Ptr(int eqid, int end_status, ref TAL_S5F6_LIST list, IntPtr upara);
    /// <summary>
    /// S6F15 takes TCE_CONTENT and S6F19 takes TRP_CONTENT, both passed by ref as info.
    /// </summary>
    public delegate int CallbackS6F15(int eqid, int end_status, ref TCE_CONTENT info, uint upara);
    public delegate int CallbackS6F15Ptr(int eqid, int end_status, ref TCE_CONTENT info, IntPtr upara);
    public delegate int CallbackS6F19(int eqid, int end_status, ref TRP_CONTENT info, uint upara);
    public delegate int CallbackS6F19Ptr(int eqid, int end_status, ref TRP_CONTENT info, IntPtr upara);
    /// <summary>
    /// Single int ack by ref.
    /// </summary>
    public delegate int CallbackS6F23(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS6F23Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    /// <summary>
    /// Its IntPtr twin is declared after CallbackS7F19Ptr rather than next to it.
    /// </summary>
    public delegate int CallbackS7F1(int eqid, int end_status, ref int ack, uint upara);
    public delegate int CallbackS7F17(int eqid, int end_status, ref int ack7, uint upara);
    public delegate int CallbackS7F17Ptr(int eqid, int end_status, ref int ack7, IntPtr upara);
    public delegate int CallbackS7F19(int eqid, int end_status, ref TPPID_LIST list, uint upara);
    public delegate int CallbackS7F19Ptr(int eqid, int end_status, ref TPPID_LIST list, IntPtr upara);
    public delegate int CallbackS7F1Ptr(int eqid, int end_status, ref int ack, IntPtr upara);
    /// <summary>
    /// The Ptr form is the type of PrilavelS7F23Send's cback_s7f23. That handler receives the
    /// GCHandle pointer as upara and passes ack7 on by ref to the user's callback_s7f23.
    /// </summary>
    public delegate int CallbackS7F23(int eqid, int end_status, ref int ack7, uint upara);
    public delegate int CallbackS7F23Ptr(int eqid, int end_status, ref int ack7, IntPtr upara);
    /// <summary>
    /// Receives the same TFPP_INFO struct type that PrilavelS7F23Send fills through prepare_set.
    /// </summary>
    public delegate int CallbackS7F25(int eqid, int end_status, ref TFPP_INFO info, uint upara);
    public delegate int CallbackS7F25Ptr(int eqid, int end_status, ref TFPP_INFO info, IntPtr upara);
    /// <summary>
    /// Takes an int by ref named dummy, the same shape as the ack delegates.
    /// </summary>
    public delegate int CallbackS7F27(int eqid, int end_status, ref int dummy, uint upara);
    public delegate int CallbackS7F27Ptr(int eqid, int end_status, ref int dummy, IntPtr upara);
    /// <summary>
    /// Takes an int by ref named ppgnt.
    /// </summary>
    public delegate int CallbackS7F29(int eqid, int end_status, ref int ppgnt, uint upara);
    public delegate int CallbackS7F29Ptr(int eqid, int end_status, ref int ppgnt, IntPtr upara);
    public delegate int CallbackS7F3(int eqid, int end_status, ref int ack7, uint upara);
    public delegate int CallbackS7F3Ptr(int eqid, int end_status, ref int ack7, IntPtr upara);
    /// <summary>
    /// Takes TPP_INFO, a different struct from the TFPP_INFO used by S7F25.
    /// </summary>
    public delegate int CallbackS7F5(int eqid, int end_status, ref TPP_INFO info, uint upara);
    public delegate int CallbackS7F5Ptr(int eqid, int end_status, ref TPP_INFO info, IntPtr upara);
    /// <summary>
    /// The SendPrimary forms hand over the reply message as an IntPtr, while the A forms pass a
    /// DSHMSG by ref instead.
    /// </summary>
    public delegate int CallbackSendPrimary(int eqid, int end_status, IntPtr rmsg, uint upara);
    public delegate int CallbackSendPrimaryPtr(int eqid, int end_status, IntPtr rmsg, IntPtr upara);
    /// <summary>
    /// The only A form taking a DSHMSG for a primary send. It has no uint counterpart.
    /// </summary>
    public delegate int CallbackSendPrimaryPtrA(int eqid, int end_status, ref DSHMSG rmsg, IntPtr upara);
    /// <summary>
    /// This and CallbackSendResponsePtr take only eqid and the message, with no end_status or
    /// upara. The two signatures are identical.
    /// </summary>
    public delegate int CallbackSendResponse(int eqid, ref DSHMSG rmsg);
    /// <summary>
    /// The A forms add end_status and a user parameter, uint here and IntPtr in the Ptr version.
    /// </summary>
    public delegate int CallbackSendResponseA(int eqid, int end_status, ref DSHMSG rmsg, uint upara);
    public delegate int CallbackSendResponsePtr(int eqid, ref DSHMSG rmsg);
    public delegate int CallbackSendResponsePtrA(int eqid, int end_status, ref DSHMSG rmsg, IntPtr upara);
    /// <summary>
    /// The only delegate here returning void. It receives a uint transaction id and the message by
    /// ref.
    /// </summary>
    public delegate void PrilavelMsgPollEventHandler(int eqid, uint trid, ref DSHMSG smsg);
  }
}
