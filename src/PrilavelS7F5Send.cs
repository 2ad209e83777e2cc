/*
 * Requests one process program by ppid and returns its ppid and body in a ProcessProgramInfo,
 * either asynchronously with a user callback or through send_wait. Both paths return -1 without
 * sending when ppid is null. The asynchronous path stores the caller's rspinfo, the callback,
 * upara and a native TPP_INFO buffer in a GCHandle that goes through GemSendS7F5. callback_S7F5
 * fills rspinfo from the reply, calls the user callback, and frees the buffer and the handle.
 * send_wait fills rspinfo directly from a TPP_INFO passed by reference. Lifetime events go to
 * trace id 156.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS7F5Send : IDisposable
    {
        public int eqid = 0;
        public string ppid = null;
        private Boolean disposed = false;
        

        public PrilavelS7F5Send()
        {
            new_up();
        }

        public PrilavelS7F5Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }
        public PrilavelS7F5Send(string ppid)
        {
            this.ppid = ppid;
            new_up();
        }

        public PrilavelS7F5Send(int eqid, string ppid)
        {
            this.eqid = eqid;
            this.ppid = ppid;
            new_up();
        }

        ~PrilavelS7F5Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(156, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(156, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(156, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(156);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(156, ref nc, ref dc, ref fc);
        }

        public void set_ppid(string ppid)
        {
            this.ppid = ppid;
        }

        public int send(string ppid, ref ProcessProgramInfo rspinfo, PrilavelCallback.callback_s7f5 callback, UInt32 upara)
        {
            return send_S7F5(ppid, ref rspinfo, callback, upara);
        }
        public int send_S7F5(string ppid, ref ProcessProgramInfo rspinfo, PrilavelCallback.callback_s7f5 callback, UInt32 upara)
        {
            // ppid is stored first because the shared overload reads only the field.
            this.ppid = ppid;
            return send_S7F5(ref rspinfo, callback, upara);
        }

        public int send(ref ProcessProgramInfo rspinfo, PrilavelCallback.callback_s7f5 callback, UInt32 upara)
        {
            return send_S7F5(ref rspinfo, callback, upara);
        }
        public int send_S7F5(ref ProcessProgramInfo rspinfo, PrilavelCallback.callback_s7f5 callback, UInt32 upara)
        {
            if (ppid == null) return -1;

            TS7F5_attr_save attr_save = new TS7F5_attr_save();
            attr_save.callback = callback;
            attr_save.upara = upara;
            // The rspinfo given here is what callback_S7F5 fills and hands on; reassigning the
            // caller's variable after the send has no effect on it.
            attr_save.erinfo = rspinfo;

            TPP_INFO erinfo = new TPP_INFO();
            attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(erinfo));
            // A zeroed TPP_INFO is placed in fresh native memory, and its pointer is kept so that
            // the callback or the failure path can free it.
            Marshal.StructureToPtr(erinfo, attr_save.erptr, false);

            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            int ret = prilavel_api.GemSendS7F5(eqid, ppid, attr_save.erptr, cback_s7f5, save_ptr);
            // On a negative result the buffer and the handle are both released here instead of in
            // callback_S7F5.
            if(ret < 0)
            {
                Marshal.FreeCoTaskMem(attr_save.erptr);
                GCHandle.FromIntPtr(save_ptr).Free();
            }
            return ret;
        }
        
        private static int callback_S7F5(Int32 eqid, Int32 end_status, ref TPP_INFO einfo, IntPtr save_ptr)
        {
            // attr_save is a copy of the struct held by save_ptr; its erinfo is the caller's object,
            // filled in here and passed on.
            TS7F5_attr_save attr_save = (TS7F5_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            // Reply fields are copied, and the native TPP_INFO freed, only for a non-negative end
            // status; on failure the user callback still runs with erinfo as it was.
            if (end_status >= 0)
            {
                attr_save.erinfo.ppid = Marshal.PtrToStringAnsi(einfo.ppid);
                attr_save.erinfo.ppbody = Marshal.PtrToStringAnsi(einfo.ppbody);
                prilavel_lib.PrilavelFreeTPP_INFO(ref einfo);
            }
            attr_save.callback(eqid, end_status, ref attr_save.erinfo, attr_save.upara);            
                        
            // Both are released only after the user callback has returned.
            Marshal.FreeCoTaskMem(attr_save.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        public struct TS7F5_attr_save
        {
            public ProcessProgramInfo erinfo;
            public UInt32 upara;
            public PrilavelCallback.callback_s7f5 callback;
            public IntPtr erptr;
        }
        /// <summary>
        /// Holding the delegate in a static field keeps it reachable for as long as native code may
        /// call it.
        /// </summary>
        static private prilavel_api.CallbackS7F5Ptr cback_s7f5 = new prilavel_api.CallbackS7F5Ptr(callback_S7F5);

        //
        // Wait until callback is called.
        //
        public int send_wait(string ppid, ref ProcessProgramInfo rspinfo)
        {
            this.ppid = ppid;
            return send_wait(ref rspinfo);
        }

        public int send_wait(ref ProcessProgramInfo rspinfo)
        {
            if (ppid == null) return -1;
            
            TPP_INFO erinfo = new TPP_INFO();
            int ret = prilavel_api.GemSendS7F5(eqid, ppid, ref erinfo, null, System.IntPtr.Zero);
            // Only a 0 result copies the strings and frees the native info; any other result
            // leaves rspinfo unchanged.
            if (ret == 0)
            {
                rspinfo.ppid   = Marshal.PtrToStringAnsi(erinfo.ppid);
                rspinfo.ppbody = Marshal.PtrToStringAnsi(erinfo.ppbody);
                prilavel_lib.PrilavelFreeTPP_INFO(ref erinfo);
            }
            return ret;
        }
    }
}
