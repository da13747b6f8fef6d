/*
 * Common accessor contract: change notification plus synchronous and asynchronous update.
 */
using System;

namespace LoggingFoot.Domain.Data
{
    public interface IDomainDataAccessor
    {
        event Action<IDomainDataAccessor> DataChanged;

        void UpdateAsync();

        void Update();
    }
}
