/*
 * Draws a multiple-row Gantt layout on the active sheet, stopping early unless the workbook name
 * carries a stamp of six dashed two-digit groups. It clears the chart area and writes the work
 * names across row 3. It then draws the bars in multiple-row style and adds a header built from
 * the leading part of the name. Finally it sets borders on rows 2 to 3 and on the outer edge of
 * the used range.
 */
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn : RibbonBase
    {
        #region Gantt模式
        public void DrawMultipleRowGanttChart()
        {
            Worksheet worksheet = workbook.ActiveSheet;
            #region Validation
            // When a name is set it must have at least 22 characters, and 17 of them are checked
            // against the stamp pattern.
            if (workbookName != null)
            {
                if (workbookName.Length < 22)
                {
                    return;
                }
                // For example, "Plan00-00-00-00-00-00.xlsx" has length 26, so the substring starts
                // at index 4 and takes "00-00-00-00-00-00", skipping the last five characters.
                string planName = workbookName.Substring(workbookName.Length - 22, 17);
                if (!ValidateFormat(planName))
                {
                    return;
                }
            }
            #endregion
            ClearGanttArea(worksheet);
            DrawWorkName(worksheet, GanttWorkName);
            string description = null;
            if (DescriptionList != null)
            {
                description = JsonDateParser.ParseStringJson(DescriptionList);
            }
            barStyle = BarLineStyle.MultipleRow;
            // The value Count+1 is the first column after the work names, so three names give
            // column 4.
            DrawGanttChart(worksheet, TaskList, RestdayList, InfoSheet, GanttWorkName.Count+1, description,1,barStyle);
            // The header is everything before the last 22 characters, which is "Plan" in the
            // example above.
            string headText = workbookName.Substring(0, workbookName.Length- 22);
            DrawHeader(worksheet, headText);
            worksheet.Range[worksheet.Cells[3, 1], worksheet.Cells[3, GanttWorkName.Count+1]].RowHeight = 12;
            worksheet.Range[worksheet.Cells[2, 1], worksheet.Cells[3, GanttWorkName.Count+1]].Borders.LineStyle = XlLineStyle.xlContinuous;
            // Only the four outer edges of the used range are set here, and its inner cell borders
            // are left as they were.
            var lineRange = worksheet.UsedRange;
            lineRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            lineRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            lineRange.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            lineRange.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
        }

        // 支持识别格式 00-00-00-00-00-00
        public bool ValidateFormat(string input)
        {
            string pattern = @"^\d{2}-\d{2}-\d{2}-\d{2}-\d{2}-\d{2}$";
            return Regex.IsMatch(input, pattern);
        }

        public void DrawWorkName(Worksheet worksheet, List<string> worknameList)
        {
            for(int i = 0; i < worknameList.Count; i++)
            {
                // Excel cells are 1-based, so name i goes in column i+1 of row 3.
                worksheet.Cells[3, (i + 1)].Value2 = worknameList[i];
            }
        }


        public string ReadCellValueSafe(Range cell)
        {
            // Returns "" for a null cell, a null or empty value, or any exception while reading.
            // Any other value comes back through ToString, so numbers come back as text.
            if (cell == null || cell.Value2 == null) return "";
            try
            {
                dynamic value = cell.Value2;

                if (value == null) return "";
                if (value is string str && string.IsNullOrEmpty(str)) return "";

                // 强制转 string
                return value.ToString();
            }
            catch
            {
                return "";
            }
        }
        #endregion
    }
}
