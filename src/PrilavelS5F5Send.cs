/*
 * Sends, for device eqid through GemSendS5F5, the ALIDs collected with add_alid, and converts each
 * returned TAL_S5F1_INFO into an entry of a PrilavelAlarmList. count and alid_list grow together
 * in add_alid and are reset by clear. send_s5f5 stores the callback, upara and target list in a
 * TS5F5_attr_save behind a GCHandle, with an unmanaged reply buffer. callback_S5F5 restores the
 * context, fills the list, frees the native list, runs the user callback and then frees the buffer
 * and handle. send_wait does the same conversion after a blocking call, and lifecycle events are
 * logged under PrilavelDebug key 141.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS5F5Send : IDisposable
    {
        /// <summary>
        /// Context boxed by GCHandle.Alloc in send_s5f5 and unboxed in callback_S5F5; it carries
        /// the caller's list, callback, upara and the reply buffer pointer.
        /// </summary>
        public struct TS5F5_attr_save
        {
            public PrilavelAlarmList al_list;
            public uint upara;
            public IntPtr erptr;

            public PrilavelCallback.callback_s5f5 callback;
        };

        /// <summary>
        /// Matches the length of alid_list after add_alid or clear, and is sent as the number of
        /// ALIDs.
        /// </summary>
        public int count;
        public uint[] alid_list;
        
        /// <summary>
        /// 機器IDを取得設定する
        /// [0..7]=機器番号(0..7)
        /// </summary>
        public int eqid = 0;

        private bool disposed = false;

        //デストラクタ
        ~PrilavelS5F5Send()
        {
            // Reached only when Dispose was not called first; it logs Dispose's 0 entry and then
            // -1.
            this.Dispose();
            PrilavelDebug.OutLogN(141, -1);
        }

        //デストラクタで自動的に実施される
        public void Dispose()
        {
            if (this.disposed == false)
            {
                //オブジェクト使用停止
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(141, 0);
            }
        }
        
        //インスタンスを設定
        public PrilavelS5F5Send()
        {
            this.new_up();
        }

        //機器IDを指定しインスタンスを設定
        public PrilavelS5F5Send(int eqid)
        {
            this.eqid = eqid;
            this.new_up();
        }

        //インスタンス生成処理
        private void new_up()
        {
            PrilavelDebug.OutLogN(141, 1);
        }

        /// <summary>
        /// トレースののインスタンス作成数をリセットする
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(141);
        }

        /// <summary>
        /// トレースのインスタンス作成数／解放数取得
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(141, ref nc, ref dc, ref fc);
        }

        //　設定のクリア
        public void clear()
        {
            // Always resizes, so even a null alid_list becomes an empty array with count 0.
            this.count = 0;
            Array.Resize<uint>(ref alid_list, 0);
        }

        //　ALID の追加
        public void add_alid(uint alid)
        {
            // Grows the array by one per call; with count 0 the ALID goes to index 0 and count
            // becomes 1.
            Array.Resize<uint>(ref alid_list, this.count + 1);
            alid_list[this.count++] = alid;
        }

        /// <summary>
        /// 上位ホストにデバイスからの通知情報を問い合わせる（非同期要求）
        /// </summary>
        /// <param name="rsp_info">(o)上位ホストから回答された属性情報</param>
        /// <param name="callback">(i)処理終了時に呼ばれるコールバック関数</param>
        /// <param name="upara">(i)コールバック要求時に渡すユーザパラメータ</param>
        /// <returns>0=正常終了:-1=指定ポートが存在しない　-2＝パラメーター設定NG
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send(ref PrilavelAlarmList rsp_info, PrilavelCallback.callback_s5f5 callback, uint upara)
        {
            return this.send_s5f5(ref rsp_info, callback, upara);
        }

        /// <summary>
        /// 上位ホストにデバイスからの通知情報を問い合わせる（非同期要求）
        /// </summary>
        /// <param name="rsp_info">(o)上位ホストから回答された属性情報</param>
        /// <param name="callback">(i)処理終了時に呼ばれるコールバック関数</param>
        /// <param name="upara">(i)コールバック要求時に渡すユーザパラメータ</param>
        /// <returns>0=正常終了:-1=指定ポートが存在しない　-2＝パラメーター設定NG
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send_s5f5(ref PrilavelAlarmList rsp_info, PrilavelCallback.callback_s5f5 callback, uint upara)
        {
            // 返答情報の初期化
            rsp_info.clear();

            // コンテキスト情報保存
            TS5F5_attr_save attr_save = new TS5F5_attr_save();
            attr_save.callback = callback;
            attr_save.upara = upara;
            // rsp_info is cleared before it is stored, so on a failed send or a nonzero end_status
            // the caller's list comes back empty.
            attr_save.al_list = rsp_info;

            // 返答情報領域の確保
            TAL_S5F6_LIST info = new TAL_S5F6_LIST();
            attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, attr_save.erptr, false);

            // コンテキストの確保
            IntPtr sptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            // 上位へ送信する
            int rrc = prilavel_api.GemSendS5F5(eqid, this.alid_list, this.count, attr_save.erptr, cback_s5f5, sptr);
            // On a negative code this method frees the reply buffer and the handle; otherwise
            // callback_S5F5 frees them after the user callback.
            if (rrc < 0)    // エラー時
            {
                Marshal.FreeCoTaskMem(attr_save.erptr);
                GCHandle.FromIntPtr(sptr).Free();
            }
            return rrc;
        }

        /// <summary>
        /// Static so the delegate handed to native code stays reachable after send_s5f5 returns.
        /// </summary>
        private static prilavel_api.CallbackS5F5Ptr cback_s5f5 = new prilavel_api.CallbackS5F5Ptr(callback_S5F5);
        private static int callback_S5F5(int eqid, int end_status, ref TAL_S5F6_LIST allist, IntPtr save_ptr)
        {
            // コンテキストを復元
            TS5F5_attr_save attr_save = (TS5F5_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            // 処理終了
            if (end_status == 0)
            {
                // Only end_status 0 with a positive count is unpacked; al_list holds count
                // pointers to TAL_S5F1_INFO entries, which are copied out before each is read.
                if (allist.count > 0)
                {
                    // 任意個の構造体情報を配列データから構造体に変換
                    IntPtr[] list = new IntPtr[allist.count];
                    Marshal.Copy(allist.al_list, list, 0, allist.count);

                    // 回答情報を構造体情報に変換
                    for (int i = 0; i < allist.count; i++)
                    {
                        // 構造体情報に変換
                        TAL_S5F1_INFO rinfo = (TAL_S5F1_INFO)Marshal.PtrToStructure(list[i], typeof(TAL_S5F1_INFO));

                        // 入力情報に変換
                        String str = Marshal.PtrToStringAnsi(rinfo.altx);
                        // alcd is masked with 0x7f to keep its low seven bits, so a code of 0x85
                        // is stored as 0x05; alid and the ANSI text from altx are stored with it.
                        attr_save.al_list.add(rinfo.alcd&0x7f, rinfo.alid, str);
                    }
                }
                // メモリの解放
                prilavel_lib.PrilavelFreeTAL_S5F6_LIST(ref allist);                
            }

            // ユーザのコールバックを呼び出す
            attr_save.callback(eqid, end_status, ref attr_save.al_list, attr_save.upara);

            // メモリの解放
            Marshal.FreeCoTaskMem(attr_save.erptr);
            // The handle is freed last, after the user callback, which runs whatever end_status
            // was.
            GCHandle.FromIntPtr(save_ptr).Free();

            //　終了
            return 0;
        }

        /// <summary>
        /// 上位ホストにイベント情報を通知し情報取込み要求を受領するまでブロック待ちする
        /// </summary>
        /// <param name="rsp_info">(o)上位ホストから回答された属性情報</param>
        /// <returns>0=正常終了:-1=指定ポートが存在しない　-2＝パラメーター設定NG
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send_wait(ref PrilavelAlarmList rsp_info)
        {
            rsp_info.clear();

            TAL_S5F6_LIST rinfo = new TAL_S5F6_LIST();

            // 上位へ送信する
            int rrc = prilavel_api.GemSendS5F5(eqid, this.alid_list, this.count, ref rinfo, null, IntPtr.Zero);
            // Converts entries as callback_S5F5 does and frees the native list only on a 0 result.
            if (rrc == 0)
            {
                if (rinfo.count > 0)
                {
                    // 任意個の構造体情報を配列データから構造体に変換
                    IntPtr[] list = new IntPtr[rinfo.count];
                    Marshal.Copy(rinfo.al_list, list, 0, rinfo.count);

                    // 回答情報を構造体情報に変換
                    for (int i = 0; i < rinfo.count; i++)
                    {
                        // 構造体情報に変換
                        TAL_S5F1_INFO handler_info = (TAL_S5F1_INFO)Marshal.PtrToStructure(list[i], typeof(TAL_S5F1_INFO));

                        // 入力情報に変換
                        String str = Marshal.PtrToStringAnsi(handler_info.altx);
                        rsp_info.add(handler_info.alcd & 0x7f, handler_info.alid, str);
                    }
                }
                // メモリの解放
                prilavel_lib.PrilavelFreeTAL_S5F6_LIST(ref rinfo);
            }
            return rrc;
        }


    }
}
