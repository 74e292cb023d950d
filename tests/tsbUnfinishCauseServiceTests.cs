/*
 * Tests the service's paged search, serial numbering, edit and delete against a real database.
 * Each test gets its own temporary folder, which is set as the AppDomain's DataDirectory. The
 * schema script is run there before the service is built over the repository, and the folder is
 * deleted afterwards. Rows are added through the service with fixed creation values. The search is
 * called without a sort, except in the test of a bad sort.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using AutoMapper;
using tsbUnfinishCauseT.Biz;
using tsbUnfinishCauseT.Domain.DTOs;
using tsbUnfinishCauseT.Interface.AutoMapperProfile;
using tsbUnfinishCauseT.Repository;
using tsbUnfinishCauseT.Service;
using Xunit;

namespace tsbUnfinishCauseT.Tests
{
    /// <summary>
    /// The service over the repository as the program joins them, on a fresh SQLite file made from the shipped schema.
    /// </summary>
    public class tsbUnfinishCauseServiceTests : IDisposable
    {
        static tsbUnfinishCauseServiceTests()
        {
            // A static constructor runs once for the class, so the mapping is set up once however
            // many tests run.
            Mapper.Initialize(cfg => cfg.AddProfile<tsbUnfinishCauseProfile>());
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a new folder and database.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly tsbUnfinishCauseService _service;

        public tsbUnfinishCauseServiceTests()
        {
            Directory.CreateDirectory(_folder);
            // This is set before the connection is opened, so it is in place when the connection
            // string is used.
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder);
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["tsbUnfinishCauseT"];
            var factory = System.Data.Common.DbProviderFactories.GetFactory(setting.ProviderName);
            using (var conn = factory.CreateConnection())
            {
                conn.ConnectionString = setting.ConnectionString;
                conn.Open();
                var cmd = conn.CreateCommand();
                // The schema script is read from the test output folder and sent as one command.
                cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tsbUnfinishCause.sql"));
                cmd.ExecuteNonQuery();
            }
            // The service and repository are joined directly here, where Global joins them through
            // Unity.
            _service = new tsbUnfinishCauseService(new tsbUnfinishCauseRepository(setting.ConnectionString, setting.ProviderName));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private void Add(int year, int no, string alias, string name, string type)
        {
            _service.NewData(new tsbUnfinishCauseDTO { tsbYear = year, tsbUfCauseNo = no, tsbAliasNo = alias, tsbUfCauseName = name, tsbType = type, tsbCreateDTime = new DateTime(2026, 1, 2), tsbCreateUser = "creator" });
        }

        private List<tsbUnfinishCauseDTO> Search(Dictionary<string, string> search, int pageIndex, int pageSize, out int total)
        {
            return _service.SelectDataWithSearchByPage(search, null, pageIndex, pageSize, out total).ToList();
        }

        [Fact]
        public void Search_FiltersByYearNameTypeAndQuotedValue()
        {
            Add(2026, 1, "A01", "Parts late", "1");
            Add(2026, 2, "A02", "O'Neil absent", "2");
            Add(2025, 1, "A01", "Parts late", "1");
            int total;

            // The name "late" matches "Parts late" in both years, but tsbYear 2026 keeps only A01
            // of 2026.
            var byName = Search(new Dictionary<string, string> { { "tsbYear", "2026" }, { "tsbUfCauseName", "late" } }, 0, 10, out total);
            Assert.Equal(new[] { "A01" }, byName.Select(x => x.tsbAliasNo));
            Assert.Equal(2026, byName[0].tsbYear);

            var byType = Search(new Dictionary<string, string> { { "tsbYear", "2026" }, { "tsbType", "2" } }, 0, 10, out total);
            Assert.Equal(new[] { 2 }, byType.Select(x => x.tsbUfCauseNo));

            // No year is given here, and the apostrophe in the value must still find the row.
            var quoted = Search(new Dictionary<string, string> { { "tsbUfCauseName", "O'Neil" } }, 0, 10, out total);
            Assert.Equal(new[] { "O'Neil absent" }, quoted.Select(x => x.tsbUfCauseName));
        }

        [Fact]
        public void Search_PagesInDefaultOrderAndCountsAll()
        {
            Add(2026, 1, "A01", "one", "1");
            Add(2026, 2, "A03", "two", "1");
            Add(2025, 1, "A02", "old", "1");
            int total;

            var all = Search(null, 0, 10, out total);
            // The expected order puts the 2025 row first, then in 2026 A03 (number 2) before A01
            // (number 1).
            Assert.Equal(new[] { "2025A02", "2026A03", "2026A01" }, all.Select(x => x.tsbYear + x.tsbAliasNo));

            // Page index 1 of size 2 skips the first two rows and leaves A01, while total still
            // counts all three.
            var second = Search(new Dictionary<string, string>(), 1, 2, out total);
            Assert.Equal(3, total);
            Assert.Equal(new[] { "A01" }, second.Select(x => x.tsbAliasNo));
        }

        [Fact]
        public void Search_SortThatIsNotColumnAndDirection_ThrowsBeforeQuery()
        {
            int total = -1;
            // total staying -1 shows that the call fails before it sets the count.
            Assert.Throws<ArgumentException>(() => _service.SelectDataWithSearchByPage(null, "A.tsbYear; DROP TABLE tsbUnfinishCause", 0, 10, out total));
            Assert.Equal(-1, total);
        }

        [Fact]
        public void Add_TakesTheNextSerialNumberOfTheYear()
        {
            var biz = new tsbUnfinishCauseTBase01();
            Add(2025, 7, "A07", "other year", "1");
            // Rows of 2025 don't count for 2026, so the first number for 2026 is 1.
            Assert.Equal(1, biz.getSystemNo(2026));

            Add(2026, biz.getSystemNo(2026), "A01", "first", "1");

            // After one 2026 row numbered 1, the next number is 2.
            Assert.Equal(2, biz.getSystemNo(2026));
            Assert.Equal("first", _service.SelectDataByKeys(1, 2026).Single().tsbUfCauseName);
        }

        [Fact]
        public void Edit_UpdatesTheRowFoundByItsOldKeys()
        {
            Add(2026, 1, "A01", "before", "1");
            Add(2026, 2, "A02", "untouched", "1");

            // The last two arguments are the row's old number and year, which pick the row to
            // change.
            int count = _service.EditData(new tsbUnfinishCauseDTO { tsbYear = 2026, tsbUfCauseNo = 1, tsbAliasNo = "A09", tsbUfCauseName = "after", tsbType = "2", tsbCreateDTime = new DateTime(2026, 1, 2), tsbCreateUser = "creator", tsbModifyUser = "editor" }, 1, 2026);

            Assert.Equal(1, count);
            var row = _service.SelectDataByKeys(1, 2026).Single();
            // The creator and creation time are checked too, alongside the changed fields.
            Assert.Equal(new object[] { "A09", "after", "2", "editor", "creator", new DateTime(2026, 1, 2) },
                         new object[] { row.tsbAliasNo, row.tsbUfCauseName, row.tsbType, row.tsbModifyUser, row.tsbCreateUser, row.tsbCreateDTime });
            Assert.Equal("untouched", _service.SelectDataByKeys(2, 2026).Single().tsbUfCauseName);
            // No row has number 5 in 2026, so nothing changes and the count is 0.
            Assert.Equal(0, _service.EditData(new tsbUnfinishCauseDTO { tsbYear = 2026, tsbUfCauseNo = 5 }, 5, 2026));
        }

        [Fact]
        public void Delete_RemovesOnlyTheRowOfBothKeys()
        {
            Add(2026, 3, "A03", "this year", "1");
            Add(2025, 3, "A03", "last year", "1");

            // Both rows share number 3, and only the one of 2026 is removed.
            Assert.Equal(1, _service.DeleteDataByKeys(3, 2026));

            Assert.Empty(_service.SelectDataByKeys(3, 2026));
            Assert.Equal("last year", _service.SelectDataByKeys(3, 2025).Single().tsbUfCauseName);
        }
    }
}
