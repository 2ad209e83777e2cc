/*
 * Holds a recipe id, the id to rename it to and an equipment id, counted under the
 * GEM_REC_COUNT_SN trace slot. do_rename hands the three values to prilavel_api.GemRenameRcpId,
 * while decode fills both ids from a received S15F5 message, so the same object can issue a rename
 * or record an incoming one.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	public  class PrilavelRecipeRename : IDisposable
	{
	    public string rcpid;
	    public string new_rcpid;
	    /// <summary>
	    /// Stays 0 when a constructor without eqid is used.
	    /// </summary>
	    public int eqid = 0;

	    //---- Constructor
	    public PrilavelRecipeRename()
	    {
	        new_up();
	    }
	    public PrilavelRecipeRename(string rcpid, string new_rcpid)
	    {
	        set_name(rcpid, new_rcpid);
	        new_up();
	    }
	    public PrilavelRecipeRename(int eqid)
	    {
	        this.eqid = eqid;
	        new_up();
	    }
	    public PrilavelRecipeRename(int eqid, string rcpid, string new_rcpid)
	    {
	        this.eqid = eqid;
	        set_name(rcpid, new_rcpid);
	        new_up();
	    }

	    //---- Destructor
	    ~PrilavelRecipeRename()
	    {
	        this.Dispose();
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_REC_COUNT_SN, -1);
	    }
	    public void Dispose()
	    {
	        if (!disposed)
	        {
	            // The object owns no resources, so Dispose only marks itself and logs 0.
	            GC.SuppressFinalize(this);
	            disposed = true;
	            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_REC_COUNT_SN, 0);
	        }
	    }
	    private bool disposed = false;
	    
	    //---- new_up
	    private void new_up()
	    {
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_REC_COUNT_SN, 1);
	    }

	    //---- for Count
	    public static void reset_count()
	    {
	        PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_REC_COUNT_SN);
	    }
	    /// <summary>
	    /// The three ref counters are filled from the shared trace slot for this class; the meaning
	    /// of each comes from PrilavelDebug.
	    /// </summary>
	    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	    {
	        return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_REC_COUNT_SN, ref nc, ref dc, ref fc));
	    }

	    //---- for Recipe Rename
	    public void set_name(string rcpid, string new_rcpid)
	    {
	        this.rcpid = rcpid;
	        this.new_rcpid = new_rcpid;
	    }
	    public Int32 do_rename()
	    {
	        // The native result is returned unchanged.
	        return(prilavel_api.GemRenameRcpId(eqid, rcpid, new_rcpid));
	    }
	    public Int32 decode(ref DSHMSG smsg)
	    {
	        TRCP_RENAME_INFO finfo = new TRCP_RENAME_INFO();
	        int err = prilavel_lib.PrilavelDecodeS15F5(ref smsg, ref finfo);
	        // A negative decode result returns -1 with both ids left as they were and without
	        // calling the native free.
	        if(err < 0) return(-1);	
	        // Both strings are read into managed strings before finfo is handed to
	        // PrilavelFreeTRCP_RENAME_INFO.
	        rcpid = Marshal.PtrToStringAnsi(finfo.rmnsspec);
	        new_rcpid = Marshal.PtrToStringAnsi(finfo.rmnewns);
	        prilavel_lib.PrilavelFreeTRCP_RENAME_INFO(ref finfo);
	        // Any non-negative decode result maps to 0.
	        return(0);
	    }
	}
}
