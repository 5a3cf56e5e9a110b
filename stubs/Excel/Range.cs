// Stand-in for Excel's Range, Font, Interior, Borders and Border from Excel's interop assembly,
// over ClosedXML ranges (which move with inserted and deleted rows and columns, as Excel's do).
// Range derives from DynamicObject so that calls bound at run time behave as COM's late binding
// does against Excel: names regardless of case (.value) and an indexed property called like a
// method (.End(xlUp) as well as .End[xlUp]). Only the members the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range : DynamicObject, IEnumerable
    {
        internal readonly List<IXLRange> Areas;
        readonly char kind; // 'c' cells, 'r' rows, 'l' columns: what Count, [i] and foreach step over

        internal Range(Worksheet ws, IXLRange x, char kind) : this(ws, new List<IXLRange> { x }, kind) { }

        internal Range(Worksheet ws, List<IXLRange> areas, char kind)
        {
            Worksheet = ws;
            Areas = areas;
            this.kind = kind;
            Offset = new Indexed(get_Offset);
            End = new Indexed((d, _) => Edge((XlDirection)d));
        }

        internal IXLRange X => Areas[0];
        internal static bool Omitted(object o) => o == null || o is Missing;
        int R1 => X.RangeAddress.FirstAddress.RowNumber;
        int C1 => X.RangeAddress.FirstAddress.ColumnNumber;
        int R2 => X.RangeAddress.LastAddress.RowNumber;
        int C2 => X.RangeAddress.LastAddress.ColumnNumber;
        bool WholeRows => C1 == 1 && C2 == XLHelper.MaxColumnNumber;
        bool WholeColumns => R1 == 1 && R2 == XLHelper.MaxRowNumber;
        bool ColumnWise => kind == 'l' || kind == 'c' && WholeColumns;
        Application App => Worksheet.Application;

        Range Block(int r1, int c1, int r2, int c2, char k = 'c') => new Range(Worksheet, Worksheet.X.Range(r1, c1, r2, c2), k);
        internal Range Cell(int r, int c) => Block(R1 + r - 1, C1 + c - 1, R1 + r - 1, C1 + c - 1);

        public Worksheet Worksheet { get; }
        public int Row => R1;
        public int Column => C1;
        public int Count => kind == 'r' ? Areas.Sum(a => a.RowCount()) : kind == 'l' ? Areas.Sum(a => a.ColumnCount())
            : (int)Areas.Sum(a => (long)a.RowCount() * a.ColumnCount());
        public Range Cells => new Range(Worksheet, Areas, 'c');
        public Range Rows => new Range(Worksheet, Areas, 'r');
        public Range Columns => new Range(Worksheet, Areas, 'l');
        public Range EntireRow => Block(R1, 1, R2, XLHelper.MaxColumnNumber, 'r');
        public Range EntireColumn => Block(1, C1, XLHelper.MaxRowNumber, C2, 'l');
        public Range MergeArea => X.FirstCell().MergedRange() is IXLRange m ? new Range(Worksheet, m, 'c') : Cell(1, 1);

        /// <summary>Cells[row, column] (column as number or letters), Rows[i] / Rows["5:10"],
        /// Columns[i] / Columns["E"] / Columns["O:Z"], Cells[i] counted across the rows. Setting it
        /// sets the Value.</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get => At(RowIndex, ColumnIndex);
            set => At(RowIndex, ColumnIndex).Value = value;
        }

        Range At(object a, object b)
        {
            if (!Omitted(b))
            {
                return Cell(Convert.ToInt32(a), b is string sb && !int.TryParse(sb, out _) ? XLHelper.GetColumnNumberFromLetter(sb) : Convert.ToInt32(b));
            }
            if (kind == 'c')
            {
                int i = Convert.ToInt32(a) - 1, w = C2 - C1 + 1;
                return Cell(i / w + 1, i % w + 1);
            }
            var p = a.ToString().Split(':');
            bool rows = kind == 'r';
            Func<string, int> n = s => int.TryParse(s, out int k) ? k : XLHelper.GetColumnNumberFromLetter(s);
            int f = n(p[0]), l = n(p[p.Length - 1]);
            return rows ? Block(R1 + f - 1, C1, R1 + l - 1, C2, 'r') : Block(R1, C1 + f - 1, R2, C1 + l - 1, 'l');
        }

        public Indexed Offset { get; }
        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int r = Omitted(RowOffset) ? 0 : Convert.ToInt32(RowOffset), c = Omitted(ColumnOffset) ? 0 : Convert.ToInt32(ColumnOffset);
            return Block(R1 + r, C1 + c, R2 + r, C2 + c);
        }

        /// <summary>End[direction]: as Ctrl+arrow from the first cell: to the edge of the filled block,
        /// or across empty cells to the next filled one, or to the sheet's edge.</summary>
        public Indexed End { get; }
        Range Edge(XlDirection d)
        {
            bool up = d == XlDirection.xlUp;
            var filled = new HashSet<int>((up ? (IEnumerable<IXLCell>)Worksheet.X.Column(C1).CellsUsed() : Worksheet.X.Row(R1).CellsUsed())
                .Where(c => !c.Value.IsBlank || c.HasFormula).Select(c => up ? c.Address.RowNumber : c.Address.ColumnNumber));
            int p = up ? R1 : C1;
            if (p > 1 && filled.Contains(p) && filled.Contains(p - 1))
                while (p > 1 && filled.Contains(p - 1)) p--;
            else
                p = filled.Where(k => k < p).DefaultIfEmpty(1).Max();
            return up ? Block(p, C1, p, C1) : Block(R1, p, R1, p);
        }

        public string Address => get_Address();
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, object ReferenceStyle = null, object External = null, object RelativeTo = null)
        {
            string r = Omitted(RowAbsolute) || (bool)RowAbsolute ? "$" : "", c = Omitted(ColumnAbsolute) || (bool)ColumnAbsolute ? "$" : "";
            Func<int, string> col = k => c + XLHelper.GetColumnLetterFromNumber(k);
            if (WholeColumns) return col(C1) + ":" + col(C2);
            if (WholeRows) return r + R1 + ":" + r + R2;
            string a = col(C1) + r + R1;
            return R1 == R2 && C1 == C2 ? a : a + ":" + col(C2) + r + R2;
        }

        // Values: numbers come back as double, an empty cell as null, an error as Excel's error code,
        // several cells as a 1-based object[,]. A string that starts with "=" is written as a formula.
        public dynamic Value { get => Read(c => Get(c, false)); set => Write(value); }
        public dynamic Value2 { get => Read(c => Get(c, true)); set => Write(value); }
        public dynamic get_Value(object RangeValueDataType = null) => Value;
        public void set_Value(object RangeValueDataType, object value) { Write(value); }
        public dynamic Formula
        {
            get => Read(c => c.HasFormula ? "=" + c.FormulaA1 : c.Value.ToString(CultureInfo.InvariantCulture));
            set => Write(value);
        }
        /// <summary>The first cell's value as shown through its number format; "" when empty.</summary>
        public dynamic Text => X.FirstCell().GetFormattedString();

        object Read(Func<IXLCell, object> f)
        {
            if (X.RowCount() == 1 && X.ColumnCount() == 1) return f(X.FirstCell());
            var a = Array.CreateInstance(typeof(object), new[] { X.RowCount(), X.ColumnCount() }, new[] { 1, 1 });
            for (int i = 1; i <= X.RowCount(); i++)
                for (int j = 1; j <= X.ColumnCount(); j++) a.SetValue(f(X.Cell(i, j)), i, j);
            return a;
        }

        static object Get(IXLCell c, bool value2)
        {
            var v = c.Value;
            switch (v.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return v.GetBoolean();
                case XLDataType.Text: return v.GetText();
                case XLDataType.Error: return ErrorCode(v.GetError());
                case XLDataType.DateTime: return value2 ? (object)v.GetUnifiedNumber() : v.GetDateTime();
                default: return v.GetUnifiedNumber();
            }
        }

        static int ErrorCode(XLError e)
        {
            switch (e)
            {
                case XLError.NullValue: return -2146826288;
                case XLError.DivisionByZero: return -2146826281;
                case XLError.IncompatibleValue: return -2146826273;
                case XLError.CellReference: return -2146826265;
                case XLError.NameNotRecognized: return -2146826259;
                case XLError.NumberInvalid: return -2146826252;
                default: return -2146826246;
            }
        }

        /// <summary>Writes one value into every cell, or an array (any lower bounds) cell by cell,
        /// #N/A where the array is smaller than the range; then raises SheetChange.</summary>
        void Write(object v)
        {
            var arr = v as Array;
            foreach (var a in Areas)
                for (int i = 0; i < a.RowCount(); i++)
                    for (int j = 0; j < a.ColumnCount(); j++)
                    {
                        object x = v;
                        if (arr != null && arr.Rank == 2)
                            x = i < arr.GetLength(0) && j < arr.GetLength(1) ? arr.GetValue(arr.GetLowerBound(0) + i, arr.GetLowerBound(1) + j) : XLError.NoValueAvailable;
                        else if (arr != null)
                            x = j < arr.Length ? arr.GetValue(arr.GetLowerBound(0) + j) : XLError.NoValueAvailable;
                        Set(a.Cell(i + 1, j + 1), x);
                    }
            App.RaiseSheetChange(Worksheet, this);
        }

        static void Set(IXLCell c, object v)
        {
            switch (v)
            {
                case null: case DBNull _: c.Value = Blank.Value; break;
                case string s when s.Length > 1 && s[0] == '=': Parse(c, s); c.FormulaA1 = s; break;
                case string s when s.Length > 0 && s[0] == '\'': c.Value = s.Substring(1); break;
                case string s when s.Length == 0: c.Value = Blank.Value; break;
                case string s: c.Value = double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : (XLCellValue)s; break;
                case bool b: c.Value = b; break;
                case DateTime t: c.Value = t; break;
                case XLError e: c.Value = e; break;
                case IConvertible n when !(v is char): c.Value = Convert.ToDouble(n); break;
                default: c.Value = v.ToString(); break;
            }
        }

        /// <summary>Excel refuses to write a formula it cannot read (say ='Sheet'!3): the write throws.
        /// ClosedXML would take it and fail only when it calculates, so the formula is read first.</summary>
        static void Parse(IXLCell c, string formula)
        {
            const BindingFlags inner = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            var wb = c.Worksheet.Workbook;
            object engine = wb.GetType().GetProperty("CalcEngine", inner).GetValue(wb);
            try { engine.GetType().GetMethod("Parse", inner).Invoke(engine, new object[] { formula.Substring(1) }); }
            catch (TargetInvocationException e) { throw new COMException("Exception from HRESULT: 0x800A03EC (" + formula + ": " + e.InnerException.Message + ")"); }
        }

        public void ClearContents()
        {
            foreach (var a in Areas) a.Clear(XLClearOptions.Contents);
            App.RaiseSheetChange(Worksheet, this);
        }

        // Structure. Whole rows or columns are inserted or deleted as such; otherwise the cells
        // shift as asked, or as the range's shape says when not asked.
        public dynamic Insert(object Shift = null, object CopyOrigin = null)
        {
            bool down = Omitted(Shift) ? X.RowCount() <= X.ColumnCount() : Convert.ToInt32(Shift) == (int)XlInsertShiftDirection.xlShiftDown;
            if (WholeRows) Worksheet.X.Row(R1).InsertRowsAbove(X.RowCount());
            else if (WholeColumns) Worksheet.X.Column(C1).InsertColumnsBefore(X.ColumnCount());
            else if (down) X.InsertRowsAbove(X.RowCount());
            else X.InsertColumnsBefore(X.ColumnCount());
            return true;
        }

        public dynamic Delete(object Shift = null)
        {
            bool up = Omitted(Shift) ? X.RowCount() <= X.ColumnCount() : Convert.ToInt32(Shift) == (int)XlDeleteShiftDirection.xlShiftUp;
            if (WholeRows || WholeColumns) RefsBeforeDelete(WholeRows, WholeRows ? R1 : C1, WholeRows ? R2 : C2);
            var sel = Worksheet.Selected;
            int[] at = { sel.R1, sel.C1, sel.R2, sel.C2 };
            bool selCut = sel.X.Intersects(X);
            if (WholeRows) Worksheet.X.Rows(R1, R2).Delete();
            else if (WholeColumns) Worksheet.X.Columns(C1, C2).Delete();
            else X.Delete(up ? XLShiftDeletedCells.ShiftCellsUp : XLShiftDeletedCells.ShiftCellsLeft);
            // As in Excel, a selection in the deleted cells stays where it was, on the cells moved there.
            if (selCut) Worksheet.Selected = Block(at[0], at[1], at[2], at[3]);
            return true;
        }

        static readonly Regex refA1 = new Regex(@"(?<![\w.$!])(?:('(?:[^']|'')+'|[\w.]+)!)?(\$?)([A-Z]{1,3})(\$?)(\d+)(?::(\$?)([A-Z]{1,3})(\$?)(\d+))?(?![\w(!])");

        // ClosedXML moves every reference at or past the first deleted row (column) up (left) by
        // the count, where Excel makes a reference into the deleted band #REF! and clips a range
        // that starts or ends in it. So, as Excel does: a cell or a whole range in the band becomes
        // #REF!, a range's end in the band moves to the row before it, a range's start in the band
        // to the row after it (which ClosedXML then moves onto the first deleted row).
        void RefsBeforeDelete(bool rows, int first, int last)
        {
            foreach (var ws in Worksheet.X.Workbook.Worksheets)
                foreach (var cell in ws.CellsUsed(c => c.HasFormula).ToList())
                {
                    string[] parts = cell.FormulaA1.Split('"');
                    for (int i = 0; i < parts.Length; i += 2)
                        parts[i] = refA1.Replace(parts[i], m =>
                        {
                            string sheet = m.Groups[1].Success ? m.Groups[1].Value.Trim('\'').Replace("''", "'") : ws.Name;
                            if (!string.Equals(sheet, Worksheet.X.Name, StringComparison.OrdinalIgnoreCase)) return m.Value;
                            Func<int, int> at = g => rows ? int.Parse(m.Groups[g + 3].Value) : XLHelper.GetColumnNumberFromLetter(m.Groups[g + 1].Value);
                            Func<int, bool> cut = k => k >= first && k <= last;
                            int a = at(2), b = m.Groups[7].Success ? at(6) : a;
                            if (cut(a) && cut(b)) return "#REF!";
                            if (!cut(a) && !cut(b)) return m.Value;
                            int k2 = cut(a) ? last + 1 : first - 1, g2 = cut(a) ? 2 : 6;
                            var grp = m.Groups[rows ? g2 + 3 : g2 + 1];
                            string v = rows ? k2.ToString() : XLHelper.GetColumnLetterFromNumber(k2);
                            return m.Value.Substring(0, grp.Index - m.Index) + v + m.Value.Substring(grp.Index - m.Index + grp.Length);
                        });
                    string f = string.Join("\"", parts);
                    if (f != cell.FormulaA1) cell.FormulaA1 = f;
                }
        }

        /// <summary>Copies values, formulas (relative references shifted) and formats to Destination's first cell.</summary>
        public dynamic Copy(object Destination = null)
        {
            var dest = (Range)Destination;
            IXLRange src = X;
            IXLWorksheet tmp = null;
            // ClosedXML clears the destination before it reads the source: a source that overlaps
            // its destination (or is the same range) is first copied aside, as Excel copies from a snapshot.
            if (dest.Worksheet == Worksheet && src.Intersects(Block(dest.R1, dest.C1, dest.R1 + X.RowCount() - 1, dest.C1 + X.ColumnCount() - 1).X))
            {
                tmp = Worksheet.X.Workbook.AddWorksheet("~copy" + Guid.NewGuid().ToString("N").Substring(0, 8));
                src = X.CopyTo(tmp.Cell(R1, C1));
            }
            var copied = src.CopyTo(dest.X.FirstCell());
            tmp?.Delete();
            App.RaiseSheetChange(dest.Worksheet, new Range(dest.Worksheet, copied, 'c'));
            return true;
        }

        public dynamic Merge() { X.Merge(); return true; }
        public dynamic UnMerge()
        {
            foreach (var m in Worksheet.X.MergedRanges.Where(m => m.Intersects(X)).ToList()) m.Unmerge();
            return true;
        }
        public dynamic MergeCells => Worksheet.X.MergedRanges.Any(m => m.Contains(X));

        public dynamic Select() { Worksheet.Selected = this; Worksheet.Activate(); return true; }

        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            object SearchDirection = null, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            string pat = Regex.Escape(What.ToString()).Replace("\\*", ".*").Replace("\\?", ".");
            if (!Omitted(LookAt) && Convert.ToInt32(LookAt) == 1) pat = "^" + pat + "$";
            var opt = MatchCase is bool mc && mc ? RegexOptions.None : RegexOptions.IgnoreCase;
            bool byColumns = !Omitted(SearchOrder) && Convert.ToInt32(SearchOrder) == (int)XlSearchOrder.xlByColumns;
            Func<int, int, long> key = (r, c) => byColumns ? ((long)c << 21) | (long)r : ((long)r << 15) | (long)c;
            var start = Omitted(After) ? this : (Range)After;
            long after = key(start.R1, start.C1);
            var found = X.CellsUsed().Where(c => { string t = c.GetFormattedString(); return t != "" && Regex.IsMatch(t, pat, opt); })
                .Select(c => key(c.Address.RowNumber, c.Address.ColumnNumber)).OrderBy(k => k).ToList();
            if (found.Count == 0) return null;
            long k0 = !Omitted(SearchDirection) && Convert.ToInt32(SearchDirection) == (int)XlSearchDirection.xlPrevious
                ? found.Where(k => k < after).DefaultIfEmpty(found.Last()).Last()
                : found.Where(k => k > after).DefaultIfEmpty(found[0]).First();
            int row = (int)(byColumns ? k0 & 0x1FFFFF : k0 >> 15), col = (int)(byColumns ? k0 >> 21 : k0 & 0x7FFF);
            return Block(row, col, row, col);
        }

        /// <summary>The cells holding formulas; throws when there are none, as Excel does.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            var cells = Areas.SelectMany(a => a.CellsUsed().Where(c => c.HasFormula)).Select(c => c.AsRange()).ToList();
            if (cells.Count == 0) throw new COMException("No cells were found.");
            return new Range(Worksheet, cells, 'c');
        }

        /// <summary>A two-variable data table: for each inner cell, the top row's value goes into
        /// RowInput and the left column's into ColumnInput, the workbook is recalculated and the
        /// top-left cell's formula result is stored; the inputs are put back afterwards.</summary>
        public dynamic Table(object RowInput = null, object ColumnInput = null)
        {
            var book = Worksheet.Parent;
            var wb = book.X;
            IXLCell ri = ((Range)RowInput).X.FirstCell(), ci = ((Range)ColumnInput).X.FirstCell();
            XLCellValue oldR = ri.Value, oldC = ci.Value;
            int rows = X.RowCount(), cols = X.ColumnCount();
            var res = new XLCellValue[rows + 1, cols + 1];
            for (int i = 2; i <= rows; i++)
                for (int j = 2; j <= cols; j++)
                {
                    ri.Value = X.Cell(1, j).Value;
                    ci.Value = X.Cell(i, 1).Value;
                    book.Recalculate();
                    res[i, j] = X.Cell(1, 1).Value;
                }
            ri.Value = oldR;
            ci.Value = oldC;
            for (int i = 2; i <= rows; i++)
                for (int j = 2; j <= cols; j++) X.Cell(i, j).Value = res[i, j];
            book.Recalculate();
            return true;
        }

        // Layout and formats.
        public dynamic Hidden
        {
            get => ColumnWise ? Worksheet.X.Column(C1).IsHidden : Worksheet.X.Row(R1).IsHidden;
            set
            {
                bool h = Convert.ToBoolean(value);
                if (ColumnWise) { if (h) Worksheet.X.Columns(C1, C2).Hide(); else Worksheet.X.Columns(C1, C2).Unhide(); }
                else if (h) Worksheet.X.Rows(R1, R2).Hide(); else Worksheet.X.Rows(R1, R2).Unhide();
            }
        }
        public dynamic RowHeight { get => Worksheet.X.Row(R1).Height; set => Worksheet.X.Rows(R1, R2).Height = Convert.ToDouble(value); }
        public dynamic ColumnWidth { get => Worksheet.X.Column(C1).Width; set => Worksheet.X.Columns(C1, C2).Width = Convert.ToDouble(value); }
        public dynamic AutoFit()
        {
            if (ColumnWise) Worksheet.X.Columns(C1, C2).AdjustToContents();
            else Worksheet.X.Rows(R1, R2).AdjustToContents();
            return true;
        }

        internal void Style(Action<IXLStyle> f) { foreach (var a in Areas) f(a.Style); }
        public dynamic NumberFormat { get => X.FirstCell().Style.NumberFormat.Format; set => Style(s => s.NumberFormat.Format = (string)value); }
        public dynamic WrapText { get => X.FirstCell().Style.Alignment.WrapText; set => Style(s => s.Alignment.WrapText = Convert.ToBoolean(value)); }
        public dynamic HorizontalAlignment
        {
            set
            {
                int v = Convert.ToInt32(value);
                Style(s => s.Alignment.Horizontal = v == -4108 ? XLAlignmentHorizontalValues.Center : v == 7 ? XLAlignmentHorizontalValues.CenterContinuous
                    : v == -4131 ? XLAlignmentHorizontalValues.Left : v == -4152 ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.General);
            }
        }
        public dynamic VerticalAlignment
        {
            set
            {
                int v = Convert.ToInt32(value);
                Style(s => s.Alignment.Vertical = v == -4108 ? XLAlignmentVerticalValues.Center : v == -4160 ? XLAlignmentVerticalValues.Top : XLAlignmentVerticalValues.Bottom);
            }
        }
        public Font Font => new Font(this);
        public Interior Interior => new Interior(this);
        public Borders Borders => new Borders(this);

        public IEnumerator GetEnumerator()
        {
            foreach (var a in Areas)
            {
                var r = new Range(Worksheet, a, kind);
                int n = kind == 'l' ? a.ColumnCount() : a.RowCount(), m = kind == 'c' ? a.ColumnCount() : 1;
                for (int i = 1; i <= n; i++)
                    for (int j = 1; j <= m; j++)
                        yield return kind == 'r' ? r.Block(r.R1 + i - 1, r.C1, r.R1 + i - 1, r.C2, 'r')
                            : kind == 'l' ? r.Block(r.R1, r.C1 + i - 1, r.R2, r.C1 + i - 1, 'l') : r.Cell(i, j);
            }
        }

        // Late binding as COM does it: a member name in any case, and an indexed property invoked
        // like a method. The C# binder tries the class's own members first.
        PropertyInfo Prop(string name) => GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var p = Prop(binder.Name);
            result = p?.GetValue(this);
            return p != null;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            var p = Prop(binder.Name);
            p?.SetValue(this, value);
            return p != null;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = Prop(binder.Name)?.GetValue(this) is Indexed ix ? ix[args[0], args.Length > 1 ? args[1] : null] : null;
            return result != null;
        }
    }

    public class Font
    {
        readonly Range r;
        internal Font(Range r) { this.r = r; }
        public object Bold { set => r.Style(s => s.Font.Bold = Convert.ToBoolean(value)); }
        public object Size { set => r.Style(s => s.Font.FontSize = Convert.ToDouble(value)); }
    }

    public class Interior
    {
        readonly Range r;
        internal Interior(Range r) { this.r = r; }
        /// <summary>An OLE colour (0xBBGGRR).</summary>
        public object Color
        {
            set
            {
                int c = Convert.ToInt32(value);
                r.Style(s => s.Fill.BackgroundColor = XLColor.FromArgb(c & 0xFF, (c >> 8) & 0xFF, (c >> 16) & 0xFF));
            }
        }
        /// <summary>Only xlNone (-4142), which removes the fill, is written.</summary>
        public object ColorIndex { set { if (Convert.ToInt32(value) == -4142) Pattern = XlPattern.xlPatternNone; } }
        public object Pattern { set { if (Convert.ToInt32(value) == (int)XlPattern.xlPatternNone) r.Style(s => s.Fill.PatternType = XLFillPatternValues.None); } }
        public object ThemeColor { set => r.Style(s => s.Fill.BackgroundColor = XLColor.FromTheme((XLThemeColor)(Convert.ToInt32(value) - 1))); }
        /// <summary>Lightens or darkens the theme colour already set.</summary>
        public object TintAndShade
        {
            set => r.Style(s =>
            {
                var c = s.Fill.BackgroundColor;
                if (c.ColorType == XLColorType.Theme) s.Fill.BackgroundColor = XLColor.FromTheme(c.ThemeColor, Convert.ToDouble(value));
            });
        }
    }

    public class Borders
    {
        readonly Range r;
        internal Borders(Range r) { this.r = r; }
        public Border this[XlBordersIndex Index] => new Border(r, Index);
        /// <summary>An XlLineStyle, or true / false, for every edge and inside line.</summary>
        public object LineStyle
        {
            set
            {
                var st = Border.StyleOf(value);
                r.Style(s => { s.Border.OutsideBorder = st; s.Border.InsideBorder = st; });
            }
        }
    }

    public class Border
    {
        readonly Range r;
        readonly XlBordersIndex i;
        XLBorderStyleValues style = XLBorderStyleValues.Thin;
        internal Border(Range r, XlBordersIndex i) { this.r = r; this.i = i; }

        internal static XLBorderStyleValues StyleOf(object v)
        {
            if (v is bool b) return b ? XLBorderStyleValues.Thin : XLBorderStyleValues.None;
            int n = Convert.ToInt32(v);
            return n == (int)XlLineStyle.xlDash ? XLBorderStyleValues.Dashed : n == (int)XlLineStyle.xlLineStyleNone ? XLBorderStyleValues.None : XLBorderStyleValues.Thin;
        }

        public object LineStyle { set { style = StyleOf(value); Apply(); } }
        /// <summary>Only xlThin is written, which is the weight a line gets here.</summary>
        public object Weight { set => Apply(); }

        void Apply()
        {
            foreach (var a in r.Areas)
            {
                int rows = a.RowCount(), cols = a.ColumnCount();
                switch (i)
                {
                    case XlBordersIndex.xlEdgeLeft: a.FirstColumn().Style.Border.LeftBorder = style; break;
                    case XlBordersIndex.xlEdgeRight: a.LastColumn().Style.Border.RightBorder = style; break;
                    case XlBordersIndex.xlEdgeTop: a.FirstRow().Style.Border.TopBorder = style; break;
                    case XlBordersIndex.xlEdgeBottom: a.LastRow().Style.Border.BottomBorder = style; break;
                    case XlBordersIndex.xlInsideVertical: if (cols > 1) a.Range(1, 1, rows, cols - 1).Style.Border.RightBorder = style; break;
                    case XlBordersIndex.xlInsideHorizontal: if (rows > 1) a.Range(1, 1, rows - 1, cols).Style.Border.BottomBorder = style; break;
                }
            }
        }
    }
}
