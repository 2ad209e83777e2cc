using System;
using System.Threading;                 //. using String , Timer ...
using Prilavel;
namespace ObdeLia
{
	/// <summary>
	/// Field order and types set the memory layout seen by native code, so reordering, inserting or
	/// retyping a field shifts every later offset; IntPtr fields also change size between 32- and
	/// 64-bit processes.
	/// </summary>
	public struct TV_INFO
    {
        public UInt32 vid;      //. VID
        public IntPtr name;
        public byte format;//byte
        public Int32 asize;
        public Int32 min_asize;
        public Int32 max_asize;
        public IntPtr val;
        public IntPtr min;
        public IntPtr max;
        public IntPtr nominal;
        public IntPtr units;
        public Int32 lmt_state;
        public Int32 c_limitid;
        public Int32 lmt_dir;
        public Int32 limitid_count;
        public IntPtr limitid_list;
        public Int32 ce_count;
        public IntPtr ce_name;
        public IntPtr ceid;
        public Int32 count;
        public IntPtr valx;
        public IntPtr capt;
        public IntPtr old_min;
        public IntPtr old_max;
        public SYSTEMTIME tstamp;
    }
    public struct TV_VALUE
    {
        public UInt32 vid;
        public Int32 format;
        public Int32 asize;
        public IntPtr value;
    }
    /// <summary>
    /// count gives how many entries vv_list points to.
    /// </summary>
    public struct TV_VALUE_LIST
    {
        public Int32 count;
        public IntPtr vv_list;
    }



    public struct T_ICODE_NAME
    {
        public int icode;
        /// <summary>
        /// A string field is marshaled as a native string pointer, unlike the raw IntPtr fields in
        /// the other layouts.
        /// </summary>
        public string iname;
    };
}
