using System;
using System.Runtime.InteropServices;	// Marshal API

namespace ObdeLia
{
	/// <summary>
	/// S1F11 (SVNameList send) send .NET class
	/// </summary>
	public class PrilavelS1F11Send : IDisposable
	{
		/// <summary>
		/// Held through a GCHandle as callback context; erptr is a block for the native reply, and
		/// both are freed together in callback_S1F11.
		/// </summary>
		public struct TS1F11_attr_save	// Data to be passed to PrilavelS1F11Send class S1F11 send
		{
			public PrilavelSV_NameList name_list;
			public uint upara;
			public PrilavelCallback.callback_s1f11 callback;
			public IntPtr erptr;		// TSV_NAME_LIST pointer
			public int sv_count;
		}
		/// <summary>
		/// Static so the delegate passed to native code cannot be garbage collected while a send
		/// awaits its reply.
		/// </summary>
		private static prilavel_api.CallbackS1F11Ptr cback_s1f11 = new prilavel_api.CallbackS1F11Ptr(callback_S1F11);

		[DllImport("dshgemlib.dll", EntryPoint = "_PrilavelGetVbPtr@4", CharSet = CharSet.Ansi)]
		public static extern int PrilavelGetVbPtr(ref TSV_NAME_LIST info);

		public int eqid = 0;	// Equipment ID
		public uint[] vid_list;
		public int count = 0;

		private bool disposed = false;

		/// <summary>
		/// No parameter constructor
		/// </summary>
		public PrilavelS1F11Send()
		{	// No parameter construction
			new_up();
		}

		/// <summary>
		/// Constructor (give it in case of 1 device)
		/// </summary>
		/// <param name="eqid">device ID</param>
		public PrilavelS1F11Send(int eqid)
		{	// Construct with arguments (1 device)
			this.eqid = eqid;
			new_up();
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~PrilavelS1F11Send()
		{
			Dispose();
			PrilavelDebug.OutLogN(105, -1);
		}

		/// <summary>
		/// Implementation of IDisposable
		/// </summary>
		public void Dispose()
		{
			if (!disposed)
			{
				clear();
				System.GC.SuppressFinalize(this);
				disposed = true;
				PrilavelDebug.OutLogN(105, 0);
			}
		}

		private void new_up()
		{
			PrilavelDebug.OutLogN(105, 1);
		}

		/// <summary>
		/// static method
		/// </summary>
		static public void reset_count()
		{
			PrilavelDebug.reset_trace_count(105);
		}

		/// <summary>
		/// static method
		/// </summary>
		static public int get_trace_count(ref int nc, ref int dc, ref int fc)
		{
			return PrilavelDebug.get_trace_count(105, ref nc, ref dc, ref fc);
		}

		/// <summary> Clear SV list </summary>
		public void clear()
		{
			this.count = 0;
			// Resizing to zero keeps vid_list non-null, so a later send passes an empty array with
			// count 0.
			Array.Resize<uint>(ref vid_list, 0);
		}

		/// <summary> Add SVID to transmission list </summary>
		public void add_vid(uint vid)
		{
			// Grows the array by one element per call, so adding n IDs copies the array n times.
			Array.Resize<uint>(ref vid_list, count + 1);
			vid_list[count++] = vid;
		}

		/// <summary>
		/// S1F11 (SVNameList send) send (using callback method)
		/// </summary>
		/// <param name="rsp_list">Response SV list</param>
		/// <param name="callback">SV Callback</param>
		/// <param name="upara">User Parameter</param>
		/// <returns>0 successful, -1 failed</returns>
		public int send(ref PrilavelSV_NameList rsp_list, PrilavelCallback.callback_s1f11 callback, uint upara)	// S1F11 (SVNameList Send)
		{
			return send_s1f11(ref rsp_list, callback, upara);
		}

		/// <summary>
		/// S1F11 (SVNameList send) send (using callback method)
		/// </summary>
		/// <param name="rsp_list">Response SV list</param>
		/// <param name="callback">SV Callback</param>
		/// <param name="upara">User Parameter</param>
		/// <returns>0 successful, -1 failed</returns>
		public int send_s1f11(ref PrilavelSV_NameList rsp_list, PrilavelCallback.callback_s1f11 callback, uint upara)	// S1F11 (SVNameList Send)
		{
			// Cleared before sending so the response list only holds names from this reply, even
			// on failure.
			rsp_list.clear();

			TS1F11_attr_save save = new TS1F11_attr_save();
			save.callback = callback;
			save.upara = upara;
			save.name_list = rsp_list;
			save.sv_count = count;
			TSV_NAME_LIST list = new TSV_NAME_LIST();
			save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(list));
			Marshal.StructureToPtr(list, save.erptr, false);

			IntPtr ptr = GCHandle.ToIntPtr(GCHandle.Alloc(save));

			// On a negative status the callback will not free the two blocks, so they are freed
			// here; otherwise ownership passes to callback_S1F11.
			int status = prilavel_api.GemSendS1F11(eqid, vid_list, count, save.erptr, cback_s1f11, ptr);
			if (status < 0)
			{
				Marshal.FreeCoTaskMem(save.erptr);
				GCHandle.FromIntPtr(ptr).Free();
			}
			return status;
		}

