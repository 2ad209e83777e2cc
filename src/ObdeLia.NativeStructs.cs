using System;
using System.Threading;                 //. using String , Timer ...
namespace ObdeLia
{
	/// <summary>
	/// Field order and types set the memory layout seen by native code, so reordering, inserting or
	/// retyping a field shifts every later offset; IntPtr fields also change size between 32- and
	/// 64-bit processes.
	/// </summary>
	public struct TV_INFO
    {
        public UInt32 vid;      //. VID
        public IntPtr name;
        public byte format;//byte
        public Int32 asize;
        public Int32 min_asize;
        public Int32 max_asize;
        public IntPtr val;
        public IntPtr min;
        public IntPtr max;
        public IntPtr nominal;
        public IntPtr units;
        public Int32 lmt_state;
        public Int32 c_limitid;
        public Int32 lmt_dir;
        public Int32 limitid_count;
        public IntPtr limitid_list;
        public Int32 ce_count;
        public IntPtr ce_name;
        public IntPtr ceid;
        public Int32 count;
        public IntPtr valx;
        public IntPtr capt;
        public IntPtr old_min;
        public IntPtr old_max;
        public SYSTEMTIME tstamp;
    }
    public struct TV_VALUE
    {
        public UInt32 vid;
        public Int32 format;
        public Int32 asize;
        public IntPtr value;
    }
    /// <summary>
    /// count gives how many entries vv_list points to.
    /// </summary>
    public struct TV_VALUE_LIST
    {
        public Int32 count;
        public IntPtr vv_list;
    }



