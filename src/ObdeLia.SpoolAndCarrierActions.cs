/*
 * Builds and sends an S2F43 spool request through the native `prilavel_api`, and decodes carrier
 * actions from S3F17 messages into managed objects. `PrilavelS2F43Send` has two paths.
 * `send`/`send_s2f43` runs asynchronously and reports through a user callback. `send_wait` blocks
 * until the native call returns. Both convert `sp_info` into a native `TSPOOL_INFO` and copy the
 * native error reply back into a `PrilavelSpoolRsp`. `PrilavelCarAction` holds
 * `PrilavelCarActionPara` entries, and each entry can own a `PrilavelContentMap` and a
 * `PrilavelSlotMap`. Every class reports construction, Dispose and finalization to
 * `PrilavelDebug.OutLogN` under its own fixed number, and those numbers also key the static trace
 * counters.
 */
using System;
using System.Runtime.InteropServices;
namespace ObdeLia
{
	public class PrilavelS2F43Send : System.IDisposable
	{
		/// <summary>
		/// Carries everything `callback_S2F43` needs. `send_s2f43` boxes it into a `GCHandle`, so
		/// the native side only passes an opaque pointer back. `rsp_info` is a reference type (it
		/// is null-checked), so the callback writes into the caller's own response object.
		/// </summary>
		public struct TS2F43_attr_save
		{
			public uint upara;
			public PrilavelCallback.callback_s2f43 callback;
			public PrilavelSpoolRsp rsp_info;
			/// <summary>
			/// Unmanaged buffer that receives the error reply. It is freed by `send_s2f43` when the
			/// send fails, or by `callback_S2F43` otherwise.
			/// </summary>
			public IntPtr erptr;
		}

		/// <summary>
		/// The request content. It is converted to native form on every send; `send` and
		/// `send_wait` return -1 while it is null.
		/// </summary>
		public PrilavelSpoolSend sp_info;
        /// <summary>
        /// Equipment id passed to every native call; it stays 0 unless a constructor sets it.
        /// </summary>
        public int eqid = 0;
        
		public PrilavelS2F43Send()
		{
			sp_info = new PrilavelSpoolSend();

			new_up();
		}
		/// <summary>
		/// The newly allocated object is replaced at once by the caller's reference, so this
		/// instance shares `info` with the caller and `Dispose` clears that same object.
		/// </summary>
		public PrilavelS2F43Send(ref PrilavelSpoolSend info)
		{
			sp_info = new PrilavelSpoolSend();
			this.sp_info = info;

			new_up();
		}

		public PrilavelS2F43Send(int eqid)
		{
			this.eqid = eqid;
			sp_info = new PrilavelSpoolSend();

			new_up();
		}
		public PrilavelS2F43Send(int eqid,ref PrilavelSpoolSend info)
		{
			this.eqid = eqid;
			sp_info = new PrilavelSpoolSend();
			this.sp_info = info;

			new_up();
		}

		/// <summary>
		/// Runs only when `Dispose` was never called, because `Dispose` suppresses finalization;
		/// the log therefore records 0 and then -1 for this case.
		/// </summary>
		~PrilavelS2F43Send()
		{
			Dispose();

			PrilavelDebug.OutLogN(122, -1);
		}

