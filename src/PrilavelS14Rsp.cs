using System;
using System.Collections.Generic;

namespace ObdeLia
{
    /************************************
     *       Prilavel_S14
     ***********************************/
    public class PrilavelS14Rsp : IDisposable
    {
        /*----- Member ------*/
        public string objspec = null;
        public PrilavelObjError[] list;       /* Error List : ObjErr = {Error Code, Error Text} */
        public PrilavelCj cj_class = null;
        public int objack = 0;
        public int count = 0;            /* Error List Count */

        /*-------- Destructor ---------*/
        private bool disposed = false;

        public PrilavelS14Rsp() { new_up(); }
        /// <summary>
        /// Always holds its own PrilavelCj copy, even when null is passed. Disposing this response
        /// then never touches the caller's object.
        /// </summary>
        public PrilavelS14Rsp(PrilavelCj cj_class, int objack)
        {
            this.cj_class = new PrilavelCj();
            if (cj_class != null) cj_class.copy(ref this.cj_class);
            this.objack = objack;
            new_up();
        }
        public PrilavelS14Rsp(string objspec, int objack)
        { this.objspec = objspec; this.objack = objack; new_up(); }
        ~PrilavelS14Rsp()
        {
            Dispose();			/* disposed = false */
            PrilavelDebug.OutLogN(78, -1);
        }
        public void Dispose()
        {
            if (!disposed)
            {
                if (cj_class != null)
                {
                    cj_class.Dispose();
                    cj_class = null;
                }
                // Only the first count entries are disposed. Entries past count are never created
                // by add_error.
                for (int i = 0; i < count; i++) list[i].Dispose();
                count = 0;
                GC.SuppressFinalize(this);
                disposed = true;
                PrilavelDebug.OutLogN(78, 0);
            }
        }

        /*-------- Constructor -------*/
        private void new_up() { PrilavelDebug.OutLogN(78, 1); }
        public static void reset_count() { PrilavelDebug.reset_trace_count(78); }
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        { return PrilavelDebug.get_trace_count(78, ref nc, ref dc, ref fc); }

        /********************** Member *************************/
        public void clear()
        {
            if (cj_class != null) cj_class.clear();
            for (int n = 0; n < count; n++) list[n].free();
            count = 0;
            Array.Resize(ref list, 0);
        }

        /*----- init_set ------*/
        public void init_set(PrilavelCj cj_class)
        {
            // Only the parameter is replaced when null, so this.cj_class may still be null when
            // copy is called on it.
            if (cj_class == null) cj_class = new PrilavelCj();
            clear();
            cj_class.copy(ref this.cj_class);
        }
        public void init_set(PrilavelCj cj_class, int objack)
        {
            // This overload guards the field instead, so copy always gets a target. A null
            // cj_class argument is not handled.
            if (this.cj_class == null) this.cj_class = new PrilavelCj();
            clear();
            cj_class.copy(ref this.cj_class);
            this.objack = objack;
        }
        public void init_set(PrilavelCj cj_class, string objspec, int objack)
        {
            if (cj_class == null) cj_class = new PrilavelCj();
            clear();
            cj_class.copy(ref this.cj_class);
            this.objspec = objspec;
            this.objack = objack;
        }
        public void init_set(string objspec, int objack)
        {
            if (cj_class == null) cj_class = new PrilavelCj();
            clear();
            this.objspec = objspec;
            this.objack = objack;
        }

        /*--- Note 2000.06.14 / set_count ---*/
        /*
         * When count initialized in structure, List_clear is not called.
         * when count initialized and List_clear called, list_alloc is called.
         * so i make a new function of which only of count is set without care List_clear.
         * Be careful when use this function.
         */
        public void set_count(int count)
        {
            // Replaces the array without freeing the old entries. The new slots are null until the
            // caller fills them, as copy_err_list does.
            this.count = count;
            list = new PrilavelObjError[count];
        }

        /*----- add_error ------*/
        public void add_error(int code, string text)
        {
            // Grows by one per error, keeping count equal to the used length.
            Array.Resize(ref list, count + 1);
            list[count++] = new PrilavelObjError(code, text);
        }
    }
}
