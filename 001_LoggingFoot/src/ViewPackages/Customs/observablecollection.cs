/*
 * Extends the framework observable collection with a size-capped append and bulk clear, replace
 * and append operations. The bulk methods write straight to the inner Items list, which raises no
 * per-element change events, then raise one Reset so bound views refresh once per call.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace LoggingFoot.ViewPackages.Customs
{
	public class ObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
	{
		public ObservableCollection() : base()
		{
		}

		/// <summary>
		/// 追加
		/// </summary>
		public void RemovedAdd( int maxCount, T addItem)
		{
			// Only one item is dropped per call: with maxCount 3 and items a,b,c, adding d removes
			// a and leaves b,c,d.
			if ( Items.Count >= maxCount) {
				// 古いインデックスを削除
				RemoveItem( 0);
			}
			Add( addItem);
		}

		/// <summary>
		/// 全件削除
		/// </summary>
		public void RemoveAll()
		{
			Items.Clear();
			OnCollectionChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// 置き換え
		/// </summary>
		/// <param name="collection">IEnumerable<T></param>
		public void Replace( IEnumerable<T> collection)
		{
			Items.Clear();

			foreach( T elem in collection) {
				Items.Add( elem);
			}
			OnCollectionChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// 範囲追加
		/// </summary>
		/// <param name="collection">IEnumerable<T></param>
		public void AddRange( IEnumerable<T> collection)
		{
			foreach( T elem in collection) {
				Items.Add(elem);
			}
			// A single Reset covers every appended element, so listeners get no item-level Add
			// events.
			OnCollectionChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset));
		}

	}
}
