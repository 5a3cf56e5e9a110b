using System;
using System.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Jobs X11-X15 and X32-X35 (group B): total investment, contingency, capital schedule and
// allocation, work items, extended basement and the TMDT repair, run from their ribbon buttons on a
// project made from Template.xlsx, behind a ticket written as MainForm writes it.
public class JobsBTests
{
    static string F(Excel.Worksheet ws, string a) => Convert.ToString(ws.Range[a].Formula);
    static double V(Excel.Worksheet ws, string a) => Convert.ToDouble(ws.Range[a].Value2);
    static string T(Excel.Worksheet ws, string a) => Convert.ToString(ws.Range[a].Text);

    /// <summary>A project with two construction items (HM 1, and HM 2 added by X32) and their
    /// amounts, on the sheets of TMDT method pp (ThongTin!C22). Returns the cost sheet.</summary>
    static Excel.Worksheet HaiHangMuc(Host h, int pp)
    {
        h.NewProject();
        h.Sheet("ThongTin").Range["C22"].Value = pp;
        var ws = h.Sheet(pp == 2 ? "_2.XDTB" : "2.XDTB");
        ws.Activate();
        ws.Range["D14"].Select();
        h.Click("btn_themHangMucXD");
        ws.Range["D14"].Value = "Nhà B";
        // K/L/M = "12"/"13"/"14": before VAT, VAT, total; one line under each item.
        foreach (var (r, k) in new[] { (13, 100e6), (15, 200e6), (19, 50e6) })
            if (pp != 2 || r < 19)
            {
                ws.Range["D" + r].Value = "Phần việc " + r;
                ws.Range["K" + r + ":M" + r].Value = new object[] { k, k / 10, k * 1.1 };
            }
        return ws;
    }

    [Fact]
    public void X32_X33_AddAndDeleteWorkItem()
    {
        using (var h = new Host())
        {
            var ws = HaiHangMuc(h, 1);
            // X32: the new item at the cursor, its equipment mirror, the renumbering and subtotals.
            Assert.Equal(new[] { "HM 2", "2", "Nhà B" }, new[] { T(ws, "C14"), T(ws, "B14"), T(ws, "D14") });
            Assert.Equal("Gtb", T(ws, "A16"));
            Assert.Equal("=D14", F(ws, "D18"));
            Assert.Equal(new[] { "HM 2", "2" }, new[] { T(ws, "C18"), T(ws, "B18") });
            Assert.Equal("=SUBTOTAL(9,K15:K15)", F(ws, "K14").ToUpper());
            Assert.Equal(300e6, V(ws, "K11"));
            Assert.Equal(50e6, V(ws, "K16"));
            Assert.Empty(h.Dialogs);

            // A cursor outside the blocks (the Gtc row) deletes nothing.
            ws.Range["D21"].Select();
            h.Click("btn_xoaHangMuc");
            Assert.Equal("HM 2", T(ws, "C14"));

            // X33: the cursor on a line of HM 1 deletes HM 1 with its line; HM 2 moves up and
            // becomes HM 1, its mirror keeps its link, and the totals follow.
            ws.Range["F13"].Select();
            h.Click("btn_xoaHangMuc");
            Assert.Equal(new[] { "HM 1", "1", "Nhà B" }, new[] { T(ws, "C12"), T(ws, "B12"), T(ws, "D12") });
            Assert.Equal(200e6, V(ws, "K11"));
            Assert.Equal("Gtb", T(ws, "A14"));
            // The deleted item's equipment mirror goes too; the remaining one still links to it.
            Assert.Equal(new[] { "HM 1", "=D12" }, new[] { T(ws, "C15"), F(ws, "D15") });

            // Deleting HM 1 (formerly HM 2) from its heading takes its linked equipment item too;
            // the emptied block keeps one free row, where X32 adds a new item.
            ws.Range["B12"].Select();
            h.Click("btn_xoaHangMuc");
            Assert.Equal(new[] { "", "", "Gtb" }, new[] { T(ws, "B12"), T(ws, "D12"), T(ws, "A13") });
            Assert.Equal(new[] { "", "", "Gtc" }, new[] { T(ws, "C14"), T(ws, "D14"), T(ws, "A15") });
            Assert.Equal(0, V(ws, "K11"));
            ws.Range["D12"].Select();
            h.Click("btn_themHangMucXD");
            Assert.Equal(new[] { "HM 1", "Gtb", "=D12" }, new[] { T(ws, "C12"), T(ws, "A14"), F(ws, "D15") });

            // With no free row left in the equipment block (two lines under HM 1), X32 still puts
            // HM 2's header inside it, after HM 1's lines and above Gtc.
            h.NewProject();
            ws = h.Sheet("2.XDTB");
            ws.Range["D17:D18"].Value = new object[,] { { "Máy bơm" }, { "Thang máy" } };
            ws.Activate();
            ws.Range["B13"].Select();
            h.Click("btn_themHangMucXD");
            Assert.Equal(new[] { "HM 2", "Gtb", "=D12" }, new[] { T(ws, "C13"), T(ws, "A16"), F(ws, "D17") });
            Assert.Equal(new[] { "2", "HM 2", "=D13", "Gtc" }, new[] { T(ws, "B20"), T(ws, "C20"), F(ws, "D20"), T(ws, "A21") });
            Assert.Empty(h.Dialogs);
        }
    }

