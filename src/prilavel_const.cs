/*
 * Defines integer codes used across ObdeLia: state, attribute, command and item-format numbers,
 * plus debug trace ids. Most groups count up from 0 and reuse the same numbers, so a value has
 * meaning only together with the group it is compared against. Several sets repeat the same
 * numbers under other names, such as PrilavelDef and PrilavelFmt for item formats, CACTATTR and
 * CJ_PROCACT_ATTR for carrier attributes, and TRACE_ACTION for the mode values the classes pass to
 * PrilavelDebug.OutLogN.
 */
using System;
using ObdeLia;

namespace ObdeLia
{
    public class prilavel_const
    {
        /// <summary>
        /// This pair holds only 0 and 1, so any other log mode value matches neither constant.
        /// </summary>
        public const int PRILAVEL_NORMAL_LOG = 0;
        public const int PRILAVEL_DAILY_LOG = 1;

        /// <summary>
        /// The CEX_RSV_, ECX_RSV_ and SVX_RSV_ sets each start at 0 and share numbers, so
        /// CEX_RSV_LIMIT and SVX_RSV_SPOOL_STATE are both 2; only the set in use tells them apart.
        /// </summary>
        public const int CEX_RSV_COMMUNICATING = 0;
        public const int CEX_RSV_SPOOL_END = 1;
        public const int CEX_RSV_LIMIT = 2;
        public const int ECX_RSV_MDLN = 0;
        public const int ECX_RSV_SOFTREV = 1;
        public const int ECX_RSV_SPOOL_MAX = 2;
        public const int ECX_RSV_SPOOL_OVERWRITE = 3;
        public const int ECX_RSV_INIT_COMMSTATE = 4;
        public const int ECX_RSV_SPOOL_ENABLE = 5;

        /// <summary>
        /// SVX_RSV_ runs from 0 to 10 with no gaps, eleven indexes in all.
        /// </summary>
        public const int SVX_RSV_CLOCK = 0;
        public const int SVX_RSV_COMMUNICATING = 1;
        public const int SVX_RSV_SPOOL_STATE = 2;
        public const int SVX_RSV_SPOOL_TOTAL = 3;
        public const int SVX_RSV_SPOOL_ACTUAL = 4;
        public const int SVX_RSV_SPOOL_STIME = 5;
        public const int SVX_RSV_SPOOL_FTIME = 6;
        public const int SVX_RSV_LIMIT_VID = 7;
        public const int SVX_RSV_LIMIT_DVVAL = 8;
        public const int SVX_RSV_LIMIT_ID = 9;
        public const int SVX_RSV_LIMIT_DIR = 10;

        /// <summary>
        /// Six communication states, 0 to 5, with ST_COMMUNICATING the highest at 5.
        /// </summary>
        public const int ST_COMM_DISABLED = 0;
        public const int ST_COMM_ENABLED = 1;
        public const int ST_NOT_COMMUNICATING = 2;
        public const int ST_WAIT_CRA = 3;
        public const int ST_WAIT_DELAY = 4;
        public const int ST_COMMUNICATING = 5;

        public const int RP_ATTR_V = 0;
        public const int RP_ATTR_SV = 1;
        public const int RP_ATTR_EC = 2;

        /// <summary>
        /// ST_LIMIT_ states run from 0 to 2 and DIR_LIMIT_ directions from 0 to 1, so
        /// ST_LIMIT_RESET and DIR_LIMIT_UP are both 0.
        /// </summary>
        public const int ST_LIMIT_RESET = 0;
        public const int ST_LIMIT_IN_RANGE = 1;
        public const int ST_LIMIT_OUT_RANGE = 2;
        public const int DIR_LIMIT_UP = 0;
        public const int DIR_LIMIT_DOWN = 1;

        /// <summary>
        /// Each of the four CAR_ sets that follow holds exactly four values, 0 to 3, so
        /// CAR_PRODUCT, CAR_ID_NOT_READ, CAR_NOT_ACCESSED and CAR_SMAP_NOTREAD are all 0.
        /// </summary>
        public const int CAR_PRODUCT = 0;
        public const int CAR_TEST = 1;
        public const int CAR_DUMMY = 2;
        public const int CAR_FILLER = 3;

