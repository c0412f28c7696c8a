/*
 * Calls the JSON parser directly with literal cell strings, with no Excel involved. The tests
 * check that every keyed entry of the four task cells is read, that missing optional keys come
 * back as null, and that the cells below the tasks are read in order across cells.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace ExcelPlanAddIn.Tests
{
    public class JsonDateParserTests
    {
        [Fact]
        public void GetDateRangesReadsEveryEntryOfTheFourCells()
        {
            // Arguments are the plan, actual, bar-style and bar-text cells, in that order.
            PlanBarData data = JsonDateParser.GetDateRanges(
                "{\"version\":\"1.0.0\",\"count\":\"2\",\"1\":[\"2024-03-04\",\"2024-03-09\"],\"2\":[\"2024-03-11\",\"2024-03-14\"]}",
                "{\"version\":\"1.0.0\",\"count\":\"2\",\"show\":\"1\",\"1\":[\"2024-03-05\",\"2024-03-10\"],\"2\":[\"2024-03-12\",\"2024-03-12\"]}",
                "{\"version\":\"1.0.0\",\"count\":\"2\",\"1\":[255,1],\"2\":[5287936,-4162]}",
                "{\"version\":\"1.0.0\",\"location\":\"bottom\",\"text\":\"主体结构\"}");

            Assert.Equal("1.0.0", data.Version);
            Assert.Equal(2, data.Count);
            // Segments follow the keys "1" to count, with the start first and the end second.
            Assert.Equal(new[] { (new DateTime(2024, 3, 4), new DateTime(2024, 3, 9)), (new DateTime(2024, 3, 11), new DateTime(2024, 3, 14)) }, data.PlanDate);
            // A segment with equal start and end is kept as it is, not dropped.
            Assert.Equal(new[] { (new DateTime(2024, 3, 5), new DateTime(2024, 3, 10)), (new DateTime(2024, 3, 12), new DateTime(2024, 3, 12)) }, data.ActualDate);
            Assert.Equal("1", data.ShowActualWork);
            // Colors and style codes come apart from each style pair but stay index-aligned;
            // negative codes pass through unchanged.
            Assert.Equal(new[] { 255, 5287936 }, data.BarColors);
            Assert.Equal(new[] { 1, -4162 }, data.BarStyles);
            Assert.Equal("bottom", data.Location);
            Assert.Equal("主体结构", data.locationText);
        }

        [Fact]
        public void ABarTextWithoutALocationAndActualWorkWithoutShowDrawNothing()
        {
            PlanBarData data = JsonDateParser.GetDateRanges(
                "{\"version\":\"1.0.0\",\"count\":\"1\",\"1\":[\"2024-03-04\",\"2024-03-09\"]}",
                "{\"version\":\"1.0.0\",\"count\":\"1\",\"1\":[\"2024-03-04\",\"2024-03-09\"]}",
                "{\"version\":\"1.0.0\",\"count\":\"1\",\"1\":[255,1]}",
                "{\"version\":\"1.0.0\"}");

            // A bar-text cell with only a version gives null location and text, and an actual cell
            // without "show" gives a null flag.
            Assert.Null(data.Location);
            Assert.Null(data.locationText);
            Assert.Null(data.ShowActualWork);
        }

        [Fact]
        public void TheCellsBelowTheTasksAreReadInOrderAcrossCells()
        {
            List<(DateTime, DateTime)> restDays = JsonDateParser.GetRestDays(new List<string>
            {
                "{\"version\":\"1.0.0\",\"count\":\"2\",\"1\":[\"2024-03-09\",\"2024-03-10\"],\"2\":[\"2024-03-16\",\"2024-03-16\"]}",
                "{\"version\":\"1.0.0\",\"count\":\"1\",\"1\":[\"2024-04-04\",\"2024-04-06\"]}",
            });
            // The rest-day segments of the second cell follow all of the first cell's.
            Assert.Equal(new[]
            {
                (new DateTime(2024, 3, 9), new DateTime(2024, 3, 10)),
                (new DateTime(2024, 3, 16), new DateTime(2024, 3, 16)),
                (new DateTime(2024, 4, 4), new DateTime(2024, 4, 6)),
            }, restDays);

            // Lines are joined with a single "\n" across cells, with none after the last line.
            Assert.Equal("第一行\n第二行\n第三行", JsonDateParser.ParseStringJson(new List<string>
            {
                "{\"version\":\"1.0.0\",\"count\":\"2\",\"1\":\"第一行\",\"2\":\"第二行\"}",
                "{\"version\":\"1.0.0\",\"count\":\"1\",\"1\":\"第三行\"}",
            }));

            // Only the position keys appear; the version entry is not among the pairs.
            Assert.Equal(new[] { ("1-1", "编制：张三"), ("1-2", "审核：李四"), ("2-1", "日期：2024-03-01") }, JsonDateParser.ParseInfoSheet(new List<string>
            {
                "{\"version\":\"1.0.0\",\"1-1\":\"编制：张三\",\"1-2\":\"审核：李四\"}",
                "{\"version\":\"1.0.0\",\"2-1\":\"日期：2024-03-01\"}",
            }));
        }
    }
}
