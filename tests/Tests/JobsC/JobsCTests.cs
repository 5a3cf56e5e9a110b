using System;
using System.Reflection;
using System.Windows.Forms;
using CALVEVIK;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Jobs X16–X24 (group C): land cost (5.Dat), revenue (6.Dthu1/6.Dthu2, frm_chonDoanhThu), products,
// and the cost-allocation-per-product tables (7.PB.SP/7.PB.SP2), each run from its ribbon button on
// a project made by the new-project button. ThongTin!B10 = 1 (years), N = B17 = 10 periods.
public class JobsCTests
{
    static string F(Excel.Worksheet ws, string a) => (string)ws.Range[a].Formula;
    static double V(Excel.Worksheet ws, string a) => Convert.ToDouble(ws.Range[a].Value2 ?? 0.0);
    static string T(Excel.Worksheet ws, string a) => (string)ws.Range[a].Text;

    static void Pick(Excel.Worksheet ws, int row, string button, Host host)
    {
        ws.Activate();
        ws.Cells[row, 5].Select();
        host.Click(button);
    }

    /// <summary>Opens frm_chonDoanhThu from its button, ticks the two types and clicks Đồng ý.</summary>
    static frm_chonDoanhThu ChonDoanhThu(Host host, bool loai1, bool loai2)
    {
        host.Click("btn_doanhThu");
        var f = host.Form<frm_chonDoanhThu>();
        Func<string, object> field = n => typeof(frm_chonDoanhThu).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        ((CheckBox)field("cb_Loai1")).Checked = loai1;
        ((CheckBox)field("cb_loai2")).Checked = loai2;
        ((Button)field("btn_dongY")).PerformClick();
        Application.DoEvents();
        return f;
    }

    [Fact]
    public void X16_TienDat_BuildsTimelineAndPaymentRows()
    {
        using (var host = new Host())
        {
            host.NewProject();
            host.Click("btn_tienDat");
            var d = host.Sheet(Bien.nameS_TienDat);
            Assert.Equal(Bien.nameS_TienDat, host.App.ActiveSheet.Name);
            Assert.Equal(new[] { 2024.0, 2033.0, 0.0, 9.0 }, new[] { V(d, "N5"), V(d, "W5"), V(d, "N7"), V(d, "W7") });
            Assert.Equal("=Sum(N9:N10)", F(d, "N8"));
            Assert.Equal("=N8+N11", F(d, "N14"));
            Assert.Equal("='4.1.VonDTXD'!G12*(-1)", F(d, "N16"));
            Assert.Equal("=O17-O16", F(d, "O18"));
            host.Sheet(Bien.nameS_VonDTXD).Range["H12"].Value = 300;
            Assert.Equal(new[] { -300.0, 0.0, 300.0 }, new[] { V(d, "O16"), V(d, "O17"), V(d, "O18") });
            Assert.Empty(host.Dialogs);
        }
    }

    [Fact]
    public void X16_TimeUnitAndTmdtMethodChooseColumnsAndSource()
    {
        using (var host = new Host())
        {
            host.NewProject();
            var tt = host.Sheet(Bien.nameS_thongTin);
            tt.Range["B10"].Value = 2; // quarters: C11, C12, C17 = 40 periods
            tt.Range["C22"].Value = 2; // the alternative sheet set
            host.Click("btn_tienDat");
            var d = host.Sheet(Bien.nameS_TienDat);
            Assert.Equal("Ccuoi", T(d, "BA1")); // N..BA
            Assert.Equal(new[] { 0.0, 39.0 }, new[] { V(d, "N7"), V(d, "BA7") });
            Assert.StartsWith("='4.1.VonDTXD_'!G12", F(d, "N16"));

            tt.Range["B10"].Value = 1;
            host.Click("btn_tienDat");
            Assert.Equal("Ccuoi", T(d, "W1"));
            Assert.Empty(host.Dialogs);
        }
    }

