using static LoggingFoot.Domain.Definitions.EnumDefinitions;
using static LoggingFoot.Domain.Definitions.ConstDefinitions;

namespace LoggingFoot.Domain.Definitions
{
    public static class SharedDefinition
    {
        /// <summary>
        /// 共有ログカテゴリ
        /// </summary>
        public enum LoggingCategory
        {
            // CommonControl
            CC_DATE_SELECT = CATEGORY_START,
            /// <summary>
            /// Values run up from CATEGORY_START in order, so putting a new member in the middle
            /// shifts every later value.
            /// </summary>
            CC_DATE_CHANGE,
            CC_FILE_SELECT,
            CC_FILE_CHANGED,
            CC_DETAIL_SELECT,
            CC_DETAIL_CHANGED,
            CC_COLUMN_WIDTH_CHANGED,

            // LocalizedControl
            LC_CHANGE_LANG,
            LC_SET_LANG,
            LC_SET_LANG_KEY,
            LC_LANG_CHANGED,

            // PathControl
            PC_OPEN_CLICK,
            PC_OPEN_FILE,
            PC_OPEN_DIR,
            PC_OPEN_SUCCESS,
            PC_OPEN_FAIL,
            PC_SAVE_CLICK,
            PC_SAVE_SAME,
            PC_SAVE_OVER,
            PC_SAVE_FILE,
            PC_SAVE_SUCCESS,
            PC_SAVE_FAIL,
            PC_CHANGE_PATH,

            // DataGrid
            DG_MENU_COPY_ALL,

            // AbstractViewModel
            VM_ERROR_DATAACCESS,

        }

        /// <summary>
        /// 内部ログカテゴリ
        /// </summary>
        public enum InternalCategory
        {
            /// <summary>
            /// Internal values run up from INTERNAL_CATEGORY_DEFINE_START. They must not overlap
            /// the LoggingCategory range, which also runs up from its own start.
            /// </summary>
            INTERNAL_1 = INTERNAL_CATEGORY_DEFINE_START,
            INTERNAL_2,
            INTERNAL_3,
            INTERNAL_4,
            INTERNAL_5,
            INTERNAL_6,
            INTERNAL_7,
            INTERNAL_8,
            INTERNAL_9,
            INTERNAL_10,
            INTERNAL_11,
            INTERNAL_12,
            INTERNAL_13,
            INTERNAL_14,
            INTERNAL_15,
            INTERNAL_16,
            INTERNAL_17,
            INTERNAL_18,
            INTERNAL_19,
            INTERNAL_20,
            INTERNAL_21,
            INTERNAL_22,
            INTERNAL_23,
            INTERNAL_24,
            INTERNAL_25,
            INTERNAL_26,
            INTERNAL_27,
            INTERNAL_28,
            INTERNAL_29,
            INTERNAL_30,
            INTERNAL_31,
          }
    }
}
