using System;
using System.Diagnostics;

namespace ObdeLia
{
    /// <summary>
    /// Instance tracing: every traced class passes its class id and what happened to the
    /// instance (1 = new, 0 = dispose, -1 = finalize), and the three counts per id can be read
    /// back or reset. Most classes pass their id as a literal number (0 to 186); the named ids
    /// below take their own block from 200 so they never meet a literal one.
    /// </summary>
    public class PrilavelDebug
    {
        /// <summary>
        /// Size of the count tables; every class id must be below it.
        /// </summary>
        private const int TRACE_MAX = 256;

        /// <summary>
        /// What happened to an instance, as passed in the second argument of OutLogN.
        /// </summary>
        public const int T_NEW = 1;
        public const int E_DES = 0;     // Dispose
        public const int T_DES = -1;    // finalizer

        public class E_CLNEW
        {
            public const int E_C_NEW = 1;
            public const int E_C_DISPOSE = 0;
            public const int E_C_DESTROY = -1;
        }

        /// <summary>
        /// Named class ids: recipe and spool classes, 200 to 208.
        /// </summary>
        public const int T_RECIPES = 200;
        public const int T_RMNC = 201;
        public const int T_S2F43rsp = 202;
        public const int T_SPOOLSU = 203;
        public const int T_SPOOLSE = 204;
        public const int T_SPOOLRS = 205;
        public const int T_S7F1 = 206;
        public const int T_S2F45 = 207;
        public const int T_S16F17s = 208;

        /// <summary>
        /// Named class ids of the control-job, material and text classes, 210 to 219.
        /// </summary>
        public enum trace_sn
        {
            GEM_CATS_COUNT_SN = 210,
            GEM_CJCAR_COUNT_SN,
            GEM_MTRL_COUNT_SN,
            GEM_MTRLST_COUNT_SN,
            GEM_REC_COUNT_SN,
            GEM_RETR_COUNT_SN,
            GEM_TEXT_COUNT_SN,
            GEM_PCS_COUNT_SN,
            GEM_CRULE_COUNT_SN,
            GEM_ORULE_COUNT_SN
        }

        /// <summary>
        /// Named class ids of the DGemLit classes, 220 to 224. PrilavelEnum.TRACE_NO holds
        /// 230 to 237.
        /// </summary>
        public class E_CLASS_TYPE
        {
            public const int DATA_ITEM_LIST = 220;
            public const int STR_LIST = 221;
            public const int CJ = 222;
            public const int PAUSE_EVENT = 223;
            public const int CJ_CMD = 224;
        }

        private static readonly object sync = new object();
        private static int[] new_count = null;
        private static int[] dispose_count = null;
        private static int[] finalize_count = null;

        /// <summary>
        /// Creates the count tables once. Counts already made (by objects created before the
        /// engine, or under an earlier engine) are kept.
        /// </summary>
        public static void init_PrilavelDebug()
        {
            lock (sync)
            {
                if (new_count != null) return;
                new_count = new int[TRACE_MAX];
                dispose_count = new int[TRACE_MAX];
                finalize_count = new int[TRACE_MAX];
            }
        }

        /// <summary>
        /// Counts one event for class id: mode 1 = new, 0 = dispose, -1 = finalize. An id outside
        /// the table or another mode is ignored. Finalizers call this from the GC thread, hence
        /// the lock.
        /// </summary>
        public static void OutLogN(int id, int mode)
        {
            if (id < 0 || id >= TRACE_MAX) return;
            init_PrilavelDebug();
            lock (sync)
            {
                switch (mode)
                {
                    case T_NEW: new_count[id]++; break;
                    case E_DES: dispose_count[id]++; break;
                    case T_DES: finalize_count[id]++; break;
                }
            }
        }

        /// <summary>
        /// Returns 0 with the new, dispose and finalize counts of id, or -1 (counts untouched)
        /// for an id outside the table.
        /// </summary>
        public static int get_trace_count(int id, ref int nc, ref int dc, ref int fc)
        {
            if (id < 0 || id >= TRACE_MAX) return -1;
            init_PrilavelDebug();
            lock (sync)
            {
                nc = new_count[id];
                dc = dispose_count[id];
                fc = finalize_count[id];
            }
            return 0;
        }

        public static void reset_trace_count(int id)
        {
            if (id < 0 || id >= TRACE_MAX) return;
            init_PrilavelDebug();
            lock (sync)
            {
                new_count[id] = 0;
                dispose_count[id] = 0;
                finalize_count[id] = 0;
            }
        }

        /// <summary>
        /// Writes msg as it is to the trace listeners (callers end it with "\n").
        /// </summary>
        public static void OutLog(string msg)
        {
            Trace.Write(msg);
        }
    }
}
