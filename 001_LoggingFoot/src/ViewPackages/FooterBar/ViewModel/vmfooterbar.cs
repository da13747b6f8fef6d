/*
 * Loads the footer page in Startup, binds it to the given context and hides the message area until
 * a status arrives. Domain updates enter through _UpdateDomainData, which picks the _UpdateView
 * overload matching the accessor's runtime type. Each overload copies its accessor's data into
 * bindable properties kept through GetPropertyData and SetPropertyData. _GetBindingRootPath reads
 * FooterBarPage, so Startup must have run first.
 */
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.ViewPackages.Base;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LoggingFoot.ViewPackages.FooterBar.ViewModel
{
	/*
	 フッタバービューモデル
	 */
	public class VmFooterBar : ViewModelBase, IFactoryViewModel
	{
		private string _VIEW_URI = VmViewDefinitions.RootURI + "footerbar/view/vwfooterbar.xaml";

		public Page FooterBarPage {
			get { return GetPropertyData( () => FooterBarPage); }
			set { SetPropertyData( value, () => FooterBarPage); }
		}

		public string LoggingViewStatus {
			get { return GetPropertyData( () => LoggingViewStatus); }
			set { SetPropertyData( value, () => LoggingViewStatus); }
		}

		public Visibility FileLineInfoVisibility {
			get { return GetPropertyData( () => FileLineInfoVisibility); }
			set { SetPropertyData( value, () => FileLineInfoVisibility); }
		}

		public string FileLineSelectedNumber {
			get { return GetPropertyData( () => FileLineSelectedNumber); }
			set { SetPropertyData( value, () => FileLineSelectedNumber); }
		}

		public string FileLineTotalNumber {
			get { return GetPropertyData( () => FileLineTotalNumber); }
			set { SetPropertyData( value, () => FileLineTotalNumber); }
		}

		public Visibility FilePathInfoVisibility {
			get { return GetPropertyData( () => FilePathInfoVisibility); }
			set { SetPropertyData( value, () => FilePathInfoVisibility); }
		}

		public string FilePathInfoFullName {
			get { return GetPropertyData( () => FilePathInfoFullName); }
			set { SetPropertyData( value, () => FilePathInfoFullName); }
		}

		public Visibility MessageVisibility {
			get { return GetPropertyData( () => MessageVisibility); }
			set { SetPropertyData( value, () => MessageVisibility); }
		}

		public string MessageText {
			get { return GetPropertyData( () => MessageText); }
			set { SetPropertyData( value, () => MessageText); }
		}

		public BitmapSource MessageIcon {
			get { return GetPropertyData( () => MessageIcon); }
			set { SetPropertyData( value, () => MessageIcon); }
		}

		public int PortNumber {
			get { return GetPropertyData( () => PortNumber); }
			set { SetPropertyData( value, () => PortNumber); }
		}

		public string FileEncoding {
			get { return GetPropertyData( () => FileEncoding); }
			set { SetPropertyData( value, () => FileEncoding); }
		}

		public override void Startup(object context)
		{
			// ビュー構築
			Page view		= CreateView<Page>( _VIEW_URI);
			// FooterBarPage and the collapsed message area are set only when the view loads, and
			// _GetBindingRootPath depends on this having happened.
			if (view != null) {
				view.DataContext	= context;
				FooterBarPage		= view;
				MessageVisibility	= Visibility.Collapsed;
			}
		}

		protected override void _UpdateDomainData(IDomainDataAccessor dda)
		{
			// Casting to dynamic defers overload choice to run time, so the accessor's concrete
			// type selects one of the _UpdateView methods below; a type with no matching overload
			// throws a runtime binder exception.
			_UpdateView((dynamic)dda);
		}

		protected override string _GetBindingRootPath() {

			var context = FooterBarPage.DataContext as VmViewController;
			// The root path is the ToolBar property name on the page's controller context, taken
			// from the lambda.
			return _GetPropertyName( () => context.ToolBar);
		}

		/// <summary>
		/// データアクセサ： カレントロギング状態その１
		/// </summary>
		private void _UpdateView(CurrentLoggingStateDataAccessor dda)
		{
			var data			= dda.GetData();
			LoggingViewStatus	= data.LoggingStateName;

			// Line and path info are shown only in the FILEPAU state; every other state collapses
			// both.
			var visibility				= (data.LoggingState == EnumDefinitions.LoggingStates.FILEPAU) ? Visibility.Visible : Visibility.Collapsed;
			FileLineInfoVisibility		= visibility;
			FilePathInfoVisibility		= visibility;

		}

		/// <summary>
		/// データアクセサ： ロギングファイル出力SETTING
		/// </summary>
		private void _UpdateView(LoggingFileSettingDataAccessor dda)
		{
			var data			= dda.GetData();
			FileEncoding		= data.WriteEncodingString;
		}

		/// <summary>
		/// データアクセサ： 接続SETTING
		/// </summary>
		private void _UpdateView(ConnectionSettingDataAccessor dda)
		{
			var data			= dda.GetData();
			PortNumber			= data.PortNumber;
		}

		/// <summary>
		/// データアクセサ： ロギングファイル読み込みResult
		/// </summary>
		private void _UpdateView(LoggingFileReadResultDataAccessor dda)
		{
			var data			= dda.GetData();
			FileLineTotalNumber	= data.LineNum.ToString();

			// The total line count updates on every read, but the selected-line marker resets to
			// "-" and the path is set only on the initial read.
			if (data.IsInit == true) {
				FileLineSelectedNumber  = @"-";
				FilePathInfoFullName	= data.FullName;
			}

		}

		/// <summary>
		/// データアクセサ： ロギング表示選択
		/// </summary>
		private void _UpdateView(LoggingViewSelectedDataAcceessor dda) {
			// Ids are zero-based while the footer shows one-based numbers: Id 0 displays as 1.
			var selectedId			= dda.GetData().Id + 1;
			FileLineSelectedNumber	= selectedId.ToString();
		}

		/// <summary>
		/// データアクセサ： 検索結果リスト選択
		/// </summary>
		private void _UpdateView(AdvancedSearchResultListViewSelectedDataAccessor dda) {
			// A row picked in the search result list uses the same one-based conversion and writes
			// the same displayed number.
			var selectedId  = dda.GetData().SelectedViewData.Id + 1;
			FileLineSelectedNumber = selectedId.ToString();
		}

		/// <summary>
		/// データアクセサ： フッタバー情報
		/// </summary>
		private void _UpdateView(FooterStatusDataAccessor dda)
		{
			var data		= dda.GetData();

			// アイコン
			string imageName = null;
			// ERROR, FATAL and WARNING all use the same warning icon; INFO and any other level
			// leave imageName null.
			switch(data.ErrorLevel) {
				case EnumDefinitions.ErrorLevels.ERROR: 
				case EnumDefinitions.ErrorLevels.FATAL: 
					imageName = "FooterStatusWarning32.png";
					break;
				case EnumDefinitions.ErrorLevels.WARNING: 
					imageName = "FooterStatusWarning32.png";
					break;
				case EnumDefinitions.ErrorLevels.INFO: 
					break;
				default: 
					break;
			}

			// The message area becomes visible for every level, including INFO, where a null
			// imageName is passed to GetAppResourceImage.
			MessageVisibility	= Visibility.Visible;
			MessageText			= data.ErrorMessage;
			MessageIcon			= GetAppResourceImage( imageName);
		}
	}
}
