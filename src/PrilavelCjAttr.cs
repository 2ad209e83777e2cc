/*
 * Holds one attribute of a control-job object. It can carry a string, a number, lists of
 * material-out status entries, material-out spec entries and process-control specs, plus a state
 * list, a pause event and a text list. The constructors look up the attribute's id or index
 * through native library calls, and create_obj prepares the members that attribute kind uses.
 * Callers then fill the object with the add_, set_ and init_ methods, and slot ids can only be
 * added to entries an earlier add_ call created. PrilavelCjAttrList stores copies made by
 * PrilavelCjAttr.copy, and PrilavelStatusPara owns a block of unmanaged memory that its free
 * method releases. Each class logs construction, disposal and finalization under its own trace
 * number, and its static reset_count and get_trace_count work on those counters.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// The add_ methods keep each array field as long as its count field: they resize the array by
    /// one and then write the new last entry. Readers should loop to the count, not to Length,
    /// because create_obj can leave a one-slot array whose entry is null while the count is still
    /// 0.
    /// </summary>
    public class PrilavelCjAttr : IDisposable
    {
        //2 init
        public string attrid = null;
        /// <summary>
        /// Index the native library uses for this attribute. The string constructor derives it from
        /// attrid, and the int constructor and set_string_attr/set_num_attr derive attrid from it,
        /// so the two stay paired unless a caller writes only one of them.
        /// </summary>
        public int attr_index = 0;
        /// <summary>
        /// Value for numeric attributes, written by set_num or set_num_attr; string attributes use
        /// str_data instead.
        /// </summary>
        public int num_data = 0;
        public string str_data = null;
        public int status_count = 0;
        /// <summary>
        /// Material-out status entries, of which status_count are in use.
        /// </summary>
        public PrilavelMaterialOutStatus[] mtrl_out_status = null;
        public int spec_count = 0;
        public PrilavelMaterialOutSpec[] mtrl_out_spec = null;
        public int proc_count = 0;
        public PrilavelProcControlSpec[] proc_control_spec = null;
        /// <summary>
        /// make creates prj_state_list, pause_event and text_list in every constructor, so they are
        /// non-null on a new object until free or Dispose sets them to null.
        /// </summary>
        public PrilavelPrjStateList prj_state_list = null;
        public PrilavelPauseEvent pause_event = null;
        public PrilavelTextList text_list = null;
        /// <summary>
        /// Makes Dispose run its body once, however many times it is called.
        /// </summary>
        private bool disposed = false;

        //4 constructor
        public PrilavelCjAttr()
        {
            // The default constructor skips create_obj, so attrid stays null, attr_index stays 0,
            // and only the three objects from make exist.
            make();
            new_up();
        }
        public PrilavelCjAttr(string attrid)
        {
            make();
            this.attrid = attrid;
            // The native library maps the id string to its index, and create_obj then switches on
            // that index.
            attr_index = prilavel_lib.PrilavelGetCjObjAttrIdIndex(attrid);
            create_obj(this.attr_index);
            new_up();
        }
        public PrilavelCjAttr(int attr_index)
        {
            make();
            this.attr_index = attr_index;
            // Reverse lookup: the index is turned into an id string by get_attrid_from_index.
            this.attrid = get_attrid_from_index(attr_index);
            create_obj(attr_index);
            new_up();
        }

        /// <summary>
        /// Creates the state list, pause event and text list. create_obj may later replace one of
        /// them with a fresh object of the same type.
        /// </summary>
        private void make()
        {
            prj_state_list = new PrilavelPrjStateList();
            pause_event = new PrilavelPauseEvent();
            text_list = new PrilavelTextList();
        }

        //5 destructor
        ~PrilavelCjAttr()
        {
            // This runs only if Dispose was never called, because Dispose suppresses finalization.
            // The destructor trace is logged after Dispose.
            Dispose();
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.CJ_ATTR_CLASS, PrilavelEnum.TRACE_ACTION.DESTRUCTOR);
        }

        //6 method
        public void Dispose()
        {
            // Disposes each child below its count, then empties the arrays and drops the three
            // sub-objects. Array.Resize on a null field creates an empty array, so the arrays are
            // non-null afterward even if nothing was ever added.
            if (!disposed)
            {
                for (int i = 0; i < this.status_count; i++)
                {
                    this.mtrl_out_status[i].Dispose();
                }
                this.status_count = 0;
                Array.Resize(ref mtrl_out_status, 0);

                for (int i = 0; i < this.spec_count; i++)
                {
                    this.mtrl_out_spec[i].Dispose();
                }
                this.spec_count = 0;
                Array.Resize(ref mtrl_out_spec, 0);

                for (int i = 0; i < this.proc_count; i++)
                    this.proc_control_spec[i].Dispose();
                this.proc_count = 0;
                Array.Resize(ref proc_control_spec, 0);

                prj_state_list = null;
                pause_event = null;
                text_list = null;

                // 現在のクラスに対する、GCのファイナライズの呼び出しを抑制します。
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.CJ_ATTR_CLASS, PrilavelEnum.TRACE_ACTION.DISPOSE);
            }
        }

        private void new_up()
        {
            // Logs the constructor trace. Every constructor calls it as its last step.
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.CJ_ATTR_CLASS, PrilavelEnum.TRACE_ACTION.CONSTRUCTOR);
        }
        /// <summary>
        /// Resets the trace counters kept under CJ_ATTR_CLASS.
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(PrilavelEnum.TRACE_NO.CJ_ATTR_CLASS);
        }
        /// <summary>
        /// Fills the three ref arguments and returns whatever PrilavelDebug.get_trace_count returns
        /// for CJ_ATTR_CLASS.
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(PrilavelEnum.TRACE_NO.CJ_ATTR_CLASS, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Empties the object the way Dispose does, but calls free or clear on each child instead
        /// of Dispose and leaves disposed false, so the object can be refilled. Afterwards the
        /// three sub-objects are null, so init_PrjStateList, init_PauseEvent or init_Text must run
        /// before they are used again.
        /// </summary>
        private void free()
        {
            for (int i = 0; i < this.status_count; i++)
            {
                this.mtrl_out_status[i].free();
            }
            this.status_count = 0;
            Array.Resize(ref mtrl_out_status, 0);

            for (int i = 0; i < this.spec_count; i++)
            {
                this.mtrl_out_spec[i].free();
            }
            this.spec_count = 0;
            Array.Resize(ref mtrl_out_spec, 0);

            for (int i = 0; i < this.proc_count; i++)
                this.proc_control_spec[i].clear();
            this.proc_count = 0;
            Array.Resize(ref proc_control_spec, 0);

            if (prj_state_list != null)
            {
                prj_state_list = null;
            }
            if (pause_event != null)
            {
                pause_event = null;
            }
            if (text_list != null)
            {
                text_list = null;
            }
        }
        /// <summary>
        /// Public entry to free. copy calls it on the destination before filling it.
        /// </summary>
        public void clear()
        {
            free();
        }

        /// <summary>
        /// Prepares storage for the attribute kind given by attr_index. Kinds such as CARRIERID or
        /// SUBSTRATE_COUNT need no extra storage. The list kinds get a one-element array with a
        /// null entry while their count stays 0, and the text, pause and state kinds get a fresh
        /// object. An index that matches no case leaves everything as make built it.
        /// </summary>
        private void create_obj(int attr_index)
        {
            switch (attr_index)
            {
                case PrilavelEnum.ATTRID.CARRIERID:
                case PrilavelEnum.ATTRID.BCS_ID:
                    break;

                case PrilavelEnum.ATTRID.SINGLE_TEXT:
                case PrilavelEnum.ATTRID.SINGLE_ERROR_TEXT:
                    text_list = null;
                    text_list = new PrilavelTextList();
                    break;

                case PrilavelEnum.ATTRID.S14F9_STATUS:
                    // The first add_MaterialOutStatus resizes this array from status_count 0 to
                    // length 1, which keeps it at one slot, and then writes index 0 over the null
                    // entry.
                    mtrl_out_status = new PrilavelMaterialOutStatus[1];
                    break;

                case PrilavelEnum.ATTRID.S14F9_SPEC:
                    mtrl_out_spec = new PrilavelMaterialOutSpec[1];
                    break;

                case PrilavelEnum.ATTRID.PAUSE_EVENT:
                    if (pause_event != null) pause_event = null;
                    pause_event = new PrilavelPauseEvent();
                    break;

                case PrilavelEnum.ATTRID.PROCESS_CONTROL:
                    this.proc_control_spec = new PrilavelProcControlSpec[1];
                    break;

                case PrilavelEnum.ATTRID.SUBSTRATE_COUNT:
                case PrilavelEnum.ATTRID.STATION_NUMBER:
                case PrilavelEnum.ATTRID.CJ_UTILIZE_NUM:
                    break;

                case PrilavelEnum.ATTRID.STATE_OR_CONTROL:
                    prj_state_list = null;
                    prj_state_list = new PrilavelPrjStateList();
                    break;
            }
        }
        /// <summary>
        /// Stores the string as given, null included; set_string_attr turns null into an empty
        /// string instead.
        /// </summary>
        public void set_string(string data)
        {
            this.str_data = data;
        }

        public void set_num(int data)
        {
            this.num_data = data;
        }

        /// <summary>
        /// Appends one status entry. The array grows to status_count + 1, the new entry gets its
        /// status and carrier id, and only then is the count raised. For example, with two entries
        /// stored the new one lands at index 2 and status_count becomes 3.
        /// </summary>
        public void add_MaterialOutStatus(string carid, int status)
        {
            Array.Resize(ref this.mtrl_out_status, this.status_count + 1);
            this.mtrl_out_status[this.status_count] = new PrilavelMaterialOutStatus();

            this.mtrl_out_status[this.status_count].set_status(status);
            // Covers the case where the new entry has no carrier slot list yet.
            if (this.mtrl_out_status[this.status_count].car_slot == null)
            {
                this.mtrl_out_status[this.status_count].car_slot = new PrilavelCjCarSlotList();
            }
            this.mtrl_out_status[this.status_count].car_slot.set_carid(carid);

            this.status_count++;
        }

        /// <summary>
        /// Adds a slot id to the carrier slot list of status entry index, which
        /// add_MaterialOutStatus must have created first. Returns -1 when index is not below
        /// status_count and 0 otherwise.
        /// </summary>
        public int add_slot(int index, int slotid)
        {
            if (!(index < status_count)) return -1;

            if (this.mtrl_out_status[index].car_slot == null)
            {
                this.mtrl_out_status[index].car_slot = new PrilavelCjCarSlotList();
            }
            this.mtrl_out_status[index].car_slot.add_slotid(slotid);
            return 0;
        }

        /// <summary>
        /// Appends a spec entry whose source and destination carrier slot lists each get a carrier
        /// id. Slots are added afterwards with add_src_slot and add_dst_slot at position spec_count
        /// - 1.
        /// </summary>
        public void add_MaterialOutSpec(string src_carid, string dst_carid)
        {
            Array.Resize(ref this.mtrl_out_spec, this.spec_count + 1);
            this.mtrl_out_spec[this.spec_count] = new PrilavelMaterialOutSpec();
            if (this.mtrl_out_spec[this.spec_count].src_car_slot == null)
            {
                this.mtrl_out_spec[this.spec_count].src_car_slot = new PrilavelCjCarSlotList();
            }
            this.mtrl_out_spec[this.spec_count].src_car_slot.set_carid(src_carid);

            if (this.mtrl_out_spec[this.spec_count].dst_car_slot == null)
            {
                this.mtrl_out_spec[this.spec_count].dst_car_slot = new PrilavelCjCarSlotList();
            }
            this.mtrl_out_spec[this.spec_count].dst_car_slot.set_carid(dst_carid);

            this.spec_count++;
        }

        /// <summary>
        /// Follows the same bounds rule as add_slot: -1 when index is not below spec_count,
        /// otherwise the slot id goes onto the source list.
        /// </summary>
        public int add_src_slot(int index, int slotid)
        {
            if (!(index < spec_count)) return -1;

            if (this.mtrl_out_spec[index].src_car_slot == null)
            {
                this.mtrl_out_spec[index].src_car_slot = new PrilavelCjCarSlotList();
            }
            this.mtrl_out_spec[index].src_car_slot.add_slotid(slotid);
            return 0;
        }

        /// <summary>
        /// Mirrors add_src_slot for the destination list.
        /// </summary>
        public int add_dst_slot(int index, int slotid)
        {
            if (!(index < spec_count)) return -1;

            if (this.mtrl_out_spec[index].dst_car_slot == null)
            {
                this.mtrl_out_spec[index].dst_car_slot = new PrilavelCjCarSlotList();
            }
            this.mtrl_out_spec[index].dst_car_slot.add_slotid(slotid);
            return 0;
        }

        /// <summary>
        /// The post-increment writes at the old proc_count and then raises it. From 0, the new
        /// entry goes to index 0 and proc_count becomes 1.
        /// </summary>
        public void add_prj_proc(string prjid)
        {
            Array.Resize(ref proc_control_spec, this.proc_count + 1);
            this.proc_control_spec[this.proc_count++] = new PrilavelProcControlSpec(prjid);
        }

        /// <summary>
        /// Replaces the entry at index with a fresh spec for prjid, so that entry's earlier rules
        /// are no longer reachable through this object. Returns -1 when index is not below
        /// proc_count.
        /// </summary>
        public int init_prj_proc(int index, string prjid)
        {
            if (!(index < proc_count)) return -1;
            this.proc_control_spec[index] = new PrilavelProcControlSpec(prjid);
            return 0;
        }

        /// <summary>
        /// Gives the attribute a new, empty state list, as create_obj does for STATE_OR_CONTROL.
        /// </summary>
        public void init_PrjStateList()
        {
            prj_state_list = null;
            prj_state_list = new PrilavelPrjStateList();
        }

        public void init_PauseEvent()
        {
            if (pause_event != null) pause_event = null;
            pause_event = new PrilavelPauseEvent();
        }

        /// <summary>
        /// Unlike the other init_ methods, this one disposes the previous text list before
        /// replacing it.
        /// </summary>
        public void init_Text()
        {
            if (text_list != null) text_list.Dispose();
            text_list = new PrilavelTextList();
        }


        /// <summary>
        /// Sets the attribute kind and a string value together, keeping attrid and attr_index
        /// paired, and stores a null value as an empty string. create_obj is not called, so no list
        /// storage is prepared for the new kind.
        /// </summary>
        public void set_string_attr(int attr_index, string value)
        {
            if (value == null) value = "";

            this.attrid = get_attrid_from_index(attr_index);
            this.attr_index = attr_index;
            this.str_data = value;
        }

        /// <summary>
        /// Changes only the value and keeps the current attribute kind.
        /// </summary>
        public void set_string_attr(string value)
        {
            if (value == null) value = "";

            this.str_data = value;
        }

        /// <summary>
        /// Numeric counterpart of set_string_attr: it pairs attrid with attr_index and stores the
        /// number.
        /// </summary>
        public void set_num_attr(int attr_index, int value)
        {
            this.attrid = get_attrid_from_index(attr_index);
            this.attr_index = attr_index;
            this.num_data = value;
        }

        public void set_num_attr(int value)
        {
            this.num_data = value;
        }

        /// <summary>
        /// Asks the native library for the id string of an index and reads it as an ANSI C string.
        /// A zero pointer makes PtrToStringAnsi return null.
        /// </summary>
        public static string get_attrid_from_index(int index)
        {
            IntPtr ptr = prilavel_lib.PrilavelGetCjObjAttrIdByIndex(index);

            return Marshal.PtrToStringAnsi(ptr);
        }

        /// <summary>
        /// Rebuilds dst from this object. dst is cleared, the scalar fields are copied, and each
        /// list is rebuilt through dst's own add_ methods, so dst gets new entry objects. The add_
        /// methods resize from dst's counts, which clear set to 0, so each array drops to one slot
        /// on the first add and grows back to the source count. A source entry without a car_slot
        /// or src_car_slot is given an empty one first, so copy can change the source as well.
        /// </summary>
        public void copy(ref PrilavelCjAttr dst)
        {
            dst.clear();
            dst.attrid = attrid;
            dst.attr_index = attr_index;
            dst.num_data = num_data;
            dst.str_data = str_data;
            dst.attrid = attrid;

            dst.mtrl_out_status = new PrilavelMaterialOutStatus [this.status_count];
            dst.mtrl_out_spec = new PrilavelMaterialOutSpec[this.spec_count];
            dst.proc_control_spec = new PrilavelProcControlSpec[this.proc_count];

            for (int i = 0; i < this.status_count; i++)
            {
                if (this.mtrl_out_status[i].car_slot == null)
                {
                    this.mtrl_out_status[i].car_slot = new PrilavelCjCarSlotList();
                }
                // add_MaterialOutStatus resizes from dst.status_count, which clear set to 0, so
                // entry i ends up at index i.
                dst.add_MaterialOutStatus(this.mtrl_out_status[i].car_slot.carid,
                                this.mtrl_out_status[i].status);
                for (int j = 0; j < this.mtrl_out_status[i].car_slot.slot_count; j++)
                {
                    dst.mtrl_out_status[i].car_slot.add_slotid(
                        this.mtrl_out_status[i].car_slot.slotid_list[j]);
                }
            }

            dst.status_count = this.status_count;

            for (int i = 0; i < this.spec_count; i++)
            {
                if (this.mtrl_out_spec[i].src_car_slot == null)
                {
                    this.mtrl_out_spec[i].src_car_slot = new PrilavelCjCarSlotList();
                }
                dst.add_MaterialOutSpec(this.mtrl_out_spec[i].src_car_slot.carid,
                                this.mtrl_out_spec[i].dst_car_slot.carid);
                for (int j = 0; j < this.mtrl_out_spec[i].src_car_slot.slot_count; j++)
                {
                    dst.add_src_slot(i, this.mtrl_out_spec[i].src_car_slot.slotid_list[j]);
                }
                for (int j = 0; j < this.mtrl_out_spec[i].dst_car_slot.slot_count; j++)
                {
                    dst.add_dst_slot(i, this.mtrl_out_spec[i].dst_car_slot.slotid_list[j]);
                }
            }

            dst.spec_count = this.spec_count;
            // Each process spec is rebuilt from its project id. control_list and output_list are
            // sized to the source rule counts before the rules are re-added one by one.
            for (int i = 0; i < this.proc_count; i++)
            {
                dst.proc_control_spec[i] = new PrilavelProcControlSpec(proc_control_spec[i].prjobid);
                int cntcr = this.proc_control_spec[i].control_rule_list.count;
                Array.Resize(ref dst.proc_control_spec[i].control_rule_list.control_list, cntcr);
                for (int j = 0; j < cntcr; j++)
                {
                    dst.proc_control_spec[i].add_control_rule(
                        this.proc_control_spec[i].control_rule_list.control_list[j].name,
                        this.proc_control_spec[i].control_rule_list.control_list[j].format,
                        this.proc_control_spec[i].control_rule_list.control_list[j].size,
                        this.proc_control_spec[i].control_rule_list.control_list[j].value);
                }

                cntcr = this.proc_control_spec[i].output_rule_list.count;
                Array.Resize(ref dst.proc_control_spec[i].output_rule_list.output_list, cntcr);
                for (int j = 0; j < cntcr; j++)
                    dst.proc_control_spec[i].add_output_rule(
                        this.proc_control_spec[i].output_rule_list.output_list[j].status,
                        this.proc_control_spec[i].output_rule_list.output_list[j].format,
                        this.proc_control_spec[i].output_rule_list.output_list[j].size,
                        this.proc_control_spec[i].output_rule_list.output_list[j].value);
            }
            dst.proc_count = this.proc_count;

            // The three sub-objects are copied only when the source has them. clear left dst's
            // copies null, so a sub-object missing from the source stays null in dst.
            if (this.prj_state_list != null)
            {
                dst.prj_state_list = new PrilavelPrjStateList();
                this.prj_state_list.copy(ref dst.prj_state_list);
            }
            if (this.pause_event != null)
            {
                dst.pause_event = new PrilavelPauseEvent();
                this.pause_event.copy(ref dst.pause_event);
            }
            if (this.text_list != null)
            {
                dst.text_list = new PrilavelTextList();
                this.text_list.copy(ref dst.text_list);
            }
        }
    }

    /// <summary>
    /// Growable list that owns its attributes: add_attr stores a copy, and Dispose disposes each
    /// element below count.
    /// </summary>
    public class PrilavelCjAttrList : IDisposable
    {
        //2 init
        public int count = 0;
        /// <summary>
        /// Length equals count after add_attr, and clear shrinks it to zero.
        /// </summary>
        public PrilavelCjAttr[] list = null;
        private bool disposed = false;

        //4 constructor
        public PrilavelCjAttrList()
        {
            new_up();
        }

        //5 destructor
        ~PrilavelCjAttrList()
        {
            Dispose();
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.CJ_ATTR_LIST_CLASS, PrilavelEnum.TRACE_ACTION.DESTRUCTOR);
        }

        //6 method
        public void Dispose()
        {
            if (!disposed)
            {
                for (int i = 0; i < count; i++)
                {
                    list[i].Dispose();
                }
                this.count = 0;
                // 現在のクラスに対する、GCのファイナライズの呼び出しを抑制します。
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.CJ_ATTR_LIST_CLASS, PrilavelEnum.TRACE_ACTION.DISPOSE);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.CJ_ATTR_LIST_CLASS, PrilavelEnum.TRACE_ACTION.CONSTRUCTOR);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(PrilavelEnum.TRACE_NO.CJ_ATTR_LIST_CLASS);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(PrilavelEnum.TRACE_NO.CJ_ATTR_LIST_CLASS, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Empties each element's contents, then drops all elements and leaves an empty array.
        /// </summary>
        public void clear()
        {
            for (int i = 0; i < count; i++)
            {
                list[i].clear();
            }
            this.count = 0;
            Array.Resize(ref list, 0);
        }

        /// <summary>
        /// Appends a new attribute and fills it with attr.copy, so later changes to the caller's
        /// attr do not reach the list, and the ref argument is never reassigned. count is raised
        /// when attrTo is read, before the copy runs.
        /// </summary>
        public void add_attr(ref PrilavelCjAttr attr)
        {
            Array.Resize(ref list, count + 1);
            list[count] = new PrilavelCjAttr();

            PrilavelCjAttr attrFrom = attr;
            PrilavelCjAttr attrTo = list[count++];

            attrFrom.copy(ref attrTo);
        }
    }

    /// <summary>
    /// Holds one status value with its format and item count. value points to unmanaged memory
    /// returned by PrilavelLib.PtrToFormatData and is released with Marshal.FreeCoTaskMem.
    /// </summary>
    public class PrilavelStatusPara : IDisposable
    {
        //2 init
        public int status = 0;
        public int format = 0;              // DATA FORMAT
        public int size = 0;                // number of data
        public IntPtr value = IntPtr.Zero;  // status variable data
        private bool disposed = false;

        //4 constructor
        public PrilavelStatusPara()
        {
            new_up();
        }
        public PrilavelStatusPara(int status, int format, int size, IntPtr value)
        {
            set_para(status, format, size, value);
            new_up();
        }

        //5 destructor
        ~PrilavelStatusPara()
        {
            Dispose();
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.STATUS_PAPA_CLASS, PrilavelEnum.TRACE_ACTION.DESTRUCTOR);
        }

        //6 method
        public void Dispose()
        {
            if (!disposed)
            {
                this.free();
                // 現在のクラスに対する、GCのファイナライズの呼び出しを抑制します。
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.STATUS_PAPA_CLASS, PrilavelEnum.TRACE_ACTION.DISPOSE);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(PrilavelEnum.TRACE_NO.STATUS_PAPA_CLASS, PrilavelEnum.TRACE_ACTION.CONSTRUCTOR);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(PrilavelEnum.TRACE_NO.STATUS_PAPA_CLASS);
        }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(PrilavelEnum.TRACE_NO.STATUS_PAPA_CLASS, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Frees the value memory and zeroes the pointer, so a second call does nothing.
        /// </summary>
        public void free()
        {
            if (value != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(value);
                value = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Stores status, format and size, then sets value to what PtrToFormatData returns for the
        /// given pointer with that format and size.
        /// </summary>
        public void set_para(int status, int format, int size, IntPtr value)
        {
            this.status = status;
            this.format = format;
            this.size = size;

            this.value = PrilavelLib.PtrToFormatData(value, format, size);
        }
        /// <summary>
        /// Fills dst through its set_para, passing this object's value pointer to PtrToFormatData
        /// for dst.
        /// </summary>
        public void copy(ref PrilavelStatusPara dst)
        {
            dst.set_para(this.status, format, size, value);
        }
    }
}
