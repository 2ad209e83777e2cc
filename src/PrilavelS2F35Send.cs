/*
 * Builds an S2F35 link request, a list of CEIDs each with its report ids, and sends it through
 * GemSendS2F35 either with a callback or by waiting for the reply code in lrack. Entries are added
 * with add_ceid and filled with add_rpid; both send forms rebuild the native TCE_LIST from them on
 * every call and free it before returning. The callback form passes callback and upara to native
 * code in a GCHandle and unpacks it in callback_S2F35.
 */
using System;
using System.Runtime.InteropServices;
namespace ObdeLia
{
    /*************************************
     *    Prilavel_S2F35 
     *************************************/
    public class PrilavelS2F35Send : IDisposable
    {
        public PrilavelCeRpList[] list;      /* CE_RP list (same CE_RP set added twice when same CE_RP set are added twice) */
        public int eqid = 0;            /* Equipment id */
        public int count = 0;           /* CE_List count */
        /// <summary>
        /// Native-side list reused by each send; it is initialised at the start of a send and freed
        /// before the send returns, so it holds no data between calls.
        /// </summary>
        TCE_LIST tce_list = new TCE_LIST();
        public struct TS2F35_attr_save
        {
            public uint upara;
            public PrilavelCallback.callback_s2f35 callback;
        }
        /*-------- Destructor ---------*/
        private bool disposed = false;

        public PrilavelS2F35Send() { new_up(); }
        public PrilavelS2F35Send(int eqid) { this.eqid = eqid; new_up(); }
        ~PrilavelS2F35Send()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(118, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(118, 0);
            }
        }
        /*-------- Constructor -------*/
        private void new_up() { PrilavelDebug.OutLogN(118, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(118); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(118, ref nc, ref dc, ref fc); }

        /*--------- Member ----------*/
        public void clear()
        {
            for (int n = 0; n < count; n++)
            {
                list[n].Dispose();
            }
            this.count = 0;
            Array.Resize(ref list, 0);
        }
        /// <summary>
        /// Always appends a new entry, even for a CEID already listed.
        /// </summary>
        public void add_ceid(uint ceid)
        {
            Array.Resize(ref list, count + 1);
            list[count] = new PrilavelCeRpList(ceid);
            ++count;
        }
        /*----------- prilavel_i2f35.c : add_rp_list -------------*/
        public int add_rpid(int index, uint rpid)
        {
            // index must be below count; otherwise -1 is returned and nothing is added.
            if (index >= this.count) return -1;
            list[index].add_rpid(rpid);
            return 0;
        }
        // + 2005.01.16 ---------------------------------
        public int send(ref int lrack, PrilavelCallback.callback_s2f35 callback, uint upara)
        { return send_s2f35(ref lrack, callback, upara); }
        public int send_s2f35(ref int lrack, PrilavelCallback.callback_s2f35 callback, uint upara)
        {
            TS2F35_attr_save s2f35_attr = new TS2F35_attr_save();
            s2f35_attr.callback = callback;
            s2f35_attr.upara = upara;
            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(s2f35_attr));
            // Example: CEID 100 with report ids 1 and 2, then CEID 200 with none, gives a TCE_LIST
            // of two links, the first with two entries and the second empty.
            prilavel_lib.PrilavelInitTCE_LIST(ref tce_list, count);
            if (count > 0)
            {
                for (int cid = 0; cid < count; cid++)
                {
                    prilavel_lib.PrilavelInitTCE_LINK(ref tce_list, cid, list[cid].ceid, list[cid].count);
                    for (int rpid = 0; rpid < list[cid].count; rpid++)
                    {
                        prilavel_lib.PrilavelAddTCE_LINK(ref tce_list, cid, list[cid].rp_list[rpid]);
                    }
                }
            }
            int code = prilavel_api.GemSendS2F35(eqid, ref tce_list, ref lrack, cback_s2f35, save_ptr);
            // On a negative code no callback is expected, so the handle is freed here; otherwise
            // callback_S2F35 frees it.
            if (code < 0) GCHandle.FromIntPtr(save_ptr).Free();
            // The native list is freed on every path, success or failure.
            prilavel_lib.PrilavelFreeTCE_LIST(ref tce_list);
            return code;
        }
        /// <summary>
        /// Held in a static field so the delegate stays reachable while native code may call it.
        /// </summary>
        private static prilavel_api.CallbackS2F35Ptr cback_s2f35 = new prilavel_api.CallbackS2F35Ptr(callback_S2F35);
        private static int callback_S2F35(int eqid, int end_status, ref int lrack, IntPtr save_ptr)
        {
            TS2F35_attr_save attr = (TS2F35_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            // The reply code arrives as lrack and is forwarded unchanged with the caller's upara
            // before the handle is freed.
            attr.callback(eqid, end_status, ref lrack, attr.upara);
            GCHandle.FromIntPtr(save_ptr).Free();
            return 0;
        }

        /********************** wait form *************************/
        public int send_wait(ref int lrack)
        {
            prilavel_lib.PrilavelInitTCE_LIST(ref tce_list, count);
            if (count > 0)
            {
                for (int cid = 0; cid < count; cid++)
                {
                    prilavel_lib.PrilavelInitTCE_LINK(ref tce_list, cid, list[cid].ceid, list[cid].count);
                    for (int rpid = 0; rpid < list[cid].count; rpid++)
                    {
                        prilavel_lib.PrilavelAddTCE_LINK(ref tce_list, cid, list[cid].rp_list[rpid]);
                    }
                }
            }
            int code = prilavel_api.GemSendS2F35(eqid, ref tce_list, ref lrack, null, IntPtr.Zero);
            prilavel_lib.PrilavelFreeTCE_LIST(ref tce_list);
            return code;
        }
    }
}
