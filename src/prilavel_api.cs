/*
 * Binds exports of dshgemlib.dll to static extern methods on prilavel_api, grouped by what they
 * manage: library and equipment setup, logging, raw and numbered SECS messages, variables and
 * their limits, traces, reports, events, alarms, programs, recipes, spooling, carriers,
 * substrates, control and process jobs, and RTC and POD entries. No managed logic runs; each call
 * goes straight through the platform invoke marshaler. Most methods take an Int32 eqid first, the
 * same kind of value GemSetupEquipment receives. One export often has several overloads that
 * differ only in how one argument is marshaled (string, byte[], StringBuilder, IntPtr or ref), and
 * X variants address an entry by Int32 index.
 */
using System.Runtime.InteropServices;
using System;
using System.Text;

namespace ObdeLia
{
    public  partial class prilavel_api
    {

    /*
     *
     *
     *  전역 함수
     * 
     *
     * 
     */
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetLogHandle@8", CharSet = CharSet.Ansi)]
      public static extern void GemSetLogHandle(System.IntPtr handles ,Int32 wm);

      /// <summary>
      /// The entry name uses the x86 stdcall decoration _Name@N, where N is the total number of
      /// argument bytes the callee removes from the stack. Here N is 4: the address of wm, since a
      /// ref Int32 travels as one pointer. If a parameter list is changed and N no longer matches,
      /// the stack is left unbalanced after every call. The IntPtr result comes back in the return
      /// register, not through a parameter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetLogHandle@4", CharSet = CharSet.Ansi)]
      public static extern System.IntPtr GemGetLogHandle(ref Int32 wm);

      /// <summary>
      /// Names decorated as _Name@N are produced only for 32-bit stdcall exports. The process must
      /// therefore run as x86 to load dshgemlib.dll and resolve them; a 64-bit process cannot load
      /// a 32-bit DLL at all. This call takes one Int32 and returns void, so the caller gets no
      /// sign of whether the flag was accepted.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetDebug@4", CharSet = CharSet.Ansi)]
      public static extern void GemSetDebug(Int32 flag);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCommonLogFile@12", CharSet = CharSet.Ansi)]
      public static extern void GemSetCommonLogFile(string log_dir, string logfile, Int32 log_size);
      
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetupLibrary@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetupLibrary(Int32 max_tab, string comm_file);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetupEquipment@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetupEquipment(Int32 eqid, string sysconf, Int32 restore_bkup, byte[] err_str);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetupEquipment@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetupEquipment(Int32 eqid, string sysconf, Int32 restore_bkup, System.IntPtr err_str);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemTerminateLibrary@0", CharSet = CharSet.Ansi)]
      public static extern Int32 GemTerminateLibrary();

      /// <summary>
      /// Returns void, so this call reports nothing back. GemCheckTerminate takes the same eqid and
      /// does return an Int32 that the caller can inspect afterwards.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemTerminateEquipment@4", CharSet = CharSet.Ansi)]
      public static extern void GemTerminateEquipment(Int32 eqid);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckTerminate@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckTerminate(Int32 eqid);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetS1F13_SEND@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetS1F13_SEND(Int32 eqid, Int32 x);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetS1F13_SEND@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetS1F13_SEND(Int32 eqid);

      /// <summary>
      /// Takes eqid and returns its answer as the Int32 result, with no buffer or ref output.
      /// GemGetEqCommDevice in the management block has the same shape but binds a different
      /// export.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetHSMS_DEVICE@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetHSMS_DEVICE(Int32 eqid);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetDataFormat@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetDataFormat(Int32 x, Int32 format);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDataFormat@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDataFormat(Int32 x);




    /*
     *
     *
     *  메세지 관련 함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendPrimary@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendPrimary(Int32 eqid, ref ObdeLia.DSHMSG smsg, ref IntPtr rmsg, ObdeLia.prilavel_api.CallbackSendPrimary callback, UInt32 upara);
      /// <summary>
      /// Five overloads bind the one export _GemSendPrimary@20. The compiler chooses among them
      /// from the argument types: ref IntPtr or ref DSHMSG for rmsg, the delegate type of callback,
      /// and UInt32 or IntPtr for upara. Whichever is chosen, x86 pushes five 4-byte values: eqid,
      /// two addresses, a function pointer and upara.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendPrimary@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendPrimary(Int32 eqid, ref ObdeLia.DSHMSG smsg, ref ObdeLia.DSHMSG rmsg, ObdeLia.prilavel_api.CallbackSendPrimary callback, UInt32 upara);
      /// <summary>
      /// Any callback delegate becomes a native function pointer that is valid only while the
      /// delegate object is alive. If the library calls it after this method returns, the caller
      /// must hold the delegate in a field or other live reference until the call has happened.
      /// Otherwise the garbage collector may reclaim it, and the library would jump into freed
      /// code.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendPrimary@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendPrimary(Int32 eqid, ref ObdeLia.DSHMSG smsg, ref IntPtr rmsg, ObdeLia.prilavel_api.CallbackSendPrimaryPtr callback, IntPtr upara);
      /// <summary>
      /// The Ptr delegate variants pair with an IntPtr upara, which on x86 occupies the same 4
      /// bytes as UInt32 and so fits the same export. An IntPtr can carry a value such as
      /// GCHandle.ToIntPtr of a managed object. If that value reaches the callback,
      /// GCHandle.FromIntPtr recovers the object, and the handle must be freed once no callback can
      /// still arrive.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendPrimary@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendPrimary(Int32 eqid, ref ObdeLia.DSHMSG smsg, ref IntPtr rmsg, ObdeLia.prilavel_api.CallbackSendPrimaryPtrA callback, IntPtr upara);
      /// <summary>
      /// Combines the PtrA delegate with rmsg as a DSHMSG passed by reference. The library
      /// therefore writes through the struct's own address instead of storing a pointer into an
      /// IntPtr, and the struct's managed layout must match what the library expects at that
      /// address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendPrimary@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendPrimary(Int32 eqid, ref ObdeLia.DSHMSG smsg, ref ObdeLia.DSHMSG rmsg, ObdeLia.prilavel_api.CallbackSendPrimaryPtrA callback, IntPtr upara);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendResponse@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendResponse(Int32 eqid, ref ObdeLia.DSHMSG rmsg, byte[] buff, UInt32 trid, ObdeLia.prilavel_api.CallbackSendResponseA callback, Int32 para);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendResponse@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendResponse(Int32 eqid, ref ObdeLia.DSHMSG rmsg, IntPtr buff, UInt32 trid, ObdeLia.prilavel_api.CallbackSendResponsePtrA callback, IntPtr para);





   /*
     *
     *
     *  ENHANCED CONTROL 함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcCount(Int32 eqid);


      /// <summary>
      /// GemSetEcVal has three overloads on one export that differ only in how val is passed. val
      /// reaches the library as a bare pointer, so arraysize is the only size information it
      /// receives. arraysize must not describe more data than val actually holds, or the library
      /// reads past the end of the buffer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetEcVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetEcVal(Int32 eqid, UInt32 ecid, byte[] val, Int32 arraysize);
      /// <summary>
      /// Passes the address of a single Int32. With val = 5, the library finds the four bytes 05 00
      /// 00 00 at that address, the little-endian x86 layout. The library cannot tell this from a
      /// one-element buffer, so arraysize must not describe more than this one value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetEcVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetEcVal(Int32 eqid, UInt32 ecid, ref Int32 val, Int32 arraysize);
      /// <summary>
      /// Raw-pointer form: val points to native memory that the caller allocated and filled, for
      /// example with Marshal.AllocHGlobal and Marshal.Copy. The caller frees it after the call;
      /// the marshaler neither copies nor releases it.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetEcVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetEcVal(Int32 eqid, UInt32 ecid, IntPtr val, Int32 arraysize);

      /// <summary>
      /// val is filled in place. arraysize is passed by address, so the library can read the
      /// caller's value and write a new one back, and after the call it holds whatever the library
      /// left there. Allocate val to full size before the call, because the library cannot grow a
      /// managed array.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcVal(Int32 eqid, UInt32 ecid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// Uses the same buffer contract as GemGetEcVal: the name is written into a caller-allocated
      /// byte[], and arraysize is read and written through its address. Trim the result at the
      /// first 0 byte before decoding it as ANSI text.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcName@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcName(Int32 eqid, UInt32 ecid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// Binds a separate export, _GemGetEcNameA@12, which takes three arguments instead of four.
      /// No size travels with val, so the array must already be large enough for whatever the
      /// library writes, including a terminating 0 byte if the text is zero-terminated. Overload
      /// resolution picks this export whenever the ref Int32 argument is left out.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcNameA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcName(Int32 eqid, UInt32 ecid, byte[] val);
      /// <summary>
      /// Units follow the same pattern as names: _GemGetEcUnits@16 receives the buffer size by
      /// address, while the overload below binds _GemGetEcUnitsA@12 and receives no size at all.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcUnits@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcUnits(Int32 eqid, UInt32 ecid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcUnitsA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcUnits(Int32 eqid, UInt32 ecid, byte[] val);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcFormat@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcFormat(Int32 eqid, UInt32 ecid, ref Int32 fmt);
      /// <summary>
      /// The array size comes back through val's address rather than in a buffer. Nothing is copied
      /// into managed arrays, so the call has no buffer-length precondition.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcArraySize@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcArraySize(Int32 eqid, UInt32 ecid, ref Int32 val);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcSizeMinMax@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcSizeMinMax(Int32 eqid, UInt32 ecid, ref Int32 min, ref Int32 max);
      /// <summary>
      /// Min, Max and Nominal share GemGetEcVal's shape: a caller-allocated byte[] filled in place,
      /// and arraysize passed by address as both input and output.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcMin@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcMin(Int32 eqid, UInt32 ecid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcMax@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcMax(Int32 eqid, UInt32 ecid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcNominal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcNominal(Int32 eqid, UInt32 ecid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// Takes val and arraysize as inputs only, as GemSetEcVal does, so the Int32 result is the
      /// call's only output. The byte[] is passed as a pointer and not written back through any
      /// size argument.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckEcVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckEcVal(Int32 eqid, UInt32 ecid, byte[] val, Int32 arraysize);
      /// <summary>
      /// IntPtr form of the same check, for a candidate value that already sits in native memory
      /// owned by the caller.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckEcVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckEcVal(Int32 eqid, UInt32 ecid, IntPtr val, Int32 arraysize);
      /// <summary>
      /// list receives a pointer value written by the library. The memory behind it is laid out and
      /// held by the library, so read it with Marshal methods such as ReadInt32 or PtrToStructure
      /// rather than treating it as a managed array.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcList(Int32 eqid, ref IntPtr list);

      /// <summary>
      /// Stores ecid under an Int32 index slot. GemGetReservedEcid, given the same index, writes an
      /// ecid back through the address of its ref UInt32.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetReservedEcid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetReservedEcid(Int32 eqid, Int32 index, UInt32 ecid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetReservedEcid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetReservedEcid(Int32 eqid, Int32 index, ref UInt32 ecid);

      /// <summary>
      /// info is passed by address and filled by the library. The library sees only a pointer and
      /// cannot check the struct's size, so the managed declaration of TV_INFO must match its
      /// native layout field for field.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcInfo(Int32 eqid, UInt32 ecid, ref ObdeLia.TV_INFO info);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetEcInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetEcInfo(Int32 eqid, ref ObdeLia.TEC_INFO info);
      /// <summary>
      /// t is filled through its address with a timestamp for this ecid. ObdeLia.SYSTEMTIME must
      /// match the native layout, because the library writes through the pointer without knowing
      /// the managed type.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcTimeStamp@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcTimeStamp(Int32 eqid, UInt32 ecid, ref ObdeLia.SYSTEMTIME t);

      /// <summary>
      /// list_buff is a UInt32[], marshaled as a pointer to its first element and pinned for the
      /// call, so entries the library writes are visible afterwards. max_buff is the only capacity
      /// the library sees; keep it at or below list_buff.Length.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEcListVid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEcListVid(Int32 eqid, UInt32 ecid, UInt32[] list_buff, Int32 max_buff);
     


  /*
     *
     *
     *  DATAVARIABLE 함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvCount(Int32 eqid);


      /// <summary>
      /// The DV setters mirror GemSetEcVal: val is a byte[] or a raw pointer, and arraysize is
      /// input only. There is no ref Int32 overload here, so a single integer must first become a
      /// byte[], for example BitConverter.GetBytes(5), which gives 05 00 00 00 on x86.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetDvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetDvVal(Int32 eqid, UInt32 vid, byte[] val, Int32 arraysize);
      /// <summary>
      /// IntPtr form for a value already prepared in native memory. The caller keeps ownership of
      /// that memory and frees it after the call.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetDvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetDvVal(Int32 eqid, UInt32 vid, IntPtr val, Int32 arraysize);
     
      /// <summary>
      /// Reads the current value into a caller-allocated val. After the call, arraysize holds
      /// whatever the library wrote through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvVal(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// Names come from two exports: _GemGetDvName@16 with an in/out size, and _GemGetDvNameA@12
      /// with none. The presence of a ref Int32 argument decides which one is called.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvName@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvName(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// With no size argument, val must be sized in advance for the longest name the library might
      /// write, including a terminating 0 byte if the text is zero-terminated.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvNameA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvName(Int32 eqid, UInt32 vid, byte[] val);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvUnits@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvUnits(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvUnitsA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvUnits(Int32 eqid, UInt32 vid, byte[] val);
      /// <summary>
      /// fmt and the array size below each come back through a single address. These queries fill
      /// no buffer, so they need no preallocated array.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvFormat@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvFormat(Int32 eqid, UInt32 vid, ref Int32 fmt);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvArraySize@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvArraySize(Int32 eqid, UInt32 vid, ref Int32 val);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvSizeMinMax@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvSizeMinMax(Int32 eqid, UInt32 vid, ref Int32 min, ref Int32 max);
      /// <summary>
      /// Min, Max and Nominal each fill a caller-allocated byte[] and write an updated size through
      /// the address of arraysize.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvMin@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvMin(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvMax@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvMax(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvNominal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvNominal(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// Both the byte[] and IntPtr check overloads bind _GemCheckDvVal@16. The Int32 return value
      /// is their only output, since arraysize is passed by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckDvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckDvVal(Int32 eqid, UInt32 vid, byte[] val, Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckDvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckDvVal(Int32 eqid, UInt32 vid, IntPtr val, Int32 arraysize) ;


      /// <summary>
      /// The library writes a pointer into list. Its layout and lifetime belong to the library, so
      /// read it with Marshal methods rather than copying it into a managed type of assumed shape.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvList(Int32 eqid, ref IntPtr list);

      /// <summary>
      /// Reserved slots are addressed by Int32 index. The getter writes the stored vid back through
      /// the address of its ref UInt32.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetReservedDvid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetReservedDvid(Int32 eqid, Int32 index, UInt32 vid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetReservedDvid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetReservedDvid(Int32 eqid, Int32 index, ref UInt32 vid);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvInfo(Int32 eqid, UInt32 dvid, ref ObdeLia.TV_INFO info);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetDvInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetDvInfo(Int32 eqid, ref ObdeLia.TV_INFO info);
      /// <summary>
      /// SYSTEMTIME is written without a namespace here. Inside namespace ObdeLia, name lookup
      /// checks that namespace before the using directives, so it resolves to the same
      /// ObdeLia.SYSTEMTIME used explicitly elsewhere.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvTimeStamp@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvTimeStamp(Int32 eqid, UInt32 dvid, ref SYSTEMTIME t);

      /// <summary>
      /// Fills at most max_buff UInt32 entries of the pinned list_buff array. Passing a max_buff
      /// larger than the array lets the library write beyond it.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDvListVid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDvListVid(Int32 eqid, UInt32 dvid, UInt32[] list_buff, Int32 max_buff);


    /*
     *
     *
     *   STATUS VARIABLE 함수
     * 
     *
     * 
     */



      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvCount(Int32 eqid);


