/*
 * Keeps a managed copy of one substrate record and moves it to and from the native GEM library.
 * alloc_id registers an ID, set writes the fields followed by any location history, get reads them
 * back including history, and delete removes the record. init clears the ID, name, history and
 * index, and runs first in set_id, alloc_id, init_set and get, so those calls discard what the
 * object held. Construction and disposal are logged to PrilavelDebug under this class's trace key.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	//------------------------------------------
	// substrate input 
	//------------------------------------------
	public class PrilavelSubst : IDisposable
	{
		public int eqid = 0;   // gem equipment ID
		public string substid = "";
		/// <summary>
		/// index is filled by GemAllocSubstInfo and reset to -1 by init; nothing else here reads
		/// it.
		/// </summary>
		private int index = 0;
		public int state = 0;
		public string name = "";

		public string acquired_id = null;
		public string lot_id = null;
		public string location = null;
		public string source = null;
		public string destination = null;
		public string batch_location = null;
		public string pos_in_batch = null;
		public int id_status = 0;
		public int material_status = 0;
		public int proc_state = 0;
		public int loc_state = 0;
		public int usage = 0;
		public int type = 0;

		/// <summary>
		/// hist_count is kept equal to hist_list's length by clear_hist, add_hist, add_loc_hist and
		/// copy.
		/// </summary>
		public int hist_count = 0;
		public PrilavelLocHist[] hist_list = null;

		private bool disposed = false;

		public PrilavelSubst() {
			new_up();
		}

		public PrilavelSubst(string substid) {
			this.substid = substid;
			new_up();
		}

		public PrilavelSubst(int eqid)	{
			this.eqid = eqid;
			new_up();
		}

		public PrilavelSubst(int eqid, string substid) {
			this.eqid = eqid;
			this.substid = substid;
			new_up();
		}

		~PrilavelSubst() {
			Dispose();
			PrilavelDebug.OutLogN(167, -1);
		}

		/// <summary>
		/// Disposes every history entry before zeroing hist_count; copy shares entries by
		/// reference, so disposing one object clears the history strings its copies see.
		/// </summary>
		public void Dispose() {
			if (!disposed) {
				for(int n=0; n<hist_count; n++) {
					hist_list[n].Dispose();
				}
				hist_count = 0;

				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(167, 0);
			}
		}

		private void new_up() {
			PrilavelDebug.OutLogN(167, 1);
		}

		//---------------------------------
		// trace
		//---------------------------------
		public static void reset_count()   // [reset trace count]
		{
			PrilavelDebug.reset_trace_count(167);
		}

		public static int get_trace_count(   // [get trace count]
			ref int nc, ref int dc, ref int fc) {
			return PrilavelDebug.get_trace_count(167, ref nc, ref dc, ref fc);
		}

		//------------------------------------------------
		//   SUBST STATUS
		//------------------------------------------------
		public void init_set(
			string substid, string acquired_id, string lot_id,
			string location, string source, string destination,
			string batch_location, string pos_in_batch,
			int id_status, int material_status,
			int proc_state, int state, int loc_state,
			int usage, int type) {

			// init runs first, so the history and index are reset before the new values go in.
			init();

			this.substid = substid;
			this.acquired_id = acquired_id;
			this.lot_id = lot_id;
			this.location = location;
			this.source = source;
			this.destination = destination;
			this.batch_location = batch_location;
			this.pos_in_batch = pos_in_batch;
			this.id_status = id_status;
			this.material_status = material_status;
			this.proc_state = proc_state;
			this.state = state;
			this.loc_state = loc_state;
			this.usage = usage;
			this.type = type;

			this.hist_count = 0;
		}

		public void set_id(string substid) {
			// Clears name, history and index along with the old ID, but leaves the status fields
			// as they were.
			init();
			this.substid = substid;
		}

		public int alloc_id() {
			return alloc_id(substid);
		}

		/// <summary>
		/// Clears the object, then asks the library for a slot; only a non-negative result stores
		/// substid as both ID and name, so a failure leaves them empty.
		/// </summary>
		public int alloc_id(string substid) { // allocate Substrate ID
			init();
			int nret = prilavel_api.GemAllocSubstInfo(eqid, substid, ref index);
			if (nret >= 0) {
				this.substid = name = substid;
			}
			return nret;
		}

		private void init() { // initialize
			substid = name = "";
			clear_hist();
			index = -1;
		}

		public void clear_hist() {   // clear location history
			hist_count = 0;
			Array.Resize(ref hist_list, 0);
		}

		public void add_hist(ref PrilavelLocHist sinfo) {  // add location history
			// Grows the array by one and stores the caller's object, so the history holds that
			// reference, not a copy.
			Array.Resize(ref hist_list, hist_count+1);
			hist_list[hist_count] = new PrilavelLocHist();
			hist_list[hist_count++] = sinfo;
		}

		public int set() {
			// A null or empty ID returns -1 before any native call.
			if (substid == null || substid == "") return	-1;

			TSUBST_INFO xsub = new TSUBST_INFO();
			// The native record is built from the current field values; history is written only if
			// the main record was accepted.
			prilavel_lib.PrilavelInitSubstInfo(ref xsub, 
				substid, acquired_id, lot_id, location, source, destination,
				batch_location, pos_in_batch,
				id_status, material_status, proc_state,
				state, loc_state, usage, type);
			int ret = prilavel_api.GemSetSubstInfo(eqid, ref xsub);

			if (ret >= 0) {
				// With history present, the result of GemSetSubstLocHistory becomes the return
				// value; entries are added in hist_list order.
				if (hist_count > 0) {
					TSUBST_LOC_HIST xhis = new TSUBST_LOC_HIST();
					prilavel_lib.PrilavelInitSubstLocHist(ref xhis, hist_count);
					for(int n=0; n<hist_count; n++) {
						prilavel_lib.PrilavelAddSubstLocHist(ref xhis,
							hist_list[n].location,
							hist_list[n].time_in, 
							hist_list[n].time_out);
					}
					ret = prilavel_api.GemSetSubstLocHistory(eqid, substid, ref xhis);
				}
			}

			// xsub is freed whether or not the writes succeeded.
			prilavel_lib.PrilavelFreeTSUBST_INFO(ref xsub);
			return	ret;
		}

		public int get() {
			return get_info(substid);
		}

		/// <summary>
		/// substid is overwritten before reading; if the lookup fails, get_info has already run
		/// init, so the ID is left empty.
		/// </summary>
		public int get(string substid) {
			this.substid = substid;
			return	get();
		}

		private int get_info(string substid) {
			// Only the empty string is rejected before init; after init a failed lookup returns -1
			// with ID, name and history empty.
			if (substid == "") return -1;

			init();
			
			TSUBST_INFO xsub = new TSUBST_INFO();
			int ret = prilavel_api.GemGetSubstInfo(eqid, substid, ref xsub);
			if (ret < 0) return -1;
			this.substid = name = substid;

			// Each native string pointer is read as ANSI; PtrToStringAnsi returns null for a zero
			// pointer.
			acquired_id = Marshal.PtrToStringAnsi(xsub.acquiredID);	// acquired substrate ID
			lot_id = Marshal.PtrToStringAnsi(xsub.lotID);			// lot ID
			location = Marshal.PtrToStringAnsi(xsub.subst_locID);		// location
			source = Marshal.PtrToStringAnsi(xsub.subst_source);		// source equipment type & Communication ID
			destination = Marshal.PtrToStringAnsi(xsub.subst_destination);	// destination equipment type & ID
			batch_location = Marshal.PtrToStringAnsi(xsub.batch_locID);	// batch location
			pos_in_batch = Marshal.PtrToStringAnsi(xsub.subst_pos_in_batch);	// substrate position in batch

			id_status = xsub.substIDstatus;			// substrate ID status
			material_status = xsub.material_status;		// substrate material status
			proc_state = xsub.subst_proc_state;			// substrate processing status
			state = xsub.subst_state;					// substrate status
			loc_state = xsub.subst_loc_state;			// substrate location status
			usage = xsub.subst_usage;					// substrate usage
			type = xsub.subst_type;						// substrate type
			// History is cleared again so the result holds only what the library returned.
			clear_hist();

			//--------------------------------------------------
			// store substrate location history into my class
			//--------------------------------------------------
			if (xsub.hist != IntPtr.Zero) {
				// hist points to a TSUBST_LOC_HIST with three parallel pointer arrays; entry n
				// takes location, time-in and time-out at index n, so a hist_count of 2 appends
				// two PrilavelLocHist objects in order.
				TSUBST_LOC_HIST xhi =
					(TSUBST_LOC_HIST)Marshal.PtrToStructure(xsub.hist, typeof(TSUBST_LOC_HIST));
				int ni = xhi.hist_count;
				if (ni > 0) {
					IntPtr[] ploc = new IntPtr[ni];
					Marshal.Copy(xhi.subst_locID, ploc, 0, ni);
					IntPtr[] pin = new IntPtr[ni];
					Marshal.Copy(xhi.TimeIn, pin, 0, ni);
					IntPtr[] pot = new IntPtr[ni];
					Marshal.Copy(xhi.TimeOut, pot, 0, ni);
					for(int n=0; n<ni; n++) {
						PrilavelLocHist shi = new PrilavelLocHist();
						shi.location = Marshal.PtrToStringAnsi(ploc[n]);
						shi.time_in = Marshal.PtrToStringAnsi(pin[n]);
						shi.time_out = Marshal.PtrToStringAnsi(pot[n]);
						add_hist(ref shi);
					}
				}
			}
			prilavel_lib.PrilavelFreeTSUBST_INFO(ref xsub);

			// Success always returns 0 rather than the library's own result.
			return	0;
		}

		/// <summary>
		/// Unlike add_hist, this builds a new entry from the three strings.
		/// </summary>
		public void add_loc_hist(string loc, string tin, string tout) {
			Array.Resize(ref hist_list, hist_count+1);
			hist_list[hist_count++] = new PrilavelLocHist(loc, tin, tout);
		}

		//------------------------------------------------
		//   Substrate ID List
		//------------------------------------------------
		public int get_id_count(int eqid) {  // get count of id list
			this.eqid = eqid;
			return	get_id_count();
		}

		/// <summary>
		/// A negative count from the library is reported as 0.
		/// </summary>
		public int get_id_count() {  // get count of id list
			int n = prilavel_api.GemGetSubstCount(eqid);
			if (n < 0) n = 0;
			return	n;
		}

		public int get_id_list(		// get made id list
			string[] id_list,			    // array (string)
			string[] name_list,			// array (string)
			int list_size) {			    // element size of array
			IntPtr pml;
			pml = new IntPtr();

			int ret = prilavel_api.GemGetSubstList(eqid, ref pml);
			if (ret == 0) {
				// If the fetch fails, the library's code is returned; otherwise the result of
				// StoreText_DLIST filling the caller's arrays.
				ret = PrilavelIdList.StoreText_DLIST(pml, id_list, name_list, list_size);
			}

			return ret;
		}

		//------------------------------------------------
		//   remove unused substrate
		//------------------------------------------------
		public int delete() {
			return	delete(substid);
		}

		public int delete(string substid)	{   // delete substrate information
			// An empty ID returns -1; the record is removed only in the library, and the managed
			// fields are left unchanged.
			if (substid == "") return -1;

			return	prilavel_api.GemDelSubstInfo(eqid, substid);
		}

		//------------------------------------------------
		//   copy
		//------------------------------------------------
		public void copy(ref PrilavelSubst dst) {   // copy this info.
			// Copies eqid and every public field; index is private and not copied, so dst keeps
			// its own.
			dst.eqid = eqid;
			dst.substid = substid;
			dst.state = state;
			dst.name = name;
			dst.acquired_id = acquired_id;
			dst.lot_id = lot_id;
			dst.location = location;
			dst.source = source;
			dst.destination = destination;
			dst.batch_location = batch_location;
			dst.pos_in_batch = pos_in_batch;
			dst.id_status = id_status;
			dst.material_status = material_status;
			dst.proc_state = proc_state;
			dst.loc_state = loc_state;
			dst.usage = usage;
			dst.type = type;
			dst.hist_count = hist_count;
			// dst's array is resized to hist_count, and its slots then point at the same
			// PrilavelLocHist objects as this one.
			Array.Resize(ref dst.hist_list, hist_count);
			for(int n=0; n<hist_count; n++) {
				dst.hist_list[n] = hist_list[n];
			}
		}
	}
}
