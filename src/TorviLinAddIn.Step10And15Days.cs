/*
 * Two ribbon click handlers redraw the Gantt chart on the active sheet and differ only in the day
 * count passed to DrawGanttChart, 10 or 15. Each turns Excel alerts off, clears the chart area,
 * writes the work names and draws the chart. It then adds the header, sizes row 3 and draws the
 * borders, and turns alerts back on. Both rely on the shared fields workbook, workbookName,
 * GanttWorkName, TaskList, RestdayList, InfoSheet, DescriptionList and barStyle being set before a
 * click.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel;

using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;



namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {
        private void _10days_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Excel.Application app = Globals.ThisAddIn.Application;
            // Alerts stay off for the whole redraw so that Excel dialogs do not interrupt the
            // sheet edits.
            app.DisplayAlerts = false;
            Microsoft.Office.Interop.Excel.Worksheet worksheet = workbook.ActiveSheet;
            //Draw 工作
            ClearGanttArea(worksheet);
            DrawWorkName(worksheet, GanttWorkName);
            string description = null;
            if (DescriptionList != null)
            {
                // When DescriptionList is null, description stays null and is passed to
                // DrawGanttChart unchanged.
                description = JsonDateParser.ParseStringJson(DescriptionList);
            }

            // The column argument is one past the number of work names, so three names give 4; the
            // 10 is the only argument that differs from the 15-day handler.
            DrawGanttChart(worksheet, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, description, 10, barStyle);
            //Draw Lineation
            string projectName = workbookName.Substring(0, workbookName.Length - 22);
            // The project name is workbookName with its last 22 characters removed, so a name
            // shorter than 22 characters makes Substring throw before the header is drawn.
            DrawHeader(worksheet, projectName);
            // Rows 2 to 3 span from column 1 to the same column that was passed to DrawGanttChart.
            worksheet.Range[worksheet.Cells[3, 1], worksheet.Cells[3, GanttWorkName.Count + 1]].RowHeight = 12;
            worksheet.Range[worksheet.Cells[2, 1], worksheet.Cells[3, GanttWorkName.Count + 1]].Borders.LineStyle = XlLineStyle.xlContinuous;

            // UsedRange includes everything drawn above, so the four edges set below outline the
            // whole chart.
            Range usedRange = worksheet.UsedRange;

            usedRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;//上边框

            usedRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;//下边框

            usedRange.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;//左边框

            usedRange.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;//右边框

            app.DisplayAlerts = true;

        }

        private void _15days_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
           
            Excel.Application app = Globals.ThisAddIn.Application;
            app.DisplayAlerts = false;
            Microsoft.Office.Interop.Excel.Worksheet worksheet = workbook.ActiveSheet;
            ClearGanttArea(worksheet);
            //Draw 工作
            DrawWorkName(worksheet, GanttWorkName);
            string description = null;
            if (DescriptionList != null)
            {
                description = JsonDateParser.ParseStringJson(DescriptionList);
            }
            // Same sequence as the 10-day handler, with 15 as the day count.
            DrawGanttChart(worksheet, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, description, 15, barStyle);
            //Draw Lineation
            string projectName = workbookName.Substring(0, workbookName.Length - 22);
            DrawHeader(worksheet, projectName);
            worksheet.Range[worksheet.Cells[3, 1], worksheet.Cells[3, GanttWorkName.Count + 1]].RowHeight = 12;
            worksheet.Range[worksheet.Cells[2, 1], worksheet.Cells[3, GanttWorkName.Count + 1]].Borders.LineStyle = XlLineStyle.xlContinuous;

            Range usedRange = worksheet.UsedRange;

            usedRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;//上边框

            usedRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;//下边框

            usedRange.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;//左边框

            usedRange.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;//右边框

            app.DisplayAlerts = true;

        }
    }
}
