/*
 * Sends an S15F9 request for one recipe id to the equipment interface and returns the S15F10 reply
 * in a PrilavelS15Rsp, either through a callback or by waiting. The callback form packs the reply
 * block, the caller's response object, callback and upara into a GCHandle, passes it to
 * GemSendS15F9 with one static delegate, and unpacks it in callback_S15F9 when the exchange ends.
 * The wait form passes no callback and fills the response directly. Overloads taking rcpid store
 * it in the rcpid field first, so later calls without it reuse that id.
 */
using System;
using System.Runtime.InteropServices;
namespace ObdeLia
{
    /***************************************
     *       Prilavel_S15F9
     ***************************************/
    public class PrilavelS15F9Send : IDisposable
    {
        public string rcpid;     /* Recipe Id */
        public int eqid = 0;     /* Equipment id */
        /// <summary>
        /// State carried through the native call; rsp_info is a reference to the caller's response
        /// object, so the callback fills the same object the caller passed in.
        /// </summary>
        public struct TS15F9_attr_save
        {
            public PrilavelS15Rsp rsp_info;
            public uint upara;
            public IntPtr erptr;
            public PrilavelCallback.callback_s15f9 callback;
        }

        /************ Destructor ************/
        private bool disposed = false;

        public PrilavelS15F9Send() { new_up(); }
        public PrilavelS15F9Send(int eqid) { this.eqid = eqid; new_up(); }
        ~PrilavelS15F9Send()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(88, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(88, 0);
            }
        }
        /************ Constructor ************/
        private void new_up() { PrilavelDebug.OutLogN(88, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(88); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(88, ref nc, ref dc, ref fc); }

        /************ Member ************/
        public void set_rcpid(string rcpid) { this.rcpid = rcpid; }
        //----------------- S15F9 Equipment -> Host -------------------
        public int send(string rcpid, ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f9 callback, uint upara)
        { return send_S15F9(rcpid, ref rsp_info, callback, upara); }
        public int send_S15F9(string rcpid, ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f9 callback, uint upara)
        {
            this.rcpid = rcpid;
            return send_S15F9(ref rsp_info, callback, upara);
        }
        public int send(ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f9 callback, uint upara)
        { return send_S15F9(ref rsp_info, callback, upara); }
        public int send_S15F9(ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f9 callback, uint upara)
        {
            // The response is cleared before sending, so on failure the caller sees no error list
            // left from an earlier exchange.
            rsp_info.clear();			/* 2004.07.03 */
            TS15F9_attr_save s15f9_attr = new TS15F9_attr_save();
            s15f9_attr.callback = callback;
            s15f9_attr.upara = upara;
            s15f9_attr.rsp_info = rsp_info;
            TRCP_S15F10_INFO rinfo = new TRCP_S15F10_INFO();
            // Two blocks are used: erptr receives the S15F10 reply and save_ptr (a GCHandle)
            // carries the callback state. Both are freed together, here on a negative code,
            // otherwise in callback_S15F9.
            s15f9_attr.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(rinfo));
            Marshal.StructureToPtr(rinfo, s15f9_attr.erptr, false);
            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(s15f9_attr));
            int code = prilavel_api.GemSendS15F9(eqid, rcpid, s15f9_attr.erptr, cback_s15f9, save_ptr);
            if (code < 0)
            {
                Marshal.FreeCoTaskMem(s15f9_attr.erptr);
                GCHandle.FromIntPtr(save_ptr).Free();
            }
            return code;
        }
        /// <summary>
        /// A static field keeps the delegate reachable while the class is loaded, so the garbage
        /// collector cannot collect it while native code may still call it; per-call state travels
        /// in save_ptr instead.
        /// </summary>
        private static prilavel_api.CallbackS15F9Ptr cback_s15f9 = new prilavel_api.CallbackS15F9Ptr(callback_S15F9);
        private static int callback_S15F9(int eqid, int end_status, ref TRCP_S15F10_INFO einfo, IntPtr save_ptr)
        {
            TS15F9_attr_save attr = (TS15F9_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            // Reply fields are copied only for a non-negative end status; the user callback is
            // called in every case, with the cleared response when the exchange failed.
            if (end_status >= 0)
            {
                attr.rsp_info.rmack = einfo.rmack;
                // set_count allocates the error array at the reply's count before copy_err_list
                // fills it.
                attr.rsp_info.set_count(einfo.err_count);
                PrilavelObjError.copy_err_list(einfo.err_list, ref attr.rsp_info.list, einfo.err_count);
                attr.rsp_info.set_state_version(einfo.rcpstat, Marshal.PtrToStringAnsi(einfo.rcpver));
                // The native reply is freed once its strings and error list have been copied into
                // managed objects.
                prilavel_lib.PrilavelFreeTRCP_S15F10_INFO(ref einfo);
            }
            attr.callback(eqid, end_status, ref attr.rsp_info, attr.upara);
            Marshal.FreeCoTaskMem(attr.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        /********************** wait form **********************/
        public int send_wait(string rcpid, ref PrilavelS15Rsp rsp_info)
        {
            this.rcpid = rcpid;
            return send_wait(ref rsp_info);
        }
        public int send_wait(ref PrilavelS15Rsp rspinfo)
        {
            rspinfo.clear();			/* 2004.07.03 */
            TRCP_S15F10_INFO rinfo = new TRCP_S15F10_INFO();
            // A null callback and a zero state pointer select the waiting form, with the reply
            // written into rinfo and no GCHandle or reply block to free.
            int code = prilavel_api.GemSendS15F9(eqid, rcpid, ref rinfo, null, IntPtr.Zero);
            if (code >= 0)
            {
                rspinfo.rmack = rinfo.rmack;
                rspinfo.set_count(rinfo.err_count);
                PrilavelObjError.copy_err_list(rinfo.err_list, ref rspinfo.list, rinfo.err_count);
                rspinfo.set_state_version(rinfo.rcpstat, Marshal.PtrToStringAnsi(rinfo.rcpver));
                prilavel_lib.PrilavelFreeTRCP_S15F10_INFO(ref rinfo);
            }
            return code;
        }
    }
}
