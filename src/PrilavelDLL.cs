/*
 * Wraps a native engine API for one device, chosen by eqid, in classes that each cover one SxFy
 * message or one data variable (DV). The asynchronous send methods put the user callback, its
 * parameter and any reply buffer into a struct and box it in a GCHandle. They pass that handle to
 * the engine along with a static delegate, and the static callback unboxes it, converts the reply,
 * calls the user callback, then frees the handle and the buffer. The blocking variants pass a null
 * callback and IntPtr.Zero and convert the reply in place. Every class logs creation (1), Dispose
 * (0) and finalization (-1) to PrilavelDebug under its own numeric key.
 */
using System;
using System.Runtime.InteropServices;
using ObdeLia;

namespace ObdeLia {
/// <summary>
/// Sends a report request for one report ID to device eqid, either with a completion callback
/// (send, send_S6F19) or blocking (send_wait), and copies the reported values into a
/// PrilavelRpContent.
/// </summary>
public class PrilavelS6F19Send: IDisposable {
	// メンバ変数
	public uint rpid;
	public int eqid = 0;	// デバイス管理番号 0～
	#region "IDisposable Support"
	private bool disposed = false;

	public PrilavelS6F19Send() {
		new_up();
	}
	public PrilavelS6F19Send( uint rpid ) {
		this.rpid = rpid;
		new_up();
	}
	public PrilavelS6F19Send( int eqid ) {
		this.eqid = eqid;
		new_up();
	}
	public PrilavelS6F19Send( int eqid, uint rpid ) {
		this.eqid = eqid;
		this.rpid = rpid;
		new_up();
	}
	/// <summary>
	/// Dispose runs first, so a finalized object logs both 0 and -1. An explicitly disposed one
	/// suppresses finalization and logs only 0.
	/// </summary>
	~PrilavelS6F19Send() {
		Dispose();	// disposeを呼ぶ。
		PrilavelDebug.OutLogN( 145, - 1);
	}

	/// <summary>
	/// No unmanaged memory is held per instance. The buffers each send allocates are owned by that
	/// call and freed in its callback or on a failed send.
	/// </summary>
	public void Dispose() {
		if ( ! this.disposed ) {
			System.GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN( 145, 0 );	// dispose
		}
	}
	void new_up() {
		PrilavelDebug.OutLogN( 145, 1 );	// new
	}
	#endregion

	#region "トレース件数用関数"

	/// <summary>
	/// Counts for key 145 are the ones that new_up, Dispose and the finalizer record with 1, 0 and
	/// -1. The key is shared by every instance of this class.
	/// </summary>
	public static void reset_count() { PrilavelDebug.reset_trace_count( 145 ); }
	public static int get_trace_count( ref int nc, ref int dc, ref int fc ) {
		return PrilavelDebug.get_trace_count( 145, ref nc, ref dc, ref fc );
	}
	#endregion

	[StructLayout( LayoutKind.Sequential , CharSet = CharSet.Ansi )]
	public struct TS6F19_attr_save {
		public uint id;
		public PrilavelRpContent erinfo;	// PrilavelRpContent
		public uint upara;
		public IntPtr erptr;
		public PrilavelCallback.callback_s6f19 callback;
	}

	/* リポート送信・リポートID設定後 ------------------------------*/
	public void set_rpid( uint rpid ) { this.rpid = rpid; }

	/* リポート送信（コールバック関数あり）-------------------------
	 *  受信した報告内容は、コールバック関数の ref PrilavelRpContent einfo に代入されます。
	 *---------------------------------------------------------------*/
	public int send( uint rpid, ref PrilavelRpContent rspinfo,
	                 PrilavelCallback.callback_s6f19 callback, uint upara ) {
		// Every callback overload ends in send_S6F19(ref, callback, upara), which sends the rpid
		// field. The overloads that take an id store it there first.
		this.rpid = rpid;
		return send_S6F19( rpid, ref rspinfo, callback, upara );
	}
	public int send_S6F19( uint rpid, ref PrilavelRpContent rspinfo,
	                  PrilavelCallback.callback_s6f19 callback, uint upara ) {
		this.rpid = rpid;
		return send_S6F19( ref rspinfo, callback, upara );
	}
	public int send( ref PrilavelRpContent rspinfo,
	                 PrilavelCallback.callback_s6f19 callback, uint upara ) {
		return send_S6F19( ref rspinfo, callback, upara );
	}
	public int send_S6F19( ref PrilavelRpContent rspinfo,
	                  PrilavelCallback.callback_s6f19 callback, uint upara ) {
		// A null rspinfo fails with -1 before anything is allocated.
		if ( rspinfo == null ) return - 1;
		rspinfo.clear();

		// The struct is copied when GCHandle.Alloc boxes it, so its fields must all be set before
		// that call.
		TS6F19_attr_save save;
		save.id = rpid;
		save.callback = callback;
		save.upara = upara;
		save.erinfo = rspinfo;
		TRP_CONTENT einfo = new TRP_CONTENT();
		// A zeroed TRP_CONTENT is copied into a freshly allocated block, so the engine gets
		// initialized memory. The block lives until callback_S6F19 frees it, or until the failure
		// branch below frees it.
		save.erptr = Marshal.AllocCoTaskMem( Marshal.SizeOf( einfo ) );
		Marshal.StructureToPtr( einfo, save.erptr, false );
		// A normal (unpinned) handle keeps the boxed save object alive while the engine holds only
		// the IntPtr.
		IntPtr saveptr = GCHandle.ToIntPtr( GCHandle.Alloc( save ) );
		int ret = prilavel_api.GemSendS6F19( eqid, rpid, save.erptr, cback_s6f19, saveptr );
		// On a negative result, the buffer and the handle are released here. Otherwise
		// callback_S6F19 releases them.
		if ( ret < 0 ) {
			Marshal.FreeCoTaskMem( save.erptr );
			GCHandle.FromIntPtr( saveptr ).Free();
		}
		return ret;
	}
	/// <summary>
	/// Held in a static field, so the delegate passed to the engine stays reachable for as long as
	/// the type is loaded.
	/// </summary>
	static prilavel_api.CallbackS6F19Ptr cback_s6f19 = new prilavel_api.CallbackS6F19Ptr( callback_S6F19 );

