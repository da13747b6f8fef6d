using LoggingFoot.Domain.Definitions;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using System.Xml.Serialization;

namespace LoggingFoot.Domain.Data
{
	/// <summary>
	/// ログの表示に必要なデータ
	/// </summary>
	public class LoggingViewData : LoggingRecordData, INotifyPropertyChanged
	{
		/// <summary>
		/// ブックマーク
		/// </summary>
		private bool _bookMark = false;

		/// <summary>
		/// 背景色
		/// </summary>
		private Brush _backColor;

		/// <summary>
		/// 前景色(文字色)
		/// </summary>
		private Brush _foreColor;

		/// <summary>
		/// フィルターがかかっているか
		/// </summary>
		private bool _filterVisibility = false;

		/// <summary>
		/// Only the full constructor sets this, at its end. The parameterless constructor that
		/// XmlSerializer uses leaves it false, so restoring BookMark from a file does not save the
		/// bookmark state again.
		/// </summary>
		private bool _isupdateBookmark = false;

		/// <summary>
		/// プロパティが変更されたときの処理を行う
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Logging Viewer上のいずれかにブックマークするか
		/// </summary>
		public bool BookMark
		{
			get => _bookMark;

			set
			{
				_bookMark = value;

				if(_isupdateBookmark)
				{
					// This runs on every set, even when the value is unchanged.
					BookMarkStateDataAccessor.Instance.UpdateData(new BookMarkStateData(), true);
				}

				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BookMark)));
			}
		}

		/// <summary>
		/// ブックマークを初期化する
		/// </summary>
		internal void ClearBookMark()
		{
			// Writes the field directly, so clearing never saves the bookmark state, unlike the
			// BookMark setter.
			_bookMark = false;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BookMark)));
		}

		/// <summary>
		/// 背景色を保持する
		/// </summary>
		[XmlIgnore]
		public Brush FilterBackgroundColor
		{
			get => _backColor;

			set
			{
				_backColor = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FilterBackgroundColor)));
			}
		}

		/// <summary>
		/// 文字色を保持する
		/// </summary>
		[XmlIgnore]
		public Brush FilterForegroundColor
		{
			get => _foreColor;

			set
			{
				_foreColor = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FilterForegroundColor)));
			}
		}

		/// <summary>
		/// このログがフィルタされているか
		/// </summary>
		public bool FilterVisibility
		{
			get => _filterVisibility;

			set
			{
				_filterVisibility = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FilterVisibility)));
			}
		}

		/// <summary>
		/// LogViewerで使用する文字色リストを取得する
		/// </summary>
		[XmlIgnore]
		public List<Brush>GetColors => FilterColors.GetColorList();

		/// <summary>
		/// フィルター用の背景色の文字列を格納する
		/// </summary>
		public string FilterBackColorString
		{
			get => FilterBackgroundColor.ToString();

			set
			{
				// 文字列から着色ブラシを取り出す
				FilterBackgroundColor = GetColors.Find(color => color.ToString().Equals(value));
			}
		}


		/// <summary>
		/// フィルター用の文字色の文字列を格納する
		/// </summary>
		public string FilterForeColorString
		{
			get => FilterForegroundColor.ToString();

			set
			{
				// 文字列から着色ブラシを取り出す
				FilterForegroundColor = GetColors.Find(color => color.ToString().Equals(value));
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LoggingViewData() : base()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="hostname"></param>
		/// <param name="processname"></param>
		/// <param name="processid"></param>
		/// <param name="datetime"></param>
		/// <param name="path"></param>
		/// <param name="category"></param>
		/// <param name="Severity"></param>
		/// <param name="message"></param>
		/// <param name="bookmark"></param>
		/// <param name="background"></param>
		/// <param name="foreground"></param>
		/// <param name="visibility"></param>
		public LoggingViewData(string hostname, string processname, string processid, string datetime, string path, string category, string Severity, string message, bool bookmark, Brush background, Brush foreground, bool visibility)
			: base(hostname, processname, processid, datetime, path, category, Severity, message)
		{
			// Written to the field rather than through BookMark so that building the entry does
			// not save the bookmark state.
			_bookMark = bookmark;
			FilterBackgroundColor = background;
			FilterForegroundColor = foreground;
			FilterVisibility = visibility;

			_isupdateBookmark = true;
		}
	}
}
