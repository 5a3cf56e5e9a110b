// Stand-in for Excel's Application, its events (AppEvents_Event), Workbooks, Workbook, Sheets and
// Window from Excel's interop assembly. Only the members the add-in calls, plus what a host
// program needs to open, show, edit and save a workbook. The workbook data lives in ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_SheetChangeEventHandler(object Sh, Range Target);
    public delegate void AppEvents_WindowActivateEventHandler(Workbook Wb, Window Wn);
    public delegate void AppEvents_WindowDeactivateEventHandler(Workbook Wb, Window Wn);

    public interface AppEvents_Event
    {
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
        event AppEvents_SheetChangeEventHandler SheetChange;
        event AppEvents_WindowActivateEventHandler WindowActivate;
        event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
    }

    public class Application : AppEvents_Event
    {
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_SheetChangeEventHandler SheetChange;
        public event AppEvents_WindowActivateEventHandler WindowActivate;
        public event AppEvents_WindowDeactivateEventHandler WindowDeactivate;

        public Application() { Workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook { get; private set; }
        public dynamic ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Range ActiveCell => ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet.Selected.Cell(1, 1);
        public dynamic Selection => ActiveWorkbook?.ActiveSheet.Selected;
        public Sheets Worksheets => ActiveWorkbook?.Worksheets;

        // Plain state: nothing here draws, asks or iterates, so these are only kept.
        public bool ScreenUpdating { get; set; } = true;
        public bool EnableEvents { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public bool Interactive { get; set; } = true;
        public XlCalculation Calculation { get; set; } = XlCalculation.xlCalculationAutomatic;
        public object StatusBar { get; set; } = false;
        public bool Iteration { get; set; }
        public int MaxIterations { get; set; } = 100;
        public double MaxChange { get; set; } = 0.001;
        public XlCutCopyMode CutCopyMode { get; set; }
        /// <summary>The host window's handle; the host program sets it.</summary>
        public int Hwnd { get; set; }
        public XlWindowState WindowState { get; set; } = XlWindowState.xlNormal;

        public void Calculate()
        {
            foreach (Workbook wb in Workbooks) wb.Recalculate();
        }

        public void CalculateFullRebuild() { Calculate(); }

        public Range Union(Range Arg1, Range Arg2, params object[] Args)
        {
            var areas = new List<IXLRange>(Arg1.Areas);
            areas.AddRange(Arg2.Areas);
            foreach (var a in Args) if (a is Range r) areas.AddRange(r.Areas);
            return new Range(Arg1.Worksheet, areas, 'c');
        }

        /// <summary>Raises SheetChange as Excel does after an edit, unless EnableEvents is off. The
        /// stand-in's own writes call it; a host calls it (or writes through Range.Value) for grid edits.
        /// A handler's exception goes back to Excel through COM, which drops it: the write that raised
        /// the event goes on.</summary>
        public void RaiseSheetChange(object Sh, Range Target)
        {
            try { if (EnableEvents) SheetChange?.Invoke(Sh, Target); }
            catch (Exception) { }
        }

        internal void Opened(Workbook wb, bool isNew)
        {
            if (EnableEvents)
            {
                if (isNew) NewWorkbook?.Invoke(wb);
                else WorkbookOpen?.Invoke(wb);
            }
            Activate(wb);
        }

        internal void Activate(Workbook wb)
        {
            var old = ActiveWorkbook;
            if (old == wb) return;
            if (old != null && EnableEvents) WindowDeactivate?.Invoke(old, old.Window);
            ActiveWorkbook = wb;
            if (!EnableEvents) return;
            WorkbookActivate?.Invoke(wb);
            WindowActivate?.Invoke(wb, wb.Window);
        }
    }

    public class Workbooks : IEnumerable
    {
        readonly Application app;
        readonly List<Workbook> list = new List<Workbook>();
        internal Workbooks(Application app) { this.app = app; }

        public int Count => list.Count;

        /// <summary>Opens an .xlsx file; one already open is only activated, as in Excel.</summary>
        public Workbook Open(string Filename)
        {
            string full = System.IO.Path.GetFullPath(Filename);
            var wb = list.FirstOrDefault(w => w.FullName == full);
            if (wb != null) { wb.Activate(); return wb; }
            wb = new Workbook(app, new XLWorkbook(full), full);
            list.Add(wb);
            app.Opened(wb, false);
            return wb;
        }

        /// <summary>A new workbook: a copy of the Template file when one is given, else one empty sheet.</summary>
        public Workbook Add(object Template = null)
        {
            var x = Template is string path ? new XLWorkbook(path) : new XLWorkbook();
            if (x.Worksheets.Count == 0) x.AddWorksheet("Sheet1");
            var wb = new Workbook(app, x, "Book" + (list.Count + 1));
            list.Add(wb);
            app.Opened(wb, true);
            return wb;
        }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Window
    {
        internal Window() { }
    }

    public class Workbook
    {
        internal readonly XLWorkbook X;
        readonly Dictionary<IXLWorksheet, _Worksheet> sheets = new Dictionary<IXLWorksheet, _Worksheet>();
        internal _Worksheet activeSheet;

        internal Workbook(Application app, XLWorkbook x, string fullName)
        {
            Application = app;
            X = x;
            FullName = fullName;
            Worksheets = new Sheets(this);
            activeSheet = Wrap(x.Worksheets.FirstOrDefault(w => w.TabActive) ?? x.Worksheet(1));
        }

        public Application Application { get; }
        public Sheets Sheets => Worksheets;
        public Sheets Worksheets { get; }
        public string FullName { get; private set; }
        public string Name => System.IO.Path.GetFileName(FullName);
        internal Window Window { get; } = new Window();
        internal _Worksheet ActiveSheet => activeSheet;

        public void Activate() { Application.Activate(this); }

        // ClosedXML's own calculation stores a result beside the formula, and marks the formula done,
        // through these members; storing a result this way marks no other formula for recalculation.
        const System.Reflection.BindingFlags Inner = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
        static void SetResult(IXLCell c, XLCellValue v)
        {
            var t = c.GetType();
            object cells = t.GetField("_cellsCollection", Inner).GetValue(c);
            object slice = cells.GetType().GetProperty("ValueSlice", Inner).GetValue(cells);
            slice.GetType().GetMethod("SetCellValue", Inner).Invoke(slice, new[] { t.GetProperty("SheetPoint", Inner).GetValue(c), v });
        }
        static void MarkDone(IXLCell c)
        {
            object f = c.GetType().GetProperty("Formula", Inner).GetValue(c);
            f.GetType().GetProperty("IsDirty", Inner).SetValue(f, false);
        }

        /// <summary>Recalculates every formula. ClosedXML stops at a circular reference; Excel with
        /// Iteration on (the add-in turns it on) goes round it: each formula is worked out in turn,
        /// sheet by sheet and row by row, from the values the others hold, until no value moves by
        /// more than MaxChange or MaxIterations rounds have passed. Formulas calling NPV or IRR,
        /// which ClosedXML lacks, are worked out by Financial, again until their values settle.</summary>
        internal void Recalculate()
        {
            bool cycle = false;
            try { X.RecalculateAllFormulas(); }
            catch (InvalidOperationException) when (Application.Iteration) { cycle = true; }
            if (!cycle)
            {
                var calls = X.Worksheets.SelectMany(w => w.CellsUsed(c => c.HasFormula && Financial.Calls(c.FormulaA1))).ToList();
                for (int k = 0; k < 100 && calls.Count > 0; k++)
                {
                    bool changed = false;
                    foreach (var c in calls)
                    {
                        XLCellValue old = c.CachedValue, v = Financial.Evaluate(c);
                        if (Change(old, v) == 0) continue;
                        c.GetType().GetMethod("SetOnlyValue", Inner).Invoke(c, new object[] { v }); // marks the cells that use it
                        MarkDone(c);
                        changed = true;
                    }
                    if (!changed) break;
                    object engine = X.GetType().GetProperty("CalcEngine", Inner).GetValue(X);
                    engine.GetType().GetMethod("Recalculate", Inner).Invoke(engine, new object[] { X, null });
                }
                return;
            }
            var cells = X.Worksheets.SelectMany(w => w.CellsUsed(c => c.HasFormula && !c.HasArrayFormula)).ToList();
            foreach (var c in cells) MarkDone(c);
            for (int k = 0; k < Application.MaxIterations; k++)
            {
                double change = 0;
                foreach (var c in cells)
                {
                    XLCellValue old = c.CachedValue, v = Financial.Calls(c.FormulaA1) ? Financial.Evaluate(c) : c.Worksheet.Evaluate(c.FormulaA1, c.Address.ToString());
                    SetResult(c, v);
                    change = Math.Max(change, Change(old, v));
                }
                if (change <= Application.MaxChange) break;
            }
        }

        static double Change(XLCellValue old, XLCellValue v) =>
            old.IsNumber && v.IsNumber ? Math.Abs(old.GetNumber() - v.GetNumber()) : old.Equals(v) ? 0 : double.MaxValue;

        public void Save() { SaveAs(FullName); }

        public void SaveAs(string Filename)
        {
            foreach (var w in X.Worksheets) w.TabActive = w.TabSelected = w == activeSheet.X;
            X.SaveAs(Filename);
            FullName = System.IO.Path.GetFullPath(Filename);
        }

        internal _Worksheet Wrap(IXLWorksheet w)
        {
            if (!sheets.TryGetValue(w, out var ws)) sheets[w] = ws = new _Worksheet(this, w);
            return ws;
        }
    }

    public class Sheets : IEnumerable
    {
        readonly Workbook wb;
        internal Sheets(Workbook wb) { this.wb = wb; }

        public int Count => wb.X.Worksheets.Count;

        /// <summary>A sheet by name or by 1-based position; a missing one throws, as in Excel.</summary>
        public dynamic this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    if (!wb.X.TryGetWorksheet(name, out var w)) throw new COMException("Subscript out of range: " + name);
                    return wb.Wrap(w);
                }
                return wb.Wrap(wb.X.Worksheet(Convert.ToInt32(Index)));
            }
        }

        /// <summary>A new sheet before Before, after After, or before the active sheet; it becomes active.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = wb.X.Worksheets.Count + 1;
            while (wb.X.TryGetWorksheet("Sheet" + n, out _)) n++;
            int pos = After is Worksheet a ? a.X.Position + 1
                : Before is Worksheet b ? b.X.Position : wb.ActiveSheet.X.Position;
            var ws = wb.Wrap(wb.X.Worksheets.Add("Sheet" + n, pos));
            ws.Activate();
            return ws;
        }

        public IEnumerator GetEnumerator()
        {
            return wb.X.Worksheets.OrderBy(w => w.Position).Select(w => (Worksheet)wb.Wrap(w)).ToList().GetEnumerator();
        }
    }
}
