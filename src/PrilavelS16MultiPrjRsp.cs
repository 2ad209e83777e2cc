/*
 * Collects an acknowledge code, a list of project ids and a list of PrilavelObjError entries for a
 * multi-project S16 reply. Both lists grow by one slot per add; clear frees each error before
 * emptying both arrays, and Dispose runs clear. Creation, disposal and finalization are logged to
 * PrilavelDebug under id 103.
 */
using System;

namespace ObdeLia
{
	public class PrilavelS16MultiPrjRsp : IDisposable
	{
		private bool disposed = false;

		public int acka = 0;

		public Int32 prj_count;

		public string[] prj_list;
	
		public Int32 err_count;

		public PrilavelObjError[] err_list;

		public PrilavelS16MultiPrjRsp()
		{
			new_up();
		}
		
		public PrilavelS16MultiPrjRsp( Int32 acka )
		{
			this.acka  = acka;
			
			new_up();
		}

		~PrilavelS16MultiPrjRsp()
		{
			Dispose();

			PrilavelDebug.OutLogN( 103, -1 );	
		}

		public void Dispose()
		{
			if( !disposed )
			{
				clear();

				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 103, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 103, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(103);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(103, ref nc, ref dc, ref fc);
		}

		public void clear()
		{
			// Only entries below err_count are freed, so err_count has to match the filled slots.
			for( Int32 i = 0; i < this.err_count; i++ )
			{
				this.err_list[i].free();
			}
			this.prj_count = 0;
			Array.Resize( ref prj_list, 0 );
			
			this.err_count = 0;
			Array.Resize( ref err_list, 0 );
		}
		
		public void set_acka( Int32 acka )
		{
			this.acka  = acka;
		}

		public void set_err_count( Int32 count )
		{
			// Resizing keeps existing entries and leaves new slots null; a later add_error appends
			// past them, so set_err_count(2) followed by add_error puts the error at index 2.
			this.err_count = count;
			
			Array.Resize( ref err_list, checked((Int32)count) );
		}
				
		public void add_prjid( string prjid )
		{
			Array.Resize( ref prj_list, checked( prj_count+1 ) );

			this.prj_list[prj_count++] = prjid;
		}

		public void add_error( Int32 err_code, string err_text )
		{
			Array.Resize( ref err_list, checked( err_count+1 ) );

			this.err_list[err_count++] = new PrilavelObjError( err_code, err_text );
		}
	}
} // end of namespace ObdeLia
