//
//  Process Job Spec
//
using System;

namespace ObdeLia
{
	/// <summary>
	/// Groups a process job id with a list of named control rules and a list of status-keyed output
	/// rules, counted under the GEM_PCS_COUNT_SN trace slot; both constructors create the two
	/// lists, so the add and copy methods can call them directly.
	/// </summary>
	public  class PrilavelProcControlSpec : IDisposable
	{
	    public string prjobid;
	    public PrilavelControlRule control_rule_list;
	    public PrilavelOutputRule  output_rule_list;

	    //---- Constructor
	    public PrilavelProcControlSpec()
	    {
	        control_rule_list = new PrilavelControlRule();
	        output_rule_list  = new PrilavelOutputRule();
	        new_up();
	    }
	    public PrilavelProcControlSpec(string prjid)
	    {
            prjobid = prjid;
	        control_rule_list = new PrilavelControlRule();
	        output_rule_list  = new PrilavelOutputRule();
	        new_up();
	    }
	    //---- Destructor
	    ~PrilavelProcControlSpec()
	    {
	        this.Dispose();
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_PCS_COUNT_SN, -1);
	    }
	    public void Dispose()
	    {
	        if (!disposed)
	        {
	            // Both rule lists are disposed but the references are kept.
	            if(control_rule_list != null) control_rule_list.Dispose();
	            if(output_rule_list != null) output_rule_list.Dispose();
	            GC.SuppressFinalize(this);
	            disposed = true;
	            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_PCS_COUNT_SN, 0);
	        }
	    }
	    private bool disposed = false;
	    
	    //---- new_up
	    private void new_up()
	    {
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_PCS_COUNT_SN, 1);
	    }

	    //---- for Count
	    public static void reset_count()
	    {
	        PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_PCS_COUNT_SN);
	    }
	    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	    {
	        return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_PCS_COUNT_SN, ref nc, ref dc, ref fc));
	    }
	
	    //------- clear
	    public void clear()
	    {
	        // clear empties the rules but keeps prjobid.
	        if(control_rule_list != null) control_rule_list.clear();
	        if(output_rule_list != null)  output_rule_list.clear();
	    }

	    //------- setting
	    public void set_prjid(string prjid)
	    {
	        prjobid = prjid;
	    }
	    public void add_control_rule(string name, int format, int size, IntPtr value)
	    {
	        control_rule_list.add_control_rule(name, format, size, value);
	    }
	    public void add_output_rule(int status, int format, int size, IntPtr value)
	    {
	        output_rule_list.add_output_rule(status, format, size, value);
	    }

	    //------- copy
	    public void copy(ref PrilavelProcControlSpec dst)
	    {
	        // Only the rules are copied and dst.prjobid is unchanged; dst's two lists must exist,
	        // since each copy clears its target first.
	        dst.clear();
	        control_rule_list.copy(ref dst.control_rule_list);
	        output_rule_list.copy (ref dst.output_rule_list);
	    }
	}

	/// <summary>
	/// Array of PrilavelObjPara entries where count is the number of used elements, counted under
	/// the GEM_CRULE_COUNT_SN trace slot.
	/// </summary>
	public  class PrilavelControlRule : IDisposable
	{
	    public int			  count;
	    public PrilavelObjPara[] control_list;

	    //---- Constructor
	    public PrilavelControlRule()
	    {
	        new_up();
	    }
	    //---- Destructor
	    ~PrilavelControlRule()
	    {
	        this.Dispose();
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CRULE_COUNT_SN, -1);
	    }
	    public void Dispose()
	    {
	        if (!disposed)
	        {
	            // Disposes the first count entries, then drops the array so that count 0 and a
	            // null list match.
	            for(int i = 0; i < count; ++i)
	                this.control_list[i].Dispose();
	            count = 0;
	            control_list = null;
	            GC.SuppressFinalize(this);
	            disposed = true;
	            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CRULE_COUNT_SN, 0);
	        }
	    }
	    private bool disposed = false;
	    
	    //---- new_up
	    private void new_up()
	    {
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_CRULE_COUNT_SN, 1);
	    }

	    //---- for Count
	    public static void reset_count()
	    {
	        PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_CRULE_COUNT_SN);
	    }
	    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	    {
	        return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_CRULE_COUNT_SN, ref nc, ref dc, ref fc));
	    }
	
	    //------- clear
	    public void clear()
	    {
	        // Each entry's free runs before the array is shrunk to empty.
	        free();
	        count = 0;
	        Array.Resize(ref this.control_list, 0);
	    }

	    //------- adding
	    public void add_control_rule(string name, int format, int size, IntPtr value)
	    {
	        if(this.control_list == null)
	        {
	            Array.Resize(ref this.control_list, 0);
	        }
	        // With count 2 the array grows to length 3, the new PrilavelObjPara is stored at index
	        // 2 and count becomes 3.
	        Array.Resize(ref this.control_list, count+1);
	        this.control_list[count++] = new PrilavelObjPara(name, format, size, value);
	    }

	    //------- copy
	    public void copy(ref PrilavelControlRule dst)
	    {
	        // Clearing runs free on dst's old entries before they are replaced.
	        dst.clear();
	        // Each copied entry is a new PrilavelObjPara built from the source fields, so the two lists
	        // do not share parameter objects.
	        Array.Resize(ref dst.control_list, count);
	        // dst.count is set directly instead of through add_control_rule, so the array is
	        // resized once.
	        dst.count = count;
	        for(int i = 0; i < count; ++i)
	        {
	            dst.control_list[i] = new PrilavelObjPara(control_list[i].name,
	                                                 control_list[i].format,
	                                                 control_list[i].size,
	                                                 control_list[i].value);
	        }
	    }

        //===> for private
	    //------- clear
	    private void free()
	    {
	        // Calls free on each used entry but leaves it in the array; clear follows this with
	        // the resize.
	        for(int i = 0; i < count; ++i)  control_list[i].free();
	    }

	}

	//---- Output Rule
	public  class PrilavelOutputRule : IDisposable
	{
	    /// <summary>
	    /// count is the number of used PrilavelStatusPara entries in output_list; the class is
	    /// counted under the GEM_ORULE_COUNT_SN trace slot.
	    /// </summary>
	    public int			   count;
	    public PrilavelStatusPara[] output_list;

	    //---- Constructor
	    public PrilavelOutputRule()
	    {
	        new_up();
	    }
	    //---- Destructor
	    ~PrilavelOutputRule()
	    {
	        this.Dispose();
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_ORULE_COUNT_SN, -1);
	    }
	    public void Dispose()
	    {
	        if (!disposed)
	        {
	            // Unlike PrilavelControlRule, output_list keeps its array reference after Dispose, only
	            // count is reset.
	            for(int i = 0; i < count; ++i)
	                this.output_list[i].Dispose();
	            count = 0;
	            GC.SuppressFinalize(this);
	            disposed = true;
	            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_ORULE_COUNT_SN, 0);
	        }
	    }
	    private bool disposed = false;
	    
	    //---- new_up
	    private void new_up()
	    {
	        PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_ORULE_COUNT_SN, 1);
	    }

	    //---- for Count
	    public static void reset_count()
	    {
	        PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_ORULE_COUNT_SN);
	    }
	    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
	    {
	        return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_ORULE_COUNT_SN, ref nc, ref dc, ref fc));
	    }
	
	    //------- clear
	    public void clear()
	    {
	        free();
	        count = 0;
	        // Array.Resize to 0 also turns a null list into an empty array.
	        Array.Resize(ref this.output_list, 0);
	    }

	    //------- adding
	    public void add_output_rule(int status, int format, int size, IntPtr value)
	    {
	        // Array.Resize creates the array on first use; with count 0 it becomes length 1, the
	        // entry goes to index 0 and count becomes 1.
	        Array.Resize(ref this.output_list, count+1);
	        this.output_list[count++] = new PrilavelStatusPara(status, format, size, value);
	    }
	
	    //------- copy
	    public void copy(ref PrilavelOutputRule dst)
	    {
	        dst.clear();
	        Array.Resize(ref dst.output_list, count);
	        // dst.count is set directly, so the array is resized once for all entries.
	        dst.count = count;
	        for(int i = 0; i < count; ++i)
	        {
	            // Each copied entry is a new PrilavelStatusPara built from the source fields, so the
	            // two lists do not share entries.
	            dst.output_list[i] = new PrilavelStatusPara(output_list[i].status,
	                                                   output_list[i].format,
	                                                   output_list[i].size,
	                                                   output_list[i].value);
	        }
	    }

        //===> for private
	    //------- clear
	    private void free()
	    {
	        // Runs free on each used entry without removing it; clear drops the entries
	        // afterwards.
	        for(int i = 0; i < count; ++i)  output_list[i].free();
	    }
	}
}
