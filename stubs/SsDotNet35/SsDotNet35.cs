// Stand-in for the HSMS driver assembly SsDotNet35 (the real one can't be had here): only the
// members that ObdeLia calls. D_PutItem appends a real SECS-II item to a message body.
using System;
using System.Runtime.InteropServices;

namespace SsDotNet35
{
    public class SsDotNet35
    {
        /// <summary>
        /// Byte size of one element of a SECS-II format code; 0 for a list.
        /// </summary>
        public static int D_GetItemCodeSize(int format)
        {
            switch (format) {
            case 26: case 42: return 2;                 // I2 U2
            case 28: case 36: case 44: return 4;        // I4 F4 U4
            case 24: case 32: case 40: return 8;        // I8 F8 U8
            case 0: return 0;                           // L
            default: return 1;                          // B BOOLEAN A J I1 U1
            }
        }

        public static unsafe int D_PutItem<T>(ref T msg, int format, ref int data, int count) where T : struct
        {
            fixed (int* p = &data) return D_PutItem(ref msg, format, (IntPtr)p, count);
        }

        public static int D_PutItem<T>(ref T msg, int format, string data, int count) where T : struct
        {
            IntPtr p = Marshal.StringToHGlobalAnsi(data);
            int rt = D_PutItem(ref msg, format, p, count);
            Marshal.FreeHGlobal(p);
            return rt;
        }

        /// <summary>
        /// Appends one item to the body of msg (a message with int length and IntPtr buffer
        /// fields): the format byte, the big-endian length and the data, each element turned to
        /// network byte order. count is the number of elements, or of items for a list.
        /// </summary>
        public static int D_PutItem<T>(ref T msg, int format, IntPtr data, int count) where T : struct
        {
            object box = msg;
            var flen = typeof(T).GetField("length");
            int length = (int)flen.GetValue(box);
            IntPtr buffer = (IntPtr)typeof(T).GetField("buffer").GetValue(box);
            int esize = D_GetItemCodeSize(format);
            int dlen = format == 0 ? count : esize * count;
            int nlb = dlen > 0xffff ? 3 : dlen > 0xff ? 2 : 1;
            Marshal.WriteByte(buffer, length++, (byte)((format << 2) | nlb));
            for (int i = nlb - 1; i >= 0; i--) Marshal.WriteByte(buffer, length++, (byte)(dlen >> (8 * i)));
            if (format != 0) {
                for (int i = 0; i < dlen; i++) {
                    int k = i / esize * esize + (esize - 1 - i % esize);
                    Marshal.WriteByte(buffer, length++, Marshal.ReadByte(data, k));
                }
            }
            flen.SetValue(box, length);
            msg = (T)box;
            return length;
        }

        /// <summary>
        /// No socket runs in this stand-in: the link state is kept by the dshgemlib stand-in, which
        /// plays both ends. 1 while a received primary with this transaction id awaits its reply.
        /// </summary>
        [DllImport("dshgemlib.dll")]
        public static extern int D_CheckTridBusy(uint trid);

        /// <summary>
        /// 1 while the link with this HSMS device number is selected (enabled), else 0.
        /// </summary>
        [DllImport("dshgemlib.dll")]
        public static extern int D_CheckReady(int device);
    }
}