	/* API から受信するコールバック関数 ------------------------------*/
	private static int callback_S6F19( int eqid,
	                                   int end_status, ref TRP_CONTENT einfo, IntPtr save_ptr ) {
		// When end_status is non-negative but the conversion fails, end_status is forced to -1, so
		// the user callback sees a failure.
		int sts = end_status;
		TS6F19_attr_save save = (TS6F19_attr_save)
			GCHandle.FromIntPtr( save_ptr ).Target;
		// Conversion, and with it the release of the engine content inside setup_err_info, happens
		// only for a non-negative end_status.
		if ( end_status >= 0 ) {	// 変換
			sts = setup_err_info( ref save.erinfo, ref einfo );
			if ( sts < 0 ) end_status = - 1;
		}
		/*----------------------------------------------------*/
		save.callback( eqid, end_status, ref save.erinfo, save.upara );
		// setup_err_info has already released the engine content.
		// Both blocks from send_S6F19 are freed last, so save_ptr is invalid once this callback
		// returns.
		Marshal.FreeCoTaskMem( save.erptr );
		GCHandle.FromIntPtr( save_ptr ).Free();
		// The engine always gets 0 back, whatever the user callback or the conversion did.
		return 0;
	}

	/* リポート送信（コールバック関数なし） -------------------------
	 * 送信結果がマイナスの場合は、このメソッドがマイナスを返却する。
	 *---------------------------------------------------------------*/
	public int send_wait( uint id, ref PrilavelRpContent rspinfo	) {
		// The null callback and IntPtr.Zero select the blocking form, and einfo is filled in
		// through ref.
		if ( rspinfo == null ) return - 1;
		rpid = id;
		rspinfo.clear();
		TRP_CONTENT einfo = new TRP_CONTENT();
		int ret = prilavel_api.GemSendS6F19(
			eqid, rpid, ref einfo, null, IntPtr.Zero
		);
		// Only an exact 0 triggers conversion. The method then returns the conversion status, and
		// any other engine result is returned unchanged.
		if ( ret == 0 ) ret = setup_err_info( ref rspinfo, ref einfo );
		return ret;
	}
	/// <summary>
	/// Copies v_count pointers from einfo.v_list, and each one points to a TV_CONTENT. For each
	/// entry it sets the VID and adds the value. An L-format entry with asize &gt; 0 is then
	/// expanded by PrilavelCeContent.setup_v_L_list into the v_list slot that add_v_value returned.
	/// For example, v_count 3 reads three TV_CONTENT structs in order.
	/// </summary>
	static int setup_err_info( ref PrilavelRpContent rspinfo, ref TRP_CONTENT einfo ) {
		int sts = 0;
		rspinfo.set_rpid( einfo.rpid );
		// VID報告
		int count = einfo.v_count;
		// When count is zero or negative, nothing is copied and rspinfo keeps only the rpid, but
		// einfo is still freed below.
		if ( count > 0 ) {
			IntPtr[] vlist = new IntPtr[count];
			Marshal.Copy( einfo.v_list, vlist, 0, count );
			rspinfo.rpid = einfo.rpid;
			rspinfo.clear();
			rspinfo.vid_count = count;
			if ( count > 0 ) {
				Array.Resize( ref rspinfo.vid_list, count );
				for ( int i = 0; i < count; i ++ ) {
					TV_CONTENT value1 =
						(TV_CONTENT)Marshal.PtrToStructure( vlist[i],
						                                    typeof( TV_CONTENT ) );
					rspinfo.set_vid( value1.vid ); // 1..n
					// ret is used as the index into rspinfo.v_list for the nested-list expansion
					// that follows.
					int ret = rspinfo.add_v_value(
						value1.format, value1.asize, value1.dptr );
					if ( value1.format == PrilavelFmt.L &&
							 value1.asize > 0 ) { // VIDは１件以上
						sts = PrilavelCeContent.setup_v_L_list( ref value1,
						                                   ref rspinfo.v_list[ ret ] );
						// A negative list result stops the loop and leaves the later entries
						// unread. That negative status becomes the return value.
						if ( sts < 0 ) break;

					}
				}
			} // if ( vid_count > 0 ) {
		} // if ( count > 0) {
		// Runs on every path through this method, so the engine content is released exactly once
		// per call.
		prilavel_lib.PrilavelFreeTRP_CONTENT( ref einfo );
		return sts;
	}
} // public class PrilavelS6F19Send: IDisposable



/// <summary>
/// Loads one DV's description from the engine through init_info and keeps four unmanaged value
/// buffers (value, nominal, max_value, min_value), which free releases. The set_value overloads
/// build a new buffer and pass it to GemSetDvVal, and on success that buffer becomes value. The
/// check_value overloads validate a value without storing it.
/// </summary>
public class PrilavelDV: IDisposable {
	/* メンバ変数 －－－－－－－－－－－*/
	/*   eqid     デバイス管理番号 0～  */
	public int eqid = 0;
	/*   id       DVID(VID)情報          */
	public uint id = 0;		// == name
	/*   valid    有効情報 true = OK, false = GEM_INFO_DV 取得NG     */
	public bool valid = false;
	/*   name     名称                    */
	public string name;
	/*   format   FMT値            */
	public int format = 0;
	/*   size     要素数             */
	public int size = 0;
	/*   max_size 要素数の上限値（FMT=A は要素数可変なので最少値）    */
	public int max_size = 1;
	/*   min_size 要素数の下限値（FMT=A は要素数可変なので最大値）    */
	public int min_size = 1;
	/*   *value   現在値 ※send_s6f1で報告する値       */
	public IntPtr value = IntPtr.Zero;
	/*   *nominal 比較基準値      */
	public IntPtr nominal = IntPtr.Zero;
	/*   *max_value 最大値                   */
	public IntPtr max_value = IntPtr.Zero;
	/*   *min_value 最小値                   */
	public IntPtr min_value = IntPtr.Zero;
	/*   *units     単位                        */
	public string units ="";
	/*   limit   制限値情報 （FMT=L 以外で制限値がある場合） */
	private PrilavelLimit limit;
	/*   ce_count  CEIDの件数　　　　　　　 */
	public int ce_count;
	/*   ceid_list[]  CEIDのリスト */
	public uint [] ceid_list;
	/*   cename_list[] CEIDのリンクに ＣＥ名称がある場合 */
	public string [] cename_list;
	/*   lmt_state 制限値の状態 　　   ０　正常  0..1..n 制限状態 */
	public int lmt_state = 0;
	/*   c_limitid 制限ID 0=制限未設定 */
	public int c_limitid=0;
	/*   lmt_dir  制限値の方向　上限外れ：＋１　下限外れ：－１ */
	public int lmt_dir = 0;       
	/*   list_vcount FMT=L時の下位要素数   */
	public int list_vcount;
	/*   list_vid_list[]  FMT=L時の下位要素VIDリスト  */
	public uint [] list_vid_list;
	/*   list_vname_list[]  FMT=L時の下位要素名称リスト */
        public string [] list_vname_list;

