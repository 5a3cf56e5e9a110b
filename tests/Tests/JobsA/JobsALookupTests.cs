using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALVEVIK;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Job X2: a code typed in column B of a cost sheet opens the matching lookup form (SheetChange),
// and the row ticked there is written into the typed row. The sample rows are those of the SQL
// scripts beside Template.xlsx.
public class JobsALookupTests
{
    internal static T F<T>(object form, string name) =>
        (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    /// <summary>Types code at row, column B; ticks the grid row holding the text chon (else the first; the search
    /// gives its matches in no set order) in the form it opens and presses OK. Returns the grid's item count.</summary>
    internal static int Pick<TF>(Host host, Excel.Worksheet ws, int row, string code, string grid, string chon = null) where TF : Form
    {
        host.Type(ws, row, 2, code);
        TF f = host.Form<TF>();
        Assert.NotNull(f);
        var dgv = F<DataGridView>(f, grid);
        int n = dgv.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
        int pick = chon == null ? 0 : dgv.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.Value) == chon)).Index;
        dgv.Rows[pick].Cells[0].Value = true;
        F<Button>(f, "btn_dongY").PerformClick();
        Application.DoEvents();
        Assert.Null(host.Form<TF>());
        return n;
    }

    internal static string Fx(Excel.Worksheet ws, string cell) => Convert.ToString(ws.Range[cell].Formula);

    [Fact]
    public void X2_BuildingCodeFillsItemAndItsEquipmentRow()
    {
        using (var host = new Host())
        {
            host.NewProject();
            Excel.Worksheet ws = host.Sheet(Bien.nameS_XD);
            // Gxd (11), work item HM 1 (12), free rows 13-14, Gtb (15), HM 1 (16), Gtc (19).
            Assert.Equal(2, Pick<frm_traSuatVonDauTu>(host, ws, 13, "M.11", "dgv_suatVDT", "M.11.02"));
            Assert.Equal("M.11.02", ws.Range["C13"].Value2);
            Assert.Equal("1.000 đ/m2 sàn", ws.Range["E13"].Value2);
            Assert.Equal("=9460*N6/L6", Fx(ws, "G13"));
            Assert.Equal("=G3", Fx(ws, "H13"));
            Assert.Equal("=F13*PRODUCT(G13:J13)", Fx(ws, "M13"));
            Assert.Equal("=M13/(1+M5)", Fx(ws, "K13"));
            Assert.Null(ws.Range["B13"].Value2);
            // Its equipment row, under HM 1 of the Gtb block, links back to it.
            Assert.Equal("=D13", Fx(ws, "D17"));
            Assert.Equal("=990*N6/L6", Fx(ws, "G17"));

            // The last free row: a row is added inside the block and the item stays on one row.
            Pick<frm_traSuatVonDauTu>(host, ws, 14, "trường học", "dgv_suatVDT");
            Assert.Equal("M.12.01", ws.Range["C14"].Value2);
            Assert.Equal("=F14*PRODUCT(G14:J14)", Fx(ws, "M14"));
            Assert.Null(ws.Range["B15"].Value2);
            Assert.Null(ws.Range["M15"].Value2);
            Assert.Equal("Gtb", ws.Range["C16"].Value2);
            Assert.Equal("=D14", Fx(ws, "D19"));
            Assert.Equal(9460.0, (double)ws.Range["G13"].Value2);
        }
    }

    [Fact]
    public void X2_BuildingCodeWithoutWorkItemOnlyWarns()
    {
        using (var host = new Host())
        {
            host.NewProject();
            Excel.Worksheet ws = host.Sheet(Bien.nameS_XD);
            ws.Range["C12"].Value2 = "";
            host.Type(ws, 13, 2, "M.11");
            Assert.Null(host.Form<frm_traSuatVonDauTu>());
            Assert.Contains(host.Dialogs, d => d.StartsWith("Bạn cần phải thêm hạng mục công trình trước"));
            Assert.Null(ws.Range["C13"].Value2);

            // With HM 1 back, a code committed by clicking a cell above the block opens the lookup and no warning.
            ws.Range["C12"].Value2 = "HM 1";
            host.Dialogs.Clear();
            ws.Range["D5"].Select();
            ws.Range["B13"].Value2 = "M.11";
            Assert.NotNull(host.Form<frm_traSuatVonDauTu>());
            Assert.Empty(host.Dialogs);
        }
    }

    [Fact]
    public void X2_RateFormWritesAndClearsOnlyInsideItsBlock()
    {
        using (var host = new Host())
        {
            host.NewProject();
            Excel.Worksheet ws = host.Sheet(Bien.nameS_XD);
            // The placeholder text as a code: the whole list is shown.
            host.Type(ws, 13, 2, "Tìm kiếm");
            var f = host.Form<frm_traSuatVonDauTu>();
            Assert.NotEqual(0, F<DataGridView>(f, "dgv_suatVDT").Rows.Count);
            f.Close();

            // OK with the active cell moved to another sheet, to row 1, or onto the row below Gxd (11).
            Excel.Worksheet tt = host.Sheet(Bien.nameS_thongTin);
            host.Type(ws, 13, 2, "M.11");
            tt.Activate();
            tt.Range["C6"].Select();
            F<Button>(host.Form<frm_traSuatVonDauTu>(), "btn_dongY").PerformClick();
            Assert.Equal(2025.0, tt.Range["C5"].Value2);
            host.Type(ws, 13, 2, "M.11");
            ws.Range["B1"].Select();
            F<Button>(host.Form<frm_traSuatVonDauTu>(), "btn_dongY").PerformClick();
            Assert.Null(host.Form<frm_traSuatVonDauTu>());
            host.Type(ws, 13, 2, "M.11");
            ws.Range["B12"].Select();
            f = host.Form<frm_traSuatVonDauTu>();
            F<DataGridView>(f, "dgv_suatVDT").Rows[0].Cells[0].Value = true;
            F<Button>(f, "btn_dongY").PerformClick();
            Assert.Equal("Gxd", ws.Range["C11"].Value2);
            Assert.Equal("I", ws.Range["B11"].Value2);
        }
    }

    // ThongTin!C22 = 2 (one overall rate) looks up on _2.XDTB and writes suatVDT, with no
    // equipment row; ThongTin!C5 picks the year's database.
    [Theory]
    [InlineData(2023, "=8500*N6/L6")]
    [InlineData(2025, "=9350*N6/L6")]
    public void X2_OverallRateComesFromTheYearInC5(int nam, string suat)
    {
        using (var host = new Host())
        {
            host.NewProject();
            Excel.Worksheet tt = host.Sheet(Bien.nameS_thongTin);
            tt.Range["C5"].Value2 = nam;
            tt.Range["C22"].Value2 = 2;
            Excel.Worksheet ws = host.Sheet(Bien.nameS_XD_);
            Pick<frm_traSuatVonDauTu>(host, ws, 13, "M.11.01", "dgv_suatVDT");
            Assert.Equal("M.11.01", ws.Range["C13"].Value2);
            Assert.Equal(suat, Fx(ws, "G13"));
            Assert.Equal("=F13*PRODUCT(G13:J13)", Fx(ws, "M13"));
            Assert.Equal("Gtc", ws.Range["C15"].Value2);
        }
    }

    [Fact]
    public void X2_ConsultingAndOtherCostsFillTheirBlocks()
    {
        using (var host = new Host())
        {
            host.NewProject();
            Excel.Worksheet ws = host.Sheet(Bien.nameS_TMDT);
            // Column D: Gqlda 12, Gtv 15, Gk 18, Gdp 24 (Lvay 23).
            Pick<frm_traChiPhiTuVan>(host, ws, 13, "thiết kế", "dgv_chiPhiTuVan", "Chi phí thiết kế xây dựng công trình");
            Assert.Equal(1.0, ws.Range["B13"].Value2);
            Assert.Equal("Chi phí thiết kế xây dựng công trình", ws.Range["C13"].Value2);
            Assert.Equal("Gqlda1", ws.Range["D13"].Text);
            Assert.Equal("=(Gxd) *K*Kđc", ws.Range["E13"].Text);
            Assert.Equal("=I8", Fx(ws, "F13"));
            Assert.Equal("=VLOOKUP(E3,K.3,2,FALSE)/100", Fx(ws, "G13"));
            Assert.Equal("=I13*E5", Fx(ws, "J13"));
            // The block's last row: a row is added and the typed text below is cleared.
            Pick<frm_traChiPhiTuVan>(host, ws, 14, "giám sát", "dgv_chiPhiTuVan", "Chi phí giám sát lắp đặt thiết bị");
            Assert.Equal("Chi phí giám sát lắp đặt thiết bị", ws.Range["C14"].Value2);
            Assert.Equal("Gqlda2", ws.Range["D14"].Text);
            Assert.Null(ws.Range["B15"].Value2);
            Assert.Equal("Gtv", ws.Range["D16"].Value2);
            // Gtv..Gk: consulting again, numbered in its own block.
            Pick<frm_traChiPhiTuVan>(host, ws, 17, "khả thi", "dgv_chiPhiTuVan");
            Assert.Equal("Gtv1", ws.Range["D17"].Text);
            Assert.Equal("=I8+I10", Fx(ws, "F17"));

            // Gk..Gdp: other costs, filtered by the typed word.
            Assert.Equal(1, Pick<frm_chiPhiKhac>(host, ws, 20, "bảo hiểm", "dgv_chiPhiKhac"));
            Assert.Equal("Chi phí bảo hiểm công trình", ws.Range["C20"].Value2);
            Assert.Equal("Gk1", ws.Range["D20"].Text);
            Assert.Equal("=VLOOKUP(I4,K.2,2,FALSE)/100", Fx(ws, "G20"));
            // The last free row (Gdp-3): the block grows below the numbered row.
            Pick<frm_chiPhiKhac>(host, ws, 22, "kiểm toán", "dgv_chiPhiKhac");
            Assert.Equal("Chi phí kiểm toán độc lập", ws.Range["C22"].Value2);
            Assert.Equal("=I30", Fx(ws, "F22"));
            Assert.Equal("=I22*E5", Fx(ws, "J22"));
            Assert.Equal("Gk2", ws.Range["D22"].Text);
            Assert.Equal("=max(B20:B22)+1", Fx(ws, "B23"));
            Assert.Equal("Lvay", ws.Range["A25"].Value2);
            Assert.Equal("Vtm", ws.Range["D30"].Value2);

            // A number typed in column B is a line number, not a keyword.
            host.Type(ws, 21, 2, "7");
            Assert.Null(host.Form<frm_chiPhiKhac>());
            Assert.Empty(host.Dialogs);
        }
    }

    [Fact]
    public void X2_OtherCostWrittenFromTheTickedRowAfterAnUnticked()
    {
        using (var host = new Host())
        {
            host.NewProject();
            Excel.Worksheet ws = host.Sheet(Bien.nameS_TMDT);
            host.Type(ws, 19, 2, "thẩm");
            var f = host.Form<frm_chiPhiKhac>();
            var dgv = F<DataGridView>(f, "dgv_chiPhiKhac");
            dgv.Rows[0].Cells[0].Value = true;
            dgv.Rows[0].Cells[0].Value = false;
            dgv.Rows[1].Cells[0].Value = true;
            object chon = dgv.Rows[1].Cells[1].Value;
            F<Button>(f, "btn_dongY").PerformClick();
            Assert.Equal(chon, ws.Range["C19"].Value2);
            Assert.Equal(1.0, ws.Range["B19"].Value2);
        }
    }

    [Fact]
    public void X2_BasementRateFillsTheRateColumns()
    {
        using (var host = new Host())
        {
            host.NewProject();
            Excel.Worksheet ws = host.Sheet(Bien.nameS_HamMR);
            // The heading "STT" is at B16; codes are looked up from row 19 on.
            Pick<frm_traSVDT_HMR>(host, ws, 20, "bệnh viện", "dgv_suatVDT");
            Assert.Equal("M.13.01", ws.Range["B20"].Value2);
            Assert.Equal(1375000.0, ws.Range["G20"].Value2);
            Assert.Equal(990000.0, ws.Range["H20"].Value2);
            Assert.Equal(308000.0, ws.Range["I20"].Value2);
            Pick<frm_traSVDT_HMR>(host, ws, 21, "M.11", "dgv_suatVDT", "M.11.02");
            Assert.Equal(9460.0, ws.Range["H21"].Value2);

            host.Type(ws, 22, 2, "TT");
            Assert.Null(host.Form<frm_traSVDT_HMR>());
        }
    }
}
