/*
 * Mirrors one status variable of equipment eqid from the native GEM layer. init_info reads the
 * name, format, array sizes and units, plus unmanaged copies of the value, nominal, max and min
 * values. It also reads the linked event ids and names, the member ids and names when the format
 * is a list, and a limit object when limits exist. Typed set_value overloads check the format,
 * build an unmanaged buffer and pass it to the private set_value, which writes it with GemSetSvVal
 * and on success keeps it as value. check_value overloads ask GemCheckSvVal and change nothing.
 * FreeValues releases the four buffers; Dispose, clear and set_id call it.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
  public class StatusVariable : IDisposable
  {
  	public string name;
  	/// <summary>
  	/// Created only for non-list variables whose info reports one or more limit ids; otherwise
  	/// null.
  	/// </summary>
  	private PrilavelLimit	limit;

  	public int eqid = 0;
    public uint VariableId = 0;
    public bool valid = false;
    public int format = 0;
    public int size = 0;
    public int max_size = 1;
    public int min_size = 1;
    /// <summary>
    /// These four buffers belong to this object and are released with Marshal.FreeCoTaskMem by
    /// FreeValues.
    /// </summary>
    public IntPtr value = IntPtr.Zero;
    public IntPtr nominal = IntPtr.Zero;
    public IntPtr max_value = IntPtr.Zero;
    public IntPtr min_value = IntPtr.Zero;
    public string units = "";
    /// <summary>
    /// Length of both cename_list and ceid_list after a successful init_info.
    /// </summary>
    public int ce_count;
    public string[] cename_list;
    public uint[] ceid_list;
    public int lmt_state = 0;
    public int c_limitid = 0;
    public int lmt_dir = 0;
    /// <summary>
    /// Number of member ids when the format is F_LIST; otherwise 0.
    /// </summary>
    public int list_vcount;
    public uint[] list_vid_list;
    public string[] list_vname_list;

    private bool disposed = false;

    public StatusVariable()
    {
    	new_up();
    }
    public StatusVariable(uint vid)
    {
      // eqid is still 0 here, so this looks the variable up under equipment 0.
      init_info(vid);
      new_up();
    }
    public StatusVariable(int eqid)
    {
      this.eqid = eqid;
      new_up();
    }
    public StatusVariable(int eqid, uint vid)
    {
      // eqid must be set before init_info, because the lookup is made per equipment.
      this.eqid = eqid;
      init_info(vid);
      new_up();
    }
    ~StatusVariable()
    {
      Dispose();
      PrilavelDebug.OutLogN(168, -1);
    }
    public void Dispose()
    {
      if (!disposed)
      {
        FreeValues();
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(168, 0);
      }
    }
    private void new_up()
    {
      PrilavelDebug.OutLogN(168, 1);
    }
    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(168);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return (PrilavelDebug.get_trace_count(168, ref nc, ref dc, ref fc));
    }

    public void clear()
    {
      FreeValues();
    }
    private int init_info(uint vid)
    {
      int ret;
      TV_INFO info;
      // Up to 4096 member ids can be fetched for a list variable.
      uint[] vlist = new uint[4096];
      EquipmentVariable vinfo;

      list_vcount = 0;
      VariableId = vid;
      info = new TV_INFO();

      // On a negative result valid becomes false and the earlier fields are kept. init_info does
      // not free existing buffers, which is why set_id calls FreeValues first.
      ret = prilavel_api.GemGetSvInfo(eqid, VariableId, ref info);
      if (ret >=0)
      {
        name = Marshal.PtrToStringAnsi(info.name);

        format = info.format;
        size = info.asize;
        max_size = info.max_asize;
        min_size = info.min_asize;
        // Each buffer is converted with the variable's own format and element count, so all four
        // share one layout.
        value = PrilavelLib.PtrToFormatData(info.val, format, size);
        nominal = PrilavelLib.PtrToFormatData(info.nominal, format, size);
        max_value = PrilavelLib.PtrToFormatData(info.max, format, size);
        min_value = PrilavelLib.PtrToFormatData(info.min, format, size);
        if (format != PrilavelDef.F_LIST)
        {
          if (info.limitid_count > 0)
          {
          	limit = new PrilavelLimit(eqid, VariableId);
          }
          else
          {
          	limit = null;
          }
        }
        else
        {
          ret = prilavel_api.GemGetSvListVid(eqid, VariableId, vlist, 4096);
          if (ret > 0)
          {
            // The native call returns the number of member ids; 0 or less leaves the member arrays
            // as they were.
            list_vcount = ret;
            list_vid_list = new uint[ret];
            list_vname_list = new string[ret];
            for (int i=0; i<ret; i++)
            {
              list_vid_list[i] = vlist[i];
              // Each member's name is read by building an EquipmentVariable for its id, which is
              // disposed at once.
              vinfo = new EquipmentVariable(eqid, list_vid_list[i]);
              list_vname_list[i] = vinfo.name;
              vinfo.Dispose();
            }
          }
        }
        ce_count = info.ce_count;
        if (ce_count > 0)
        {
          ceid_list = new uint[ce_count];
          cename_list = new string[ce_count];
          int[] ids = new int[ce_count];
          // The native ids arrive as ints and are cast to uint; the names arrive as an array of
          // string pointers.
          Marshal.Copy(info.ceid, ids, 0, ce_count);
          IntPtr[] names = new IntPtr[ce_count];
          Marshal.Copy(info.ce_name, names, 0, ce_count);
          for (int i=0; i<ce_count; i++)
          {
            ceid_list[i] = (uint)ids[i];
            cename_list[i] = Marshal.PtrToStringAnsi(names[i]);
          }
        }
        units = Marshal.PtrToStringAnsi(info.units);
        // The strings have already been copied into managed memory, so the native info can be
        // released.
        prilavel_lib.PrilavelFreeTV_INFO(ref info);
        valid = true;
      }
      else {
      	valid = false;
      }

      return ret;
    }
    public int set_id(uint vid)
    {
      FreeValues();
      return (init_info(vid));
    }
    public void FreeValues()
    {
    	value = free_value(value);
    	nominal = free_value(nominal);
    	max_value = free_value(max_value);
    	min_value = free_value(min_value);
    }
    private IntPtr free_value(IntPtr data)
    {
    	// Returning IntPtr.Zero lets callers store the result, so freeing the same field twice
    	// does nothing.
    	if (data == IntPtr.Zero) return (data);
    	Marshal.FreeCoTaskMem(data);
    	return (IntPtr.Zero);
    }

    /// <summary>
    /// Takes ownership of val. On ACK_OK the old value is freed and val replaces it along with
    /// size. Any negative result, including the not-valid case if ACK_NG is negative, frees val
    /// here.
    /// </summary>
    private int set_value(IntPtr val, int size)
    {
    	int ret;
      if (valid) {
      	ret = prilavel_api.GemSetSvVal(eqid, VariableId, val, size);
      	if (ret == PrilavelDef.ACK_OK) {
      		value = free_value(value);
      		value = val;
      		this.size = size;
      	}
      }
      else {
      	ret = PrilavelDef.ACK_NG;
      }
      if (ret <0 && val != IntPtr.Zero) Marshal.FreeCoTaskMem(val);
      return (ret);
    }
    public int set_value(IntPtr val)
    {
      // len counts elements: 0 for a null pointer, the string length for F_ASCII ("ABC" gives 3),
      // and 1 otherwise. The data is converted through PtrToFormatData rather than storing the
      // caller's pointer.
      int len = 1;

      if (!valid) return (PrilavelDef.ACK_NG);
      if (val == IntPtr.Zero)
      {
        len = 0;
      }
      else
      {
        if (format == PrilavelDef.F_ASCII)
        {
          string str = Marshal.PtrToStringAnsi(val);
          len = str.Length;
        }
      }
      return (set_value(PrilavelLib.PtrToFormatData(val, format, len), len));
    }

    public int set_value(sbyte val)
    {
      // The numeric overloads check only the format against the type's byte width and leave the
      // valid check to the private set_value; sbyte is widened to short before conversion.
      if (PrilavelLib.num_format_check(format, 1) != PrilavelDef.ACK_OK) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr((short)val), 1));
    }
    public int set_value(byte val)
    {
      if (PrilavelLib.num_format_check(format, 1) != PrilavelDef.ACK_OK) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr(val), 1));
    }
    public int set_value(bool val)
    {
      byte data = 0x00;
      if (!valid || format != PrilavelDef.F_BOOL) return (PrilavelDef.ACK_NG);
      if (val) data = 0x01;
      // Goes through the byte overload, which builds the one-byte buffer.
      return (set_value(data));
    }
    public int set_value(short val)
    {
      if (PrilavelLib.num_format_check(format, 2) != PrilavelDef.ACK_OK) return (PrilavelDef.ACK_NG);
      // size is an element count, not a byte count, so a single short, int or long value is always
      // sent with size 1.
      return (set_value(PrilavelLib.DataToPtr(val), 1));
    }
    public int set_value(ushort val)
    {
      if (PrilavelLib.num_format_check(format, 2) != PrilavelDef.ACK_OK) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr((int)val), 1));
    }
    public int set_value(int val)
    {
      if (PrilavelLib.num_format_check(format, 4) != PrilavelDef.ACK_OK) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr(val), 1));
    }
    public int set_value(uint val)
    {
      if (PrilavelLib.num_format_check(format, 4) != PrilavelDef.ACK_OK) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr((long)val), 1));
    }
    public int set_value(long val)
    {
      if (PrilavelLib.num_format_check(format, 8) != PrilavelDef.ACK_OK) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr(val), 1));
    }
    public int set_value(ulong val)
    {
      if (PrilavelLib.num_format_check(format, 8) != PrilavelDef.ACK_OK) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr(val), 1));
    }
    public int set_value(float val)
    {
      if (format != PrilavelDef.F_FLOAT) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr(val), 1));
    }
    public int set_value(double val)
    {
      if (format != PrilavelDef.F_DOUBLE) return (PrilavelDef.ACK_NG);
      return (set_value(PrilavelLib.DataToPtr(val), 1));
    }
    public int set_value(string val)
    {
      IntPtr ptr;
      if (format != PrilavelDef.F_ASCII && format != PrilavelDef.F_JIS8) return (PrilavelDef.ACK_NG);
      // A null string is sent as empty. The size passed is the managed string's length, and the
      // private set_value frees the buffer on failure.
      if (val == null) val = "";
      ptr = Marshal.StringToCoTaskMemAnsi(val);
      return (set_value(ptr, val.Length));
    }
    private int do_check_value(IntPtr val)
    {
      int ret;
      // The check uses the size field of the current value, and the buffer is always freed
      // afterwards.
      ret = prilavel_api.GemCheckSvVal(eqid, VariableId, val, size);
      Marshal.FreeCoTaskMem(val);
      return (ret);
    }
    public int check_value(IntPtr val)
    {
      if (!valid) return (PrilavelDef.ACK_NG);
      // The caller keeps ownership of val; it is not freed here.
      return (prilavel_api.GemCheckSvVal(eqid, VariableId, val, size));
    }

    public int check_value(sbyte val)
    {
      // Check overloads require an exact format for their type, stricter than the width test in
      // set_value; only ushort accepts two formats.
      if (!valid || format != PrilavelDef.F_CHAR) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr(val)));
    }
    public int check_value(byte val)
    {
      if (!valid || format != PrilavelDef.F_U1) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr(val)));
    }
    public int check_value(bool val)
    {
      byte data = 0x00;
      if (!valid || format != PrilavelDef.F_BOOL) return (PrilavelDef.ACK_NG);
      if (val) data = 0x01;
      return (do_check_value(PrilavelLib.DataToPtr(data)));
    }
    public int check_value(short val)
    {
      if (!valid || format != PrilavelDef.F_INT2) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr(val)));
    }
    public int check_value(ushort val)
    {
      if (!valid || (format != PrilavelDef.F_U2 && format != PrilavelDef.F_INT2)) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr((int)val)));
    }
    public int check_value(int val)
    {
      if (!valid || format != PrilavelDef.F_INT4) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr(val)));
    }
    public int check_value(uint val)
    {
      if (!valid || format != PrilavelDef.F_U4) return (PrilavelDef.ACK_NG);
      // uint is widened to long and ushort to int before conversion, as in the set_value
      // overloads.
      return (do_check_value(PrilavelLib.DataToPtr((long)val)));
    }
    public int check_value(long val)
    {
      if (!valid || format != PrilavelDef.F_INT8) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr(val)));
    }
    public int check_value(ulong val)
    {
      if (!valid || format != PrilavelDef.F_U8) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr(val)));
    }
    public int check_value(float val)
    {
      if (!valid || format != PrilavelDef.F_FLOAT) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr(val)));
    }
    public int check_value(double val)
    {
      if (!valid || format != PrilavelDef.F_DOUBLE) return (PrilavelDef.ACK_NG);
      return (do_check_value(PrilavelLib.DataToPtr(val)));
    }
    public int check_value(string val)
    {
      IntPtr ptr;

      if (!valid || (format != PrilavelDef.F_ASCII && format != PrilavelDef.F_JIS8)) return (PrilavelDef.ACK_NG);
      if (val == null) val = "";
      ptr = Marshal.StringToCoTaskMemAnsi(val);
      // Unlike the other checks, the string's own length is passed as the size, and the buffer is
      // freed here.
      int ret = prilavel_api.GemCheckSvVal(eqid, VariableId, ptr, val.Length);
      Marshal.FreeCoTaskMem(ptr);
      return (ret);
    }

    //===============================================================================
    // ID一覧取得
    //===============================================================================
    public int get_id_count(int eqid)
    {
      this.eqid = eqid;
      return (get_id_count());
    }
    public int get_id_count()
    {
      int count;
      // A negative count from the native layer is reported as 0.
      count = prilavel_api.GemGetSvCount(eqid);
      if (count < 0) count = 0;
      return (count);
    }
    public int get_id_list(uint[] id_list, string[] name_list, int list_size)
    {
      IntPtr ptr;
      int ret;

      ptr = new IntPtr();
      // When the native call fails its status is returned; otherwise StoreBIN_DLIST fills the
      // arrays, bounded by list_size.
      ret = prilavel_api.GemGetSvList(eqid, ref ptr);
      if (ret == PrilavelDef.ACK_OK)
      {
        ret = PrilavelIdList.StoreBIN_DLIST(ptr, id_list, name_list, list_size);
      }
      return (ret);
    }
  }
}
