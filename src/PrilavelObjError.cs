using System;
using System.Runtime.InteropServices;	// Marshal API

namespace ObdeLia
{
	/// <summary>
	/// .NET class for error information storage
	/// </summary>
	public class PrilavelObjError : IDisposable
	{
		public int errcode;		// Error code
		public string errtext;	// Error text

		private bool disposed = false;

		#region Constructor/Destructor
		/// <summary>
		/// Default constructor
		/// </summary>
		public PrilavelObjError()
		{
			new_up();
		}

		/// <summary>
		/// Constructor with initial value setting (using character string)
		/// </summary>
		/// <param name="code">Error code</param>
		/// <param name="text">Error text</param>
		public PrilavelObjError(int code, string text)
		{
			set_obj_err(code, text);
			new_up();
		}

		/// <summary>
		/// Constructor with initial value setting (using pointer)
		/// </summary>
		/// <param name="code">Error code</param>
		/// <param name="text">Error text</param>
		public PrilavelObjError(int code, IntPtr text)
		{
			set_obj_err(code, text);
			new_up();
		}

		//----------------------------------------
		/// <summary>
		/// Destructor
		/// </summary>
		~PrilavelObjError()
		{
			Dispose();
			PrilavelDebug.OutLogN(37, -1);
		}

		/// <summary>
		/// Implementation of IDisposable interface
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				free();
				System.GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(37, 0);
			}
		}

		/// <summary>
		/// Static method
		/// </summary>
		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(37);
		}

		/// <summary>
		/// Static method
		/// </summary>
		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(37, ref nc, ref dc, ref fc);
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(37, 1);
		}
		#endregion Constructor/Destructor

		/// <summary> Work variable release </summary>
		public void free()
		{
			// Only empties the text; errcode keeps its value.
			errtext = "";
		}

		/// <summary> Set error information (character string) </summary>
		public void set_obj_err(int code, string text)
		{
			errcode = code;
			errtext = text;
		}

		/// <summary> Set error information (character string pointer) </summary>
		public void set_obj_err(int code, IntPtr text)
		{
			errcode = code;
			// The text is copied into a managed string, so the native buffer may be freed
			// afterwards.
			errtext = Marshal.PtrToStringAnsi(text);
		}

		/// <summary> Copy to object </summary>
		public void copy(ref PrilavelObjError dst)
		{
			dst.set_obj_err(errcode, errtext);
		}

		/// <summary>
		/// Set error list (IntPtr represents pointer to TERR_INFO structure array)
		/// </summary>
		public static void copy_err_list(IntPtr err_ptr_list, ref PrilavelObjError[] list, int count)
		{
			// With count 0 the list is left as it was, including null, rather than resized to
			// empty.
			if (count == 0) return;
			// Resizing keeps existing entries below count and drops the rest; every slot is then
			// replaced with a new object.
			Array.Resize<PrilavelObjError>(ref list, count);
			IntPtr[] pwk = new IntPtr[count];
			// err_ptr_list is an array of count pointers to TERR_INFO entries, each read
			// separately below.
			Marshal.Copy(err_ptr_list, pwk, 0, count);
			for (int i = 0; i < count; i++)
			{
				TERR_INFO info = (TERR_INFO)Marshal.PtrToStructure(pwk[i], typeof(TERR_INFO));
				list[i] = new PrilavelObjError(info.errcode, Marshal.PtrToStringAnsi(info.errtext));
			}
		}
	}
}
