/*
 * Switches Language.Culture between en-US and ja-JP and checks that the top file-menu caption is
 * non-empty in both and differs between them.
 */
using System.Globalization;
using LoggingFoot.Infrastructure.Language;
using Xunit;

namespace LoggingFoot.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void JapaneseCaptionDiffersFromEnglishAndIsNotEmpty()
        {
            try
            {
                Language.Culture = new CultureInfo("en-US");
                string english = Language.CAP_MENU_FILE_TOP;
                Language.Culture = new CultureInfo("ja-JP");
                string japanese = Language.CAP_MENU_FILE_TOP;

                Assert.False(string.IsNullOrEmpty(english));
                Assert.False(string.IsNullOrEmpty(japanese));
                Assert.NotEqual(english, japanese);
            }
            finally
            {
                // The culture is cleared in the finally block so that a failed assertion still
                // leaves no Japanese culture set for later tests.
                Language.Culture = null;
            }
        }
    }
}
