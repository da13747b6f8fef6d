namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// Holds exactly one data item; SetData replaces it.
    /// </summary>
    public interface ISingleDataOperator<DATA>
        where DATA : IDomainData
    {
        /// <summary>
        /// データセット
        /// </summary>
        void SetData(DATA data);

        /// <summary>
        /// データ取得
        /// </summary>
        DATA GetData();
    }
}
