/*
 * Gathers the window options: window state, top-most view, window lock, multi-start permission,
 * and an unlock password in two forms. The enum-typed options take their values from the same
 * enums that the ClientTrigger accessors list. Only the encoded password takes part in XML
 * serialization; the raw one is marked [XmlIgnore].
 */
using LoggingFoot.Domain.Definitions;
using System.Xml.Serialization;

namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// 
    /// </summary>
    public class OptionSettingData : ADomainData
    {
        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.WindowStates WindowState
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool TopMostView
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.WindowLocks LockState
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public EnumDefinitions.MultiStartPermissions PermitState
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public string WindowUnLockEncPassword
        {
            // WindowUnLockEncPassword is the only password form written by XmlSerializer.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        public string WindowUnLockRawPassword
        {
            // Because of [XmlIgnore], an instance read back from XML has WindowUnLockRawPassword
            // null. The two password properties are not derived from each other in this class;
            // only the constructor sets them together.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public OptionSettingData()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="winstate"></param>
        /// <param name="topmostview"></param>
        /// <param name="lokstate"></param>
        /// <param name="permit"></param>
        /// <param name="rawpswd"></param>
        /// <param name="encpswd"></param>
        public OptionSettingData(EnumDefinitions.WindowStates winstate, bool topmostview, EnumDefinitions.WindowLocks lokstate,
            EnumDefinitions.MultiStartPermissions permit, string rawpswd, string encpswd)
        {
            // The parameter order puts the raw password before the encoded one, and both are
            // strings, so swapping the two arguments compiles and stores each value in the other
            // property.
            WindowState = winstate;
            TopMostView = topmostview;
            LockState = lokstate;
            PermitState = permit;
            WindowUnLockRawPassword = rawpswd;
            WindowUnLockEncPassword = encpswd;
        }
    }
}
