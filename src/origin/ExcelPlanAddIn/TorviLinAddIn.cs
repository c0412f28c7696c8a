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
    }
}
