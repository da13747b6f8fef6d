/*
 * Gathers every concrete literal, persistent and volatile accessor type in its own assembly,
 * creates one instance of each, and forwards each accessor's DataChanged into the single
 * DomainDataChanged event. CreateInstance must run before Startup, which initializes all accessors
 * and runs first updates, and Exit shuts them down.
 */
using LoggingFoot.Domain.Definitions;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using static LoggingFoot.Domain.Definitions.ConstDefinitions;

namespace LoggingFoot.Domain.Data
{
    public class DomainDataAccessorFactory
    {   
        #region プロパティ

        /// <summary>
        /// インスタンス
        /// <para>初期化は<see cref="DomainDataAccessorFactory.CreateInstance"/>で実行する</para>
        /// </summary>
        internal static DomainDataAccessorFactory Instance { get; private set; }

        internal List<IDomainDataAccessor> DomainDataList { get; private set; }

        #endregion

        #region フィールド

        private List<ILiteralDataAccessor> _literalDataList { get; set; }

        private List<IPersistentDataAccessor> _persistentDataList { get; set; }

        private List<IVolatileDataAccessor> _volatileDataList { get; set; }

        #endregion

        #region イベント

        /// <summary>
        /// Raised with the accessor that changed, for every accessor collected by the constructor.
        /// </summary>
        internal event Action<IDomainDataAccessor> DomainDataChanged;

        #endregion

        #region メソッド

        /// <summary>
        /// インスタンスを生成する
        /// <para><see cref="Startup(NameValueCollection)"/>の前に実行</para>
        /// </summary>
        internal static void CreateInstance()
        {
            // Each call builds a fresh instance with new accessor objects; handlers attached to
            // DomainDataChanged on an earlier instance do not carry over.
            Instance = new DomainDataAccessorFactory();
        }

        // コンストラクタ
        private DomainDataAccessorFactory()
        {
            _literalDataList = new List<ILiteralDataAccessor>();
            _persistentDataList = new List<IPersistentDataAccessor>();
            _volatileDataList = new List<IVolatileDataAccessor>();

            // 各アクセサをコレクション
            Array.ForEach(GetType().Assembly.GetTypes(), t =>
            {
                // Matching uses the interface's simple name. Generic types such as the accessor
                // base classes are skipped, and each collected type needs a public parameterless
                // constructor. A type implementing two of these interfaces gets a separate
                // instance in each list.
                if (null != t.GetInterface(typeof(ILiteralDataAccessor).Name) &&
                    false == t.IsGenericType)
                {
                    _literalDataList.Add(Activator.CreateInstance(t) as ILiteralDataAccessor);
                }
                if (null != t.GetInterface(typeof(IPersistentDataAccessor).Name) &&
                    false == t.IsGenericType)
                {
                    _persistentDataList.Add(Activator.CreateInstance(t) as IPersistentDataAccessor);
                }
                if (null != t.GetInterface(typeof(IVolatileDataAccessor).Name) &&
                    false == t.IsGenericType)
                {
                    _volatileDataList.Add(Activator.CreateInstance(t) as IVolatileDataAccessor);
                }
            });

            // 各アクセサの変更通知を登録
            _literalDataList.ForEach(accessor => accessor.DataChanged += _UpdateDomainData);
            _persistentDataList.ForEach(accessor => accessor.DataChanged += _UpdateDomainData);
            _volatileDataList.ForEach(accessor => accessor.DataChanged += _UpdateDomainData);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        private void _UpdateDomainData(IDomainDataAccessor dda)
        {
            // Checked so that a change raised before anyone subscribes is ignored instead of
            // throwing.
            if(null != DomainDataChanged)
            {
                DomainDataChanged(dda);
            }
        }

        /// <summary>
        /// 起動処理
        /// </summary>
        internal void Startup(NameValueCollection appsettings)
        {
            // When the settings or this key are missing, path stays empty, no directory is
            // created, and persistent accessors are initialized with an empty string.
            string appkeypath = APP_CONFIGRATION_KEY_FILEPATH;
            string path = string.Empty;
            if(null != appsettings && null != appsettings[appkeypath])
            {
                path = appsettings[appkeypath];
            }
            if(false == string.IsNullOrEmpty(path) && false == System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            // 各アクセサ初期化
            _literalDataList.ForEach(accessor => accessor.Init());
            _persistentDataList.ForEach(accessor => accessor.Init(path));
            _volatileDataList.ForEach(accessor => accessor.Init());

            // 初回更新
            _literalDataList.ForEach(accessor => accessor.InitUpdate());
            // First updates run only after every accessor has been initialized; volatile accessors
            // get no InitUpdate.
            _persistentDataList.ForEach(accessor => accessor.InitUpdate());
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        internal void Exit(string path)
        {
            // Exit takes its own path, which may differ from the startup one, and a missing
            // directory is created before persistent accessors get it.
            if (false == string.IsNullOrEmpty(path) && false == System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            // 各アクセサ終了
            _volatileDataList.ForEach(accessor => accessor.Exit());
            _literalDataList.ForEach(accessor => accessor.Exit());
            // Persistent accessors shut down last, after volatile and literal ones, and are the
            // only ones given the path.
            _persistentDataList.ForEach(accessor => accessor.Exit(path));
        }

        #endregion
    }
}