        #region "IDisposable Support"
        //To detect redundant calls
        private bool disposed = false;
        /// <summary>
        /// The `disposed` flag makes repeated calls no-ops, so the finalizer path and an explicit
        /// call never clear `sp_info` twice.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                if (sp_info != null)
                {
                    sp_info.clear();
                    sp_info = null;
                }
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(122, 0);
            }
        }
        #endregion


        private void new_up()
		{
			PrilavelDebug.OutLogN(122, 1);
		}

		/// <summary>
		/// Counters are static and keyed by this class's number, so they are shared by all
		/// instances.
		/// </summary>
		public static void reset_count()
		{
			PrilavelDebug.reset_trace_count(122);
		}

		public static int get_trace_count(ref int nc,ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(122, ref nc, ref dc, ref fc);
		}

		/// <summary>
		/// Whatever the branch does, the field ends up holding the caller's reference.
		/// </summary>
		public void set_info(ref PrilavelSpoolSend info)
		{
			if (sp_info != null) {
				sp_info = new PrilavelSpoolSend();
			}
			this.sp_info = info;
		}

		public int send(ref PrilavelSpoolRsp rsp_info, PrilavelCallback.callback_s2f43 callback, uint upara)
		{
			return send_s2f43(ref rsp_info, callback, upara);
		}

		/// <summary>
		/// Asynchronous send. It returns -1 if either object is null; otherwise it returns the rc
		/// from building the native request or from `GemSendS2F43`. The response is cleared first
		/// and is later filled by `callback_S2F43`.
		/// </summary>
		public int send_s2f43(ref PrilavelSpoolRsp rsp_info, PrilavelCallback.callback_s2f43 callback, uint upara)
		{
			if (rsp_info == null) {
				return -1;
			} else if (sp_info == null) {
				return -1;
			}
			rsp_info.clear();

			int rc = 0;
			PrilavelS2F43Send.TS2F43_attr_save attr_save = new PrilavelS2F43Send.TS2F43_attr_save();

			attr_save.callback = callback;
			attr_save.rsp_info = rsp_info;
			attr_save.upara = upara;
			TSPOOL_ERR_INFO einfo = new TSPOOL_ERR_INFO();

			// The error buffer must live beyond this method, so it sits in unmanaged memory rather
			// than on the stack.
			attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(einfo));
			Marshal.StructureToPtr(einfo, attr_save.erptr, false);

			// A normal (unpinned) handle keeps the boxed struct alive until `callback_S2F43` frees
			// it; the pointer form travels through native code as the user parameter.
			IntPtr sptr_save = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));
			
			TSPOOL_INFO rinfo = new TSPOOL_INFO();

			rc = setup_spool_info(ref rinfo, ref sp_info);

            if (rc >= 0)
            {
                // The static `cback_s2f43` delegate is passed rather than a new one, so the
                // delegate the native side calls back into cannot be collected.
                rc = prilavel_api.GemSendS2F43(eqid, ref rinfo, attr_save.erptr, cback_s2f43, sptr_save);
            }
			// On a negative rc, the buffer and handle are released here; on success, ownership
			// passes to the callback.
			if (rc < 0) {
				Marshal.FreeCoTaskMem(attr_save.erptr);
				GCHandle.FromIntPtr(sptr_save).Free();
			}
            // The native request copy is freed after the call returns, on both success and
            // failure.
            prilavel_lib.PrilavelFreeTSPOOL_INFO(ref rinfo);
			return rc;
		}
		/// <summary>
		/// Held in a static field so the marshalled delegate lives as long as the type, for any
		/// callback that arrives later.
		/// </summary>
		private static prilavel_api.CallbackS2F43Ptr cback_s2f43 = new prilavel_api.CallbackS2F43Ptr(callback_S2F43);
		
		/// <summary>
		/// Recovers the saved state and always copies `rsack`. The per-stream error list is copied
		/// only when `end_status` is 0. The user callback runs before the error buffer and handle
		/// are freed, so it still sees a filled response. Returns 0.
		/// </summary>
		private static int callback_S2F43(int eqid, int end_status, ref TSPOOL_ERR_INFO rsp, IntPtr save_ptr)
		{
			PrilavelS2F43Send.TS2F43_attr_save sattr = (PrilavelS2F43Send.TS2F43_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

			sattr.rsp_info.rsack = rsp.rsack;

			if (end_status == 0) {
				setup_rsp_info(ref sattr.rsp_info, ref rsp);
			}
			sattr.callback(eqid, end_status, ref sattr.rsp_info, sattr.upara);

			Marshal.FreeCoTaskMem(sattr.erptr);
			GCHandle.FromIntPtr(save_ptr).Free();

			return 0;
		}

		/// <summary>
		/// Synchronous variant. The error struct is passed by ref, with no callback and a zero save
		/// pointer, so the result is available when the call returns. The response is filled only
		/// when rc is exactly 0; other non-negative codes return with the response just cleared.
		/// </summary>
		public int send_wait(ref PrilavelSpoolRsp rsp_info)
		{
			if (rsp_info == null) {
				return -1;
			} else if (sp_info == null) {
				return -1;
			}
			rsp_info.clear();

			int rc = 0;
			TSPOOL_ERR_INFO einfo = new TSPOOL_ERR_INFO();

			TSPOOL_INFO rinfo = new TSPOOL_INFO();

			rc = setup_spool_info(ref rinfo, ref sp_info);

			if (rc >= 0) {
				rc = prilavel_api.GemSendS2F43(eqid, ref rinfo, ref einfo,null,IntPtr.Zero);
				prilavel_lib.PrilavelFreeTSPOOL_INFO(ref rinfo);

				if (rc == 0) {
					setup_rsp_info(ref rsp_info, ref einfo);
				}
			}
			return rc;
		}
		/// <summary>
		/// Converts the managed stream list into `rinfo`. For each stream it creates a
		/// `TSTRE_INFO`, adds its function ids one by one, appends it to `rinfo`, then frees the
		/// per-stream struct. For example, count 2 where the first stream has 3 functions gives 3
		/// function puts and 1 pool put before moving on to the second stream. A stream with count
		/// 0 is still appended empty. The `sp_info` parameter hides the field of the same name.
		/// </summary>
		private int setup_spool_info(ref TSPOOL_INFO rinfo, ref PrilavelSpoolSend sp_info)
		{
			int rc = 0;

			prilavel_lib.PrilavelInitTSPOOL_INFO(ref rinfo, sp_info.count);
			for (int i = 0; i < sp_info.count; i++) {
				TSTRE_INFO sinfo = new TSTRE_INFO();

				int count = sp_info.list[i].count;

				prilavel_lib.PrilavelInitTSTRE_INFO(ref sinfo, sp_info.list[i].stream, count);

				for (int j = 0; j < count; j++) {
					// A failed put ends this stream's function loop; the partial stream is then
					// not added, and this rc is returned.
					rc = prilavel_lib.PrilavelPutTSTRE_INFO(ref sinfo, sp_info.list[i].func_list[j]);
					if (rc < 0) {
						break;
					}
				}
				// Only a fully built stream is appended; its native struct is freed either way.
				if (rc >= 0) {
					rc=prilavel_lib.PrilavelPutTSPOOL_INFO(ref rinfo, ref sinfo);
				}
				prilavel_lib.PrilavelFreeTSTRE_INFO(ref sinfo);

				// Stops at the first stream that fails, leaving earlier streams in `rinfo`; the
				// caller still frees `rinfo`.
				if (rc < 0) {
					break;
				}
			}
			return rc;
		}

		/// <summary>
		/// Copies the native error reply into managed form. `stre_list` holds `err_count` pointers,
		/// each to a `TSTRE_ERR_INFO`. For example, `err_count` 2 gives a response list of 2 units,
		/// and each gets its stream, `strack` and `f_count` function ids. When `err_count` is 0,
		/// only `rsack` is set. The native error info is always freed at the end, so this must be
		/// called once per reply.
		/// </summary>
		private static void setup_rsp_info(ref PrilavelSpoolRsp rsp_info, ref TSPOOL_ERR_INFO einfo)
		{
			rsp_info.rsack = einfo.rsack;

			if (einfo.err_count > 0) {
				IntPtr[] lptr = new IntPtr[einfo.err_count];

				Marshal.Copy(einfo.stre_list, lptr, 0, einfo.err_count);

				rsp_info.count = einfo.err_count;
				rsp_info.list = new PrilavelSpoolRspUnit[einfo.err_count];

				for (int i = 0; i < einfo.err_count; i++) {
					rsp_info.list[i] = new PrilavelSpoolRspUnit();

					TSTRE_ERR_INFO sinfo = (TSTRE_ERR_INFO)Marshal.PtrToStructure(lptr[i], typeof(TSTRE_ERR_INFO));

					rsp_info.list[i].stream = sinfo.stream;
					rsp_info.list[i].strack = sinfo.strack;

					// Runs after `stream` and `strack` are set and before functions are added; the
					// function list starts from this point.
					rsp_info.list[i].clear();

					if (sinfo.f_count > 0) {
						int[] fptr = new int[sinfo.f_count];

						Marshal.Copy(sinfo.func_list, fptr, 0, sinfo.f_count);
						for (int j = 0; j < sinfo.f_count; j++) {
							rsp_info.list[i].add_func(fptr[j]);
						}
					}
				}
			}

			prilavel_lib.PrilavelFreeTSPOOL_ERR_INFO(ref einfo);
		}
        
	}

	/// <summary>
	/// `lotid_list` and `subst_list` are parallel arrays, and `count` is their shared length;
	/// `clear` and `add_info` keep both arrays exactly `count` long. Entry i pairs `lotid_list[i]`
	/// with `subst_list[i]`.
	/// </summary>
	public class PrilavelContentMap : System.IDisposable
	{
		public int count;
		public string[] lotid_list;
		public string[] subst_list;

        #region "IDisposable Support"
        //To detect redundant calls
        private bool disposed = false;
        public void Dispose()
        {
            if (!this.disposed)
            {
                clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(17, 0);
            }
        }
        #endregion

        public PrilavelContentMap()
        {
            new_up();
        }

        ~PrilavelContentMap()
        {
            Dispose();
            PrilavelDebug.OutLogN(17, -1);
        }


        private void new_up()
        {
            PrilavelDebug.OutLogN(17, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(17);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(17, ref nc, ref dc, ref fc);
        }

		/// <summary>
		/// Resizes both arrays to length 0, which also allocates them when they are null.
		/// </summary>
		public void clear()
		{
			count = 0;

			Array.Resize(ref lotid_list,count);
			Array.Resize(ref subst_list,count);
		}

		/// <summary>
		/// Grows both arrays by one and writes at the old `count`. For example, `count` 2 resizes
		/// to 3, writes index 2 and leaves `count` at 3. Each call copies the arrays, so n adds
		/// cost O(n²). A null `lotid_list` works on the first call because `Array.Resize` creates
		/// the array.
		/// </summary>
		public void add_info(string lotid, string substid)
		{
			Array.Resize(ref lotid_list,count+1);
			Array.Resize(ref subst_list, count+1);

			lotid_list[count]=lotid;
			subst_list[count++]=substid;
		}

		/// <summary>
		/// Replaces the contents of `dst` with this map's pairs in order; `dst` must be non-null.
		/// </summary>
		public void copy(ref PrilavelContentMap dst)
		{
			dst.clear();
			for (int i = 0; i < count; i++) {
				dst.add_info(lotid_list[i], subst_list[i]);
			}
		}
	}

	/// <summary>
	/// Holds the slot ids in `slotid_list`, with `count` as its length; `add_info` and `clear` keep
	/// the two in step.
	/// </summary>
	public class PrilavelSlotMap : System.IDisposable
	{
		public int count;
		public int[] slotid_list;

        #region "IDisposable Support"
        //To detect redundant calls
        private bool disposed = false;
        public void Dispose()
        {
            if (!this.disposed)
            {
                clear();
                GC.SuppressFinalize(this);
                disposed = true;
                
				PrilavelDebug.OutLogN(157, 0);
            }
        }
        #endregion


        public PrilavelSlotMap()
        {
            new_up();
        }

        ~PrilavelSlotMap()
        {
            Dispose();
            PrilavelDebug.OutLogN(157, -1);
        }


        private void new_up()
        {
            PrilavelDebug.OutLogN(157, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(157);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(157, ref nc, ref dc, ref fc);
        }

		public void clear()
		{
			count = 0;
			Array.Resize(ref slotid_list, 0);
		}

		/// <summary>
		/// Appends one id; for example, `count` 0 gives a 1-element array holding the id and
		/// `count` 1.
		/// </summary>
		public void add_info(int slotid)
		{
			Array.Resize(ref slotid_list, count + 1);
			slotid_list[count++]=slotid;
		}

		/// <summary>
		/// Clears `dst` and then re-adds every id in order.
		/// </summary>
		public void copy(ref PrilavelSlotMap dst)
		{
			dst.clear();
			for (int i = 0; i < count; i++) {
				dst.add_info(slotid_list[i]);
			}
		}
	}

	/// <summary>
	/// One carrier-action attribute. `attr_index` selects which single typed field carries the
	/// value, and `attrid` holds its name. The two maps are created by the constructor and dropped
	/// to null by `Dispose`.
	/// </summary>
	public class PrilavelCarActionPara : System.IDisposable
	{
		public string attrid;
		public int attr_index;
		public PrilavelContentMap content_map;
		public PrilavelSlotMap slot_map;
		public string objtype;
		public string objid;
		public int capacity;
		public int access_status;
		public int id_status;
		public string location;
		public int map_status;
		public int subst_count;
		public string usage;

        #region "IDisposable Support"
        //To detect redundant calls
        private bool disposed = false;
        public void Dispose()
        {
            if (!this.disposed)
            {
                if (content_map != null) {
                    content_map.Dispose();
                    content_map = null;
                }
                if (slot_map != null) {
                    slot_map.Dispose();
                    slot_map = null;
                }
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(6, 0);
            }
        }
        #endregion

        public PrilavelCarActionPara()
        {
            content_map = new PrilavelContentMap();
            slot_map = new PrilavelSlotMap();
            new_up();
        }

        ~PrilavelCarActionPara()
        {
            Dispose();
            PrilavelDebug.OutLogN(6, -1);
        }


        private void new_up()
        {
            PrilavelDebug.OutLogN(6, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(6);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(6, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Empties the maps but leaves the scalar fields as they are.
        /// </summary>
        public void clear()
        {
            if (content_map != null) content_map.clear();
            if (slot_map != null) slot_map.clear();
        }

        /// <summary>
        /// String-valued form; the unused integer slot gets 0.
        /// </summary>
        public void set_info(string attrid, int attr_index, string attrdata)
		{
            set_info(attrid, attr_index, attrdata, 0);
		}
        /// <summary>
        /// Integer-valued form; the unused string slot gets "".
        /// </summary>
        public void set_info(string attrid, int attr_index, int attrdata)
        {
            set_info(attrid, attr_index, "", attrdata);
        }

		/// <summary>
		/// Gets the attribute name from the native table by index, converting it from an ANSI
		/// string.
		/// </summary>
		public void set_info(int attr_index, int int_attr)
		{
			IntPtr cp = prilavel_lib.PrilavelGetCaAttrName(attr_index);
			string attrid = Marshal.PtrToStringAnsi(cp);

			set_info(attrid, attr_index, "", int_attr);
		}
        public void set_info(int attr_index, string attr_data)
		{
			IntPtr cp = prilavel_lib.PrilavelGetCaAttrName(attr_index);
			string attrid = Marshal.PtrToStringAnsi(cp);

			set_info(attrid, attr_index, attr_data, 0);
		}

        /// <summary>
        /// Always stores `attrid` and `attr_index`, but writes only the field that matches the
        /// index; an unknown index changes nothing else. `CONTENTMAP` and `SLOTMAP` replace the map
        /// with a fresh empty one and ignore the data arguments, so entries must be added
        /// afterwards through `add_content_map`/`add_slot_map`.
        /// </summary>
        private void set_info(string attrid, int attr_index, string str_attr, int int_attr)
        {
            this.attrid = attrid;
            this.attr_index = attr_index;

            switch (attr_index)
            {
                case (int)CACTATTR.OBJTYPE:
                    this.objtype = str_attr;
                    return;
                case (int)CACTATTR.OBJID:
                    this.objid = str_attr;
                    return;
                case (int)CACTATTR.CAPACITY:
                    this.capacity = int_attr;
                    return;
                case (int)CACTATTR.ACCESSSTATUS:
                    this.access_status = int_attr;
                    return;
                case (int)CACTATTR.IDSTATUS:
                    this.id_status = int_attr;
                    return;
                case (int)CACTATTR.CONTENTMAP:
                    this.content_map = new PrilavelContentMap();
                    return;
                case (int)CACTATTR.LOCATION:
                    this.location = str_attr;
                    return;
                case (int)CACTATTR.SLOTMAP:
                    this.slot_map = new PrilavelSlotMap();
                    return;
                case (int)CACTATTR.MAPSTATUS:
                    this.map_status = int_attr;
                    return;
                case (int)CACTATTR.SUBSTCOUNT:
                    this.subst_count = int_attr;
                    return;
                case (int)CACTATTR.USAGE:
                    this.usage = str_attr;
                    return;
            }
        }

		/// <summary>
		/// Does nothing once the map is null, as it is after `Dispose`.
		/// </summary>
		public void add_content_map(string lotid, string substid)
		{
			if (content_map == null) return;

			content_map.add_info(lotid, substid);
		}
		public void add_slot_map(int slotid)
		{
			if (slot_map == null) return;

			slot_map.add_info(slotid);
		}

		/// <summary>
		/// Requires non-null maps on both this instance and `dst`, which holds after construction
		/// but not after `Dispose`. Scalars are copied by value and the maps element by element, so
		/// the two objects share no map.
		/// </summary>
		public void copy(ref PrilavelCarActionPara dst)
		{
			dst.clear();

			dst.attrid = this.attrid;
			dst.attr_index = this.attr_index;
			dst.objtype = this.objtype;
			dst.objid = this.objid;
			dst.capacity = this.capacity;
			dst.access_status = this.access_status;
			dst.id_status = this.id_status;
			dst.location = this.location;
			dst.map_status = this.map_status;
			dst.subst_count = this.subst_count;
			dst.usage = this.usage;
			content_map.copy(ref dst.content_map);
			slot_map.copy(ref dst.slot_map);
		}
	}
	/// <summary>
	/// A carrier action: action name and index, carrier id, port and equipment id. `list` holds the
	/// parameters, and its first `count` entries are in use.
	/// </summary>
	public class PrilavelCarAction : System.IDisposable
	{
		public string carid;
		public int eqid = 0;
		public int default_capacity;
		public string caction;
		public int caction_index;
		public int port;
		public int count;
		public PrilavelCarActionPara[] list;


        #region "IDisposable Support"
        //To detect redundant calls
        private bool disposed = false;
        /// <summary>
        /// Disposes each used parameter and resets `count`; the array itself is kept.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                for (int i = 0; i < count; i++) {
                    list[i].Dispose();
                }
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;

                PrilavelDebug.OutLogN(5, 0);
            }
        }
        #endregion


        /// <summary>
        /// `eqid` is still 0 here (its initializer), so the default capacity is looked up for
        /// equipment 0.
        /// </summary>
        public PrilavelCarAction()
        {
            default_capacity = prilavel_api.GemGetDefaultCarCapacity(eqid);

            new_up();
        }
        public PrilavelCarAction(string caction, string carid, int port)
		{
			init_set(caction, carid, port);

			new_up();
		}
        public PrilavelCarAction(int caction_index, string carid, int port)
        {
            init_set(caction_index, carid, port);

            new_up();
        }


        public PrilavelCarAction(int eqid)
        {
            this.eqid = eqid;
            default_capacity = prilavel_api.GemGetDefaultCarCapacity(eqid);

            new_up();
        }
        public PrilavelCarAction(int eqid, string caction, string carid, int port)
        {
            // `eqid` must be set before `init_set`, because `init_set` uses it for the default
            // capacity lookup.
            this.eqid = eqid;

            init_set(caction, carid, port);

            new_up();
        }
        public PrilavelCarAction(int eqid, int caction_index, string carid, int port)
        {
            this.eqid = eqid;

            init_set(caction_index, carid, port);

            new_up();
        }

        ~PrilavelCarAction()
        {
            Dispose();
            PrilavelDebug.OutLogN(5, -1);
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(5, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(5);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(5, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Clears each parameter's maps, then shrinks the list to length 0.
        /// </summary>
        public void clear()
		{
			for (int i = 0; i < count; i++) {
				list[i].clear();
			}
			count = 0;
			Array.Resize(ref list, 0);
		}

		/// <summary>
		/// Resolves the action index from the name through the native table, then stores the
		/// remaining values.
		/// </summary>
		public void init_set(string caction,string carid,int port)
		{
			this.caction = caction;
			caction_index = prilavel_lib.PrilavelGetCaActionIndex(caction);

			init_set(caction_index, carid, port);
		}
		/// <summary>
		/// Stores the index only; `caction` keeps whatever it held before. The default capacity is
		/// reread for the current `eqid`.
		/// </summary>
		public void init_set(int caction_index,string carid,int port)
		{
			this.carid=carid;
			this.port=port;
			this.caction_index=caction_index;

			default_capacity = prilavel_api.GemGetDefaultCarCapacity(eqid);
		}


		/// <summary>
		/// Returns the position of the first parameter with this index, or -1; duplicates after the
		/// first are not seen.
		/// </summary>
		public int get_attr_pos(int attr_index)
		{
			for (int i = 0; i < count; i++) {
				if (list[i].attr_index == attr_index) return i;
			}
			return -1;
		}

		/// <summary>
		/// Each `add_para` grows `list` by one and fills the new last slot. Name-based overloads
		/// look up the index, and index-based ones look up the name.
		/// </summary>
		public void add_para(string cattrid,int attrdata)
		{
			Array.Resize(ref list,count+1);
			int attr_index = prilavel_lib.PrilavelGetCaAttrIdIndex(cattrid);
			list[count] = new PrilavelCarActionPara();
			list[count++].set_info(cattrid, attr_index, attrdata);
		}
		public void add_para(string cattrid,string attrdata)
		{
			Array.Resize(ref list,count+1);
			int attr_index = prilavel_lib.PrilavelGetCaAttrIdIndex(cattrid);
			list[count] = new PrilavelCarActionPara();
			list[count++].set_info(cattrid, attr_index, attrdata);
		}

		public void add_para(int cattr_index,string attrdata)
		{
			Array.Resize(ref list,count+1);
			list[count] = new PrilavelCarActionPara();
			list[count++].set_info(cattr_index, attrdata);
		}

		public void add_para(int cattr_index,int attrdata)
		{
			Array.Resize(ref list,count+1);
			list[count] = new PrilavelCarActionPara();
			list[count++].set_info(cattr_index, attrdata);
		}

        /// <summary>
        /// Clears the action and decodes an S3F17 message into the native `TCACT_INFO`, returning
        /// -1 if decoding fails. Each parameter pointer is read as a `TCACT_PARA` and dispatched by
        /// `attr_index`: string attributes as ANSI text, integer attributes from the pointer value
        /// itself, and maps from the structures it points to. Unknown indexes, and maps with a null
        /// pointer, add no parameter. For example, `OBJID`, `CAPACITY` and a 2-slot `SLOTMAP` give
        /// `count` 3, with a slot map of 2 on the last entry. Strings are copied into managed
        /// memory before the native info is freed.
        /// </summary>
        public int decode(ref DSHMSG smsg)
        {
            clear();

            TCACT_INFO cainfo = new TCACT_INFO();

            int rc = prilavel_lib.PrilavelDecodeS3F17(ref smsg, ref cainfo);

            if (rc < 0) return -1;

            // A null carrier pointer becomes "" rather than null.
            if (cainfo.carspec == System.IntPtr.Zero)
                carid = "";
            else
                carid = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cainfo.carspec);
            port = cainfo.ptn;
            caction = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cainfo.caction);
            caction_index = cainfo.action_index;

            int cp_count = cainfo.cp_count;
            if (cp_count > 0)
            {
                IntPtr[] cpptr = new IntPtr[cp_count];

                Marshal.Copy(cainfo.cp_list, cpptr, 0, cp_count);
                for (int i = 0; i < cp_count; i++)
                {
                    TCACT_PARA sp = (TCACT_PARA)Marshal.PtrToStructure(cpptr[i], typeof(TCACT_PARA));
                    TCACT_CONTENT ct;
                    IntPtr[] lidptr, substidptr;
                    int j;
                    switch (sp.attr_index)
                    {
                        case (int)CACTATTR.OBJTYPE:
                        case (int)CACTATTR.OBJID:
                        case (int)CACTATTR.LOCATION:
                        case (int)CACTATTR.USAGE:
                            add_para(sp.attr_index, Marshal.PtrToStringAnsi(sp.cattrdata));
                            break;
                        case (int)CACTATTR.CAPACITY:
                        case (int)CACTATTR.ACCESSSTATUS:
                        case (int)CACTATTR.IDSTATUS:
                        case (int)CACTATTR.MAPSTATUS:
                        case (int)CACTATTR.SUBSTCOUNT:
                            // For integer attributes the value travels in the pointer field
                            // itself, so it is cast rather than dereferenced.
                            add_para(sp.attr_index, (int)sp.cattrdata);
                            break;
                        case (int)CACTATTR.CONTENTMAP:
                            if (sp.cattrdata == IntPtr.Zero) {
                                break;
                            }

                            ct = (TCACT_CONTENT)Marshal.PtrToStructure(sp.cattrdata, typeof(TCACT_CONTENT));

                            // The count argument goes to the `CONTENTMAP` case of `set_info`,
                            // which only creates an empty map; the entries come from the loop
                            // below, added to the parameter just appended at `count - 1`.
                            add_para(sp.attr_index, ct.count);
                            if (ct.count > 0)
                            {
                                lidptr = new IntPtr[ct.count];
                                substidptr = new IntPtr[ct.count];

                                Marshal.Copy(ct.lotid, lidptr, 0, ct.count);
                                Marshal.Copy(ct.substid, substidptr, 0, ct.count);

                                for (j = 0; j < ct.count; j++)
                                {
                                    list[count - 1].content_map.add_info(Marshal.PtrToStringAnsi(lidptr[j]), Marshal.PtrToStringAnsi(substidptr[j]));
                                }
                            }
                            break;
                        case (int)CACTATTR.SLOTMAP:
                            if (sp.cattrdata == IntPtr.Zero) {
                                break;
                            }

                            TCACT_SLOT_INFO si = (TCACT_SLOT_INFO)Marshal.PtrToStructure(sp.cattrdata, typeof(TCACT_SLOT_INFO));

                            // Same pattern as the content map: the parameter is appended first,
                            // then its slot map is filled from the native slot array.
                            add_para(sp.attr_index, si.count);
                            if (si.count > 0)
                            {
                                int[] slotidptr = new int[si.count];

                                Marshal.Copy(si.slot_list, slotidptr, 0, si.count);
                                for (j = 0; j < si.count; j++)
                                {
                                    list[count - 1].slot_map.add_info(slotidptr[j]);
                                }
                            }
                            break;
                    }
                }
            }
            prilavel_lib.PrilavelFreeTCACT_INFO(ref cainfo);
            return 0;
        }

		/// <summary>
		/// Overwrites `dst` with this action. The resized list entries are replaced by new
		/// parameters, so `dst` shares no parameter objects with this one.
		/// </summary>
		public void copy(ref PrilavelCarAction dst)
		{
			dst.clear();

			dst.eqid = eqid;
			dst.carid=carid;
			dst.default_capacity = default_capacity;
			dst.caction=caction;
			dst.caction_index=caction_index;
			dst.port=port;
			dst.count=count;

			Array.Resize(ref dst.list, count);

			for (int i = 0; i < count; i++) {
				dst.list[i] = new PrilavelCarActionPara();
				this.list[i].copy(ref dst.list[i]);
			}
		}

		/// <summary>
		/// Index-to-name lookup in the native action table; returns the converted ANSI string.
		/// </summary>
		public static string get_action_name(int index)
		{
			IntPtr aptr = prilavel_lib.PrilavelGetCaActionName(index);

			return Marshal.PtrToStringAnsi(aptr);
		}
		public static string get_attr_name(int index)
		{
			IntPtr aptr = prilavel_lib.PrilavelGetCaAttrName(index);

			return Marshal.PtrToStringAnsi(aptr);
		}
	}
}
