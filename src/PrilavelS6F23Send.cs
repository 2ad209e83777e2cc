/*
 * Sends a request with an rsdc code for one equipment and gets rsda back by reference, either
 * asynchronously with a user callback or through send_wait. The asynchronous path boxes the
 * callback and upara into a GCHandle. That handle passes through GemSendS6F23 to the static
 * callback_S6F23, which forwards eqid, the end status and rsda to the user callback and then frees
 * the handle. No enabled check precedes sending. Lifetime events go to trace id 146.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS6F23Send : IDisposable
    {
        public int eqid = 0;
        public int rsdc = 0;
        private Boolean disposed = false;
        

        public PrilavelS6F23Send()
        {
            new_up();
        }

        public PrilavelS6F23Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        public PrilavelS6F23Send(int eqid, int rsdc)
        {
            this.eqid = eqid;
            this.rsdc = rsdc;
            new_up();
        }

        ~PrilavelS6F23Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(146, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(146, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(146, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(146);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(146, ref nc, ref dc, ref fc);
        }

        public int send(int rsdc, ref int rsda, PrilavelCallback.callback_s6f23 callback, UInt32 upara)
        {
            return send_s6f23(rsdc, ref rsda, callback, upara);
        }
        public int send_s6f23(int rsdc, ref int rsda, PrilavelCallback.callback_s6f23 callback, UInt32 upara)
        {
            // rsdc is stored so that the shared overload, and any later send without a code, uses
            // it.
            this.rsdc = rsdc;
            return send_s6f23(ref rsda, callback, upara);
        }

        public int send(ref int rsda, PrilavelCallback.callback_s6f23 callback, UInt32 upara)
        {
            return send_s6f23(ref rsda, callback, upara);
        }
        public int send_s6f23(ref int rsda, PrilavelCallback.callback_s6f23 callback, UInt32 upara)
        {
            TS6F23_attr_save attr_save = new TS6F23_attr_save();
            attr_save.callback = callback;
            attr_save.upara = upara;

            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            // A negative result frees the handle here; otherwise callback_S6F23 frees it after the
            // user callback.
            int ret = prilavel_api.GemSendS6F23(eqid, rsdc, ref rsda, cback_s6f23, save_ptr);
            if(ret < 0)
            {
                GCHandle.FromIntPtr(save_ptr).Free();
            }
            return ret;
        }
        
        /// <summary>
        /// rsda is forwarded by reference, so the user callback works on the value supplied by the
        /// native side.
        /// </summary>
        private static int callback_S6F23(Int32 eqid, Int32 end_status, ref int rsda, IntPtr save_ptr)
        {
            TS6F23_attr_save attr_save = (TS6F23_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            
            attr_save.callback(eqid, end_status, ref rsda, attr_save.upara);
            
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        public struct TS6F23_attr_save
        {
            public UInt32 upara;
            public PrilavelCallback.callback_s6f23 callback;
        }
        /// <summary>
        /// Holding the delegate in a static field keeps it reachable for as long as native code may
        /// call it.
        /// </summary>
        static private prilavel_api.CallbackS6F23Ptr cback_s6f23 = new prilavel_api.CallbackS6F23Ptr(callback_S6F23);

        //
        // Wait until callback is called.
        //
        public int send_wait(int rsdc, ref int rsda)
        {
            this.rsdc = rsdc;
            // A null callback and a zero user pointer are passed, so no handle is allocated and
            // nothing needs releasing.
            int ret = prilavel_api.GemSendS6F23(eqid, this.rsdc, ref rsda, null, System.IntPtr.Zero);
            return ret;
        }
    }
}
