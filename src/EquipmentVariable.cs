/*
 * Wraps one equipment variable on the native side. A constructor or set_id asks
 * prilavel_api.GemGetVInfo for the variable's template, turns the returned TV_INFO into managed
 * fields plus the value, nominal, max_value and min_value buffers, then releases the native
 * structure. The set_value overloads pack a typed argument into a buffer and pass it to
 * GemSetVVal; on success that buffer replaces value. The check_value overloads ask GemCheckVVal
 * whether a value would be accepted, without storing it. Every native call is keyed by the pair
 * (eqid, VariableId), so eqid must be set before a vid is loaded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class EquipmentVariable : IDisposable
    {
        /// <summary>
        /// Set only by a successful init_info, from the template's ANSI name.
        /// </summary>
        public string name;
        /// <summary>
        /// Equipment number passed with every native call; stays 0 unless a constructor or
        /// get_id_count(int) sets it.
        /// </summary>
        public int eqid = 0;
        public uint VariableId = 0;
        /// <summary>
        /// True after GemGetVInfo succeeded, and set_value and check_value return -1 while it is
        /// false. Free and clear do not reset it.
        /// </summary>
        public bool valid = false;
        /// <summary>
        /// Format code compared against the PrilavelDef codes (F_ASCII, F_LIST, F_BOOL and the
        /// numeric ones) to decide which setters and checkers accept a value.
        /// </summary>
        public int format = 0;
        /// <summary>
        /// Element count of value, as given by the template or by the last successful set_value;
        /// do_check_value and check_value(IntPtr) send this stored count rather than the size of
        /// the value being checked.
        /// </summary>
        public int size = 0;
        // 2007/12/07 Serial / Binary値取得用に追加
        public int max_size = 1;
        public int min_size = 1;
        /// <summary>
        /// These four buffers are released with Marshal.FreeCoTaskMem in Free. value is replaced by
        /// each successful set_value; the other three change only in init_info.
        /// </summary>
        public IntPtr value = IntPtr.Zero;
        public IntPtr nominal = IntPtr.Zero;
        public IntPtr max_value = IntPtr.Zero;
        public IntPtr min_value = IntPtr.Zero;
        public string units = "";
        /// <summary>
        /// Created by init_info only for a non-list variable whose template reports limit IDs, and
        /// set to null when it reports none; left as it was for list variables.
        /// </summary>
        public PrilavelLimit limit;

        // 2007/12/07 CE測定値取得のため追加
        public int ce_count;
        public string[] cename_list;        // DATA_ID_ASTRING : maxString = 16
        /// <summary>
        /// ceid_list and cename_list share indexes and are reallocated with ce_count entries only
        /// when init_info sees a positive ce_count.
        /// </summary>
        public uint[] ceid_list;            // DATA_ID_U4

        // list_vcount,list_vid_list,list_vname_lislt Ver.1.01から追加
        public int list_vcount = 0;
        /// <summary>
        /// Filled only for list-format variables: list_vcount is reset to 0 on every init_info, and
        /// these two arrays are replaced only when GemGetVListVid reports a positive count.
        /// </summary>
        public uint[] list_vid_list = null;
        public string[] list_vname_list = null;

        // 2007/12/08 Limit関連追加
        public int lmt_state = 0;   // リミット状態 0なら正常 -1:強正限界越え -2:弱正リミット越え 1:弱負リミット越え 2:強負リミット越え
        public int c_limitid = 0;   // 測定当時のリミットID
        public int lmt_dir = 0;     // 0 = 上限、下限の方向の最初に換算する。1 = 強リミット -> 弱リミットの順に判定する。2 = 弱リミット -> 強リミットの順に判定する。3 = 正リミット -> 負リミットの順に判定する。4 = 負リミット -> 正リミットの順判定する。

        #region 初期化
        public EquipmentVariable()
        {
            newV();
        }
        /// <summary>
        /// Loads the template while eqid is still 0, so this form only reaches variables of
        /// equipment 0.
        /// </summary>
        public EquipmentVariable(uint vid)
        {
            init_info(vid);
            newV();
        }
        public EquipmentVariable(int eqid)
        {
            this.eqid = eqid;
            newV();
        }
        /// <summary>
        /// eqid is assigned before init_info because GemGetVInfo and the nested member lookups both
        /// use it.
        /// </summary>
        public EquipmentVariable(int eqid, uint vid)
        {
            this.eqid = eqid;
            init_info(vid);
            newV();
        }
        /// <summary>
        /// Runs Dispose so the buffers are released even when Dispose was never called; the
        /// disposed flag makes Dispose a one-time operation.
        /// </summary>
        ~EquipmentVariable()
        {
            Dispose();
            PrilavelDebug.OutLogN(176, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                Free();
                // Finalization is suppressed only after Free, once nothing native is left for the
                // finalizer to release.
                System.GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(176, 0);
            }
        }
        #endregion

        #region デバッグ

        bool disposed = false;

        /// <summary>
        /// Logs under this class's trace id 176: 1 on construction, 0 on Dispose and -1 on
        /// finalization; reset_count and get_trace_count use the same id through PrilavelDebug.
        /// </summary>
        private void newV()
        {
            PrilavelDebug.OutLogN(176, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(176);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(176, ref nc, ref dc, ref fc);
        }

        #endregion

        /// <summary>
        /// Releases the buffers but keeps valid, VariableId and the template fields, so set_value
        /// still reaches the native side afterwards.
        /// </summary>
        public void clear()
        {
            Free();
        }

        // VIDのテンプレート情報を取得する
        private int init_info(uint vid)
        { 
            // Called from the constructors and set_id. It assigns new buffers over the old ones
            // without freeing them, which is why set_id runs Free first.
            list_vcount = 0;

            VariableId = vid;

            int ret;

            TV_INFO e = new TV_INFO();

            // 2007/12/07 関数を変更
            ret = prilavel_api.GemGetVInfo(eqid, VariableId, ref e);

            // On a negative result only VariableId and list_vcount have changed; the other fields
            // keep their previous values and the object is marked invalid.
            if (ret >= 0)
            {
                // The name, units and CE-name pointers all point into e, so each is read into a
                // managed string before PrilavelFreeTV_INFO below.
                name = Marshal.PtrToStringAnsi(e.name);
                format = e.format;
                size = e.asize;
                // 2007/12/07 Serial / Binary値取得のために追加
                max_size = e.max_asize;
                min_size = e.min_asize;
                // The four buffers are copied out of e before PrilavelFreeTV_INFO releases e, so
                // they outlive the native structure and belong to this object.
                value = PrilavelLib.PtrToFormatData(e.val, format, size);
                nominal = PrilavelLib.PtrToFormatData(e.nominal, format, size);
                max_value = PrilavelLib.PtrToFormatData(e.max, format, size);
                min_value = PrilavelLib.PtrToFormatData(e.min, format, size);
                if (format != PrilavelDef.F_LIST)
                {
                    // 2007/12/08 LimitInfo settings
                    if (e.limitid_count > 0)
                    {
                        limit = new PrilavelLimit(eqid, VariableId);
                    }
                    else
                    {
                        limit = null;
                    }
                }
                else
                {   // List Vid取得
                    // Room for up to 4096 member vids; GemGetVListVid is given that capacity and
                    // returns how many it wrote.
                    uint[] list_vid = new uint[4096];
                    // ret is reused here, so for a list variable init_info and set_id return this
                    // count or its error. valid is still set true below even when this call fails.
                    ret = prilavel_api.GemGetVListVid(eqid, VariableId, list_vid, 4096);
                    if (ret > 0)
                    {
                        list_vcount = ret;
                        list_vid_list = new uint[ret];
                        list_vname_list = new string[ret];
                        for (int i = 0; i < ret; i++)
                        {
                            list_vid_list[i] = list_vid[i];
                            // A temporary EquipmentVariable is built for each member only to read
                            // its name through GemGetVInfo; a member that is itself a list repeats
                            // the lookup one level down.
                            EquipmentVariable v = new EquipmentVariable(eqid, list_vid_list[i]);
                            list_vname_list[i] = v.name;
                        }
                    }
                }
                // 2007/12/08 続き CEIDとCEName
                ce_count = e.ce_count;
                if (ce_count > 0)
                {
                    ceid_list = new uint[ce_count];
                    cename_list = new string[ce_count];
                    int[] ceid = new int[ce_count];
                    // ceid arrives as a native int array and is reinterpreted as uint; ce_name is
                    // an array of ANSI string pointers. Example: ce_count 2 gives two ceids and
                    // two names at matching indexes.
                    Marshal.Copy(e.ceid, ceid, 0, ce_count);
                    IntPtr[] name_p = new IntPtr[ce_count];
                    Marshal.Copy(e.ce_name, name_p, 0, ce_count);
                    for (int i = 0; i < ce_count; i++)
                    {
                        ceid_list[i] = (uint)ceid[i];
                        cename_list[i] = Marshal.PtrToStringAnsi(name_p[i]);
                    }
                }
                units = Marshal.PtrToStringAnsi(e.units);

                // Releases the native template once every pointer in it has been read.
                prilavel_lib.PrilavelFreeTV_INFO(ref e);

                valid = true;
            }
            else
            {
                valid = false;
            }
            return ret;
        }

        /// <summary>
        /// Frees the current buffers first because init_info overwrites them. eqid is not changed.
        /// </summary>
        public int set_id(uint vid)
        {
            Free();

            int ret = init_info(vid);

            return ret;
        }

        /// <summary>
        /// free_value returns IntPtr.Zero for each freed buffer, so a second Free, or a Dispose
        /// after clear, releases nothing twice.
        /// </summary>
        public void Free()
        {
            value = free_value(value);
            nominal = free_value(nominal);
            max_value = free_value(max_value);
            min_value = free_value(min_value);
        }

        private IntPtr free_value(IntPtr data)
        {
            if (data == IntPtr.Zero) return data;
            Marshal.FreeCoTaskMem(data);
            return IntPtr.Zero;
        }
        /// <summary>
        /// Takes ownership of val. On result 0, val becomes value and the previous value is freed.
        /// On any negative result, including the -1 for an invalid variable, val is freed here.
        /// size is the element count sent to GemSetVVal and stored on success.
        /// </summary>
        private int set_value(IntPtr val, int size)
        {
            int ret = 0;

            if (valid)
            {
                ret = prilavel_api.GemSetVVal(eqid, VariableId, val, size);
                if (ret == 0)
                {
                    value = free_value(value);
                    value = val;
                    this.size = size;
                }
            }
            else
            {
                ret = -1;
            }
            if (ret < 0 && val != IntPtr.Zero) Marshal.FreeCoTaskMem(val);
            return ret;
        }

        /// <summary>
        /// Sizes the incoming data: IntPtr.Zero means 0 elements, an ASCII variable counts
        /// characters up to the terminator ("ABC" gives 3), and any other format is sent as one
        /// element. Ownership passes on for the pointer returned by PtrToFormatData, not for val
        /// itself.
        /// </summary>
        public int set_value(IntPtr val)
        {
            if(!valid) return -1;

            int asize = 1;
            if (val == IntPtr.Zero)
            {
                asize = 0;
            }
            else
            {
                if (format == PrilavelDef.F_ASCII)
                {
                    string d = Marshal.PtrToStringAnsi(val);
                    asize = d.Length;
                }
            }
            return set_value(PrilavelLib.PtrToFormatData(val, format, asize), asize);
        }
        /// <summary>
        /// The integer setters check num_format_check with the byte width of the argument type (1,
        /// 2, 4 or 8) and return -1 on any non-zero result; validity is then checked in
        /// set_value(IntPtr, int). sbyte is widened to Int16, UInt16 to int and UInt32 to long
        /// before DataToPtr.
        /// </summary>
        public int set_value(sbyte val)
        {
            if (PrilavelLib.num_format_check(format, 1) != 0)
                return -1;

            return set_value(PrilavelLib.DataToPtr((Int16)val), 1);
        }
        public int set_value(byte val)
        {
            if (PrilavelLib.num_format_check(format, 1) != 0)
                return -1;
            return set_value(PrilavelLib.DataToPtr(val), 1);
        }
        /// <summary>
        /// Maps true to 1 and false to 0 and goes through set_value(byte), so the one-byte
        /// num_format_check also applies here.
        /// </summary>
        public int set_value(bool val)
        {
            if (!valid || format != PrilavelDef.F_BOOL)
                return -1;

            byte num = 0;
            if (val == true) num = 1;
            return set_value(num);
        }
        public int set_value(Int16 val)
        {
            if (PrilavelLib.num_format_check(format, 2) != 0)
                return -1;
            return set_value(PrilavelLib.DataToPtr(val), 1);
        }
        public int set_value(UInt16 val)
        {
            if (PrilavelLib.num_format_check(format, 2) != 0)
                return -1;
            return set_value(PrilavelLib.DataToPtr((int)val), 1);
        }
        public int set_value(Int32 val)
        {
            if (PrilavelLib.num_format_check(format, 4) != 0)
                return -1;
            return set_value(PrilavelLib.DataToPtr(val), 1);
        }
        public int set_value(UInt32 val)
        {
            if (PrilavelLib.num_format_check(format, 4) != 0)
                return -1;
            return set_value(PrilavelLib.DataToPtr((long)val), 1);
        }
        public int set_value(Int64 val)
        {
            if (PrilavelLib.num_format_check(format, 8) != 0)
                return -1;
            return set_value(PrilavelLib.DataToPtr(val), 1);
        }
        public int set_value(UInt64 val)
        {
            if (PrilavelLib.num_format_check(format, 8) != 0)
                return -1;
            return set_value(PrilavelLib.DataToPtr(val), 1);
        }
        public int set_value(float val)
        {
            if (!valid || format != PrilavelDef.F_FLOAT)
                return -1;
            return set_value(PrilavelLib.DataToPtr(val), 1);
        }
        public int set_value(double val)
        {
            if (!valid || format != PrilavelDef.F_DOUBLE)
                return -1;
            return set_value(PrilavelLib.DataToPtr(val), 1);
        }
        /// <summary>
        /// A null string is sent as empty. The size is the string's character count, and the
        /// CoTaskMem buffer's ownership passes to set_value(IntPtr, int).
        /// </summary>
        public int set_value(string val)
        {
            if (!valid || (format != PrilavelDef.F_ASCII &&
                            format != PrilavelDef.F_JIS8))
                return -1;
            if (val == null) val = "";
            IntPtr outPtr = Marshal.StringToCoTaskMemAnsi(val);
            return set_value(outPtr, val.Length);
        }
        /// <summary>
        /// Frees the temporary buffer after the check whatever GemCheckVVal returns, and checks
        /// against the stored size field.
        /// </summary>
        private int do_check_value(IntPtr val)
        {
            int ret = prilavel_api.GemCheckVVal(eqid, VariableId, val, size);
            Marshal.FreeCoTaskMem(val);
            return ret;
        }
        /// <summary>
        /// Unlike the typed overloads, this form leaves val with the caller.
        /// </summary>
        public int check_value(IntPtr val)
        {
            if(!valid)
                return -1;

            return prilavel_api.GemCheckVVal(eqid, VariableId, val, size);
        }
        /// <summary>
        /// Each typed checker accepts one exact format code (UInt16 also accepts F_INT2). It builds
        /// a temporary buffer with the same widening the setters use and hands it to
        /// do_check_value.
        /// </summary>
        public int check_value(sbyte val)
        {
            if (!valid || format != PrilavelDef.F_CHAR)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr((Int16)val));
        }
        public int check_value(byte val)
        {
            if (!valid || format != PrilavelDef.F_U1)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr(val));
        }
        public int check_value(bool val)
        {
            if (!valid || format != PrilavelDef.F_BOOL)
                return -1;

            byte num = 0;
            if (val == true) num = 1;
            return do_check_value(PrilavelLib.DataToPtr(num));
        }
        public int check_value(Int16 val)
        {
            if (!valid || format != PrilavelDef.F_INT2)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr(val));
        }
        public int check_value(UInt16 val)
        {
            if (!valid || (format != PrilavelDef.F_U2 &&
                             format != PrilavelDef.F_INT2))
                return -1;
            return do_check_value(PrilavelLib.DataToPtr((int)val));
        }
        public int check_value(Int32 val)
        {
            if (!valid || format != PrilavelDef.F_INT4)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr(val));
        }
        public int check_value(UInt32 val)
        {
            if (!valid || format != PrilavelDef.F_U4)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr((long)val));
        }
        public int check_value(Int64 val)
        {
            if (!valid || format != PrilavelDef.F_INT8)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr(val));
        }
        public int check_value(UInt64 val)
        {
            if (!valid || format != PrilavelDef.F_U8)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr(val));
        }
        public int check_value(float val)
        {
            if (!valid || format != PrilavelDef.F_FLOAT)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr(val));
        }
        public int check_value(double val)
        {
            if (!valid || format != PrilavelDef.F_DOUBLE)
                return -1;
            return do_check_value(PrilavelLib.DataToPtr(val));
        }
        /// <summary>
        /// Here the string's own length is sent, not the stored size; the buffer is freed after the
        /// call.
        /// </summary>
        public int check_value(string val)
        {
            if (!valid || (format != PrilavelDef.F_ASCII &&
                            format != PrilavelDef.F_JIS8))
                return -1;
            if (val == null) val = "";
            IntPtr outPtr = Marshal.StringToCoTaskMemAnsi(val);
            int ret = prilavel_api.GemCheckVVal(eqid, VariableId, outPtr, val.Length);
            Marshal.FreeCoTaskMem(outPtr);
            return ret;
        }

        // Vidの数を取得する
        // Ver.1.01 
        public int get_id_count(int eqid)
        {
            // Replaces this.eqid, so later set_value, check_value and get_id_list calls address
            // the new equipment.
            this.eqid = eqid;
            return get_id_count();
        }
        public int get_id_count()
        {
            int ret = prilavel_api.GemGetVCount(eqid);

            // Negative results are reported as 0, so to the caller an error and an empty list look
            // the same.
            if (ret < 0) ret = 0;

            return ret;
        }
        // Vidのリストを取得する
        public int get_id_list(uint[] id_list, string[] name_list, int list_size)
        {
            IntPtr ptr;

            ptr = new IntPtr();
            // GemGetVList returns 0 on success with ptr filled in; any other value is returned
            // unchanged and ptr is not read.
            int listcnt = prilavel_api.GemGetVList(eqid, ref ptr);

            if (listcnt == 0)
            {
                // On success the result is whatever StoreBIN_DLIST returns after receiving
                // id_list, name_list and list_size.
                listcnt = PrilavelIdList.StoreBIN_DLIST(ptr, id_list, name_list, list_size);
            }
            return listcnt;
        }
    }
}
