/*
 * Holds the current and archive log file locations, an archiving size with its unit, a byte size
 * derived from the two, and separate read and write encodings. The Encoding objects are excluded
 * from XML serialization. WriteEncodingString and ReadEncodingString store them instead,
 * translating between an Encoding and its display name through the table in
 * LoggingFileEncodingDataAccessor. Those lookups can only match after that table has been filled
 * by its Init.
 */
using LoggingFoot.Domain.Definitions;
using System;
using System.Text;
using System.Xml.Serialization;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class LoggingFileSettingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public string CurrentLogFilepath
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string CurrentLogFilename
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string ArchiveLogFilepath
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string ArchiveLogFilename
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public uint ArchivingSize
        {
            // ArchivingSize is the count in ArchivingSizeUnit; ArchivingByteSize holds the same
            // amount converted to bytes.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.UnitSize ArchivingSizeUnit
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public System.UInt32 ArchivingByteSize
        {
            // ArchivingByteSize is computed only in the eight-argument constructor, so later
            // changes to ArchivingSize or ArchivingSizeUnit do not update it. It is a settable
            // property without [XmlIgnore], so it is also serialized and read back as its own
            // value.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        public System.Text.Encoding WriteEncoding
        {
            // [XmlIgnore] keeps XmlSerializer from writing the Encoding object itself;
            // WriteEncodingString carries it in its place.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        public System.Text.Encoding ReadEncoding
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string WriteEncodingString
        {
            get
            {
                // Returns the name of the table entry whose TextEncoding is this same Encoding
                // instance; for Encoding.UTF8 it returns "UTF-8".
                return _GetEncodingName(WriteEncoding);
            }
            set
            {
                // Setting the string replaces WriteEncoding with the entry whose Name equals the
                // value by an ordinal, case-sensitive comparison, so "UNICODE" restores
                // Encoding.Unicode but "unicode" does not match.
                WriteEncoding = _GetEncodingType(value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string ReadEncodingString
        {
            // Mirrors WriteEncodingString for ReadEncoding, so the two encodings are stored and
            // restored independently of each other.
            get
            {
                return _GetEncodingName(ReadEncoding);
            }
            set
            {
                ReadEncoding = _GetEncodingType(value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public LoggingFileSettingData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="currentpath"></param>
        /// <param name="currentname"></param>
        /// <param name="archivepath"></param>
        /// <param name="archivename"></param>
        /// <param name="arcsize"></param>
        /// <param name="unit"></param>
        /// <param name="encwrite"></param>
        /// <param name="encread"></param>
        public LoggingFileSettingData(string currentpath, string currentname, string archivepath, string archivename, uint arcsize, EnumDefinitions.UnitSize unit, System.Text.Encoding encwrite, System.Text.Encoding encread)
        {
            CurrentLogFilepath = currentpath;
            CurrentLogFilename = currentname;
            ArchiveLogFilepath = archivepath;
            ArchiveLogFilename = archivename;
            ArchivingSize = arcsize;
            ArchivingSizeUnit = unit;
            // The enum's numeric value is used as a power of 1024. With an underlying value of 2
            // and arcsize 5, the result is 1024^2 × 5 = 5242880. An underlying value of 0 leaves
            // arcsize unchanged. Math.Pow returns a double, which is then cast to uint.
            ArchivingByteSize = (uint)(Math.Pow(1024.0, (Double)unit) * arcsize);
            WriteEncoding = encwrite;
            ReadEncoding = encread;
        }

        /// <summary>
        /// ファイルエンコーダの文字列を取得する
        /// </summary>
        /// <param name="encoding">取得対象となるエンコーダ</param>
        /// <returns>エンコーダの文字列</returns>
        private String _GetEncodingName(System.Text.Encoding encoding)
        {
            return LoggingFileEncodingDataAccessor.Instance.Find(f => f.TextEncoding == encoding).Name;
        }

        /// <summary>
        /// ファイルエンコーダのインスタンスを取得する
        /// </summary>
        /// <param name="encoding">取得対象となるエンコーダの文字列</param>
        /// <returns>エンコーダのインスタンス</returns>
        private System.Text.Encoding _GetEncodingType(String encoding)
        {
            return LoggingFileEncodingDataAccessor.Instance.Find(f => f.Name.Equals(encoding)).TextEncoding;
        }
    }
}
