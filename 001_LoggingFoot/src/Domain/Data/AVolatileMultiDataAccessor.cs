/*
 * Base for multi accessors kept only in memory with no file; Init and Exit do nothing unless a
 * subclass overrides them.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 揮発データアクセサ(複数データ)
    /// </summary>
    public abstract class AVolatileMultiDataAccessor<TYPE, DATA> : AMultiDataAccessor<TYPE, DATA>, IVolatileDataAccessor
        where TYPE : IDomainDataAccessor
        where DATA : IDomainData
    {
        public virtual void Init()
        {
        }

        public virtual void Exit()
        {
        }
    }
}
