/*
 * Bundles a record id, an archiving size and a reset flag into one ADomainData payload.
 */
using LoggingFoot.Domain.Definitions;
using System;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class ArchivingSizeInfoData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public UInt32 ArchivingSize
        {
            // ArchivingSize is an unsigned 32-bit value, so it holds 0 to 4294967295 and cannot be
            // negative; RecordId is an unsigned 64-bit value.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public ulong RecordId
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public Boolean ResetFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public ArchivingSizeInfoData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="recordid"></param>
        /// <param name="size"></param>
        /// <param name="resetflag"></param>
        public ArchivingSizeInfoData(ulong recordid, uint size, Boolean resetflag)
        {
            // The parameters come in the order recordid, size, resetflag, which differs from the
            // property declaration order; (7, 1024, true) gives RecordId 7, ArchivingSize 1024 and
            // ResetFlag true.
            RecordId = recordid;
            ArchivingSize = size;
            ResetFlag = resetflag;
        }
    }
}
