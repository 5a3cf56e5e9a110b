// Stand-in for Excel's Worksheet, _Worksheet, Hyperlinks, ListObjects and ListObject from Excel's
// interop assembly, over a ClosedXML worksheet. Only the members the add-in calls.
using System;
using System.Linq;
using ClosedXML.Excel;
using XRange = Microsoft.Office.Interop.Excel.Range;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A property that COM indexes with arguments (Range[a, b], Offset[r, c], End[d]).
    /// An argument left out, null or Type.Missing counts as omitted.</summary>
    public sealed class Indexed
    {
        readonly Func<object, object, XRange> get;
        internal Indexed(Func<object, object, XRange> get) { this.get = get; }
        public XRange this[object Arg1, object Arg2 = null] => get(Arg1, Arg2);
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet X;
        internal XRange Selected;

        internal Worksheet(Workbook wb, IXLWorksheet x)
        {
            Parent = wb;
            X = x;
            Selected = Cells.Cell(1, 1);
            Range = new Indexed(get_Range);
            Hyperlinks = new Hyperlinks(this);
            ListObjects = new ListObjects(this);
        }

        internal Workbook Parent { get; }
        public Application Application => Parent.Application;
        public string Name { get => X.Name; set => X.Name = value; }
        public bool ProtectContents => X.IsProtected;

        public XlSheetVisibility Visible
        {
            get => X.Visibility == XLWorksheetVisibility.Visible ? XlSheetVisibility.xlSheetVisible
                : X.Visibility == XLWorksheetVisibility.Hidden ? XlSheetVisibility.xlSheetHidden : XlSheetVisibility.xlSheetVeryHidden;
            set
            {
                X.Visibility = value == XlSheetVisibility.xlSheetVisible ? XLWorksheetVisibility.Visible
                    : value == XlSheetVisibility.xlSheetHidden ? XLWorksheetVisibility.Hidden : XLWorksheetVisibility.VeryHidden;
                // As in Excel, hiding the active sheet makes the next visible sheet (or else the one before) active.
                if (value != XlSheetVisibility.xlSheetVisible && Parent.activeSheet == this)
                {
                    var shown = Parent.X.Worksheets.Where(w => w.Visibility == XLWorksheetVisibility.Visible).OrderBy(w => w.Position).ToList();
                    var next = shown.FirstOrDefault(w => w.Position > X.Position) ?? shown.LastOrDefault();
                    if (next != null) Parent.activeSheet = Parent.Wrap(next);
                }
            }
        }

        public Indexed Range { get; }
        public XRange Cells => new XRange(this, X.Range(1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber), 'c');
        public XRange Rows => new XRange(this, Cells.X, 'r');
        public XRange Columns => new XRange(this, Cells.X, 'l');
        public XRange UsedRange => new XRange(this, X.RangeUsed() ?? X.Range(1, 1, 1, 1), 'c');
        public Hyperlinks Hyperlinks { get; }
        public ListObjects ListObjects { get; }

        /// <summary>Range["A1"], ["B5:M13"], ["C:C"], ["5:10"], or the block spanning two addresses or ranges.</summary>
        public XRange get_Range(object Cell1, object Cell2 = null)
        {
            IXLRange a = Area(Cell1), b = XRange.Omitted(Cell2) ? a : Area(Cell2);
            var f = a.RangeAddress.FirstAddress; var l = b.RangeAddress.LastAddress;
            var f2 = b.RangeAddress.FirstAddress; var l1 = a.RangeAddress.LastAddress;
            return new XRange(this, X.Range(Math.Min(f.RowNumber, f2.RowNumber), Math.Min(f.ColumnNumber, f2.ColumnNumber),
                Math.Max(l.RowNumber, l1.RowNumber), Math.Max(l.ColumnNumber, l1.ColumnNumber)), 'c');
        }

        IXLRange Area(object o)
        {
            if (o is XRange r) return r.X;
            string s = ((string)o).Replace("$", "");
            if (!s.Contains(":")) s = s + ":" + s;
            var p = s.Split(':');
            if (int.TryParse(p[0], out int r1)) return X.Range(r1, 1, int.Parse(p[1]), XLHelper.MaxColumnNumber);
            if (!p[0].Any(char.IsDigit)) return X.Range(1, XLHelper.GetColumnNumberFromLetter(p[0]), XLHelper.MaxRowNumber, XLHelper.GetColumnNumberFromLetter(p[1]));
            // As in Excel, an address outside the sheet (row 0, say) is refused.
            if (!XLHelper.IsValidA1Address(p[0]) || !XLHelper.IsValidA1Address(p[1])) throw new System.Runtime.InteropServices.COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            return X.Range(p[0] + ":" + p[1]);
        }

        public void Activate()
        {
            Parent.activeSheet = (_Worksheet)this;
            Parent.Activate();
        }

        public void Move(object Before = null, object After = null)
        {
            int pos = Before is Worksheet b ? b.X.Position : ((Worksheet)After).X.Position + 1;
            if (X.Position < pos) pos--;
            X.Position = pos;
        }

        public void Calculate() { Parent.Recalculate(); }
    }

    /// <summary>Every sheet object is a _Worksheet, so a _Worksheet passes where a Worksheet is
    /// asked for (the add-in relies on that).</summary>
    public class _Worksheet : Worksheet
    {
        internal _Worksheet(Workbook wb, IXLWorksheet x) : base(wb, x) { }
    }

    public class Hyperlinks
    {
        readonly Worksheet ws;
        internal Hyperlinks(Worksheet ws) { this.ws = ws; }

        /// <summary>Links Anchor's first cell to a file/URL Address or to a SubAddress in this workbook.</summary>
        public object Add(object Anchor, string Address, object SubAddress = null, object ScreenTip = null, object TextToDisplay = null)
        {
            var cell = ((XRange)Anchor).X.FirstCell();
            var link = string.IsNullOrEmpty(Address) ? new XLHyperlink((string)SubAddress, ScreenTip as string)
                : new XLHyperlink(new Uri(Address, UriKind.RelativeOrAbsolute), ScreenTip as string);
            cell.SetHyperlink(link);
            cell.Value = (TextToDisplay as string) ?? Address;
            return link;
        }
    }

    public class ListObjects
    {
        readonly Worksheet ws;
        internal ListObjects(Worksheet ws) { this.ws = ws; }
        public ListObject this[object Index] => new ListObject(ws, ws.X.Table((string)Index));
    }

    public class ListObject
    {
        readonly Worksheet ws;
        readonly IXLTable t;
        internal ListObject(Worksheet ws, IXLTable t) { this.ws = ws; this.t = t; }
        public XRange DataBodyRange => new XRange(ws, t.DataRange, 'c');
    }
}
