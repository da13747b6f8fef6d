/*
 * Central store of the viewer's fixed values: file-dialog filter texts, file extensions, default
 * folders and file names, numeric limits and the delimiters used inside logging files. The six
 * filter properties are computed on every read by passing the extension constants (and, for
 * logging files, the product name) into language resource texts through String.Format. All other
 * members are static readonly fields set when the class is first used. The exceptions are
 * CATEGORY_START (10) and INTERNAL_CATEGORY_DEFINE_START (100), which are const and can therefore
 * be used in switch cases; their values are copied into calling code at compile time.
 */
using System;

namespace LoggingFoot.Domain.Definitions
{
    /// <summary>
    /// 定数定義クラス。
    /// </summary>
    public static class ConstDefinitions
    {
        /// <summary>
        /// ロギングファイルダイアログのフィルタ指定文字の取得プロパティ
        /// </summary>
        public static string LOGGING_FILE_DIALOG_FILTER
        {
            // The filter is rebuilt on each read, so it uses whatever
            // Language.CAP_FILEDIALOG_FILTER_LOGGING_FILE and VmViewDefinitions.ProductName return
            // at that moment rather than a value captured once.
            get
            {
                // The arguments fill placeholders in order: {0} is ".csv", {1} is the product name
                // and {2} is ".ftlog". A placeholder index of 3 or higher in the resource text
                // makes String.Format throw FormatException. Reading extension fields declared
                // further down is fine, because a property body runs only after the class's static
                // field initializers have finished.
                return String.Format(Infrastructure.Language.Language.CAP_FILEDIALOG_FILTER_LOGGING_FILE,
                    LOGCSV_FILE_EXTENSION, ViewPackages.VmViewDefinitions.ProductName, LOGGINGFT_FILE_EXTENSION);
            }
        }

        /// <summary>
        /// 着色基準ファイルダイアログのフィルタ指定文字の取得プロパティ
        /// </summary>
        public static string CFCND_FILE_DIALOG_FILTER
        {
            // The filter is recomputed from the coloring-condition resource text on every read, so
            // nothing is cached between calls.
            get
            {
                // Only one argument, ".cfcnd", is supplied, so the resource text may use {0} and
                // no higher placeholder index.
                return String.Format(Infrastructure.Language.Language.CAP_FILEDIALOG_FILTER_COLRING_COND,
                    COLORING_FILTER_SETTING_FILE_EXTENSION);
            }
        }

        /// <summary>
        /// 表示条件ファイルダイアログのフィルタ指定文字の取得プロパティ
        /// </summary>
        public static string VFCND_FILE_DIALOG_FILTER
        {
            // The filter is recomputed from the visibility-condition resource text on every read,
            // so nothing is cached between calls.
            get
            {
                // Only ".vfcnd" is supplied as {0}; any higher placeholder index in the resource
                // text makes String.Format throw.
                return String.Format(Infrastructure.Language.Language.CAP_FILEDIALOG_FILTER_VISIBILITY_COND,
                    VISIBILITY_FILTER_SETTING_FILE_EXTENSION);
            }
        }

        /// <summary>
        /// カテゴリ定義ファイルダイアログのフィルタ指定文字の取得プロパティ
        /// </summary>
        public static string CATDEF_FILE_DIALOG_FILTER
        {
            // The filter is recomputed from the category-definition resource text on every read,
            // so nothing is cached between calls.
            get
            {
                // Only ".catdef" is supplied as {0}; any higher placeholder index in the resource
                // text makes String.Format throw.
                return String.Format(Infrastructure.Language.Language.CAP_FILEDIALOG_FILTER_CATEGORY_COND,
                    USER_DEFINITION_CATEGORY_FILE_EXTENSION);
            }
        }

        /// <summary>
        /// LICENSE認証ファイルダイアログのフィルタ指定文字の取得プロパティ
        /// </summary>
        public static string LICENSE_FILE_DIALOG_FILTER
        {
            // The filter is recomputed from the license resource text on every read, so nothing is
            // cached between calls.
            get
            {
                // Two arguments are supplied: {0} is ".lic" and {1} is ".aut".
                // LICENSE_VALIDITYPERIOD_FILE_EXTENSION is not among them.
                return String.Format(Infrastructure.Language.Language.CAP_FILEDIALOG_FILTER_LICENSE_FILE,
                LICENSE_AUTHENTICATION_FILE_EXTENSION, LICENSE_AUTHENTICATED_FILE_EXTENSION);
            }
        }

