/*
 * Two ribbon click handlers redraw a Gantt chart on the active sheet of the shared workbook field,
 * and both follow the same fixed sequence. They suppress Excel alerts, clear the chart area, write
 * the work names, parse the optional description JSON, draw the chart, draw a header, then format
 * rows 2–3 and frame the used range before restoring alerts. The header name drops the last 22
 * characters of workbookName, so that name must be at least 22 characters long or Substring
 * throws. The first handler stores SingleRow into the shared barStyle field and passes 1.0 to
 * DrawGanttChart, while the second passes 20.0 and reuses whatever barStyle currently holds.
 */
using System;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {
        //ガントチャート描画クリック処理
        private void singleRowBar_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {

            // Excelアプリケーションを取得
            Microsoft.Office.Interop.Excel.Application myApplication = Globals.ThisAddIn.Application;

            // 警告表示を無効化
            myApplication.DisplayAlerts = false;

            //アクティブシートを取得
            Microsoft.Office.Interop.Excel.Worksheet sheet = workbook.ActiveSheet;

            //ガントチャート領域のクリア
            ClearGanttArea(sheet);

            //作業名の描画
            DrawWorkName(sheet, GanttWorkName);

            //Json表記からパースする処理
            string ganttDescription = null;

            //タスク詳細が存在する場合
            if (DescriptionList != null)
            {
                // When DescriptionList is null, ganttDescription stays null and that null is what
                // DrawGanttChart receives.
                ganttDescription = JsonDateParser.ParseStringJson(DescriptionList);
            }

            //棒線の形状を設定（単線）
            barStyle = BarLineStyle.SingleRow;
            
            //ガントチャートの描画
            DrawGanttChart(sheet, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, ganttDescription, 1.0, barStyle);
            
            //ファイル名を1月1日～12月31日までの文字列の長さに対応
            var projectName = workbookName.Substring(0, workbookName.Length - 22);

            //ヘッダーの描画
            DrawHeader(sheet, projectName);

            // The column span is GanttWorkName.Count + 1, the same value given to DrawGanttChart,
            // so with 5 work names the range is A3:F3.
            sheet.Range[sheet.Cells[3,1], sheet.Cells[3, GanttWorkName.Count+1]].RowHeight = 12;

            // Setting LineStyle on the whole Borders collection draws every edge of each cell,
            // giving rows 2 and 3 a full grid rather than just an outline.
            sheet.Range[sheet.Cells[2,1],sheet.Cells[3, GanttWorkName.Count+1]].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

            //使用範囲の外枠に罫線を描画
            Microsoft.Office.Interop.Excel.Range usedRange = sheet.UsedRange;
            // UsedRange is read after all drawing, so the frame encloses whatever area the earlier
            // calls filled; only the four outer edges are set and inner lines stay as drawn.
            usedRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            usedRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            usedRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            usedRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

            //警告表示を有効化
            myApplication.DisplayAlerts = true;
        }

        //ガントチャート描画クリック処理
        private void _20days_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {

            // Excelアプリケーションを取得
            Microsoft.Office.Interop.Excel.Application myApplication = Globals.ThisAddIn.Application;

            // 警告表示を無効化
            myApplication.DisplayAlerts = false;

            //アクティブシートを取得
            Microsoft.Office.Interop.Excel.Worksheet sheet = workbook.ActiveSheet;

            //ガントチャート領域のクリア
            ClearGanttArea(sheet);

            //作業名の描画
            DrawWorkName(sheet, GanttWorkName);

            //Json表記からパースする処理
            string ganttDescription = null;

            //タスク詳細が存在する場合
            if (DescriptionList != null)
            {
                // As in the single-row handler, a null DescriptionList leaves the description
                // passed to DrawGanttChart as null.
                ganttDescription = JsonDateParser.ParseStringJson(DescriptionList);
            }
            
            //ガントチャートの描画
            DrawGanttChart(sheet, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, ganttDescription, 20.0, barStyle);

            //ファイル名を1月1日～12月31日までの文字列の長さに対応
            var projectName = workbookName.Substring(0, workbookName.Length - 22);

            //ヘッダーの描画
            DrawHeader(sheet, projectName);

            // The column span matches the chart's, GanttWorkName.Count + 1.
            sheet.Range[sheet.Cells[3, 1], sheet.Cells[3, GanttWorkName.Count + 1]].RowHeight = 12;

            // This draws a full cell grid across rows 2 and 3.
            sheet.Range[sheet.Cells[2, 1], sheet.Cells[3, GanttWorkName.Count + 1]].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

            //使用範囲の外枠に罫線を描画
            Microsoft.Office.Interop.Excel.Range usedRange = sheet.UsedRange;
            // Only the outer frame is set here, taken after drawing so it spans the final used
            // area.
            usedRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            usedRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            usedRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
            usedRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

            //警告表示を有効化
            myApplication.DisplayAlerts = true;
        }
    }
}
