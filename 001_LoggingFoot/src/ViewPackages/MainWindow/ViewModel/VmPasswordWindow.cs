/*
 * Password prompt for unlocking the window lock. Startup builds the view, sets the passed window
 * as its owner, binds the view model itself as DataContext, creates the PasswordBox, hides the
 * warning and shows the window without blocking. The match command sends the typed password to the
 * license service. The result comes back as WindowLockShieldRequestResultDataAccessor, which
 * either shows the mismatch warning or closes the window.
 */
using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;
using LoggingFoot.ViewPackages.Base;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace LoggingFoot.ViewPackages.MainWindow.ViewModel
{
    /// <summary>
    /// パスワードウィンドウ
    /// </summary>
    public class VmPasswordWindow
        : ViewModelBase
        , IChildViewModel
    {
        /// <summary>
        /// Windowオブジェクト
        /// </summary>
        Window _window = null;

        /// <summary>
        /// ウィンドウタイトル
        /// </summary>
        public string WindowTitle
        {
            get => GetPropertyData(() => WindowTitle);
            set => SetPropertyData(value, () => WindowTitle);
        }

        /// <summary>
        /// パスワード入力領域
        /// </summary>
        public PasswordBox PasswordBox {
            get => GetPropertyData(() => PasswordBox);
            set => SetPropertyData(value, () => PasswordBox);
        }

        /// <summary>
        /// 不一致警告文の可視設定
        /// </summary>
        public Visibility UnMatchWarningTextVisibility
        {
            get => GetPropertyData(() => UnMatchWarningTextVisibility);
            set => SetPropertyData(value, () => UnMatchWarningTextVisibility);
        }

        /// <summary>
        /// パスワードマッチングコマンドを取得する
        /// </summary>
        public ICommand PasswordMatchingCommandRegister => new CommandHandler(p => _PasswordMatchingCommandHandler(p));

        /// <summary>
        /// 終了コマンドを取得する
        /// </summary>
        public ICommand CancelCloseCommandRegister => new CommandHandler(p => _CancelCloseCommandHandler(p));

        /// <summary>
        /// Reads PasswordBox, which exists only after Startup has created it; the outcome arrives
        /// later through _UpdateView.
        /// </summary>
        void _PasswordMatchingCommandHandler(object parameter)
        {
            // パスワードマッチング判定を実行する
            var param = new WindowLockShieldStateParam(PasswordBox.Password);
            DomainServiceFactory.Instance.LoggingLicenseService.Execute(param);
        }

        /// <summary>
        /// Windowを閉じる
        /// </summary>
        /// <param name="parameter"></param>
        void _CancelCloseCommandHandler(object parameter)
        {
            _window.Close();
        }

        /// <summary>
        /// Windowの起動
        /// </summary>
        /// <param name="context"></param>
        public override void Startup(object context)
        {
            // ビューを生成する
            var view = CreateView<Window>(_VIEW_URI);
            if (view != null)
            {
                _window = view;

                // 親ウィンドウ情報を設定する
                var owner = context as Window;
                // If context is not a Window, the owner is set to null.
                _window.Owner = owner;

                // データコンテキストを設定する
                _window.DataContext = this;

                // The box is created in code and exposed as a property, so the view hosts this
                // same instance and the command handler can read its Password.
                PasswordBox = new PasswordBox()
                {
                    VerticalContentAlignment = VerticalAlignment.Center,
                };

                UnMatchWarningTextVisibility = Visibility.Collapsed;

                WindowTitle = VmViewDefinitions.ProductName;

                // Show returns at once, so the result of any password check arrives through
                // _UpdateView rather than here.
                _window.Show();
            }
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        protected override void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // The runtime type of dda selects the _UpdateView overload.
            _UpdateView(dda as dynamic);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dda"></param>
        void _UpdateView(WindowLockShieldRequestResultDataAccessor dda)
        {
            var data = dda.GetData();

            // 一致判定で警告文の可視状態を切り替える
            UnMatchWarningTextVisibility = data.Result ? Visibility.Collapsed : Visibility.Visible;

            // 一致判定でWindowを終了する
            if (data.Result)
            {
                _window.Close();
            }
        }

        /// <summary>
        /// VIDEW URI定義
        /// </summary>
        private string _VIEW_URI = VmViewDefinitions.RootURI + "mainwindow/view/vwpasswordwindow.xaml";

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public VmPasswordWindow()
        {
        }
    }
}