	/// <summary>
	/// Without a VID, valid stays false, so set and check calls fail with -1 until set_id succeeds.
	/// </summary>
	public PrilavelDV() {
		new_up();
	}
	/// <summary>
	/// init_info runs with the default eqid of 0.
	/// </summary>
	public PrilavelDV( uint vid ) {
		init_info( vid );
		new_up();
	}
	public PrilavelDV( int eqid ) {
		this.eqid = eqid;
		new_up();
	}
	/// <summary>
	/// eqid must be assigned before init_info, because the lookup queries that device.
	/// </summary>
	public PrilavelDV( int eqid, uint vid ) {
		this.eqid = eqid;
		init_info( vid );
		new_up();
	}

	#region "IDisposable Support"
	bool disposed = false;

	/// <summary>
	/// Through Dispose, the finalizer also releases the four value buffers.
	/// </summary>
	~PrilavelDV() {
		Dispose();	// disposeを呼ぶ。
		PrilavelDebug.OutLogN( 22, - 1);
	}

	public void Dispose() {
		if ( ! this.disposed ) {
			free();
			System.GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN( 22, 0 );	// dispose
		}
	}
	void new_up() {
		PrilavelDebug.OutLogN( 22, 1 );	// new
	}
	#endregion

	#region "トレース件数用関数"

	public static void reset_count() { PrilavelDebug.reset_trace_count( 22 ); }
	public static int get_trace_count( ref int nc, ref int dc, ref int fc ) {
		return PrilavelDebug.get_trace_count( 22, ref nc, ref dc, ref fc );
	}

	#endregion

	/// <summary>
	/// Same as free: only the four buffers are released, and the other fields keep their values.
	/// </summary>
	public void	clear() {
		// メンバ変数の値は変更せずに、不必要なメモリを解放する。
		free();
	}
	/// <summary>
	/// Calls GemGetDvInfo and copies the names, sizes and four value buffers out of info. It adds
	/// either a limit object (non-L formats) or the child VID and name lists (L format), then the
	/// CE lists, frees info and sets valid. For the L format, ret is overwritten by
	/// GemGetDvListVid, so the return value is the child count or that call's error.
	/// </summary>
	private int init_info( uint vid ) {
		list_vcount = 0;
		id = vid;
		TV_INFO info = new TV_INFO();
		int ret = prilavel_api.GemGetDvInfo( eqid, id, ref info );
		if ( ret >= 0 ) {
			name = Marshal.PtrToStringAnsi( info.name );
			format = info.format;
			size = info.asize;
			max_size = info.max_asize;
			min_size = info.min_asize;
			value = PrilavelLib.PtrToFormatData( info.val, format, size );
			nominal = PrilavelLib.PtrToFormatData( info.nominal, format, size );
			max_value = PrilavelLib.PtrToFormatData( info.max, format, size );
			min_value = PrilavelLib.PtrToFormatData( info.min, format, size );

			if ( format != PrilavelFmt.L ) {
				if ( info.limitid_count > 0 ) {
					limit = new PrilavelLimit( eqid, id );
				} else limit = null;
			} else {	// 下位要素VIDリスト取得
				// Up to 4096 child VIDs are fetched. A positive ret is taken as the count and only
				// that many are copied; for example, ret 3 gives three VIDs and three names.
				uint[] work = new uint [4096];
				ret = prilavel_api.GemGetDvListVid( eqid, id, work, 4096 );
				if ( ret > 0 ) {
					list_vcount = ret;
					list_vid_list = new uint [list_vcount];
					list_vname_list = new string [list_vcount];
					for ( int i = 0; i < list_vcount; i ++ ) {
						list_vid_list[i] = work[i];
						/* 名称情報取得 */
						EquipmentVariable value = new EquipmentVariable( eqid, list_vid_list[i] );
						list_vname_list[i] = value.name;
						value.Dispose();
					}
				}
			}
			ce_count = info.ce_count;
			if ( ce_count > 0 ) {	// CEあればCEID情報はあり
				ceid_list = new uint [ce_count];
				cename_list = new string [ce_count];
				// The ids are copied as int and cast to uint, so a native -1 becomes 4294967295.
				int[] ceidlist = new int[ce_count];
				Marshal.Copy( info.ceid, ceidlist, 0, ce_count );
				IntPtr [] cenamelist = new IntPtr [ce_count];
				Marshal.Copy( info.ce_name, cenamelist, 0, ce_count );

				for ( int i = 0; i < ce_count; i ++ ) {
					ceid_list[i] = (uint)ceidlist[i];
					cename_list[i] = Marshal.PtrToStringAnsi( cenamelist[i] );
				}
			}
			units = Marshal.PtrToStringAnsi( info.units );
			// Released only after every string and array has been copied out, because those fields
			// point into info.
			prilavel_lib.PrilavelFreeTV_INFO( ref info );
			valid = true;	// 初期化完了
		} else valid = false;
		/*-------------------------------------------------------------*/
		return ret;
	}
	/* 設定
	 *   メモリ解放 free()
	 *   メンバ変数化
	 *----------------------------------------*/
	public int set_id( uint vid ) {
		// The old buffers are freed first, since init_info overwrites the pointers without
		// releasing them.
		free();
		return init_info( vid );
	}

