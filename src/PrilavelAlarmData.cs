/*
 * Holds one alarm entry as code, id and text, and set_data right-pads the text to 40 characters.
 * Creation, disposal and finalization are logged to PrilavelDebug under id 2.
 */
using System;

namespace ObdeLia
{
	public class PrilavelAlarmData : IDisposable
	{
		private bool disposed = false;

		public Int32 alcd;

		public UInt32 alid;

		public string altx;

		public PrilavelAlarmData()
		{
			new_up();
		}

		public PrilavelAlarmData( Int32 alcd, UInt32 alid, string altx )
		{
			set_data( alcd, alid, altx );

			new_up();
		}

		~PrilavelAlarmData()
		{
			Dispose();

			PrilavelDebug.OutLogN( 2, -1 );
		}

		public void Dispose()
		{
			if( !disposed )
			{
				// Dispose only blanks the text; the id and code keep their values.
				altx = "";
				
				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 2, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 2, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(2);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(2, ref nc, ref dc, ref fc);
		}

		public void set_data( Int32 alcd, UInt32 alid, string altx )
		{
			this.alcd = alcd;
			this.alid = alid;
			this.altx = altx;
			this.altx = PrilavelLib.RightPad( altx, 40 );
		}
	}
} // end of namespace ObdeLia
