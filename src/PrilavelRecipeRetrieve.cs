/*
 * Holds a recipe id and an integer security code counted under the GEM_RETR_COUNT_SN trace slot;
 * decode fills both from a received S15F17 message, and the second constructor sets them directly.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	public  class PrilavelRecipeRetrieve : IDisposable
	{
	    public string rcpid;
	    public int    seccode;

	    //---- Constructor
	    public PrilavelRecipeRetrieve()
	    {
	        new_up();
	    }
	    public PrilavelRecipeRetrieve(string rcpid, int seccode)
	    {
            this.rcpid = rcpid;
            this.seccode = seccode;
	        new_up();
	    }

	    //---- Destructor
	    ~PrilavelRecipeRetrieve()
	    {
	        this.Dispose();
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_RETR_COUNT_SN, -1);
	    }
	    public void Dispose()
	    {
	        if (!disposed)
	        {
	            GC.SuppressFinalize(this);
	            disposed = true;
	            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_RETR_COUNT_SN, 0);
	        }
	    }
	    private bool disposed = false;
	    
	    //---- new_up
	    private void new_up()
	    {
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_RETR_COUNT_SN, 1);
	    }

	    //---- for Count
	    public static void reset_count()
	    {
	        PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_RETR_COUNT_SN);
	    }
	    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	    {
	        return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_RETR_COUNT_SN, ref nc, ref dc, ref fc));
	    }

	    //---- for Recipe Retrieve
	    public int decode(ref DSHMSG smsg)
	    {
	        TRCP_RETRIEVE_INFO finfo = new TRCP_RETRIEVE_INFO();
	        int err = prilavel_lib.PrilavelDecodeS15F17(ref smsg, ref finfo);
	        // On a negative decode result -1 is returned, rcpid and seccode keep their old values
	        // and the native free is skipped.
	        if(err < 0) return(-1);	
	        // The recipe id is read into a managed string before finfo is handed to
	        // PrilavelFreeTRCP_RETRIEVE_INFO; seccode is a plain copied integer.
	        rcpid = Marshal.PtrToStringAnsi(finfo.rcpspec);
	        seccode = finfo.seccode;
	        prilavel_lib.PrilavelFreeTRCP_RETRIEVE_INFO(ref finfo);
	        // Any non-negative decode result becomes 0.
	        return(0);
	    }
	}
}