    [Fact]
    public void X33_BlankRowLeftAtTheTopOfTheBlocks()
    {
        using (var h = new Host())
        {
            // HM 2 added two rows below HM 1, and an equipment line of HM 1 typed then cleared:
            // deleting HM 1 leaves a blank row at the top of both sections, above the new HM 1.
            h.NewProject();
            var ws = h.Sheet("2.XDTB");
            ws.Activate();
            ws.Range["D17"].Value = "Máy bơm";
            ws.Range["D14"].Select();
            h.Click("btn_themHangMucXD");
            ws.Range["D18"].Value = "";
            ws.Range["B12"].Select();
            h.Click("btn_xoaHangMuc");
            Assert.Equal(new[] { "", "HM 1", "", "HM 1" }, new[] { T(ws, "C12"), T(ws, "C13"), T(ws, "C16"), T(ws, "C17") });
            Assert.Equal(new[] { "=SUBTOTAL(9,K14:K14)", "=SUBTOTAL(9,K18:K18)" }, new[] { F(ws, "K13").ToUpper(), F(ws, "K17").ToUpper() });
            // The same on the combined sheet of method 2.
            ws = h.Sheet("_2.XDTB");
            ws.Activate();
            ws.Range["D14"].Select();
            h.Click("btn_themHangMucXD");
            ws.Range["B12"].Select();
            h.Click("btn_xoaHangMuc");
            Assert.Equal(new[] { "", "HM 1", "=SUBTOTAL(9,K14:K14)" }, new[] { T(ws, "C12"), T(ws, "C13"), F(ws, "K13").ToUpper() });
            Assert.Empty(h.Dialogs);
        }
    }

