/*
 * Holds project ids and their states as two parallel arrays that share an index, with count giving
 * the number of pairs. add_prj_state grows both arrays by one per call, and copy rebuilds a
 * destination list from these pairs. Creation, disposal and finalization are logged to
 * PrilavelDebug under id 53.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	public class PrilavelPrjStateList : IDisposable
	{
		private bool disposed = false;
		
		public int count;

		public string[] prj_list;
		
		public int[] state_list;

		public PrilavelPrjStateList()
		{
			new_up();
		}
	
		~PrilavelPrjStateList()
		{
			Dispose();

			PrilavelDebug.OutLogN( 53, -1 );		
		}
		
		public void Dispose()
		{
			if( !disposed )
			{
				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 53, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 53, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(53);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(53, ref nc, ref dc, ref fc);
		}

		public void clear()
		{
			this.count = 0;
			Array.Resize( ref prj_list, 0 );
			Array.Resize( ref state_list, 0 );
		}
	
		public void add_prj_state( string prjid, Int32 state )
		{
			// Both arrays reach the same length before count moves, so index count refers to the
			// same pair in prj_list and state_list.
			Array.Resize( ref prj_list, checked( count+1 ) );
			this.prj_list[count] = prjid;
			Array.Resize( ref state_list, checked( count+1 ) );
			this.state_list[count] = state;
			count++;
		}

		public void add_prj_state( IntPtr prjid, Int32 state )
		{
			// Reads a null-terminated ANSI string from native memory before storing it.
			add_prj_state( Marshal.PtrToStringAnsi( prjid ), state );
		}

		public void copy( ref PrilavelPrjStateList dst )	
		{
			// The destination is emptied first, so its old pairs are replaced rather than appended
			// to.
			dst.clear();
			for( Int32 i = 0 ; i < this.count; i++ )
				dst.add_prj_state( this.prj_list[i], this.state_list[i] );
		}
	}
} // end of namespace ObdeLia
