/*
 * Holds error entries decoded from a message. PrilavelPVSList.decode has the native decoder fill a
 * structure, setup_info copies its id and each error entry into managed PrilavelPVS objects, and
 * the native structure is freed afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia {
	public class PrilavelPVS:IDisposable {
		public int ackc7a;
		public int seqnum;
		public string errw7;
		public PrilavelPVS() {}
		public PrilavelPVS(int ackc7a, int seqnum, string errw7) {
			this.ackc7a = ackc7a;
			this.seqnum = seqnum;
			this.errw7 = errw7;
		}
		~PrilavelPVS() {
			this.Dispose();
			PrilavelDebug.OutLogN(55,-1);
		}
        public void Dispose() {
        }
    }
	public class PrilavelPVSList : IDisposable {
		public string	id;
		public int		count;
		public PrilavelPVS[] list;
		public PrilavelPVSList() {}
		public PrilavelPVSList(string id) {this.id = id;}		
		~PrilavelPVSList() {
			this.Dispose();
			PrilavelDebug.OutLogN(56,-1);
		}
		public void Dispose() {
			this.clear();
		}
		/// <summary>
		/// Resizing to 0 leaves an empty array rather than null, so later add calls start from
		/// index 0.
		/// </summary>
		public void clear() {
			this.count = 0;
			System.Array.Resize(ref this.list, 0);
		}
		/// <summary>
		/// Grows the array by one and stores the new entry at the old count, which the postfix
		/// increment then advances.
		/// </summary>
		public void add(int ackc7a, int seqnum, string errw7) {
			System.Array.Resize(ref this.list, this.count+1);
			this.list[count++] = new PrilavelPVS(ackc7a,seqnum,errw7);
		}
		/// <summary>
		/// Sets count to the native error count and builds fresh entries. When that count is 0,
		/// list keeps whatever it held before while count reads 0.
		/// </summary>
		public void setup_info(ref TPP_PVS_LIST list) {
            TPP_PVS_INFO info;
			this.id = Marshal.PtrToStringAnsi(list.ppid);
			this.count = list.err_count;
			if(this.count > 0) {
				this.list = new PrilavelPVS[this.count];
                IntPtr[] ptr_list = new IntPtr[this.count];
                Marshal.Copy(list.err_list,ptr_list,0,this.count);
				for(int k = 0; k < this.count; k++) {
					info = new TPP_PVS_INFO();
					info = (TPP_PVS_INFO)Marshal.PtrToStructure(ptr_list[k],typeof(TPP_PVS_INFO));
					this.list[k] = new PrilavelPVS();
					this.list[k].ackc7a = info.ackc7a;
					this.list[k].seqnum = info.seqnum;
					this.list[k].errw7  = Marshal.PtrToStringAnsi(info.errw7);
				}
			}
		}
		/// <summary>
		/// Returns -1 without changing the object when decoding fails. The native structure is
		/// freed only after setup_info has copied every string out of it.
		/// </summary>
		public int decode(ref DSHMSG smsg) {
			TPP_PVS_LIST base1 = new TPP_PVS_LIST();
			int rt = prilavel_lib.PrilavelDecodeS7F27(ref smsg, ref base1);
			if(rt < 0) return(-1);
			this.setup_info(ref base1);
			prilavel_lib.PrilavelFreeTPP_PVS_LIST(ref base1);
			return(0);
		}
	}
}
