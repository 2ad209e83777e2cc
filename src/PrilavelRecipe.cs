/*
 * Holds one recipe (an ID, a name, a body text and a list of typed parameters) for an equipment
 * ID, and moves it to and from the native prilavel_api layer. Reading, allocating and decoding an
 * S15F13 message each clear the object first through init or free. They then fill rcpid, name,
 * rcpbody and attr_list from a native TRCP_INFO, copying the strings out before that structure is
 * freed. Writing goes the other way: prepare_set packs the fields into a TRCP_INFO, and set passes
 * it to GemSetRcpInfo. A second class decodes an S15F3 message into a recipe ID and a command.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia {
//Recipe
public class PrilavelRecipe: IDisposable {
	/// <summary>
	/// Grows by one slot per add_attr call, so its length stays equal to attr_count, which every
	/// loop uses as its bound.
	/// </summary>
	public PrilavelObjPara	[]attr_list;
	public int	eqid = 0;
	public string	rcpid = "";
	/// <summary>
	/// Set true only after a successful native get or allocation; init resets it, so set_id and
	/// decode leave it false.
	/// </summary>
	public bool	valid = false;
	public int	state = 0;
	public string	name = "";
	public int	attr_count = 0;
	public string	rcpbody = "";
	public int	updt_flag = 0;

	private bool	disposed = false;
//---
	public PrilavelRecipe()
	{
		new_up();
	}
	public PrilavelRecipe(string rcpid)
	{
		this.rcpid = rcpid;
		new_up();
	}
	public PrilavelRecipe(int eqid)
	{
		this.eqid = eqid;
		new_up();
	}
	public PrilavelRecipe(int eqid, string rcpid)
	{
		this.eqid = eqid;
		this.rcpid = rcpid;
		new_up();
	}
	/// <summary>
	/// The finalizer runs Dispose so the attributes are disposed even without an explicit call;
	/// Dispose then suppresses finalization.
	/// </summary>
	~PrilavelRecipe()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_RECIPES, PrilavelDebug.T_DES);
	}
	public void Dispose()
	{
		// The disposed flag makes repeated calls harmless, and zeroing attr_count stops the loop
		// from running again.
		if (!(this.disposed)){
			for (int i=0; i < attr_count; i++) {
				attr_list[i].Dispose();
			}
			attr_count = 0;
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_RECIPES, PrilavelDebug.E_DES);
		}
	}
	private void new_up()	// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_RECIPES, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_RECIPES);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_RECIPES, ref nc, ref dc, ref fc));
	}
//---
	private void free()
	{
		// Releases each attribute, then shrinks attr_list to an empty array and blanks the
		// strings; valid, state, eqid and updt_flag are left as they are.
		for (int i=0; i < attr_count; i++) {
			attr_list[i].free();
		}
		attr_count = 0;
		Array.Resize(ref attr_list, 0);
		rcpbody = name = rcpid = "";
	}

	public void clear()
	{
		free();
	}
	private void init()
	{
		free();
		valid = false;
	}
	public void set_id(string rcpid)
	{
		init();
		this.rcpid = rcpid;
	}
	public int alloc_id()
	{
		// The current rcpid is passed by value, so it survives the init in the overload that
		// clears the field.
		return(alloc_id(rcpid));
	}
	public int alloc_id(string rcpid)
	{
	int	index = 0;
		init();
	int	value = prilavel_api.GemAllocRcpInfo(eqid, rcpid, ref index);
		// On failure the object stays cleared: rcpid and name are empty and valid is false.
		if (value >= 0) {
			this.rcpid = name = rcpid;
			valid = true;
		}
		return(value);
	}
	public int set()
	{
		if (rcpid == null || rcpid == "") return(-1);
	int	value = 0;
	TRCP_INFO	info = new TRCP_INFO();
		if (prepare_set(ref info) < 0) return(-1);
		value = prilavel_api.GemSetRcpInfo(eqid, ref info);
		// The native copy in info is freed whatever GemSetRcpInfo returned.
		prilavel_lib.PrilavelFreeTRCP_INFO(ref info);
		return(value);
	}
	public int prepare_set(ref TRCP_INFO info)
	{
	int	value = 0;
		prilavel_lib.PrilavelInitRcpInfo(ref info, rcpid, rcpbody, attr_count);
		for (int i=0; i < attr_count; i++) {
			// The first negative result stops packing and is reported as PrilavelDef.RET_PARA;
			// with no attributes the result is 0.
			value = prilavel_lib.PrilavelPutRcpPara(ref info, attr_list[i].name, attr_list[i].format, attr_list[i].size, attr_list[i].value);
			if (value < 0) {
				value = PrilavelDef.RET_PARA;
				break;
			}
		}
		return(value);
	}
	public void set_rcpbody(string body)
	{
		rcpbody = body;
	}
	public void add_attr(string name, int format, int size, nint value)
	{
		Array.Resize(ref attr_list, attr_count+1);
		attr_list[attr_count++] = new PrilavelObjPara(name, format, size, value);
	}
	public void add_attr(string name, string value)
	{
	nint	ptr;
		if (value == null) value = "";
		// The ANSI buffer is freed right after add_attr returns, so it is valid only during that
		// call; size is the character count, e.g. "ABC" gives 3.
		ptr = Marshal.StringToCoTaskMemAnsi(value);
		add_attr(name, PrilavelDef.F_ASCII, value.Length, ptr);
		Marshal.FreeCoTaskMem(ptr);
	}
//--
	public int get()
	{
		return(get_info(rcpid));
	}
	public int get(string rcpid)
	{
		return(get_info(rcpid));
	}
	private int get_info(string rcpid)
	{
		init();
		this.rcpid = rcpid;
		// name starts as the requested ID and is replaced by the native name only on success.
		name = rcpid;
	TRCP_INFO	info = new TRCP_INFO();
	int	value = prilavel_api.GemGetRcpInfo(eqid, rcpid, ref info);
		if (value >= 0) {
		nint[] pptr;
		TRCP_PARA	para;
		int	count;

			state = info.state;
			name = Marshal.PtrToStringAnsi(info.name);
			rcpbody = Marshal.PtrToStringAnsi(info.rcpbody);
			// Set Recipe Parameter List
			count = info.para_count;
			if (count > 0) {
				attr_list = new PrilavelObjPara[count];
				pptr = new nint[count];
				// para_list points to count pointers, each to one TRCP_PARA, which is unmarshalled
				// and appended in order.
				Marshal.Copy(info.para_list, pptr, 0, count);
				for (int i=0; i < count; i++) {
					para = (TRCP_PARA)Marshal.PtrToStructure(pptr[i], typeof(TRCP_PARA));
					add_attr(Marshal.PtrToStringAnsi(para.rcpparnm), para.par_fmt, para.par_size, para.rcpparval);
				}
			}
			prilavel_lib.PrilavelFreeTRCP_INFO(ref info);
			valid = true;
		}
		else {
			valid = false;
		}
		return(value);
	}
//--
	public int get_attr(int index, ref string name, ref int format, ref int size, ref nint value)
	{
		// An index at or beyond attr_count returns -1 and leaves the ref arguments unchanged.
		if (index >= attr_count) return(-1);

		name = attr_list[index].name;
		format = attr_list[index].format;
		size = attr_list[index].size;
		value = PrilavelLib.PtrToFormatData(attr_list[index].value, format, size);

		return(0);
	}
//---
	public int delete()
	{
		return(delete(rcpid));
	}
	public int delete(string rcpid)
	{
		return(prilavel_api.GemDelRcpInfo(eqid, rcpid));
	}
//---
	public int get_id_list(string []id_list, string []name_list, int list_size)
	{
	nint	ptr;

		ptr = new nint();
	int	value = prilavel_api.GemGetRcpList(eqid, ref ptr);
		// The arrays are filled only when GemGetRcpList returns exactly 0; any other result is
		// passed back unchanged.
		if (value == 0) {
			value = PrilavelIdList.StoreText_DLIST(ptr, id_list, name_list, list_size);
		}
		return(value);
	}

	public void copy(ref PrilavelRecipe dst)
	{
		// dst is emptied first, so its attributes are replaced rather than appended; valid and
		// updt_flag are not copied.
		dst.free();
		dst.eqid = eqid;
		dst.rcpid = rcpid;
		dst.state = state;
		dst.name = name;
		dst.rcpbody = rcpbody;
		for (int i=0; i < attr_count; i++) {
			dst.add_attr(attr_list[i].name, 
				attr_list[i].format,
				attr_list[i].size,
				attr_list[i].value);
		}
	}
	// Get Recipe ID Count
	public int get_id_count(int eqid)
	{
		this.eqid = eqid;
		return(get_id_count());
	}
	public int get_id_count()
	{
	int	rvalue = prilavel_api.GemGetRcpCount(eqid);
		// Negative native results become 0, so an error and an empty list look the same here.
		if (rvalue < 0) rvalue = 0;
		return(rvalue);
	}
	//---
	// Recipe Data decode
	public int decode(ref DSHMSG smsg)
	{
		updt_flag = 0;
		// set_id below clears the object again and sets valid to false, so a decoded recipe is not
		// marked valid.
		free();
	TRCP_INFO	info = new TRCP_INFO();
	int rvalue	= prilavel_lib.PrilavelDecodeS15F13(ref smsg, ref info, ref updt_flag);
		if (rvalue < 0) {
			return(-1);
		}

		// A missing recipe spec gives an empty ID rather than a null string.
		if (info.rcpspec == IntPtr.Zero)
			set_id("");
		else
			set_id(Marshal.PtrToStringAnsi(info.rcpspec));

		set_rcpbody(Marshal.PtrToStringAnsi(info.rcpbody));

	// Store Recipe Parameter List
	TRCP_PARA		rcp_para;
	nint[]			pptr;
	int	count = info.para_count;
		if (count > 0) {
			pptr = new nint[count];
			Marshal.Copy(info.para_list, pptr, 0, count);
			for (int i=0; i < count; i++) {
				rcp_para = (TRCP_PARA)Marshal.PtrToStructure(pptr[i], typeof(TRCP_PARA));
				add_attr(Marshal.PtrToStringAnsi(rcp_para.rcpparnm),
					rcp_para.par_fmt,
					rcp_para.par_size,
					rcp_para.rcpparval);
			}
		}
		prilavel_lib.PrilavelFreeTRCP_INFO(ref info);
		return(0);
	}
}

// Action for Recipe Name
public class PrilavelRecipeNameAction: IDisposable {
	public string		rcpid;
	public int		cmd;

	private bool	disposed = false;
//---
	public PrilavelRecipeNameAction()
	{
		new_up();
	}
	public PrilavelRecipeNameAction(string rcpid, int cmd)
	{
		this.rcpid = rcpid;
		this.cmd = cmd;
		new_up();
	}
	~PrilavelRecipeNameAction()			// Destructor
	{
		Dispose();
		PrilavelDebug.OutLogN(PrilavelDebug.T_RMNC, PrilavelDebug.T_DES);
	}
	public void Dispose()
	{
		if (!(this.disposed)){
			GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN(PrilavelDebug.T_RMNC, PrilavelDebug.E_DES);
		}
	}
	private void new_up()	// Constructor
	{
		PrilavelDebug.OutLogN(PrilavelDebug.T_RMNC, PrilavelDebug.T_NEW);
	}
//---
	public static void reset_count()
	{
		PrilavelDebug.reset_trace_count(PrilavelDebug.T_RMNC);
	}
	public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	{
		return(PrilavelDebug.get_trace_count(PrilavelDebug.T_RMNC, ref nc, ref dc, ref fc));
	}
//---
	// Decode S15F3 function
	public int decode(ref DSHMSG smsg)
	{
	TRCP_ACT_INFO	info = new TRCP_ACT_INFO();
	// A negative decode result returns -1 and leaves rcpid and cmd unchanged.
	int		rvalue = prilavel_lib.PrilavelDecodeS15F3(ref smsg, ref info);

		if (rvalue < 0) {
			return(-1);
		}
		// The string is copied out before PrilavelFreeTRCP_ACT_INFO frees the native buffer it comes
		// from.
		rcpid = Marshal.PtrToStringAnsi(info.rmnsspec);
		cmd = info.rmnscmd;
		prilavel_lib.PrilavelFreeTRCP_ACT_INFO(ref info);
		return(0);
	}
}

} // namespace ObdeLia {
