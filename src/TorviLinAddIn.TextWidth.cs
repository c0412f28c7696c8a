using Microsoft.Office.Tools.Ribbon;
using System;
using System.Drawing;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {
        
        /// <summary>
        /// Calculates width of text when rendered in Excel.
        /// </summary>
        /// <param name="text">The string to measure</param>
        /// <param name="fontName">Font name</param>
        /// <param name="fontSize">Desired font size in points</param>
        /// <param name="dpiX">DPI of display (typically 72 or 96)</param>
        /// <returns>Width relative to the font size</returns>
        public double GetStringWidthInExcelUnits(string text, string fontName, float fontSize, float dpiX = 72)
        {
            // The font size is in points. Worked number: 88 pixels measured with dpiX 72 and font
            // size 11 give 88 / 72 * 72 / 11 = 8. MeasureString adds GDI+ padding, so the result
            // exceeds the bare glyph width.
            using (var font = new Font(fontName, fontSize))
            {
                // Create dummy bitmap/graphics for measurement
                using (var bitmap = new Bitmap(1, 1))
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.PageUnit = GraphicsUnit.Pixel;
                    g.PageScale = 1.0f;
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;


                    // Measure the string
                    SizeF size = g.MeasureString(text, font);

                    // Convert to points and divide by the font size
                    double excelWidth = (size.Width / dpiX * 72) / (double)fontSize;
                    return excelWidth;
                }
            }
        }

        private System.DateTime ConvertEndTime(System.DateTime endtime)
        {
            return endtime;
        }


        /// <summary>
        /// Clears the values and formats of every cell on the sheet, not only the chart area.
        /// </summary>
        private void ClearGanttArea(Microsoft.Office.Interop.Excel.Worksheet worksheet)
        {
            worksheet.Cells.Clear();
        }

        /// <summary>
        /// Counts the day cells the text needs, where a day cell is 2 / daysPerColumn units wide.
        /// If the days cannot hold the text, columns of widthInExcel are added one at a time, up to
        /// startCol - 1 of them. A result of -1 means even that is too narrow.
        /// </summary>
        private int GetCellsNeeded(double textWidth, double totaldays, int startCol, double widthInExcel, double daysPerColumn)
        {
            if (textWidth == 0) return 0;

            var dayColumnWidth = 2d / daysPerColumn;
            var availableWidth = totaldays * dayColumnWidth;

            //如果开始列就能容纳文字
            if (availableWidth >= textWidth)
            {
                return (int)Math.Ceiling(textWidth / dayColumnWidth);
            }

            // 文字长度超过开始列,逐列累加宽度直到能容纳文字,否则返回 -1
            for (int col = 1; col < startCol; col++)
            {
                availableWidth += widthInExcel;
                if (availableWidth >= textWidth)
                {
                    // Worked number: 35 days at one per column give 70 units. A text of 107.9 with
                    // widthInExcel 8.43 first fits at col 5, giving 40 columns.
                    return (int)Math.Ceiling(col + totaldays);
                }
            }
            return -1;
        }

        private int GetCellsNeeded(double textWidth, double daysPerColumn)
        {
            if (textWidth == 0) return 0;

            var dayColumnWidth = 2d / daysPerColumn;

            return (int)Math.Ceiling(textWidth / dayColumnWidth);
        }

    }

}
