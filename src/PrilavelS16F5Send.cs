/*
 * Turns the parameter list held in cmd_class into a native TPRJ_CMD_INFO and sends it through
 * prilavel_api.GemSendS16F5 for equipment eqid. Both send paths build pinfo the same way: they
 * initialize it with prjid, cmd and the parameter count, add each parameter, and free it once the
 * send call returns. send_S16F5 returns at once and passes a GCHandle of the caller's state and an
 * unmanaged error buffer to the static callback_S16F5. That callback fills rsp_info, calls the
 * user callback and frees both. send_wait reads the reply inline.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Sends an S16F5 process job command with named parameters. The host reply and its error list
    /// go into a PrilavelS16Rsp.
    /// </summary>
    public class PrilavelS16F5Send : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// State passed through a GCHandle from send_S16F5 to callback_S16F5, which unboxes its own
        /// copy of it.
        /// </summary>
        public struct TS16F5_attr_save
        {
            public PrilavelS16Rsp rsp_info;
            public uint upara;
            public IntPtr erptr;
            public PrilavelCallback.callback_s16f5 callback;
        };

        /// <summary>
        /// Source of the parameters for every send. Dispose sets it to null, and after that both
        /// send methods return -1 until set_info or add_para creates it again.
        /// </summary>
        public PrilavelPrjCmd cmd_class;
        public int eqid = 0;

        /// <summary>
        /// One TPRJ_CMD_INFO reused by every send: it is initialized at the start of each send and
        /// freed before the send returns.
        /// </summary>
        private TPRJ_CMD_INFO pinfo = new TPRJ_CMD_INFO();

        public PrilavelS16F5Send()
        {
            cmd_class = new PrilavelPrjCmd();
            new_up();
        }

        public PrilavelS16F5Send(string prjid, string cmd)
        {
            cmd_class = new PrilavelPrjCmd();
            cmd_class = new PrilavelPrjCmd();
            cmd_class.prjid = prjid;
            cmd_class.cmd = cmd;
            new_up();
        }

        public PrilavelS16F5Send(int eqid)
        {
            this.eqid = eqid;
            cmd_class = new PrilavelPrjCmd();
            new_up();
        }

        public PrilavelS16F5Send(int eqid, string prjid, string cmd)
        {
            this.eqid = eqid;
            cmd_class = new PrilavelPrjCmd();
            cmd_class.prjid = prjid;
            cmd_class.cmd = cmd;
            new_up();
        }
        // .....
        // Debugging Code
        // .....
        ~PrilavelS16F5Send()
        {
            Dispose();
            PrilavelDebug.OutLogN(101, -1);  // delete class
        }
        public void Dispose()
        {
            if (disposed) return;

            if (cmd_class != null)
            {
                cmd_class.Dispose();
                cmd_class = null;
            }
            GC.SuppressFinalize(this);
            disposed = true;
            PrilavelDebug.OutLogN(101, 0);   // delete class
        }
        private void new_up()
        {
            PrilavelDebug.OutLogN(101, 1);  // new class
        }

        /// <summary>
        /// Debugging Code
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(101);
        }

        /// <summary>
        /// Debugging Code
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(101, ref nc, ref dc, ref fc);
        }
        // End Debugging Code

        public void set_info(ref PrilavelPrjCmd info)
        {
            // Creates cmd_class again if Dispose has cleared it, then has info copy itself into
            // it.
            if (cmd_class == null) cmd_class = new PrilavelPrjCmd();
            info.copy(ref cmd_class);
        }
        public void add_para(string name, int format, int size, IntPtr value)
        {
            if (cmd_class == null) cmd_class = new PrilavelPrjCmd();
            cmd_class.add_para(name, format, size, value);
        }
        public void add_para(string name, string value)
        {
            if (cmd_class == null) cmd_class = new PrilavelPrjCmd();
            // A null value is sent as an empty string.
            if (value == null) value = "";    // check
            cmd_class.add_para(name, value);
        }

        /// <summary>
        /// Static so the delegate given to native code stays reachable until the reply callback
        /// runs.
        /// </summary>
        static prilavel_api.CallbackS16F5Ptr cback_s16f5 = new prilavel_api.CallbackS16F5Ptr(callback_S16F5);
        public int Send(ref PrilavelS16Rsp rsp_info, PrilavelCallback.callback_s16f5 callback, uint upara)
        {
            return send_S16F5(ref rsp_info, callback, upara);
        }
        public int send_S16F5(ref PrilavelS16Rsp rsp_info, PrilavelCallback.callback_s16f5 callback, uint upara)
        {
            // These checks run before rsp_info.clear, so a -1 returned here leaves rsp_info
            // untouched.
            if (cmd_class == null) return -1;
            if (rsp_info == null) return -1;
            rsp_info.clear();

            // rt starts at 0, so an empty parameter list skips the loop and is still sent. A
            // failed add stops the loop: with three parameters and the second add failing, pinfo
            // is freed inside the loop, the third parameter is never added, and -1 is returned
            // without sending.
            int rt = 0;
            int i, num = cmd_class.count;
            prilavel_lib.PrilavelInitTPRJ_CMD_INFO(ref pinfo, cmd_class.prjid, cmd_class.cmd, num);
            for (i = 0; i < num; i++)
            {
                rt = prilavel_lib.PrilavelAddTPRJ_CMD_INFO(ref pinfo, cmd_class.list[i].name,
                    cmd_class.list[i].format, cmd_class.list[i].size, cmd_class.list[i].value);
                if (rt < 0)
                {
                    prilavel_lib.PrilavelFreeTPRJ_CMD_INFO(ref pinfo);
                    break;
                }
            }

            // pinfo was already freed inside the loop, so this return must not free it again.
            if (rt < 0) return -1;

            TS16F5_attr_save sp = new TS16F5_attr_save();
            sp.callback = callback;
            sp.upara = upara;
            sp.rsp_info = rsp_info;
            TPRJ_CMD_ERR_INFO einfo = new TPRJ_CMD_ERR_INFO();
            sp.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(einfo));
            Marshal.StructureToPtr(einfo, sp.erptr, false);

            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(sp));

            rt = prilavel_api.GemSendS16F5(eqid, ref pinfo, sp.erptr, cback_s16f5, save_ptr);
            // pinfo is freed as soon as GemSendS16F5 returns, whether or not the call succeeded.
            prilavel_lib.PrilavelFreeTPRJ_CMD_INFO(ref pinfo);
            // On a negative result no callback is expected, so the error buffer and the handle are
            // released here instead.
            if (rt < 0)
            {
                Marshal.FreeCoTaskMem(sp.erptr);
                GCHandle.FromIntPtr(save_ptr).Free();
            }
            return rt;
        }
        static int callback_S16F5(int eqid, int end_status, ref TPRJ_CMD_ERR_INFO einfo, IntPtr save_ptr)
        {
            TS16F5_attr_save sp = (TS16F5_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            if (end_status >= 0)
            {
                // err_list is read as an array of num pointers, one per TERR_INFO. For num = 2,
                // Marshal.Copy fills iptr[0] and iptr[1], and each becomes a TERR_INFO whose
                // errcode and ANSI errtext make one add_error entry.
                int i, num = einfo.err_count;

                sp.rsp_info.set_init_info(Marshal.PtrToStringAnsi(einfo.prjobid), einfo.acka);
                if (num > 0)
                {
                    IntPtr[] iptr = new IntPtr[num];
                    Marshal.Copy(einfo.err_list, iptr, 0, num);
                    for (i = 0; i < num; i++)
                    {
                        TERR_INFO clist = (TERR_INFO)Marshal.PtrToStructure(iptr[i], typeof(TERR_INFO));
                        sp.rsp_info.add_error(clist.errcode, Marshal.PtrToStringAnsi(clist.errtext));
                    }
                }
                // Freed before the user callback runs, because every value needed has already been
                // copied into rsp_info as managed strings and numbers.
                prilavel_lib.PrilavelFreeTPRJ_CMD_ERR_INFO(ref einfo);
            }
            sp.callback(eqid, end_status, ref sp.rsp_info, sp.upara);
            // The buffer and the handle are freed for every end_status, after the user callback
            // returns.
            Marshal.FreeCoTaskMem(sp.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        public int send_wait(ref PrilavelS16Rsp rsp_info)
        {
            if (cmd_class == null) return -1;
            if (rsp_info == null) return -1;
            rsp_info.clear();

            int rt = 0;
            int i, num = cmd_class.count;
            prilavel_lib.PrilavelInitTPRJ_CMD_INFO(ref pinfo, cmd_class.prjid, cmd_class.cmd, num);
            for (i = 0; i < num; i++)
            {
                rt = prilavel_lib.PrilavelAddTPRJ_CMD_INFO(ref pinfo, cmd_class.list[i].name,
                    cmd_class.list[i].format, cmd_class.list[i].size, cmd_class.list[i].value);
                if (rt < 0)
                {
                    prilavel_lib.PrilavelFreeTPRJ_CMD_INFO(ref pinfo);
                    break;
                }
            }
            if (rt < 0) return -1;

            TPRJ_CMD_ERR_INFO einfo = new TPRJ_CMD_ERR_INFO();

            // Blocking form: no callback or save pointer is passed, and the reply is read from
            // einfo after the call returns.
            rt = prilavel_api.GemSendS16F5(eqid, ref pinfo, ref einfo, null, IntPtr.Zero);
            prilavel_lib.PrilavelFreeTPRJ_CMD_INFO(ref pinfo);
            // The reply is read and einfo is freed only when rt is exactly 0; the error list is
            // decoded the same way as in callback_S16F5.
            if (rt == 0)
            {
                num = einfo.err_count;

                rsp_info.set_init_info(Marshal.PtrToStringAnsi(einfo.prjobid), einfo.acka);
                if (num > 0)
                {
                    IntPtr[] iptr = new IntPtr[num];
                    Marshal.Copy(einfo.err_list, iptr, 0, num);
                    for (i = 0; i < num; i++)
                    {
                        TERR_INFO clist = (TERR_INFO)Marshal.PtrToStructure(iptr[i], typeof(TERR_INFO));
                        rsp_info.add_error(clist.errcode, Marshal.PtrToStringAnsi(clist.errtext));
                    }
                }
                prilavel_lib.PrilavelFreeTPRJ_CMD_ERR_INFO(ref einfo);
            }
            return rt;
        }
    }
}
