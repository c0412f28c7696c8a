/*
 * Hands the host one ribbon extension, a new TorviLinAddIn, whenever ribbons are created.
 */
namespace ExcelPlanAddIn
{
    public partial class ThisAddIn
    {
        protected override Microsoft.Office.Tools.Ribbon.IRibbonExtension[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.IRibbonExtension[] { new TorviLinAddIn() };
        }
    }
}