    [Fact]
    public void X11_X15_X35_InvestmentChainMethod1()
    {
        using (var h = new Host())
        {
            var xd = HaiHangMuc(h, 1);
            var tmdt = h.Sheet("TMDT");

            // X11: construction and equipment lines linked from 2.XDTB, subtotals, QLDA row, NoiSuy, TM.
            h.Click("btn_TMDT");
            Assert.Equal("TMDT", ((Excel.Worksheet)h.App.ActiveSheet).Name);
            Assert.Equal(new[] { "='2.XDTB'!C12", "='2.XDTB'!C14", "='2.XDTB'!K14" }, new[] { F(tmdt, "D9"), F(tmdt, "D10"), F(tmdt, "I10") });
            Assert.Equal(new[] { "HM 2", "Nhà B" }, new[] { T(tmdt, "D10"), T(tmdt, "C10") });
            Assert.Equal(300e6, V(tmdt, "I8"));
            Assert.Equal(55e6, V(tmdt, "K11"), 3);
            Assert.Equal(350e6 * 0.02, V(tmdt, "K15"), 3); // (Gxd + Gtb) × the QLDA rate of NoiSuy's sample table
            // The figures are in thousands of đồng (TMDT!K2 = 1000): the bracket takes Gxd in billions.
            Assert.Equal(300, V(h.Sheet("NoiSuy"), "D4"), 6);
            Assert.Equal(Math.Round(V(tmdt, "K30")) * 1000, V(h.Sheet("TM"), "C5"));

            // X12: the spread of each item over the periods (its start and end periods in F and G),
            // the amounts by period before VAT and VAT, with both contingencies, linked back to TMDT.
            var dp = h.Sheet("3.DP");
            h.Click("btn_tienDoSuDungVon");
            Assert.Equal(new[] { "HM 1", "HM 2" }, new[] { T(dp, "D11"), T(dp, "D12") });
            dp.Range["F12:G12"].Value = new object[] { 2, 2 };
            Assert.Equal(new[] { 0.5, 0.5, 1 }, new[] { V(dp, "K11"), V(dp, "L11"), V(dp, "K12") });
            Assert.Equal(250e6, V(dp, "H25")); // HM 2: construction 200 + equipment 50
            Assert.Equal(250e6, V(dp, "K25"));
            Assert.Equal("='3.DP'!H32", F(tmdt, "I27"));
            Assert.Equal(V(dp, "H30") * 0.05, V(tmdt, "I27"), 3);
            Assert.Equal(V(dp, "H52"), V(tmdt, "J28"), 3);

            // X13: capital by period = contingency amounts × (1 + rate) × (1 + escalation); the
            // grand total row equals the total investment.
            var vdt = h.Sheet("4.1.VonDTXD");
            h.Click("btn_phanBoVDTXDtheoTienDo");
            Assert.Equal("='3.DP'!K25*(1+'3.DP'!K31)*(1+'3.DP'!K33)", F(vdt, "I14"));
            Assert.Equal("HM 2", T(vdt, "D14"));
            Assert.Equal(V(tmdt, "K30"), V(vdt, "F10"), 3);

            // X14: item columns, the item values and the shared costs spread in proportion.
            var pb = h.Sheet("4.2.PB.HM");
            h.Click("btn_lapBangPhanBoTheoHM");
            Assert.Equal(new[] { "HM 1", "HM 2" }, new[] { T(pb, "G5"), T(pb, "H5") });
            Assert.Equal(V(vdt, "F14"), V(pb, "H9"), 3);
            Assert.Equal(V(vdt, "F15") * V(pb, "H9") / V(pb, "F9"), V(pb, "H10"), 3);
            Assert.Equal(V(tmdt, "I30"), V(pb, "F8"), 3);
            // The allocation block spreads HM 2 by the criteria typed in its middle row.
            pb.Range["D15"].Value = "HM 2";
            pb.Range["G16:H16"].Value = new object[] { 1, 3 };
            Assert.Equal("Nhà B", T(pb, "E15"));
            Assert.Equal(V(pb, "H8") * 0.75, V(pb, "H15"), 3);

            // X15: a second allocation block below the first, numbered, with its criteria cleared,
            // and SUMIF totals on the Gpb row.
            h.Click("btn_themHangMucPhanBo");
            Assert.Equal(new[] { "2", "HM 2", "" }, new[] { T(pb, "C18"), T(pb, "D18"), T(pb, "G19") });
            Assert.Equal("=SUMIF($C15:$C20,\">0\",H15:H20)", F(pb, "H14"));
            Assert.Equal(V(pb, "H15"), V(pb, "H14"), 3);

            // X35: the TMDT total before VAT is rebuilt from the VAT column's formula.
            tmdt.Range["I30"].Value = "";
            h.Click("btn_loiRepTMDT");
            Assert.Equal("=I7+I8+I11+I14+I17+I20+I26", F(tmdt, "I30"));
            Assert.Empty(h.Dialogs);
        }
    }

