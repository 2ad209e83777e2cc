/* Stand-in for the native GEM library dshgemlib.dll (the real one can't be had here): shared
   declarations. The struct layouts are the same as the C# mirrors in
   src/ObdeLia.NativeStructs.cs. */
#ifndef DSHGEMLIB_H
#define DSHGEMLIB_H
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Exports a function under the decorated stdcall name that the DllImports use, e.g.
   _GemSetupLibrary@8. */
#define API(ret, name, n, args) ret name args __asm__("_" #name "@" #n); ret name args

typedef struct {
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

typedef struct {
    int stream;
    int function;
    int wbit;
    int length;
    unsigned char *buffer;
} DSHMSG;

typedef struct {
    unsigned int vid;
    char *name;
    unsigned char format;
    int asize;
    int min_asize;
    int max_asize;
    void *val;
    void *min;
    void *max;
    void *nominal;
    char *units;
    int lmt_state;
    int c_limitid;
    int lmt_dir;
    int limitid_count;
    void *limitid_list;
    int ce_count;
    void *ce_name;
    void *ceid;
    int count;
    void *valx;
    void *capt;
    void *old_min;
    void *old_max;
    SYSTEMTIME tstamp;
} TV_INFO;

typedef struct { unsigned int vid; int format; int asize; void *value; } TV_VALUE;
typedef struct { int count; TV_VALUE *vv_list; } TV_VALUE_LIST;

/* Same fields and order as the C# structs in src/ObdeLia.NativeStructs.cs, natural alignment.
 * A pointer to a struct declared further down is written as struct TAG *, so those typedefs
 * carry their tag. */

typedef struct TACCESS_INFO {
    int accessmode;
    int port_count;
    int *port_list;
} TACCESS_INFO;

typedef struct TACCESS_ERR_PORT {
    int port;
    int errcode;
    char *errtext;
} TACCESS_ERR_PORT;

typedef struct TACCESS_ERR_INFO {
    int caack;
    int err_count;
    TACCESS_ERR_PORT **err_list;
} TACCESS_ERR_INFO;

typedef struct TAL_INFO {
    char *name;
    int alcd;
    char *altx;
    int aled;
    unsigned int ceid_on;
    char *ceon_name;
    unsigned int ceid_off;
    char *ceoff_name;
} TAL_INFO;

typedef struct TAL_S5F1_INFO {
    int alcd;
    unsigned int alid;
    char *altx;
    int on_off;
} TAL_S5F1_INFO;

typedef struct TAL_S5F6_LIST {
    int count;
    TAL_S5F1_INFO **al_list;
} TAL_S5F6_LIST;

typedef struct TATTR_INFO {
    char *objspec;
    char *objtype;
    int obj_count;
    char **objid_list;
    int attr_count;
    char **attrid_list;
} TATTR_INFO;

typedef struct TBACKUP_INFO {
    char *fname;
    char *fname_old;
    char *time_stamp;
    int rec_count;
    int file_index;
} TBACKUP_INFO;

typedef struct TBIN_DLIST {
    int count;
    unsigned int *id_list;
    char **name_list;
} TBIN_DLIST;

typedef struct TCACT_CONTENT {
    int count;
    char **lotid;
    char **substid;
} TCACT_CONTENT;

typedef struct TCACT_ERR_INFO {
    int caack;
    int err_count;
    struct TERR_INFO **err_list;
} TCACT_ERR_INFO;

typedef struct TCACT_PARA {
    int attr_index;
    void *cattrdata;   /* char*, an int held in the pointer, TCACT_CONTENT* or TCACT_SLOT_INFO* */
} TCACT_PARA;

typedef struct TCACT_INFO {
    int action_index;
    char *caction;
    char *carspec;
    int ptn;
    int cp_count;
    TCACT_PARA **cp_list;
} TCACT_INFO;

typedef struct TCACT_SLOT_INFO {
    int count;
    int *slot_list;
} TCACT_SLOT_INFO;

typedef struct TCAR_INFO {
    char *carid;
    int state;
    int capacity;
    char *usage;
    int map_status;
    int id_status;
    int acc_status;
    char *location;
    int slot_count;
    struct TSLOT_INFO **slot_list;
} TCAR_INFO;

typedef struct TCE_CONTENT {
    unsigned int ceid;
    int rp_count;
    struct TRP_CONTENT **rp_list;
} TCE_CONTENT;

typedef struct TCE_INFO {
    char *name;
    int ceed;
    int rp_count;
    int *rpid;
    char **rpname;
} TCE_INFO;

typedef struct TCE_LINK {
    unsigned int ceid;
    int count;
    unsigned int *rpid_list;
} TCE_LINK;

typedef struct TCE_LIST {
    int count;
    TCE_LINK **ce_list;
} TCE_LIST;

typedef struct TCJ_CMD_ERR_INFO {
    int acka;
    struct TERR_INFO *err_info;   /* NULL when there is no object error */
} TCJ_CMD_ERR_INFO;

typedef struct TCMD_PARA {
    char *cpname;
    int cpval_fmt;
    int cpval_size;
    void *cpval;
} TCMD_PARA;

typedef struct TCJ_CMD_INFO {
    char *ctljobid;
    int cmd;
    TCMD_PARA *cp_info;           /* NULL when there is no parameter */
} TCJ_CMD_INFO;

typedef struct TCJ_TEXT_INFO {
    int text_count;
    char **text_list;
} TCJ_TEXT_INFO;

typedef struct TCTRL_RULE {
    char *name;
    int fmt;
    int asize;
    void *value;
} TCTRL_RULE;

typedef struct TCTRL_SPEC {
    char *prjobid;
    int ctrl_rule_count;
    TCTRL_RULE **ctrl_rule_list;
    int out_rule_count;
    struct TOUT_RULE **out_rule_list;
} TCTRL_SPEC;

typedef struct TEC_INFO {
    unsigned int ecid;
    char *name;
    int format;
    int asize;
    void *ecval;
    void *ecmin;
    void *ecmax;
    void *ecdef;
    char *units;
} TEC_INFO;

typedef struct TEC_NAME {
    unsigned int ecid;
    char *name;
    int format;
    int asize;
    void *ecmin;
    void *ecmax;
    void *ecdef;
    char *units;
} TEC_NAME;

typedef struct TEC_NAME_LIST {
    int count;
    TEC_NAME **name_list;
} TEC_NAME_LIST;

typedef struct TERCMD_ERR_INFO {
    int hcack;
    int err_count;
    char **cpname_list;
    int *cepack_list;
} TERCMD_ERR_INFO;

typedef struct TERCMD_HERR_INFO {
    int hcack;
    int err_count;
    char **cpname_list;
    int *cepack_list;
} TERCMD_HERR_INFO;

typedef struct TERCMD_INFO {
    char *objspec;
    char *rcmd;
    int cp_count;
    struct TERCMD_PARA **cp_list;
} TERCMD_INFO;

typedef struct TERR_INFO {
    int errcode;
    char *errtext;
} TERR_INFO;

/* cpx_list == NULL: cpval_fmt/cpval_size/cpval hold cpx_count values;
   else cpx_list holds cpx_count pointers to sub-parameters. */
typedef struct TERCMD_PARA {
    char *cpname;
    int cpx_count;
    int *cpval_fmt;
    int *cpval_size;
    void **cpval;
    struct TERCMD_PARA **cpx_list;
} TERCMD_PARA;

/* ppara_fmt/ppara_size/ppara hold ppara_count entries */
typedef struct TFPP_CCODE {
    int ccode_fmt;
    int ccode_size;
    void *ccode;
    int ppara_count;
    int *ppara_fmt;
    int *ppara_size;
    void **ppara;
} TFPP_CCODE;

typedef struct TFPP_INFO {
    char *ppid;
    char *mdln;
    char *softrev;
    int ccode_count;
    TFPP_CCODE **ccode_list;
} TFPP_INFO;

/* The C# code uses no member (it only passes the struct to PrilavelFreeTGSV_PARA), so the C#
   struct is empty, and Marshal.SizeOf gives 1. The byte below is only there so sizeof matches
   (and C gets no empty struct). It is not a field of the C# struct. */
typedef struct TGSV_PARA {
    unsigned char unused_;
} TGSV_PARA;

typedef struct TLIMIT_ID_INFO {
    int limit_id;
    void *upperdb;
    void *lowerdb;
} TLIMIT_ID_INFO;

typedef struct TLIMIT_INFO {
    unsigned int vid;
    int format;
    int asize;
    int limit_count;
    TLIMIT_ID_INFO **limitid_list;
} TLIMIT_INFO;

typedef struct TLIMIT_LIST {
    int vid_count;
    TLIMIT_INFO **limit_list;
} TLIMIT_LIST;

/* limit_id and limitack: parallel arrays of lmt_count entries */
typedef struct TLIMIT_ERR_INFO {
    unsigned int vid;
    int lvack;
    int lmt_count;
    int *limit_id;
    int *limitack;
} TLIMIT_ERR_INFO;

typedef struct TLIMIT_ERR_LIST {
    int vlaack;
    int err_count;
    TLIMIT_ERR_INFO **limit_list;
} TLIMIT_ERR_LIST;

typedef struct TLIMIT_RSP_INFO {
    unsigned int vid;
    char *units;
    int format;
    int asize;
    void *limit_min;
    void *limit_max;
    int limit_count;
    TLIMIT_ID_INFO **limitid_list;
} TLIMIT_RSP_INFO;

typedef struct TLIMIT_RSP_LIST {
    int vid_count;
    TLIMIT_RSP_INFO **limit_list;
} TLIMIT_RSP_LIST;

typedef struct TMSG_QUEUE_INFO {
    unsigned int trid;
    DSHMSG *smsg;
} TMSG_QUEUE_INFO;

typedef struct TMTRL_OUT_SPEC {
    char *src_carid;
    int src_slot_count;
    int *src_slotid_list;
    char *dst_carid;
    int dst_slot_count;
    int *dst_slotid_list;
} TMTRL_OUT_SPEC;

typedef struct TMTRL_OUT_STAT {
    int mtrl_status;
    char *carid;
    int slot_count;
    int *slotid_list;
} TMTRL_OUT_STAT;

/* attrdata: a string, a pointer to an attribute struct, or the number itself, by attrid_index */
typedef struct TOBJ_ATTR_INFO {
    int attrid_index;
    char *attrid;
    void *attrdata;
} TOBJ_ATTR_INFO;

typedef struct TOBJ_ERR_INFO {
    int objack;
    int err_count;
    TERR_INFO **err_list;
} TOBJ_ERR_INFO;

typedef struct TOBJ_INFO {
    char *objid;
    char *objspec;
    char *objtype;
    int state;
    int attr_count;
    TOBJ_ATTR_INFO **attr_list;
} TOBJ_INFO;

typedef struct TOBJ_S14_ERR_INFO {
    int attr_count;
    TOBJ_ATTR_INFO **attr_list;
    int objack;
    int err_count;
    TERR_INFO **err_list;
} TOBJ_S14_ERR_INFO;

typedef struct TOUT_RULE {
    int status;
    int fmt;
    int asize;
    void *value;
} TOUT_RULE;

typedef struct TPACT_CONTENTMAP {
    int count;
    char **slotid_list;
} TPACT_CONTENTMAP;

/* attrdata: the number itself, a string, or a pointer to list data (e.g. TPACT_CONTENTMAP) */
typedef struct TPACT_PARA {
    int attr_index;
    void *attrdata;
} TPACT_PARA;

typedef struct TPACT_INFO {
    int action_index;
    char *podid;
    int ptn;
    int attr_count;
    TPACT_PARA **attr_list;
} TPACT_INFO;

typedef struct TPAUSE_EVENT {
    int ce_count;
    int *ceid_list;
} TPAUSE_EVENT;

/* slotid_list and slotmap_list hold capacity entries */
typedef struct TPOD_INFO {
    char *podid;
    int capacity;
    char *location;
    int id_status;
    int acc_status;
    int lock_status;
    int slotmap_status;
    char **slotid_list;
    int *slotmap_list;
} TPOD_INFO;

typedef struct TPORTG_PARA {
    char *paramname;
    int pval_fmt;
    int pval_size;
    void *paramval;
} TPORTG_PARA;

typedef struct TPORTG_INFO {
    char *portgrpaction;
    char *portgrpname;
    int pn_count;
    TPORTG_PARA **pn_list;
} TPORTG_INFO;

typedef struct TPORT_PARA {
    char *paramname;
    int pval_fmt;
    int pval_size;
    void *paramval;
} TPORT_PARA;

typedef struct TPORT_INFO {
    char *portaction;
    int ptn;
    int pn_count;
    TPORT_PARA **pn_list;
} TPORT_INFO;

typedef struct TPPID_LIST {
    int count;
    char **ppid_list;
} TPPID_LIST;

typedef struct TPPINQ_INFO {
    char *ppid;
    int length;
} TPPINQ_INFO;

typedef struct TPP_INFO {
    char *ppid;
    int ppid_fmt;
    int ppid_size;
    char *name;
    int state;
    int ppbody_fmt;
    int ppbody_size;
    char *ppbody;
} TPP_INFO;

typedef struct TPP_PVS_INFO {
    int ackc7a;
    int seqnum;
    char *errw7;
} TPP_PVS_INFO;

typedef struct TPP_PVS_LIST {
    char *ppid;
    int err_count;
    TPP_PVS_INFO **err_list;
} TPP_PVS_LIST;

/* One entry of the table for PrilavelRegDefaultSxFyFunc; the table ends with stream == 0. */
typedef struct TPRI_PRO_INFO {
    int stream;
    int function;
    int (*proc)(int eqid, DSHMSG *rmsg);
} TPRI_PRO_INFO;

typedef struct TPRJ_CMD_ERR_INFO {
    char *prjobid;
    int acka;
    int err_count;
    struct TERR_INFO **err_list;
} TPRJ_CMD_ERR_INFO;

typedef struct TPRJ_CMD_INFO {
    char *prjobid;
    char *cmd;
    int cp_count;
    struct TCMD_PARA **cp_list;
} TPRJ_CMD_INFO;

typedef struct TPRJ_DEQ_ERR_INFO {
    int prj_count;
    char **prj_list;
    int acka;
    int err_count;
    struct TERR_INFO **err_list;
} TPRJ_DEQ_ERR_INFO;

typedef struct TPRJ_DEQ_INFO {
    int prj_count;
    char **prj_list;
} TPRJ_DEQ_INFO;

typedef struct TPRJ_ERR_INFO {
    int prj_count;
    char **prj_list;
    int acka;
    int err_count;
    struct TERR_INFO **err_list;
} TPRJ_ERR_INFO;

typedef struct TRCP_PARA {
    char *rcpparnm;
    int par_fmt;
    int par_size;
    void *rcpparval;
} TRCP_PARA;

/* Same layout as TRCP_PARA. */
typedef struct TRCP_ATTR {
    char *attrid;
    int format;
    int asize;
    void *attrdata;
} TRCP_ATTR;

typedef struct TRCP_INFO {
    char *rcpspec;
    char *name;
    int state;
    char *rcpbody;
    int para_count;
    TRCP_PARA **para_list;
} TRCP_INFO;

/* mf == 14: mid_list/mid_count; otherwise car_list/car_count. */
typedef struct TPRJ_INFO {
    char *prjobid;
    int state;
    int mf;
    int cj_index;
    int car_count;
    struct TCAR_INFO **car_list;
    int mid_count;
    char **mid_list;
    int prrecipemethod;
    TRCP_INFO *rcp_info;
    int prprocessstart;
    int ceid_count;
    unsigned int *pause_ceid_list;
} TPRJ_INFO;

typedef struct TPRJ_LIST {
    int prj_count;
    TPRJ_INFO **prj_list;
} TPRJ_LIST;

typedef struct TPRJ_STATE_LIST {
    int prj_count;
    char **prj_list;
    int *state_list;
} TPRJ_STATE_LIST;

/* Ring of max_list entry pointers, count in use from index head; sync is the queue's lock/event. */
typedef struct TPrilavelList {
    int max_list;
    int wtime;
    int count;
    int head;
    void **entry_list;
    void *sync;
} TPrilavelList;

typedef struct TRACT_ERR_INFO {
    int svcack;
    unsigned int linkid;
    int sp_count;
    void **sp_list;
    int err_count;
    struct TERR_INFO **err_list;
} TRACT_ERR_INFO;

typedef struct TRACT_INFO {
    int opid;
    char *objspec;
    int action_index;
    int sp_count;
    void **sp_list;
} TRACT_INFO;

/* order_list: index of each offending parameter in the TRCMD_INFO; cpack_list: its CPACK. */
typedef struct TRCMD_ERR_INFO {
    int hcack;
    int err_count;
    int *order_list;
    int *cpack_list;
} TRCMD_ERR_INFO;

typedef struct TRCMD_HERR_INFO {
    int hcack;
    int err_count;
    char **cpname_list;
    int *cpack_list;
} TRCMD_HERR_INFO;

/* For a list (U_LIST) cpval_size is the item count and cpval is a TRCMD_PARA** of that many. */
typedef struct TRCMD_PARA {
    char *cpname;
    int cpval_fmt;
    int cpval_size;
    void *cpval;
} TRCMD_PARA;

typedef struct TRCMD_INFO {
    char *rcmd;
    int cp_count;
    TRCMD_PARA **list;
} TRCMD_INFO;

typedef struct TRCP_ACT_INFO {
    char *rmnsspec;
    int rmnscmd;
} TRCP_ACT_INFO;

typedef struct TRCP_ERR_INFO {
    int rmack;
    int err_count;
    struct TERR_INFO **err_list;
} TRCP_ERR_INFO;

typedef struct TRCP_RENAME_INFO {
    char *rmnsspec;
    char *rmnewns;
} TRCP_RENAME_INFO;

typedef struct TRCP_RETRIEVE_INFO {
    char *rcpspec;
    int seccode;
} TRCP_RETRIEVE_INFO;

typedef struct TRCP_S15F10_INFO {
    int rmack;
    int rcpstat;
    char *rcpver;
    int err_count;
    struct TERR_INFO **err_list;
} TRCP_S15F10_INFO;

typedef struct TRCP_SECNM {
    char *rcpsecnm;
    int attr_count;
    TRCP_PARA **attr_list;
} TRCP_SECNM;

typedef struct TRCP_S15F18_INFO {
    int q_count;
    int r_count;
    char *rcpbody;
    TRCP_SECNM *m_secnm;
    int s_count;
    TRCP_SECNM **secnm_list;
    int rmack;
    int err_count;
    struct TERR_INFO **err_list;
} TRCP_S15F18_INFO;

typedef struct TRCP_S15F8_INFO {
    int rmack;
    unsigned int rmspace;
    int err_count;
    struct TERR_INFO **err_list;
} TRCP_S15F8_INFO;

typedef struct TRP_CONTENT {
    unsigned int rpid;
    int v_count;
    struct TV_CONTENT **v_list;
} TRP_CONTENT;

typedef struct TRP_DEFINE {
    unsigned int rpid;
    int count;
    unsigned int *vid_list;          /* count entries */
} TRP_DEFINE;

typedef struct TRP_LIST {
    int count;
    struct TRP_DEFINE **rp_list;     /* count pointers */
} TRP_LIST;

typedef struct TRP_INFO {
    unsigned int rpid;
    char *name;
    int v_count;
    unsigned int *vid;               /* v_count entries */
    char **vname;                    /* v_count entries */
} TRP_INFO;

/* attrdata: a string, an int kept in the pointer itself, or for a content map / slot map
   an array of count char* / int. */
typedef struct TRTC_ATTR_INFO {
    int attr_index;
    void *attrdata;
    int count;
} TRTC_ATTR_INFO;

typedef struct TRTC_INFO {
    char *rtcid;
    int expo_count;
    int q_time;
    int id_status;
    int alloc_status;
    char *location;
    char *rtc_type;
} TRTC_INFO;

typedef struct TRTC_PLACE_INST_INFO {
    char *ret_id;
    char *inst;
} TRTC_PLACE_INST_INFO;

typedef struct TRTC_REMOVE_INST_INFO {
    char *ret_id;
    char *inst;
    int attr_count;
    struct TRTC_ATTR_INFO **attr_list;   /* attr_count pointers */
} TRTC_REMOVE_INST_INFO;

/* spname, sp_fmt, sp_size, spval: parallel arrays of sp_count entries */
typedef struct TS14F19_INFO {
    unsigned int opid;
    char *objspec;
    char *svcname;
    int sp_count;
    char **spname;
    int *sp_fmt;
    int *sp_size;
    void **spval;
} TS14F19_INFO;

typedef struct TS14F20_ERR_INFO {
    int svcack;
    unsigned int linkid;
    int sp_count;
    char **spname;
    int *sp_fmt;
    int *sp_size;
    void **spval;
    int err_count;
    struct TERR_INFO **err_list;     /* err_count pointers */
} TS14F20_ERR_INFO;

typedef struct TS14F21_INFO {
    unsigned int opid;
    unsigned int linkid;
    int sp_count;
    char **spname;
    int *sp_fmt;
    int *sp_size;
    void **spval;
    int svcack;
    int err_count;
    struct TERR_INFO **err_list;     /* err_count pointers */
} TS14F21_INFO;

typedef struct TS3F35_INFO {
    char *jobaction;
    char *podid;
    int in_ptn;
    int out_ptn;
    int attr_count;
    struct TRTC_ATTR_INFO **attr_list;
    int remove_inst_count;
    struct TRTC_REMOVE_INST_INFO **remove_inst_list;
    int place_inst_count;
    struct TRTC_PLACE_INST_INFO **place_inst_list;
} TS3F35_INFO;

typedef struct TS3F36_ERR_INFO {
    int ack;
    int err_count;
    struct TERR_INFO **err_list;     /* err_count pointers */
} TS3F36_ERR_INFO;

typedef struct TSLOT_INFO {
    int slotid;
    char *mid;
    char *substid;
    char *substloc;
} TSLOT_INFO;

typedef struct TSTRE_INFO {
    int stream;
    int f_count;
    int *func_list;                  /* f_count entries */
} TSTRE_INFO;

typedef struct TSTRE_ERR_INFO {
    int strack;
    int stream;
    int f_count;
    int *func_list;                  /* f_count entries */
    int *func_err;                   /* f_count entries, parallel to func_list */
} TSTRE_ERR_INFO;

typedef struct TSPOOL_INFO {
    int s_count;
    struct TSTRE_INFO **stre_list;   /* s_count pointers */
} TSPOOL_INFO;

typedef struct TSPOOL_ERR_INFO {
    int rsack;
    int err_count;
    struct TSTRE_ERR_INFO **stre_list;   /* err_count pointers */
} TSPOOL_ERR_INFO;

typedef struct TSUBST_LOC_HIST {
    int hist_count;
    char **subst_locID;              /* hist_count entries each */
    char **TimeIn;
    char **TimeOut;
} TSUBST_LOC_HIST;

typedef struct TSUBST_INFO {
    char *substid;
    char *acquiredID;
    char *lotID;
    char *subst_locID;
    char *subst_source;
    char *subst_destination;
    char *batch_locID;
    char *subst_pos_in_batch;
    int substIDstatus;
    int material_status;
    int subst_proc_state;
    int subst_state;
    int subst_loc_state;
    int subst_usage;
    int subst_type;
    struct TSUBST_LOC_HIST *hist;    /* one record or NULL */
} TSUBST_INFO;

typedef struct TSV_INFO {
    unsigned int svid;
    char *name;
    unsigned char format;
    int asize;
    int min_asize;
    int max_asize;
    void *val;
    void *min;
    void *max;
    void *nominal;
    char *units;
} TSV_INFO;

typedef struct TSV_NAME {
    unsigned int svid;
    char *name;
    char *units;
} TSV_NAME;

typedef struct TSV_NAME_LIST {
    int count;
    struct TSV_NAME **name_list;     /* count pointers */
} TSV_NAME_LIST;

typedef struct TTERMTEXT_INFO {
    int tid;
    int count;
    char **text_list;                /* count entries */
} TTERMTEXT_INFO;

typedef struct TTEXT_DLIST {
    int count;
    char **id_list;                  /* count entries each */
    char **name_list;
} TTEXT_DLIST;

typedef struct TTRACE_SV {
    int format;
    int asize;
    void *sv;
} TTRACE_SV;

typedef struct TTRACE_DATA {
    char *trid;
    int smpln;
    char *stime;
    int count;
    struct TTRACE_SV **sv_list;      /* count pointers */
} TTRACE_DATA;

typedef struct TTRACE_INFO {
    char *trid;
    char *dsper;
    int totsmp;
    int repgsz;
    int svid_count;
    unsigned int *svid_list;         /* svid_count entries */
} TTRACE_INFO;

typedef struct TVLIMIT_EVENT_INFO {
    unsigned int vid;
    int format;
    int asize;
    void *value;
    int dir;
} TVLIMIT_EVENT_INFO;

typedef struct TVOID_LIST {
    int count;
    void **void_list;                /* count pointers to element structs */
} TVOID_LIST;

/* format 0 (list): dptr holds asize pointers to child TV_CONTENT entries */
typedef struct TV_CONTENT {
    unsigned int vid;
    int format;
    int asize;
    void *dptr;
} TV_CONTENT;

#define ST_COMM_DISABLED 0
#define ST_COMMUNICATING 5

/* SECS-II format codes */
#define F_L 0
#define F_B 8
#define F_BOOL 9
#define F_A 16
#define F_J 17
#define F_I8 24
#define F_I1 25
#define F_I2 26
#define F_I4 28
#define F_F8 32
#define F_F4 36
#define F_U8 40
#define F_U1 41
#define F_U2 42
#define F_U4 44

/* Kinds of id item whose format GemSetDataFormat sets (X_FMT_* of src/prilavel_const.cs). */
#define X_VID 1
#define X_RPID 8
#define X_CEID 9
#define X_DATAID 10
#define X_ERRCODE 17
#define X_COUNT 18
int GemGetDataFormat(int x) __asm__("_GemGetDataFormat@4");

typedef int (*CB_DEFAULT)(int eqid, int end_status, void *upara);
typedef int (*CB_MSG)(int eqid, int end_status, DSHMSG *rmsg, void *upara);
typedef int (*CB_RSP)(int eqid, DSHMSG *rmsg);

typedef struct QENTRY {
    unsigned int trid;
    DSHMSG *msg;
    struct QENTRY *next;
} QENTRY;

typedef struct {
    int active;
    int state;
    int device;
    int peer;
    int s1f13_send;
    char *config;
    int q_max;
    void *q_event;
    int reg_count;
    int *reg_sf;                /* registered stream*256+function */
    QENTRY *queue;
} EQ;

extern EQ *eqs;
extern int eq_max;

EQ *eq_get(int eqid);
void comm_log(int eqid, const char *fmt, ...);
void lock(void);
void unlock(void);

/* SECS-II body writer: over a caller's buffer of cap bytes, or growing (cap < 0). */
typedef struct {
    unsigned char *buf;
    int len;
    int cap;
} SW;
void sw_init(SW *w, unsigned char *buf, int cap);
int sw_item(SW *w, int fmt, const void *data, int count);
int sw_list(SW *w, int count);
int sw_str(SW *w, const char *s);
int sw_id(SW *w, int x, unsigned int v);
int sw_bin(SW *w, int v);
void sw_msg(SW *w, DSHMSG *m, int s, int f, int wbit);

/* SECS-II body reader; values come out in host byte order. */
typedef struct {
    const unsigned char *p;
    int len;
    int pos;
} SR;
void sr_init(SR *r, const DSHMSG *m);
int sr_item(SR *r, int *fmt, int *count, void **value);
int sr_list(SR *r);
char *sr_str(SR *r);
unsigned int sr_uint(SR *r);
int fmt_size(int fmt);
long long value_int(int fmt, const void *v);
void sml(char *out, int size, const DSHMSG *m);

DSHMSG *msg_new(int s, int f, const unsigned char *body, int len);
char *copy_str(const char *s);
void free_strs(char **l, int n);
void msg_reset(int eqid);

/* Each table module reads its own config lines and clears its tables of one eqid. */
void vars_config(int eqid, const char *line);
void vars_reset(int eqid);
void events_config(int eqid, const char *line);
void events_reset(int eqid);
void programs_config(int eqid, const char *line);
void programs_reset(int eqid);
void material_config(int eqid, const char *line);
void material_reset(int eqid);
void jobs_config(int eqid, const char *line);
void jobs_reset(int eqid);
#endif
