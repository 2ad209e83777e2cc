/*
 * Sends an S7F29 request carrying a length value to the equipment interface and returns the result
 * in ppgnt, either through a callback or by waiting. The callback form boxes callback and upara
 * into a GCHandle, passes it with a static delegate to GemSendS7F29 and unpacks it in
 * callback_S7F29, which forwards end status and ppgnt before freeing the handle.
 */
using System;
using System.Runtime.InteropServices;
namespace ObdeLia
{
    /************************************
     *      Prilavel_S7F29                3.1
     ***********************************/
    public class PrilavelS7F29Send : IDisposable
    {
        public string id;           /* Process Program Id */
        public int eqid = 0;        /* Equipment Id */
        public struct TS7F29_attr_save
        {
            public uint upara;
            public PrilavelCallback.callback_s7f29 callback;
        }
        /*------------- Destructor ---------------*/
        private bool disposed = false;

        public PrilavelS7F29Send() { new_up(); }
        public PrilavelS7F29Send(int eqid) { this.eqid = eqid; new_up(); }
        ~PrilavelS7F29Send()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(152, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(152, 0);
            }
        }
        /*------------- Constructor ---------------*/
        private void new_up() { PrilavelDebug.OutLogN(152, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(152); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(152, ref nc, ref dc, ref fc); }

        /*------------- Member ---------------*/
        //-------- S7F29 Send -----------//
        public int send(uint length, ref int ppgnt, PrilavelCallback.callback_s7f29 callback, uint upara)
        { return send_S7F29(length, ref ppgnt, callback, upara); }
        public int send_S7F29(uint length, ref int ppgnt, PrilavelCallback.callback_s7f29 callback, uint upara)
        {
            TS7F29_attr_save s7f29_attr = new TS7F29_attr_save();
            s7f29_attr.callback = callback;
            s7f29_attr.upara = upara;
            // Callback and upara are held in a GCHandle so native code can hand them
            // back. On success the callback frees the block; on a negative code no callback will
            // come, so it is freed here.
            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(s7f29_attr));
            int code = prilavel_api.GemSendS7F29(this.eqid, length, ref ppgnt, cback_s7f29, save_ptr);
            if (code < 0) GCHandle.FromIntPtr(save_ptr).Free();
            return code;
        }
        /// <summary>
        /// Stored in a static field so the delegate stays reachable for native code across calls;
        /// one delegate serves every instance, since the per-call state travels in save_ptr.
        /// </summary>
        private static prilavel_api.CallbackS7F29Ptr cback_s7f29 = new prilavel_api.CallbackS7F29Ptr(callback_S7F29);
        private static int callback_S7F29(int eqid, int end_status, ref int ppgnt, IntPtr save_ptr)
        {
            TS7F29_attr_save attr = (TS7F29_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            // The handle is freed only after the user callback returns, so the state stays valid
            // for the whole call.
            attr.callback(eqid, end_status, ref ppgnt, attr.upara);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        /************** wait form ****************/
        public int send_wait(uint length, ref int ppgnt)
        {
            // With a null callback and a zero state pointer no GCHandle is allocated in this form,
            // so there is nothing to free afterwards.
            int code = prilavel_api.GemSendS7F29(this.eqid, length, ref ppgnt, null, IntPtr.Zero);
            return code;
        }
    }
}
