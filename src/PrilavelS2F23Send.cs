/*
 * Sends a SECS S2F23 trace initialization built from tr_info, either asynchronously through
 * Send/send_s2f23 with a user callback or synchronously through send_wait. set_info refills
 * tr_info from a caller's PrilavelTrace. Each send initialises a native TTRACE_INFO with the trace
 * header, puts one svid per slot and releases the structure after GemSendS2F23. In the
 * asynchronous path, the callback and upara reach the static callback_S2F23 inside a GCHandle,
 * which that method resolves and frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS2F23Send : IDisposable
    {
        public int eqid = 0;

        public PrilavelTrace tr_info;

        /// <summary>
        /// Boxed into a GCHandle once per send, so each pending request keeps its own callback and
        /// upara.
        /// </summary>
        public struct TS2F23_attr_save
        {
            public uint upara;
            public PrilavelCallback.callback_s2f23 callback;
        };
        /// <summary>
        /// Held in a static field so the delegate stays reachable for as long as native code may
        /// call it; one instance serves every object.
        /// </summary>
        static prilavel_api.CallbackS2F23Ptr cback_s2f23 = new prilavel_api.CallbackS2F23Ptr(callback_S2F23);

        // 2008/11/20 
        public PrilavelS2F23Send()
        {
            tr_info = new PrilavelTrace();
            new_up();
        }
        public PrilavelS2F23Send(int eqid)
        {
            this.eqid = eqid;
            tr_info = new PrilavelTrace();
            new_up();
        }
        ~PrilavelS2F23Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(113, -1);
        }

        /// <summary>
        /// After Dispose tr_info is null, so both send methods return -1.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (tr_info != null)
                {
                    tr_info.Dispose();
                    tr_info = null;
                }
                System.GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(113, 0);
            }
        }

        bool disposed = false;

        private void new_up()
        {
            PrilavelDebug.OutLogN(113, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(113);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(113, ref nc, ref dc, ref fc);
        }

        // 2008/11/07 set_info関数追加
        public void set_info(ref PrilavelTrace info)
        {
            // tr_info is emptied first and then refilled through info.copy.
            if (tr_info == null) tr_info = new PrilavelTrace();
            tr_info.clear();
            info.copy(ref tr_info);
        }

        // 2008/11/06 改定
        public int Send(ref int tiaack, PrilavelCallback.callback_s2f23 callback, uint upara)
        {
            return send_s2f23(ref tiaack, callback, upara);
        }

        // 2008/11/20 関数名変更
        public int send_s2f23(ref int tiaack, PrilavelCallback.callback_s2f23 callback, uint upara)
        {
            // Checked before the handle is allocated, so this early return leaves nothing to free.
            if (tr_info == null) return -1;

            TS2F23_attr_save et = new TS2F23_attr_save();
            et.callback = callback;
            et.upara = upara;
            IntPtr et_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(et));

            TTRACE_INFO tfinfo = new TTRACE_INFO();

            // The loop runs only while the init call has succeeded, so an init failure is caught
            // whether or not there are svids.
            int ret = prilavel_lib.PrilavelInitTTRACE_INFO(ref tfinfo,
                tr_info.traceid, tr_info.dsper, tr_info.total_sample, tr_info.group_size, tr_info.svid_count);

            // svid_list is read at indexes 0 to svid_count - 1, so it must hold at least
            // svid_count entries.
            for (int i = 0; ret >= 0 && i < tr_info.svid_count; i++)
            {
                ret = prilavel_lib.PrilavelPutTTRACE_INFO(ref tfinfo, i, tr_info.svid_list[i]);
                if (ret < 0)
                {
                    break;
                }
            }
            if (ret >= 0)
            {
                ret = prilavel_api.GemSendS2F23(eqid, ref tfinfo, ref tiaack, cback_s2f23, et_ptr);
            }
            // A negative result releases the handle here; otherwise callback_S2F23 releases it
            // after running the user callback.
            if (ret < 0)
                GCHandle.FromIntPtr(et_ptr).Free();

            // The trace structure is released on every path, including an init or put failure.
            prilavel_lib.PrilavelFreeTTRACE_INFO(ref tfinfo);

            return ret;
        }

        // 2008/11/18 引数変更
        private static int callback_S2F23(int eqid, int end_status, ref int tiaack, IntPtr save_ptr)
        {
            // save_ptr is the handle created in send_s2f23. It is freed only after the user
            // callback returns, and 0 is reported back to the native layer.
            TS2F23_attr_save csv = (TS2F23_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            csv.callback(eqid, end_status, ref tiaack, csv.upara);

            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        // 2008/11/20 関数名、引数変更
        public int send_wait(ref int tiaack)
        {
            if (tr_info == null) return -1;

            TTRACE_INFO tfinfo = new TTRACE_INFO();

            int ret = prilavel_lib.PrilavelInitTTRACE_INFO(ref tfinfo,
                tr_info.traceid, tr_info.dsper, tr_info.total_sample, tr_info.group_size, tr_info.svid_count);

            for (int i = 0; ret >= 0 && i < tr_info.svid_count; i++)
            {
                ret = prilavel_lib.PrilavelPutTTRACE_INFO(ref tfinfo, i, tr_info.svid_list[i]);
                if (ret < 0)
                {
                    break;
                }
            }
            if (ret >= 0)
            {
                // A null callback and zero context make this the waiting form; tiaack is filled by
                // the native call.
                ret = prilavel_api.GemSendS2F23(eqid, ref tfinfo, ref tiaack, null, IntPtr.Zero);
            }

            prilavel_lib.PrilavelFreeTTRACE_INFO(ref tfinfo);

            return ret;
        }
    }
}
