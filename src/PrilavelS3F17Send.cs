//
//  S3F17 - CarrierAction
//
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	/// <summary>
	/// Sends an S3F17 carrier action built from ca_info for equipment eqid, either asynchronously
	/// through send or send_s3f17, which report through a user callback, or synchronously through
	/// send_wait, which fills the response before returning; instances are counted under the
	/// GEM_CATS_COUNT_SN trace slot.
	/// </summary>
	public class PrilavelS3F17Send : IDisposable
	{
        //---- for callback
	    public struct TS3F17_attr_save
	    {
		    /// <summary>
		    /// Returned unchanged as the last argument of the user callback.
		    /// </summary>
		    public uint  upara;	// user parameter
		    public PrilavelCallback.callback_s3f17 callback;
		    /// <summary>
		    /// A reference to the caller's response object, so errors added in callback_S3F17 land
		    /// in the object the caller passed to send_s3f17.
		    /// </summary>
		    public PrilavelCarActionRsp rsp_info;
		    /// <summary>
		    /// Unmanaged block sized for one TCACT_ERR_INFO, given to GemSendS3F17 and freed either
		    /// in send_s3f17 when sending fails or in callback_S3F17.
		    /// </summary>
		    public IntPtr erptr;
	    };

        //---- for data
        public PrilavelCarAction ca_info;   // carrier action parameter
	    /// <summary>
	    /// Defaults to 0 when a constructor without eqid is used.
	    /// </summary>
	    public Int32 eqid = 0;
	
        //---- Constructor
        public PrilavelS3F17Send()
        {
            ca_info = new PrilavelCarAction( );
            new_up();
        }
        public PrilavelS3F17Send(ref PrilavelCarAction info)
        {
            // This constructor gives ca_info its own object and copies info into it, so the
            // caller's object is not stored here.
            ca_info = new PrilavelCarAction( );	// for indispensable
            info.copy(ref ca_info);
            new_up();
        }
        public PrilavelS3F17Send(int eqid)
        {
            this.eqid = eqid;
            ca_info = new PrilavelCarAction( );	// for indispensable
            new_up();
        }
        public PrilavelS3F17Send(int eqid, ref PrilavelCarAction info)
        {
            this.eqid = eqid;
            ca_info = new PrilavelCarAction( );	// for indispensable
            info.copy(ref ca_info);
            new_up();
        }

        //---- Destructor
        ~PrilavelS3F17Send()
        {
            this.Dispose();
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CATS_COUNT_SN, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                if(ca_info != null) ca_info.Dispose();
                ca_info = null;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CATS_COUNT_SN, 0);
            }
        }
        private bool disposed = false;
        
        //---- new_up
        private void new_up()
        {
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CATS_COUNT_SN, 1);
        }

        //---- for Count
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_CATS_COUNT_SN);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_CATS_COUNT_SN, ref nc, ref dc, ref fc));
        }

        //------ set info
        public void set_info(ref PrilavelCarAction ca_info)
        {
            // The parameter shadows the field; since it is passed by ref, a null argument is
            // replaced in the caller's variable by a new default PrilavelCarAction, which is then
            // copied into this.ca_info.
            if(ca_info == null) ca_info = new PrilavelCarAction( );
            ca_info.copy(ref this.ca_info);
        }

        //------ for S3F17
        public Int32 send(ref PrilavelCarActionRsp rsp_info, 
                          PrilavelCallback.callback_s3f17 callback, uint upara)
        {
            // send is a plain alias for send_s3f17.
            return(send_s3f17(ref  rsp_info, callback, upara));
        }
        public Int32 send_s3f17(ref PrilavelCarActionRsp rsp_info, 
                                PrilavelCallback.callback_s3f17 callback, uint upara)
        {
            // Both checks return -1 before anything is allocated, so no cleanup is needed on these
            // paths.
            if (ca_info == null) return (-1);
            if (rsp_info == null) return (-1);
            // Clearing first keeps results from an earlier call out of this response.
            rsp_info.clear( );

            int err = 0;
            // All fields are filled before GCHandle.Alloc below, which boxes a copy of this
            // struct; writes to the local after that would not reach the callback.
            TS3F17_attr_save ts3f17_attr = new TS3F17_attr_save( );
            ts3f17_attr.callback = callback;
            ts3f17_attr.rsp_info = rsp_info;
            ts3f17_attr.upara = upara;
            TCACT_ERR_INFO etmp = new TCACT_ERR_INFO();
            // The error block and the saved state must stay in place until the callback runs.
            ts3f17_attr.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(etmp));
            // The block starts as a copy of a freshly constructed TCACT_ERR_INFO; false is passed
            // because the memory is new and holds nothing to release.
            Marshal.StructureToPtr(etmp, ts3f17_attr.erptr, false);
            // The saved struct holds managed references (callback, rsp_info). They reach the
            // callback through this handle.
            IntPtr save_ptr = GCHandle.ToIntPtr(GCHandle.Alloc(ts3f17_attr));

            TCACT_INFO cinfo = new TCACT_INFO();
            err = setup_action_info(ref cinfo);
            // If building the request fails, GemSendS3F17 is skipped and the negative err leads
            // straight to the cleanup below.
            if(err >= 0)
            {
	            err = prilavel_api.GemSendS3F17(eqid, ref(cinfo), ts3f17_attr.erptr, 
	                                      cback_s3f17, save_ptr);
	        }
	        // A negative result releases the error block and the handle here; on success both are
	        // left for callback_S3F17 to free.
	        if(err < 0) 
	        {
	            Marshal.FreeCoTaskMem(ts3f17_attr.erptr);
	            GCHandle.FromIntPtr(save_ptr).Free();
	        }
	        // cinfo is freed on every path, whether or not the send was made.
	        prilavel_lib.PrilavelFreeTCACT_INFO(ref(cinfo));
	        return(err);
        }

        /// <summary>
        /// Held in a static field so the delegate passed to native code stays referenced for the
        /// lifetime of the type and is not collected while a reply is pending.
        /// </summary>
        private static prilavel_api.CallbackS3F17Ptr cback_s3f17 = new prilavel_api.CallbackS3F17Ptr(callback_S3F17);
        private static Int32 callback_S3F17(Int32 eqid, Int32 end_status,
                                            ref TCACT_ERR_INFO rsp, IntPtr save_ptr)
        {
            // Unboxing yields a copy of the saved struct, but rsp_info and callback are
            // references, so writes through them reach the caller's objects.
            TS3F17_attr_save ts3f17_attr = (TS3F17_attr_save)GCHandle.FromIntPtr(save_ptr).Target;
            // caack is copied even when end_status is negative; the error list is read only for a
            // non-negative end_status.
            ts3f17_attr.rsp_info.caack = rsp.caack;
            if(end_status >= 0)
            {
	            // err_list points to err_count pointers, each to one TERR_INFO; with err_count 2
	            // two pointers are copied and two errors are added, each text read as an ANSI
	            // string.
	            int count = rsp.err_count;
	            if(count > 0)
	            {
	                IntPtr[] work1 = new IntPtr[count];
	                Marshal.Copy(rsp.err_list, work1, 0, count);
	                for(int i = 0; i < count; ++i)
	                {
	                    TERR_INFO etmp = (TERR_INFO)Marshal.PtrToStructure(
	                                    work1[i], typeof(TERR_INFO));
	                    ts3f17_attr.rsp_info.add_error( etmp.errcode,
	                                                     Marshal.PtrToStringAnsi(etmp.errtext));
	                }
	            }
	        }
            // The user callback runs before any memory is released, so the response is complete
            // when it is called; a reassignment of rsp_info inside it only changes this local
            // copy.
            ts3f17_attr.callback( eqid, end_status, ref ts3f17_attr.rsp_info, ts3f17_attr.upara);
            // The native error list is released on a non-negative end_status, while both unmanaged
            // blocks are freed on every outcome.
            if(end_status >= 0) prilavel_lib.PrilavelFreeTCACT_ERR_INFO( ref(rsp) );
            Marshal.FreeCoTaskMem(ts3f17_attr.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();
            // Returns 0 to the native caller regardless of end_status.
            return(0);
        }


        //------ for S3F17
        public Int32 send_wait(ref PrilavelCarActionRsp rsp_info)
        {
            if (ca_info == null) return (-1);
            if (rsp_info == null) return (-1);
            rsp_info.clear( );

            int err = 0;
            TCACT_ERR_INFO rinfo = new TCACT_ERR_INFO();
            TCACT_INFO cinfo = new TCACT_INFO();
            err = setup_action_info(ref cinfo);
            if(err >= 0)
            {
	            err = prilavel_api.GemSendS3F17(eqid, ref(cinfo), ref(rinfo), null, IntPtr.Zero);
	            // cinfo is released right after the send, before the reply is examined.
	            prilavel_lib.PrilavelFreeTCACT_INFO(ref(cinfo));
	            // The reply is read only for a result of exactly 0; any other value leaves
	            // rsp_info as cleared above.
	            if(err == 0)
	            {
	                rsp_info.caack = rinfo.caack;
	                int count = rinfo.err_count;
	                if(count > 0)
	                {
	                    IntPtr[] work1 = new IntPtr[count];
	                    Marshal.Copy(rinfo.err_list, work1, 0, count);
	                    for(int i = 0; i < count; ++i)
	                    {
	                        TERR_INFO etmp = (TERR_INFO)Marshal.PtrToStructure(
	                                        work1[i], typeof(TERR_INFO));
	                        rsp_info.add_error( etmp.errcode,
	                                            Marshal.PtrToStringAnsi(etmp.errtext));
	                    }	
	                }
	                prilavel_lib.PrilavelFreeTCACT_ERR_INFO( ref(rinfo) );
	            }
            }
	        return(err);
        }

        //---- internal
        private int setup_action_info(ref TCACT_INFO cinfo)
        {
            int err = 0;
	        prilavel_lib.PrilavelInitTCACT_INFO(ref(cinfo), ca_info.caction_index, 
	                                     ca_info.carid, ca_info.port, ca_info.count);
	        TCACT_PARA para = new TCACT_PARA();
	        for (int i = 0; i < ca_info.count; i++)
	        {
	            switch (ca_info.list[i].attr_index) {
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARAOBJTYPE:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].objtype);
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARAOBJID:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].objid);
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARACAPACITY:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].capacity);
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARAACCESSSTATUS:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].access_status);
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARAIDSTATUS:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].id_status);
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARACONTENTMAP:
		            // A content map is made with its entry count and then filled with one
		            // lotid_list and subst_list pair per index.
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].content_map.count);
                    for (int j = 0; j < ca_info.list[i].content_map.count; j++)
                    {
	                    err = prilavel_lib.PrilavelPutTCACT_CONTENT(ref(para), j, 
	                                                         ca_info.list[i].content_map.lotid_list[j],
	                                                         ca_info.list[i].content_map.subst_list[j]);
                    }
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARALOCATION:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].location);
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARASLOTMAP:
		            // A slot map is made with its count, then each slot id is put at its index.
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].slot_map.count);
                    for (int j = 0; j < ca_info.list[i].slot_map.count; j++)
                    {
	                    err = prilavel_lib.PrilavelPutTCACT_SLOT_INFO(ref(para), j, 
	                                                           ca_info.list[i].slot_map.slotid_list[j]);
                    }
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARAMAPSTATUS:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].map_status);
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARASUBSTCOUNT:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].subst_count);
		            break;
		        case (int)PrilavelGemConstant.CJ_PROCACT_ATTR.PARAUSAGE:
		            prilavel_lib.PrilavelMakeTCACT_PARA(ref(para), ca_info.list[i].attr_index,
				                                 ca_info.list[i].usage);
		            break;
	            }
                // err is set only by the content-map and slot-map puts and holds the result of the
                // last put made for the entry; a negative value stops the loop before that para is
                // added and is returned to the sender, which then skips the send.
                if (err < 0)
                {
                    break;
                }
                prilavel_lib.PrilavelAddTCACT_INFO(ref(cinfo), ref(para));
            }
            return (err);
        }
    
	}
}
