using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// The add-in keeps its state in static fields, as one add-in in one Excel does: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExcelPlanAddIn.Tests
{
    /// <summary>Excel's part: one application with the add-in loaded through ThisAddIn, as VSTO loads it.</summary>
    internal static class Host
    {
        public const string Sample = "OfficeBuilding24-03-01-09-30-00.xlsx";

        /// <summary>
        /// Excel starts on first use of Host and is shared by every test in the run, so each test
        /// opens its own workbook instead of restarting Excel.
        /// </summary>
        private static readonly Excel.Application Application = Start();

        public static TorviLinAddIn Ribbon => Globals.Ribbons.TorviLinAddIn;

        private static Excel.Application Start()
        {
            Excel.Application application = new Excel.Application();
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(Excel.Application), application);
            // The ribbons that Start returns are loaded here, before any test clicks them.
            foreach (RibbonBase ribbon in new ThisAddIn(new ApplicationFactory(), services).Start())
            {
                ribbon.PerformLoad();
            }
            return application;
        }

        /// <summary>Opens a copy of the sample workbook under that name.</summary>
        public static void Open(string name = Sample)
        {
            // A fresh folder per call lets every copy take the requested name without File.Copy
            // failing on an earlier copy.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The sample comes from the test output folder. Only copies are opened, so the sample
            // itself never changes.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Sample), Path.Combine(folder, name));
            Application.Workbooks.Open(Path.Combine(folder, name));
        }

        /// <summary>Saves the active workbook and reads its sheet back.</summary>
        public static IXLWorksheet Saved()
        {
            // A new file on every call, so two saves in one test are read back separately.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            Application.ActiveWorkbook.SaveAs(path);
            return new XLWorkbook(path).Worksheet(1);
        }

        /// <summary>The column of the cell in that row that holds the text, or 0.</summary>
        public static int ColumnOf(this IXLWorksheet sheet, int row, string text)
        {
            // FirstOrDefault gives 0 when nothing matches. Column numbers start at 1, so 0 is
            // never a real column.
            return sheet.Row(row).CellsUsed().Where(cell => cell.GetString() == text).Select(cell => cell.Address.ColumnNumber).FirstOrDefault();
        }

        public static bool IsMerged(this IXLWorksheet sheet, string address)
        {
            // The whole merged range must match as written: "F3:I3" is false when F3:J3 is merged.
            return sheet.MergedRanges.Any(range => range.RangeAddress.ToString() == address);
        }
    }
}
