// 2008/11/20 Ver1.01
// 問題点： TLIMIT_RSP_LISTを構造体として扱うとバグが発生する。ポインタ型にするとバグなし。
// 2008/12/01 Ver1.02 安定するまでTLIMIT_RSP_LIST構造体をポインタ型にしてallocする。


using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Sends S2F47 (limit attribute request) for the vids in vid_list and fills a
    /// PrilavelS2F48LimitRspList from the reply.
    /// </summary>
    public class PrilavelS2F47Send : IDisposable
    {
        /// <summary>
        /// Number of valid entries in vid_list; add_vid and clear keep it equal to the array
        /// length.
        /// </summary>
        public int count;
        public uint[] vid_list;
        /// <summary>
        /// Equipment number given to GemSendS2F47; stays 0 unless set by the constructor.
        /// </summary>
        public int eqid = 0;

        /// <summary>
        /// This context is held through a GCHandle, so limit_rsp_list is the caller's own list and
        /// the callback fills it. erptr is the native response buffer.
        /// </summary>
        public struct TS2F47_attr_save
        {
            public PrilavelS2F48LimitRspList limit_rsp_list;
            public uint upara;
            public PrilavelCallback.callback_s2f47 callback;
            // ver1.02 アンマネージエリア用
            public IntPtr erptr;
        }

        /// <summary>
        /// Static so the delegate handed to native code stays reachable; shared by all instances.
        /// </summary>
        static prilavel_api.CallbackS2F47Ptr cback_s2f47 = new prilavel_api.CallbackS2F47Ptr(callback_S2F47);

        // 2008/11/20 
        public PrilavelS2F47Send()
        {
            new_up();
        }

        public PrilavelS2F47Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }
        ~PrilavelS2F47Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(126, -1);
        }

        /// <summary>
        /// Dispose also empties vid_list through clear.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                clear();
                System.GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(126, 0);
            }
        }

        bool disposed = false;

        private void new_up()
        {
            PrilavelDebug.OutLogN(126, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(126);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(126, ref nc, ref dc, ref fc);
        }

        // 2008/11/07 修正
        public void clear()
        {
            // Array.Resize to 0 yields an empty array even when vid_list is still null.
            count = 0;
            Array.Resize<uint>(ref vid_list, 0);
        }

        public void add_vid(uint vid)
        {
            // Grows the array by one element per call, so building a list of n vids copies it n
            // times.
            Array.Resize<uint>(ref vid_list, count + 1);
            vid_list[count++] = vid;
        }

        // 2008/11/07 追加
        private void set_vid_list(int count, uint[] vid_list)
        {
            // Copies the first count entries of the given array, which must hold at least that
            // many.
            this.count = count;

            this.vid_list = new uint[count];

            for (int i = 0; i < count; i++)
                this.vid_list[i] = vid_list[i];
        }

        // 2008/11/06 改定
        public int Send(ref PrilavelS2F48LimitRspList rsp_info, PrilavelCallback.callback_s2f47 callback, uint upara)
        {
            return send_s2f47(ref rsp_info, callback, upara);
        }
        public int send_s2f47(ref PrilavelS2F48LimitRspList rsp_info, PrilavelCallback.callback_s2f47 callback, uint upara)
        {
            // GCHandle.Alloc boxes this struct, so callback_S2F47 works on the boxed copy holding
            // the list reference, callback, upara and response buffer.
            TS2F47_attr_save ct = new TS2F47_attr_save();
            ct.callback = callback;
            ct.upara = upara;
            ct.limit_rsp_list = rsp_info;

            // ver 1.02
            TLIMIT_RSP_LIST limit_RESP_LIST_SEND = new TLIMIT_RSP_LIST();
            // The response area is a CoTaskMem block sized for TLIMIT_RSP_LIST and initialised
            // from a default instance; native code receives its address.
            ct.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(limit_RESP_LIST_SEND));
            Marshal.StructureToPtr(limit_RESP_LIST_SEND, ct.erptr, false);

            IntPtr ct_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(ct));

            // ver 1.02
            int ret = prilavel_api.GemSendS2F47(eqid, vid_list, count, ct.erptr, cback_s2f47, ct_ptr);

            // On failure both the response block and the handle are released here; on success
            // callback_S2F47 releases them.
            if (ret < 0)
            {
                Marshal.FreeCoTaskMem(ct.erptr);
                GCHandle.FromIntPtr(ct_ptr).Free();
            }
            return ret;
        }

        // 2008/11/18 引数変更
        private static int callback_S2F47(int eqid, int end_status, ref TLIMIT_RSP_LIST rsp_info, IntPtr save_ptr)
        {
            TS2F47_attr_save csv = (TS2F47_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            // Only an end status of 0 converts the response. The user callback runs either way and
            // receives the context's list, which is not filled on failure.
            if (end_status == 0)
            {
                setup_rsp_info(eqid, ref csv.limit_rsp_list, ref rsp_info);
            }

            csv.callback(eqid, end_status, ref csv.limit_rsp_list, csv.upara);

            // setup_rsp_info has already freed rsp_info.
            Marshal.FreeCoTaskMem(csv.erptr);

            // Freed last, after the user callback has finished with the context.
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        // 2008/11/17 関数名変更
        public int send_wait(ref PrilavelS2F48LimitRspList limit_rsp_list)
        {
            // Cleared first, so a failed send leaves an empty list.
            limit_rsp_list.clear();

            // 2008/11/17 Ver1.02対応 ver1.02 TLIMIT_RSP_LISTを構造体で扱うとバグる
            // PrilavelS2F47Send,PrilavelS2F48Rcv クラス修正
            TLIMIT_RSP_LIST einfo = new TLIMIT_RSP_LIST();

            // This overload takes the response structure by reference and has no callback, so the
            // call waits and fills einfo.
            int ret = ObdeLia.prilavel_api.GemSendS2F47(eqid, vid_list, count, ref einfo, null, IntPtr.Zero);

            // 2008/11/21　sample用abort原因
            if (ret == 0)
            {
                // Only a result of exactly 0 converts einfo and releases it through
                // setup_rsp_info.
                setup_rsp_info(eqid, ref limit_rsp_list, ref einfo);
            }

            return ret;
        }

        // 2008/11/18 関数名変更
        private static void setup_rsp_info(int eqid, ref PrilavelS2F48LimitRspList limit_rsp_list, ref TLIMIT_RSP_LIST einfo)
        {
            // ver1.02 構造体情報コピー開始
            limit_rsp_list.count = einfo.vid_count;
            // When vid_count is 0, only count changes and the list array is left as it was.
            if (einfo.vid_count > 0)
            {
                limit_rsp_list.list = new PrilavelLimit[einfo.vid_count];

                // einfo.limit_list is an array of vid_count pointers, each to a TLIMIT_RSP_INFO;
                // the pointers are copied into a managed array and read one by one.
                IntPtr[] list = new IntPtr[einfo.vid_count];
                // ver.1.02 コピー元ポインタ情報を直接参照すると不具合発生のため引数の参照を辞める
                Marshal.Copy(einfo.limit_list, list, 0, einfo.vid_count);
                for (int i = 0; i < einfo.vid_count; i++)
                {
                    // Each record is copied with PtrToStructure and its units string is read now,
                    // because the native list is released at the end of this method.
                    TLIMIT_RSP_INFO connected_limit_info = (TLIMIT_RSP_INFO)Marshal.PtrToStructure(list[i], typeof(TLIMIT_RSP_INFO));

                    // Each entry becomes a PrilavelLimit for its vid, carrying the record's units,
                    // format, size and min/max limits.
                    limit_rsp_list.list[i] = new PrilavelLimit(eqid, connected_limit_info.vid);
                    limit_rsp_list.list[i].units = Marshal.PtrToStringAnsi(connected_limit_info.units);
                    limit_rsp_list.list[i].format = connected_limit_info.format;
                    limit_rsp_list.list[i].size = connected_limit_info.asize;
                    limit_rsp_list.list[i].set_min_max(connected_limit_info.limit_min, connected_limit_info.limit_max);

                    // リミットID取得
                    if (connected_limit_info.limit_count > 0)
                    {
                        // ver.1.02 以下2関数不具合。
                        // これで解決
                        IntPtr[] newlist = new IntPtr[connected_limit_info.limit_count];
                        // limitid_list is likewise an array of pointers, one TLIMIT_ID_INFO per
                        // limit. Example: a vid with limit_count 3 gets three add_limitid calls,
                        // each with that limit's id, upperdb and lowerdb.
                        Marshal.Copy(connected_limit_info.limitid_list, newlist, 0, connected_limit_info.limit_count);

                        for (int j = 0; j < connected_limit_info.limit_count; j++)
                        {
                            TLIMIT_ID_INFO li = (TLIMIT_ID_INFO)Marshal.PtrToStructure(newlist[j], typeof(TLIMIT_ID_INFO));
                            limit_rsp_list.list[i].add_limitid((int)li.limit_id, li.upperdb, li.lowerdb);
                        }
                    }
                }

            }

            // レスポンス情報クリア
            prilavel_lib.PrilavelFreeTLIMIT_RSP_LIST(ref einfo);
        }
    }
}
