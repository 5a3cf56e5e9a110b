// Part of the Excel stand-in: Excel's worksheet functions NPV and IRR, which ClosedXML's
// calculation lacks (it gives #NAME?). A formula that calls them is worked out by putting each
// call's result, computed here from the cells it names, in place of the call and letting ClosedXML
// evaluate the rest; the formula itself stays as written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    internal static class Financial
    {
        static readonly Regex Call = new Regex(@"(?<![A-Za-z0-9_.])(NPV|IRR)\(", RegexOptions.IgnoreCase);
        static readonly Regex Reference = new Regex(@"^(('[^']+'|[A-Za-z0-9_.]+)!)?\$?[A-Za-z]{1,3}\$?\d+(:\$?[A-Za-z]{1,3}\$?\d+)?$");

        internal static bool Calls(string formula) => Call.IsMatch(formula);

        /// <summary>The value of a cell's formula that calls NPV or IRR.</summary>
        internal static XLCellValue Evaluate(IXLCell c)
        {
            string at = c.Address.ToString(), f = c.FormulaA1;
            Match m;
            while ((m = Call.Match(f)).Success)
            {
                var args = new List<string>();
                int depth = 0, from = m.Index + m.Length, i = from - 1;
                bool text = false, name = false;
                for (; i < f.Length; i++)
                {
                    char ch = f[i];
                    if (ch == '"' && !name) text = !text;
                    else if (ch == '\'' && !text) name = !name;
                    if (text || name) continue;
                    if (ch == '(') depth++;
                    else if (ch == ')' && --depth == 0) { args.Add(f.Substring(from, i - from)); break; }
                    else if (ch == ',' && depth == 1) { args.Add(f.Substring(from, i - from)); from = i + 1; }
                }
                string result;
                try
                {
                    result = m.Groups[1].Value.ToUpperInvariant() == "NPV" ? Npv(c.Worksheet, at, args) : Irr(c.Worksheet, at, args);
                }
                catch (ArgumentException e) { result = e.Message; }
                f = f.Substring(0, m.Index) + result + f.Substring(i + 1);
            }
            return c.Worksheet.Evaluate(f, at);
        }

        /// <summary>The numbers an argument gives: a reference's numeric cells in row order (text and
        /// blanks are left out, as Excel does), or an expression's value. An error stops the call.</summary>
        static List<double> Numbers(IXLWorksheet ws, string at, string arg)
        {
            arg = arg.Trim();
            IEnumerable<XLCellValue> values;
            if (Reference.IsMatch(arg))
            {
                var range = arg.Contains("!") ? ws.Workbook.Range(arg) : ws.Range(arg.Replace("$", ""));
                values = range.Cells().Select(c => c.HasFormula ? c.CachedValue : c.Value).ToList();
            }
            else values = new[] { ws.Evaluate(arg, at) };
            var numbers = new List<double>();
            foreach (var v in values)
            {
                if (v.IsError) throw new ArgumentException(v.GetError() == XLError.NumberInvalid ? "#NUM!" : "#VALUE!");
                if (v.IsNumber) numbers.Add(v.GetNumber());
            }
            return numbers;
        }

        static string Number(double d) => "(" + d.ToString("R", CultureInfo.InvariantCulture) + ")";

        /// <summary>NPV(rate, value1, ...): the values discounted one period each, the first by one period.</summary>
        static string Npv(IXLWorksheet ws, string at, List<string> args)
        {
            double rate = Numbers(ws, at, args[0]).Single();
            var values = args.Skip(1).SelectMany(a => Numbers(ws, at, a)).ToList();
            return Number(values.Select((v, i) => v / Math.Pow(1 + rate, i + 1)).Sum());
        }

        /// <summary>IRR(values, [guess]): the rate at which the values' NPV from period 0 is zero, by
        /// Newton's method from the guess (10%); #NUM! when the values do not change sign or it does not converge.</summary>
        static string Irr(IXLWorksheet ws, string at, List<string> args)
        {
            var v = Numbers(ws, at, args[0]);
            double r = args.Count > 1 && args[1].Trim() != "" ? Numbers(ws, at, args[1]).Single() : 0.1;
            if (!v.Any(x => x > 0) || !v.Any(x => x < 0)) return "#NUM!";
            for (int k = 0; k < 100; k++)
            {
                double f = 0, d = 0;
                for (int i = 0; i < v.Count; i++)
                {
                    f += v[i] / Math.Pow(1 + r, i);
                    d -= i * v[i] / Math.Pow(1 + r, i + 1);
                }
                double next = r - f / d;
                if (double.IsNaN(next) || double.IsInfinity(next) || next <= -1) return "#NUM!";
                if (Math.Abs(next - r) < 1e-12) return Number(next);
                r = next;
            }
            return "#NUM!";
        }
    }
}
