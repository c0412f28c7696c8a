/*
 * Checks the ribbon controls that redraw an existing chart: the fixed five-day step, a step typed
 * at the console, and the single-row bar layout. Each test draws once with button1, uses the
 * control, then saves and reloads the sheet with ClosedXML.
 */
using System;
using System.IO;
using ClosedXML.Excel;
using Xunit;

namespace ExcelPlanAddIn.Tests
{
    public class RibbonTests
    {
        [Fact]
        public void AStepOfTheMenuRedrawsAtThatStep()
        {
            Host.Open();
            Host.Ribbon.button1.PerformClick();
            // At five days a column each day header merges five cells, and the second group starts
            // on the first group's day plus five.
            Host.Ribbon._5days.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            Assert.True(sheet.IsMerged("F3:J3"));
            Assert.True(sheet.IsMerged("K3:O3"));
            Assert.Equal("09", sheet.Cell("K3").GetText());
            // 2 / 5 gives the 0.4 column width.
            Assert.Equal(0.4, sheet.Column("F").Width, 2);
            Assert.True(sheet.IsMerged("B7:B11"));
        }

        [Fact]
        public void InputstepRedrawsAtTheNumberTypedAndACancelChangesNothing()
        {
            Host.Open();
            Host.Ribbon.button1.PerformClick();
            // The typed value is read from Console input; a step of 2.6 gives three-cell header
            // groups.
            Console.SetIn(new StringReader("2.6\n"));
            Host.Ribbon.Inputstep.PerformClick();
            Assert.True(Host.Saved().IsMerged("F3:H3"));

            // An empty line counts as a cancel, so both the three-cell merge and the 2 / 3 width
            // stay as they were.
            Console.SetIn(new StringReader("\n"));
            Host.Ribbon.Inputstep.PerformClick();
            IXLWorksheet sheet = Host.Saved();
            Assert.True(sheet.IsMerged("F3:H3"));
            Assert.Equal(2 / 3.0, sheet.Column("F").Width, 2);
        }

        [Fact]
        public void SingleRowBarDrawsOneRowATask()
        {
            Host.Open();
            Host.Ribbon.button1.PerformClick();
            // In single-row layout each task takes one row, so the name cells are not merged and
            // the description follows directly after the third task.
            Host.Ribbon.singleRowBar.PerformClick();
            IXLWorksheet sheet = Host.Saved();

            Assert.Equal("基础工程", sheet.Cell("B4").GetText());
            Assert.Equal("主体结构", sheet.Cell("B5").GetText());
            Assert.Equal("装饰装修", sheet.Cell("B6").GetText());
            Assert.Equal(XLColor.FromArgb(255, 0, 0), sheet.Cell("F4").Style.Fill.BackgroundColor);
            Assert.Equal(XLFillPatternValues.DarkUp, sheet.Cell("M4").Style.Fill.PatternType);
            Assert.Equal(XLColor.FromArgb(0, 0, 255), sheet.Cell("P5").Style.Fill.BackgroundColor);
            Assert.False(sheet.IsMerged("B4:B6"));
            Assert.Equal("本计划为示例。\n休息日以斜线表示。", sheet.Cell("A7").GetText());
        }
    }
}