        public const int CAR_ID_NOT_READ = 0;
        public const int CAR_ID_READ = 1;
        public const int CAR_ID_VER_OK = 2;
        public const int CAR_ID_VER_FAIL = 3;

        public const int CAR_NOT_ACCESSED = 0;
        public const int CAR_IN_ACCESS = 1;
        public const int CAR_COMPLETE = 2;
        public const int CAR_STOPPED = 3;

        public const int CAR_SMAP_NOTREAD = 0;
        public const int CAR_SMAP_READ = 1;
        public const int CAR_SMAP_VER_OK = 2;
        public const int CAR_SMAP_VER_FAILED = 3;


        /// <summary>
        /// ERC_OK is the only 0 in this set; the ERC_ error codes run from 1 to 11 with no gaps.
        /// </summary>
        public const int ERC_OK = 0;

        public const int ERC_OBJ_ERROR = 1;
        public const int ERC_TARGET_OBJ_ERROR = 2;
        public const int ERC_OBJ_INSTANCE_ERROR = 3;
        public const int ERC_OBJ_ATTR_ERROR = 4;
        public const int ERC_OBJ_RO_ERROR = 5;
        public const int ERC_OBJ_TYPE_ERROR = 6;
        public const int ERC_OBJ_ATTRVAL_ERROR = 7;
        public const int ERC_SYNTAX_ERROR = 8;
        public const int ERC_OBJ_CHECK_ERROR = 9;
        public const int ERC_INVALID = 10;
        public const int ERC_OBJ_BUSY_ERROR = 11;

        /// <summary>
        /// Object types run from 0 to 2, and the ATTR_ sets after them restart at 0 for each kind,
        /// so ATTR_CJ_State, ATTR_CarIdStatus and ATTR_SubstIdStatus are all 0.
        /// </summary>
        public const int OBJ_ControlJob = 0;
        public const int OBJ_Carrier = 1;
        public const int OBJ_Substrate = 2;

        public const int ATTR_CJ_State = 0;

        public const int ATTR_CarIdStatus = 0;
        public const int ATTR_CarAccessStatus = 1;
        public const int ATTR_CarSlotMapStatus = 2;
        public const int ATTR_CarlocationID = 3;
        public const int ATTR_SubstIdStatus = 0;
        public const int ATTR_SubstLocId = 1;
        public const int ATTR_SubstMid = 2;

        /// <summary>
        /// Carrier actions run from 0 to 11, and the CA_ attribute indexes after them restart at 0
        /// and run to 10. The CA_ prefix alone therefore does not say which set a number belongs
        /// to: CA_Bind and CA_ObjType are both 0.
        /// </summary>
        public const int CA_Bind = 0;
        public const int CA_CancelBind = 1;
        public const int CA_CancelCarrier = 2;
        public const int CA_CancelCarrierAtPort = 3;
        public const int CA_CancelCarrierNotification = 4;
        public const int CA_CancelCarrierOut = 5;
        public const int CA_CarrierIn = 6;
        public const int CA_CarrierNotification = 7;
        public const int CA_CarrierOut = 8;
        public const int CA_CarrierReCreate = 9;
        public const int CA_CarrierRelease = 10;
        public const int CA_ProceedWithCarrier = 11;


        public const int CA_ObjType = 0;
        public const int CA_ObjId = 1;
        public const int CA_Capacity = 2;
        public const int CA_CarrierAccessingStatus = 3;
        public const int CA_CarrierIDStatus = 4;
        public const int CA_ContentMap = 5;
        public const int CA_LocationID = 6;
        public const int CA_SlotMap = 7;
        public const int CA_SlotMapStatus = 8;
        public const int CA_SubStrateCount = 9;
        public const int CA_Usage = 10;

