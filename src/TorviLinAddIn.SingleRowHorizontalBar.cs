/*
 * Draws one worksheet row per task, with the base values in the leftmost columns and filled bar
 * segments on a timeline of one column per day starting at startCol. Bar dates, colors and
 * patterns come from parsing each task's JSON fields. curRow is passed by reference so the caller
 * continues below the last drawn row.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelPlanAddIn
{
	public partial class TorviLinAddIn : RibbonBase
	{
		private void DrawSingleRowHorizontalBar(Worksheet worksheet, int startCol, DateTime minDate, DateTime maxDate, List<Task> tasks, ref int curRow)
		{
			try
			{
				// Timeline width in days, used to extend the closing borders from startCol to
				// startCol plus this value.
				double totalDays = (maxDate - minDate).TotalDays;
				for (int i = 0; i < tasks.Count; i++)
				{
					Task task = tasks[i];
					PlanBarData info = JsonDateParser.GetDateRanges(task.WorktimeJson, task.ActualtimeJson, task.BarStyleJson, task.BarTextJson);
					for (int j = 0; j < task.BaseData.Count; j++)
					{
						worksheet.Range[worksheet.Cells[curRow + 1, j + 1], worksheet.Cells[curRow + 1, j + 1]].Merge();
						worksheet.Range[worksheet.Cells[curRow + 1, j + 1], worksheet.Cells[curRow + 1, j + 1]].Value2 = task.BaseData[j];
						worksheet.Range[worksheet.Cells[curRow + 1, j + 1], worksheet.Cells[curRow + 1, j + 1]].Borders.LineStyle = XlLineStyle.xlContinuous;
					}
					// Segment index j picks matching entries from PlanDate, BarColors and
					// BarStyles.
					for (int j = 0; j < info.Count; j++)
					{
						int startIndex = startCol + (int)(info.PlanDate[j].Item1 - minDate).TotalDays;
						// The end date is exclusive: with startCol 10, a segment from 2 to 5 days
						// after minDate covers columns 12 to 14.
						int endIndex = startCol + (int)(info.PlanDate[j].Item2 - minDate).TotalDays - 1;
						Microsoft.Office.Interop.Excel.Range range = worksheet.Range[worksheet.Cells[curRow + 1, startIndex], worksheet.Cells[curRow + 1, endIndex]];
						range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
						range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
						range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
						range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
						range.Interior.Color = info.BarColors[j];
						range.Interior.Pattern = info.BarStyles[j];
					}
					worksheet.Range[worksheet.Cells[curRow + 1, startCol], worksheet.Cells[curRow + 1, startCol + totalDays]].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
					worksheet.Range[worksheet.Cells[curRow + 1, startCol], worksheet.Cells[curRow + 1, startCol + totalDays]].Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
					worksheet.Range[worksheet.Cells[curRow + 1, startCol], worksheet.Cells[curRow + 1, startCol + totalDays]].RowHeight = 12;
					// curRow advances only after a task's row is fully drawn, so after an
					// exception it still marks the last finished row.
					curRow++;
				}
			}
			catch (Exception ex)
			{
				// Any failure stops the remaining tasks, and rows already written stay on the
				// sheet.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
	}
}
