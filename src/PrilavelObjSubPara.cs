/*
 * Grows list by one slot on each add, so its length always equals count. An item is built from a
 * format, size and pointer, from a string passed through a temporary ANSI buffer, or from another
 * item's fields. copy clears a second list and rebuilds it item by item. clear releases each
 * item's native value and then empties the array; Dispose disposes every item. Lifetime events go
 * to trace id 40.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// A growing list of PrilavelDataItem, each owning its own native copy of a value.
    /// </summary>
    public class PrilavelObjSubPara : IDisposable
    {
        public int count;
        public PrilavelDataItem[] list;
        private Boolean disposed = false;
        

        public PrilavelObjSubPara()
        {
            new_up();
        }

        ~PrilavelObjSubPara()
        {
            Dispose();
            PrilavelDebug.OutLogN(40, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                for (int i = 0; i < count; ++i) list[i].Dispose();
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(40, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(40, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(40);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(40, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Private and called only by clear, which empties the array right afterwards, so no freed
        /// item stays in the list.
        /// </summary>
        private void free()
        {
            for (int i = 0; i < count; ++i) list[i].free();
        }

        public void clear()
        {
            free();
            count = 0;
            Array.Resize(ref list, 0);
        }

        public void add(int format, int size, IntPtr value)
        {
            Array.Resize(ref list, count + 1);
            list[count++] = new PrilavelDataItem(format, size, value);
        }

        public void add(string value)
        {
            if (value == null) value = "";

            IntPtr str = Marshal.StringToCoTaskMemAnsi(value);
            add((int)FormatType.A, value.Length, str);
            // The temporary buffer is freed once the new item's constructor has passed it through
            // PtrToFormatData.
            Marshal.FreeCoTaskMem(str);
        }

        public void add(PrilavelDataItem data)
        {
            Array.Resize(ref list, count + 1);
            list[count++] = new PrilavelDataItem(data.format, data.size, data.value);
        }
        public void copy(ref PrilavelObjSubPara dst)
        {
            // Clearing first releases dst's old item values, so the copied items replace them
            // instead of being appended.
            dst.clear();
            for (int i=0; i<count; ++i)
            {
                dst.add(list[i]);
            }
        }
    }
}