    [Fact]
    public void X11_FewerEquipmentItemsThanConstructionItems()
    {
        using (var h = new Host())
        {
            var xd = HaiHangMuc(h, 1);
            var tmdt = h.Sheet("TMDT");
            h.Click("btn_TMDT");
            // X33 on HM 1's equipment item deletes it alone; X11 again lists the one left.
            xd.Activate();
            xd.Range["D17"].Select();
            h.Click("btn_xoaHangMuc");
            h.Click("btn_TMDT");
            Assert.Equal(new[] { "='2.XDTB'!K17", "Gqlda" }, new[] { F(tmdt, "I12"), T(tmdt, "A13") });
            Assert.Equal(50e6, V(tmdt, "I11"));
            Assert.Equal(300e6, V(tmdt, "I8"));
            Assert.Empty(h.Dialogs);
        }
    }

    [Fact]
    public void Method2Sheets_AndSixPeriods()
    {
        using (var h = new Host())
        {
            var xd = HaiHangMuc(h, 2);
            h.Sheet("ThongTin").Range["B17"].Value = 6;
            foreach (var b in new[] { "btn_TMDT", "btn_tienDoSuDungVon", "btn_phanBoVDTXDtheoTienDo", "btn_lapBangPhanBoTheoHM" }) h.Click(b);
            Excel.Worksheet tmdt = h.Sheet("_TMDT"), dp = h.Sheet("_3.DP"), vdt = h.Sheet("4.1.VonDTXD_"), pb = h.Sheet("4.2.PB.HM_");
            Assert.Equal(Excel.XlSheetVisibility.xlSheetVisible, tmdt.Visible);
            Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, h.Sheet("TMDT").Visible);
            Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, h.Sheet("4.1.VonDTXD").Visible);
            Assert.Equal(new[] { "='_2.XDTB'!C14", "HM 2" }, new[] { F(tmdt, "D10"), T(tmdt, "D10") });
            Assert.Equal(300e6, V(tmdt, "I8"));
            Assert.Equal("=round('_TMDT'!K18*'_TMDT'!$K$5,-3)", F(h.Sheet("TM"), "C5"));
            // Six periods: 3.DP keeps columns I..N, the capital table G..L.
            Assert.Equal(new[] { "Kỳ 5", "" }, new[] { T(dp, "N9"), T(dp, "O9") });
            Assert.Equal(200e6, V(dp, "H23"));
            Assert.Equal("='_3.DP'!H28", F(tmdt, "I16"));
            Assert.Equal("=sum(G14:L14)", F(vdt, "F14"));
            Assert.Equal("='_3.DP'!N23*(1+'_3.DP'!N27)*(1+'_3.DP'!N29)", F(vdt, "L14"));
            Assert.Equal("", F(vdt, "M14"));
            Assert.Equal(V(tmdt, "K18"), V(vdt, "F10"), 3);
            Assert.Equal(V(vdt, "F14"), V(pb, "H9"), 3);
            Assert.Equal("='_TMDT'!I13", F(pb, "F11")); // interest: the row after Gkbs+1

