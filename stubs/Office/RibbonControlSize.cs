// Stand-in for Microsoft.Office.Core.RibbonControlSize of Office's "office" assembly: the one
// member of Microsoft.Office.Core that the add-in uses.
namespace Microsoft.Office.Core
{
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1
    }
}
