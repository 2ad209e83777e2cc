/*
 * Both paths clear id_list, copy each ANSI process program ID from a native TPPID_LIST into it,
 * and then release that list with PrilavelFreeTPPID_LIST. The asynchronous path also allocates a
 * native TPPID_LIST buffer and boxes it, together with the list, callback and upara, into a
 * GCHandle that goes to GemSendS7F19. callback_S7F19 then fills the list, calls the user callback,
 * and frees both the buffer and the handle. send_wait instead passes a managed TPPID_LIST by
 * reference. Lifetime events go to trace id 149.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Requests the list of process program IDs and fills a PrilavelStrList, either through a
    /// callback or with send_wait.
    /// </summary>
    public class PrilavelS7F19Send : IDisposable
    {
        public int eqid = 0;
        private Boolean disposed = false;
        

        public PrilavelS7F19Send()
        {
            new_up();
        }

        public PrilavelS7F19Send(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        ~PrilavelS7F19Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(149, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(149, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(149, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(149);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(149, ref nc, ref dc, ref fc);
        }

        public int send(ref PrilavelStrList id_list, PrilavelCallback.callback_s7f19 callback, UInt32 upara)
        {
            return send_s7f19(ref id_list, callback, upara);
        }
        public int send_s7f19(ref PrilavelStrList id_list, PrilavelCallback.callback_s7f19 callback, UInt32 upara)
        {
            id_list.clear();
            TS7F19_attr_save attr_save = new TS7F19_attr_save();
            attr_save.list = id_list;
            attr_save.callback = callback;
            attr_save.upara = upara;

            TPPID_LIST erinfo = new TPPID_LIST();
            // A zeroed TPPID_LIST is marshaled into fresh native memory, and its pointer is kept
            // in attr_save so that it can be freed later.
            attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(erinfo));
            Marshal.StructureToPtr(erinfo, attr_save.erptr, false);

            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            int ret = prilavel_api.GemSendS7F19(eqid, attr_save.erptr, cback_s7f19, save_ptr);
            // On a negative result the buffer and the handle are both released here;
            // callback_S7F19 is the only other place that frees them.
            if(ret < 0)
            {
                Marshal.FreeCoTaskMem(attr_save.erptr);
                GCHandle.FromIntPtr(save_ptr).Free();
            }
            return ret;
        }
        
        private static int callback_S7F19(Int32 eqid, Int32 end_status, ref TPPID_LIST einfo, IntPtr save_ptr)
        {
            TS7F19_attr_save attr_save = (TS7F19_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            // The list is cleared again and filled whatever end_status is; PrilavelFreeTPPID_LIST
            // runs only when count > 0.
            attr_save.list.clear();
            if (einfo.count > 0)
            {
                IntPtr[] ppid_list = new IntPtr[einfo.count];
                // ppid_list holds count ANSI string pointers; for example, count 2 copies two
                // pointers and adds two strings in order.
                Marshal.Copy(einfo.ppid_list, ppid_list, 0, einfo.count);
                for (int i = 0; i < einfo.count; ++i)
                {
                    attr_save.list.add(Marshal.PtrToStringAnsi(ppid_list[i]));
                }
                prilavel_lib.PrilavelFreeTPPID_LIST(ref einfo);
            }
            attr_save.callback(eqid, end_status, ref attr_save.list, attr_save.upara);
            
            // The native buffer and the handle are released only after the user callback has
            // returned.
            Marshal.FreeCoTaskMem(attr_save.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        public struct TS7F19_attr_save
        {
            public PrilavelStrList list;
            public UInt32 upara;
            public PrilavelCallback.callback_s7f19 callback;
            public IntPtr erptr;
        }
        /// <summary>
        /// Holding the delegate in a static field keeps it reachable for as long as native code may
        /// call it.
        /// </summary>
        static private prilavel_api.CallbackS7F19Ptr cback_s7f19 = new prilavel_api.CallbackS7F19Ptr(callback_S7F19);

        //
        // Wait until callback is called.
        //
        public int send_wait(ref PrilavelStrList id_list)
        {            
            id_list.clear();
            TPPID_LIST erinfo = new TPPID_LIST();
            int ret = prilavel_api.GemSendS7F19(eqid, ref erinfo, null, System.IntPtr.Zero);
            // Results are copied only when the call returns exactly 0; any other result leaves
            // id_list empty.
            if (ret == 0)
            {
                if (erinfo.count > 0)
                {
                    IntPtr[] ppid_list = new IntPtr[erinfo.count];
                    Marshal.Copy(erinfo.ppid_list, ppid_list, 0, erinfo.count);
                    for (int i = 0; i < erinfo.count; ++i)
                    {
                        id_list.add(Marshal.PtrToStringAnsi(ppid_list[i]));
                    }
                    prilavel_lib.PrilavelFreeTPPID_LIST(ref erinfo);
                }
            }
            return ret;
        }
    }
}
