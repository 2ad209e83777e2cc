/*
 * Sends an S10F5 message through the native library for one equipment id, using text lines copied
 * in at construction. Both send paths build a native TTERMTEXT_INFO from t_info, call GemSendS10F5
 * and free the native message straight afterwards. send_s10f5 pins the caller's callback and
 * parameter in a GCHandle, which the static callback_S10F5 resolves, invokes and frees. send_wait
 * passes no callback. Construction, disposal and finalization are each logged under trace slot 72.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS10F5Send : IDisposable
    {

//---------------------------------------------------------------------------
        //Common
        public PrilavelTermMultiMsg t_info;

        /// <summary>
        /// Stays 0 unless a constructor taking eqid sets it.
        /// </summary>
        public int eqid = 0;
        bool disposed = false;
        //---------------------------------------------------------------------------
        public PrilavelS10F5Send()
        {
            this.new_up();
        }

        public PrilavelS10F5Send(PrilavelTermMultiMsg info)
        {
            t_info = new PrilavelTermMultiMsg();
            // The caller's info is copied into a new object through its copy method, not stored by
            // reference.
            info.copy(ref t_info);
            this.new_up();
        }

        public PrilavelS10F5Send(int eqid)
        {
            this.eqid = eqid;
            this.new_up();
        }

        public PrilavelS10F5Send(int eqid, PrilavelTermMultiMsg info)
        {
            this.eqid = eqid;
            t_info = new PrilavelTermMultiMsg();
            info.copy(ref t_info);
            this.new_up();
        }

        ~PrilavelS10F5Send()
        {
            // Dispose logs slot 72 with 0 only once, guarded by disposed, and this finalizer then
            // logs -1.
            this.Dispose();
            PrilavelDebug.OutLogN(72, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                // After an explicit Dispose the finalizer no longer runs, so the -1 log appears
                // only for instances that were never disposed.
                System.GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(72, 0);
            }
        }

        void new_up()
        {
            PrilavelDebug.OutLogN(72, 1);
        }


        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(72);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(72, ref  nc, ref  dc, ref  fc);
        }

//---------------------------------------------------------------------------
        public int send(ref int ackc10, PrilavelCallback.callback_s10f5 callback, uint upara)
        {
            return this.send_s10f5(ref ackc10, callback, upara);
		}

        public int send_s10f5(ref int ackc10, PrilavelCallback.callback_s10f5 callback, uint upara)
        {
            int rc = 0;
            TS10F5_attr_save ss = new TS10F5_attr_save();
            ss.callback = callback;
            ss.upara = upara;
            // The callback and upara are held in a GCHandle so the native library can hand
            // them back to callback_S10F5; this block is freed there on completion, or below if
            // the send fails.
            IntPtr ptr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(ss));
            TTERMTEXT_INFO msg = new TTERMTEXT_INFO();
            prilavel_lib.PrilavelInitTTERMTEXT_INFO(ref msg, this.t_info.tid, this.t_info.count);
            // Reads list entries 0 through count-1, so list must hold at least count entries.
            for (int n = 0; n < this.t_info.count; n++)
                prilavel_lib.PrilavelAddTTERMTEXT_INFO(ref msg, this.t_info.list[n]);

            rc = prilavel_api.GemSendS10F5(this.eqid, ref msg, ref ackc10, cback_s10f5, ptr);

            // The native message is freed whatever rc is, since it is only needed for the duration
            // of the call.
            prilavel_lib.PrilavelFreeTTERMTEXT_INFO(ref msg);

            if (rc < 0)
            {
                System.Runtime.InteropServices.GCHandle.FromIntPtr(ptr).Free();
            }
            return rc;
        }

        /// <summary>
        /// Held in a static field so the delegate stays reachable while native code holds its
        /// function pointer.
        /// </summary>
        static prilavel_api.CallbackS10F5Ptr cback_s10f5 = new prilavel_api.CallbackS10F5Ptr(callback_S10F5);

        static int callback_S10F5(int eqid, int end_status, ref int ackc10, IntPtr save_ptr)
        {
            TS10F5_attr_save ss;
            // Target is the boxed struct stored by GCHandle.Alloc, and the cast unboxes a copy of
            // it.
            ss = (TS10F5_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            ss.callback(eqid, end_status, ref ackc10, ss.upara);
            // The handle is freed after the user callback returns, so save_ptr must not be used
            // again.
            System.Runtime.InteropServices.GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }


        public int send_wait(ref int ackc10)
        {
            TTERMTEXT_INFO msg = new TTERMTEXT_INFO();
            prilavel_lib.PrilavelInitTTERMTEXT_INFO(ref msg, this.t_info.tid, this.t_info.count);
            for (int n = 0; n < this.t_info.count; n++)
                prilavel_lib.PrilavelAddTTERMTEXT_INFO(ref msg, this.t_info.list[n]);

            // Passing a null callback and IntPtr.Zero means no handle is allocated, so there is
            // nothing to free on failure.
            int rc = prilavel_api.GemSendS10F5(this.eqid, ref msg, ref ackc10, null, IntPtr.Zero);

            prilavel_lib.PrilavelFreeTTERMTEXT_INFO(ref msg);
            return rc;
		}

        /// <summary>
        /// Boxed when passed to GCHandle.Alloc, which lets a value type travel through the native
        /// call as an IntPtr.
        /// </summary>
        public struct TS10F5_attr_save
        {
            public uint upara;
            public PrilavelCallback.callback_s10f5 callback;
        }
    }
}
