// Stand-in for VSTO's Microsoft.Office.Tools.Excel: the factory handed to the Excel add-in, and the
// namespace Microsoft.Office.Tools.Excel.Extensions that a using line names (nothing in it is used).
using System;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory : Factory
    {
        // One ribbon factory per add-in: the ribbons it builds are the ones Globals.Ribbons finds.
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory() => ribbonFactory;

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(object hostItemProvider, IServiceProvider serviceProvider, string primaryCookie, string identifier, object containerComponent)
            => new CustomTaskPaneCollection();

        public SmartTagCollection CreateSmartTagCollection(object hostItemProvider, IServiceProvider serviceProvider, string primaryCookie, string identifier, object containerComponent)
            => new SmartTagCollection();
    }
}

namespace Microsoft.Office.Tools.Excel.Extensions
{
    internal static class NamespaceMarker { }
}