            pb.Activate();
            h.Click("btn_themHangMucPhanBo");
            Assert.Equal(new[] { "2", "HM 1" }, new[] { T(pb, "C18"), T(pb, "D18") });
            // The TMDT repair is for method 1 only.
            tmdt.Range["I18"].Value = "";
            h.Click("btn_loiRepTMDT");
            Assert.Equal("", F(tmdt, "I18"));
            Assert.Empty(h.Dialogs);
        }
    }

    [Fact]
    public void X34_ExtendedBasement()
    {
        using (var h = new Host())
        {
            h.NewProject();
            var xd = h.Sheet("2.XDTB");
            var hmr = h.Sheet("2.1.HMR");
            xd.Activate();
            // The mistake its code checks: no item above the cursor yet.
            xd.Range["B12"].Value = "";
            xd.Range["D13"].Select();
            h.Click("btn_hamMoRong");
            Assert.Contains("TẠO HẠNG MỤC", Assert.Single(h.Dialogs));
            Assert.Equal("", T(xd, "C13"));
            xd.Range["B12"].Value = 1;

            // On HM 1's last line (the row before Gtb, where a row is inserted first): the parameter
            // table on 2.1.HMR (below its last used row, 16), the basement line priced from it, and
            // its equipment line.
            xd.Range["D14"].Select();
            h.Click("btn_hamMoRong");
            Assert.Equal("2.1.HMR", ((Excel.Worksheet)h.App.ActiveSheet).Name);
            Assert.Equal(new[] { "HM 1", "Kdc" }, new[] { T(hmr, "C17"), T(hmr, "E25") });
            Assert.Equal(new[] { "HamMR", "Hầm mở rộng", "='2.1.HMR'!K17*N6", "Gtb" }, new[] { T(xd, "C14"), T(xd, "D14"), F(xd, "G14"), T(xd, "A16") });
            Assert.Equal(new[] { "HamMR", "='2.XDTB'!D14", "Hầm mở rộng" }, new[] { T(xd, "C18"), F(xd, "D18"), T(xd, "D18") });
            // Floor areas N, Nnoi, Nnoiham; rates with and without basement (H construction, I
            // equipment); land areas Nxdham/Nxdnoi = 1.5, so Kdc = 1 - (1 - 0.9) / 0.5 × 0.5 = 0.9.
            hmr.Range["F18:F20"].Value = new object[,] { { 1000 }, { 800 }, { 200 } };
            hmr.Range["H21:I22"].Value = new object[,] { { 10, 2 }, { 9, 1.5 } };
            hmr.Range["F23:F24"].Value = new object[,] { { 300 }, { 200 } };
            xd.Range["F14"].Value = 200;
            Assert.Equal(0.9, V(hmr, "F25"), 9);
            Assert.Equal((1000 * 10 - 800 * 9) / 200.0 * 0.9, V(xd, "G14"), 9);
            Assert.Equal(200 * 12.6, V(xd, "M14"), 9);
            Assert.Equal(200 * 12.6 / 1.1, V(xd, "K14"), 9);
            Assert.Equal(200 * 3.6, V(xd, "M18"), 9);
            // The item's subtotal and the equipment item's subtotal include the two lines.
            Assert.Equal(new[] { 200 * 12.6, 200 * 12.6 }, new[] { V(xd, "M12"), V(xd, "M11") });
            Assert.Equal(new[] { 200 * 3.6, 200 * 3.6 }, new[] { V(xd, "M17"), V(xd, "M16") });

            // With the equipment block full, a second basement line's mirror goes after its last
            // line, above Gtc, and HM 1's equipment header keeps its link.
            xd.Range["D19"].Value = "Máy bơm";
            xd.Activate();
            xd.Range["D13"].Select();
            h.Click("btn_hamMoRong");
            Assert.Equal(new[] { "=D12", "='2.XDTB'!D13", "Gtc" }, new[] { F(xd, "D17"), F(xd, "D20"), T(xd, "A21") });
            Assert.Single(h.Dialogs);
        }
    }

    [Fact]
    public void NoMethodOrOutsideTheBlocks_ChangesNothing()
    {
        using (var h = new Host())
        {
            var xd = HaiHangMuc(h, 0); // ThongTin!C22 = 0: no TMDT method chosen
            foreach (var b in new[] { "btn_TMDT", "btn_tienDoSuDungVon", "btn_phanBoVDTXDtheoTienDo", "btn_lapBangPhanBoTheoHM", "btn_loiRepTMDT" }) h.Click(b);
            Assert.Equal("", F(h.Sheet("TMDT"), "D9"));
            Assert.Equal("", F(h.Sheet("3.DP"), "H10"));
            Assert.Equal("", F(h.Sheet("4.1.VonDTXD"), "F10"));
            Assert.Equal("HM 1", T(h.Sheet("4.2.PB.HM"), "G5"));
            Assert.Equal("2.XDTB", ((Excel.Worksheet)h.App.ActiveSheet).Name);
            // An allocation block is added only on the allocation sheet, an item only inside a block.
            h.Click("btn_themHangMucPhanBo");
            Assert.Equal("", T(h.Sheet("4.2.PB.HM"), "C18"));
            xd.Range["D22"].Select();
            h.Click("btn_themHangMucXD");
            Assert.Equal(new[] { "", "Gtc" }, new[] { T(xd, "C22"), T(xd, "A21") });
            Assert.Empty(h.Dialogs);
        }
    }
}
