namespace LoggingFoot.Domain.Definitions
{
    /// <summary>
    /// 列挙定義クラス。
    /// </summary>
    public partial class EnumDefinitions
    {
        /// <summary>
        /// ライセンス認証状況を示す列挙型
        /// </summary>
        public enum LicenseState
        {
            /// <summary>
            /// 通常：既定法則で有効期間内にリースされた場合
            /// </summary>
            NORMAL,

            /// <summary>
            /// 通常：有効期限切れ、アプリケーション動作不可
            /// </summary>
            ERROR,

            /// <summary>
            /// 有効期限切れ
            /// </summary>
            TRIALOVER,
        }

        /// <summary>
        /// ライセンスエディション
        /// </summary>
        public enum LicenseEditions
        {
            /// <summary>
            /// 無料
            /// </summary>
            FREE,

            /// <summary>
            /// プライベート
            /// </summary>
            PRIVATE,

            /// <summary>
            /// ビジネス
            /// </summary>
            BUSINESS,

            /// <summary>
            /// プロフェッショナル
            /// </summary>
            PROFESSIONAL,

            /// <summary>
            /// エンタープライズ
            /// </summary>
            ENTERPRISE,

            /// <summary>
            /// ７トライアル
            /// </summary>
            TRIAL07,

            /// <summary>
            /// ３０トライアル
            /// </summary>
            TRIAL30,

            /// <summary>
            /// ６０トライアル
            /// </summary>
            TRIAL60,

            /// <summary>
            /// オプション有効判定(LicenseEditionData.OptionEnable)で使うエディション
            /// </summary>
            STANDARD,
            AD1,
            AD3,
            AD4M,
            AD4S,
            AD5,
            AD7,
            INVALID,
            AD8,
        }

        /// <summary>
        /// 言語設定時の言語論理値
        /// </summary>
        public enum SelectedLanguage
        {
            /// <summary>
            /// 日本語
            /// </summary>
            JAPANESE,

            /// <summary>
            /// 英語
            /// </summary>
            ENGLISH,
        }

        /// <summary>
        /// フィルタ検索条件のタイプ
        /// </summary>
        public enum FilterMatchingCondition
        {
            /// <summary>
            /// 完全な単語としての検索
            /// </summary>
            EXACT_MATCH,
            /// <summary>
            /// 部分一致
            /// </summary>
            PARTIAL_MATCH
        }

        /// <summary>
        /// ログ受信のロギングの状態種別（各状態の文字列も取得）
        /// </summary>
        public enum LoggingStates
        {
            /// <summary>
            /// 停止状態での初期値
            /// </summary>
            STOPPED = 0,

            /// <summary>
            /// 動作中
            /// </summary>
            LOGGING,

            /// <summary>
            /// 一時停止中
            /// </summary>
            PAUSING,

            /// <summary>
            /// サスペンド中
            /// </summary>
            SUSPEND,

            /// <summary>
            /// ファイル一時停止中
            /// </summary>
            FILEPAU,

            /// <summary>
            /// ファイルサスペンド中
            /// </summary>
            FILESUS
        }

        /// <summary>
        /// カテゴリ定義の種別
        /// </summary>
        public enum CategoryDefineTypes
        {
            /// <summary>
            /// アプリケーション内のカテゴリー
            /// </summary>
            BUILTIN,

            /// <summary>
            /// カテゴリファイル記載の内部
            /// </summary>
            INTERNAL,

            /// <summary>
            /// カテゴリファイル記載の既定
            /// </summary>
            DEFAULT,

            /// <summary>
            /// カテゴリファイル記載のユーザ定義
            /// </summary>
            USERDEF,
            /// <summary>
            /// CREATE is not used by the default accessor; user-created categories may use it.
            /// </summary>
            CREATE ,
        }

        /// <summary>
        /// 送信コマンドの種別
        /// </summary>
        public enum MessageCommand
        {
            /// <summary>
            /// ただのメッセージ
            /// </summary>
            MSG,

            /// <summary>
            /// 表示領域に関するコマンド
            /// </summary>
            WND,

            /// <summary>
            /// カテゴリに関するコマンド
            /// </summary>
            CAT,

            /// <summary>
            /// 重要度に関するコマンド
            /// </summary>
            EVT,

            /// <summary>
            /// 動作エラー
            /// </summary>
            ERR,

            /// <summary>
            /// 動作終了
            /// </summary>
            END
        }

        /// <summary>
        /// ログの重要度
        /// </summary>
        public enum ErrorLevels
        {
            /// <summary>
            /// INFO
            /// </summary>
            INFO,

            /// <summary>
            /// WARNING
            /// </summary>
            WARNING,

            /// <summary>
            /// ERROR
            /// </summary>
            ERROR,

            /// <summary>
            /// FATAL
            /// </summary>
            FATAL
        }

