/*
 * Base for multi accessors whose list is filled in code by Init instead of a file; InitUpdate
 * raises DataChanged only when IsInitUpdate is true.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// リテラルデータアクセサ(コードで固定のリストを持つ)
    /// </summary>
    public abstract class ALiteralMultiDataAccessor<TYPE, DATA> : AMultiDataAccessor<TYPE, DATA>, ILiteralDataAccessor
        where TYPE : IDomainDataAccessor
        where DATA : IDomainData
    {
        public bool IsInitUpdate { get; set; }

        public abstract void Init();

        public virtual void Exit()
        {
        }

        public void InitUpdate()
        {
            if (this.IsInitUpdate)
            {
                this.Update();
            }
        }
    }
}