        /// <summary>
        /// SETUPファイルダイアログのフィルタ指定文字の取得プロパティ
        /// </summary>
        public static string SETUP_FILE_DIALOG_FILTER
        {
            // The filter is recomputed from the setup-file resource text on every read, so nothing
            // is cached between calls.
            get
            {
                // Only ".setup" is supplied as {0}; any higher placeholder index in the resource
                // text makes String.Format throw.
                return String.Format(Infrastructure.Language.Language.CAP_FILEDIALOG_FILTER_SETUP_FILE, SETUP_PARAMETER_FILE_EXTENSION);
            }
        }

        /// <summary>
        /// プロダクトv1を示す文字列
        /// ※この文字列が設定ファイルのV:値に記載されている場合、排他しないように対象外とする。
        /// </summary>
        public static readonly string PRODUCT_VERSION1 = "v1";

        /// <summary>
        /// ウィンドウクローズを解除するためのオプション
        /// </summary>
        public static readonly string CLIENT_TRIGGER_WINDOW_UNLOCK_CODE = "CLIENT_UNLOCKER";

        /// <summary>
        /// 構成ファイルパスキー
        /// </summary>
        public static readonly string APP_CONFIGRATION_KEY_FILEPATH = "ConfigurationFilePath";

        /// <summary>
        /// インスタンスロックのフォルダパス
        /// </summary>
        public static readonly string APP_INSTANCELOCK_FILEPATH = @"C:\ProgramData\LoggingFt\system\";

        /// <summary>
        /// インスタンスロックのファイル名称
        /// </summary>
        public static readonly string APP_INSTANCELOCK_NAME = @"instlock";

        /// <summary>
        /// SETUPファイル取り扱いのワーキングディレクトリ
        /// </summary>
        public static readonly string SETUPFILE_WORKINGPATH = @"C:\ProgramData\LoggingFt\system\_temp\";

        /// <summary>
        /// ログファイルの設定ファイル名
        /// </summary>
        public static readonly string DEFAULT_CURRENT_FILENAME = "CurrentLog";

        /// <summary>
        /// アーカイブファイル基本名
        /// </summary>
        public static readonly string DEFAULT_ARCHIVE_FILENAME = "ArchiveLog_";

        /// <summary>
        /// ログファイル等の保存のための既定ディレクトリ
        /// </summary>
        public static readonly string DEFAULT_STOREDPATH = @"C:\ProgramData\LoggingFt\viewer\log\";

        /// <summary>
        /// 表示行数の最小値
        /// </summary>
        public static readonly int MAX_DISPLAY_LINES_LOWER = 100;

        /// <summary>
        /// 表示行数の最大値
        /// </summary>
        public static readonly int MAX_DISPLAY_LINES_UPPER = 10000;

        /// <summary>
        /// アーカイブファイルの最小サイズ
        /// </summary>
        public static readonly ulong MIN_ARCHIVE_FILE_SIZE = 1;

        /// <summary>
        /// アーカイブファイルの最大サイズ
        /// </summary>
        public static readonly ulong MAX_ARCHIVE_FILE_SIZE = 256 * 1024;

        /// <summary>
        /// 接続ポート番号下限値
        /// </summary>
        public static readonly int MIN_CONNECTION_PORT = 49152;

        /// <summary>
        /// 接続ポート番号上限値
        /// </summary>
        public static readonly int MAX_CONNECTION_PORT = 65535;


        /// <summary>
        /// システムの無指定カテゴリ文字
        /// </summary>
        public static readonly string LOGGING_CATEGORY_NON = "NON";

        /// <summary>
        /// システムの無指定重要度文字
        /// </summary>
        public static readonly string LOGGING_SEVERITY_NON = "NON";

        /// <summary>
        /// カテゴリ設定 ”指定”
        /// </summary>
        public static readonly string CATEGORY_SETTING_CUSTOM = "_CUSTOM_";

        /// <summary>
        /// カテゴリ設定 ”既定”
        /// </summary>
        public static readonly string CATEGORY_SETTING_DEFAULT = "_DEFAULT_";

        /// <summary>
        /// フィルタ 着色条件を持つ最大数
        /// </summary>
        public static readonly int COLORING_FILTER_SETTING_NUM = 20;

        /// <summary>
        /// フィルタ 表示条件を持つ最大数
        /// </summary>
        public static readonly int VISIVILITY_FILTER_SETTING_NUM = 20;

        /// <summary>
        /// 高度検索フィルターを持つ最大数
        /// </summary>
        public static readonly int ADVANCEDSERACH_FILTER_SETTING_NUM = 10;

