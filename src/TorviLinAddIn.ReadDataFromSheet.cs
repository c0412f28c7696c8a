/*
 * Reads the active worksheet of the active workbook into the add-in's shared collections,
 * appending to whatever they already hold. A workbook whose name fails the length or format check
 * is skipped silently, while a null name skips the check. The sheet's last used column fixes the
 * layout: columns before columnNum-6 hold base data and column headers, and the next four hold
 * per-task text. The last three columns hold rest days, descriptions and info in the rows below
 * the tasks.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {
        #region 读取sheet表数据
        /// <summary>
        /// 读取excel表格数据
        /// </summary>
        public void ReadDataFromSheet()
        {
            try
            {
                workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                workbookName = workbook.Name;
                if (workbookName != null)
                {
                    // A name shorter than 22 characters returns with nothing read.
                    if (workbookName.Length < 22)
                    {
                        return;
                    }
                    // Skips the final five characters and takes the 17 before them, so a
                    // 22-character name is read from index 0.
                    string mainFileName = workbookName.Substring(workbookName.Length - 22, 17);
                    if (!ValidateFormat(mainFileName))
                    {
                        return;
                    }
                }
                //获取当前活动的sheet
                Worksheet ws = workbook.ActiveSheet;
                if (null == ws)
                {
                    MessageBox.Show("请选择一个包含数据的excel工作表");
                    return;
                }
                // The last cell of the used area gives both the column count and the final row for
                // the trailing lists.
                Range lastUsedCell = ws.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing);
                //最大列和最大行
                int columnNum = lastUsedCell.Column;
                int rowNum = lastUsedCell.Row;
                string endColumn = ColumnNumberToLetter(columnNum-5);

                #region 获取真正最后一行
                // With columnNum 12 this scans column G (7) upward from the sheet bottom, and the
                // last filled row there ends the task rows.
                int lastRow = ws.Cells[ws.Rows.Count, endColumn].End[XlDirection.xlUp].Row;
                #endregion

                //读第一行
                Range rangeFirstLine = ws.Rows[1, Type.Missing] as Range;
                // With columnNum 12 the loop reads columns 1 to 5 as headers.
                for (int i = 1; i < columnNum-6; i++)
                {
                    string str = ReadCellValueSafe(rangeFirstLine.Cells[1, i]);
                    GanttWorkName.Add(str);
                    if (str == "开始时间" || str == "开工时间")
                    {
                        // The index is zero-based so it matches the header's position in
                        // GanttWorkName and in each task's BaseData.
                        StartTimeColIndex = i - 1;
                    }
                    if (str == "结束时间" || str == "完成时间")
                    {
                        EndTimeColIndex = i - 1;
                    }
                }
                for (int iRow = 2; iRow <= lastRow; iRow++)
                {
                    TorviLinAddIn.Task task = new TorviLinAddIn.Task();

                    for (int jCol = 1; jCol < columnNum-6; jCol++)
                    {
                        string item = ReadCellValueSafe(ws.Cells[iRow, jCol]);
                        task.BaseData.Add(item);
                    }

                    Range range = ws.Rows[iRow, Type.Missing] as Range;
                    if (null != range)
                    {
                        //工时
                        task.WorktimeJson = ReadCellValueSafe(range.Cells[1, columnNum-6]);
                        //实际
                        task.ActualtimeJson = ReadCellValueSafe(range.Cells[1, columnNum-5]);

                        // With columnNum 12, columns 6 to 9 hold work time, actual time, bar style
                        // and bar text.
                        task.BarStyleJson = ReadCellValueSafe(range.Cells[1, columnNum-4]);

                        task.BarTextJson = ReadCellValueSafe(range.Cells[1, columnNum-3]);
                        TaskList.Add(task);
                    }
                }

                // Empty cells are skipped, so the three lists can have different lengths.
                for (int i = lastRow + 1; i <= rowNum; i++)
                {
                    if (ws.Cells[i, columnNum-2].Value2!=null)
                    {
                        RestdayList.Add(ws.Cells[i, columnNum-2].Value2.ToString());
                    }
                    if (ws.Cells[i, columnNum-1].Value2 != null)
                    {
                        DescriptionList.Add(ws.Cells[i, columnNum-1].Value2.ToString());
                    }
                    if (ws.Cells[i, columnNum].Value2 != null)
                    {
                        InfoSheet.Add(ws.Cells[i, columnNum].Value2.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions with this HResult go to the caller; any other is shown in a message
                // box and the method returns.
                if (ex.HResult== -2146233088)
                {
                    throw ex;
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        #endregion
    }
}
