/*
 * Carries an acknowledge code and at most one error for an S16F27 reply; err_flag tells whether
 * errcode and errtext were set, either by the three-argument constructor or by set_obj_err.
 * Creation, disposal and finalization are logged under id 98.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	public class PrilavelS16F27Rsp : IDisposable
	{
		private bool disposed = false;

		public Int32 acka = 0;
	
		public Int32 errcode = 0;

		public string errtext = "";

		public bool err_flag = false;

		public PrilavelS16F27Rsp()
		{
			new_up();
		}

		public PrilavelS16F27Rsp( Int32 ack, Int32 errcode, string errtext )
		{
			this.acka     = ack;
			this.errcode  = errcode;
			this.errtext  = errtext;
			this.err_flag = true;

			new_up();
		}

		public PrilavelS16F27Rsp(  Int32 ack )
		{
			// With only an acknowledge code, the error fields keep their defaults of 0 and an
			// empty string.
			this.acka     = ack;
			this.err_flag = false;

			new_up();
		}

		~PrilavelS16F27Rsp()
		{
			Dispose();

			PrilavelDebug.OutLogN( 98, -1 );
		}
		public void Dispose()
		{
			if( !disposed )
			{
				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 98, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 98, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(98);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(98, ref nc, ref dc, ref fc);
		}

		public void set_obj_err( Int32 code, string text )
		{
			this.errcode = code;
			this.errtext = text;
			this.err_flag = true;
		}
		public void set_obj_err( Int32 code, IntPtr text )
		{
			this.errcode = code;
			// PtrToStringAnsi copies the native ANSI string into a managed string, so the stored
			// text does not depend on that memory.
			this.errtext = Marshal.PtrToStringAnsi( text );
			this.err_flag = true;
		}
	}
} // end of namespace ObdeLia
