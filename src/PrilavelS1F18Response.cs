/*
 * Replies to transaction trid from equipment eqid with an S1F18 holding onlack as its single item,
 * then waits until the engine reports the reply as sent. Creation, disposal and finalization are
 * logged under id 109.
 */
using System;
using HSMS = SsDotNet35.SsDotNet35;

namespace ObdeLia
{
	public class PrilavelS1F18Response : IDisposable
	{
		private bool disposed = false;

		private DSHMSG	prmsg = new DSHMSG();

		private byte[] text_ptr = new byte[ 32 ];	

		public int eqid = 0;

		public PrilavelS1F18Response()
		{
			new_up();
		}

		public PrilavelS1F18Response( int eqid )
		{
			this.eqid = eqid;

			new_up();
		}

		~PrilavelS1F18Response()
		{
			Dispose();

			PrilavelDebug.OutLogN( 109, -1 );
		}

		public void Dispose()
		{
			if( !disposed )
			{
				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 109, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 109, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(109);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(109, ref nc, ref dc, ref fc);
		}
			
		public int response( UInt32 trid, int onlack )
		{
			// prmsg and the 32-byte text_ptr buffer are fields, so every call rebuilds the message
			// in the same storage.
			prilavel_lib.PrilavelSetupMsgForSend( ref this.prmsg, 1, 18, 0, text_ptr, 32 );
			HSMS.D_PutItem( ref prmsg , 8, ref onlack, 1 );

			int wc = prilavel_lib.PrilavelResponseSxFy( eqid, trid, ref prmsg , callback_def.cback_rsp ); 

			// The returned value is the result of PrilavelResponseSxFy; this wait does not change
			// it.
			PrilavelEngine.wait_rsp_sent( trid );

			return wc;
		}
	}
} // end of namespace ObdeLia
