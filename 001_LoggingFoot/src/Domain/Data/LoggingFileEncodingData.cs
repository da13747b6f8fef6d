/*
 * Pairs a System.Text.Encoding with a display name. LoggingFileSettingData uses this pairing,
 * through LoggingFileEncodingDataAccessor, to turn a name into an encoding and an encoding into a
 * name.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingFileEncodingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public System.Text.Encoding TextEncoding
        {
            // Lookups compare TextEncoding with ==, which Encoding does not overload, so a match
            // needs the very same Encoding instance, not just an equal one.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingFileEncodingData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="name"></param>
        public LoggingFileEncodingData(System.Text.Encoding encoding, string name)
        {
            TextEncoding = encoding;
            Name = name;
        }
    }
}
