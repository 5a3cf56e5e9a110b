using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Attaches four workbook and sheet handlers, then starts the UI timer. Shutdown removes
        /// exactly these handlers.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            app = this.Application;
            // NewWorkbook goes through AppEvents_Event: on Application the name is also a member.
            _appEvents = (Excel.AppEvents_Event)app;
            app.WorkbookOpen += Application_WorkbookOpen;
            app.WorkbookActivate += Application_WorkbookActivate;
            _appEvents.NewWorkbook += Application_NewWorkbook;
            app.SheetChange += Application_SheetChange;
            startUiTimer();
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            if (app != null)
            {
                // Each handler is removed from the object it was added to, with NewWorkbook going
                // through _appEvents. Keep this list matched with Startup.
                app.WorkbookOpen -= Application_WorkbookOpen;
                app.WorkbookActivate -= Application_WorkbookActivate;
                _appEvents.NewWorkbook -= Application_NewWorkbook;
                app.SheetChange -= Application_SheetChange;
            }
            _uiTimer?.Stop();
            _ribbonDebounceTimer?.Stop();
        }
    }
}
