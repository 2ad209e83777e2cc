/*
 * Holds the acknowledge code, project id and error list of a single-project S16 reply.
 * set_init_info resets the errors before storing new values, and errors are added one slot at a
 * time. Creation, disposal and finalization are logged to PrilavelDebug under id 104.
 */
using System;

namespace ObdeLia
{
	public class PrilavelS16Rsp : IDisposable
	{
		private bool disposed = false;

		public int acka = 0;

		public string prjid = "";

		public Int32 count;	

		public PrilavelObjError[] list;

		public PrilavelS16Rsp()
		{	
			new_up();
		}

		public PrilavelS16Rsp(string prjid, Int32 acka)
		{
			this.prjid = prjid;
			this.acka  = acka;
			
			new_up();
		}

		~PrilavelS16Rsp()
		{
			Dispose();

			PrilavelDebug.OutLogN( 104, -1 );
		}

		public void Dispose()
		{
			if( !disposed )
			{
				// Dispose calls Dispose on each error while clear calls free, and neither goes
				// past count.
				for( Int32 i = 0; i < this.count; i++ )
				{
					this.list[i].Dispose();
				}
				this.count = 0;

				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 104, 0 );
			}
		}

		private void	new_up()
		{
			PrilavelDebug.OutLogN( 104, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(104);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(104, ref nc, ref dc, ref fc);
		}

		public void clear()
		{
			for( Int32 i = 0; i < this.count; i++ )
			{
				this.list[i].free();
			}
			this.count = 0;
			Array.Resize( ref list, 0 );
		}

		public void set_init_info( string prjid,
								   Int32 acka )
		{
			clear();
		
			this.prjid = prjid;
			this.acka  = acka;
		}

		public void set_count( Int32 count )
		{
			this.count = count;
			
			// Replaces the array with count empty slots without freeing the old entries; add_error
			// grows from that count, so it appends after those slots.
			list = new PrilavelObjError[ checked((Int32)count) ];
		}

		public void add_error( Int32 code, string text )
		{
			Array.Resize( ref list, checked( count+1 ) );

			this.list[count++] = new PrilavelObjError( code, text );
		}
	}
} // end of namespace ObdeLia
