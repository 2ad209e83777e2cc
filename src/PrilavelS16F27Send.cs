/*
 * Sends a control-job command for device eqid, built from CommandInfo's cjid and cmd plus, when
 * para_flag is set, one obj_para parameter, and maps the reply's acka and optional error into a
 * PrilavelS16F27Rsp. Both send_S16F27 and send_wait build a TCJ_CMD_INFO through prilavel_lib,
 * call GemSendS16F27, and free that structure right after the call. The asynchronous path also
 * boxes the callback, upara and rsp_info into a TS16F27_attr_save behind a GCHandle, together with
 * an unmanaged reply buffer. callback_S16F27 reads these back, fills the response, runs the user
 * callback and frees the buffer and the handle. Dispose frees obj_para through clear, and all
 * lifecycle logging uses PrilavelDebug key 99.
 */
using System;
using System.Runtime.InteropServices;

namespace ObdeLia
{
    public class PrilavelS16F27Send : IDisposable
    {
        /// <summary>
        /// Context for one asynchronous request. It is held through a GC handle and restored
        /// in callback_S16F27.
        /// </summary>
        public struct TS16F27_attr_save
        {
            public PrilavelS16F27Rsp rsp_info;
            public uint upara;
            public IntPtr erptr;

            public PrilavelCallback.callback_s16f27 callback;
        };
        
        /// 	<summary>
        /// コマンド実行要求情報を取得設定する
        /// </summary>
        public PrilavelCjCmd CommandInfo;

        /// 	<summary>
        /// 機器IDを取得設定する
        /// [0..7]=機器番号(0..7)
        /// </summary>
        public int eqid = 0;

        private bool disposed = false;

        /// <summary>
        /// PrilavelS16F27SendをGC(ガベージ・コレクタ)でメモリ解放される時に呼び出される
        /// </summary>
        ~PrilavelS16F27Send()
        {
            this.Dispose();
            PrilavelDebug.OutLogN(99, -1);
        }

        //デストラクタで自動的に実施される
        public void Dispose()
        {
            if (this.disposed == false)
            {
                // clear runs before the flag is set, so obj_para is freed at most once through
                // Dispose.
                this.clear();

                //オブジェクト使用停止
                GC.SuppressFinalize(this);
                this.disposed = true;
                PrilavelDebug.OutLogN(99, 0);
            }
        }

        //インスタンスを設定
        public PrilavelS16F27Send()
        {
            this.new_up();
        }

        /// <summary>
        /// Leaves eqid at 0; a fresh PrilavelCjCmd is created even for a null cjcmd_info, so
        /// CommandInfo is never null after this constructor.
        /// </summary>
        public PrilavelS16F27Send(PrilavelCjCmd cjcmd_info)
        {
            this.new_up();
            this.CommandInfo = new PrilavelCjCmd();
            if (cjcmd_info != null)
                cjcmd_info.copy(ref this.CommandInfo);
        }

        //機器IDを指定しインスタンスを設定
        public PrilavelS16F27Send(int eqid)
        {
            this.eqid = eqid;
            this.new_up();
        }

        //機器IDを指定しインスタンスを設定
        public PrilavelS16F27Send(int eqid, PrilavelCjCmd cjcmd_info)
        {
            this.eqid = eqid;
            this.CommandInfo = new PrilavelCjCmd();
            if (cjcmd_info != null)
                cjcmd_info.copy(ref this.CommandInfo);
            this.new_up();
        }

        //インスタンス生成処理
        private void new_up()
        {
            PrilavelDebug.OutLogN(99, 1);
        }

        /// <summary>
        /// トレースののインスタンス作成数をリセットする
        /// </summary>
        public static void reset_count()
        {
            PrilavelDebug.reset_trace_count(99);
        }

        /// <summary>
        /// トレースのインスタンス作成数／解放数取得
        /// </summary>
        public static int get_trace_count(ref int nc, ref int dc, ref int fc)
        {
            return PrilavelDebug.get_trace_count(99, ref nc, ref dc, ref fc);
        }

        /// <summary>
        /// Releases CommandInfo.obj_para through its free method and leaves CommandInfo in place;
        /// the two null checks make it a no-op when nothing was set.
        /// </summary>
        public void clear()
        {
            if (this.CommandInfo != null)
            {
                if (CommandInfo.obj_para != null)
                {
                    this.CommandInfo.obj_para.free();
                }
            }
        }

