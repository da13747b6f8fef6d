/*
 * Drives a modal settings dialog that shows one of four pages (general, visibility filter,
 * coloring filter, advanced), chosen by the string passed to the open command. Startup stores the
 * data context that every new window later receives. The open handler hides all pages, shows the
 * chosen one, sets title, icon and size, runs the page's INIT command on the shared
 * LoggingAppSettings service, then creates the window, binds its size to this view model and
 * blocks in ShowDialog. Domain updates arrive through _UpdateDomainData: error info addressed to
 * this class is shown over the window, and any settings result closes it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Param;
using LoggingFoot.Infrastructure.Language;
using LoggingFoot.ViewPackages.Base;
using SettingMode = LoggingFoot.Domain.Definitions.EnumDefinitions.SettingMode;
using SettingCommand = LoggingFoot.Domain.Definitions.EnumDefinitions.SettingCommand;

namespace LoggingFoot.ViewPackages.SettingWindow.ViewModel {

   /// <summary>
   /// VmSettingWindowのロジック
   /// </summary>
   public class VmSettingWindow : ViewModelBase, IFactoryViewModel {

      #region メンバ変数
      /// <summary>
      /// 全般ウィンドウのデフォルト幅高さ
      /// </summary>
      private const double _GENERAL_SETTINGS_WINDOW_WIDTH = 512;
      /// <summary>
      /// Each width/height pair is the unscaled size for one page; the open handler passes it to
      /// _AdjustDpiScaleSize with 0.8, and the result becomes both the window's starting size and
      /// its minimum size.
      /// </summary>
      private const double _GENERAL_SETTINGS_WINDOW_HEIGHT = 680;

      /// <summary>
      /// 表示数フィルタウィンドウのデフォルト幅高さ
      /// </summary>
      private const double _VISIBILITY_FILTER_WINDOW_WIDTH = 1024;
      private const double _VISIBILITY_FILTER_WINDOW_HEIGHT = 800;

      /// <summary>
      /// ハイライト表示数フィルタウィンドウのデフォルト幅高さ
      /// </summary>
      private const double _COLORING_FILTER_WINDOW_WIDTH = 1024;
      private const double _COLORING_FILTER_WINDOW_HEIGHT = 800;

      /// <summary>
      /// 詳細ウィンドウのデフォルト幅高さ
      /// </summary>
      private const double _ADVANCED_SETTINGS_WINDOW_WIDTH = 360;
      private const double _ADVANCED_SETTINGS_WINDOW_HEIGHT = 480;

      /// <summary>
      /// ビューのURI
      /// </summary>
      private string _VIEW_URI = string.Concat(VmViewDefinitions.RootURI, "settingwindow/view/vwsettingwindow.xaml");

      /// <summary>
      /// 設定ウィンドウ
      /// </summary>
      private Window _window { get; set; }

      /// <summary>
      /// ウィンドウにバインドするデータコンテキスト
      /// </summary>
      private object _bindDataContext { get; set; }
      #endregion メンバ変数

      #region パブリック宣言
      /// <summary>
      /// 設定ウィンドウを取得します
      /// </summary>
      internal Window SettingWindow => _window;
      #endregion パブリック宣言

      #region バインド プロパティ
      /// <summary>
      /// ウィンドウタイトルを取得または設定します
      /// </summary>
      public string WindowTitle {
         // Bound properties hand a lambda naming themselves to ViewModelBase's GetPropertyData and
         // SetPropertyData, so the property name is the key for the stored value.
         get => GetPropertyData<string>(() => WindowTitle);
         set => SetPropertyData<string>(value, () => WindowTitle);
      }

      /// <summary>
      /// ウィンドウアイコンを取得または設定します
      /// </summary>
      public BitmapSource WindowIcon {
         get => GetPropertyData<BitmapSource>(() => WindowIcon);
         set => SetPropertyData<BitmapSource>(value, () => WindowIcon);
      }

      /// <summary>
      /// ウィンドウの幅を取得または設定します
      /// </summary>
      public double WindowWidth {
         get => GetPropertyData<double>(() => WindowWidth);
         set => SetPropertyData<double>(value, () => WindowWidth);
      }

      /// <summary>
      /// ウィンドウの高さを取得または設定します
      /// </summary>
      public double WindowHeight {
         get => GetPropertyData<double>(() => WindowHeight);
         set => SetPropertyData<double>(value, () => WindowHeight);
      }

      /// <summary>
      /// ウィンドウのミニマム幅を取得または設定します
      /// </summary>
      public double WindowMinWidth {
         get => GetPropertyData<double>(() => WindowMinWidth);
         set => SetPropertyData<double>(value, () => WindowMinWidth);
      }

      /// <summary>
      /// ウィンドウのミニマム高さを取得または設定します
      /// </summary>
      public double WindowMinHeight {
         get => GetPropertyData<double>(() => WindowMinHeight);
         set => SetPropertyData<double>(value, () => WindowMinHeight);
      }

      /// <summary>
      /// 全般設定ページの表示状態を取得設定します
      /// </summary>
      public Visibility GeneralSettingPageVisibility {
         // After the open handler runs for one of the four known modes, exactly one of these four
         // page visibilities is Visible and the rest are Collapsed.
         get => GetPropertyData<Visibility>(() => GeneralSettingPageVisibility);
         set => SetPropertyData<Visibility>(value, () => GeneralSettingPageVisibility);
      }

      /// <summary>
      /// 表示数フィルタページの表示状態を取得設定します
      /// </summary>
      public Visibility VisibilityFilterPageVisibility {
         get => GetPropertyData<Visibility>(() => VisibilityFilterPageVisibility);
         set => SetPropertyData<Visibility>(value, () => VisibilityFilterPageVisibility);
      }

      /// <summary>
      /// ハイライト表示数フィルタページの表示状態を取得設定します
      /// </summary>
      public Visibility ColoringFilterPageVisibility {
         get => GetPropertyData<Visibility>(() => ColoringFilterPageVisibility);
         set => SetPropertyData<Visibility>(value, () => ColoringFilterPageVisibility);
      }

      /// <summary>
      /// 詳細設定ページの表示状態を取得設定します
      /// </summary>
      public Visibility AdvancedSettingPageVisibility {
         get => GetPropertyData<Visibility>(() => AdvancedSettingPageVisibility);
         set => SetPropertyData<Visibility>(value, () => AdvancedSettingPageVisibility);
      }

      /// <summary>
      /// ウィンドウが開かれた時に実行するコマンド
      /// </summary>
      public ICommand WindowOpenCommandRegister {
         // Each read builds a new CommandHandler around the private handler, so the binding gets a
         // fresh command object every time.
         get => new CommandHandler(_WindowOpenCommandHandler, null);
      }

      /// <summary>
      /// ウィンドウが閉じられた時に実行するコマンド
      /// </summary>
      public ICommand WindowCloseCommandRegister {
         get => new CommandHandler(_WindowCloseCommandHandler, null);
      }
      #endregion バインド プロパティ

      #region コマンドハンドラメソッド
      /// <summary>
      /// ウィンドウが開かれたときに実行されるコマンド操作
      /// </summary>
      /// <param name="parameter"></param>
      private void _WindowOpenCommandHandler(object parameter) {
         var kind = SettingMode.GENERAL_SETTINGS;
         // TryParse writes kind whether it succeeds or not, so its result replaces the first
         // assignment; a parameter that is not a string is passed in as null.
         Enum.TryParse<SettingMode>(parameter as string, out kind);

         // ------------------------------------------------------
         //
         // 設定ウィンドウの種類によって指定するページを変更する
         //
         // ------------------------------------------------------
         GeneralSettingPageVisibility = Visibility.Collapsed;
         VisibilityFilterPageVisibility = Visibility.Collapsed;
         ColoringFilterPageVisibility = Visibility.Collapsed;
         AdvancedSettingPageVisibility = Visibility.Collapsed;
         // Width and height start at 0; if kind matches none of the cases they stay 0 and are
         // written to both size and minimum size.
         var (width, height) = (0d, 0d);
         switch (kind) {
            case SettingMode.GENERAL_SETTINGS:
               (width, height) = _AdjustDpiScaleSize(_GENERAL_SETTINGS_WINDOW_WIDTH,
                                                     _GENERAL_SETTINGS_WINDOW_HEIGHT, 0.8);
               // 全般設定ページが表示される
               WindowTitle = Language.CAP_SETTINGS_WINDOW_TITLE_GENERAL;
               WindowIcon = GetAppResourceImage("General64_Color.png");
               GeneralSettingPageVisibility = Visibility.Visible;
               // Runs the INIT command for the general page's settings before the window is
               // created, so the page has its data when ShowDialog displays it.
               DomainServiceFactory.Instance.LoggingAppSettings
                  .Execute(new GeneralSettingParam(SettingCommand.INIT));
               break;
            case SettingMode.VISIBLITY_FILTER:
               (width, height) = _AdjustDpiScaleSize(_VISIBILITY_FILTER_WINDOW_WIDTH,
                                                     _VISIBILITY_FILTER_WINDOW_HEIGHT, 0.8);
               // 表示数フィルタページが表示される
               WindowTitle = Language.CAP_SETTINGS_WINDOW_TITLE_VISIBILITY;
               WindowIcon = GetAppResourceImage("Visibility64_Color.png");
               VisibilityFilterPageVisibility = Visibility.Visible;
               DomainServiceFactory.Instance.LoggingAppSettings
                  .Execute(new FilterVisibilityConditionParam(SettingCommand.INIT));
               break;
            case SettingMode.COLORING_FILTER:
               (width, height) = _AdjustDpiScaleSize(_COLORING_FILTER_WINDOW_WIDTH,
                                                     _COLORING_FILTER_WINDOW_HEIGHT, 0.8);
               // ハイライト表示数フィルタページが表示される
               WindowTitle = Language.CAP_SETTINGS_WINDOW_TITLE_COLORING;
               WindowIcon = GetAppResourceImage("Coloring64_Color.png");
               ColoringFilterPageVisibility = Visibility.Visible;
               DomainServiceFactory.Instance.LoggingAppSettings
                  .Execute(new FilterColoringConditionParam(SettingCommand.INIT));
               break;
            case SettingMode.ADVANCED_SETTINGS:
               (width, height) = _AdjustDpiScaleSize(_ADVANCED_SETTINGS_WINDOW_WIDTH,
                                                     _ADVANCED_SETTINGS_WINDOW_HEIGHT, 0.8);
               // 詳細設定ページが表示される
               WindowTitle = Language.CAP_SETTINGS_WINDOW_TITLE_ADVANCED;
               WindowIcon = GetAppResourceImage("Advance64_Color.png");
               AdvancedSettingPageVisibility = Visibility.Visible;
               DomainServiceFactory.Instance.LoggingAppSettings
                  .Execute(new AdvancedSettingParam(SettingCommand.INIT));
               break;
         }
         // ウィンドウサイズをロード時のデフォルトのものにする。
         WindowWidth = width;
         WindowHeight = height;
         WindowMinWidth = width;
         WindowMinHeight = height;
         // ウィンドウを開く
         _StartupWindow();
      }

      /// <summary>
      /// ウィンドウが閉じられるときに実行されるコマンド操作
      /// </summary>
      /// <param name="parameter"></param>
      private void _WindowCloseCommandHandler(object parameter) {
         // ウィンドウを閉じる
         _window.Close();
      }
      #endregion コマンドハンドラメソッド

      #region ViewModelBaseオーバーライドメソッド
      /// <summary>
      /// Keeps the context only; _StartupWindow assigns it to each new window's DataContext, so
      /// Startup has to run before the open command fires.
      /// </summary>
      public override void Startup(object context) {
         _bindDataContext = context;
      }

      public override void StartupCompleted(params string[] args) {
         // Adds nothing beyond the base behavior.
         base.StartupCompleted(args);
      }

      protected override void _UpdateDomainData(IDomainDataAccessor dda) {
         // The dynamic cast chooses the _UpdateView overload from the accessor's runtime type; an
         // accessor of a type with no matching overload makes the dynamic call throw at run time.
         _UpdateView((dynamic)dda);
      }

      /// <summary>
      /// Needs _window to exist with its DataContext set, which is why _StartupWindow calls it only
      /// after assigning both.
      /// </summary>
      protected override string _GetBindingRootPath() {
         // ルートパスは"SettingWindow"にする
         VmViewController context = _window.DataContext as VmViewController;
         // Returns the name of the controller's SettingWindow property, which becomes the first
         // segment of every window-size binding path.
         return _GetPropertyName<ViewModelBase>(() => context.SettingWindow);
      }
      #endregion ViewModelBaseオーバーライドメソッド

      #region プライベートメソッド
      /// <summary>
      /// エラー情報データを更新します
      /// </summary>
      /// <param name="dda"></param>
      private void _UpdateView(ErrorInfoDataAccessor dda) {
         var data = dda.GetData();
         // Uses the runtime type name, "VmSettingWindow" here, as the address; errors meant for
         // any other destination are ignored by this view model.
         if (string.Equals(this.GetType().Name, data.Destination) == false) {
            return;
         }

         // Passes _window so the message is shown over the settings dialog, using the level and
         // text from the error data.
         VmViewDefinitions.ShowErrorMessage(_window, data.ErrorLevel, data.ErrorMessage);
      }

      /// <summary>
      /// 設定結果データを更新する
      /// </summary>
      /// <param name="data"></param>
      private void _UpdateView(SettingResultDataAccessor data) {
         // Any settings result closes the window, whatever page is open. Saving or cancelling on
         // a page therefore closes the dialog.
         _window.Close();
      }

      /// <summary>
      /// ウィンドウを開く
      /// </summary>
      private void _StartupWindow() {
         // ウィンドウを生成します
         var window = CreateView<Window>(_VIEW_URI);
         // If CreateView returns null, the DataContext, owner and bindings steps are skipped.
         if (window != null) {
            // バインドするVMをデータコンテキストに設定する
            window.DataContext = _bindDataContext;
            // 生成したウィンドウを保持し、メインウィンドウを所有者にする
            _window = window;
            // Making the main window the owner keeps the dialog above it.
            _window.Owner = VmViewController.ViewController.MainWindow.OwnerWindow;
            // ウィンドウのバインディングを設定する
            _window.SetBinding(Window.WidthProperty, new System.Windows.Data.Binding() {
               Path = new PropertyPath($"{_GetBindingRootPath()}.{_GetPropertyName(() => WindowWidth)}")
            });
            // Each path is the root path, a dot and the property name, so the window's Width,
            // Height, MinWidth and MinHeight follow the values the open handler set on this view
            // model.
            _window.SetBinding(Window.HeightProperty, new System.Windows.Data.Binding() {
               Path = new PropertyPath($"{_GetBindingRootPath()}.{_GetPropertyName(() => WindowHeight)}")
            });
            _window.SetBinding(Window.MinWidthProperty, new System.Windows.Data.Binding() {
               Path = new PropertyPath($"{_GetBindingRootPath()}.{_GetPropertyName(() => WindowMinWidth)}")
            });
            _window.SetBinding(Window.MinHeightProperty, new System.Windows.Data.Binding() {
               Path = new PropertyPath($"{_GetBindingRootPath()}.{_GetPropertyName(() => WindowMinHeight)}")
            });
         }
         // ShowDialog blocks until the window closes, so the open command handler does not return
         // while the dialog is open; the close command and a settings result both end it by
         // calling Close.
         _window.ShowDialog();
         // The pages are created once, but the window is new on each open: emptying the closed
         // window's Frames lets the pages go, so the next window can host them.
         _window.DataContext = null;
      }
      #endregion プライベートメソッド
   }
}