        /// <summary>
        /// 一般設定モード種別
        /// </summary>
        public enum SettingMode
        {
            /// <summary>
            /// 一般設定
            /// </summary>
            GENERAL_SETTINGS,
            /// <summary>
            /// 表示条件フィルタ
            /// </summary>
            VISIBLITY_FILTER,
            /// <summary>
            /// 着色条件フィルタ
            /// </summary>
            COLORING_FILTER,
            /// <summary>
            /// 拡張設定
            /// </summary>
            ADVANCED_SETTINGS
        }

        /// <summary>
        /// 一般設定ダイアログ操作種別
        /// </summary>
        public enum SettingCommand
        {
            /// <summary>
            /// 一般設定モード時の初期化
            /// </summary>
            INIT,
            /// <summary>
            /// 保存
            /// </summary>
            SAVE,
            /// <summary>
            /// キャンセル
            /// </summary>
            CANCEL
        }

        /// <summary>
        /// 設定ダイアログ操作結果
        /// </summary>
        public enum SettingResult
        {
            /// <summary>
            /// 保存済み
            /// </summary>
            SAVED,
            /// <summary>
            /// キャンセル済み
            /// </summary>
            CANCELED
        }

        /// <summary>
        /// 一般設定での文字サイズ指定単位
        /// </summary>
        public enum UnitSize
        {
            /// <summary>
            /// KB
            /// </summary>
            KB=1,
            /// <summary>
            /// MB
            /// </summary>
            MB=2,
            GB,
            TB,
        }

        /// <summary>
        /// ウィンドウ状態設定
        /// </summary>
        public enum WindowStates
        {
            /// <summary>
            /// ウィンドウ通常表示
            /// </summary>
            SHOW_WINDOW_NORMALY,

            /// <summary>
            /// ウィンドウ最大化
            /// </summary>
            SHOW_WINDOW_MAXIMIZE,

            /// <summary>
            /// 最小化(タスクバー常駐)
            /// </summary>
            MINIMIZE_IN_TASKBAR,

            /// <summary>
            /// 最小化（タスクトレイ格納）
            /// </summary>
            HIDE_IN_TASKTRAY,

            /// <summary>
            /// ウィンドウ非表示（最小化）非表示＋タスクトレイ常駐
            /// </summary>
            WINDOW_HIDDEN
        }

        /// <summary>
        /// ウィンドウロック状態
        /// </summary>
        public enum WindowLocks
        {
            /// <summary>
            /// 無効
            /// </summary>
            DISABLE,

            /// <summary>
            /// 有効
            /// </summary>
            ENABLE
        }

        /// <summary>
        /// 多重起動許可設定
        /// </summary>
        public enum MultiStartPermissions
        {
            /// <summary>
            /// 許可
            /// </summary>
            PERMIT,

            /// <summary>
            /// 拒否
            /// </summary>
            DENY
        }

        /// <summary>
        /// 高度検索ウィンドウのタブアイテム種別
        /// </summary>
        public enum AdvancedSearchTabItemTypes
        {
            /// <summary>
            /// ビルトインタブアイテム
            /// ほかのタブアイテムで使う部品パネルを含む。
            /// </summary>
            BUILTIN,

            /// <summary>
            /// 追加可能タブアイテム
            /// ＋
            /// </summary>
            ADDABLE,

            /// <summary>
            /// 既知のフィルタ
            /// </summary>
            ADDED
        }

        /// <summary>
        /// The direction of a search relative to the start ID.
        /// </summary>
        public enum SearchDir
        {
            PREV,
            NEXT
        }
        
        /// <summary>
        /// PREVLIMIT and NEXTLIMIT report that the search reached the start or end of the list
        /// without wrapping around.
        /// </summary>
        public enum SearchResult
        {
            NOTFOUND,
            MATCHED,
            PREVLIMIT,
            NEXTLIMIT
        }

        /// <summary>
        /// The mode the process runs in; CLI_PROCESS is used when starting fails because of the
        /// exclusive lock.
        /// </summary>
        public enum ProcessModes
        {
            /// <summary>
            /// 通常操作
            /// </summary>
            GUI_PROCESS,

            /// <summary>
            /// 排他で起動失敗時
            /// </summary>
            CLI_PROCESS

        }

        /// <summary>
        /// The member order fixes the numeric values; DEFAULT is 0, so it is the value a field
        /// holds before it is set.
        /// </summary>
        public enum CategorySourceType
        {
            /// <summary>
            /// ビルトインカテゴリ
            /// </summary>
            DEFAULT,

            /// <summary>
            /// カテゴリファイル
            /// </summary>
            CATFILE,

            /// <summary>
            /// ユーザ定義
            /// </summary>
            USERDEF,

            /// <summary>
            /// プログラムデータ
            /// </summary>
            PROGRAM
        }
    }
}