        /// <summary>
        /// POD_ actions run from 0 to 19, then the POD_ attribute indexes restart at 0 and run to
        /// 9; the later POD_ST_, POD_ACC_, POD_LOCK_ and POD_SLOTMAP_ sets restart at 0 again.
        /// </summary>
        public const int POD_Bind = 0;
        public const int POD_CancelPod = 1;
        public const int POD_CancelPodNotification = 2;
        public const int POD_CancelPodOut = 3;
        public const int POD_CancelPodAtPort = 4;
        public const int POD_CancelBind = 5;
        public const int POD_Clamp = 6;
        public const int POD_ClosePod = 7;
        public const int POD_IndexDown = 8;
        public const int POD_IndexUp = 9;
        public const int POD_OpenPod = 10;
        public const int POD_PodComplete = 11;
        public const int POD_PodIn = 12;
        public const int POD_PodNotification = 13;
        public const int POD_PodOut = 14;
        public const int POD_PodRelease = 15;
        public const int POD_PodTagReadData = 16;
        public const int POD_PodTagWriteData = 17;
        public const int POD_ProceedWithPod = 18;
        public const int POD_Unclamp = 19;

        public const int POD_ObjType = 0;
        public const int POD_ObjId = 1;
        public const int POD_Capacity = 2;
        public const int POD_ReticlePodAccessingStatus = 3;
        public const int POD_PodIDStatus = 4;
        public const int POD_ContentMap = 5;
        public const int POD_ReticlePodLocationID = 6;
        public const int POD_ReticlePodLockingStatus = 7;
        public const int POD_SlotMap = 8;
        public const int POD_SlotMapStatus = 9;

        /// <summary>
        /// SVCR_ and SVCRP_ values run from 0 to 5 and match the later RTC_ and RTCPN_ sets number
        /// for number, except that SVCR_ProceedWithReticle (5) has no RTC_ counterpart.
        /// </summary>
        public const int SVCR_CancelMoveReticle = 0;
        public const int SVCR_MoveReticle = 1;
        public const int SVCR_OkToUseReticle = 2;
        public const int SVCR_RejectReticle = 3;
        public const int SVCR_Re_qualifyReticle = 4;
        public const int SVCR_ProceedWithReticle = 5;

        public const int SVCRP_ReticleID = 0;
        public const int SVCRP_PortID = 1;
        public const int SVCRP_DestinationLocation = 2;
        public const int SVCRP_SourceLocation = 3;
        public const int SVCRP_QualificationIntervalTime = 4;
        public const int SVCRP_Status = 5;

        /// <summary>
        /// RCPST_ has four states, 0 to 3; PRST_ has ten, 0 to 9, with PRST_ABORTING last.
        /// </summary>
        public const int RCPST_SETUP = 0;
        public const int RCPST_READY = 1;
        public const int RCPST_SELECTING = 2;
        public const int RCPST_STOP = 3;

        public const int PRST_QUEUED = 0;
        public const int PRST_SETTING_UP = 1;
        public const int PRST_WAITING_FOR_START = 2;
        public const int PRST_PROCESSING = 3;
        public const int PRST_PROCESS_COMPLETE = 4;
        public const int PRST_RESERVED = 5;
        public const int PRST_PAUSING = 6;
        public const int PRST_PAUSED = 7;
        public const int PRST_STOPPING = 8;
        public const int PRST_ABORTING = 9;

        /// <summary>
        /// These two are 13 and 14 instead of starting at 0 like the sets around them, so compare
        /// against the constants, not small literals.
        /// </summary>
        public const int MF_CARRIER = 13;
        public const int MF_MATERIAL = 14;

        /* CJ Object Spec Attribute */
        public const int EN_ControlJob = 0;
        /// <summary>
        /// The EN_ object-spec values 0 to 2 and the EN_ attribute ids 0 to 11 reuse the same
        /// numbers, so EN_ControlJob and EN_ObjID are both 0.
        /// </summary>
        public const int EN_Substrate = 1;
        public const int EN_xxx2 = 2;