		/// <summary>
		/// S1F11 (SVNameList send) callback static method
		/// </summary>
		/// <param name="eqid">Device ID</param>
		/// <param name="end_status">Callback reason</param>
		/// <param name="list">SVNameList</param>
		/// <param name="save_ptr">Save data (TS1F11_attr_save)</param>
		/// <returns>status</returns>
		static private int callback_S1F11(int eqid, int end_status, ref TSV_NAME_LIST list, IntPtr save_ptr)
		{	// S1F11 response callback
			// Restore save data from pointer
			TS1F11_attr_save save = (TS1F11_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

			if (end_status == 0)
			{
				// A request with zero IDs asks for every status variable, so the expected reply
				// size is the equipment's full ID count.
				int vcount = save.sv_count;
				if (vcount == 0)
				{
					StatusVariable dshsv = new StatusVariable(eqid);
					vcount = dshsv.get_id_count(eqid);
				}
				// A reply whose count differs from what was requested is turned into failure (-1)
				// and no names are copied.
				if (list.count == vcount)
				{
					if (list.count > 0)
					{
						IntPtr[] pwk = new IntPtr[list.count];
						// name_list is an array of pointers, one per TSV_NAME entry, so the
						// pointers are copied first and each is dereferenced below.
						Marshal.Copy(list.name_list, pwk, 0, list.count);
						for (int i = 0; i < list.count; i++)
						{	// SV information copy
							TSV_NAME info = (TSV_NAME)Marshal.PtrToStructure(pwk[i], typeof(TSV_NAME));
							string sv_name = Marshal.PtrToStringAnsi(info.name);
							string sv_unit = Marshal.PtrToStringAnsi(info.units);
							save.name_list.add_info(info.svid, sv_name, sv_unit);
						}
					}
				}
				else
				{
					end_status = -1;
				}
				// The native reply list is freed only on end_status 0, whether the count matched
				// or not.
				prilavel_lib.PrilavelFreeTSV_NAME_LIST(ref list);
			}

			// User callback invocation
			save.callback(eqid, end_status, ref save.name_list, save.upara);

			// Both blocks are freed after the user callback, so the callback must not keep
			// save_ptr.
			Marshal.FreeCoTaskMem(save.erptr);
			GCHandle.FromIntPtr(save_ptr).Free();
			return 0;
		}
		//----------------------------------------
		/// <summary>
		/// S1F11 (SVNameList send) wait sync
		/// </summary>
		/// <param name="rsp_list">Response SV list</param>
		/// <returns>0 successful, -1 failed</returns>
		public int send_wait(ref PrilavelSV_NameList rsp_list)
		{
			rsp_list.clear();
			TSV_NAME_LIST list = new TSV_NAME_LIST();
			int status = prilavel_api.GemSendS1F11(eqid, vid_list, count, ref list, (prilavel_api.CallbackS1F11Ptr)null, IntPtr.Zero);
			if (status == 0)
			{
				int vcount = count;
				// Same rule as the callback: zero requested IDs means the full equipment ID count
				// is expected, e.g. 0 requested and 40 defined expects 40 names.
				if (count == 0)
				{
					StatusVariable dshsv = new StatusVariable(eqid);
					vcount = dshsv.get_id_count(eqid);
				}
				if (list.count == vcount)
				{
					if (list.count > 0)
					{
						IntPtr[] pwk = new IntPtr[list.count];
						Marshal.Copy(list.name_list, pwk, 0, list.count);
						for (int i = 0; i < list.count; i++)
						{	// SV information copy
							TSV_NAME info = (TSV_NAME)Marshal.PtrToStructure(pwk[i], typeof(TSV_NAME));
							string sv_name = Marshal.PtrToStringAnsi(info.name);
							string sv_unit = Marshal.PtrToStringAnsi(info.units);
							rsp_list.add_info(info.svid, sv_name, sv_unit);
						}
					}
				}
				else
				{
					status = -1;
				}
				prilavel_lib.PrilavelFreeTSV_NAME_LIST(ref list);
			}
			return status;
		}
	}
}
