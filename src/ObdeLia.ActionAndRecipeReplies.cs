/*
 * Holds reply objects for action, port-access and recipe messages, and a sender for multi-project
 * create requests. Each reply class keeps a public array and a separate count, grows the array by
 * one slot per add with Array.Resize, and empties it in clear. Each class logs construction,
 * Dispose and finalization through PrilavelDebug.OutLogN under its own numeric trace id, and
 * exposes static reset_count and get_trace_count for that id. PrilavelS16F15Send checks project
 * ids, builds a native project list from them, and sends it either with a callback or
 * synchronously. The ack, accepted ids and errors from the result are then copied into the
 * caller's reply object.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Reply that pairs the caack value with a list of error entries, using trace id 7.
    /// </summary>
    public class PrilavelCarActionRsp : IDisposable
    {
        /// <summary>
        /// Guards Dispose so its body runs at most once per object.
        /// </summary>
        private bool disposed = false;

        public int caack;
        public PrilavelObjError[] list;
        /// <summary>
        /// Number of valid entries at the front of list. The loops in clear and Dispose go up to
        /// count, not list.Length, so the two must stay in step.
        /// </summary>
        public int count;

        public PrilavelCarActionRsp()
        {
            new_up();
        }

        public PrilavelCarActionRsp(int caack)
        {
            this.caack = caack;
            new_up();
        }

        /// <summary>
        /// Dispose suppresses finalization, so the -1 trace after it is only logged for objects
        /// that were never disposed explicitly.
        /// </summary>
        ~PrilavelCarActionRsp()
        {
            Dispose();
            PrilavelDebug.OutLogN(7, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                // Disposes each entry but keeps the array. Resetting count to 0 keeps a later
                // clear or Dispose from visiting these entries again.
                for (int i = 0; i < count; i++)
                {
                    list[i].Dispose();
                }
                count = 0;

                // Called only after cleanup has run. Once Dispose succeeds, the finalizer no
                // longer runs for this object.
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(7, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(7, 1);
        }

        /// <summary>
        /// Static, so it resets the id-7 counters shared by every instance of this class.
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(7);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(7, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Same as clear, and the object stays usable afterwards. Unlike Dispose, it does not set
        /// the disposed flag.
        /// </summary>
        public void free()
        {
            clear();
        }

        // 에러코드 초기화
        public void clear()
        {
            // Calls free on each entry rather than Dispose, then shrinks the array to length zero.
            for (int i = 0; i < count; i++)
            {
                list[i].free();
            }
            count = 0;
            Array.Resize(ref list, 0);
        }

        // 에러코드 개수 설정
        public void set_count(int count)
        {
            // Allocates an array of count empty slots and sets count to match. Every slot must be
            // filled before clear or Dispose walks the list.
            this.count = count;
            list = new PrilavelObjError[count];
        }

        //에러코드 추가
        public void add_error(int code, string text)
        {
            // Array.Resize also works on a null list, so adding works before any set_count.
            // Example: count 2 resizes to 3, stores at index 2, and count becomes 3.
            Array.Resize(ref list, (this.count + 1));
            list[this.count++] = new PrilavelObjError(code, text);
        }
    }

    /// <summary>
    /// Same layout as the car action reply, but it uses trace id 46, and its Dispose goes through
    /// clear.
    /// </summary>
    public class PrilavelPortActionRsp : IDisposable
    {
        private bool disposed = false;

        public int caack;
        public PrilavelObjError[] list;
        public int count;

        public PrilavelPortActionRsp()
        {
            new_up();
        }

        public PrilavelPortActionRsp(int caack)
        {
            this.caack = caack;
            new_up();
        }

        ~PrilavelPortActionRsp()
        {
            Dispose();
            PrilavelDebug.OutLogN(46, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                // Reuses clear, so entries here get free rather than Dispose before the object is
                // marked disposed.
                clear();

                Array.Resize(ref list, 0);

                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(46, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(46, 1);
        }


        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(46);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(46, ref nc, ref dc, ref fc);
        }


        // 에러코드 초기화
        public void clear()
        {
            // Frees each of the first count entries, then resets count and empties the array so
            // later adds start at index 0.
            for (int i = 0; i < count; i++)
            {
                list[i].free();
            }
            count = 0;
            Array.Resize(ref list, 0);

        }

        // 에러코드 개수 설정
        public void set_count(int count)
        {
            // Replaces list with count empty slots; they must be filled before clear or Dispose
            // runs.
            this.count = count;
            list = new PrilavelObjError[count];
        }

        //에러코드 추가
        public void add_error(int code, string text)
        {
            // Grows by one slot for each call. Example: from count 0, the first call makes a
            // length-1 array and stores at index 0.
            Array.Resize(ref list, (this.count + 1));
            list[this.count++] = new PrilavelObjError(code, text);

        }
    }

    // access error
    public class PrilavelAccessError : IDisposable
    {
        /// <summary>
        /// Single port error entry used by PrilavelPortAccessRsp, logged under trace id 0.
        /// </summary>
        private bool disposed = false;
        public int port;
        public int errcode;
        public string errtext;

        public PrilavelAccessError()
        {
            new_up();
        }

        /// <summary>
        /// Fills port, code and text before logging construction.
        /// </summary>
        public PrilavelAccessError(int port, int code, string text)
        {
            set_err(port, code, text);
            new_up();
        }

        ~PrilavelAccessError()
        {
            Dispose();
            PrilavelDebug.OutLogN(0, -1);
        }

        /// <summary>
        /// Holds no owned objects, so disposing only sets the flag, suppresses finalization and
        /// logs.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {


                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(0, 0);
            }
        }

        /// <summary>
        /// Empties only the text. port and errcode keep their values.
        /// </summary>
        public void clear()
        {
            errtext = "";
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(0, 1);
        }


        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(0);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(0, ref nc, ref dc, ref fc);
        }

        public void set_err(int port, int code, string text)
        {

            // Overwrites all three fields together; this is also the path used by the
            // three-argument constructor.
            this.port = port;
            this.errcode = code;
            this.errtext = text;

        }
    }

    /// <summary>
    /// Reply that pairs caack with a list of PrilavelAccessError entries, using trace id 44. count
    /// starts at 0, so adds work on a fresh object.
    /// </summary>
    public class PrilavelPortAccessRsp : IDisposable
    {
        private bool disposed = false;

        public int caack;
        public PrilavelAccessError[] list;
        public int count = 0;

        public PrilavelPortAccessRsp()
        {
            new_up();
        }

        public PrilavelPortAccessRsp(int caack, int count)
        {
            this.caack = caack;

            new_up();
        }

        ~PrilavelPortAccessRsp()
        {
            Dispose();
            PrilavelDebug.OutLogN(44, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                // Dispose goes through clear, so each entry only has its text emptied and is not
                // disposed.
                clear();

                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(44, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(44, 1);
        }


        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(44);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(44, ref nc, ref dc, ref fc);
        }

        //에러코드 초기화
        public void clear()
        {
            // Calls clear on each entry, which only empties its text, then resets count and
            // empties the array.
            for (int i = 0; i < count; i++)
            {
                list[i].clear();
            }
            count = 0;
            Array.Resize(ref list, 0);
        }

        //에러코드 추가
        public void add_error(int port, int code, string text)
        {
            // Grows by one slot and stores a new entry carrying port, code and text at the old
            // count.
            Array.Resize(ref list, (count + 1));

            list[count++] = new PrilavelAccessError(port, code, text);

        }
    }

    /// <summary>
    /// Collects project ids for one equipment and sends them as one multi-project create request,
    /// using trace id 92.
    /// </summary>
    public class PrilavelS16F15Send : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Bundles everything callback_S16F15 needs, so it can travel through the native call as a
        /// single GC handle pointer.
        /// </summary>
        public struct TS16F15_attr_save
        {
            public PrilavelS16MultiPrjRsp rsp_info;
            public uint upara;
            /// <summary>
            /// Unmanaged buffer holding a TPRJ_ERR_INFO, passed to GemSendS16F15. It is freed
            /// either on send failure or at the end of the callback.
            /// </summary>
            public IntPtr erptr;
            public PrilavelCallback.callback_s16f15 callback;
        }

        public int count;
        /// <summary>
        /// Equipment id passed to every native call this class makes; it defaults to 0.
        /// </summary>
        public int eqid = 0;
        /// <summary>
        /// Ids accepted by add_id, in the order they were added. Only the first count entries are
        /// used.
        /// </summary>
        public string[] id_list;


        public PrilavelS16F15Send()
        {
            new_up();
        }

        public PrilavelS16F15Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        ~PrilavelS16F15Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(92, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(92, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(92, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(92);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(92, ref nc, ref dc, ref fc);
        }
        public void clear()
        {
            // Empties the id list but leaves eqid unchanged.
            count = 0;
            Array.Resize(ref this.id_list, 0);
        }

        public int add_id(string prjid)
        {
            int prjtype = 0;
            // Checks that the id is known to the equipment before storing it. A negative result is
            // returned as-is and the id is not added. prjtype is not used afterwards.
            int rtn = prilavel_api.GemGetPrjIdIndex(eqid, prjid, ref prjtype);
            if (rtn < 0) return rtn;

            Array.Resize(ref this.id_list, (this.count + 1));
            this.id_list[this.count++] = prjid;
            return 0;
        }

        /// <summary>
        /// Same as send_S16F15.
        /// </summary>
        public int send(ref PrilavelS16MultiPrjRsp rsp_info, PrilavelCallback.callback_s16f15 callback, uint upara)
        {
            return send_S16F15(ref rsp_info, callback, upara);
        }

        // send add multi project create request by id list
        public int send_S16F15(ref PrilavelS16MultiPrjRsp rsp_info, PrilavelCallback.callback_s16f15 callback, uint upara)
        {
            // Cleared first, so the caller never sees stale data, even when the build fails.
            rsp_info.clear();

            int rtn = 0;
            TPRJ_LIST prj_list = new TPRJ_LIST();
            // Sizes the native list for count items before any are added.
            prilavel_lib.PrilavelInitTPRJ_LIST(ref prj_list, count);
            for (int i = 0; i < count; i++)
            {
                TPRJ_INFO prj_item = new TPRJ_INFO();
                // Fetches each project's info by id. Any negative result stops the loop and leaves
                // rtn negative for the check below.
                rtn = prilavel_api.GemGetPrjInfo(eqid, this.id_list[i], ref prj_item);
                if (rtn < 0)
                {
                    break;
                }
                rtn = prilavel_lib.PrilavelAddTPRJ_LIST(ref prj_list, ref prj_item);
                // The item is freed right after the add attempt, whether the add succeeded or not.
                prilavel_lib.PrilavelFreeTPRJ_INFO(ref prj_item);
                if (rtn < 0)
                {
                    break;
                }
            }
            // Any build failure frees the partial list and returns -1, so the native error code is
            // not passed back.
            if (rtn < 0)
            {
                prilavel_lib.PrilavelFreeTPRJ_LIST(ref prj_list);
                return -1;
            }

            TS16F15_attr_save attr_save = new TS16F15_attr_save();
            attr_save.callback = callback;
            attr_save.upara = upara;
            attr_save.rsp_info = rsp_info;

            TPRJ_ERR_INFO prj_err_info = new TPRJ_ERR_INFO();
            // Allocates unmanaged memory the size of TPRJ_ERR_INFO and writes an empty structure
            // into it.
            attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(prj_err_info));
            Marshal.StructureToPtr(prj_err_info, attr_save.erptr, false);
            // attr_save carries managed references (rsp_info, callback) through a GC handle so
            // the callback can recover them; the native side gets only attrptr.
            IntPtr attrptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            // The project list is freed as soon as the send call returns, whatever the result.
            rtn = prilavel_api.GemSendS16F15(eqid, ref prj_list, attr_save.erptr, cback_s16f15, attrptr);
            prilavel_lib.PrilavelFreeTPRJ_LIST(ref prj_list);

            // On failure, the buffer and the GC handle are released here. On success,
            // callback_S16F15 releases them once it finishes.
            if (rtn < 0)
            {
                Marshal.FreeCoTaskMem(attr_save.erptr);
                GCHandle.FromIntPtr(attrptr).Free();
            }

            return rtn;
        }

        /// <summary>
        /// Held in a static field, so the delegate stays reachable while the native side keeps its
        /// function pointer.
        /// </summary>
        private static prilavel_api.CallbackS16F15Ptr cback_s16f15 = new prilavel_api.CallbackS16F15Ptr(callback_S16F15);
        private static int callback_S16F15(int eqid, int end_status, ref TPRJ_ERR_INFO einfo, IntPtr save_ptr)
        {
            // Recovers the bundle stored by send_S16F15; the struct is unboxed as a copy.
            TS16F15_attr_save attr_save = (TS16F15_attr_save)GCHandle.FromIntPtr(save_ptr).Target;


            // The reply is filled only for a non-negative end_status. Otherwise the user callback
            // still runs, with the reply left as cleared before sending.
            if (end_status >= 0)
            {
                attr_save.rsp_info.set_acka(einfo.acka);
                IntPtr[] ar_prj_id = null;
                // prj_list is a native array of pointers to ANSI strings. It is copied into an
                // IntPtr array, and each pointer is turned into a managed string.
                if (einfo.prj_count > 0)    //success prj id list
                {
                    ar_prj_id = new IntPtr[einfo.prj_count];
                    Marshal.Copy(einfo.prj_list, ar_prj_id, 0, einfo.prj_count);
                    for (int i = 0; i < einfo.prj_count; i++)
                    {
                        attr_save.rsp_info.add_prjid(Marshal.PtrToStringAnsi(ar_prj_id[i]));
                    }
                }

                int ec = einfo.err_count;
                // Sets the error count first, then copy_err_list fills err_list with ec entries
                // from the native list.
                attr_save.rsp_info.set_err_count(ec);
                PrilavelObjError.copy_err_list(einfo.err_list, ref attr_save.rsp_info.err_list, ec);
                // Released only after the ids and errors have been copied into managed objects.
                prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref einfo);
            }

            // Runs for both success and failure, passing upara back to the caller unchanged.
            attr_save.callback(eqid, end_status, ref attr_save.rsp_info, attr_save.upara);

            // Releases the error buffer and the handle after the user callback, so the bundle
            // stays valid throughout that call.
            Marshal.FreeCoTaskMem(attr_save.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        //synchronous function
        public int send_wait(ref PrilavelS16MultiPrjRsp rsp_info)
        {
            // Builds the list the same way as send_S16F15. With a null callback and no save
            // pointer, the result is read from einfo once the call returns.
            rsp_info.clear();

            int rtn = 0;
            TPRJ_LIST prj_list = new TPRJ_LIST();
            prilavel_lib.PrilavelInitTPRJ_LIST(ref prj_list, count);
            for (int i = 0; i < count; i++)
            {
                TPRJ_INFO prj_item = new TPRJ_INFO();
                rtn = prilavel_api.GemGetPrjInfo(eqid, this.id_list[i], ref prj_item);
                if (rtn < 0)
                {
                    break;
                }
                rtn = prilavel_lib.PrilavelAddTPRJ_LIST(ref prj_list, ref prj_item);
                prilavel_lib.PrilavelFreeTPRJ_INFO(ref prj_item);
                if (rtn < 0)
                {
                    break;
                }
            }
            if (rtn < 0)
            {
                prilavel_lib.PrilavelFreeTPRJ_LIST(ref prj_list);
                return -1;
            }

            TPRJ_ERR_INFO einfo = new TPRJ_ERR_INFO();
            rtn = prilavel_api.GemSendS16F15(eqid, ref prj_list, ref einfo, null, IntPtr.Zero);
            prilavel_lib.PrilavelFreeTPRJ_LIST(ref prj_list);

            // A send failure returns the native code directly, unlike a build failure, which
            // returns -1.
            if (rtn < 0)
            {
                return rtn;
            }

            // Copies the ack, the accepted ids and the errors in the same order the callback path
            // uses, then frees the native info.
            rsp_info.set_acka(einfo.acka);
            if (einfo.prj_count > 0)    //success prj id list
            {
                IntPtr[] ar_prj_id = new IntPtr[einfo.prj_count];
                Marshal.Copy(einfo.prj_list, ar_prj_id, 0, einfo.prj_count);
                for (int i = 0; i < einfo.prj_count; i++)
                {
                    rsp_info.add_prjid(Marshal.PtrToStringAnsi(ar_prj_id[i]));
                }
            }

            int ec = einfo.err_count;
            rsp_info.set_err_count(ec);
            PrilavelObjError.copy_err_list(einfo.err_list, ref rsp_info.err_list, ec);
            prilavel_lib.PrilavelFreeTPRJ_ERR_INFO(ref einfo);

            return rtn;
        }

    }

    // S15 result
    public class PrilavelS15Rsp : IDisposable
    {
        /// <summary>
        /// Recipe reply holding rmack, rmspace, rcpstate, rcpver and an error list, using trace id
        /// 89.
        /// </summary>
        private bool disposed = false;

        public int rmack = 0;
        public uint rmspace = 0;
        public int rcpstate = 0;
        public string rcpver = "";
        public int count;
        public PrilavelObjError[] list;

        public PrilavelS15Rsp()
        {
            new_up();
        }

        public PrilavelS15Rsp(int ack)
        {
            this.rmack = ack;
            new_up();
        }

        ~PrilavelS15Rsp()
        {
            Dispose();
            PrilavelDebug.OutLogN(89, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                // Disposes each entry and resets count, but keeps the array and the recipe fields.
                for (int i = 0; i < count; i++)
                {
                    list[i].Dispose();
                }
                count = 0;

                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(89, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(89, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(89);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(89, ref nc, ref dc, ref fc);
        }

        //리세트
        public void clear()
        {
            for (int i = 0; i < count; i++)
            {
                list[i].free();
            }
            // Frees entries and empties the list; rmack, rmspace, rcpstate and rcpver keep their
            // values.
            Array.Resize(ref list, 0);
            count = 0;
        }

        //에러코드 개수 설정
        public void set_count(int count)
        {
            this.count = count;
            // Replaces list with count empty slots that must be filled before clear or Dispose
            // walks them.
            list = new PrilavelObjError[this.count];
        }

        //에러코드 추가
        public void add_error(int code, string text)
        {
            Array.Resize(ref list, (this.count + 1));
            // Grows by one slot; the new error goes at index count, then count increases.
            list[this.count++] = new PrilavelObjError(code, text);

        }

        //rcp 관련 정보 설정
        public void set_space(uint space)
        {
            this.rmspace = space;

        }
        /// <summary>
        /// Sets state and version together; neither value is checked.
        /// </summary>
        public void set_state_version(int state, string version)
        {
            rcpstate = state;
            rcpver = version;

        }
    }

    // rcpsecnm
    public class PrilavelRcpSECNM : IDisposable
    {
        /// <summary>
        /// Attributes of this section, with attr_count as the number of valid entries.
        /// </summary>
        public PrilavelObjPara[] attr_list;
        public string secnm = "";
        private bool disposed = false;

        /// <summary>
        /// Trace id 60 is used for this class; attr_count is what add_attr, clear and Dispose rely
        /// on.
        /// </summary>
        public int attr_count = 0;

        public PrilavelRcpSECNM()
        {
            new_up();
        }

        public PrilavelRcpSECNM(string rcpsecnm)
        {
            this.secnm = rcpsecnm;
            new_up();
        }

        ~PrilavelRcpSECNM()
        {
            Dispose();
            PrilavelDebug.OutLogN(60, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                // Disposes each attribute, then empties the array so nothing is visited twice.
                for (int i = 0; i < attr_count; i++)
                {
                    attr_list[i].Dispose();
                }
                attr_count = 0;

                Array.Resize(ref attr_list, 0);

                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(60, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(60, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(60);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(60, ref nc, ref dc, ref fc);
        }

        public void clear()
        {
            for (int i = 0; i < attr_count; i++)
            {
                // Calls free on each attribute rather than Dispose, so the section object remains
                // usable.
                attr_list[i].free();
            }
            attr_count = 0;
            Array.Resize(ref attr_list, 0);
        }

        public void add_attr(string name, int fmt, int size, IntPtr value)
        {
            Array.Resize(ref attr_list, (attr_count + 1));
            // Passes the value pointer straight to the new PrilavelObjPara, together with its
            // name, format and size.
            attr_list[attr_count++] = new PrilavelObjPara(name, fmt, size, value);
        }
    }

    // rcpsecnm
    public class PrilavelRcpS15F18Rsp : IDisposable
    {
        /// <summary>
        /// Recipe reply with an optional main section, a list of further sections, an error list
        /// and the recipe body, using trace id 59.
        /// </summary>
        private bool disposed = false;

        public PrilavelRcpSECNM m_secnm;
        public PrilavelRcpSECNM[] secnm_list;
        public PrilavelObjError[] err_list;
        public string rcpbody;

        /// <summary>
        /// Must be between 1 and 3; set_init_info rejects anything else.
        /// </summary>
        public int q_count;
        public int s_count = 0;
        /// <summary>
        /// 1 once set_m_secnm has run, and 0 after construction or clear. add_m_secnm_attr relies
        /// on it.
        /// </summary>
        public int r_count;
        public int rmack = 0;
        public int err_count = 0;

        public PrilavelRcpS15F18Rsp()
        {
            new_up();
        }

        ~PrilavelRcpS15F18Rsp()
        {
            Dispose();
            PrilavelDebug.OutLogN(59, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                // Disposes the main section if one is set, then each listed section.
                if (m_secnm != null) m_secnm.Dispose();

                for (int i = 0; i < s_count; i++)
                {
                    secnm_list[i].Dispose();
                }

                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(59, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(59, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(59);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(59, ref nc, ref dc, ref fc);
        }

        //리세트
        public void clear()
        {
            // Clears the main section's attributes and resets r_count to 0. add_m_secnm_attr then
            // refuses until set_m_secnm runs again.
            if (m_secnm != null) m_secnm.clear();

            for (int i = 0; i < s_count; i++)
            {
                secnm_list[i].clear();
            }
            q_count = 0;
            r_count = 0;
            s_count = 0;
            Array.Resize(ref secnm_list, 0);
            err_count = 0;
            Array.Resize(ref err_list, 0);
            rcpbody = "";
            rmack = 0;
        }

        public int set_init_info(int q_count, string rcpbody, int rmack)
        {
            // Example: q_count 4 returns -1, and the body and rmack are left unchanged.
            if (q_count < 1 || q_count > 3) return -1;

            this.q_count = q_count;
            this.rcpbody = rcpbody;
            this.rmack = rmack;
            return 0;
        }

        public void set_m_secnm(string secname)
        {
            // Marks the main section as present and replaces any previous one with a new, empty
            // section.
            r_count = 1;
            m_secnm = new PrilavelRcpSECNM(secname);
        }

        public int add_m_secnm_attr(string name, int fmt, int size, IntPtr value)
        {
            // Requires set_m_secnm first and allows at most two attributes. Example: a third add
            // returns -1.
            if (this.r_count == 0) return -1;
            if (2 <= m_secnm.attr_count) return -1;

            m_secnm.add_attr(name, fmt, size, value);
            return 0;
        }

        //recnm
        public void add_secnm(string secname)
        {
            // Sections are appended in order; their position is the order index used by
            // add_secnm_attr.
            Array.Resize(ref secnm_list, (s_count + 1));
            secnm_list[s_count++] = new PrilavelRcpSECNM(secname);
        }

        //recnm attri
        public int add_secnm_attr(int order, string name, int fmt, int size, IntPtr value)
        {
            // order is zero-based. Any order equal to or past s_count returns -1 without adding
            // anything.
            if (order >= s_count) return -1;

            secnm_list[order].add_attr(name, fmt, size, value);
            return 0;
        }

        //에러코드 추가
        public void add_err(int errcode, string errtext)
        {
            // Grows err_list by one slot, stores the new error at err_count, then increases
            // err_count.
            Array.Resize(ref err_list, (err_count + 1));
            err_list[err_count++] = new PrilavelObjError(errcode, errtext);

        }

        public void add_err(int errcode, IntPtr errtext)
        {
            // Reads the ANSI text at the pointer into a managed string, then passes it to the
            // string overload.
            add_err(errcode, Marshal.PtrToStringAnsi(errtext));
        }
    }
}
