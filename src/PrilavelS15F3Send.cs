/*
 * Sends an S15F3 message for equipment eqid through prilavel_api.GemSendS15F3. The message is
 * built from rcpid and RemoteCommand, and the sender either waits for the result or returns at
 * once and reports through a callback. The asynchronous path packs the caller's callback, upara,
 * rspinfo and an unmanaged error-info buffer into a GCHandle. The static callback_S15F3 unpacks
 * it, copies rmack and the error list into rspinfo, calls the user's callback and releases the
 * buffer and the handle. The overloads that take rcpid and rmnscmd store them in the fields first,
 * so later calls without them send the same values again.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS15F3Send : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Carries state from send_S15F3 to callback_S15F3 through a GCHandle; callback_S15F3 gets
        /// its own copy by unboxing the handle's Target.
        /// </summary>
        public struct TS15F3_attr_save
        {
            public PrilavelS15Rsp rspinfo;
            public uint upara;
            public IntPtr erptr;
            public PrilavelCallback.callback_s15f3 callback;
        };

        public string rcpid;
        public int RemoteCommand;
        public int eqid = 0;

        //-----------------------------------
        public PrilavelS15F3Send()
        {
            new_up();
        }
        public PrilavelS15F3Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        // .....
        // Debugging Code
        // .....
        ~PrilavelS15F3Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(83, -1);  // delete class
        }
        public void Dispose()
        {
            if (disposed) return;

            GC.SuppressFinalize(this);
            disposed = true;
            PrilavelDebug.OutLogN(83, 0);   // delete class
        }
        private void new_up()
        {
            PrilavelDebug.OutLogN(83, 1);  // new class
        }

        /// <summary>
        /// Debugging Code
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(83);
        }

        /// <summary>
        /// Debugging Code
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(83, ref nc, ref dc, ref fc);
        }
        // End Debugging Code

        public void set_info(string rcpid, int rmnscmd)
        {
            this.rcpid = rcpid;
            this.RemoteCommand = rmnscmd;
        }

        //-----------------------------------
        public int send(string rcpid, int rmnscmd, ref PrilavelS15Rsp rspinfo,
            PrilavelCallback.callback_s15f3 callback, uint upara)
        {
            return send_S15F3(rcpid, rmnscmd, ref rspinfo, callback, upara);
        }

        public int send_S15F3(string rcpid, int rmnscmd, ref PrilavelS15Rsp rspinfo,
            PrilavelCallback.callback_s15f3 callback, uint upara)
        {
            this.rcpid = rcpid;
            this.RemoteCommand = rmnscmd;
            return send_S15F3(ref rspinfo, callback, upara);
        }

        public int send(ref PrilavelS15Rsp rspinfo, PrilavelCallback.callback_s15f3 callback, uint upara)
        {
            return send_S15F3(ref rspinfo, callback, upara);
        }

        /// <summary>
        /// Held in a static field so the delegate handed to native code stays reachable after
        /// send_S15F3 returns, and can still be invoked when the reply arrives.
        /// </summary>
        static prilavel_api.CallbackS15F3Ptr cback_s15f3 = new prilavel_api.CallbackS15F3Ptr(callback_S15F3);
        public int send_S15F3(ref PrilavelS15Rsp rspinfo, PrilavelCallback.callback_s15f3 callback, uint upara)
        {
            rspinfo.clear();

            TS15F3_attr_save sp = new TS15F3_attr_save();
            sp.callback = callback;
            sp.upara = upara;
            sp.rspinfo = rspinfo;
            TRCP_ERR_INFO einfo = new TRCP_ERR_INFO();
            // The buffer holds a zeroed TRCP_ERR_INFO and goes to the native call; it stays
            // allocated until callback_S15F3 or the failure branch below frees it.
            sp.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(einfo));
            Marshal.StructureToPtr(einfo, sp.erptr, false);

            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(sp));

            int rt = prilavel_api.GemSendS15F3(eqid, rcpid, RemoteCommand, sp.erptr,
                cback_s15f3, save_ptr);
            // A negative result is treated as meaning no callback will run, so the buffer and the
            // handle are freed here; on success only callback_S15F3 frees them.
            if (rt < 0)
            {
                Marshal.FreeCoTaskMem(sp.erptr);
                GCHandle.FromIntPtr(save_ptr).Free();
            }
            return rt;
        }
        static int callback_S15F3(int eqid, int end_status, ref TRCP_ERR_INFO einfo, IntPtr save_ptr)
        {
            TS15F3_attr_save sp = (TS15F3_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            // A negative end_status leaves rspinfo as send_S15F3 cleared it and only passes the
            // status on to the caller's callback.
            if (end_status >= 0)
            {
                sp.rspinfo.rmack = einfo.rmack;
                sp.rspinfo.set_count(einfo.err_count);
                PrilavelObjError.copy_err_list(einfo.err_list, ref sp.rspinfo.list, einfo.err_count);
            }
            sp.callback(eqid, end_status, ref sp.rspinfo, sp.upara);
            // The native error data is freed for any non-negative end_status, and only after the
            // user callback has returned.
            if (end_status >= 0) prilavel_lib.PrilavelFreeTRCP_ERR_INFO(ref einfo);
            Marshal.FreeCoTaskMem(sp.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        public int send_wait(string rcpid, int rmnscmd, ref PrilavelS15Rsp rspinfo)
        {
            this.rcpid = rcpid;
            this.RemoteCommand = rmnscmd;
            return send_wait(ref rspinfo);
        }
        /// <summary>
        /// Blocking form: passes no callback and no save pointer, and reads the reply from einfo,
        /// passed by reference, as soon as the call returns.
        /// </summary>
        public int send_wait(ref PrilavelS15Rsp rspinfo)
        {
            rspinfo.clear();

            TRCP_ERR_INFO einfo = new TRCP_ERR_INFO();

            int rt = prilavel_api.GemSendS15F3(eqid, rcpid, RemoteCommand, ref einfo, null, IntPtr.Zero);
            // Any non-negative rt copies rmack and err_count error entries into rspinfo and then
            // releases einfo through PrilavelFreeTRCP_ERR_INFO; a negative rt leaves rspinfo
            // cleared.
            if (rt >= 0)
            {
                rspinfo.rmack = einfo.rmack;
                rspinfo.set_count(einfo.err_count);
                PrilavelObjError.copy_err_list(einfo.err_list, ref rspinfo.list, einfo.err_count);
                prilavel_lib.PrilavelFreeTRCP_ERR_INFO(ref einfo);
            }
            return rt;
        }
    }
}