        /* CJ-Object ID Attribute */
        public const int EN_ObjID = 0;	/* Object ID                            */
        /* CJ-ID Attribute        */
        public const int EN_CarrierInputSpec = 1;
        public const int EN_CurrentPRJob = 2;
        public const int EN_DataCollectionPlan = 3;
        public const int EN_MtrlOutByStatus = 4;
        public const int EN_MtrlOutSpec = 5;
        public const int EN_PauseEvent = 6;
        public const int EN_ProcessingCtrlSpec = 7;
        public const int EN_ProcessingOrderMgmt = 8;
        public const int EN_PRJobStatusList = 9;
        public const int EN_StartMethod = 10;
        public const int EN_State = 11;

        /*---------- Public Macro---------*/
        public const int CJ_Start = 1;
        /// <summary>
        /// The CJ_ commands start at 1, so 0 matches none of them.
        /// </summary>
        public const int CJ_Pause = 2;
        public const int CJ_Resume = 3;
        public const int CJ_Cancel = 4;
        public const int CJ_Deselect = 5;
        public const int CJ_Stop = 6;
        public const int CJ_Abort = 7;
        public const int CJ_CJHOQ = 8;

        /* Substrate Object Attribute */
        public const int SO_ObjID = 16;	/* Object ID                            */
        /// <summary>
        /// Substrate attribute ids run from 16 to 29, outside the 0 to 11 range of the EN_
        /// attribute ids.
        /// </summary>
        public const int SO_AcquiredID = 17;	/* Substrate Acquired ID                */
        public const int SO_BatchLocID = 18;	/* Substrate Batch Location ID          */
        public const int SO_LotID = 19;	/* LOT ID                               */
        public const int SO_MaterialStatus = 20;	/* Substrate Material Status            */
        public const int SO_SubstDestination = 21;	/* Substrate Destination                */
        public const int SO_SubstHistory = 22;	/* Substrate History                    */
        public const int SO_SubstIDStatus = 23;
        public const int SO_SubstLocID = 24;	/* Substrate Location ID                */
        public const int SO_SubstProcState = 25;	/* Substrate Process State              */
        public const int SO_SubstSource = 26;	/* Substrate Source                     */
        public const int SO_SubstState = 27;	/* Substrate State                      */
        public const int SO_SubstType = 28;	/* Substrate Type                       */
        public const int SO_SubstUsage = 29;	/* Substrate Usage                      */

        /* Substrate Control State     */
        public const int SC_CancelSubstrate = 1;	/*    CancelSubstrate          */
        /// <summary>
        /// SC_ actions run from 1 to 4; 0 is not used.
        /// </summary>
        public const int SC_ChangeSubstrateState = 2;	/*    ChangeSubstrateState     */
        public const int SC_ProceedWithSubstrate = 3;	/*    ProceedWithSubstrate     */
        public const int SC_UpdateSubstrateObject = 4;	/*    UpdateSubstrateObject    */

        /* Reticle Control State       */
        public const int RTC_CancelMoveReticle = 0;	/*      CancelMoveReticle      */
        public const int RTC_MoveReticle = 1;	/*      MoveReticle            */
        public const int RTC_OktoUseReticle = 2;	/*      OktoUseReticle         */
        public const int RTC_RejectReticle = 3;	/*      RejectReticle          */
        public const int RTC_Re_qualifyReticle = 4;	/*      Re_qualifyReticle      */

        /* Reticle Control Parameter   */
        public const int RTCPN_ReticleID = 0;	/*    ReticleID                */
        public const int RTCPN_PortID = 1;	/*    PortID                   */
        public const int RTCPN_DestinationLocation = 2;	/*    DestinationLocation      */
        public const int RTCPN_SourceLocation = 3;	/*    SourceLocation           */
        public const int RTCPN_QualificationIntervalTime = 4;	/*    QualificationIntervalTime*/
        public const int RTCPN_Status = 5;	/*    Status                   */


        /// <summary>
        /// 64 * 1024 evaluates to 65536 at compile time.
        /// </summary>
        public const int LIST_BUFF_SIZE = 64*1024;


