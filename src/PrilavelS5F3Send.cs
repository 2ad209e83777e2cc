/*
 * Sends an S5F3 with alid, aled and all_flag for equipment eqid through prilavel_api.GemSendS5F3,
 * and returns the result code with ackc5 by reference. The asynchronous path boxes only the user
 * callback and upara in a GCHandle for the static callback_s5f3, which calls the user callback and
 * frees the handle. send_wait passes no callback and returns the native result directly.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS5F3Send : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Unlike the S15F3 and S16F5 senders, no unmanaged buffer travels with this state, so the
        /// GCHandle is the only thing to free.
        /// </summary>
        public struct TS5F3_attr_save
        {
            public uint upara;
            public PrilavelCallback.callback_s5f3 callback;
        };

        public uint alid;
        public int eqid = 0;
        public int aled = 0;
        public int all_flag = 0;

        public PrilavelS5F3Send()
        {
            new_up();
        }

        public PrilavelS5F3Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        // .....
        // Debugging Code
        // .....
        ~PrilavelS5F3Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(140, -1);  // delete class
        }
        public void Dispose()
        {
            if (disposed) return;

            GC.SuppressFinalize(this);
            disposed = true;
            PrilavelDebug.OutLogN(140, 0);   // delete class
        }
        private void new_up()
        {
            PrilavelDebug.OutLogN(140, 1);  // new class
        }

        /// <summary>
        /// Debugging Code
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(140);
        }

        /// <summary>
        /// Debugging Code
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(140, ref nc, ref dc, ref fc);
        }
        // End Debugging Code

        public void set_info(uint alid, int aled, int all_flag)
        {
            this.alid = alid;
            this.aled = aled;
            this.all_flag = all_flag;
        }

        public int Send(ref int ackc5, PrilavelCallback.callback_s5f3 callback, uint upara)
        {
            return send_s5f3(ref ackc5, callback, upara);
        }

        /// <summary>
        /// Static so the delegate stays reachable for native code after send_s5f3 returns.
        /// </summary>
        static prilavel_api.CallbackS5F3Ptr cback_s5f3 = new prilavel_api.CallbackS5F3Ptr(callback_s5f3);
        public int send_s5f3(ref int ackc5, PrilavelCallback.callback_s5f3 callback, uint upara)
        {
            TS5F3_attr_save sp = new TS5F3_attr_save();
            sp.callback = callback;
            sp.upara = upara;

            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(sp));

            int rt = prilavel_api.GemSendS5F3(eqid, alid, aled, all_flag, ref ackc5,
                cback_s5f3, save_ptr);
            // A negative result is treated as meaning no callback will come, so the handle is
            // freed here; otherwise callback_s5f3 frees it.
            if (rt < 0) GCHandle.FromIntPtr(save_ptr).Free();
            return rt;
        }

        static int callback_s5f3(int eqid, int end_status, ref int ackc5, IntPtr save_ptr)
        {
            TS5F3_attr_save sp = (TS5F3_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            // The user callback receives end_status and ackc5 for every status without any check,
            // and the handle is freed only after the callback returns.
            sp.callback(eqid, end_status, ref ackc5, sp.upara);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        /// <summary>
        /// Blocking form that uses the fields set by set_info; ackc5 is passed by reference to the
        /// same call.
        /// </summary>
        public int send_wait(ref int ackc5)
        {
            return prilavel_api.GemSendS5F3(eqid, alid, aled, all_flag, ref ackc5, null, IntPtr.Zero);
        }

        public int send_wait(uint alid, int all_flag, ref int ackc5)
        {
            int rt = prilavel_api.GemSendS5F3(eqid, alid, aled, all_flag, ref ackc5, null, IntPtr.Zero);
            return rt;
        }
    }
}
