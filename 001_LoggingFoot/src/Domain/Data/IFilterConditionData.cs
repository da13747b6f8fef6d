/*
 * Describes one numbered filter condition: an on/off flag plus text criteria for host, process, a
 * from/to range split into year-to-second fields, path, category, severity and message.
 */
using System.Collections.Generic;
using LoggingFoot.Domain.Data;

namespace LoggingFoot.Domain.Data
{
    public interface IFilterConditionData
    {
        /// <summary>
        /// １～
        /// </summary>
        int ListNo { get; set; }

        /// <summary>
        /// フィルタの有効/無効
        /// </summary>
        bool FilterEnable { get; set; }

        string FilterHostName { get; set; }

        string FilterProcessName { get; set; }

        string FilterProcessId { get; set; }

        string FilterFromYear { get; set; }

        string FilterFromMonth { get; set; }

        string FilterFromDay { get; set; }

        string FilterFromHour { get; set; }

        string FilterFromMinutes { get; set; }

        string FilterFromSecond { get; set; }

        string FilterToYear { get; set; }

        string FilterToMonth { get; set; }

        string FilterToDay { get; set; }

        string FilterToHour { get; set; }

        string FilterToMinutes { get; set; }

        string FilterToSecond { get; set; }

        string FilterPath { get; set; }

        string FilterCategory { get; set; }

        /// <summary>
        /// Category and severity each have a single text form and a getter-only list form; how the
        /// two relate is left to the implementer.
        /// </summary>
        List<string> FilterCategories { get; } 

        string FilterSeverity { get; set; }

        List<string> FilterSeverities { get; }

        string FilterMessage { get; set; }

        /// <summary>
        /// Accepts any type argument; which types are handled is up to the implementer.
        /// </summary>
        void SetData<TYPE>(TYPE data);
    }
}