        /// <summary>
        /// 100 is far above the values of every other set in this class, which top out at 29.
        /// </summary>
        public const int EI_NO_FILE = 100;

        /* ERROR CODE */
        public const int CMD_ERC_abort = 0;
        /// <summary>
        /// CMD_ERC_ values run from 0 to 10 and restart at 0 separately from the ERC_ codes, so
        /// CMD_ERC_abort and ERC_OK are both 0.
        /// </summary>
        public const int CMD_ERC_cancel = 1;
        public const int CMD_ERC_infoupdate = 2;
        public const int CMD_ERC_pause = 3;
        public const int CMD_ERC_resume = 4;
        public const int CMD_ERC_stage = 5;
        public const int CMD_ERC_stagedelete = 6;
        public const int CMD_ERC_transfer = 7;
        public const int CMD_ERC_pp_select = 8;
        public const int CMD_ERC_start = 9;
        public const int CMD_ERC_stop = 10;
        /// <summary>
        /// RTC_ST_ states run from 0 to 7 and the allocation pair from 0 to 1; both restart at 0
        /// and overlap RTC_CancelMoveReticle.
        /// </summary>
        public const int RTC_ST_RETICLE_NOT_PRESENT = 0;
        public const int RTC_ST_WAITING_QUALIFICATION = 1;
        public const int RTC_ST_READING_ID = 2;
        public const int RTC_ST_QUALIFIED = 3;
        public const int RTC_ST_IN_USE = 4;
        public const int RTC_ST_REJECTED = 5;
        public const int RTC_ST_RETICLE_WAITING_FOR_HOST = 6;
        public const int RTC_ST_PARTICLE_INSPECTION = 7;

        public const int RTC_NOT_ALLOCATED = 0;
        public const int RTC_ALLOCATED = 1;

        public const int POD_ST_ID_NOT_READ = 0;
        public const int POD_ST_WAITING_FOR_HOST = 1;
        public const int POD_ST_VERIFICATION_OK = 2;
        public const int POD_ST_VAERIFICATION_FAILED = 3;

        public const int POD_ACC_NOT_AVAILABLE = 0;
        public const int POD_ACC_AVAILABLE = 1;
        public const int POD_ACC_IN_ACCESS = 2;
        public const int POD_ACC_COMPLETE = 3;

        /// <summary>
        /// POD_LOCK_ holds three values, 0 to 2; POD_SLOTMAP_ holds three and POD_SLOTMAP_ST_ four,
        /// each starting at 0.
        /// </summary>
        public const int POD_LOCK_NOT_LOCKED = 0;
        public const int POD_LOCK_RELEASED_AND_LOCKED = 1;
        public const int POD_LOCK_HOLD = 2;

        public const int POD_SLOTMAP_UNDEFINED = 0;
        public const int POD_SLOTMAP_EMPTY = 1;
        public const int POD_SLOTMAP_OCCUPIED = 2;

        public const int POD_SLOTMAP_ST_NOT_READ = 0;
        public const int POD_SLOTMAP_ST_WAITING_FOR_HOST = 1;
        public const int POD_SLOTMAP_ST_VERIFICATION_OK = 2;
        public const int POD_SLOTMAP_ST_VERIFICATION_FAILED = 3;

        /// <summary>
        /// X_FMT_ selectors run from 0 to 17 with no gaps, eighteen in all.
        /// </summary>
        public const int X_FMT_ALID = 0;
        public const int X_FMT_VID = 1;
        public const int X_FMT_ECID = 2;
        public const int X_FMT_DVID = 3;
        public const int X_FMT_SVID = 4;
        public const int X_FMT_LIMITID = 5;
        public const int X_FMT_TRID = 6;
        public const int X_FMT_SMPLN = 7;
        public const int X_FMT_RPID = 8;
        public const int X_FMT_CEID = 9;
        public const int X_FMT_DATAID = 10;
        public const int X_FMT_PPID = 11;
        public const int X_FMT_PPBODY = 12;
        public const int X_FMT_LENGTH = 13;
        public const int X_FMT_PTN = 14;
        public const int X_FMT_DATALENGTH = 15;
        public const int X_FMT_OPID = 16;
        public const int X_FMT_ERRCODE = 17;


    }

