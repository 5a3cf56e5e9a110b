/*
 * Keeps a set of forms visible only while a window of one given workbook is active in the
 * spreadsheet application. The constructor hooks the application's window activation events, and
 * ShowForm registers a form and first shows it owned by the application window. Activating a
 * window of that workbook shows every tracked form not yet disposed. Deactivating it, or
 * activating another workbook's window, hides them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public class FormManager
    {
        private readonly Excel.Application app;
        private readonly Excel.Workbook workbookA;
        /// <summary>
        /// ShowForm adds each form only once; disposed forms stay in the list and are skipped by
        /// the event handlers.
        /// </summary>
        private readonly List<Form> trackedForms = new List<Form>();

        public FormManager(Excel.Application app, Excel.Workbook workbookA)
        {
            this.app = app;
            this.workbookA = workbookA;
            app.WindowActivate += App_WindowActivate;
            app.WindowDeactivate += App_WindowDeactivate;
        }

        public void ShowForm(Form form)
        {
            if (!trackedForms.Contains(form))
            {
                trackedForms.Add(form);
            }

            if (!form.IsDisposed && !form.Visible)
            {
                // Owning the form by the spreadsheet application's window handle keeps it above
                // that window; later Show calls reuse this owner. A form already shown is left
                // as it is, as Show with an owner refuses a visible form.
                form.Show(new WindowWrapper(new IntPtr(app.Hwnd)));
            }
        }

        private void App_WindowActivate(Excel.Workbook wb, Excel.Window wn)
        {
            // The workbook is matched by comparing the event argument by reference with the
            // workbook given at construction.
            if (wb == workbookA)
            {
                foreach (Form form in trackedForms)
                {
                    if (!form.IsDisposed)
                    {
                        form.Show();
                    }
                }
            }
            else
            {
                foreach (Form form in trackedForms)
                {
                    if (!form.IsDisposed)
                    {
                        form.Hide();
                    }
                }
            }
        }

        private void App_WindowDeactivate(Excel.Workbook wb, Excel.Window wn)
        {
            // Only this workbook's windows trigger hiding here; activation of any other workbook's
            // window hides the forms in App_WindowActivate instead.
            if (wb == workbookA)
            {
                foreach (Form form in trackedForms)
                {
                    if (!form.IsDisposed)
                    {
                        form.Hide();
                    }
                }
            }
        }
    }
}
