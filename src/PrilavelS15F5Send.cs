/*
 * Sends a request carrying rcpid and new_rcpid for device eqid and turns the reply's rmack and
 * error list into a PrilavelS15Rsp. The send overloads that take arguments first store both IDs in
 * the fields. Every asynchronous call then ends in send_S15F5, which boxes the callback, upara and
 * rsp_info into a TS15F5_attr_save behind a GCHandle, allocates an unmanaged reply buffer, and
 * hands both to GemSendS15F5 with the static delegate cback_s15f5. callback_S15F5 restores that
 * context, fills the response, runs the user callback and frees the buffer and the handle.
 * send_wait does the same exchange as a blocking call with a local TRCP_ERR_INFO, and
 * construction, Dispose and the finalizer each log to PrilavelDebug under key 85.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// レシピ名称変更要求情報
    /// </summary>
    public class PrilavelS15F5Send : IDisposable
    {
        /// <summary>
        /// Context for one asynchronous rename request. It is held by a GCHandle and restored in
        /// callback_S15F5.
        /// </summary>
        public struct TS15F5_attr_save
        {
            public PrilavelS15Rsp rsp_info;
            public uint upara;
            /// <summary>
            /// Unmanaged block sized for a TRCP_ERR_INFO; it is allocated in send_S15F5 and freed
            /// either there on a negative send code or in callback_S15F5 after the user callback.
            /// </summary>
            public IntPtr erptr;

            public PrilavelCallback.callback_s15f5 callback;
        };

        /// <summary>
        /// レシピID
        /// </summary>
        public string rcpid;

        /// <summary>
        /// 新レシピID
        /// </summary>
        public string new_rcpid;

        /// 	<summary>
        /// 機器IDを取得設定する
        /// [0..7]=機器番号(0..7)
        /// </summary>
        public int eqid = 0;

        /// <summary>
        /// Set once by Dispose so repeat calls skip the logging and SuppressFinalize; only Dispose
        /// reads it.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// PrilavelS15F5SendをGC(ガベージ・コレクタ)でメモリ解放される時に呼び出される
        /// </summary>
        ~PrilavelS15F5Send()
        {
            // Runs only when Dispose was never called, since Dispose suppresses finalization, so
            // it logs Dispose's 0 entry and then -1.
            this.Dispose();
            PrilavelDebug.OutLogN(85, -1);
        }

        /// <summary>
        /// インスタンスの明示的なメモリ解放
        /// </summary>
        public void Dispose()
        {
            if (this.disposed == false)
            {
                //オブジェクト使用停止
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(85, 0);
            }
        }
        
        //インスタンスを設定
        public PrilavelS15F5Send()
        {
            this.new_up();
        }

        //機器IDを指定しインスタンスを設定
        public PrilavelS15F5Send(int eqid)
        {
            this.eqid = eqid;
            this.new_up();
        }

        //インスタンス生成処理
        private void new_up()
        {
            PrilavelDebug.OutLogN(85, 1);
        }

        /// <summary>
        /// トレースののインスタンス作成数をリセットする
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(85);
        }

        /// <summary>
        /// トレースのインスタンス作成数／解放数取得
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            // Fills nc, dc and fc from the counters PrilavelDebug keeps for key 85, the key every
            // OutLogN call in this class uses.
            return PrilavelDebug.get_trace_count(85, ref nc, ref dc, ref fc);
        }

        // ジョブ設定情報
        public void set_info(string rcpid, string new_rcp)
        {
            this.rcpid = rcpid;
            this.new_rcpid = new_rcp;
        }

        /// <summary>
        /// 送信要求情報を送信する（非同期要求）
        /// </summary>
        public int send(string rcpid, string new_rcp, ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f5 callback, uint upara)
        {
            return this.send_S15F5(rcpid, new_rcp, ref rsp_info, callback, upara);
        }

        /// <summary>
        /// 送信要求情報を送信する（非同期要求）
        /// </summary>
        public int send_S15F5(string rcpid, string new_rcp, ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f5 callback, uint upara)
        {
            // The stored IDs are overwritten, so a later send or send_wait without arguments
            // reuses these values.
            this.rcpid = rcpid;
            this.new_rcpid = new_rcp;
            return this.send_S15F5(ref rsp_info, callback, upara);
        }

        /// <summary>
        /// 送信要求情報を送信する（非同期要求）
        /// </summary>
        public int send(ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f5 callback, uint upara)
        {
            return this.send_S15F5(ref rsp_info, callback, upara);
        }

        /// <summary>
        /// 送信要求情報を送信する（非同期要求）
        /// </summary>
        public int send_S15F5(ref PrilavelS15Rsp rsp_info, PrilavelCallback.callback_s15f5 callback, uint upara)
        {
            // Cleared before anything is allocated, so a failed send leaves the caller with an
            // empty response.
            rsp_info.clear();

            // コンテキスト情報保存
            TS15F5_attr_save attr_save = new TS15F5_attr_save();
            attr_save.callback = callback;
            attr_save.upara = upara;
            attr_save.rsp_info = rsp_info;

            // 返答情報領域の確保
            TRCP_ERR_INFO info = new TRCP_ERR_INFO();
            attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, attr_save.erptr, false);

            // コンテキストの確保
            IntPtr sptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            // 上位へ送信する
            int rrc = prilavel_api.GemSendS15F5(eqid, this.rcpid, this.new_rcpid, attr_save.erptr, cback_s15f5, sptr);            
            // On a negative code this method releases the reply buffer and the handle itself; on
            // any other code they are left for callback_S15F5, which frees both after the user
            // callback.
            if (rrc < 0)    // エラー時
            {
                Marshal.FreeCoTaskMem(attr_save.erptr);
                GCHandle.FromIntPtr(sptr).Free();
            }
            return rrc;
        }

        /// <summary>
        /// Kept in a static field so this one delegate instance stays reachable while native code
        /// may still call through it after send_S15F5 returns.
        /// </summary>
        private static prilavel_api.CallbackS15F5Ptr cback_s15f5 = new prilavel_api.CallbackS15F5Ptr(callback_S15F5);
        private static int callback_S15F5(int eqid, int end_status, ref TRCP_ERR_INFO einfo, IntPtr save_ptr)
        {
            // コンテキストを復元
            TS15F5_attr_save attr_save = (TS15F5_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            // 処理終了
            if (end_status >= 0)
            {
                // Reply fields are copied only when end_status is zero or positive; on a negative
                // status the user callback still runs, with the rsp_info that send_S15F5 cleared.
                attr_save.rsp_info.rmack = einfo.rmack;
                attr_save.rsp_info.set_count(einfo.err_count);

                // エラーリスト設定
                PrilavelObjError.copy_err_list(einfo.err_list, ref attr_save.rsp_info.list, einfo.err_count);

                // メモリの解放
                prilavel_lib.PrilavelFreeTRCP_ERR_INFO(ref einfo);
            }

            // ユーザのコールバックを呼び出す
            attr_save.callback(eqid, end_status, ref attr_save.rsp_info, attr_save.upara);

            // メモリの解放
            Marshal.FreeCoTaskMem(attr_save.erptr);
            // Releasing the handle lets the boxed context be collected, so save_ptr is not valid
            // once this method returns.
            GCHandle.FromIntPtr(save_ptr).Free();

            //　終了
            return 0;
        }

        /// <summary>
        /// 送信要求情報を送信し応答を受領するまでブロック待ちする
        /// </summary>
        /// <param name="rcpid">レシピID</param>
        /// <param name="new_rcp">新レシピID</param>
        /// <param name="rsp_info">(o)上位ホストから回答された属性情報</param>
        /// 	<returns>0=正常起動:-1=指定ポートが存在しない -2=指定空き領域なし 
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send_wait(string rcpid, string new_rcp, ref PrilavelS15Rsp rsp_info)
        {
            this.rcpid = rcpid;
            this.new_rcpid = new_rcp;
            return this.send_wait(ref rsp_info);
        }

        /// 	<summary>
        /// 送信要求情報を送信し応答を受領するまでブロック待ちする
        /// </summary>
        /// <param name="rspinfo">(o)上位ホストから回答された属性情報</param>
        /// 	<returns>0=正常起動:-1=指定ポートが存在しない -2=指定空き領域なし 
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send_wait(ref PrilavelS15Rsp rspinfo)
        {
            // No unmanaged buffer or handle is needed here: the reply is written into the local
            // info passed by ref, with no callback.
            rspinfo.clear();
            
            // 返答情報の初期化
            TRCP_ERR_INFO info = new TRCP_ERR_INFO();

            // 上位へ送信する
            int rrc = prilavel_api.GemSendS15F5(eqid, rcpid, new_rcpid, ref info, null, IntPtr.Zero);
            // Any zero or positive code counts as success; only then are rmack and the error list
            // copied and the native list released with PrilavelFreeTRCP_ERR_INFO.
            if (rrc >= 0)            // 正常時
            {
                rspinfo.rmack = info.rmack;
                rspinfo.set_count(info.err_count);

                // エラーリスト設定
                PrilavelObjError.copy_err_list(info.err_list, ref rspinfo.list, info.err_count);

                // メモリの解放
                prilavel_lib.PrilavelFreeTRCP_ERR_INFO(ref info);
            }
            return rrc;
        }
    }
}
