/*
 * Runs the group D ribbon jobs end to end through a Host that opens a workbook, clicks ribbon
 * buttons by name, drives the jobs' forms and records the message boxes they show. Each test
 * builds its own project with DuAn, then calls the jobs in the order their sheets depend on: cost
 * table, VAT and income tax, loan interest, cash flow, report, sensitivity. The asserts read back
 * cell values, formulas, sheet visibility, the active sheet and the recorded dialogs. No state is
 * shared between tests; each Host is disposed at the end of its using block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVEVIK;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Jobs of group D (X6, X25-X31, X37-X39) run from their ribbon buttons on a project made by the
// new-project button, on a small yearly project: 10 periods (2024..2033), study 1, preparation 1,
// construction 2, so operation starts at period index 4.
public class JobsDTests
{
    /// <summary>
    /// The hidden state compared against is xlSheetVeryHidden, so a sheet hidden with plain
    /// xlSheetHidden would fail these asserts.
    /// </summary>
    static readonly Excel.XlSheetVisibility Hien = Excel.XlSheetVisibility.xlSheetVisible, An = Excel.XlSheetVisibility.xlSheetVeryHidden;

    static double So(Excel.Worksheet ws, string o) => Convert.ToDouble(ws.Range[o].Value2 ?? 0.0);
    /// <summary>
    /// For an empty cell Formula returns an empty string, which is why the helper-row check
    /// compares a null expectation as "".
    /// </summary>
    static string F(Excel.Worksheet ws, string o) => (string)ws.Range[o].Formula;
    /// <summary>
    /// An object[] fills a one-row range left to right (H10:J10 gets 300, 400, 300), and a string
    /// starting with "=" is stored as a formula.
    /// </summary>
    static void Dat(Excel.Worksheet ws, string o, object v) => ws.Range[o].Value2 = v;

    /// <summary>A new project of the given revenue type (ThongTin!D18) with numbers a user enters:
    /// investment 300/400/300 in periods 1..3 (VAT 10%), operating revenue 500 a period from period 4
    /// (VAT 50), two cost items on 8.CPSX from period 4: variable 200 and fixed 100.</summary>
    internal static void DuAn(Host host, int loaiDoanhThu)
    {
        // The writes below go to sheets of the project this call creates, so it must come first.
        host.NewProject();
        // The revenue type picks which cost and tax sheets later jobs show: 1 uses 8.CPSX and
        // 9.Vat+TNDN1, 2 uses 8.CPBH and 9.Vat+TNDN2, 3 uses both cost sheets and 9.Vat+TNDN.
        Dat(host.Sheet(Bien.nameS_thongTin), "D18", loaiDoanhThu);
        Excel.Worksheet v = host.Sheet(Bien.nameS_VonDTXD), dt = host.Sheet(Bien.nameS_DoanhThu1), cp = host.Sheet(Bien.nameS_CPSX);
        // Columns H..J are periods 1..3 on the investment sheet; row 10 holds the amounts and row
        // 19 their 10% VAT.
        Dat(v, "H10:J10", new object[] { 300, 400, 300 });
        Dat(v, "H19:J19", new object[] { 30, 40, 30 });
        foreach (string c in new[] { "Q", "R", "S", "T", "U", "V" })
        {
            // Row 14 is revenue, row 15 its VAT and row 16 the total with VAT (500 + 50 = 550), in
            // columns Q..V for periods 4..9.
            Dat(dt, c + "14", 500); Dat(dt, c + "15", 50); Dat(dt, c + "16", 550);
        }
        foreach (string c in new[] { "O", "P", "Q", "R", "S", "T" })
        {
            // On 8.CPSX the operating periods start at column O; row 11 is the first variable item
            // and row 14 the fixed item.
            Dat(cp, c + "11", 200); Dat(cp, c + "14", 100);
        }
    }

    [Fact]
    public void X25_CostTableFollowsTimelineAndSumsNumberedItems()
    {
        // The Host sits in a using block so the workbook is released even when an assert throws.
        using (var host = new Host())
        {
            DuAn(host, 1);
            Excel.Worksheet cp = host.Sheet(Bien.nameS_CPSX), tt = host.Sheet(Bien.nameS_thongTin);
            // A second variable item, and a note row the user left unnumbered (column C empty): it is not summed.
            host.Type(cp, 12, 3, "2"); host.Type(cp, 12, 4, "Điện năng"); host.Type(cp, 12, 15, "50");
            // Row 15 has text but no number in column C, so its 999 must stay out of the total:
            // 250 + 100 = 350, not 1349.
            cp.Range["E15"].Value2 = "Ghi chú"; cp.Range["O15"].Value2 = 999;
            // Raising the period count to 12 makes the table reach index 11 (year 2035) in column
            // V, which carries the Ccuoi end marker.
            Dat(tt, "B17", 12);

            Assert.True(host.Click("btn_bangChiPhiSanXuatTimeline"));

            Assert.Empty(host.Dialogs);
            Assert.Equal("Ccuoi", cp.Range["V1"].Value2);
            Assert.Equal(2035, So(cp, "V7"));
            Assert.Equal(11, So(cp, "V9"));
            // Variable total 200 + 50 = 250, fixed 100, total 350, VAT 10% = 35, total with VAT
            // 385; column N lies before operation and stays 0.
            Assert.Equal(250, So(cp, "O10"));
            Assert.Equal(100, So(cp, "O13"));
            Assert.Equal(350, So(cp, "O16"));
            Assert.Equal(35, So(cp, "O17"), 6);
            Assert.Equal(385, So(cp, "O18"), 6);
            Assert.Equal(0, So(cp, "N16"));
            // Revenue type 1 shows only 8.CPSX and makes it the active sheet; 8.CPBH stays very
            // hidden.
            Assert.Equal(Hien, cp.Visible);
            Assert.Equal(An, host.Sheet(Bien.nameS_CPBH).Visible);
            Assert.Equal(Bien.nameS_CPSX, host.App.ActiveSheet.Name);
        }
    }

    [Theory]
    [InlineData(2, false, true, "8.CPBH")]
    [InlineData(3, true, true, "8.CPBH")]
    public void X25_RevenueTypeChoosesTheCostSheets(int loai, bool cpsx, bool cpbh, string active)
    {
        using (var host = new Host())
        {
            DuAn(host, loai);
            Assert.True(host.Click("btn_bangChiPhiSanXuatTimeline"));
            Assert.Equal(cpsx ? Hien : An, host.Sheet(Bien.nameS_CPSX).Visible);
            Assert.Equal(cpbh ? Hien : An, host.Sheet(Bien.nameS_CPBH).Visible);
            Assert.Equal(active, host.App.ActiveSheet.Name);
            // 8.CPBH keeps its period columns from K and sums only lines numbered above 0 in
            // column C, the same rule as the note row on 8.CPSX.
            Assert.Equal("=SUMIF(C11:C12,\">0\",K11:K12)", F(host.Sheet(Bien.nameS_CPBH), "K10"));
        }
    }

    /// <summary>With the cell sel of ws active, clicks btn_themChiPhi and, in its form, method pp (none for 0) and OK.</summary>
    static Form ThemChiPhi(Host host, Excel.Worksheet ws, string sel, int pp)
    {
        // The add-cost job places the new line at the selection, so the sheet must be active and
        // the cell selected before the click.
        ws.Activate();
        ws.Range[sel].Select();
        Assert.True(host.Click("btn_themChiPhi"));
        Form f = host.Form<frm_themChiPhi>();
        // With pp 0 no method is ticked in the form; Find searches nested controls, and [0] throws
        // if the name is missing.
        if (pp > 0) ((RadioButton)f.Controls.Find("rdb_PP" + pp, true)[0]).Checked = true;
        ((Button)f.Controls.Find("btn_dongY", true)[0]).PerformClick();
        // The form is returned so callers can check IsDisposed: disposed means OK closed it, not
        // disposed means it refused and stayed open.
        return f;
    }

    [Fact]
    public void X26_AddsAGrowingCostLineThatTheTableSums()
    {
        using (var host = new Host())
        {
            DuAn(host, 1);
            Excel.Worksheet cp = host.Sheet(Bien.nameS_CPSX), tt = host.Sheet(Bien.nameS_thongTin);
            host.Click("btn_bangChiPhiSanXuatTimeline");

            // E12 is the free row after the first block; two rows are inserted there, the line
            // numbered 2 and its usage helper row, which pushes the later rows down by two.
            Form f = ThemChiPhi(host, cp, "E12", 1);

            Assert.True(f.IsDisposed);
            // thongTin!B64 keeps the number of the method chosen in the form.
            Assert.Equal(1, So(tt, "B64"));
            Assert.Equal("Dphi", cp.Range["A15"].Value2);
            Assert.Equal(new object[] { 1.0, 2.0, null }, new[] { cp.Range["C11"].Value2, cp.Range["C12"].Value2, cp.Range["C13"].Value2 });
            Assert.Equal("Chi phí biến đổi", cp.Range["D12"].Value2);
            Assert.Equal("Giá trị", cp.Range["E12"].Value2);
            Assert.Equal("Hệ số sử dụng", cp.Range["E13"].Value2);
            Assert.Null(cp.Range["N12"].Value2);
            // Each period takes the base in G times C3, grows it by H for every period since
            // column O (P9 - O9) and multiplies by that period's usage in row 13; nothing is
            // written before operation, so N12 is empty.
            Assert.Equal("=G12*C3*(1+H12)^(P9-O9)*P13", F(cp, "P12"));

            // Base 100 growing 10% a period, used fully from operation on.
            host.Type(cp, 12, 7, "100"); host.Type(cp, 12, 8, "0.1");
            Dat(cp, "O13:T13", 1);
            host.Click("btn_bangChiPhiSanXuatTimeline");
            // Worked: 100 × 1.1^1 × 1 = 110 in P and 100 × 1.1^2 = 121 in Q; the variable total
            // P10 is 200 + 110 = 310 and the total, now on row 18, is 310 + 100 = 410.
            Assert.Equal(110, So(cp, "P12"), 6);
            Assert.Equal("110", cp.Range["P12"].Text); // the thousands format shows no decimals
            Assert.Equal(121, So(cp, "Q12"), 6);
            Assert.Equal(310, So(cp, "P10"), 6);
            Assert.Equal(410, So(cp, "P18"), 6);

            // A click outside the blocks' free rows adds nothing; no method chosen: the form says so and stays.
            ThemChiPhi(host, cp, "E19", 1);
            // The marker on row 18 is unchanged and D19 is empty, so no rows were inserted.
            Assert.Equal("CP-vat", cp.Range["A18"].Value2);
            Assert.Null(cp.Range["D19"].Value2);
            // Nor does a click on a filled line of the first block: the line keeps its values.
            ThemChiPhi(host, cp, "E11", 1);
            // The first line keeps 200 and the new line keeps its formula, so nothing was
            // overwritten or inserted.
            Assert.Equal(200, So(cp, "O11"));
            Assert.Equal("=G12*C3*(1+H12)^(P9-O9)*P13", F(cp, "P12"));
            Dat(tt, "B64", 0);
            // With B64 at 0 and no radio button ticked, the form reports the missing method and
            // stays open.
            f = ThemChiPhi(host, cp, "E14", 0);
            Assert.False(f.IsDisposed);
            Assert.Contains("Bạn cần chọn phương pháp tính chi phí", host.Dialogs.Last());
            Assert.Null(cp.Range["D14"].Value2);
        }
    }

    /// <summary>
    /// Cases are sheet, method, revenue type, period column, helper-row label, rate formula and
    /// link; on 8.CPBH the first period column is K.
    /// </summary>
    [Theory]
    [InlineData("8.CPSX", 3, 1, "O", "Chi phí đầu tư xây dựng", "=O16*G15", "='4.2.PB.HM'!F8")]
    [InlineData("8.CPSX", 3, 3, "O", "Chi phí đầu tư xây dựng", "=O16*G15", "='7.PB.SP'!G6")]
    [InlineData("8.CPSX", 4, 1, "O", "Đối tượng", "=O16*G15", null)]
    [InlineData("8.CPSX", 2, 2, "O", "Doanh thu", "=O16*G15", null)]
    [InlineData("8.CPBH", 4, 3, "K", "Đối tượng", "=K16*G15", null)]
    [InlineData("8.CPBH", 2, 3, "K", "Doanh thu", "=K16*G15", "='7.PB.SP1'!H3")]
    public void X26_MethodsLabelAndLinkTheHelperRow(string sheet, int pp, int loai, string cot, string nhan, string giaTri, string heSo)
    {
        using (var host = new Host())
        {
            DuAn(host, loai);
            Excel.Worksheet cp = host.Sheet(sheet);
            // 8.CPBH is very hidden until the cost table job runs, and a very hidden sheet cannot
            // be activated, so it is shown first.
            cp.Visible = Hien;
            ThemChiPhi(host, cp, "E15", pp);
            Assert.Equal("Chi phí cố định", cp.Range["D15"].Value2);
            Assert.Equal("Tỷ lệ", cp.Range["E15"].Value2);
            Assert.Equal(nhan, cp.Range["E16"].Value2);
            // For these methods the line's value is the helper row below it times the rate in G15;
            // only some method and revenue-type pairs link the helper row to an allocation sheet,
            // the others leave it empty.
            Assert.Equal(giaTri, F(cp, cot + "15"));
            Assert.Equal(heSo ?? "", F(cp, cot + "16"));
            // The rate cell is formatted as a whole percentage.
            Assert.Equal("0%", cp.Range["G15"].NumberFormat);
            Assert.Equal("CP-vat", cp.Range["A18"].Value2);
        }
    }

    [Fact]
    public void X27_VatAndIncomeTaxCarryTheFirstLossForward()
    {
        using (var host = new Host())
        {
            DuAn(host, 1);
            // The first operating period costs 800 (a loss); the construction cost of 500 is amortised over 5 periods.
            Dat(host.Sheet(Bien.nameS_CPSX), "O11", 700);
            // 500 over 5 periods puts 100 of amortisation in each of periods 4..8.
            Dat(host.Sheet(Bien.nameS_PhanBoHM), "F8", 500);
            host.Click("btn_bangChiPhiSanXuatTimeline");

            Assert.True(host.Click("btn_thueVAT"));

            Excel.Worksheet t = host.Sheet(Bien.nameS_VatTNDN1);
            Assert.Empty(host.Dialogs);
            Assert.Equal(Bien.nameS_VatTNDN1, host.App.ActiveSheet.Name);
            Assert.Equal(An, host.Sheet(Bien.nameS_VatTNDN).Visible);
            Assert.Equal(An, host.Sheet(Bien.nameS_VatTNDN2).Visible);
            Assert.Equal(300, So(t, "J7"));
            Assert.Equal(30, So(t, "L10"));
            Assert.Equal(-30, So(t, "O12"), 6);
            Assert.Equal(0, So(t, "J14"));
            // Period 4: 500 - 800 - 100 = -400; period 5: 500 - 300 - 100 = 100.
            Assert.Equal(-400, So(t, "O29"), 6);
            Assert.Equal(100, So(t, "P29"), 6);
            Assert.Equal(-400, So(t, "J35"), 6);
            // The 400 loss is used 100 a period in P..S, leaving nothing by T.
            Assert.Equal(new[] { -100.0, -100, -100, -100, 0 }, new[] { "P", "Q", "R", "S", "T" }.Select(c => Math.Round(So(t, c + "30"), 6)));
            Assert.Equal(0, So(t, "S43"), 6);
            // Tax is 0 in S, where the carried loss still covers the profit, and 40 in T, where
            // none is left.
            Assert.Equal(40, So(t, "T43"), 6);
            // Only the loss row of this block is shown; the rows either side stay hidden.
            Assert.False((bool)t.Range["A35"].EntireRow.Hidden);
            Assert.True((bool)t.Range["A34"].EntireRow.Hidden);
            Assert.True((bool)t.Range["A36"].EntireRow.Hidden);
            // The land cost (5.Dat) is booked from the start period in I26 (4) to the last (9): 6 periods, all of it.
            Dat(host.Sheet(Bien.nameS_TienDat), "L8", 600);
            Assert.Equal(600, So(t, "J26"));
            // 600 over 6 periods is 100 each: N, period 3, is before the start and gets 0, O and T
            // get 100.
            Assert.Equal(new[] { 0.0, 100, 100 }, new[] { "N", "O", "T" }.Select(c => Math.Round(So(t, c + "26"), 6)));
        }
    }

    [Theory]
    [InlineData(2, "9.Vat+TNDN2", "Tnhap", "='6.Dthu2'!K14")]
    [InlineData(3, "9.Vat+TNDN", "Tnhap1", "='6.Dthu1'!M14")]
    public void X27_RevenueTypeChoosesTheTaxSheet(int loai, string sheet, string dongThuNhap, string lienKet)
    {
        using (var host = new Host())
        {
            DuAn(host, loai);
            Assert.True(host.Click("btn_thueVAT"));
            Excel.Worksheet t = host.Sheet(sheet);
            Assert.Equal(sheet, host.App.ActiveSheet.Name);
            // Exactly one of the three tax sheets ends up visible.
            Assert.Equal(1, new[] { Bien.nameS_VatTNDN, Bien.nameS_VatTNDN1, Bien.nameS_VatTNDN2 }.Count(n => host.Sheet(n).Visible == Hien));
            // The row found for the marker in column 1 is used, and the revenue link is checked
            // one row below it in column K.
            int d = new Chung().timDong_TheoNoiDungCot(t, 1, dongThuNhap);
            Assert.Equal(lienKet, F(t, "K" + (d + 1)));
        }
    }

    /// <summary>Clicks btn_laiVay and, in frm_PPtinhLaiVay, the interest method (1 average balance, 2 opening balance) and OK.</summary>
    static void LaiVay(Host host, int cach)
    {
        Assert.True(host.Click("btn_laiVay"));
        Form f = host.Form<frm_PPtinhLaiVay>();
        ((RadioButton)f.Controls.Find(cach == 1 ? "rdb_duNoBinhQuan" : "rdb_duNoDauKy", true)[0]).Checked = true;
        ((Button)f.Controls.Find("btn_dongY", true)[0]).PerformClick();
        // A disposed form shows that OK accepted the choice and closed it.
        Assert.True(f.IsDisposed);
    }

    [Fact]
    public void X28_LoanInterestOnTheAverageBalanceReachesInvestmentAndTax()
    {
        using (var host = new Host())
        {
            DuAn(host, 1);
            host.Click("btn_bangChiPhiSanXuatTimeline");
            host.Click("btn_thueVAT");

            LaiVay(host, 1);

            Excel.Worksheet lv = host.Sheet(Bien.nameS_LaiVay), tt = host.Sheet(Bien.nameS_thongTin);
            Assert.Empty(host.Dialogs);
            // thongTin!C26 keeps the chosen interest method.
            Assert.Equal(1, So(tt, "C26"));
            Assert.Equal(Bien.nameS_LaiVay, host.App.ActiveSheet.Name);
            // Period 1: need 300, equity 30% (BAOCAO!E47), loan 210; 9% (BAOCAO!E48) on the average of
            // 210 and 210 + interest, which is circular: interest = 18.9 / 0.955.
            Assert.Equal("='BAOCAO'!E47", F(lv, "I12"));
            Assert.Equal(210, So(lv, "L14"), 6);
            // Interest i = 9% × (210 + 210 + i) / 2 = 18.9 + 0.045i, so i = 18.9 / 0.955 ≈ 19.79.
            Assert.Equal(18.9 / 0.955, So(lv, "L16"), 3);
            // The interest total of the construction periods is carried into the total investment
            // on TMDT.
            Assert.Equal(So(lv, "J17"), So(host.Sheet(Bien.nameS_TMDT), "I23"), 6);
            Assert.True(So(lv, "J17") > 0);
            // Interest in operation is an expense of the type-1 income tax sheet.
            Excel.Worksheet t = host.Sheet(Bien.nameS_VatTNDN1);
            Assert.Equal("='10.LaiVay'!O18", F(t, "O28"));
            Assert.Equal(So(lv, "O16"), So(t, "O28"), 6);
            // Period 4 profit is revenue 500 less costs 300 less that period's interest.
            Assert.Equal(500 - 300 - So(lv, "O16"), So(t, "O29"), 3);

            LaiVay(host, 2);
            Assert.Equal(2, So(tt, "C26"));
            // On the opening balance there is no circularity: 9% × 210 = 18.9.
            Assert.Equal(18.9, So(lv, "L16"), 3);
        }
    }

    [Fact]
    public void X29_CashFlowGivesNpvIrrBenefitCostAndPayback()
    {
        using (var host = new Host())
        {
            DuAn(host, 1);
            Excel.Worksheet dt = host.Sheet(Bien.nameS_DoanhThu1);
            // Revenue with VAT of 900 makes operation profitable enough for a positive NPV and a
            // real IRR.
            foreach (string c in new[] { "Q", "R", "S", "T", "U", "V" }) Dat(dt, c + "16", 900);
            host.Click("btn_bangChiPhiSanXuatTimeline");
            host.Click("btn_thueVAT");
            LaiVay(host, 1);

            Assert.True(host.Click("btn_dongTien1"));

            Excel.Worksheet d = host.Sheet(Bien.nameS_DongTien), lv = host.Sheet(Bien.nameS_LaiVay);
            Assert.Empty(host.Dialogs);
            Assert.Equal(Bien.nameS_DongTien, host.App.ActiveSheet.Name);
            // Net flow by period: -300, -400, -300 in construction, then 900 - 330 for six periods; 10% (BAOCAO!E45).
            double[] dong = { 0, -300, -400, -300, 570, 570, 570, 570, 570, 570 };
            // Index 0 is the undiscounted period 0, so period i is divided by (1 + r)^i.
            Func<double, double> npv = r => dong.Select((v, i) => v / Math.Pow(1 + r, i)).Sum();
            Assert.Equal(0.1, So(d, "H22"));
            Assert.Equal("/năm", d.Range["I22"].Value2);
            Assert.Equal(npv(0.1), So(d, "J22"), 6);
            // The IRR in J23 is checked as the rate at which this NPV is 0.
            Assert.Equal(0, npv(So(d, "J23")), 6);
            double thu = dong.Select((v, i) => (i > 3 ? 900 : 0) / Math.Pow(1.1, i)).Sum();
            // Benefit over cost: discounted revenue divided by discounted cost, where cost is
            // revenue less NPV.
            Assert.Equal(thu / (thu - npv(0.1)), So(d, "J24"), 6);
            // The discounted flows turn positive during period 6: payback = 5 periods + the part of period 6 needed.
            double den5 = dong.Take(6).Select((v, i) => v / Math.Pow(1.1, i)).Sum();
            // Worked: periods 0..5 sum to about -85.46 at 10%, period 6 adds 570 / 1.1^6 ≈ 321.75,
            // so payback ≈ 5 + 85.46 / 321.75 ≈ 5.27.
            Assert.Equal(5 + Math.Abs(den5 / (570 / Math.Pow(1.1, 6))), So(d, "J25"), 6);
            // With the loan: the loan comes in, its repayment goes out.
            Assert.Equal("='10.LaiVay'!L14", F(d, "L29"));
            Assert.Equal(So(lv, "L14"), So(d, "L29"), 6);
            Assert.Equal(So(lv, "O19"), So(d, "O32"), 6);
            // The with-loan section is discounted at its own rate of 12%.
            Assert.Equal(0.12, So(d, "H40"));
        }
    }

    [Fact]
    public void X30_ReportLinksTheResultsAndSpellsTheTotalInvestment()
    {
        using (var host = new Host())
        {
            DuAn(host, 1);
            Dat(host.Sheet(Bien.nameS_TMDT), "K8", 1234567); // thousands of đồng (TMDT!K2)
            Dat(host.Sheet(Bien.nameS_TienDat), "L8", 250000);
            host.Click("btn_bangChiPhiSanXuatTimeline");
            host.Click("btn_thueVAT");
            host.Click("btn_dongTien1");

            Assert.True(host.Click("btnXuatBaoCao"));

            Excel.Worksheet bc = host.Sheet(Bien.nameS_BaoCao), tm = host.Sheet(Bien.nameS_ThuyetMinh), d = host.Sheet(Bien.nameS_DongTien);
            Assert.Empty(host.Dialogs);
            Assert.Equal(Bien.nameS_BaoCao, host.App.ActiveSheet.Name);
            // The report divides thousands by 1000 into millions: 1234567 becomes 1234.567, and
            // land 250000 becomes 250.
            Assert.Equal(1234.567, So(bc, "G5"), 6); // millions
            Assert.Equal(250, So(bc, "G6"), 6);
            Assert.Equal(So(d, "J22") / 1000, So(bc, "G10"), 9);
            Assert.Equal(So(d, "J23"), So(bc, "G11"), 9);
            Assert.Equal("/năm", bc.Range["H11"].Value2);
            Assert.Equal(So(d, "J41"), So(bc, "G16"), 9);
            // The explanation sheet multiplies thousands by 1000 into đồng and spells that total
            // out in words in C7.
            Assert.Equal(1234567000, So(tm, "C5"));
            Assert.Equal("Một tỷ hai trăm ba mươi tư triệu năm trăm sáu mươi bảy nghìn đồng chẵn", tm.Range["C7"].Value2);
        }
    }

    /// <summary>Clicks btn_chayDoNhay, ticks the named factors in frm_chonDoNhay (and no others) and clicks OK.</summary>
    static Form DoNhay(Host host, params string[] yeuTo)
    {
        Assert.True(host.Click("btn_chayDoNhay"));
        Form f = host.Form<frm_chonDoNhay>();
        // Every checkbox in the group box is set, so any factor not named is unticked and earlier
        // ticks do not carry over.
        foreach (CheckBox c in f.Controls.Find("grb_Chekbox", true)[0].Controls.OfType<CheckBox>()) c.Checked = yeuTo.Contains(c.Name);
        ((Button)f.Controls.Find("btn_dongY", true)[0]).PerformClick();
        return f;
    }

    [Fact]
    public void X31_SensitivityTableRecomputesNpvForEachPairOfFactors()
    {
        using (var host = new Host())
        {
            DuAn(host, 1);
            Excel.Worksheet dt = host.Sheet(Bien.nameS_DoanhThu1), cp = host.Sheet(Bien.nameS_CPSX), tt = host.Sheet(Bien.nameS_thongTin);
            // Revenue 900 a period, scaled by the sheet's sensitivity multiplier C3; an added cost line of 100 a period, which scales by 8.CPSX!C3.
            foreach (string c in new[] { "Q", "R", "S", "T", "U", "V" }) Dat(dt, c + "16", "=900*$C$3");
            host.Click("btn_bangChiPhiSanXuatTimeline");
            ThemChiPhi(host, cp, "E12", 1);
            // Base 100, no growth, full usage: 100 a period, 110 with VAT, the 110b term below.
            Dat(cp, "G12", 100); Dat(cp, "H12", 0); Dat(cp, "O13:T13", 1);
            host.Click("btn_thueVAT");
            host.Click("btn_dongTien1");

            Form f = DoNhay(host, "ckb_Dthu1", "ckb_CPSX");

            Excel.Worksheet bc = host.Sheet(Bien.nameS_BaoCao);
            Assert.True(f.IsDisposed);
            Assert.Equal(Bien.nameS_BaoCao, host.App.ActiveSheet.Name);
            // Each chosen factor's multiplier now points at the report's input cells, while an
            // unchosen one is fixed at 100%.
            Assert.Equal("='BAOCAO'!M20", F(cp, "C3"));
            Assert.Equal("='BAOCAO'!F24", F(dt, "C3"));
            Assert.Equal("=100%", F(host.Sheet(Bien.nameS_LaiVay), "C3"));
            Assert.Equal("CHI PHÍ SẢN XUẤT VẬN HÀNH", bc.Range["I21"].Value2);
            Assert.Equal("DOANH THU TỪ HOẠT ĐỘNG SẢN XUẤT VẬN HÀNH", bc.Range["J22"].Value2);
            // Only the two flags for the chosen factors are set to 1.
            Assert.Equal(new object[] { 0.0, 0.0, 1.0, 0.0, 1.0, 0.0, 0.0 }, new[] { "B52", "B53", "B54", "B55", "B56", "B57", "B58" }.Select(o => tt.Range[o].Value2));
            Assert.Equal(1, So(tt, "C26"));
            // NPV at 10% with revenue x a and the added cost (with VAT) x b: periods 4..9 net 900a - 330 - 110b.
            Func<double, double, double> npv = (a, b) => -300 / 1.1 - 400 / Math.Pow(1.1, 2) - 300 / Math.Pow(1.1, 3)
                + Enumerable.Range(4, 6).Sum(i => (900 * a - 330 - 110 * b) / Math.Pow(1.1, i));
            string[] cot = { "I", "J", "K", "L", "M" };
            // The grid's rows take the revenue multiplier from column H and its columns the cost
            // multiplier from row 23; each cell must equal the NPV for that pair.
            for (int r = 24; r <= 28; r++)
                foreach (string c in cot)
                    Assert.Equal(npv(So(bc, "H" + r), So(bc, c + "23")), So(bc, c + r), 6);
            // Opposite corners differ, so the multipliers really vary across the grid.
            Assert.NotEqual(So(bc, "I24"), So(bc, "M28"));
            // At both multipliers 1 the cash-flow NPV holds: operating periods net 900 - 330 - 110
            // = 460.
            Assert.Equal(npv(1, 1), So(host.Sheet(Bien.nameS_DongTien), "J22"), 6);

            // One factor only: the form says two are needed and stays open.
            f = DoNhay(host, "ckb_XD");
            Assert.False(f.IsDisposed);
            // The failed run leaves the flags of the previous run in place.
            Assert.Equal(1, So(tt, "B54"));
        }
    }

    [Theory]
    [InlineData(1, new[] { "8.CPSX", "6.Dthu1", "9.Vat+TNDN1", "10.LaiVay", "11.D.TIEN", "4.1.VonDTXD", "5.Dat" }, new[] { "S", "U", "S", "S", "S", "O", "V" })]
    [InlineData(2, new[] { "8.CPBH", "6.Dthu2", "9.Vat+TNDN2", "10.LaiVay" }, new[] { "S", "S", "S", "S" })]
    public void X39_FarTimelineColumnsHideAndShowAgain(int loai, string[] sheets, string[] cot)
    {
        using (var host = new Host())
        {
            DuAn(host, loai);
            host.Click("btn_thueVAT");
            Excel.Worksheet tt = host.Sheet(Bien.nameS_thongTin);
            // Study 1 + preparation 1 + construction 2 + 5 operating periods stay shown; of 10 periods the last hides.
            Assert.True(host.Click("btn_AnHienCotTimline"));
            Assert.Empty(host.Dialogs);
            Assert.Equal(1, So(tt, "B63"));
            for (int i = 0; i < sheets.Length; i++)
            {
                Excel.Worksheet ws = host.Sheet(sheets[i]);
                // On each sheet only the far column hides; its neighbours on both sides stay
                // shown.
                Assert.True((bool)ws.Columns[cot[i]].Hidden, sheets[i]);
                Assert.False((bool)ws.Range[cot[i] + "1"].Offset[0, -1].EntireColumn.Hidden, sheets[i]);
                Assert.False((bool)ws.Range[cot[i] + "1"].Offset[0, 1].EntireColumn.Hidden, sheets[i]);
            }
            Assert.True(host.Click("btn_AnHienCotTimline"));
            // thongTin!B63 records the state: 1 after hiding, 2 after showing again.
            Assert.Equal(2, So(tt, "B63"));
            Assert.All(sheets, n => Assert.False((bool)host.Sheet(n).Columns[cot[Array.IndexOf(sheets, n)]].Hidden));

            // A construction of 9 periods leaves nothing to hide: the message lists the sheets.
            Dat(tt, "B14", 9);
            host.Click("btn_AnHienCotTimline");
            Assert.Contains("Sheet " + sheets[0] + ": cotDauAn > cotCuoiAn", host.Dialogs.Last());
            // Nor do the contingency and capital tables of either method (C22) hide their last period column then.
            Dat(tt, "C22", loai);
            host.Click("btn_tienDoSuDungVon");
            host.Click("btn_phanBoVDTXDtheoTienDo");
            // The sheet names follow C22: method 1 uses 3.DP and 4.1.VonDTXD, the other method the
            // underscored sheets.
            Assert.False((bool)host.Sheet(loai == 1 ? "3.DP" : "_3.DP").Columns["R"].Hidden);
            Assert.False((bool)host.Sheet(loai == 1 ? "4.1.VonDTXD" : "4.1.VonDTXD_").Columns["P"].Hidden);
        }
    }

    [Theory]
    [InlineData("btn_hienBangNoiSuy", "btn_anBangNoiSuy", "NoiSuy")]
    [InlineData("btn_hienBangHeSoVung", "btn_anBangHeSoVung", "Vung")]
    public void X37_X38_TableShowsAndHidesAgain(string hien, string an, string sheet)
    {
        using (var host = new Host())
        {
            // These tables need no project data, so no DuAn.
            host.NewProject();
            Excel.Worksheet ws = host.Sheet(sheet);
            Assert.Equal(An, ws.Visible);
            Assert.True(host.Click(hien));
            Assert.Equal(Hien, ws.Visible);
            Assert.Equal(sheet, host.App.ActiveSheet.Name);
            // A second show keeps the sheet shown and a second hide keeps it hidden, with no
            // message either time.
            Assert.True(host.Click(hien));
            Assert.Equal(Hien, ws.Visible);
            Assert.True(host.Click(an));
            Assert.Equal(An, ws.Visible);
            // Hiding the sheet also moves the active sheet elsewhere.
            Assert.NotEqual(sheet, host.App.ActiveSheet.Name);
            Assert.True(host.Click(an));
            Assert.Equal(An, ws.Visible);
            Assert.Empty(host.Dialogs);
        }
    }

    [Fact]
    public void X6_ShowsTheInstalledVersion()
    {
        // The job looks for the exe in a fixed folder under Program Files.
        string thuMuc = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "TELTAREN-FS");
        string exe = Path.Combine(thuMuc, "CheckLicenseWF.exe");
        using (var host = new Host())
        {
            // The first message is right only if the exe is absent, which the cleanup below
            // restores for the next run.
            Assert.False(File.Exists(exe));
            Assert.True(host.Click("btn_phienBan"));
            Assert.Equal("Không tìm thấy file CheckLicenseWF.exe trong thư mục cài đặt TELTAREN-FS.", host.Dialogs.Last());

            Directory.CreateDirectory(thuMuc);
            // The copied file is the CheckLicenseWF assembly, so the version shown is that
            // assembly's, 1.0.0.0.
            File.Copy(typeof(CheckLicenseWF.Data.QuanLyData).Assembly.Location, exe);
            try
            {
                Assert.True(host.Click("btn_phienBan"));
                Assert.Equal("Version hiện tại của phần mềm là: 1.0.0.0", host.Dialogs.Last());
            }
            finally { Directory.Delete(thuMuc, true); }
        }
    }
}
