using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;

using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Infrastructure;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.ViewPackages;

using LicenseGenerator;

namespace LoggingFoot
{
    /// <summary> アプリケーションクラス.
    /// </summary>
    public class App : Application
    {
        #region Constructors

        /// <summary>
        /// 通常のコンストラクタ.
        /// </summary>
        public App()
            : base()
        {
            this.Startup += this._OnAppStartup;
        }

        #endregion
        #region Public methods

        /// <summary> アプリケーションのメイン処理(アプリケーション初期化処理).
        /// </summary>
        /// <sender>送信者</sender>
        /// <e></e>
        private void _OnAppStartup(object sender, StartupEventArgs e)
        {
            // ライセンスチェック処理.
            if (!this._CheckLicenseValidation())
            {
                SplashScreen splash = new SplashScreen("ViewPackages/AppImageResources/LoggingFootSplash.png");
                splash.Show(true);
            }

            // ビューコントローラを生成.
            VmViewController.CreateInstance();
            // ビューコントローラを初期化.
            VmViewController.ViewController.Initialize();
            // ビューコントローラを起動.
            VmViewController.ViewController.Startup();

            // DataAccessFactory初期化処理.        
            DomainDataAccessorFactory.Instance.Startup(ConfigurationManager.AppSettings);

            // オプション設定情報を取得.
            OptionSettingData _savedOptionSetting = OptionSettingDataAccessor.Instance.GetData();

            // 接続先情報を取得.
            ConnectionSettingData _savedConnectionSetting = ConnectionSettingDataAccessor.Instance.GetData();

            // インスタンスチェック.
            List<AppProcessData> runinglist = DomainUtility.CheckInstanceLock();

            if (runinglist != null)
            {
                // アプリケーション可否を判定する.
                if (runinglist.FindAll(f => f.ProcessMode == EnumDefinitions.ProcessModes.CLI_PROCESS).Count > 0)
                {
                    if (_savedOptionSetting == null || _savedOptionSetting.PermitState == EnumDefinitions.MultiStartPermissions.DENY)
                    {
                        string msg = Language.MSG_WINDOW_CLIENT_CANT_MULTI_STARTUP;
                        VmViewDefinitions.ShowErrorMessage(Application.Current.MainWindow, EnumDefinitions.ErrorLevels.WARNING, msg);
                        Application.Current.Shutdown();
                        return;
                    }
                }
            }

            // 起動パラメータがあるかチェック.
            if (e.Args.Length > 0)
            {
                if (runinglist != null)
                {
                    // ポート番号取得.
                    int portnumber = this._GetPortNumber(e.Args);

                    // 起動中の設定に存在するかチェック.
                    if (runinglist.Count(f => f.PortNumber == portnumber) > 0)
                    {
                        Application.Current.Shutdown();
                        return;
                    }
                }
            }

            // ビューコントローラ起動処理.
            VmViewController.ViewController.StartupCompleted(e.Args);

            // アプリケーション終了event登録.
            this.Exit += new ExitEventHandler(this._OnAppExit);

            return;
        }

        /// <summary> アプリケーション終了   
        /// </summary>
        /// <sender>送信者</sender>
        /// <e></e>
        private void _OnAppExit(object sender, ExitEventArgs e)
        {
            // ビューコントローラ終了.
            VmViewController.ViewController.Exit(ConfigurationManager.AppSettings);

            DomainUtility.ValidateClearInstanceLock();

            return;
        }

        /// <summary>  ポート番号取得
        /// </summary>
        /// <args></args>
        private int _GetPortNumber(string[] args)
        {
            #region 変数宣言

            int retvalue = -1;
            string[] paramary = args[0].Split(',');

            #endregion

            if (paramary[0].Equals(ConstDefinitions.START_PROCESS_IDENFIFY_WITH_PARAM) == true)
            {
                if (paramary.Length == 4)
                {
                    EnumDefinitions.WindowStates showwindow = EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY;
                    int isactiveclear = 0;
                    int.TryParse(paramary[1], out retvalue);
                    Enum.TryParse<EnumDefinitions.WindowStates>(paramary[2], out showwindow);
                    if (int.TryParse(paramary[3], out isactiveclear))
                    {
                        // IsActiveClearは不要（クライアントとして起動した場合でも、サーバーの設定は初期化しない）.
                        isactiveclear = 0;
                    }
                }
            }
            else if (paramary[0].Equals(ConstDefinitions.START_PROCESS_IDENFIFY_WITH_SETUP) == true)
            {
                if (paramary.Length == 2)
                {
                    int.TryParse(paramary[1], out retvalue);
                }
            }

            return retvalue;
        }

        #endregion
        #region Private methods

