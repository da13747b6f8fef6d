/*
 * Tests the program's domain classes: the data accessors' persistence, numbering and change
 * notification, one branch of the settings service, the CSV record conversion, the filter matching
 * rules, the numbering of new advanced-search panes and the Prev/Next search step. Where the
 * public route would touch WPF types, the private method is found by reflection and invoked
 * directly, so these tests depend on those methods' names and parameter lists. The test classes
 * share no state. Only DataAccessorTests creates files, each in its own temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LoggingFoot.Domain;
using LoggingFoot.Domain.Data;
using LoggingFoot.Domain.Definitions;
using LoggingFoot.Domain.Param;
using LoggingFoot.Domain.Service;
using Xunit;
using static LoggingFoot.Domain.Definitions.EnumDefinitions;

namespace LoggingFoot.Tests
{
    // The program's own domain classes, loaded from the built LoggingFoot.exe (no WPF type touched).
    public class DataAccessorTests : IDisposable
    {
        /// <summary>
        /// A new GUID-named folder under the temp path for each test instance. It ends with a
        /// separator because the tests append file names to it directly, as in _dir +
        /// second.FileName.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public DataAccessorTests() => Directory.CreateDirectory(_dir);

        /// <summary>
        /// xUnit creates and disposes one instance per test, so each test's folder and everything
        /// in it is removed recursively afterwards.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void PersistentSettingSurvivesRestartAndDamagedFileGivesDefault()
        {
            // The folder starts empty, so the first accessor has no stored file and its port is
            // the asserted default 50500.
            var first = new ConnectionSettingDataAccessor();
            first.Init(_dir);
            Assert.Equal(50500, first.GetData().PortNumber);

            // After the update, Exit writes the setting into the folder, and a second accessor
            // reading the same folder gets 50600 back.
            first.UpdateData(new ConnectionSettingData(50600), false);
            first.Exit(_dir);
            var second = new ConnectionSettingDataAccessor();
            second.Init(_dir);
            Assert.Equal(50600, second.GetData().PortNumber);

            // Replaces the stored file with truncated XML. The third accessor must not fail and
            // falls back to the default 50500.
            File.WriteAllText(_dir + second.FileName, "<ConnectionSettingData><PortNumber>");
            var third = new ConnectionSettingDataAccessor();
            third.Init(_dir);
            Assert.Equal(50500, third.GetData().PortNumber);
        }

        [Fact]
        public void MultiAccessorNumbersFromZeroAndAnswersNullPastItsEnd()
        {
            var categories = new CurrentCategoryDataAccessor();
            // Before any update, GetLast answers null rather than throwing.
            Assert.Null(categories.GetLast());

            categories.UpdateData(new List<LoggingCategoryData>
            {
                new LoggingCategoryData("APP", CategoryDefineTypes.DEFAULT),
                new LoggingCategoryData("UI", CategoryDefineTypes.DEFAULT),
                new LoggingCategoryData("MINE", CategoryDefineTypes.USERDEF),
            });

            // Ids are assigned 0, 1, 2 in list order, whatever the categories are.
            Assert.Equal(new ulong[] { 0, 1, 2 }, categories.GetAll().Select(c => c.Id));
            Assert.Equal("UI", categories.GetAt(1).Category);
            // Index 3 equals the item count, so it and -1 both fall outside and give null.
            Assert.Null(categories.GetAt(3));
            Assert.Null(categories.GetAt(-1));
            // Find returns the item matching the predicate, here the only user-defined category.
            Assert.Equal("MINE", categories.Find(c => c.DefineType == CategoryDefineTypes.USERDEF).Category);
        }

        [Fact]
        public void AsyncUpdateReachesEverySubscriber()
        {
            var connection = new ConnectionSettingDataAccessor();
            // A count of 2 needs a Signal from each handler. UpdateAsync may return before they
            // run, so Wait gives them five seconds.
            using (var reached = new System.Threading.CountdownEvent(2))
            {
                connection.DataChanged += _ => reached.Signal();
                connection.DataChanged += _ => reached.Signal();
                connection.UpdateAsync();
                Assert.True(reached.Wait(5000));
            }
        }
    }

    // The settings window closes on any settings result (VmSettingWindow), so opening a page must
    // only republish its stored data, and Cancel must answer with a result.
    public class SettingsServiceTests
    {
        // The service picks its branch by a dynamic call that loads every branch's parameter type,
        // and the general settings one holds WPF brushes, so the category branch is reached directly.
        private static void Execute(DomainLoggingAppSettings service, AdvancedSettingParam param)
        {
            // Passing the parameter type array picks the _Execute overload taking
            // AdvancedSettingParam among its overloads.
            MethodInfo branch = typeof(DomainLoggingAppSettings).GetMethod("_Execute", BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(AdvancedSettingParam) }, null);
            branch.Invoke(service, new object[] { param });
        }

        [Fact]
        public void OpeningAPageRepublishesItsDataAndOnlyCancelAnswersWithAResult()
        {
            var results = new SettingResultDataAccessor();
            results.Init();
            var setting = new CategorySettingDataAccessor();
            setting.Init(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar);
            new CategorySourceDataAccessor();
            new LoggingCategoryDataAccessor();
            var answered = new List<SettingResult>();
            // Each publication of the result accessor appends its current Result, so the list
            // records the order of answers.
            results.DataChanged += _ => answered.Add(results.GetData().Result);
            int republished = 0;
            setting.DataChanged += _ => republished++;
            var service = new DomainLoggingAppSettings();

            // INIT republishes the category setting once and answers no result, so the window
            // stays open.
            Execute(service, new AdvancedSettingParam(SettingCommand.INIT));
            Assert.Equal(1, republished);
            Assert.Empty(answered);

            // Cancel answers CANCELED, which is what closes the window.
            Execute(service, new AdvancedSettingParam(SettingCommand.CANCEL));
            Assert.Equal(new[] { SettingResult.CANCELED }, answered);

            // Saving a new source and category file publishes the category setting.
            Execute(service, new AdvancedSettingParam(CategorySourceType.CATFILE, "cats.txt", new List<string> { "A" }));
            // Saving publishes the category setting a second time, stores the new source type and
            // file name, and adds SAVED after CANCELED.
            Assert.Equal(2, republished);
            Assert.Equal((CategorySourceType.CATFILE, "cats.txt"), (setting.GetData().SourceType, setting.GetData().CatFileName));
            Assert.Equal(new[] { SettingResult.CANCELED, SettingResult.SAVED }, answered);
        }
    }

    public class CsvRecordTests
    {
        /// <summary>
        /// Seven fields, in the order ConvertToCsv and ConvertFromCsv take them.
        /// </summary>
        private static readonly string[] Fields = { "host1", "app.exe", "42", "2024-05-06T07:08:09.123456", @"C:\src\a.cs", "APP", "INFO" };

        private static string[] Read(string line, out string message, out bool terminate)
        {
            string h = null, n = null, id = null, dt = null, p = null, c = null, s = null;
            message = null;
            terminate = false;
            // Fails the test at once if the line is not accepted, then returns the fields in the
            // same order as Fields.
            Assert.True(SharedDefinition.ConvertFromCsv(line, ref h, ref n, ref id, ref dt, ref p, ref c, ref s, ref message, ref terminate));
            return new[] { h, n, id, dt, p, c, s };
        }

        [Fact]
        public void RecordGivesEveryFieldBackIncludingAMessageOfSeveralLines()
        {
            // The comma inside the message must survive the round trip. terminate true marks a
            // record complete on one line.
            string single = SharedDefinition.ConvertToCsv(Fields[0], Fields[1], Fields[2], Fields[3], Fields[4], Fields[5], Fields[6], "hello, world");
            Assert.Equal(Fields, Read(single, out string message, out bool terminate));
            Assert.Equal(("hello, world", true), (message, terminate));

            // A message with newlines makes ConvertToCsv output span three lines. The first gives
            // all fields and the first message line with terminate false.
            string[] lines = SharedDefinition.ConvertToCsv(Fields[0], Fields[1], Fields[2], Fields[3], Fields[4], Fields[5], Fields[6], "first\nsecond\nthird").Split('\n');
            Assert.Equal(Fields, Read(lines[0], out message, out terminate));
            Assert.False(terminate);
            // Continuation lines go through ConvertFromCsvMultiLineMessage. It keeps terminate
            // false until the last line, then sets it true.
            string second = SharedDefinition.ConvertFromCsvMultiLineMessage(lines[1], ref terminate);
            Assert.False(terminate);
            string third = SharedDefinition.ConvertFromCsvMultiLineMessage(lines[2], ref terminate);
            Assert.True(terminate);
            // Joining the three parts with newlines must give the original message back.
            Assert.Equal("first\nsecond\nthird", string.Join("\n", message, second, third));
        }

        [Fact]
        public void RecordWithoutHostIsRefused()
        {
            string h = null, n = null, id = null, dt = null, p = null, c = null, s = null, m = null;
            bool terminate = false;
            // The first field is empty (the path is empty too), and ConvertFromCsv returns false
            // for the line.
            string csv = SharedDefinition.ConvertToCsv("", "app.exe", "42", Fields[3], "", "APP", "INFO", "x");
            Assert.False(SharedDefinition.ConvertFromCsv(csv, ref h, ref n, ref id, ref dt, ref p, ref c, ref s, ref m, ref terminate));
        }
    }

    public class MatchingRuleTests
    {
        [Theory]
        [InlineData("error|warn", "warning: disk", true)]
        [InlineData("error|warn", "info", false)]
        [InlineData("*disk*&*full*", "the disk is full", true)]
        [InlineData("*disk*&*full*", "the disk is empty", false)]
        [InlineData("err*x", "error x", true)]
        [InlineData("err*x", "error y", false)]
        [InlineData("*full", "disk full", true)]
        [InlineData("disk", "the disk", false)]
        public void TokensCombineOrAndAndWildcard(string condition, string target, bool expected)
        {
            // '|' joins alternatives, '&' requires every part, and '*' is a wildcard. "disk"
            // against "the disk" is false, so a token without '*' must match the whole text, while
            // "*full" matches "disk full" and "err*x" matches "error x".
            Assert.Equal(expected, DomainUtility.IsMatchString(condition, '|', '&', '*', target));
        }

        // The filters and the advanced search decide a row through this rule; its public callers
        // hand back WPF brushes, so it is reached directly.
        private static bool Match(FilterMatchingCondition matching, AFilterConditionData condition, LoggingRecordData record)
        {
            // Looked up by name alone, which assumes a single method named _IsMatchCondition. The
            // three separators follow the matching mode, condition and record.
            MethodInfo rule = typeof(DomainUtility).GetMethod("_IsMatchCondition", BindingFlags.NonPublic | BindingFlags.Static);
            return (bool)rule.Invoke(null, new object[] { matching, condition, record, '|', '&', '*' });
        }

        [Fact]
        public void ExactMatchNeedsEveryFieldAndPartialMatchAny()
        {
            // The record's time is 07:08, its category APP, its host host1 and its message "disk
            // full".
            var record = new LoggingRecordData("host1", "app.exe", "42", "2024-05-06T07:08:09.123456", "a.cs", "APP", "INFO", "disk full");
            var both = new FilterVisibilityConditionData(1) { FilterHostName = "host1", FilterMessage = "*full" };
            var one = new FilterVisibilityConditionData(2) { FilterHostName = "host1", FilterMessage = "*empty" };
            var hour = new FilterVisibilityConditionData(3) { FilterFromHour = "08", FilterToHour = "09", FilterCategory = "APP" };

            // Both set fields match, so the exact match holds. For "one" the message "*empty"
            // fails, so only the partial match holds.
            Assert.True(Match(FilterMatchingCondition.EXACT_MATCH, both, record));
            Assert.False(Match(FilterMatchingCondition.EXACT_MATCH, one, record));
            Assert.True(Match(FilterMatchingCondition.PARTIAL_MATCH, one, record));
            // Hour 07 lies outside 08 to 09, so only the matching category satisfies the partial
            // match.
            Assert.False(Match(FilterMatchingCondition.EXACT_MATCH, hour, record));
            Assert.True(Match(FilterMatchingCondition.PARTIAL_MATCH, hour, record));
            // A condition with no field set is not available, while one with fields set is.
            Assert.False(new FilterVisibilityConditionData(4).GetAvailable());
            Assert.True(one.GetAvailable());
        }
    }

    // A new advanced-search pane takes the lowest free number and its place in the pane list.
    public class AdvancedSearchPaneTests
    {
        private static int[] AddPane(params int[] panes)
        {
            var accessor = new AdvancedSearchPaneDataAccessor();
            // Seeds the pane list with the given numbers before the addition request is executed.
            accessor.UpdateData(panes.Select(no => new AdvancedSearchPaneData(no, AdvancedSearchTabItemTypes.ADDED)).ToList(), false);
            new AdvancedSearchAddedPaneAccessor().Init();
            MethodInfo branch = typeof(DomainLoggingDataSearcher).GetMethod("_Execute", BindingFlags.NonPublic | BindingFlags.Instance,
                null, new[] { typeof(AdvancedSearchAdditionPaneParam) }, null);
            // Invokes the private branch for AdvancedSearchAdditionPaneParam. The returned numbers
            // are read back in list order.
            branch.Invoke(new DomainLoggingDataSearcher(), new object[] { new AdvancedSearchAdditionPaneParam() });
            return accessor.GetAll().Select(p => p.PaneNo).ToArray();
        }

        [Fact]
        public void NewPaneFillsTheFirstGapOrGoesLast()
        {
            // With 1, 2, 3, 11 the lowest free number 4 is inserted before 11. With 1, 2, 3 it is
            // appended, and an empty list gets 1.
            Assert.Equal(new[] { 1, 2, 3, 4, 11 }, AddPane(1, 2, 3, 11));
            Assert.Equal(new[] { 1, 2, 3, 4 }, AddPane(1, 2, 3));
            Assert.Equal(new[] { 1 }, AddPane());
        }
    }

    // The search and bookmark Prev/Next step through the hit Ids; the limit results touch no
    // accessor (the selection update lies on the matched path only), so the rule is reached directly.
    public class SearchStepTests
    {
        private static (SearchResult, long) Step(ulong startId, SearchDir dir, bool isloop)
        {
            MethodInfo rule = typeof(DomainLoggingDataSearcher).GetMethod("_SearchMatchListIndex", BindingFlags.NonPublic | BindingFlags.Instance);
            // The hits are Ids 3, 7 and 9. The last slot receives the out index, which reflection
            // writes back into args.
            var args = new object[] { startId, false, dir, new List<ulong> { 3, 7, 9 }, isloop, null };
            var result = (SearchResult)rule.Invoke(new DomainLoggingDataSearcher(), args);
            return (result, (long)args[5]);
        }

        [Fact]
        public void StepPastEitherEndGivesThatEndsLimitOrWrapsWhenLooping()
        {
            // From Id 10 going Next, no hit is left, so the result is NEXTLIMIT with the last
            // index 2. From Id 1 going Prev it is PREVLIMIT with index 0.
            Assert.Equal((SearchResult.NEXTLIMIT, 2L), Step(10, SearchDir.NEXT, false));
            Assert.Equal((SearchResult.PREVLIMIT, 0L), Step(1, SearchDir.PREV, false));
            // With looping on, the same steps wrap around and match index 0 and index 2.
            Assert.Equal((SearchResult.MATCHED, 0L), Step(10, SearchDir.NEXT, true));
            Assert.Equal((SearchResult.MATCHED, 2L), Step(1, SearchDir.PREV, true));
        }
    }
}
