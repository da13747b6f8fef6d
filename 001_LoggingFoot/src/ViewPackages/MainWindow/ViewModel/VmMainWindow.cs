/*
 * Drives the main window: Startup builds the window from its XAML view and hooks its closing and
 * right-click handlers. It also creates the lock shield and context menu. StartupCompleted must
 * run after Startup because it uses the window. It parses the first start argument into a port, a
 * window state and a lock flag, picks CLI or GUI mode, sets the title and sends these values to
 * the domain services. Domain data comes back through _UpdateDomainData, which dispatches by
 * runtime type to the _UpdateView overloads for window state, errors, trial notices, progress and
 * exit. In CLI mode, closing the window is refused until an exit request has set _IsClientControl.
 */
using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.Domain.Param;
using LoggingFoot.ViewPackages.Base;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LoggingFoot.ViewPackages.MainWindow.ViewModel
{
    /// <summary>
    /// Windowのビューモデル クラス
    /// </summary>
    public class VmMainWindow
        : ViewModelBase
        , IFactoryViewModel
    {
        /// <summary>
        /// Windowオブジェクト
        /// </summary>
        Window _window = null;
        
        /// <summary>
        /// 初期起動判定
        /// </summary>
        private bool _FirstStart { get; set; }
        
        /// <summary>
        /// ファイアウォール警告抑止通知
        /// </summary>
        private bool _AllowFirewall { get; set; }
        
        /// <summary>
        /// 起動モード
        /// </summary>
        EnumDefinitions.ProcessModes _ProcMode { get; set; }

        
        /// <summary>
        /// パスワード入力画面オブジェクト
        /// </summary>
        VmPasswordWindow _vmPassword { get; set; }
        
        /// <summary>
        /// プログレスビューオブジェクト
        /// </summary>
        VmRingProgressShield _vmProgress { get; set; }

        /// <summary>
        /// 終了要求発生
        /// </summary>
        private bool _IsClientControl { get; set; }

        /// <summary>
        /// 操作遮蔽用UI
        /// </summary>
        public System.Windows.Controls.Grid WindowLockShield
        {
            // Startup assigns a black grid at 0.2 opacity here; whether it shows is driven
            // separately by WindowLockShieldVisibility, which window-state data updates.
            get => GetPropertyData(() => WindowLockShield);
            set => SetPropertyData(value, () => WindowLockShield);
        }

        /// <summary>
        /// 操作遮蔽用UIの表示状態
        /// </summary>
        public Visibility WindowLockShieldVisibility
        {
            get => GetPropertyData(() => WindowLockShieldVisibility);
            set => SetPropertyData(value, () => WindowLockShieldVisibility);
        }

        /// <summary>
        /// プログレスビュー表示用コンテンツ
        /// </summary>
        public UIElement RingProgressShield
        {
            get => GetPropertyData(() => RingProgressShield);
            set => SetPropertyData(value, () => RingProgressShield);
        }

        /// <summary>
        /// プログレスビュー表示状態
        /// </summary>
        public Visibility RingProgressShieldVisibility
        {
            // Collapsed in Startup and then switched by progress updates: Visible at progress 0,
            // Collapsed at 100.
            get => GetPropertyData(() => RingProgressShieldVisibility);
            set => SetPropertyData(value, () => RingProgressShieldVisibility);
        }

        /// <summary>
        /// メインウィンドウタイトル
        /// </summary>
        public string MainWindowTitle
        {
            get => GetPropertyData(() => MainWindowTitle);
            set => SetPropertyData(value, () => MainWindowTitle);
        }

        /// <summary>
        /// メインウィンドウアイコン
        /// </summary>
        public BitmapSource MainWindowIcon
        {
            // No stored value; each read calls GetAppResourceImage for the same resource name.
            get => GetAppResourceImage("LoggingFoot64.png");
        }
        
        /// <summary>
        /// メインウィンドウステート
        /// </summary>
        public WindowState MainWindowState
        {
            get => GetPropertyData(() => MainWindowState);
            // Passing _MainWindowStateUpdater to SetPropertyData is what keeps the two
            // caption-command visibilities in step with the state.
            set => SetPropertyData(value, () => MainWindowState, _MainWindowStateUpdater);
        }

        /// <summary>
        /// メインウィンドウステートの最大表示時コマンドの表示
        /// </summary>
        public Visibility MainWindowMaximizedCommandVisibility
        {
            get => GetPropertyData(() => MainWindowMaximizedCommandVisibility);
            set => SetPropertyData(value, () => MainWindowMaximizedCommandVisibility);
        }

        /// <summary>
        /// メインウィンドウステートの標準表示時コマンドの表示
        /// </summary>
        public Visibility MainWindowNormalCommandVisibility
        {
            get => GetPropertyData(() => MainWindowNormalCommandVisibility);
            set => SetPropertyData(value, () => MainWindowNormalCommandVisibility);
        }

        /// <summary>
        /// 最前面
        /// </summary>
        public bool MainWindowTopMost
        {
            get => GetPropertyData(() => MainWindowTopMost);
            set => SetPropertyData(value, () => MainWindowTopMost);
        }

        /// <summary>
        /// コンテキストメニューの可視状態
        /// </summary>
        public Visibility ContextMenuVisibility
        {
            get => GetPropertyData(() => ContextMenuVisibility);
            set => SetPropertyData(value, () => ContextMenuVisibility);
        }

        /// <summary>
        /// ウィンドウロック解除
        /// </summary>
        public string ContextMenuWindowUnlock
        {
            get => GetPropertyData(() => ContextMenuWindowUnlock);
            set => SetPropertyData(value, () => ContextMenuWindowUnlock);
        }

        /// <summary>
        /// ウィンドウロック解除可否
        /// </summary>
        public bool ContextMenuWindowUnlockEnabled
        {
            get => GetPropertyData(() => ContextMenuWindowUnlockEnabled);
            set => SetPropertyData(value, () => ContextMenuWindowUnlockEnabled);
        }

        /// <summary>
        /// ウィンドウロック
        /// </summary>
        public string ContextMenuWindowLock
        {
            get => GetPropertyData(() => ContextMenuWindowLock);
            set => SetPropertyData(value, () => ContextMenuWindowLock);
        }

        /// <summary>
        /// ウィンドウロック可否
        /// </summary>
        public bool ContextMenuWindowLockEnabled
        {
            get => GetPropertyData(() => ContextMenuWindowLockEnabled);
            set => SetPropertyData(value, () => ContextMenuWindowLockEnabled);
        }

        /// <summary>
        /// メインウィンドウステートの更新処理
        /// </summary>
        /// <param name="state"></param>

        private void _MainWindowStateUpdater(WindowState state)
        {
            // Maximized collapses the maximize command and shows the normal one; Normal does the
            // reverse; Minimized leaves both visible.
            MainWindowMaximizedCommandVisibility = state == WindowState.Maximized ? Visibility.Collapsed : Visibility.Visible;
            MainWindowNormalCommandVisibility = state == WindowState.Normal ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Stateコマンドの移動
        /// </summary>
        public ICommand MainWindowStateCommandRegister => new CommandHandler(parameter => _MainWindowStateCommandHandler(parameter));

        /// <summary>
        /// Windowを閉じるコマンド
        /// </summary>
        public ICommand MainWindowCloseCommandRegister => new CommandHandler(parameter => _MainWindowCloseCommandHandler(parameter));

        /// <summary>
        /// ステート状態の移動
        /// </summary>
        /// <param name="parameter"></param>
        void _MainWindowStateCommandHandler(object parameter)
        {
            // The parameter is parsed by its text, so "Maximized" gives WindowState.Maximized;
            // text that parses to no state leaves MainWindowState unchanged.
            if (Enum.TryParse(parameter.ToString(), out WindowState state))
            {
                MainWindowState = state;
            }
        }

        /// <summary>
        /// Windowを閉じる
        /// </summary>
        /// <param name="parameter"></param>

        void _MainWindowCloseCommandHandler(object parameter)
        {
            // Close raises Closing, and _OnWindowClosing may cancel it in CLI mode.
            _window.Close();
        }

        /// <summary>
        /// VIDEW URI定義
        /// </summary>
        private string _VIEW_URI = VmViewDefinitions.RootURI + "mainwindow/view/vwmainwindow.xaml";

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public VmMainWindow()
        {
            // Setting the state here runs the updater, so the caption commands start out as
            // maximize visible and normal collapsed.
            MainWindowState = WindowState.Normal;
        }

        /// <summary>
        /// オーナーウィンドウ
        /// </summary>
        public override Window OwnerWindow => _window;

        /// <summary>
        /// Windowの起動
        /// </summary>
        /// <param name="context"></param>
        public override void Startup(object context)
        {
            // ビューを生成する
            var view = CreateView<Window>(_VIEW_URI);
            // If no view is produced, nothing is wired and _window stays null, which later
            // handlers and StartupCompleted dereference.
            if (view != null)
            {
                _window = view;
                Application.Current.MainWindow = _window;
                // Closing is where CLI mode blocks user exits; see _OnWindowClosing.
                _window.Closing += _OnWindowClosing;
                _window.Closed += _OnWindowClosed;

                // データコンテキストを設定する
                _window.DataContext = context;

                WindowLockShield = new Grid()
                {
                    Background = Brushes.Black,
                    Opacity = 0.2
                };

                _window.MouseRightButtonDown += _OnWindowMouseRightButtonDown;
                // This must follow the DataContext assignment, because
                // _CreateWindowLockContextMenu builds binding paths from _window.DataContext
                // through _GetBindingRootPath.
                _window.ContextMenu = _CreateWindowLockContextMenu();

                // The progress overlay stays hidden until a progress update with value 0 arrives.
                RingProgressShieldVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 起動過程完了
        /// </summary>
        /// <param name="args"></param>
        public override void StartupCompleted(params string[] args)
        {
            // ライセンスの初期化処理を行う
            DomainServiceFactory.Instance.LoggingLicenseService.ExecuteSync(
                new LicenseInfoCheckInParam(true)
                );

            // プロセスポート番号を初期化する
            int port = -1;

            // 起動位置状態を初期化する
            EnumDefinitions.WindowStates? windowState = null;

            // プロセスロック設定を初期化する
            bool? client_mode_lock = null;

            // 起動パラメータがあるか
            var has_ext_param = (args.Length <= 0) ? false : true;

            // 起動パラメータの判定を行う
            if (has_ext_param)
            {
                // Created only when start arguments exist, even if they later prove invalid;
                // without it the unlock menu item does nothing.
                _vmPassword = new VmPasswordWindow();

                // Only args[0] is read, split on commas: for the parameter identifier followed by
                // ",5000,SHOW_WINDOW_MAXIMIZE,1", this gives port 5000, windowState
                // SHOW_WINDOW_MAXIMIZE and client_mode_lock true.
                var words = args[0].Split(',');

                // プロセス定義値の判定を行う
                if (words[0].Equals(ConstDefinitions.START_PROCESS_IDENFIFY_WITH_PARAM))
                {
                    // Exactly four fields are required. If words[1] is not an integer,
                    // int.TryParse sets port to 0, not the initial -1.
                    if (words.Length == 4)
                    {
                        // プロセスポート番号の判定を行う
                        int.TryParse(words[1], out port);

                        // ウィンドウ表示位置状態の判定を行う
                        var _window_state = EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY;
                        // The state is parsed by enum text; on failure windowState stays null
                        // rather than taking the local default.
                        if (Enum.TryParse(words[2], out _window_state))
                        {
                            windowState = _window_state;
                        }

                        // プロセスロックの判定を行う
                        var _client_lock = 0;
                        // Any integer other than 1 gives false; a non-integer leaves
                        // client_mode_lock null.
                        if (int.TryParse(words[3], out _client_lock))
                        {
                            // 判定結果をセットする
                            client_mode_lock = _client_lock == 1;
                        }
                    }
                    else
                    {
                        // A wrong field count makes the start count as GUI mode, with port still
                        // -1 and no state or lock values.
                        has_ext_param = false;
                    }
                }
                else if (words[0].Equals(ConstDefinitions.START_PROCESS_IDENFIFY_WITH_SETUP))
                {
                    // The setup form carries only a port, so windowState and client_mode_lock stay
                    // null.
                    if (words.Length == 2)
                    {
                        // プロセスポート番号の判定を行う
                        int.TryParse(words[1], out port);
                    }
                    else
                    {
                        has_ext_param = false;
                    }
                }
                else
                {
                    // An unrecognized first field also falls back to GUI mode.
                    has_ext_param = false;
                }
            }

            // プログレスリングの初期化を行う
            {
                _vmProgress = new VmRingProgressShield();
                // Uses _window as the owner, so Startup must already have set it.
                _vmProgress.Startup(_window);

                RingProgressShield = _vmProgress.RingProgressControl;
            }

            // プロセス状態を取得する
            _ProcMode = (has_ext_param == true) ? EnumDefinitions.ProcessModes.CLI_PROCESS : EnumDefinitions.ProcessModes.GUI_PROCESS;

            // ウィンドウタイトルを初期化する
            var title = _CreateTitleString(_ProcMode);

            // CLI mode appends a marker to the title; see _CreateTitleString.
            MainWindowTitle = title;

            // 起動パラメータを通知する
            DomainServiceFactory.Instance.LoggingAppSettings.ExecuteSync(
                new AppStartProcessParam(_ProcMode)
                );

            // ウィンドウ状態を通知する
            DomainServiceFactory.Instance.LoggingAppSettings.Execute(
                new ViewStateParam(client_mode_lock,windowState)
                );

            // データ受信プロセスの開始処理を行う
            DomainServiceFactory.Instance.LoggingDataReceiver.Execute(
                new LoggingStartParam(port)
                );
        }

        /// <summary>
        /// 終了時処理
        /// </summary>
        public override void Exit()
        {
            // ロギング情報の終了処理を行う
            DomainServiceFactory.Instance.LoggingDataReceiver.Execute(
                new LoggingEndParam());

            // ライセンスの終了処理を行う
            DomainServiceFactory.Instance.LoggingLicenseService.ExecuteSync(
                new LicenseInfoCheckOutParam()
                );
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // The dynamic cast makes the runtime type of dda choose the _UpdateView overload, so
            // each accessor type handled here needs its own overload.
            _UpdateView(dda as dynamic);
        }

        /// <summary>
        /// バインディングに用いるルートパスを取得する
        /// </summary>
        /// <returns></returns>
        protected override string _GetBindingRootPath()
        {
            VmViewController rootContext = _window.DataContext as VmViewController;
            // Gives the name of the MainWindow member of the window's root context; menu bindings
            // append this view model's property names to it.
            return _GetPropertyName(() => rootContext.MainWindow);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        void _UpdateView(WindowStateDataAccessor dda)
        {
            // The window's own WindowState is set before its Visibility in each branch, so the
            // window reappears already in the chosen state.
            var data = dda.GetData();

            // 最前面の状態を切り替える
            MainWindowTopMost = data.TopMostView;
            
            // ウィンドウロック状態を切り替える
            WindowLockShieldVisibility = data.WindowShieldVisibility;

            switch (data.WindowState)
            {
                // Hiding leaves the previous WindowState untouched; WINDOW_HIDDEN below does the
                // same.
                case EnumDefinitions.WindowStates.HIDE_IN_TASKTRAY:

                    // 非表示
                    _window.Visibility = Visibility.Hidden;
                    break;

                case EnumDefinitions.WindowStates.MINIMIZE_IN_TASKBAR:

                    // 最小化
                    _window.WindowState = System.Windows.WindowState.Minimized;
                    _window.Visibility = Visibility.Visible;
                    break;
                    
                case EnumDefinitions.WindowStates.SHOW_WINDOW_MAXIMIZE:

                    // 最大化
                    _window.WindowState = System.Windows.WindowState.Maximized;
                    _window.Visibility = Visibility.Visible;
                    break;
                    
                case EnumDefinitions.WindowStates.WINDOW_HIDDEN:

                    // ウィンドウ非表示
                    _window.Visibility = Visibility.Hidden;
                    break;

                case EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY:
                // Any unlisted state value falls through to a normal, visible window.
                default:

                    // ノーマル
                    _window.WindowState = System.Windows.WindowState.Normal;
                    _window.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        void _UpdateView(ErrorInfoDataAccessor dda)
        {
            var data = dda.GetData();

            // ウィンドウ名称がメッセージの宛先で無ければ処理しない
            if (this.GetType().Name.Equals(data.Destination) == false)
            {
                // Error info is broadcast, and only messages whose Destination equals this class's
                // type name are shown.
                return;
            }

            VmViewDefinitions.ShowErrorMessage(_window, data.ErrorLevel, data.ErrorMessage);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        void _UpdateView(FirewallAllowInfoDataAccessor dda)
        {
            // These two values are stored here and not read elsewhere in this class.
            var data = dda.GetData();

            // 起動情報を更新する
            _FirstStart = data.IsFirst;

            // 警告抑止状態を更新する
            _AllowFirewall = data.IsAllow;
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        void _UpdateView(ApplicationExitDataAccessor dda)
        {
            // クライアント終了要求発生
            _IsClientControl = true;

            // アプリケーションを終了する
            foreach (var _item in Application.Current.Windows)
            {
                var target = _item as Window;
                // _IsClientControl was set first, so closing the main window here passes
                // _OnWindowClosing and calls Application.Current.Shutdown instead of being
                // cancelled.
                target.Close();
            }
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        void _UpdateView(TrialLicenseRemainingDaysDataAccessor dda)
        {
            var data = dda.GetData();

            // 試用エディションの期限前日判定を行う
            if ((int)data.LicenseEditionData.Edition >= 5)
            {
                // Reached only for editions whose numeric value is 5 or more; it also needs the
                // init flag set and a positive validity period.
                if (data.IsInitFlag && data.LicenseEditionData.ValidityPeriod > 0)
                {
                    var targets = new System.Collections.Generic.List<int>();

                    int remain = data.RemainingDays;

                    // 評価期間を取得する
                    int period = data.LicenseEditionData.ValidityPeriod;

                    // 評価期間と指定日時を格納する
                    targets.Add(period);

                    // Halving by integer division until zero: with a period of 30 the targets are
                    // 30, 15, 7, 3, 1 and 0, so a notice appears only on those remaining-day
                    // counts.
                    while (period > 0)
                    {
                        period /= 2;
                        targets.Add(period);
                    }

                    // エディション名を取得する
                    var edition = DomainUtility.GetEditionString(data.LicenseEditionData.Edition);

                    // 該当日時かを判定する
                    if (targets.Where((int day) => remain == day).Count() > 0)
                    {
                        // 通知内容を生成する
                        var title = VmViewDefinitions.ProductName;
                        // This no-days message is used when remain is 0; any positive remain is
                        // replaced below by the count message.
                        var msg = string.Format("{0}\n{1}", edition, Language.CAP_LICENSE_TRIAL_REMAINING_NO_DAYS);

                       if(remain > 0)
                        {
                            msg = $"{edition}  {string.Format(Language.CAP_LICENSE_TRIAL_REMAINING_DAYS, remain)}";
                        }

                        // メッセージを表示するタイマーを生成する
                        var dispatcher = new System.Windows.Threading.DispatcherTimer();

                        // The handler is declared before it is assigned so that the lambda can
                        // refer to itself and unsubscribe.
                        EventHandler _on_dispacher_invoke = null;
                        _on_dispacher_invoke = ((object sender, EventArgs e) => {

                            // Unsubscribing on the first tick means the message box is shown once,
                            // about 500 ms after the update.
                            dispatcher.Tick -= _on_dispacher_invoke;

                            MessageBox.Show(_window, msg, title, MessageBoxButton.OK, MessageBoxImage.Information);

                        });

                        dispatcher.Tick += _on_dispacher_invoke;

                        dispatcher.Interval = TimeSpan.FromMilliseconds(500);
                        dispatcher.Start();
                    }
                }
            }
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        void _UpdateView(ProgressStatusDataAccessor dda)
        {
            var data = dda.GetData();

            // Progress 0 shows the overlay and starts the ring, 50 stops the ring but leaves the
            // overlay, and 100 hides it; all other values are ignored.
            if (data.Progress == 0)
            {
                RingProgressShieldVisibility = Visibility.Visible;

                _vmProgress.Start(100, 100);
            }
            else if (data.Progress == 50)
            {
                _vmProgress.Stop();
            }
            else if (data.Progress == 100)
            {
                RingProgressShieldVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 起動モードに合わせたタイトルを生成する
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        string _CreateTitleString(EnumDefinitions.ProcessModes mode)
        {
            var version_info = VmViewDefinitions.ProductVersionInfo;
            
            // In GUI mode mode_str is null, and concatenating null yields just the product name.
            var mode_str = (mode == EnumDefinitions.ProcessModes.CLI_PROCESS) ? "  - " + Language.CAP_MAINWINDOW_TITLE_CLIENT_TRIGGER_MODE + " -" : null;

            return version_info.ProductName + mode_str;
        }

        /// <summary>
        /// ウィンドウロック用コンテキストメニューを作成する
        /// </summary>
        /// <returns></returns>
        ContextMenu _CreateWindowLockContextMenu()
        {
            var menu = new ContextMenu();

            // Each menu binding path is built as the root path, a dot and this view model's
            // property name, so it resolves through the window's DataContext.
            var rootContext = _GetBindingRootPath() + ".";

            // 表示状態をバインドする
            menu.SetBinding(UIElement.VisibilityProperty, rootContext + _GetPropertyName(() => ContextMenuVisibility));

            // menuのコマンドを生成する
            {
                // ウィンドウロック解除
                {
                    // menuを作成する
                    var unlock_item = new MenuItem();

                    // titleをバインドする
                    unlock_item.SetBinding(MenuItem.HeaderProperty, rootContext + _GetPropertyName(() => ContextMenuWindowUnlock));

                    // 活性化状態をバインドする
                    unlock_item.SetBinding(UIElement.IsEnabledProperty, rootContext + _GetPropertyName(() => ContextMenuWindowUnlockEnabled));

                    // クリックイベントを設定する
                    unlock_item.Click += _OnWindowLockOpenMenu_Clicked;

                    // menuアイテムに追加する
                    menu.Items.Add(unlock_item);
                }

                // ウィンドウロック
                {
                    // menuを作成する
                    var lock_item = new MenuItem();

                    // titleをバインドする
                    lock_item.SetBinding(MenuItem.HeaderProperty, rootContext + _GetPropertyName(() => ContextMenuWindowLock));

                    // 活性化状態をバインドする
                    lock_item.SetBinding(UIElement.IsEnabledProperty, rootContext + _GetPropertyName(() => ContextMenuWindowLockEnabled));

                    // クリックイベントを設定する
                    lock_item.Click += _OnWindowLockEnabelMenu_Clicked;

                    // menuアイテムに追加する
                    menu.Items.Add(lock_item);
                }
            }

            // 表示イベントを設定する
            menu.Opened += _OnWindowLockContextMenu_Opend;

            return menu;
        }

        void _OnWindowLockOpenMenu_Clicked(object sender, RoutedEventArgs e)
        {
            // Null unless start arguments were given, so in that case the unlock item has no
            // effect.
            if(_vmPassword != null)
            {
                // Each click builds and shows a new password window owned by the main window.
                _vmPassword.Startup(_window);
            }
        }

        void _OnWindowLockEnabelMenu_Clicked(object sender, RoutedEventArgs e)
        {
            // Uses the form with no arguments, which is the lock request; the password window uses
            // the form that carries the typed password.
            var param = new WindowLockShieldStateParam();
            DomainServiceFactory.Instance.LoggingLicenseService.Execute(param);
        }

        void _OnWindowLockContextMenu_Opend(object sender, RoutedEventArgs e)
        {
            var menu = sender as ContextMenu;

            // メニュー開放判定
            menu.IsOpen = (_ProcMode == EnumDefinitions.ProcessModes.CLI_PROCESS) && ASingleDataAccessor<OptionSettingDataAccessor, OptionSettingData>.Instance.GetData().LockState == EnumDefinitions.WindowLocks.ENABLE;

            if (menu.IsOpen)
            {
                SetPropertyData(Language.CAP_MAINWINDOW_CONTEXTMENU_UNLOCK, () => ContextMenuWindowUnlock);
                SetPropertyData(Language.CAP_MAINWINDOW_CONTEXTMENU_LOCK, () => ContextMenuWindowLock);

                // Exactly one item is enabled: lock while the shield is hidden, and unlock while
                // it is shown.
                ContextMenuWindowLockEnabled = WindowLockShieldVisibility != Visibility.Visible;
                ContextMenuWindowUnlockEnabled = WindowLockShieldVisibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// 通知アイコンのマウスボタン[左]アップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _OnNotifyIconMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only a left-button release requests a normal, visible window.
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            // 表示状態をアクティブにして変更を通知する
            var param = new ViewStateParam(
                EnumDefinitions.WindowStates.SHOW_WINDOW_NORMALY
                );

            DomainServiceFactory.Instance.LoggingAppSettings.Execute(param);
        }

        /// <summary>
        /// 右クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _OnWindowMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ウィンドウロック環境判定
            ContextMenuVisibility = (_ProcMode == EnumDefinitions.ProcessModes.CLI_PROCESS) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// ウィンドウの終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In CLI mode a user close is cancelled with an info message until an exit request
            // sets _IsClientControl; in every other case the application shuts down.
            if ((_ProcMode == EnumDefinitions.ProcessModes.CLI_PROCESS) && (_IsClientControl == false))
            {
                // メッセージを通知する
                var message = Language.MSG_WINDOW_CLIENT_CANT_EXIT;

                VmViewDefinitions.ShowErrorMessage(_window, EnumDefinitions.ErrorLevels.INFO, message);

                // 終了を取り消す
                e.Cancel = true;
            }
            else
            {
                Application.Current.Shutdown();
            }
        }

        void _OnWindowClosed(object sender, System.EventArgs e)
        {
        }
    }
}