	public void free() {
		value = free_value( value );
		nominal = free_value( nominal );
		max_value = free_value( max_value );
		min_value = free_value( min_value );
	}
	/// <summary>
	/// Returns IntPtr.Zero after freeing, and callers assign it back, so a pointer is never freed
	/// twice. The free itself runs under syncObjFree.
	/// </summary>
	IntPtr free_value( IntPtr data ) {
		if ( data != IntPtr.Zero ) {
			lock( PrilavelLib.syncObjFree ) {
				Marshal.FreeCoTaskMem( data );
			}
			data = IntPtr.Zero;
		}
		return data;
	}
	/// <summary>
	/// Takes ownership of val in every case. On success the old value is freed and val replaces it.
	/// On failure, or when valid is false, val is freed here.
	/// </summary>
	private int set_value( IntPtr val, int size ) {
		int ret;
		lock( PrilavelLib.syncObjAcc ) {
			if ( valid ) {
				ret = prilavel_api.GemSetDvVal( eqid, id, val, size);
				if ( ret == 0 ) {
					value = free_value( value );	// 古い領域を解放
					value = val;	// 新しい値を覚える
					this.size = size;
				}
			} else ret = - 1;
			if ( ret < 0 && val != IntPtr.Zero ) Marshal.FreeCoTaskMem( val );
		}
		return ret;
	}
	/// <summary>
	/// len is 0 for a null pointer, the string length for format A, and otherwise 1. For example,
	/// "ABC" in format A gives 3. The buffer from PtrToFormatData is the one handed over to the
	/// private overload.
	/// </summary>
	public int set_value( IntPtr val ) {
		int len = 1;
		if ( ! valid ) return - 1;
		if ( val == IntPtr.Zero ) {
			len = 0;
		} else {
			if ( format == PrilavelFmt.A ) {
				string work = Marshal.PtrToStringAnsi( val );
				len = work.Length;
			}
		}
		return set_value( PrilavelLib.PtrToFormatData( val, format, len ), len );
	}
//--------------------------------------------------------
	public int set_value( SByte val ) {
		// The integer overloads check only num_format_check. A false valid is caught by the
		// private overload, which then frees the buffer and returns -1.
		if ( PrilavelLib.num_format_check( format, 1 ) != 0 ) return - 1;
		// The SByte is widened to Int16 before DataToPtr, and the element count passed is 1.
		return set_value( PrilavelLib.DataToPtr( (Int16)val ), 1 );
	}
	public int set_value( Byte val ) {
		if ( PrilavelLib.num_format_check( format, 1 ) != 0 ) return - 1;
		return set_value( PrilavelLib.DataToPtr( val ), 1 );
	}
	public int set_value( bool val ) {
		if ( ! valid || format != PrilavelFmt.BOOL ) return - 1;
		// true maps to 1 and false to 0. The Byte overload then also applies
		// num_format_check(format, 1).
		byte val1 = 0; if ( val ) val1 = 1;
		return set_value( val1 );
	}
	public int set_value( Int16 val ) {
		if ( PrilavelLib.num_format_check( format, 2 ) != 0 ) return - 1;
		return set_value( PrilavelLib.DataToPtr( val ), 1 );
	}
	public int set_value( UInt16 val ) {
		if ( PrilavelLib.num_format_check( format, 2 ) != 0 ) return - 1;
		// UInt16 is widened to int here, and UInt32 to Int64 below, before conversion.
		return set_value( PrilavelLib.DataToPtr( (int)val ), 1 );
	}
	public int set_value( Int32 val ) {
		if ( PrilavelLib.num_format_check( format, 4 ) != 0 ) return - 1;
		return set_value( PrilavelLib.DataToPtr( val ), 1 );
	}
	public int set_value( UInt32 val ) {
		if ( PrilavelLib.num_format_check( format, 4 ) != 0 ) return - 1;
		return set_value( PrilavelLib.DataToPtr( (Int64)val ), 1 );
	}
	public int set_value( Int64 val ) {
		if ( PrilavelLib.num_format_check( format, 8 ) != 0 ) return - 1;
		return set_value( PrilavelLib.DataToPtr( val ), 1 );
	}
	public int set_value( UInt64 val ) {
		if ( PrilavelLib.num_format_check( format, 8 ) != 0 ) return - 1;
		return set_value( PrilavelLib.DataToPtr( val ), 1 );
	}
	public int set_value( Single val ) {
		if ( format != PrilavelFmt.F ) return - 1;
		// value is released before the engine call, so a failed set leaves value at IntPtr.Zero
		// instead of the previous value. The Double and string overloads behave the same way.
		value = free_value( value );
		return set_value( PrilavelLib.DataToPtr( val ), 1 );
	}
	public int set_value( Double val ) {
		if ( format != PrilavelFmt.D ) return - 1;
		value = free_value( value );
		return set_value( PrilavelLib.DataToPtr( val ), 1 );
	}
	public int set_value( string val ) {
		// Accepts only format A or F_JIS8. A null string is sent as empty, with length 0.
		if ( format != PrilavelFmt.A && format != PrilavelDef.F_JIS8 ) return - 1;
		if ( val == null ) val = "";
		value = free_value( value );
		IntPtr ptr = Marshal.StringToCoTaskMemAnsi( val );
		// The size passed is the string's character count.
		return set_value( ptr, val.Length );
	}

//--------------------------------------------------------
	private int do_check_value( IntPtr val ) {
		int ret = prilavel_api.GemCheckDvVal( eqid, id, val, size);
		// 返却時に解放
		Marshal.FreeCoTaskMem( val );
		return ret;
	}
	/// <summary>
	/// The caller keeps ownership of val, and it is not freed here.
	/// </summary>
	public int check_value( IntPtr val ) {
		if ( ! valid ) return - 1;
		return prilavel_api.GemCheckDvVal( eqid, id, val, size);
	}
	public int check_value( SByte val ) {
		if ( ! valid || format != PrilavelFmt.I1 ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( (Int16)val ) );
	}
	public int check_value( Byte val ) {
		if ( !valid || format != PrilavelFmt.I1U ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( val ) );
	}
	public int check_value( bool val ) {
		if ( !valid || format != PrilavelFmt.BOOL ) return - 1;
		Byte val1 = 0; if ( val ) val1 = 1;
		return do_check_value( PrilavelLib.DataToPtr( val1 ) );
	}
	public int check_value( Int16 val ) {
		if ( !valid || format != PrilavelFmt.I2 ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( val ) );
	}
	public int check_value( UInt16 val ) {
		// Unlike the other overloads, this one also accepts format I2.
		if ( !valid || (format != PrilavelFmt.I2U && format != PrilavelFmt.I2) ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( (int)val ) );
	}
	public int check_value( Int32 val ) {
		if ( !valid || format != PrilavelFmt.I4 ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( val ) );
	}
	public int check_value( UInt32 val ) {
		if ( !valid || format != PrilavelFmt.I4U ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( (Int64)val ) );
	}
	public int check_value( Int64 val ) {
		if ( !valid || format != PrilavelFmt.I8 ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( val ) );
	}
	public int check_value( UInt64 val ) {
		if ( !valid || format != PrilavelFmt.I8U ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( val ) );
	}
	public int check_value( Single val ) {
		if ( !valid || format != PrilavelFmt.F ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( val ) );
	}
	public int check_value( Double val ) {
		if ( !valid || format != PrilavelFmt.D ) return - 1;
		return do_check_value( PrilavelLib.DataToPtr( val ) );
	}
	/// <summary>
	/// &amp;&amp; binds tighter than ||, so the call fails when valid is false or when the format
	/// is neither A nor F_JIS8.
	/// </summary>
	public int check_value( string val ) {
		if ( ! valid || format != PrilavelFmt.A && format != PrilavelDef.F_JIS8 ) return - 1;
		if ( val == null ) val = "";
		int ret;
		IntPtr ptr = Marshal.StringToCoTaskMemAnsi( val );
		// Unlike do_check_value, this passes the string's own length as the size.
		ret = prilavel_api.GemCheckDvVal( eqid, id, ptr, val.Length );
		Marshal.FreeCoTaskMem( ptr );
		return ret;
	}

