/*
 * Holds a command as an object spec, a command name and a list of named parameters, built up with
 * the add_ methods or filled by decode from a natively decoded message. Three parallel arrays
 * share each parameter's index: list holds the parameter, sub_list holds the items of a format-0
 * list parameter, and mlist holds the named sub-parameters of an entry that set_multi has marked.
 * count is the number of entries, and each add_para grows all three arrays by one so they stay the
 * same length. Construction, disposal and finalization are reported to PrilavelDebug.OutLogN under
 * id 28 with 1, 0 and -1.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
	public class PrilavelERCmd: IDisposable {
        public int eqid = 0;
		public string objspec;
		public string cmd;
		public int count;
		/// <summary>
		/// Indexed 0 to count - 1 in step with sub_list and mlist; add_para, clear and copy resize
		/// all three together.
		/// </summary>
		public PrilavelObjParaList[] list;
		/// <summary>
		/// A slot gets an item list only when its entry was added with format 0; other slots stay
		/// null, which free and copy check for.
		/// </summary>
		public PrilavelDataItemList[] sub_list;
		/// <summary>
		/// A slot stays null until set_multi creates its list, and add_multi_para writes only to
		/// slots whose list entry has multi_flag 1.
		/// </summary>
		public PrilavelObjParaList[] mlist;
        bool disposed = false;
		public PrilavelERCmd() {
			new_up();
		}
		public PrilavelERCmd(string objspec, string cmd) {
			this.objspec = objspec;
			this.cmd = cmd;
			new_up();
		}

		public PrilavelERCmd(int eqid) {
			this.eqid = eqid;
			new_up();
		}

		public PrilavelERCmd(int eqid, string objspec, string cmd) {
			this.eqid = eqid;
			this.objspec = objspec;
			this.cmd = cmd;
			new_up();
		}
		/// <summary>
		/// Runs Dispose if the caller did not; once Dispose has run, SuppressFinalize keeps this
		/// from running.
		/// </summary>
		~PrilavelERCmd() {
			this.Dispose();
			PrilavelDebug.OutLogN(28,-1);
		}
		/// <summary>
		/// The disposed flag makes a second call do nothing, and setting count to 0 makes later
		/// free or clear loops skip the disposed entries.
		/// </summary>
		public void Dispose() {
			if(disposed == false) {
				for(int index = 0; index < this.count; index++) {
					if(this.list[index] != null) 
						this.list[index].Dispose();
					if(this.sub_list[index] != null) 
						this.sub_list[index].Dispose();
				}
				this.count = 0;
				GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(28,0);
			}
		}
		void new_up() {
			PrilavelDebug.OutLogN(28,1);
		}
		public static void reset_count() {
			PrilavelDebug.reset_trace_count(28);
		}
		public static int get_trace_count(ref int nc, ref int dc, ref int fc) {
			return(PrilavelDebug.get_trace_count(28, ref nc, ref dc, ref fc));
		}
		/// <summary>
		/// Empties each entry's contents through its own free or clear, skipping null slots; the
		/// arrays and count are left unchanged.
		/// </summary>
		void free() {
			for(int k = 0; k < this.count; k++) {
				if(this.list[k] != null) 
					list[k].free();
				if(this.sub_list[k] != null) 
					this.sub_list[k].clear();
				if(this.mlist[k] != null) 
					this.mlist[k].free();
			}
		}
		/// <summary>
		/// Entry contents are freed first, then all three arrays shrink to length 0 so the next
		/// add_para starts again at index 0.
		/// </summary>
		public void clear() {
			this.free();
			this.count = 0;
            System.Array.Resize(ref list, 0);
            System.Array.Resize(ref sub_list, 0);
            System.Array.Resize(ref mlist, 0);
		}
		public void set_cmd(string objspec, string cmd) {
			this.objspec = objspec;
			this.cmd = cmd;
		}

		/// <summary>
		/// Fills the new last slot at index count, then increments count. Example: with count 2 the
		/// arrays grow to length 3, slot 2 gets a new parameter list with multi_flag 0, and count
		/// becomes 3. The sub_list slot gets an item list only when pfmt is 0.
		/// </summary>
		public void add_para(string pname, int pfmt, int psize, System.IntPtr pval) {
			System.Array.Resize(ref list, count + 1);
            System.Array.Resize(ref sub_list, count + 1);
            System.Array.Resize(ref mlist, count + 1);
            list[count] = new PrilavelObjParaList();
			list[count].multi_flag = 0;
			list[count].add_para(pname, pfmt, psize, pval);
			if(pfmt == 0) {
				sub_list[count] = new PrilavelDataItemList();
			}
			count = count + 1;
		}
		public void add_para(string pname, string pval) {
            // The unmanaged ANSI copy is passed with format 16 and pval.Length as size, and it is
            // freed as soon as add_para returns, so nothing may keep that pointer.
            IntPtr ptr = Marshal.StringToCoTaskMemAnsi(pval);
            add_para(pname,16,pval.Length,ptr);
            Marshal.FreeCoTaskMem(ptr);
		}
		/// <summary>
		/// pos must be an entry added with format 0, because only those entries have a sub_list
		/// item list.
		/// </summary>
		public void add_sub_para(int pos, int pfmt, int psize, IntPtr pval) {
			sub_list[pos].add_data(pfmt, psize, pval);
		}
		public void add_sub_para(int pos, string pval) {
            IntPtr ptr = Marshal.StringToCoTaskMemAnsi(pval);
			add_sub_para(pos, 16, pval.Length,ptr);
            Marshal.FreeCoTaskMem(ptr);
		}
		/// <summary>
		/// Returns -1 for an index at or past count. Otherwise it marks the entry and gives it a
		/// fresh, empty mlist list that replaces any earlier one.
		/// </summary>
		public int set_multi(int index) {
			if(index >= count) return(-1);
			list[index].multi_flag = 1;
			mlist[index] = new PrilavelObjParaList();
			return(0);
		}
		/// <summary>
		/// Returns -1 unless index is below count and set_multi has already run for that index.
		/// </summary>
		public int add_multi_para(int index, string pname, int pfmt, int psize, IntPtr pval) {
			if(index >= count) return(-1);
			if(list[index].multi_flag == 0) return(-1);
			mlist[index].add_para(pname, pfmt, psize, pval);
			return(0);
		}
		/// <summary>
		/// Repeats the pointer overload's checks so it can return -1 before allocating the
		/// unmanaged copy.
		/// </summary>
		public int add_multi_para(int index, string pname, string pval) {
			if(index >= count) return(-1);
			if(list[index].multi_flag == 0) return(-1);
			IntPtr ptr = Marshal.StringToCoTaskMemAnsi(pval);
			add_multi_para(index, pname, 16, pval.Length, ptr);
			Marshal.FreeCoTaskMem(ptr);
			return(0);
		}
		/// <summary>
		/// Returns -1 if the native decoder fails. By then free has already emptied the entries'
		/// contents, while objspec, cmd, the arrays and count are unchanged.
		/// </summary>
		public int decode(ref DSHMSG smsg) {
			TERCMD_INFO base1 = new TERCMD_INFO();
			// The values are read into locals before clear() runs, and clear() empties the arrays;
			// each parameter's items then go to the entry add_para has just added, at count - 1.
			int rt;			this.free();
			rt = prilavel_lib.PrilavelDecodeS2F49(ref smsg, ref base1);
			if(rt < 0) {
				return(-1);
			}
			this.objspec = Marshal.PtrToStringAnsi(base1.objspec);
			this.cmd = Marshal.PtrToStringAnsi(base1.rcmd);
			int cp_count = base1.cp_count;
			int k;
			this.clear();
			if(cp_count > 0) {
				IntPtr[] cp_info_list = new IntPtr[cp_count];
				// cp_list is a native array of cp_count pointers, one for each parameter
				// structure.
				Marshal.Copy(base1.cp_list,cp_info_list,0,cp_count);
				for(k = 0; k < cp_count; k++) {
					TERCMD_PARA param = (TERCMD_PARA)Marshal.PtrToStructure(cp_info_list[k], typeof(TERCMD_PARA));
					string cpname = Marshal.PtrToStringAnsi(param.cpname);
					// A parameter with cpx_count 0 matches neither branch and adds no entry, so
					// count can end up below cp_count.
					int cpx_count = param.cpx_count;
					// A null cpx_list means a plain value list: one item is added as a scalar, and
					// several items become a format-0 list in the entry just added.
					if(cpx_count > 0 && param.cpx_list == System.IntPtr.Zero) {
						int[] ppp_fmt = new int[cpx_count];
						Marshal.Copy(param.cpval_fmt, ppp_fmt,0,cpx_count);
						int[] ppp_size = new int[cpx_count];
						Marshal.Copy(param.cpval_size, ppp_size,0,cpx_count);
						IntPtr[] ppp_val = new IntPtr[cpx_count];
						Marshal.Copy(param.cpval, ppp_val,0,cpx_count);
						if(cpx_count == 1)	
							this.add_para(cpname, ppp_fmt[0], ppp_size[0], ppp_val[0]);
						else {							
							// Example: a parameter with three plain values becomes one entry with
							// format 0 and size 3, and its three values go into that entry's
							// sub_list.
							this.add_para(cpname, 0, cpx_count, System.IntPtr.Zero);
							for(int j = 0; j < cpx_count; j++) {
								this.add_sub_para(this.count - 1, ppp_fmt[j], ppp_size[j], ppp_val[j]);
							}							
						}
					}
					else if(cpx_count > 0 && param.cpx_list != System.IntPtr.Zero) {
						// cpx_list holds cpx_count pointers to named sub-parameters. The entry
						// gets format 0 and is marked multi, and only the first value of each
						// sub-parameter is read into mlist.
						IntPtr[] ppp_list = new IntPtr[cpx_count];
						Marshal.Copy(param.cpx_list, ppp_list, 0, cpx_count);
						this.add_para(cpname, 0, cpx_count, System.IntPtr.Zero);
						this.set_multi(this.count - 1);
						for(int j = 0; j < cpx_count; j++) {
							TERCMD_PARA param1 = (TERCMD_PARA)Marshal.PtrToStructure(ppp_list[j], typeof(TERCMD_PARA));
							cpname = Marshal.PtrToStringAnsi(param1.cpname);
							int[] tmp_fmt = new int[1];
							Marshal.Copy(param1.cpval_fmt,tmp_fmt,0,1);
							int[] tmp_size = new int[1];
							Marshal.Copy(param1.cpval_size,tmp_size,0,1);
							IntPtr[] tmp_val = new IntPtr[1];
							Marshal.Copy(param1.cpval,tmp_val,0,1);
							this.add_multi_para(this.count - 1, cpname, tmp_fmt[0],tmp_size[0],tmp_val[0]);
						}
					}
				}
			}
			// Reached only on success, after every string and value has been read out of the
			// native structure.
			prilavel_lib.PrilavelFreeTERCMD_INFO(ref base1);
			return(0);
		}

        /// <summary>
        /// Builds fresh entries in dst without disposing the old ones.
        /// </summary>
        public void copy(ref PrilavelERCmd dst) {
            dst.objspec = this.objspec;
            dst.cmd = this.cmd;
            dst.count = this.count;
			System.Array.Resize(ref dst.list, this.count);
			System.Array.Resize(ref dst.sub_list, this.count);
			System.Array.Resize(ref dst.mlist, this.count);
            for(int index = 0; index < this.count; index++) {
				// Each dst slot gets a new parameter list and a new item list even where this
				// object's slot is null, so dst.sub_list has no null slots; mlist slots are copied
				// only where they are set.
				dst.list[index] = new PrilavelObjParaList();
				dst.sub_list[index] = new PrilavelDataItemList();
                this.list[index].copy(ref dst.list[index]);
				dst.list[index].multi_flag = this.list[index].multi_flag;
				if(this.mlist[index] != null) {
					dst.mlist[index] = new PrilavelObjParaList();
					this.mlist[index].copy(ref dst.mlist[index]);
				}
                if(this.sub_list != null)	{
					if(this.sub_list[index] != null) {
						this.sub_list[index].copy(ref dst.sub_list[index]);
					}
				}
			}
        }
	}
}
