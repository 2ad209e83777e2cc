/*
 * Wraps native processing data in managed classes whose lists grow one element at a time with
 * Array.Resize, and logs each object's creation, disposal and finalization to PrilavelDebug under
 * a trace category per class. PrilavelCj is the central class. Its set method flattens attr_list
 * into a native TOBJ_INFO through prilavel_lib and passes it to prilavel_api. Its get and decode
 * methods go the other way, unmarshalling a TOBJ_INFO through load_info and setup_attr_list into
 * PrilavelCjAttr objects. Native structures are released with the matching prilavel_lib free call
 * once their contents have been passed on or copied out. PrilavelCjCmd decodes a command message
 * into an id, a command number and an optional PrilavelObjPara marked by para_flag.
 */
using System;
using System.Runtime.InteropServices;
namespace ObdeLia
{
	/*------------------------------------------------------------------*/
	/* 다중 변수 타입에 대한 리스트					*/
	/*------------------------------------------------------------------*/
	public class PrilavelDataItemList : IDisposable
	{
		/// <summary>
		/// Number of filled slots in data_list. The add and copy methods keep the array exactly
		/// count long, while Dispose sets count to zero without shrinking the array.
		/// </summary>
		public int count;
		public PrilavelDataItem[] data_list;
		private bool disposed = false;

		/// <summary>
		/// Only logs E_C_NEW. data_list stays null until the first add, which works because
		/// Array.Resize creates a new array when handed null.
		/// </summary>
		public PrilavelDataItemList()
		{
			new_up();
		}

		/// <summary>
		/// Dispose calls GC.SuppressFinalize, so this finalizer runs only for instances that were
		/// never disposed, and it then logs both E_C_DISPOSE (through Dispose) and E_C_DESTROY.
		/// </summary>
		~PrilavelDataItemList()
		{
			Dispose();
			
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.DATA_ITEM_LIST, 
													PrilavelDebug.E_CLNEW.E_C_DESTROY);
		}

