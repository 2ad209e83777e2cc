/*
 * Wraps a native message library for equipment-side messaging. Several reply classes each fill a
 * native info structure from a caller's response object, encode it into a per-instance message
 * buffer, and send it against a transaction id. They then wait until that reply is sent before
 * freeing the native data. ProcessProgramInfo and PrilavelPortGroupAction move process program and
 * port group data between managed fields and native structures, while PrilavelS6F11Send and
 * PrilavelS2F13Send start requests whose results arrive either through a static native callback
 * or, in send_wait, directly. Every class logs construction, Dispose and finalization to
 * PrilavelDebug under its own fixed key, and its static reset_count and get_trace_count act on
 * that key's counters.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;
using System.Runtime.InteropServices;

namespace ObdeLia
{
/// <summary>
/// Builds and sends one reply from a PrilavelSpoolRsp; an instance can be reused, since each
/// response call sets up prmsg again over the same buffer.
/// </summary>
public class PoolErrorResponse : IDisposable
{
	public int eqid;

	/// <summary>
	/// The message handle and its 1024-byte text buffer live as long as the instance, and both
	/// PrilavelSetupMsgForSend and the encoder are passed 1024, so that size must match this array.
	/// </summary>
	DSHMSG		prmsg = new DSHMSG();
	byte[]			text_ptr = new byte [1024];
	/// <summary>
	/// Guards Dispose so this class's key logs 0 only once, whether Dispose is called directly or
	/// from the finalizer.
	/// </summary>
	bool 			disposed = false;

//--------
public
//--
PoolErrorResponse()
{
	new_up();

} // ()

//--------
public
//--
PoolErrorResponse(int eqid)
{
	this.eqid = eqid;
	new_up();
}

//--------
~PoolErrorResponse()
//--
{
	// An undisposed object logs 0 here and then -1. An explicitly disposed object has its
	// finalizer suppressed, so -1 is logged only for objects the collector reaches without
	// Dispose.
	Dispose();
	PrilavelDebug.OutLogN(123,-1);
}

//--------
public void
//--
Dispose()
{
	if ( disposed == false ){
		GC.SuppressFinalize(this);
		disposed = true;
		PrilavelDebug.OutLogN(123,0);
	}
}


//----------
void
//----------
new_up()
{
	// Every constructor calls this, so the key's count of 1-logs matches the number of instances
	// created.
	PrilavelDebug.OutLogN(123,1);
}

//-------------
public static 	void
//-------------
reset_count()
{
	PrilavelDebug.reset_trace_count(123);
}

//---------------
public static 	int
//---------------
get_trace_count(ref int nc, ref int dc, ref int fc)
{
	// Hands the three ref counters to PrilavelDebug for this class's key and returns its status
	// unchanged.
	return PrilavelDebug.get_trace_count(123, ref nc, ref dc, ref fc);
}

//---------------
public 	int
//---------------
response(uint trid, ref PrilavelSpoolRsp rsp_class)
{
	// The header is set up with 2 and 44 over text_ptr, and the encoder later writes into that
	// same 1024-byte buffer.
	prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 2, 44, 0, text_ptr, 1024);

	TSPOOL_ERR_INFO		spool_info = new TSPOOL_ERR_INFO();
	// The spool info is sized by rsp_class.count, which also bounds the loop, so list must hold at
	// least that many entries.
	prilavel_lib.PrilavelInitTSPOOL_ERR_INFO(ref spool_info, rsp_class.rsack, rsp_class.count );

	// Each stream entry gets its own TSTRE_ERR_INFO, fills it, puts it into spool_info and frees
	// it before the next. For example, count 2 with list[0].count 3 gives three function Puts, one
	// spool Put and one free, then the same for list[1].
	for ( int i = 0; i < rsp_class.count; i++ ){
		TSTRE_ERR_INFO		stream_info = new TSTRE_ERR_INFO();
		prilavel_lib.PrilavelInitTSTRE_ERR_INFO(ref stream_info, rsp_class.list[i].strack, rsp_class.list[i].stream, rsp_class.list[i].count);

		for ( int f = 0; f < rsp_class.list[i].count; f ++ ){
			prilavel_lib.PrilavelPutTSTRE_ERR_INFO(ref stream_info, rsp_class.list[i].func_list[f], 1);
		}

		prilavel_lib.PrilavelPutTSPOOL_ERR_INFO(ref spool_info, ref stream_info);
		prilavel_lib.PrilavelFreeTSTRE_ERR_INFO(ref stream_info);
	}

	prilavel_lib.PrilavelMakeS2F43Response(ref spool_info, ref prmsg, text_ptr, 1024);

	// The returned status comes from this call alone; the wait below doesn't change it.
	int msg_status = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);

	PrilavelEngine.wait_rsp_sent(trid);

	// The native spool info is freed only after the wait for this trid has returned.
	prilavel_lib.PrilavelFreeTSPOOL_ERR_INFO(ref spool_info);

	return msg_status;

} // response()

} // PoolErrorResponse

//-------------- S16F12 RESPONSE ---------------------

public class ProjectErrorResponse : IDisposable
{
	public int eqid;

	DSHMSG		prmsg = new DSHMSG();
	byte[]			text_ptr = new byte [4096];
	bool 			disposed = false;

//--------
public
//--
ProjectErrorResponse()
{
	new_up();

} // ()

//--------
public
//--
ProjectErrorResponse(int eqid)
{
	this.eqid = eqid;
	new_up();
}

//--------
~ProjectErrorResponse()
//--
{
	Dispose();
	PrilavelDebug.OutLogN(91,-1);
}

//--------
public void
//--
Dispose()
{
	if ( disposed == false ){
		GC.SuppressFinalize(this);
		disposed = true;
		PrilavelDebug.OutLogN(91,0);
	}
}


//----------
void
//----------
new_up()
{
	PrilavelDebug.OutLogN(91,1);
}

//-------------
public static 	void
//-------------
reset_count()
{
	PrilavelDebug.reset_trace_count(91);
}

//---------------
public static 	int
//---------------
get_trace_count(ref int nc, ref int dc, ref int fc)
{
	return PrilavelDebug.get_trace_count(91, ref nc, ref dc, ref fc);
}

//-------------
public 	int
//-------------
response(uint trid, ref PrilavelS16Rsp rsp_class)
{
	// Same order as the other replies, but with a 4096-byte buffer and 16 and 12 in the header.
	prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 16, 12, 0, text_ptr, 4096);

	TPRJ_ERR_INFO		err_info;
	err_info = new TPRJ_ERR_INFO();

	// Initialized with 1, acka and count, then given the project id; the error code and text pairs
	// that follow are appended in list order.
	prilavel_lib.PrilavelInitTPRJ_ERR_INFO(ref err_info, 1, rsp_class.acka, rsp_class.count );
	prilavel_lib.PrilavelPutTPRJ_ERR_PRJID(ref err_info, rsp_class.prjid);

	for ( int i = 0; i < rsp_class.count; i++ ){
		prilavel_lib.PrilavelPutTPRJ_ERR_INFO(ref err_info, rsp_class.list[i].errcode, rsp_class.list[i].errtext);
	}
	prilavel_lib.PrilavelMakeS16F11Response(ref err_info, ref prmsg, text_ptr, 4096);

	int msg_status = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);

	PrilavelEngine.wait_rsp_sent(trid);

	prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref err_info);

	return msg_status;

} // response()

} // ProjectErrorResponse

//-------------- S14F10 RESPONSE ---------------------

public class ObjectErrorResponse : IDisposable
{
	public int eqid;

	DSHMSG		prmsg = new DSHMSG();
	byte[]			text_ptr = new byte [4096];
	bool 			disposed = false;

//--------
public
//--
ObjectErrorResponse()
{
	new_up();

} // ()

//--------
public
//--
ObjectErrorResponse(int eqid)
{
	this.eqid = eqid;
	new_up();
}

//--------
~ObjectErrorResponse()
//--
{
	Dispose();
	PrilavelDebug.OutLogN(74,-1);
}

//--------
public void
//--
Dispose()
{
	if ( disposed == false ){
		GC.SuppressFinalize(this);
		disposed = true;
		PrilavelDebug.OutLogN(74,0);
	}
}


//----------
void
//----------
new_up()
{
	PrilavelDebug.OutLogN(74,1);
}

//-------------
public static 	void
//-------------
reset_count()
{
	PrilavelDebug.reset_trace_count(74);
}

//---------------
public static 	int
//---------------
get_trace_count(ref int nc, ref int dc, ref int fc)
{
	return PrilavelDebug.get_trace_count(74, ref nc, ref dc, ref fc);
}

//-------------
public 	int
//-------------
response(uint trid, ref PrilavelS14Rsp rsp_class)
{
	prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 14, 10, 0, text_ptr, 4096);

	TOBJ_INFO		obj_info;
	obj_info = new TOBJ_INFO();

	// cj_class fills the object info before the error list is built; both structures are freed
	// after the wait.
	rsp_class.cj_class.prepare_set(ref obj_info);

	TOBJ_ERR_INFO		err_info;
	err_info = new TOBJ_ERR_INFO();

	prilavel_lib.PrilavelInitTOBJ_ERR_INFO(ref err_info, rsp_class.objack, rsp_class.count );

	for ( int i = 0; i < rsp_class.count; i++ ){
		prilavel_lib.PrilavelPutTOBJ_ERR_INFO(ref err_info, rsp_class.list[i].errcode, rsp_class.list[i].errtext);
	}
	prilavel_lib.PrilavelMakeS14F9Response(ref obj_info, ref err_info, ref prmsg, text_ptr, 4096);

	int msg_status = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);

	PrilavelEngine.wait_rsp_sent(trid);

	prilavel_lib.PrilavelFreeTOBJ_INFO(ref obj_info);
	prilavel_lib.PrilavelFreeTOBJ_ERR_INFO(ref err_info);

	return msg_status;

} // response()

} // ObjectErrorResponse

//------------- S10F6 RESPONSE -----------------------

public class TerminalResponse : IDisposable
{
	public int eqid;

	~TerminalResponse()
	{
		Dispose();
		PrilavelDebug.OutLogN(73,-1);
	}

	//--------
	public void
	//--
	Dispose()
	{
		if ( disposed == false ){
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(73,0);
		}
	}


	//----------
	void
	//----------
	new_up()
	{
		PrilavelDebug.OutLogN(73,1);
	}

	//-------------
	public static 	void
	//-------------
	reset_count()
	{
		PrilavelDebug.reset_trace_count(73);
	}

	//---------------
	public static 	int
	//---------------
	get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return PrilavelDebug.get_trace_count(73, ref nc, ref dc, ref fc);
	}

	/// <summary>
	/// These fields are declared after the methods but are still initialized before any constructor
	/// body runs, so new_up and response see them set.
	/// </summary>
	DSHMSG		prmsg = new DSHMSG();
	byte[]			text_ptr = new byte [32];
	bool 			disposed = false;

//--------
public
//--
TerminalResponse()
{
	new_up();

} // ()

//--------
public
//--
TerminalResponse(int eqid)
{
	this.eqid = eqid;
	new_up();
}

//-------------
public 	int
//-------------
response(uint trid, int ackc10)
{
	prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 10, 6, 0, text_ptr, 32);

	// The reply body is a single item with format 8 and count 1, taken from ackc10.
	HSMS.D_PutItem(ref prmsg, 8, ref ackc10, 1);

	int msg_status = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);

	PrilavelEngine.wait_rsp_sent(trid);

	return msg_status;
}


} // TerminalResponse

//------------ PP -------------

public class ProcessProgramInfo : IDisposable
{
	/// <summary>
	/// eqid selects the equipment for every Gem call; init resets neither it nor state.
	/// </summary>
	public int eqid = 0;
	public string ppid = "";
	/// <summary>
	/// valid is set by a successful load or allocation and cleared by init or by a failed load.
	/// </summary>
	public bool valid = false;
	public int state = 0;
	public string name = "";
	public string ppbody = "";
	bool	disposed = false;

//--------
public
//--
ProcessProgramInfo()
{
	new_up();

} // ()

//--------
public
//--
ProcessProgramInfo(string ppid)
{
	this.ppid = ppid;
	new_up();
}

//--------
public
//--
ProcessProgramInfo(int eqid)
{
	this.eqid = eqid;
	new_up();
}

//--------
public
//--
ProcessProgramInfo(int eqid, string ppid)
{
	this.eqid = eqid;
	this.ppid = ppid;
	new_up();
}

//--------
~ProcessProgramInfo()
//--
{
	Dispose();
	PrilavelDebug.OutLogN(48,-1);
}

//--------
public void
//--
Dispose()
//--
{
	if ( disposed == false ){
		// Dispose clears the strings and valid through init, but keeps eqid and state.
		init();
		GC.SuppressFinalize(this);
		disposed = true;
		PrilavelDebug.OutLogN(48,0);
	}
} // Dispose

//--------
void
//--
init()
//--
{
	ppbody = name = ppid = "";
	valid = false;
} // init

//----------
void
//----------
new_up()
{
	PrilavelDebug.OutLogN(48,1);
}

//-------------
public static 	void
//-------------
reset_count()
{
	PrilavelDebug.reset_trace_count(48);
}

//---------------
public static 	int
//---------------
get_trace_count(ref int nc, ref int dc, ref int fc)
{
	return PrilavelDebug.get_trace_count(48, ref nc, ref dc, ref fc);
}

//--------------
public 	int
//--------------
set_id(string ppid)
//--
{
	// init empties everything first, then get_info sets ppid and name again from the argument, so
	// after a failed load ppbody is empty and valid is false.
	init();

	return get_info(ppid);
} // set_id

//--------------
public 	void
//--------------
set_ppbody(string ppbody)
{
	this.ppbody = ppbody;

} // set_ppbody

//--------------
public 	int
//--------------
alloc_id()
{
	// The current ppid is passed as the argument before init clears the field, so the value
	// survives the reset.
	return alloc_id(ppid);
} // alloc_id

//--------------
public 	int
//--------------
alloc_id(string ppid)
{
	int flag = 0;

	init();

	int status = prilavel_api.GemAllocPpInfo(eqid, ppid,ref flag);
	// Only a non-negative status records ppid and name; on failure ppid stays as init cleared it.
	if ( status >= 0 ){
		this.ppid = name = ppid;
		valid = true;
	}
	return status;

} // alloc_id

//--------
public 	int
//--------
Save()
//--
{
	int status = 0;

	// A null or empty ppid returns -1 without any native call.
	if ( ppid == null || ppid == "" ) return -1;

	TPP_INFO		pinfo = new TPP_INFO();

	if ( prepare(ref pinfo) < 0 ) return -1;

	status = prilavel_api.GemSetPpInfo(eqid, ref pinfo);

	// pinfo is freed after GemSetPpInfo whatever status that call returned.
	prilavel_lib.PrilavelFreeTPP_INFO(ref pinfo);

	return status;

} // Save

//-----------
public 	int
//-----------
prepare(ref TPP_INFO info)
{
	int status = 0;

	// Only ppid and ppbody are passed on; name and state aren't.
	prilavel_lib.PrilavelInitPpInfo(ref info, ppid, ppbody);

	return status;
} // prepare

//------------
public 	int
//------------
Load(string ppid)
{
	return get_info(ppid);

} // Load

//-------------
int
//-------------
get_info(string ppid)
{
	// ppid and name are set before the lookup, so even a failed load leaves them at the requested
	// id.
	this.ppid = ppid;
	name = ppid;

	TPP_INFO		pinfo = new TPP_INFO();

	int status = prilavel_api.GemGetPpInfo(eqid, ppid, ref pinfo);
	// Native strings are copied into managed strings before PrilavelFreeTPP_INFO releases them. On
	// failure no free is done, since nothing was filled.
	if ( status >= 0 ){
		state = pinfo.state;
		name = Marshal.PtrToStringAnsi(pinfo.name);
		ppbody = Marshal.PtrToStringAnsi(pinfo.ppbody);
		prilavel_lib.PrilavelFreeTPP_INFO(ref pinfo);
		valid = true;
	} // if
	else {
		valid = false;
	}
	return status;

} // get_info

//------------
public 	int
//------------
delete()
{
	return delete(ppid);

} // delete

//-------------
public 	int
//-------------
delete(string ppid)
{
	return prilavel_api.GemDelPpInfo(eqid, ppid);

} // delete

//----------
public 	int
//----------
decode(ref DSHMSG smsg)
{
	TPP_INFO			pinfo = new TPP_INFO();

	int status = prilavel_lib.PrilavelDecodeS7F3(ref smsg, ref pinfo);
	// On decode failure this returns -1 without freeing pinfo or changing any field.
	if ( status < 0 ) 	return -1;

	// decode fills only ppid and ppbody; name, state and valid keep their earlier values.
	ppid = Marshal.PtrToStringAnsi(pinfo.ppid);
	ppbody = Marshal.PtrToStringAnsi(pinfo.ppbody);

	prilavel_lib.PrilavelFreeTPP_INFO(ref pinfo);

	return 0;

} // decode

//----------
public 	void
//----------
copy(ref ProcessProgramInfo dst)
{
	// state and valid are not copied, so dst keeps its own.
	dst.eqid = eqid;
	dst.name = name;
	dst.ppid = ppid;
	dst.ppbody = ppbody;

} // copy

//-----------
public 	int
//-----------
get_id_count(int eqid)
{
	this.eqid = eqid;

	return get_id_count();

} // get_id_count

//-----------
public 	int
//-----------
get_id_count()
{
	int idc = prilavel_api.GemGetPpCount(eqid);

	// A negative count is reported as 0 programs.
	if ( idc < 0 ) idc = 0;

	return idc;

} // get_id_count

//-----------
public 	int
//-----------
get_id_list(string[] id_list, string[] name_list, int list_size)
{
	IntPtr addr = IntPtr.Zero;

	int status = prilavel_api.GemGetPpList(eqid, ref addr);

	// Only status 0 leads to StoreText_DLIST filling the caller's arrays; any other status is
	// returned as it came.
	if ( status == 0 ) {
		status =  PrilavelIdList.StoreText_DLIST(addr, id_list, name_list, list_size);
	}
	return status;
} // get_id_list

} // ProcessProgramInfo

//----------- PORT_GROUP_ACTION -----------

public class PrilavelPortGroupAction : IDisposable
{
	public string	group_name;
	public string	action;

	public int action_index;
	public int count;
	/// <summary>
	/// Only the first count entries are live. After free the array can be longer than count,
	/// because free resets count without shrinking it.
	/// </summary>
	public PrilavelObjPara[] list;

	public int eqid = 0;

	bool disposed = false;
//----
public
//----
PrilavelPortGroupAction()
{
	new_up();
} // ()

//----
public
//----
PrilavelPortGroupAction(string action, string group_name)
{
	set_info(action, group_name);
	new_up();
} // ()

//----
public
//----
PrilavelPortGroupAction(int eqid)
{
	this.eqid = eqid;
	new_up();
} // ()

//----
public
//----
PrilavelPortGroupAction(int eqid, string action, string group_name)
{
	this.eqid = eqid;
	set_info(action, group_name);
	new_up();
} // ()

//------------
~PrilavelPortGroupAction()
//------------
{
	Dispose();
	PrilavelDebug.OutLogN(47,-1);
} // ~

//----
public
//----
void
//----
Dispose()
{
	if ( disposed == false ){
		// Each live parameter is disposed and count reset, so later loops over count see no
		// entries.
		for ( int i = 0; i < count; i++ ) list[i].Dispose();
		count = 0;
		GC.SuppressFinalize(this);
		disposed = true;
		PrilavelDebug.OutLogN(47,0);
	}
} // Dispose

//----------
void
//----------
new_up()
{
	PrilavelDebug.OutLogN(47,1);
}

//----------------------
public static void
//----------------------
reset_count()
{
	PrilavelDebug.reset_trace_count(47);
} // reset_count

	//------------------------------
	public static int
//----------------------------
get_trace_count(ref int nc, ref int dc, ref int fc)
//----------------------------
	{
		return PrilavelDebug.get_trace_count(47, ref nc, ref dc, ref fc);
	} // get_trace_count

//------------------------------
public void
//------------------------------
copy(ref PrilavelPortGroupAction dst)
{
	// dst is cleared first so its parameters are replaced, not appended to; each parameter is then
	// re-added through add_para.
	dst.clear();

	dst.eqid = eqid;
	dst.group_name = group_name;
	dst.action = action;
	dst.action_index = action_index;

	for ( int i = 0; i < count; i++ ) {
		dst.add_para(
				list[i].name,
				list[i].format,
				list[i].size,
				list[i].value
			);
	}
} // copy

//--------
void
//--
free()
{
	// free keeps the array. The next add_para resizes it to count+1, so a length of 5 after free
	// becomes 1.
	for ( int i = 0; i < count; i++ ) list[i].free();
	count = 0;
} // free

//--------
public 	void
//--------
clear()
{
	free();

	count = 0;
	// Unlike free, clear also shrinks the array to zero.
	Array.Resize(ref list, 0);

} // clear

//--------
public void
//--------
set_info(string action, string group_name)
{
	// Parameter values are released and count reset, so entries added before are dropped.
	free();

	this.action = action;
	this.group_name = group_name;
} // set_info

//--------
public void
//--------
add_para(string pname, int format, int size, IntPtr value)
{
	// Grows by one each call: with count 2 the array becomes length 3, the entry goes at index 2,
	// and count becomes 3.
	Array.Resize(ref list, count+1);

	list[count++] = new PrilavelObjPara(pname, format, size, value);
} // add_para

//--------
public void
//--
add_para(string pname, string value)
//--
{
	// A null value is stored as empty text with size 0.
	if ( value == null ) value = "";

	// The value is copied to unmanaged memory only for the call. It is freed right after, so
	// PrilavelObjPara must copy it. Length counts chars, which matches bytes only for single-byte
	// text.
	IntPtr value_ptr = Marshal.StringToCoTaskMemAnsi(value);

	add_para (pname, PRILAVEL_FORMAT.A, value.Length, value_ptr);

	Marshal.FreeCoTaskMem(value_ptr);
}

//----
public 	int
//----
decode(ref DSHMSG smsg)
{
	// Existing parameters are released first so decode replaces them rather than appending.
	free();

	TPORTG_INFO			pinfo ;
	pinfo = new TPORTG_INFO();

	int para_status = prilavel_lib.PrilavelDecodeS3F23(ref smsg, ref pinfo);
	// A negative decode status is returned as it came, with pinfo not freed and the parameters
	// already emptied.
	if ( para_status < 0 ) return para_status;

	action = Marshal.PtrToStringAnsi(pinfo.portgrpaction);
	group_name = Marshal.PtrToStringAnsi(pinfo.portgrpname);

	if ( pinfo.pn_count > 0 ){
		// pn_list is a native array of pn_count pointers, each to a TPORTG_PARA; the pointers are
		// copied out and then each struct is marshalled.
		IntPtr[] rptr_list = new IntPtr[pinfo.pn_count];
		Marshal.Copy (pinfo.pn_list, rptr_list, 0, pinfo.pn_count);
		for ( int i = 0; i < pinfo.pn_count; i++ ){
			TPORTG_PARA pn_info = (TPORTG_PARA)Marshal.PtrToStructure(rptr_list[i], typeof(TPORTG_PARA));
			add_para(Marshal.PtrToStringAnsi(pn_info.paramname), pn_info.pval_fmt, pn_info.pval_size, pn_info.paramval);
		}
	}

	// Freed only after the action, group name and every parameter have been read out of it.
	prilavel_lib.PrilavelFreeTPORTG_INFO(ref pinfo);

	return 0;

} // decode

} // PrilavelPortGroupAction

//----------- S7F24 Response --------

public class PpAckResponse : IDisposable
{
	public int	eqid = 0;

	public PpAckResponse()
	{
		new_up();
	} // ()

	//----------
	void
	//----------
	new_up()
	{
		PrilavelDebug.OutLogN(183,1);
	}

	/// <summary>
	/// These fields are declared after the constructor but are initialized before its body runs.
	/// </summary>
	DSHMSG		prmsg = new DSHMSG();
	byte[]			text_ptr = new byte [34];
	bool 			disposed = false;

//--------
public
//--
PpAckResponse(int eqid)
{
	this.eqid = eqid;
	new_up();
}

//--------
~PpAckResponse()
//--
{
	Dispose();
	PrilavelDebug.OutLogN(183,-1);
}

//--------
public void
//--
Dispose()
{
	if ( disposed == false ){
		GC.SuppressFinalize(this);
		disposed = true;
		PrilavelDebug.OutLogN(183,0);
	}
}

	//--------
	public 	int
	//--------
	response(uint trid, int ackc7)
	{
		// A 34-byte buffer holds a reply of one item built from ackc7 with format 8 and count 1.
		prilavel_lib.PrilavelSetupMsgForSend(ref prmsg, 7, 24, 0, text_ptr, 34);

		HSMS.D_PutItem(ref prmsg, 8, ref ackc7, 1);

		int msg_status = prilavel_lib.PrilavelResponseSxFy(eqid, trid, ref prmsg, callback_def.cback_rsp);

		PrilavelEngine.wait_rsp_sent(trid);

		return msg_status;
	} // response()

} // PpAckResponse

//------------- S6F11 Send -----------

public class PrilavelS6F11Send : IDisposable
{
	public uint ceid;
	public int eqid = 0;

	/// <summary>
	/// Saved across the asynchronous call so the static callback can give the caller back its own
	/// callback, upara and ceid.
	/// </summary>
	public struct TS6F11_attr_save
	{
		public uint ceid;
		public uint upara;
		public PrilavelCallback.callback_s6f11 callback;
	}

	bool disposed = false;
//----
public
//----
PrilavelS6F11Send()
{
	new_up();
} // ()

//----
public
//----
PrilavelS6F11Send(uint ceid)
{
	this.ceid = ceid;
	new_up();
} // ()

//----
public
//----
PrilavelS6F11Send(int eqid)
{
	this.eqid = eqid;
	new_up();
} // ()

//----
public
//----
PrilavelS6F11Send(int eqid, uint ceid)
{
	this.eqid = eqid;

	this.ceid = ceid;
	new_up();
} // ()

//------------
~PrilavelS6F11Send()
//------------
{
	Dispose();
	PrilavelDebug.OutLogN(142,-1);
} // ~

//----
public
//----
void
//----
Dispose()
{
	if ( disposed == false ){
		GC.SuppressFinalize(this);
		disposed = true;
		PrilavelDebug.OutLogN(142,0);
	}
} // Dispose

//----------
void
//----------
new_up()
{
	PrilavelDebug.OutLogN(142,1);
}

//-------------
public static 	void
//-------------
reset_count()
{
	PrilavelDebug.reset_trace_count(142);
}

//---------------
public static 	int
//---------------
get_trace_count(ref int nc, ref int dc, ref int fc)
{
	return PrilavelDebug.get_trace_count(142, ref nc, ref dc, ref fc);
}


//--------------
public 	void
//--------------
set_ceid(uint ceid)
{
	this.ceid = ceid;
} // set_ceid

//--------------
public 	int
//--------------
send(uint ceid, PrilavelCallback.callback_s6f11 callback, uint upara)
{
	// The overloads that take a ceid store it on the instance first; the others send the ceid
	// already held in the field.
	return send_s6f11( ceid, callback, upara);
} // send

//--------------
public 	int
//--------------
send_s6f11(uint ceid, PrilavelCallback.callback_s6f11 callback, uint upara)
{
	this.ceid = ceid;

	return send_s6f11(callback, upara);

} // send_s6f11

//--------------
public 	int
//--------------
send(PrilavelCallback.callback_s6f11 callback, uint upara)
{
	return send_s6f11(callback, upara);
} // send

//-------------
public 	int
//-------------
send_s6f11(PrilavelCallback.callback_s6f11 callback, uint upara)
{
	int enabled = prilavel_api.GemGetCeEnabled(eqid, ceid);

	// A disabled event (0) returns 300 without sending and without allocating a handle.
	if ( enabled == 0 ) return 300;

	TS6F11_attr_save attr_info = new TS6F11_attr_save();
	attr_info.callback = callback;
	attr_info.upara = upara;
	attr_info.ceid = ceid;

	// The caller's callback and upara are held by a GCHandle that outlives this call. On
	// success, callback_NotifyEvent frees it. On failure, the code below frees it.
	IntPtr attr_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_info));

	int msg_status = prilavel_api.GemNotifyEvent(eqid,  ceid, cback_s6f11, attr_ptr);

	if ( msg_status < 0 ) GCHandle.FromIntPtr(attr_ptr).Free();

	return msg_status;

} // send_s6f11

	//----------------------
	static int
	//----------------------
	callback_NotifyEvent
//----------------------
	(
	int				eqid,
	int				msg_end_status,
	uint			ceid,
	IntPtr			save_ptr
	)
	{
		// The saved struct is read back, the caller's callback runs with the native status, and
		// the handle is freed after it returns; the native side always gets 0.
		TS6F11_attr_save attr_save = (TS6F11_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

		attr_save.callback(eqid, msg_end_status, ceid, attr_save.upara);

		GCHandle.FromIntPtr(save_ptr).Free();

		return 0;
	} // callback_NotifyEvent

	/// <summary>
	/// The static field keeps the delegate referenced for the life of the type, so the function
	/// pointer handed to GemNotifyEvent stays valid for callbacks that arrive after send_s6f11 has
	/// returned.
	/// </summary>
	static prilavel_api.CallbackNotifyEventPtr cback_s6f11 = new prilavel_api.CallbackNotifyEventPtr(callback_NotifyEvent);

//--------------------
public 	int
//--------------------
send_wait(uint ceid)
//--
{
	// Uses the ceid argument without storing it and makes the same 300 check, but passes no
	// callback and no saved data, so nothing needs freeing.
	int enabled = prilavel_api.GemGetCeEnabled(eqid, ceid);

	if ( enabled == 0 ) return 300;

	int msg_status =
		prilavel_api.GemNotifyEvent(eqid, ceid, null, IntPtr.Zero);
	return msg_status;
} // send_wait

} // PrilavelS6F11Send

//------------- S2F13 -------------

public class PrilavelS2F13Send : IDisposable
{
	/// <summary>
	/// count is the number of live entries in vid_list; 0 means the send falls back to every EC id.
	/// </summary>
	public int count ;
	public uint[] vid_list;

	public int eqid = 0;

	public struct TS2F13_attr_save
	{
		public PrilavelV_ValueList vv_list;
		public uint upara;
		public PrilavelCallback.callback_s2f13 callback;

		/// <summary>
		/// ec_count and ecid_list are a snapshot of vid_list at send time, so add_vid or clear
		/// calls made later don't change how the reply is matched.
		/// </summary>
		public int ec_count;
		public uint[] ecid_list;
		public IntPtr erptr;
	}

	private	bool 			disposed = false;

//----
public
//----
PrilavelS2F13Send()
{
	new_up();
} // ()

//----
public
//----
PrilavelS2F13Send(int eqid)
{
	this.eqid = eqid;
	new_up();
} // ()

//------------
~PrilavelS2F13Send()
//------------
{
	Dispose();
	PrilavelDebug.OutLogN(111,-1);
} // ~


//----
public
//----
void
//----
Dispose()
{
	if ( disposed == false ){
		clear();
		GC.SuppressFinalize(this);
		disposed = true;
		PrilavelDebug.OutLogN(111,0);
	}
} // Dispose

//----------
void
//----------
new_up()
{
	PrilavelDebug.OutLogN(111,1);
}

//-------------
public static 	void
//-------------
reset_count()
{
	PrilavelDebug.reset_trace_count(111);
}

//---------------
public static 	int
//---------------
get_trace_count(ref int nc, ref int dc, ref int fc)
{
	return PrilavelDebug.get_trace_count(111, ref nc, ref dc, ref fc);
}

//----------
public 	void
//----------
clear()
{
	// An empty list is left unchanged; otherwise the array shrinks to zero.
	if ( count == 0 ) return;

	count = 0;
	System.Array.Resize(ref vid_list, count);

} // clear

//----------
public 	void
//----------
add_vid(uint vid)
{
	System.Array.Resize(ref vid_list, count+1);

	vid_list[count++] = vid;

} // add_vid

//----------
public 	int
//----------
send(ref PrilavelV_ValueList rsp_info, PrilavelCallback.callback_s2f13 callback, uint upara)
{
	return send_s2f13(ref rsp_info, callback, upara);
} // send

//------------
public 	int
//------------
send_s2f13(ref PrilavelV_ValueList rsp_info, PrilavelCallback.callback_s2f13 callback, uint upara)
{
	// With no ids added, every id PrilavelEC lists is loaded into vid_list and count, and those
	// stay for later sends; for example, 4 ECs give count 4.
	if ( count == 0 ) {
		PrilavelEC ec = new PrilavelEC(eqid);
		int ecid_count = ec.get_id_count();
		uint[] ecid_list = new uint[ecid_count];
		string[] name_list = new string[ecid_count];
		ec.get_id_list(ecid_list, name_list, ecid_count);
		count = ecid_count;
		vid_list = new uint[ecid_count];
		for ( int i = 0; i < ecid_count; i++ ){
			vid_list[i] = ecid_list[i];
		}
	}

	rsp_info.clear();

	TS2F13_attr_save attr_info = new TS2F13_attr_save();
	attr_info.callback = callback;
	attr_info.upara = upara;
	attr_info.vv_list = rsp_info;

	attr_info.ec_count = count;
	attr_info.ecid_list = new uint[count];
	for ( int i = 0; i < count; i++ ){
		attr_info.ecid_list[i] = vid_list[i];
	}

	TV_VALUE_LIST erptr = new TV_VALUE_LIST();
	// A buffer sized for TV_VALUE_LIST is initialized from an empty struct and passed to
	// GemSendS2F13. It is freed here on failure, or at the end of callback_S2F13.
	attr_info.erptr = Marshal.AllocCoTaskMem 	(Marshal.SizeOf(erptr));
	Marshal.StructureToPtr(erptr, attr_info.erptr, false);

	IntPtr attr_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_info));

	int msg_status = prilavel_api.GemSendS2F13(eqid, vid_list, count, attr_info.erptr, cback_s2f13, attr_ptr);

	if ( msg_status < 0 ) {
		Marshal.FreeCoTaskMem(attr_info.erptr);
		GCHandle.FromIntPtr(attr_ptr).Free();
	}
	return msg_status;
} // send_s2f13

	//-------------------------------
	public 	int
	//-------------------------------
	send_wait(ref PrilavelV_ValueList rsp_info)
	{
		// As in send_s2f13, the list is emptied first so the reply replaces earlier values.
		rsp_info.clear();
		TV_VALUE_LIST			vlist = new TV_VALUE_LIST();

		int msg_status = prilavel_api.GemSendS2F13(eqid, vid_list, count, ref vlist, null, IntPtr.Zero);

		// Only status 0 builds the list. When count is 0, vid_list is refilled from the EC ids,
		// but count itself stays 0.
		if ( msg_status == 0 ){
			int actual_count = count;

			if ( actual_count == 0 ) {
				PrilavelEC ec = new PrilavelEC(eqid);
				actual_count = ec.get_id_count();
		
				vid_list = new uint[actual_count];

				string[] name_list = new string[actual_count];

				ec.get_id_list(vid_list, name_list, actual_count);
			}

			// The status from setup_val_list replaces the send status.
			msg_status = setup_val_list(eqid, ref rsp_info, ref vlist, actual_count, vid_list);

			prilavel_lib.PrilavelFreeTV_VALUE_LIST(ref vlist);
		}

		return msg_status;

	} // send_wait

	//-------------------------------
	static int
	//-------------------------------
	setup_val_list(int eqid, ref PrilavelV_ValueList rsp_info, ref TV_VALUE_LIST vlist, int count, uint[] vid_list)
	{
		int errstat = 0;

		rsp_info.eqid = eqid;

		// An empty reply returns 0 with rsp_info holding only eqid.
		if ( vlist.count > 0 ){
			// The reply count must equal the id count, and values are matched to ids by index. Ids
			// {10,20,30} with three values give 10, 20 and 30 in order, while only two values give
			// -1.
			if ( vlist.count == count ) {
				rsp_info.list = new PrilavelV_Value[count];

				IntPtr[] vptr = new IntPtr[count];
				Marshal.Copy (vlist.vv_list, vptr, 0, count);

				for ( int i = 0; i < vlist.count; i++ ){
					TV_VALUE
						vvalue = (TV_VALUE)Marshal.PtrToStructure(vptr[i], typeof(TV_VALUE));

					uint vid = 0;
					if ( count > 0 ) vid = vid_list[i];

					// For a list value, a placeholder entry is added from a buffer of asize bytes,
					// which is freed right after. The nested TV_VALUE_LIST that value points to is
					// then decoded into that entry's v_L_list.
					if ( vvalue.format == PRILAVEL_FORMAT.L ){
						int data_size = vvalue.asize;
						IntPtr data_ptr = PrilavelLib.DataToPtr(data_size);
						int vinex = rsp_info.add_v_info(vid, vvalue.format, vvalue.asize, data_ptr);
						Marshal.FreeCoTaskMem(data_ptr);

						TV_VALUE_LIST max_vlist = (TV_VALUE_LIST)Marshal.PtrToStructure(vvalue.value, typeof(TV_VALUE_LIST));
						setup_nest_value(eqid, vid, ref max_vlist, ref rsp_info.list[vinex].v_L_list);
					}
					else {
						rsp_info.add_v_info(vid, vvalue.format, vvalue.asize , vvalue.value);
					}
				}
			}
			else {
				errstat = -1;
			}
		}
		return errstat;
	} // setup_val_list

	//-------------
	static void
	//-------------
	setup_nest_value(int eqid, uint vid, ref TV_VALUE_LIST vlist, ref PrilavelV_ValueList val_list)
	{
		// Nested ids come from this variable's list_vid_list. An unknown variable or an element
		// count that differs from list_vcount returns early, leaving val_list as it was.
		EquipmentVariable	v_ecid = new EquipmentVariable(eqid, vid);

		if ( v_ecid.valid == false ) return;
		if ( vlist.count != v_ecid.list_vcount ) return;

		val_list = new PrilavelV_ValueList(eqid);

		val_list.list = new PrilavelV_Value[vlist.count];

		IntPtr[] vptr = new IntPtr[vlist.count];
		Marshal.Copy (vlist.vv_list, vptr, 0, vlist.count);

		for ( int i = 0; i < vlist.count; i++ ){
			TV_VALUE
				vvalue = (TV_VALUE)Marshal.PtrToStructure(vptr[i], typeof(TV_VALUE));

			uint elem_vid = 0;

			if ( vlist.count > 0 ) elem_vid = v_ecid.list_vid_list[i];

			if ( vvalue.format == PRILAVEL_FORMAT.L ){
				int data_size = vvalue.asize;
				IntPtr data_ptr = PrilavelLib.DataToPtr(data_size);
				int vinex = val_list.add_v_info(elem_vid, vvalue.format, vvalue.asize, data_ptr);
				Marshal.FreeCoTaskMem(data_ptr);

				TV_VALUE_LIST max_vlist = (TV_VALUE_LIST)Marshal.PtrToStructure(vvalue.value, typeof(TV_VALUE_LIST));
				// A fresh empty list is set before recursing, so if the nested lookup returns
				// early the entry still holds an empty list.
				val_list.list[vinex].v_L_list = new PrilavelV_ValueList(eqid);
				setup_nest_value(eqid, v_ecid.list_vid_list[i], ref max_vlist, ref val_list.list[vinex].v_L_list);
			}
			else {
				val_list.add_v_info(elem_vid, vvalue.format, vvalue.asize , vvalue.value);
			}
		}
	} // setup_nest_value

	//----------------------
	static int
	//----------------------
	callback_S2F13
//----------------------
	(
	int				eqid,
	int				msg_end_status,
	ref TV_VALUE_LIST	vlist,
	IntPtr			save_ptr
	)
	{
		// The handle holds the data saved by send_s2f13, including the caller's value list and the
		// ecid list used to match each returned value to its id.
		TS2F13_attr_save attr_save = (TS2F13_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

		// The value list is built only on success. On failure the caller's callback still runs,
		// with the failed status and the list as send_s2f13 cleared it.
		if ( msg_end_status == 0 ){
			int actual_count = attr_save.ec_count;

			// Matches send_wait: with no saved ids the EC ids are fetched now, into the saved copy
			// only.
			if ( actual_count == 0 ) {
				PrilavelEC ec = new PrilavelEC(eqid);
				actual_count = ec.get_id_count();
		
				attr_save.ecid_list = new uint[actual_count];

				string[] name_list = new string[actual_count];

				ec.get_id_list(attr_save.ecid_list, name_list, actual_count);
			}

			msg_end_status = setup_val_list(eqid, ref attr_save.vv_list, ref vlist, actual_count, attr_save.ecid_list);
		}

		// The callback receives the final status, which setup_val_list may have set to -1.
		attr_save.callback(eqid, msg_end_status, ref attr_save.vv_list, attr_save.upara);

		// vlist is freed only when the final status is 0.
		if ( msg_end_status == 0 ) prilavel_lib.PrilavelFreeTV_VALUE_LIST(ref vlist);

		// erptr and the handle are released after the caller's callback on every path.
		Marshal.FreeCoTaskMem(attr_save.erptr);

		GCHandle.FromIntPtr(save_ptr).Free();

		return 0;
	} // callback_S2F13

	/// <summary>
	/// Held in a static field so the function pointer given to GemSendS2F13 stays referenced until
	/// the callback arrives.
	/// </summary>
	static prilavel_api.CallbackS2F13Ptr cback_s2f13 = new prilavel_api.CallbackS2F13Ptr(callback_S2F13);

} // PrilavelS2F13Send

}