	/* エンジン上の登録ID数情報を得る */
	public int get_id_count( int eqid ) {
		this.eqid = eqid;
		return get_id_count();
	}
	public int get_id_count() {
		int ret = prilavel_api.GemGetDvCount( eqid );
		// A negative engine result is reported as 0, the same as having no DVs.
		if ( ret < 0 ) ret = 0;
		return ret;
	}
	/* エンジン上の登録IDリストを得る */
	public int get_id_list( uint [] id_list, string [] name_list, int list_size ) {
		IntPtr work = IntPtr.Zero;	// _DLIST型
		int ret = prilavel_api.GemGetDvList( eqid, ref work );
		if ( ret == 0 ) {
			ret = PrilavelIdList.StoreBIN_DLIST( work, id_list, name_list, list_size );
		}
		return ret;
	}
} // PrilavelDV
//
public class PrilavelS3F24Response: IDisposable {
	public int eqid;

	// メンバ変数
	DSHMSG prmsg = new DSHMSG();
	byte[] text_ptr = new byte[1034];	// ptRMSG_SIZE
	#region "IDisposable Support"
	private bool disposed = false;

	public PrilavelS3F24Response() {
		new_up();
	}
	public PrilavelS3F24Response( int eqid ) {
		this.eqid = eqid;
		new_up();
	}
	~PrilavelS3F24Response() {
		Dispose();	// disposeを呼ぶ。
		PrilavelDebug.OutLogN( 133, - 1);
	}

	public void Dispose() {
		if ( ! this.disposed ) {
			System.GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN( 133, 0 );	// dispose
		}
	}
	void new_up() {
		PrilavelDebug.OutLogN( 133, 1 );	// new
	}
	#endregion

	#region "トレース件数用関数"
	public static void reset_count() { PrilavelDebug.reset_trace_count( 133 ); }
	public static int get_trace_count( ref int nc, ref int dc, ref int fc ) {
		return PrilavelDebug.get_trace_count( 133, ref nc, ref dc, ref fc );
	}
	#endregion

