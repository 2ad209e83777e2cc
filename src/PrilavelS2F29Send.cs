/*
 * Requests, for device eqid, equipment-constant names for the VIDs gathered with add_vid, and
 * converts each returned TEC_NAME into an entry of a PrilavelEC_NameList. count and vid_list grow
 * in add_vid and are reset by clear, which Dispose also calls, and both are passed to
 * GemSendS2F29. send_s2f29 keeps the callback, upara and target list in a TS2F29_attr_save behind
 * a GCHandle, with an unmanaged reply buffer. callback_S2F29 restores the context, fills the list,
 * runs the user callback, and then frees the native list, the buffer and the handle. send_wait
 * does the same conversion after a blocking call, and lifecycle events are logged under
 * PrilavelDebug key 115.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Sends a request for equipment constant names for the VIDs added with add_vid. The reply
    /// fills a PrilavelEC_NameList.
    /// </summary>
    public class PrilavelS2F29Send : IDisposable
    {
        /// <summary>
        /// Per-request context that is held through a GCHandle and restored in callback_S2F29.
        /// </summary>
        public struct TS2F29_attr_save
        {
            public PrilavelEC_NameList name_list;
            public uint upara;
            public IntPtr erptr;

            public PrilavelCallback.callback_s2f29 callback;
        };


        /// <summary>
        /// Number of valid entries in vid_list; add_vid and clear keep it equal to the array
        /// length, and it is passed to GemSendS2F29 as the list length.
        /// </summary>
        public int count;

        public uint[] vid_list;

        /// 	<summary>
        /// 機器IDを取得設定する
        /// [0..7]=機器番号(0..7)
        /// </summary>
        public int eqid = 0;

        private bool disposed = false;

        //デストラクタ
        ~PrilavelS2F29Send()
        {
            this.Dispose();
            PrilavelDebug.OutLogN(115, -1);
        }

        //デストラクタで自動的に実施される
        public void Dispose()
        {
            if (this.disposed == false)
            {
                // Empties the VID list before the object is marked disposed.
                this.clear();
                
                //オブジェクト使用停止
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(115, 0);
            }
        }
        
        //インスタンスを設定
        public PrilavelS2F29Send()
        {
            this.new_up();
        }

        //機器IDを指定しインスタンスを設定
        public PrilavelS2F29Send(int eqid)
        {
            this.eqid = eqid;
            this.new_up();
        }

        //インスタンス生成処理
        private void new_up()
        {
            PrilavelDebug.OutLogN(115, 1);
        }

        /// <summary>
        /// トレースののインスタンス作成数をリセットする
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(115);
        }

        /// <summary>
        /// トレースのインスタンス作成数／解放数取得
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(115, ref nc, ref dc, ref fc);
        }

        public void clear()
        {
            // With count already 0 the method returns early and leaves vid_list as it is, which
            // may still be null if add_vid was never called.
            if (this.count == 0)
                return;

            this.count = 0;
            Array.Resize<uint>(ref this.vid_list, 0);
        }

        public void add_vid(uint vid)
        {
            // Array.Resize creates the array on first use and copies into a new one on every call;
            // for example, with count 2 the array grows to 3, the VID lands at index 2 and count
            // becomes 3.
            Array.Resize<uint>(ref this.vid_list, this.count + 1);
            this.vid_list[this.count++] = vid;
        }

        //非同期アクセサ
        public int send(ref PrilavelEC_NameList rsp_list, PrilavelCallback.callback_s2f29 callback, uint upara)
        {
            return this.send_s2f29(ref rsp_list, callback, upara);
        }

        /// <summary>
        /// 上位ホストに装置定数名称リストを要求する（非同期要求）
        /// </summary>
        public int send_s2f29(ref PrilavelEC_NameList rsp_list, PrilavelCallback.callback_s2f29 callback, uint upara)
        {
            // Cleared first so the callback appends only entries from this reply.
            rsp_list.clear();

            // コンテキスト情報保存
            TS2F29_attr_save attr_save = new TS2F29_attr_save();
            attr_save.callback = callback;
            attr_save.upara = upara;
            attr_save.name_list = rsp_list;

            // 返答情報領域の確保
            TEC_NAME_LIST info = new TEC_NAME_LIST();
            attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, attr_save.erptr, false);

            // コンテキストの確保
            IntPtr sptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            // 上位へ送信する
            int rrc = prilavel_api.GemSendS2F29(eqid, this.vid_list, this.count, attr_save.erptr, cback_s2f29, sptr);
            // On a negative code this method releases the reply buffer and the handle itself; on
            // any other code callback_S2F29 does so after the user callback.
            if (rrc < 0)    // エラー時
            {
                Marshal.FreeCoTaskMem(attr_save.erptr);
                GCHandle.FromIntPtr(sptr).Free();
            }
            return rrc;
       }

        /// <summary>
        /// Static so the delegate passed to native code stays reachable after send_s2f29 returns.
        /// </summary>
        private static prilavel_api.CallbackS2F29Ptr cback_s2f29 = new prilavel_api.CallbackS2F29Ptr(callback_S2F29);
        private static int callback_S2F29(int eqid, int end_status, ref TEC_NAME_LIST list, IntPtr save_ptr)
        {
            // コンテキストを復元
            TS2F29_attr_save attr_save = (TS2F29_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            // 処理終了
            if (end_status == 0)
            {
                // Only an end_status of exactly 0 with a positive count is unpacked:
                // list.name_list holds count pointers, which are copied out first and then each
                // read as a TEC_NAME.
                if (list.count > 0)
                {
                    // 任意個の構造体情報を配列データから構造体に変換
                    IntPtr[] name = new IntPtr[list.count];
                    Marshal.Copy(list.name_list, name, 0, list.count);

                    // 回答情報を構造体情報に変換
                    for (int i = 0; i < list.count; i++)
                    {
                        // 各番地から構造体に変換
                        TEC_NAME rinfo = (TEC_NAME)Marshal.PtrToStructure(name[i], typeof(TEC_NAME));
                        // name and units are read as ANSI C strings and stored with the numeric
                        // fields through add_info, one entry per pointer in order.
                        string name1 = Marshal.PtrToStringAnsi(rinfo.name);
                        string name2 = Marshal.PtrToStringAnsi(rinfo.units);

                        attr_save.name_list.add_info(rinfo.ecid, name1, rinfo.format, rinfo.asize,
                                rinfo.ecmin, rinfo.ecmax, rinfo.ecdef, name2);
                    }
                }
            }

            // ユーザのコールバックを呼び出す
            attr_save.callback(eqid, end_status, ref attr_save.name_list, attr_save.upara);

            // メモリの解放
            if (end_status == 0)
                prilavel_lib.PrilavelFreeTEC_NAME_LIST(ref list);
            // The native name list is freed after the user callback has seen the converted data,
            // and only for end_status 0, the same condition under which it was read.
            Marshal.FreeCoTaskMem(attr_save.erptr);
            GCHandle.FromIntPtr(save_ptr).Free();

            //　終了
            return 0;
        }

        /// 	<summary>
        /// 上位ホストに装置定数名称リストを要求する（同期要求）
        /// </summary>
        /// 	<param name="rsp_list">(o)上位ホストから回答された属性情報</param>
        /// 	<returns>0=正常終了:-1=指定ポートが存在しない　-2＝パラメーター設定NG
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send_wait(ref PrilavelEC_NameList rsp_list)
        {
            rsp_list.clear();

            TEC_NAME_LIST name_list = new TEC_NAME_LIST();
            int rrc = prilavel_api.GemSendS2F29(eqid, this.vid_list, this.count, ref name_list, null, IntPtr.Zero);

            // Converts and frees the reply as callback_S2F29 does, but writes into rsp_list
            // directly and only when the call returned 0.
            if (rrc == 0)
            {
                if (name_list.count > 0)
                {
                    // 任意個の構造体情報を配列データから構造体に変換
                    IntPtr[] name = new IntPtr[name_list.count];
                    Marshal.Copy(name_list.name_list, name, 0, name_list.count);

                    // 回答情報を構造体情報に変換
                    for (int i = 0 ; i < name_list.count; i++)
                    {
                        TEC_NAME rinfo = (TEC_NAME)Marshal.PtrToStructure(name[i], typeof(TEC_NAME));
                        string name1 = Marshal.PtrToStringAnsi(rinfo.name);
                        string name2 = Marshal.PtrToStringAnsi(rinfo.units);

                        rsp_list.add_info(rinfo.ecid, name1, rinfo.format, rinfo.asize,
                            rinfo.ecmin, rinfo.ecmax, rinfo.ecdef, name2);
                    }
                }
                prilavel_lib.PrilavelFreeTEC_NAME_LIST(ref name_list);
            }
            return rrc;
        }

    }
}
