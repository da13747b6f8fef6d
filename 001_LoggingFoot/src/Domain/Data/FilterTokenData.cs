/*
 * Holds the OR, AND and wildcard characters; the empty constructor leaves each as the null
 * character until it is set.
 */
namespace LoggingFoot.Domain.Data
{
    /// <summary>
    /// フィルタ・検索の区切り文字(OR, AND)とワイルドカード
    /// </summary>
    public class FilterTokenData : ADomainData
    {
        public char OrSeparator { get; set; }

        public char AndSeparator { get; set; }

        public char WildCard { get; set; }

        public FilterTokenData()
        {
        }

        public FilterTokenData(char orseparator, char andseparator, char wildcard)
        {
            OrSeparator = orseparator;
            AndSeparator = andseparator;
            WildCard = wildcard;
        }
    }
}
