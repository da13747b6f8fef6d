/*
 * Handles license-related domain requests, plus a window-lock shield request and a settings-export
 * request, each routed by the runtime type of its parameter object. No method returns its outcome
 * to the caller; each one publishes results by updating shared singleton data accessors (license
 * info, authentication result, trial remaining days, error info, window state). Authentication
 * decrypts and validates a license file through LicenseEncryptor, writes an authenticated copy
 * into the license directory and, for trial editions, creates a validity-period file. Check-in
 * derives the remaining trial days from that file and sets the license state. Check-out stamps the
 * last-update date that the next check-in measures usage against.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows;
using LicenseGenerator;
using LoggingFoot.Domain.Command;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using static LoggingFoot.Domain.Definitions.EnumDefinitions;
using LoggingFoot.Domain.Param;
using LoggingFoot.Infrastructure.Language;

namespace LoggingFoot.Domain.Service
{
    /// --------------------------------------------------------------------
    /// <summary>
    /// The Domain class for Logging License
    /// </summary>
    /// --------------------------------------------------------------------
    public class DomainLoggingLicenseService : DomainBase, ILoggingLicenseService
    {
        /// <summary>
        /// The cast to dynamic makes overload resolution happen at run time, so the private
        /// _Execute overload whose parameter type matches the actual runtime type of param is
        /// chosen; a parameter type with no matching overload fails at run time rather than at
        /// compile time.
        /// </summary>
        protected override void _ExecuteDomain<PARAM>(PARAM param) { _Execute((dynamic) param); }

        #region License関連
        
        /// --------------------------------------------------------------------
        /// <summary>
        /// License authentication requested
        /// </summary>
        /// <param name="param">License Authentication Parameter</param>
        /// --------------------------------------------------------------------
        private void _Execute(LicenseAuthenticationParam param)
        {
            // Authenticates a raw license file chosen by the user: the file is fully validated, an
            // authenticated copy is written, and the resulting license info is published for the
            // UI.
            string fullname = param.FullName;
            string product = null;
            string version = null;
            string edition = null;
            string productid = null;
            string licensekey = null;
            string appid = null;
            string issueddatetime = null;
            // The eight-value read runs every validation step (edition, application ID, product
            // ID, license key); on any failure it has already posted a warning, so nothing further
            // happens here.
            if( _ReadLicenseFile( fullname, out product, out version, out edition, out appid, out productid, out licensekey, out issueddatetime ) )
            {
                LicenseEditions editionenum = LicenseEditions.FREE;
                LicenseEditionData lineditiondata = null;
                if( Enum.TryParse( edition, out editionenum ) )
                {
                    // A null result here means the edition name is not in the edition table;
                    // _ReadLicenseFile has already rejected that case, so by this point an entry
                    // is found.
                    lineditiondata = LicenseEditionDataAccessor.Instance.Find( f => f.Edition == editionenum );
                }
                // The license directory comes from the LicenseFilePath app setting, with a fixed
                // ProgramData folder as the fallback. The value is concatenated directly with file
                // names, so a configured path must end with a directory separator.
                var directry = System.Configuration.ConfigurationManager.AppSettings[ "LicenseFilePath" ];
                if ( string.IsNullOrEmpty( directry ) ) directry = @"C:\ProgramData\LoggingFt\system\license\";
                if( !Directory.Exists( directry ) ) Directory.CreateDirectory( directry );
                
                // Editions whose enum value is at least TRIAL07 are handled as trial editions,
                // which means the declared order of LicenseEditions matters.
                if( editionenum >= LicenseEditions.TRIAL07 )
                {
                    int remaingdays = 0;
                    var licinfodata = LicenseInfoDataAccessor.Instance.GetData();
                    // The trial clock is started only when no authenticated file is on record, or
                    // when the recorded file's product ID, license key and edition differ from
                    // this license. Re-authenticating the same license therefore does not reset
                    // the remaining days.
                    var licunauthenticated = string.IsNullOrEmpty( licinfodata.LicensedFile ) || !_IsAlreadyAuthentication( licinfodata.LicensedFile, licinfodata.ProductID, licensekey, edition );
                    if( licunauthenticated )
                    {
                        var period = lineditiondata.ValidityPeriod;
                        // The validity file takes the license file's base name plus the
                        // validity-period extension. The setup export rebuilds this same name from
                        // the licensed file, so the two naming rules must stay in step.
                        var fname = directry + Path.GetFileNameWithoutExtension( fullname ) + ConstDefinitions.LICENSE_VALIDITYPERIOD_FILE_EXTENSION;
                        // The validity file starts with the edition's full ValidityPeriod. Its
                        // path is recorded only when creation succeeds, but the remaining-days
                        // notice goes out either way.
                        var success = LicenseEncryptor.CreateValidityPeriodFile( fname, product, version, productid, licensekey, period );
                        if ( success )
                        {
                            TrialLicenseInfoDataAccessor.Instance.UpdateData( new TrialLicenseInfoData( fname ) );
                        }
                        remaingdays = period;
                        // The final false marks this notice as coming from authentication rather
                        // than from an initialising check-in.
                        TrialLicenseRemainingDaysDataAccessor.Instance.UpdateData( new TrialLicenseRemainingDaysData( productid, licensekey, lineditiondata, remaingdays, false ) );
                    }
                }

                var filename = Path.GetFileNameWithoutExtension( fullname );
                var fileext = ConstDefinitions.LICENSE_AUTHENTICATED_FILE_EXTENSION;
                var filepath = directry + filename + fileext;
                // A freshly authenticated license starts with a use count of 1. An import raises
                // the stored count by one instead.
                var usecount = 1;
                // The authenticated copy lives beside the validity file, under the license's base
                // name with the authenticated extension.
                var written = _WriteAuthenticatedLicenseFile( filepath, product, version, edition, appid, productid, licensekey, issueddatetime, usecount );
                if( !written )
                {
                    var message = Language.MSG_LICENSE_VALIDATE_CREATION_FAILED;
                    // A failed write is reported only as a warning. The license info below is
                    // still published, pointing at filepath.
                    ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                }
                // LicensedFile now points to the authenticated copy, which is the path that
                // check-in and check-out read later.
                LicenseInfoDataAccessor.Instance.UpdateData( new LicenseInfoData( lineditiondata, productid, filepath ) );
                LicenseAuthenticationResultDataAccessor.Instance.UpdateData( new LicenseAuthenticationResultData( productid, licensekey, lineditiondata ) );
            }
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Authenticated license file import requested
        /// </summary>
        /// <param name="param">Authenticated License File Parameter</param>
        /// --------------------------------------------------------------------
        private void _Execute(AuthenticatedLicenseFileParam param)
        {
            // Imports a file that was already authenticated, for example one carried over from
            // another installation. It shares the trial and publishing flow of the raw-license
            // path, but validates the file differently.
            string fullname = param.FullName;
            string product = null;
            string version = null;
            string edition = null;
            string appid = null;
            string productid = null;
            string licensekey = null;
            string issueddatetime = null;
            var usecount = 0;
            // Reading an authenticated file checks the file-name application ID and the product
            // prefix and name, instead of the product ID and license key checks.
            if (_ReadAuthenticatedLicenseFile(fullname, out product, out version, out edition, out appid, out productid, out licensekey, out issueddatetime, out usecount))
            {
                LicenseEditions editionenum = LicenseEditions.FREE;
                LicenseEditionData lineditiondata = null;
                if (Enum.TryParse(edition, out editionenum))
                {
                    lineditiondata = LicenseEditionDataAccessor.Instance.Find(f => f.Edition == editionenum);
                }
                var directry = System.Configuration.ConfigurationManager.AppSettings["LicenseFilePath"];
                if (string.IsNullOrEmpty(directry)) directry = @"C:\ProgramData\LoggingFt\system\license\";

                if( editionenum >= LicenseEditions.TRIAL07 )
                {
                    int remaingdays = 0;
                    var licinfodata = LicenseInfoDataAccessor.Instance.GetData();
                    var licunauthenticated = string.IsNullOrEmpty( licinfodata.LicensedFile ) || !_IsAlreadyAuthentication( licinfodata.LicensedFile, licinfodata.ProductID, licensekey, edition );
                    if( licunauthenticated )
                    {
                        var period = lineditiondata.ValidityPeriod;
                        // The validity-file name is derived from the imported file's base name, so
                        // it matches the name the export step rebuilds from LicensedFile.
                        var fname = directry + Path.GetFileNameWithoutExtension(fullname) + ConstDefinitions.LICENSE_VALIDITYPERIOD_FILE_EXTENSION;
                        var success = LicenseEncryptor.CreateValidityPeriodFile( fname, product, version, productid, licensekey, period );
                        if ( success )
                        {
                            TrialLicenseInfoDataAccessor.Instance.UpdateData( new TrialLicenseInfoData( fname ) );
                        }
                        remaingdays = period;
                        TrialLicenseRemainingDaysDataAccessor.Instance.UpdateData( new TrialLicenseRemainingDaysData( productid, licensekey, lineditiondata, remaingdays, false ) );
                    }
                }

                // Unlike the raw-license path, the imported file keeps its full name, extension
                // included, and is rewritten into the license directory.
                var filename = Path.GetFileName(fullname);
                var filepath = directry + filename;
                // Each import raises the use count read from the file by one; a file read with a
                // count of 2 is written back with 3.
                var specifylicensecount = usecount + 1;
                var resauthnticated = _WriteAuthenticatedLicenseFile( filepath, product, version, edition, appid, productid, licensekey, issueddatetime, specifylicensecount );
                if( !resauthnticated )
                {
                    var message = Language.MSG_LICENSE_VALIDATE_CREATION_FAILED;
                    ErrorInfoDataAccessor.Instance.UpdateData(new ErrorInfoData("VmVersionWindow", ErrorLevels.WARNING, message));
                }
                LicenseInfoDataAccessor.Instance.UpdateData( new LicenseInfoData( lineditiondata, productid, filepath ) );
                LicenseAuthenticationResultDataAccessor.Instance.UpdateData( new LicenseAuthenticationResultData( productid, licensekey, lineditiondata ) );
            }
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Request Version Info CheckIn
        /// </summary>
        /// <param name="param">License Info CheckIn Parameter</param>
        /// --------------------------------------------------------------------
        private void _Execute( LicenseInfoCheckInParam param )
        {
            // Recomputes the trial state, typically at startup when IsInitRequire is set, from the
            // license file recorded in the shared license info.
            var licenseinfodata = LicenseInfoDataAccessor.Instance.GetData();

            string fullname = licenseinfodata.LicensedFile;
            string product = null;
            string version = null;
            string edition = null;
            string productid = null;
            string licensekey = null;
            try
            {
                // This goes through the full validation again, so a file changed since
                // authentication is caught here and ends in the else branches below.
                if( _ReadLicenseFile( fullname, out product, out version, out edition, out productid, out licensekey ) )
                {
                    LicenseEditions editionenum = LicenseEditions.FREE;
                    LicenseEditionData licenseeditiondata = null;
                    if( Enum.TryParse( edition, out editionenum ) )
                    {
                        licenseeditiondata = LicenseEditionDataAccessor.Instance.Find( f => f.Edition == editionenum );
                    }

                    // A value of -1 stands for editions without a trial limit. Because it is not
                    // 0, such editions end up in the NORMAL state.
                    var remaingdays = -1;
                    if( editionenum >= LicenseEditions.TRIAL07 )
                    {
                        // For a trial edition, a missing or unreadable validity file leaves the
                        // value at 0, which sets the state to TRIALOVER.
                        remaingdays = 0;
                        var fullname1 = TrialLicenseInfoDataAccessor.Instance.GetData().FullName;
                        if( File.Exists( fullname1 ) )
                        {
                            int period = 0;
                            string datetime, lastuse, lastupdate;
                            // The file supplies a creation datetime, a last-use date, a
                            // last-update date (set at check-out) and the stored period, which
                            // holds the days that remained after the last initialising check-in.
                            var success = LicenseEncryptor.ReadValidityPeriodFile( fullname1, product, version, productid, licensekey, out datetime, out lastuse, out lastupdate, out period );
                            if ( success )
                            {
                                // Only an initialising check-in uses up days and rewrites the
                                // file. Otherwise the stored period is reported unchanged.
                                if ( param.IsInitRequire )
                                {
                                    // 日付形式
                                    var fmt = "yyyy/MM/dd";

                                    // 日付変換
                                    var nowdate = DateTime.Now;
                                    var insdate = DateTime.Now;
                                    // Both dates are stored as "yyyy/MM/dd" text and parsed back
                                    // with the same format.
                                    var use = DateTime.TryParseExact( lastuse, fmt, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out insdate );
                                    var upddate = DateTime.Now;
                                    var upd = DateTime.TryParseExact( lastupdate, fmt, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out upddate );
                                    
                                    // 使用した日数
                                    var usedays = ( upddate - insdate ).Days;

                                    // 最新日付チェック
                                    var bflg = ( nowdate - upddate ).Days > 0 ? 1 : 0;

                                    // 残日数
                                    remaingdays = period - usedays - bflg;
                                    // Worked example: stored period 30, last use and last update
                                    // 10 days apart, today one day after the last update. Then
                                    // usedays = 10, bflg = 1 and the result is 30 - 10 - 1 = 19. A
                                    // result below zero is clamped to 0.
                                    if( remaingdays < 0 ) remaingdays = 0;
                                    // Both dates are reset to today and the period field is
                                    // overwritten with the remaining days. The next check-in
                                    // therefore only subtracts time used after this point.
                                    LicenseEncryptor.WriteValidityPeriodFile( fullname1, product, version, productid, licensekey, datetime, nowdate.ToString(fmt), nowdate.ToString(fmt), remaingdays );
                                }
                                else
                                {
                                    remaingdays = period;
                                }
                            }
                        }
                    }

                    // The remaining days are published with the initialising flag so listeners can
                    // tell a startup check apart from a plain query.
                    TrialLicenseRemainingDaysDataAccessor.Instance.UpdateData( new TrialLicenseRemainingDaysData( productid, licensekey, licenseeditiondata, remaingdays, param.IsInitRequire ) );
                    // Only exactly 0 means the trial is over; any positive count and the -1
                    // non-trial value both mean NORMAL.
                    licenseinfodata.State = remaingdays==0 ? LicenseState.TRIALOVER : LicenseState.NORMAL ;
                    LicenseInfoDataAccessor.Instance.UpdateData( licenseinfodata );
                }
                else if ( licenseinfodata.LicenseEditionData.Edition == LicenseEditions.FREE )
                {
                    LicenseInfoDataAccessor.Instance.UpdateData( licenseinfodata );
                }
                else
                {
                    licenseinfodata.State = LicenseState.ERROR;
                    LicenseInfoDataAccessor.Instance.UpdateData( licenseinfodata );
                }
            }
            catch
            {
                // Any exception during the check marks a non-free license as ERROR. For the FREE
                // edition the exception is ignored without any update.
                if( licenseinfodata.LicenseEditionData.Edition != LicenseEditions.FREE )
                {
                    licenseinfodata.State = LicenseState.ERROR;
                    LicenseInfoDataAccessor.Instance.UpdateData( licenseinfodata );
                }
            }
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// Request Version Info CheckOut
        /// </summary>
        /// <param name="param">License Info CheckOut Parameter</param>
        /// --------------------------------------------------------------------
        private void _Execute( LicenseInfoCheckOutParam param )
        {
            // Closes a trial session by stamping today's date as the last-update date in the
            // validity file. Errors are swallowed.
            var fullname = LicenseInfoDataAccessor.Instance.GetData().LicensedFile;
            string product, version, edition, prodid, liccetkey;
            try
            {
                if ( _ReadLicenseFile( fullname, out product, out version, out edition, out prodid, out liccetkey ) )
                {
                    LicenseEditions editionenum = LicenseEditions.FREE;
                    if ( Enum.TryParse( edition, out editionenum ) )
                    {
                        LicenseEditionDataAccessor.Instance.Find( f => f.Edition == editionenum );
                    }

                    // Only trial editions have a validity file to stamp; other editions pass
                    // through with no file access.
                    if( editionenum >= LicenseEditions.TRIAL07 )
                    {
                        var fullname1 = TrialLicenseInfoDataAccessor.Instance.GetData().FullName;
                        if( File.Exists( fullname1 ) )
                        {
                            int period;
                            string datetime, lastuse, lastupdate;
                            var success = LicenseEncryptor.ReadValidityPeriodFile( fullname1, product, version, prodid, liccetkey, out datetime, out lastuse, out lastupdate, out period );
                            if ( success )
                            {
                                var fmt = "yyyy/MM/dd";
                                // Only the last-update date changes. Last use and the period are
                                // kept, so the next initialising check-in counts the days between
                                // the last use and this stamp.
                                lastupdate = DateTime.Now.ToString( fmt );
                                LicenseEncryptor.WriteValidityPeriodFile( fullname1, product, version, prodid, liccetkey, datetime, lastuse, lastupdate, period );
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        
        #endregion

        /// --------------------------------------------------------------------
        /// <summary>
        /// 起動時管理保護表示状態更新リクエスト
        /// </summary>
        /// <param name="param">Window Lock Shield Window表示状態 Parameter</param>
        /// --------------------------------------------------------------------
        private void _Execute(WindowLockShieldStateParam param)
        {
            // The shield is shown when locking. Unlocking succeeds only when the password matches.
            var showshield = param.Lock;
            if (param.Lock == false)
            {
                // The password is compared to the stored raw unlock password with an ordinal,
                // case-sensitive Equals. A mismatch keeps the shield visible.
                var unlockpasswordmatch = OptionSettingDataAccessor.Instance.GetData().WindowUnLockRawPassword.Equals(param.Password);
                if (unlockpasswordmatch == false) showshield = true;
                // A password result is published only for unlock requests; lock requests produce
                // no result notice.
                WindowLockShieldRequestResultDataAccessor.Instance.UpdateData(new WindowLockShieldRequestResultData(unlockpasswordmatch));
            }
            // The shared window-state object is changed in place, and Update() is then called to
            // publish the change.
            WindowStateDataAccessor.Instance.GetData().WindowShieldVisibility = showshield ? Visibility.Visible : Visibility.Collapsed;
            WindowStateDataAccessor.Instance.Update();
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// ライセンス状態Free戻りリクエスト
        /// </summary>
        /// <param name="param">ライセンス処理結果Info Parameter</param>
        /// --------------------------------------------------------------------
        private void _Execute(LicenseChangeToFreeParam param)
        {
            // Drops the license back to the FREE edition, both in the shared license info and
            // inside the authenticated file.
            var freeedition = LicenseEditionDataAccessor.Instance.Find( f => f.Edition == LicenseEditions.FREE );
            var licinfodata = LicenseInfoDataAccessor.Instance.GetData();
            // The shared object gets the FREE edition before the file is rewritten. Only
            // publishing through Update() depends on the rewrite succeeding.
            licinfodata.LicenseEditionData = freeedition;
            var success = _ChangeEditionAuthenticatedLicenseFile( licinfodata.LicensedFile, freeedition.Edition );
            if( success )
            {
                LicenseInfoDataAccessor.Instance.Update();
            }
            else
            {
                var message = Language.MSG_LICENSE_EDITION_CHANGE_FREE_ERROR;
                ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
            }
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// the Request of Setup Parameter File export
        /// </summary>
        /// <param name="param"></param>
        /// --------------------------------------------------------------------
        private void _Execute(SetupParameterFileParam param)
        {
            // Builds a setup zip from every persistent settings store, the licensed file and, for
            // trial editions, its validity file. A temporary working folder is used for this and
            // removed at the end.
            var setupfolder = ConstDefinitions.SETUPFILE_WORKINGPATH;
            if( !Directory.Exists( setupfolder ) ) Directory.CreateDirectory( setupfolder );

            var accessorlst = new List< IPersistentDataAccessor >();
            accessorlst.Add( ConnectionSettingDataAccessor.Instance );
            accessorlst.Add( LoggingFileSettingDataAccessor.Instance );
            accessorlst.Add( InternalLogOutputSettingDataAccessor.Instance );
            accessorlst.Add( OptionSettingDataAccessor.Instance );
            accessorlst.Add( LoggingCategoryDataAccessor.Instance );
            accessorlst.Add( LanguageSettingDataAccessor.Instance );
            accessorlst.Add( FilterVisibilityConditionDataAccessor.Instance );
            accessorlst.Add( FilterVisibilityMatchingDataAccessor.Instance );
            accessorlst.Add( FilterVisibilityTokenDataAccessor.Instance );
            accessorlst.Add( FilterColoringConditionDataAccessor.Instance );
            accessorlst.Add( FilterColoringMatchingDataAccessor.Instance );
            accessorlst.Add( FilterColoringTokenDataAccessor.Instance );
            accessorlst.Add( TrialLicenseInfoDataAccessor.Instance );
            // Each accessor writes its XML into the working folder under its own FileName, which
            // is the name the zip step below looks for.
            accessorlst.ForEach( f => f.WriteXml( setupfolder ) );

            // the validity period file path for licensed
            var licinfodata = LicenseInfoDataAccessor.Instance.GetData();
            var licensefullname = licinfodata.LicensedFile;
            var licensefilename = Path.GetFileName( licensefullname );
            var validfullname = string.Empty;
            var validfilename = string.Empty;
            // The validity file is included only for trial editions and only if it exists. Its
            // name is rebuilt the same way authentication created it.
            if( licinfodata.LicenseEditionData.Edition >= LicenseEditions.TRIAL07 )
            {
                var directry = System.Configuration.ConfigurationManager.AppSettings[ "LicenseFilePath" ];
                if ( string.IsNullOrEmpty( directry ) ) directry = @"C:\ProgramData\LoggingFt\system\license\";
                var filename = Path.GetFileNameWithoutExtension(licensefullname) + ConstDefinitions.LICENSE_VALIDITYPERIOD_FILE_EXTENSION;
                if( File.Exists( directry+filename ) )
                {
                    validfullname = directry + filename;
                    validfilename = filename;
                }
            }

            try
            {
                // An existing archive is deleted first because ZipArchiveMode.Update would
                // otherwise open the existing archive and add entries into it.
                if( File.Exists( param.FullName ) ) File.Delete( param.FullName );
                using( var zip = ZipFile.Open( param.FullName, ZipArchiveMode.Update ) )
                {
                    // Entries are stored flat, under their plain file names.
                    accessorlst.ForEach( f => zip.CreateEntryFromFile( setupfolder + f.FileName, f.FileName ) );
                    if( !string.IsNullOrEmpty( licensefullname ) ) zip.CreateEntryFromFile( licensefullname, licensefilename );
                    if( !string.IsNullOrEmpty( validfilename ) ) zip.CreateEntryFromFile( validfullname, validfilename );
                }
            }
            catch
            {
                var message = Language.MSG_SETTINGS_GENERAL_SETUPFILE_ERROR;
                // Any failure while building the archive is reported as a warning to the settings
                // window.
                ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmSettingWindow", ErrorLevels.WARNING, message ) );
            }
            finally
            {
                // The finally block empties and removes the working folder on both success and
                // failure. Files are deleted first because Directory.Delete without recursion
                // requires an empty folder.
                if( Directory.Exists( setupfolder ) )
                {
                    // フォルダが存在したら、フォルダ内のファイルを削除後フォルダ自身も削除する
                    Array.ForEach( Directory.GetFiles( setupfolder ), ( file ) => File.Delete( file ) );
                    Directory.Delete( setupfolder );
                }
            }
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイル読み込み
        /// </summary>
        /// <param name="fullname">ファイルフルパス</param>
        /// <param name="product">プロダクト名格納用</param>
        /// <param name="version">バージョン格納用</param>
        /// <param name="edition">エディション格納用</param>
        /// <param name="productid">プロダクトＩＤ格納用</param>
        /// <param name="licensekey">ライセンスキー格納用</param>
        /// <returns>処理結果</returns>
        /// --------------------------------------------------------------------
        private bool _ReadLicenseFile( string fullname, out string product, out string version, out string edition, out string productid, out string licensekey )
        {
            // Convenience overload for callers that do not need the application ID or the issued
            // datetime. It runs the same full validation and discards those two values.
            product = null;
            version = null;
            edition = null;
            productid = null;
            licensekey = null;
            string application_id = null;
            string issueddatetime = null;
            return _ReadLicenseFile( fullname, out product, out version, out edition, out application_id, out productid, out licensekey, out issueddatetime);
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイル読み込み
        /// </summary>
        /// <param name="fullname">ファイルフルパス</param>
        /// <param name="product">プロダクト名格納用</param>
        /// <param name="version">バージョン格納用</param>
        /// <param name="edition">エディション格納用</param>
        /// <param name="productid">プロダクトＩＤ格納用</param>
        /// <param name="licensekey">ライセンスキー格納用</param>
        /// <returns>処理結果</returns>
        /// --------------------------------------------------------------------
        private bool _ReadLicenseFile( string fullname, out string product, out string version, out string edition, out string appid, out string productid, out string licensekey, out string issueddatetime )
        {
            // Reads a raw license file and validates it in a fixed order: the file exists, it
            // decrypts, the edition is known, the application ID matches the file name, the
            // product ID matches the stored one, and the license key reverts. A failed check other
            // than a missing file posts a warning and returns false.
            product = null;
            version = null;
            edition = null;
            productid = null;
            licensekey = null;
            string application_id = null;
            appid = null;
            issueddatetime = null;
            int usecount = 0;
            try
            {
                // A missing file returns false without posting a warning, which lets check-in fall
                // through to its FREE and ERROR handling.
                if( !File.Exists( fullname ) ) return false;

                // The fifth decrypted value, which _WriteAuthenticatedLicenseFile fills with the
                // authentication date, goes into a local here and is discarded.
                if( LicenseEncryptor.ReadLicenseFile( fullname, out product, out version, out edition, out application_id, out appid, out productid, out licensekey, out issueddatetime, out usecount ) )
                {
                    var licenseedition = LicenseEditions.FREE;
                    LicenseEditionData licenseeditiondata = null;
                    if( Enum.TryParse( edition, out licenseedition ) )
                    {
                        licenseeditiondata = LicenseEditionDataAccessor.Instance.Find( f => f.Edition == licenseedition );
                    }
                    if( licenseeditiondata == null )
                    {
                        var message = Language.MSG_LICENSE_VALIDATE_EDITION_ERROR;
                        ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                        return false;
                    }
                    // The application ID must equal the last underscore-separated part of the
                    // file's base name.
                    if( !_ValidateApplicationId( fullname, appid ) )
                    {
                        var message = Language.MSG_LICENSE_VALIDATE_APPID_ERROR;
                        ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                        return false;
                    }
                    // When the product ID is marked as skippable, the stored ProductID is
                    // overwritten with the file's value first, so the equality check that follows
                    // passes for it.
                    if( _SkipAuthenticationProductId( productid ) )
                    {
                        LicenseInfoDataAccessor.Instance.GetData().ProductID = productid;
                    }
                    // A product ID that is not skipped must equal the ProductID already held in
                    // the shared license info.
                    if( !_ValidateProductId( productid ) )
                    {
                        var message = Language.MSG_LICENSE_VALIDATE_PRODUCTID_ERROR;
                        ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                        return false;
                    }
                    string prodedition;
                    // The edition decoded from the key is not used afterwards; only whether the
                    // key reverts matters.
                    if( !_ValidateLicensekey( licensekey, out prodedition ) )
                    {
                        var message = Language.MSG_LICENSE_VALIDATE_LICENSEKEY_ERROR;
                        ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                        return false;
                    }
                }
                else
                {
                    var message = Language.MSG_LICENSE_VALIDATE_INVALID_FILE;
                    ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                    return false;
                }
            }
            catch
            {
                // Any exception, including a decryption failure, is reported as a read error and
                // returns false.
                var message = Language.MSG_LICENSE_VALIDATE_READ_FILE_ERROR;
                ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                return false;
            }
            return true;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイル書き込み
        /// </summary>
        /// <param name="fullname">ファイルフルパス</param>
        /// <param name="product">プロダクト名格納用</param>
        /// <param name="version">バージョン格納用</param>
        /// <param name="edition">エディション格納用</param>
        /// <param name="productid">プロダクトＩＤ格納用</param>
        /// <param name="licensekey">ライセンスキー格納用</param>
        /// <returns>処理結果</returns>
        /// --------------------------------------------------------------------
        private bool _WriteAuthenticatedLicenseFile( string fullname, string product, string version, string edition, string appid, string productid, string licensekey, string issueddatetime, int usecount )
        {
            // The product name is stored as the authenticated prefix plus "_" plus the product.
            // _ValidateAuthenticatedLicenseFile splits it on "_" later to check both parts.
            var newproduct = ConstDefinitions.AUTHENTICATED_PREFIX + "_" + product;
            // The authentication time is the current local time, in the format defined by
            // AUTHENTICATED_DATETIME_FORMAT.
            var authenticateddate = DateTime.Now.ToString(ConstDefinitions.AUTHENTICATED_DATETIME_FORMAT);

            // ライセンスファイルの作成
            return LicenseEncryptor.WriteLicenseFile( fullname, newproduct, version, edition, authenticateddate, appid, productid, licensekey, issueddatetime, usecount );
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイル読み込み
        /// </summary>
        /// <param name="fullname">ファイルフルパス</param>
        /// <param name="product">プロダクト名格納用</param>
        /// <param name="version">バージョン格納用</param>
        /// <param name="edition">エディション格納用</param>
        /// <param name="productid">プロダクトＩＤ格納用</param>
        /// <param name="licensekey">ライセンスキー格納用</param>
        /// <returns>処理結果</returns>
        /// --------------------------------------------------------------------
        private bool _ReadAuthenticatedLicenseFile( string fullname, out string product, out string version, out string edition, out string appid, out string productid, out string licensekey, out string issueddatetime, out int usecount )
        {
            // Reads a file produced by _WriteAuthenticatedLicenseFile, whose fifth field holds the
            // authentication date. It checks the file against the application ID in its name and
            // against the expected product prefix and name.
            product = null;
            version = null;
            edition = null;
            string authenticateddate = null;
            productid = null;
            licensekey = null;
            appid = null;
            issueddatetime = null;
            usecount = 0;
            try
            {
                // 認証済みライセンスファイルの読み込み
                if( LicenseEncryptor.ReadLicenseFile( fullname, out product, out version, out edition, out authenticateddate, out appid, out productid, out licensekey, out issueddatetime, out usecount ) )
                {
                    // The product value read here still carries the authenticated prefix added
                    // when the file was written.
                    if( !_ValidateAuthenticatedLicenseFile( fullname, product, appid ) )
                    {
                        var message = Language.MSG_LICENSE_VALIDATE_AUTHENTICATED_ERROR;
                        ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                        return false;
                    }
                }
            }
            catch
            {
                // Any exception thrown while reading or validating is reported with the same
                // authenticated-file warning and returns false.
                var message = Language.MSG_LICENSE_VALIDATE_AUTHENTICATED_ERROR;
                ErrorInfoDataAccessor.Instance.UpdateData( new ErrorInfoData( "VmVersionWindow", ErrorLevels.WARNING, message ) );
                return false;
            }
            return true;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// 認証済みのエディション変更
        /// </summary>
        /// <param name="fullname">認証済みライセンスファイルフルパス</param>
        /// <param name="edition">ライセンスエディション</param>
        /// <returns>処理結果</returns>
        /// --------------------------------------------------------------------
        private bool _ChangeEditionAuthenticatedLicenseFile( string fullname, LicenseEditions edition )
        {
            // Rewrites an authenticated file in place with a new edition. Every other field read
            // from the file is written back unchanged, including the prefixed product name and the
            // use count.
            string product = null;
            string version = null;
            string productid = null;
            string licensekey = null;
            string issueddatetime = null;
            string authenticateddate = null;
            string appid = null;
            int usecount = 0;
            try
            {
                // A missing file is reported as failure, and the caller turns that into its
                // FREE-change warning.
                if (!File.Exists(fullname)) return false;

                // 認証済みライセンスファイルの読み込み
                if (!LicenseEncryptor.ReadLicenseFile(fullname, out product, out version, out string oldedition, out authenticateddate, out appid, out productid, out licensekey, out issueddatetime, out usecount))
                {
                    return false;
                }

                LicenseEncryptor.WriteLicenseFile( fullname, product, version, edition.ToString(), authenticateddate, appid, productid, licensekey, issueddatetime, usecount );
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// アプリケーションＩＤのバリデート
        /// </summary>
        /// <param name="fullname">ファイルフルパス</param>
        /// <param name="appid">アプリケーション(指示書)ＩＤ</param>
        /// <returns>true:正常  false:異常</returns>
        /// --------------------------------------------------------------------
        private bool _ValidateApplicationId( string fullname, string appid )
        {
            // Checks the application ID against the file name. For a base name "lic_ab_123", the
            // last part "123" must equal appid exactly, with an ordinal comparison.
            var result = false;
            try
            {
                string[] tmp = Path.GetFileNameWithoutExtension(fullname).Split('_');
                var lastIdx = tmp.Length - 1;
                result = tmp[ lastIdx ].Equals( appid );
            }
            catch
            {
                // A null file name or a null appid surfaces as an exception and is treated as a
                // mismatch.
                return false;
            }
            return result;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// 認証チェックスキップリクエストかどうかの判定
        /// </summary>
        /// <param name="productid">プロダクトＩＤ</param>
        /// <returns>true:スキップ  false:スキップしない</returns>
        /// --------------------------------------------------------------------
        private bool _SkipAuthenticationProductId( string productid )
        {
            // Returns true when the first dash-separated segment is exactly "O": "O-1234"
            // qualifies, while "OX-1234" and "0-1234" do not.
            var chkproductid = productid.Split( '-' );
            if( ( chkproductid.Length != 0 ) && ( chkproductid[0].Length == 1 ) && chkproductid[0].Equals( "O" ) )
            {
                return true;
            }
            return false;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// プロダクトＩＤのバリデート
        /// </summary>
        /// <param name="productid">プロダクトＩＤ</param>
        /// <returns>true:正常  false:異常</returns>
        /// --------------------------------------------------------------------
        private bool _ValidateProductId( string productid )
        {
            // The ID must match the ProductID held in the shared license info exactly. A null
            // stored ID throws, and the exception is turned into false.
            var result = false;
            try
            {
                LicenseInfoData licenseInfo = LicenseInfoDataAccessor.Instance.GetData();
                result = licenseInfo.ProductID.Equals( productid );
            }
            catch
            {
                return false;
            }
            return result;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// ライセンスキーのバリデート
        /// </summary>
        /// <param name="lickey">ライセンスキー</param>
        /// <param name="edition">装置管理エディション</param>
        /// <returns>true:正常  false:異常</returns>
        /// --------------------------------------------------------------------
        private bool _ValidateLicensekey( string lickey, out string edition )
        {
            // The edition out-value defaults to FREE's name, so callers get a defined value even
            // on failure.
            var result = false;
            edition = LicenseEditions.FREE.ToString();
            try
            {
                LicenseInfoData licenseInfo = LicenseInfoDataAccessor.Instance.GetData();
                string product = DomainUtility.ProductName;
                // The key is checked against the current product name, the stored ProductID, the
                // single supported product version and every edition name in the enum.
                string[] versions = new string[] { ConstDefinitions.PRODUCT_VERSION1 };
                string[] editions = Enum.GetNames( typeof( LicenseEditions ) );
                result = new LicenseEncryptor( DomainUtility.ProductName ).RevertLicenseKey( lickey, licenseInfo.ProductID, versions, editions, out edition );
            }
            catch
            {
                return false;
            }
            return result;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// 認証済みライセンスファイルバリデート
        /// </summary>
        /// <param name="fullname">ファイル名</param>
        /// <param name="productname">認証済みのプロダクト名</param>
        /// <param name="appid">アプリケーションＩＤ</param>
        /// <returns>処理結果</returns>
        /// --------------------------------------------------------------------
        private bool _ValidateAuthenticatedLicenseFile( string fullname, string productname, string appid )
        {
            // Validates an authenticated file by its name and its stored product. The base name
            // must be exactly "x_N", where N parses to the same integer as appid, so "lic_0042"
            // matches an appid of "42".
            var result = false;

            // ファイルを解析してアプリケーションＩＤを取得
            var temp = Path.GetFileNameWithoutExtension(fullname).Split('_');
            if( temp.Length == 2 )
            {
                // ライセンスファイルの拡張子の前の数値とライセンスファイルのアプリケーションＩＤが等しい場合
                int num = 0;
                if( int.TryParse( temp[ 1 ], out num ) )
                {
                    int insnum = 0;
                    if( int.TryParse( appid, out insnum ) )
                    {
                        result = ( num == insnum );
                    }
                }
            }

            // プロダクトのヘッダが合っているかを判定する
            var nametemp = productname.Split('_');
            if( nametemp.Length == 2 )
            {
                string head = nametemp[ 0 ];
                result &= head.Equals( ConstDefinitions.AUTHENTICATED_PREFIX );
                
                // プロダクト名とライセンスファイル内のプロダクト名が等しい場合
                string productName = nametemp[ 1 ].Replace( " ", "" ).ToUpper();
                string currentPort = DomainUtility.ProductName.Replace( " ", "" ).ToUpper();
                result &= productName.Equals( currentPort );
            }
            return result;
        }

        /// --------------------------------------------------------------------
        /// <summary>
        /// 認証済みライセンスファイルバリデート
        /// </summary>
        /// <param name="fullname">ファイル名</param>
        /// <param name="productId">プロダクトＩＤ</param>
        /// <param name="licensekey">ライセンスキー</param>
        /// <param name="edition">エディション</param>
        /// <returns>処理結果</returns>
        /// --------------------------------------------------------------------
        private bool _IsAlreadyAuthentication( string fullname, string productId, string licensekey, string edition )
        {
            // Reports whether the file on record was authenticated for the same license. Product
            // ID, license key and edition must all be equal, so any difference restarts the trial
            // in the callers.
            var result = false;
            string product;
            string version;
            string licedition;
            string authenticateddate;
            string procid;
            string liccekey;
            string appid;
            int usecount;
            try
            {
                if( LicenseEncryptor.ReadLicenseFile( fullname, out product, out version, out licedition, out authenticateddate, out appid, out procid, out liccekey, out string issueddatetime, out usecount ) )
                {
                    result = procid.Equals( productId ) && liccekey.Equals( licensekey ) && licedition.Equals( edition );
                }
            }
            catch
            {
                // An unreadable file, or a null field that throws during comparison, counts as not
                // yet authenticated.
                return false;
            }
            return result;
        }
    }
}