      /// <summary>
      /// The SV setters follow the same byte[]/IntPtr pair. The IntPtr form avoids a managed array
      /// when the value already lives in native memory.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSvVal(Int32 eqid, UInt32 svid, byte[] val, Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSvVal(Int32 eqid, UInt32 svid, IntPtr val, Int32 arraysize);

      /// <summary>
      /// val must be allocated before the call. arraysize goes in with the caller's value and comes
      /// out with whatever the library writes through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvVal(Int32 eqid, UInt32 svid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// The sized name export takes arraysize by address; the overload below binds
      /// _GemGetSvNameA@12 with no size at all.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvName@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvName(Int32 eqid, UInt32 svid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvNameA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvName(Int32 eqid, UInt32 svid, byte[] val);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvUnits@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvUnits(Int32 eqid, UInt32 svid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvUnitsA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvUnits(Int32 eqid, UInt32 svid, byte[] val);
      /// <summary>
      /// Format and array size each come back through one address, with no buffer involved.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvFormat@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvFormat(Int32 eqid, UInt32 svid, ref Int32 fmt);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvArraySize@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvArraySize(Int32 eqid, UInt32 svid, ref Int32 val);
      /// <summary>
      /// min and max are filled through two addresses in one call.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvSizeMinMax@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvSizeMinMax(Int32 eqid, UInt32 svid, ref Int32 min, ref Int32 max);
      /// <summary>
      /// Min, Max and Nominal write into a caller-allocated byte[] and update arraysize through its
      /// address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvMin@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvMin(Int32 eqid, UInt32 svid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvMax@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvMax(Int32 eqid, UInt32 svid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvNominal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvNominal(Int32 eqid, UInt32 svid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// Both check overloads pass arraysize by value, so the candidate value's size is input only
      /// and the Int32 result is the whole answer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckSvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckSvVal(Int32 eqid, UInt32 svid, byte[] val, Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckSvVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckSvVal(Int32 eqid, UInt32 svid, IntPtr val, Int32 arraysize);

      /// <summary>
      /// list receives a pointer owned and laid out by the library; read it with Marshal methods.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvList(Int32 eqid, ref IntPtr list);

      /// <summary>
      /// index is an Int32 slot number. The getter writes svid back through its address, so a
      /// caller can bind an identifier to a slot and read it later.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetReservedSvid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetReservedSvid(Int32 eqid, Int32 index, UInt32 svid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetReservedSvid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetReservedSvid(Int32 eqid, Int32 index, ref UInt32 svid);

      /// <summary>
      /// Reads use TV_INFO, while GemSetSvInfo below takes TSV_INFO. A struct obtained from this
      /// getter cannot be handed to the setter without building a TSV_INFO from it.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvInfo(Int32 eqid, UInt32 svid, ref ObdeLia.TV_INFO info);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSvInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSvInfo(Int32 eqid, ref ObdeLia.TSV_INFO info);
      /// <summary>
      /// Resolves to ObdeLia.SYSTEMTIME through namespace lookup, as in the DV block; t is filled
      /// through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvTimeStamp@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvTimeStamp(Int32 eqid, UInt32 svid, ref SYSTEMTIME t);

      /// <summary>
      /// Up to max_buff UInt32 values are written into the pinned list_buff.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSvListVid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSvListVid(Int32 eqid, UInt32 svid, UInt32[] list_buff, Int32 max_buff);




   /*
     *
     *
     *   RECIPE PARAMETER 함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVCount(Int32 eqid);


      /// <summary>
      /// The V setters use the same pair as the DV and SV blocks. val is passed as a pointer, and
      /// arraysize is the only size the library receives.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetVVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetVVal(Int32 eqid, UInt32 vid, byte[] val, Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetVVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetVVal(Int32 eqid, UInt32 vid, IntPtr val, Int32 arraysize);
     
      /// <summary>
      /// Fills a caller-allocated val, and arraysize is read and rewritten through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVVal(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// GemGetVName has three overloads: the sized _GemGetVName@16, and two forms of
      /// _GemGetVNameA@12 that differ only in whether val is a byte[] or an IntPtr.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVName@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVName(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVNameA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVName(Int32 eqid, UInt32 vid, byte[] val);
      /// <summary>
      /// IntPtr form of the export that takes no size. The caller allocates native memory large
      /// enough for the name, reads it with Marshal.PtrToStringAnsi (which stops at the first 0
      /// byte), and then frees the memory.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVNameA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVName(Int32 eqid, UInt32 vid, IntPtr val);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVUnits@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVUnits(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVUnitsA@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVUnits(Int32 eqid, UInt32 vid, byte[] val);
      /// <summary>
      /// fmt, the array size, and min/max below are each returned through addresses, with no buffer
      /// to preallocate.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVFormat@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVFormat(Int32 eqid, UInt32 vid, ref Int32 fmt);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVArraySize@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVArraySize(Int32 eqid, UInt32 vid, ref Int32 val);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVSizeMinMax@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVSizeMinMax(Int32 eqid, UInt32 vid, ref Int32 min, ref Int32 max);
      /// <summary>
      /// Min, Max and Nominal use the fill-in-place byte[] contract with an in/out arraysize.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVMin@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVMin(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVMax@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVMax(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVNominal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVNominal(Int32 eqid, UInt32 vid, byte[] val, ref Int32 arraysize);
      /// <summary>
      /// Check overloads share _GemCheckVVal@16. The value is input only, so the Int32 result is
      /// the only output.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckVVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckVVal(Int32 eqid, UInt32 vid, byte[] val, Int32 arraysize);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckVVal@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckVVal(Int32 eqid, UInt32 vid, IntPtr val, Int32 arraysize);

      /// <summary>
      /// plist is written with a pointer to memory the library lays out and keeps; read it with
      /// Marshal methods.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVList(Int32 eqid, ref IntPtr plist); 

      /// <summary>
      /// In the V block both setter and getter use TV_INFO, so a struct read by GemGetVInfo has the
      /// type GemSetVInfo accepts. The setter carries no vid argument of its own.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetVInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetVInfo(Int32 eqid, ref ObdeLia.TV_INFO info);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVInfo(Int32 eqid, UInt32 vid, ref ObdeLia.TV_INFO info);
      /// <summary>
      /// t is written through its address for the given vid.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVTimeStamp@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVTimeStamp(Int32 eqid, UInt32 vid, ref ObdeLia.SYSTEMTIME t);

      /// <summary>
      /// max_buff caps how many UInt32 entries the library writes into the pinned list_buff; keep
      /// it within the array's length.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVListVid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVListVid(Int32 eqid, UInt32 vid, UInt32[] list_buff, Int32 max_buff);



    /*
     *
     *
     *   V LIMIT 함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetupVLimitEventList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetupVLimitEventList(Int32 eqid, UInt32 evt);
      /// <summary>
      /// _GemSetupVLimitEventList@8 has two overloads: evt as UInt32 or as IntPtr. Both are 4 bytes
      /// on x86, so the same export accepts either, and the IntPtr form carries a pointer-sized
      /// value without a cast.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetupVLimitEventList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetupVLimitEventList(Int32 eqid, IntPtr evt);


      /// <summary>
      /// Takes only eqid and returns void, so the caller gets no sign of success or failure.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemTerminateVLimitEventList@4", CharSet = CharSet.Ansi)]
      public static extern void GemTerminateVLimitEventList(Int32 eqid);


      /// <summary>
      /// Put and Get both pass a TVLIMIT_EVENT_INFO by address. Get leaves its output in the same
      /// struct the caller supplied, so that struct must be declared with the native layout.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemPutVLimitEventList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemPutVLimitEventList(Int32 eqid, ref ObdeLia.TVLIMIT_EVENT_INFO info);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVLimitEventList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVLimitEventList(Int32 eqid, ref ObdeLia.TVLIMIT_EVENT_INFO info);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetMultiVLimit@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetMultiVLimit(Int32 eqid, ref ObdeLia.TLIMIT_LIST lmtlist);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetVLimit@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetVLimit(Int32 eqid, UInt32 vid, ref ObdeLia.TLIMIT_INFO lminfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVLimit@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVLimit(Int32 eqid, UInt32 vid, ref ObdeLia.TLIMIT_INFO lminfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelVLimit@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelVLimit(Int32 eqid, UInt32 vid);

      /// <summary>
      /// value is a byte[] passed as a bare pointer with no length argument, so this call does not
      /// tell the library its extent. limitid is a UInt32 sent alongside vid.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckVLimit@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckVLimit(Int32 eqid, UInt32 vid, UInt32 limitid, byte[] value);


      /// <summary>
      /// Format and array size for vid's limits each come back through one address, separate from
      /// the Int32 return value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVLimitFormat@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVLimitFormat(Int32 eqid, UInt32 vid, ref Int32 fmt);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetVLimitArraySize@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetVLimitArraySize(Int32 eqid, UInt32 vid, ref Int32 asize);



   /*
     *
     *
     *   TRACE DATA 함수
     * 
     *
     * 
     */  



      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocTrInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocTrInfo(Int32 eqid, byte[] trid, ref Int32 index);
      /// <summary>
      /// The byte[] and string overloads share _GemAllocTrInfo@12. The string form sends a
      /// zero-terminated ANSI copy, so a byte[] caller must send the same thing: ANSI bytes ending
      /// in a 0 byte. index is written through its address, and the X variants below take an Int32
      /// index in place of trid.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocTrInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocTrInfo(Int32 eqid, string trid, ref Int32 index);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetTrInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetTrInfo(Int32 eqid, ref ObdeLia.TTRACE_INFO trinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetTrInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetTrInfoX(Int32 eqid, Int32 index, ref ObdeLia.TTRACE_INFO trinfo);

      /// <summary>
      /// Lookup by trid, as byte[] or string. The string overload builds the zero-terminated ANSI
      /// form itself; trinfo is filled through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetTrInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetTrInfo(Int32 eqid, byte[] trid, ref ObdeLia.TTRACE_INFO trinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetTrInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetTrInfo(Int32 eqid, string trid, ref ObdeLia.TTRACE_INFO trinfo);

      /// <summary>
      /// Index-based read of the same struct. An index from GemAllocTrInfo or GemGetTrIdIndex fits
      /// here.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetTrInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetTrInfoX(Int32 eqid, Int32 index, ref ObdeLia.TTRACE_INFO trinfo);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelTrInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelTrInfo(Int32 eqid, byte[] trid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelTrInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelTrInfo(Int32 eqid, string trid);

      /// <summary>
      /// Deletes by Int32 index instead of by identifier.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelTrInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelTrInfoX(Int32 eqid, Int32 index);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelAllTrInfo@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelAllTrInfo(Int32 eqid);

      /// <summary>
      /// Enabling by identifier accepts byte[] or string on the same export, and GemEnableTraceX
      /// below takes an index instead.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemEnableTrace@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemEnableTrace(Int32 eqid, byte[] trid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemEnableTrace@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemEnableTrace(Int32 eqid, string trid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemEnableTraceX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemEnableTraceX(Int32 eqid, Int32 index);

      /// <summary>
      /// Writes the trid stored at index into a caller-allocated byte[]. No length is passed, so
      /// allocate room for the longest identifier plus a terminating 0.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetTrId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetTrId(Int32 eqid, Int32 index, byte[] trid);
      /// <summary>
      /// The reverse lookup: trid in, index out through its address. There is no string overload,
      /// so a C# string must first be turned into zero-terminated ANSI bytes.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetTrIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetTrIdIndex(Int32 eqid, byte[] trid, ref Int32 index);

      /// <summary>
      /// list is written with a library-owned pointer, readable with Marshal methods.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetTrList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetTrList(Int32 eqid, ref IntPtr list);



      /// <summary>
      /// Returns a count as the Int32 result, with no output parameters.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetTraceCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetTraceCount(Int32 eqid);




   /*
     *
     *
     *   REPORT  함수
     * 
     *
     * 
     */ 


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRpCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRpCount(Int32 eqid);


      /// <summary>
      /// name is written into a caller-allocated byte[] with no length argument, so the array must
      /// already be large enough for the report name.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRpName@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRpName(Int32 eqid, UInt32 rpid, byte[] name);
      /// <summary>
      /// Returns a count directly as the Int32 result. GemGetRpVid and GemGetRpVName below address
      /// one entry by an Int32 order instead.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRpVCount@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRpVCount(Int32 eqid, UInt32 rpid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRpVid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRpVid(Int32 eqid, UInt32 rpid, Int32 order, ref UInt32 vid);
      /// <summary>
      /// The ref UInt32 passes a single address. Passing ref arr[0] of a UInt32[] instead supplies
      /// the address of an array's first element, and the array is pinned for the call.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRpAllVid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRpAllVid(Int32 eqid, UInt32 rpid, ref UInt32 vid);
      /// <summary>
      /// vname is a caller-allocated byte[] written in place, with no size argument.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRpVName@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRpVName(Int32 eqid, UInt32 rpid, Int32 order, byte[] vname);

      /// <summary>
      /// list receives a pointer owned and laid out by the library.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRpList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRpList(Int32 eqid, ref IntPtr list);



      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRpVLink@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRpVLink(Int32 eqid, ref ObdeLia.TRP_LIST list);


      /// <summary>
      /// GemGetRpInfo selects by rpid and fills info in place. GemSetRpInfo passes only the struct,
      /// so its target is named inside info.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRpInfo(Int32 eqid, UInt32 rpid, ref ObdeLia.TRP_INFO info);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRpInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRpInfo(Int32 eqid, ref ObdeLia.TRP_INFO info);


   /*
     *
     *
     *   COLLECTION EVENT  함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeCount(Int32 eqid);


      /// <summary>
      /// The event name is copied into a byte[] the caller must size in advance; no length is
      /// passed.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeName@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeName(Int32 eqid, UInt32 ceid, byte[] name);
     

      /// <summary>
      /// GemGetCeEnabled returns its answer as the Int32 result. GemSetCeEnabled takes on_off as an
      /// Int32, so C# callers pass an integer, not a bool.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeEnabled@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeEnabled(Int32 eqid, UInt32 ceid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCeEnabled@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCeEnabled(Int32 eqid, UInt32 ceid, Int32 on_off);

     
      /// <summary>
      /// Returns a count as the Int32 result for ceid; GemGetCeRpid reads one rpid at a given order
      /// through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeRpCount@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeRpCount(Int32 eqid, UInt32 ceid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeRpid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeRpid(Int32 eqid, UInt32 ceid, Int32 order, ref UInt32 rpid);
      /// <summary>
      /// Like GemGetRpAllVid, this passes one UInt32 address; ref arr[0] of a UInt32[] supplies an
      /// array's first element instead.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeAllRpid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeAllRpid(Int32 eqid, UInt32 ceid, ref UInt32 rpid);
      /// <summary>
      /// rpname is a caller-allocated byte[] written in place for the report at order.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeRpName@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeRpName(Int32 eqid, UInt32 ceid, Int32 order, byte[] rpname);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCeRpLink@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCeRpLink(Int32 eqid, ref ObdeLia.TCE_LIST list);




  
      /// <summary>
      /// Reserved CE slots mirror the EC, DV and SV ones: Int32 index, with ceid written back
      /// through its address by the getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetReservedCeid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetReservedCeid(Int32 eqid, Int32 index, UInt32 ceid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetReservedCeid@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetReservedCeid(Int32 eqid, Int32 index, ref UInt32 ceid);



      /// <summary>
      /// list gets a library-owned pointer. GemGetCeInfo and GemSetCeInfo below exchange a TCE_INFO
      /// by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeList(Int32 eqid, ref IntPtr list);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCeInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCeInfo(Int32 eqid, UInt32 ceid, ref ObdeLia.TCE_INFO info);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCeInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCeInfo(Int32 eqid, ref ObdeLia.TCE_INFO info);

     
   /*
     *
     *
     *   ALARM  함수
     * 
     *
     * 
     */



      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAlCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetAlCount(Int32 eqid);

    
      /// <summary>
      /// The alarm name is written into a byte[] with no size argument.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAlName@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetAlName(Int32 eqid, UInt32 alid, byte[] name);


