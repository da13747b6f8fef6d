/*
 * Describes a license edition and its validity period in months. From the edition it also derives
 * a display name, through DomainUtility.GetEditionString, and whether options are enabled. Neither
 * derived value is stored, so both follow Edition whenever it changes.
 */
using System;

using LoggingFoot.Domain.Definitions;
using LoggingFoot.Infrastructure.Language;

namespace LoggingFoot.Domain.Data
{
    public class LicenseEditionData : ADomainData
    {// 構成エディションデータ
        /// <summary>
        /// エディション
        /// </summary>
        public EnumDefinitions.LicenseEditions Edition { get; set; }

        /// <summary>
        /// エディション名
        /// </summary>
        public String EditionName
        {
            get
            {
                return DomainUtility.GetEditionString(this.Edition);
            }
        }

        /// <summary>
        /// 有効期限[Month]
        /// </summary>
        public int ValidityPeriod { get; set; }

        /// <summary>
        /// オプション有効
        /// </summary>
        public bool OptionEnable
        {
            // Options are on for STANDARD, AD1, AD3, AD4M, AD4S, AD5 and AD7. INVALID, AD8 and any
            // other value, including enum members added later, reach the default branch and give
            // false.
            get
            {
                switch (this.Edition)
                {
                    case EnumDefinitions.LicenseEditions.STANDARD:
                    case EnumDefinitions.LicenseEditions.AD1:
                    case EnumDefinitions.LicenseEditions.AD3:
                    case EnumDefinitions.LicenseEditions.AD4M:
                    case EnumDefinitions.LicenseEditions.AD4S:
                    case EnumDefinitions.LicenseEditions.AD5:
                    case EnumDefinitions.LicenseEditions.AD7:
                        return true;
                    case EnumDefinitions.LicenseEditions.INVALID:
                    case EnumDefinitions.LicenseEditions.AD8:
                    default:
                        break;
                }

                return false;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LicenseEditionData()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LicenseEditionData(EnumDefinitions.LicenseEditions edtion, int period)
        {
            // Neither value is checked: any edition value and any period, including zero or a
            // negative number of months, is stored as passed.
            this.Edition = edtion;
            this.ValidityPeriod = period;
        }
    }
}
