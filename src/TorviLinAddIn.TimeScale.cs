/*
 * Draws a timeline header on a worksheet and hatches rest-day spans beneath it. DrawTimeScale
 * writes one cell per date into row 3, starting at startCol. It can then merge those cells into
 * blocks, and afterwards merges row 2 into one labelled cell per calendar month. DrawRestDays
 * shades column spans from row 4 down to curRow. Both methods place a date at startCol plus its
 * whole days after minDate, so they need the same startCol and minDate. Any exception is shown in
 * a message box, and whatever was drawn before it stays on the sheet.
 */
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;



namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {
        private void DrawTimeScale(Worksheet worksheet, int startCol, DateTime minDate, DateTime maxDate, double daysPerColumn)
        {
            try
            {

            int curRow = 3;

            // 计算总天数
            double totalDays = (int)(maxDate - minDate).TotalDays;

            //绘制时间轴（日）
            int curCol = startCol;
            for(var date = minDate; date <= maxDate; date = date.AddDays(1))
            {
                worksheet.Cells[curRow, curCol].Value2 = date.ToString("dd");
                worksheet.Cells[curRow, curCol].Interior.Color = Color.LightGray;
                worksheet.Cells[curRow, curCol].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                curCol++;
            }

            ////合并天数
            if (daysPerColumn > 1)
            {
                // Day cells occupy columns startCol to startCol + totalDays, and they are merged
                // in blocks of the truncated daysPerColumn. For example, with startCol 5,
                // totalDays 16 and 7 days per block, the merges are 5–11, 12–18 and 19–21.
                for(var startColIndex = startCol; startColIndex < startCol + totalDays; startColIndex += (int)daysPerColumn)
                {
                    var endColIndex = startColIndex + (int)daysPerColumn - 1;
                    if (endColIndex > startCol + totalDays)
                    {
                        endColIndex = (int)(startCol + totalDays);
                    }

                    Excel.Range rangeDay = worksheet.Range[worksheet.Cells[curRow, startColIndex], worksheet.Cells[curRow, endColIndex]];
                    rangeDay.Merge();
                    rangeDay.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                }
            }

            //绘制时间轴（月）
            curRow--;
            curCol = startCol;

            // Each pass handles one calendar month, clipped to the range from minDate to maxDate.
            for (var startDate = minDate; startDate <= maxDate;)
            {
                DateTime monthStart = new DateTime(startDate.Year, startDate.Month, 1);
                DateTime monthEnd = monthStart.AddMonths(1).AddDays(-1);
                if (monthEnd > maxDate)
                {
                    monthEnd = maxDate;
                }

                if (monthStart < minDate)
                {
                    monthStart = minDate;
                }

                int startRange = curCol;
                // This empty loop only moves startDate to the day after the clipped month end.
                for(; startDate <= monthEnd; startDate = startDate.AddDays(1))
                {
                }

                int monthLen = DateDiff(monthStart, startDate);
                int endRange = curCol + monthLen-1;
                if (endRange >= startRange)
                {
                    Excel.Range rangeMonth = worksheet.Range[worksheet.Cells[curRow, startRange],worksheet.Cells[curRow,endRange]];
                    rangeMonth.Merge();
                    // The label has the form year年month月, with no leading zero on the month.
                    rangeMonth.Value2 = monthStart.Year.ToString() + "年" + monthStart.Month.ToString() +"月";
                    rangeMonth.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    rangeMonth.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
                    rangeMonth.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;

                }

                // If minDate falls mid-month, monthStart was clipped to it, so it is reset to the
                // 1st. Otherwise adding a month would land mid-month. For example, with minDate
                // Jan 15, the next pass starts on Feb 1 at column startCol + 17.
                if(monthStart == minDate)
                {
                    monthStart = new DateTime(monthStart.Year, monthStart.Month, 1);
                }
                startDate = monthStart.AddMonths(1);
                curCol = startCol + (int)(startDate - minDate).TotalDays;

            }



            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        } 

        private void DrawRestDays(Worksheet worksheet, int startCol, DateTime minDate, DateTime maxDate, List<(DateTime,DateTime)> RestdayRanges, int curRow)
        {
            try
            {

            for (int r = 0; r < RestdayRanges.Count; r++)
            {
                int sCol = startCol + (int)(RestdayRanges[r].Item1 - minDate).TotalDays;
                int eCol = startCol + (int)(RestdayRanges[r].Item2 - minDate).TotalDays;
                // Shading starts at row 4, just below the day row, and spans every date from Item1
                // through Item2 inclusive.
                Excel.Range rangeRestDays = worksheet.Range[worksheet.Cells[4, sCol], worksheet.Cells[curRow, eCol]];
                rangeRestDays.Interior.Color = Color.White;
                rangeRestDays.Interior.Pattern = Excel.XlPattern.xlPatternUp;
                 
     
            }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
    }


}
