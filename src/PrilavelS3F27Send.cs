/*
 * Builds a TACCESS_INFO from access_info's mode and port_list, sends it for device eqid through
 * GemSendS3F27, and turns the reply's caack and per-port errors into a PrilavelPortAccessRsp via
 * setup_err_info. The instance holds its own copy of access_info, made by the constructors or
 * set_info and disposed by Dispose. In send_s3f27 the callback, upara and rsp_info are boxed into
 * a TS3F27_attr_save behind a GCHandle, with an unmanaged reply buffer, before the request is
 * built. callback_S3F27 restores them, unpacks the reply, runs the user callback and frees both.
 * send_wait builds the same request and unpacks the reply inline, and lifecycle events are logged
 * under PrilavelDebug key 136.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    /// <summary>
    /// Sends a port access mode request built from access_info, either asynchronously or
    /// synchronously. Any per-port errors are unpacked into a PrilavelPortAccessRsp.
    /// </summary>
    public class PrilavelS3F27Send : IDisposable
    {
        /// <summary>
        /// Context for one asynchronous request. A GCHandle to it goes to the native library and
        /// is read back in callback_S3F27.
        /// </summary>
        public struct TS3F27_attr_save {
            public uint upara;
            public PrilavelCallback.callback_s3f27 callback;
            public PrilavelPortAccessRsp rsp_info;
            /// <summary>
            /// Reply buffer sized for a TACCESS_ERR_INFO, allocated in send_s3f27 and freed there
            /// on failure or in callback_S3F27 afterwards.
            /// </summary>
            public IntPtr erptr;
        }

        /// 	<summary>
        /// アクセスパラメーター (S3F27) 情報
        /// </summary>
        public PrilavelPortAccess access_info;

        /// 	<summary>
        /// 機器IDを取得設定する
        /// [0..7]=機器番号(0..7)
        /// </summary>
        public int eqid = 0;

        /// <summary>
        /// Guards Dispose so access_info is disposed and the 0 entry logged only once.
        /// </summary>
        private bool disposed = false;
                        /// <summary>
        /// PrilavelS3F27SendをGC(ガベージ・コレクタ)でメモリ解放される時に呼び出される
        /// </summary>
        ~PrilavelS3F27Send()
        {
            this.Dispose();
            PrilavelDebug.OutLogN(136, -1);
        }

        /// <summary>
        /// PrilavelS3F27Sendのインスタンスの明示的なメモリ解放
        /// </summary>
        public void Dispose()
        {
            // access_info is disposed and set to null, so after Dispose both send methods return
            // -1 until set_info creates a new one.
            if (this.disposed == false)
            {
                //マネージオブジェクトの解放
                if( access_info != null )
                    access_info.Dispose();
                access_info = null;

                //オブジェクト使用停止
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(136, 0);
            }
        }

        /// <summary>
        /// デフォルトでポートの管理情報を設定する
        /// </summary>
        public PrilavelS3F27Send()
        {
            this.access_info = new PrilavelPortAccess();
            this.new_up();
        }

        /// <summary>
        /// ポートの管理情報を指定しインスタンスを設定
        /// </summary>
        public PrilavelS3F27Send(ref PrilavelPortAccess info)
        {
            // The caller's info is copied into a new object rather than kept, and that copy is
            // what Dispose later disposes.
            this.access_info = new PrilavelPortAccess(); 
            info.copy(ref this.access_info);
            this.new_up();
        }

        /// <summary>
        /// 機器IDを指定しポートの管理情報を設定しない
        /// </summary>
        public PrilavelS3F27Send(int eqid)
        {
            this.eqid = eqid;
            this.access_info = new PrilavelPortAccess();
            this.new_up();
        }

        /// <summary>
        /// 機器IDとポートの管理情報を指定しインスタンスを設定
        /// </summary>
        public PrilavelS3F27Send(int eqid, ref PrilavelPortAccess info)
        {
            this.eqid = eqid;
            this.access_info = new PrilavelPortAccess();
            info.copy(ref this.access_info);
            this.new_up();
        }

        /// <summary>
        /// インスタンス生成処理
        /// </summary>
        private void new_up()
        {
            PrilavelDebug.OutLogN(136, 1);
        }

        /// <summary>
        /// トレースののインスタンス作成数をリセットする
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(136);
        }

        /// <summary>
        /// トレースのインスタンス作成数／解放数取得
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(136, ref nc, ref dc, ref fc);
        }

        /// <summary>
        ///  ポートの管理情報を設定する
        /// </summary>
        /// <param name="info">PrilavelPortAccess構造体</param>
        public void set_info(ref PrilavelPortAccess info)
        {
            // A null access_info, as left by Dispose, is replaced before copying so copy always
            // has a target.
            if (this.access_info == null)
                this.access_info = new PrilavelPortAccess();
            info.copy(ref this.access_info);
        }

        /// <summary>
        /// 非同期アクセサ
        /// </summary>
        public int send(ref PrilavelPortAccessRsp rsp_info, PrilavelCallback.callback_s3f27 callback, uint upara)
        {
            return this.send_s3f27(ref rsp_info, callback, upara);
        }

        /// <summary>
        /// 指定したポートを管理状態に設定する（非同期要求）
        /// </summary>
        public int send_s3f27(ref PrilavelPortAccessRsp rsp_info, PrilavelCallback.callback_s3f27 callback, uint upara)
        {
            // Both null checks return -1 before rsp_info is cleared or anything is allocated.
            if (this.access_info == null)
                return (-1);
            if (rsp_info == null)
                return (-1);

            rsp_info.clear();

            int rrc = 0;

            // コンテキスト情報保存
            TS3F27_attr_save attr_save = new TS3F27_attr_save();
            attr_save.callback = callback;
            attr_save.rsp_info = rsp_info;
            attr_save.upara = upara;

            // 返答情報領域の確保
            TACCESS_ERR_INFO err_info = new TACCESS_ERR_INFO();
            attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(err_info));
            Marshal.StructureToPtr(err_info, attr_save.erptr, false);

            // コンテキストの確保
            IntPtr sptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            // 送信要求情報の設定
            TACCESS_INFO tinfo = new TACCESS_INFO();
            // The request is built after the context and reply buffer exist; the count passed to
            // init and the loop bound both come from access_info.count, so port_list must hold at
            // least that many entries.
            prilavel_lib.PrilavelInitTACCESS_INFO(ref tinfo, this.access_info.mode, this.access_info.count);
            for (int i = 0 ; i < this.access_info.count ; i++) {
                // Add results are OR-ed together so any negative result keeps rrc negative: for
                // example, 0 | -2 gives -2, and the send is then skipped.
                rrc |= prilavel_lib.PrilavelAddTACCESS_INFO(ref tinfo, this.access_info.port_list[i]);
            }

            // 上位へ送信する
            if (!(rrc < 0))
            {
                rrc = prilavel_api.GemSendS3F27(eqid, ref tinfo, attr_save.erptr, cback_s3f27, sptr);
            }
            // This one check covers both an add failure and a failed send, freeing the reply
            // buffer and the handle in either case; tinfo is freed below on every path.
            if (rrc < 0)    // エラー時
            {
                Marshal.FreeCoTaskMem(attr_save.erptr);
                GCHandle.FromIntPtr(sptr).Free();
            }
            prilavel_lib.PrilavelFreeTACCESS_INFO(ref tinfo);
            return rrc;
        }

        /// <summary>
        /// Static so the delegate passed to native code stays reachable after send_s3f27 returns.
        /// </summary>
        private static prilavel_api.CallbackS3F27Ptr cback_s3f27 = new prilavel_api.CallbackS3F27Ptr(callback_S3F27);
        private static int callback_S3F27(int eqid, int end_status, ref TACCESS_ERR_INFO rsp, IntPtr save_ptr)
        {
            // コンテキストを復元
            TS3F27_attr_save attr_save = (TS3F27_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            // 処理終了
            if (end_status == 0)
            {
                // Only end_status 0 unpacks the reply; setup_err_info also frees its native lists,
                // so the callback does not free rsp itself.
                setup_err_info(ref attr_save.rsp_info, ref rsp);
            }

            // ユーザのコールバックを呼び出す
            attr_save.callback(eqid, end_status, ref attr_save.rsp_info, attr_save.upara);

            // メモリの解放
            Marshal.FreeCoTaskMem(attr_save.erptr);
            // Freed after the user callback has returned.
            GCHandle.FromIntPtr(save_ptr).Free();

            //　終了
            return 0;
        }

        /// 	<summary>
        /// 指定したポートを管理状態に設定する（同期要求）
        /// </summary>
        /// <param name="rsp_info">(o)上位ホストから回答された属性情報</param>
        /// 	<returns>0=正常終了:-1=指定ポートが存在しない　
        /// -2＝パラメーター設定NG
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send_wait(ref PrilavelPortAccessRsp rsp_info)
        {
            if (this.access_info == null)
                return (-1);
            if (rsp_info == null)
                return (-1);

            rsp_info.clear();

            int rrc = 0;

            // 返答情報の初期化
            TACCESS_ERR_INFO rerr_info = new TACCESS_ERR_INFO();

            // 送信要求情報の設定
            TACCESS_INFO tinfo = new TACCESS_INFO();
            // Built as in send_s3f27, with the OR-ed add results deciding whether the send
            // happens.
            prilavel_lib.PrilavelInitTACCESS_INFO(ref tinfo, this.access_info.mode, this.access_info.count);
            for (int i = 0 ; i < this.access_info.count ; i++) {
                rrc |= prilavel_lib.PrilavelAddTACCESS_INFO(ref tinfo, this.access_info.port_list[i]);
            }

            // 上位へ送信する
            if (!(rrc < 0))
            {
                // The blocking call writes into the local rerr_info by ref, with no callback and
                // no context pointer.
                rrc = prilavel_api.GemSendS3F27(eqid, ref tinfo, ref rerr_info, null, IntPtr.Zero);
                prilavel_lib.PrilavelFreeTACCESS_INFO(ref tinfo);

                // Only a 0 result fills rsp_info, and that step also releases the reply's native
                // memory inside setup_err_info.
                if ( rrc == 0 ) {
                    setup_err_info(ref rsp_info, ref rerr_info);
                }
            }
            return rrc;
        }

        /// <summary>
        /// S3F28返答情報からDshPortAccessRspに設定する情報を作成する
        /// </summary>
        /// <param name="rsp_info">PrilavelPortAccessRspに設定する情報</param>
        /// <param name="einfo">返答情報</param>
        private static void setup_err_info(ref PrilavelPortAccessRsp rsp_info, ref TACCESS_ERR_INFO einfo)
        {
            // タイプIVエラーコード
            rsp_info.caack = einfo.caack;

            // エラーポート番号配列取得
            int count = einfo.err_count;

            // With a positive err_count, err_list is read as that many pointers to
            // TACCESS_ERR_PORT; for example, a count of 2 copies two pointers and adds two port
            // errors, each errtext converted from ANSI.
            if (count > 0)
            {
                // エラーポート情報情報をライブラリ固有構造体に変換
                IntPtr[] ptrs = new IntPtr[count];
                Marshal.Copy(einfo.err_list, ptrs, 0, count);

                // エラーポート情報を取得
                for (int i = 0; i < count; i++)
                {
                    // エラーポート情報を各番地に変換
                    TACCESS_ERR_PORT err = (TACCESS_ERR_PORT)Marshal.PtrToStructure(ptrs[i], typeof(TACCESS_ERR_PORT));

                    // ポートエラー情報追加処理
                    rsp_info.add_error(err.port, err.errcode, Marshal.PtrToStringAnsi(err.errtext));
                }
            }

            // メモリの解放
            prilavel_lib.PrilavelFreeTACCESS_ERR_INFO(ref einfo);
        }
    }
}
