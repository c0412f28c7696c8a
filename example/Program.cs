// Does Excel's part for the add-in: opens a workbook, loads the add-in as VSTO does, presses ribbon controls
// by their labels, then saves the workbook.
// Usage: ExcelPlanExample.exe <workbook.xlsx> <saved.xlsx> [label ...]
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using ExcelPlanAddIn;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelPlanExample
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Two paths are required; labels after them are optional, and with none the workbook
            // is opened, loaded and saved with no control pressed.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ExcelPlanExample.exe <workbook.xlsx> <saved.xlsx> [label ...]");
                return 2;
            }
            Excel.Application application = new Excel.Application();
            application.Workbooks.Open(Path.GetFullPath(args[0]));
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(Excel.Application), application);
            // The add-in reaches Excel through this container; everything Start returns must be a
            // RibbonBase, or Cast throws.
            RibbonBase[] ribbons = new ThisAddIn(new ApplicationFactory(), services).Start().Cast<RibbonBase>().ToArray();
            foreach (RibbonBase ribbon in ribbons)
            {
                ribbon.PerformLoad();
            }
            foreach (string label in args.Skip(2))
            {
                // Buttons are searched directly in groups and one level down in menus, across all
                // ribbons; the first exact label match wins.
                RibbonButton button = ribbons.SelectMany(ribbon => ribbon.Tabs).SelectMany(tab => tab.Groups)
                    .SelectMany(group => group.Items.Concat(group.Items.OfType<RibbonMenu>().SelectMany(menu => menu.Items)))
                    .OfType<RibbonButton>().FirstOrDefault(control => control.Label == label);
                // An unknown label ends the run before saving, so presses made so far are not
                // written.
                if (button == null)
                {
                    Console.Error.WriteLine("no control labelled " + label);
                    return 2;
                }
                // Labels are pressed in command-line order; repeating a label presses its button
                // again.
                button.PerformClick();
            }
            application.ActiveWorkbook.SaveAs(Path.GetFullPath(args[1]));
            return 0;
        }
    }
}
