/*
 * Holds one formatted value (format code, size and pointer) as a native CoTaskMem block, and
 * releases that block on free or Dispose. A value arrives through set_data, either from a native
 * pointer routed through PrilavelLib.PtrToFormatData or from a string converted to ANSI.
 * Construction, disposal and finalization are each reported to PrilavelDebug under trace id 20,
 * and reset_count and get_trace_count read those tallies.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelDataItem : IDisposable
    {
        public int format = 0;
        public int size = 0;
        public IntPtr value = IntPtr.Zero;
        private Boolean disposed = false;
        

        public PrilavelDataItem()
        {
            new_up();
        }

        public PrilavelDataItem(int format, int size, IntPtr value)
        {
            set_data(format, size, value);
            new_up();
        }

        /// <summary>
        /// Dispose suppresses finalization, so this runs, and logs -1, only for items that were
        /// never disposed explicitly.
        /// </summary>
        ~PrilavelDataItem()
        {
            Dispose();
            PrilavelDebug.OutLogN(20, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                free();
                GC.SuppressFinalize(this);
                // Later Dispose calls skip this block, so free and the 0 log run only once per
                // item.
                disposed = true;
                PrilavelDebug.OutLogN(20, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(20, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(20);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(20, ref nc, ref dc, ref fc);
        }

        public void free()
        {
            if (value != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(value);
                value = IntPtr.Zero;
            }
        }

        public void set_data(int format, int size, IntPtr value)
        {
            this.format = format;
            this.size   = size;
            // value holds whatever PtrToFormatData returns, and that pointer is what free later
            // releases with FreeCoTaskMem.
            this.value  = PrilavelLib.PtrToFormatData(value, format, size);
        }

        public void set_data(string value)
        {
            if (value == null) value = "";
            this.format = (int)FormatType.A;
            this.size   = value.Length;
            this.value  = Marshal.StringToCoTaskMemAnsi(value);
        }

        public void copy(ref PrilavelDataItem dst)
        {
            dst.set_data(this.format, this.size, this.value);
        }
    }
}
