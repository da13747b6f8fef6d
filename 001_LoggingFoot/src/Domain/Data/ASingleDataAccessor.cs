using System;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// Base class for accessors that each hold one data object. Construction registers the instance
    /// as the static Instance for TYPE. Each closed generic type has its own Instance, and the most
    /// recently constructed accessor replaces the earlier one.
    /// </summary>
    public abstract class ASingleDataAccessor<TYPE, DATA> : ISingleDataOperator<DATA>
        where TYPE : IDomainDataAccessor
        where DATA : IDomainData
    {
        internal static TYPE Instance { get; private set; }

        /// <summary>
        /// ドメインデータ
        /// </summary>
        protected DATA DomainData { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal ASingleDataAccessor()
        {
            // 自分自身のインスタンスで上書き
            ASingleDataAccessor<TYPE, DATA>.Instance = (dynamic)this;
        }

        /// <summary>
        /// データの更新
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isupdate"></param>
        public virtual void UpdateData(DATA data, bool isupdate = true)
        {
            PropertyInfo[] srcprops = data.GetType().GetProperties();

            // ドメインデータを更新
            DATA dstdata = this.GetData();
            if (dstdata != null)
            {
                PropertyInfo[] dstprops = dstdata.GetType().GetProperties();
                if (dstprops != null)
                {
                    Array.ForEach<PropertyInfo>(dstprops, (dstprop) =>
                    {
                        var srcprop = srcprops.FirstOrDefault(f => f.Name.Equals(dstprop.Name));
                        // Read-only properties such as computed names are skipped. Properties are
                        // matched by name only.
                        if (dstprop.SetMethod != null)
                        {
                            dstprop.SetValue(dstdata, srcprop.GetValue(data));
                        }
                    });
                }
            }
            else
            {
                // まだデータが無い場合はそのまま保持
                this.SetData(data);
            }

            if (isupdate)
            {
                // データ変更通知
                this.Update();
            }
        }

        public event Action<IDomainDataAccessor> DataChanged;

        /// <summary>
        /// データの更新
        /// </summary>
        public void Update()
        {
            if (this.DataChanged != null)
            {
                // Passed as dynamic so that the handler receives this object typed as an
                // IDomainDataAccessor.
                this.DataChanged.Invoke((dynamic)this);
            }
        }

        /// <summary>
        /// データの更新(非同期)
        /// </summary>
        public void UpdateAsync()
        {
            Action<IDomainDataAccessor> handlers = this.DataChanged;
            if (handlers != null)
            {
                // Every handler runs, one after another, on a pool thread, so they must not touch
                // the UI directly. An exception from a handler is not swallowed.
                ThreadPool.QueueUserWorkItem(state => handlers.Invoke((dynamic)this));
            }
        }

        /// <summary>
        /// ドメインデータセット
        /// </summary>
        public void SetData(DATA data)
        {
            // Replaces the reference and sends no notification. Call Update to notify listeners.
            this.DomainData = data;
        }

        /// <summary>
        /// ドメインデータ取得
        /// </summary>
        /// <returns>ドメインデータ</returns>
        public DATA GetData()
        {
            return this.DomainData;
        }
    }
}
