using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace ObdeLia
{
    public partial class prilavel_lib
    {
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeVidList@28", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeVidList(ref DSHMSG smsg, int s, int f, byte[] buff, int bufflen, ref uint list, int count);

        /// <summary>
        /// A decode fills list with native-allocated memory reached through its pointer fields.
        /// Each successful decode must be paired with PrilavelFreeTV_VALUE_LIST on the same struct, or
        /// that memory stays allocated.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeVarValMsg@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeVarValMsg(ref DSHMSG smsg, ref TV_VALUE_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeVarValMsg@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeVarValMsg(ref DSHMSG smsg, int s, int f, byte[] buff, int bufflen, ref TV_VALUE_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTV_VALUE_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTV_VALUE_LIST(ref TV_VALUE_LIST list);

        /// <summary>
        /// count sizes the native entry table. PrilavelAddTV_VALUE_LIST then appends into that capacity.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTV_VALUE_LIST@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTV_VALUE_LIST(ref TV_VALUE_LIST list, int count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTV_VALUE_LIST@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTV_VALUE_LIST(ref TV_VALUE_LIST list, uint vid, int fmt, int asize, byte[] value);

        /// <summary>
        /// Same export as the byte[] overload, since an IntPtr also fills one four-byte slot. This
        /// form lets the caller pass memory it already holds outside the managed heap, for example
        /// from Marshal.AllocHGlobal, which the garbage collector never moves.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTV_VALUE_LIST@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTV_VALUE_LIST(ref TV_VALUE_LIST list, uint vid, int fmt, int asize, IntPtr value);

        /// <summary>
        /// Decoded names are native allocations. Release them with PrilavelFreeTEC_NAME_LIST.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeEcNameMsg@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeEcNameMsg(ref DSHMSG smsg, ref TEC_NAME_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeEcNameMsg@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeEcNameMsg(ref DSHMSG smsg, int s, int f, byte[] buff, int bufflen, ref TEC_NAME_LIST list);

        /// <summary>
        /// Release counterpart for a TEC_NAME_LIST. Pass the struct variable the decode filled and
        /// not a copy of it, or the pointer fields that get released may not be the ones that were
        /// allocated.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTEC_NAME_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTEC_NAME_LIST(ref TEC_NAME_LIST list);

        /// <summary>
        /// Pair with PrilavelFreeTSV_NAME_LIST after use, as with the equipment-constant variant.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeSvNameMsg@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeSvNameMsg(ref DSHMSG smsg, ref TSV_NAME_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeSvNameMsg@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeSvNameMsg(ref DSHMSG smsg, int s, int f, byte[] buff, int bufflen, ref TSV_NAME_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTSV_NAME_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTSV_NAME_LIST(ref TSV_NAME_LIST list);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetTV_VALUE_LIST_vid@16", CharSet = CharSet.Ansi)]
        public static extern uint PrilavelGetTV_VALUE_LIST_vid(ref TV_VALUE_LIST list, int v_order, ref int fmt, ref int asize);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTV_VALUE_LIST_vid@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTV_VALUE_LIST_vid(ref TV_VALUE_LIST list, int v_order, uint vid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTV_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTV_INFO(ref TV_INFO info);

        // S2F23 TIACK的回复
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F23@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F23(ref DSHMSG smsg, ref TTRACE_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F23Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F23Response(int tiaack, ref DSHMSG smsg, byte[] buff, int buff_size);

        // S2F23
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS2F23@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS2F23(ref DSHMSG smsg, byte[] buff, int bufflen, ref TTRACE_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTTRACE_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTTRACE_INFO(ref TTRACE_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTTRACE_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTTRACE_INFO(ref TTRACE_INFO pinfo, ref TTRACE_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetupDsper@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelSetupDsper(ref TTRACE_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCheckTraceSV@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCheckTraceSV(ref TTRACE_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTTRACE_INFO@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTTRACE_INFO(ref TTRACE_INFO info, byte[] trid, byte[] dsper, int totsmp, int repgsz, int svid_count);

        /// <summary>
        /// Same export as the byte[] overload. Here the Ansi marshaler converts trid and dsper to
        /// zero-terminated bytes in the system code page, so the caller need not add a terminator.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTTRACE_INFO@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTTRACE_INFO(ref TTRACE_INFO info, string trid, string dsper, int totsmp, int repgsz, int svid_count);

        /// <summary>
        /// order is the slot index, from 0 up to svid_count - 1 as passed to PrilavelInitTTRACE_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTTRACE_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTTRACE_INFO(ref TTRACE_INFO info, int order, uint svid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDsperToBin@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDsperToBin(string dsper);

        /// <summary>
        /// S2F33 encode from a report list. Build the list with PrilavelInitTRP_LIST, PrilavelInitTRP_LINK
        /// and PrilavelAddTRP_LINK first, and free it afterwards.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS2F33@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS2F33(ref DSHMSG smsg, byte[] buff, int bufflen, ref TRP_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F33@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F33(ref DSHMSG smsg, ref TRP_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRP_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRP_LIST(ref TRP_LIST list);

        /// <summary>
        /// Separate release for a single TRP_INFO. The parameter is named list, but its type is
        /// TRP_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRP_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRP_INFO(ref TRP_INFO list);

        // S2F35
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS2F35@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS2F35(ref DSHMSG smsg, byte[] buff, int bufflen, ref TCE_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F35@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F35(ref DSHMSG smsg, ref TCE_LIST list);

        /// <summary>
        /// Release for a TCE_LIST that was built with the Init/Add sequence or filled by
        /// PrilavelDecodeS2F35.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCE_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCE_LIST(ref TCE_LIST list);

        /// <summary>
        /// count is the number of event links. Each link is then sized with PrilavelInitTCE_LINK and
        /// filled with PrilavelAddTCE_LINK, in that order.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCE_LIST@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCE_LIST(ref TCE_LIST list, int count);

        /// <summary>
        /// ce_order picks the link slot, and rp_count sizes its report-id list. Call this before
        /// any PrilavelAddTCE_LINK for the same ce_order.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCE_LINK@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTCE_LINK(ref TCE_LIST list, int ce_order, uint ceid, int rp_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTCE_LINK@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTCE_LINK(ref TCE_LIST list, int ce_order, uint rpid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRP_LIST@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRP_LIST(ref TRP_LIST list, int count);

        /// <summary>
        /// This mirrors PrilavelInitTCE_LINK. rp_order picks the report, and rp_count sizes the
        /// variable-id list that PrilavelAddTRP_LINK appends to.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRP_LINK@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTRP_LINK(ref TRP_LIST list, int rp_order, uint rpid, int rp_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTRP_LINK@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTRP_LINK(ref TRP_LIST list, int rp_order, uint vid);

        // S2F37
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCE_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCE_INFO(ref TCE_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS2F37@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS2F37(ref DSHMSG smsg, byte[] buff, int bufflen, ref uint list, int count, int ceed);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F37@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F37(ref DSHMSG smsg, ref uint list, ref int count, ref int ceed);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F41@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F41(ref DSHMSG smsg, ref TRCMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS2F41@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS2F41(ref DSHMSG smsg, byte[] buffer, int bufflen, ref TRCMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCMD_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCMD_INFO(ref TRCMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCMD_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCMD_ERR_INFO(ref TRCMD_ERR_INFO info);

        /// <summary>
        /// The full reply form takes both the request and the error info so that the reply can echo
        /// request parameters. erinfo is built with PrilavelInitTRCMD_ERR_INFO and PrilavelPutTRCMD_ERR_PARA.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F41Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F41Response(ref TRCMD_INFO info, ref TRCMD_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F41HResponse@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F41HResponse(ref TRCMD_HERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRCMD_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRCMD_INFO(ref TRCMD_INFO dinfo, ref TRCMD_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRCMD_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTRCMD_ERR_INFO(ref TRCMD_INFO info, ref TRCMD_ERR_INFO erinfo, int hcack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCMD_ERR_PARA@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCMD_ERR_PARA(ref TRCMD_INFO info, ref TRCMD_ERR_INFO erinfo, int order, int cpack);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F42@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F42(ref DSHMSG smsg, ref TRCMD_HERR_INFO info);

        /// <summary>
        /// Release for a TRCMD_HERR_INFO, whether decoded or built with the Init/Put pair.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCMD_HERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCMD_HERR_INFO(ref TRCMD_HERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRCMD_HERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRCMD_HERR_INFO(ref TRCMD_HERR_INFO info, int hcack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCMD_HERR_PARA@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCMD_HERR_PARA(ref TRCMD_HERR_INFO info, int order, string cpname, int cpack);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRCMD_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRCMD_INFO(ref TRCMD_INFO info, byte[] rcmd, int cp_count);

        /// <summary>
        /// Same export as the byte[] overload, with rcmd converted by the Ansi marshaler so that
        /// the terminator is added for the caller.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRCMD_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRCMD_INFO(ref TRCMD_INFO info, string rcmd, int cp_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTRCMD_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTRCMD_INFO(ref TRCMD_INFO info, byte[] cp_name, int fmt, int asize, byte[] cp_val);

        /// <summary>
        /// Same export as the byte[] overload. Here the name is a managed string and the value is
        /// an IntPtr to memory the caller holds outside the managed heap.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTRCMD_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTRCMD_INFO(ref TRCMD_INFO info, string cp_name, int fmt, int asize, IntPtr cp_val);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTRCMD_PARA@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTRCMD_PARA(ref TRCMD_INFO info, int order, int fmt, int asize, byte[] cp_val);

        /// <summary>
        /// IntPtr twin of the byte[] overload on the same export, used when the value already sits
        /// in unmanaged memory.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTRCMD_PARA@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTRCMD_PARA(ref TRCMD_INFO info, int order, int fmt, int asize, IntPtr cp_val);

        // S2F43
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F43@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F43(ref DSHMSG smsg, ref TSPOOL_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTSPOOL_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTSPOOL_INFO(ref TSPOOL_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTSPOOL_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTSPOOL_INFO(ref TSPOOL_INFO pinfo, ref TSPOOL_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F43Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F43Response(ref TSPOOL_INFO info, ref TSPOOL_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        /// <summary>
        /// Two native routines share one managed name. The shorter overload maps to the
        /// _PrilavelMakeS43ResponseExt@16 symbol and builds the reply from the error info alone.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F43ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F43Response(ref TSPOOL_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // S2F43 로서 Spool 설정하는 명령 보낼때
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS2F43@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS2F43(ref DSHMSG smsg, byte[] buff, int bufflen, ref TSPOOL_INFO info);

        /// <summary>
        /// This one has no "Prilavel" prefix in its native symbol. It writes into the message without a
        /// caller buffer.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_EncodeSpoolMsg@8", CharSet = CharSet.Ansi)]
        public static extern int EncodeSpoolMsg(ref DSHMSG smsg, ref TSPOOL_INFO info);

        /// <summary>
        /// Release for a TSPOOL_ERR_INFO built with PrilavelInitTSPOOL_ERR_INFO or filled by
        /// PrilavelDecodeS2F44.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTSPOOL_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTSPOOL_ERR_INFO(ref TSPOOL_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTSPOOL_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTSPOOL_ERR_INFO(ref TSPOOL_ERR_INFO info, int rsack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTSPOOL_ERR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTSPOOL_ERR_INFO(ref TSPOOL_ERR_INFO info, ref TSTRE_ERR_INFO errinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTSTRE_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTSTRE_ERR_INFO(ref TSTRE_ERR_INFO info);

        /// <summary>
        /// f_count sizes the function-error table that PrilavelPutTSTRE_ERR_INFO fills.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTSTRE_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTSTRE_ERR_INFO(ref TSTRE_ERR_INFO pinfo, int strack, int stream, int f_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTSTRE_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTSTRE_ERR_INFO(ref TSTRE_ERR_INFO info, int f_code, int func_err);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTSPOOL_INFO@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTSPOOL_INFO(ref TSPOOL_INFO info, int s_count);

        /// <summary>
        /// Append a stream entry built with PrilavelInitTSTRE_INFO and PrilavelPutTSTRE_INFO, up to the
        /// s_count passed to PrilavelInitTSPOOL_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTSPOOL_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTSPOOL_INFO(ref TSPOOL_INFO info, ref TSTRE_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTSTRE_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTSTRE_INFO(ref TSTRE_INFO pinfo, int stream, int f_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTSTRE_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTSTRE_INFO(ref TSTRE_INFO info, int f_code);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTSTRE_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTSTRE_INFO(ref TSTRE_INFO info);

        // S2F44
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F44@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F44(ref DSHMSG smsg, ref TSPOOL_ERR_INFO erinfo);

        // S2F45
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeLimit@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeLimit(ref DSHMSG smsg, ref TLIMIT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTLIMIT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTLIMIT_INFO(ref TLIMIT_INFO pinfo, ref TLIMIT_INFO sinfo);

        // S2F45 설정 명령
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeLimit@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeLimit(ref DSHMSG smsg, byte[] buff, int bufflen, ref TLIMIT_INFO info);

        /// <summary>
        /// Release for a TLIMIT_INFO, whether decoded, copied or built with
        /// PrilavelInitTLIMIT_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTLIMIT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTLIMIT_INFO(ref TLIMIT_INFO info);

        // S2F45 阀值列表讯息
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F45@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F45(ref DSHMSG smsg, ref TLIMIT_LIST info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS2F45@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS2F45(ref DSHMSG smsg, byte[] buff, int bufflen, ref TLIMIT_LIST info);

        /// <summary>
        /// Release for a TLIMIT_LIST. The parameter is named info, but the type is the list.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTLIMIT_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTLIMIT_LIST(ref TLIMIT_LIST info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTLIMIT_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTLIMIT_ERR_INFO(ref TLIMIT_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTLIMIT_LIST@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTLIMIT_LIST(ref TLIMIT_LIST pinfo, ref TLIMIT_LIST sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F45Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F45Response(ref TLIMIT_LIST info, ref TLIMIT_ERR_LIST erlist, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F45ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F45Response(ref TLIMIT_ERR_LIST erlist, ref DSHMSG smsg, byte[] buff, int buff_size);

        // S2F46
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F46@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F46(ref DSHMSG smsg, ref TLIMIT_ERR_LIST erlist);

        /// <summary>
        /// Release for a TLIMIT_ERR_LIST, whether decoded by PrilavelDecodeS2F46 or built with the
        /// Init/Put pair.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTLIMIT_ERR_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTLIMIT_ERR_LIST(ref TLIMIT_ERR_LIST info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTLIMIT_ERR_LIST@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTLIMIT_ERR_LIST(ref TLIMIT_ERR_LIST list, int vlaack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTLIMIT_ERR_LIST@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTLIMIT_ERR_LIST(ref TLIMIT_ERR_LIST list, ref TLIMIT_ERR_INFO errinfo);

        // aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTLIMIT_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTLIMIT_ERR_INFO(ref TLIMIT_ERR_INFO pinfo, uint vid, int lvack, int lmt_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTLIMIT_ERR_ID@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTLIMIT_ERR_ID(ref TLIMIT_ERR_INFO pinfo, int limit_id, int limitack);

        /// <summary>
        /// fmt and asize describe each upper and lower bound value. count sizes the limit table
        /// that PrilavelPutTLIMIT_INFO fills.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTLIMIT_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTLIMIT_INFO(ref TLIMIT_INFO info, uint vid, int fmt, int asize, int count);

        /// <summary>
        /// upperdb and lowerdb must each hold asize elements of format fmt, as given to
        /// PrilavelInitTLIMIT_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTLIMIT_INFO@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTLIMIT_INFO(ref TLIMIT_INFO info, int limit_id, byte[] upperdb, byte[] lowerdb);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTLIMIT_INFO@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTLIMIT_INFO(ref TLIMIT_INFO info, int limit_id, IntPtr upperdb, IntPtr lowerdb);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTLIMIT_LIST@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTLIMIT_LIST(ref TLIMIT_LIST list, int count);

        /// <summary>
        /// Appends a limit entry built with PrilavelInitTLIMIT_INFO and PrilavelPutTLIMIT_INFO, up to the
        /// count passed to PrilavelInitTLIMIT_LIST.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTLIMIT_LIST@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTLIMIT_LIST(ref TLIMIT_LIST list, ref TLIMIT_INFO info);

        // S2F48
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F48@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F48(ref DSHMSG smsg, ref TLIMIT_RSP_LIST list);

        /// <summary>
        /// Release for a TLIMIT_RSP_LIST decoded by PrilavelDecodeS2F48.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTLIMIT_RSP_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTLIMIT_RSP_LIST(ref TLIMIT_RSP_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTVLIMIT_EVENT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTVLIMIT_EVENT_INFO(ref TVLIMIT_EVENT_INFO info);

        /// <summary>
        /// Returns void, unlike most Copy bindings, which return an int, so no status can be
        /// checked. dinfo is written from sinfo.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTVLIMIT_EVENT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelCopyTVLIMIT_EVENT_INFO(ref TVLIMIT_EVENT_INFO dinfo, ref TVLIMIT_EVENT_INFO sinfo);

        // S2F49 -- host 下来enhance remote command
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS2F49@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS2F49(ref DSHMSG smsg, ref TERCMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS2F49@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS2F49(int eqid, ref DSHMSG smsg, byte[] buff, int bufflen, ref TERCMD_INFO info);

        /// <summary>
        /// Release for a TERCMD_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTERCMD_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTERCMD_INFO(ref TERCMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeEnRCmdPara@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeEnRCmdPara(ref TERCMD_PARA pinfo);

        /// <summary>
        /// Release for the error info built with PrilavelInitTERCMD_ERR_INFO and
        /// PrilavelPutTERCMD_ERR_PARA.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTERCMD_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTERCMD_ERR_INFO(ref TERCMD_ERR_INFO info);

        /// <summary>
        /// Release for a TERCMD_HERR_INFO built with PrilavelInitTERCMD_HERR_INFO and
        /// PrilavelPutTERCMD_HERR_PARA.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTERCMD_HERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTERCMD_HERR_INFO(ref TERCMD_HERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F49Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F49Response(ref TERCMD_INFO info, ref TERCMD_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS2F49ResponseH@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS2F49Response(ref TERCMD_HERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTERCMD_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTERCMD_INFO(ref TERCMD_INFO dinfo, ref TERCMD_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTERCMD_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTERCMD_ERR_INFO(ref TERCMD_INFO info, ref TERCMD_ERR_INFO erinfo, int hcack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTERCMD_ERR_PARA@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTERCMD_ERR_PARA(ref TERCMD_INFO info, ref TERCMD_ERR_INFO erinfo, int order, int cepack);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTERCMD_HERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTERCMD_HERR_INFO(ref TERCMD_HERR_INFO erinfo, int hcack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTERCMD_HERR_PARA@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTERCMD_HERR_PARA(ref TERCMD_HERR_INFO erinfo, int order, string cpname, int cepack);

        /// <summary>
        /// Same export as the string overload. A byte[] cpname must end in a zero byte of its own.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTERCMD_HERR_PARA@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTERCMD_HERR_PARA(ref TERCMD_HERR_INFO erinfo, int order, byte[] cpname, int cepack);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTERCMD_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTERCMD_INFO(ref TERCMD_INFO info, byte[] objspec, byte[] rcmd, int cp_count);

        /// <summary>
        /// String twin on the same export, with objspec and rcmd terminated by the marshaler.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTERCMD_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTERCMD_INFO(ref TERCMD_INFO info, string objspec, string rcmd, int cp_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTERCMD_INFO_PARA@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTERCMD_INFO_PARA(ref TERCMD_INFO info, byte[] cp_name, int fmt, int asize, byte[] cp_val);

        /// <summary>
        /// Same export as the byte[] overload. The name is a managed string and the value an IntPtr
        /// into unmanaged memory.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTERCMD_INFO_PARA@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTERCMD_INFO_PARA(ref TERCMD_INFO info, string cp_name, int fmt, int asize, IntPtr cp_val);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTERCMD_PARA_VAL@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTERCMD_PARA_VAL(ref TERCMD_INFO info, int pindex, int vindex, int fmt, int asize, byte[] cp_val);

        /// <summary>
        /// IntPtr twin of the byte[] overload on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTERCMD_PARA_VAL@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTERCMD_PARA_VAL(ref TERCMD_INFO info, int pindex, int vindex, int fmt, int asize, IntPtr cp_val);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTERCMD_PARA_EXT@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTERCMD_PARA_EXT(ref TERCMD_INFO info, byte[] cp_name, int pindex, int fmt, int asize, byte[] cp_val);

        /// <summary>
        /// String-name and IntPtr-value twin of the byte[] overload on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTERCMD_PARA_EXT@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTERCMD_PARA_EXT(ref TERCMD_INFO info, string cp_name, int pindex, int fmt, int asize, IntPtr cp_val);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetTERCMD_PARA@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetTERCMD_PARA(ref TERCMD_INFO info, int pindex, byte[] cp_name, ref int count);

        /// <summary>
        /// cp_name must have room for the name plus its terminator, as with the byte[] overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetTERCMD_PARA@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetTERCMD_PARA(ref TERCMD_INFO info, int pindex, StringBuilder cp_name, ref int count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetTERCMD_PARA_VAL@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetTERCMD_PARA_VAL(ref TERCMD_INFO info, int pindex, int vindex, ref int fmt, ref int asize, byte[] cp_val);

        /// <summary>
        /// Same export as the byte[] overload. cp_val here is an IntPtr to unmanaged memory that
        /// the caller has sized in advance.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetTERCMD_PARA_VAL@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetTERCMD_PARA_VAL(ref TERCMD_INFO info, int pindex, int vindex, ref int fmt, ref int asize, IntPtr cp_val);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetTERCMD_PARA_EXT@28", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetTERCMD_PARA_EXT(ref TERCMD_INFO info, int pindex, int pxindex, byte[] cp_name, ref int fmt, ref int asize, byte[] cp_val);

        /// <summary>
        /// cp_name must have room for the name plus its terminator, as with the StringBuilder
        /// overload of PrilavelGetTERCMD_PARA.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetTERCMD_PARA_EXT@28", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetTERCMD_PARA_EXT(ref TERCMD_INFO info, int pindex, int pxindex, StringBuilder cp_name, ref int fmt, ref int asize, IntPtr cp_val);

        /// <summary>
        /// Reads from the raw message only. The return value is an index into the action-name table
        /// kept by PrilavelGetCaActionName and PrilavelSetCaActionName.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetS3F17ActionObjectIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetS3F17ActionObjectIndex(ref DSHMSG smsg);

        // S3F17
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F17@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F17(ref DSHMSG smsg, ref TCACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS3F17@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS3F17(int eqid, ref DSHMSG smsg, byte[] buff, int bufflen, ref TCACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetContentMap@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetContentMap(ref DSHMSG smsg, ref TCACT_PARA info, int count, byte[] buff);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetSlotMap@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetSlotMap(ref DSHMSG smsg, ref TCACT_PARA info, int count, byte[] buff);

        /// <summary>
        /// Release for a TCACT_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCACT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCACT_INFO(ref TCACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F17Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F17Response(ref TCACT_INFO info, ref TCACT_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F17ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F17Response(ref TCACT_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTCACT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTCACT_INFO(ref TCACT_INFO dinfo, ref TCACT_INFO sinfo);

        /// <summary>
        /// Release for a TCACT_ERR_INFO built with PrilavelInitTCACT_ERR_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCACT_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCACT_ERR_INFO(ref TCACT_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCACT_CONTENT@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCACT_CONTENT(ref TCACT_CONTENT cinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCACT_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCACT_ERR_INFO(ref TCACT_ERR_INFO errinfo, int caack, int errcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTCACT_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelPutTCACT_ERR_INFO(ref TCACT_ERR_INFO errinfo, int order, int errcode, byte[] errtext);

        /// <summary>
        /// Same export, with errtext as an IntPtr to text the caller holds in unmanaged memory.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTCACT_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelPutTCACT_ERR_INFO(ref TCACT_ERR_INFO errinfo, int order, int errcode, IntPtr errtext);

        /// <summary>
        /// Same export, with errtext marshaled as a zero-terminated ANSI copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTCACT_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelPutTCACT_ERR_INFO(ref TCACT_ERR_INFO errinfo, int order, int errcode, string errtext);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCACT_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCACT_INFO(ref TCACT_INFO info, int action_x, byte[] carid, int ptn, int attr_count);

        /// <summary>
        /// String twin on the same export, with carid terminated by the marshaler.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCACT_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCACT_INFO(ref TCACT_INFO info, int action_x, string carid, int ptn, int attr_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTCACT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTCACT_INFO(ref TCACT_INFO info, ref TCACT_PARA attrdata);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeTCACT_PARA@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelMakeTCACT_PARA(ref TCACT_PARA info, int attr_x, int attrdata);

        /// <summary>
        /// Same export as the int overload. Native code sees a pointer in the third slot instead of
        /// a number, so pick the overload that matches what attr_x expects.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeTCACT_PARA@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelMakeTCACT_PARA(ref TCACT_PARA info, int attr_x, string attrdata);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTCACT_CONTENT@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTCACT_CONTENT(ref TCACT_PARA info, int order, byte[] lotid, byte[] substid);

        /// <summary>
        /// String twin on the same export, with lotid and substid terminated by the marshaler.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTCACT_CONTENT@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTCACT_CONTENT(ref TCACT_PARA info, int order, string lotid, string substid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTCACT_SLOT_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTCACT_SLOT_INFO(ref TCACT_PARA info, int order, int mapdata);

        // 내부 실행을 위한 Type String <==> Index
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCaActionName@4", CharSet = CharSet.Ansi)]
        public static extern IntPtr PrilavelGetCaActionName(int index);

        /// <summary>
        /// Name tables map an index to text and back. Set entries before decoding, so that
        /// PrilavelGetCaActionIndex and PrilavelGetCaAttrIdIndex can resolve incoming names.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetCaActionName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetCaActionName(int index, byte[] name);

        /// <summary>
        /// Same export as the byte[] overload, with the name marshaled as zero-terminated ANSI. The
        /// table lives in the library, so the name is seen by every caller in the process.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetCaActionName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetCaActionName(int index, string name);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCaActionIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetCaActionIndex(byte[] ca_action);

        /// <summary>
        /// String twin on the same export, with the terminator added by the marshaler.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCaActionIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetCaActionIndex(string ca_action);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCaAttrIdIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetCaAttrIdIndex(byte[] attrid);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCaAttrIdIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetCaAttrIdIndex(string attrid);

        /// <summary>
        /// Declared to return IntPtr because a string return would make the marshaler free the
        /// native pointer with CoTaskMemFree. Read the text with Marshal.PtrToStringAnsi, which
        /// copies it.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCaAttrName@4", CharSet = CharSet.Ansi)]
        public static extern IntPtr PrilavelGetCaAttrName(int index);

        /// <summary>
        /// Fills the attribute-name table at index. It has the same shape as
        /// PrilavelSetCaActionName, so a byte[] name needs its terminator.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetCaAttrName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetCaAttrName(int index, byte[] name);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetCaAttrName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetCaAttrName(int index, string name);

        // TPOD_INFO
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPOD_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPOD_INFO(ref TPOD_INFO info, ref TPOD_INFO sinfo);

        /// <summary>
        /// Release for a TPOD_INFO built with PrilavelInitPodInfo or copied.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPOD_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPOD_INFO(ref TPOD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitPodInfo@32", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitPodInfo(ref TPOD_INFO info, byte[] podid, int capacity, byte[] location, int id_status, int acc_status, int lock_status, int slotmap_status);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPodSlotid@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPodSlotid(ref TPOD_INFO info, int order, byte[] slotid);

        /// <summary>
        /// Same position scheme as PrilavelPutPodSlotid, carrying an int map value for slot order.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPodSlomap@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPodSlomap(ref TPOD_INFO info, int order, int slotmap);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F17_Pod@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F17_Pod(ref DSHMSG smsg, ref TPACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetPodContentMap@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetPodContentMap(ref DSHMSG smsg, ref TPACT_PARA info, int count, byte[] buff);

        /// <summary>
        /// Same shape as PrilavelGetSlotMap, for the pod variant.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetPodSlotMap@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetPodSlotMap(ref DSHMSG smsg, ref TPACT_PARA info, int count, byte[] buff);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPACT_INFO_ALL@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPACT_INFO_ALL(ref TPACT_INFO info);

        /// <summary>
        /// The second TPACT_INFO release binding. Choosing between the two decides which of the
        /// struct's allocations are released.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPACT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPACT_INFO(ref TPACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F17ResponsePod@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F17ResponsePod(ref TPACT_INFO info, ref TCACT_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // Aux functions
        // 기본 복사
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPACT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPACT_INFO(ref TPACT_INFO info, ref TPACT_INFO sinfo);

        /// <summary>
        /// Release for a TPACT_CONTENTMAP filled with PrilavelInitPodContent and
        /// PrilavelPutPodContent.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPACT_CONTENTMAP@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPACT_CONTENTMAP(ref TPACT_CONTENTMAP cinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitPodContent@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitPodContent(ref TPACT_CONTENTMAP info, int count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPodContent@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPodContent(ref TPACT_CONTENTMAP info, int order, byte[] slotid);

        // S3F17 for pod
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS3F17Pod@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS3F17Pod(int eqid, ref DSHMSG smsg, byte[] buff, int bufflen, ref TPACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPodContentMap@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPodContentMap(ref DSHMSG smsg, ref TPACT_INFO info, int x);

        /// <summary>
        /// Same shape as PrilavelPutPodContentMap, for the slot map.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPodSlotMap@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPodSlotMap(ref DSHMSG smsg, ref TPACT_INFO info, int x);

        // S3F18 for pod -- decode only
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F18Pod@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F18Pod(ref DSHMSG smsg, ref TCACT_ERR_INFO erinfo);

        // 설정후 실행할 명령및 자료를 설정
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPACT_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPACT_INFO(ref TPACT_INFO info, int action_x, byte[] podid, int ptn, int attr_count);

        // 명령에 대한 자료를 설정
        // String data는 length확인 필요
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPACT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPACT_INFO(ref TPACT_INFO info, ref TPACT_PARA attrdata);

        // 각 타입별
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeTPACT_PARA@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelMakeTPACT_PARA(ref TPACT_PARA para, int attr_x, byte[] attrdata);

        /// <summary>
        /// Same export as the byte[] overload. The third slot carries a plain int instead of a
        /// pointer.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeTPACT_PARA@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelMakeTPACT_PARA(ref TPACT_PARA para, int attr_x, int attrdata);

        /// <summary>
        /// Same export again, with the third slot holding an IntPtr to unmanaged data.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeTPACT_PARA@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelMakeTPACT_PARA(ref TPACT_PARA para, int attr_x, IntPtr attrdata);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTPACT_CONTENTMAP@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTPACT_CONTENTMAP(ref TPACT_PARA info, int order, byte[] slotid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTPACT_SLOTMAP@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTPACT_SLOTMAP(ref TPACT_PARA info, int order, int mapdata);

        // S3F25 PORT ACTION
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F25@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F25(ref DSHMSG smsg, ref TPORT_INFO info);

        /// <summary>
        /// Release for a TPORT_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPORT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPORT_INFO(ref TPORT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F25Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F25Response(ref TPORT_INFO info, ref TCACT_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F25ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F25Response(ref TCACT_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPORT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPORT_INFO(ref TPORT_INFO dinfo, ref TPORT_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS3F25@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS3F25(ref DSHMSG smsg, byte[] buff, int bufflen, ref TPORT_INFO info);

        // S3F26 PORT ACTION Response
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F26@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F26(ref DSHMSG smsg, ref TCACT_ERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPORT_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPORT_INFO(ref TPORT_INFO info, byte[] paction, int ptn, int para_count);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPORT_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPORT_INFO(ref TPORT_INFO info, string paction, int ptn, int para_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPORT_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPORT_INFO(ref TPORT_INFO info, byte[] pname, int fmt, int asize, byte[] pval);

        /// <summary>
        /// Same export, with a string name and an IntPtr value.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPORT_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPORT_INFO(ref TPORT_INFO info, string pname, int fmt, int asize, IntPtr pval);

        // S3F23 PORT GROUP ACTION
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F23@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F23(ref DSHMSG smsg, ref TPORTG_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS3F23@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS3F23(ref DSHMSG smsg, byte[] buff, int bufflen, ref TPORTG_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPORTG_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPORTG_INFO(ref TPORTG_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F23Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F23Response(ref TPORTG_INFO info, ref TCACT_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F23ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F23Response(ref TCACT_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // Aux Functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPORTG_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPORTG_INFO(ref TPORTG_INFO dinfo, ref TPORTG_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPORTG_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPORTG_INFO(ref TPORTG_INFO info, byte[] paction, int ptn, int para_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPORTG_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPORTG_INFO(ref TPORTG_INFO info, string paction, string group_name, int para_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPORTG_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPORTG_INFO(ref TPORTG_INFO info, byte[] pname, int fmt, int asize, byte[] pval);

        /// <summary>
        /// Same export as the byte[] overload, with a string name and an IntPtr value.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPORTG_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPORTG_INFO(ref TPORTG_INFO info, string pname, int fmt, int asize, IntPtr pval);

        // S3F27
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F27@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F27(ref DSHMSG smsg, ref TACCESS_INFO info);

        /// <summary>
        /// Release for a TACCESS_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTACCESS_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTACCESS_INFO(ref TACCESS_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F27Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F27Response(ref TACCESS_INFO info, ref TACCESS_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F27ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F27Response(ref TACCESS_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // Aux Functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTACCESS_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTACCESS_INFO(ref TACCESS_INFO dinfo, ref TACCESS_INFO sinfo);

        /// <summary>
        /// Release for a TACCESS_ERR_INFO built by either init overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTACCESS_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTACCESS_ERR_INFO(ref TACCESS_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTACCESS_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTACCESS_ERR_INFO(ref TACCESS_ERR_INFO errinfo, ref TACCESS_INFO info, int caack, int errcount);

        /// <summary>
        /// The same managed name binds to a separate export, _Ext@12. It takes no request, so
        /// errors are later added by port number through the matching Put overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTACCESS_ERR_INFO_Ext@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTACCESS_ERR_INFO(ref TACCESS_ERR_INFO errinfo, int caack, int errcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTACCESS_ERR_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTACCESS_ERR_INFO(ref TACCESS_ERR_INFO errinfo, ref TACCESS_INFO info, int order, int errcode, byte[] errtext);

        /// <summary>
        /// Binds to the _Ext@16 export. A port number replaces the order-plus-request pair, and
        /// errtext is marshaled as zero-terminated ANSI.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTACCESS_ERR_INFO_Ext@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTACCESS_ERR_INFO(ref TACCESS_ERR_INFO errinfo, int port, int errcode, string errtext);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS3F27@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS3F27(ref DSHMSG smsg, byte[] buff, int bufflen, ref TACCESS_INFO info);

        // S3F28 Response to S3F27
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F28@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F28(ref DSHMSG smsg, ref TACCESS_ERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTACCESS_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTACCESS_INFO(ref TACCESS_INFO info, int accessmode, int port_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTACCESS_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTACCESS_INFO(ref TACCESS_INFO info, int ptn);

        // S3F35 SET PLACE/REMOVE ACTION
        // Host側から受信
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F35@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F35(ref DSHMSG smsg, ref TS3F35_INFO info);

        /// <summary>
        /// Release for a TS3F35_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTS3F35_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTS3F35_INFO(ref TS3F35_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTS3F35_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTS3F35_INFO(ref TS3F35_INFO dst, ref TS3F35_INFO src);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS3F35@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS3F35(ref DSHMSG smsg, byte[] buff, int bufflen, ref TS3F35_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F36@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F36(ref DSHMSG smsg, ref TS3F36_ERR_INFO erinfo);

        /// <summary>
        /// Release for a TS3F36_ERR_INFO, whether decoded or built with the Init/Add pair.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTS3F36_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTS3F36_ERR_INFO(ref TS3F36_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTS3F36_ERR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTS3F36_ERR_INFO(ref TS3F36_ERR_INFO dinfo, ref TS3F36_ERR_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS3F35Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS3F35Response(ref TS3F36_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // Aux functions / Set Place/remove action -- command info的初始化
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTS3F35_INFO@32", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTS3F35_INFO(ref TS3F35_INFO info, byte[] jobaction, byte[] podid, int in_ptn, int out_ptn, int attr_count, int remove_inst_count, int place_inst_count);

        // Attr 초기화
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTS3F35_INFO_ATTR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTS3F35_INFO_ATTR_INFO(ref TS3F35_INFO info, ref TRTC_ATTR_INFO ainfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetTRTC_ATTR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelSetTRTC_ATTR_INFO(ref TRTC_ATTR_INFO info, int attr_index, byte[] attrdata);

        /// <summary>
        /// Same export as the byte[] overload. The third slot holds a plain int.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetTRTC_ATTR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelSetTRTC_ATTR_INFO(ref TRTC_ATTR_INFO info, int attr_index, int attrdata);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutS3F35_ContentMap@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelPutS3F35_ContentMap(ref TRTC_ATTR_INFO info, int order, byte[] slotid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutS3F35_SlotMap@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelPutS3F35_SlotMap(ref TRTC_ATTR_INFO info, int order, int slotmap);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRTC_ATTR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRTC_ATTR_INFO(ref TRTC_ATTR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRTC_REMOVE_INST_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRTC_REMOVE_INST_INFO(ref TRTC_REMOVE_INST_INFO info, byte[] ret_id, byte[] inst, int count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTRTC_REMOVE_INST_ATTR@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTRTC_REMOVE_INST_ATTR(ref TRTC_REMOVE_INST_INFO info, ref TRTC_ATTR_INFO ainfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRTC_REMOVE_INST_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRTC_REMOVE_INST_INFO(ref TRTC_REMOVE_INST_INFO info);

        // TS3F35_INFO -> remove_inst_list
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTRTC_REMOVE_INST_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTRTC_REMOVE_INST_INFO(ref TS3F35_INFO info, ref TRTC_REMOVE_INST_INFO ainfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRTC_REMOVE_INST_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRTC_REMOVE_INST_INFO(ref TRTC_REMOVE_INST_INFO dst, ref TRTC_REMOVE_INST_INFO src);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRTC_PLACE_INST_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRTC_PLACE_INST_INFO(ref TRTC_PLACE_INST_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTRTC_PLACE_INST_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTRTC_PLACE_INST_INFO(ref TS3F35_INFO info, byte[] ret_id, byte[] inst);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRTC_PLACE_INST_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRTC_PLACE_INST_INFO(ref TRTC_PLACE_INST_INFO dst, ref TRTC_PLACE_INST_INFO src);

        /// <summary>
        /// Returns void, unlike the other TRTC copy bindings, which return an int, so no status is
        /// available.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRTC_ATTR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelCopyTRTC_ATTR_INFO(ref TRTC_ATTR_INFO dst, ref TRTC_ATTR_INFO src);

        // S3F36
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTS3F36_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTS3F36_ERR_INFO(ref TS3F36_ERR_INFO info, int ack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTS3F36_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTS3F36_ERR_INFO(ref TS3F36_ERR_INFO info, int err_code, byte[] err_text);

        // S5
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS5F1@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS5F1(ref DSHMSG smsg, ref TAL_S5F1_INFO info);

        /// <summary>
        /// Release for a TAL_S5F1_INFO filled by PrilavelDecodeS5F1.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTAL_S5F1_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTAL_S5F1_INFO(ref TAL_S5F1_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS5F1Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS5F1Response(byte ackc5, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS5F6@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS5F6(ref DSHMSG smsg, ref TAL_S5F6_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTAL_S5F6_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTAL_S5F6_LIST(ref TAL_S5F6_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTAL_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTAL_INFO(ref TAL_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS6F1@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS6F1(ref DSHMSG smsg, ref TTRACE_DATA info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTTRACE_DATA@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTTRACE_DATA(ref TTRACE_DATA info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS6F1Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS6F1Response(byte ackc6, ref DSHMSG smsg, byte[] buff, int buff_size);

        // S6F11
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS6F11@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS6F11(int eqid, ref DSHMSG smsg, ref TCE_CONTENT info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS6F11@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS6F11(int eqid, uint ceid, int dataid, ref DSHMSG smsg, IntPtr buff, int buflen);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS6F13@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS6F13(int eqid, ref DSHMSG smsg, ref TCE_CONTENT info);

        /// <summary>
        /// Release for a TCE_CONTENT filled by the S6F11 or S6F13 decode.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCE_CONTENT@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCE_CONTENT(ref TCE_CONTENT info);

        /// <summary>
        /// Release for a TRP_CONTENT, for example one filled by PrilavelDecodeS6F20.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRP_CONTENT@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRP_CONTENT(ref TRP_CONTENT info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTV_CONTENT@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTV_CONTENT(ref TV_CONTENT info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS6F11Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS6F11Response(byte ackc6, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS6F13Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS6F13Response(byte ackc6, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitGetTCE_CONTENT@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitGetTCE_CONTENT(ref TCE_CONTENT info);

        // S6F20
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS6F20@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS6F20(int eqid, ref DSHMSG smsg, uint rpid, ref TRP_CONTENT info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F3@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F3(ref DSHMSG smsg, ref TPP_INFO info);

        /// <summary>
        /// Same shape as PrilavelDecodeS7F3 on a separate export, filling a TPP_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodePp@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodePp(ref DSHMSG smsg, ref TPP_INFO info);

        /// <summary>
        /// Release for a TPP_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPP_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPP_INFO(ref TPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS7F3@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS7F3(ref DSHMSG smsg, byte[] buff, int bufflen, ref TPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodePp@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodePp(ref DSHMSG smsg, ref TPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS7F3Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS7F3Response(byte ackc7, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F1@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F1(ref DSHMSG smsg, ref TPPINQ_INFO pinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreePpInqInfo@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreePpInqInfo(ref TPPINQ_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS7F1Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS7F1Response(byte ppgnt, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPP_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPP_INFO(ref TPP_INFO pinfo, ref TPP_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPPINQ_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPPINQ_INFO(ref TPPINQ_INFO pinfo, ref TPPINQ_INFO sinfo);

        /// <summary>
        /// Separate export with the same two-slot shape as PrilavelDecodeS7F3.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F3XX@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F3XX(ref DSHMSG smsg, ref TPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS7F3XX@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS7F3XX(ref DSHMSG smsg, ref TPP_INFO info);

        //aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitPpInfo@28", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitPpInfo(ref TPP_INFO info, int ppid_fmt, int ppid_size, byte[] ppid, int ppbody_fmt, int ppbody_size, byte[] ppbody);

        // aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitPpInfoExt@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitPpInfo(ref TPP_INFO info, string ppid, string ppbody);

        // S7F20
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F20@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F20(ref DSHMSG smsg, ref TPPID_LIST list);

        /// <summary>
        /// Release for a TPPID_LIST filled by PrilavelDecodeS7F20 or PrilavelDecodeS7F17.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPPID_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPPID_LIST(ref TPPID_LIST list);

        // S7F17
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F17@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F17(ref DSHMSG smsg, ref TPPID_LIST list);

        // S7F27
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F27@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F27(ref DSHMSG smsg, ref TPP_PVS_LIST list);

        /// <summary>
        /// Release for a TPP_PVS_LIST, whether decoded or built with the Init/Add pair.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPP_PVS_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPP_PVS_LIST(ref TPP_PVS_LIST list);

        // S7F27
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS7F27@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS7F27(ref DSHMSG smsg, byte[] buff, int bufflen, ref TPP_PVS_LIST list);

        // aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPP_PVS_LIST@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPP_PVS_LIST(ref TPP_PVS_LIST list, byte[] ppid, int err_count);

        /// <summary>
        /// String twin of the byte[] overload on the same export. err_count sizes the entries that
        /// PrilavelAddTPP_PVS_LIST appends.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPP_PVS_LIST@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPP_PVS_LIST(ref TPP_PVS_LIST list, string ppid, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPP_PVS_LIST@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPP_PVS_LIST(ref TPP_PVS_LIST list, int ackc7a, int seqnum, byte[] errw7);

        /// <summary>
        /// Same export, with errw7 marshaled as zero-terminated ANSI.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPP_PVS_LIST@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPP_PVS_LIST(ref TPP_PVS_LIST list, int ackc7a, int seqnum, string errw7);

        // S7F29
        // porgram의 gem상에서의 전체 Length
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F29@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F29(ref DSHMSG smsg, ref int length);

        // S7F5
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F5@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F5(ref DSHMSG smsg, byte[] ppid, int buffsize);

        // S7F23
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F23@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F23(ref DSHMSG smsg, ref TFPP_INFO info);

        /// <summary>
        /// Same two-slot shape as PrilavelDecodeS7F23 on its own export, filling a TFPP_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeFpp@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeFpp(ref DSHMSG smsg, ref TFPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTFPP_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTFPP_INFO(ref TFPP_INFO info, ref TFPP_INFO sinfo);

        /// <summary>
        /// Release for a TFPP_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTFPP_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTFPP_INFO(ref TFPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_FreeTFPP_CCODE@4", CharSet = CharSet.Ansi)]
        public static extern void FreeTFPP_CCODE(ref TFPP_CCODE info);

        //S7F24 FPP acceptance
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS7F23Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS7F23Response(int ackc7, ref TFPP_INFO info, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS7F23@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS7F23(ref DSHMSG smsg, byte[] buff, int bufflen, ref TFPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeFpp@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeFpp(ref DSHMSG smsg, ref TFPP_INFO info);

        // S7F231
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F231@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F231(ref DSHMSG smsg, ref TFPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS7F231@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS7F231(ref DSHMSG smsg, ref TFPP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitFppInfo@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitFppInfo(ref TFPP_INFO info, string ppid, string mdln, string softrev, int ccode_count);

        /// <summary>
        /// Same export as the string overload. Each byte[] here needs its own zero terminator.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitFppInfo@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitFppInfo(ref TFPP_INFO info, byte[] ppid, byte[] mdln, byte[] softrev, int ccode_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutFppCCode@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutFppCCode(ref TFPP_INFO info, int ccode_fmt, int ccode_size, int max_ccode_size, IntPtr ccode, int ppara_count);

        /// <summary>
        /// Same export as the IntPtr overload, with the code bytes given as a pinned byte[].
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutFppCCode@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutFppCCode(ref TFPP_INFO info, int ccode_fmt, int ccode_size, int max_ccode_size, byte[] ccode, int ppara_count);

        /// <summary>
        /// Adds to a single TFPP_CCODE, while PrilavelPutFppPParaInfo addresses the code by index inside
        /// TFPP_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutFppPPara@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutFppPPara(ref TFPP_CCODE info, int ppara_fmt, int ppara_size, int max_ppara_size, IntPtr ppara);
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutFppPPara@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutFppPPara(ref TFPP_CCODE info, int ppara_fmt, int ppara_size, int max_ppara_size, byte[] ppara);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutFppPParaInfo@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutFppPParaInfo(ref TFPP_INFO pinfo, int index, int ppara_fmt, int ppara_size, int max_ppara_size, IntPtr ppara);

        /// <summary>
        /// Same export as the IntPtr overload, with the parameter bytes as a byte[].
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutFppPParaInfo@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutFppPParaInfo(ref TFPP_INFO pinfo, int index, int ppara_fmt, int ppara_size, int max_ppara_size, byte[] ppara);

        // S7F25
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F25@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F25(ref DSHMSG smsg, StringBuilder ppid, int buffsize);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS7F25@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS7F25(ref DSHMSG smsg, byte[] ppid, int buffsize);

        // S10
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS10F1@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS10F1(ref DSHMSG smsg, ref int tid, byte[] text);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS10F1@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS10F1(ref DSHMSG smsg, ref int tid, IntPtr text);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS10F3@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS10F3(ref DSHMSG smsg, ref int tid, byte[] text);

        /// <summary>
        /// IntPtr twin of the byte[] overload on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS10F3@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS10F3(ref DSHMSG smsg, ref int tid, IntPtr text);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS10F5@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS10F5(ref DSHMSG smsg, ref TTERMTEXT_INFO pinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS10F5@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS10F5(ref DSHMSG smsg, byte[] buff, int bufflen, ref TTERMTEXT_INFO info);

        /// <summary>
        /// Release for a TTERMTEXT_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTTERMTEXT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTTERMTEXT_INFO(ref TTERMTEXT_INFO info);

        // aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTTERMTEXT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelCopyTTERMTEXT_INFO(ref TTERMTEXT_INFO pinfo, ref TTERMTEXT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTTERMTEXT_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTTERMTEXT_INFO(ref TTERMTEXT_INFO info, int tid, int count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTTERMTEXT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTTERMTEXT_INFO(ref TTERMTEXT_INFO info, byte[] text);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTTERMTEXT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTTERMTEXT_INFO(ref TTERMTEXT_INFO info, string text);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS3F101@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS3F101(ref DSHMSG smsg, ref TCAR_INFO info);

        /// <summary>
        /// Separate export with the same two-slot shape as PrilavelDecodeS3F101.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeCar@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeCar(ref DSHMSG smsg, ref TCAR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS3F101@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS3F101(ref DSHMSG smsg, byte[] buff, int bufflen, ref TCAR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeCar@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeCar(ref DSHMSG smsg, ref TCAR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTCAR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTCAR_INFO(ref TCAR_INFO info, ref TCAR_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTSLOT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTSLOT_INFO(ref TSLOT_INFO dinfo, ref TSLOT_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCAR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCAR_INFO(ref TCAR_INFO info);

        /// <summary>
        /// Release for one TSLOT_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTSLOT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTSLOT_INFO(ref TSLOT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCarInfo@32", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCarInfo(ref TCAR_INFO info, byte[] carid, byte[] usage, int map_status, int id_status, int acc_status, byte[] location, int slot_count);

        // TCAR aux func
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCarInfo@32", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCarInfo(ref TCAR_INFO info, string carid, string usage, int map_status, int id_status, int acc_status, string location, int slot_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCarSlotInfo@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCarSlotInfo(ref TCAR_INFO info, ref TSLOT_INFO sinfo);

        /// <summary>
        /// Separate export from PrilavelPutCarSlotInfo with the same two-slot shape. The name marks
        /// it as the copying variant.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCarSlotInfoCopy@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCarSlotInfoCopy(ref TCAR_INFO info, ref TSLOT_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCarSlotInfo@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCarSlotInfo(ref TSLOT_INFO sinfo, int slotid, byte[] mid, byte[] substid, byte[] substloc);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCarSlotInfo@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCarSlotInfo(ref TSLOT_INFO sinfo, int slotid, string mid, string substid, string substloc);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCarContent@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCarContent(ref TCACT_CONTENT info, int count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCarContent@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCarContent(ref TCACT_CONTENT info, int order, byte[] lotid, byte[] substid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTSUBST_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTSUBST_INFO(ref TSUBST_INFO info, ref TSUBST_INFO sinfo);

        /// <summary>
        /// Release for a TSUBST_INFO from init, copy or PrilavelObjToSubstInfo.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTSUBST_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTSUBST_INFO(ref TSUBST_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTSUBST_LOC_HIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTSUBST_LOC_HIST(ref TSUBST_LOC_HIST sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelObjToSubstInfo@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelObjToSubstInfo(ref TOBJ_INFO info, ref TSUBST_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeLocHistory@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeLocHistory(ref DSHMSG smsg, ref TSUBST_LOC_HIST info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeLocHistory@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeLocHistory(ref DSHMSG smsg, ref TSUBST_LOC_HIST info, byte[] buff, int length);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTSUBST_LOC_HIST@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTSUBST_LOC_HIST(ref TSUBST_LOC_HIST dinfo, ref TSUBST_LOC_HIST sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitSubstInfo@64", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitSubstInfo(ref TSUBST_INFO info,
            byte[] substid, byte[] acquiredID, byte[] lotID, byte[] subst_locID, byte[] subst_source,
            byte[] subst_destination, byte[] batch_locID, byte[] subst_pos_in_batch,
            int substIDstatus, int material_status, int subst_proc_state, int subst_state,
            int subst_loc_state, int subst_usage, int subst_type);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitSubstInfo@64", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitSubstInfo(ref TSUBST_INFO info,
            string substid, string acquiredID, string lotID, string subst_locID, string subst_source,
            string subst_destination, string batch_locID, string subst_pos_in_batch,
            int substIDstatus, int material_status, int subst_proc_state, int subst_state,
            int subst_loc_state, int subst_usage, int subst_type);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutSubstLocHist@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutSubstLocHist(ref TSUBST_INFO info, byte[] loc, byte[] time_in, byte[] time_out);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutSubstLocHist@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutSubstLocHist(ref TSUBST_INFO info, string loc, string time_in, string time_out);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitSubstLocHist@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitSubstLocHist(ref TSUBST_LOC_HIST info, int count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddSubstLocHist@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddSubstLocHist(ref TSUBST_LOC_HIST info, byte[] loc, byte[] time_in, byte[] time_out);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddSubstLocHist@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddSubstLocHist(ref TSUBST_LOC_HIST info, string loc, string time_in, string time_out);

        // S14 GetAttr
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F1@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F1(ref DSHMSG smsg, ref TATTR_INFO info);

        /// <summary>
        /// Release for a TATTR_INFO filled by PrilavelDecodeS14F1.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTATTR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTATTR_INFO(ref TATTR_INFO info);

        // SetAttr Err Response
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTOBJ_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTOBJ_ERR_INFO(ref TOBJ_ERR_INFO obj_errinfo, int objack, int errcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTOBJ_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTOBJ_ERR_INFO(ref TOBJ_ERR_INFO errinfo, int errcode, byte[] errtext);
        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTOBJ_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTOBJ_ERR_INFO(ref TOBJ_ERR_INFO errinfo, int errcode, string errtext);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTERR_INFO_LIST@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTERR_INFO_LIST(ref TERR_INFO erlist, int list_size, int errcode, byte[] errtext);
        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTERR_INFO_LIST@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTERR_INFO_LIST(ref TERR_INFO erlist, int list_size, int errcode, string errtext);
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelPutTERR_INFO(ref TERR_INFO erinfo, int errcode, byte[] errtext);
        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelPutTERR_INFO(ref TERR_INFO erinfo, int errcode, string errtext);


        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTERR_INFO_LIST@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTERR_INFO_LIST(ref TERR_INFO erlist, int list_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTERR_INFO(ref TERR_INFO erinfo);

        // S14 SetAttr
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F9@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F9(ref DSHMSG smsg, ref TOBJ_INFO info);
        /// <summary>
        /// Separate export with the same two-slot shape as PrilavelDecodeS14F9, filling a
        /// TOBJ_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeObject@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeObject(ref DSHMSG smsg, ref TOBJ_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeMOStat@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeMOStat(ref DSHMSG smsg, ref TOBJ_ATTR_INFO ainfo, int count, byte[] buff);

        /// <summary>
        /// Same shape as PrilavelDecodeMOStat.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeMOSpec@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeMOSpec(ref DSHMSG smsg, ref TOBJ_ATTR_INFO info, int count, byte[] buff);

        /// <summary>
        /// Same shape as PrilavelDecodeMOStat.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodePrCtrlSpec@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodePrCtrlSpec(ref DSHMSG smsg, ref TOBJ_ATTR_INFO info, int count, byte[] buff);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS14F9@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS14F9(ref DSHMSG smsg, byte[] buff, int bufflen, byte[] pinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeObjAttr@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeObjAttr(ref DSHMSG smsg, ref TOBJ_INFO pinfo);

        // Aux func for TOBJ_INFO
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTOBJ_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTOBJ_INFO(ref TOBJ_INFO info, ref TOBJ_INFO sinfo);

        /// <summary>
        /// Release for a TOBJ_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTOBJ_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTOBJ_INFO(ref TOBJ_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS14F9Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS14F9Response(ref TOBJ_INFO pinfo, ref TOBJ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTOBJ_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTOBJ_ERR_INFO(ref TOBJ_ERR_INFO info);

        // S14F11
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F11@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F11(ref DSHMSG smsg, ref TOBJ_INFO info);

        /// <summary>
        /// Same four-slot layout as PrilavelEncodeS14F9, with pinfo declared as byte[].
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS14F11@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS14F11(ref DSHMSG smsg, byte[] buff, int bufflen, byte[] pinfo);

        /// <summary>
        /// Same five-slot reply layout as PrilavelMakeS14F9Response.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS14F11Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS14F11Response(ref TOBJ_INFO pinfo, ref TOBJ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjInfo@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjInfo(ref TOBJ_INFO info, byte[] objid, byte[] objspec, byte[] objtype, int attr_count);
        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjInfo@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjInfo(ref TOBJ_INFO info, string objid, string objspec, string objtype, int attr_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjAttrInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjAttrInfo(ref TOBJ_INFO info, int attr_index, IntPtr attr_info);
        /// <summary>
        /// Same export, with the value as zero-terminated ANSI text.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjAttrInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjAttrInfo(ref TOBJ_INFO info, int attr_index, string attr_info);
        /// <summary>
        /// Same export, with the value as a plain int in the third slot.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjAttrInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjAttrInfo(ref TOBJ_INFO info, int attr_index, int attr_info);
        /// <summary>
        /// Same export, with the value as a pointer to a TCJ_TEXT_INFO built with
        /// PrilavelInitCjTextInfo and PrilavelPutCjTextInfo.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjAttrInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjAttrInfo(ref TOBJ_INFO info, int attr_index, ref TCJ_TEXT_INFO attr_info);
        /// <summary>
        /// Same export, with a pointer to a TVOID_LIST built with PrilavelInitCjVoidList and its
        /// Put calls.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjAttrInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjAttrInfo(ref TOBJ_INFO info, int attr_index, ref TVOID_LIST attr_info);
        /// <summary>
        /// Same export, with a pointer to a TPAUSE_EVENT built with PrilavelInitCjPauseEvent.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjAttrInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjAttrInfo(ref TOBJ_INFO info, int attr_index, ref TPAUSE_EVENT attr_info);
        /// <summary>
        /// Same export, with a pointer to a TCTRL_SPEC built with PrilavelInitCjProcessCtrlSpec.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjAttrInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjAttrInfo(ref TOBJ_INFO info, int attr_index, ref TCTRL_SPEC attr_info);
        /// <summary>
        /// Same export, with a pointer to a TPRJ_STATE_LIST. In each of these overloads the third
        /// slot holds either an int or an address, so it must match what attr_index expects.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjAttrInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjAttrInfo(ref TOBJ_INFO info, int attr_index, ref TPRJ_STATE_LIST attr_info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTMTRL_OUT_STAT@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTMTRL_OUT_STAT(ref TMTRL_OUT_STAT info);

        /// <summary>
        /// Release for a TMTRL_OUT_SPEC.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTMTRL_OUT_SPEC@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTMTRL_OUT_SPEC(ref TMTRL_OUT_SPEC info);

        /// <summary>
        /// Release for a TCTRL_SPEC.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCTRL_SPEC@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCTRL_SPEC(ref TCTRL_SPEC info);

        /// <summary>
        /// Release for a TCJ_TEXT_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCJ_TEXT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCJ_TEXT_INFO(ref TCJ_TEXT_INFO info);

        /// <summary>
        /// Releases a TVOID_LIST. The name ties it to lists of TMTRL_OUT_STAT entries.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeMtrlOutByStatus@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeMtrlOutByStatus(ref TVOID_LIST info);

        /// <summary>
        /// Releases a TVOID_LIST, named for lists of TMTRL_OUT_SPEC entries.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeMtrlOutSpec@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeMtrlOutSpec(ref TVOID_LIST info);

        /// <summary>
        /// Releases a TVOID_LIST, named for lists of TCTRL_SPEC entries.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeProcessingCtrlSpec@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeProcessingCtrlSpec(ref TVOID_LIST info);

        /// <summary>
        /// Release for a TPAUSE_EVENT.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPAUSE_EVENT@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPAUSE_EVENT(ref TPAUSE_EVENT info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjVoidList@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjVoidList(ref TVOID_LIST info, int void_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjVoidList@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjVoidList(ref TVOID_LIST info, byte[] void_info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjVoidList_TMTRL_OUT_STAT@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjVoidList_TMTRL_OUT_STAT(ref TVOID_LIST info, ref TMTRL_OUT_STAT void_info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjVoidList_TMTRL_OUT_SPEC@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjVoidList_TMTRL_OUT_SPEC(ref TVOID_LIST info, ref TMTRL_OUT_SPEC minfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjVoidList_TCTRL_SPEC@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjVoidList_TCTRL_SPEC(ref TVOID_LIST info, ref TCTRL_SPEC minfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjTextInfo@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjTextInfo(ref TCJ_TEXT_INFO info, int text_count);

        /// <summary>
        /// Appends one line up to text_count. A byte[] line needs its own terminator.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjTextInfo@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjTextInfo(ref TCJ_TEXT_INFO info, byte[] text);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjTextInfo@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjTextInfo(ref TCJ_TEXT_INFO info, string text);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjMtrlOutByStatus@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjMtrlOutByStatus(ref TMTRL_OUT_STAT info, int mtrl_status, byte[] carid, int slot_count);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjMtrlOutByStatus@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjMtrlOutByStatus(ref TMTRL_OUT_STAT info, int mtrl_status, string carid, int slot_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjMtrlOutByStatus@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjMtrlOutByStatus(ref TMTRL_OUT_STAT info, int slotid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjMtrlOutSpec@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjMtrlOutSpec(ref TMTRL_OUT_SPEC info, byte[] src_carid, int src_slot_count, byte[] dst_carid, int dst_slot_count);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjMtrlOutSpec@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjMtrlOutSpec(ref TMTRL_OUT_SPEC info, string src_carid, int src_slot_count, string dst_carid, int dst_slot_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjMtrlOutSpec@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjMtrlOutSpec(ref TMTRL_OUT_SPEC info, int src_slotid, int dst_slotid);

        /// <summary>
        /// Adds only to the source side, within src_slot_count, so the two sides can have different
        /// lengths.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjMtrlOutSpecSrc@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjMtrlOutSpecSrc(ref TMTRL_OUT_SPEC info, int src_slotid);

        /// <summary>
        /// Adds only to the destination side, within dst_slot_count.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjMtrlOutSpecDst@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjMtrlOutSpecDst(ref TMTRL_OUT_SPEC info, int dst_slotid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjProcessCtrlSpec@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjProcessCtrlSpec(ref TCTRL_SPEC info, byte[] prjobid, int ctrl_rule_count, int out_rule_count);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjProcessCtrlSpec@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjProcessCtrlSpec(ref TCTRL_SPEC info, string prjobid, int ctrl_rule_count, int out_rule_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjCtrlRuleInfo@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjCtrlRuleInfo(ref TCTRL_SPEC info, byte[] name, int fmt, int asize, byte[] value);

        /// <summary>
        /// Same export, with a string name and an IntPtr value.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjCtrlRuleInfo@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjCtrlRuleInfo(ref TCTRL_SPEC info, string name, int fmt, int asize, IntPtr value);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjOutRuleInfo@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjOutRuleInfo(ref TCTRL_SPEC info, int status, int fmt, int asize, byte[] value);

        /// <summary>
        /// IntPtr twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjOutRuleInfo@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjOutRuleInfo(ref TCTRL_SPEC info, int status, int fmt, int asize, IntPtr value);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjPRJobStatusList@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjPRJobStatusList(ref TPRJ_STATE_LIST info, int prj_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjPRJobStatus@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjPRJobStatus(ref TPRJ_STATE_LIST info, byte[] prjid, int state);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjPRJobStatus@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjPRJobStatus(ref TPRJ_STATE_LIST info, string prjid, int state);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitCjPauseEvent@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitCjPauseEvent(ref TPAUSE_EVENT info, int ce_count);

        /// <summary>
        /// Appends one event id. It is declared int here, while the event ids elsewhere, such as
        /// PrilavelInitTCE_LINK's ceid, are uint.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutCjPauseEvent@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutCjPauseEvent(ref TPAUSE_EVENT info, int ceid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F10@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F10(ref DSHMSG smsg, ref TOBJ_S14_ERR_INFO erinfo);

        /// <summary>
        /// Release for a TOBJ_S14_ERR_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTOBJ_S14_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTOBJ_S14_ERR_INFO(ref TOBJ_S14_ERR_INFO info);

        /// <summary>
        /// Release for a TOBJ_ATTR_INFO, such as one filled by PrilavelDecodeTOBJ_ATTR_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTOBJ_ATTR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTOBJ_ATTR_INFO(ref TOBJ_ATTR_INFO ainfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeTOBJ_ATTR@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeTOBJ_ATTR(ref DSHMSG smsg, ref TOBJ_ATTR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F1XAttr@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F1XAttr(ref DSHMSG smsg, ref TOBJ_S14_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeTOBJ_ATTR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeTOBJ_ATTR_INFO(ref DSHMSG smsg, ref TOBJ_ATTR_INFO ainfo);

        /// <summary>
        /// Same shape and target type as PrilavelDecodeS14F10.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F12@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F12(ref DSHMSG smsg, ref TOBJ_S14_ERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeTERR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeTERR_INFO(ref DSHMSG smsg, ref TERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetObjTypeName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetObjTypeName(int index, byte[] name);

        // 内部 실행을 위한 Type String <==> Index
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetObjTypeIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetObjTypeIndex(byte[] objtype);

        /// <summary>
        /// Returns IntPtr so the marshaler does not try to free the native text. Read it with
        /// Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCjObjAttrIdByIndex@4", CharSet = CharSet.Ansi)]
        public static extern IntPtr PrilavelGetCjObjAttrIdByIndex(int index);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCjObjAttrIdIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetCjObjAttrIdIndex(string attrid);

        /// <summary>
        /// Separate export from PrilavelGetCjObjAttrIdIndex. A byte[] attrid needs its terminator.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetObjAttrIdIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetObjAttrIdIndex(byte[] attrid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetCjObjAttrIdName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetCjObjAttrIdName(int index, byte[] name);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetCjObjAttrIdName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetCjObjAttrIdName(int index, string name);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetCjCmdName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetCjCmdName(int index, byte[] name);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetCjCmdName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetCjCmdName(int index, string name);

        /// <summary>
        /// Returns the index stored for cmd by PrilavelSetCjCmdName. A byte[] needs its terminator.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCjCmdIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetCjCmdIndex(byte[] cmd);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetCjCmdIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetCjCmdIndex(string cmd);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetSubstObjAttrIdName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetSubstObjAttrIdName(int index, byte[] name);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetSubstCmdName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetSubstCmdName(int index, byte[] name);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetSubstCmdIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetSubstCmdIndex(byte[] cmd);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F19_Rtc@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F19_Rtc(ref DSHMSG smsg, ref TRACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRACT_INFO_ALL@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRACT_INFO_ALL(ref TRACT_INFO info);

        /// <summary>
        /// The second TRACT_INFO release binding.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRACT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRACT_INFO(ref TRACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS14F19_RtcResponse@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS14F19_RtcResponse(ref TRACT_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRACT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRACT_INFO(ref TRACT_INFO dinfo, ref TRACT_INFO sinfo);

        // 설정후 실행할 명령및 자료를 설정
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRACT_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRACT_INFO(ref TRACT_INFO info, int opid, byte[] objspec, int action_index, int spcount);

        /// <summary>
        /// String twin of the byte[] overload on the same export. spcount sizes the table that
        /// PrilavelPutTRACT_PARA_INFO fills by sp_index.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRACT_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRACT_INFO(ref TRACT_INFO info, int opid, string objspec, int action_index, int spcount);

        // 명령에 대한 자료를 설정
        // String data는 length확인 필요
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRACT_PARA_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRACT_PARA_INFO(ref TRACT_INFO info, int sp_index, byte[] spval);

        /// <summary>
        /// Same export as the byte[] overload, with the value as an IntPtr to unmanaged memory.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRACT_PARA_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRACT_PARA_INFO(ref TRACT_INFO info, int sp_index, IntPtr spval);

        /// <summary>
        /// Same export, with a plain int in the value slot. Use the overload whose kind matches the
        /// parameter at sp_index.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRACT_PARA_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRACT_PARA_INFO(ref TRACT_INFO info, int sp_index, int spval);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS14F19_Rtc@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS14F19_Rtc(int eqid, ref DSHMSG smsg, byte[] buff, int bufflen, ref TRACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F20_Rtc@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F20_Rtc(ref DSHMSG smsg, ref TRACT_ERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRACT_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRACT_ERR_INFO(ref TRACT_ERR_INFO info);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRACT_ERR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRACT_ERR_INFO(ref TRACT_ERR_INFO info, ref TRACT_ERR_INFO sinfo);

        // 명령 수행후 전송
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRACT_ERR_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRACT_ERR_INFO(ref TRACT_ERR_INFO erinfo, int svcack, uint linkid, int sp_count, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRACT_ERR_INFO_PARA@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRACT_ERR_INFO_PARA(ref TRACT_ERR_INFO erinfo, int sp_index, byte[] spval);

        /// <summary>
        /// IntPtr twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRACT_ERR_INFO_PARA@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRACT_ERR_INFO_PARA(ref TRACT_ERR_INFO erinfo, int sp_index, IntPtr spval);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRACT_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRACT_ERR_INFO(ref TRACT_ERR_INFO erinfo, int errcode, byte[] errtext);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRTC_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRTC_INFO(ref TRTC_INFO info, ref TRTC_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRTC_INFO_ALL@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRTC_INFO_ALL(ref TRTC_INFO info);

        /// <summary>
        /// The second TRTC_INFO release binding. The choice decides which parts of info are
        /// released.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRTC_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRTC_INFO(ref TRTC_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitRtcInfo@32", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitRtcInfo(ref TRTC_INFO info, byte[] rtcid, int expo_count, int q_time, int id_status, int alloc_status, byte[] location, byte[] rtc_type);

        // for SVC Service
        //SVC table들
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitSvcNameTab@0", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitSvcNameTab();

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelTermSvcNameTab@0", CharSet = CharSet.Ansi)]
        public static extern void PrilavelTermSvcNameTab();

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetSvcNameIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetSvcNameIndex(byte[] ca_action);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetSvcName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetSvcName(int index, byte[] name);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitSvParaNameTab@0", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitSvParaNameTab();

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelTermSvParaNameTab@0", CharSet = CharSet.Ansi)]
        public static extern void PrilavelTermSvParaNameTab();

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetSpNameIndex@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetSpNameIndex(byte[] attrid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetSpName@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelSetSpName(int index, byte[] name);

        //S14F19
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F19@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F19(ref DSHMSG smsg, ref TS14F19_INFO info);

        /// <summary>
        /// Returns void, so no copy status is available. dinfo is written from sinfo.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTS14F19_INFO@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelCopyTS14F19_INFO(ref TS14F19_INFO dinfo, ref TS14F19_INFO sinfo);

        /// <summary>
        /// Release for a TS14F19_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTS14F19_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTS14F19_INFO(ref TS14F19_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTGSV_PARA@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTGSV_PARA(ref TGSV_PARA pinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS14F19Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS14F19Response(ref TS14F20_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTS14F20_ERR_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTS14F20_ERR_INFO(ref TS14F20_ERR_INFO dinfo, ref TS14F20_ERR_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTS14F19_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTS14F19_INFO(ref TS14F19_INFO info, uint opid, byte[] objspec, byte[] svcname, int spcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTS14F19_SP_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTS14F19_SP_INFO(ref TS14F19_INFO info, byte[] spname, int fmt, int size, byte[] spval);

        //TS14F20 ERROR response info
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTS14F20_ERR_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTS14F20_ERR_INFO(ref TS14F20_ERR_INFO erinfo, int svcack, uint linkid, int sp_count, int err_count);

        /// <summary>
        /// Same five-slot layout as PrilavelPutTS14F19_SP_INFO, filling the error info's parameter
        /// table up to sp_count.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTS14F20_SP_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTS14F20_SP_INFO(ref TS14F20_ERR_INFO erinfo, byte[] spname, int fmt, int size, byte[] spval);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTS14F20_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTS14F20_ERR_INFO(ref TS14F20_ERR_INFO erinfo, int errcode, byte[] errtext);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS14F19@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS14F19(int eqid, ref DSHMSG smsg, byte[] buff, int bufflen, ref TS14F19_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F20@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F20(ref DSHMSG smsg, ref TS14F20_ERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTS14F20_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTS14F20_ERR_INFO(ref TS14F20_ERR_INFO info);

        // S14F21
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS14F21@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS14F21(ref DSHMSG smsg, ref TS14F21_INFO info);

        /// <summary>
        /// Release for a TS14F21_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTS14F21_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTS14F21_INFO(ref TS14F21_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTS14F21_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTS14F21_INFO(ref TS14F21_INFO dinfo, ref TS14F21_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS14F21@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS14F21(int eqid, ref DSHMSG smsg, byte[] buff, int bufflen, ref TS14F21_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS14F21Response@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS14F21Response(int dataack, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTS14F21_INFO@24", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTS14F21_INFO(ref TS14F21_INFO info, uint opid, uint linkid, int spcount, int svcack, int errcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTS14F21_SP_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTS14F21_SP_INFO(ref TS14F21_INFO info, byte[] spname, int fmt, int size, byte[] spval);

        // TS14F21
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTS14F21_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTS14F21_ERR_INFO(ref TS14F21_INFO info, int errcode, byte[] errtext);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS15F3@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS15F3(ref DSHMSG smsg, byte[] buff, int bufflen, ref TRCP_ACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F3@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F3(ref DSHMSG smsg, ref TRCP_ACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_ACT_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_ACT_INFO(ref TRCP_ACT_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRCP_ACT_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRCP_ACT_INFO(ref TRCP_ACT_INFO dinfo, ref TRCP_ACT_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS15F3Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS15F3Response(ref TRCP_ACT_INFO pinfo, ref TRCP_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS15F3ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS15F3Response(ref TRCP_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // S15F5
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F5@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F5(ref DSHMSG smsg, ref TRCP_RENAME_INFO info);

        /// <summary>
        /// Release for a TRCP_RENAME_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_RENAME_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_RENAME_INFO(ref TRCP_RENAME_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRCP_RENAME_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRCP_RENAME_INFO(ref TRCP_RENAME_INFO dinfo, ref TRCP_RENAME_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS15F5Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS15F5Response(ref TRCP_RENAME_INFO pinfo, ref TRCP_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS15F5ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS15F5Response(ref TRCP_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // S15F8 Host <== RCP_Prepare의 결과
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F8@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F8(ref DSHMSG smsg, ref TRCP_S15F8_INFO erinfo);

        /// <summary>
        /// Release for a TRCP_S15F8_INFO filled by PrilavelDecodeS15F8.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_S15F8_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_S15F8_INFO(ref TRCP_S15F8_INFO info);

        // S15F13
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F13@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F13(ref DSHMSG smsg, ref TRCP_INFO info, ref int updt_flag);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS15F13@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS15F13(ref DSHMSG smsg, byte[] buff, int bufflen, ref TRCP_INFO rinfo, int updt_flag);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS15F13Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS15F13Response(ref TRCP_INFO pinfo, ref TRCP_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS15F13ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS15F13Response(ref TRCP_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        /// <summary>
        /// Release for a TRCP_ERR_INFO, whether built with PrilavelInitTRCP_ERR_INFO or decoded by
        /// PrilavelDecodeS15FRsp.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_ERR_INFO(ref TRCP_ERR_INFO info);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_INFO(ref TRCP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_PARA@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_PARA(ref TRCP_PARA info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRCP_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTRCP_INFO(ref TRCP_INFO info, ref TRCP_INFO sinfo);

        /// <summary>
        /// Returns void, unlike PrilavelCopyTRCP_INFO, which returns an int, so no status is
        /// available.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTRCP_PARA@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelCopyTRCP_PARA(ref TRCP_PARA info, ref TRCP_PARA sinfo);

        // S15F18
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS15F17Response@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS15F17Response(ref TRCP_INFO pinfo, ref TRCP_ERR_INFO erinfo, int sect, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS15F17ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS15F17Response(ref TRCP_S15F18_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // S15F131 : Recipe body request
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F131@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F131(ref DSHMSG smsg, ref TRCP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS15F131@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS15F131(ref DSHMSG smsg, byte[] buff, int bufflen, ref TRCP_INFO rinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeRcp@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeRcp(ref DSHMSG smsg, ref TRCP_INFO rinfo);

        // S15F5(X) : request recipe rename
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F5X@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F5X(ref DSHMSG smsg, byte[] rcpid, byte[] new_rcpid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS15F5X@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS15F5X(ref DSHMSG smsg, byte[] buff, int bufflen, byte[] rcpid, byte[] new_rcpid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitRcpInfo@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitRcpInfo(ref TRCP_INFO info, byte[] rcpspec, byte[] rcpbody, int para_count);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitRcpInfo@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitRcpInfo(ref TRCP_INFO info, string rcpspec, string rcpbody, int para_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutRcpPara@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutRcpPara(ref TRCP_INFO info, byte[] rcpparnm, int para_fmt, int para_size, byte[] rcpparval);

        /// <summary>
        /// Same export, with a string name and an IntPtr value.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutRcpPara@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutRcpPara(ref TRCP_INFO info, string rcpparnm, int para_fmt, int para_size, IntPtr rcpparval);

        // aux functions
        // 단순 erinfo
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15FRsp@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15FRsp(ref DSHMSG smsg, ref TRCP_ERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F17@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F17(ref DSHMSG smsg, ref TRCP_RETRIEVE_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_RETRIEVE_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_RETRIEVE_INFO(ref TRCP_RETRIEVE_INFO info);

        // S15f18
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F18@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F18(ref DSHMSG smsg, ref TRCP_S15F18_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeTRCP_SECNM@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeTRCP_SECNM(ref DSHMSG smsg, byte[] buff, ref TRCP_SECNM info);

        /// <summary>
        /// Release for a TRCP_S15F18_INFO, whether decoded or built with
        /// PrilavelInitTRCP_S15F18_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_S15F18_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_S15F18_INFO(ref TRCP_S15F18_INFO info);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_SECNM@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_SECNM(ref TRCP_SECNM info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_ATTR@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_ATTR(ref TRCP_ATTR info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRCP_S15F18_INFO@28", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTRCP_S15F18_INFO(
            ref TRCP_S15F18_INFO info, int q_count, int r_count, byte[] rcpbody, int s_count, int rmack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRCP_S15F18_INFO@28", CharSet = CharSet.Ansi)]
        public static extern int PrilavelInitTRCP_S15F18_INFO(
            ref TRCP_S15F18_INFO info, int q_count, int r_count, string rcpbody, int s_count, int rmack, int err_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCP_S15F18_M_SECNM_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCP_S15F18_M_SECNM_INFO(ref TRCP_S15F18_INFO info, string rcpsecname, int attrcount);

        /// <summary>
        /// Same three-slot layout on a separate export. Its attributes are filled by
        /// PrilavelPutTRCP_SECNM_ATTR, which addresses them by order.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCP_S15F18_SECNM_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCP_S15F18_SECNM_INFO(ref TRCP_S15F18_INFO info, string rcpsecname, int attrcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCP_M_SECNM_ATTR@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCP_M_SECNM_ATTR(ref TRCP_S15F18_INFO info, string attrid, int fmt, int size, IntPtr val);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCP_SECNM_ATTR@24", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCP_SECNM_ATTR(ref TRCP_S15F18_INFO info, int order, string attrid, int fmt, int size, IntPtr val);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCP_S15F18_ERR@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCP_S15F18_ERR(ref TRCP_S15F18_INFO info, int errcode, string errtext);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS15F10@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS15F10(ref DSHMSG smsg, ref TRCP_S15F10_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTRCP_S15F10_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTRCP_S15F10_INFO(ref TRCP_S15F10_INFO info);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeTERR_INFO_LIST@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeTERR_INFO_LIST(ref DSHMSG smsg, byte[] buff, ref TERR_INFO list, int count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTRCP_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTRCP_ERR_INFO(ref TRCP_ERR_INFO obj_errinfo, int rmack, int errcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCP_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCP_ERR_INFO(ref TRCP_ERR_INFO errinfo, int errcode, byte[] errtext);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTRCP_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTRCP_ERR_INFO(ref TRCP_ERR_INFO errinfo, int errcode, string errtext);

        //S16
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS16F11@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS16F11(ref DSHMSG smsg, ref TPRJ_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS16F15@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS16F15(ref DSHMSG smsg, ref TPRJ_LIST tlist);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodePrj@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodePrj(ref DSHMSG smsg, ref TPRJ_INFO info, ref TPRJ_LIST tlist, int lx);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS16F11@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS16F11(int eqid, ref DSHMSG smsg, byte[] buff, int bufflen, ref TPRJ_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS16F15@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS16F15(ref DSHMSG smsg, byte[] buff, int bufflen, ref TPRJ_LIST plist);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodePrj@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodePrj(ref DSHMSG smsg, ref TPRJ_INFO info);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPRJ_LIST@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPRJ_LIST(ref TPRJ_LIST list, ref TPRJ_LIST slist);

        // Aux functions : TPRJ_INFO Copy
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPRJ_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPRJ_INFO(ref TPRJ_INFO info, ref TPRJ_INFO sinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPRJ_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPRJ_LIST(ref TPRJ_LIST list);

        /// <summary>
        /// Release for a TPRJ_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPRJ_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPRJ_INFO(ref TPRJ_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F11Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F11Response(ref TPRJ_INFO pinfo, ref TPRJ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F11ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F11Response(ref TPRJ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F15Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F15Response(ref TPRJ_LIST pinfo, ref TPRJ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F15ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F15Response(ref TPRJ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyPrjObId@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelCopyPrjObId(ref TPRJ_ERR_INFO erinfo, ref TPRJ_LIST plist);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPRJ_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPRJ_ERR_INFO(ref TPRJ_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPRJ_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPRJ_ERR_INFO(ref TPRJ_ERR_INFO errinfo, int prj_count, int acka, int errcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTPRJ_ERR_PRJID@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTPRJ_ERR_PRJID(ref TPRJ_ERR_INFO errinfo, byte[] prjid);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTPRJ_ERR_PRJID@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTPRJ_ERR_PRJID(ref TPRJ_ERR_INFO errinfo, string prjid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTPRJ_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTPRJ_ERR_INFO(ref TPRJ_ERR_INFO errinfo, int errcode, byte[] errtext);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTPRJ_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTPRJ_ERR_INFO(ref TPRJ_ERR_INFO errinfo, int errcode, string errtext);

        // TPRJ_INFO
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitPrjInfo@32", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitPrjInfo(ref TPRJ_INFO info, byte[] prjobid,
            int mf, int cj_index, int m_count, int prrecipemethod, int prprocessstart, int ceid_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitPrjInfo@32", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitPrjInfo(ref TPRJ_INFO info, string prjobid,
            int mf, int cj_index, int m_count, int prrecipemethod, int prprocessstart, int ceid_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPrjRcpInfo@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelPutPrjRcpInfo(ref TPRJ_INFO info, ref TRCP_INFO rcp_info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPrjCarInfo@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPrjCarInfo(ref TPRJ_INFO info, ref TCAR_INFO cinfo);

        /// <summary>
        /// Appends one id up to m_count. A byte[] id needs its terminator.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPrjMid@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPrjMid(ref TPRJ_INFO info, byte[] mid);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPrjMid@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPrjMid(ref TPRJ_INFO info, string mid);

        /// <summary>
        /// Appends one event id as an int, up to ceid_count.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutPrjPauseCeid@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutPrjPauseCeid(ref TPRJ_INFO info, int ceid);

        // TPRJ_LIST
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPRJ_LIST@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPRJ_LIST(ref TPRJ_LIST list, int prj_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPRJ_LIST@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPRJ_LIST(ref TPRJ_LIST list, ref TPRJ_INFO prj_info);

        // TPRJ_ERR
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS16FRsp@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS16FRsp(ref DSHMSG smsg, ref TPRJ_ERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS16F20@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS16F20(ref DSHMSG smsg, ref TPRJ_STATE_LIST list);

        /// <summary>
        /// Release for a TPRJ_STATE_LIST, whether decoded or built with
        /// PrilavelInitCjPRJobStatusList.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPRJ_STATE_LIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPRJ_STATE_LIST(ref TPRJ_STATE_LIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS16F5@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS16F5(ref DSHMSG smsg, ref TPRJ_CMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS16F5@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS16F5(ref DSHMSG smsg, byte[] buff, int bufflen, ref TPRJ_CMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPRJ_CMD_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPRJ_CMD_INFO(ref TPRJ_CMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F5Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F5Response(ref TPRJ_CMD_INFO info, ref TPRJ_CMD_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F5ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F5Response(ref TPRJ_CMD_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPRJ_CMD_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPRJ_CMD_INFO(ref TPRJ_CMD_INFO dinfo, ref TPRJ_CMD_INFO sinfo);

        /// <summary>
        /// Release for a TPRJ_CMD_ERR_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPRJ_CMD_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPRJ_CMD_ERR_INFO(ref TPRJ_CMD_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPRJ_CMD_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPRJ_CMD_ERR_INFO(ref TPRJ_CMD_ERR_INFO errinfo, byte[] prjobid, int acka, int errcount);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPRJ_CMD_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPRJ_CMD_ERR_INFO(ref TPRJ_CMD_ERR_INFO errinfo, string prjobid, int acka, int errcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTPRJ_CMD_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTPRJ_CMD_ERR_INFO(ref TPRJ_CMD_ERR_INFO errinfo, int errcode, byte[] errtext);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutTPRJ_CMD_ERR_INFO@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutTPRJ_CMD_ERR_INFO(ref TPRJ_CMD_ERR_INFO errinfo, int errcode, string errtext);

        // aux func
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPRJ_CMD_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPRJ_CMD_INFO(ref TPRJ_CMD_INFO info, byte[] prjobid, byte[] cmd, int cp_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPRJ_CMD_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPRJ_CMD_INFO(ref TPRJ_CMD_INFO info, string prjobid, string cmd, int cp_count);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPRJ_CMD_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPRJ_CMD_INFO(ref TPRJ_CMD_INFO info, byte[] cpname, int cpval_fmt, int cpval_size, byte[] cpval);

        /// <summary>
        /// Same export, with a string name and an IntPtr value.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPRJ_CMD_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPRJ_CMD_INFO(ref TPRJ_CMD_INFO info, string cpname, int cpval_fmt, int cpval_size, IntPtr cpval);

        // S16F6
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS16F6@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS16F6(ref DSHMSG smsg, ref TPRJ_CMD_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS16F17@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS16F17(ref DSHMSG smsg, ref TPRJ_DEQ_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS16F17@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS16F17(ref DSHMSG smsg, byte[] buff, int bufflen, ref TPRJ_DEQ_INFO info);

        /// <summary>
        /// Release for a TPRJ_DEQ_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPRJ_DEQ_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPRJ_DEQ_INFO(ref TPRJ_DEQ_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F17Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F17Response(ref TPRJ_DEQ_INFO info, ref TPRJ_DEQ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F17ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F17Response(ref TPRJ_DEQ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F17ResponseExt2@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F17Response(ref TPRJ_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        // Aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTPRJ_DEQ_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTPRJ_DEQ_INFO(ref TPRJ_DEQ_INFO dinfo, ref TPRJ_DEQ_INFO sinfo);

        /// <summary>
        /// Release for a TPRJ_DEQ_ERR_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTPRJ_DEQ_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTPRJ_DEQ_ERR_INFO(ref TPRJ_DEQ_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDeqPrjId@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDeqPrjId(ref TPRJ_DEQ_INFO info, ref TPRJ_DEQ_ERR_INFO erinfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPRJ_DEQ_ERR_INFO@16", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPRJ_DEQ_ERR_INFO(ref TPRJ_DEQ_ERR_INFO errinfo, ref TPRJ_DEQ_INFO info, int acka, int errcount);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTPRJ_DEQ_INFO@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTPRJ_DEQ_INFO(ref TPRJ_DEQ_INFO info, int prj_count);

        /// <summary>
        /// Appends one job id, up to prj_count. A byte[] id needs its terminator.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPRJ_DEQ_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPRJ_DEQ_INFO(ref TPRJ_DEQ_INFO info, byte[] prjid);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTPRJ_DEQ_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTPRJ_DEQ_INFO(ref TPRJ_DEQ_INFO info, string prjid);

        // TCJ_INFO

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeS16F27@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeS16F27(ref DSHMSG smsg, ref TCJ_CMD_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeS16F27@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeS16F27(ref DSHMSG smsg, byte[] buff, int bufflen, ref TCJ_CMD_INFO info);

        /// <summary>
        /// Release for a TCJ_CMD_INFO from decode, init or copy.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCJ_CMD_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCJ_CMD_INFO(ref TCJ_CMD_INFO info);

        //S16F28
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F27Response@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F27Response(ref TCJ_CMD_INFO info, ref TCJ_CMD_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelMakeS16F27ResponseExt@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelMakeS16F27Response(ref TCJ_CMD_ERR_INFO erinfo, ref DSHMSG smsg, byte[] buff, int buff_size);

        //aux function
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCopyTCJ_CMD_INFO@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCopyTCJ_CMD_INFO(ref TCJ_CMD_INFO dinfo, ref TCJ_CMD_INFO sinfo);

        /// <summary>
        /// Release for a TCJ_CMD_ERR_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTCJ_CMD_ERR_INFO@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTCJ_CMD_ERR_INFO(ref TCJ_CMD_ERR_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCJ_CMD_ERR_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCJ_CMD_ERR_INFO(ref TCJ_CMD_ERR_INFO errinfo, int acka, int err_flag, int errcode, byte[] errtext);

        /// <summary>
        /// Same export, with errtext as an IntPtr to unmanaged text.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCJ_CMD_ERR_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCJ_CMD_ERR_INFO(ref TCJ_CMD_ERR_INFO errinfo, int acka, int err_flag, int errcode, IntPtr errtext);

        /// <summary>
        /// Same export. A bool marshals by default as a four-byte Win32 BOOL, 1 for true and 0 for
        /// false, so it fills the err_flag slot like the int overloads do.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCJ_CMD_ERR_INFO@20", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCJ_CMD_ERR_INFO(ref TCJ_CMD_ERR_INFO errinfo, int acka, bool err_flag, int errcode, string errtext);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCJ_CMD_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCJ_CMD_INFO(ref TCJ_CMD_INFO info, byte[] ctljobid, int cmd);

        /// <summary>
        /// String twin on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitTCJ_CMD_INFO@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitTCJ_CMD_INFO(ref TCJ_CMD_INFO info, string ctljobid, int cmd);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTCJ_CMD_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTCJ_CMD_INFO(ref TCJ_CMD_INFO info, byte[] cpname, int cpval_fmt, int cpval_size, byte[] cpval);

        /// <summary>
        /// Same export, with a string name and an IntPtr value.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTCJ_CMD_INFO@20", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTCJ_CMD_INFO(ref TCJ_CMD_INFO info, string cpname, int cpval_fmt, int cpval_size, IntPtr cpval);

        /// <summary>
        /// Takes the list as an IntPtr, while PrilavelAddBinDlist takes it by reference. A caller
        /// holding the list in managed memory must give its address in a form the garbage collector
        /// will not move.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTBIN_DLIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTBIN_DLIST(IntPtr list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddBinDlist@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddBinDlist(ref TBIN_DLIST list, int i, uint id, byte[] name);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeBinDlist@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeBinDlist(ref DSHMSG smsg, ref TBIN_DLIST list, byte[] buff, int bufflen);

        /// <summary>
        /// Also takes an IntPtr, like PrilavelFreeTBIN_DLIST, so the same rule about a fixed
        /// address applies.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTTEXT_DLIST@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeTTEXT_DLIST(IntPtr list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelAddTextDlist@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelAddTextDlist(ref TTEXT_DLIST list, int i, byte[] id, byte[] name);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelDecodeTextDlist@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelDecodeTextDlist(ref DSHMSG smsg, ref TTEXT_DLIST list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelEncodeTextDlist@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelEncodeTextDlist(ref DSHMSG smsg, ref TTEXT_DLIST list, byte[] buff, int bufflen);

        // Release Memory를 수행하지 않고 Msg Buffer를 할당하는 경우에 사용
        // Attribute에 TValueList 밑에 TVDATA.asize 초기화 문제 예외처리를 위하여 추가함

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetupMsgForSend@24", CharSet = CharSet.Ansi)]
        public static extern void PrilavelSetupMsgForSend(ref DSHMSG smsg, int s, int f, int wbit, byte[] buff, int len);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetupMsgForSend@24", CharSet = CharSet.Ansi)]
        public static extern void PrilavelSetupMsgForSend(ref DSHMSG smsg, int s, int f, int wbit, IntPtr buff, int len);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeMsg@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeMsg(ref DSHMSG smsg);

        /// <summary>
        /// Same export as the ref overload. Here the message is given by address, for example one
        /// reached through a pointer from PrilavelGetList.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeMsg@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeMsg(IntPtr smsg);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelRegDefaultSxFyFunc@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelRegDefaultSxFyFunc(int eqid, ref TPRI_PRO_INFO pri_pro_info_tab);

        // U_ function
        [DllImport("dshgemlib.dll", EntryPoint = "_U_FreeMsg@4", CharSet = CharSet.Ansi)]
        public static extern void U_FreeMsg(ref DSHMSG smsg);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelResponseSxFy@16", CharSet = CharSet.Ansi)]
        public static extern int PrilavelResponseSxFy(int eqix, uint trid, ref DSHMSG prmsg, prilavel_api.CallbackSendResponse callback);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetSerialNo@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelGetSerialNo(IntPtr bb);

        /// <summary>
        /// Same export as the IntPtr overload, with the output in a pinned byte[]. Again no length
        /// is passed, so size the array in advance.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetSerialNo@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelGetSerialNo(byte[] bb);

        /// <summary>
        /// Each backup check has a byte[] overload and a string overload on the same symbol. A
        /// byte[] dir needs its own terminating zero. Release the results with PrilavelFreeTBACKUP_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupEcInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupEcInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupSvInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupSvInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload. dir must end with its own zero byte.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupDvInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupDvInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules as the other byte[] checks.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupPpInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupPpInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupFppInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupFppInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupRcpInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupRcpInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupCarInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupCarInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupSubstInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupSubstInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupCjInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupCjInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupPrjInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupPrjInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupRtcInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupRtcInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// byte[] overload, same rules.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupPodInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupPodInfo(byte[] dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload on the same export as its byte[] twin. dir is converted to
        /// zero-terminated ANSI, so a path character outside the system code page cannot be
        /// represented.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupEcInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupEcInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload, with the same marshaling as the other string checks.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupSvInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupSvInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupDvInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupDvInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// Only a string overload is declared for this check. A byte[] path would need a new
        /// declaration on the same export.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupRpInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupRpInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// Only a string overload is declared here too.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupCeInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupCeInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupPpInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupPpInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupFppInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupFppInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupRcpInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupRcpInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupCarInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupCarInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupSubstInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupSubstInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupCjInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupCjInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupPrjInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupPrjInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupRtcInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupRtcInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        /// <summary>
        /// String overload.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelCkBkupPodInfo@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelCkBkupPodInfo(string dir, Int32 up_flag, ref TBACKUP_INFO info);

        //Release the backup info
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeTBACKUP_INFO@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelFreeTBACKUP_INFO(ref TBACKUP_INFO info);

        // aux functions
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelStartPerformanceTimer@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelStartPerformanceTimer(int eqid);

        /// <summary>
        /// Takes the same eqid as PrilavelStartPerformanceTimer. The result is returned as a 32-bit
        /// float.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelStopPerformanceTimer@4", CharSet = CharSet.Ansi)]
        public static extern float PrilavelStopPerformanceTimer(int eqid);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelBeep@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelBeep(int n, int interval);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelBeepAccept@0", CharSet = CharSet.Ansi)]
        public static extern void PrilavelBeepAccept();

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFormatDateTime@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFormatDateTime(byte[] buff, byte[] fmt);

        /// <summary>
        /// Same export, with fmt marshaled as zero-terminated ANSI.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFormatDateTime@8", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFormatDateTime(byte[] buff, string fmt);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelSetMemLeakCkFlag@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelSetMemLeakCkFlag(int flag);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutNullChar@12", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutNullChar(IntPtr ptr, int pos, int max_size);

        /// <summary>
        /// max_list caps the queue, and wtime is a wait time. Pair with PrilavelTermList.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelInitList@12", CharSet = CharSet.Ansi)]
        public static extern void PrilavelInitList(ref TPrilavelList list, int max_list, int wtime);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelTermList@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelTermList(ref TPrilavelList list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutList@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutList(ref TPrilavelList list, byte[] tab);

        /// <summary>
        /// Same export. The element is a pointer to a TMSG_QUEUE_INFO.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutList@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutList(ref TPrilavelList list, ref TMSG_QUEUE_INFO minfo);

        /// <summary>
        /// Same export. The element is an IntPtr, for data the caller has placed in unmanaged
        /// memory.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutList@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutList(ref TPrilavelList list, IntPtr minfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetList@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetList(ref TPrilavelList list, byte[] tab);

        /// <summary>
        /// minfo comes back as a pointer owned by the queue's producer. It is read with Marshal and
        /// released through PrilavelFreeMem when native code allocated it.
        /// </summary>
        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetList@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelGetList(ref TPrilavelList list, ref IntPtr minfo);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelListCount@4", CharSet = CharSet.Ansi)]
        public static extern int PrilavelListCount(ref TPrilavelList list);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelPutBackList@8", CharSet = CharSet.Ansi)]
        public static extern int PrilavelPutBackList(ref TPrilavelList list, byte[] tab);

        [DllImport("dshgemlib.dll", EntryPoint = "_PrilavelFreeMem@4", CharSet = CharSet.Ansi)]
        public static extern void PrilavelFreeMem(IntPtr ptr);

        // Win32 Library
        [DllImport("USER32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wp, int lp);

        /// <summary>
        /// No CharSet is set, so the default Ansi applies. user32 exports only SendMessageA and
        /// SendMessageW, so the runtime binds SendMessageA. The four overloads differ only in
        /// whether wParam and lParam are int or IntPtr, which have the same width in a 32-bit
        /// process.
        /// </summary>
        [DllImport("USER32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, int lp);

        /// <summary>
        /// Same binding as the other overloads, with lParam as an IntPtr, for example a pointer to
        /// data the receiver reads.
        /// </summary>
        [DllImport("USER32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wp, IntPtr lp);

        /// <summary>
        /// Same binding, with both message parameters as IntPtr.
        /// </summary>
        [DllImport("USER32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        /// <summary>
        /// Binds CreateMutexA under the default Ansi setting. A byte[] name needs its own zero
        /// terminator. The call returns IntPtr.Zero on failure. If the name already exists, it
        /// returns a handle to the existing mutex, and the last-error value is ERROR_ALREADY_EXISTS
        /// (183).
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateMutex")]
        public static extern IntPtr CreateMutex(IntPtr attr, bool own, byte[] name);

        /// <summary>
        /// Same native function, with the name converted to zero-terminated ANSI. A null string
        /// gives an unnamed mutex.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateMutex")]
        public static extern IntPtr CreateMutex(IntPtr attr, bool own, string name);

        /// <summary>
        /// Binds CreateEventA. Passing 0 for security and IntPtr.Zero for the name gives an unnamed
        /// event with default security. Both bools marshal as four-byte BOOL values.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateEvent")]
        public static extern IntPtr CreateEvent(int security, bool man_reset, bool init_state, IntPtr evt_name);

        /// <summary>
        /// Signals the event. The BOOL result is nonzero, seen as true, on success.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetEvent")]
        public static extern bool SetEvent(IntPtr hevent);

        /// <summary>
        /// Returns the event to nonsignaled, which a manual-reset event needs before it can block
        /// waiters again.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "ResetEvent")]
        public static extern bool ResetEvent(IntPtr hevent);

        /// <summary>
        /// t is in milliseconds, and 0xFFFFFFFF waits without limit. The result is 0 when signaled,
        /// 0x80 when a mutex was abandoned, 0x102 on timeout and 0xFFFFFFFF on failure.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WaitForSingleObject")]
        public static extern System.UInt32 WaitForSingleObject(IntPtr h, uint t);

        /// <summary>
        /// Only the thread that owns the mutex through a wait or CreateMutex can release it.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "ReleaseMutex")]
        public static extern void ReleaseMutex(IntPtr h);

        /// <summary>
        /// Closes a handle from CreateMutex or CreateEvent. A handle closed here must not be used
        /// again, including in a pending WaitForSingleObject on another thread.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        public static extern bool CloseHandle(IntPtr h);

        /// <summary>
        /// Returns the calling thread's last Win32 error. Read it directly after the call it should
        /// describe, since a later Win32 call on the same thread can replace the value.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetLastError")]
        public static extern Int32 GetLastError();

        /// <summary>
        /// The managed name CopyMemory maps to RtlMoveMemory, which copies inNumOfBytes from inSrc
        /// to outDest and handles overlapping ranges. Both pointers must reach memory at least that
        /// long that does not move during the copy.
        /// </summary>
        [DllImport("Kernel32.Dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr outDest, IntPtr inSrc, System.UInt32 inNumOfBytes);
    }
}
