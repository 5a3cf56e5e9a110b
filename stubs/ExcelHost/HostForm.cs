// ExcelHost: a stand-in for the Excel program, the host of the CALVEVIK add-in (Excel is not on
// these machines). It does Excel's part and no more: it creates Excel's Application (stubs/Excel),
// loads the add-in as Excel and VSTO do (ThisAddIn through its factory and service provider,
// Initialize, the data bindings, FinishInitialization so Startup runs, the ribbon and its Load,
// Shutdown when the window closes), shows the ribbon as the add-in sets it, and the active
// workbook's sheet tabs and active sheet in a grid. It writes no ticket and passes no check:
// without a valid ticket the add-in keeps its ribbon tab hidden.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm());
        }
    }

    class HostForm : Form, IServiceProvider
    {
        readonly Excel.Application app = new Excel.Application();
        readonly Microsoft.Office.Tools.Excel.ApplicationFactory factory = new Microsoft.Office.Tools.Excel.ApplicationFactory();
        readonly TabControl ribbonView = new TabControl { Dock = DockStyle.Top, Height = 136 };
        readonly ToolStrip sheetTabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, VirtualMode = true, RowHeadersVisible = false,
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.CellSelect };
        readonly Timer timer = new Timer { Interval = 500 };
        // What shows each ribbon part: a TabPage for a tab, a GroupBox for a group, a ToolStripItem for a control.
        readonly Dictionary<RibbonComponent, object> views = new Dictionary<RibbonComponent, object>();
        readonly List<RibbonBase> ribbons = new List<RibbonBase>();
        IEntryPoint addIn;
        Excel.Worksheet shown;
        Point? editing;
        bool loading;

        public HostForm()
        {
            Text = "ExcelHost";
            Size = new Size(1380, 860);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            Controls.AddRange(new Control[] { grid, sheetTabs, statusStrip, ribbonView });
            grid.CellValueNeeded += (o, e) => e.Value = e.ColumnIndex == 0 ? (object)(e.RowIndex + 1)
                : editing == new Point(e.ColumnIndex, e.RowIndex) ? shown.Cells[e.RowIndex + 1, e.ColumnIndex].Formula
                : shown.Cells[e.RowIndex + 1, e.ColumnIndex].Text;
            grid.CellBeginEdit += (o, e) => editing = new Point(e.ColumnIndex, e.RowIndex);
            grid.CellEndEdit += (o, e) => editing = null;
            grid.CellValuePushed += (o, e) => Edit(e.RowIndex + 1, e.ColumnIndex, Convert.ToString(e.Value));
            grid.CurrentCellChanged += (o, e) => { if (!loading && grid.CurrentCell != null && grid.CurrentCell.ColumnIndex > 0) shown.Cells[grid.CurrentCell.RowIndex + 1, grid.CurrentCell.ColumnIndex].Select(); };
            timer.Tick += (o, e) => Poll();
            Activated += (o, e) => ShowWorkbook();
        }

        /// <summary>The host's objects that the add-in asks for: Excel's Application.</summary>
        object IServiceProvider.GetService(Type serviceType) => serviceType == typeof(Excel.Application) ? app : null;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            app.Hwnd = (int)Handle;
            addIn = new CALVEVIK.ThisAddIn(factory, this);
            addIn.Initialize();
            addIn.InitializeDataBindings();
            // As VSTO does, the ribbons are the add-in's RibbonBase classes, built before Startup.
            foreach (var t in typeof(CALVEVIK.ThisAddIn).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(RibbonBase))))
                ribbons.Add((RibbonBase)(t.GetConstructor(new[] { typeof(RibbonFactory) }) != null
                    ? Activator.CreateInstance(t, factory.GetRibbonFactory()) : Activator.CreateInstance(t)));
            addIn.FinishInitialization();
            foreach (var ribbon in ribbons)
                foreach (RibbonTab tab in ribbon.Tabs) BuildTab(tab);
            foreach (var ribbon in ribbons) ribbon.PerformLoad();
            Poll();
            timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timer.Stop();
            addIn.OnShutdown();
            base.OnFormClosed(e);
        }

        void BuildTab(RibbonTab tab)
        {
            var page = new TabPage();
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
            page.Controls.Add(flow);
            views[tab] = page;
            foreach (RibbonGroup group in tab.Groups)
            {
                // A group's controls flow in up to three rows, as small controls stack in Excel's ribbon.
                var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, LayoutStyle = ToolStripLayoutStyle.Flow };
                foreach (RibbonControl c in group.Items) strip.Items.Add(ItemFor(c, false));
                var box = new GroupBox { Width = Math.Min(strip.PreferredSize.Width, strip.PreferredSize.Width / 3 + 100) + 12, Height = 104 };
                box.Controls.Add(strip);
                flow.Controls.Add(box);
                views[group] = box;
            }
        }

        ToolStripItem ItemFor(RibbonControl c, bool inMenu)
        {
            ToolStripItem item;
            if (c is RibbonSeparator) item = new ToolStripSeparator();
            else if (c is RibbonMenu menu)
            {
                var d = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
                foreach (RibbonControl sub in menu.Items) d.DropDownItems.Add(ItemFor(sub, true));
                item = d;
            }
            else item = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            item.Text = c.Label;
            if (c is RibbonButton button) item.Click += (o, e) => { button.PerformClick(); ShowWorkbook(); };
            views[c] = item;
            return item;
        }

        /// <summary>Follows what the add-in changes: the ribbon's labels, Visible and Enabled, the
        /// active workbook and sheet, and the status bar.</summary>
        void Poll()
        {
            var pages = new List<TabPage>();
            foreach (var v in views)
            {
                if (v.Value is TabPage page) { page.Text = v.Key.Label; if (v.Key.Visible) pages.Add(page); }
                else if (v.Value is GroupBox box) { box.Text = v.Key.Label; box.Visible = v.Key.Visible; }
                else if (v.Value is ToolStripItem item)
                {
                    item.Text = v.Key.Label;
                    item.Available = v.Key.Visible;
                    item.Enabled = ((RibbonControl)v.Key).Enabled;
                }
            }
            if (!pages.SequenceEqual(ribbonView.TabPages.Cast<TabPage>()))
            {
                ribbonView.TabPages.Clear();
                ribbonView.TabPages.AddRange(pages.ToArray());
            }
            ribbonView.Visible = pages.Count > 0;
            status.Text = app.StatusBar as string ?? "Ready";
            if (app.ActiveWorkbook == null ? shown != null : shown != (Excel.Worksheet)app.ActiveSheet) ShowWorkbook();
            // What the add-in's forms write shows at once, as Excel repaints its grid.
            else if (shown != null && grid.CurrentCell?.IsInEditMode != true) { ShowHidden(); grid.Invalidate(); }
        }

        /// <summary>Rows and columns the sheet hides are not shown, as in Excel.</summary>
        void ShowHidden()
        {
            for (int c = 1; c < grid.ColumnCount; c++)
            {
                bool show = !(bool)shown.Columns[c].Hidden;
                if (grid.Columns[c].Visible != show && grid.CurrentCell?.ColumnIndex != c) grid.Columns[c].Visible = show;
            }
            for (int r = 0; r < grid.RowCount; r++)
            {
                bool show = !(bool)shown.Rows[r + 1].Hidden;
                if (grid.Rows[r].Visible != show && grid.CurrentCell?.RowIndex != r) grid.Rows[r].Visible = show;
            }
        }

        /// <summary>Shows the active workbook: its sheet tabs (the visible sheets) and the active sheet in the grid.</summary>
        void ShowWorkbook()
        {
            var wb = app.ActiveWorkbook;
            Text = wb == null ? "ExcelHost" : wb.Name + " - ExcelHost";
            var sheet = wb == null ? null : (Excel.Worksheet)app.ActiveSheet;
            sheetTabs.Items.Clear();
            if (wb != null)
                foreach (Excel.Worksheet ws in wb.Worksheets)
                    if (ws.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        sheetTabs.Items.Add(new ToolStripButton(ws.Name, null, (o, e) => { ws.Activate(); BeginInvoke((Action)ShowWorkbook); }) { Checked = ws == sheet });
            int rows = 0, cols = 0;
            if (sheet != null)
            {
                var used = sheet.UsedRange;
                rows = Math.Min(used.Row + used.Rows.Count + 20, 2000);
                cols = Math.Min(used.Column + used.Columns.Count + 5, 150);
            }
            if (sheet == shown && rows == grid.RowCount && cols == grid.ColumnCount) { grid.Invalidate(); return; }
            loading = true;
            shown = sheet;
            grid.Rows.Clear();
            grid.Columns.Clear();
            for (int c = 0; c < cols; c++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = c == 0 ? "" : ColumnName(c), Width = c == 0 ? 40 : 90, SortMode = DataGridViewColumnSortMode.NotSortable });
            if (cols > 0) grid.Columns[0].ReadOnly = grid.Columns[0].Frozen = true;
            grid.RowCount = rows;
            if (sheet != null) ShowHidden();
            var active = sheet == null ? null : app.ActiveCell;
            if (active != null && active.Row <= rows && active.Column < cols) grid.CurrentCell = grid[active.Column, active.Row - 1];
            loading = false;
        }

        /// <summary>A user's edit, as in Excel: the cell is written (SheetChange follows), then the
        /// active cell moves to the cell below.</summary>
        void Edit(int row, int col, string text)
        {
            // As in Excel, Enter moves the active cell below before SheetChange reaches the add-in.
            shown.Cells[row + 1, col].Select();
            shown.Cells[row, col].Value = text;
            BeginInvoke((Action)ShowWorkbook);
        }

        static string ColumnName(int c)
        {
            string s = "";
            for (; c > 0; c = (c - 1) / 26) s = (char)('A' + (c - 1) % 26) + s;
            return s;
        }
    }
}
