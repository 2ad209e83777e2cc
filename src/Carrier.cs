/*
 * Mirrors one carrier record held by the native GEM layer for equipment eqid, including its slot
 * list. Load and Load(string) read the record through GemGetCarInfo, copy its strings and slot
 * structures into fields and PrilavelCarSlot entries, and set valid. Save builds native TCAR_INFO
 * and TSLOT_INFO structures from the fields, sends them with GemSetCarInfo and GemSetCarCapacity,
 * and then frees them. Each set_* method updates the native record first and changes the local
 * field only when that call succeeds. slot_count counts the filled entries of slot_list, whose
 * length can differ from capacity, so code that appends must check both.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
  public class Carrier : IDisposable
  {
    public string carid;
    public int eqid = 0;
    public bool valid = false;
    /// <summary>
    /// Filled by get_info and set_state; CopyTo copies it, and Save does not send it.
    /// </summary>
    public int state;
    /// <summary>
    /// Starts at the native default for eqid; only init_set and get_info raise it or replace it.
    /// </summary>
    public int capacity;
    public string name;
    public string usage;
    public int map_status;
    public int id_status;
    public int acc_status;
    public string location;
    /// <summary>
    /// Number of filled entries at the front of slot_list; entries past it are ignored by Dispose,
    /// Save and CopyTo.
    /// </summary>
    public int slot_count;
    public PrilavelCarSlot[] slot_list;
    private bool disposed = false;

    public Carrier()
    {
      setup_slot();
      new_up();
    }
    public Carrier(string carid)
    {
      setup_slot();
      this.carid = carid;
      new_up();
    }
    public Carrier(int eqid)
    {
      // eqid is assigned before setup_slot because the default capacity is looked up per
      // equipment; the parameterless and string constructors look it up with eqid 0.
      this.eqid = eqid;
      setup_slot();
      new_up();
    }
    public Carrier(int eqid, string carid)
    {
      this.eqid = eqid;
      setup_slot();
      this.carid = carid;
      new_up();
    }
    ~Carrier()
    {
      Dispose();
      PrilavelDebug.OutLogN(4, -1);
    }
    public void Dispose()
    {
      if (!disposed)
      {
        // Only the first slot_count entries are disposed; any further array elements are left
        // alone.
        for (int i=0; i<slot_count; i++)
        {
          slot_list[i].Dispose();
        }
        slot_count = 0;
        GC.SuppressFinalize(this);
        disposed = true;
        PrilavelDebug.OutLogN(4, 0);
      }
    }
    private void new_up()
    {
      PrilavelDebug.OutLogN(4, 1);
    }
    public static void reset_count()
    {
      PrilavelDebug.reset_trace_count(4);
    }
    public static int get_trace_count(ref int nc, ref int dc, ref int fc)
    {
      return (PrilavelDebug.get_trace_count(4, ref nc, ref dc, ref fc));
    }

    private void setup_slot()
    {
      // Array.Resize creates the array when slot_list is null and otherwise keeps the leading
      // elements, so the array length becomes exactly the default capacity.
      capacity = prilavel_api.GemGetDefaultCarCapacity(eqid);
      Array.Resize(ref slot_list, capacity);
    }
    public void init_set(string carid, int capacity, string usage,
          int map_status, int id_status, int acc_status, string location)
    {
      // init calls clear again and setup_slot, which resets capacity to the default for eqid
      // before the argument is applied.
      clear();
      init();
      this.carid = carid;
      if (capacity > 0)
      {
        // Capacity only grows here: with a default of 25, an argument of 30 resizes to 30, while
        // 10 or 0 leaves 25.
        if (this.capacity < capacity)
        {
          Array.Resize(ref slot_list, capacity);
          this.capacity = capacity;
        }
      }
      this.usage = usage;
      this.map_status = map_status;
      this.id_status = id_status;
      this.acc_status = acc_status;
      this.location = location;
    }
    public void clear()
    {
      slot_count = 0;
      // Existing elements are kept by Array.Resize, but with slot_count at 0 they are no longer
      // counted and will be overwritten.
      Array.Resize(ref slot_list, capacity);
    }
    public int alloc_id()
    {
      return (alloc_id(carid));
    }
    /// <summary>
    /// On a non-negative result both carid and name take the new id and valid becomes true; the
    /// state the native call returns is discarded.
    /// </summary>
    public int alloc_id(string carid)
    {
      int ret;
      int state = 0;

      ret = prilavel_api.GemAllocCarInfo(eqid, carid, ref state);
      if (ret >=0)
      {
        this.carid = name = carid;
        valid = true;
      }
      return (ret);
    }
    public void set_id(string carid)
    {
      init();
      this.carid = carid;
    }
    private void init()
    {
      clear();
      carid = name = "";
      valid = false;
      setup_slot();
    }
    public void AddSlot(PrilavelCarSlot sinfo)
    {
      // The array is resized to exactly slot_count+1, so after AddSlot its length can be below
      // capacity. A new PrilavelCarSlot is built from sinfo's fields, so the caller's object is
      // not stored.
      Array.Resize(ref slot_list, slot_count+1);
      slot_list[slot_count++] = new PrilavelCarSlot(sinfo.SlotId, sinfo.substid, sinfo.MaterialId, sinfo.location);
    }
    public int Save()
    {
      int ret;
      TCAR_INFO info;
      TSLOT_INFO slot;

      // A null or empty id fails before any native structure is built.
      if (carid==null || carid=="") return (PrilavelDef.ACK_NG);
      info = new TCAR_INFO();
      prilavel_lib.PrilavelInitCarInfo(ref info, carid, usage, map_status, id_status, acc_status, location, slot_count);
      if (slot_count > 0)
      {
        for (int i=0; i<slot_count; i++)
        {
          slot = new TSLOT_INFO();
          prilavel_lib.PrilavelInitCarSlotInfo(ref slot, slot_list[i].SlotId, slot_list[i].MaterialId, slot_list[i].substid, slot_list[i].location);
          prilavel_lib.PrilavelPutCarSlotInfo(ref info, ref slot);
          prilavel_lib.PrilavelFreeTSLOT_INFO(ref slot);
        }
      }
      // The return value is GemSetCarInfo's result; the GemSetCarCapacity result does not affect
      // it. info is freed after both calls.
      ret = prilavel_api.GemSetCarInfo(eqid, ref info);
      prilavel_api.GemSetCarCapacity(eqid, carid, capacity);
      prilavel_lib.PrilavelFreeTCAR_INFO(ref info);
      return (ret);
    }
    public int Load()
    {
      return (get_info(carid));
    }
    public int Load(string carid)
    {
      // init runs first so slots and fields from an earlier record do not survive into the new
      // one.
      init();
      this.carid = carid;
      return (Load());
    }
    private int get_info(string carid)
    {
      int ret;
      int count;
      IntPtr[] info_ptr;
      TCAR_INFO car_info;
      TSLOT_INFO slot_info;
      PrilavelCarSlot sinfo;

      // An empty id is refused. On a negative native result slot_count has already been cleared,
      // but the other fields and valid keep their earlier values.
      if (carid == "") return (PrilavelDef.ACK_NG);
      clear();
      car_info = new TCAR_INFO();
      ret = prilavel_api.GemGetCarInfo(eqid, carid, ref car_info);
      if (ret < 0) return (PrilavelDef.ACK_NG);

      state = car_info.state;
      capacity = car_info.capacity;
      usage = Marshal.PtrToStringAnsi(car_info.usage);
      map_status = car_info.map_status;
      id_status = car_info.id_status;
      acc_status = car_info.acc_status;
      location = Marshal.PtrToStringAnsi(car_info.location);
      // slot_list in the native structure points to an array of count pointers, one per
      // TSLOT_INFO; they are copied out first and then marshalled one by one.
      count = car_info.slot_count;
      if (count > 0)
      {
        info_ptr = new IntPtr[count];
        Marshal.Copy(car_info.slot_list, info_ptr, 0, count);
        for (int i=0; i<count; i++)
        {
          slot_info = new TSLOT_INFO();
          slot_info = (TSLOT_INFO)Marshal.PtrToStructure(info_ptr[i], typeof(TSLOT_INFO));
          sinfo = new PrilavelCarSlot(slot_info.slotid,
                Marshal.PtrToStringAnsi(slot_info.substid),
                Marshal.PtrToStringAnsi(slot_info.mid),
                Marshal.PtrToStringAnsi(slot_info.substloc)
                );
          // AddSlot grows the array one element at a time, so after loading three slots its length
          // is 3 even when capacity is larger.
          AddSlot(sinfo);
        }
      }
      // PtrToStringAnsi has already copied every string into managed memory, so freeing the native
      // structure here does not affect the fields.
      prilavel_lib.PrilavelFreeTCAR_INFO(ref car_info);

      valid = true;
      return (PrilavelDef.ACK_OK);
    }
    /// <summary>
    /// Like the other set_* methods below, the native record is changed first; the local field is
    /// updated only when that call returns a non-negative value.
    /// </summary>
    public int set_id_status(int st)
    {
      if (prilavel_api.GemSetCarIdStatus(eqid, carid, st) >= 0)
      {
      	id_status = st;
      	return (PrilavelDef.ACK_OK);
      }
      else return (PrilavelDef.ACK_NG);
    }
    public int set_map_status(int st)
    {
      if (prilavel_api.GemSetCarMapStatus(eqid, carid, st) >= 0)
      {
      	map_status = st;
      	return (PrilavelDef.ACK_OK);
      }
      else return (PrilavelDef.ACK_NG);
    }
    public int set_acc_status(int st)
    {
      if (prilavel_api.GemSetCarAccessStatus(eqid, carid, st) >= 0)
      {
      	acc_status = st;
      	return (PrilavelDef.ACK_OK);
      }
      else return (PrilavelDef.ACK_NG);
    }
    public int set_state(int st)
    {
      if (prilavel_api.GemSetCarState(eqid, carid, st) >= 0)
      {
      	state = st;
      	return (PrilavelDef.ACK_OK);
      }
      else return (PrilavelDef.ACK_NG);
    }
    public int set_location(string location)
    {
      if (prilavel_api.GemSetCarLocation(eqid, carid, location) >= 0)
      {
      	this.location = location;
      	return (PrilavelDef.ACK_OK);
      }
      else return (PrilavelDef.ACK_NG);
    }
    public int set_usage(string usage)
    {
      if (prilavel_api.GemSetCarUsage(eqid, carid, usage) >= 0)
      {
      	this.usage = usage;
      	return (PrilavelDef.ACK_OK);
      }
      else return (PrilavelDef.ACK_NG);
    }
    public int delete()
    {
      return (delete(carid));
    }
    public int delete(string carid)
    {
      // An empty id is refused without a native call; local fields are never changed by delete.
      if (carid == "") return (PrilavelDef.ACK_NG);
      return (prilavel_api.GemDelCarInfo(eqid, carid));
    }

    //===============================================================================
    // ID一覧取得
    //===============================================================================
    public int get_id_count(int eqid)
    {
      this.eqid = eqid;
      return (get_id_count());
    }
    public int get_id_count()
    {
      int count;
      // A negative count from the native layer is reported as 0.
      count = prilavel_api.GemGetCarCount(eqid);
      if (count < 0) count = 0;
      return (count);
    }
    public int get_id_list(string[] id_list, string[] name_list, int list_size)
    {
      IntPtr ptr;
      int ret;

      ptr = new IntPtr();
      // When the native call fails, its status is returned and the arrays are left untouched;
      // otherwise StoreText_DLIST fills them, bounded by list_size.
      ret = prilavel_api.GemGetCarList(eqid, ref ptr);
      if (ret == PrilavelDef.ACK_OK)
      {
        ret = PrilavelIdList.StoreText_DLIST(ptr, id_list, name_list, list_size);
      }
      return (ret);
    }

    //===============================================================================
    // 複写
    //===============================================================================
    public void CopyTo(ref Carrier dst)
    {
      // init resets dst, including its capacity from dst's old eqid, before eqid and capacity are
      // overwritten. valid is not copied, so dst.valid stays false.
      dst.init();
      dst.eqid = eqid;
      dst.carid = dst.name = carid;
      dst.capacity = capacity;
      dst.id_status = id_status;
      dst.map_status = map_status;
      dst.location = location;
      dst.usage = usage;
      dst.state = state;
      dst.acc_status = acc_status;
      for (int i=0; i<slot_count; i++)
      {
        // Each slot is copied through AddSlot, so dst receives new slot objects rather than shared
        // ones.
        dst.AddSlot(slot_list[i]);
      }
    }


    public int set_car_slot(int slotid, string substid, string mid, string loc)
    {
      // Appends into spare capacity, growing the array back to capacity if needed, and fails once
      // slot_count reaches capacity.
      if (slot_count >= capacity) return (PrilavelDef.ACK_NG);
      // The array is grown again because AddSlot and Load can leave it shorter than capacity. For
      // example, with capacity 25 and three loaded slots the length is 3, so it is resized to 25
      // before index 3 is written.
      if (slot_list.Length < capacity) Array.Resize(ref slot_list, capacity);
      slot_list[slot_count++] = new PrilavelCarSlot(slotid, substid, mid, loc);
      return (PrilavelDef.ACK_OK);
    }
    public int set_car_slot(int index, int slotid, string substid, string mid, string loc)
    {
      // Overwrites the slot at index, or appends when index equals slot_count; an index past the
      // current count is refused so no empty entries are left.
      if (index >= capacity || index > slot_count) return (PrilavelDef.ACK_NG);
      if (slot_list.Length < capacity) Array.Resize(ref slot_list, capacity);
      slot_list[index] = new PrilavelCarSlot(slotid, substid, mid, loc);
      // slot_count grows only when the write appends; overwriting an earlier index leaves the
      // count unchanged.
      if (index == slot_count) slot_count++;
      return (PrilavelDef.ACK_OK);
    }
  }
}
