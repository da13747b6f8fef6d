/*
 * Tests LicenseEncryptor's round trips: a generated key gives its edition back only for its own
 * product code, a license file returns every field written to it, a validity-period file returns
 * its dates and days both after creation and after a rewrite, and encrypted text decrypts back.
 * xUnit builds a new instance for each test, so each test gets its own temp directory, created in
 * the constructor and deleted recursively in Dispose.
 */
using System;
using System.IO;
using LicenseGenerator;
using Xunit;

namespace LoggingFoot.Tests
{
    // The library's jobs, with a made-up product: no key of this program is made here.
    public class LicenseEncryptorTests : IDisposable
    {
        private const string PRODUCT = "SampleProduct";
        private const string CODE = "SAMPLE-0001";
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so the directory name is a single
        /// path segment.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public LicenseEncryptorTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void GeneratedKeyRevertsToItsEditionOnlyForItsProductCode()
        {
            var encryptor = new LicenseEncryptor(PRODUCT);
            string key = encryptor.GenerateLicenseKey(CODE, "PRO", "2.0");
            string[] versions = { "1.0", "2.0" };
            string[] editions = { "BASIC", "PRO" };

            // The key is five groups of five uppercase hex digits joined by hyphens, which is 29
            // characters in all.
            Assert.Matches("^([0-9A-F]{5}-){4}[0-9A-F]{5}$", key);
            // The matching edition comes back through the out parameter.
            Assert.True(encryptor.RevertLicenseKey(key, CODE, versions, editions, out string edition));
            Assert.Equal("PRO", edition);
            // With another product code the call returns false and sets edition to the empty
            // string, not null.
            Assert.False(encryptor.RevertLicenseKey(key, "SAMPLE-0002", versions, editions, out edition));
            Assert.Equal(string.Empty, edition);
        }

        [Fact]
        public void LicenseFileGivesBackEveryField()
        {
            string file = Path.Combine(_dir, "sample" + LicenseEncryptor.LICENSE_FILE_EXTENSION);

            Assert.True(LicenseEncryptor.WriteLicenseFile(file, PRODUCT, "2.0", "PRO", "2030/01/31", "app-7", CODE, "KEY-1", "2026/12/01", 3));
            Assert.True(LicenseEncryptor.ReadLicenseFile(file, out var product, out var version, out var edition, out var datetime,
                out var appid, out var productid, out var licensekey, out var issued, out var count));

            // Comparing object arrays checks all nine values in one assertion, including the boxed
            // int count, so a failure shows the whole row.
            Assert.Equal(new object[] { PRODUCT, "2.0", "PRO", "2030/01/31", "app-7", CODE, "KEY-1", "2026/12/01", 3 },
                new object[] { product, version, edition, datetime, appid, productid, licensekey, issued, count });
        }

        [Fact]
        public void ValidityPeriodFileKeepsDatesAndDays()
        {
            string file = Path.Combine(_dir, "validity.dat");
            // The date uses the library's own format, so it compares as a string with the dates
            // that CreateValidityPeriodFile stamps.
            string today = DateTime.Now.ToString(LicenseEncryptor.VALIDITY_PERIOD_DATE_FORMAT);

            Assert.True(LicenseEncryptor.CreateValidityPeriodFile(file, PRODUCT, "2.0", CODE, "KEY-1", 30));
            Assert.True(LicenseEncryptor.ReadValidityPeriodFile(file, PRODUCT, "2.0", CODE, "KEY-1", out var created, out var checkin, out var checkout, out int days));
            // A new file holds today's date as its created, check-in and check-out date, together
            // with the day count that was passed in.
            Assert.Equal(new object[] { today, today, today, 30 }, new object[] { created, checkin, checkout, days });

            // Writing over the same file with explicit values, then reading it with the same
            // product, version, code and key, must return those values unchanged.
            Assert.True(LicenseEncryptor.WriteValidityPeriodFile(file, PRODUCT, "2.0", CODE, "KEY-1", "2026/01/01", "2026/02/01", "2026/03/01", 12));
            Assert.True(LicenseEncryptor.ReadValidityPeriodFile(file, PRODUCT, "2.0", CODE, "KEY-1", out created, out checkin, out checkout, out days));
            Assert.Equal(new object[] { "2026/01/01", "2026/02/01", "2026/03/01", 12 }, new object[] { created, checkin, checkout, days });
        }

        [Fact]
        public void EncryptedCodeDecryptsAndMissingFilesAreRefused()
        {
            // The "ü" puts a non-ASCII character through the round trip, and the name passed in is
            // "SampleProduct_2.0".
            string secret = LicenseEncryptor.EncryptCode(PRODUCT + "_2.0", CODE, "text ü");

            Assert.NotEqual("text ü", secret);
            Assert.Equal("text ü", LicenseEncryptor.DecryptCode(PRODUCT + "_2.0", CODE, secret));

            // This file is never created, and both readers must return false for it rather than
            // throw.
            string missing = Path.Combine(_dir, "none.lic");
            Assert.False(LicenseEncryptor.ReadLicenseFile(missing, out _, out _, out _, out _, out _, out _, out _, out _, out _));
            Assert.False(LicenseEncryptor.ReadValidityPeriodFile(missing, PRODUCT, "2.0", CODE, "KEY-1", out _, out _, out _, out _));
        }
    }
}
