/*
 * Runs a subclass's domain logic either asynchronously through a delegate or inline on the
 * caller's thread, and lets that logic report progress to subscribers through a status event.
 */
using LoggingFoot.Domain.Application;
using LoggingFoot.Domain.Param;

namespace LoggingFoot.Domain.Service
{
    using System;

    public abstract class DomainBase
    {
        public event Action<IDomainStatus> DomainStatusChanged;

        public DomainBase()
        {
        }

        /// <summary>
        /// Returns at once; exceptions raised while starting the asynchronous call are discarded.
        /// </summary>
        public void Execute(IDomainParam parameter)
        {
            try
            {
                // Binding the generic method group infers PARAM as IDomainParam.
                Action<IDomainParam> domainDelegate = _ExecuteDomain;

                domainDelegate.BeginInvoke(parameter, null, null);
            }
            catch
            {
            }
        }

        public void ExecuteSync(IDomainParam parameter)
        {
            try
            {
                Action<IDomainParam> domainDelegate = _ExecuteDomain;

                domainDelegate.Invoke(parameter);
            }
            catch
            {
            }
        }

        protected void _UpdateStatus(IDomainStatus status)
        {
            DomainStatusChanged?.Invoke(status);
        }

        abstract protected void _ExecuteDomain<PARAM>(PARAM param) where PARAM : class;
    }
}