        /// <summary>
        /// パネル最大数
        /// </summary>
        public static readonly int MAX_TABITEM_NUM = 11;

        /// <summary>
        /// ロギングファイル内 詳細内容セクションの左区切り記号
        /// ※ファイルに書き込まれる区切りはConstDefinitions.SEPARATEの持ち方と左右が違います。
        /// </summary>
        public static readonly string LOGGING_FILE_CONTENT_SEPARATOR_L = "[";

        /// <summary>
        /// ロギングファイル内 詳細内容セクションの右区切り記号
        /// ※ファイルに書き込まれる区切りはConstDefinitions.SEPARATEの持ち方と左右が違います。
        /// </summary>
        public static readonly string LOGGING_FILE_CONTENT_SEPARATOR_R = "],";

        /// <summary>
        /// ロギングファイル内 メッセージ項の左区切り記号
        /// ※ファイルに書き込まれる区切りはConstDefinitions.SEPARATEの持ち方と左右が違います。
        /// </summary>
        public static readonly string LOGGING_FILE_MESSAGE_SEPARATOR_L = "[\"";

        /// <summary>
        /// ロギングファイル内 メッセージ項の右区切り記号
        /// ※ファイルに書き込まれる区切りはConstDefinitions.SEPARATEの持ち方と左右が違います。
        /// </summary>
        public static readonly string LOGGING_FILE_MESSAGE_SEPARATOR_R = "\"]";

        /// <summary>
        /// 永続化データ拡張子
        /// </summary>
        public static readonly string PERSISTENT_DATA_FILE_EXTENSION = ".ftml";

        /// <summary>
        /// 着色条件設定ファイル拡張子
        /// </summary>
        public static readonly string COLORING_FILTER_SETTING_FILE_EXTENSION = ".cfcnd";

        /// <summary>
        /// 表示条件設定ファイル拡張子
        /// </summary>
        public static readonly string VISIBILITY_FILTER_SETTING_FILE_EXTENSION = ".vfcnd";

        /// <summary>
        /// カテゴリ定義編集の永続化データ拡張子
        /// </summary>
        public static readonly string USER_DEFINITION_CATEGORY_FILE_EXTENSION = ".catdef";

        /// <summary>
        /// LICENSE認証ファイル拡張子
        /// </summary>
        public static readonly string LICENSE_AUTHENTICATION_FILE_EXTENSION = ".lic";

        /// <summary>
        /// LICENSE認証完了ファイル拡張子
        /// </summary>
        public static readonly string LICENSE_AUTHENTICATED_FILE_EXTENSION = ".aut";

        /// <summary>
        /// LICENSE試用完了ファイル拡張子
        /// </summary>
        public static readonly string LICENSE_VALIDITYPERIOD_FILE_EXTENSION = ".prd";

        /// <summary>
        /// SETUPファイル拡張子
        /// </summary>
        public static readonly string SETUP_PARAMETER_FILE_EXTENSION = ".setup";

        /// <summary>
        /// ロギングFtファイル拡張子
        /// </summary>
        public static readonly string LOGGINGFT_FILE_EXTENSION = ".ftlog";

        /// <summary>
        /// LOGCSVファイル拡張子
        /// </summary>
        public static readonly string LOGCSV_FILE_EXTENSION = ".csv";

        /// <summary>
        /// 認証ファイル記載の接頭語
        /// </summary>
        public static readonly string AUTHENTICATED_PREFIX = "Authenticated";

        /// <summary>
        /// 認証ファイル記載の認証日時のフォーマット
        /// </summary>
        public static readonly string AUTHENTICATED_DATETIME_FORMAT = "yyyy/MM/dd-HH:mm:ss";

        /// <summary>
        /// パラメータにより起動したプロセスの識別文字
        /// </summary>
        public static readonly string START_PROCESS_IDENFIFY_WITH_PARAM = "WITH_PARAM";

        /// <summary>
        /// SETUPにより起動したプロセスの識別文字
        /// </summary>
        public static readonly string START_PROCESS_IDENFIFY_WITH_SETUP = "WITH_SETUP";

        /// <summary>
        /// 共有ログカテゴリの開始値(既定カテゴリ APP～COMM の次)
        /// </summary>
        public const int CATEGORY_START = 10;

        /// <summary>
        /// 内部ログカテゴリの開始値(共有ログカテゴリの範囲の外)
        /// </summary>
        public const int INTERNAL_CATEGORY_DEFINE_START = 100;
    }
}
