/*
 * Two ribbon handlers redraw the Gantt chart on the active sheet from state held in this partial
 * class: the task, rest-day, description and work-name lists, the info sheet, the bar style and
 * the workbook name. Both clear the Gantt area, then draw the work names, the chart and the
 * header, and finally format the header rows and the outer border. They differ only in passing 1
 * or 2 to DrawGanttChart, and the second also switches Excel alerts off while it runs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;


namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {
        private void _1day_Click(object sender, RibbonControlEventArgs e)
        {
            Microsoft.Office.Interop.Excel.Worksheet ws = workbook.ActiveSheet;
            ClearGanttArea(ws);
            DrawWorkName(ws, GanttWorkName);
            // The descriptions stay null when no DescriptionList is loaded, and that null goes to
            // DrawGanttChart.
            string descriptions =null;
            if (DescriptionList != null)
            {
                descriptions=  JsonDateParser.ParseStringJson(DescriptionList);
            }
            // The column argument is one past the work-name count, so three work names give 4.
            DrawGanttChart(ws, TaskList, RestdayList, InfoSheet, GanttWorkName.Count+1,descriptions, 1, barStyle);
            // The last 22 characters of the workbook name are dropped, so a 30-character name
            // keeps its first 8. A name shorter than 22 characters makes Substring throw.
            string projectName = workbookName.Substring(0, workbookName.Length -22);
            DrawHeader(ws, projectName);


            var hrange = ws.Range[ws.Cells[3, 1], ws.Cells[3, GanttWorkName.Count + 1]];
            hrange.RowHeight = 12;
            var wsrange = ws.Range[ws.Cells[2, 1], ws.Cells[3, GanttWorkName.Count + 1]];
            wsrange.Borders.LineStyle = XlLineStyle.xlContinuous;

            // UsedRange is read after all the drawing, so the outer border encloses everything
            // written above.
            Microsoft.Office.Interop.Excel.Range usedrange = ws.UsedRange;

            usedrange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            usedrange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            usedrange.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            usedrange.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
          

        }

        private void _2days_Click(object sender, RibbonControlEventArgs e)
        {
            Microsoft.Office.Interop.Excel.Application application = Globals.ThisAddIn.Application;
            // Alerts stay off until the last step of this handler turns them back on.
            application.DisplayAlerts = false;
            Microsoft.Office.Interop.Excel.Worksheet ws = workbook.ActiveSheet;
            ClearGanttArea(ws);
            DrawWorkName(ws, GanttWorkName);
            string descriptions = null;
            if (DescriptionList != null)
            {
                descriptions = JsonDateParser.ParseStringJson(DescriptionList);
            }
            DrawGanttChart(ws, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, descriptions, 2, barStyle);
            string projectName = workbookName.Substring(0, workbookName.Length - 22);
            DrawHeader(ws, projectName);

            var hrange = ws.Range[ws.Cells[3, 1], ws.Cells[3, GanttWorkName.Count + 1]];
            hrange.RowHeight = 12;
            var wsrange = ws.Range[ws.Cells[2, 1], ws.Cells[3, GanttWorkName.Count + 1]];
            wsrange.Borders.LineStyle = XlLineStyle.xlContinuous;

            Microsoft.Office.Interop.Excel.Range usedrange = ws.UsedRange;
            usedrange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            usedrange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            usedrange.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            usedrange.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
            application.DisplayAlerts = true;

        }


    }
}
