/*
 * Keeps a growable array of PrilavelAlarmData in which count is the number of used slots, equal to
 * the array length after each add. Dispose disposes every entry below count, while clear drops the
 * entries without disposing them. Creation, disposal and finalization are logged under id 3.
 */
using System;

namespace ObdeLia
{
	public class PrilavelAlarmList : IDisposable
	{
		private bool disposed = false;

		public int count;      /* int32 */

		public PrilavelAlarmData[] list;

        public PrilavelAlarmList()
		{
			new_up();
		}

		~PrilavelAlarmList()
		{
			Dispose();

			PrilavelDebug.OutLogN( 3, -1 );
		}

		public void Dispose()
		{
			if( !disposed )
			{
				for( Int32 i = 0; i < this.count; i++ )
				{
					this.list[i].Dispose();
				}
				this.count = 0;
				
				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 3, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 3, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(3);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(3, ref nc, ref dc, ref fc);
		}

		public void clear()
		{
			this.count = 0;
			Array.Resize( ref list, 0 );
		}

		public void add( Int32 alcd, UInt32 alid, string altx )
		{
			// The array grows by exactly one slot per call; checked throws OverflowException
			// instead of wrapping when count is Int32.MaxValue.
			Array.Resize( ref list, checked( count+1 ) );
			
			// Padding here is repeated by PrilavelAlarmData.set_data, so the text is padded twice.
			altx = PrilavelLib.RightPad( altx, 40 );

			this.list[count++] = new PrilavelAlarmData( alcd, alid, altx );
		}
	}
} // end of namespace ObdeLia