      /// <summary>
      /// Enable state is read as the Int32 result and set through an Int32 on_off.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAlEnabled@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetAlEnabled(Int32 eqid, UInt32 alid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetAlEnabled@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetAlEnabled(Int32 eqid, UInt32 alid, Int32 on_off);

      /// <summary>
      /// Returns a Byte, so the marshaler reads only the low 8 bits of the native return register.
      /// Treat the result as a byte value, not as an Int32 status.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAlcd@8", CharSet = CharSet.Ansi)]
      public static extern Byte GemGetAlcd(Int32 eqid, UInt32 alid);
  
      /// <summary>
      /// altx is a caller-allocated byte[] filled in place with no length passed.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAltx@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetAltx(Int32 eqid, UInt32 alid, byte[] altx);


      /// <summary>
      /// GemGetAlCeOn and GemGetAlCeOff return a UInt32 value directly. There is no separate status
      /// output in either signature.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAlCeOn@8", CharSet = CharSet.Ansi)]
      public static extern UInt32 GemGetAlCeOn(Int32 eqid, UInt32 alid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAlCeOff@8", CharSet = CharSet.Ansi)]
      public static extern UInt32 GemGetAlCeOff(Int32 eqid, UInt32 alid);
  


      /// <summary>
      /// list is written with a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAlList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetAlList(Int32 eqid, ref IntPtr list);


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetAlInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetAlInfo(Int32 eqid, ref ObdeLia.TAL_INFO info);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAlInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetAlInfo(Int32 eqid, UInt32 alid, ref ObdeLia.TAL_INFO info);





   /*
     *
     *
     *   PROCESS PROGRAM  함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpCount(Int32 eqid);


      /// <summary>
      /// Allocation by ppid comes in byte[] and string forms on one export. index is written
      /// through its address and is the value the X variants below expect.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocPpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocPpInfo(Int32 eqid, byte[] ppid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocPpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocPpInfo(Int32 eqid, string ppid, ref Int32 index);


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPpInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPpInfo(Int32 eqid, ref ObdeLia.TPP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPpInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPpInfoX(Int32 eqid, Int32 index, ref ObdeLia.TPP_INFO pinfo);

      /// <summary>
      /// Read by identifier (byte[] or string) or, with GemGetPpInfoX, by index; pinfo is filled
      /// through its address in every case.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpInfo(Int32 eqid, byte[] ppid, ref ObdeLia.TPP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpInfo(Int32 eqid, string ppid, ref ObdeLia.TPP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpInfoX(Int32 eqid, Int32 index, ref ObdeLia.TPP_INFO pinfo);

      /// <summary>
      /// The parameter is spelled pppid here; it carries the same zero-terminated identifier as
      /// ppid elsewhere. byte[] callers append the 0 byte themselves.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelPpInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelPpInfo(Int32 eqid, byte[] pppid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelPpInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelPpInfo(Int32 eqid, string pppid);
      /// <summary>
      /// Deletes the entry at an Int32 index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelPpInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelPpInfoX(Int32 eqid, Int32 index);

      /// <summary>
      /// Writes the identifier at index into a caller-sized byte[]; no length is passed.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpId(Int32 eqid, Int32 index, byte[] ppid);
      /// <summary>
      /// Identifier in, index out through its address. Only a byte[] overload exists, so strings
      /// must be converted to zero-terminated ANSI bytes first.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpIdIndex(Int32 eqid, byte[] ppid, ref Int32 index);

      /// <summary>
      /// State is an Int32, set by identifier (byte[] or string) or by index through
      /// GemSetPpStateX.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPpState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPpState(Int32 eqid, byte[] ppid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPpState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPpState(Int32 eqid, string ppid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPpStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPpStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// State is written back through the address of state, with the Int32 return value kept
      /// separate.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpState(Int32 eqid, byte[] ppid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpState(Int32 eqid, string ppid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpStateX(Int32 eqid, Int32 index, ref Int32 state);

      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPpList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPpList(Int32 eqid, ref IntPtr list);

   /*
     *
     *
     *   Formatted PROCESS PROGRAM  함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppCount(Int32 eqid);


      /// <summary>
      /// FPP allocation mirrors PP: identifier in as byte[] or string, and index out through its
      /// address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocFppInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocFppInfo(Int32 eqid, byte[] ppid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocFppInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocFppInfo(Int32 eqid, string ppid, ref Int32 index);


      /// <summary>
      /// GemSetFppInfo takes only the struct; GemSetFppInfoX adds an index. TFPP_INFO is also the
      /// type sent by the Ext overloads of GemSendS7F23 and filled by GemSendS7F25.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetFppInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetFppInfo(Int32 eqid, ref ObdeLia.TFPP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetFppInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetFppInfoX(Int32 eqid, Int32 index, ref ObdeLia.TFPP_INFO pinfo);

      /// <summary>
      /// pinfo is filled in place, looked up by byte[] or string identifier, or by index in the X
      /// form.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppInfo(Int32 eqid, byte[] ppid, ref ObdeLia.TFPP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppInfo(Int32 eqid, string ppid, ref ObdeLia.TFPP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppInfoX(Int32 eqid, Int32 index, ref ObdeLia.TFPP_INFO pinfo);

      /// <summary>
      /// Deletion by identifier or index, as in the other tables.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelFppInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelFppInfo(Int32 eqid, byte[] ppid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelFppInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelFppInfo(Int32 eqid, string ppid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelFppInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelFppInfoX(Int32 eqid, Int32 index);

      /// <summary>
      /// The identifier at index is copied into a byte[] the caller sizes in advance.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppId(Int32 eqid, Int32 index, byte[] ppid);
      /// <summary>
      /// Reverse lookup with only a byte[] overload; a string must be encoded as ANSI with a
      /// trailing 0 first.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppIdIndex(Int32 eqid, byte[] ppid, ref Int32 index);

      /// <summary>
      /// Set state by byte[] or string identifier, or by index with GemSetFppStateX.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetFppState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetFppState(Int32 eqid, byte[] ppid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetFppState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetFppState(Int32 eqid, string ppid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetFppStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetFppStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// Unlike the setter, the getter has no string overload: callers pass a zero-terminated
      /// byte[] or use GemGetFppStateX with an index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppState(Int32 eqid, byte[] ppid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppStateX(Int32 eqid, Int32 index, ref Int32 state);

      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetFppList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetFppList(Int32 eqid, ref IntPtr list);



   /*
     *
     *
     *   ProcessRecipe(Recipe) 함수
     * 
     *
     * 
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpCount(Int32 eqid);


      /// <summary>
      /// Recipe allocation takes rcpid as byte[] or string and writes an index through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocRcpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocRcpInfo(Int32 eqid, byte[] rcpid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocRcpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocRcpInfo(Int32 eqid, string rcpid, ref Int32 index);


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRcpInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRcpInfo(Int32 eqid, ref ObdeLia.TRCP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRcpInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRcpInfoX(Int32 eqid, Int32 index, ref ObdeLia.TRCP_INFO pinfo);

      /// <summary>
      /// Lookup fills pinfo through its address, by identifier or by index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpInfo(Int32 eqid, byte[] rcpid, ref ObdeLia.TRCP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpInfo(Int32 eqid, string rcpid, ref ObdeLia.TRCP_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpInfoX(Int32 eqid, Int32 index, ref ObdeLia.TRCP_INFO pinfo);

      /// <summary>
      /// Deletion by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelRcpInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelRcpInfo(Int32 eqid, byte[] rcpid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelRcpInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelRcpInfo(Int32 eqid, string rcpid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelRcpInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelRcpInfoX(Int32 eqid, Int32 index);

      /// <summary>
      /// rcpid output goes into a caller-sized byte[] with no length passed.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpId(Int32 eqid, Int32 index, byte[] rcpid);
      /// <summary>
      /// Index out through its address; there is only a byte[] identifier overload.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpIdIndex(Int32 eqid, byte[] rcpid, ref Int32 index);

      /// <summary>
      /// State as Int32, set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRcpState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRcpState(Int32 eqid, byte[] rcpid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRcpState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRcpState(Int32 eqid, string rcpid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRcpStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRcpStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// State is read back through its address, by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpState(Int32 eqid, byte[] rcpid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpState(Int32 eqid, string rcpid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpStateX(Int32 eqid, Int32 index, ref Int32 state);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemRenameRcpId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemRenameRcpId(Int32 eqid, byte[] rcpid, byte[] new_rcpid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemRenameRcpId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemRenameRcpId(Int32 eqid, string rcpid, string new_rcpid);

      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRcpList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRcpList(Int32 eqid, ref IntPtr list);



    /*
     *  
     *
     *   SPOOLCONTROL 함수
     *
     *
     *
     */
     [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSpoolInfo@16", CharSet = CharSet.Ansi)]
     public static extern Int32 GemSetSpoolInfo(Int32 eqid, Int32 stream, Int32 f_count, Int32[] func_list);
     /// <summary>
     /// func_list is an Int32[], marshaled as a pointer to its first element and pinned. The getter
     /// receives no count, so the array must already hold as many entries as the library may write
     /// for that stream. GemSetSpoolInfo above passes f_count along with its own array.
     /// </summary>
     [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSpoolInfo@12", CharSet = CharSet.Ansi)]
     public static extern Int32 GemGetSpoolInfo(Int32 eqid, Int32 stream, Int32[] func_list);

     /// <summary>
     /// Set and get the whole spool table through one TSPOOL_INFO by address. The same struct type
     /// is sent by GemSendS2F43.
     /// </summary>
     [DllImport("dshgemlib.dll", EntryPoint = "_GemSetAllSpoolInfo@8", CharSet = CharSet.Ansi)]
     public static extern Int32 GemSetAllSpoolInfo(Int32 eqid, ref ObdeLia.TSPOOL_INFO ppinfo);
     [DllImport("dshgemlib.dll", EntryPoint = "_GemGetAllSpoolInfo@8", CharSet = CharSet.Ansi)]
     public static extern Int32 GemGetAllSpoolInfo(Int32 eqid, ref ObdeLia.TSPOOL_INFO ppinfo);

     /// <summary>
     /// GemResetSpoolInfo works on one stream; GemResetAllSpoolInfo takes only eqid.
     /// </summary>
     [DllImport("dshgemlib.dll", EntryPoint = "_GemResetSpoolInfo@8", CharSet = CharSet.Ansi)]
     public static extern Int32 GemResetSpoolInfo(Int32 eqid, Int32 stream);
     [DllImport("dshgemlib.dll", EntryPoint = "_GemResetAllSpoolInfo@4", CharSet = CharSet.Ansi)]
     public static extern Int32 GemResetAllSpoolInfo(Int32 eqid);



  


   /*
     *
     *
     *    CARREIR CONTROL 함수
     *
     *
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarCount(Int32 eqid);


      /// <summary>
      /// Carrier allocation takes carid as byte[] or string and writes the index through its
      /// address. Most later carrier calls come as a byte[]/string/X triple.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocCarInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocCarInfo(Int32 eqid, byte[] carid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocCarInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocCarInfo(Int32 eqid, string carid, ref Int32 index);


      /// <summary>
      /// TCAR_INFO is passed by address, alone or with an index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarInfo(Int32 eqid, ref ObdeLia.TCAR_INFO cinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarInfoX(Int32 eqid, Int32 index, ref ObdeLia.TCAR_INFO cinfo);

      /// <summary>
      /// Fills cinfo in place, selected by carid (byte[] or string) or by index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarInfo(Int32 eqid, byte[] carid, ref ObdeLia.TCAR_INFO cinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarInfo(Int32 eqid, string carid, ref ObdeLia.TCAR_INFO cinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarInfoX(Int32 eqid, Int32 index, ref ObdeLia.TCAR_INFO cinfo);

      /// <summary>
      /// Deletes by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelCarInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelCarInfo(Int32 eqid, byte[] carid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelCarInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelCarInfo(Int32 eqid, string carid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelCarInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelCarInfoX(Int32 eqid, Int32 index);

      /// <summary>
      /// Identifier output goes into a caller-sized byte[]; no length is passed.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarId(Int32 eqid, Int32 index, byte[] carid);
      /// <summary>
      /// Identifier in as byte[] only, index out through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarIdIndex(Int32 eqid, byte[] carid, ref Int32 index);

      /// <summary>
      /// Carrier state is an Int32 set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarState(Int32 eqid, byte[] carid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarState(Int32 eqid, string carid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// The getter writes state through its address, separate from the Int32 return value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarState(Int32 eqid, byte[] carid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarState(Int32 eqid, string carid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarStateX(Int32 eqid, Int32 index, ref Int32 state);

      /// <summary>
      /// ID status is another Int32 attribute with the same byte[]/string/X setters.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarIdStatus(Int32 eqid, byte[] carid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarIdStatus(Int32 eqid, string carid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarIdStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarIdStatusX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// ID status is read back through the address of state.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarIdStatus(Int32 eqid, byte[] carid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarIdStatus(Int32 eqid, string carid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarIdStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarIdStatusX(Int32 eqid, Int32 index, ref Int32 state);

      /// <summary>
      /// map_status is an Int32 attribute set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarMapStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarMapStatus(Int32 eqid, byte[] carid, Int32 map_status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarMapStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarMapStatus(Int32 eqid, string carid, Int32 map_status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarMapStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarMapStatusX(Int32 eqid, Int32 index, Int32 map_status);

      /// <summary>
      /// map_status is written back through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarMapStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarMapStatus(Int32 eqid, byte[] carid, ref Int32 map_status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarMapStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarMapStatus(Int32 eqid, string carid, ref Int32 map_status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarMapStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarMapStatusX(Int32 eqid, Int32 index, ref Int32 map_status);

      /// <summary>
      /// location is text: the string overload sends both arguments as zero-terminated ANSI copies,
      /// while byte[] callers supply the terminating 0 themselves. The X form pairs an index with a
      /// byte[] location.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarLocation@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarLocation(Int32 eqid, byte[] carid, byte[] location);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarLocation@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarLocation(Int32 eqid, string carid, string location);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarLocationX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarLocationX(Int32 eqid, Int32 index, byte[] location);

      /// <summary>
      /// The library writes the location into a caller-allocated location buffer with no length
      /// argument, so size it for the longest location plus its terminator.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarLocation@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarLocation(Int32 eqid, byte[] carid, byte[] location);
      /// <summary>
      /// carid goes in as a string, but location is an IntPtr to native memory the caller
      /// allocates. Read the result with Marshal.PtrToStringAnsi and then free the memory.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarLocation@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarLocation(Int32 eqid, string carid, IntPtr location);
      /// <summary>
      /// The index form writes location into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarLocationX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarLocationX(Int32 eqid, Int32 index, byte[] location);

      /// <summary>
      /// Access status is an Int32 attribute with the byte[]/string/X setter triple.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarAccessStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarAccessStatus(Int32 eqid, byte[] carid, Int32 acc_status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarAccessStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarAccessStatus(Int32 eqid, string carid, Int32 acc_status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarAccessStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarAccessStatusX(Int32 eqid, Int32 index, Int32 acc_status);

      /// <summary>
      /// Access status is read back through the address of acc_status.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarAccessStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarAccessStatus(Int32 eqid, byte[] carid, ref Int32 acc_status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarAccessStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarAccessStatus(Int32 eqid, string carid, ref Int32 acc_status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarAccessStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarAccessStatusX(Int32 eqid, Int32 index, ref Int32 acc_status);

      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarList(Int32 eqid, ref IntPtr list);

      /// <summary>
      /// TCACT_CONTENT is passed by address with carid as byte[] or string, or with an index in the
      /// X form. The same struct type is filled by the getters below.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarContent@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarContent(Int32 eqid, byte[] carid, ref ObdeLia.TCACT_CONTENT pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarContent@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarContent(Int32 eqid, string carid, ref ObdeLia.TCACT_CONTENT pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarContentX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarContentX(Int32 eqid, Int32 index, ref ObdeLia.TCACT_CONTENT pinfo);

      /// <summary>
      /// pinfo is filled in place; declare TCACT_CONTENT with the exact native layout, because the
      /// library writes through a bare pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarContent@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarContent(Int32 eqid, byte[] carid, ref ObdeLia.TCACT_CONTENT pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarContent@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarContent(Int32 eqid, string carid, ref ObdeLia.TCACT_CONTENT pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarContentX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarContentX(Int32 eqid, Int32 index, ref ObdeLia.TCACT_CONTENT pinfo);

      /// <summary>
      /// usage is text handled like location: string overloads get zero-terminated ANSI copies, and
      /// byte[] callers add the 0 byte.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarUsage@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarUsage(Int32 eqid, byte[] carid, byte[] usage);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarUsage@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarUsage(Int32 eqid, string carid, string usage);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarUsageX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarUsageX(Int32 eqid, Int32 index, byte[] usage);

      /// <summary>
      /// Usage output goes into a caller-sized byte[], or into caller-owned native memory through
      /// the IntPtr overload, which also takes carid as a string.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarUsage@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarUsage(Int32 eqid, byte[] carid, byte[] usage);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarUsage@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarUsage(Int32 eqid, string carid, IntPtr usage);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarUsageX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarUsageX(Int32 eqid, Int32 index, byte[] usage);

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarLotid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarLotid(Int32 eqid, byte[] carid, Int32 order, byte[] lotid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarLotid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarLotid(Int32 eqid, string carid, Int32 order, string lotid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarLotidX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarLotidX(Int32 eqid, Int32 index, Int32 order, byte[] lotid);

      /// <summary>
      /// The lot id at order is written into a caller buffer: a byte[], or native memory through
      /// IntPtr in the string overload.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarLotid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarLotid(Int32 eqid, byte[] carid, Int32 order, byte[] lotid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarLotid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarLotid(Int32 eqid, string carid, Int32 order, IntPtr lotid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarLotidX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarLotidX(Int32 eqid, Int32 index, Int32 order, byte[] lotid);

      /// <summary>
      /// Substrate identifiers on a carrier are set per order, with the same text rules as lotid.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSubstid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSubstid(Int32 eqid, byte[] carid, Int32 order, byte[] substid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSubstid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSubstid(Int32 eqid, string carid, Int32 order, string substid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSubstidX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSubstidX(Int32 eqid, Int32 index, Int32 order, byte[] substid);

      /// <summary>
      /// Reads one substid by order into a byte[] or caller-owned native memory.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSubstid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSubstid(Int32 eqid, byte[] carid, Int32 order, byte[] substid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSubstid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSubstid(Int32 eqid, string carid, Int32 order, IntPtr substid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSubstidX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSubstidX(Int32 eqid, Int32 index, Int32 order, byte[] substid);

      /// <summary>
      /// slotmap is an Int32 per order, set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSlotmap@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSlotmap(Int32 eqid, byte[] carid, Int32 order, Int32 slotmap);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSlotmap@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSlotmap(Int32 eqid, string carid, Int32 order, Int32 slotmap);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSlotmapX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSlotmapX(Int32 eqid, Int32 index, Int32 order, Int32 slotmap);

      /// <summary>
      /// The slotmap for an order comes back through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSlotmap@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSlotmap(Int32 eqid, byte[] carid, Int32 order, ref Int32 slotmap);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSlotmap@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSlotmap(Int32 eqid, string carid, Int32 order, ref Int32 slotmap);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSlotmapX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSlotmapX(Int32 eqid, Int32 index, Int32 order, ref Int32 slotmap);

      /// <summary>
      /// Slot count is an Int32 set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSlotCount@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSlotCount(Int32 eqid, byte[] carid, Int32 count);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSlotCount@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSlotCount(Int32 eqid, string carid, Int32 count);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarSlotCountX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarSlotCountX(Int32 eqid, Int32 index, Int32 count);

      /// <summary>
      /// The count is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSlotCount@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSlotCount(Int32 eqid, byte[] carid, ref Int32 count);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSlotCount@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSlotCount(Int32 eqid, string carid, ref Int32 count);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarSlotCountX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarSlotCountX(Int32 eqid, Int32 index, ref Int32 count);

      /// <summary>
      /// Capacity has only identifier-based setters and getters; there is no X variant taking an
      /// index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarCapacity@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarCapacity(Int32 eqid, byte[] carid, Int32 count);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCarCapacity@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCarCapacity(Int32 eqid, string carid, Int32 count);

      /// <summary>
      /// The capacity is written through the address of count.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarCapacity@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarCapacity(Int32 eqid, byte[] carid, ref Int32 count);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCarCapacity@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCarCapacity(Int32 eqid, string carid, ref Int32 count);

      /// <summary>
      /// Takes only eqid and returns a default capacity as the Int32 result.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetDefaultCarCapacity@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetDefaultCarCapacity(Int32 eqid);




   /*
     *
     *
     *    SUBSTRATE PROCESS CONTROL 함수
     *
     *
     *
     */




      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstCount(Int32 eqid);


      /// <summary>
      /// Substrate allocation takes substid as byte[] or string and returns the index through its
      /// address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocSubstInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocSubstInfo(Int32 eqid, byte[] substid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocSubstInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocSubstInfo(Int32 eqid, string substid, ref Int32 index);


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstInfo(Int32 eqid, ref ObdeLia.TSUBST_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstInfoX(Int32 eqid, Int32 index, ref ObdeLia.TSUBST_INFO pinfo);

      /// <summary>
      /// pinfo is filled in place, by identifier or by index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstInfo(Int32 eqid, byte[] substid, ref ObdeLia.TSUBST_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstInfo(Int32 eqid, string substid, ref ObdeLia.TSUBST_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstInfoX(Int32 eqid, Int32 index, ref ObdeLia.TSUBST_INFO pinfo);

      /// <summary>
      /// Deletes by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelSubstInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelSubstInfo(Int32 eqid, byte[] substid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelSubstInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelSubstInfo(Int32 eqid, string substid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelSubstInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelSubstInfoX(Int32 eqid, Int32 index);


      /// <summary>
      /// byte[] form of the export that has a StringBuilder overload below. With no length passed,
      /// the array must hold the identifier and its terminating 0 byte.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstId(Int32 eqid, Int32 index, byte[] substid);
      /// <summary>
      /// The StringBuilder must have room for the identifier and its terminating 0 byte.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstId(Int32 eqid, Int32 index, StringBuilder substid);


      /// <summary>
      /// Index lookup here also accepts a string, which the marshaler sends as zero-terminated
      /// ANSI.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstIdIndex(Int32 eqid, byte[] substid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstIdIndex(Int32 eqid, string substid, ref Int32 index);


      /// <summary>
      /// GemSetSubstInfoState is a distinct export from GemSetSubstState further down, and each has
      /// its own byte[]/string/X set.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstInfoState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstInfoState(Int32 eqid, byte[] substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstInfoState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstInfoState(Int32 eqid, string substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstInfoStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstInfoStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// State comes back through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstInfoState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstInfoState(Int32 eqid, byte[] substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstInfoState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstInfoState(Int32 eqid, string substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstInfoStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstInfoStateX(Int32 eqid, Int32 index, ref Int32 state);


      /// <summary>
      /// acqid stays a byte[] in all three setters, even when substid is a string, so its 0
      /// terminator is the caller's job.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstAcquiredId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstAcquiredId(Int32 eqid, byte[] substid, byte[] acqid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstAcquiredId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstAcquiredId(Int32 eqid, string substid, byte[] acqid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstAcquiredIdX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstAcquiredIdX(Int32 eqid, Int32 index, byte[] acqid);

      /// <summary>
      /// acqid is written into a caller-sized byte[] with no length argument.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstAcquiredId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstAcquiredId(Int32 eqid, byte[] substid, byte[] acqid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstAcquiredId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstAcquiredId(Int32 eqid, string substid, byte[] acqid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstAcquiredIdX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstAcquiredIdX(Int32 eqid, Int32 index, byte[] acqid);


      /// <summary>
      /// lotid is text; the string overload terminates both arguments itself.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLotId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLotId(Int32 eqid, byte[] substid, byte[] lotid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLotId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLotId(Int32 eqid, string substid, string lotid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLotIdX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLotIdX(Int32 eqid, Int32 index, byte[] lotid);

      /// <summary>
      /// The StringBuilder overload below receives lotid in a native ANSI buffer sized from its
      /// Capacity and copied back after the call. Set Capacity at least as large as the longest lot
      /// id before calling.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLotId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLotId(Int32 eqid, byte[] substid, byte[] lotid);
      /// <summary>
      /// A StringBuilder smaller than what the library writes lets it write past the native buffer;
      /// create it with an explicit capacity, for example new StringBuilder(256).
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLotId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLotId(Int32 eqid, string substid, StringBuilder lotid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLotIdX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLotIdX(Int32 eqid, Int32 index, byte[] lotid);


      /// <summary>
      /// Location text follows the same rules: string overloads are zero-terminated by the
      /// marshaler, and byte[] callers add the 0 themselves.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocId(Int32 eqid, byte[] substid, byte[] location);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocId(Int32 eqid, string substid, string location);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocIdX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocIdX(Int32 eqid, Int32 index, byte[] location);

      /// <summary>
      /// Output by byte[], by StringBuilder with enough Capacity, or by index into a byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocId(Int32 eqid, byte[] substid, byte[] location);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocId(Int32 eqid, string substid, StringBuilder location);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocIdX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocIdX(Int32 eqid, Int32 index, byte[] location);


      /// <summary>
      /// Source text is set by byte[], by string, or by index with byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstSource@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstSource(Int32 eqid, byte[] substid, byte[] source);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstSource@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstSource(Int32 eqid, string substid, string source);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstSourceX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstSourceX(Int32 eqid, Int32 index, byte[] source);

      /// <summary>
      /// The source comes back into a caller-sized buffer; the StringBuilder form's Capacity bounds
      /// what the library can safely write.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstSource@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstSource(Int32 eqid, byte[] substid, byte[] source);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstSource@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstSource(Int32 eqid, string substid, StringBuilder source);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstSourceX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstSourceX(Int32 eqid, Int32 index, byte[] source);


      /// <summary>
      /// Destination text follows the same overload pattern.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstDestination@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstDestination(Int32 eqid, byte[] substid, byte[] dest);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstDestination@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstDestination(Int32 eqid, string substid, string dest);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstDestinationX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstDestinationX(Int32 eqid, Int32 index, byte[] dest);

      /// <summary>
      /// The destination is read into a byte[] or a StringBuilder, each preallocated by the caller.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstDestination@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstDestination(Int32 eqid, byte[] substid, byte[] dest);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstDestination@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstDestination(Int32 eqid, string substid, StringBuilder dest);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstDestinationX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstDestinationX(Int32 eqid, Int32 index, byte[] dest);

      /// <summary>
      /// Batch location text is set through byte[], string or index forms.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstBatchLocId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstBatchLocId(Int32 eqid, byte[] substid, byte[] blocid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstBatchLocId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstBatchLocId(Int32 eqid, string substid, string blocid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstBatchLocIdX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstBatchLocIdX(Int32 eqid, Int32 index, byte[] blocid);

      /// <summary>
      /// Output into a byte[] or a StringBuilder; neither overload passes a length to the library.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstBatchLocId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstBatchLocId(Int32 eqid, byte[] substid, byte[] blocid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstBatchLocId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstBatchLocId(Int32 eqid, string substid, StringBuilder blocid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstBatchLocIdX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstBatchLocIdX(Int32 eqid, Int32 index, byte[] blocid);

      /// <summary>
      /// Position-in-batch text is set with the same three forms.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstPosInBatch@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstPosInBatch(Int32 eqid, byte[] substid, byte[] posid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstPosInBatch@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstPosInBatch(Int32 eqid, string substid, string posid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstPosInBatchX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstPosInBatchX(Int32 eqid, Int32 index, byte[] posid);

      /// <summary>
      /// Read back into a caller-sized buffer; StringBuilder Capacity must cover the result.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstPosInBatch@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstPosInBatch(Int32 eqid, byte[] substid, byte[] posid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstPosInBatch@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstPosInBatch(Int32 eqid, string substid, StringBuilder posid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstPosInBatchX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstPosInBatchX(Int32 eqid, Int32 index, byte[] posid);



      /// <summary>
      /// The substrate state is an Int32, set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstState(Int32 eqid, byte[] substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstState(Int32 eqid, string substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// State is written through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstState(Int32 eqid, byte[] substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstState(Int32 eqid, string substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstStateX(Int32 eqid, Int32 index, ref Int32 state);


      /// <summary>
      /// Material status is an Int32 attribute with the byte[]/string/X setters.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstMaterialStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstMaterialStatus(Int32 eqid, byte[] substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstMaterialStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstMaterialStatus(Int32 eqid, string substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstMaterialStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstMaterialStatusX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// Read back through the address of state.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstMaterialStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstMaterialStatus(Int32 eqid,byte[] substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstMaterialStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstMaterialStatus(Int32 eqid, string substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstMaterialStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstMaterialStatusX(Int32 eqid, Int32 index, ref Int32 state);


      /// <summary>
      /// Processing state is set as an Int32 by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstProcState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstProcState(Int32 eqid, byte[] substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstProcState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstProcState(Int32 eqid, string substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstProcStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstProcStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// Returned through the address of state.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstProcState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstProcState(Int32 eqid, byte[] substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstProcState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstProcState(Int32 eqid, string substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstProcStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstProcStateX(Int32 eqid, Int32 index, ref Int32 state);


      /// <summary>
      /// Location state is another Int32 attribute.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocState(Int32 eqid, byte[] substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocState(Int32 eqid, string substid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// Returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocState(Int32 eqid, byte[] substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocState(Int32 eqid, string substid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocStateX(Int32 eqid, Int32 index, ref Int32 state);

      /// <summary>
      /// ID status is set as an Int32 by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstIdStatus(Int32 eqid, byte[] substid, Int32 status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstIdStatus(Int32 eqid, string substid, Int32 status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstIdStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstIdStatusX(Int32 eqid, Int32 index, Int32 status);

      /// <summary>
      /// Returned through the address of status.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstIdStatus(Int32 eqid, byte[] substid, ref Int32 status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstIdStatus(Int32 eqid, string substid, ref Int32 status);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstIdStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstIdStatusX(Int32 eqid, Int32 index, ref Int32 status);



      /// <summary>
      /// Here usage is an Int32, unlike the carrier usage text earlier.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstUsage@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstUsage(Int32 eqid, byte[] substid, Int32 usage);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstUsage@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstUsage(Int32 eqid, string substid, Int32 usage);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstUsageX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstUsageX(Int32 eqid, Int32 index, Int32 usage);

      /// <summary>
      /// Returned through the address of usage.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstUsage@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstUsage(Int32 eqid, byte[] substid, ref Int32 usage);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstUsage@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstUsage(Int32 eqid, string substid, ref Int32 usage);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstUsageX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstUsageX(Int32 eqid, Int32 index, ref Int32 usage);


      /// <summary>
      /// stype is an Int32 set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstType@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstType(Int32 eqid, byte[] substid, Int32 stype);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstType@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstType(Int32 eqid, string substid, Int32 stype);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstTypeX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstTypeX(Int32 eqid, Int32 index, Int32 stype);

      /// <summary>
      /// Returned through the address of stype.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstType@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstType(Int32 eqid, byte[] substid, ref Int32 stype);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstType@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstType(Int32 eqid, string substid, ref Int32 stype);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstTypeX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstTypeX(Int32 eqid, Int32 index, ref Int32 stype);






      /// <summary>
      /// TSUBST_LOC_HIST is passed by address, by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocHistory@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocHistory(Int32 eqid, byte[] substid, ref ObdeLia.TSUBST_LOC_HIST hinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocHistory@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocHistory(Int32 eqid, string substid, ref ObdeLia.TSUBST_LOC_HIST hinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetSubstLocHistoryX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetSubstLocHistoryX(Int32 eqid, Int32 index, ref ObdeLia.TSUBST_LOC_HIST hinfo);

      /// <summary>
      /// hinfo is filled in place; the struct's managed layout must match what the library writes.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocHistory@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocHistory(Int32 eqid, byte[] substid, ref ObdeLia.TSUBST_LOC_HIST hinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocHistory@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocHistory(Int32 eqid, string substid, ref ObdeLia.TSUBST_LOC_HIST hinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstLocHistoryX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstLocHistoryX(Int32 eqid, Int32 index, ref ObdeLia.TSUBST_LOC_HIST hinfo);


      [DllImport("dshgemlib.dll", EntryPoint = "_GemAddSubstLocHistory@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAddSubstLocHistory(Int32 eqid, byte[] substid, byte[] loc, byte[] time_in, byte[] time_out);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAddSubstLocHistory@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAddSubstLocHistory(Int32 eqid, string substid, string loc, string time_in, string time_out);
      /// <summary>
      /// The index form keeps loc, time_in and time_out as byte[], so each still needs its own 0
      /// byte.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAddSubstLocHistoryX@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAddSubstLocHistoryX(Int32 eqid, Int32 index, byte[] loc, byte[] time_in, byte[] time_out);


      /// <summary>
      /// The number of history records comes back through the address of count.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstHistCount@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstHistCount(Int32 eqid, byte[] substid, ref Int32 count);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstHistCount@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstHistCount(Int32 eqid, string substid, ref Int32 count);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstHistCountX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstHistCountX(Int32 eqid, Int32 index, ref Int32 count);

      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSubstList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSubstList(Int32 eqid, ref IntPtr list);




   /*
     *
     *
     *    CONTROL JOB 함수
     *
     *
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjCount(Int32 eqid);


      /// <summary>
      /// Control job allocation takes cjid as byte[] or string and returns the index through its
      /// address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocCjInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocCjInfo(Int32 eqid, byte[] cjid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocCjInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocCjInfo(Int32 eqid, string cjid, ref Int32 index);


      /// <summary>
      /// TOBJ_INFO is passed by address; GemSendS14F9 and GemSendS14F11 send the same struct type.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCjInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCjInfo(Int32 eqid, ref ObdeLia.TOBJ_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCjInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCjInfoX(Int32 eqid, Int32 index, ref ObdeLia.TOBJ_INFO pinfo);

      /// <summary>
      /// pinfo is filled in place, by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjInfo(Int32 eqid, byte[] cjid, ref ObdeLia.TOBJ_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjInfo(Int32 eqid, string cjid, ref ObdeLia.TOBJ_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjInfoX(Int32 eqid, Int32 index, ref ObdeLia.TOBJ_INFO pinfo);

      /// <summary>
      /// Deletes by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelCjInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelCjInfo(Int32 eqid, byte[] cjid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelCjInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelCjInfo(Int32 eqid, string cjid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelCjInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelCjInfoX(Int32 eqid, Int32 index);

      /// <summary>
      /// The cjid at index is written into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjId(Int32 eqid, Int32 index, byte[] cjid);
      /// <summary>
      /// Index lookup accepts byte[] or string.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjIdIndex(Int32 eqid, byte[] cjid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjIdIndex(Int32 eqid, string cjid, ref Int32 index);

      /// <summary>
      /// Control job state as Int32, set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCjState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCjState(Int32 eqid, byte[] cjid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCjState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCjState(Int32 eqid, string cjid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetCjStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetCjStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// State is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjState(Int32 eqid, byte[] cjid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjState(Int32 eqid, string cjid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjStateX(Int32 eqid, Int32 index, ref Int32 state);


      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCjList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCjList(Int32 eqid, ref IntPtr list);







   /*
     *
     *
     *    PROCESS JOB 함수
     *
     *
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjCount@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjCount(Int32 eqid);


      /// <summary>
      /// Process job allocation takes prjid as byte[] or string and writes the index through its
      /// address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocPrjInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocPrjInfo(Int32 eqid, byte[] prjid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocPrjInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocPrjInfo(Int32 eqid, string prjid, ref Int32 index);


      /// <summary>
      /// TPRJ_INFO is passed by address; GemSendS16F11 sends the same type.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPrjInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPrjInfo(Int32 eqid, ref ObdeLia.TPRJ_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPrjInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPrjInfoX(Int32 eqid, Int32 index, ref ObdeLia.TPRJ_INFO pinfo);

      /// <summary>
      /// pinfo is filled in place, by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjInfo(Int32 eqid, byte[] prjid, ref ObdeLia.TPRJ_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjInfo(Int32 eqid, string prjid, ref ObdeLia.TPRJ_INFO pinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjInfoX(Int32 eqid, Int32 index, ref ObdeLia.TPRJ_INFO pinfo);

      /// <summary>
      /// Deletes by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelPrjInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelPrjInfo(Int32 eqid, byte[] prjid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelPrjInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelPrjInfo(Int32 eqid, string prjid);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelPrjInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelPrjInfoX(Int32 eqid, Int32 index);

      /// <summary>
      /// The prjid at index goes into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjId(Int32 eqid, Int32 index, byte[] prjid);
      /// <summary>
      /// Index lookup accepts byte[] or string.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjIdIndex(Int32 eqid, byte[] prjid, ref Int32 index);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjIdIndex(Int32 eqid, string prjid, ref Int32 index);

      /// <summary>
      /// Process job state as Int32, set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPrjState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPrjState(Int32 eqid, byte[] prjid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPrjState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPrjState(Int32 eqid, string prjid, Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPrjStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPrjStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// State is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjState(Int32 eqid, byte[] prjid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjState(Int32 eqid, string prjid, ref Int32 state);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjStateX(Int32 eqid, Int32 index, ref Int32 state);


      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPrjList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPrjList(Int32 eqid, ref IntPtr list);


    
   /*
     *
     *
     *       관리함수
     *
     * 
     *
     */



      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetCommDeviceStatus@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetCommDeviceStatus(Int32 device);


      /// <summary>
      /// Takes eqid and returns an Int32. GemGetCommDeviceStatus above takes a device value instead
      /// of an eqid.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEqCommDevice@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEqCommDevice(Int32 eqid);


      /// <summary>
      /// The export prefix is Eng rather than Gem, and the argument is a port number, not an eqid.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_EngGetCommPortStatus@4", CharSet = CharSet.Ansi)]
      public static extern Int32 EngGetCommPortStatus(Int32 port);


      /// <summary>
      /// Returns an Int32 for eqid with no output parameters.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetEqCommState@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetEqCommState(Int32 eqid);



      /// <summary>
      /// The callback delegate must stay reachable for as long as the library may call it. With the
      /// Ptr overload, upara is pointer-sized and can carry a GCHandle value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemEnable@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemEnable(Int32 eqid, ObdeLia.prilavel_api.CallbackDefault callback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemEnable@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemEnable(Int32 eqid, ObdeLia.prilavel_api.CallbackDefaultPtr callback, IntPtr upara);


      [DllImport("dshgemlib.dll", EntryPoint = "_GemCancelEnable@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCancelEnable(Int32 eqid);


      [DllImport("dshgemlib.dll", EntryPoint = "_GemDisable@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDisable(Int32 eqid, UInt32 ceid, ObdeLia.prilavel_api.CallbackDefault DisableCallback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDisable@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDisable(Int32 eqid, UInt32 ceid, ObdeLia.prilavel_api.CallbackDefaultPtr DisableCallback, IntPtr upara);





      [DllImport("dshgemlib.dll", EntryPoint = "_GemNotifyAlarm@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemNotifyAlarm(Int32 eqid, UInt32 alid, Int32 on_off, ObdeLia.prilavel_api.CallbackNotifyAlarm AlarmCallback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemNotifyAlarm@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemNotifyAlarm(Int32 eqid, UInt32 alid, Int32 on_off, ObdeLia.prilavel_api.CallbackNotifyAlarmPtr AlarmCallback, IntPtr upara);



      /// <summary>
      /// Two overloads on one export, differing in callback delegate type and in the type of upara.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemNotifyEvent@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemNotifyEvent(Int32 eqid, UInt32 ceid, ObdeLia.prilavel_api.CallbackNotifyEvent NEventCallback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemNotifyEvent@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemNotifyEvent(Int32 eqid, UInt32 ceid, ObdeLia.prilavel_api.CallbackNotifyEventPtr NEventCallback, IntPtr upara);

      /// <summary>
      /// A separate export from GemNotifyEvent, with the same argument shapes and a
      /// CallbackNotifyEvent delegate.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemNotifyAnEvent@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemNotifyAnEvent(Int32 eqid, UInt32 ceid, ObdeLia.prilavel_api.CallbackNotifyEvent PrilavelEndNotifyEvent, UInt32 upara);


      /// <summary>
      /// queue_flag is an Int32. The delegate is stored as a native function pointer, so keep it
      /// referenced for as long as the library may call it.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemRegSecsMsg@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemRegSecsMsg(Int32 eqid, Int32 stream, Int32 function, Int32 queue_flag, ObdeLia.prilavel_api.CallbackDefault Callback);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemRegSecsMsg@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemRegSecsMsg(Int32 eqid, Int32 stream, Int32 function, Int32 queue_flag, Int32 Callback);


      /// <summary>
      /// Takes only eqid and returns an Int32.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemCheckMsgQueueList@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemCheckMsgQueueList(Int32 eqid);



  /*
     *
     *
     *     S1 F3  
     *
     * 
     *
     */

     [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F3(Int32 eqid, ref UInt32 svid_list, Int32 count, ref ObdeLia.TV_VALUE_LIST val_list, ObdeLia.prilavel_api.CallbackS1F3 callback, UInt32 upara);
      /// <summary>
      /// Passing a UInt32[] sends a pointer to its first element, the same address the ref UInt32
      /// overload above gets from ref list[0]. count tells the library how many ids follow and must
      /// not exceed the array's length. val_list is passed by address so the library can fill it.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F3(Int32 eqid, UInt32[] svid_list, Int32 count, ref ObdeLia.TV_VALUE_LIST val_list, ObdeLia.prilavel_api.CallbackS1F3Ptr callback, IntPtr upara);
      /// <summary>
      /// Passes val_list as a raw pointer to memory the caller allocates, or to a struct it pinned,
      /// and reads back with Marshal.PtrToStructure.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F3(Int32 eqid, UInt32[] svid_list, Int32 count, IntPtr val_list, ObdeLia.prilavel_api.CallbackS1F3Ptr callback, IntPtr upara);



 /*
     *
     *
     *     S1 F11    
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F11@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F11(Int32 eqid, ref UInt32 svid_list, Int32 count, ref ObdeLia.TSV_NAME_LIST name_list, ObdeLia.prilavel_api.CallbackS1F11 callback, UInt32 upara);
      /// <summary>
      /// Same arrangement as S1F3: a UInt32[] of svids with count, and name_list passed by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F11@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F11(Int32 eqid, UInt32[] svid_list, Int32 count, ref ObdeLia.TSV_NAME_LIST name_list, ObdeLia.prilavel_api.CallbackS1F11Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr form of name_list, for a caller-managed native buffer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F11@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F11(Int32 eqid, UInt32[] svid_list, Int32 count, IntPtr name_list, ObdeLia.prilavel_api.CallbackS1F11Ptr callback, IntPtr upara);






  /*
     *
     *
     *     S2 F13   
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F13@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F13(Int32 eqid, ref UInt32 ecid_list, Int32 count, ref ObdeLia.TV_VALUE_LIST val_list, ObdeLia.prilavel_api.CallbackS2F13 callback, UInt32 upara);
      /// <summary>
      /// ecid_list is a pinned UInt32[] with count; val_list is passed by address for the library
      /// to fill.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F13@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F13(Int32 eqid, UInt32[] ecid_list, Int32 count, ref ObdeLia.TV_VALUE_LIST val_list, ObdeLia.prilavel_api.CallbackS2F13Ptr callback, IntPtr upara);
      /// <summary>
      /// val_list as a raw pointer the caller owns.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F13@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F13(Int32 eqid, UInt32[] ecid_list, Int32 count, IntPtr val_list, ObdeLia.prilavel_api.CallbackS2F13Ptr callback, IntPtr upara);




  /*
     *
     *
     *     S2 F15     
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F15(Int32 eqid, ref ObdeLia.TV_VALUE_LIST ecid_list, ref Int32 eac, ObdeLia.prilavel_api.CallbackS2F15 callback, UInt32 upara);
      /// <summary>
      /// eac is an Int32 written through its address. The IntPtr overload below passes a raw
      /// address instead, so the caller supplies at least 4 bytes of native memory.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F15(Int32 eqid, ref ObdeLia.TV_VALUE_LIST ecid_list, ref Int32 eac, ObdeLia.prilavel_api.CallbackS2F15Ptr callback, IntPtr upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F15(Int32 eqid, ref ObdeLia.TV_VALUE_LIST ecid_list, IntPtr eac, ObdeLia.prilavel_api.CallbackS2F15Ptr callback, IntPtr upara);





  /*
     *
     *
     *     S2 F29 
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F29@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F29(Int32 eqid, ref UInt32 ecid_list, Int32 count, ref ObdeLia.TEC_NAME_LIST name_list, ObdeLia.prilavel_api.CallbackS2F29 callback, UInt32 upara);
      /// <summary>
      /// ecid_list with count, and name_list filled through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F29@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F29(Int32 eqid, UInt32[] ecid_list, Int32 count, ref ObdeLia.TEC_NAME_LIST name_list, ObdeLia.prilavel_api.CallbackS2F29Ptr callback, IntPtr upara);
      /// <summary>
      /// name_list as a caller-owned native pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F29@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F29(Int32 eqid, UInt32[] ecid_list, Int32 count, IntPtr name_list, ObdeLia.prilavel_api.CallbackS2F29Ptr callback, IntPtr upara);


   /*
     *
     *
     *     S1 F15    
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F15@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F15(Int32 eqid, ref Int32 oflack, ObdeLia.prilavel_api.CallbackS1F15 callback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F15@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F15(Int32 eqid, ref Int32 oflack, ObdeLia.prilavel_api.CallbackS1F15Ptr callback, IntPtr upara);


  /*
     *
     *
     *     S1 F17     
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F17@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F17(Int32 eqid, ref Int32 onlack, ObdeLia.prilavel_api.CallbackS1F17 callback, UInt32 upara);
      /// <summary>
      /// onlack is returned through its address, as in S1F15.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS1F17@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS1F17(Int32 eqid, ref Int32 onlack, ObdeLia.prilavel_api.CallbackS1F17Ptr callback, IntPtr upara);



  /*
     *
     *
     *     S2 F17     
     *
     * 
     *
     */

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F17@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F17(Int32 eqid, byte[] ddata, ObdeLia.prilavel_api.CallbackDefault callback, UInt32 upara);







   /*
     *
     *
     *     S2 F23    
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F23(Int32 eqid, ref ObdeLia.TTRACE_INFO info, ref Int32 tiaack, ObdeLia.prilavel_api.CallbackS2F23 callback, UInt32 upara);
      /// <summary>
      /// info is passed by address, and tiaack is an Int32 output through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F23(Int32 eqid, ref ObdeLia.TTRACE_INFO info, ref Int32 tiaack, ObdeLia.prilavel_api.CallbackS2F23Ptr callback, IntPtr upara);






  /*
     *
     *
     *     S2 F31      
     *
     * 
     *
     */

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F31@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F31(Int32 eqid, byte[] datime, ref Int32 tiack, ObdeLia.prilavel_api.CallbackS2F31 callback, UInt32 upara);
      /// <summary>
      /// datime is sent as a zero-terminated ANSI string; the byte[] overload above needs its own 0
      /// terminator. tiack comes back through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F31@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F31(Int32 eqid, string datime, ref Int32 tiack, ObdeLia.prilavel_api.CallbackS2F31Ptr callback, IntPtr upara);



  /*
     *
     *
     *     S2 F33      
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F33@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F33(Int32 eqid, ref ObdeLia.TRP_LIST list, ref Int32 drack, ObdeLia.prilavel_api.CallbackS2F33 callback, UInt32 upara);
      /// <summary>
      /// TRP_LIST by address, with drack as an Int32 output.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F33@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F33(Int32 eqid, ref ObdeLia.TRP_LIST list, ref Int32 drack, ObdeLia.prilavel_api.CallbackS2F33Ptr callback, IntPtr upara);





  /*
     *
     *
     *     S2 F35       
     *
     * 
     *
     */

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F35@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F35(Int32 eqid, ref ObdeLia.TCE_LIST list, ref Int32 lrack, ObdeLia.prilavel_api.CallbackS2F35 callback, UInt32 upara);
      /// <summary>
      /// TCE_LIST by address, with lrack returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F35@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F35(Int32 eqid, ref ObdeLia.TCE_LIST list, ref Int32 lrack, ObdeLia.prilavel_api.CallbackS2F35Ptr callback, IntPtr upara);





  /*
     *
     *
     *     S2 F37        
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F37@28", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F37(Int32 eqid, ref UInt32 list, Int32 count, Int32 ceed, ref Int32 erack, ObdeLia.prilavel_api.CallbackS2F37 callback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F37@28", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F37(Int32 eqid, UInt32[] list, Int32 count, Int32 ceed, ref Int32 erack, ObdeLia.prilavel_api.CallbackS2F37Ptr callback, IntPtr upara);





  /*
     *
     *
     *     S2 F41         
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F41@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F41(Int32 eqid, ref ObdeLia.TRCMD_INFO info, ref ObdeLia.TRCMD_HERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS2F41 callback, UInt32 upara);
      /// <summary>
      /// erinfo is filled through its address; the IntPtr overload below lets the caller pass a
      /// native buffer it owns instead.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F41@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F41(Int32 eqid, ref ObdeLia.TRCMD_INFO info, ref ObdeLia.TRCMD_HERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS2F41Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo: 4 bytes on x86, so the same export applies.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F41@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F41(Int32 eqid, ref ObdeLia.TRCMD_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS2F41Ptr callback, IntPtr upara);




  /*
     *
     *
     *     S2 F43          
     *
     * 
     *
     */
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F43@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F43(Int32 eqid, ref ObdeLia.TSPOOL_INFO info, ref ObdeLia.TSPOOL_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS2F43 callback, UInt32 upara);
      /// <summary>
      /// TSPOOL_INFO is sent by address, and erinfo is written back through its address or through
      /// a caller-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F43@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F43(Int32 eqid, ref ObdeLia.TSPOOL_INFO info, ref ObdeLia.TSPOOL_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS2F43Ptr callback, IntPtr upara);
      /// <summary>
      /// Raw-pointer erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F43@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F43(Int32 eqid, ref ObdeLia.TSPOOL_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS2F43Ptr callback, IntPtr upara);




  /*
     *
     *
     *     S2 F45          
     *
     * 
     *
     */

     [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F45@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F45(Int32 eqid, ref ObdeLia.TLIMIT_LIST info, ref ObdeLia.TLIMIT_ERR_LIST erlist, ObdeLia.prilavel_api.CallbackS2F45 callback, UInt32 upara);
      /// <summary>
      /// TLIMIT_LIST by address, with errors in a TLIMIT_ERR_LIST by address or through a raw
      /// pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F45@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F45(Int32 eqid, ref ObdeLia.TLIMIT_LIST info, ref ObdeLia.TLIMIT_ERR_LIST erlist, ObdeLia.prilavel_api.CallbackS2F45Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erlist variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F45@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F45(Int32 eqid, ref ObdeLia.TLIMIT_LIST info, IntPtr erlist, ObdeLia.prilavel_api.CallbackS2F45Ptr callback, IntPtr upara);
      





  /*
     *
     *
     *     S2 F47         
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F47@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F47(Int32 eqid, ref UInt32 vid_list, Int32 count, ref ObdeLia.TLIMIT_RSP_LIST list, ObdeLia.prilavel_api.CallbackS2F47 callback, UInt32 upara);
      /// <summary>
      /// vid_list is a pinned UInt32[] with count, and list is filled through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F47@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F47(Int32 eqid, UInt32[] vid_list, Int32 count, ref ObdeLia.TLIMIT_RSP_LIST list, ObdeLia.prilavel_api.CallbackS2F47Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr list variant, for caller-managed memory.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F47@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F47(Int32 eqid, UInt32[] vid_list, Int32 count, IntPtr list, ObdeLia.prilavel_api.CallbackS2F47Ptr callback, IntPtr upara);





  /*
     *
     *
     *     S2 F49           
     *
     * 
     *
     */

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F49@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F49(Int32 eqid, ref ObdeLia.TERCMD_INFO info, ref ObdeLia.TERCMD_HERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS2F49 callback, UInt32 upara);
      /// <summary>
      /// TERCMD_INFO by address, and erinfo filled through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F49@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F49(Int32 eqid, ref ObdeLia.TERCMD_INFO info, ref ObdeLia.TERCMD_HERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS2F49Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS2F49@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS2F49(Int32 eqid, ref ObdeLia.TERCMD_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS2F49Ptr callback, IntPtr upara);




    
  /*
     *
     *
     *     S3 F17            
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F17@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F17(Int32 eqid, ref ObdeLia.TCACT_INFO info, ref ObdeLia.TCACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F17 callback, UInt32 upara);
      /// <summary>
      /// TCACT_INFO by address, with erinfo returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F17@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F17(Int32 eqid, ref ObdeLia.TCACT_INFO info, ref ObdeLia.TCACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F17Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant of S3F17.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F17@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F17(Int32 eqid, ref ObdeLia.TCACT_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS3F17Ptr callback, IntPtr upara);


      /// <summary>
      /// A separate export, _GemSendS3F17Pod@20, taking TPACT_INFO but reusing TCACT_ERR_INFO and
      /// the S3F17 callback types.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F17Pod@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F17Pod(Int32 eqid, ref ObdeLia.TPACT_INFO info, ref ObdeLia.TCACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F17 callback, UInt32 upara);
      /// <summary>
      /// Ptr variant of the Pod export.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F17Pod@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F17Pod(Int32 eqid, ref ObdeLia.TPACT_INFO info, ref ObdeLia.TCACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F17Ptr callback, IntPtr upara);


  /*
     *
     *
     *     S3 F23           
     *
     * 
     *
     */
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F23(Int32 eqid, ref ObdeLia.TPORTG_INFO info, ref ObdeLia.TCACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F23 callback, UInt32 upara);
      /// <summary>
      /// TPORTG_INFO by address, with errors in a TCACT_ERR_INFO.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F23(Int32 eqid, ref ObdeLia.TPORTG_INFO info, ref ObdeLia.TCACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F23Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F23(Int32 eqid, ref ObdeLia.TPORTG_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS3F23Ptr callback, IntPtr upara);


  /*
     *
     *
     *    S3 F25            
     *
     * 
     *
     */



      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F25@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F25(Int32 eqid, ref ObdeLia.TPORT_INFO info, ref ObdeLia.TCACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F25 callback, UInt32 upara);
      /// <summary>
      /// TPORT_INFO by address, with errors in a TCACT_ERR_INFO.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F25@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F25(Int32 eqid, ref ObdeLia.TPORT_INFO info, ref ObdeLia.TCACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F25Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F25@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F25(Int32 eqid, ref ObdeLia.TPORT_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS3F25Ptr callback, IntPtr upara);




  /*
     *
     *
     *    S3 F27             
     *
     * 
     *
     */



      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F27@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F27(Int32 eqid, ref ObdeLia.TACCESS_INFO info, ref ObdeLia.TACCESS_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F27 callback, UInt32 upara);
      /// <summary>
      /// TACCESS_INFO with its own TACCESS_ERR_INFO, both by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F27@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F27(Int32 eqid, ref ObdeLia.TACCESS_INFO info, ref ObdeLia.TACCESS_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F27Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F27@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F27(Int32 eqid, ref ObdeLia.TACCESS_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS3F27Ptr callback, IntPtr upara);




  /*
     *
     *
     *    S3 F35                 
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS3F35@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS3F35(Int32 eqid, ref ObdeLia.TS3F35_INFO info, ref ObdeLia.TS3F36_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS3F35 callback, UInt32 upara);




  /*
     *
     *
     *      S5 F3        
     *
     * 
     *
     */


     [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS5F3@28", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS5F3(Int32 eqid, UInt32 alid, Int32 aled, Int32 all_flag, ref Int32 ackc5, ObdeLia.prilavel_api.CallbackS5F3 callback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS5F3@28", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS5F3(Int32 eqid, UInt32 alid, Int32 aled, Int32 all_flag, ref Int32 ackc5, ObdeLia.prilavel_api.CallbackS5F3Ptr callback, IntPtr upara);




  /*
     *
     *
     *    S5 F5             
     *
     * 
     *
     */

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS5F5@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS5F5(Int32 eqid, ref UInt32 al_list, Int32 count, ref ObdeLia.TAL_S5F6_LIST list, ObdeLia.prilavel_api.CallbackS5F5 callback, UInt32 upara);
      /// <summary>
      /// The ref UInt32 overloads pass one address; use ref arr[0] when count is larger than 1.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS5F5@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS5F5(Int32 eqid, ref UInt32 al_list, Int32 count, ref ObdeLia.TAL_S5F6_LIST list, ObdeLia.prilavel_api.CallbackS5F5Ptr callback, IntPtr upara);
      /// <summary>
      /// UInt32[] form: the array is pinned and count must not exceed its length.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS5F5@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS5F5(Int32 eqid, UInt32[] al_list, Int32 count, ref ObdeLia.TAL_S5F6_LIST list, ObdeLia.prilavel_api.CallbackS5F5Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr list variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS5F5@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS5F5(Int32 eqid, UInt32[] al_list, Int32 count, IntPtr list, ObdeLia.prilavel_api.CallbackS5F5Ptr callback, IntPtr upara);





  /*
     *
     *
     *    S6 F15             
     *
     * 
     *
     */

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS6F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS6F15(Int32 eqid, UInt32 ceid, ref ObdeLia.TCE_CONTENT info, ObdeLia.prilavel_api.CallbackS6F15 callback, UInt32 upara);
      /// <summary>
      /// info is passed by address with ceid by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS6F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS6F15(Int32 eqid, UInt32 ceid, ref ObdeLia.TCE_CONTENT info, ObdeLia.prilavel_api.CallbackS6F15Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr info variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS6F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS6F15(Int32 eqid, UInt32 ceid, IntPtr info, ObdeLia.prilavel_api.CallbackS6F15Ptr callback, IntPtr upara);




  /*
     *
     *
     *    S6 F19            
     *
     * 
     *
     */



      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS6F19@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS6F19(Int32 eqid, UInt32 rpid, ref ObdeLia.TRP_CONTENT info, ObdeLia.prilavel_api.CallbackS6F19 callback, UInt32 upara);
      /// <summary>
      /// info is passed by address with rpid by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS6F19@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS6F19(Int32 eqid, UInt32 rpid, ref ObdeLia.TRP_CONTENT info, ObdeLia.prilavel_api.CallbackS6F19Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr info variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS6F19@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS6F19(Int32 eqid, UInt32 rpid, IntPtr info, ObdeLia.prilavel_api.CallbackS6F19Ptr callback, IntPtr upara);




  /*
     *
     *
     *    S6 F23                  
     *
     * 
     *
     */ 


    [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS6F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS6F23(Int32 eqid, Int32 rsdc, ref Int32 rsda, ObdeLia.prilavel_api.CallbackS6F23 callback, UInt32 upara);
      /// <summary>
      /// rsdc goes by value, and rsda is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS6F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS6F23(Int32 eqid, Int32 rsdc, ref Int32 rsda, ObdeLia.prilavel_api.CallbackS6F23Ptr callback, IntPtr upara);






  /*
     *
     *
     *    S7 F17                
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F17@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F17(Int32 eqid, byte[] ppid, Int32 count, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F17 callback, UInt32 upara);
      /// <summary>
      /// ppid is an array of pointers, each to a zero-terminated ANSI identifier the caller builds,
      /// for example with Marshal.StringToHGlobalAnsi, and frees with Marshal.FreeHGlobal after the
      /// call. count should equal the number of filled elements. The byte[] overload above passes a
      /// single buffer's address for the same parameter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F17@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F17(Int32 eqid, IntPtr[] ppid, Int32 count, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F17Ptr callback, IntPtr upara);




  /*
     *
     *
     *     S7 F19            
     *
     * 
     *
     */


     [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F19@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F19(Int32 eqid, ref ObdeLia.TPPID_LIST list, ObdeLia.prilavel_api.CallbackS7F19 callback, UInt32 upara);
      /// <summary>
      /// TPPID_LIST is passed by address and filled by the library.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F19@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F19(Int32 eqid, ref ObdeLia.TPPID_LIST list, ObdeLia.prilavel_api.CallbackS7F19Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr list variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F19@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F19(Int32 eqid, IntPtr list, ObdeLia.prilavel_api.CallbackS7F19Ptr callback, IntPtr upara);




  /*
     *
     *
     *      S7 F23           
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F23Ext@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F23(Int32 eqid, ref ObdeLia.TFPP_INFO info, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F23 callback, UInt32 upara);
      /// <summary>
      /// GemSendS7F23 has six overloads across two exports. The TFPP_INFO forms bind
      /// _GemSendS7F23Ext@20, and the string and byte[] forms bind _GemSendS7F23@20. Both take five
      /// 4-byte arguments but are different native functions, so the C# type of the second argument
      /// decides which one runs.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F23(Int32 eqid, string ppid, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F23 callback, UInt32 upara);
      /// <summary>
      /// byte[] ppid must end with a 0 byte, matching what the string overload sends.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F23(Int32 eqid, byte[] ppid, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F23 callback, IntPtr upara);
      /// <summary>
      /// Ext export with the Ptr callback; info is passed by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F23Ext@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F23(Int32 eqid, ref ObdeLia.TFPP_INFO info, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F23Ptr callback, IntPtr upara);
      /// <summary>
      /// The string form is sent as zero-terminated ANSI, and ackc7 comes back through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F23(Int32 eqid, string ppid, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F23Ptr callback, UInt32 upara);
      /// <summary>
      /// byte[] ppid with the Ptr callback.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F23@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F23(Int32 eqid, byte[] ppid, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F23Ptr callback, IntPtr upara);




  /*
     *
     *
     *      S7 F25               
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F25@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F25(Int32 eqid, string ppid, ref ObdeLia.TFPP_INFO ppinfo, ObdeLia.prilavel_api.CallbackS7F25 callback, UInt32 upara);
      /// <summary>
      /// ppinfo is filled through its address; the byte[] ppid must carry its own terminator.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F25@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F25(Int32 eqid, byte[] ppid, ref ObdeLia.TFPP_INFO ppinfo, ObdeLia.prilavel_api.CallbackS7F25 callback, UInt32 upara);
      /// <summary>
      /// IntPtr ppinfo: the caller supplies and frees native memory large enough for the struct.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F25@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F25(Int32 eqid, string ppid, IntPtr ppinfo, ObdeLia.prilavel_api.CallbackS7F25Ptr callback, IntPtr upara);
      /// <summary>
      /// Ptr callback with a TFPP_INFO by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F25@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F25(Int32 eqid, string ppid, ref ObdeLia.TFPP_INFO ppinfo, ObdeLia.prilavel_api.CallbackS7F25Ptr callback, IntPtr upara);
      /// <summary>
      /// byte[] ppid with the Ptr callback.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F25@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F25(Int32 eqid, byte[] ppid, ref ObdeLia.TFPP_INFO ppinfo, ObdeLia.prilavel_api.CallbackS7F25Ptr callback, IntPtr upara);




  /*
     *
     *
     *    S7 F1                 
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F1@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F1(Int32 eqid, byte[] ppid, UInt32 length, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F1 callback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F1@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F1(Int32 eqid, string ppid, UInt32 length, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F1Ptr callback, IntPtr upara);



  /*
     *
     *
     *    S7 F3                 
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F3@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F3(Int32 eqid, byte[] ppid, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F3 callback, UInt32 upara);
      /// <summary>
      /// A string ppid is sent as zero-terminated ANSI, and ackc7 comes back through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F3@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F3(Int32 eqid, string ppid, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F3Ptr callback, IntPtr upara);
      /// <summary>
      /// Binds a separate export, _GemSendS7F3_Ext@20, taking a TPP_INFO by address instead of a
      /// ppid.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F3_Ext@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F3(Int32 eqid, ref ObdeLia.TPP_INFO info, ref Int32 ackc7, ObdeLia.prilavel_api.CallbackS7F3Ptr callback, IntPtr upara);






  /*
     *
     *
     *     S7 F5              
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F5@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F5(Int32 eqid, byte[] ppid, ref ObdeLia.TPP_INFO ppinfo, ObdeLia.prilavel_api.CallbackS7F5 callback, UInt32 upara);
      /// <summary>
      /// The string ppid goes out as ANSI, and ppinfo is filled through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F5@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F5(Int32 eqid, string ppid, ref ObdeLia.TPP_INFO ppinfo, ObdeLia.prilavel_api.CallbackS7F5Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr ppinfo variant, for caller-owned memory.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F5@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F5(Int32 eqid, string ppid, IntPtr ppinfo, ObdeLia.prilavel_api.CallbackS7F5Ptr callback, IntPtr upara);



  /*
     *
     *
     *     S7 F27              
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F27@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F27(Int32 eqid, ref ObdeLia.TPP_PVS_LIST list, ObdeLia.prilavel_api.CallbackS7F27 callback, UInt32 upara);
      /// <summary>
      /// TPP_PVS_LIST is passed by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F27@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F27(Int32 eqid, ref ObdeLia.TPP_PVS_LIST list, ObdeLia.prilavel_api.CallbackS7F27Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr list variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F27@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F27(Int32 eqid, IntPtr list, ObdeLia.prilavel_api.CallbackS7F27Ptr callback, IntPtr upara);




  /*
     *
     *
     *      S7 F29               
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F29@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F29(Int32 eqid, UInt32 length, ref Int32 ppgnt, ObdeLia.prilavel_api.CallbackS7F29 callback, UInt32 upara);
      /// <summary>
      /// length is a UInt32 value, and ppgnt is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS7F29@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS7F29(Int32 eqid, UInt32 length, ref Int32 ppgnt, ObdeLia.prilavel_api.CallbackS7F29Ptr callback, IntPtr upara);




  /*
     *
     *
     *       S10 F1                 
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemTerminalText@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemTerminalText(Int32 eqid, Int32 tid, byte[] text, ObdeLia.prilavel_api.CallbackDefault TerminalCallback, UInt32 upara);
      /// <summary>
      /// text is a byte[] with no length argument, so it must end with a 0 byte. Both overloads use
      /// the CallbackDefault delegate; they differ only in the type of upara.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemTerminalText@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemTerminalText(Int32 eqid, Int32 tid, byte[] text, ObdeLia.prilavel_api.CallbackDefault TerminalCallback, IntPtr upara);




  /*
     *
     *
     *       Send S10 F1                     
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS10F1@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS10F1(Int32 eqid, Int32 tid, byte[] text, ref Int32 ackc10, ObdeLia.prilavel_api.CallbackS10F1 TerminalCallback, UInt32 upara);
      /// <summary>
      /// The string text is sent as zero-terminated ANSI, and ackc10 comes back through its
      /// address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS10F1@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS10F1(Int32 eqid, Int32 tid, string text, ref Int32 ackc10, ObdeLia.prilavel_api.CallbackS10F1Ptr TerminalCallback, IntPtr upara);





  /*
     *
     *
     *       S10 F3             
     *
     * 
     *
     */

     [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS10F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS10F3(Int32 eqid, Int32 tid, byte[] text, ref Int32 ackc10, ObdeLia.prilavel_api.CallbackS10F3 callback, UInt32 upara);
      /// <summary>
      /// Same shape as GemSendS10F1, with its own callback types.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS10F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS10F3(Int32 eqid, Int32 tid, string text, ref Int32 ackc10, ObdeLia.prilavel_api.CallbackS10F3Ptr callback, IntPtr upara);


      

  /*
     *
     *
     *       S10 F5         
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS10F5@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS10F5(Int32 eqid, ref ObdeLia.TTERMTEXT_INFO info, ref Int32 ackc10, ObdeLia.prilavel_api.CallbackS10F5 callback, UInt32 upara);
      /// <summary>
      /// TTERMTEXT_INFO is passed by address, and ackc10 is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS10F5@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS10F5(Int32 eqid, ref ObdeLia.TTERMTEXT_INFO info, ref Int32 ackc10, ObdeLia.prilavel_api.CallbackS10F5Ptr callback, IntPtr upara);





   /*
     *
     *
     *       S14 F9            
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F9@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F9(Int32 eqid, ref ObdeLia.TOBJ_INFO info, ref ObdeLia.TOBJ_S14_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS14F9 callback, UInt32 upara);
      /// <summary>
      /// TOBJ_INFO by address, and TOBJ_S14_ERR_INFO filled in place.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F9@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F9(Int32 eqid, ref ObdeLia.TOBJ_INFO info, ref ObdeLia.TOBJ_S14_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS14F9Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F9@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F9(Int32 eqid, ref ObdeLia.TOBJ_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS14F9Ptr callback, IntPtr upara);




  /*
     *
     *
     *        S14 F11             
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F11@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F11(Int32 eqid, ref ObdeLia.TOBJ_INFO info, ref ObdeLia.TOBJ_S14_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS14F11 callback, UInt32 upara);
      /// <summary>
      /// S14F11 shares the struct types of S14F9.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F11@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F11(Int32 eqid, ref ObdeLia.TOBJ_INFO info, ref ObdeLia.TOBJ_S14_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS14F11Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F11@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F11(Int32 eqid, ref ObdeLia.TOBJ_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS14F11Ptr callback, IntPtr upara);





  /*
     *
     *
     *        S14 F19          
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F19@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F19(Int32 eqid, ref ObdeLia.TS14F19_INFO info, ref ObdeLia.TS14F20_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS14F19 callback, UInt32 upara);
      /// <summary>
      /// TS14F19_INFO with TS14F20_ERR_INFO, both by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F19@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F19(Int32 eqid, ref ObdeLia.TS14F19_INFO info, ref ObdeLia.TS14F20_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS14F19Ptr callback, IntPtr upara);
      /// <summary>
      /// A separate export, _GemSendS14F19_Rtc@20, with TRACT_INFO and TRACT_ERR_INFO and its own
      /// callback types.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F19_Rtc@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F19_Rtc(Int32 eqid, ref ObdeLia.TRACT_INFO info, ref ObdeLia.TRACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS14F19_Rtc callback, UInt32 upara);
      /// <summary>
      /// Ptr variant of the Rtc export.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F19_Rtc@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F19_Rtc(Int32 eqid, ref ObdeLia.TRACT_INFO info, ref ObdeLia.TRACT_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS14F19_RtcPtr callback, IntPtr upara);





  /*
     *
     *
     *        S14 F21             
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F21@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F21(Int32 eqid, ref ObdeLia.TS14F21_INFO info, ref Int32 dataack, ObdeLia.prilavel_api.CallbackS14F21 callback, UInt32 upara);
      /// <summary>
      /// info is passed by address, and dataack is an Int32 output.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS14F21@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS14F21(Int32 eqid, ref ObdeLia.TS14F21_INFO info, ref Int32 dataack, ObdeLia.prilavel_api.CallbackS14F21Ptr callback, IntPtr upara);




  /*
     *
     *
     *    S15 F13         
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F13@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F13(Int32 eqid, ref ObdeLia.TRCP_INFO info, Int32 updt_flag, ref ObdeLia.TRCP_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F13 callback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F13@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F13(Int32 eqid, ref ObdeLia.TRCP_INFO info, Int32 updt_flag, ref ObdeLia.TRCP_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F13Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F13@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F13(Int32 eqid, ref ObdeLia.TRCP_INFO info, Int32 updt_flag, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS15F13Ptr callback, IntPtr upara);






  /*
     *
     *
     *        S15 F3             
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F3(Int32 eqid, byte[] rmnsspec, Int32 rmnscmd, ref ObdeLia.TRCP_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F3 callback, UInt32 upara);
      /// <summary>
      /// rmnsspec is sent as ANSI text, and rmnscmd is an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F3(Int32 eqid, string rmnsspec, Int32 rmnscmd, ref ObdeLia.TRCP_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F3Ptr callback, IntPtr upara);
      /// <summary>
      /// string rmnsspec with a raw erinfo pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F3(Int32 eqid, string rmnsspec, Int32 rmnscmd, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS15F3Ptr callback, IntPtr upara);
      /// <summary>
      /// byte[] rmnsspec with the Ptr callback; the array must be zero-terminated.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F3(Int32 eqid, byte[] rmnsspec, Int32 rmnscmd, ref ObdeLia.TRCP_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F3Ptr callback, IntPtr upara);
      /// <summary>
      /// byte[] rmnsspec with a raw erinfo pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F3@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F3(Int32 eqid, byte[] rmnsspec, Int32 rmnscmd, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS15F3Ptr callback, IntPtr upara);



  /*
     *
     *
     *        S15 F5             
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F5@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F5(Int32 eqid, byte[] rmnsspec, byte[] rmnewns, ref ObdeLia.TRCP_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F5 callback, UInt32 upara);
      /// <summary>
      /// Two text arguments, sent as zero-terminated ANSI copies.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F5@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F5(Int32 eqid, string rmnsspec, string rmnewns, ref ObdeLia.TRCP_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F5Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F5@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F5(Int32 eqid, string rmnsspec, string rmnewns, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS15F5Ptr callback, IntPtr upara);






   /*
     *
     *
     *         S15 F7             
     *
     * 
     *
     */

     [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F7@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F7(Int32 eqid, byte[] objspec, ref ObdeLia.TRCP_S15F8_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F7 callback, UInt32 upara);
      /// <summary>
      /// objspec is sent as ANSI, and TRCP_S15F8_INFO is filled through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F7@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F7(Int32 eqid, string objspec, ref ObdeLia.TRCP_S15F8_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F7Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F7@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F7(Int32 eqid, string objspec, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS15F7Ptr callback, IntPtr upara);



  /*
     *
     *
     *        S15 F9             
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F9@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F9(Int32 eqid, byte[] rcpspec, ref ObdeLia.TRCP_S15F10_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F9 callback, UInt32 upara);
      /// <summary>
      /// rcpspec is sent as ANSI, and TRCP_S15F10_INFO is filled through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F9@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F9(Int32 eqid, string rcpspec, ref ObdeLia.TRCP_S15F10_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F9Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F9@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F9(Int32 eqid, string rcpspec, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS15F9Ptr callback, IntPtr upara);




  /*
     *
     *
     *       S15 F17         
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F17@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F17(Int32 eqid, byte[] rcpspec, Int32 rcpseccode, ref ObdeLia.TRCP_S15F18_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F17 callback, UInt32 upara);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F17@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F17(Int32 eqid, string rcpspec, Int32 rcpseccode, ref ObdeLia.TRCP_S15F18_INFO erinfo, ObdeLia.prilavel_api.CallbackS15F17Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS15F17@24", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS15F17(Int32 eqid, string rcpspec, Int32 rcpseccode, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS15F17Ptr callback, IntPtr upara);




  /*
     *
     *
     *        S16 F5            
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F5@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F5(Int32 eqid, ref ObdeLia.TPRJ_CMD_INFO info, ref ObdeLia.TPRJ_CMD_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F5 callback, UInt32 upara);
      /// <summary>
      /// TPRJ_CMD_INFO by address, with errors in TPRJ_CMD_ERR_INFO.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F5@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F5(Int32 eqid, ref ObdeLia.TPRJ_CMD_INFO info, ref ObdeLia.TPRJ_CMD_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F5Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F5@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F5(Int32 eqid, ref ObdeLia.TPRJ_CMD_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS16F5Ptr callback, IntPtr upara);




  /*
     *
     *
     *       S16 F11           
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F11@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F11(Int32 eqid, ref ObdeLia.TPRJ_INFO info, ref ObdeLia.TPRJ_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F11 callback, UInt32 upara);
      /// <summary>
      /// TPRJ_INFO by address, with errors in TPRJ_ERR_INFO.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F11@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F11(Int32 eqid, ref ObdeLia.TPRJ_INFO info, ref ObdeLia.TPRJ_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F11Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F11@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F11(Int32 eqid, ref ObdeLia.TPRJ_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS16F11Ptr callback, IntPtr upara);



  /*
     *
     *
     *       S16 F15             
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F15(Int32 eqid, ref ObdeLia.TPRJ_LIST list, ref ObdeLia.TPRJ_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F15 callback, UInt32 upara);
      /// <summary>
      /// TPRJ_LIST by address, with errors in TPRJ_ERR_INFO.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F15(Int32 eqid, ref ObdeLia.TPRJ_LIST list, ref ObdeLia.TPRJ_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F15Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F15@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F15(Int32 eqid, ref ObdeLia.TPRJ_LIST list, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS16F15Ptr callback, IntPtr upara);



  /*
     *
     *
     *        S16 F17             
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F17@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F17(Int32 eqid, ref ObdeLia.TPRJ_DEQ_INFO info, ref ObdeLia.TPRJ_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F17 callback, UInt32 upara);
      /// <summary>
      /// TPRJ_DEQ_INFO by address, with errors in TPRJ_ERR_INFO.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F17@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F17(Int32 eqid, ref ObdeLia.TPRJ_DEQ_INFO info, ref ObdeLia.TPRJ_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F17Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F17@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F17(Int32 eqid, ref ObdeLia.TPRJ_DEQ_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS16F17Ptr callback, IntPtr upara);





  /*
     *
     *
     *       S16 F19             
     *
     * 
     *
     */

      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F19@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F19(Int32 eqid, ref ObdeLia.TPRJ_STATE_LIST list, ObdeLia.prilavel_api.CallbackS16F19 callback, UInt32 upara);
      /// <summary>
      /// TPRJ_STATE_LIST is passed by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F19@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F19(Int32 eqid, ref ObdeLia.TPRJ_STATE_LIST list, ObdeLia.prilavel_api.CallbackS16F19Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr list variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F19@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F19(Int32 eqid, IntPtr list, ObdeLia.prilavel_api.CallbackS16F19Ptr callback, IntPtr upara);




  /*
     *
     *
     *      S16 F21              
     *
     * 
     *
     */


      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F21@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F21(Int32 eqid, ref Int32 prjobspace, ObdeLia.prilavel_api.CallbackS16F21 callback, UInt32 upara);
      /// <summary>
      /// prjobspace is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F21@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F21(Int32 eqid, ref Int32 prjobspace, ObdeLia.prilavel_api.CallbackS16F21Ptr callback, IntPtr upara);




  /*
     *
     *
     *      S16 F27             
     *
     * 
     *
     */

     [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F27@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F27(Int32 eqid, ref ObdeLia.TCJ_CMD_INFO info, ref ObdeLia.TCJ_CMD_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F27 callback, UInt32 upara);
      /// <summary>
      /// TCJ_CMD_INFO by address, with errors in TCJ_CMD_ERR_INFO.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F27@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F27(Int32 eqid, ref ObdeLia.TCJ_CMD_INFO info, ref ObdeLia.TCJ_CMD_ERR_INFO erinfo, ObdeLia.prilavel_api.CallbackS16F27Ptr callback, IntPtr upara);
      /// <summary>
      /// IntPtr erinfo variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSendS16F27@20", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSendS16F27(Int32 eqid, ref ObdeLia.TCJ_CMD_INFO info, IntPtr erinfo, ObdeLia.prilavel_api.CallbackS16F27Ptr callback, IntPtr upara);

      /// <summary>
      /// Takes stream and function as Int32 values, with no callback, unlike GemRegSecsMsg.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemRegMsgFunc@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemRegMsgFunc(Int32 eqid, Int32 stream, Int32 function);

      /// <summary>
      /// msg is filled through its address with a TMSG_QUEUE_INFO.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSecsMsgReq@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSecsMsgReq(Int32 eqid, ref ObdeLia.TMSG_QUEUE_INFO msg);

      /// <summary>
      /// Two overloads on one void export, differing only in whether evt is UInt32 or IntPtr; both
      /// are 4 bytes on x86.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemInitSecsMsgReq@12", CharSet = CharSet.Ansi)]
      public static extern void GemInitSecsMsgReq(Int32 eqid, Int32 count, UInt32 evt);
      /// <summary>
      /// IntPtr evt variant.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemInitSecsMsgReq@12", CharSet = CharSet.Ansi)]
      public static extern void GemInitSecsMsgReq(Int32 eqid, Int32 count, IntPtr evt);




  /*
     *
     *
     *   RTC (RECIPE TO CARRIER MAPPING)  함수
     *
     *
     *
     */




      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocRtcInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocRtcInfo(Int32 eqid, byte[] rtcid, ref Int32 index);


      /// <summary>
      /// TRTC_INFO is passed by address, alone or with an index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcInfo(Int32 eqid, ref ObdeLia.TRTC_INFO cinfo);
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcInfoX(Int32 eqid, Int32 index, ref ObdeLia.TRTC_INFO cinfo);

      /// <summary>
      /// cinfo is filled in place, by rtcid or by index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcInfo(Int32 eqid, byte[] rtcid, ref ObdeLia.TRTC_INFO cinfo);
      /// <summary>
      /// Index form of the getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcInfoX(Int32 eqid, Int32 index, ref ObdeLia.TRTC_INFO cinfo);

      /// <summary>
      /// The RTC block has only byte[] identifiers, so strings must be converted to zero-terminated
      /// ANSI bytes first.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelRtcInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelRtcInfo(Int32 eqid, byte[] rtcid);
      /// <summary>
      /// Deletes by index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelRtcInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelRtcInfoX(Int32 eqid, Int32 index);

      /// <summary>
      /// The rtcid at index is written into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcId(Int32 eqid, Int32 index, byte[] rtcid);
      /// <summary>
      /// Index out through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcIdIndex(Int32 eqid, byte[] rtcid, ref Int32 index);

      /// <summary>
      /// State as Int32, set by identifier or index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcState(Int32 eqid, byte[] rtcid, Int32 state);
      /// <summary>
      /// Index form of the state setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// State is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcState(Int32 eqid, byte[] rtcid, ref Int32 state);
      /// <summary>
      /// Index form of the state getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcStateX(Int32 eqid, Int32 index, ref Int32 state);

      /// <summary>
      /// expo_count is an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcExpoCount@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcExpoCount(Int32 eqid, byte[] rtcid, Int32 expo_count);
      /// <summary>
      /// Index form of the expo_count setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcExpoCountX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcExpoCountX(Int32 eqid, Int32 index, Int32 expo_count);

      /// <summary>
      /// expo_count is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcExpoCount@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcExpoCount(Int32 eqid, byte[] rtcid, ref Int32 expo_count);
      /// <summary>
      /// Index form of the expo_count getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcExpoCountX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcExpoCountX(Int32 eqid, Int32 index, ref Int32 expo_count);

      /// <summary>
      /// q_time is an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcQualifyTime@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcQualifyTime(Int32 eqid, byte[] rtcid, Int32 q_time);
      /// <summary>
      /// Index form of the q_time setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcQualifyTimeX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcQualifyTimeX(Int32 eqid, Int32 index, Int32 q_time);

      /// <summary>
      /// q_time is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcQualifyTime@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcQualifyTime(Int32 eqid, byte[] rtcid, ref Int32 q_time);
      /// <summary>
      /// Index form of the q_time getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcQualifyTimeX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcQualifyTimeX(Int32 eqid, Int32 index, ref Int32 q_time);

      /// <summary>
      /// ID status as Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcIdStatus(Int32 eqid, byte[] rtcid, Int32 state);
      /// <summary>
      /// Index form of the ID status setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcIdStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcIdStatusX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// ID status is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcIdStatus(Int32 eqid, byte[] rtcid, ref Int32 state);
      /// <summary>
      /// Index form of the ID status getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcIdStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcIdStatusX(Int32 eqid, Int32 index, ref Int32 state);

      /// <summary>
      /// alloc_status is an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcAllocStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcAllocStatus(Int32 eqid, byte[] rtcid, Int32 alloc_status);
      /// <summary>
      /// Index form of the alloc_status setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcAllocStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcAllocStatusX(Int32 eqid, Int32 index, Int32 alloc_status);

      /// <summary>
      /// alloc_status is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcAllocStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcAllocStatus(Int32 eqid, byte[] rtcid, ref Int32 alloc_status);
      /// <summary>
      /// Index form of the alloc_status getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcAllocStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcAllocStatusX(Int32 eqid, Int32 index, ref Int32 alloc_status);

      /// <summary>
      /// location is a zero-terminated byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcLocation@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcLocation(Int32 eqid, byte[] rtcid, byte[] location);
      /// <summary>
      /// Index form of the location setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcLocationX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcLocationX(Int32 eqid, Int32 index, byte[] location);

      /// <summary>
      /// The location is written into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcLocation@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcLocation(Int32 eqid, byte[] rtcid, byte[] location);
      /// <summary>
      /// Index form of the location getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcLocationX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcLocationX(Int32 eqid, Int32 index, byte[] location);



      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcList(Int32 eqid, ref IntPtr list);

      /// <summary>
      /// type is a zero-terminated byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcType@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcType(Int32 eqid, byte[] rtcid, byte[] type);
      /// <summary>
      /// Index form of the type setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetRtcTypeX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetRtcTypeX(Int32 eqid, Int32 index, byte[] type);

      /// <summary>
      /// The type is written into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcType@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcType(Int32 eqid, byte[] rtcid, byte[] type);
      /// <summary>
      /// Index form of the type getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRtcTypeX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRtcTypeX(Int32 eqid, Int32 index, byte[] type);




   /*
     *
     *
     *   PMA(PROCESS MATERIAL ASSOCIATION)  함수
     *
     *
     *
     */





      [DllImport("dshgemlib.dll", EntryPoint = "_GemAllocPodInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAllocPodInfo(Int32 eqid, byte[] podid, ref Int32 index);

      /// <summary>
      /// TPOD_INFO is passed by address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodInfo(Int32 eqid, ref ObdeLia.TPOD_INFO cinfo);
      /// <summary>
      /// Index form of the setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodInfoX(Int32 eqid, Int32 index, ref ObdeLia.TPOD_INFO cinfo);

      /// <summary>
      /// cinfo is filled in place.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodInfo@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodInfo(Int32 eqid, byte[] podid, ref ObdeLia.TPOD_INFO cinfo);
      /// <summary>
      /// Index form of the getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodInfoX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodInfoX(Int32 eqid, Int32 index, ref ObdeLia.TPOD_INFO cinfo);

      /// <summary>
      /// Deletes by identifier.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelPodInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelPodInfo(Int32 eqid, byte[] podid);
      /// <summary>
      /// Deletes by index.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemDelPodInfoX@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemDelPodInfoX(Int32 eqid, Int32 index);

      /// <summary>
      /// The podid at index is written into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodId@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodId(Int32 eqid, Int32 index, byte[] podid);
      /// <summary>
      /// Index out through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodIdIndex@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodIdIndex(Int32 eqid, byte[] podid, ref Int32 index);

      /// <summary>
      /// State as Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodState(Int32 eqid, byte[] podid, Int32 state);
      /// <summary>
      /// Index form of the state setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodStateX(Int32 eqid, Int32 index, Int32 state);

      /// <summary>
      /// State is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodState@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodState(Int32 eqid, byte[] podid, ref Int32 state);
      /// <summary>
      /// Index form of the state getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodStateX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodStateX(Int32 eqid, Int32 index, ref Int32 state);

      /// <summary>
      /// capacity is an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodCapacity@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodCapacity(Int32 eqid, byte[] podid, Int32 capacity);
      /// <summary>
      /// Index form of the capacity setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodCapacityX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodCapacityX(Int32 eqid, Int32 index, Int32 capacity);

      /// <summary>
      /// capacity is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodCapacity@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodCapacity(Int32 eqid, byte[] podid, ref Int32 capacity);
      /// <summary>
      /// Index form of the capacity getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodCapacityX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodCapacityX(Int32 eqid, Int32 index, ref Int32 capacity);

      /// <summary>
      /// id_status is an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodIdStatus(Int32 eqid, byte[] podid, Int32 id_status);
      /// <summary>
      /// Index form of the id_status setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodIdStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodIdStatusX(Int32 eqid, Int32 index, Int32 id_status);

      /// <summary>
      /// id_status is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodIdStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodIdStatus(Int32 eqid, byte[] podid, ref Int32 id_status);
      /// <summary>
      /// Index form of the id_status getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodIdStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodIdStatusX(Int32 eqid, Int32 index, ref Int32 id_status);

      /// <summary>
      /// acc_status is an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodAccessStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodAccessStatus(Int32 eqid, byte[] podid, Int32 acc_status);
      /// <summary>
      /// Index form of the acc_status setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodAccessStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodAccessStatusX(Int32 eqid, Int32 index, Int32 acc_status);

      /// <summary>
      /// acc_status is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodAccessStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodAccessStatus(Int32 eqid, byte[] podid, ref Int32 acc_status);
      /// <summary>
      /// Index form of the acc_status getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodAccessStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodAccessStatusX(Int32 eqid, Int32 index, ref Int32 acc_status);

      /// <summary>
      /// slotid is a zero-terminated byte[] at a given order.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodSlotid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodSlotid(Int32 eqid, byte[] podid, Int32 order, byte[] slotid);
      /// <summary>
      /// Index form of the slotid setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodSlotidX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodSlotidX(Int32 eqid, Int32 index, Int32 order, byte[] slotid);

      /// <summary>
      /// slotid is written into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodSlotid@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodSlotid(Int32 eqid, byte[] podid, Int32 order, byte[] slotid);
      /// <summary>
      /// Index form of the slotid getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodSlotidX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodSlotidX(Int32 eqid, Int32 index, Int32 order, byte[] slotid);

      /// <summary>
      /// location is a zero-terminated byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodLocation@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodLocation(Int32 eqid, byte[] podid, byte[] location);
      /// <summary>
      /// Index form of the location setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodLocationX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodLocationX(Int32 eqid, Int32 index, byte[] location);

      /// <summary>
      /// The location is written into a caller-sized byte[].
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodLocation@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodLocation(Int32 eqid, byte[] podid, byte[] location);
      /// <summary>
      /// Index form of the location getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodLocationX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodLocationX(Int32 eqid, Int32 index, byte[] location);

      /// <summary>
      /// lock_status is an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodLockStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodLockStatus(Int32 eqid, byte[] podid, Int32 lock_status);
      /// <summary>
      /// Index form of the lock_status setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodLockStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodLockStatusX(Int32 eqid, Int32 index, Int32 lock_status);

      /// <summary>
      /// lock_status is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodLockStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodLockStatus(Int32 eqid, byte[] podid, ref Int32 lock_status);
      /// <summary>
      /// Index form of the lock_status getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodLockStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodLockStatusX(Int32 eqid, Int32 index, ref Int32 lock_status);

      /// <summary>
      /// slotmap is passed by ref as the address of one Int32; pass ref arr[0] of an Int32[] to
      /// supply an array's first element instead.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodAllSlotmap@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodAllSlotmap(Int32 eqid, byte[] podid, ref Int32 slotmap);
      /// <summary>
      /// Index form of the all-slotmap setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodAllSlotmapX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodAllSlotmapX(Int32 eqid, Int32 index, ref Int32 slotmap);

      /// <summary>
      /// slotmap is written through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodAllSlotmap@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodAllSlotmap(Int32 eqid, byte[] podid, ref Int32 slotmap);
      /// <summary>
      /// Index form of the all-slotmap getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodAllSlotmapX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodAllSlotmapX(Int32 eqid, Int32 index, ref Int32 slotmap);



      /// <summary>
      /// list gets a library-owned pointer.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodList@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodList(Int32 eqid, ref IntPtr list);


      /// <summary>
      /// slotmap at a given order, as an Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodSlotmap@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodSlotmap(Int32 eqid, byte[] podid, Int32 order, Int32 slotmap);
      /// <summary>
      /// Index form of the per-order slotmap setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodSlotmapX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodSlotmapX(Int32 eqid, Int32 index, Int32 order, Int32 slotmap);

      /// <summary>
      /// The per-order slotmap is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodSlotmap@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodSlotmap(Int32 eqid, byte[] podid, Int32 order, ref Int32 slotmap);
      /// <summary>
      /// Index form of the per-order slotmap getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodSlotmapX@16", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodSlotmapX(Int32 eqid, Int32 index, Int32 order, ref Int32 slotmap);

      /// <summary>
      /// Slotmap status as Int32 by value.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodSlotmapStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodSlotmapStatus(Int32 eqid, byte[] podid, Int32 status);
      /// <summary>
      /// Index form of the slotmap status setter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetPodSlotmapStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetPodSlotmapStatusX(Int32 eqid, Int32 index, Int32 status);

      /// <summary>
      /// Slotmap status is returned through its address.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodSlotmapStatus@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodSlotmapStatus(Int32 eqid, byte[] podid, ref Int32 status);
      /// <summary>
      /// Index form of the slotmap status getter.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetPodSlotmapStatusX@12", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetPodSlotmapStatusX(Int32 eqid, Int32 index, ref Int32 status);





      /// <summary>
      /// Takes one Int32 f and no eqid, so it applies to the library as a whole.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetMdlnLenFree@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemSetMdlnLenFree(Int32 f);

      /// <summary>
      /// Each of these four transaction queries takes only eqid and returns an Int32.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAnySendReqTransaction@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAnySendReqTransaction(Int32 eqid);

      /// <summary>
      /// Same shape as the other three transaction queries.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAnyRecvRspTransaction@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAnyRecvRspTransaction(Int32 eqid);
 
      /// <summary>
      /// Same shape as the other three transaction queries.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAnyRecvReqTransaction@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAnyRecvReqTransaction(Int32 eqid);

      /// <summary>
      /// Same shape as the other three transaction queries.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemAnySendRspTransaction@4", CharSet = CharSet.Ansi)]
      public static extern Int32 GemAnySendRspTransaction(Int32 eqid);



      /// <summary>
      /// buff is a raw pointer with no length, so the caller's native buffer must be large enough
      /// for everything the library writes there.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetSendReqMgrTabInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetSendReqMgrTabInfo(Int32 eqid, IntPtr buff);

      /// <summary>
      /// Same contract as GemGetSendReqMgrTabInfo: a caller-owned buffer and no size argument.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemGetRecvReqMgrTabInfo@8", CharSet = CharSet.Ansi)]
      public static extern Int32 GemGetRecvReqMgrTabInfo(Int32 eqid, IntPtr buff);


      /// <summary>
      /// Takes two Int32 values and returns void, so no status comes back.
      /// </summary>
      [DllImport("dshgemlib.dll", EntryPoint = "_GemSetLogMode@8", CharSet = CharSet.Ansi)]
      public static extern void GemSetLogMode(Int32 log_mode, Int32 log_life);

    }
}
