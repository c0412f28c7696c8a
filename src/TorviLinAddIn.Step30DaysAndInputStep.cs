/*
 * Ribbon click handlers that redraw a Gantt chart on the active worksheet, either with a fixed
 * step of 30 or with a step the user types in. Both handlers run the same sequence on class
 * fields: clear the chart area, write the work names, optionally turn DescriptionList into a
 * string, draw the chart, write the header, then set row 3's height and add borders. Excel alerts
 * are off while this runs.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System;

namespace ExcelPlanAddIn
{
	public partial class TorviLinAddIn : RibbonBase
	{
		public TorviLinAddIn()
			: base(Globals.Factory.GetRibbonFactory())
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			// Components are disposed only when disposing is true, that is, when managed resources
			// are being released.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void _30days_Click(object sender, RibbonControlEventArgs e)
		{
			Microsoft.Office.Interop.Excel.Application myApp = Globals.ThisAddIn.Application;
			// Alerts stay off for the whole redraw and are switched back on as the last step.
			myApp.DisplayAlerts = false;
			Worksheet ws = workbook.ActiveSheet;
			ClearGanttArea(ws);
			DrawWorkName(ws, GanttWorkName);
			string description = null;
			// When DescriptionList is null, description stays null and is passed to DrawGanttChart
			// as null.
			if (DescriptionList != null)
			{
				description = JsonDateParser.ParseStringJson(DescriptionList);
			}
			// GanttWorkName.Count + 1 is also the last column used below for row height and header
			// borders; 30 is the fixed step.
			DrawGanttChart(ws, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, description, 30, barStyle);

			// Drops the last 22 characters of workbookName; a 30-character name gives its first 8.
			// Names shorter than 22 characters make Substring throw.
			string projectName = workbookName.Substring(0, workbookName.Length - 22);
			DrawHeader(ws, projectName);
			//设置行高
			ws.Range[ws.Cells[3, 1], ws.Cells[3, GanttWorkName.Count + 1]].RowHeight = 12;
			//边框
			Range range = ws.Range[ws.Cells[2, 1], ws.Cells[3, GanttWorkName.Count + 1]];
			range.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

			// Only the outer edges of the used range get borders, not the inner grid.
			Range range1 = ws.UsedRange;
			range1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;  //上边边框 
			range1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous; //下边边框 
			range1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous; //左边边框 
			range1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous; //右边边框
			myApp.DisplayAlerts = true;
		}

		/// <summary>
		/// 输入步长回调函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Inputstep_Click(object sender, RibbonControlEventArgs e)
		{
			Microsoft.Office.Interop.Excel.Application myApp = Globals.ThisAddIn.Application;
			// Type 1 makes Excel accept only numbers. Cancel returns the boolean false, which the
			// next check catches.
			var input = myApp.Application.InputBox("请输入整数步长，小数会四舍五入！", "自定义步长", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 1);
			if (input is bool)
			{
				return;
			}
			// Math.Round rounds halves to even by default: 2.5 gives 2 and 3.5 gives 4.
			int num = (int)Math.Round((double)input);

			myApp.DisplayAlerts = false;
			Worksheet ws = workbook.ActiveSheet;
			ClearGanttArea(ws);
			DrawWorkName(ws, GanttWorkName);
			string description = null;
			if (DescriptionList != null)
			{
				description = JsonDateParser.ParseStringJson(DescriptionList);
			}
			DrawGanttChart(ws, TaskList, RestdayList, InfoSheet, GanttWorkName.Count + 1, description, num, barStyle);

			string projectName = workbookName.Substring(0, workbookName.Length - 22);
			DrawHeader(ws, projectName);
			//设置行高
			ws.Range[ws.Cells[3, 1], ws.Cells[3, GanttWorkName.Count + 1]].RowHeight = 12;
			//边框
			Range range = ws.Range[ws.Cells[2, 1], ws.Cells[3, GanttWorkName.Count + 1]];
			range.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;

			Range range1 = ws.UsedRange;
			range1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;  //上边边框 
			range1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous; //下边边框 
			range1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous; //左边边框 
			range1.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous; //右边边框
			myApp.DisplayAlerts = true;
		}
	}
}
