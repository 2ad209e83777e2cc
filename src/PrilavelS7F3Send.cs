/*
 * Sends a SECS S7F3 process program, whose ppid and body are held in pp_class, asynchronously
 * through Send/send_S7F3 or synchronously through send_wait. pp_class is either new, filled from a
 * caller's ProcessProgramInfo in the constructor, or updated field by field through set_ppinfo.
 * Each send has pp_class.prepare fill a native TPP_INFO, passes it to GemSendS7F3 and then
 * releases it with PrilavelFreeTPP_INFO. In the asynchronous path the callback and upara reach
 * callback_S7F3 inside a GCHandle, which that method frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS7F3Send : IDisposable
    {
        public int eqid = 0;

        public ProcessProgramInfo pp_class;

        /// <summary>
        /// Handle of the most recent asynchronous send; each send overwrites it.
        /// </summary>
        IntPtr save_ptr;

        public struct TS7F3_para_save
        {
            public uint upara;
            public PrilavelCallback.callback_s7f3 callback;
        };
        /// <summary>
        /// Filled per send and then boxed by GCHandle.Alloc, so a later send that changes it does
        /// not alter the context of one still pending.
        /// </summary>
        TS7F3_para_save save = new TS7F3_para_save();

        static prilavel_api.CallbackS7F3Ptr cback_s7f3 = new prilavel_api.CallbackS7F3Ptr(callback_S7F3);

        public PrilavelS7F3Send()
        {
            pp_class = new ProcessProgramInfo();
            new_up();
        }
        // 2008/12/17 S7F3用class作成
        public PrilavelS7F3Send(ref ProcessProgramInfo pclass)
        {
            // pp_class is a new ProcessProgramInfo filled by pclass.copy, not the caller's object
            // itself.
            pp_class = new ProcessProgramInfo();
            pclass.copy(ref pp_class);
            new_up();
        }

        public PrilavelS7F3Send(int eqid)
        {
            this.eqid = eqid;
            pp_class = new ProcessProgramInfo();
            new_up();
        }
        // 2008/12/17 
        public PrilavelS7F3Send(int eqid, ref ProcessProgramInfo pclass)
        {
            pp_class = new ProcessProgramInfo();
            this.eqid = eqid;
            pclass.copy(ref pp_class);
            new_up();
        }
        ~PrilavelS7F3Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(154, -1);
        }

        /// <summary>
        /// After Dispose pp_class is null, so both send methods return -1.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (pp_class != null)
                    pp_class.Dispose();
                pp_class = null;
                System.GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(154, 0);
            }
        }

        bool disposed = false;

        private void new_up()
        {
            PrilavelDebug.OutLogN(154, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(154);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(154, ref nc, ref dc, ref fc);
        }

        // 2008/11/06 改定
        public void set_ppinfo(ref ProcessProgramInfo info)
        {
            // Only ppid and ppbody are assigned; other members of pp_class keep their values.
            pp_class.ppid = info.ppid;
            pp_class.ppbody = info.ppbody;
        }

        // 2008/11/06 改定
        public int Send(ref int ackc7, PrilavelCallback.callback_s7f3 callback, uint upara)
        {
            return send_S7F3(ref ackc7, callback, upara);
        }

        // 2008/11/20 関数名変更
        public int send_S7F3(ref int ackc7, PrilavelCallback.callback_s7f3 callback, uint upara)
        {
            if (pp_class == null) return -1;

            save.callback = callback;
            save.upara = upara;

            save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(save));

            TPP_INFO tinfo = new TPP_INFO();
            // A negative prepare result is returned before GemSendS7F3 and before
            // PrilavelFreeTPP_INFO run.
            int ret = pp_class.prepare(ref tinfo);
            if (ret < 0)
            {
                return ret;
            }

            ret = prilavel_api.GemSendS7F3(eqid, ref tinfo, ref ackc7, cback_s7f3, save_ptr);

            // tinfo is released whatever the send returned.
            prilavel_lib.PrilavelFreeTPP_INFO(ref tinfo);

            // Released here only on failure; on success callback_S7F3 frees it after the user
            // callback.
            if (ret < 0)
                GCHandle.FromIntPtr(save_ptr).Free();

            return ret;
        }

        // 2008/11/18 引数変更
        private static int callback_S7F3(int eqid, int end_status, ref int ackc7, IntPtr save_ptr)
        {
            // Resolves the boxed context from send_S7F3 and reports 0 back whatever the user
            // callback does.
            TS7F3_para_save fsv = (TS7F3_para_save)GCHandle.FromIntPtr(save_ptr).Target;

            fsv.callback(eqid, end_status, ref ackc7, fsv.upara);

            GCHandle.FromIntPtr(save_ptr).Free();

            return 0;
        }

        // 2008/11/20 関数名、引数変更
        public int send_wait(ref int ackc7)
        {
            if (pp_class == null) return -1;

            TPP_INFO tinfo = new TPP_INFO();
            int ret = pp_class.prepare(ref tinfo);
            if (ret < 0)
            {
                return ret;
            }

            // A null callback and zero context give the waiting form, with ackc7 filled by the
            // call.
            ret = prilavel_api.GemSendS7F3(eqid, ref tinfo, ref ackc7, null, IntPtr.Zero);

            prilavel_lib.PrilavelFreeTPP_INFO(ref tinfo);

            return ret;
        }

    }
}
