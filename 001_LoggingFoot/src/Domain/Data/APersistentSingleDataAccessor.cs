/*
 * Base for accessors holding one object that is saved to and loaded from an XML file under a
 * directory the caller gives. The object is the root of the file. Reading and writing do not
 * notify. InitUpdate does that only when IsInitUpdate is set.
 */
using LoggingFoot.Domain.Definitions;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 永続データアクセサ(単一データ)
    /// <para>データは &lt;path&gt;&lt;アクセサ名&gt;.ftml に DATA をルートとして保存する</para>
    /// </summary>
    public abstract class APersistentSingleDataAccessor<TYPE, DATA> : ASingleDataAccessor<TYPE, DATA>, IPersistentDataAccessor
        where TYPE : IDomainDataAccessor
        where DATA : IDomainData
    {
        public bool IsInitUpdate { get; set; }

        public string FileName
        {
            // Joined by plain concatenation, so the directory passed in must end with a separator.
            get { return typeof(TYPE).Name + ConstDefinitions.PERSISTENT_DATA_FILE_EXTENSION; }
        }

        public abstract void Init(string path);

        public virtual void Exit(string path)
        {
        }

        public void InitUpdate()
        {
            if (this.IsInitUpdate)
            {
                this.Update();
            }
        }

        /// <summary>
        /// 読み込み(ファイルが無いか読めない場合は false)
        /// </summary>
        public bool ReadXml(string path)
        {
            DATA data;
            if (!PersistentXmlFile.Read(path + this.FileName, out data))
            {
                return false;
            }
            // Reached only on success; when reading fails the held data stays as it was.
            this.SetData(data);
            return true;
        }

        public bool WriteXml(string path)
        {
            return PersistentXmlFile.Write(path + this.FileName, this.GetData());
        }
    }
}