	/* Port系Actionの応答 ------------------------------------------*/
	public int response( uint trid, ref
	                     PrilavelPortActionRsp rsp_class ) {
		/* -------------------------------------------------------- */
		/* 応答文の作成
		 * --------------------------------------------------------*/
		prilavel_lib.PrilavelSetupMsgForSend( ref prmsg, 3, 24, 0, text_ptr, 1034 );
		TCACT_ERR_INFO errinfo = new TCACT_ERR_INFO();
		// rsp_class.list must hold at least count entries, because every index from 0 to count-1
		// is read.
		int count = rsp_class.count;

		// errinfo is sized from caack and count before the per-entry error codes and texts are put
		// in.
		prilavel_lib.PrilavelInitTCACT_ERR_INFO( ref errinfo, rsp_class.caack, count );
		for ( int i = 0; i < count; i ++ ) {
			prilavel_lib.PrilavelPutTCACT_ERR_INFO( ref errinfo, i,
			                              rsp_class.list[i].errcode,
			                              rsp_class.list[i].errtext );
		}
		prilavel_lib.PrilavelMakeS3F23Response( ref errinfo, ref prmsg,
		                              text_ptr, 1034 );
		/*--------------------------------------------------------*/
		/* 応答文の送信
		 *--------------------------------------------------------*/
		int ret = prilavel_lib.PrilavelResponseSxFy( eqid, trid, ref prmsg,
		                                   callback_def.cback_rsp
		                                   ); // 送信完了でレスポンス文バッファも解放。
		/*--------------------------------------------------------*/
		/* 以下同期処理
		 *-------------------------------------------------------*/
		PrilavelEngine.wait_rsp_sent( trid );

		// errinfo is freed only after wait_rsp_sent returns for this trid.
		prilavel_lib.PrilavelFreeTCACT_ERR_INFO( ref errinfo );
		return ret;
	} /* public int response */
} // PrilavelS3F24Response: IDisposable

/// <summary>
/// Sends the date_time string to the device, with the result coming back as tiack, either through a
/// callback or blocking.
/// </summary>
public class PrilavelS2F31Send: IDisposable {
	//メンバ変数
	public string date_time;	// （yymmddhhmissnn）GMEM_TIMEのu2
	public int eqid = 0;		// デバイス管理番号 0～

	#region "IDisposable Support"
	private bool disposed = false;

	public PrilavelS2F31Send() {
		new_up();
	}
	public PrilavelS2F31Send( string dtime ) {
		date_time = dtime;
		new_up();
	}
	public PrilavelS2F31Send( int eqid ) {
		this.eqid = eqid;
		new_up();
	}
	public PrilavelS2F31Send( int eqid, string dtime ) {
		this.eqid = eqid;
		date_time = dtime;
		new_up();
	}
	~PrilavelS2F31Send() {
		Dispose();	// disposeを呼ぶ。
		PrilavelDebug.OutLogN( 116, - 1);
	}

	public void Dispose() {
		if ( ! this.disposed ) {
			System.GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN( 116, 0 );	// dispose
		}
	}
	void new_up() {
		PrilavelDebug.OutLogN( 116, 1 );	// new
	}
	#endregion

	#region "トレース件数用関数"
	public static void reset_count() { PrilavelDebug.reset_trace_count( 116 ); }
	public static int get_trace_count( ref int nc, ref int dc, ref int fc ) {
		return PrilavelDebug.get_trace_count( 116, ref nc, ref dc, ref fc );
	}
	#endregion

	public void set_info( string dtime ) {
		date_time = dtime;
	}

	[StructLayout( LayoutKind.Sequential , CharSet = CharSet.Ansi )]
	public struct TS2F31_attr_save {
		public uint upara;
		public PrilavelCallback.callback_s2f31 callback;
	}

	/* 送信（コールバック関数あり）---------------------------------
	 * 応答結果はコールバック関数の ref int tiack に返却されます。
	 *---------------------------------------------------------------*/
	public int send( ref int tiack,
	                 PrilavelCallback.callback_s2f31 callback, uint upara ) {
		return send_s2f31( ref tiack, callback, upara );
	}
	public int send_s2f31( ref int tiack,
	                 PrilavelCallback.callback_s2f31 callback, uint upara) {
		// Only the callback and upara are boxed, because the reply is a plain int and no unmanaged
		// buffer is needed.
		TS2F31_attr_save save;
		save.callback = callback;
		save.upara = upara;
		IntPtr saveptr = GCHandle.ToIntPtr( GCHandle.Alloc( save ) );
 		int ret = prilavel_api.GemSendS2F31( eqid, date_time, ref tiack, cback_s2f31, saveptr );
		// On a negative result the handle is freed here. Otherwise callback_S2F31 frees it.
		if ( ret < 0 ) GCHandle.FromIntPtr( saveptr ).Free();
		return ret;
	}
	static prilavel_api.CallbackS2F31Ptr cback_s2f31 = new prilavel_api.CallbackS2F31Ptr( callback_S2F31 );


	/* API から受信するコールバック関数 ------------------------------*/
	private static int callback_S2F31( int eqid,
	                                   int end_status, ref int tiack, IntPtr save_ptr ) {
		// The user callback runs for every end_status, and the handle is freed after it returns.
		TS2F31_attr_save save =
			(TS2F31_attr_save)GCHandle.FromIntPtr( save_ptr ).Target;
		save.callback( eqid, end_status, ref tiack, save.upara );
		GCHandle.FromIntPtr( save_ptr ).Free();
		return 0;
	}

	/* 送信（コールバック関数なし）---------------------------------
	 * GEM_SendS2F31 結果がマイナスの場合は、このメソッドが
	 * マイナスを返却する。
	 *---------------------------------------------------------------*/
	public int send_wait( ref int tiack ) {
		// The blocking form leaves the reply in tiack and returns the engine result unchanged.
		int ret = prilavel_api.GemSendS2F31(
			eqid, date_time, ref tiack,
			null, IntPtr.Zero
		);
		return ret;
	}
} /* public class PrilavelS2F31Send: IDisposable*/


/// <summary>
/// Holds one decoded trace report: the trace ID, sample number and time, and one PrilavelV_Value
/// per collected SV, stored sample by sample.
/// </summary>
public class PrilavelTraceData: IDisposable {
	/* メンバ変数 －－－－－－－－－－－
	 *   traceid     トレースID
	 *   sample_no   トレースの通算サンプル数
	 *   sample_time トレース登録時刻
	 *   count       トレースデータ登録件数
	 *   list        トレースデータリスト
	 */
	public string traceid;
	public int sample_no;
	public string sample_time;
	/// <summary>
	/// The number of filled entries in list. add_data and clear keep list.Length equal to count.
	/// </summary>
	public int count;
	public PrilavelV_Value[] list;
	public PrilavelTrace trace_class;	// トレース定義情報
	public int vid_count;           // 送信SVID個数
	public int eqid = 0;	// デバイス管理番号 0～

