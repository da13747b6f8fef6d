using System.Text;
using System.Windows.Media;

namespace LoggingFoot.Domain.Param
{
    /// <summary>
    /// 設定ダイアログ_一般設定操作パラメータクラス
    /// </summary>
    public class GeneralSettingParam : ASettingParam, Application.IDomainParam
    {
        /// <summary>
        /// 表示データ行数
        /// </summary>
        public int MaxDisplayedLines { get; set; }

        /// <summary>
        /// 自動スクロールの有効化
        /// </summary>
        public bool AutoScrollEnabled { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public Brush BackgroundColor { get; set; }

        /// <summary>
        /// 境界色
        /// </summary>
        public Brush BorderColor { get; set; }

        /// <summary>
        /// アーカイブファイルサイズ
        /// </summary>
        public uint ArchivingSize { get; set; }

        /// <summary>
        /// アーカイブファイルサイズの単位（KB，MB）
        /// </summary>
        public Definitions.EnumDefinitions.UnitSize ArchivedSizeUnit { get; set; }

        /// <summary>
        /// アーカイブファイルパス
        /// </summary>
        public string ArchivedFilePath { get; set; }

        /// <summary>
        /// アーカイブファイル名称
        /// </summary>
        public string ArchivedFileName { get; set; }

        /// <summary>
        /// 現在ファイルパス
        /// </summary>
        public string CurrentFilePath { get; set; }

        /// <summary>
        /// 現在ファイル名称
        /// </summary>
        public string CurrentFileName { get; set; }

        /// <summary>
        /// ファイル出力の文字コード
        /// </summary>
        public System.Text.Encoding WriteEncoding { get; set; }

        /// <summary>
        /// ファイル入力文字コード
        /// </summary>
        public System.Text.Encoding ReadEncoding { get; set; }

        /// <summary>
        /// 構成ファイルパス
        /// </summary>
        public string ConfigurationFilePath { get; set; }

        /// <summary>
        /// ポート番号
        /// </summary>
        public int PortNumber { get; set; }

        /// <summary>
        /// 内部ログが画面表示される設定
        /// </summary>
        public bool InternalLogOutputDisplayEnabled { get; set; }

        /// <summary>
        /// 内部ログがファイル出力される設定
        /// </summary>
        public bool InternalLogOutputFileEnalbed { get; set; }

        /// <summary>
        /// 状態設定
        /// </summary>
        public Definitions.EnumDefinitions.WindowStates WindowState { get; set; }

        /// <summary>
        /// 最前面表示設定
        /// </summary>
        public bool TopMostView { get; set; }

        /// <summary>
        /// ロック状態
        /// </summary>
        public Definitions.EnumDefinitions.WindowLocks LockState {get;set;}

        /// <summary>
        /// 多重起動
        /// </summary>
        public Definitions.EnumDefinitions.MultiStartPermissions PermitState { get; set; }

        /// <summary>
        /// 設定ファイルパスワード
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="maxlines">表示データ行数</param>
        /// <param name="autoscroll">自動スクロールの有効化</param>
        /// <param name="back">背景色</param>
        /// <param name="border">境界色</param>
        /// <param name="archivingsize">アーカイブファイルサイズ</param>
        /// <param name="sizeunit">アーカイブファイルサイズの単位（KB，MB）</param>
        /// <param name="archivedpath">アーカイブファイルパス</param>
        /// <param name="archivename">アーカイブファイル名称</param>
        /// <param name="currentpath">現在ファイルパス</param>
        /// <param name="currentname">現在ファイル名称</param>
        /// <param name="configpath">構成ファイルパス</param>
        /// <param name="portnumber">ポート番号</param>
        /// <param name="interdisplay">内部ログが画面表示される設定</param>
        /// <param name="interfile">内部ログがファイル出力される設定</param>
        /// <param name="encwrite">ファイル出力の文字コード</param>
        /// <param name="encread">ファイル入力文字コード</param>
        /// <param name="state">ウィンドウ状態</param>
        /// <param name="topmostview">最前面表示設定</param>
        /// <param name="locks">ロック状態</param>
        /// <param name="permit">多重起動</param>
        /// <param name="password">設定ファイルパスワード</param>
        public GeneralSettingParam(int maxlines, bool autoscroll, Brush back, Brush border,
            uint archivingsize, Definitions.EnumDefinitions.UnitSize sizeunit, string archivedpath, string archivename, string currentpath, string currentname,
            string configpath, int portnumber, bool interdisplay, bool interfile, System.Text.Encoding encwrite, System.Text.Encoding encread, 
            Definitions.EnumDefinitions.WindowStates state, bool topmostview, Definitions.EnumDefinitions.WindowLocks locks, Definitions.EnumDefinitions.MultiStartPermissions permit, string password) : base(Definitions.EnumDefinitions.SettingCommand.SAVE)
        {
            // Nothing is range-checked here. Display lines, archive size and port are expected to
            // fall within the bounds in ConstDefinitions (100 to 10000 lines, 1 to 262144 size
            // units, ports 49152 to 65535), and those checks must happen before this parameter is
            // built.
            this.MaxDisplayedLines = maxlines;
            this.AutoScrollEnabled = autoscroll;
            this.BackgroundColor = back;
            this.BorderColor = border;
            // ArchivingSize is only a number; its meaning comes from ArchivedSizeUnit. For
            // example, 5 with MB stands for five megabytes, while 5 with KB stands for five
            // kilobytes.
            this.ArchivingSize = archivingsize;
            this.ArchivedSizeUnit = sizeunit;
            this.ArchivedFilePath = archivedpath;
            this.ArchivedFileName = archivename;
            this.CurrentFilePath = currentpath;
            this.CurrentFileName = currentname;
            this.ConfigurationFilePath = configpath;
            this.PortNumber = portnumber;
            this.InternalLogOutputDisplayEnabled = interdisplay;
            this.InternalLogOutputFileEnalbed = interfile;
            // Write and read encodings are separate, so a file written in one encoding can be read
            // back with a different one.
            this.WriteEncoding = encwrite;
            this.ReadEncoding = encread;
            this.WindowState = state;
            this.TopMostView = topmostview;
            this.LockState = locks;
            this.PermitState = permit;
            // The password is held as a plain string in this object for its whole life.
            this.Password = password;
        }

        /// <summary>
        /// 指示命令のみを引数にもつコンストラクタ
        /// </summary>
        /// <param name="command">指示命令</param>
        public GeneralSettingParam(Definitions.EnumDefinitions.SettingCommand command) : base(command)
        {
        }
    }
}