        /// <summary>
        /// Replaces any earlier CommandInfo with a fresh object filled by cjcmd_info.copy.
        /// </summary>
        public void set_cmd_info(PrilavelCjCmd cjcmd_info)
        {
            this.CommandInfo = new PrilavelCjCmd();
            cjcmd_info.copy(ref this.CommandInfo);
        }

        /// <summary>
        /// 上位ホストに制御ジョブ実行要求を送信する（非同期要求）
        /// </summary>
        public int send(ref PrilavelS16F27Rsp rsp_info, PrilavelCallback.callback_s16f27 callback, uint upara)
        {
            return this.send_S16F27(ref rsp_info, callback, upara);
        }

        /// 	<summary>
        /// 要求情報を送信する（非同期要求）
        /// </summary>
        /// <param name="rsp_info">S16F27応答情報</param>
        /// 	<returns>0=正常起動:-1=指定ポートが存在しない -2=指定空き領域なし 
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send_S16F27(ref PrilavelS16F27Rsp rsp_info, PrilavelCallback.callback_s16f27 callback, uint upara)
        {
            // With no CommandInfo (the parameterless or eqid-only constructors before
            // set_cmd_info) or a null rsp_info, -1 is returned before anything is allocated.
            if (this.CommandInfo == null)
                return (-1);
            if (rsp_info == null)
                return (-1);

            // rrc stays 0 when para_flag is false, so the check after the add fails only when
            // PrilavelAddTCJ_CMD_INFO returned a negative code.
            int rrc = 0;

            TCJ_CMD_INFO info = new TCJ_CMD_INFO();

            // コマンド情報初期化
            prilavel_lib.PrilavelInitTCJ_CMD_INFO(ref info, this.CommandInfo.cjid, this.CommandInfo.cmd);

            // オブジェクトパラメータ追加
            if (this.CommandInfo.para_flag)
            {
                rrc = prilavel_lib.PrilavelAddTCJ_CMD_INFO(ref info,     // Pramタグ要求設定構造体
                       this.CommandInfo.obj_para.name,              // Pramタグ名称
                       this.CommandInfo.obj_para.format,            // Pramタグフォーマット
                       this.CommandInfo.obj_para.size,              // Pramタグ計算サイズ
                       this.CommandInfo.obj_para.value);      // Pramタグデータ
            }

            // An add failure frees the partly built info and returns -1 whatever code the add
            // gave; the context and reply buffer are not allocated yet, so nothing else needs
            // releasing.
            if (rrc < 0)
            {
                prilavel_lib.PrilavelFreeTCJ_CMD_INFO(ref info);
            }

            if (rrc < 0)
                return (-1);

            // コンテキスト情報保存
            TS16F27_attr_save attr_save = new TS16F27_attr_save();
            attr_save.callback = callback;
            attr_save.upara = upara;
            attr_save.rsp_info = rsp_info;

            // 返答情報領域の確保
            TCJ_CMD_ERR_INFO info2 = new TCJ_CMD_ERR_INFO();
            attr_save.erptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(info2));
            Marshal.StructureToPtr(info2, attr_save.erptr, false);

            // コンテキストの確保
            IntPtr sptr = GCHandle.ToIntPtr(GCHandle.Alloc(attr_save));

            // The native call receives the command by ref plus the reply buffer, the static
            // delegate and the handle pointer that callback_S16F27 later turns back into
            // attr_save.
            rrc = prilavel_api.GemSendS16F27(eqid, ref info, attr_save.erptr, cback_s16f27, sptr);

            // オブジェクトパラメータの解放
            prilavel_lib.PrilavelFreeTCJ_CMD_INFO(ref info);

            // info is already freed whatever rrc is; only the reply buffer and the handle depend
            // on the result, freed here on a negative code and otherwise in callback_S16F27.
            if (rrc < 0)    // エラー時
            {
                Marshal.FreeCoTaskMem(attr_save.erptr);
                GCHandle.FromIntPtr(sptr).Free();
            }
            return rrc;
        }

