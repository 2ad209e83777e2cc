/*
 * Wraps one alarm definition of an equipment: its id, code, text, enabled flag and linked on and
 * off event ids and names. The constructors and set_alid load the definition from the engine
 * through init_info, which reads this.eqid, so the constructors that take eqid assign it before
 * the lookup. decode reads an S5F1 alarm report, reloads the definition for the reported alid and
 * then overwrites code, on/off state and text with the values from the message. Each instance logs
 * creation, disposal and finalization to PrilavelDebug under id 1.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	public class PrilavelAlarm : IDisposable
	{
		private bool disposed = false;

		public uint alid;
		
		public string name;

        public int alcd;

        public int on_off;
		
		public string altx;

		public uint ce_on;

		public string ce_on_name;

		public uint ce_off;

		public string ce_off_name;

		public Int32 eqid = 0;

		public bool valid = false;

		public bool enabled = false;
		
		public PrilavelAlarm()
		{			
			new_up();
		}

		public PrilavelAlarm( uint alid )
		{
			init_info( alid );

			new_up();
		}

		public PrilavelAlarm( int eqid)
		{
			this.eqid = eqid;

			new_up();
		}

		public PrilavelAlarm( int eqid, uint alid )
		{
			this.eqid = eqid;

			init_info( alid );

			new_up();
		}

		/// <summary>
		/// If Dispose already ran, GC.SuppressFinalize stops this from running; otherwise both the
		/// dispose entry and the finalize entry are logged.
		/// </summary>
		~PrilavelAlarm()
		{
			Dispose();

			PrilavelDebug.OutLogN( 1, -1 );
		}
		
		public void Dispose()
		{
			if( !disposed )
			{
				altx = "";
				
				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 1, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 1, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(1);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(1, ref nc, ref dc, ref fc);
		}

		private int init_info( uint alid )
		{
			// alid is stored before the lookup, so it stays set even when the engine call fails
			// and valid becomes false.
			this.alid = alid;

			Int32 Wc;
			TAL_INFO ainfo = new TAL_INFO();

			Wc = prilavel_api.GemGetAlInfo( this.eqid, alid, ref ainfo );
			if( Wc >= 0 )
			{
				this.name = Marshal.PtrToStringAnsi( ainfo.name );
				this.alcd = ainfo.alcd;
				this.altx = Marshal.PtrToStringAnsi( ainfo.altx );
				// Alarm text is padded to 40 characters, as it is in decode and in PrilavelAlarmData.
				this.altx = PrilavelLib.RightPad( this.altx, 40 );
				if( ainfo.aled == 0 )
					this.enabled = false;
				else
					this.enabled = true;
				this.ce_on = ainfo.ceid_on;
				this.ce_on_name = Marshal.PtrToStringAnsi( ainfo.ceon_name );
				this.ce_off = ainfo.ceid_off;
				this.ce_off_name = Marshal.PtrToStringAnsi( ainfo.ceoff_name );

				// The native strings have already been copied into managed strings above, so the
				// structure can be freed here; it is freed only on the success path.
				prilavel_lib.PrilavelFreeTAL_INFO( ref ainfo );

				this.valid = true;
			}
			else
			{
				this.valid = false;
			}
			return Wc;
		}

		public int set_alid( uint alid )
		{
			return init_info( alid );
		}

		public int set_enabled( bool f )
		{
			// The field changes before the engine call and keeps its new value even if
			// GemSetAlEnabled returns an error.
			this.enabled = f;
			int state = 0;
			if( f ) state = 1;
			
			return prilavel_api.GemSetAlEnabled( this.eqid, this.alid, state );
		}

        public int get_id_list( uint[] id_list, string[] name_list, Int32 list_size ) 
        {
			IntPtr dptr = new IntPtr();

			Int32 Wc = prilavel_api.GemGetAlList( this.eqid, ref dptr );
			// The id and name arrays are filled only when GemGetAlList returns exactly 0; any
			// other code is returned unchanged.
			if( Wc == 0 )
			{
                Wc = PrilavelIdList.StoreBIN_DLIST( dptr, id_list, name_list, list_size );
			}
			return Wc;
        }

		public int get_id_count( int eqid ) 
		{
			this.eqid = eqid;
			return get_id_count();
		}

		public int get_id_count() 
		{
			Int32 count = prilavel_api.GemGetAlCount( this.eqid );
			// Negative engine results are reported as a count of 0.
			if( count < 0 ) count = 0;
			return count;
        }
		
		public int decode( ref DSHMSG smsg )
		{
			TAL_S5F1_INFO minfo = new TAL_S5F1_INFO();

			Int32 Wc = prilavel_lib.PrilavelDecodeS5F1( ref smsg, ref minfo );
			if( Wc < 0 )
				return Wc;
			
			// Reloads name, enable flag and event data for the reported alid using this.eqid; on
			// failure the decoded structure is freed and -1 is returned instead of the engine
			// code.
			Wc = this.set_alid( minfo.alid );
			if( Wc < 0 )
			{
				prilavel_lib.PrilavelFreeTAL_S5F1_INFO( ref minfo );
				return -1;
			}
			
			// Only the low byte is kept; for example 0x1A5 becomes 0xA5.
			this.alcd = ( minfo.alcd & 0xFF );
			this.on_off = minfo.on_off;

			this.altx = Marshal.PtrToStringAnsi( minfo.altx );
			this.altx = PrilavelLib.RightPad( this.altx, 40 );

			prilavel_lib.PrilavelFreeTAL_S5F1_INFO( ref minfo );

			return 0;
		}
	}
} // end of namespace ObdeLia
