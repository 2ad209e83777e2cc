/*
 * Holds one variable value, an id with format, size and a pointer to its data block, plus a nested
 * PrilavelV_ValueList for list values. The pointer constructor stores what
 * PrilavelLib.PtrToFormatData returns for the caller's data, and the string constructor stores a
 * block from PrilavelLib.m_alostr marked U_ASCII; free releases that block.
 */
using System;

namespace ObdeLia
{
    public class PrilavelV_Value : IDisposable
    {
        public uint vid;
        public int format;
        public int size;
        public IntPtr value;
        public int count;
        public PrilavelV_ValueList v_L_list;

        private bool disposed = false;
        public bool dbg = false;

        /*----- Constructor -----*/
        public PrilavelV_Value()
        {
            v_L_list = new PrilavelV_ValueList();
            new_up();
        }
        public PrilavelV_Value(uint vid, int format, int size, IntPtr value)
        {
            v_L_list = new PrilavelV_ValueList();
            set_v_info(vid, format, size, value);
            new_up();
        }
        public PrilavelV_Value(uint vid, string value)
        {
            v_L_list = new PrilavelV_ValueList();
            if (value == null) value = "";
            set_v_info(vid, value);
            new_up();
        }
        ~PrilavelV_Value()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(177, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                // The nested list is disposed and dropped before this value's own data block is
                // freed.
                if (v_L_list != null) v_L_list.Dispose();
                v_L_list = null;
                free();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(177, 0);
            }
        }
        private void new_up() { PrilavelDebug.OutLogN(177, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(177); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(177, ref nc, ref dc, ref fc); }

        /****************** Member ************************/
        public void resize_v_L_list(int asize)
        {
            v_L_list = new PrilavelV_ValueList();
            // The new list gets asize empty slots; the size is recorded in this object's count,
            // while the list's own count stays zero.
            v_L_list.list = new PrilavelV_Value[asize];
            count = asize;
        }
        private void set_v_info(uint vid, int format, int size, IntPtr value)
        {
            free();
            this.vid = vid;
            this.format = format;
            this.size = size;
            this.value = PrilavelLib.PtrToFormatData(value, format, size);
        }
        private void set_v_info(uint vid, string value)
        {
            // A null string becomes empty, giving size 0.
            if (value == null) value = "";
            IntPtr v = PrilavelLib.m_alostr(value);
            this.vid = vid;
            this.format = prilavel_define.U_ASCII;
            // size is the string's character count, for example 5 for "hello".
            this.size = value.Length;
            this.value = v;
        }
        public void free()
        {
            if (value != IntPtr.Zero)
            {
                // Zeroing the pointer after freeing makes a second free, for instance from Dispose
                // after a direct call, do nothing.
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(value);
                value = IntPtr.Zero;
            }
        }
    }
}
