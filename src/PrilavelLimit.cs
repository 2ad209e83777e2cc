/*
 * Reads, writes and deletes limit settings for a variable, addressed by eqid and vid, through
 * native Gem calls, and watches limit events on a background thread per eqid. PrilavelLimit keeps
 * limit ids with upper and lower bounds in unmanaged memory. set_prepare packs them into a
 * TLIMIT_INFO for GemSetVLimit, and get_info unpacks what GemGetVLimit returns. PrilavelLimitList
 * sends several variables in one GemSetMultiVLimit call and decodes an S2F45 message into copies.
 * The response classes hold per-variable acknowledgements, and the S2F48 list holds returned limit
 * sets. The static monitor arrays have eight slots, indexed directly by eqid.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace ObdeLia
{
    /// <summary>
    /// Instance members describe one variable's limits. The static arrays, shared by all instances,
    /// hold per-eqid monitor state, so the monitor methods need an eqid from 0 to 7.
    /// </summary>
    public class PrilavelLimit : IDisposable
    {
        //1 info
        private static PrilavelCallback.PrilavelLimitEventHandle[] ev_handler = new PrilavelCallback.PrilavelLimitEventHandle[8];
        private static Thread[] thread = new Thread[8];
        /// <summary>
        /// Set to 1 when a monitor thread is started and back to 0 when it exits. While it is set,
        /// start_event_monitor returns at once, so a second start does nothing.
        /// </summary>
        private static int[] monitor_activated = new int[8];
        /// <summary>
        /// Loop flag of the monitor thread. The thread sets it true once its event is registered,
        /// and stop_event_monitor clears it to end the loop.
        /// </summary>
        private static bool[] activated = new bool[8];

        private static IntPtr[] evt_handle = new IntPtr[8];          // event handle for waiting limit events

        //2 init
        public int eqid = 0;
        public uint vid = 0;
        public string name = "";
        public int format = 0;
        /// <summary>
        /// init resets it to 1, and PrilavelLimitList.prepare passes it to PrilavelInitTLIMIT_INFO,
        /// while set_prepare always passes 1.
        /// </summary>
        public int size = 1;
        /// <summary>
        /// get_info sets it true when a read returned at least one limit and false when the read
        /// failed.
        /// </summary>
        public bool valid = false;
        /// <summary>
        /// Number of limits. add_limitid grows id_list, upper_db and lower_db together, so index i
        /// in each array describes the same limit.
        /// </summary>
        public int count = 0;
        public int[] id_list = null;
        public IntPtr[] upper_db = null;
        public IntPtr[] lower_db = null;
        /// <summary>
        /// Overall minimum and maximum set by set_min_max; set_prepare does not pack them.
        /// </summary>
        public IntPtr limit_min = IntPtr.Zero;
        public IntPtr limit_max = IntPtr.Zero;
        public string units = null;
        private bool disposed = false;

        //4 constructor
        public PrilavelLimit()
        {
            new_up();
        }
        /// <summary>
        /// With this constructor eqid is still 0 when init_set looks up the variable's format and
        /// name.
        /// </summary>
        public PrilavelLimit(uint vid)
        {
            init_set(vid);
            new_up();
        }
        public PrilavelLimit(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }
        /// <summary>
        /// eqid is stored before init_set so GemGetVInfo receives it.
        /// </summary>
        public PrilavelLimit(int eqid, uint vid)
        {
            this.eqid = eqid;
            init_set(vid);
            new_up();
        }

        //5 destructor
        ~PrilavelLimit()
        {
            Dispose();
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_INFO_CLASS, PrilavelEnum.TRACE_ACTION.DESTRUCTOR);
        }

        //6 method
        public void Dispose()
        {
            if (!disposed)
            {
                free();
                // 現在のクラスに対する、GCのファイナライズの呼び出しを抑制します。
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_INFO_CLASS, PrilavelEnum.TRACE_ACTION.DISPOSE);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_INFO_CLASS, PrilavelEnum.TRACE_ACTION.CONSTRUCTOR);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(PrilavelEnum.TRACE_NO.LIMIT_INFO_CLASS);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(PrilavelEnum.TRACE_NO.LIMIT_INFO_CLASS, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Frees each stored upper and lower bound and the min and max values, zeroing each pointer
        /// after freeing it so a later free skips it, then sets count to 0.
        /// </summary>
        private void free()
        {
            for (int i = 0; i < count; i++)
            {
                if (upper_db[i] != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(upper_db[i]);
                    upper_db[i] = IntPtr.Zero;
                }

                if (lower_db[i] != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(lower_db[i]);
                    lower_db[i] = IntPtr.Zero;
                }
            }

            if (limit_min != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(limit_min);
                limit_min = IntPtr.Zero;
            }

            if (limit_max != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(limit_max);
                limit_max = IntPtr.Zero;
            }
            count = 0;
            Array.Resize(ref id_list, 0);
            Array.Resize(ref upper_db, 0);
            Array.Resize(ref upper_db, 0);
        }

        public void clear()
        {
            free();
        }

        /// <summary>
        /// Frees all limits and returns vid, format and size to their start values, so set_id and
        /// get begin from an empty object.
        /// </summary>
        private void init()
        {
            free();
            vid = 0;
            format = PrilavelEnum.DATA_FORMAT.L_ASCII;
            size = 1;
        }

        /// <summary>
        /// Resets the object and reloads format and name for vid. Returns -1 when GemGetVInfo
        /// fails, in which case vid is set but format stays L_ASCII.
        /// </summary>
        public int set_id(uint vid)
        {
            init();

            if (init_set(vid) < 0) return -1;
            return 0;
        }

        /// <summary>
        /// Queries the variable's format and name and frees the native TV_INFO afterwards. Returns
        /// GemGetVInfo's negative result on failure, before format or name is changed.
        /// </summary>
        private int init_set(uint vid)
        {
            TV_INFO vinfo = new TV_INFO();

            this.vid = vid;
            int rtn = prilavel_api.GemGetVInfo(eqid, vid, ref vinfo);
            if (rtn < 0) return rtn;

            format = vinfo.format;
            name = Marshal.PtrToStringAnsi(vinfo.name);
            prilavel_lib.PrilavelFreeTV_INFO(ref vinfo);
            return 0;
        }

        /// <summary>
        /// Appends one limit. Both bounds are converted with the current format and a count of 1,
        /// so format must already be right; init_set, get_info and decode set it first.
        /// </summary>
        public void add_limitid(int limitid, IntPtr upper, IntPtr lower)
        {
            Array.Resize(ref id_list, count + 1);
            Array.Resize(ref upper_db, count + 1);
            Array.Resize(ref lower_db, count + 1);

            int i = count;
            id_list[i] = limitid;
            upper_db[i] = PrilavelLib.PtrToFormatData(upper, format, 1);
            lower_db[i] = PrilavelLib.PtrToFormatData(lower, format, 1);
            count++;
        }

        public void set_min_max(IntPtr min, IntPtr max)
        {
            limit_min = PrilavelLib.PtrToFormatData(min, format, 1);
            limit_max = PrilavelLib.PtrToFormatData(max, format, 1);
        }

        /// <summary>
        /// Packs the limits and sends them with GemSetVLimit. set_prepare frees info itself when it
        /// fails, so this method frees info only after the send. Returns -2 when there are no
        /// limits, -3 when a limit could not be packed, L_GEM_FUNCTION_ERR when the send fails, and
        /// otherwise the send's result.
        /// </summary>
        public int set()
        {
            TLIMIT_INFO info = new TLIMIT_INFO();

            int rt = set_prepare(ref info);    // make info struct
            if (rt < 0) return rt;
            rt = prilavel_api.GemSetVLimit(eqid, vid, ref info);

            if (rt < 0) rt = PrilavelEnum.PRILAVEL_ERR.L_GEM_FUNCTION_ERR;
            prilavel_lib.PrilavelFreeTLIMIT_INFO(ref info);
            return rt;
        }
        /// <summary>
        /// Builds info for vid with item count 1 and room for count limits, adding them in order.
        /// On the first failed put it stops, frees info and returns -3. With count 0 it returns -2
        /// without touching info. On success the caller owns info and must release it with
        /// PrilavelFreeTLIMIT_INFO.
        /// </summary>
        public int set_prepare(ref TLIMIT_INFO info)
        {
            if (count == 0) return -2;
            int rtn = 0;

            prilavel_lib.PrilavelInitTLIMIT_INFO(ref info, vid, format, 1, count);
            for (int i = 0; i < count; i++)
            {
                rtn = prilavel_lib.PrilavelPutTLIMIT_INFO(
                        ref info,
                        id_list[i],
                        upper_db[i],
                        lower_db[i]);

                if (rtn < 0)
                {
                    rtn = -3;
                    break;
                }
            }

            if (rtn < 0)
            {
                prilavel_lib.PrilavelFreeTLIMIT_INFO(ref info);
            }
            return rtn;
        }
        /// <summary>
        /// Re-reads the limits of the current vid.
        /// </summary>
        public int get()
        {
            return get(vid);
        }

        /// <summary>
        /// Resets the object, loads format and name, then reads the limits. Returns -1 if either
        /// lookup fails.
        /// </summary>
        public int get(uint vid)
        {
            init();
            this.vid = vid;
            if (init_set(vid) < 0) return -1;

            return get_info(vid);
        }

        /// <summary>
        /// Takes the format from the reply before copying each limit through add_limitid, so the
        /// bounds are converted in that format. valid becomes true only when at least one limit
        /// came back; with none, it keeps its earlier value.
        /// </summary>
        private int get_info(uint vid)
        {
            TLIMIT_INFO info = new TLIMIT_INFO();

            // A failed query returns before PrilavelFreeTLIMIT_INFO, so info is only freed after a
            // successful call.
            int rtn = prilavel_api.GemGetVLimit(eqid, vid, ref info);
            if (rtn < 0)
            {
                valid = false;
                return -1;
            }
            format = info.format;
            int n_limit = info.limit_count;
            if (n_limit > 0)
            {
                IntPtr[] pLimitInfo = new IntPtr[n_limit];
                // limitid_list is an unmanaged array of n_limit pointers, each pointing to one
                // TLIMIT_ID_INFO.
                Marshal.Copy(info.limitid_list, pLimitInfo, 0, n_limit);
                for (int i = 0; i < n_limit; i++)
                {
                    TLIMIT_ID_INFO lid = (TLIMIT_ID_INFO)Marshal.PtrToStructure(pLimitInfo[i], typeof(TLIMIT_ID_INFO));
                    this.add_limitid((int)lid.limit_id, lid.upperdb, lid.lowerdb);
                }
                valid = true;
            }
            prilavel_lib.PrilavelFreeTLIMIT_INFO(ref info);
            return rtn;
        }

        /// <summary>
        /// Empties dst, reloads format and name for this vid through dst's own eqid, then
        /// overwrites them with this object's name, format and size, so the bounds are converted in
        /// the source format. Each bound goes through add_limitid or set_min_max, and dst stores
        /// and later frees their results.
        /// </summary>
        public void copy(ref PrilavelLimit dst)
        {
            dst.free();
            dst.init_set(vid);
            dst.name = this.name;
            dst.format = this.format;
            dst.size = this.size;

            for (int i = 0; i < count; i++)
            {
                dst.add_limitid(id_list[i], upper_db[i], lower_db[i]);
            }
            dst.set_min_max(this.limit_min, this.limit_max);
        }

        public int delete()
        {
            return delete(vid);
        }

        /// <summary>
        /// Returns GemDelVLimit's result unchanged.
        /// </summary>
        public int delete(uint vid)
        {
            return (prilavel_api.GemDelVLimit(eqid, vid));
        }

        /// <summary>
        /// Reads the loop flag for eqid. It turns true only after the thread has registered its
        /// event, so it can still read false right after start_event_monitor.
        /// </summary>
        public static bool get_event_monitor_state(int eqid)
        {
            bool ret = activated[eqid];
            return ret;
        }

        /// <summary>
        /// Stores the handler and starts a thread that runs MonitorThread for eqid.
        /// monitor_activated is set before the thread starts, so a second call returns at once;
        /// only the thread clears it, when it exits.
        /// </summary>
        public static void start_event_monitor(int eqid, PrilavelCallback.PrilavelLimitEventHandle handler)
        {
            if (monitor_activated[eqid] != 0) return;

            ev_handler[eqid] = handler;
            monitor_activated[eqid] = 1;
            // The thread gets its own eqid as its start parameter.
            thread[eqid] = new Thread(new ParameterizedThreadStart(MonitorThread));
            thread[eqid].Start(eqid);
        }

        /// <summary>
        /// Only clears the loop flag. The thread sees it after its current wait of at most 10 ms,
        /// then closes its event and clears monitor_activated.
        /// </summary>
        public static void stop_event_monitor(int eqid)
        {
            activated[eqid] = false;
        }

        /// <summary>
        /// Creates a manual-reset event in the non-signaled state, registers it with
        /// GemSetupVLimitEventList, and then polls it with a 10 ms timeout. After each signaled
        /// wait it reads the event list, and when GemGetVLimitEventList returns a positive value it
        /// calls the handler with eid, vid, value and dir.
        /// </summary>
        private static void MonitorThread(object eqid)
        {
            int rt = 0;
            uint stt;

            int eid = (int)eqid;
            TVLIMIT_EVENT_INFO vinfo = new TVLIMIT_EVENT_INFO();
            evt_handle[eid] = prilavel_lib.CreateEvent(0, true, false, IntPtr.Zero);
            prilavel_api.GemSetupVLimitEventList(eid, evt_handle[eid]);
            activated[eid] = true;

            try
            {
                while (activated[eid])
                {
                    if (monitor_activated[eid] == 1)
                    {
                        stt = prilavel_lib.WaitForSingleObject(evt_handle[eid], 10);
                        // A timeout or failed wait goes back to the loop test, which is where a
                        // stop request is noticed.
                        if (stt != (uint)PrilavelEnum.WIN_API_ERR_CODE.WAIT_OBJECT_0) continue;

                        rt = prilavel_api.GemGetVLimitEventList(eid, ref vinfo);
                        if (rt > 0)
                        {
                            ev_handler[eid](eid, vinfo.vid, vinfo.value, vinfo.dir);
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }

            // Cleanup runs after a normal stop or an aborted thread. Clearing monitor_activated
            // lets start_event_monitor start a new thread for this eqid.
            monitor_activated[eid] = 0;
            prilavel_lib.CloseHandle(evt_handle[eid]);
        }
    }

    /// <summary>
    /// Collects limit objects for several variables, either to send in one GemSetMultiVLimit call
    /// or to hold a decoded S2F45.
    /// </summary>
    public class PrilavelLimitList : IDisposable
    {
        //2 init
        public int eqid = 0;
        public int count = 0;
        public PrilavelLimit[] list = null;
        private bool disposed = false;

        //4 constructor
        public PrilavelLimitList()
        {
            new_up();
        }
        public PrilavelLimitList(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        //5 destructor
        ~PrilavelLimitList()
        {
            Dispose();
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_INFO_LIST_CLASS, PrilavelEnum.TRACE_ACTION.DESTRUCTOR);
        }

        //6 method
        public void Dispose()
        {
            if (!disposed)
            {
                for (int i = 0; i < count; i++)
                    list[i].Dispose();
                count = 0;
                // 現在のクラスに対する、GCのファイナライズの呼び出しを抑制します。
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_INFO_LIST_CLASS, PrilavelEnum.TRACE_ACTION.DISPOSE);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_INFO_LIST_CLASS, PrilavelEnum.TRACE_ACTION.CONSTRUCTOR);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(PrilavelEnum.TRACE_NO.LIMIT_INFO_LIST_CLASS);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(PrilavelEnum.TRACE_NO.LIMIT_INFO_LIST_CLASS, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Empties each element but keeps the array; clear then drops the elements.
        /// </summary>
        private void free()
        {
            for (int i = 0; i < count; i++)
                list[i].clear();
        }

        public void clear()
        {
            free();
            count = 0;
            Array.Resize(ref this.list, 0);
        }

        /// <summary>
        /// Stores a deep copy, so the caller keeps ownership of info. An entry without limits keeps
        /// its vid, which asks the other end to clear that variable's limits. The new element uses
        /// this list's eqid.
        /// </summary>
        public void add_limit(ref PrilavelLimit info)
        {
            Array.Resize(ref list, count + 1);
            list[count] = new PrilavelLimit(eqid);
            info.copy(ref list[count]);

            count++;
        }

        /// <summary>
        /// Builds the multi-variable structure and sends it. The structure is sent and freed only
        /// when prepare returns 0, and the send's result is returned.
        /// </summary>
        public int set()
        {
            TLIMIT_LIST info = new TLIMIT_LIST();

            int rt = prepare(ref info);
            if (rt == 0)
            {
                rt = prilavel_api.GemSetMultiVLimit(eqid, ref info);
                prilavel_lib.PrilavelFreeTLIMIT_LIST(ref info);
            }
            return rt;
        }

        /// <summary>
        /// Initialises info for count variables. For each element it builds a TLIMIT_INFO with its
        /// vid, format, size and limits, appends it with PrilavelAddTLIMIT_LIST, and frees the
        /// temporary. Returns 0.
        /// </summary>
        private int prepare(ref TLIMIT_LIST info)
        {
            prilavel_lib.PrilavelInitTLIMIT_LIST(ref info, count);
            int rt = 0;
            for (int i = 0; i < count; i++)
            {
                TLIMIT_INFO vinfo = new TLIMIT_INFO();

                prilavel_lib.PrilavelInitTLIMIT_INFO(
                        ref vinfo,
                        list[i].vid,
                        list[i].format,
                        list[i].size,
                        list[i].count);

                for (int j = 0; j < list[i].count; j++)
                {
                    rt = prilavel_lib.PrilavelPutTLIMIT_INFO(
                            ref vinfo,
                            list[i].id_list[j],
                            list[i].upper_db[j],
                            list[i].lower_db[j]);
                }

                rt = prilavel_lib.PrilavelAddTLIMIT_LIST(ref info, ref vinfo);
                prilavel_lib.PrilavelFreeTLIMIT_INFO(ref vinfo);
            }
            return 0;
        }

        /// <summary>
        /// Fills the list from a received S2F45 message, in place of the elements it held.
        /// Returns -1 if decoding fails.
        /// </summary>
        public int decode(ref DSHMSG smsg)
        {
            clear();
            TLIMIT_LIST info = new TLIMIT_LIST();

            // A decode failure returns -1 after the list has already been cleared.
            if (prilavel_lib.PrilavelDecodeS2F45(ref smsg, ref info) < 0) return -1;

            int vid_count = info.vid_count;
            if (vid_count > 0)
            {
                IntPtr[] pVInfo = new IntPtr[vid_count];
                // limit_list is an unmanaged array of vid_count pointers, each pointing to a
                // TLIMIT_INFO.
                Marshal.Copy(info.limit_list, pVInfo, 0, vid_count);
                for (int i = 0; i < vid_count; i++)
                {
                    TLIMIT_INFO tv = (TLIMIT_INFO)Marshal.PtrToStructure(pVInfo[i], typeof(TLIMIT_INFO));
                    // This constructor loads the variable's format and name through GemGetVInfo
                    // for this list's eqid.
                    PrilavelLimit limit = new PrilavelLimit(eqid, tv.vid);

                    int n_limit = tv.limit_count;
                    if (n_limit > 0)
                    {
                        // The bounds are read in the format the message holds, as get_info does.
                        limit.format = tv.format;
                        IntPtr[] pLimitInfo = new IntPtr[n_limit];
                        Marshal.Copy(tv.limitid_list, pLimitInfo, 0, n_limit);
                        for (int j = 0; j < n_limit; j++)
                        {
                            TLIMIT_ID_INFO lid = (TLIMIT_ID_INFO)Marshal.PtrToStructure(pLimitInfo[j], typeof(TLIMIT_ID_INFO));
                            limit.add_limitid((int)lid.limit_id, lid.upperdb, lid.lowerdb);
                        }
                    }
                    // add_limit stores a copy of limit. The decoded structure is freed after every
                    // entry has been copied.
                    add_limit(ref limit);
                }
            }

            prilavel_lib.PrilavelFreeTLIMIT_LIST(ref info);
            return 0;
        }
    }

    /// <summary>
    /// One variable's response: lvack plus the parallel limit_id and limitack arrays.
    /// </summary>
    public class PrilavelLimitRsp : IDisposable
    {
        //2 init
        public uint vid = 0;           // GEM Variable ID
        public int lvack = 0;
        public int count = 0;
        public int[] limit_id = null;
        public int[] limitack = null;
        private bool disposed = false;

        //4 constructor
        public PrilavelLimitRsp()
        {
            new_up();
        }
        /// <summary>
        /// clear gives both arrays length 0 instead of null.
        /// </summary>
        public PrilavelLimitRsp(uint vid, int lvack)
        {
            this.vid = vid;
            this.lvack = lvack;
            clear();
            new_up();
        }

        //5 destructor
        ~PrilavelLimitRsp()
        {
            Dispose();
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_CLASS, PrilavelEnum.TRACE_ACTION.DESTRUCTOR);
        }

        //6 method
        public void Dispose()
        {
            if (!disposed)
            {
                clear();
                // 現在のクラスに対する、GCのファイナライズの呼び出しを抑制します。
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_CLASS, PrilavelEnum.TRACE_ACTION.DISPOSE);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_CLASS, PrilavelEnum.TRACE_ACTION.CONSTRUCTOR);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_CLASS);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_CLASS, ref nc, ref dc, ref fc);
        }

        public void clear()
        {
            this.count = 0;
            Array.Resize(ref limit_id, 0);
            Array.Resize(ref limitack, 0);
        }

        /// <summary>
        /// Appends one id/ack pair, growing both arrays together so index i of each belongs to the
        /// same limit; after two calls both have length 2 and count is 2.
        /// </summary>
        public void add_id_ack(int id, int ack)
        {
            Array.Resize(ref limit_id, count + 1);
            Array.Resize(ref limitack, count + 1);

            this.limit_id[count] = id;
            this.limitack[count] = ack;
            count++;
        }
    }

    /// <summary>
    /// Holds vlaack and one PrilavelLimitRsp per variable, each built by add_limit_rsp.
    /// </summary>
    public class PrilavelLimitRspList : IDisposable
    {
        //2 init
        public int eqid = 0;
        public int vlaack = 0;
        public int count = 0;
        public PrilavelLimitRsp[] list = null;
        private bool disposed = false;

        //4 constructor
        public PrilavelLimitRspList()
        {
            new_up();
        }
        public PrilavelLimitRspList(int vlaack)
        {
            this.vlaack = vlaack;
            new_up();
        }
        public PrilavelLimitRspList(int eqid, int vlaack)
        {
            this.eqid = eqid;
            this.vlaack = vlaack;
            new_up();
        }

        //5 destructor
        ~PrilavelLimitRspList()
        {
            Dispose();
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_LIST_CLASS, PrilavelEnum.TRACE_ACTION.DESTRUCTOR);
        }

        //6 method
        public void Dispose()
        {
            if (!disposed)
            {
                clear();
                // 現在のクラスに対する、GCのファイナライズの呼び出しを抑制します。
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_LIST_CLASS, PrilavelEnum.TRACE_ACTION.DISPOSE);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_LIST_CLASS, PrilavelEnum.TRACE_ACTION.CONSTRUCTOR);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_LIST_CLASS);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(PrilavelEnum.TRACE_NO.LIMIT_RESPONSE_LIST_CLASS, ref nc, ref dc, ref fc);
        }

        public void clear()
        {
            this.count = 0;
            Array.Resize(ref this.list, 0);
        }

        /// <summary>
        /// Builds a new response from rsp's vid and lvack and re-adds each id/ack pair, so the list
        /// shares no arrays with rsp.
        /// </summary>
        public void add_limit_rsp(ref PrilavelLimitRsp rsp)
        {
            int i;

            Array.Resize(ref this.list, count + 1);
            list[count] = new PrilavelLimitRsp(rsp.vid, rsp.lvack);
            for (i = 0; i < rsp.count; i++)
            {
                list[count].add_id_ack(rsp.limit_id[i], rsp.limitack[i]);
            }
            count++;
        }
    }

    /// <summary>
    /// Limit sets returned as the S2F48 reply, stored as full PrilavelLimit copies.
    /// </summary>
    public class PrilavelS2F48LimitRspList : IDisposable
    {
        //2 init
        public int eqid = 0;
        public int count = 0;
        public PrilavelLimit[] list = null;
        private bool disposed = false;

        //4 constructor
        public PrilavelS2F48LimitRspList()
        {
            new_up();
        }
        public PrilavelS2F48LimitRspList(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        //5 destructor
        ~PrilavelS2F48LimitRspList()
        {
            Dispose();
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.S2F48_LIMIT_RESPONSE_LIST_CLASS, PrilavelEnum.TRACE_ACTION.DESTRUCTOR);
        }

        //6 method
        public void Dispose()
        {
            if (!disposed)
            {
                for (int i = 0; i < count; i++)
                    list[i].Dispose();
                count = 0;
                // 現在のクラスに対する、GCのファイナライズの呼び出しを抑制します。
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.S2F48_LIMIT_RESPONSE_LIST_CLASS, PrilavelEnum.TRACE_ACTION.DISPOSE);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.S2F48_LIMIT_RESPONSE_LIST_CLASS, PrilavelEnum.TRACE_ACTION.CONSTRUCTOR);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(PrilavelEnum.TRACE_NO.S2F48_LIMIT_RESPONSE_LIST_CLASS);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(PrilavelEnum.TRACE_NO.S2F48_LIMIT_RESPONSE_LIST_CLASS, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Empties each element but keeps the array; clear then drops the elements.
        /// </summary>
        private void free()
        {
            for (int i = 0; i < count; i++)
                list[i].clear();
        }

        public void clear()
        {
            free();
            count = 0;
            Array.Resize(ref this.list, 0);
        }

        /// <summary>
        /// Appends a new limit made for info's eqid and vid, whose constructor loads that
        /// variable's format and name. When info holds limits, the new entry is filled from info
        /// through copy; otherwise it keeps only what the constructor loaded.
        /// </summary>
        public void add_info(ref PrilavelLimit info)
        {
            Array.Resize(ref list, count + 1);
            list[count] = new PrilavelLimit(info.eqid, info.vid);
            for (int i = 0; i < info.count; i++)
            {
                info.copy(ref list[count]);
            }
            count++;
        }
    }
}
