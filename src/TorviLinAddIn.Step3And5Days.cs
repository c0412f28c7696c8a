/*
 * Two ribbon handlers redraw the Gantt chart on the active sheet and differ only in the 3 or 5
 * passed to DrawGanttChart. Each clears the chart area, writes the work names, parses the
 * description JSON if there is one, draws the chart, writes a header taken from the workbook name,
 * and then sets a row height and borders. They read shared fields such as workbook, workbookName,
 * GanttWorkName, TaskList and barStyle, so these must be filled before a click.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {
        private void _3days_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Excel.Application excelApp = Globals.ThisAddIn.Application;
            // Excel prompts stay off while the sheet is redrawn and are turned back on as the last
            // step.
            excelApp.DisplayAlerts = false;
            Excel.Worksheet excelSheet = workbook.ActiveSheet;
            ClearGanttArea(excelSheet);
            DrawWorkName(excelSheet, GanttWorkName);
            string description = null;
            if (DescriptionList != null)
            {
                description = JsonDateParser.ParseStringJson(DescriptionList);
            }
            // GanttWorkName.Count + 1 is also the right-hand column bound used for rows 2 and 3
            // below.
            DrawGanttChart(excelSheet, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, description, 3, barStyle);
            // Keeps all but the last 22 characters; for example, a 30-character name gives its
            // first 8.
            var name = workbookName.Substring(0, workbookName.Length - 22);
            DrawHeader(excelSheet, name);
            excelSheet.Range[excelSheet.Cells[3, 1], excelSheet.Cells[3, GanttWorkName.Count + 1]].RowHeight = 12;
            excelSheet.Range[excelSheet.Cells[2, 1], excelSheet.Cells[3, GanttWorkName.Count + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            // This runs after all drawing so that UsedRange covers the whole chart and the outline
            // goes around everything.
            Excel.Range ran1 = excelSheet.UsedRange;
            ran1.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran1.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran1.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran1.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            excelApp.DisplayAlerts = true;
        }

        private void _5days_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Excel.Application excelApp = Globals.ThisAddIn.Application;
            excelApp.DisplayAlerts = false;
            Excel.Worksheet excelSheet = workbook.ActiveSheet;
            ClearGanttArea(excelSheet);
            DrawWorkName(excelSheet, GanttWorkName);
            string description = null;
            if (DescriptionList != null)
            {
                description = JsonDateParser.ParseStringJson(DescriptionList);
            }
            // Same steps as the 3-day handler; only this value changes.
            DrawGanttChart(excelSheet, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, description, 5, barStyle);
            var name = workbookName.Substring(0, workbookName.Length - 22);
            DrawHeader(excelSheet, name);
            excelSheet.Range[excelSheet.Cells[3, 1], excelSheet.Cells[3, GanttWorkName.Count + 1]].RowHeight = 12;
            excelSheet.Range[excelSheet.Cells[2, 1], excelSheet.Cells[3, GanttWorkName.Count + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            Excel.Range ran1 = excelSheet.UsedRange;
            ran1.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran1.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran1.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            ran1.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            excelApp.DisplayAlerts = true;
        }
    }
}