	#region "IDisposable Support"
	private bool disposed = false;

	public PrilavelTraceData() {
		trace_class = new PrilavelTrace();
		new_up();
	}
	public PrilavelTraceData( int eqid ) {
		trace_class = new PrilavelTrace( eqid );
		this.eqid = eqid;
		new_up();
	}
	/// <summary>
	/// eqid stays 0 here, and the trace definition is built without a device number.
	/// </summary>
	public PrilavelTraceData( string trace_id, int sample_no, string sample_time ) {
		trace_class = new PrilavelTrace();
		set_trace_info( trace_id, sample_no, sample_time );
		new_up();
	}
	~PrilavelTraceData() {
		Dispose();	// disposeを呼ぶ。
		PrilavelDebug.OutLogN( 175, - 1);
	}

	/// <summary>
	/// Disposes each of the first count entries and the trace definition, then zeroes count so a
	/// second pass frees nothing.
	/// </summary>
	public void Dispose() {
		if ( ! this.disposed ) {
			for ( int i = 0; i < count; i ++ ) list[i].Dispose();
			count = 0;
			if ( trace_class != null ) trace_class.Dispose();
			trace_class = null;
			System.GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN( 175, 0 );	// dispose
		}
	}
	void new_up() {
		PrilavelDebug.OutLogN( 175, 1);	// new
	}
	#endregion

	#region "トレース件数用関数"

	public static void reset_count() { PrilavelDebug.reset_trace_count( 175 ); }
	public static int get_trace_count( ref int nc, ref int dc, ref int fc ) {
		return PrilavelDebug.get_trace_count( 175, ref nc, ref dc, ref fc );
	}

	#endregion

	/// <summary>
	/// Frees each entry's data, then empties the list. clear alone drops the entries without
	/// freeing them.
	/// </summary>
	public void	free() {
		for ( int i = 0; i < count; i ++ ) list[i].free();
		clear();
	}
	public void	clear() {
		count = 0;
		Array.Resize( ref list, 0);
	}
	public void set_trace_info(
	  string trace_id, int sample_no, string sample_time
	) {
		traceid = trace_id;
		this.sample_no = sample_no;
		this.sample_time = sample_time;
	}
	/// <summary>
	/// Grows the array by one on every call; for example, 3 SVs × 2 samples means six resizes.
	/// </summary>
	public void add_data( uint vid, int format, int size, IntPtr value ) {
		Array.Resize( ref list, count + 1 );
		list[ count ++ ] = new PrilavelV_Value( vid, format, size, value );
	}
	public void add_data( uint vid, string value ) {
		if ( value == null ) value = "";
		Array.Resize( ref list, count + 1 );
		list[ count ++ ] = new PrilavelV_Value( vid, value );
	}

	/**
	 * S6F1 Trace Data(トレースデータ)電文解析
	 */
	public
	int
	decode( ref DSHMSG smsg) {

		// 以前の内容を解放
		free();

		// Decodes the message into tinfo. On success, the trace ID is looked up to get the SVID
		// order and group size, and the flat SV pointer array is split sample by sample.
		TTRACE_DATA tinfo = new TTRACE_DATA();
		int ret = prilavel_lib.PrilavelDecodeS6F1( ref smsg, ref tinfo );
		if ( ret == 0 ) {
			// トレースID（ポート番号．ポート内トレース番号形式の文字列）
			traceid = Marshal.PtrToStringAnsi( tinfo.trid );
			// trace_class is null after Dispose, so it is recreated for this device.
			if ( trace_class == null ) trace_class = new PrilavelTrace( eqid );

			// A negative result, meaning the trace ID was not found, is returned as is, with no
			// data added.
			ret = trace_class.get( traceid );
			if ( ret >= 0 ) {
				vid_count = trace_class.svid_count;
				// トレース対象SV件数
				int svid_count = trace_class.svid_count;
				//サンプルデータの個数
				int count = tinfo.count;
					// ソースイベント発生時のサンプル回数、すなわちトレースの通算サンプル数
				sample_no = tinfo.smpln;
					// ソースイベント発生時の時刻
				sample_time = Marshal.PtrToStringAnsi( tinfo.stime );

				// The sample count must match SVIDs × group size; for example, 3 SVIDs with
				// group_size 2 expects 6, and any other count returns -1.
				if ( count == svid_count * trace_class.group_size ) {
					/* トレース対象SV件数と収集データ件数が同じ */
					if ( count > 0 ) {	// SVのポインタリスト
						IntPtr [] sv_list = new IntPtr [count];
						Marshal.Copy( tinfo.sv_list, sv_list, 0, count );
						for ( int j = 0; j < trace_class.group_size; j ++ ) {	// サンプル数
							for ( int i = 0; i < svid_count; i ++ ) {	// SVID数
								// Samples are stored one after another, so with 3 SVIDs, sample
								// j=1 and SV i=2 is at k=5.
								int k = j * svid_count + i;
								TTRACE_SV sinfo = (TTRACE_SV)
									Marshal.PtrToStructure( sv_list[k],
										typeof( TTRACE_SV ) );
								add_data( trace_class.svid_list[i],
									sinfo.format, sinfo.asize, sinfo.sv );
							} // for ( int i
						} // for( int j
					} // if ( count > 0
				} else ret = - 1;
			} // trace_id
			// Released whenever PrilavelDecodeS6F1 returned 0, including when the lookup fails or
			// the counts do not match.
			prilavel_lib.PrilavelFreeTTRACE_DATA( ref tinfo );
		} // PRILAVEL_INV_TR
		return ret;
	} // decode
} // public class PrilavelTraceData
/* 31.フォーマット付プロセスプログラム強制送信処理 */
public class PrilavelS7F25Send: IDisposable {
	//メンバ変数
	public string fppid;		// プロセスプログラム名
	public int eqid = 0;		// デバイス管理番号 0～

