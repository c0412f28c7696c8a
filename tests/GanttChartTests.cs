/*
 * Drives the add-in end to end. Each test opens a fresh copy of the sample workbook in the shared
 * Excel host, may edit cells through interop, clicks the draw button, and then saves and reloads
 * the sheet with ClosedXML to check text, merged ranges and fills. The cases cover the sample
 * chart, empty JSON cells, a first task that ends last, an empty first column, wide legends, and a
 * workbook whose name is not in the expected form. Zeros builds legend text of a measured width.
 */
using ClosedXML.Excel;
using Xunit;

namespace ExcelPlanAddIn.Tests
{
    public class GanttChartTests
    {
        [Fact]
        public void Button1DrawsTheChartFromTheSheet()
        {
            // Open copies the sample into a new temporary folder, so each test starts from the
            // unedited workbook.
            Host.Open();
            Host.Ribbon.button1.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            Assert.Equal("OfficeBuilding", sheet.Cell("A1").GetText());
            // The title in row 1 is merged through AP, one column past the last day column AO.
            Assert.True(sheet.IsMerged("A1:AP1"));
            Assert.Equal("工作名称", sheet.Cell("B3").GetText());
            // 2024-03-04 to 2024-04-08, one day a cell from column F
            Assert.Equal("2024年3月", sheet.Cell("F2").GetText());
            // The first month's 28 days fill F to AG, so the second month's header starts at AH.
            Assert.True(sheet.IsMerged("F2:AG2"));
            Assert.Equal("2024年4月", sheet.Cell("AH2").GetText());
            // Row 3 holds two-digit day numbers, one per column, from F through AO.
            Assert.Equal("04", sheet.Cell("F3").GetText());
            Assert.Equal("08", sheet.Cell("AO3").GetText());
            // Width 2 comes from 2 / daysPerColumn at one day a column.
            Assert.Equal(2, sheet.Column("F").Width, 2);
            // 基础工程: two plan segments on two rows, its text on top, actual work hidden
            Assert.Equal("基础施工", sheet.Cell("F4").GetText());
            Assert.Equal(XLColor.FromArgb(255, 0, 0), sheet.Cell("J5").Style.Fill.BackgroundColor);
            // The unfilled K5 between red cells marks the gap between the first task's two plan
            // segments.
            Assert.Equal(XLFillPatternValues.None, sheet.Cell("K5").Style.Fill.PatternType);
            Assert.Equal(XLFillPatternValues.DarkUp, sheet.Cell("M6").Style.Fill.PatternType);
            Assert.Equal("2024-03-04", sheet.Cell("C4").GetText());
            Assert.Equal("2024-03-13", sheet.Cell("D4").GetText());
            // The name cell is merged over the text row and both segment rows.
            Assert.True(sheet.IsMerged("B4:B6"));
            // 主体结构: actual work shown on two more rows, with its own dates
            Assert.True(sheet.IsMerged("B7:B11"));
            Assert.Equal(XLFillPatternValues.LightTrellis, sheet.Cell("Q10").Style.Fill.PatternType);
            Assert.Equal("2024-03-28", sheet.Cell("D10").GetText());
            // The bar text is looked for in row 8 and has to fall within columns F to O.
            Assert.InRange(sheet.ColumnOf(8, "主体"), 6, 15);
            // 装饰装修: its actual work ends where it starts, so no bar; text at the right
            Assert.Equal(XLFillPatternValues.None, sheet.Cell("AG15").Style.Fill.PatternType);
            Assert.Equal("装修", sheet.Cell("AP13").GetText());
            // rest days 03-16 to 03-17 hatched through the task rows
            Assert.Equal(XLFillPatternValues.DarkUp, sheet.Cell("R14").Style.Fill.PatternType);
            Assert.Equal(XLFillPatternValues.None, sheet.Cell("T14").Style.Fill.PatternType);
            // description and legend below the tasks
            Assert.Equal("本计划为示例。\n休息日以斜线表示。", sheet.Cell("A15").GetText());
            // Both legend entries must be found in row 15, and the first one lies to the left of
            // the second; ColumnOf's 0 for absent text would fail the lower bound.
            Assert.InRange(sheet.ColumnOf(15, "编制：张三"), 2, sheet.ColumnOf(15, "审核：李四") - 1);
        }

