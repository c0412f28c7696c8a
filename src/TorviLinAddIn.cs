/*
 * Ribbon code for a Gantt-chart add-in: each button click empties the collections and column
 * indexes the partial class shares, reads the sheet's data again, then draws the chart in
 * multi-row style.
 */
using Microsoft.Office.Tools.Ribbon;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn
    {
        /// <summary>
        /// lines style enum.
        /// </summary>
        public enum BarLineStyle
        {
            /// <summary>
            /// 一行显示
            /// </summary>
            SingleRow,
            /// <summary>
            /// 多行显示
            /// </summary>
            MultipleRow,
        }

        private void TorviLinAddIn_Load(object sender, RibbonUIEventArgs e)
        {

        }

        /// <summary>
        /// 读取当前sheet表数据并绘制横道图
        /// </summary>
        private void button1_Click(object sender, RibbonControlEventArgs e)
        {
            // Emptying these collections first keeps a repeated click from adding to the data of
            // an earlier read.
            TaskList.Clear();
            RestdayList.Clear();
            DescriptionList.Clear();
            InfoSheet.Clear();
            GanttWorkName.Clear();
            // Both column indexes are reset to -1 before the read.
            StartTimeColIndex = -1;
            EndTimeColIndex = -1;
            ReadDataFromSheet();
            // Drawing runs only after the read, so it uses data from this click.
            DrawMultipleRowGanttChart();
        }
    }
}