	#region "IDisposable Support"
	private bool disposed = false;
	public PrilavelS7F25Send() {
		new_up();
	}
	public PrilavelS7F25Send( string fppid ) {
		this.fppid = fppid;
		new_up();
	}
	public PrilavelS7F25Send( int eqid ) {
		this.eqid = eqid;
		new_up();
	}
	public PrilavelS7F25Send( int eqid, string fppid ) {
		this.eqid = eqid;
		this.fppid = fppid;
		new_up();
	}
	~PrilavelS7F25Send() {
		Dispose();	// disposeを呼ぶ。
		PrilavelDebug.OutLogN( 184, - 1);
	}

	public void Dispose() {
		if ( ! this.disposed ) {
			System.GC.SuppressFinalize(this);
			disposed = true;
			PrilavelDebug.OutLogN( 184, 0 );	// dispose
		}
	}
	void new_up() {
		PrilavelDebug.OutLogN( 184, 1 );	// new
	}
	#endregion

	/* フォーマット付プロセスプログラム情報設定 */
	public void set_fppid( string fppid ) { this.fppid = fppid; }

	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi )]
	public struct TS7F25_attr_save {
		public PrilavelFPP erinfo;	// フォーマット付プロセスプログラム情報クラス
		public uint upara;
		public PrilavelCallback.callback_s7f25 callback;
		/// <summary>
		/// Unmanaged reply area, allocated in send_S7F25 and freed in callback_S7F25 or on a failed
		/// send.
		/// </summary>
		public IntPtr erptr;
	}

	/* 送信（コールバック関数あり）---------------------------------*/
	public int send( string fppid, ref PrilavelFPP fpp_class,
	                 PrilavelCallback.callback_s7f25 callback, uint upara) {
		return send_S7F25( fppid, ref fpp_class, callback, upara );
	}
	public int send_S7F25( string fppid, ref PrilavelFPP fpp_class,
	                  PrilavelCallback.callback_s7f25 callback, uint upara) {
		// Stores fppid on the instance, and that field is what send_S7F25 sends.
		this.fppid = fppid;
		return send_S7F25( ref fpp_class, callback, upara );
	}
	public int send( ref PrilavelFPP fpp_class,
	                  PrilavelCallback.callback_s7f25 callback, uint upara ) {
		return send_S7F25( ref fpp_class, callback, upara );
	}
	public int send_S7F25( ref PrilavelFPP fpp_class,
	                  PrilavelCallback.callback_s7f25 callback, uint upara) {
		TS7F25_attr_save save;
		save.callback = callback;
		save.upara = upara;
		save.erinfo = fpp_class;
		// A zeroed TFPP_INFO is copied into a new block, which the engine gets as its reply area.
		TFPP_INFO einfo = new TFPP_INFO();
		save.erptr = Marshal.AllocCoTaskMem( Marshal.SizeOf( einfo ) );
 		Marshal.StructureToPtr( einfo, save.erptr, false );
		IntPtr saveptr = GCHandle.ToIntPtr( GCHandle.Alloc( save ) );
		int ret = prilavel_api.GemSendS7F25( eqid, fppid, save.erptr, cback_s7f25, saveptr );
		// On a negative result the buffer and the handle are freed here. Otherwise callback_S7F25
		// frees them.
		if ( ret < 0 ) {
			Marshal.FreeCoTaskMem( save.erptr );
			GCHandle.FromIntPtr( saveptr ).Free();
		}
		return ret;
	}
	static prilavel_api.CallbackS7F25Ptr cback_s7f25 = new prilavel_api.CallbackS7F25Ptr( callback_S7F25 );

	/* API から受信するコールバック関数 ------------------------------*/
	private static int callback_S7F25( int eqid,
	                                   int end_status, ref TFPP_INFO einfo, IntPtr save_ptr ) {
		TS7F25_attr_save save = (TS7F25_attr_save)
			GCHandle.FromIntPtr( save_ptr ).Target;
		// The reply is copied into the PrilavelFPP only on a non-negative status, but the user
		// callback runs in every case.
		if ( end_status >= 0 ) { // 受信メッセージ解析に成功
			save.erinfo.setup_info( ref einfo );
		}
		save.callback( eqid, end_status, ref save.erinfo, save.upara );
		// The engine reply is released for any non-negative end_status, after the user
		// callback has returned.
		if ( end_status >= 0 ) prilavel_lib.PrilavelFreeTFPP_INFO( ref einfo );
		Marshal.FreeCoTaskMem( save.erptr );
		GCHandle.FromIntPtr( save_ptr ).Free();
		// The engine always gets 0 back.
		return 0;
	}

	/* 送信（コールバック関数なし）---------------------------------*/
	public int send_wait( string fppid, ref PrilavelFPP fpp_class) {
		// Stores fppid on the instance before the blocking send uses it.
		this.fppid = fppid;
		return send_wait( ref fpp_class );
	}
	public int send_wait( ref PrilavelFPP fpp_class) {
		TFPP_INFO einfo = new TFPP_INFO();
		int ret = prilavel_api.GemSendS7F25(
			eqid, fppid, ref einfo, null, IntPtr.Zero
		);
		// Only an exact 0 fills fpp_class and frees the engine reply. Any other result is returned
		// with fpp_class untouched.
		if ( ret == 0 ) {
			fpp_class.setup_info( ref einfo );
			/* 受信情報の解放 */
			prilavel_lib.PrilavelFreeTFPP_INFO( ref einfo );
		}
		return ret;
	}
} /* public class PrilavelS7F25Send: IDisposable*/

}
