/*
 * Writes a block of captions and an optional description below a plan area on an Excel sheet. Each
 * caption carries a "row-col" position. Captions are measured with the font of cell (2,1), and
 * each caption column is sized to its widest entry. The columns are then right-aligned to end at
 * column startCol + totaldays, and the description is merged over the columns to their left. If a
 * caption cannot be sized, or no column is left for the description, captions go into single
 * unmerged cells and the description fills the space to their right.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using System.Drawing;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {


        /**
         * 绘制标注：多行，各行之间不竖线连接
         * 先计算「描述」区域列数，然后计算每行所占用的Excel列数，从后往前绘制
         * 
         */
        private void DrawCaptionExplanation(Excel.Worksheet worksheet, int startCol, double totaldays,
            List<(string position, string text)> InfoSheets, int startRow, string describe, double daysPerColumn)
        {
           
            // Any failure, such as a position that is not two integers joined by a hyphen, is
            // shown in a message box; cells written before it stay written.
            try
            {
                // Largest caption row number; the description is merged over this many rows
                // starting at startRow + 1.
                int describeRowsCount = 1;

                // First column of the caption block; the description covers columns 1 to maxPart -
                // 1.
                int maxPart = 1;

                // Cleared when a caption cannot be sized or the block leaves no column for the
                // description, which selects the unmerged layout below.
                bool fitsInRow = true;

                #region 重新计算maxPart，每行（每条记录）之间不是竖线连接的
                /**
                 * 先计算「描述」区域列数，然后计算每行所占用的Excel列数，从后往前绘制
                 */

                if (InfoSheets.Count > 0)
                {
                    // Column widths indexed by col - 1. An entry is appended whenever the count is
                    // below col, so caption columns must first appear in the order 1, 2, 3... for
                    // the index to line up.
                    List<int> eachCellsNeeded = new List<int>();

                    // Captions are measured with the font of cell (2,1), and widths are converted
                    // using that cell's column width.
                    string fontName = worksheet.Cells[2, 1].Font.Name;
                    float fontSize = (float)worksheet.Cells[2, 1].Font.Size;
                    double columnWidth = worksheet.Cells[2, 1].ColumnWidth;

                    //计算每个标注一共占用了多少列
                    for (int index = 0; index < InfoSheets.Count; index++)
                    {
                        string text = InfoSheets[index].text;
                        // Line breaks are dropped for measuring and for the merged layout; the
                        // unmerged fallback writes the text unchanged.
                        text = text.Replace("\r\n", "");

                        string[] items = InfoSheets[index].position.Split('-');
    
                        int row = int.Parse(items[0]);
                        int col = int.Parse(items[1]);

                        //该标注的宽度，因为考虑到字体及字号，一行可能会是多个Excel列
                        //在保证填1列后还是小于一行，就这么考虑了
                        double stringWidthInExcelUnits = GetStringWidthInExcelUnits(text, fontName,
                            fontSize, 72f);

                        // A result of -1 from GetCellsNeeded ends the sizing loop and selects the
                        // unmerged layout.
                        int cellsNeeded = GetCellsNeeded(stringWidthInExcelUnits, totaldays, startCol, columnWidth, daysPerColumn);

                      
                        if (cellsNeeded == -1)//除不完
                        {
                            fitsInRow = false;
                            break;
                        }

                        //尽可能多的扩展列宽，尽量避免多行时候列数少的情况
                        if (eachCellsNeeded.Count >= col)
                        {
                            // Keeping the maximum gives every caption in a column the width of the
                            // widest one, so merged cells line up across rows.
                            eachCellsNeeded[col - 1] = Math.Max(cellsNeeded, eachCellsNeeded[col - 1]);
                        }
                        else
                        {
                            eachCellsNeeded.Add(cellsNeeded);
                        }

                        describeRowsCount = Math.Max(describeRowsCount, row);
                    }

                    if (fitsInRow)
                    {
                        int totalCellsNeeded = 0;
                        for (int index = 0; index < eachCellsNeeded.Count; index++)
                        {
                            totalCellsNeeded += eachCellsNeeded[index];
                        }
                        // The block ends at column startCol + totaldays. For example, startCol 3,
                        // totaldays 20 and widths [4, 6] give maxPart = 3 + 20 - 10 + 1 = 14, so
                        // caption column 1 spans 14–17 and column 2 spans 18–23.
                        maxPart = (int)(startCol + totaldays - totalCellsNeeded + 1);

                        //提前检测是否会越界
                        if (maxPart < 2)
                        {
                            // Below 2, no column 1 is left for the description.
                            fitsInRow = false;
                        }
                    }

                    if (fitsInRow)
                    {
                        for (int index = 0; index < InfoSheets.Count; index++)
                        {
                            string text = InfoSheets[index].text;
                            text = text.Replace("\r\n", "");

                            string[] items = InfoSheets[index].position.Split('-');

                            int row = int.Parse(items[0]);
                            int col = int.Parse(items[1]);

                            //该标注除前面部分标记外一行的列数，与上面设置宽度时候一致
                            int cellsNeeded = 0;
                            for (int j = 0; j < col - 1; j++)
                            {
                                cellsNeeded += eachCellsNeeded[j];
                            }
                            // Offset by the summed widths of the caption columns to the left, the
                            // same widths used for maxPart.
                            int colIndex = maxPart + cellsNeeded;

                            // Rows are counted from startRow, so caption row 1 lands on sheet row
                            // startRow + 1.
                            worksheet.get_Range(worksheet.Cells[startRow + row, colIndex], worksheet.Cells[startRow + row, colIndex + eachCellsNeeded[col - 1] - 1]).Merge();
                            worksheet.get_Range(worksheet.Cells[startRow + row, colIndex], worksheet.Cells[startRow + row, colIndex + eachCellsNeeded[col - 1] - 1]).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                            // Text format keeps Excel from converting caption text that looks like
                            // a number or date.
                            worksheet.Cells[startRow + row, colIndex].NumberFormat = "@";
                            worksheet.Cells[startRow + row, colIndex].Value2 = text;
                        }
                    }
                }


                //最上面一排编码表示描述区域横竖都合并单元格了
                if (fitsInRow)
                {
                    if (describe != null)
                    {
                        //如果没有任何标注，标注字段则会只有一列
                        if (InfoSheets.Count == 0)
                        {
                            // With no captions, the description spans columns 1 to startCol +
                            // totaldays.
                            maxPart = (int)(startCol + totaldays) + 1;
                        }

                        worksheet.get_Range(worksheet.Cells[startRow + 1, 1], worksheet.Cells[startRow + describeRowsCount, maxPart - 1]).Merge();
                        worksheet.Cells[startRow + 1, 1].Value2 = describe;
                        worksheet.get_Range(worksheet.Cells[startRow + 1, 1], worksheet.Cells[startRow + describeRowsCount, maxPart - 1]).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                    }

                    // Skips the fallback, which runs only when the captions did not fit.
                    return;
                }

                #endregion

                //放不下时，标注按记录的位置逐个填写，描述放在标注的右侧
                int lastCol = 0;
                for (int index = 0; index < InfoSheets.Count; index++)
                {
                    string text = InfoSheets[index].text;

                    string[] items = InfoSheets[index].position.Split('-');

                    int row = int.Parse(items[0]);
                    int col = int.Parse(items[1]);

                    // In the fallback, each caption goes into the single cell at its recorded row
                    // and column.
                    worksheet.Cells[startRow + row, col].NumberFormat = "@";
                    worksheet.Cells[startRow + row, col].Value2 = text;

                    lastCol = Math.Max(lastCol, col);
                }

                if (describe != null)
                {
                    // The description runs from the column after the rightmost caption to startCol
                    // + totaldays. describeRowsCount holds the largest row among captions read
                    // before sizing stopped.
                    worksheet.get_Range(worksheet.Cells[startRow + 1, lastCol + 1], worksheet.Cells[startRow + describeRowsCount, startCol + totaldays]).Merge();
                    worksheet.Cells[startRow + 1, lastCol + 1].Value2 = describe;
                    worksheet.get_Range(worksheet.Cells[startRow + 1, lastCol + 1], worksheet.Cells[startRow + describeRowsCount, startCol + totaldays]).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
          

        }






    }


}