    /// <summary>
    /// Acknowledge codes and SECS-II item format codes (F_CHAR is I1, the signed byte). ACK_NG is
    /// negative, so a "result below 0 is a failure" test holds for it too.
    /// </summary>
    public class PrilavelDef
    {
        /// <summary>
        /// RET_PARA is -7, also negative, so it falls on the failure side of a below-0 test as
        /// well.
        /// </summary>
        public const int ACK_OK = 0;
        public const int ACK_NG = -1;
        public const int RET_PARA = -7;

        /// <summary>
        /// The codes are not contiguous: F_BOOL jumps from 0 to 9, and F_INT4 is 28 after F_INT2 at
        /// 26. Look them up by value, not by position.
        /// </summary>
        public const int F_LIST = 0;
        public const int F_BOOL = 9;
        public const int F_ASCII = 16;
        public const int F_JIS8 = 17;
        public const int F_INT8 = 24;
        public const int F_CHAR = 25;
        public const int F_INT2 = 26;
        public const int F_INT4 = 28;
        public const int F_DOUBLE = 32;
        public const int F_FLOAT = 36;
        public const int F_U8 = 40;
        public const int F_U1 = 41;
        public const int F_U2 = 42;
        public const int F_U4 = 44;
    }

    /// <summary>
    /// SECS-II item format codes: D = F8, F = F4, and the U-suffixed names are the unsigned ones.
    /// </summary>
    public class PrilavelFmt
    {
        /// <summary>
        /// Each value equals its PrilavelDef counterpart: A and F_ASCII are 16, D and F_DOUBLE are
        /// 32, and I4U and F_U4 are 44. PrilavelFmt has no entry for F_JIS8 (17).
        /// </summary>
        public const int L = 0;
        public const int BOOL = 9;
        public const int A = 16;
        public const int I8 = 24;
        public const int I1 = 25;
        public const int I2 = 26;
        public const int I4 = 28;
        public const int D = 32;
        public const int F = 36;
        public const int I8U = 40;
        public const int I1U = 41;
        public const int I2U = 42;
        public const int I4U = 44;
    }

    /// <summary>
    /// List and ASCII format codes under the names ObdeLia and PrilavelCCode use.
    /// </summary>
    public class PRILAVEL_FORMAT
    {
        /// <summary>
        /// L and LIST are both 0, and A and FA are both 16, so either name gives the same format.
        /// </summary>
        public const int L = 0;
        public const int LIST = 0;
        public const int A = 16;
        public const int FA = 16;
    }

    public class prilavel_define
    {
        /// <summary>
        /// The same 0 and 16 as PRILAVEL_FORMAT.L and A.
        /// </summary>
        public const int U_LIST = 0;
        public const int U_ASCII = 16;
    }

    public enum FormatType
    {
        /// <summary>
        /// The values are fixed to the format codes, so casting to int gives 0 for L and 16 for A.
        /// </summary>
        L = 0,
        A = 16
    }

    /// <summary>
    /// Carrier action attribute indexes, the same numbers as prilavel_const.CA_ObjType to
    /// CA_Usage.
    /// </summary>
    public enum CACTATTR
    {
        OBJTYPE = 0,
        OBJID = 1,
        CAPACITY = 2,
        ACCESSSTATUS = 3,
        IDSTATUS = 4,
        CONTENTMAP = 5,
        LOCATION = 6,
        SLOTMAP = 7,
        MAPSTATUS = 8,
        SUBSTCOUNT = 9,
        USAGE = 10
    }

