/*
 * Holds one named, formatted value whose data sits in a native CoTaskMem block, and releases that
 * block on free or Dispose. A value arrives through set_para in one of two ways: from a native
 * pointer passed through PrilavelLib.PtrToFormatData, or from a string first converted into a
 * temporary ANSI buffer. copy hands this object's fields to another object's set_para. Lifetime
 * events are reported to PrilavelDebug under trace id 38.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelObjPara : IDisposable
    {
        public string name = null;
        public int format = 0;
        public int size = 0;
        public IntPtr value = IntPtr.Zero;
        private Boolean disposed = false;
        

        public PrilavelObjPara()
        {
            new_up();
        }

        public PrilavelObjPara(string name, int format, int size, IntPtr value)
        {
            set_para(name, format, size, value);
            new_up();
        }

        public PrilavelObjPara(string name, string value)
        {
            if (value == null) value = "";
            set_para(name, value);
            new_up();
        }

        /// <summary>
        /// Dispose suppresses finalization, so this runs, and logs -1, only for objects that were
        /// never disposed explicitly.
        /// </summary>
        ~PrilavelObjPara()
        {
            Dispose();
            PrilavelDebug.OutLogN(38, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                free();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(38, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(38, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(38);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(38, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// The finally block zeroes value even if FreeCoTaskMem throws, so a later call cannot
        /// release the same pointer a second time.
        /// </summary>
        public void free()
        {
            if (value != IntPtr.Zero)
            {
                try
                {
                    Marshal.FreeCoTaskMem(value);
                    value = IntPtr.Zero;
                }
                finally
                {
                    value = IntPtr.Zero;
                }
            }
        }

        public void set_para(string name, int format, int size, IntPtr value)
        {
            this.name = name;
            this.format = format;
            this.size = size;
            // A zero pointer leaves value as it was, so this overload can update name, format and
            // size on their own.
            if (value != IntPtr.Zero)
                this.value = PrilavelLib.PtrToFormatData(value, format, size);
        }

        public void set_para(string name, string value)
        {
            if (value == null) value = "";

            IntPtr str = Marshal.StringToCoTaskMemAnsi(value);
            set_para(name, (int)FormatType.A, value.Length, str);
            // Only the temporary ANSI buffer is released here; value keeps the result that
            // PtrToFormatData returned inside set_para.
            Marshal.FreeCoTaskMem(str);
        }

        public void copy(ref PrilavelObjPara dst)
        {
            // dst gets its value through its own set_para, so a zero value here leaves dst's
            // existing value untouched.
            dst.set_para(this.name, this.format, this.size, this.value);
        }
    }
}
