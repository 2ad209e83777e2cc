/*
 * Describes status variables by id, name and units; PrilavelSV_Name holds only managed strings, so
 * its Dispose does no more than stop finalization and report to PrilavelDebug. PrilavelSV_NameList
 * appends entries through add_info, and add_info and clear keep count equal to the array length.
 */
using System;

namespace ObdeLia
{
    public class PrilavelSV_Name : IDisposable
    {
        public uint vid;
        public string name;
        public string units;

        private bool disposed = false;

        /*----- Constructor -----*/
        public PrilavelSV_Name() { new_up(); }
        public PrilavelSV_Name(uint svid) { this.vid = svid; new_up(); }
        public PrilavelSV_Name(uint svid, string name, string units)
        {
            this.vid = svid;
            this.name = name;
            this.units = units;
            new_up();
        }
        ~PrilavelSV_Name()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(169, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                // No unmanaged data is held, so disposing changes only the disposed flag and the
                // trace log.
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(169, 0);
            }
        }
        private void new_up() { PrilavelDebug.OutLogN(169, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(169); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(169, ref nc, ref dc, ref fc); }
    }
    public class PrilavelSV_NameList : IDisposable
    {
        public int count;
        public PrilavelSV_Name[] list;

        private bool disposed = false;

        public PrilavelSV_NameList() { new_up(); }
        ~PrilavelSV_NameList()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(170, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(170, 0);
            }
        }
        private void new_up() { PrilavelDebug.OutLogN(170, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(170); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(170, ref nc, ref dc, ref fc); }

        /****************** Member **************/
        public void clear()
        {
            // Entries are dropped, not disposed; their finalizers run when they are collected.
            count = 0;
            Array.Resize(ref list, 0);
        }
        public void add_info(uint svid, string name, string units)
        {
            Array.Resize(ref list, count + 1);
            // Each add grows the array by one; after three calls on an empty list, count and
            // list.Length are both 3.
            list[count++] = new PrilavelSV_Name(svid, name, units);
        }
    }
}