        [Fact]
        public void Button1DrawsEveryTaskWhenAHeaderBarTextOrActualCellIsEmpty()
        {
            Host.Open();
            // These clear a header cell, the first task's bar-text cell and the second task's
            // actual-work cell, each read as an empty cell.
            Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet.Cells[1, 5].Value2 = null;
            Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet.Cells[2, 9].Value2 = null;
            Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet.Cells[3, 7].Value2 = null;
            Host.Ribbon.button1.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            Assert.Equal("", sheet.Cell("E3").GetString());
            // 基础工程 without its text, 主体结构 without its actual rows, and 装饰装修 still drawn after them
            Assert.Equal("", sheet.Cell("F4").GetString());
            // Without its actual rows the second task takes three rows instead of five.
            Assert.True(sheet.IsMerged("B7:B9"));
            Assert.Equal("装饰装修", sheet.Cell("B10").GetText());
            // The third task is still drawn, two rows higher, with its fill reaching the last day
            // column.
            Assert.Equal(XLColor.FromArgb(255, 192, 0), sheet.Cell("AO11").Style.Fill.BackgroundColor);
        }

        [Fact]
        public void Button1EndsTheChartOnTheLastDayWhenTheFirstTaskEndsLast()
        {
            Host.Open();
            // The first task gets a single plan segment that ends after every other task, so the
            // end comes from the seed and the loop agrees.
            Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet.Cells[2, 6].Value2 = "{\"version\":\"1.0.0\",\"count\":\"1\",\"1\":[\"2024-03-04\",\"2024-04-20\"]}";
            Host.Ribbon.button1.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            // The date shown is the day before the stored end, because ends are exclusive.
            Assert.Equal("2024-04-19", sheet.Cell("D4").GetText());
            Assert.Equal("19", sheet.Cell("AZ3").GetText());
            // The header stops at the last day, and the column after it stays empty.
            Assert.Equal("", sheet.Cell("BA3").GetString());
        }

        [Fact]
        public void Button1ReadsATableWhoseFirstColumnIsEmpty()
        {
            Host.Open();
            // Column A is emptied in the title row, the header rows and the first task row.
            for (int row = 1; row <= 4; row++)
            {
                Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet.Cells[row, 1].Value2 = null;
            }
            Host.Ribbon.button1.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            Assert.Equal("工作名称", sheet.Cell("B3").GetText());
            Assert.Equal("2024-03-04", sheet.Cell("C4").GetText());
            Assert.Equal("基础施工", sheet.Cell("F4").GetText());
            Assert.Equal(XLColor.FromArgb(255, 0, 0), sheet.Cell("J5").Style.Fill.BackgroundColor);
        }

        [Fact]
        public void Button1WidensALegendWiderThanTheDaysOneColumnAtATime()
        {
            Host.Open();
            // 35 days of 2 units, then 4.5 widths of column A (8.43): five more columns
            string caption = Zeros(35 * 2 + 4.5 * 8.43);
            Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet.Cells[5, 12].Value2 = "{\"version\":\"1.0.0\",\"1-1\":\"" + caption + "\"}";
            Host.Ribbon.button1.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            // The legend widens the merge one column at a time until its text fits, ending at AO.
            Assert.True(sheet.IsMerged("B15:AO15"));
            Assert.Equal(caption, sheet.Cell("B15").GetText());
        }

        [Fact]
        public void Button1WritesALegendThatLeavesNoColumnForTheDescriptionAtItsPlaces()
        {
            Host.Open();
            // 20 and 21 day cells: with the 5 task columns, all 41 columns of the chart
            string first = Zeros(40), second = Zeros(42);
            Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet.Cells[5, 12].Value2 = "{\"version\":\"1.0.0\",\"1-1\":\"" + first + "\",\"1-2\":\"" + second + "\"}";
            Host.Ribbon.button1.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            Assert.Equal(first, sheet.Cell("A15").GetText());
            Assert.Equal(second, sheet.Cell("B15").GetText());
            // The two legend cells take columns A and B, so the description merges over C through
            // the last day column.
            Assert.True(sheet.IsMerged("C15:AO15"));
            Assert.Equal("本计划为示例。\n休息日以斜线表示。", sheet.Cell("C15").GetText());
        }

        [Fact]
        public void Button1LeavesAWorkbookNotNamedAsThePlanProgramNamesIt()
        {
            // The time part of this name uses letters where the sample's uses hyphens; the
            // assertions expect the sheet to stay as it was, with no merges.
            Host.Open("OfficeBuilding24-03-01-09h30m00.xlsx");
            Host.Ribbon.button1.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            Assert.Equal("序号", sheet.Cell("A1").GetText());
            Assert.Equal("基础工程", sheet.Cell("B2").GetText());
            Assert.Empty(sheet.MergedRanges);
        }

        /// <summary>The longest run of zeros no wider than that in the sheet's font, as the add-in measures it.</summary>
        private static string Zeros(double width)
        {
            // Starting from one zero means the result is never empty, even when width is less than
            // one zero.
            string text = "0";
            // A zero is added only while the longer text still fits, which gives the longest run
            // at or under width.
            while (Host.Ribbon.GetStringWidthInExcelUnits(text + "0", "Calibri", 11) <= width)
            {
                text += "0";
            }
            return text;
        }
    }
}
