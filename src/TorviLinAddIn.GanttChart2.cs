/*
 * Draws a Gantt chart onto an Excel worksheet. DrawGanttChart2 parses every task's JSON date
 * ranges to find the overall span, then draws the time scale, the bars, the rest days and the
 * caption, in that order. The bar drawers take captionRow by ref and can move it; the rest-day and
 * caption drawers then use the moved value. Column widths and alignment are set last. Helpers
 * convert column numbers to letters, write a merged title row, map integers to fill patterns and
 * count calendar days between two dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;

namespace ExcelPlanAddIn
{
  public partial class TorviLinAddIn
  { 

       private void DrawGanttChart2(Excel.Worksheet worksheet, List<Task> tasks, List<string> restdays,List<string> 
      infoSheet,  int startCol, string description ,double daysPerColumn, BarLineStyle barStyle)
    {
            try
            {
                // A null or empty task list draws nothing, not even the time scale.
                if (tasks == null || tasks.Count == 0)
                    return;
                var bardata1 = JsonDateParser.GetDateRanges(tasks[0].WorktimeJson, tasks[0].ActualtimeJson,
                    tasks[0].BarStyleJson, tasks[0].BarTextJson);
                // The span starts from the first task's first planned range. One day is taken off
                // its end, as with every end assigned below.
                DateTime startDate = bardata1.PlanDate[0].Item1;
                DateTime endDate = bardata1.PlanDate[0].Item2.AddDays(-1);
                foreach (Task task1 in tasks)
                {
                    var bardata = JsonDateParser.GetDateRanges(task1.WorktimeJson, task1.ActualtimeJson,
                        task1.BarStyleJson, task1.BarTextJson);
             
                        if (bardata.PlanDate[0].Item1 < startDate)
                        {
                            startDate = bardata.PlanDate[0].Item1;
                        }
                        // Actual-work ranges widen the span only when ShowActualWork is the string
                        // "1".
                        if (bardata.ShowActualWork == "1" && bardata.ActualDate[0].Item1 < startDate)
                        {
                            startDate = bardata.ActualDate[0].Item1;
                        }
                        if (bardata.PlanDate[bardata.PlanDate.Count - 1].Item2 > endDate)
                        {

                            endDate = bardata.PlanDate[bardata.PlanDate.Count - 1].Item2.AddDays(-1);
                        }
                    if (bardata.ShowActualWork == "1" && bardata.ActualDate[bardata.ActualDate.Count - 1].Item2 > endDate)
                    {

                        endDate = bardata.ActualDate[bardata.ActualDate.Count - 1].Item2.AddDays(-1);
                    }
                }
                // Whole-day differences give whole numbers; for example, start 1 Jan and end 10
                // Jan gives 9.
                double totalDays = (endDate - startDate).TotalDays;



                // Starts at 3 and is passed by ref, so the value that rest days and captions
                // receive is wherever the chosen bar drawer left it.
                int captionRow = 3; // 标题位置

                // 绘制时间刻度
                DrawTimeScale(worksheet, startCol, startDate, endDate, daysPerColumn);

                // 绘制横向条形图
                List<(DateTime, DateTime)> restDateTime = JsonDateParser.GetRestDays(restdays);
                // Only the multi-row drawer receives daysPerColumn.
                if(barStyle == BarLineStyle.SingleRow)
                {
                    DrawSingleRowHorizontalBar(worksheet, startCol, startDate, endDate, tasks, ref captionRow);
                }
                else
                {
                    DrawHorizontalBar(worksheet, startCol, startDate, endDate, tasks, ref captionRow, daysPerColumn);
                }
                DrawRestDays(worksheet, startCol, startDate, endDate, restDateTime, captionRow);
                var dicdata = JsonDateParser.ParseInfoSheet(infoSheet);
                DrawCaptionExplanation(worksheet, startCol, totalDays, dicdata, captionRow, description, daysPerColumn);


                // 调整列宽和样式
                worksheet.Range[worksheet.Cells[startCol, startCol],
                 worksheet.Cells[startCol, (startCol + totalDays )]
                ].ColumnWidth = 2/daysPerColumn;

                // Covers the label columns left of the chart; for example, startCol 4 gives "A:C".
                // If startCol is 1, the letter helper throws, and the catch below reports it.
                string targetColumn = "A:" + ColumnNumberToLetter(startCol - 1);

                // 调整该列宽度以适应文本
                worksheet.Columns[targetColumn].AutoFit();

                // 设置对齐方式
                worksheet.Columns[targetColumn].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter; // 垂直居中
                worksheet.Columns[targetColumn].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter; // 水平居中
                // Set after the centring above, so column B ends up left-aligned.
                worksheet.Columns["B"].HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            }


            catch (Exception ex)
            {
                // Any failure shows only its message. Whatever was already written to the sheet
                // stays there.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
     

    }

    private string ColumnNumberToLetter(int colNum)
    {
      // 将列编号转换为字母（如1->A, 2->B...）
      if (colNum < 1) throw new ArgumentException("列号必须 >= 1");

      string result = "";
      while (colNum > 0)
      {
        // Works in base 26 with no zero digit. For example, 28 gives remainder 1 ('B') and leaves
        // 1, which gives 'A', so the result is "AB".
        int remainder = (colNum - 1) % 26;
        result = (char)('A' + remainder) + result;
        colNum = (colNum - 1) / 26;
      }
      return result;
    }
    private void DrawHeader(Excel.Worksheet worksheet, string header)
    {
      Excel.Range headerRange = worksheet.Cells[1, 1];
      // The title spans as many columns as the used range holds at the moment of the call, so it
      // depends on what was drawn before.
      int lastcol = worksheet.UsedRange.Columns.Count;
      Excel.Range mergeRange = worksheet.Range[headerRange, worksheet.Cells[1, lastcol]];
      mergeRange.Merge(Type.Missing);
      mergeRange.Value2 = header;
      mergeRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter; // 水平居中
      mergeRange.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter; // 垂直居中
      mergeRange.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
        mergeRange.Font.Size = 24;
        mergeRange.Font.Bold = false;
        mergeRange.Font.Color = Color.Red; // 设置字体颜色为红色
    
    }

    private Excel.XlPattern ConvertBarStyle(int style)
    {
      switch (style)
      {
        case (int)Excel.XlPattern.xlPatternNone:
          return Excel.XlPattern.xlPatternNone; // 无填充
        case (int)Excel.XlPattern.xlPatternHorizontal:
          return Excel.XlPattern.xlPatternHorizontal; // 水平线
        case (int)Excel.XlPattern.xlPatternVertical:
          return Excel.XlPattern.xlPatternVertical; // 垂直线
        case (int)Excel.XlPattern.xlPatternDown:
          return Excel.XlPattern.xlPatternDown; // 倾斜向下
        case (int)Excel.XlPattern.xlPatternUp:
          return Excel.XlPattern.xlPatternUp; // 倾斜向上
        case (int)Excel.XlPattern.xlPatternSolid:
          return Excel.XlPattern.xlPatternSolid; // 实线
        case (int)Excel.XlPattern.xlPatternGrid:
          return Excel.XlPattern.xlPatternGrid; // 网格
        case (int)Excel.XlPattern.xlPatternCrissCross:
          return Excel.XlPattern.xlPatternCrissCross; // 交叉区域
        default:
          // Any integer that is not one of the listed patterns falls back to a solid fill.
          return Excel.XlPattern.xlPatternSolid; // 默认实线
      }
    }

        private int DateDiff(DateTime dateStart, DateTime dateEnd)
    {
      // Drops the time of day by round-tripping through the current culture's short date string.
      // For example, 1 Mar 23:00 to 2 Mar 01:00 counts as 1 day, where plain subtraction would
      // give 0.
      DateTime d1 = System.Convert.ToDateTime(dateStart.ToShortDateString());
      DateTime d2 = System.Convert.ToDateTime(dateEnd.ToShortDateString());

      return (d2 - d1).Days;

    }
  }
}