    public class PrilavelGemConstant
    {
        /// <summary>
        /// Carrier action parameter indexes, in the same order as CACTATTR.
        /// </summary>
        public enum CJ_PROCACT_ATTR
        {
            PARAOBJTYPE = 0,
            PARAOBJID = 1,
            PARACAPACITY = 2,
            PARAACCESSSTATUS = 3,
            PARAIDSTATUS = 4,
            PARACONTENTMAP = 5,
            PARALOCATION = 6,
            /// <summary>
            /// PARASLOTMAP is 7, the same as CACTATTR.SLOTMAP and prilavel_const.CA_SlotMap.
            /// </summary>
            PARASLOTMAP = 7,
            PARAMAPSTATUS = 8,
            PARASUBSTCOUNT = 9,
            PARAUSAGE = 10
        }
    }

    public class PrilavelEnum
    {
        /// <summary>
        /// Control-job attribute indexes, named by the kind of data each holds (the same numbers
        /// as prilavel_const.EN_ObjID to EN_State): 0 and 3 a string, 1 and 2 a text list, 4 and
        /// 5 material-out status and spec lists, 6 pause events, 7 process-control specs,
        /// 9 process job states, 8, 10 and 11 a number.
        /// </summary>
        public class ATTRID
        {
            /// <summary>
            /// CARRIERID and EN_ObjID are both 0, and CJ_UTILIZE_NUM matches EN_State at 11.
            /// </summary>
            public const int CARRIERID = 0;
            public const int SINGLE_TEXT = 1;
            public const int SINGLE_ERROR_TEXT = 2;
            public const int BCS_ID = 3;
            public const int S14F9_STATUS = 4;
            public const int S14F9_SPEC = 5;
            public const int PAUSE_EVENT = 6;
            public const int PROCESS_CONTROL = 7;
            public const int SUBSTRATE_COUNT = 8;
            public const int STATE_OR_CONTROL = 9;
            public const int STATION_NUMBER = 10;
            public const int CJ_UTILIZE_NUM = 11;
        }

        public class DATA_FORMAT
        {
            /// <summary>
            /// L_ASCII is 16, the same as PrilavelDef.F_ASCII and PrilavelFmt.A.
            /// </summary>
            public const int L_ASCII = 16;
        }

        public class PRILAVEL_ERR
        {
            /// <summary>
            /// -1, the same value as PrilavelDef.ACK_NG.
            /// </summary>
            public const int L_GEM_FUNCTION_ERR = -1;
        }

        /// <summary>
        /// The mode argument of PrilavelDebug.OutLogN.
        /// </summary>
        public class TRACE_ACTION
        {
            /// <summary>
            /// Classes such as PrilavelRpVList pass these modes as literals: new_up passes 1,
            /// Dispose passes 0 and the finalizer passes -1. An object that is finalized without
            /// being disposed logs 0 and then -1, because its finalizer calls Dispose first.
            /// </summary>
            public const int CONSTRUCTOR = 1;
            public const int DISPOSE = 0;
            public const int DESTRUCTOR = -1;
        }

        /// <summary>
        /// PrilavelDebug class ids of the control-job attribute and limit classes, 230 to 237.
        /// </summary>
        public class TRACE_NO
        {
            /// <summary>
            /// Consecutive ids from 230 to 237. Other classes pass their own ids as literals, such
            /// as 67 in PrilavelRpVList and 101 in PrilavelS16F5Send.
            /// </summary>
            public const int CJ_ATTR_CLASS = 230;
            public const int CJ_ATTR_LIST_CLASS = 231;
            public const int STATUS_PAPA_CLASS = 232;
            public const int LIMIT_INFO_CLASS = 233;
            public const int LIMIT_INFO_LIST_CLASS = 234;
            public const int LIMIT_RESPONSE_CLASS = 235;
            public const int LIMIT_RESPONSE_LIST_CLASS = 236;
            public const int S2F48_LIMIT_RESPONSE_LIST_CLASS = 237;
        }

        public enum WIN_API_ERR_CODE : uint
        {
            /// <summary>
            /// WAIT_OBJECT_0 is the Win32 wait result 0, which WaitForSingleObject returns when the
            /// object is signaled; the uint base type matches that function's DWORD result.
            /// </summary>
            WAIT_OBJECT_0 = 0
        }
    }
}