    [Fact]
    public void X17_X18_ThemXoaThuaDat_OneTimeAndYearlyPlots()
    {
        using (var host = new Host())
        {
            host.NewProject();
            host.Click("btn_tienDat");
            var d = host.Sheet(Bien.nameS_TienDat);
            // A mistake the code checks: a marker row is not a plot row, so nothing is written.
            Pick(d, 8, "btn_themThuaDat", host);
            Assert.Equal("", T(d, "D8"));

            foreach (int r in new[] { 9, 10, 12, 13 }) Pick(d, r, "btn_themThuaDat", host);
            Assert.Equal(new[] { "TĐ1", "TĐ2", "TĐ.HN1", "TĐ.HN2" }, new[] { T(d, "D9"), T(d, "D10"), T(d, "D12"), T(d, "D13") });
            Assert.Equal("=PRODUCT(F9:H9)*C3", F(d, "I9"));
            // Plot: amount L, payment period M (the Kỳ index of row 7).
            host.Type(d, 9, 12, "500"); host.Type(d, 9, 13, "1");
            host.Type(d, 10, 12, "700"); host.Type(d, 10, 13, "2");
            host.Type(d, 12, 12, "50"); host.Type(d, 12, 13, "3");
            d.Range["K3"].Value = 0.1; // yearly growth Tle2
            // A yearly plot pays from its period on, grown by Tle2 from the first period: 50 × 1.1^3.
            Assert.Equal(new[] { 0.0, 500.0, 700.0, 66.55, 73.205 }, new[] { V(d, "N14"), V(d, "O14"), V(d, "P14"), Math.Round(V(d, "Q14"), 6), Math.Round(V(d, "R14"), 6) });
            Assert.Equal(1200.0, V(d, "L8"));

            // X18: the first one-time plot goes; the block total and numbering follow.
            Pick(d, 9, "btn_xoaThuaDat", host);
            Assert.Equal("=Sum(N9:N9)", F(d, "N8"));
            Assert.Equal(1.0, V(d, "C9"));
            Assert.Equal(new[] { 0.0, 700.0 }, new[] { V(d, "O13"), V(d, "P13") });
            // Off 5.Dat the buttons do nothing.
            Pick(host.Sheet(Bien.nameS_DoanhThu1), 9, "btn_xoaThuaDat", host);
            Assert.Equal("Tên thửa đất ...", T(d, "E9"));
            Assert.Empty(host.Dialogs);
        }
    }

    [Fact]
    public void X19_DoanhThu_FormSavesTypeAndBuildsBothSheets()
    {
        using (var host = new Host())
        {
            host.NewProject();
            var tt = host.Sheet(Bien.nameS_thongTin);
            tt.Range["D18"].Value = 2;
            // A mistake the form checks: no type ticked. It says so and stays open.
            var f = ChonDoanhThu(host, false, false);
            Assert.Contains("Bạn cần chọn loại sản phẩm", Assert.Single(host.Dialogs));
            Assert.False(f.IsDisposed);
            Assert.Equal(2.0, V(tt, "D18"));
            f.Close();

            ChonDoanhThu(host, true, true);
            Assert.Equal(3.0, V(tt, "D18"));
            Assert.Equal(Bien.nameS_DoanhThu2, host.App.ActiveSheet.Name);
            var d1 = host.Sheet(Bien.nameS_DoanhThu1);
            var d2 = host.Sheet(Bien.nameS_DoanhThu2);
            Assert.Equal(2024.0, V(d1, "M5"));
            Assert.Equal("=SUMIF(C9:C13,\">0\",V9:V13)", F(d1, "V14"));
            // 6.Dthu1: area G, price H, growth J; from the first operating period Q on, revenue =
            // area × utilisation (carried right) × price grown from the first period.
            host.Type(d1, 9, 7, "100"); host.Type(d1, 9, 8, "50"); host.Type(d1, 9, 10, "0.1"); host.Type(d1, 10, 17, "0.8");
            Assert.Equal("", T(d1, "P9"));
            Assert.Equal(new[] { 5856.4, 5856.4 * 1.1 }, new[] { Math.Round(V(d1, "Q14"), 6), Math.Round(V(d1, "R14"), 6) });
            Assert.Equal(585.64, Math.Round(V(d1, "Q15"), 6));
            // 6.Dthu2: units G × price H = I; sales % row 10, payment schedule % row 12.
            host.Type(d2, 9, 7, "10"); host.Type(d2, 9, 8, "1000");
            host.Type(d2, 10, 13, "0.5"); host.Type(d2, 10, 14, "0.5");
            host.Type(d2, 12, 13, "0.3"); host.Type(d2, 12, 14, "0.7");
            Assert.Equal(new[] { 1500.0, 8500.0, 10000.0 }, new[] { V(d2, "M14"), V(d2, "N14"), V(d2, "I11") });
            Assert.Single(host.Dialogs);
        }
    }

