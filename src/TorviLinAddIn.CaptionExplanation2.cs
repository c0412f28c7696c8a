/*
 * Lays out a legend of captions on an Excel sheet below startRow, each caption placed by a
 * "row-column" position string. A first pass measures every caption in cells, summing widths per
 * row and keeping the widest per column. If all captions fit, the grid is placed so the widest row
 * ends at column startCol + totaldays, in merged and bordered cells, with an optional merged
 * description to its left. Otherwise each caption is written unmerged at its raw row and column.
 */
namespace ExcelPlanAddIn
{
	public partial class TorviLinAddIn : Microsoft.Office.Tools.Ribbon.RibbonBase
	{
		private void DrawCaptionExplanation2(Microsoft.Office.Interop.Excel.Worksheet worksheet, int startCol, double totaldays, System.Collections.Generic.List<(string position, string caption)> InfoSheets, int startRow, string describe, double daysPerColumn)
		{
			System.Collections.Generic.List<int> columnWidths = new System.Collections.Generic.List<int>();
			System.Collections.Generic.List<int> rowWidths = new System.Collections.Generic.List<int>();
			int rowCount = 0;
			// The font and column width of cell A2 are the measuring reference for every caption.
			string fontName = worksheet.Cells[2, 1].Font.Name;
			float fontSize = (float)worksheet.Cells[2, 1].Font.Size;
			double columnWidth = worksheet.Cells[2, 1].ColumnWidth;
			bool fits = true;
			for (int i = 0; i < InfoSheets.Count; i++)
			{
				string caption = InfoSheets[i].caption;
				// Both numbers are 1-based: "2-3" means legend row 2, legend column 3.
				string[] parts = InfoSheets[i].position.Split('-');
				int row = int.Parse(parts[0]);
				int column = int.Parse(parts[1]);
				double stringWidthInExcelUnits = GetStringWidthInExcelUnits(caption, fontName, fontSize, 72f);
				int cellsNeeded = GetCellsNeeded(stringWidthInExcelUnits, totaldays, startCol, columnWidth, daysPerColumn);
				// GetCellsNeeded returns -1 when a caption cannot be placed, and one such caption
				// sends every caption to the plain layout at the end.
				if (cellsNeeded == -1)
				{
					fits = false;
					break;
				}
				// A row or column number beyond the list's count is appended, so numbers must
				// first appear in ascending order from 1 without gaps.
				if (rowWidths.Count >= row)
				{
					rowWidths[row - 1] += cellsNeeded;
				}
				else
				{
					rowWidths.Add(cellsNeeded);
				}
				if (columnWidths.Count >= column)
				{
					columnWidths[column - 1] = System.Math.Max(cellsNeeded, columnWidths[column - 1]);
				}
				else
				{
					columnWidths.Add(cellsNeeded);
				}
				rowCount = System.Math.Max(rowCount, row);
			}
			if (fits)
			{
				int maxRowWidth = 0;
				for (int k = 0; k < rowWidths.Count; k++)
				{
					maxRowWidth = System.Math.Max(maxRowWidth, rowWidths[k]);
				}
				// Example: startCol 5, totaldays 30 and a widest row of 10 cells give firstColumn
				// 26, so that row spans columns 26 to 35.
				int firstColumn = (int)(startCol + totaldays - maxRowWidth + 1.0);
				if (firstColumn >= 0)
				{
					for (int i = 0; i < InfoSheets.Count; i++)
					{
						string caption = InfoSheets[i].caption;
						string[] parts = InfoSheets[i].position.Split('-');
						int row = int.Parse(parts[0]);
						int column = int.Parse(parts[1]);
						int offset = 0;
						// The offset is the sum of the widths of all legend columns to the left,
						// so captions in the same legend column start at the same sheet column.
						for (int j = 0; j < column - 1; j++)
						{
							offset += columnWidths[j];
						}
						int cellColumn = firstColumn + offset;
						worksheet.Range[worksheet.Cells[startRow + row, cellColumn], worksheet.Cells[startRow + row, cellColumn + columnWidths[column - 1] - 1]].Merge();
						worksheet.Range[worksheet.Cells[startRow + row, cellColumn], worksheet.Cells[startRow + row, cellColumn + columnWidths[column - 1] - 1]].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
						worksheet.Cells[startRow + row, cellColumn].NumberFormat = "@";
						worksheet.Cells[startRow + row, cellColumn].Value2 = caption;
					}
					if (describe != null)
					{
						// The description fills columns 1 to firstColumn - 1 across every legend
						// row.
						worksheet.Range[worksheet.Cells[startRow + 1, 1], worksheet.Cells[startRow + rowCount, firstColumn - 1]].Merge();
						worksheet.Cells[startRow + 1, 1].Value2 = describe;
						worksheet.Range[worksheet.Cells[startRow + 1, 1], worksheet.Cells[startRow + rowCount, firstColumn - 1]].Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
					}
					return;
				}
			}
			// Reached when a caption does not fit or firstColumn is negative.
			for (int i = 0; i < InfoSheets.Count; i++)
			{
				string caption = InfoSheets[i].caption;
				string[] parts = InfoSheets[i].position.Split('-');
				int row = int.Parse(parts[0]);
				int column = int.Parse(parts[1]);
				worksheet.Cells[startRow + row, column].NumberFormat = "@";
				worksheet.Cells[startRow + row, column].Value2 = caption;
			}
		}
	}
}
