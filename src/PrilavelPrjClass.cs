/*
 * Moves process job data for one equipment ID between managed fields and native structures, using
 * prilavel_api calls to allocate, send, read, list and delete jobs, and prilavel_lib calls to
 * build, decode and free the structures. A PrilavelPrj grows its arrays through its add_* methods.
 * prepare_set and set pack those arrays into a TPRJ_INFO and send it, get and get_info read a
 * stored job back, and decode and setup_prj fill the job from a decoded S16F11 message.
 * PrilavelMultiPrj decodes S16F15 into copied PrilavelPrj objects, PrilavelPrjIdList decodes
 * S16F17 into job ID strings, and PrilavelPrjCmd decodes S16F5 into a job ID, a command and its
 * parameters. Each class reports to PrilavelDebug under its own counter number, passing 1 from
 * new_up, 0 from Dispose and -1 from its finalizer. Native structures are read first, then
 * released with the matching PrilavelFree* call.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
#region PrilavelPrj - Class for Process JOB
    /// <summary>
    /// Holds one process job. Each count field tracks how many entries of its array are in use. The
    /// add_* methods grow each array by exactly one element per call, so after a run of adds the
    /// array length equals its count.
    /// </summary>
    public class PrilavelPrj : IDisposable
    {
        // Immutable Member Variable
        public int eqid = 0;                   // Equipment ID
        // Mutable Member Variable
        public string prjid = "";              // Process JOB ID
        public int state = 0;                  // Process JOB State
        public string name = "";               // Process JOB Name
        /// <summary>
        /// prepare_set, get_info and setup_prj treat every value other than 14 as the carrier
        /// format. copy copies carrier IDs only when the value is exactly 13.
        /// </summary>
        public int mf;                         // Mtr Format (13:Carrier, 14:Mtr ID list)
        public int carid_count;                // Carrier ID count
        public string[] carid_list;            // Carrier ID list
        public int car_class_count;            // Carrier Class count
        /// <summary>
        /// Parallel to carid_list by index: prepare_set reads the slots of entry i when it packs
        /// carrier i.
        /// </summary>
        public Carrier[] car_class_list;        // Carrier Class list
        public int mid_count = 0;              // Mtr ID count
        public string[] mid_list;              // Mtr ID list
        public int prrecipemethod;             // Recipe Method
        public string rcpid;                   // Control Recipe ID
        public PrilavelRecipe rcp_class;            // Control Recipe Class
        public int prprocessstart;             // Process Start
        public int ceid_count;                 // Wait CEID count
        public UInt32[] pause_ceid_list;       // Wait CEID list
        // Internal
        public bool valid = false;             // valid - true : valid, false : not valid
        /// <summary>
        /// Filled by get_info and passed to PrilavelInitPrjInfo. init resets it to 0, and copy does
        /// not transfer it.
        /// </summary>
        private int cj_index;                  // Job Index
        // Internal
        private bool disposed = false;         // Object disposed

        // Constructor & Destructor
        public PrilavelPrj()
        {
            // Every constructor that takes no format defaults to 13, the carrier format.
            mf = 13;
            new_up();
        }

        public PrilavelPrj(string prjid)
        {
            this.prjid = prjid;
            mf = 13;
            new_up();
        }

        public PrilavelPrj(string prjid, int m_f)
        {
            this.prjid = prjid;
            mf = m_f;
            new_up();
        }

        public PrilavelPrj(int eqid)
        {
            this.eqid = eqid;
            mf = 13;
            new_up();
        }

        public PrilavelPrj(int eqid, string prjid)
        {
            this.eqid = eqid;
            this.prjid = prjid;
            mf = 13;
            new_up();
        }

        public PrilavelPrj(int eqid, string prjid, int m_f)
        {
            this.eqid = eqid;
            this.prjid = prjid;
            mf = m_f;
            new_up();
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization. After
        /// the shared cleanup it logs -1.
        /// </summary>
        ~PrilavelPrj()
        {
            Dispose();
            PrilavelDebug.OutLogN(50, -1);
        }

        /// <summary>
        /// Guarded by disposed, so only the first call disposes the recipe and carriers and logs 0.
        /// The string and CEID arrays are left for the garbage collector.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (rcp_class != null)
                {
                    rcp_class.Dispose();
                    rcp_class = null;
                }
                // Bounded by car_class_count, not by the array length, so only entries added
                // through the count are disposed.
                for (int i = 0; i < car_class_count; i++)
                {
                    car_class_list[i].Dispose();
                }
                car_class_count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(50, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(50, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(50);
        }

        /// <summary>
        /// Fills nc, dc and fc through ref from PrilavelDebug counter 50 and returns that call's
        /// result.
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return (PrilavelDebug.get_trace_count(50, ref nc, ref dc, ref fc));
        }

        // Method
        public void free()
        {
            // Calls clear on the recipe and each carrier rather than Dispose, then drops the
            // references and zeroes the counts. carid_list is kept and only carid_count is reset,
            // so the next add_carid shrinks the array to one element.
            if( rcp_class != null ) rcp_class.clear();
            rcp_class = null;
            for (int i = 0; i < car_class_count; i++)
            {
                car_class_list[i].clear();
            }
            car_class_list = null;
            carid_count = 0;
            car_class_count = 0;
            mid_list = null;
            mid_count = 0;
            mid_list = null;
            ceid_count = 0;
            pause_ceid_list = null;
        }

        /// <summary>
        /// Same as free; init, get_info, decode and copy all start from here.
        /// </summary>
        public void clear()
        {
            free();
        }

        /// <summary>
        /// Clears the lists and resets the scalar fields. eqid and state keep their values.
        /// </summary>
        private void init()
        {
            clear();
            prjid = name = "";
            cj_index = 0;
            mf = 13;
            prrecipemethod = 0;
            rcpid = "";
            prprocessstart = 0;
            valid = false;
        }

        /// <summary>
        /// name stays empty after this; only alloc_id and get_info fill it.
        /// </summary>
        public void set_id(string prjid)
        {
            init();
            this.prjid = prjid;
        }

        /// <summary>
        /// Replaces the whole job header after clearing the lists. The carrier, Mtr ID, recipe and
        /// CEID data must be added afterwards.
        /// </summary>
        public void init_set(string prjid, int mf, int prrecipemethod, string rcpid, int prprocessstart)
        {
            init();
            this.prjid = prjid;
            this.mf = mf;
            this.prrecipemethod = prrecipemethod;
            this.rcpid = rcpid;
            this.prprocessstart = prprocessstart;
        }

        /// <summary>
        /// Disposes the current recipe before making a fresh PrilavelRecipe, then fills it from
        /// src. src must not be null, because the old recipe is already gone when src.copy runs.
        /// </summary>
        public void set_recipe_class(PrilavelRecipe src)
        {
            if (rcp_class != null)
            {
                rcp_class.Dispose();
                rcp_class = null;
            }
            rcp_class = new PrilavelRecipe();
            src.copy(ref rcp_class);
        }

        /// <summary>
        /// Array.Resize on a null array creates a one-element array. Each call reallocates, so
        /// adding n IDs copies 0+1+…+(n-1) elements: 3 adds copy 3.
        /// </summary>
        public void add_carid(string carid)
        {
            Array.Resize<string>(ref carid_list, carid_count + 1);
            carid_list[carid_count++] = carid;
        }

        /// <summary>
        /// The list stores a new Carrier(eqid) filled by CopyTo, not c_class itself, so the caller
        /// keeps ownership of c_class.
        /// </summary>
        public void add_car_class(Carrier c_class)
        {
            Array.Resize<Carrier>(ref car_class_list, car_class_count + 1);
            car_class_list[car_class_count] = new Carrier(eqid);
            c_class.CopyTo(ref car_class_list[car_class_count]);
            car_class_count++;
        }

        public void add_mid(string mid)
        {
            Array.Resize<string>(ref mid_list, mid_count + 1);
            mid_list[mid_count++] = mid;
        }

        /// <summary>
        /// Same one-at-a-time growth as add_carid, for the pause CEIDs that prepare_set sends.
        /// </summary>
        public void add_ceid(uint ceid)
        {
            Array.Resize<uint>(ref pause_ceid_list, ceid_count + 1);
            pause_ceid_list[ceid_count++] = ceid;
        }

        /// <summary>
        /// init runs before the native call, so on failure prjid and name stay empty and valid
        /// stays false. On a non-negative result the ID becomes both prjid and name.
        /// </summary>
        public int alloc_id(string prjid)
        {
            int prilavel_errno = 0;
            init();
            int ret = prilavel_api.GemAllocPrjInfo(eqid, prjid, ref prilavel_errno);
            if (ret >= 0)
            {
                this.prjid = name = prjid;
                valid = true;
            }
            return ret;
        }

        /// <summary>
        /// Returns -1 for a null or empty prjid or when prepare_set fails, because prepare_set has
        /// already freed info in that case. Otherwise it frees info after GemSetPrjInfo and returns
        /// that call's result.
        /// </summary>
        public int set()
        {
            if (prjid == null || prjid == "") return -1;
            int ret = 0;
            TPRJ_INFO info = new TPRJ_INFO();
            if (prepare_set(ref info) < 0) return -1;
            ret = prilavel_api.GemSetPrjInfo(eqid, ref info);
            prilavel_lib.PrilavelFreeTPRJ_INFO(ref info);
            return ret;
        }

        /// <summary>
        /// The while(true) runs once. Each break jumps to the shared cleanup at the end, which
        /// frees info only when ret is negative. On success info still holds native allocations,
        /// and the caller must free it, as set does.
        /// </summary>
        public int prepare_set(ref TPRJ_INFO info)
        {
            int ret = 0;
            int i;
            while (true)
            {
                // Any format other than 14 is packed as a carrier list; 14 packs the material ID
                // list instead, and the count passed to PrilavelInitPrjInfo follows the chosen
                // list.
                if (mf != 14)
                {
                    // Set Carrier ID Info
                    prilavel_lib.PrilavelInitPrjInfo(ref info, prjid, mf, cj_index, carid_count, prrecipemethod, prprocessstart, ceid_count);
                    // Iterates carid_count. Carrier class data for index i is optional.
                    for (i = 0; i < carid_count; i++)
                    {
                        TCAR_INFO car = new TCAR_INFO();
                        int cslot_count = 0;
                        // A carrier with no matching class entry, or a null entry, is packed with
                        // zero slots.
                        if (car_class_list != null && i < car_class_count)
                        {
                            if (car_class_list[i] != null) cslot_count = car_class_list[i].slot_count;
                        }
                        // Only the carrier ID and slot count come from this object. The other
                        // carrier fields are passed as empty strings and zeros.
                        prilavel_lib.PrilavelInitCarInfo(ref car, carid_list[i], "", 0, 0, 0, "", cslot_count);
                        for (int j = 0; j < cslot_count; j++)
                        {
                            TSLOT_INFO slot = new TSLOT_INFO();
                            prilavel_lib.PrilavelInitCarSlotInfo(ref slot, car_class_list[i].slot_list[j].SlotId, car_class_list[i].slot_list[j].MaterialId,
                                                        car_class_list[i].slot_list[j].substid, car_class_list[i].slot_list[j].location);
                            // Results are ORed together, so one negative result sets the sign bit
                            // for good: 0 | -1 = -1. ret carries over across carriers.
                            ret |= prilavel_lib.PrilavelPutCarSlotInfo(ref car, ref slot);
                            prilavel_lib.PrilavelFreeTSLOT_INFO(ref slot);
                        }
                        // The first carrier whose slots failed is not put into info, and the loop
                        // stops there.
                        if (ret >= 0)
                        {
                            prilavel_lib.PrilavelPutPrjCarInfo(ref info, ref car);
                            prilavel_lib.PrilavelFreeTCAR_INFO(ref car);
                        }
                        else break;
                    }
                    if (ret < 0) break;
                }
                else
                {
                    // Set Mtr ID Info
                    prilavel_lib.PrilavelInitPrjInfo(ref info, prjid, mf, cj_index, mid_count, prrecipemethod, prprocessstart, ceid_count);
                    for (i = 0; i < mid_count; i++)
                    {
                        // Each call overwrites ret, so only the last PrilavelPutPrjMid result
                        // reaches the check after the loop.
                        ret = prilavel_lib.PrilavelPutPrjMid(ref info, mid_list[i]);
                    }
                }
                if (ret < 0) break;
                // Recipe Set
                if (rcpid != "")
                {
                    // Entered for any rcpid other than the empty string, including null.
                    TRCP_INFO rinfo = new TRCP_INFO();
                    int parac = 0;
                    // Without a recipe class the recipe is sent with zero parameters.
                    if (rcp_class != null) parac = rcp_class.attr_count;
                    prilavel_lib.PrilavelInitRcpInfo(ref rinfo, rcpid, "", parac);
                    for (i = 0; i < parac; i++)
                    {
                        // Failures are ORed into ret, yet the recipe is still put into info. The
                        // check below then sends control to the cleanup.
                        ret |= prilavel_lib.PrilavelPutRcpPara(ref rinfo, rcp_class.attr_list[i].name, rcp_class.attr_list[i].format, rcp_class.attr_list[i].size, rcp_class.attr_list[i].value);
                    }
                    prilavel_lib.PrilavelPutPrjRcpInfo(ref info, ref rinfo);
                    prilavel_lib.PrilavelFreeTRCP_INFO(ref rinfo);
                }
                if (ret < 0) break;
                // Pause Event Set
                if (ceid_count > 0)
                {
                    for (i = 0; i < ceid_count; i++)
                    {
                        // Each CEID is cast from uint to int for the native call.
                        prilavel_lib.PrilavelPutPrjPauseCeid(ref info, (int)pause_ceid_list[i]);
                    }
                }
                break;
            }
            // Frees only on failure. On success info is handed back still allocated.
            if( ret < 0 ) prilavel_lib.PrilavelFreeTPRJ_INFO(ref info);
            return ret;
        }

        /// <summary>
        /// prjid and name are set before clear, which leaves them alone. On failure the lists are
        /// already empty and valid becomes false. On success every string is copied out before info
        /// is freed.
        /// </summary>
        private int get_info(string prjid)
        {
            this.prjid = prjid;
            name = prjid;
            clear();
            TPRJ_INFO info = new TPRJ_INFO();
            int ret = prilavel_api.GemGetPrjInfo(eqid, prjid, ref info);
            if (ret >= 0)
            {
                // state is only ever filled here. copy passes it on, but init leaves it unchanged.
                state = info.state;
                cj_index = info.cj_index;
                mf = info.mf;
                IntPtr[] ptr_list;
                if (mf != 14)
                {
                    // Carrier ID
                    int carc = info.car_count;
                    if (carc > 0)
                    {
                        // Allocated at full size, but add_carid resizes it to carid_count+1. After
                        // the loop its length is the number of non-null carriers.
                        carid_list = new string[carc];
                        car_class_list = new Carrier[carc];
                        ptr_list = new IntPtr[carc];
                        Marshal.Copy(info.car_list, ptr_list, 0, carc);
                        for (int i = 0; i < carc; i++)
                        {
                            // A zero carrier pointer adds neither a Carrier nor an ID.
                            // car_class_list keeps null at that index, and carid_count can end up
                            // smaller than carc.
                            if (ptr_list[i] != IntPtr.Zero)
                            {
                                car_class_list[i] = new Carrier();
                                car_class_count++;
                                TCAR_INFO car = new TCAR_INFO();
                                car = (TCAR_INFO)Marshal.PtrToStructure(ptr_list[i], typeof(TCAR_INFO));
                                add_carid(Marshal.PtrToStringAnsi(car.carid));

                                // Carrier Slot ID
                                int slotc = car.slot_count;
                                // From each slot structure only SlotId is read, at the inner loop.
                                car_class_list[i].slot_count = slotc;
                                if (slotc > 0)
                                {
                                    IntPtr[] sptr_list = new IntPtr[slotc];
                                    Marshal.Copy(car.slot_list, sptr_list, 0, slotc);
                                    car_class_list[i].slot_list = new PrilavelCarSlot[slotc];
                                    for (int j = 0; j < slotc; j++)
                                    {
                                        TSLOT_INFO slot = (TSLOT_INFO)Marshal.PtrToStructure(sptr_list[j], typeof(TSLOT_INFO));
                                        car_class_list[i].slot_list[j] = new PrilavelCarSlot();
                                        car_class_list[i].slot_list[j].SlotId = slot.slotid;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Mtr ID
                    if (info.mid_count > 0)
                    {
                        ptr_list = new IntPtr[info.mid_count];
                        // The native mid_list is an array of ANSI string pointers. Each one is
                        // copied into a managed string.
                        Marshal.Copy(info.mid_list, ptr_list, 0, info.mid_count);
                        for (int i = 0; i < info.mid_count; i++)
                        {
                            add_mid(Marshal.PtrToStringAnsi(ptr_list[i]));
                        }
                    }
                }
                // Recipe
                prrecipemethod = info.prrecipemethod;
                TRCP_INFO rcpinfo = new TRCP_INFO();
                TRCP_ATTR atinfo;
                // rcp_info is read with no zero check, so the stored job must carry a recipe
                // structure.
                rcpinfo = (TRCP_INFO)Marshal.PtrToStructure(info.rcp_info, typeof(TRCP_INFO));
                rcpid = Marshal.PtrToStringAnsi(rcpinfo.rcpspec);
                int parac = rcpinfo.para_count;
                // Replaces the recipe reference that clear already cleared and dropped.
                rcp_class = new PrilavelRecipe();
                if (parac > 0)
                {
                    string pn;
                    IntPtr[] pptr_list = new IntPtr[parac];
                    Marshal.Copy(rcpinfo.para_list, pptr_list, 0, parac);
                    rcp_class.attr_list = new PrilavelObjPara[parac];
                    for (int i = 0; i < parac; i++)
                    {
                        atinfo = (TRCP_ATTR)Marshal.PtrToStructure(pptr_list[i], typeof(TRCP_ATTR));
                        pn = Marshal.PtrToStringAnsi(atinfo.attrid);
                        rcp_class.add_attr(pn, atinfo.format, atinfo.asize, atinfo.attrdata);
                    }
                }

                // Process Start
                prprocessstart = info.prprocessstart;

                // CEID
                if ((parac = info.ceid_count) > 0)
                {
                    // The array is allocated at full size, then add_ceid rebuilds it from count 0,
                    // one element per value.
                    pause_ceid_list = new UInt32[parac];
                    int[] cptr_list = new int[parac];
                    // Native CEIDs are copied as int and cast to uint.
                    Marshal.Copy(info.pause_ceid_list, cptr_list, 0, parac);
                    for (int i = 0; i < parac; i++) add_ceid((uint)cptr_list[i]);
                }

                prilavel_lib.PrilavelFreeTPRJ_INFO(ref info);
                valid = true;
            }
            else
            {
                valid = false;
            }
            return ret;
        }

        public int get()
        {
            // Reloads the job using the current prjid.
            return get( prjid );
        }

        public int get(string prjid)
        {
            return get_info(prjid);
        }

        /// <summary>
        /// Deletes on the equipment side only. This object's fields are unchanged.
        /// </summary>
        public int delete(string prjid)
        {
            return prilavel_api.GemDelPrjInfo(eqid, prjid);
        }

        /// <summary>
        /// The caller supplies id_list and name_list with room for list_size entries. They are
        /// filled only when GemGetPrjList returns 0, and StoreText_DLIST's result is returned.
        /// </summary>
        public int get_id_list(string[] id_list, string[] name_list, int list_size)
        {
            IntPtr ptr_list = new IntPtr();
            int ret = prilavel_api.GemGetPrjList(eqid, ref ptr_list);
            if (ret == 0)
            {
                ret = PrilavelIdList.StoreText_DLIST(ptr_list, id_list, name_list, list_size);
            }
            return ret;
        }

        /// <summary>
        /// Sets this.eqid as a side effect before counting.
        /// </summary>
        public int get_id_count(int eqid)
        {
            this.eqid = eqid;
            return get_id_count();
        }

        public int get_id_count()
        {
            // A negative native result is reported as 0, so an error looks the same as an empty
            // job list.
            int count = prilavel_api.GemGetPrjCount(eqid);
            if (count < 0) count = 0;
            return count;
        }

        /// <summary>
        /// dst must not be null. It is cleared first. cj_index and valid are not transferred.
        /// </summary>
        public void copy(ref PrilavelPrj dst)
        {
            dst.clear();
            dst.eqid = eqid;
            dst.prjid = prjid;
            dst.state = state;
            dst.name = name;
            dst.mf = mf;
            dst.prrecipemethod = prrecipemethod;
            dst.rcpid = rcpid;
            dst.prprocessstart = prprocessstart;
            int i;
            // Format 13 copies carrier IDs. Every other format, including formats other than 14,
            // copies Mtr IDs.
            if (mf == 13)
            {
                for (i = 0; i < carid_count; i++)
                {
                    dst.add_carid(carid_list[i]);
                }
            }
            else
            {
                for (i = 0; i < mid_count; i++)
                {
                    dst.add_mid(mid_list[i]);
                }
            }
            // Carrier classes are copied whatever the format, each through add_car_class into a
            // new Carrier.
            for (i = 0; i < car_class_count; i++)
            {
                dst.add_car_class(car_class_list[i]);
            }
            if (rcp_class != null)
            {
                // The new recipe takes this job's eqid before its contents are copied in.
                dst.rcp_class = new PrilavelRecipe(eqid);
                rcp_class.copy(ref dst.rcp_class);
            }
            for (i = 0; i < ceid_count; i++)
            {
                dst.add_ceid(pause_ceid_list[i]);
            }
        }

        public int decode(ref DSHMSG smsg)
        {
            clear();
            TPRJ_INFO info = new TPRJ_INFO();
            int ret = prilavel_lib.PrilavelDecodeS16F11(ref smsg, ref info);
            // On decode failure the job has already been cleared, and -1 is returned.
            if (ret < 0) return -1;
            // Flag 1 leaves info to this method, which frees it once on the next line.
            setup_prj(ref info, 1);
            prilavel_lib.PrilavelFreeTPRJ_INFO(ref info);
            return 0;
        }

        /// <summary>
        /// flag_11_15 chooses who frees info: 0 frees it at the end, 1 leaves it for the caller,
        /// who owns the whole list (see PrilavelMultiPrj.decode).
        /// </summary>
        public int setup_prj(ref TPRJ_INFO info, int flag_11_15)
        {
            // A zero job ID pointer yields an empty prjid. The method does not call clear, so it
            // appends to any data already in the lists.
            if (info.prjobid == IntPtr.Zero) prjid = "";
            else prjid = Marshal.PtrToStringAnsi(info.prjobid);
            mf = info.mf;
            int i, j, slotc, carc;
            IntPtr[] ptr_list;
            if (mf != 14)
            {
                // Carrier ID
                if ((carc = info.car_count) > 0)
                {
                    ptr_list = new IntPtr[carc];
                    Marshal.Copy(info.car_list, ptr_list, 0, carc);
                    for (i = 0; i < carc; i++)
                    {
                        TCAR_INFO car = new TCAR_INFO();
                        car = (TCAR_INFO)Marshal.PtrToStructure(ptr_list[i], typeof(TCAR_INFO));
                        string carid = Marshal.PtrToStringAnsi(car.carid);
                        add_carid(carid);
                        // A temporary carrier is built from the ID and its slot IDs. add_car_class
                        // then stores a copy of it.
                        Carrier dcar_class = new Carrier(carid);

                        // Carrier Slot ID
                        slotc = car.slot_count;
                        if (slotc > 0)
                        {
                            IntPtr[] sptr_list = new IntPtr[slotc];
                            Marshal.Copy(car.slot_list, sptr_list, 0, slotc);
                            for (j = 0; j < slotc; j++)
                            {
                                TSLOT_INFO slot = new TSLOT_INFO();
                                slot = (TSLOT_INFO)Marshal.PtrToStructure(sptr_list[j], typeof(TSLOT_INFO));
                                PrilavelCarSlot cslot = new PrilavelCarSlot();
                                cslot.SlotId = slot.slotid;
                                dcar_class.AddSlot(cslot);
                            }
                        }
                        add_car_class(dcar_class);
                    }
                }
            }
            else
            {
                // Mtr ID
                if ((slotc = info.mid_count) > 0)
                {
                    ptr_list = new IntPtr[slotc];
                    Marshal.Copy(info.mid_list, ptr_list, 0, slotc);
                    for (i = 0; i < slotc; i++)
                    {
                        add_mid(Marshal.PtrToStringAnsi(ptr_list[i]));
                    }
                }
            }

            prrecipemethod = info.prrecipemethod;
            TRCP_INFO rcpinfo = new TRCP_INFO();
            TRCP_ATTR atinfo;
            // As in get_info, rcp_info is read without a zero check.
            rcpinfo = (TRCP_INFO)Marshal.PtrToStructure(info.rcp_info, typeof(TRCP_INFO));
            rcpid = Marshal.PtrToStringAnsi(rcpinfo.rcpspec);
            rcp_class = new PrilavelRecipe(rcpid);
            // carc is reused here as the recipe parameter count, and below as the CEID count.
            if ((carc = rcpinfo.para_count) > 0)
            {
                ptr_list = new IntPtr[carc];
                Marshal.Copy(rcpinfo.para_list, ptr_list, 0, carc);
                for (i = 0; i < carc; i++)
                {
                    atinfo = (TRCP_ATTR)Marshal.PtrToStructure(ptr_list[i], typeof(TRCP_ATTR));
                    string pn = Marshal.PtrToStringAnsi(atinfo.attrid);
                    rcp_class.add_attr(pn, atinfo.format, atinfo.asize, atinfo.attrdata);
                }
            }

            // Process Start
            prprocessstart = info.prprocessstart;

            // CEID
            if ((carc = info.ceid_count) > 0)
            {
                int[] cptr_list = new int[carc];
                Marshal.Copy(info.pause_ceid_list, cptr_list, 0, carc);
                for (i = 0; i < carc; i++) add_ceid((uint)cptr_list[i]);
            }

            // With flag 1 info is untouched here. The caller frees the structure, or the list that
            // holds it, exactly once.
            if (flag_11_15 == 0) prilavel_lib.PrilavelFreeTPRJ_INFO(ref info);
            return 0;
        }
    }
#endregion

#region PrilavelMultiPrj - Class for Multi Process JOB
    /// <summary>
    /// Holds count jobs, each a private copy. After each add_prj the list length equals count.
    /// </summary>
    public class PrilavelMultiPrj : IDisposable
    {
        // Immutable Member Variable
        public int eqid = 0;                   // Equipment ID
        // Mutable Member Variable
        public int count;                        // Process JOB count
        public PrilavelPrj[] list;                    // Process JOB list
        // Internal
        private bool disposed = false;         // Object disposed

        // Constructor & Destructor
        public PrilavelMultiPrj()
        {
            new_up();
        }

        public PrilavelMultiPrj(int eqid)
        {
            this.eqid = eqid;
            new_up();
        }

        ~PrilavelMultiPrj()
        {
            Dispose();
            PrilavelDebug.OutLogN(36, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                // Disposes only the first count jobs. clear and add_prj keep that range filled.
                for (int i = 0; i < count; i++)
                {
                    list[i].Dispose();
                }
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(36, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(36, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(36);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return (PrilavelDebug.get_trace_count(36, ref nc, ref dc, ref fc));
        }

        // Method
        public void clear()
        {
            // Clears each job, then leaves list as an empty array rather than null.
            for (int i = 0; i < count; i++)
            {
                list[i].clear();
            }
            count = 0;
            Array.Resize<PrilavelPrj>(ref list, 0);
        }

        /// <summary>
        /// Stores a copy made by PrilavelPrj.copy into a new job with the same eqid. The caller
        /// keeps its own object.
        /// </summary>
        public void add_prj(PrilavelPrj prj_class)
        {
            Array.Resize<PrilavelPrj>(ref list, count + 1);
            list[count] = new PrilavelPrj(prj_class.eqid);
            prj_class.copy(ref list[count]);
            count++;
        }

        /// <summary>
        /// Clears first, then decodes S16F15. Each nested TPRJ_INFO goes through setup_prj with
        /// flag 1, so native memory is released only once, by PrilavelFreeTPRJ_LIST.
        /// </summary>
        public int decode(ref DSHMSG smsg)
        {
            clear();
            TPRJ_LIST info = new TPRJ_LIST();
            int ret = prilavel_lib.PrilavelDecodeS16F15(ref smsg, ref info);
            if (ret < 0) return -1;
            int c = info.prj_count;
            if (c > 0)
            {
                IntPtr[] ptr_list = new IntPtr[c];
                Marshal.Copy(info.prj_list, ptr_list, 0, c);
                for (int i = 0; i < c; i++)
                {
                    TPRJ_INFO pinfo = (TPRJ_INFO)Marshal.PtrToStructure(ptr_list[i], typeof(TPRJ_INFO));
                    // setup_prj sets prjid and mf again from pinfo, so the constructor values only
                    // seed the temporary job.
                    PrilavelPrj prj_class = new PrilavelPrj(eqid, Marshal.PtrToStringAnsi(pinfo.prjobid), pinfo.mf);
                    prj_class.setup_prj(ref pinfo, 1);
                    add_prj(prj_class);
                }
            }
            // Frees the whole job list, including the nested job structures read above.
            prilavel_lib.PrilavelFreeTPRJ_LIST(ref info);
            return 0;
        }
    }
#endregion

#region PrilavelPrjIdList - Class for Process JOB ID
    /// <summary>
    /// Holds job ID strings decoded from S16F17. count matches the list length after each
    /// add_prjid.
    /// </summary>
    public class PrilavelPrjIdList : IDisposable
    {
        // Mutable Member Variable
        public int count;
        public string[] list;
        // Internal
        private bool disposed = false;         // Object disposed

        // Constructor & Destructor
        public PrilavelPrjIdList()
        {
            new_up();
        }

        ~PrilavelPrjIdList()
        {
            Dispose();
            PrilavelDebug.OutLogN(52, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                // Dispose only empties the list; no entries need disposing.
                clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(52, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(52, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(52);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return (PrilavelDebug.get_trace_count(52, ref nc, ref dc, ref fc));
        }

        // Method
        public void clear()
        {
            count = 0;
            Array.Resize<string>(ref list, 0);
        }

        public void add_prjid( string id )
        {
            Array.Resize<string>(ref list, count + 1);
            list[count++] = id;
        }

        /// <summary>
        /// Clears first, then decodes. Returns -1 on decode failure, leaving an empty list. Each ID
        /// pointer is copied into a managed string before the native structure is freed.
        /// </summary>
        public int decode(ref DSHMSG smsg)
        {
            clear();
            TPRJ_DEQ_INFO info = new TPRJ_DEQ_INFO();
            int ret = prilavel_lib.PrilavelDecodeS16F17(ref smsg, ref info);
            if (ret < 0) return -1;
            if (info.prj_count > 0)
            {
                IntPtr[] ptr_list = new IntPtr[info.prj_count];
                Marshal.Copy(info.prj_list, ptr_list, 0, info.prj_count);
                for (int i = 0; i < info.prj_count; i++)
                {
                    add_prjid(Marshal.PtrToStringAnsi(ptr_list[i]));
                }
            }
            prilavel_lib.PrilavelFreeTPRJ_DEQ_INFO(ref info);
            return 0;
        }
    }
#endregion

#region PrilavelPrjCmd - Class for Process JOB Command
    /// <summary>
    /// Holds one job command: the job ID, the command string and count parameters in list.
    /// </summary>
    public class PrilavelPrjCmd : IDisposable
    {
        // Mutable Member Variable
        public string prjid;                   
        public string cmd;                     
        public int count;                     
        public PrilavelObjPara[] list;          
        // Internal
        private bool disposed = false;         // Object disposed

        // Constructor & Destructor
        public PrilavelPrjCmd()
        {
            new_up();
        }

        /// <summary>
        /// Sets the ID and command. The parameter list stays null until the first add_para or
        /// clear.
        /// </summary>
        public PrilavelPrjCmd(string prjid, string cmd)
        {
            set_cmd_info(prjid, cmd);
            new_up();
        }

        ~PrilavelPrjCmd()
        {
            Dispose();
            PrilavelDebug.OutLogN(51, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                // Disposes only the first count parameters.
                for (int i = 0; i < count; i++)
                {
                    list[i].Dispose();
                }
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(51, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(51, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(51);
        }

        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return (PrilavelDebug.get_trace_count(51, ref nc, ref dc, ref fc));
        }

        // Method
        public void clear()
        {
            // Calls free on each parameter rather than Dispose, then replaces the list with an
            // empty array.
            for (int i = 0; i < count; i++)
            {
                list[i].free();
            }
            count = 0;
            list = new PrilavelObjPara[0];
        }

        public void set_cmd_info( string prjid, string cmd )
        {
            this.prjid = prjid;
            this.cmd = cmd;
        }

        /// <summary>
        /// Both overloads grow the list by one element and keep count equal to its length.
        /// </summary>
        public void add_para(string cpname, int format, int size, IntPtr cpval)
        {
            Array.Resize<PrilavelObjPara>(ref list, count + 1);
            list[count++] = new PrilavelObjPara(cpname, format, size, cpval);
        }

        public void add_para(string cpname, string cpval)
        {
            Array.Resize<PrilavelObjPara>(ref list, count + 1);
            list[count++] = new PrilavelObjPara(cpname, cpval);
        }

        /// <summary>
        /// dst must not be null. It is cleared, then given this object's ID, command and parameters
        /// in order.
        /// </summary>
        public void copy(ref PrilavelPrjCmd dst)
        {
            dst.clear();
            dst.prjid = prjid;
            dst.cmd = cmd;
            for (int i = 0; i < count; i++)
            {
                // Each parameter is rebuilt from name, format, size and value; whether the value
                // data is copied depends on the PrilavelObjPara constructor.
                dst.add_para(list[i].name, list[i].format, list[i].size, list[i].value);
            }
        }

        /// <summary>
        /// clear runs before decoding S16F5, so a decode failure returns -1 with an empty parameter
        /// list while prjid and cmd keep their old values.
        /// </summary>
        public int decode(ref DSHMSG smsg)
        {
            TPRJ_CMD_INFO info = new TPRJ_CMD_INFO();
            clear();
            int ret = prilavel_lib.PrilavelDecodeS16F5(ref smsg, ref info);
            if (ret < 0) return -1;
            prjid = Marshal.PtrToStringAnsi(info.prjobid);
            cmd = Marshal.PtrToStringAnsi(info.cmd);
            if (info.cp_count > 0)
            {
                IntPtr[] ptr_list = new IntPtr[info.cp_count];
                Marshal.Copy(info.cp_list, ptr_list, 0, info.cp_count);
                for (int i = 0; i < info.cp_count; i++)
                {
                    TCMD_PARA para = new TCMD_PARA();
                    para = (TCMD_PARA)Marshal.PtrToStructure(ptr_list[i], typeof(TCMD_PARA));
                    // Each parameter's name, value format, size and value pointer are passed to
                    // add_para. PrilavelFreeTPRJ_CMD_INFO runs after every parameter is read.
                    add_para(Marshal.PtrToStringAnsi(para.cpname), para.cpval_fmt, para.cpval_size, para.cpval);
                }
            }
            prilavel_lib.PrilavelFreeTPRJ_CMD_INFO(ref info);
            return 0;
        }
    }
#endregion

}
