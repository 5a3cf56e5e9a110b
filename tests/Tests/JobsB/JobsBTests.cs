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
        var ws = h.Sheet(pp == 1 ? "2.XDTB" : "_2.XDTB");
        ws.Activate();
        ws.Range["D14"].Select();
        h.Click("btn_themHangMucXD");
        ws.Range["D14"].Value = "Nhà B";
        // K/L/M = "12"/"13"/"14": before VAT, VAT, total; one line under each item.
        foreach (var (r, k) in new[] { (13, 100e6), (15, 200e6), (19, 50e6) })
            if (pp == 1 || r < 19)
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

            // Deleting HM 1 (formerly HM 2) from its heading takes its linked equipment item too;
            // the emptied block keeps one free row, where X32 adds a new item.
            ws.Range["B12"].Select();
            h.Click("btn_xoaHangMuc");
            Assert.Equal(new[] { "", "", "Gtb" }, new[] { T(ws, "B12"), T(ws, "D12"), T(ws, "A13") });
            Assert.Equal(new[] { "HM 1", "Hạng mục 1", "Gtc" }, new[] { T(ws, "C14"), T(ws, "D14"), T(ws, "A16") });
            Assert.Equal(0, V(ws, "K11"));
            ws.Range["D12"].Select();
            h.Click("btn_themHangMucXD");
            Assert.Equal(new[] { "HM 1", "Gtb" }, new[] { T(ws, "C12"), T(ws, "A14") });
            Assert.Empty(h.Dialogs);
        }
    }
}
