using System;
using System.Collections.Generic;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// IDomainDataの各種操作I/F
    /// </summary>
    public interface IMultiDataOperator<DATA>
            where DATA : IDomainData
    {
        /// <summary>
        /// 要素追加
        /// </summary>
        void AddData(DATA data);

        /// <summary>
        /// 要素クリア
        /// </summary>
        void Clear();

        /// <summary>
        /// 要素差し替え
        /// </summary>
        void Replace(List<DATA> data);

        /// <summary>
        /// 要素削除
        /// </summary>
        void Remove(DATA data);

        /// <summary>
        /// 先頭要素取得
        /// </summary>
        DATA GetFirst();

        /// <summary>
        /// 末尾要素取得
        /// </summary>
        DATA GetLast();

        /// <summary>
        /// 指定要素取得
        /// </summary>
        DATA GetAt(long index);

        /// <summary>
        /// 全選択
        /// </summary>
        List<DATA> GetAll();

        /// <summary>
        /// 指定要素取得
        /// </summary>
        DATA Find(Func<DATA, bool> match);

        /// <summary>
        /// 要素繰り返し呼び出し
        /// </summary>
        void ForEach(Action<DATA> action);
    }
}
