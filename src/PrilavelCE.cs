/*
 * Wraps one collection event held by the native GEM library for an equipment ID. The constructors
 * that take a CE ID read its name, enabled flag and linked report IDs through init_info, and
 * set_ceid repeats that lookup. set_enabled, set_ce_link and get_content send changes to the
 * library, or read encoded data from it, for the current eqid and ceid pair, so eqid must be set
 * before the CE is loaded. Construction, Dispose and the finalizer report to PrilavelDebug under
 * one trace key, which reset_count and get_trace_count also use.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	//------------------------------------------
	// Collection Event
	//------------------------------------------
	public class PrilavelCE : IDisposable
	{
		//---------------------------------------------
		//   user data
		//---------------------------------------------
		public int eqid = 0;   // gem equipment ID
		public uint ceid = 0;    // CE ID

		/// <summary>
		/// valid becomes true only after GemGetCeInfo returned a non-negative result; a failed
		/// lookup leaves name and the lists as they were.
		/// </summary>
		public bool valid = false;
		public string name = null;
		public bool enabled = true;

		/// <summary>
		/// After init_info, rp_count matches the length of rpid_list and rpname_list; clear resets
		/// all three to zero.
		/// </summary>
		public int rp_count = 0;
		public uint[] rpid_list = null;
		public string[] rpname_list = null;

		private bool disposed = false;

		public PrilavelCE() {
			new_up();
		}

		public PrilavelCE(uint ceid) {
			init_info(ceid);
			new_up();
		}

		public PrilavelCE(int eqid) {
			this.eqid = eqid;
			new_up();
		}

		/// <summary>
		/// eqid is assigned before init_info because the lookup reads this.eqid; the constructor
		/// that takes only a ceid queries with eqid 0.
		/// </summary>
		public PrilavelCE(int eqid, uint ceid) {
			this.eqid = eqid;
			init_info(ceid);
			new_up();
		}

		/// <summary>
		/// The finalizer runs only if Dispose was never called, because Dispose suppresses
		/// finalization; in that case Dispose logs 0 first, then this logs -1.
		/// </summary>
		~PrilavelCE() {
			Dispose();
			PrilavelDebug.OutLogN(9, -1);
		}

		public void Dispose()
		{
			// The disposed flag turns repeat calls into no-ops, so clear and the trace log happen
			// once.
			if (!disposed)
			{
				clear();

				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(9, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(9, 1);
		}

		//---------------------------------
		// trace
		//---------------------------------
		public static void reset_count()   // [reset trace count]
		{
			PrilavelDebug.reset_trace_count(9);
		}

		public static int get_trace_count(   // [get trace count]
			ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(9, ref nc, ref dc, ref fc);
		}

		//------------------------------------------------
		//   initialize/clear information
		//------------------------------------------------
		public void clear()	// clear this class information
		{
			// Blanks each report name, then shrinks both arrays to zero length; Array.Resize on a
			// null array creates an empty one, so this also works before any report was loaded.
			name = "";
			for(int n=0; n<rp_count; n++)
				rpname_list[ n] = "";
			Array.Resize(ref rpid_list, 0);
			Array.Resize(ref rpname_list, 0);
			rp_count = 0;
		}

		/// <summary>
		/// ceid is stored even when the lookup fails, so set_enabled and set_ce_link still address
		/// it afterwards.
		/// </summary>
		private int init_info(uint ceid)	// [get CE information]
		{
			//---------------------------------------
			//  get CE information from DLL
			//---------------------------------------
			this.ceid = ceid;

			int ret;
			TCE_INFO einfo = new TCE_INFO();
			ret = prilavel_api.GemGetCeInfo(eqid, ceid, ref einfo);
			// Only a non-negative return fills the fields, and the native TCE_INFO is freed only
			// on this branch.
			if (ret >= 0)
			{
				name = Marshal.PtrToStringAnsi(einfo.name);			// CE name
				if (einfo.ceed == 0) enabled = false;          // CE enabled ?
				else enabled = true;

				rp_count = einfo.rp_count;
				// With zero reports the two lists are not reallocated here.
				if (rp_count > 0)  // RPT exists?
				{
					rpid_list = new uint[rp_count];
					rpname_list = new string[rp_count];

					// The native IDs are ints; they are copied into an int[] and then cast to
					// uint, so a stored -1 would read as 4294967295.
					int[] xrpid = new int[rp_count];
					Marshal.Copy(einfo.rpid, xrpid, 0, rp_count);
					// rpname points to rp_count string pointers, and each is read as an ANSI
					// string.
					IntPtr[] xrpname = new IntPtr[rp_count];
					Marshal.Copy(einfo.rpname, xrpname, 0, rp_count);
					for(int m=0; m<rp_count; m++)
					{
						rpid_list[m] = (uint) xrpid[m];
						rpname_list[m] = Marshal.PtrToStringAnsi(xrpname[m]);
					}
				}
				prilavel_lib.PrilavelFreeTCE_INFO(ref einfo); 

				valid = true;
			}
			else {
				valid = false;
			}
			return ret;
		}

		//------------------------------------------------
		//   S2F35 : set CE link
		//   S2F37 : CE enabled or disabled
		//------------------------------------------------
		public int set_ceid(uint ceid)
		{
			return init_info(ceid);
		}

		public int set_enabled(bool f)
		{
			// The local flag changes before the library call, so it stays changed even when
			// GemSetCeEnabled returns an error.
			enabled = f;

			// The flag is passed to the library as 1 for true and 0 for false.
			int bf = 0;
			if (f) bf = 1;

			return prilavel_api.GemSetCeEnabled(eqid, ceid, bf);
		}

		//------------------------------------------------
		//   S6F15 : get CE contents
		//------------------------------------------------
		public int get_content(ref PrilavelCeContent cinfo)	// get RP contents
		{
			// A null target returns -1 before any memory is allocated.
			if (cinfo == null) return	-1;

			// cinfo is emptied and tagged with this eqid and ceid before encoding, so on an encode
			// failure it holds no contents.
			cinfo.free();
			cinfo.eqid = eqid;
			cinfo.ceid = ceid;

			DSHMSG s6f15 = new DSHMSG();
			// A 128 KB unmanaged scratch area is handed to the encoder as the message text buffer;
			// it is freed once decoding returns, whatever the result.
			int upsize = 131072;     // 128 Kilo bytes
			IntPtr uptr = Marshal.AllocCoTaskMem(upsize);

			int hret = prilavel_lib.PrilavelEncodeS6F11(eqid, ceid, 0,
				ref s6f15, uptr, upsize);
			// Decoding runs only when the encoder returned 0; otherwise the encoder's code is
			// returned unchanged.
			if (hret == 0)  hret = cinfo.decode(ref s6f15);
			Marshal.FreeCoTaskMem(uptr);

			return hret;
		}

		//------------------------------------------------
		//   CEID List
		//------------------------------------------------
		public int get_id_count(int eqid) {  // get count of id list
			this.eqid = eqid;
			return	get_id_count();
		}

		/// <summary>
		/// A negative count from the library is reported as 0.
		/// </summary>
		public int get_id_count() {  // get count of id list
			int n = prilavel_api.GemGetCeCount(eqid);
			if (n < 0) n = 0;
			return	n;
		}

		public int get_id_list(		// get made id list
			uint[] id_list,			    // array ( uint[])
			string[] name_list,			 // array (string[])
			int list_size)			   // element size of array
		{
			IntPtr pml;
			pml = new IntPtr();

			int ret = prilavel_api.GemGetCeList(eqid, ref pml);
			if (ret == 0) {
				// If the list fetch fails, the library's code is returned; otherwise the caller's
				// arrays and list_size go to StoreBIN_DLIST and its result is returned.
				ret = PrilavelIdList.StoreBIN_DLIST(pml, id_list, name_list, list_size);
			}

			return ret;
		}

		//---------------------------------
		//   set link between CE and RP
		//---------------------------------
		public int set_ce_link	//  S2F35 creation
			(
			int rp_count,		  // count of RPT
			uint[] rp_list		// RPT list
			)
		{
			// An empty list still gets a one-element array: rp_count 0 gives an int_list of length
			// 1 that is never read, because the int overload copies only when rp_count is above 0.
			int xcount = rp_count;
			if (xcount == 0) xcount = 1;

			int[] int_list = new int[xcount];
			// Casting uint to int keeps the bit pattern in the default unchecked context, so
			// Marshal.Copy can write the IDs as ints.
			for (int n=0; n<rp_count; n++) int_list[n] = (int) rp_list[n]; 

			return set_ce_link(rp_count, int_list);
		}

		/// <summary>
		/// Builds the request as one TCE_LINK inside a TCE_LIST whose ce_list is a one-entry
		/// pointer array, calls GemSetCeRpLink, then frees all three unmanaged blocks.
		/// </summary>
		public int set_ce_link	//  S2F35 creation
			(
			int rp_count,		  // count of RPT
			int[] rp_list		// RPT list
			)
		{
			int ret;								// return value

			//---------------------------------------
			//  memory space for one CE
			//---------------------------------------
			TCE_LINK def_one = new TCE_LINK();

			def_one.ceid = ceid;
			def_one.count = rp_count;

			if (rp_count > 0) {
				// Four bytes per ID matches the int elements copied in next.
				def_one.rpid_list = Marshal.AllocCoTaskMem(4 * rp_count);
				Marshal.Copy(rp_list, 0, def_one.rpid_list, rp_count);
			}

			//---------------------------------------
			//  memory for link list
			//---------------------------------------
			TCE_LIST def_link = new TCE_LIST();
			def_link.count = 1;

			// ptr1 receives the marshaled TCE_LINK, and ptr2 holds the single pointer to it that
			// becomes ce_list.
			IntPtr ptr1 = Marshal.AllocCoTaskMem(Marshal.SizeOf(def_one));
			IntPtr ptr2 = Marshal.AllocCoTaskMem(Marshal.SizeOf(ptr1));
			def_link.ce_list = ptr2;

			// fDeleteOld is false because ptr1 is freshly allocated memory with nothing to
			// release.
			Marshal.StructureToPtr(def_one, ptr1, false);
			Marshal.WriteIntPtr(ptr2, 0, ptr1);

			//---------------------------------------
			//  create S2F35
			//---------------------------------------
			ret = prilavel_api.GemSetCeRpLink(eqid, ref def_link);

			//---------------------------------------
			//  free memory
			//---------------------------------------
			if (rp_count > 0) {
				Marshal.FreeCoTaskMem(def_one.rpid_list);
			}

			// Every block is freed after the call, whatever its result.
			Marshal.FreeCoTaskMem(ptr2);
			Marshal.FreeCoTaskMem(ptr1);

			return ret;
		}
	}
}