    public struct T_ICODE_NAME
    {
        public int icode;
        /// <summary>
        /// A string field is marshaled as a native string pointer, unlike the raw IntPtr fields in
        /// the other layouts.
        /// </summary>
        public string iname;
    };
    public struct SYSTEMTIME
    {
        public UInt16 wYear;
        public UInt16 wMonth;
        public UInt16 wDayOfWeek;
        public UInt16 wDay;
        public UInt16 wHour;
        public UInt16 wMinute;
        public UInt16 wSecond;
        public UInt16 wMilliseconds;
    }
    /// <summary>
    /// One SECS-II message: header numbers and a native body buffer of length bytes.
    /// </summary>
    public struct DSHMSG
    {
        public Int32 stream;
        public Int32 function;
        public Int32 wbit;
        public Int32 length;
        public IntPtr buffer;
    }
    /// <summary>
    /// port_count gives how many port numbers (int) port_list points to.
    /// </summary>
    public struct TACCESS_INFO
    {
        public Int32 accessmode;
        public Int32 port_count;
        public IntPtr port_list;
    }
    public struct TACCESS_ERR_PORT
    {
        public Int32 port;
        public Int32 errcode;
        public IntPtr errtext;
    }
    /// <summary>
    /// err_list points to err_count pointers, each to one TACCESS_ERR_PORT.
    /// </summary>
    public struct TACCESS_ERR_INFO
    {
        public Int32 caack;
        public Int32 err_count;
        public IntPtr err_list;
    }
    public struct TAL_INFO
    {
        public IntPtr name;
        public Int32 alcd;
        public IntPtr altx;
        /// <summary>
        /// Nonzero when the alarm is enabled.
        /// </summary>
        public Int32 aled;
        public UInt32 ceid_on;
        public IntPtr ceon_name;
        public UInt32 ceid_off;
        public IntPtr ceoff_name;
    }
    public struct TAL_S5F1_INFO
    {
        public Int32 alcd;
        public UInt32 alid;
        public IntPtr altx;
        public Int32 on_off;
    }
    /// <summary>
    /// al_list points to count pointers, each to one TAL_S5F1_INFO.
    /// </summary>
    public struct TAL_S5F6_LIST
    {
        public Int32 count;
        public IntPtr al_list;
    }
    /// <summary>
    /// S14F1 request: obj_count object ids (strings) in objid_list, attr_count attribute ids
    /// (strings) in attrid_list.
    /// </summary>
    public struct TATTR_INFO
    {
        public IntPtr objspec;
        public IntPtr objtype;
        public Int32 obj_count;
        public IntPtr objid_list;
        public Int32 attr_count;
        public IntPtr attrid_list;
    }
    public struct TBACKUP_INFO
    {
        public IntPtr fname;
        public IntPtr fname_old;
        public IntPtr time_stamp;
        public Int32 rec_count;
        /// <summary>
        /// Generation number of the backup file.
        /// </summary>
        public Int32 file_index;
    }
    /// <summary>
    /// count gives how many entries id_list (ids) and name_list (string pointers) each hold.
    /// </summary>
    public struct TBIN_DLIST
    {
        public Int32 count;
        public IntPtr id_list;
        public IntPtr name_list;
    }
    /// <summary>
    /// lotid and substid are parallel arrays of count string pointers.
    /// </summary>
    public struct TCACT_CONTENT
    {
        public Int32 count;
        public IntPtr lotid;
        public IntPtr substid;
    }
    /// <summary>
    /// err_list points to err_count pointers, each to one TERR_INFO.
    /// </summary>
    public struct TCACT_ERR_INFO
    {
        public Int32 caack;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// cp_list points to cp_count pointers, each to one TCACT_PARA.
    /// </summary>
    public struct TCACT_INFO
    {
        public Int32 action_index;
        public IntPtr caction;
        public IntPtr carspec;
        public Int32 ptn;
        public Int32 cp_count;
        public IntPtr cp_list;
    }
    public struct TCACT_PARA
    {
        public Int32 attr_index;
        /// <summary>
        /// Depends on attr_index: a string, an integer held in the pointer itself, a TCACT_CONTENT
        /// (content map) or a TCACT_SLOT_INFO (slot map).
        /// </summary>
        public IntPtr cattrdata;
    }
    /// <summary>
    /// count gives how many slot values (int) slot_list points to.
    /// </summary>
    public struct TCACT_SLOT_INFO
    {
        public Int32 count;
        public IntPtr slot_list;
    }
    /// <summary>
    /// slot_list points to slot_count pointers, each to one TSLOT_INFO.
    /// </summary>
    public struct TCAR_INFO
    {
        public IntPtr carid;
        public Int32 state;
        public Int32 capacity;
        public IntPtr usage;
        public Int32 map_status;
        public Int32 id_status;
        public Int32 acc_status;
        public IntPtr location;
        public Int32 slot_count;
        public IntPtr slot_list;
    }
    /// <summary>
    /// rp_list points to rp_count pointers, each to one TRP_CONTENT.
    /// </summary>
    public struct TCE_CONTENT
    {
        public UInt32 ceid;
        public Int32 rp_count;
        public IntPtr rp_list;
    }
    /// <summary>
    /// rpid (report ids) and rpname (string pointers) are parallel arrays of rp_count entries.
    /// </summary>
    public struct TCE_INFO
    {
        public IntPtr name;
        /// <summary>
        /// Nonzero when the event is enabled.
        /// </summary>
        public Int32 ceed;
        public Int32 rp_count;
        public IntPtr rpid;
        public IntPtr rpname;
    }
    /// <summary>
    /// count gives how many report ids rpid_list points to.
    /// </summary>
    public struct TCE_LINK
    {
        public UInt32 ceid;
        public Int32 count;
        public IntPtr rpid_list;
    }
    /// <summary>
    /// ce_list points to count pointers, each to one TCE_LINK.
    /// </summary>
    public struct TCE_LIST
    {
        public Int32 count;
        public IntPtr ce_list;
    }
    public struct TCJ_CMD_ERR_INFO
    {
        public Int32 acka;
        /// <summary>
        /// Points to one TERR_INFO, or is zero when there is no object error.
        /// </summary>
        public IntPtr err_info;
    }
    public struct TCMD_PARA
    {
        public IntPtr cpname;
        public Int32 cpval_fmt;
        public Int32 cpval_size;
        public IntPtr cpval;
    }
    public struct TCJ_CMD_INFO
    {
        public IntPtr ctljobid;
        public Int32 cmd;
        /// <summary>
        /// Points to one TCMD_PARA, or is zero when the command has no parameter.
        /// </summary>
        public IntPtr cp_info;
    }
    /// <summary>
    /// text_list points to text_count string pointers.
    /// </summary>
    public struct TCJ_TEXT_INFO
    {
        public Int32 text_count;
        public IntPtr text_list;
    }
    public struct TCTRL_RULE
    {
        public IntPtr name;
        public Int32 fmt;
        public Int32 asize;
        public IntPtr value;
    }
    /// <summary>
    /// ctrl_rule_list points to ctrl_rule_count pointers to TCTRL_RULE; out_rule_list points to
    /// out_rule_count pointers to TOUT_RULE.
    /// </summary>
    public struct TCTRL_SPEC
    {
        public IntPtr prjobid;
        public Int32 ctrl_rule_count;
        public IntPtr ctrl_rule_list;
        public Int32 out_rule_count;
        public IntPtr out_rule_list;
    }
    /// <summary>
    /// Equipment constant definition written by GemSetEcInfo; ecval, ecmin, ecmax and ecdef hold
    /// values of the given format and asize.
    /// </summary>
    public struct TEC_INFO
    {
        public UInt32 ecid;
        public IntPtr name;
        public Int32 format;
        public Int32 asize;
        public IntPtr ecval;
        public IntPtr ecmin;
        public IntPtr ecmax;
        public IntPtr ecdef;
        public IntPtr units;
    }
    /// <summary>
    /// ecmin, ecmax and ecdef hold values of the given format and asize.
    /// </summary>
    public struct TEC_NAME
    {
        public UInt32 ecid;
        public IntPtr name;
        public Int32 format;
        public Int32 asize;
        public IntPtr ecmin;
        public IntPtr ecmax;
        public IntPtr ecdef;
        public IntPtr units;
    }
    /// <summary>
    /// name_list points to count pointers, each to one TEC_NAME.
    /// </summary>
    public struct TEC_NAME_LIST
    {
        public Int32 count;
        public IntPtr name_list;
    }
    /// <summary>
    /// cpname_list (string pointers) and cepack_list (int codes) are parallel arrays of err_count
    /// entries.
    /// </summary>
    public struct TERCMD_ERR_INFO
    {
        public Int32 hcack;
        public Int32 err_count;
        public IntPtr cpname_list;
        public IntPtr cepack_list;
    }
    /// <summary>
    /// cpname_list (string pointers) and cepack_list (int codes) are parallel arrays of err_count
    /// entries.
    /// </summary>
    public struct TERCMD_HERR_INFO
    {
        public Int32 hcack;
        public Int32 err_count;
        public IntPtr cpname_list;
        public IntPtr cepack_list;
    }
    /// <summary>
    /// cp_list points to cp_count pointers, each to one TERCMD_PARA.
    /// </summary>
    public struct TERCMD_INFO
    {
        public IntPtr objspec;
        public IntPtr rcmd;
        public Int32 cp_count;
        public IntPtr cp_list;
    }
    /// <summary>
    /// One enhanced remote command parameter. With cpx_list zero, cpx_count gives how many entries
    /// cpval_fmt (int array), cpval_size (int array) and cpval (array of value pointers) hold; with
    /// cpx_list set, it points to cpx_count pointers to sub-parameters (TERCMD_PARA).
    /// </summary>
    public struct TERCMD_PARA
    {
        public IntPtr cpname;
        public Int32 cpx_count;
        public IntPtr cpval_fmt;
        public IntPtr cpval_size;
        public IntPtr cpval;
        public IntPtr cpx_list;
    }
    public struct TERR_INFO
    {
        public Int32 errcode;
        public IntPtr errtext;
    }
    /// <summary>
    /// One C-code of a formatted process program. ppara_count gives how many entries ppara_fmt
    /// (int array), ppara_size (int array) and ppara (array of value pointers) hold.
    /// </summary>
    public struct TFPP_CCODE
    {
        public Int32 ccode_fmt;
        public Int32 ccode_size;
        public IntPtr ccode;
        public Int32 ppara_count;
        public IntPtr ppara_fmt;
        public IntPtr ppara_size;
        public IntPtr ppara;
    }
    /// <summary>
    /// ccode_count gives how many pointers to TFPP_CCODE ccode_list points to.
    /// </summary>
    public struct TFPP_INFO
    {
        public IntPtr ppid;
        public IntPtr mdln;
        public IntPtr softrev;
        public Int32 ccode_count;
        public IntPtr ccode_list;
    }
    public struct TGSV_PARA
    {
    }
    /// <summary>
    /// lmt_count gives how many entries the parallel int arrays limit_id and limitack hold.
    /// </summary>
    public struct TLIMIT_ERR_INFO
    {
        public UInt32 vid;
        public Int32 lvack;
        public Int32 lmt_count;
        public IntPtr limit_id;
        public IntPtr limitack;
    }
    /// <summary>
    /// err_count gives how many pointers to TLIMIT_ERR_INFO limit_list points to.
    /// </summary>
    public struct TLIMIT_ERR_LIST
    {
        public Int32 vlaack;
        public Int32 err_count;
        public IntPtr limit_list;
    }
    /// <summary>
    /// upperdb and lowerdb each point to a value of the format and size of the owning limit info.
    /// </summary>
    public struct TLIMIT_ID_INFO
    {
        public Int32 limit_id;
        public IntPtr upperdb;
        public IntPtr lowerdb;
    }
    /// <summary>
    /// limit_count gives how many pointers to TLIMIT_ID_INFO limitid_list points to.
    /// </summary>
    public struct TLIMIT_INFO
    {
        public UInt32 vid;
        public Int32 format;
        public Int32 asize;
        public Int32 limit_count;
        public IntPtr limitid_list;
    }
    /// <summary>
    /// vid_count gives how many pointers to TLIMIT_INFO limit_list points to.
    /// </summary>
    public struct TLIMIT_LIST
    {
        public Int32 vid_count;
        public IntPtr limit_list;
    }
    /// <summary>
    /// limit_min and limit_max point to one value of format/asize; limit_count gives how many
    /// pointers to TLIMIT_ID_INFO limitid_list points to.
    /// </summary>
    public struct TLIMIT_RSP_INFO
    {
        public UInt32 vid;
        public IntPtr units;
        public Int32 format;
        public Int32 asize;
        public IntPtr limit_min;
        public IntPtr limit_max;
        public Int32 limit_count;
        public IntPtr limitid_list;
    }
    /// <summary>
    /// vid_count gives how many pointers to TLIMIT_RSP_INFO limit_list points to.
    /// </summary>
    public struct TLIMIT_RSP_LIST
    {
        public Int32 vid_count;
        public IntPtr limit_list;
    }
    /// <summary>
    /// smsg points to a native DSHMSG.
    /// </summary>
    public struct TMSG_QUEUE_INFO
    {
        public UInt32 trid;
        public IntPtr smsg;
    }
    /// <summary>
    /// src_slotid_list and dst_slotid_list are int arrays of src_slot_count and dst_slot_count
    /// entries.
    /// </summary>
    public struct TMTRL_OUT_SPEC
    {
        public IntPtr src_carid;
        public Int32 src_slot_count;
        public IntPtr src_slotid_list;
        public IntPtr dst_carid;
        public Int32 dst_slot_count;
        public IntPtr dst_slotid_list;
    }
    /// <summary>
    /// slotid_list is an int array of slot_count entries.
    /// </summary>
    public struct TMTRL_OUT_STAT
    {
        public Int32 mtrl_status;
        public IntPtr carid;
        public Int32 slot_count;
        public IntPtr slotid_list;
    }
    /// <summary>
    /// What attrdata holds depends on attrid_index: a string, a pointer to an attribute structure,
    /// or (for plain numbers) the value itself.
    /// </summary>
    public struct TOBJ_ATTR_INFO
    {
        public Int32 attrid_index;
        public IntPtr attrid;
        public IntPtr attrdata;
    }
    /// <summary>
    /// err_count gives how many pointers to TERR_INFO err_list points to.
    /// </summary>
    public struct TOBJ_ERR_INFO
    {
        public Int32 objack;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// attr_count gives how many pointers to TOBJ_ATTR_INFO attr_list points to.
    /// </summary>
    public struct TOBJ_INFO
    {
        public IntPtr objid;
        public IntPtr objspec;
        public IntPtr objtype;
        public Int32 state;
        public Int32 attr_count;
        public IntPtr attr_list;
    }
    /// <summary>
    /// attr_list holds attr_count pointers to TOBJ_ATTR_INFO, err_list err_count pointers to
    /// TERR_INFO.
    /// </summary>
    public struct TOBJ_S14_ERR_INFO
    {
        public Int32 attr_count;
        public IntPtr attr_list;
        public Int32 objack;
        public Int32 err_count;
        public IntPtr err_list;
    }
    public struct TOUT_RULE
    {
        public Int32 status;
        public Int32 fmt;
        public Int32 asize;
        public IntPtr value;
    }
    /// <summary>
    /// slotid_list holds count pointers to slot id strings.
    /// </summary>
    public struct TPACT_CONTENTMAP
    {
        public Int32 count;
        public IntPtr slotid_list;
    }
    /// <summary>
    /// attr_count gives how many pointers to TPACT_PARA attr_list points to.
    /// </summary>
    public struct TPACT_INFO
    {
        public Int32 action_index;
        public IntPtr podid;
        public Int32 ptn;
        public Int32 attr_count;
        public IntPtr attr_list;
    }
    /// <summary>
    /// attrdata holds the value itself for a number, a string, or a pointer to list data such as a
    /// TPACT_CONTENTMAP, depending on attr_index.
    /// </summary>
    public struct TPACT_PARA
    {
        public Int32 attr_index;
        public IntPtr attrdata;
    }
    /// <summary>
    /// ceid_list is an int array of ce_count entries.
    /// </summary>
    public struct TPAUSE_EVENT
    {
        public Int32 ce_count;
        public IntPtr ceid_list;
    }
    /// <summary>
    /// slotid_list (pointers to slot id strings) and slotmap_list (int array) each hold capacity
    /// entries.
    /// </summary>
    public struct TPOD_INFO
    {
        public IntPtr podid;
        public Int32 capacity;
        public IntPtr location;
        public Int32 id_status;
        public Int32 acc_status;
        public Int32 lock_status;
        public Int32 slotmap_status;
        public IntPtr slotid_list;
        public IntPtr slotmap_list;
    }
    /// <summary>
    /// pn_count gives how many pointers to TPORTG_PARA pn_list points to.
    /// </summary>
    public struct TPORTG_INFO
    {
        public IntPtr portgrpaction;
        public IntPtr portgrpname;
        public Int32 pn_count;
        public IntPtr pn_list;
    }
    public struct TPORTG_PARA
    {
        public IntPtr paramname;
        public Int32 pval_fmt;
        public Int32 pval_size;
        public IntPtr paramval;
    }
    /// <summary>
    /// pn_count gives how many pointers to TPORT_PARA pn_list points to.
    /// </summary>
    public struct TPORT_INFO
    {
        public IntPtr portaction;
        public Int32 ptn;
        public Int32 pn_count;
        public IntPtr pn_list;
    }
    public struct TPORT_PARA
    {
        public IntPtr paramname;
        public Int32 pval_fmt;
        public Int32 pval_size;
        public IntPtr paramval;
    }
    /// <summary>
    /// ppid_list holds count pointers to PPID strings.
    /// </summary>
    public struct TPPID_LIST
    {
        public Int32 count;
        public IntPtr ppid_list;
    }
    public struct TPPINQ_INFO
    {
        public IntPtr ppid;
        public Int32 length;
    }
    /// <summary>
    /// A process program. ppid_fmt/ppid_size and ppbody_fmt/ppbody_size are the SECS format code and
    /// length given to PrilavelInitPpInfo for ppid and ppbody.
    /// </summary>
    public struct TPP_INFO
    {
        public IntPtr ppid;
        public Int32 ppid_fmt;
        public Int32 ppid_size;
        public IntPtr name;
        public Int32 state;
        public Int32 ppbody_fmt;
        public Int32 ppbody_size;
        public IntPtr ppbody;
    }
    public struct TPP_PVS_INFO
    {
        public Int32 ackc7a;
        public Int32 seqnum;
        public IntPtr errw7;
    }
    /// <summary>
    /// err_count gives how many TPP_PVS_INFO pointers err_list points to.
    /// </summary>
    public struct TPP_PVS_LIST
    {
        public IntPtr ppid;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// One entry of the table given to PrilavelRegDefaultSxFyFunc: the default handler proc
    /// (int proc(int eqid, DSHMSG *rmsg)) for primary message stream/function. The table ends with
    /// an entry whose stream is 0.
    /// </summary>
    public struct TPRI_PRO_INFO
    {
        public Int32 stream;
        public Int32 function;
        public IntPtr proc;
    }
    /// <summary>
    /// err_count gives how many TERR_INFO pointers err_list points to.
    /// </summary>
    public struct TPRJ_CMD_ERR_INFO
    {
        public IntPtr prjobid;
        public Int32 acka;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// cp_count gives how many TCMD_PARA pointers cp_list points to.
    /// </summary>
    public struct TPRJ_CMD_INFO
    {
        public IntPtr prjobid;
        public IntPtr cmd;
        public Int32 cp_count;
        public IntPtr cp_list;
    }
    /// <summary>
    /// Same layout as TPRJ_ERR_INFO: prj_count job id strings in prj_list, err_count TERR_INFO
    /// pointers in err_list.
    /// </summary>
    public struct TPRJ_DEQ_ERR_INFO
    {
        public Int32 prj_count;
        public IntPtr prj_list;
        public Int32 acka;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// prj_count gives how many job id string pointers prj_list points to.
    /// </summary>
    public struct TPRJ_DEQ_INFO
    {
        public Int32 prj_count;
        public IntPtr prj_list;
    }
    /// <summary>
    /// prj_list holds prj_count job id string pointers; err_list holds err_count TERR_INFO pointers.
    /// </summary>
    public struct TPRJ_ERR_INFO
    {
        public Int32 prj_count;
        public IntPtr prj_list;
        public Int32 acka;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// A process job. mf 14: mid_list holds mid_count material id strings; otherwise car_list holds
    /// car_count TCAR_INFO pointers. rcp_info points to one TRCP_INFO. pause_ceid_list holds
    /// ceid_count CEIDs.
    /// </summary>
    public struct TPRJ_INFO
    {
        public IntPtr prjobid;
        public Int32 state;
        public Int32 mf;
        public Int32 cj_index;
        public Int32 car_count;
        public IntPtr car_list;
        public Int32 mid_count;
        public IntPtr mid_list;
        public Int32 prrecipemethod;
        public IntPtr rcp_info;
        public Int32 prprocessstart;
        public Int32 ceid_count;
        public IntPtr pause_ceid_list;
    }
    /// <summary>
    /// prj_count gives how many TPRJ_INFO pointers prj_list points to.
    /// </summary>
    public struct TPRJ_LIST
    {
        public Int32 prj_count;
        public IntPtr prj_list;
    }
    /// <summary>
    /// prj_list (job id strings) and state_list (ints) both have prj_count entries, paired by index.
    /// </summary>
    public struct TPRJ_STATE_LIST
    {
        public Int32 prj_count;
        public IntPtr prj_list;
        public IntPtr state_list;
    }
    /// <summary>
    /// Native message queue set up by PrilavelInitList(max_list, wtime). entry_list is a ring of
    /// max_list entry pointers, count of them in use starting at index head; sync is the native
    /// lock/event object of the queue.
    /// </summary>
    public struct TPrilavelList
    {
        public Int32 max_list;
        public Int32 wtime;
        public Int32 count;
        public Int32 head;
        public IntPtr entry_list;
        public IntPtr sync;
    }
    /// <summary>
    /// S14F20 reply to a reticle action. sp_list holds sp_count value pointers (slot i set by
    /// PrilavelPutTRACT_ERR_INFO_PARA for sp_index i); err_list holds err_count TERR_INFO pointers.
    /// </summary>
    public struct TRACT_ERR_INFO
    {
        public Int32 svcack;
        public UInt32 linkid;
        public Int32 sp_count;
        public IntPtr sp_list;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// S14F19 reticle action. sp_list holds sp_count value pointers (slot i set by
    /// PrilavelPutTRACT_PARA_INFO for sp_index i); action_index picks the service and its parameter
    /// names.
    /// </summary>
    public struct TRACT_INFO
    {
        public Int32 opid;
        public IntPtr objspec;
        public Int32 action_index;
        public Int32 sp_count;
        public IntPtr sp_list;
    }
    /// <summary>
    /// S2F42 reply built against a TRCMD_INFO: order_list holds, for each of err_count entries, the
    /// index of the offending parameter in that TRCMD_INFO; cpack_list its CPACK.
    /// </summary>
    public struct TRCMD_ERR_INFO
    {
        public Int32 hcack;
        public Int32 err_count;
        public IntPtr order_list;
        public IntPtr cpack_list;
    }
    /// <summary>
    /// cpname_list (name strings) and cpack_list (ints) both have err_count entries, paired by index.
    /// </summary>
    public struct TRCMD_HERR_INFO
    {
        public Int32 hcack;
        public Int32 err_count;
        public IntPtr cpname_list;
        public IntPtr cpack_list;
    }
    /// <summary>
    /// cp_count gives how many TRCMD_PARA pointers list points to.
    /// </summary>
    public struct TRCMD_INFO
    {
        public IntPtr rcmd;
        public Int32 cp_count;
        public IntPtr list;
    }
    /// <summary>
    /// cpval holds cpval_size items of format cpval_fmt; for a list (U_LIST) cpval_size is the item
    /// count and cpval points to that many TRCMD_PARA pointers.
    /// </summary>
    public struct TRCMD_PARA
    {
        public IntPtr cpname;
        public Int32 cpval_fmt;
        public Int32 cpval_size;
        public IntPtr cpval;
    }
    public struct TRCP_ACT_INFO
    {
        public IntPtr rmnsspec;
        public Int32 rmnscmd;
    }
    /// <summary>
    /// Same layout as TRCP_PARA (the same entries are read as either): attrdata holds asize items of
    /// format format.
    /// </summary>
    public struct TRCP_ATTR
    {
        public IntPtr attrid;
        public Int32 format;
        public Int32 asize;
        public IntPtr attrdata;
    }
    /// <summary>
    /// err_count gives how many TERR_INFO pointers err_list points to.
    /// </summary>
    public struct TRCP_ERR_INFO
    {
        public Int32 rmack;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// para_count gives how many TRCP_PARA pointers para_list points to.
    /// </summary>
    public struct TRCP_INFO
    {
        public IntPtr rcpspec;
        public IntPtr name;
        public Int32 state;
        public IntPtr rcpbody;
        public Int32 para_count;
        public IntPtr para_list;
    }
    /// <summary>
    /// rcpparval holds par_size items of format par_fmt.
    /// </summary>
    public struct TRCP_PARA
    {
        public IntPtr rcpparnm;
        public Int32 par_fmt;
        public Int32 par_size;
        public IntPtr rcpparval;
    }
    public struct TRCP_RENAME_INFO
    {
        public IntPtr rmnsspec;
        public IntPtr rmnewns;
    }
    public struct TRCP_RETRIEVE_INFO
    {
        public IntPtr rcpspec;
        public Int32 seccode;
    }
    /// <summary>
    /// err_count gives how many TERR_INFO pointers err_list points to.
    /// </summary>
    public struct TRCP_S15F10_INFO
    {
        public Int32 rmack;
        public Int32 rcpstat;
        public IntPtr rcpver;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// m_secnm points to the main section (present when r_count > 0); secnm_list holds s_count
    /// TRCP_SECNM pointers; err_list holds err_count TERR_INFO pointers.
    /// </summary>
    public struct TRCP_S15F18_INFO
    {
        public Int32 q_count;
        public Int32 r_count;
        public IntPtr rcpbody;
        public IntPtr m_secnm;
        public Int32 s_count;
        public IntPtr secnm_list;
        public Int32 rmack;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// err_count gives how many TERR_INFO pointers err_list points to.
    /// </summary>
    public struct TRCP_S15F8_INFO
    {
        public Int32 rmack;
        public UInt32 rmspace;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// attr_count gives how many TRCP_PARA pointers attr_list points to.
    /// </summary>
    public struct TRCP_SECNM
    {
        public IntPtr rcpsecnm;
        public Int32 attr_count;
        public IntPtr attr_list;
    }
    /// <summary>
    /// v_count gives how many TV_CONTENT pointers v_list points to.
    /// </summary>
    public struct TRP_CONTENT
    {
        public UInt32 rpid;
        public Int32 v_count;
        public IntPtr v_list;
    }
    /// <summary>
    /// One report definition: count gives how many IDs vid_list points to.
    /// </summary>
    public struct TRP_DEFINE
    {
        public UInt32 rpid;
        public Int32 count;
        public IntPtr vid_list;
    }
    /// <summary>
    /// count gives how many entries rp_list points to; rp_list is an array of pointers, one per TRP_DEFINE.
    /// </summary>
    public struct TRP_LIST
    {
        public Int32 count;
        public IntPtr rp_list;
    }
    /// <summary>
    /// vid (IDs) and vname (string pointers) are parallel arrays of v_count entries.
    /// </summary>
    public struct TRP_INFO
    {
        public UInt32 rpid;
        public IntPtr name;
        public Int32 v_count;
        public IntPtr vid;
        public IntPtr vname;
    }
    public struct TRTC_ATTR_INFO
    {
        public Int32 attr_index;
        /// <summary>
        /// The attribute value: a string pointer, an int kept in the pointer itself, or, for a
        /// content map / slot map, an array of count string pointers / ints.
        /// </summary>
        public IntPtr attrdata;
        /// <summary>
        /// count gives how many entries a content map or slot map in attrdata holds.
        /// </summary>
        public Int32 count;
    }
    public struct TRTC_INFO
    {
        public IntPtr rtcid;
        public Int32 expo_count;
        public Int32 q_time;
        public Int32 id_status;
        public Int32 alloc_status;
        public IntPtr location;
        public IntPtr rtc_type;
    }
    public struct TRTC_PLACE_INST_INFO
    {
        public IntPtr ret_id;
        public IntPtr inst;
    }
    /// <summary>
    /// attr_count gives how many entries attr_list points to (an array of pointers, one per TRTC_ATTR_INFO).
    /// </summary>
    public struct TRTC_REMOVE_INST_INFO
    {
        public IntPtr ret_id;
        public IntPtr inst;
        public Int32 attr_count;
        public IntPtr attr_list;
    }
    /// <summary>
    /// spname (strings), sp_fmt, sp_size and spval (value pointers) are parallel arrays of
    /// sp_count entries.
    /// </summary>
    public struct TS14F19_INFO
    {
        public UInt32 opid;
        public IntPtr objspec;
        public IntPtr svcname;
        public Int32 sp_count;
        public IntPtr spname;
        public IntPtr sp_fmt;
        public IntPtr sp_size;
        public IntPtr spval;
    }
    /// <summary>
    /// spname, sp_fmt, sp_size and spval are parallel arrays of sp_count entries; err_list holds
    /// err_count pointers to TERR_INFO.
    /// </summary>
    public struct TS14F20_ERR_INFO
    {
        public Int32 svcack;
        public UInt32 linkid;
        public Int32 sp_count;
        public IntPtr spname;
        public IntPtr sp_fmt;
        public IntPtr sp_size;
        public IntPtr spval;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// spname, sp_fmt, sp_size and spval are parallel arrays of sp_count entries; err_list holds
    /// err_count pointers to TERR_INFO.
    /// </summary>
    public struct TS14F21_INFO
    {
        public UInt32 opid;
        public UInt32 linkid;
        public Int32 sp_count;
        public IntPtr spname;
        public IntPtr sp_fmt;
        public IntPtr sp_size;
        public IntPtr spval;
        public Int32 svcack;
        public Int32 err_count;
        public IntPtr err_list;
    }
    /// <summary>
    /// Each *_list is an array of *_count pointers, to TRTC_ATTR_INFO, TRTC_REMOVE_INST_INFO and
    /// TRTC_PLACE_INST_INFO respectively.
    /// </summary>
    public struct TS3F35_INFO
    {
        public IntPtr jobaction;
        public IntPtr podid;
        public Int32 in_ptn;
        public Int32 out_ptn;
        public Int32 attr_count;
        public IntPtr attr_list;
        public Int32 remove_inst_count;
        public IntPtr remove_inst_list;
        public Int32 place_inst_count;
        public IntPtr place_inst_list;
    }
    /// <summary>
    /// err_count gives how many entries err_list points to (an array of pointers, one per TERR_INFO).
    /// </summary>
    public struct TS3F36_ERR_INFO
    {
        public Int32 ack;
        public Int32 err_count;
        public IntPtr err_list;
    }
    public struct TSLOT_INFO
    {
        public Int32 slotid;
        public IntPtr mid;
        public IntPtr substid;
        public IntPtr substloc;
    }
    /// <summary>
    /// f_count gives how many function numbers func_list points to.
    /// </summary>
    public struct TSTRE_INFO
    {
        public Int32 stream;
        public Int32 f_count;
        public IntPtr func_list;
    }
    /// <summary>
    /// func_list and func_err are parallel int arrays of f_count entries.
    /// </summary>
    public struct TSTRE_ERR_INFO
    {
        public Int32 strack;
        public Int32 stream;
        public Int32 f_count;
        public IntPtr func_list;
        public IntPtr func_err;
    }
    /// <summary>
    /// s_count gives how many entries stre_list points to (an array of pointers, one per TSTRE_INFO).
    /// </summary>
    public struct TSPOOL_INFO
    {
        public Int32 s_count;
        public IntPtr stre_list;
    }
    /// <summary>
    /// err_count gives how many entries stre_list points to (an array of pointers, one per TSTRE_ERR_INFO).
    /// </summary>
    public struct TSPOOL_ERR_INFO
    {
        public Int32 rsack;
        public Int32 err_count;
        public IntPtr stre_list;
    }
    /// <summary>
    /// subst_locID, TimeIn and TimeOut are parallel arrays of hist_count string pointers.
    /// </summary>
    public struct TSUBST_LOC_HIST
    {
        public Int32 hist_count;
        public IntPtr subst_locID;
        public IntPtr TimeIn;
        public IntPtr TimeOut;
    }
    public struct TSUBST_INFO
    {
        public IntPtr substid;
        public IntPtr acquiredID;
        public IntPtr lotID;
        public IntPtr subst_locID;
        public IntPtr subst_source;
        public IntPtr subst_destination;
        public IntPtr batch_locID;
        public IntPtr subst_pos_in_batch;
        public Int32 substIDstatus;
        public Int32 material_status;
        public Int32 subst_proc_state;
        public Int32 subst_state;
        public Int32 subst_loc_state;
        public Int32 subst_usage;
        public Int32 subst_type;
        /// <summary>
        /// Pointer to one TSUBST_LOC_HIST, or zero when there is no history.
        /// </summary>
        public IntPtr hist;
    }
    /// <summary>
    /// Input of GemSetSvInfo. val, min, max and nominal point to asize values of the given format.
    /// </summary>
    public struct TSV_INFO
    {
        public UInt32 svid;
        public IntPtr name;
        public byte format;
        public Int32 asize;
        public Int32 min_asize;
        public Int32 max_asize;
        public IntPtr val;
        public IntPtr min;
        public IntPtr max;
        public IntPtr nominal;
        public IntPtr units;
    }
    public struct TSV_NAME
    {
        public UInt32 svid;
        public IntPtr name;
        public IntPtr units;
    }
    /// <summary>
    /// count gives how many entries name_list points to (an array of pointers, one per TSV_NAME).
    /// </summary>
    public struct TSV_NAME_LIST
    {
        public Int32 count;
        public IntPtr name_list;
    }
    /// <summary>
    /// count gives how many string pointers text_list points to.
    /// </summary>
    public struct TTERMTEXT_INFO
    {
        public Int32 tid;
        public Int32 count;
        public IntPtr text_list;
    }
    /// <summary>
    /// id_list and name_list are parallel arrays of count string pointers.
    /// </summary>
    public struct TTEXT_DLIST
    {
        public Int32 count;
        public IntPtr id_list;
        public IntPtr name_list;
    }
    public struct TTRACE_SV
    {
        public Int32 format;
        public Int32 asize;
        public IntPtr sv;
    }
    /// <summary>
    /// count gives how many entries sv_list points to (an array of pointers, one per TTRACE_SV).
    /// </summary>
    public struct TTRACE_DATA
    {
        public IntPtr trid;
        public Int32 smpln;
        public IntPtr stime;
        public Int32 count;
        public IntPtr sv_list;
    }
    /// <summary>
    /// svid_count gives how many IDs svid_list points to.
    /// </summary>
    public struct TTRACE_INFO
    {
        public IntPtr trid;
        public IntPtr dsper;
        public Int32 totsmp;
        public Int32 repgsz;
        public Int32 svid_count;
        public IntPtr svid_list;
    }
    /// <summary>
    /// value points to asize values of the given format.
    /// </summary>
    public struct TVLIMIT_EVENT_INFO
    {
        public UInt32 vid;
        public Int32 format;
        public Int32 asize;
        public IntPtr value;
        public Int32 dir;
    }
    /// <summary>
    /// count gives how many entries void_list points to (an array of pointers to the element structs).
    /// </summary>
    public struct TVOID_LIST
    {
        public Int32 count;
        public IntPtr void_list;
    }
    /// <summary>
    /// dptr points to asize values of the given format; for a list (format 0) it holds asize
    /// pointers to child TV_CONTENT entries.
    /// </summary>
    public struct TV_CONTENT
    {
        public UInt32 vid;
        public Int32 format;
        public Int32 asize;
        public IntPtr dptr;
    }
}
