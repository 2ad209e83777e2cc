/*
 * Sends an S15F17 request for the recipe in rcpid and rcpseccode to equipment eqid, either
 * asynchronously through send and send_S15F17 or blocking through send_wait. The async path places
 * the response object, delegate and user parameter in a struct held by a GCHandle, allocates an
 * unmanaged reply buffer and passes both to the engine. The static callback_S15F17 later recovers
 * the struct, fills the response, calls the delegate and frees the handle and buffer.
 * setup_rsp_info serves both paths: it converts the native reply into rsp_info and then frees the
 * reply. Creation, disposal and finalization are logged under id 81.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Sends an S15F17 recipe request and fills a PrilavelRcpS15F18Rsp from the reply, either through a
    /// callback or by waiting.
    /// </summary>
    public class PrilavelS15F17Send : IDisposable
    {
		/// <summary>
		/// Held by a GCHandle passed as the save pointer so the static callback can reach its
		/// caller's state again.
		/// </summary>
		public struct TS15F17_attr_save
		{
			public PrilavelRcpS15F18Rsp    rsp_info;
			public UInt32             upara;
			public IntPtr             erptr;
			public PrilavelCallback.callback_s15f17    callback; 
		}

		/// <summary>
		/// Kept in a static field so the delegate handed to native code stays reachable after send
		/// returns, until the engine calls it.
		/// </summary>
		private static prilavel_api.CallbackS15F17Ptr cback_s15f17
			= new prilavel_api.CallbackS15F17Ptr( callback_S15F17 );
		
        public string rcpid;
		
		public Int32 eqid = 0;

		public Int32 rcpseccode = 0;

		private bool disposed = false;

        public PrilavelS15F17Send ()
		{
			new_up();
		}

		public PrilavelS15F17Send ( Int32 eqid)
		{
			this.eqid = eqid;

			new_up();
		}

		~PrilavelS15F17Send()
		{
			Dispose();

			PrilavelDebug.OutLogN( 81, -1 );
		}
		
		public void Dispose()
		{
			if( !disposed )
			{
				GC.SuppressFinalize( this );

				disposed = true;

				PrilavelDebug.OutLogN( 81, 0 );
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN( 81, 1 );
		}

		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(81);
		}

		public static int get_trace_count( ref int nc, ref int dc, ref int fc )
		{
			return PrilavelDebug.get_trace_count(81, ref nc, ref dc, ref fc);
		}

		public void set_info( string rcpid, Int32 rcpseccode )
		{
			this.rcpid = rcpid;
			this.rcpseccode = rcpseccode;
		}
			
		public int send( string rcpid,
						 Int32 rcpseccode,
						 ref PrilavelRcpS15F18Rsp rsp_info,
						 PrilavelCallback.callback_s15f17 callback,
						 UInt32 upara )
		{
			return ( send_S15F17( rcpid, rcpseccode, ref rsp_info, callback, upara ) );
		}

		public int send_S15F17( string rcpid,
								Int32 rcpseccode,
								ref PrilavelRcpS15F18Rsp rsp_info,
								PrilavelCallback.callback_s15f17 callback,
								UInt32 upara )
		{
			// The overloads that take rcpid and rcpseccode store them in the fields, so a later
			// send without them reuses the same recipe.
			this.rcpid = rcpid;
			this.rcpseccode = rcpseccode;

			return ( send_S15F17(ref rsp_info, callback, upara ) );
		}

		public int send( ref PrilavelRcpS15F18Rsp rsp_info,
						 PrilavelCallback.callback_s15f17 callback,
						 UInt32 upara )
		{
			return ( send_S15F17( ref rsp_info, callback, upara ) );
		}

		public int send_S15F17( ref PrilavelRcpS15F18Rsp rsp_info,
						 PrilavelCallback.callback_s15f17 callback,
						 UInt32 upara )
		{
			// The response is cleared before anything is sent, so a failed send leaves it empty.
			rsp_info.clear();

			TS15F17_attr_save svdat = new TS15F17_attr_save();
			svdat.callback = callback;
			svdat.upara = upara;
			// svdat is a struct, so GCHandle.Alloc below boxes a copy of it; the callback works on
			// that boxed copy, not on this local.
			svdat.rsp_info = rsp_info;

			TRCP_S15F18_INFO winfo = new TRCP_S15F18_INFO();

			// These buffers are freed in the callback, or freed here if the send returns a negative
			// value.
			svdat.erptr = Marshal.AllocCoTaskMem( Marshal.SizeOf( winfo ));			
			// Marshals a default TRCP_S15F18_INFO into the new buffer, so the engine receives an
			// initialised structure.
			Marshal.StructureToPtr( winfo, svdat.erptr,
									false );
				
			// The handle in integer form becomes the save pointer that comes back to
			// callback_S15F17.
			IntPtr rptr = GCHandle.ToIntPtr( GCHandle.Alloc( svdat ));
			
			Int32 Wc = prilavel_api.GemSendS15F17( this.eqid,
											  this.rcpid,
											  this.rcpseccode,
											  svdat.erptr,
											  cback_s15f17,
											  rptr );
			if( Wc < 0 )
			{
				Marshal.FreeCoTaskMem( svdat.erptr );
				GCHandle.FromIntPtr( rptr ).Free();
			}
				
			return Wc;
		}

		// Static function for Callback Pointer
		private static Int32 callback_S15F17(Int32 eqid, Int32 end_status,
											 ref TRCP_S15F18_INFO einfo,
											 IntPtr save_ptr )
		{
			// Recovers the boxed struct stored by send_S15F17, carrying that call's rsp_info,
			// callback and upara.
			TS15F17_attr_save svdat =
				(TS15F17_attr_save)GCHandle.FromIntPtr( save_ptr ).Target;

			// The response is filled only when end_status is 0 or more; the delegate is called and
			// the buffers freed for any end_status.
			if( end_status >= 0 )
			{
				setup_rsp_info( ref svdat.rsp_info, ref einfo );
			}

			// The delegate receives the response whether or not it was filled; with a negative
			// end_status it sees the object as it was cleared in send_S15F17.
			svdat.callback( eqid, end_status,
							ref svdat.rsp_info,
							svdat.upara );

			// After this point the save pointer no longer refers to a live handle.
			Marshal.FreeCoTaskMem( svdat.erptr );
			GCHandle.FromIntPtr( save_ptr ).Free();
			return 0;
		}

        public int send_wait( string rcpid, Int32 rcpseccode, ref PrilavelRcpS15F18Rsp rsp_info )
		{
			this.rcpid = rcpid;
			this.rcpseccode = rcpseccode;
			return ( send_wait( ref rsp_info ) );
		}

        /** snd S15F17 */
        public int send_wait( ref PrilavelRcpS15F18Rsp rsp_info )
		{
			rsp_info.clear();

			TRCP_S15F18_INFO info = new TRCP_S15F18_INFO();

			// This overload takes info by ref with no callback or save pointer, and the reply is
			// read from info after the call returns.
			Int32 Wc = prilavel_api.GemSendS15F17( this.eqid,
											  this.rcpid,
											  this.rcpseccode,
											  ref info,
											  null,
											  IntPtr.Zero );
			// Only an exact 0 converts and frees info, whereas the callback path converts on any
			// end_status of 0 or more.
			if( Wc == 0 )
			{
				setup_rsp_info( ref rsp_info, ref info );
			}
			return Wc;
        }

		public static void setup_rsp_info( ref PrilavelRcpS15F18Rsp rsp_info, ref TRCP_S15F18_INFO info )
		{
			// rcpbody is set here and passed again to set_init_info.
			rsp_info.rcpbody = Marshal.PtrToStringAnsi( info.rcpbody );
			rsp_info.set_init_info( info.q_count, Marshal.PtrToStringAnsi( info.rcpbody ), info.rmack );
			// A positive r_count only controls whether the single TRCP_SECNM at m_secnm is read;
			// its attributes become the m_secnm attributes.
			if( info.r_count > 0 )
			{
				TRCP_SECNM minfo =  (TRCP_SECNM)Marshal.PtrToStructure(
									info.m_secnm,
									typeof(TRCP_SECNM) );
				String name = Marshal.PtrToStringAnsi( minfo.rcpsecnm );
				rsp_info.set_m_secnm( name );
				if( minfo.attr_count > 0 )
				{
					IntPtr[] mpptrs = new IntPtr[checked((int)minfo.attr_count)];
					// The native pointer array is first copied into a managed IntPtr array, and
					// each pointer is then marshalled to its structure.
					Marshal.Copy( minfo.attr_list, mpptrs, 0, minfo.attr_count );

					for( Int32 j = 0; j < minfo.attr_count; j++ )
					{
						TRCP_PARA msinfo = (TRCP_PARA)Marshal.PtrToStructure(
									mpptrs[j],
									typeof(TRCP_PARA) );
						name = Marshal.PtrToStringAnsi( msinfo.rcpparnm );
						rsp_info.add_m_secnm_attr( name, msinfo.par_fmt, msinfo.par_size, msinfo.rcpparval );
					}
				}
			}
			
			if( info.s_count > 0 )
			{
				IntPtr[] sptrs = new IntPtr[ checked((int)info.s_count) ];
				Marshal.Copy( info.secnm_list, sptrs, 0, info.s_count );
				for( Int32 i = 0; i < info.s_count; i++ )
				{
					TRCP_SECNM sinfo =  (TRCP_SECNM)Marshal.PtrToStructure(
						sptrs[i],
						typeof(TRCP_SECNM) );

					String name = Marshal.PtrToStringAnsi( sinfo.rcpsecnm );

					rsp_info.add_secnm( name );

					if( sinfo.attr_count > 0 )
					{
						IntPtr[] pptrs = new IntPtr[checked((int)sinfo.attr_count)];
						Marshal.Copy( sinfo.attr_list, pptrs, 0, sinfo.attr_count );

						for( Int32 j = 0; j < sinfo.attr_count; j++ )
						{
							TRCP_PARA pinfo = (TRCP_PARA)Marshal.PtrToStructure(
								pptrs[j],
								typeof(TRCP_PARA) );
							name = Marshal.PtrToStringAnsi( pinfo.rcpparnm );
							// Attributes are attached by section index i; for example, with
							// s_count 2 the attributes of the second section go to index 1 after
							// add_secnm has created that section.
							rsp_info.add_secnm_attr( i, name, pinfo.par_fmt, pinfo.par_size, pinfo.rcpparval );
						}
					}
				}
			}

			if( info.err_count > 0 )
			{
				IntPtr[] eptrs = new IntPtr[ checked((int)info.err_count) ];
				Marshal.Copy( info.err_list, eptrs, 0, info.err_count );
				for( Int32 i = 0; i < info.err_count; i++ )
				{
					TERR_INFO einfo = (TERR_INFO)Marshal.PtrToStructure(
						eptrs[i], typeof(TERR_INFO) );
					rsp_info.add_err( einfo.errcode, einfo.errtext );
				}
			}
			
			// Frees the native reply last, after every field above has been read from it.
			prilavel_lib.PrilavelFreeTRCP_S15F18_INFO( ref info );
		}
	}
} // end of namespace ObdeLia
