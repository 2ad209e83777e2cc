/*
 * Keeps para_list sized exactly to count by resizing it on every add and on clear. add_para builds
 * each entry from a name, format, size and pointer, or copies an existing parameter into a fresh
 * entry; copy rebuilds another list the same way. free releases each entry's native value and then
 * empties the array. Dispose disposes every entry. Lifetime events go to PrilavelDebug under trace
 * id 39.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Owns a list of PrilavelObjPara, each holding its own copy of a value, plus cp_name and
    /// multi_flag.
    /// </summary>
    public class PrilavelObjParaList : IDisposable
    {
        /// <summary>
        /// Number of filled entries; every loop is bounded by this count, not by para_list.Length.
        /// </summary>
        public int count;
        public PrilavelObjPara[] para_list;
        public string cp_name = "";
        public int multi_flag = 0;
        private Boolean disposed = false;
        

        public PrilavelObjParaList()
        {
            new_up();
        }

        ~PrilavelObjParaList()
        {
            Dispose();
            PrilavelDebug.OutLogN(39, -1);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                for (int i = 0; i < count; ++i) para_list[i].Dispose();
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(39, 0);
            }
        }

        private void new_up()
        {
            PrilavelDebug.OutLogN(39, 1);
        }

        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(39);
        }
        public static int get_trace_count(ref Int32 nc, ref Int32 dc, ref Int32 fc)
        {
            return PrilavelDebug.get_trace_count(39, ref nc, ref dc, ref fc);
        }

        public void free()
        {
            // Native values are released before clear drops the entries, because clear alone only
            // empties the array.
            for (int i = 0; i < count; ++i) para_list[i].free();
            clear();
        }

        public void clear()
        {
            count = 0;
            // Array.Resize on a null array creates an empty one, so clear also works before the
            // first add.
            Array.Resize(ref para_list, count);
        }

        public void add_para(PrilavelObjPara para)
        {
            Array.Resize(ref para_list, count + 1);
            para_list[count] = new PrilavelObjPara();
            // The new entry receives its value through its own set_para, so it is a separate
            // object from para, which stays with the caller.
            para.copy(ref para_list[count]);
            count++;
        }
        public void add_para(string name, int format, int size, IntPtr ptr)
        {
            Array.Resize(ref para_list, count + 1);
            para_list[count++] = new PrilavelObjPara(name, format, size, ptr);
        }

        public void add_para(IntPtr name, int format, int size, IntPtr ptr)
        {
            string nstr = Marshal.PtrToStringAnsi(name);
            add_para(nstr, format, size, ptr);
        }

        public void copy(ref PrilavelObjParaList dst)
        {
            dst.clear();
            // Only cp_name and the entries are copied; dst keeps its own multi_flag.
            dst.cp_name = cp_name;
            for (int i=0; i<count; ++i)
            {
                dst.add_para(para_list[i]);
            }
        }
    }
}
