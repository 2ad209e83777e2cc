/*
 * Sends an S3F23 port-group action, built from action_info, to equipment eqid, either
 * asynchronously through send and send_s3f23 or blocking through send_wait. setup_action_info
 * turns action_info into a native TPORTG_INFO with one PrilavelAddTPORTG_INFO call per entry. The
 * async path keeps the response, delegate and user parameter in a struct held by a GCHandle,
 * together with an unmanaged reply buffer; callback_S3F23 fills the response, calls the delegate
 * and frees both. Creation, disposal and finalization are logged under id 132.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Sends an S3F23 port-group action request and turns the reply into a PrilavelPortActionRsp, either
    /// through a callback or by waiting.
    /// </summary>
    public class PrilavelS3F23Send : IDisposable
    {
		/// <summary>
		/// Held by a GCHandle passed to the engine as the callback's save pointer,
		/// so the callback can find its caller's response object, delegate and user parameter
		/// again.
		/// </summary>
		public struct TS3F23_attr_save
		{
			public UInt32 upara;
			public PrilavelCallback.callback_s3f23 callback;
			public PrilavelPortActionRsp rsp_info;
			public IntPtr erptr;
		}

		/// <summary>
		/// Static so the delegate passed to native code stays reachable after send_s3f23 returns.
		/// </summary>
		private static prilavel_api.CallbackS3F23Ptr cback_s3f23
			= new prilavel_api.CallbackS3F23Ptr( callback_S3F23 );

		public PrilavelPortGroupAction action_info;

		public Int32 eqid = 0;

		private bool disposed = false;

		public PrilavelS3F23Send()
		{
			this.action_info = new PrilavelPortGroupAction();

			new_up();
		}

		public PrilavelS3F23Send(ref PrilavelPortGroupAction info)
		{
			this.action_info = new PrilavelPortGroupAction();

			// Each constructor creates its own action_info and copies info into it, so later
			// changes to the caller's object do not reach this sender.
			info.copy( ref this.action_info );

			new_up();
		}

		public PrilavelS3F23Send(int eqid)
		{
			this.eqid = eqid;

			this.action_info = new PrilavelPortGroupAction();

			new_up();
		}

		public PrilavelS3F23Send(int eqid, ref PrilavelPortGroupAction info)
		{
			this.eqid = eqid;

			this.action_info = new PrilavelPortGroupAction();

			info.copy( ref this.action_info );

			new_up();
		}

		~PrilavelS3F23Send()
		{
			Dispose();

			PrilavelDebug.OutLogN( 132, -1 );
		}
		
		public void Dispose()
		{
			if( !disposed )
			{
				// After Dispose, action_info is null, so both send paths return -1 until set_info
				// creates a new one.
				if( action_info != null )
				{
					action_info.Dispose();
					action_info = null;
				}
				
				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 132, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 132, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(132);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(132, ref nc, ref dc, ref fc);
		}

		public void set_info( ref PrilavelPortGroupAction info )
		{
			if( this.action_info == null )
				this.action_info = new PrilavelPortGroupAction();

			info.copy( ref this.action_info );
		}
			

		public int send( ref PrilavelPortActionRsp rsp_info,
						 PrilavelCallback.callback_s3f23 callback,
						 UInt32 upara )
		{
			return ( send_s3f23( ref rsp_info, callback, upara ) );
		}

		public int send_s3f23( ref PrilavelPortActionRsp rsp_info,
							   PrilavelCallback.callback_s3f23 callback,
							   UInt32 upara )
		{
			// Returns -1 without contacting the engine when there is no action or no response
			// object.
			if( action_info == null )
				return -1;

			if( rsp_info == null )
				return -1;

			rsp_info.clear();

			Int32 Wc	= 0;
			IntPtr rptr;

			TS3F23_attr_save svdat = new TS3F23_attr_save();
			svdat.callback = callback;
			svdat.rsp_info = rsp_info;
			svdat.upara = upara;
			
			TCACT_ERR_INFO wcinfo = new TCACT_ERR_INFO();

			svdat.erptr = Marshal.AllocCoTaskMem( Marshal.SizeOf( wcinfo ));		
			Marshal.StructureToPtr(wcinfo, svdat.erptr,
								   false);
				
			rptr = GCHandle.ToIntPtr( GCHandle.Alloc( svdat ));
			
			TPORTG_INFO rinfo = new TPORTG_INFO();

			// If building the native request fails, GemSendS3F23 is skipped and the negative code
			// falls through to the cleanup below.
			Wc = setup_action_info( ref rinfo ); 
			if( Wc >= 0 )
			{
			 	Wc = prilavel_api.GemSendS3F23( eqid, ref rinfo,
										  svdat.erptr, //out
										  cback_s3f23,
										  rptr );
			}
			if( Wc < 0 )
			{
				Marshal.FreeCoTaskMem( svdat.erptr );
				GCHandle.FromIntPtr( rptr ).Free();
			}

			// rinfo is only input to the send, so it is freed on every path, success or failure.
			prilavel_lib.PrilavelFreeTPORTG_INFO( ref rinfo );

			return Wc;
		}

		// Static function for Callback Pointer
		private static Int32 callback_S3F23(Int32 eqid, Int32 end_status,
											ref TCACT_ERR_INFO rsp,
											IntPtr save_ptr )
		{
			TS3F23_attr_save svdat =
				(TS3F23_attr_save)GCHandle.FromIntPtr( save_ptr ).Target;

			// caack and the errors are copied for every end_status; the delegate receives
			// end_status to judge them.
			svdat.rsp_info.caack = rsp.caack;
			Int32 count = rsp.err_count;
			if( count > 0 )
			{
				IntPtr[] eptrs = new IntPtr[ checked((int)count) ];
				Marshal.Copy( rsp.err_list, eptrs, 0, count );
				for( Int32 i = 0; i < count; i++ )
				{
					TERR_INFO einfo = (TERR_INFO)Marshal.PtrToStructure(
						eptrs[i], typeof(TERR_INFO) );
					svdat.rsp_info.add_error( einfo.errcode, Marshal.PtrToStringAnsi( einfo.errtext ) );
				}
			}

			svdat.callback( eqid, end_status, ref svdat.rsp_info, svdat.upara );

			// The native error info is freed only after the delegate returns, and then the buffer
			// and handle are released, so the save pointer is no longer valid.
			prilavel_lib.PrilavelFreeTCACT_ERR_INFO( ref rsp );

			Marshal.FreeCoTaskMem( svdat.erptr );
			GCHandle.FromIntPtr( save_ptr ).Free();

			return 0;
		}
		
		public int send_wait( ref PrilavelPortActionRsp rsp_info )
		{
			if( action_info == null )
				return -1;

			if( rsp_info == null )
				return -1;

			rsp_info.clear();

			Int32 Wc = 0;

			TCACT_ERR_INFO rinfo = new TCACT_ERR_INFO();

			TPORTG_INFO rinfo2 = new TPORTG_INFO();

			Wc = setup_action_info( ref rinfo2 ); 
			if( Wc >= 0 )
			{
			 	// With no callback or save pointer, the reply is read from rinfo after the call
			 	// returns.
			 	Wc = prilavel_api.GemSendS3F23( eqid, ref rinfo2,
										   ref rinfo, null, IntPtr.Zero );
				prilavel_lib.PrilavelFreeTPORTG_INFO( ref rinfo2 );
				// Errors are converted only for an exact 0, and setup_err_info then frees rinfo.
				if( Wc == 0 )
				{
					setup_err_info( ref rsp_info, ref rinfo );
				}
			}
			
			return Wc;
		}

		private Int32 setup_action_info( ref TPORTG_INFO rinfo )
		{
			Int32 Wc = 0;

			// The entry count is passed first, then each entry is added in list order.
			prilavel_lib.PrilavelInitTPORTG_INFO( ref rinfo,
										this.action_info.action,
										this.action_info.group_name,
										this.action_info.count );
			for( int i = 0; i < this.action_info.count; i++ )
			{
				// Results are combined with OR, so a negative return sets the sign bit and the
				// total stays negative; for example 0 | -3 is -3.
				Wc |= prilavel_lib.PrilavelAddTPORTG_INFO( ref rinfo,
												 this.action_info.list[i].name,
												 this.action_info.list[i].format,
												 this.action_info.list[i].size,
												 this.action_info.list[i].value );
			}
			
			return Wc;
		}
		
		private static void setup_err_info( ref PrilavelPortActionRsp rsp_info,
											ref TCACT_ERR_INFO einfo )
		{
			rsp_info.caack = einfo.caack;

			Int32 count = einfo.err_count;
			if( count > 0 )
			{
				IntPtr[] eptrs = new IntPtr[ checked((int)count) ];
				Marshal.Copy( einfo.err_list, eptrs, 0, count );
				for( Int32 i = 0; i < count; i++ )
				{
					TERR_INFO ri = (TERR_INFO)Marshal.PtrToStructure(
						eptrs[i], typeof(TERR_INFO) );
					rsp_info.add_error( ri.errcode, Marshal.PtrToStringAnsi( ri.errtext ) );
				}
			}

			prilavel_lib.PrilavelFreeTCACT_ERR_INFO( ref einfo );
		}
	}
} // end of namespace ObdeLia