		public void Dispose()
		{
			// The disposed flag makes Dispose run once: later calls, including the one from the
			// finalizer, do nothing and log nothing.
			if(!disposed) {
				for(int i = 0; i < count; i++)
					data_list[i].Dispose();
				count = 0;

				GC.SuppressFinalize(this);

				disposed = true;
				PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.DATA_ITEM_LIST, 
													PrilavelDebug.E_CLNEW.E_C_DISPOSE);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.DATA_ITEM_LIST, 
													PrilavelDebug.E_CLNEW.E_C_NEW);
		}

		/// <summary>
		/// Resets the PrilavelDebug counters of the DATA_ITEM_LIST category, which is shared by
		/// every instance.
		/// </summary>
		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(PrilavelDebug.E_CLASS_TYPE.DATA_ITEM_LIST);
		}

 		/// <summary>
 		/// PrilavelDebug fills nc, dc and fc for this category, and its return value is passed back
 		/// unchanged.
 		/// </summary>
 		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(PrilavelDebug.E_CLASS_TYPE.DATA_ITEM_LIST, 
																ref nc, ref dc, ref fc);
		}

		/// <summary>
		/// Calls free on each item in use but keeps count and the array; clear is the caller that
		/// also empties the list.
		/// </summary>
		private void free()
		{
			for(int i = 0; i < count; i++)
				data_list[i].free();
		}

		public void clear()
		{
			free();
			count = 0;
			Array.Resize(ref data_list, 0);
		}

		/// <summary>
		/// Appends a new PrilavelDataItem built from data's format, size and value instead of
		/// storing data itself. For example, with count 2 the array grows to 3, the new item lands
		/// at index 2 and count becomes 3.
		/// </summary>
		public void add_data(ref PrilavelDataItem data)
		{
			Array.Resize(ref data_list, count + 1);
			data_list[count++] = new PrilavelDataItem(data.format, data.size, data.value);
		}

		/// <summary>
		/// Same append as above, built straight from raw format, size and value arguments.
		/// </summary>
		public void add_data(int format, int size, IntPtr value)
		{
			Array.Resize(ref data_list, count + 1);
			data_list[count++] = new PrilavelDataItem(format, size, value);
		}

		/// <summary>
		/// Clears dst, sizes its array to count, then fills each slot with a fresh item that the
		/// matching source item copies into. dst.count is raised after each slot, so it always
		/// equals the number of slots filled so far.
		/// </summary>
		public void copy(ref PrilavelDataItemList dst)
		{
			dst.clear();
			Array.Resize(ref dst.data_list, count);
			for(int i = 0; i < count; i++) {
				dst.data_list[i] = new PrilavelDataItem();
				data_list[i].copy(ref dst.data_list[i]);
				dst.count++;
			}
		}
	}

	/*------------------------------------------------------------------*/
	/*	C 스타일의 문자열 리스트					*/
	/*------------------------------------------------------------------*/
	public class PrilavelStrList : IDisposable
	{
		/// <summary>
		/// Always equals list.Length after clear or add.
		/// </summary>
		public int count;
		public string[] list;
		private bool disposed = false;

		public PrilavelStrList()
		{
			new_up();
		}

		~PrilavelStrList()
		{
			Dispose();
			
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.STR_LIST, 
												PrilavelDebug.E_CLNEW.E_C_DESTROY);
		}

		public void Dispose()
		{
			if(!disposed) {
				// For this list, disposing only means resetting to an empty array.
				clear();

				GC.SuppressFinalize(this);

				disposed = true;
				PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.STR_LIST, 
													PrilavelDebug.E_CLNEW.E_C_DISPOSE);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.STR_LIST, 
													PrilavelDebug.E_CLNEW.E_C_NEW);
		}

		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(PrilavelDebug.E_CLASS_TYPE.STR_LIST);
		}

 		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(PrilavelDebug.E_CLASS_TYPE.STR_LIST, 
																ref nc, ref dc, ref fc);
		}

		/// <summary>
		/// Replaces list with a zero-length array rather than null, so list is non-null after clear
		/// or Dispose.
		/// </summary>
		public void clear()
		{
			count = 0;
			list = new string[count];
		}

		/// <summary>
		/// Example: with count 0 and list null, Resize makes an array of length 1, str goes to
		/// index 0 and count becomes 1.
		/// </summary>
		public void add(string str)
		{
			Array.Resize(ref list, count + 1);
			list[count++] = str;
		}

		/// <summary>
		/// dst is cleared and then refilled through add. The strings are shared references, which
		/// gives an independent list because strings are immutable.
		/// </summary>
		public void copy(ref PrilavelStrList dst)
		{
			dst.clear();
			for(int i = 0; i < count; i++) {
				dst.add(list[i]);
			}
		}
	}

	/*------------------------------------------------------------------*/
	/* 	프로세싱 관리 객체						*/
	/*------------------------------------------------------------------*/
	public class PrilavelCj : IDisposable
	{
		/// <summary>
		/// Passed as the first argument of every prilavel_api call. free leaves it untouched, so it
		/// survives clear, set_id, get and decode.
		/// </summary>
		public int eqid = 0;
		public string cjid = "";
		/// <summary>
		/// Set true only by a successful alloc_id; free resets it.
		/// </summary>
		public bool valid = false;
        public string objspec;
        public string objtype;
        /// <summary>
        /// Number of used slots in attr_list. free sets it to zero without shrinking the array, and
        /// the next add_attr trims or grows the array to attr_count + 1.
        /// </summary>
        public int attr_count;
        public PrilavelCjAttr[] attr_list;
        /// <summary>
        /// Filled by load_info and copied by copy; prepare_set does not send it.
        /// </summary>
        public int state = 0;
		private bool disposed = false;

		/// <summary>
		/// Each constructor only stores eqid and/or cjid and logs E_C_NEW. objspec and objtype stay
		/// null until init_set, free or load_info sets them.
		/// </summary>
		public PrilavelCj()
		{
			new_up();
		}

		public PrilavelCj(string cjid)
		{
			this.cjid = cjid;
            new_up();
		}

		public PrilavelCj(int eqid)
		{
			this.eqid = eqid;
            new_up();
		}

		public PrilavelCj(int eqid, string cjid)
		{
			this.eqid = eqid;
			this.cjid = cjid;
            new_up();
		}

		~PrilavelCj()
		{
			Dispose();
			
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.CJ, 
											PrilavelDebug.E_CLNEW.E_C_DESTROY);
		}

		/// <summary>
		/// Disposes every attribute up to attr_count, then sets the count to zero.
		/// </summary>
		public void Dispose()
		{
			if(!disposed) {
				for(int i = 0; i < attr_count; i++) {
						attr_list[i].Dispose();
				}
				attr_count = 0;

				GC.SuppressFinalize(this);

				disposed = true;
				PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.CJ, 
											PrilavelDebug.E_CLNEW.E_C_DISPOSE);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.CJ, 
											PrilavelDebug.E_CLNEW.E_C_NEW);
		}

		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(PrilavelDebug.E_CLASS_TYPE.CJ);
		}

 		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(PrilavelDebug.E_CLASS_TYPE.CJ, 
																ref nc, ref dc, ref fc);
		}
		
		/// <summary>
		/// Calls clear on each attribute in use and resets identity, state and valid to empty
		/// values. It keeps eqid and the attr_list array; init and clear both just call it.
		/// </summary>
		private void free()
		{
			for(int i = 0; i < attr_count; i++) {
					attr_list[i].clear();
			}
			attr_count = 0;
			cjid = "";
			state = 0;
			objspec = "";
			objtype = "";
			valid = false;
		}

		private void init()
		{
			free();
		}

		public void clear()
		{
			free();
		}

		/// <summary>
		/// Everything except eqid is reset before the new id is stored.
		/// </summary>
		public void set_id(string cjid)
		{
			init();
			this.cjid = cjid;
		}

		public void init_set(string cjid, string objspec, string objtype)
		{
			init();
			this.cjid = cjid;
			this.objspec = objspec;
			this.objtype = objtype;
		}

		/// <summary>
		/// Stores a fresh PrilavelCjAttr that attr.copy fills, not attr itself. The caller's object
		/// therefore isn't what the list holds, which lets setup_attr_list dispose its temporary
		/// afterwards.
		/// </summary>
		public void add_attr(ref PrilavelCjAttr attr)
		{
			Array.Resize(ref attr_list, attr_count + 1);
			attr_list[attr_count] = new PrilavelCjAttr();
			attr.copy(ref attr_list[attr_count]);
			attr_count++;
		}

		/// <summary>
		/// Clears the object, then asks GemAllocCjInfo to allocate cjid. cjid and valid are set
		/// only on a non-negative result, so a failure leaves cjid empty. The alen value returned
		/// through ref is discarded.
		/// </summary>
		public int alloc_id(string cjid)
		{
			int alen = 0;

			init();
			int ret = prilavel_api.GemAllocCjInfo(eqid, cjid, ref alen);
			if(ret >= 0) {
				this.cjid = cjid;
				valid = true;
			}
			return ret;
		}

		/// <summary>
		/// Returns -1 without any native call when cjid is null or empty. Otherwise it builds info,
		/// sends it with GemSetCjInfo and frees it, returning the send result.
		/// </summary>
		public int set()
		{
			int ret = 0;

			if(cjid == null || cjid == "")
				return -1;
			
			TOBJ_INFO info = new TOBJ_INFO();
			ret = prepare_set(ref info);
			if(ret >= 0) {
				ret = prilavel_api.GemSetCjInfo(eqid, ref info);
				prilavel_lib.PrilavelFreeTOBJ_INFO(ref info);
			}
			return ret;
		}

		/// <summary>
		/// Initialises info for attr_count attributes and puts one entry per attribute, shaping the
		/// data by that attribute's attr_index; an index outside 0 to 11 puts nothing. It returns
		/// alen, which stays 0, so set always goes on to send.
		/// </summary>
		public int prepare_set(ref TOBJ_INFO info)
		{
			int i, j, k, m, n, list_cnt, asize;
            int alen = 0;
			int attr_index = 3;

			attr_index = attr_count;

			prilavel_lib.PrilavelInitCjInfo(ref info, cjid, objspec, objtype, attr_index);

			for(i = 0; i < attr_index; i++) {
				asize = attr_list[i].attr_index;
				switch(asize) {
					case 0:
						// Index 0 sends this object's own cjid, not the attribute's str_data.
						prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, cjid);
						break;
                    case 3:
                        prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, attr_list[i].str_data);
						break;
					case 1:
					case 2:
						// Each case builds a temporary native structure, hands it to info, then
						// frees it at once. This relies on PrilavelPutCjAttrInfo keeping its own
						// copy; keep the free after the put.
						TCJ_TEXT_INFO txtInfo = new TCJ_TEXT_INFO();
						// Attributes with index 1 or 2 need text_list set, since it is read here
						// without a null check.
						list_cnt = attr_list[i].text_list.count;
						prilavel_lib.PrilavelInitCjTextInfo(ref txtInfo, list_cnt);
						for(j = 0; j < list_cnt; j++) {
							prilavel_lib.PrilavelPutCjTextInfo(ref txtInfo,
										attr_list[i].text_list.text_list[j]);
						}
						prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, ref txtInfo);
						prilavel_lib.PrilavelFreeTCJ_TEXT_INFO(ref txtInfo);
						break;

					case 4:
						// Each status becomes a TMTRL_OUT_STAT holding status, carrier id and slot
						// ids. Each one is put into stat_list and freed at once, then the whole
						// list is put into info and freed, the same put-then-free order as above.
						TVOID_LIST stat_list = new TVOID_LIST();
						list_cnt = attr_list[i].status_count;
						prilavel_lib.PrilavelInitCjVoidList(ref stat_list, list_cnt);
						for(j = 0; j < list_cnt; j++) {
							TMTRL_OUT_STAT status = new TMTRL_OUT_STAT();
							// A missing car_slot is replaced by an empty PrilavelCjCarSlotList.
							// This changes attr_list itself and gives a slot count of 0 for this
							// entry.
							if(attr_list[i].mtrl_out_status[j].car_slot == null) {
								attr_list[i].mtrl_out_status[j].car_slot = new PrilavelCjCarSlotList();
							}
							n = attr_list[i].mtrl_out_status[j].car_slot.slot_count;
							prilavel_lib.PrilavelInitCjMtrlOutByStatus(ref status,
								attr_list[i].mtrl_out_status[j].status,
								attr_list[i].mtrl_out_status[j].car_slot.carid, n);
							for(k = 0; k < n; k++) {
								prilavel_lib.PrilavelPutCjMtrlOutByStatus(ref status,
									attr_list[i].mtrl_out_status[j].car_slot.slotid_list[k]);
							}
							prilavel_lib.PrilavelPutCjVoidList_TMTRL_OUT_STAT(ref stat_list, 
																	ref status);
							prilavel_lib.PrilavelFreeTMTRL_OUT_STAT(ref status);
						}
						prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, ref stat_list);
						prilavel_lib.PrilavelFreeMtrlOutByStatus(ref stat_list);
						break;

					case 5:
						// Each spec carries a source and a destination carrier with their own slot
						// counts, n and m. A missing side is replaced by an empty slot list, as in
						// case 4.
						TVOID_LIST spec_list = new TVOID_LIST();
						list_cnt = attr_list[i].spec_count;
						prilavel_lib.PrilavelInitCjVoidList(ref spec_list, list_cnt);
						for(j = 0; j < list_cnt; j++) {
							TMTRL_OUT_SPEC spec = new TMTRL_OUT_SPEC();
							if(attr_list[i].mtrl_out_spec[j].src_car_slot == null) {
								attr_list[i].mtrl_out_spec[j].src_car_slot = new PrilavelCjCarSlotList();
							}
							if(attr_list[i].mtrl_out_spec[j].dst_car_slot == null) {
								attr_list[i].mtrl_out_spec[j].dst_car_slot = new PrilavelCjCarSlotList();
							}
							n = attr_list[i].mtrl_out_spec[j].src_car_slot.slot_count;
							m = attr_list[i].mtrl_out_spec[j].dst_car_slot.slot_count;
							prilavel_lib.PrilavelInitCjMtrlOutSpec(ref spec,
								attr_list[i].mtrl_out_spec[j].src_car_slot.carid, n,
								attr_list[i].mtrl_out_spec[j].dst_car_slot.carid, m);
							for(k = 0; k < n; k++) {
								prilavel_lib.PrilavelPutCjMtrlOutSpecSrc(ref spec,
									attr_list[i].mtrl_out_spec[j].src_car_slot.slotid_list[k]);
							}
							for(k = 0; k < m; k++) {
								prilavel_lib.PrilavelPutCjMtrlOutSpecDst(ref spec,
									attr_list[i].mtrl_out_spec[j].dst_car_slot.slotid_list[k]);
							}
							prilavel_lib.PrilavelPutCjVoidList_TMTRL_OUT_SPEC(ref spec_list, 
																	ref spec);
							prilavel_lib.PrilavelFreeTMTRL_OUT_SPEC(ref spec);
						}
						prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, ref spec_list);
						prilavel_lib.PrilavelFreeMtrlOutSpec(ref spec_list);
						break;

					case 6:
						// A null pause_event is sent as a pause event with zero ids. Ids are cast
						// from uint to int for the native call.
						TPAUSE_EVENT pause = new TPAUSE_EVENT();
						list_cnt = 0;
						if(attr_list[i].pause_event != null) {
							list_cnt = attr_list[i].pause_event.count;
						}
						prilavel_lib.PrilavelInitCjPauseEvent(ref pause, list_cnt);
						for(j = 0; j < list_cnt; j++) {
							prilavel_lib.PrilavelPutCjPauseEvent(ref pause,
								(int)attr_list[i].pause_event.ceid_list[j]);
						}
						prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, ref pause);
						prilavel_lib.PrilavelFreeTPAUSE_EVENT(ref pause);
						break;

					case 7:
						// Each spec sends its prjobid plus n control rules and m output rules,
						// each rule with format, size and value. Both rule lists must be non-null
						// here.
						TVOID_LIST proc_list = new TVOID_LIST();
						list_cnt = attr_list[i].proc_count;
						prilavel_lib.PrilavelInitCjVoidList(ref proc_list, list_cnt);
						for(j = 0; j < list_cnt; j++) {
							TCTRL_SPEC proc = new TCTRL_SPEC();
							n = attr_list[i].proc_control_spec[j].control_rule_list.count;
							m = attr_list[i].proc_control_spec[j].output_rule_list.count;

							prilavel_lib.PrilavelInitCjProcessCtrlSpec(ref proc, 
										attr_list[i].proc_control_spec[j].prjobid,
										n, m);
							for(k = 0; k < n; k++) {
								prilavel_lib.PrilavelPutCjCtrlRuleInfo(ref proc,
                                    attr_list[i].proc_control_spec[j].control_rule_list.control_list[k].name,
                                    attr_list[i].proc_control_spec[j].control_rule_list.control_list[k].format,
									attr_list[i].proc_control_spec[j].control_rule_list.control_list[k].size,
									attr_list[i].proc_control_spec[j].control_rule_list.control_list[k].value);
							}
							for(k = 0; k < m; k++) {
								prilavel_lib.PrilavelPutCjOutRuleInfo(ref proc, 
                                    attr_list[i].proc_control_spec[j].output_rule_list.output_list[k].status,
                                    attr_list[i].proc_control_spec[j].output_rule_list.output_list[k].format,
                                    attr_list[i].proc_control_spec[j].output_rule_list.output_list[k].size,
                                    attr_list[i].proc_control_spec[j].output_rule_list.output_list[k].value);
							}
							prilavel_lib.PrilavelPutCjVoidList_TCTRL_SPEC(ref proc_list, 
																	ref proc);

							prilavel_lib.PrilavelFreeTCTRL_SPEC(ref proc);
						}
						prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, ref proc_list);

						prilavel_lib.PrilavelFreeProcessingCtrlSpec(ref proc_list);
						break;

					case 8:
					case 10:
					case 11:
						// Indexes 8, 10 and 11 pass the integer num_data directly.
						prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, attr_list[i].num_data);
						break;

					case 9:
						// prj_list and state_list are paired by index, with count entries read
						// from each.
						TPRJ_STATE_LIST state_list = new TPRJ_STATE_LIST();
						list_cnt = attr_list[i].prj_state_list.count;
						prilavel_lib.PrilavelInitCjPRJobStatusList(ref state_list, list_cnt);
						for(j = 0; j < list_cnt; j++) {
							prilavel_lib.PrilavelPutCjPRJobStatus(ref state_list,
								attr_list[i].prj_state_list.prj_list[j],
								attr_list[i].prj_state_list.state_list[j]);
						}
						prilavel_lib.PrilavelPutCjAttrInfo(ref info, asize, ref state_list);
						prilavel_lib.PrilavelFreeTPRJ_STATE_LIST(ref state_list);
						break;
				}
			}

			return alen;
		}

		/// <summary>
		/// cjid is passed as an argument because get_info's free clears the field before storing
		/// the id again.
		/// </summary>
		public int get()
		{
			return get_info(cjid);
		}

		public int get(string cjid)
		{
			init();
			this.cjid = cjid;
			return get();
		}

		/// <summary>
		/// The object is cleared before the native call, so a negative result leaves only eqid and
		/// cjid set. info is freed only after a successful call, once load_info has copied what it
		/// needs.
		/// </summary>
		private int get_info(string cjid)
		{
			free();
			this.cjid = cjid;

			TOBJ_INFO info = new TOBJ_INFO();
			int ret = prilavel_api.GemGetCjInfo(this.eqid, cjid, ref info);
			if(ret >=0 ) {
				load_info(ref info);
				prilavel_lib.PrilavelFreeTOBJ_INFO(ref info);
			}
			return ret;
		}

		/** @ID info 버퍼로부터 백터 정보를 리스트에 저장 **/
		public void load_info(ref TOBJ_INFO info)
		{
			// Strings are copied out of native memory as ANSI so that info can be freed
			// afterwards. objspec and objtype keep their old values when their pointer is zero;
			// after free those values are empty strings.
			if(info.objid != IntPtr.Zero) cjid = Marshal.PtrToStringAnsi(info.objid);
            else cjid = "";
			state = info.state;
			if(info.objspec != IntPtr.Zero)
				objspec = Marshal.PtrToStringAnsi(info.objspec);
			if(info.objtype != IntPtr.Zero)
				objtype = Marshal.PtrToStringAnsi(info.objtype);
			// New attributes are appended after the attr_count already present, which callers set
			// to zero through free first.
			if(info.attr_count > 0) {
				setup_attr_list(info.attr_list, info.attr_count);
			}
		}

		/** @ID 속성 정보의 포인터 배열을 파라메터에 재분배(unmarshalling)
		 **     하여 리스트에 저장  **/
		public void setup_attr_list(IntPtr attr_list, int attr_count)
		{
            // attr_list points to a native array of attr_count pointers, each to a TOBJ_ATTR_INFO.
            // Each one is unmarshalled into a temporary PrilavelCjAttr shaped by attrid_index,
            // mirroring the cases in prepare_set, then stored through add_attr and disposed.
            if (attr_count == 0) return;
			IntPtr[] alist = new IntPtr[attr_count];
			Marshal.Copy(attr_list, alist, 0, attr_count);
			for(int i = 0; i < attr_count; i++) {
				TOBJ_ATTR_INFO attr = (TOBJ_ATTR_INFO)Marshal.PtrToStructure(alist[i], typeof(TOBJ_ATTR_INFO));

				PrilavelCjAttr item = new PrilavelCjAttr();
				item.attr_index = attr.attrid_index;
				item.attrid = Marshal.PtrToStringAnsi(attr.attrid);

				TCJ_TEXT_INFO txt_info;
				int alen;
				PrilavelTextList text_list;
				IntPtr[] list;
				int j;
				string str;
				TVOID_LIST void_list;
				int slen;
				PrilavelMaterialOutStatus[] status_list;
                TMTRL_OUT_STAT mtrl_status;
				PrilavelMaterialOutSpec[] spec_list;
                TMTRL_OUT_SPEC mtrl_spec;
				TPAUSE_EVENT pause_event;
				int[] int_list;
				switch(attr.attrid_index) {
					case 0:
			case 3:
						item.str_data = Marshal.PtrToStringAnsi(attr.attrdata);
						break;
					case 1:
			case 2:
						// TCJ_TEXT_INFO holds text_count and a pointer to that many ANSI string
						// pointers. With a count of 0, an empty PrilavelTextList is still
						// attached.
						txt_info =(TCJ_TEXT_INFO)Marshal.PtrToStructure(attr.attrdata, typeof(TCJ_TEXT_INFO));
						alen = txt_info.text_count;
						text_list = new PrilavelTextList();
						if(alen > 0) {
							list = new IntPtr[alen];
							Marshal.Copy(txt_info.text_list, list, 0, alen);
							for(j = 0; j < alen; j++) {
								str = Marshal.PtrToStringAnsi(list[j]);
								text_list.add_text(str);
							}
						}
						item.text_list = text_list;
						break;
					case 4:
						// status_count is set even when zero, but mtrl_out_status is assigned only
						// when there are entries. Slot ids come from the native list through
						// copy_slotid.
						void_list = (TVOID_LIST)Marshal.PtrToStructure(
											attr.attrdata, typeof(TVOID_LIST));
						alen = void_list.count;
						item.status_count = alen;
						if(alen > 0) {
							list = new IntPtr[alen];
							Marshal.Copy(void_list.void_list, list, 0, alen);
							status_list = new PrilavelMaterialOutStatus[alen];
							for(j = 0; j < alen; j++) {
								status_list[j] = new PrilavelMaterialOutStatus();
								mtrl_status = (TMTRL_OUT_STAT)Marshal.PtrToStructure(list[j], typeof(TMTRL_OUT_STAT));
								status_list[j].status = mtrl_status.mtrl_status;
								if(status_list[j].car_slot == null) {
									status_list[j].car_slot = new PrilavelCjCarSlotList();
								}
								status_list[j].car_slot.carid = Marshal.PtrToStringAnsi(mtrl_status.carid);
								status_list[j].car_slot.copy_slotid(mtrl_status.slotid_list, mtrl_status.slot_count);
							}
							item.mtrl_out_status = status_list;
						}
						break;
					case 5:
						// Same layout as case 4, but each entry fills a source and a destination
						// carrier slot list.
						void_list = (TVOID_LIST)Marshal.PtrToStructure(attr.attrdata, typeof(TVOID_LIST));
						alen = void_list.count;
						item.spec_count = alen;
						if(alen > 0) {
							spec_list = new PrilavelMaterialOutSpec[alen];
							list = new IntPtr[alen];
							Marshal.Copy(void_list.void_list, list, 0, alen);

							for(j = 0; j < alen; j++) {
								mtrl_spec = (TMTRL_OUT_SPEC)Marshal.PtrToStructure(list[j], typeof(TMTRL_OUT_SPEC));
								spec_list[j] = new PrilavelMaterialOutSpec();
								if(spec_list[j].src_car_slot == null) {
									spec_list[j].src_car_slot = new PrilavelCjCarSlotList();
								}
								spec_list[j].src_car_slot.carid = 
									Marshal.PtrToStringAnsi(mtrl_spec.src_carid);
								spec_list[j].src_car_slot.copy_slotid(mtrl_spec.src_slotid_list,
										mtrl_spec.src_slot_count);
								if(spec_list[j].dst_car_slot == null) {
									spec_list[j].dst_car_slot = new PrilavelCjCarSlotList();
								}
								spec_list[j].dst_car_slot.carid = 
									Marshal.PtrToStringAnsi(mtrl_spec.dst_carid);
								spec_list[j].dst_car_slot.copy_slotid(mtrl_spec.dst_slotid_list,
										mtrl_spec.dst_slot_count);
							}
							item.mtrl_out_spec = spec_list;
						}
						break;
					case 6:
						// Ids arrive as native ints and are cast to uint. When the count is 0, no
						// PrilavelPauseEvent is created here.
						pause_event = (TPAUSE_EVENT)Marshal.PtrToStructure(attr.attrdata, typeof(TPAUSE_EVENT));
						alen = pause_event.ce_count;
						if(alen > 0) {
							item.pause_event = new PrilavelPauseEvent();
							int_list = new int[alen];
							Marshal.Copy(pause_event.ceid_list, int_list, 0, alen);
							for(j = 0; j < alen; j++) {
								item.pause_event.add_ceid((uint)int_list[j]);
							}
						}
						break;
					case 7:
						// proc_control_spec grows by one element per spec. Control and output
						// rules are read from two separate native pointer arrays with their own
						// counts.
						void_list = (TVOID_LIST)Marshal.PtrToStructure(attr.attrdata, typeof(TVOID_LIST));
						slen = void_list.count;
						item.proc_count = slen;
						if(slen > 0) {
							list = new IntPtr[slen];
							Marshal.Copy(void_list.void_list, list, 0, slen);
							for(j = 0; j < slen; j++) {
								TCTRL_SPEC proc_ctrl_spec = (TCTRL_SPEC)Marshal.PtrToStructure(list[j], typeof(TCTRL_SPEC));
								str = Marshal.PtrToStringAnsi(proc_ctrl_spec.prjobid);
								PrilavelProcControlSpec spec = new PrilavelProcControlSpec(str);

                                alen = proc_ctrl_spec.ctrl_rule_count;
								if(alen > 0) {
                                    IntPtr[] tc_list = new IntPtr[alen];
                                    Marshal.Copy(proc_ctrl_spec.ctrl_rule_list, tc_list, 0, alen);
                                    for (int k = 0; k < alen; k++) {
                                        TCTRL_RULE ctrl_rule = (TCTRL_RULE)Marshal.PtrToStructure(tc_list[k], typeof(TCTRL_RULE));
                                        string name = Marshal.PtrToStringAnsi(ctrl_rule.name);
                                        spec.control_rule_list.add_control_rule(name, ctrl_rule.fmt, ctrl_rule.asize, ctrl_rule.value);
                                    }
								}
                                alen = proc_ctrl_spec.out_rule_count;
								if(alen > 0) {
                                    IntPtr[] to_list = new IntPtr[alen];
                                    Marshal.Copy(proc_ctrl_spec.out_rule_list, to_list, 0, alen);
                                    for (int k = 0; k < alen; k++) {
                                        TOUT_RULE out_rule = (TOUT_RULE)Marshal.PtrToStructure(to_list[k], typeof(TOUT_RULE));
                                        spec.output_rule_list.add_output_rule(out_rule.status, out_rule.fmt, out_rule.asize, out_rule.value);
                                    }
								}
								Array.Resize(ref item.proc_control_spec, j + 1);
								item.proc_control_spec[j] = new 
											PrilavelProcControlSpec();
								item.proc_control_spec[j] = spec;
							}
						}
						break;
					case 8:
						// The number is held in the attrdata pointer value itself, not in memory
						// it points to. The explicit IntPtr-to-int conversion throws
						// OverflowException in a 64-bit process if the value doesn't fit in 32
						// bits.
						item.num_data = (int)attr.attrdata;
						break;
					case 9:
						// Project ids stay raw pointers and are paired with int states by index;
						// for a count of 2, p_list[0] goes with int_list[0] and p_list[1] with
						// int_list[1].
						TPRJ_STATE_LIST proc_state = (TPRJ_STATE_LIST)Marshal.PtrToStructure(attr.attrdata, typeof(TPRJ_STATE_LIST));
						alen = proc_state.prj_count;
						PrilavelPrjStateList state_list = new PrilavelPrjStateList();
						if(alen > 0) {
                            IntPtr[] p_list = new IntPtr[alen];
                            Marshal.Copy(proc_state.prj_list, p_list, 0, alen);
							int_list = new int[alen];
							Marshal.Copy(proc_state.state_list, int_list, 0, alen);
							for(int k =0; k < alen; k++) {
								state_list.add_prj_state(p_list[k], int_list[k]);
							}
						}
						item.prj_state_list = state_list;
						break;
					case 10:
						item.num_data = (int)attr.attrdata;
						break;
					case 11:
						item.num_data = (int)attr.attrdata;
						break;
				}
				// The list holds the element add_attr created, not item, so disposing item on the
				// next line leaves the stored attribute in place.
				add_attr(ref item);
				item.Dispose();
			}
		}

		/// <summary>
		/// Deletes only on the native side; this object's fields are left as they are.
		/// </summary>
		public int delete()
		{
			 return delete(cjid);
		}

		public int delete(string cjid)
		{
			return prilavel_api.GemDelCjInfo(this.eqid, cjid);
		}

		/// <summary>
		/// StoreText_DLIST fills id_list and name_list, up to list_size, only when GemGetCjList
		/// returns exactly 0. Its return value then replaces ret.
		/// </summary>
		public int get_id_list(string[] id_list, string[] name_list, int list_size)
		{
			IntPtr dlist = new IntPtr();
			int ret = prilavel_api.GemGetCjList(this.eqid, ref dlist);
			if(ret == 0) {
				ret = PrilavelIdList.StoreText_DLIST(dlist, id_list, name_list, list_size);
			}
			return ret;
		}

		/// <summary>
		/// Changes this object's eqid for all later calls, not just for this count.
		/// </summary>
		public int get_id_count(int eqid)
		{
			this.eqid = eqid;

			return get_id_count();
		}

		public int get_id_count()
		{
			int cnt = prilavel_api.GemGetCjCount(this.eqid);
			// Negative results are turned into 0, so a failed query looks the same as an empty
			// one.
			if(cnt < 0) cnt = 0;
			return cnt;
		}

		/// <summary>
		/// clear sets dst.valid to false and valid isn't copied, so a copy never marks dst valid.
		/// Resetting dst's disposed flag lets a later Dispose on dst dispose the attributes copied
		/// in through add_attr.
		/// </summary>
		public void copy(ref PrilavelCj dst)
		{
			dst.clear();
			dst.eqid = this.eqid;
            dst.state = state;
			dst.cjid = cjid;
			dst.objspec = objspec;
			dst.objtype = objtype;
			dst.disposed = false;
			for(int i = 0; i < attr_count; i++) {
				dst.add_attr(ref attr_list[i]);
			}
		}

		/// <summary>
		/// A message with function 9 is decoded as S14F9 and any other as S14F11. The object is
		/// cleared first, so a -1 result leaves it empty. minfo is freed only after a successful
		/// decode.
		/// </summary>
		public int decode(ref DSHMSG smsg)
		{
            int ret;
            TOBJ_INFO minfo = new TOBJ_INFO();
            free();

            if (smsg.function == 9) {
                ret = prilavel_lib.PrilavelDecodeS14F9(ref smsg, ref minfo);
            }
            else {
                ret = prilavel_lib.PrilavelDecodeS14F11(ref smsg, ref minfo);
            }
            if (ret < 0) return -1;

            load_info(ref minfo);
            prilavel_lib.PrilavelFreeTOBJ_INFO(ref minfo);

			return 0;
		}
	}

	/*------------------------------------------------------------------*/
	/* 	일시 정지 이벤트 리스트					*/
	/*------------------------------------------------------------------*/
	public class PrilavelPauseEvent : IDisposable
	{
		/// <summary>
		/// Always equals ceid_list.Length after clear or add_ceid.
		/// </summary>
		public int count;
		public uint[] ceid_list;
		private bool disposed = false;

		public PrilavelPauseEvent()
		{
			new_up();
		}

		public void clear()
		{
			count = 0;
			Array.Resize(ref ceid_list, 0);
		}
		
		/// <summary>
		/// Appends one id by growing the array by a single slot; on a fresh object Resize turns the
		/// null array into a one-slot array.
		/// </summary>
		public void add_ceid(uint ceid)
		{
			Array.Resize(ref ceid_list, count + 1);
			ceid_list[count++] = ceid;
		}

		~PrilavelPauseEvent()
		{
			Dispose();
			
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.PAUSE_EVENT, 
											PrilavelDebug.E_CLNEW.E_C_DESTROY);
		}

		public void Dispose()
		{
			if(!disposed) {
				clear();

				GC.SuppressFinalize(this);

				disposed = true;
				PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.PAUSE_EVENT, 
											PrilavelDebug.E_CLNEW.E_C_DISPOSE);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.PAUSE_EVENT, 
											PrilavelDebug.E_CLNEW.E_C_NEW);
		}

		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(PrilavelDebug.E_CLASS_TYPE.PAUSE_EVENT);
		}

 		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(PrilavelDebug.E_CLASS_TYPE.PAUSE_EVENT, 
																ref nc, ref dc, ref fc);
		}
		
		/// <summary>
		/// A null dst is ignored. Otherwise dst's previous ids are replaced by this object's ids.
		/// </summary>
		public void copy(ref PrilavelPauseEvent dst)
		{
			if(dst == null) return;
			dst.clear();
			for(int i = 0; i < count; i++) {
				dst.add_ceid(ceid_list[i]);
			}
		}
	}

	/*------------------------------------------------------------------*/
	/* 	프로세싱 제어 객체 클래스					    */
	/*------------------------------------------------------------------*/
	public class PrilavelCjCmd : IDisposable
	{
		public string cjid;
		public int cmd;
		/// <summary>
		/// Tells whether obj_para carries a command parameter. obj_para can stay non-null while
		/// this is false.
		/// </summary>
		public bool para_flag;
		public PrilavelObjPara obj_para;
		private bool disposed = false;

		public PrilavelCjCmd()
		{
			new_up();
		}

		public PrilavelCjCmd(string cjid, int cmd)
		{
			set_cmd_info(cjid, cmd);
			new_up();
		}
		
        /// <summary>
        /// Stores the id, the command and a parameter given as name, format, size and raw value.
        /// </summary>
        public PrilavelCjCmd(string cjid, int cmd, string cpname, int fmt,
                        int size, IntPtr cpval)
		{
			obj_para = new PrilavelObjPara();
			set_cmd_info(cjid, cmd, cpname, fmt, size, cpval);
			new_up();
		}

		public PrilavelCjCmd(string cjid, int cmd, string cpname, string cpval)
		{
			obj_para = new PrilavelObjPara();
			set_cmd_info(cjid, cmd, cpname, cpval);
			new_up();
		}

		~PrilavelCjCmd()
		{
			Dispose();
			
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.CJ_CMD, 
													PrilavelDebug.E_CLNEW.E_C_DESTROY);
		}

		public void Dispose()
		{
			if(!disposed) {
				if(obj_para != null) {
					obj_para.Dispose();
					obj_para = null;
				}

				GC.SuppressFinalize(this);

				disposed = true;
				PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.CJ_CMD, 
													PrilavelDebug.E_CLNEW.E_C_DISPOSE);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(PrilavelDebug.E_CLASS_TYPE.CJ_CMD, 
													PrilavelDebug.E_CLNEW.E_C_NEW);
		}

		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(PrilavelDebug.E_CLASS_TYPE.CJ_CMD);
		}

 		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(PrilavelDebug.E_CLASS_TYPE.CJ_CMD, 
																ref nc, ref dc, ref fc);
		}
		
		/// <summary>
		/// Clears para_flag but leaves any existing obj_para in place.
		/// </summary>
		public void set_cmd_info(string cjid, int cmd)
		{
			this.cjid = cjid;
			this.cmd = cmd;
			para_flag = false;
		}

		/// <summary>
		/// Replaces obj_para with a new PrilavelObjPara on each call before setting the parameter.
		/// </summary>
		public void set_cmd_info(string cjid, int cmd,
                                 string cpname, int format,
                                 int size, IntPtr cpval)
		{
			this.cjid = cjid;
			this.cmd = cmd;
			obj_para = new PrilavelObjPara();
			obj_para.set_para(cpname, format, size, cpval);
			para_flag = true;
		}

		public void set_cmd_info(string cjid, int cmd, string cpname, string cpval)
		{
			this.cjid = cjid;
			this.cmd = cmd;
			obj_para = new PrilavelObjPara();
			obj_para.set_para(cpname, cpval);
			para_flag = true;
		}

		/// <summary>
		/// Decodes an S16F27 message. A zero cp_info means no parameter; otherwise the TCMD_PARA is
		/// unmarshalled into obj_para, reusing an existing object. A decode failure returns -1 and
		/// leaves every field unchanged; info is freed after its strings have been copied.
		/// </summary>
		public int decode(ref DSHMSG smsg)
		{
			TCJ_CMD_INFO info = new TCJ_CMD_INFO();
			if(prilavel_lib.PrilavelDecodeS16F27(ref smsg, ref info) < 0) return -1;

			cjid = Marshal.PtrToStringAnsi(info.ctljobid);
			cmd = info.cmd;
			if(info.cp_info == IntPtr.Zero) para_flag = false;
			else {
				if(obj_para == null) obj_para = new PrilavelObjPara();
				TCMD_PARA para = (TCMD_PARA)Marshal.PtrToStructure(info.cp_info,
												typeof(TCMD_PARA));

                obj_para.set_para(Marshal.PtrToStringAnsi(para.cpname),
                                  para.cpval_fmt,
                                  para.cpval_size,
                                  para.cpval);
				para_flag = true;
			}
			prilavel_lib.PrilavelFreeTCJ_CMD_INFO(ref info);

			return 0;
		}

		/// <summary>
		/// A null dst is ignored. When para_flag is false, dst.obj_para is left as it was. When it
		/// is true, dst gets a new object filled by obj_para.copy, so obj_para must be non-null
		/// then.
		/// </summary>
		public void copy(ref PrilavelCjCmd dst)
		{
			if(dst == null) return;
			dst.para_flag = para_flag;
			dst.cjid = cjid;
			dst.cmd = cmd;
			if(para_flag) {
				dst.obj_para = new PrilavelObjPara();
				obj_para.copy(ref dst.obj_para);
			}
		}
	}
}
