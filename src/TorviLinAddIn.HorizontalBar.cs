/*
 * Draws a Gantt-style chart of the tasks onto a worksheet, one block of rows per task, with one
 * chart column per day counted from minDate. For each task, JsonDateParser.GetDateRanges turns the
 * task's JSON fields into plan ranges, actual ranges, colours, patterns and label settings. The
 * method then places the label, fills the bar cells and writes the start and end dates. It also
 * merges the task's BaseData columns down the block and borders the chart area. The ref parameter
 * curRow is shared across tasks: each block starts at curRow + 1 and leaves curRow on its own last
 * row, so the next task is drawn below it.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace ExcelPlanAddIn {
    public partial class TorviLinAddIn : Microsoft.Office.Tools.Ribbon.RibbonBase {
        /// <summary>
        /// startCol is the sheet column of minDate. On return, curRow holds the last row written by
        /// the last drawn task.
        /// </summary>
        private void DrawHorizontalBar(Excel.Worksheet worksheet, int startCol, DateTime minDate, DateTime maxDate, List<Task> tasks, ref int curRow, double daysPerColumn) {
            try {
                // Kept as a double and added to startCol to address the chart's last column in
                // merges and borders.
                double totalDays = (maxDate - minDate).TotalDays;
                for (var taskIndex = 0; taskIndex < tasks.Count; taskIndex++) {
                    var task = tasks[taskIndex];
                    var planBarData = JsonDateParser.GetDateRanges(task.WorktimeJson, task.ActualtimeJson, task.BarStyleJson, task.BarTextJson);
                    // One column per day, with the day offset truncated by the int cast. For
                    // example, with startCol 10 and a range from day 2 to day 5 after minDate,
                    // startIndex is 12 and endIndex is 10 + 5 - 1 = 14. That fills columns 12 to
                    // 14, so the range end is exclusive.
                    int startIndex = startCol + (int)(planBarData.PlanDate[0].Item1 - minDate).TotalDays;
                    int endIndex = startCol + (int)(planBarData.PlanDate[0].Item2 - minDate).TotalDays - 1;
                    // i is the block's top row, which holds the top label. Rows i + 1 and i + 2
                    // carry the plan bars, and row i + 3 carries the actual-work bar.
                    int i = curRow + 1;
                    // A task whose first plan range covers no column is skipped entirely and
                    // leaves curRow unchanged.
                    if (endIndex >= startIndex) {
                        if (planBarData.Location != null) {
                            if (planBarData.Location == "top") {
                                worksheet.Cells[i, startIndex].Value2 = planBarData.locationText;
                                // The top label cell is merged from the bar start to the chart's
                                // last column, so long text has room to the right.
                                worksheet.Range[worksheet.Cells[i, startIndex], worksheet.Cells[i, startCol + totalDays]].Merge();

                            } else if (planBarData.Location == "bottom") {
                                // The bottom label goes on row i + 2, the same row as the
                                // odd-numbered plan segments.
                                worksheet.Cells[i + 2, startIndex].Value2 = planBarData.locationText;

                            } else if (planBarData.Location == "left") {
                                // The label's width is measured in the font of cell (2, 1), not
                                // the font of the target cell.
                                string fontName = worksheet.Cells[2, 1].Font.Name;
                                float fontSize = (float)worksheet.Cells[2, 1].Font.Size; 
                                double textWidth = GetStringWidthInExcelUnits(planBarData.locationText, fontName, fontSize, 72f);
                                int cellsNeeded = GetCellsNeeded(textWidth, daysPerColumn); 
                                
                                // Shifting left by the returned cell count places the label on the
                                // bar row ahead of the bar's first column.
                                worksheet.Cells[i + 1, startIndex - cellsNeeded].Value2 = planBarData.locationText;
                            }
                            else if (planBarData.Location == "right") {
                                // The right label starts in the first column after the first plan
                                // range.
                                worksheet.Cells[i + 1, endIndex + 1].Value2 = planBarData.locationText;
                            }
                        }
                        // The two indexes are zero-based positions in BaseData, hence the + 1.
                        // Only the start index is tested, so both columns are assumed present
                        // together.
                        if (StartTimeColIndex > -1) {
                            worksheet.Range[worksheet.Cells[i, StartTimeColIndex + 1], worksheet.Cells[i + 2, StartTimeColIndex + 1]].Merge();
                            worksheet.Range[worksheet.Cells[i, StartTimeColIndex + 1], worksheet.Cells[i + 2, StartTimeColIndex + 1]].Value2 = planBarData.PlanDate[0].Item1.ToString("yyyy-MM-dd");
                            worksheet.Range[worksheet.Cells[i, StartTimeColIndex + 1], worksheet.Cells[i + 2, StartTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                            worksheet.Range[worksheet.Cells[i, EndTimeColIndex + 1], worksheet.Cells[i + 2, EndTimeColIndex + 1]].Merge();
                            // The start date comes from the first plan range and the end date from
                            // the last. One day is subtracted from the end because range ends are
                            // exclusive, matching the column calculation above.
                            worksheet.Range[worksheet.Cells[i, EndTimeColIndex + 1], worksheet.Cells[i + 2, EndTimeColIndex + 1]].Value2 = planBarData.PlanDate[planBarData.PlanDate.Count - 1].Item2.AddDays(-1).ToString("yyyy-MM-dd");
                            worksheet.Range[worksheet.Cells[i, EndTimeColIndex + 1], worksheet.Cells[i + 2, EndTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        }
                        // Segments alternate rows: even j goes on row i + 1 and odd j on row i +
                        // 2. Each one is recomputed with the same exclusive-end column arithmetic.
                        for (int j = 0; j < planBarData.Count; j++) {
                            if (j % 2 == 0) {
                                startIndex = startCol + (int)(planBarData.PlanDate[j].Item1 - minDate).TotalDays;
                                endIndex = startCol + (int)(planBarData.PlanDate[j].Item2 - minDate).TotalDays - 1;
                                Excel.Range cells = worksheet.Range[worksheet.Cells[i + 1, startIndex], worksheet.Cells[i + 1, endIndex]];
                                cells.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Interior.Color = planBarData.BarColors[j];
                                // Even segments use the stored pattern value as is, while odd
                                // segments pass theirs through ConvertBarStyle.
                                cells.Interior.Pattern = planBarData.BarStyles[j];
                            }
                            else {
                                startIndex = startCol + (int)(planBarData.PlanDate[j].Item1 - minDate).TotalDays;
                                endIndex = startCol + (int)(planBarData.PlanDate[j].Item2 - minDate).TotalDays - 1;
                                Excel.Range cells = worksheet.Range[worksheet.Cells[i + 2, startIndex], worksheet.Cells[i + 2, endIndex]];
                                cells.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Interior.Color = planBarData.BarColors[j];
                                cells.Interior.Pattern = ConvertBarStyle(planBarData.BarStyles[j]);
                            }
                            // Actual ranges are read with the same index j as plan segments.
                            // ActualDate must therefore hold at least planBarData.Count entries
                            // whenever this flag is "1".
                            if (planBarData.ShowActualWork == "1") {
                                int actualStartIndex = startCol + (int)(planBarData.ActualDate[j].Item1 - minDate).TotalDays;
                                int actualEndIndex = startCol + (int)(planBarData.ActualDate[j].Item2 - minDate).TotalDays - 1;
                                // An empty actual range still reserves rows i + 3 to i + 4 and
                                // merges the date cells there, but writes no dates.
                                if (actualStartIndex <= actualEndIndex) {
                                    Excel.Range cells = worksheet.Range[worksheet.Cells[i + 3, actualStartIndex], worksheet.Cells[i + 3, actualEndIndex]];
                                    cells.Interior.Pattern = Excel.XlPattern.xlPatternCrissCross;
                                    cells.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                                    cells.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                                    cells.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                                    cells.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                                    // The block is extended to i + 4, one row below the
                                    // actual-work bar.
                                    curRow = i + 4;
                                    if (StartTimeColIndex > -1) {
                                        worksheet.Range[worksheet.Cells[i + 3, StartTimeColIndex + 1], worksheet.Cells[i + 4, StartTimeColIndex + 1]].Merge();
                                        // These date cells show the actual range's dates, again
                                        // with one day taken off the exclusive end.
                                        worksheet.Range[worksheet.Cells[i + 3, StartTimeColIndex + 1], worksheet.Cells[i + 4, StartTimeColIndex + 1]].Value2 = planBarData.ActualDate[j].Item1.ToString("yyyy-MM-dd");
                                        worksheet.Range[worksheet.Cells[i + 3, StartTimeColIndex + 1], worksheet.Cells[i + 4, StartTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                                        worksheet.Range[worksheet.Cells[i + 3, EndTimeColIndex + 1], worksheet.Cells[i + 4, EndTimeColIndex + 1]].Merge();
                                        worksheet.Range[worksheet.Cells[i + 3, EndTimeColIndex + 1], worksheet.Cells[i + 4, EndTimeColIndex + 1]].Value2 = planBarData.ActualDate[j].Item2.AddDays(-1).ToString("yyyy-MM-dd");
                                        worksheet.Range[worksheet.Cells[i + 3, EndTimeColIndex + 1], worksheet.Cells[i + 4, EndTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                                    }
                                    
                                }
                                else {
                                    curRow = i + 4;
                                    if (StartTimeColIndex > -1) {
                                        worksheet.Range[worksheet.Cells[i + 3, StartTimeColIndex + 1], worksheet.Cells[i + 4, StartTimeColIndex + 1]].Merge();
                                        worksheet.Range[worksheet.Cells[i + 3, StartTimeColIndex + 1], worksheet.Cells[i + 4, StartTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                                        worksheet.Range[worksheet.Cells[i + 3, EndTimeColIndex + 1], worksheet.Cells[i + 4, EndTimeColIndex + 1]].Merge();
                                        worksheet.Range[worksheet.Cells[i + 3, EndTimeColIndex + 1], worksheet.Cells[i + 4, EndTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                                    }
                                }
                            }
                            // This guarantees the block reaches at least the lower plan row, even
                            // when no actual work is shown.
                            curRow = Math.Max(curRow, i + 2);
                        }
                        // Each BaseData value except the two date columns is written into a cell
                        // merged from the block's top row down to curRow. Because of this, curRow
                        // must be final before this loop runs.
                        for (int col = 0; col < task.BaseData.Count; col++) {
                            if (col != StartTimeColIndex && col != EndTimeColIndex) {
                                var cells = worksheet.Range[worksheet.Cells[i, col + 1], worksheet.Cells[curRow, col + 1]];
                                cells.Merge();
                                cells.Value2 = task.BaseData[col];
                                cells.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                            }
                        }
                        // These lines draw a bottom edge under the task's block across the chart
                        // and a right edge on the chart's last column.
                        worksheet.Range[worksheet.Cells[i, startCol], worksheet.Cells[curRow, startCol + totalDays]].Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                        worksheet.Range[worksheet.Cells[i, startCol], worksheet.Cells[curRow, startCol + totalDays]].Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                    }
                }
            }
            catch (Exception ex) {
                // The try wraps the whole task loop, so the first exception stops all remaining
                // tasks. curRow stays at the last value it reached.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        } 
    }
}