    [Fact]
    public void X19_RevenueTypeShowsItsSheetsOnly()
    {
        using (var host = new Host())
        {
            host.NewProject();
            var d1 = host.Sheet(Bien.nameS_DoanhThu1);
            var d2 = host.Sheet(Bien.nameS_DoanhThu2);
            ChonDoanhThu(host, true, false);
            Assert.Equal(1.0, V(host.Sheet(Bien.nameS_thongTin), "D18"));
            Assert.Equal(Bien.nameS_DoanhThu1, host.App.ActiveSheet.Name);
            Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, d2.Visible);

            ChonDoanhThu(host, false, true);
            Assert.Equal(Bien.nameS_DoanhThu2, host.App.ActiveSheet.Name);
            Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, d1.Visible);
            Assert.Equal(Excel.XlSheetVisibility.xlSheetVisible, d2.Visible);
            Assert.Empty(host.Dialogs);
        }
    }

    [Fact]
    public void X20_X21_ThemXoaSanPham()
    {
        using (var host = new Host())
        {
            host.NewProject();
            ChonDoanhThu(host, true, true);
            var d1 = host.Sheet(Bien.nameS_DoanhThu1);
            host.Type(d1, 9, 7, "100"); host.Type(d1, 9, 8, "50"); host.Type(d1, 10, 17, "1");
            d1.Activate();
            host.Click("btn_themSanPham");
            host.Click("btn_themSanPham");
            Assert.Equal(new[] { "SP1", "SP2", "SP3" }, new[] { T(d1, "D9"), T(d1, "D13"), T(d1, "D17") });
            Assert.Equal("=Q19*Q20", F(d1, "Q17"));
            Assert.Equal("D-vat", T(d1, "A22"));
            Assert.Equal(15000.0, V(d1, "Q22"));

            // X21: the block holding the active row goes; the others are renumbered and recoded.
            host.Type(d1, 13, 7, "200");
            Pick(d1, 15, "btn_xoaSanPham", host);
            Assert.Equal(new[] { "SP1", "SP2", "D-vat" }, new[] { T(d1, "D9"), T(d1, "D13"), T(d1, "A18") });
            Assert.Equal(2.0, V(d1, "C13"));
            Assert.Equal("=SUMIF(C9:C17,\">0\",Q9:Q17)", F(d1, "Q18"));
            Assert.Equal(10000.0, V(d1, "Q18"));

            // A mistake the code checks: the last product stays, for btn_themSanPham copies it.
            var d2 = host.Sheet(Bien.nameS_DoanhThu2);
            Pick(d2, 10, "btn_xoaSanPham", host);
            Assert.Contains("ít nhất một sản phẩm", Assert.Single(host.Dialogs));
            Assert.Equal("SP.B1", T(d2, "D9"));
        }
    }

    [Fact]
    public void X22_LapBangTinh_AllocatesItemCostOverSaleProducts()
    {
        using (var host = new Host())
        {
            host.NewProject();
            ChonDoanhThu(host, false, true);
            var d2 = host.Sheet(Bien.nameS_DoanhThu2);
            host.Click("btn_themSanPham");
            host.Click("btn_themSanPham");
            host.Sheet(Bien.nameS_PhanBoHM).Range["G7"].Value = 1000; // the value of item "HM 1"
            host.Click("btn_lapBangTinh");
            var sp = host.Sheet(Bien.nameS_PBCPSP2);
            Assert.Equal(Bien.nameS_PBCPSP2, host.App.ActiveSheet.Name);
            Assert.Equal(new[] { "SP.B1", "SP.B2", "SP.B3", "Ccuoi" }, new[] { T(sp, "G3"), T(sp, "H3"), T(sp, "I3"), T(sp, "J1") });
            Assert.Equal("=IFERROR(VLOOKUP($D12,'5.Dat'!$D$9:$L$10,6,FALSE),0)", F(sp, "F12"));
            sp.Range["G8"].Value = 1; sp.Range["H8"].Value = 3; sp.Range["I8"].Value = 4;
            Assert.Equal(new[] { 1000.0, 125.0, 375.0, 500.0, 1000.0 }, new[] { V(sp, "F7"), V(sp, "G7"), V(sp, "H7"), V(sp, "I7"), V(sp, "J6") });

            // Back to one product: the three product columns become one. A code formula that gives
            // nothing (row 13) is not a product: it gets no column, and the total column keeps clear.
            Pick(d2, 13, "btn_xoaSanPham", host);
            Pick(d2, 13, "btn_xoaSanPham", host);
            d2.Range["C13"].Formula = "=IF(D13=\"\",\"\",1)";
            host.Click("btn_lapBangTinh");
            Assert.Equal(new[] { "SP.B1", "Ccuoi", "" }, new[] { T(sp, "G3"), T(sp, "H1"), T(sp, "H3") });
            Assert.Equal(new[] { 1000.0, 1000.0 }, new[] { V(sp, "G7"), V(sp, "H6") });
            Assert.Empty(host.Dialogs);
        }
    }

    [Fact]
    public void X22_RevenueTypeAndTmdtMethodChooseTableAndSource()
    {
        using (var host = new Host())
        {
            host.NewProject();
            var tt = host.Sheet(Bien.nameS_thongTin);
            ChonDoanhThu(host, true, true);
            host.Click("btn_themSanPham"); // a second sale product on 6.Dthu2
            tt.Range["C22"].Value = 2;
            host.Click("btn_lapBangTinh");
            var sp = host.Sheet(Bien.nameS_PBCPSP);
            Assert.Equal(Bien.nameS_PBCPSP, host.App.ActiveSheet.Name);
            Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, host.Sheet(Bien.nameS_PBCPSP2).Visible);
            Assert.Equal(new[] { "SP1", "SP.B1", "SP.B2", "Csp2", "Ccuoi", "Ccuoi1" },
                new[] { T(sp, "G3"), T(sp, "H3"), T(sp, "I3"), T(sp, "H1"), T(sp, "J1"), T(sp, "K1") });
            Assert.Equal(new[] { "=Sum(G7:G7)", "=Sum(H7:I7)" }, new[] { F(sp, "J7"), F(sp, "K7") });
            Assert.Contains("'4.2.PB.HM_'!$G$5:$G$7,3", F(sp, "F7"));

            tt.Range["D18"].Value = 1;
            host.Click("btn_lapBangTinh");
            Assert.Contains("không cần lập bảng Phân bổ", Assert.Single(host.Dialogs));
        }
    }

    [Fact]
    public void X23_X24_ThemHangMucVaThuaDatPhanBo()
    {
        using (var host = new Host())
        {
            host.NewProject();
            host.Sheet(Bien.nameS_thongTin).Range["D18"].Value = 2;
            host.Click("btn_lapBangTinh");
            var sp = host.Sheet(Bien.nameS_PBCPSP2);
            host.Click("btn_themHM_PhanBo");
            host.Click("btn_themHM_PhanBo");
            Assert.Equal(new[] { 2.0, 3.0 }, new[] { V(sp, "C10"), V(sp, "C13") });
            Assert.Equal(new[] { "=IFERROR($F13*G15,0)", "Gpbdat" }, new[] { F(sp, "G13"), T(sp, "A17") });
            Assert.Equal("=SUMIF($C7:$C16,\">0\",G7:G16)", F(sp, "G6"));

            host.Click("btn_themThuaDatPhanBo");
            Assert.Equal(new[] { "TĐ1", "=IFERROR($F21*G23,0)", "Gcuoi" }, new[] { T(sp, "D21"), F(sp, "G21"), T(sp, "A25") });
            Assert.Equal(2.0, V(sp, "C21"));
            Assert.Equal("=SUMIF($C18:$C24,\">0\",F18:F24)", F(sp, "F17"));

            // Off the allocation sheets the buttons do nothing.
            host.Sheet(Bien.nameS_TienDat).Activate();
            host.Click("btn_themHM_PhanBo");
            Assert.Equal("Gpbdat", T(sp, "A17"));

            // Two items cleared by hand leave seven blank rows, so adding one deletes three: the
            // numbering stops at the moved Gpbdat row and the first plot keeps its number.
            sp.Activate();
            sp.Range["C10:H15"].ClearContents();
            host.Click("btn_themHM_PhanBo");
            Assert.Equal(new[] { "2", "Gpbdat", "1" }, new[] { T(sp, "C10"), T(sp, "A14"), T(sp, "C15") });
            Assert.Empty(host.Dialogs);
        }
    }
}
