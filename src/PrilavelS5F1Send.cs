/*
 * Sends an alarm notification for one equipment and alarm ID, either asynchronously with a user
 * callback or through send_wait. Both paths first call GemGetAlEnabled and return 300 without
 * sending when the alarm is disabled. The asynchronous path boxes the callback, upara and alid
 * into a GCHandle. The handle's pointer travels through GemNotifyAlarm to the static
 * callback_NotifyAlarm, which calls the user callback and then frees the handle. Lifetime events
 * go to trace id 138.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS5F1Send : IDisposable
    {
        public int eqid = 0;
        public UInt32 alid = 0;
        private Boolean disposed = false;
        

        public PrilavelS5F1Send()
        {
            new_up();
        }

        public PrilavelS5F1Send(UInt32 alid)
        {
            this.alid = alid;
            new_up();
        }

        public PrilavelS5F1Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        public PrilavelS5F1Send(int eqid, UInt32 alid)
        {
            this.eqid = eqid;
            this.alid = alid;
            new_up();
        }

        ~PrilavelS5F1Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(138, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(138, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(138, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(138);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(138, ref nc, ref dc, ref fc);
        }

        public void set_alid(UInt32 alid)
        {
            this.alid = alid;
        }

        public int send(UInt32 alid, int alflag, PrilavelCallback.callback_s5f1 callback, UInt32 upara)
        {
            return send_s5f1(alid, alflag, callback, upara);
        }
        public int send_s5f1(UInt32 alid, int alflag, PrilavelCallback.callback_s5f1 callback, UInt32 upara)
        {
            // alid is stored so that the shared send_s5f1 overload, and any later send without an
            // alid, uses it.
            this.alid = alid;
            return send_s5f1(alflag, callback, upara);
        }

        public int send(int alflag, PrilavelCallback.callback_s5f1 callback, UInt32 upara)
        {
            return send_s5f1(alflag, callback, upara);
        }
        public int send_s5f1(int alflag, PrilavelCallback.callback_s5f1 callback, UInt32 upara)
        {
            int cur_enabled = prilavel_api.GemGetAlEnabled(eqid, alid);
            if (cur_enabled == 0) return 300;

            TS5F1_attr_save attr_save = new TS5F1_attr_save();
            attr_save.callback = callback;
            attr_save.upara = upara;
            attr_save.alid = alid;

            // GCHandle.Alloc boxes a copy of the struct, and the handle keeps that copy alive
            // until it is freed.
            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            int ret = prilavel_api.GemNotifyAlarm(eqid, alid, alflag, cback_s5f1, save_ptr);
            // A negative result frees the handle here; any other result leaves freeing it to
            // callback_NotifyAlarm.
            if(ret < 0)
            {
                GCHandle.FromIntPtr(save_ptr).Free();
            }
            return ret;
        }
        
        private static int callback_NotifyAlarm(Int32 eqid, Int32 end_status, UInt32 alid, IntPtr save_ptr)
        {
            // The handle is freed only after the user callback returns, and this method always
            // reports 0 to the native side.
            TS5F1_attr_save attr_save = (TS5F1_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            
            attr_save.callback(eqid, end_status, alid, attr_save.upara);
            
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        public struct TS5F1_attr_save
        {
            public UInt32 alid;
            public UInt32 upara;
            public PrilavelCallback.callback_s5f1 callback;
        }
        /// <summary>
        /// Holding the delegate in a static field keeps it reachable for as long as native code may
        /// call it.
        /// </summary>
        static private prilavel_api.CallbackNotifyAlarmPtr cback_s5f1 = new prilavel_api.CallbackNotifyAlarmPtr(callback_NotifyAlarm);

        //
        // Wait until callback is called.
        //
        public int send_wait(UInt32 alid, int alflag)
        {
            int cur_enabled = prilavel_api.GemGetAlEnabled(eqid, alid);
            if (cur_enabled == 0) return 300;

            // Here alid is the parameter and is not stored in the field; no handle is allocated,
            // so nothing needs releasing.
            int ret = prilavel_api.GemNotifyAlarm(eqid, alid, alflag, null, System.IntPtr.Zero);
            return ret;
        }
    }
}
