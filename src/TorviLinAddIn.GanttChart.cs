/*
 * Lays out a Gantt chart from a list of tasks. DrawGanttChart first scans every task's parsed JSON
 * for the first and last day, moving the start earlier when a task's left-side text needs more
 * columns than the bar leaves. It then draws the time scale, the bars in single-row or multi-row
 * form, the rest-day shading and the caption block, and finally sizes and aligns the columns.
 * rowStart is passed by reference to the bar drawer, and the later steps use the value it leaves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {

        /// <summary>
        /// daysPerColumn is the number of days one column covers: 1 gives day columns a width of 2,
        /// and 5 gives 0.4. startCol is the first day column; columns A up to startCol - 1 are
        /// autofitted and centered at the end.
        /// </summary>
        private void DrawGanttChart(Excel.Worksheet worksheet, List<Task> tasks, List<string> restdays, List<string> infoSheet, int startCol, string description, double daysPerColumn, BarLineStyle barStyle)
        {
            // Any exception, such as unparsable JSON or a task with no plan segment, stops drawing
            // where it happens and is only shown in a message box, so the sheet can be left partly
            // drawn.
            try
            {
                // 寻找最早和最晚的日期
                if (tasks == null || tasks.Count == 0)
                {
                    return;
                }

                // The first task is parsed here only to seed the range, and the loop below parses
                // it again.
                PlanBarData planBarData = JsonDateParser.GetDateRanges(tasks[0].WorktimeJson,
                   tasks[0].ActualtimeJson,
                   tasks[0].BarStyleJson,
                   tasks[0].BarTextJson);
                // End dates count as exclusive, so the last drawn day is one before the stored
                // end: an end on day 20 makes day 19 the last column.
                DateTime minDate = planBarData.PlanDate[0].Item1;
                DateTime maxDate = planBarData.PlanDate[0].Item2.AddDays(-1);
                int rowStart = 3;

                // 获取左侧文字的字体名称和字体大小
                string actualFontName = worksheet.Cells[2, 1].Font.Name;
                // The text width below is measured in this cell's font, taken from row 2 of column
                // A.
                float actualFontSize = (float)worksheet.Cells[2, 1].Font.Size;

                foreach (Task task in tasks)
                {
                    PlanBarData planBarData1 = JsonDateParser.GetDateRanges(task.WorktimeJson,
                    task.ActualtimeJson, task.BarStyleJson, task.BarTextJson);
                    if (planBarData1.PlanDate[0].Item1 < minDate)
                    {
                        minDate = planBarData1.PlanDate[0].Item1;
                    }
                    // Actual dates widen the range only when the show flag is exactly "1"; a null
                    // flag leaves them out.
                    if (planBarData1.ShowActualWork == "1" && planBarData1.ActualDate[0].Item1 < minDate)
                    {
                        minDate = planBarData1.ActualDate[0].Item1;
                    }
                    // Only each task's last plan segment can extend the end. An end exactly one
                    // day past maxDate passes the > test but sets the same value.
                    if (planBarData1.PlanDate[planBarData1.PlanDate.Count - 1].Item2 > maxDate)
                    {
                        maxDate = planBarData1.PlanDate[planBarData1.PlanDate.Count - 1].Item2;
                        maxDate = maxDate.AddDays(-1);
                    }
                    if (planBarData1.ShowActualWork == "1" && planBarData1.ActualDate[planBarData1.ActualDate.Count - 1].Item2 > maxDate)
                    {
                        maxDate = planBarData1.ActualDate[planBarData1.ActualDate.Count - 1].Item2;
                        maxDate = maxDate.AddDays(-1);
                    }

                    //左侧文字左边有空间判断
                    if (planBarData1.Location == "left")
                    {
                        // 计算字符串宽度（单位：Excel 列宽）
                        double strWidth = GetStringWidthInExcelUnits(
                            planBarData1.locationText,
                            actualFontName,
                            actualFontSize,
                            72);

                        // The offset is counted in whole days from the current minDate, and
                        // cellAvailable is that same offset, which is the room left of the bar.
                        int start = startCol + (int)(planBarData1.PlanDate[0].Item1 - minDate).TotalDays;
                        int cellsNeeded = GetCellsNeeded(strWidth, daysPerColumn);
                        int cellAvailable = start - startCol;
                        if (cellsNeeded > cellAvailable)
                        {
                            int extraColumns = (cellsNeeded - cellAvailable);
                            // Needing 5 cells with 2 available at one day a column moves minDate 3
                            // days earlier; at 2.5 days a column, 3 extra columns move it (int)7.5
                            // = 7 days. Tasks later in the loop are measured against the moved
                            // minDate.
                            minDate = minDate.AddDays(-(int)(extraColumns * daysPerColumn));
                        }
                    }
                }


                // Taken after the loop, so it includes any left-text extension; it also decides
                // how many columns get the day width below.
                double totalDays = (maxDate - minDate).TotalDays;

                // 绘制时间尺
                DrawTimeScale(worksheet, startCol, minDate, maxDate, daysPerColumn);

                // 解析休息日到时间段
                List<(DateTime, DateTime)> restdaysDate = JsonDateParser.GetRestDays(restdays);


                // Both bar drawers take rowStart by reference, and the rest-day shading and the
                // captions then start from the value it is left at.
                if (barStyle == BarLineStyle.SingleRow)
                {
                    /*
                     *单行任务显示为文字，要方便用户选择与编辑，需要串行不唯一限制
                     */
                    DrawSingleRowHorizontalBar(worksheet, startCol, minDate, maxDate, tasks, ref rowStart);
                }
                else
                {
                    /*
                     * 绘制条状计划，这样交互会好点
                    */
                    DrawHorizontalBar(worksheet, startCol, minDate, maxDate, tasks, ref rowStart, daysPerColumn);
                }

                //绘制休息日底色
                DrawRestDays(worksheet, startCol, minDate, maxDate, restdaysDate, rowStart);

                // 绘制说明
                List<(string, string)> signals = JsonDateParser.ParseInfoSheet(infoSheet);

                // The caption block gets the day span and the step, so it can lay out its width
                // over the day columns.
                DrawCaptionExplanation(worksheet, startCol, totalDays, signals, rowStart, description, daysPerColumn);

                // 设置时间区域列宽
                worksheet.Range[worksheet.Cells[startCol, startCol], worksheet.Cells[startCol, startCol + totalDays]].ColumnWidth = 2 / daysPerColumn;


                // 获取起始列数据
                string startColumnLetter = ColumnNumberToLetter(startCol - 1);
                // The range runs from column A through the column just before startCol, which are
                // the task field columns.
                string columnRange = $"A:{startColumnLetter}";

                // 自动调整列宽
                worksheet.Columns[columnRange].AutoFit();

                // 设置起始列垂直居中
                worksheet.Columns[columnRange].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;

                // 设置起始列水平居中
                worksheet.Columns[columnRange].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

                // 设置B列左对齐
                worksheet.Columns["B"].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            }
            catch (Exception ex)
            {
                // Only the message is shown, and the exception goes no further.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

    }
}
