using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ObdeLia
{
    /// <summary>
    /// Helpers for the unmanaged value blocks handed to and from the GEM library. Every block made
    /// here comes from the COM task allocator, so it is released with Marshal.FreeCoTaskMem (or
    /// m_free).
    /// </summary>
    public class PrilavelLib
    {
        /// <summary>
        /// Lock objects: syncObjAcc around a value set, syncObjFree around freeing a value block.
        /// </summary>
        public static readonly object syncObjAcc = new object();
        public static readonly object syncObjFree = new object();

        /// <summary>
        /// Copies one value into a new block of its own size (sbyte and byte 1, short 2, int and
        /// float 4, long, ulong and double 8 bytes). Callers widen unsigned types themselves.
        /// </summary>
        public static IntPtr DataToPtr(sbyte val) { return bytes_to_ptr(new byte[] { (byte)val }); }
        public static IntPtr DataToPtr(byte val) { return bytes_to_ptr(new byte[] { val }); }
        public static IntPtr DataToPtr(short val) { return bytes_to_ptr(BitConverter.GetBytes(val)); }
        public static IntPtr DataToPtr(int val) { return bytes_to_ptr(BitConverter.GetBytes(val)); }
        public static IntPtr DataToPtr(long val) { return bytes_to_ptr(BitConverter.GetBytes(val)); }
        public static IntPtr DataToPtr(ulong val) { return bytes_to_ptr(BitConverter.GetBytes(val)); }
        public static IntPtr DataToPtr(float val) { return bytes_to_ptr(BitConverter.GetBytes(val)); }
        public static IntPtr DataToPtr(double val) { return bytes_to_ptr(BitConverter.GetBytes(val)); }

        private static IntPtr bytes_to_ptr(byte[] data)
        {
            IntPtr ptr = Marshal.AllocCoTaskMem(data.Length);
            Marshal.Copy(data, 0, ptr, data.Length);
            return ptr;
        }

        /// <summary>
        /// Returns a new block holding a copy of size elements of format read from src, or
        /// IntPtr.Zero when src is IntPtr.Zero. A and J text gets a terminating 0 byte after its
        /// size bytes, so it can be read back with PtrToStringAnsi. For a list (L) the block holds
        /// one int, the element count size; src is not read, since the items are not stored in
        /// it.
        /// </summary>
        public static IntPtr PtrToFormatData(IntPtr src, int format, int size)
        {
            if (src == IntPtr.Zero) return IntPtr.Zero;
            if (size < 0) size = 0;
            if (format == PrilavelFmt.L) return DataToPtr(size);

            int len = item_size(format) * size;
            bool text = (format == PrilavelFmt.A || format == PrilavelDef.F_JIS8);
            byte[] data = new byte[text ? len + 1 : len];
            Marshal.Copy(src, data, 0, len);
            if (data.Length == 0) return Marshal.AllocCoTaskMem(1);
            return bytes_to_ptr(data);
        }

        /// <summary>
        /// Byte size of one element of a SECS-II format: 2 for I2/U2, 4 for I4/U4/F4, 8 for
        /// I8/U8/F8, 1 for the rest (B, BOOLEAN, A, J, I1, U1).
        /// </summary>
        private static int item_size(int format)
        {
            switch (format)
            {
                case PrilavelFmt.I2: case PrilavelFmt.I2U:
                    return 2;
                case PrilavelFmt.I4: case PrilavelFmt.I4U: case PrilavelFmt.F:
                    return 4;
                case PrilavelFmt.I8: case PrilavelFmt.I8U: case PrilavelFmt.D:
                    return 8;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// ACK_OK when format is an integer format with size-byte elements: 1 = B, BOOLEAN, I1,
        /// U1; 2 = I2, U2; 4 = I4, U4; 8 = I8, U8. ACK_NG otherwise (the float formats are
        /// checked by the callers themselves).
        /// </summary>
        public static int num_format_check(int format, int size)
        {
            switch (format)
            {
                case PrilavelDef.F_CHAR: case PrilavelDef.F_U1:
                case PrilavelDef.F_BOOL: case 8:    // 8 = B
                case PrilavelDef.F_INT2: case PrilavelDef.F_U2:
                case PrilavelDef.F_INT4: case PrilavelDef.F_U4:
                case PrilavelDef.F_INT8: case PrilavelDef.F_U8:
                    if (item_size(format) == size) return PrilavelDef.ACK_OK;
                    break;
            }
            return PrilavelDef.ACK_NG;
        }

        /// <summary>
        /// Byte length of str in the ANSI code page, as CharSet.Ansi marshalling sends it; 0 for
        /// null.
        /// </summary>
        public static int GetStrByteLength(string str)
        {
            if (str == null) return 0;
            return Encoding.Default.GetByteCount(str);
        }

        /// <summary>
        /// Pads str with spaces on the right to len ANSI bytes. A longer string is returned
        /// unchanged, and null is taken as "".
        /// </summary>
        public static string RightPad(string str, int len)
        {
            if (str == null) str = "";
            int pad = len - GetStrByteLength(str);
            if (pad > 0) str += new string(' ', pad);
            return str;
        }

        /// <summary>
        /// New ANSI, 0-terminated copy of str (null as ""); free it with m_free.
        /// </summary>
        public static IntPtr m_alostr(string str)
        {
            if (str == null) str = "";
            return Marshal.StringToCoTaskMemAnsi(str);
        }

        public static void m_free(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero) return;
            lock (syncObjFree)
            {
                Marshal.FreeCoTaskMem(ptr);
            }
        }
    }
}
