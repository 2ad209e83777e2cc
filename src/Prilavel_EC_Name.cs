/*
 * Describes equipment constants: each PrilavelEC_Name holds an id, name, units, a format and size,
 * and three data blocks for minimum, maximum and default, all made by PrilavelLib.PtrToFormatData
 * with that one format and size. PrilavelEC_NameList appends entries with add_info; its clear
 * frees each entry's data blocks and empties the array, and its Dispose calls clear.
 */
using System;

namespace ObdeLia
{
    public class PrilavelEC_Name : IDisposable
    {
        /// <summary>
        /// Holds the ecid passed to the constructors.
        /// </summary>
        public uint vid;
        public string name;
        public int format;
        public int size;
        public IntPtr ecmin;
        public IntPtr ecmax;
        public IntPtr ecdef;
        public string units;
        private bool disposed = false;

        /*----- Constructor -----*/
        public PrilavelEC_Name() { new_up(); }
        public PrilavelEC_Name(uint ecid) { this.vid = ecid; new_up(); }
        public PrilavelEC_Name(uint ecid, string name, int format, int size,
             IntPtr ecmin, IntPtr ecmax, IntPtr ecdef, string units)
        {
            this.vid = ecid;
            set_name_info(name, format, size, ecmin, ecmax, ecdef, units);
            new_up();
        }
        ~PrilavelEC_Name()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(24, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                free();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(24, 0);
            }
        }
        private void new_up() { PrilavelDebug.OutLogN(24, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(24); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(24, ref nc, ref dc, ref fc); }

        /**************** Member ***************/
        public void set_name_info(string name, int format, int size, IntPtr ecmin, IntPtr ecmax, IntPtr ecdef, string units)
        {
            this.name = name;
            this.format = format;
            this.size = size;
            // Each bound is stored as the block PtrToFormatData returns rather than the caller's
            // pointer, and free later releases these blocks with m_free.
            this.ecmin = PrilavelLib.PtrToFormatData(ecmin, format, size);
            this.ecmax = PrilavelLib.PtrToFormatData(ecmax, format, size);
            this.ecdef = PrilavelLib.PtrToFormatData(ecdef, format, size);
            this.units = units;
        }
        public void free()
        {
            if (ecmin != IntPtr.Zero) PrilavelLib.m_free(ecmin);
            if (ecmax != IntPtr.Zero) PrilavelLib.m_free(ecmax);
            if (ecdef != IntPtr.Zero) PrilavelLib.m_free(ecdef);
            // All three pointers are zeroed so a later free or Dispose skips them.
            this.ecdef = this.ecmax = this.ecmin = IntPtr.Zero;
        }
    }
    public class PrilavelEC_NameList : IDisposable
    {
        public int count;
        public PrilavelEC_Name[] list;

        private bool disposed = false;

        public PrilavelEC_NameList() { new_up(); }
        ~PrilavelEC_NameList()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(25, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                // Disposing the list runs clear, which frees the data of every entry but does not
                // call Dispose on them.
                clear();
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(25, 0);
            }
        }
        private void new_up() { PrilavelDebug.OutLogN(25, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(25); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(25, ref nc, ref dc, ref fc); }

        /************ Member ***********/
        public void clear()
        {
            for (int n = 0; n < count; n++)
            {
                list[n].free();
            }
            count = 0;
            Array.Resize(ref list, 0);
        }
        public void add_info(uint ecid, string name, int format, int size,
            IntPtr ecmin, IntPtr ecmax, IntPtr ecdef, string units)
        {
            // Each call grows the array by one slot and stores the new entry at the old count.
            Array.Resize(ref list, count + 1);
            list[count++] = new PrilavelEC_Name(ecid, name, format, size, ecmin, ecmax, ecdef, units);
        }
    }
}
