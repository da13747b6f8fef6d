/*
 * Reports the result of reading one logging file as a full name, an int LineNum and an IsInit
 * flag, all three set together by the three-argument constructor.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingFileReadResultData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public string FullName
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public int LineNum
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsInit
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingFileReadResultData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fullname"></param>
        /// <param name="linenum"></param>
        /// <param name="init"></param>
        public LoggingFileReadResultData(string fullname, int linenum, bool init)
        {
            // The parameterless constructor leaves FullName null, LineNum 0 and IsInit false.
            // IsInit is therefore true only when passed here or assigned later.
            FullName = fullname;
            LineNum = linenum;
            IsInit = init;
        }
    }
}
