using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace ExcelPlanAddIn {
    public partial class TorviLinAddIn : Microsoft.Office.Tools.Ribbon.RibbonBase {
        private void DrawHorizontalBar(Excel.Worksheet worksheet, int startCol, DateTime minDate, DateTime maxDate, List<Task> tasks, ref int curRow, double daysPerColumn) {
            try {
                double totalDays = (maxDate - minDate).TotalDays;
                for (var taskIndex = 0; taskIndex < tasks.Count; taskIndex++) {
                    var task = tasks[taskIndex];
                    var oo = JsonDateParser.GetDateRanges(task.WorktimeJson, task.ActualtimeJson, task.BarStyleJson, task.BarTextJson);
                    int startDate = startCol + (int)(oo.PlanDate[0].Item1 - minDate).TotalDays;
                    int endDate = startCol + (int)(oo.PlanDate[0].Item2 - minDate).TotalDays - 1;
                    int i = curRow + 1;
                    if (endDate >= startDate) {
                        if (oo.Location != null) {
                            if (oo.Location == "top") {
                                worksheet.Cells[i, startDate].Value2 = oo.locationText;
                                worksheet.Range[worksheet.Cells[i, startDate], worksheet.Cells[i, startCol + totalDays]].Merge();

                            } else if (oo.Location == "bottom") {
                                worksheet.Cells[i + 2, startDate].Value2 = oo.locationText;

                            } else if (oo.Location == "left") {
                                string fontName = worksheet.Cells[2, 1].Font.Name;
                                float fontSize = (float)worksheet.Cells[2, 1].Font.Size; 
                                double textWidth = GetStringWidthInExcelUnits(oo.locationText, fontName, fontSize, 72f);
                                int cellsNeeded = GetCellsNeeded(textWidth, daysPerColumn); 
                                
                                worksheet.Cells[i + 1, startDate - cellsNeeded].Value2 = oo.locationText;
                            }
                            else if (oo.Location == "right") {
                                worksheet.Cells[i + 1, endDate + 1].Value2 = oo.locationText;
                            }
                        }
                        if (StartTimeColIndex > -1) {
                            worksheet.Range[worksheet.Cells[i, StartTimeColIndex + 1], worksheet.Cells[i + 2, StartTimeColIndex + 1]].Merge();
                            worksheet.Range[worksheet.Cells[i, StartTimeColIndex + 1], worksheet.Cells[i + 2, StartTimeColIndex + 1]].Value2 = oo.PlanDate[0].Item1.ToString("yyyy-MM-dd");
                            worksheet.Range[worksheet.Cells[i, StartTimeColIndex + 1], worksheet.Cells[i + 2, StartTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                            worksheet.Range[worksheet.Cells[i, EndTimeColIndex + 1], worksheet.Cells[i + 2, EndTimeColIndex + 1]].Merge();
                            worksheet.Range[worksheet.Cells[i, EndTimeColIndex + 1], worksheet.Cells[i + 2, EndTimeColIndex + 1]].Value2 = oo.PlanDate[oo.PlanDate.Count - 1].Item2.AddDays(-1).ToString("yyyy-MM-dd");
                            worksheet.Range[worksheet.Cells[i, EndTimeColIndex + 1], worksheet.Cells[i + 2, EndTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                        }
                        for (int j = 0; j < oo.Count; j++) {
                            if (j % 2 == 0) {
                                startDate = startCol + (int)(oo.PlanDate[j].Item1 - minDate).TotalDays;
                                endDate = startCol + (int)(oo.PlanDate[j].Item2 - minDate).TotalDays - 1;
                                Excel.Range cells = worksheet.Range[worksheet.Cells[i + 1, startDate], worksheet.Cells[i + 1, endDate]];
                                cells.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Interior.Color = oo.BarCLs[j];
                                cells.Interior.Pattern = oo.BarStyles[j];
                            }
                            else {
                                startDate = startCol + (int)(oo.PlanDate[j].Item1 - minDate).TotalDays;
                                endDate = startCol + (int)(oo.PlanDate[j].Item2 - minDate).TotalDays - 1;
                                Excel.Range cells = worksheet.Range[worksheet.Cells[i + 2, startDate], worksheet.Cells[i + 2, endDate]];
                                cells.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                                cells.Interior.Color = oo.BarCLs[j];
                                cells.Interior.Pattern = ConvertBarStyle(oo.BarStyles[j]);
                            }
                            if (oo.ShowActualWork == "1") {
                                int startDate2 = startCol + (int)(oo.ActualDate[j].Item1 - minDate).TotalDays;
                                int endDate2 = startCol + (int)(oo.ActualDate[j].Item2 - minDate).TotalDays - 1;
                                if (startDate2 <= endDate2) {
                                    Excel.Range cells = worksheet.Range[worksheet.Cells[i + 3, startDate2], worksheet.Cells[i + 3, endDate2]];
                                    cells.Interior.Pattern = Excel.XlPattern.xlPatternCrissCross;
                                    cells.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                                    cells.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                                    cells.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                                    cells.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                                    curRow = i + 4;
                                    if (StartTimeColIndex > -1) {
                                        worksheet.Range[worksheet.Cells[i + 3, StartTimeColIndex + 1], worksheet.Cells[i + 4, StartTimeColIndex + 1]].Merge();
                                        worksheet.Range[worksheet.Cells[i + 3, StartTimeColIndex + 1], worksheet.Cells[i + 4, StartTimeColIndex + 1]].Value2 = oo.ActualDate[j].Item1.ToString("yyyy-MM-dd");
                                        worksheet.Range[worksheet.Cells[i + 3, StartTimeColIndex + 1], worksheet.Cells[i + 4, StartTimeColIndex + 1]].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                                        worksheet.Range[worksheet.Cells[i + 3, EndTimeColIndex + 1], worksheet.Cells[i + 4, EndTimeColIndex + 1]].Merge();
                                        worksheet.Range[worksheet.Cells[i + 3, EndTimeColIndex + 1], worksheet.Cells[i + 4, EndTimeColIndex + 1]].Value2 = oo.ActualDate[j].Item2.AddDays(-1).ToString("yyyy-MM-dd");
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
                            curRow = Math.Max(curRow, i + 2);
                        }
                        for (int i2 = 0; i2 < task.BaseData.Count; i2++) {
                            if (i2 != StartTimeColIndex && i2 != EndTimeColIndex) {
                                var cells = worksheet.Range[worksheet.Cells[i, i2 + 1], worksheet.Cells[curRow, i2 + 1]];
                                cells.Merge();
                                cells.Value2 = task.BaseData[i2];
                                cells.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                            }
                        }
                        worksheet.Range[worksheet.Cells[i, startCol], worksheet.Cells[curRow, startCol + totalDays]].Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                        worksheet.Range[worksheet.Cells[i, startCol], worksheet.Cells[curRow, startCol + totalDays]].Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                    }
                }
            }
            catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        } 
    }
}
