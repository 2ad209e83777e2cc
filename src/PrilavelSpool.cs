/*
 * Provides managed holders for spool data and senders for the S7F1, S2F45 and S16F17 messages
 * through the native prilavel_api layer. PrilavelSpoolList decodes S2F43 into stream units, each
 * with its own list of function numbers; PrilavelSpoolSend and PrilavelSpoolRsp build similar
 * lists by hand. The asynchronous senders share one pattern: the user callback, its upara value
 * and any response object go into a struct, which is boxed in a GCHandle and handed to native code
 * as an opaque pointer. A static delegate receives that pointer back, fills the response, calls
 * the user callback, and frees the handle and any native error buffer. If the send call itself
 * fails, the same resources are freed at once; each send_wait variant passes a null callback and
 * reads the result directly.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia {
// S2F43 SpoolList
public class PrilavelSpoolList: IDisposable {
	/// <summary>
	/// count equals the length of list; add_stream and clear change both together.
	/// </summary>
	public int		count;
	public PrilavelSpoolUnit	[]list;

	private bool	disposed = false;

//---
	public PrilavelSpoolList()
	{
		new_up();
	}

	~PrilavelSpoolList()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_S2F43rsp, PrilavelDebug.T_DES);
	}

	public void Dispose()
	{
		if (!(this.disposed)){
			// clear drops the unit array without disposing the units.
			clear();
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_S2F43rsp, PrilavelDebug.E_DES);
		}
	}
	private void new_up()		// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_S2F43rsp, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_S2F43rsp);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_S2F43rsp, ref nc, ref dc, ref fc));
	}
//---
	public void clear()
	{
		count = 0;
		Array.Resize(ref list, 0);
	}

	public void add_stream(int stream)
	{
		// The array grows by one per stream, so list[count] is the new last slot.
		Array.Resize(ref list, count+1);
		list[count] = new PrilavelSpoolUnit(stream);
		count++;
	}
	public int decode(ref DSHMSG smsg)
	{
	TSPOOL_INFO	info = new TSPOOL_INFO();
	int		rvalue = prilavel_lib.PrilavelDecodeS2F43(ref smsg, ref info);
		// On a decode failure -1 is returned and the list keeps its previous contents.
		if (rvalue < 0) {
			return(-1);
		}
	// Set Receive Strem List
		if (info.s_count > 0) {
		nint[]	pptr = new nint[info.s_count];
			// stre_list holds s_count pointers, each to a TSTRE_INFO whose func_list is an array
			// of f_count ints. For example, a stream 6 entry with functions 11 and 13 becomes one
			// unit with stream 6 and func_list {11, 13}.
			Marshal.Copy(info.stre_list, pptr, 0, info.s_count);
			for (int i=0; i < info.s_count; i++) {
			TSTRE_INFO tinfo = (TSTRE_INFO)Marshal.PtrToStructure(pptr[i], typeof(TSTRE_INFO));
				// add_stream appends at the end of the list, so the unit it just added is
				// list[count-1], even when earlier entries are still present.
				this.add_stream(tinfo.stream);
			// Set Receive Function List
				if (tinfo.f_count > 0) {
				int[]	fptr = new int[tinfo.f_count];
					Marshal.Copy(tinfo.func_list, fptr, 0, tinfo.f_count);
					for (int j=0; j < tinfo.f_count; j++) {
						this.list[this.count-1].add_func(fptr[j]);
					}
				}
			}
		}
		// All native data has been copied into managed units before the decoded info is freed.
		prilavel_lib.PrilavelFreeTSPOOL_INFO(ref info);
		return(0);
	}
}		// public class PrilavelSpoolList: IDisposable {}

public class PrilavelSpoolUnit: IDisposable {
	public int		stream;
	/// <summary>
	/// Length of func_list, kept equal by add_func and clear.
	/// </summary>
	public int		count;
	public int		[]func_list;

	private bool	disposed = false;

//---
	public PrilavelSpoolUnit()
	{
		new_up();
	}
	public PrilavelSpoolUnit(int s)
	{
		stream = s;
		new_up();
	}
	~PrilavelSpoolUnit()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLSU, PrilavelDebug.T_DES);
	}

	public void Dispose()
	{
		if (!(this.disposed)){
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLSU, PrilavelDebug.E_DES);
		}
	}
	private void new_up()	// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLSU, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_SPOOLSU);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_SPOOLSU, ref nc, ref dc, ref fc));
	}
//---
	public void clear()
	{
		Array.Resize(ref func_list, 0);
		count = 0;
	}

	public void add_func(int func)
	{
		// Grows the array one slot per function, keeping earlier functions in order.
		Array.Resize(ref func_list, count+1);
		func_list[count++] = func;
	}
}		// public class PrilavelSpoolUnit: IDisposable {}

// For Spool Send
public class PrilavelSpoolSend: IDisposable {
	public int		count;
	public PrilavelSpoolUnit	[]list;

	private bool	disposed = false;
//---
	public PrilavelSpoolSend()
	{
		new_up();
	}

	~PrilavelSpoolSend()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLSE, PrilavelDebug.T_DES);
	}

	public void Dispose()
	{
		if (!(this.disposed)){
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLSE, PrilavelDebug.E_DES);
		}
	}
	private void new_up()	// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLSE, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_SPOOLSE);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_SPOOLSE, ref nc, ref dc, ref fc));
	}
//---
	public void clear()
	{
		count = 0;
		Array.Resize(ref list, 0);
	}

	public void add_list(int s, int f_count, int []f_list)
	{
		Array.Resize(ref list, count+1);
		list[count] = new PrilavelSpoolUnit(s);
		// Takes the first f_count values of f_list; an f_count larger than f_list.Length makes the
		// indexing throw IndexOutOfRangeException.
		for (int i=0; i < f_count; i++) {
			list[count].add_func(f_list[i]);
		}
		// count is raised only after the unit is filled, so inside the loop list[count] refers to
		// the new unit.
		count++;
	}
}		// public class PrilavelSpoolSend: IDisposable {}

public class PrilavelSpoolRsp: IDisposable {
	public int		rsack;
	public int		count;
	public PrilavelSpoolRspUnit	[]list;

	private bool	disposed = false;
//---
	public PrilavelSpoolRsp()
	{
		new_up();
	}
	public PrilavelSpoolRsp(int rsack)
	{
		this.rsack = rsack;
		new_up();
	}
	~PrilavelSpoolRsp()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLRS, PrilavelDebug.T_DES);
	}
	public void Dispose()
	{
		if (!(this.disposed)){
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLRS, PrilavelDebug.E_DES);
		}
	}
	private void new_up()	// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_SPOOLRS, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_SPOOLRS);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_SPOOLRS, ref nc, ref dc, ref fc));
	}
//---
	public void clear()
	{
		count = 0;
		Array.Resize(ref list, 0);
	}
	public void add(PrilavelSpoolRspUnit uclass)
	{
		Array.Resize(ref list, count+1);
		// A new unit is built and the functions are copied one by one, so later changes to uclass
		// do not reach the stored entry.
		list[count] = new PrilavelSpoolRspUnit();
		list[count].strack = uclass.strack;
		list[count].stream = uclass.stream;
		for (int i=0; i < uclass.count; i++) {
			list[count].add_func(uclass.func_list[i]);
		}
		count++;
	}
}		// public class PrilavelSpoolRsp: IDisposable {}

/// <summary>
/// These constructors implicitly run the base parameterless constructor, so creation is logged
/// under the PrilavelSpoolUnit trace type.
/// </summary>
public class PrilavelSpoolRspUnit: PrilavelSpoolUnit {
	public int		strack;

	public PrilavelSpoolRspUnit()
	{
	}
	/// <summary>
	/// Only strack is set; stream stays 0 until it is assigned.
	/// </summary>
	public PrilavelSpoolRspUnit(int strack)
	{
		this.strack = strack;
	}
}		// public class PrilavelSpoolRspUnit: PrilavelSpoolUnit {}

// S7F1 Send
public class PrilavelS7F1Send: IDisposable {
	public int		eqid = 0;

	private bool	disposed = false;
//---
	public PrilavelS7F1Send()
	{
		new_up();
	}
	public PrilavelS7F1Send(int eqid)
	{
		this.eqid = eqid;
		new_up();
	}
	~PrilavelS7F1Send()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_S7F1, PrilavelDebug.T_DES);
	}
	public void Dispose()
	{
		if (!(this.disposed)){
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_S7F1, PrilavelDebug.E_DES);
		}
	}
	private void new_up()	// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_S7F1, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_S7F1);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_S7F1, ref nc, ref dc, ref fc));
	}
//---
	public int send(string ppid, uint length, ref int ppgnt, PrilavelCallback.callback_s7f1 callback, uint upara)
	{
		return(send_S7F1(ppid, length, ref ppgnt, callback, upara));
	}
	public int send_S7F1(string ppid, uint length, ref int ppgnt, PrilavelCallback.callback_s7f1 callback, uint upara)
	{
	TS7F1_attr_save	attr = new TS7F1_attr_save();
	// The callback and upara are held in a GCHandle. The native layer passes that handle
	// back to callback_S7F1 as save_ptr.

		attr.callback = callback;
		attr.upara = upara;
	nint		pptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr));
	int		value = prilavel_api.GemSendS7F1(eqid, ppid, length, ref ppgnt, cback_s7f1, pptr);
		// On a failed send the handle is freed here; otherwise callback_S7F1 frees it.
		if (value < 0)
			GCHandle.FromIntPtr(pptr).Free();
		return(value);
	}
	public struct TS7F1_attr_save {
		public uint		upara;
		public PrilavelCallback.callback_s7f1	callback;
		public int end_status;
		public int ppgnt;
	}
	/// <summary>
	/// Kept in a static field so the delegate stays reachable while native code holds its function
	/// pointer; one instance serves every send.
	/// </summary>
	private static prilavel_api.CallbackS7F1Ptr	cback_s7f1 = new prilavel_api.CallbackS7F1Ptr(callback_S7F1);
	private static int callback_S7F1(int eqid, int end_status, ref int ppgnt, nint save_ptr)
	{
	// The boxed struct is unboxed into a local copy, from which the user callback and upara are
	// read.
	TS7F1_attr_save	attr = (TS7F1_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
		attr.callback(eqid, end_status, ref ppgnt, attr.upara);
		// save_ptr is freed only after the user callback returns, because attr was read out
		// of that handle.
		GCHandle.FromIntPtr(save_ptr).Free();
		return(0);
	}
//--
	public int send_wait(string ppid, uint length, ref int ppgnt)
	{
	// With a null callback and a zero user pointer, no handle is allocated; ppgnt is passed to the
	// native call by reference.
	int		value = prilavel_api.GemSendS7F1(eqid, ppid, length, ref ppgnt, (prilavel_api.CallbackS7F1Ptr)null, IntPtr.Zero);
		return(value);
	}
}

// S2F45 Send
public class PrilavelS2F45Send: IDisposable {
	/// <summary>
	/// Limits packed by send and send_wait; Dispose sets this to null, so the object cannot send
	/// after Dispose.
	/// </summary>
	public PrilavelLimitList	limit_list;
	public int		eqid = 0;

	private bool	disposed = false;
	//---
	public PrilavelS2F45Send()
	{
		limit_list = new PrilavelLimitList();
		new_up();
	}
	public PrilavelS2F45Send(int eqid)
	{
		this.eqid = eqid;
		limit_list = new PrilavelLimitList();
		new_up();
	}
	~PrilavelS2F45Send()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_S2F45, PrilavelDebug.T_DES);
	}
	public void Dispose()
	{
		if (!(this.disposed)){
			if (limit_list != null)
				limit_list.Dispose();
			limit_list=null;
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_S2F45, PrilavelDebug.E_DES);
		}
	}
	private void new_up()	// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_S2F45, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_S2F45);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_S2F45, ref nc, ref dc, ref fc));
	}
//---
	public void set_list(ref PrilavelLimitList info)
	{
		// Replaces rather than appends: the existing limits are cleared before the first
		// info.count entries are added.
		limit_list.clear();
		for (int i=0; i < info.count; i++) {
			limit_list.add_limit(ref info.list[i]);
		}
	}
	public int send(ref PrilavelLimitRspList rsplist, PrilavelCallback.callback_s2f45 callback, uint upara)
	{
		return(send_s2f45(ref rsplist, callback, upara));
	}
	public struct TS2F45_attr_save {
		public uint		upara;
		public PrilavelCallback.callback_s2f45	callback;
		public PrilavelLimitRspList rsp_info;
		public nint		erptr;
	}
	private static prilavel_api.CallbackS2F45Ptr	cback_s2f45 = new prilavel_api.CallbackS2F45Ptr(callback_S2F45);
	public int send_s2f45(ref PrilavelLimitRspList rsplist, PrilavelCallback.callback_s2f45 callback, uint upara)
	{
		// The response list is cleared before sending, so it holds only this reply's results.
		rsplist.clear();
	int	value = 0;
	TS2F45_attr_save	attr = new TS2F45_attr_save();
		attr.callback = callback;
		// PrilavelLimitRspList is held through a GCHandle with the rest of attr, so the callback
		// fills the object the caller passed in.
		attr.rsp_info = rsplist;
		attr.upara = upara;
	TLIMIT_ERR_LIST	einfo = new TLIMIT_ERR_LIST();
		// The error buffer is sized for TLIMIT_ERR_LIST and initialised from an empty struct; it
		// is freed in callback_S2F45 or, on a failed send, below.
		attr.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(einfo));
		Marshal.StructureToPtr(einfo, attr.erptr, false);
	nint		pptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr));
	TLIMIT_LIST		info = new TLIMIT_LIST();
		// A packing failure skips the native send and falls through to the cleanup for a negative
		// result.
		value = setup_limit_info(ref info, ref this.limit_list);
		if (value >=0) {
			value = prilavel_api.GemSendS2F45(eqid, ref info, attr.erptr, cback_s2f45, pptr);
		}
		if (value < 0) {
			Marshal.FreeCoTaskMem(attr.erptr);
			GCHandle.FromIntPtr(pptr).Free();
		}
		// The packed limit list is freed after the send in every path, including when packing
		// failed.
		prilavel_lib.PrilavelFreeTLIMIT_LIST(ref info);
	return(value);
	}
	private static int callback_S2F45(int eqid, int end_status, ref TLIMIT_ERR_LIST rsp, nint save_ptr)
	{
	TS2F45_attr_save	attr = (TS2F45_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
		// vlaack is copied for any end_status, but the per-VID error list is unpacked only when
		// end_status is 0.
		attr.rsp_info.vlaack = rsp.vlaack;
		if (end_status == 0) {
			setup_rsp_info(ref attr.rsp_info, ref rsp);
		}
		// The user callback runs before the error buffer and the handle are released.
		attr.callback(eqid, end_status, ref attr.rsp_info, attr.upara);
		Marshal.FreeCoTaskMem(attr.erptr);
		GCHandle.FromIntPtr(save_ptr).Free();
		return(0);
	}

	public int send_wait(ref PrilavelLimitRspList rsplist)
	{
		rsplist.clear();
	int		value = 0;
	TLIMIT_ERR_LIST		einfo = new TLIMIT_ERR_LIST();
	TLIMIT_LIST		info = new TLIMIT_LIST();
		value = setup_limit_info(ref info, ref limit_list);
		if (value >= 0) {
			value = prilavel_api.GemSendS2F45(eqid, ref info, ref einfo, (prilavel_api.CallbackS2F45Ptr)null, IntPtr.Zero);
			prilavel_lib.PrilavelFreeTLIMIT_LIST(ref info);
			// Only a result of exactly 0 fills rsplist; setup_rsp_info also frees einfo's native
			// lists.
			if (value == 0) {
				setup_rsp_info(ref rsplist, ref einfo);
			}
		}
		return(value);
	}
	private int setup_limit_info(ref TLIMIT_LIST list, ref PrilavelLimitList limit_list)
	{
	int	value;

		value = 0;
		// The native list is sized for limit_list.count entries up front; an empty list returns 0.
		prilavel_lib.PrilavelInitTLIMIT_LIST(ref list, limit_list.count);
		for (int i=0; i < limit_list.count; i++) {
		TLIMIT_INFO	info = new TLIMIT_INFO();
			// An entry without limits (-2) goes out with its VID alone, which clears that VID's limits.
			if (limit_list.list[i].set_prepare(ref info) == -2)
				prilavel_lib.PrilavelInitTLIMIT_INFO(ref info, limit_list.list[i].vid, limit_list.list[i].format, limit_list.list[i].size, 0);
			// Each TLIMIT_INFO is freed after it is added; the first negative add result stops the
			// loop and is returned.
			value = prilavel_lib.PrilavelAddTLIMIT_LIST(ref list, ref info);
			prilavel_lib.PrilavelFreeTLIMIT_INFO(ref info);
			if (value < 0) {
				break;
			}
		}
		return(value);
	}
	private static void setup_rsp_info(ref PrilavelLimitRspList rsplist, ref TLIMIT_ERR_LIST einfo)
	{
		rsplist.vlaack = einfo.vlaack;
		if (einfo.err_count > 0) {
		// limit_list holds err_count pointers to TLIMIT_ERR_INFO, whose limit_id and limitack are
		// parallel int arrays of lmt_count items. For example, lmt_count 2 with ids {1, 2} and
		// acks {0, 3} gives add_id_ack(1, 0) and add_id_ack(2, 3).
		nint[]	eptr = new nint [einfo.err_count];
			Marshal.Copy(einfo.limit_list, eptr, 0, einfo.err_count);
			for (int i=0; i < einfo.err_count; i++) {
			TLIMIT_ERR_INFO tinfo = (TLIMIT_ERR_INFO)Marshal.PtrToStructure(eptr[i], typeof(TLIMIT_ERR_INFO));
			int		count = tinfo.lmt_count;
			PrilavelLimitRsp	rsp = new PrilavelLimitRsp(tinfo.vid, tinfo.lvack);
				if (count > 0) {
				int[]	iptr = new int [count];
				int[]	aptr = new int [count];
					Marshal.Copy(tinfo.limit_id, iptr, 0, count);
					Marshal.Copy(tinfo.limitack, aptr, 0, count);
					for (int j=0; j < count; j++) {
						rsp.add_id_ack(iptr[j], aptr[j]);
					}
				}
				rsplist.add_limit_rsp(ref rsp);
			}
		}
		// The native error list is freed here, so each einfo may pass through this method only
		// once.
		prilavel_lib.PrilavelFreeTLIMIT_ERR_LIST(ref einfo);
	}
}	// PrilavelS2F45Send

// Send S16F17 Processjob Dequeue
public class PrilavelS16F17Send: IDisposable {
	/// <summary>
	/// Process job IDs to dequeue; Dispose disposes this list and sets it to null.
	/// </summary>
	public PrilavelPrjIdList	list;
	public int		eqid = 0;

	private bool	disposed = false;
//---
	public PrilavelS16F17Send()
	{
		new_up();
		this.list = new PrilavelPrjIdList();
	}
	public PrilavelS16F17Send(int eqid)
	{
		this.eqid = eqid;
		this.list = new PrilavelPrjIdList();
		new_up();
	}
	~PrilavelS16F17Send()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_S16F17s, PrilavelDebug.T_DES);
	}
	public void Dispose()
	{
		if (!(this.disposed)){
			if (list != null)
				list.Dispose();
			list=null;
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_S16F17s, PrilavelDebug.E_DES);
		}
	}
	private void new_up()	// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_S16F17s, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_S16F17s);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_S16F17s, ref nc, ref dc, ref fc));
	}
//---
	public int send(ref PrilavelS16MultiPrjRsp rsp_info, PrilavelCallback.callback_s16f17 callback, uint upara)
	{
		return(send_S16F17(ref rsp_info, callback, upara));
	}
	public struct TS16F17_attr_save {
		public PrilavelS16MultiPrjRsp	rsp_info;
		public uint upara;
		public nint erptr;
		public PrilavelCallback.callback_s16f17	callback;
	}
	private static prilavel_api.CallbackS16F17Ptr cback_s16f17	= new prilavel_api.CallbackS16F17Ptr(callback_S16F17);
	public int send_S16F17(ref PrilavelS16MultiPrjRsp rsp_info, PrilavelCallback.callback_s16f17 callback, uint upara)
	{
		rsp_info.clear();
	int	value = 0;
	TPRJ_DEQ_INFO info = new TPRJ_DEQ_INFO();
		// Every ID in list is packed; a failed add frees the partial structure and returns -1
		// rather than the native code.
		prilavel_lib.PrilavelInitTPRJ_DEQ_INFO(ref info, list.count);
		for (int i=0; i < list.count; i++) {
			value = prilavel_lib.PrilavelAddTPRJ_DEQ_INFO(ref info, list.list[i]);
			if (value < 0) {
				break;
			}
		}
		if (value < 0) {
			prilavel_lib.PrilavelFreeTPRJ_DEQ_INFO(ref info);
			return(-1);
		}
	TS16F17_attr_save	attr = new TS16F17_attr_save();
		attr.callback = callback;
		attr.upara = upara;
		attr.rsp_info = rsp_info;
	TPRJ_ERR_INFO	einfo = new TPRJ_ERR_INFO();
		// The error buffer and the GCHandle stay allocated until callback_S16F17 frees them,
		// unless the send fails.
		attr.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(einfo));
		Marshal.StructureToPtr(einfo, attr.erptr, false);
	nint		pptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr));
		value = prilavel_api.GemSendS16F17(eqid, ref info, attr.erptr, cback_s16f17, pptr);
		// The request structure is freed right after the send call, whatever it returned.
		prilavel_lib.PrilavelFreeTPRJ_DEQ_INFO(ref info);
		if (value < 0) {
			Marshal.FreeCoTaskMem(attr.erptr);
			GCHandle.FromIntPtr(pptr).Free();
		}
	return(value);
	}
	private static int callback_S16F17(int eqid, int end_status, ref TPRJ_ERR_INFO einfo, nint save_ptr)
	{
	TS16F17_attr_save	attr = (TS16F17_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
		// Unlike the S2F45 callback, this one unpacks the reply for any end_status of 0 or more;
		// on a negative status, rsp_info reaches the user callback as cleared at send time.
		if (end_status >= 0) {
			attr.rsp_info.set_acka(einfo.acka);
			if (einfo.prj_count > 0) {
			nint[]	ptr = new nint [einfo.prj_count];
				Marshal.Copy(einfo.prj_list, ptr, 0, einfo.prj_count);
				for (int i=0; i < einfo.prj_count; i++) {
					// prj_list holds prj_count pointers to ANSI strings, each copied into a
					// managed ID.
					attr.rsp_info.add_prjid(Marshal.PtrToStringAnsi(ptr[i]));
				}
			}
		// Set Error Info.
		int count = einfo.err_count;
			// The error count is set before copy_err_list fills rsp_info.err_list with count
			// entries.
			attr.rsp_info.set_err_count(count);
			PrilavelObjError.copy_err_list(einfo.err_list, ref attr.rsp_info.err_list, count);
			// einfo's native lists are freed only in the branch that read them.
			prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref einfo);
		}
		attr.callback(eqid, end_status, ref attr.rsp_info, attr.upara);
		Marshal.FreeCoTaskMem(attr.erptr);
		GCHandle.FromIntPtr(save_ptr).Free();
		return(0);
	}

	// wait版
	public int send_wait( ref PrilavelS16MultiPrjRsp rsp_info )
	{
		// Packs the request the same way as send_S16F17, but the call blocks and the reply comes
		// back in einfo.
		rsp_info.clear();
	int	value = 0;
		// リスト情報の作成
		TPRJ_DEQ_INFO info = new TPRJ_DEQ_INFO();
		prilavel_lib.PrilavelInitTPRJ_DEQ_INFO(ref info, list.count);
		for (int i=0; i < list.count; i++) {
			value = prilavel_lib.PrilavelAddTPRJ_DEQ_INFO(ref info, list.list[i]);
			if (value < 0) {
				break;
			}
		}

		// 失敗した場合はFreeして終了
		if (value < 0) {
			prilavel_lib.PrilavelFreeTPRJ_DEQ_INFO(ref info);
			return(-1);
		}

		TPRJ_ERR_INFO einfo = new TPRJ_ERR_INFO();

		// Send!!
		value = prilavel_api.GemSendS16F17(eqid, ref info, ref einfo, null, IntPtr.Zero);

		// エラー発生
		if (value < 0) {
			// リソースの開放をしてエラー返信
			prilavel_lib.PrilavelFreeTPRJ_DEQ_INFO(ref info);
			// On a negative send result only the request is freed, and einfo is not read.
			return(value);
		}
		// The reply is unpacked the same way as in callback_S16F17.
		rsp_info.set_acka(einfo.acka);
		if (einfo.prj_count > 0) {
		nint[]	ptr = new nint [einfo.prj_count];
			Marshal.Copy(einfo.prj_list, ptr, 0, einfo.prj_count);
			for (int i=0; i < einfo.prj_count; i++) {
				rsp_info.add_prjid(Marshal.PtrToStringAnsi(ptr[i]));
			}
		}
	// Set Error Info.
	int count = einfo.err_count;
		rsp_info.set_err_count(count);
		PrilavelObjError.copy_err_list(einfo.err_list, ref rsp_info.err_list, count);
		prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref einfo);
		// The native data of both the reply and the request is freed before the result is
		// returned.
		prilavel_lib.PrilavelFreeTPRJ_DEQ_INFO(ref info);
		return(value);
	}
}

} // namespace ObdeLia {
