/*
 * Sends an S3F25 port action, either asynchronously (send or send_s3f25) or blocking (send_wait),
 * building a native TPORT_INFO from action_info's action, port and parameters each time. The async
 * path stores the caller's callback, rsp_info and upara behind a GCHandle. The static
 * callback_S3F25 recovers them when the send ends, fills rsp_info, calls the caller back and frees
 * the handle and buffer. Both paths clear rsp_info first and decode replies through
 * setup_err_info. Trace tag 134.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Sends a port action request (S3F25) and turns the host's error reply into a
    /// PrilavelPortActionRsp, either through a callback or by waiting.
    /// </summary>
    public class PrilavelS3F25Send : IDisposable
    {
        /// <summary>
        /// Boxed by GCHandle.Alloc, so later changes to the local copy are not seen by the
        /// callback; rsp_info is a reference, so filling it updates the caller's object.
        /// </summary>
        public struct TS3F25_attr_save
        {
            public uint upara;
            public PrilavelCallback.callback_s3f25 callback;
            public PrilavelPortActionRsp rsp_info;
            public IntPtr erptr;
        }

        /// <summary>
        /// Null after Dispose, which makes every send method return -1; set_info recreates it.
        /// </summary>
        public PrilavelPortAction action_info;
        public int eqid = 0;

        private bool disposed = false;

        public PrilavelS3F25Send()
        {
            action_info = new PrilavelPortAction();
            new_up();
        }

        public PrilavelS3F25Send(ref PrilavelPortAction info)
        {
            action_info = new PrilavelPortAction();
            info.copy(ref action_info);
            new_up();
        }

        public PrilavelS3F25Send(int eqid)
        {
            this.eqid = eqid;
            action_info = new PrilavelPortAction();
            new_up();
        }

        public PrilavelS3F25Send(int eqid, ref PrilavelPortAction info)
        {
            this.eqid = eqid;
            action_info = new PrilavelPortAction();
            info.copy(ref action_info);
            new_up();
        }

        ~PrilavelS3F25Send()
        {
            this.Dispose();
            PrilavelDebug.OutLogN(134, -1);
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                if (action_info != null)
                {
                    action_info.Dispose();
                    action_info = null;
                }
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(134, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(134, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(134);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(134, ref nc, ref dc, ref fc);
        }

        public void set_info(ref PrilavelPortAction info)
        {
            if (action_info == null) action_info = new PrilavelPortAction();
            info.copy(ref action_info);
        }

        public int send(ref PrilavelPortActionRsp rsp_info, PrilavelCallback.callback_s3f25 callback, uint upara)
        {
            return send_s3f25(ref rsp_info, callback, upara);
        }

        public int send_s3f25(ref PrilavelPortActionRsp rsp_info, PrilavelCallback.callback_s3f25 callback, uint upara)
        {
            if (action_info == null) return -1;
            if (rsp_info == null) return -1;
            // Clearing first means a reply with no errors, or a failed send, leaves no stale
            // errors from an earlier call.
            rsp_info.clear();
            int rsp = 0;
            TS3F25_attr_save save_attr;
            save_attr = new TS3F25_attr_save();
            save_attr.callback = callback;
            save_attr.rsp_info = rsp_info;
            save_attr.upara = upara;
            TCACT_ERR_INFO einfo;
            einfo = new TCACT_ERR_INFO();
            // The native buffer and the saved state must live until the callback runs, so they are
            // freed there on success and here only when sending fails.
            save_attr.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(einfo));
            Marshal.StructureToPtr(einfo, save_attr.erptr, false);
            // The handle's IntPtr is the user argument the native layer passes back to
            // callback_S3F25.
            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(save_attr));
            TPORT_INFO info;
            info = new TPORT_INFO();
            prilavel_lib.PrilavelInitTPORT_INFO(ref info, action_info.action, action_info.port, action_info.count);
            for (int i = 0; i < action_info.count; i++)
            {
                // OR-ing keeps rsp negative once any add fails (for example 0 | -1 = -1), so one
                // bad parameter stops the send below.
                rsp = rsp | prilavel_lib.PrilavelAddTPORT_INFO(ref info, action_info.list[i].name, action_info.list[i].format, action_info.list[i].size, action_info.list[i].value);
            }
            if (rsp >= 0)
            {
                rsp = prilavel_api.GemSendS3F25(eqid, ref info, save_attr.erptr, cback_s3f25, save_ptr);
            }
            if (rsp < 0)
            {
                Marshal.FreeCoTaskMem(save_attr.erptr);
                GCHandle.FromIntPtr(save_ptr).Free();
            }
            // On this path the port info is freed whether or not the send succeeded.
            prilavel_lib.PrilavelFreeTPORT_INFO(ref info);
            return rsp;
        }

        /// <summary>
        /// A static field keeps the delegate reachable, so the garbage collector cannot collect it
        /// while native code still holds its function pointer.
        /// </summary>
        private static prilavel_api.CallbackS3F25Ptr cback_s3f25 = new prilavel_api.CallbackS3F25Ptr(callback_S3F25);

        private static int callback_S3F25(int eqid, int end_status, ref TCACT_ERR_INFO rsp, IntPtr save_ptr)
        {
            TS3F25_attr_save save_attr = (TS3F25_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            // The reply is decoded only on end_status 0; otherwise the caller's callback still
            // runs, with the cleared rsp_info.
            if (end_status == 0)
            {
                setup_err_info(ref save_attr.rsp_info, ref rsp);
            }
            save_attr.callback(eqid, end_status, ref save_attr.rsp_info, save_attr.upara);
            Marshal.FreeCoTaskMem(save_attr.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        public int send_wait(ref PrilavelPortActionRsp rsp_info)
        {
            if (action_info == null) return -1;
            if (rsp_info == null) return -1;
            rsp_info.clear();
            int rsp = 0;
            TCACT_ERR_INFO erptr;
            erptr = new TCACT_ERR_INFO();
            TPORT_INFO info;
            info = new TPORT_INFO();
            prilavel_lib.PrilavelInitTPORT_INFO(ref info, action_info.action, action_info.port, action_info.count);
            for (int i = 0; i < action_info.count; i++)
            {
                rsp = rsp | prilavel_lib.PrilavelAddTPORT_INFO(ref info, action_info.list[i].name, action_info.list[i].format, action_info.list[i].size, action_info.list[i].value);
            }
            if (rsp >= 0)
            {
                rsp = prilavel_api.GemSendS3F25(eqid, ref info, ref erptr, null, IntPtr.Zero);
                prilavel_lib.PrilavelFreeTPORT_INFO(ref info);
                // With no callback, the reply in erptr is decoded as soon as the call returns 0.
                if (rsp == 0)
                {
                    setup_err_info(ref rsp_info, ref erptr);
                }
            }
            return rsp;
        }

        /// <summary>
        /// Copies caack, then err_count entries from err_list, a native array of pointers to
        /// TERR_INFO, reading each text as an ANSI string. The native contents are freed at the end
        /// even with no errors, so einfo must not be read afterward.
        /// </summary>
        private static void setup_err_info(ref PrilavelPortActionRsp rsp_info, ref TCACT_ERR_INFO einfo)
        {
            rsp_info.caack = einfo.caack;
            int i = einfo.err_count;
            if (einfo.err_count > 0)
            {
                IntPtr[] lk = new IntPtr[i];
                Marshal.Copy(einfo.err_list, lk, 0, i);
                for (int k = 0; k < einfo.err_count; k++)
                {
                    TERR_INFO ccinfo = (TERR_INFO)Marshal.PtrToStructure(lk[k], typeof(TERR_INFO));
                    rsp_info.add_error(ccinfo.errcode, Marshal.PtrToStringAnsi(ccinfo.errtext));
                }
            }
            prilavel_lib.PrilavelFreeTCACT_ERR_INFO(ref einfo);
        }
    }
}
