/*
 * Reads one value of a given format code from unmanaged memory into the matching typed field and
 * leaves every other field at zero, false or empty. ptr_to_value resets all fields before each
 * read, so it can be called again on the same instance; the two-argument constructor simply calls
 * it.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	public class PrilavelPtrToData
	{
		public sbyte Int8Value;
		public byte UInt8Value;
		public Int16 Int16Value;
		public UInt16 UInt16Value;
		public Int32 Int32Value;
		public UInt32 UInt32Value;
		public Int64 Int64Value;
		public UInt64 UInt64Value;
		public float Float32Value;
		public double Float64Value;

		public bool b_bool;
		public string s_str;

		public PrilavelPtrToData()
		{
		}

		public PrilavelPtrToData(IntPtr ptr, int fmt)
		{
			ptr_to_value (ptr, fmt);
		}

		public void ptr_to_value (IntPtr ptr, int fmt)
		{
			this.Int8Value = 0;
			this.UInt8Value = 0;
			this.b_bool = false;
			this.Int16Value = 0;
			this.UInt16Value = 0;
			this.Int32Value = 0;
			this.UInt32Value = 0;
			this.Int64Value = 0;
			this.UInt64Value = 0;
			this.Float32Value = 0;
			this.Float64Value = 0;
			this.s_str = "";

			// A null pointer, like a format code not listed below, returns with all fields at
			// their reset values.
			if (IntPtr.Zero == ptr)
				return;

			byte[] bp = new byte[1];
			Int32[] i_32;
			Int16[] i_16;
			Int32[] i_u32;
			Int64[] i_64;
			float[] f_32;
			double[] f_64;
			
			switch (fmt) {
			case 0:
				i_32 = new Int32[2];
				Marshal.Copy (ptr, i_32, 0, 1);
				this.Int32Value = i_32 [0];
				break;
				
			// Codes 8 and 41 fill both UInt8Value and Int8Value, while code 25 fills only
			// Int8Value; a byte 0xFF gives 255 and -1.
			case 8:
			case 25:
			case 41:
				Marshal.Copy (ptr, bp, 0, 1);
				if (fmt == 41)
					this.UInt8Value = bp [0];
				if (fmt == 8) {
					this.UInt8Value = bp [0];
					this.Int8Value = unchecked((sbyte)this.UInt8Value);
				} else
					this.Int8Value = unchecked((sbyte)bp [0]);
				break;

			case 9:	//boolean
				Marshal.Copy (ptr, bp, 0, 1);
				if (bp [0] != 0)
					this.b_bool = true;
				break;
				
			case 26:
			case 42:
				i_16 = new Int16[1];
				Marshal.Copy (ptr, i_16, 0, 1);
				// The raw bits are read as signed and cast unchecked for the unsigned code, so a
				// stored 0xFFFF becomes 65535 rather than -1.
				if (fmt == 26)
					this.Int16Value = i_16 [0];
				else
					this.UInt16Value = unchecked((UInt16)i_16 [0]);
				break;
				
			case 28:
			case 44:
				i_u32 = new Int32[1];
				Marshal.Copy (ptr, i_u32, 0, 1);
				if (fmt == 28)
					this.Int32Value = i_u32 [0];
				else
					this.UInt32Value = unchecked((UInt32)i_u32 [0]);
				break;
			case 24:
			case 40:
				i_64 = new Int64[1];
				Marshal.Copy (ptr, i_64, 0, 1);
				if (fmt == 24)
					this.Int64Value = i_64 [0];
				else
					this.UInt64Value = unchecked((UInt64)i_64 [0]);
				break;
				
			case 36:
				f_32 = new float[1];
				Marshal.Copy (ptr, f_32, 0, 1);
				this.Float32Value = f_32 [0];
				break;
				
			case 32:
				f_64 = new double[1];
				Marshal.Copy (ptr, f_64, 0, 1);
				this.Float64Value = f_64 [0];
				break;
				
			case 16:
			case 17:
				// Codes 16 and 17 read an ANSI string up to the first zero byte.
				this.s_str = Marshal.PtrToStringAnsi(ptr);
				break;
			}
		}
	}
}
