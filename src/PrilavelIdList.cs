/*
 * Copies a native id and name list into caller-supplied arrays, then frees the native list, so
 * lptr must not be used after the call. Each method copies at most list_size or max_list entries
 * but returns the full native count, so a return value larger than the array size means entries
 * were left out.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia {
	public class PrilavelIdList {
		public static int StoreBIN_DLIST(IntPtr lptr, UInt32[] id_list, string[] name_list, int list_size){
			int indx;
			TBIN_DLIST base1 = (TBIN_DLIST)Marshal.PtrToStructure(lptr, typeof(TBIN_DLIST));
			int num_rec = base1.count;
			if(num_rec > 0) {
				int[] tmp_id_list = new int[num_rec];
				Marshal.Copy(base1.id_list,tmp_id_list,0,num_rec);
				IntPtr[] tmp_name_list = new IntPtr[num_rec];
				Marshal.Copy(base1.name_list,tmp_name_list,0,num_rec);
				// Example: with 5 native entries and list_size 3, indexes 0 to 2 are filled and 5
				// is returned.
				for(indx = 0; indx < num_rec && indx < list_size; indx++) {
					id_list[indx] = (uint)tmp_id_list[indx];
					name_list[indx] = Marshal.PtrToStringAnsi(tmp_name_list[indx]);
				}
			}
			// The native list is freed even when its count is 0.
			prilavel_lib.PrilavelFreeTBIN_DLIST(lptr);
			return(num_rec);
		}
		public static int StoreText_DLIST(IntPtr lptr, string[] id_list, string[] name_list, int max_list) {
            int k;
            TTEXT_DLIST base1 = (TTEXT_DLIST)Marshal.PtrToStructure(lptr, typeof(TTEXT_DLIST));
			int num_rec = base1.count;
            if (num_rec > 0) {
                IntPtr[] id_ptr_list = new IntPtr[num_rec];
                Marshal.Copy(base1.id_list,id_ptr_list,0,num_rec);
                IntPtr[] name_ptr_list = new IntPtr[num_rec];
                Marshal.Copy(base1.name_list,name_ptr_list,0,num_rec);
				for(k = 0; k < num_rec && k < max_list; k++) {
					id_list[k] = Marshal.PtrToStringAnsi(id_ptr_list[k]);
					name_list[k] = Marshal.PtrToStringAnsi(name_ptr_list[k]);
				}
			}
			prilavel_lib.PrilavelFreeTTEXT_DLIST(lptr);
			return(num_rec);
		}
        public PrilavelIdList() { }
    }
}
