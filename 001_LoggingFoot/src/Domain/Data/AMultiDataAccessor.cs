/*
 * Keeps a list of domain data objects and tells listeners when it changes. Each constructed
 * subclass overwrites the static Instance for its TYPE, so the last one built wins. AddData,
 * Replace, Remove and Clear raise nothing. Callers follow them with Update or UpdateAsync, or use
 * UpdateData, which replaces and then notifies.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// Base class for accessors that each hold a list of data objects; the multi twin of
    /// ASingleDataAccessor. Construction registers the instance as the static Instance for TYPE.
    /// </summary>
    public abstract class AMultiDataAccessor<TYPE, DATA> : IMultiDataOperator<DATA>
        where TYPE : IDomainDataAccessor
        where DATA : IDomainData
    {
        /// <summary>
        /// The subclass must be convertible to TYPE, since the constructor assigns this through a
        /// dynamic cast at run time.
        /// </summary>
        internal static TYPE Instance { get; private set; }

        /// <summary>
        /// ドメインデータ
        /// </summary>
        protected List<DATA> DomainData { get; set; } = new List<DATA>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal AMultiDataAccessor()
        {
            // 自分自身のインスタンスで上書き
            AMultiDataAccessor<TYPE, DATA>.Instance = (dynamic)this;
        }

        public event Action<IDomainDataAccessor> DataChanged;

        /// <summary>
        /// データの更新
        /// </summary>
        public void Update()
        {
            if (this.DataChanged != null)
            {
                // Handlers run on the caller's thread, in subscription order, before Update
                // returns.
                this.DataChanged.Invoke((dynamic)this);
            }
        }

        /// <summary>
        /// データの更新(非同期)
        /// </summary>
        public void UpdateAsync()
        {
            // The delegate is read once, so handlers added or removed after this call do not
            // change the queued run.
            Action<IDomainDataAccessor> handlers = this.DataChanged;
            if (handlers != null)
            {
                // 全ハンドラをプールスレッドで順に実行
                ThreadPool.QueueUserWorkItem(state => handlers.Invoke((dynamic)this));
            }
        }

        /// <summary>
        /// 要素の差し替え後、指定時は変更通知
        /// </summary>
        public virtual void UpdateData(List<DATA> data, bool isupdate = true)
        {
            this.Replace(data);

            if (isupdate)
            {
                // データ変更通知
                this.Update();
            }
        }

        /// <summary>
        /// 要素追加(識別子は先頭から0の連番)
        /// </summary>
        public void AddData(DATA data)
        {
            // The next Id is the last element's Id plus one, not Count. For example, with ids
            // 0,1,2, removing 1 gives 3 next, while removing 2 gives 2 again.
            data.Id = (this.DomainData.Count == 0) ? 0 : this.DomainData[this.DomainData.Count - 1].Id + 1;
            this.DomainData.Add(data);
        }

        public void Clear()
        {
            this.DomainData.Clear();
        }

        public void Replace(List<DATA> data)
        {
            // A new list is made so later changes to the caller's list don't reach this one; the
            // elements themselves are shared.
            this.DomainData = new List<DATA>(data);
        }

        public void Remove(DATA data)
        {
            // Removes the first element equal to data; the ids of the rest are left as they were.
            this.DomainData.Remove(data);
        }

        public DATA GetFirst()
        {
            return this.GetAt(0);
        }

        public DATA GetLast()
        {
            // On an empty list this asks for index -1 and so returns default.
            return this.GetAt(this.DomainData.Count - 1);
        }

        public DATA GetAt(long index)
        {
            // Any index outside the list returns default(DATA), null for reference types; the cast
            // to int happens only after the bounds check.
            return (index >= 0 && index < this.DomainData.Count) ? this.DomainData[(int)index] : default(DATA);
        }

        /// <summary>
        /// 全要素(保持しているリストそのもの)
        /// </summary>
        public List<DATA> GetAll()
        {
            // Changes the caller makes to this list alter the accessor's data directly and raise
            // no DataChanged.
            return this.DomainData;
        }

        public DATA Find(Func<DATA, bool> match)
        {
            // Returns default(DATA) when nothing matches.
            return this.DomainData.Find(item => match(item));
        }

        public List<DATA> FindAll(Func<DATA, bool> match)
        {
            return this.DomainData.FindAll(item => match(item));
        }

        public void ForEach(Action<DATA> action)
        {
            this.DomainData.ForEach(action);
        }
    }
}
