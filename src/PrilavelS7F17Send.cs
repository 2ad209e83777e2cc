/*
 * Sends a SECS S7F17 request naming the process programs in list, asynchronously through
 * Send/send_s7f17 with a user callback or synchronously through send_wait, with ackc7 filled by
 * the native layer. add_ppid and clear keep list and count in step. For each send the ppids become
 * CoTaskMem ANSI strings, released as soon as GemSendS7F17 returns, in the asynchronous path too.
 * The callback context is a boxed struct in a GCHandle, which callback_S7F17 frees after calling
 * the user callback.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS7F17Send : IDisposable
    {
        public int eqid = 0;

        public int count;
        public string[] list;

        public struct TS7F17_attr_save
        {
            public uint upara;
            public PrilavelCallback.callback_s7f17 callback;
        }

        /// <summary>
        /// Static so the delegate handed to native code stays reachable.
        /// </summary>
        static prilavel_api.CallbackS7F17Ptr cback_s7f17 = new prilavel_api.CallbackS7F17Ptr(callback_S7F17);

        // 2008/11/20 コンストラクタ追加
        public PrilavelS7F17Send()
        {
            new_up();
        }

        public PrilavelS7F17Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }
        ~PrilavelS7F17Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(148, -1);
        }

        /// <summary>
        /// Nothing native is held between sends, so Dispose only logs and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                System.GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(148, 0);
            }
        }

        bool disposed = false;

        private void new_up()
        {
            PrilavelDebug.OutLogN(148, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(148);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(148, ref nc, ref dc, ref fc);
        }

        // 2008/11/07 追加
        public void clear()
        {
            count = 0;
            // Array.Resize to 0 also turns a null list into an empty array.
            Array.Resize<string>(ref list, 0);
        }

        public void add_ppid(string ppid)
        {
            // Grows the array by one per ppid; after add_ppid or clear, count equals its length.
            Array.Resize<string>(ref list, count + 1);
            list[count++] = ppid;
        }

        // 2008/11/06 改定
        public int Send(ref int ackc7, PrilavelCallback.callback_s7f17 callback, uint upara)
        {
            return send_s7f17(ref ackc7, callback, upara);
        }

        public int send_s7f17(ref int ackc7, PrilavelCallback.callback_s7f17 callback, uint upara)
        {
            TS7F17_attr_save ef = new TS7F17_attr_save();
            ef.callback = callback;
            ef.upara = upara;

            IntPtr ef_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(ef));
            // With count 0, an empty pointer array is passed and list is never read, even if it is
            // null.
            IntPtr[] add_list = new IntPtr[count];
            for (int i = 0; i < count; i++)
            {
                add_list[i] = Marshal.StringToCoTaskMemAnsi(list[i]);
            }

            int ret = prilavel_api.GemSendS7F17(eqid, add_list, count, ref ackc7, cback_s7f17, ef_ptr);
            // A negative result frees the handle here; otherwise callback_S7F17 frees it.
            if (ret < 0) GCHandle.FromIntPtr(ef_ptr).Free();

            // The strings are released right after the call returns, whatever its result, so they
            // are valid only for the duration of that call.
            for (int i = 0; i < count; i++)
            {
                Marshal.FreeCoTaskMem(add_list[i]);
            }

            return ret;
        }

        // 2008/11/15 引数変更
        private static int callback_S7F17(int eqid, int end_status, ref int ackc7, IntPtr save_ptr)
        {
            // Resolves the context boxed in send_s7f17, runs the user callback, then frees the
            // handle and reports 0.
            TS7F17_attr_save fsv = (TS7F17_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            fsv.callback(eqid, end_status, ref ackc7, fsv.upara);

            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        // 2008/11/20 関数名、引数変更
        public int send_wait(ref int ackc7)
        {
            IntPtr[] addlist = new IntPtr[count];
            for (int i = 0; i < count; i++)
            {
                addlist[i] = Marshal.StringToCoTaskMemAnsi(list[i]);
            }
            // A null callback and zero context select the waiting form.
            int ret = prilavel_api.GemSendS7F17(eqid, addlist, count, ref ackc7, null, IntPtr.Zero);
            for (int i = 0; i < count; i++)
            {
                Marshal.FreeCoTaskMem(addlist[i]);
            }
            return ret;
        }
    }
}
