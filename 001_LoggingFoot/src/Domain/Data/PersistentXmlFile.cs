/*
 * Reads and writes one object of type T as an XML file with XmlSerializer. Both methods catch
 * every exception and turn it into false, so callers learn only success or failure.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 永続データファイル(XmlSerializer)の読み書き
    /// </summary>
    internal static class PersistentXmlFile
    {
        internal static bool Read<T>(string fullname, out T data)
        {
            data = default(T);
            try
            {
                if (!File.Exists(fullname))
                {
                    return false;
                }
                using (StreamReader rdr = new StreamReader(fullname))
                {
                    data = (T)new XmlSerializer(typeof(T)).Deserialize(rdr);
                }
            }
            catch (Exception)
            {
                return false;
            }
            // A file that deserializes to null also counts as a failure.
            return data != null;
        }

        internal static bool Write<T>(string fullname, T data)
        {
            try
            {
                // StreamWriter replaces an existing file of that name.
                using (StreamWriter wtr = new StreamWriter(fullname))
                {
                    new XmlSerializer(typeof(T)).Serialize(wtr, data);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