        /// <summary>
        /// Kept in a static field so the delegate handed to native code stays reachable after the
        /// send method returns.
        /// </summary>
        private static prilavel_api.CallbackS16F27Ptr cback_s16f27 = new prilavel_api.CallbackS16F27Ptr(callback_S16F27);
        private static int callback_S16F27(int eqid, int end_status, ref TCJ_CMD_ERR_INFO einfo, IntPtr save_ptr)
        {
            // コンテキストを復元
            TS16F27_attr_save attr_save = (TS16F27_attr_save)GCHandle.FromIntPtr(save_ptr).Target;

            // 処理終了
            if (end_status >= 0 )
            {
                attr_save.rsp_info.acka = einfo.acka;
                // err_flag is reset first and set only when the reply carries a non-null err_info,
                // whose TERR_INFO errcode and errtext go to set_obj_err.
                attr_save.rsp_info.err_flag = false;

                if (einfo.err_info != IntPtr.Zero)
                {
                    attr_save.rsp_info.err_flag = true;
                    TERR_INFO err = (TERR_INFO)Marshal.PtrToStructure(einfo.err_info, typeof(TERR_INFO));
                    attr_save.rsp_info.set_obj_err(err.errcode, err.errtext);
                }
                // The native reply is released after its contents are copied, and only for a
                // non-negative end_status; the user callback then runs in every case.
                prilavel_lib.PrilavelFreeTCJ_CMD_ERR_INFO(ref einfo);
            }

            // ユーザのコールバックを呼び出す
            attr_save.callback(eqid, end_status, ref attr_save.rsp_info, attr_save.upara);

            // メモリの解放
            Marshal.FreeCoTaskMem(attr_save.erptr);
            // Freed after the user callback, so save_ptr is not valid once this method returns.
            GCHandle.FromIntPtr(save_ptr).Free();

            //　終了
            return 0;
        }

        /// 	<summary>
        /// 上位ホストに制御ジョブ実行要求を送信する（同期要求）
        /// </summary>
        /// <param name="rsp_info">(o)上位ホストから回答された属性情報</param>
        /// 	<returns>0=正常終了:-1=指定ポートが存在しない -2=指定空き領域なし 
        /// 99=その他のエラー(GEM未オープンor未接続？etc)</returns>
        public int send_wait(ref PrilavelS16F27Rsp rsp_info)
        {
            if (this.CommandInfo == null)
                return (-1);
            if (rsp_info == null)
                return (-1);

            int rrc = 0;

            TCJ_CMD_INFO info = new TCJ_CMD_INFO();

            // コマンド情報初期化
            prilavel_lib.PrilavelInitTCJ_CMD_INFO(ref info, this.CommandInfo.cjid, this.CommandInfo.cmd);

            // オブジェクトパラメータ追加
            if (this.CommandInfo.para_flag)
            {
                rrc = prilavel_lib.PrilavelAddTCJ_CMD_INFO(ref info,     // Prmタグ要求設定構造体
                       this.CommandInfo.obj_para.name,              // Prmタグ名称
                       this.CommandInfo.obj_para.format,            // Prmタグフォーマット
                       this.CommandInfo.obj_para.size,              // Prmタグ計算サイズ
                       this.CommandInfo.obj_para.value);      // Prmタグデータ
            }

            if (rrc < 0)
            {
                prilavel_lib.PrilavelFreeTCJ_CMD_INFO(ref info);
            }

            if (rrc < 0)
                return (-1);

            // 返答情報の初期化
            TCJ_CMD_ERR_INFO einfo = new TCJ_CMD_ERR_INFO();

            // 上位ホストに制御ジョブ実行要求送信
            rrc = prilavel_api.GemSendS16F27(eqid, ref info, ref einfo, null, IntPtr.Zero);
            // info is released straight after the blocking send and before the result is checked,
            // so every path past the add check frees it once.
            prilavel_lib.PrilavelFreeTCJ_CMD_INFO(ref info);

            // This path copies the reply only for a return code of exactly 0, while
            // callback_S16F27 accepts any non-negative end_status.
            if (rrc == 0)
            {
                rsp_info.acka = einfo.acka;
                rsp_info.err_flag = false;
                if (einfo.err_info != IntPtr.Zero)
                {
                    rsp_info.err_flag = true;
                    TERR_INFO err = (TERR_INFO)Marshal.PtrToStructure(einfo.err_info, typeof(TERR_INFO));

                    rsp_info.set_obj_err(err.errcode, err.errtext);
                }
                prilavel_lib.PrilavelFreeTCJ_CMD_ERR_INFO(ref einfo);
            }

            return rrc;
        }

    }
}