        /// <summary> ライセンスファイルのチェック処理.
        /// </summary>        
        private bool _CheckLicenseValidation()
        {
            string directoryname = ConstDefinitions.APP_CONFIGRATION_KEY_FILEPATH;           
            string path = ConfigurationManager.AppSettings[directoryname];          
            string fullxmlpathname = null;
            LicenseInfoData licenseinfo = null;

            fullxmlpathname = path + "LicenseInfoDataAccessor" + ConstDefinitions.PERSISTENT_DATA_FILE_EXTENSION;
            if (File.Exists(fullxmlpathname) == false)
            {
                return false;
            }
            licenseinfo = this._ReadPersistentFile<LicenseInfoData>(fullxmlpathname);
            if (licenseinfo == null)
            {
                return false;
            }

            string product = null;
            string version = null;
            string edition = null;
            string productid = null;
            string licensekey = null;
            if (this._ReadLicenseFile(licenseinfo.LicensedFile, out product, out version, out edition, out productid, out licensekey) == false)
            {
                return false;
            }

            // ライセンスのEdition取得.
            EnumDefinitions.LicenseEditions licenseedition = EnumDefinitions.LicenseEditions.FREE;
            Enum.TryParse(edition, out licenseedition);
            // ライセンス：無償版時は超えない.
            if (licenseedition == EnumDefinitions.LicenseEditions.FREE)
            {
                return false;
            }
        
            // ライセンス：限定期間試用版以上の場合.
            if (licenseedition >= EnumDefinitions.LicenseEditions.TRIAL07)
            {
                string trialpathfilename = null;
                TrialLicenseInfoData trialinfo = null;
                string fullname = "TrialLicenseInfoDataAccessor" + ConstDefinitions.PERSISTENT_DATA_FILE_EXTENSION;
                
                trialpathfilename = path + fullname;
                if (File.Exists(trialpathfilename) == false)
                {
                    return false;
                }
                trialinfo = this._ReadPersistentFile<TrialLicenseInfoData>(trialpathfilename);
                if (trialinfo == null)
                {
                    return false;
                }

                // トライアルファイルが存在するか.
                if (File.Exists(trialinfo.FullName) == false)
                {
                    return false;
                }

                // 制限日数取得.
                int limitday = 0;
                string creationdatestr = null;
                string printdatestr = null;
                string printdowdatestr = null;
                if (LicenseEncryptor.ReadValidityPeriodFile(trialinfo.FullName, product, version, productid, licensekey, out creationdatestr, out printdatestr, out printdowdatestr, out limitday) == false)
                {
                    return false;
                }
                // 日付チェック処理.
                string formatstr = "yyyy/MM/dd";
                DateTime currentdatetime = DateTime.Now;
                DateTime printdatetime = DateTime.Now;
                DateTime.TryParseExact(printdatestr, formatstr, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out printdatetime);
                DateTime printdowdatetime = DateTime.Now;
                DateTime.TryParseExact(printdowdatestr, formatstr, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out printdowdatetime);

                int serviceday = (currentdatetime - printdowdatetime).Days > 0 ? 1 : 0;
                if (limitday - (printdowdatetime - printdatetime).Days - serviceday <= 0)
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary> ライセンスファイルの読み込み処理.
        /// </summary>
        /// <fullname>フルパス</fullname>
        /// <product>製品名</product> 
        /// <version>バージョン</version> 
        /// <edition>エディション</edition> 
        /// <productid>製品ID</productid> 
        /// <licensekey>ライセンスキー</licensekey>
        /// <returns>読み込み成功/失敗</returns>
        private bool _ReadLicenseFile(string fullname, out string product, out string version, out string edition, out string productid, out string licensekey)
        {
            product = null;
            version = null;
            edition = null;
            productid = null;
            licensekey = null;
            string creationdatestr = null;
            string expdatestr = null;
            string guid = null;
            int latest = 0;

            try
            {
                if (File.Exists(fullname) == false)
                {
                    return false;
                }

                if (LicenseEncryptor.ReadLicenseFile(fullname, out product, out version, out edition, out creationdatestr, out expdatestr, out productid, out licensekey, out guid, out latest) == false)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary> ライセンスの永続データファイル読み込み.
        /// </summary>
        /// <fullname>フルパス</fullname>
        /// <returns>データ</returns>
        private TYPE _ReadPersistentFile<TYPE>(string fullname)
            where TYPE : new()
        {
            TYPE retvalue = default(TYPE);

            try
            {               
                using (StreamReader rdr = new StreamReader(fullname))
                {
                    XmlSerializer xs = XmlSerializer.FromTypes(new Type[] { typeof(TYPE) })[0];
                    retvalue = new TYPE();
                    retvalue = (TYPE)xs.Deserialize(rdr);
                }
            }
            catch (Exception)
            {
                return retvalue;
            }

            return retvalue;
        }

        #endregion
        #region Main method

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {            
            App app = new App();
            app.Run();
        }

        #endregion
    }
}
