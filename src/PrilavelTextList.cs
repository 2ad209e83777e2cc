//
//   Text List
//
using System;

namespace ObdeLia
{
	/// <summary>
	/// Growable array of strings with count kept equal to its length by clear and add_text, counted
	/// under the GEM_TEXT_COUNT_SN trace slot; Dispose clears the list.
	/// </summary>
	public class PrilavelTextList : System.IDisposable
	{
        public int count;
        /// <summary>
        /// Null until the first clear or add_text, both of which work on null because Array.Resize
        /// creates a new array.
        /// </summary>
        public  string[] text_list;

        //---- Constructor
        public PrilavelTextList()
        {
            new_up();
        }

        //---- Destructor
        ~PrilavelTextList()
        {
            this.Dispose();
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_TEXT_COUNT_SN, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                this.clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_TEXT_COUNT_SN, 0);
            }
        }
        private bool disposed = false;
        
        //---- new_up
        private void new_up()
        {
            PrilavelDebug.OutLogN((int)PrilavelDebug.trace_sn.GEM_TEXT_COUNT_SN, 1);
        }

        //---- for Count
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count((int)PrilavelDebug.trace_sn.GEM_TEXT_COUNT_SN);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return(PrilavelDebug.get_trace_count((int)PrilavelDebug.trace_sn.GEM_TEXT_COUNT_SN, ref nc, ref dc, ref fc));
        }
	
	    //------- clear
	    public void clear()
	    {
	        this.count = 0;
	        Array.Resize(ref this.text_list, 0);
	    }

	    //------- adding
	    public void add_text(string text)
	    {
	        // Each call grows the array by one: with count 1 it becomes length 2, the text goes to
	        // index 1 and count becomes 2.
	        Array.Resize(ref this.text_list, this.count+1);
	        this.text_list[this.count++] = text;
	    }

	    //------- copy
	    public void copy(ref PrilavelTextList dst)
	    {
	        // dst must be non-null; its old contents are dropped and the same string references
	        // are appended in order.
	        dst.clear();
	        for(int i = 0; i < count; ++i)
	        {
	            dst.add_text(this.text_list[i]);
	        }
	    }
	}
}
