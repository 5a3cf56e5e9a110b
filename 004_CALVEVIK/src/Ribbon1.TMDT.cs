/*
 * Builds one of two summary worksheets from the item rows of a source worksheet, choosing the pair
 * of sheets by the value of Bien.loaiPP_TMDT(): 1 uses wsTMDT with wsXD, 2 uses wsTMDT_ with
 * wsXD_. For each marked block it counts the source rows whose column B is not empty, deletes or
 * inserts rows so the target block has that many rows, writes link formulas one row per item, and
 * writes SUM formulas in the row above the block. Mode 1 also fills a second block, links seven
 * subtotals into wsNoiSuy and builds the first row of the "Gqlda" block. Both modes end by linking
 * a rounded cell in wsThuyetMinh. Every row number comes from the truyvan lookups and is read
 * again after rows move.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelTools = Microsoft.Office.Tools.Excel;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Security.Policy;
using System.Management;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        private void btn_TMDT_Click(object sender, RibbonControlEventArgs e)
        {
            // Any exception from the lookups or the Excel calls lands in the catch below, and the
            // finally block runs on every path, including a mode value other than 1 or 2, which
            // does nothing after fetching the sheets.
            try
            {
                // This call is paired with truyvan.onScr(true) in the finally block, so the second
                // call is reached even when an error stops the work halfway.
                truyvan.offScr();
                // Each sheet is fetched by the name held in Bien, so the active workbook must
                // contain every one of these names before anything is written.
                Excel.Workbook thisWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                Worksheet wsXD = thisWorkbook.Sheets[Bien.nameS_XD] as Worksheet;
                Worksheet wsXD_ = thisWorkbook.Sheets[Bien.nameS_XD_] as Worksheet;
                Worksheet wsTMDT = thisWorkbook.Sheets[Bien.nameS_TMDT] as Worksheet;
                Worksheet wsTMDT_ = thisWorkbook.Sheets[Bien.nameS_TMDT_] as Worksheet;
                Worksheet wsThongTin = thisWorkbook.Sheets[Bien.nameS_thongTin] as Worksheet;
                Worksheet wsNoiSuy = thisWorkbook.Sheets[Bien.nameS_noiSuy] as Worksheet;
                Worksheet wsGPMB = thisWorkbook.Sheets[Bien.nameS_GPMB] as Worksheet;
                Worksheet wsThuyetMinh = thisWorkbook.Sheets[Bien.nameS_ThuyetMinh] as Worksheet;

                // Mode 1 fills the two blocks "Gxd" and "Gtb" and the interpolation links, while
                // mode 2 (below) fills only the "Gdtxd" block of the other sheet pair.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    // Only one of the two summary sheets stays visible. The other is set to
                    // xlSheetVeryHidden, which Excel's own Unhide command cannot undo.
                    if (wsTMDT.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        wsTMDT.Visible = XlSheetVisibility.xlSheetVisible;
                    }
                    if (wsTMDT_.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        wsTMDT_.Visible = XlSheetVisibility.xlSheetVeryHidden;
                    }
                    // Throughout this method, the row just above a block's first row is treated as
                    // that block's header row, and that is where the totals are written.
                    int dongDauGbt = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gbt");
                    int dongDauGbt_GPMB = truyvan.timDongDauNameSheet(Bien.nameS_GPMB, "B", 2, "Gbt");
                    wsTMDT.Cells[dongDauGbt - 1, "J"] = 0;
                    wsTMDT.Cells[dongDauGbt - 1, "K"].Formula = "=I" + (dongDauGbt - 1) + "+J" + (dongDauGbt - 1) + "";

                    // The source range runs from the row found for "Gxd" to the row found for
                    // "Gtb". If either lookup gives no usable pair (first row 0 or below, or last
                    // before first), the count stays 0.
                    int dongDauTenXD = truyvan.timDongDauNameSheet(Bien.nameS_XD, "C", 3, "Gxd");
                    int dongCuoiTenXD = truyvan.timDongCuoiNameSheet(Bien.nameS_XD, "C", 3, "Gtb");
                    int soHangMucXD = 0;
                    if (dongDauTenXD > 0 && dongCuoiTenXD >= dongDauTenXD)
                    {
                        for (int i = dongDauTenXD; i <= dongCuoiTenXD; i++)
                        {
                            // Only rows with something in column B count as items, so blank spacer
                            // rows inside the range are skipped.
                            if (wsXD.Cells[i, "B"].Value != null)
                            {
                                soHangMucXD++;
                            }
                        };
                    };

                    // The target block is the rows of the summary sheet from the "Gxd" row to the
                    // "Gtb" row, looked up in column D.
                    int dongTenXD_Tam = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gxd");
                    int dongTenXD_Tam2 = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gtb");
                    // Rows are removed from the bottom of the block. With a block of rows 20 to 24
                    // (5 rows) and 3 items, rows 23:24 are deleted and rows 20 to 22 remain.
                    if (soHangMucXD > 0 && ((dongTenXD_Tam2 - dongTenXD_Tam) + 1) > soHangMucXD)
                    {
                        wsTMDT.Rows[(dongTenXD_Tam + soHangMucXD) + ":" + dongTenXD_Tam2, Type.Missing].Delete(XlDeleteShiftDirection.xlShiftUp);
                    }
                    else if ((soHangMucXD > 0) && (dongTenXD_Tam2 - dongTenXD_Tam) >= 0 && ((dongTenXD_Tam2 - dongTenXD_Tam) + 1) < soHangMucXD)
                    {
                        // Rows are added just below the block's last row. With rows 20 to 24 and 7
                        // items, rows 25:26 are inserted, giving the 2 missing rows. A count of 0
                        // leaves the block as it is.
                        wsTMDT.Rows[(dongTenXD_Tam2 + 1) + ":" + (dongTenXD_Tam2 + soHangMucXD - ((dongTenXD_Tam2 - dongTenXD_Tam) + 1)), Type.Missing].Insert(XlInsertShiftDirection.xlShiftDown);
                    }

                    // The bounds are looked up again because the delete or insert above moved the
                    // rows that follow the block.
                    int dongTenXD_Tam_ = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gxd");
                    int dongTenXD_Tam2_ = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gtb");

                    // The three column letters looked up in row 1 of the source sheet for "12",
                    // "13" and "14" supply the cells that columns I, J and K link to.
                    string chuCot1 = Chung.chuCaiTenCot_TheoNoiDungCell(wsXD, 1, "12");
                    string chuCot2 = Chung.chuCaiTenCot_TheoNoiDungCell(wsXD, 1, "13");
                    string chuCot3 = Chung.chuCaiTenCot_TheoNoiDungCell(wsXD, 1, "14");

                    // Filling only runs when the resized block has room for every counted item.
                    // Otherwise the block keeps whatever it already held.
                    if (soHangMucXD > 0 && dongTenXD_Tam2_ >= dongTenXD_Tam_ && dongCuoiTenXD >= dongDauTenXD && soHangMucXD <= (dongTenXD_Tam2_ - dongTenXD_Tam_ + 1))
                    {
                        int k = 0;
                        // k counts only non-empty source rows, so the n-th item goes to block row
                        // dongTenXD_Tam + n - 1. The pre-resize first row is still valid because
                        // rows are only removed or added below it.
                        for (int i = dongDauTenXD; i <= dongCuoiTenXD; i++)
                        {
                            if (wsXD.Cells[i, "B"].Value != null)
                            {
                                k = k + 1;
                                wsTMDT.Range["B" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!B" + i + "";
                                // Columns C and D are swapped on purpose: target C links to source
                                // D and target D links to source C.
                                wsTMDT.Range["C" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!D" + i + "";
                                wsTMDT.Range["D" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!C" + i + "";
                                // Column E gets a fixed text value, not a formula.
                                wsTMDT.Range["E" + (dongTenXD_Tam + k - 1), Type.Missing].Value = "Bảng tính chi tiết số 2";
                                wsTMDT.Range["I" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!" + chuCot1 + "" + i + "";
                                wsTMDT.Range["J" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!" + chuCot2 + "" + i + "";
                                wsTMDT.Range["K" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!" + chuCot3 + "" + i + "";
                            }
                        }
                    };

                    // The header sums are written even when no items were counted, so they cover
                    // whatever rows the block holds.
                    wsTMDT.Range["I" + (dongTenXD_Tam_ - 1), Type.Missing].Formula = "=sum(I" + dongTenXD_Tam_ + ":I" + dongTenXD_Tam2_ + ")";
                    wsTMDT.Range["J" + (dongTenXD_Tam_ - 1), Type.Missing].Formula = "=sum(J" + dongTenXD_Tam_ + ":J" + dongTenXD_Tam2_ + ")";
                    wsTMDT.Range["K" + (dongTenXD_Tam_ - 1), Type.Missing].Formula = "=sum(K" + dongTenXD_Tam_ + ":K" + dongTenXD_Tam2_ + ")";
                    // The second block repeats the same steps. Its source range runs from the
                    // "Gtb" row to the "Gtc" row of the source sheet.
                    int dongDauTenTB = truyvan.timDongDauNameSheet(Bien.nameS_XD, "C", 3, "Gtb");
                    int dongCuoiTenTB = truyvan.timDongCuoiNameSheet(Bien.nameS_XD, "C", 3, "Gtc");

                    // The equipment items are counted the same way: an equipment item deleted on
                    // its own leaves fewer of them than construction items.
                    int soHangMucTB = 0;
                    if (dongDauTenTB > 0 && dongCuoiTenTB >= dongDauTenTB)
                    {
                        for (int i = dongDauTenTB; i <= dongCuoiTenTB; i++)
                        {
                            if (wsXD.Cells[i, "B"].Value != null)
                            {
                                soHangMucTB++;
                            }
                        };
                    };

                    // In the summary sheet, the second block runs from the "Gtb" row to the
                    // "Gqlda" row. Its first row is only known after the first block has been
                    // resized above it.
                    int dong1TenTB_Bang2_ = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gtb");
                    int dongCuoiTenTB_Bang2_ = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gqlda");
                    // The equipment block is resized to the equipment item count.
                    if (soHangMucTB > 0 && ((dongCuoiTenTB_Bang2_ - dong1TenTB_Bang2_) + 1) > soHangMucTB)
                    {
                        // This uses the same bottom-trim arithmetic as the first block: block
                        // length minus item count rows are deleted, starting at first row + count.
                        wsTMDT.Rows[(dong1TenTB_Bang2_ + soHangMucTB) + ":" + dongCuoiTenTB_Bang2_, Type.Missing].Delete(XlDeleteShiftDirection.xlShiftUp);
                    }
                    else if ((soHangMucTB > 0) && (dongCuoiTenTB_Bang2_ - dong1TenTB_Bang2_) >= 0 && ((dongCuoiTenTB_Bang2_ - dong1TenTB_Bang2_) + 1) < soHangMucTB)
                    {
                        wsTMDT.Rows[(dongCuoiTenTB_Bang2_ + 1) + ":" + (dongCuoiTenTB_Bang2_ + soHangMucTB - ((dongCuoiTenTB_Bang2_ - dong1TenTB_Bang2_) + 1)), Type.Missing].Insert(XlInsertShiftDirection.xlShiftDown);
                    }

                    // The bounds are read again after the resize, and these values are the ones
                    // used for the header sums and for wsNoiSuy!D5.
                    int dongDauTB_Bang2 = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gtb");
                    int dongCuoiTB_Bang2 = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gqlda");

                    if (soHangMucTB > 0 && dongCuoiTB_Bang2 >= dongDauTB_Bang2 && dongCuoiTenTB >= dongDauTenTB && soHangMucTB <= (dongCuoiTB_Bang2 - dongDauTB_Bang2 + 1))
                    {
                        int k = 0;
                        for (int i = dongDauTenTB; i <= dongCuoiTenTB; i++)
                        {
                            if (wsXD.Cells[i, "B"].Value != null)
                            {
                                k = k + 1;
                                // The item rows link to the same three looked-up columns as in the
                                // first block, so both blocks read I, J and K from the same
                                // columns of the source sheet.
                                wsTMDT.Range["B" + (dong1TenTB_Bang2_ + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD + "'!B" + i + "";
                                wsTMDT.Range["C" + (dong1TenTB_Bang2_ + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD + "'!D" + i + "";
                                wsTMDT.Range["D" + (dong1TenTB_Bang2_ + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD + "'!C" + i + "";
                                wsTMDT.Range["E" + (dong1TenTB_Bang2_ + k - 1), Type.Missing].Value = "Bảng tính chi tiết số 2";
                                wsTMDT.Range["I" + (dong1TenTB_Bang2_ + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!" + chuCot1 + "" + i + "";
                                wsTMDT.Range["J" + (dong1TenTB_Bang2_ + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!" + chuCot2 + "" + i + "";
                                wsTMDT.Range["K" + (dong1TenTB_Bang2_ + k - 1), Type.Missing].Formula = "='" + wsXD.Name + "'!" + chuCot3 + "" + i + "";
                            }
                        }
                    };
                    wsTMDT.Range["I" + (dongDauTB_Bang2 - 1), Type.Missing].Formula = "=sum(I" + dongDauTB_Bang2 + ":I" + dongCuoiTB_Bang2 + ")";
                    wsTMDT.Range["J" + (dongDauTB_Bang2 - 1), Type.Missing].Formula = "=sum(J" + dongDauTB_Bang2 + ":J" + dongCuoiTB_Bang2 + ")";
                    wsTMDT.Range["K" + (dongDauTB_Bang2 - 1), Type.Missing].Formula = "=sum(K" + dongDauTB_Bang2 + ":K" + dongCuoiTB_Bang2 + ")";

                    //---noi suy
                    if (wsNoiSuy.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        // The interpolation sheet is made visible in mode 1 only. Mode 2 does not
                        // touch it.
                        wsNoiSuy.Visible = XlSheetVisibility.xlSheetVisible;
                    }

                    // Each cost block runs from its own marker row to the next block's marker row.
                    // Only the first row of "Gdp" is needed, because only its header row is linked
                    // below.
                    int dung1_QLDA = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gqlda");
                    int dung2_QLDA = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gtv");

                    int dung1_TV = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gtv");
                    int dung2_TV = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gk");

                    int dung1_KH = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gk");
                    int dung2_KH = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gdp");

                    int dung1_DP = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gdp");
                    // This address is used as a multiplier in every wsNoiSuy link and in the
                    // wsThuyetMinh link.
                    string chu_Dv_noiSuy_bang5 = truyvan.timDiaChiCell(wsTMDT, 1, "Dvi", 1, "11");
                    wsNoiSuy.Range["D3", Type.Missing].Formula = "='" + wsTMDT.Name + "'!I" + (dongDauGbt - 1) + "*'" + wsTMDT.Name + "'!" + chu_Dv_noiSuy_bang5 + "/1000000000";
                    wsNoiSuy.Range["D4", Type.Missing].Formula = "='" + wsTMDT.Name + "'!I" + (dongTenXD_Tam_ - 1) + "*'" + wsTMDT.Name + "'!" + chu_Dv_noiSuy_bang5 + "/1000000000";
                    wsNoiSuy.Range["D5", Type.Missing].Formula = "='" + wsTMDT.Name + "'!I" + (dongDauTB_Bang2 - 1) + "*'" + wsTMDT.Name + "'!" + chu_Dv_noiSuy_bang5 + "/1000000000";
                    wsNoiSuy.Range["D6", Type.Missing].Formula = "='" + wsTMDT.Name + "'!I" + (dung1_QLDA - 1) + "*'" + wsTMDT.Name + "'!" + chu_Dv_noiSuy_bang5 + "/1000000000";
                    wsNoiSuy.Range["D7", Type.Missing].Formula = "='" + wsTMDT.Name + "'!I" + (dung1_TV - 1) + "*'" + wsTMDT.Name + "'!" + chu_Dv_noiSuy_bang5 + "/1000000000";
                    wsNoiSuy.Range["D8", Type.Missing].Formula = "='" + wsTMDT.Name + "'!I" + (dung1_KH - 1) + "*'" + wsTMDT.Name + "'!" + chu_Dv_noiSuy_bang5 + "/1000000000";
                    wsNoiSuy.Range["D9", Type.Missing].Formula = "='" + wsTMDT.Name + "'!I" + (dung1_DP - 1) + "*'" + wsTMDT.Name + "'!" + chu_Dv_noiSuy_bang5 + "/1000000000";

                    // These addresses are placed into formulas as they are, so they must be valid
                    // A1 references on the summary sheet.
                    string chu_Lct_noiSuy_bang5 = truyvan.timDiaChiCell(wsTMDT, 1, "Lct", 1, "5");
                    string chu_Cct_noiSuy_bang5 = truyvan.timDiaChiCell(wsTMDT, 1, "Cct", 1, "5");
                    string chu_Vat_noiSuy_bang5 = truyvan.timDiaChiCell(wsTMDT, 1, "Vat", 1, "5");

                    // Only the first row of the "Gqlda" block is rebuilt. Any further rows in that
                    // block keep their contents but still count in its header sums.
                    wsTMDT.Range["B" + dung1_QLDA, Type.Missing].Value = "1";
                    wsTMDT.Range["C" + dung1_QLDA, Type.Missing].Value = "Chi phí Quản lý dự án của Chủ đầu tư";
                    // D joins the header row's D text with this row's B value "1". The $ keeps the
                    // header row fixed if the formula is copied down.
                    wsTMDT.Range["D" + dung1_QLDA, Type.Missing].Formula = "=D$" + (dung1_QLDA - 1) + "&B" + dung1_QLDA + "";
                    // The leading apostrophe makes Excel store the text as it is instead of
                    // reading it as a formula.
                    wsTMDT.Range["E" + dung1_QLDA, Type.Missing].Value = "'=(Gxd+Gtb)*K*Kđc";
                    wsTMDT.Range["F" + dung1_QLDA, Type.Missing].Value = "=I" + (dongTenXD_Tam_ - 1) + "+I" + (dongDauTB_Bang2 - 1) + "";
                    // The VLOOKUP matches the "Lct" cell exactly in the first column of the range
                    // named QLDA and takes column 2, and the result is divided by 100.
                    wsTMDT.Range["G" + dung1_QLDA, Type.Missing].Formula = "=VLOOKUP(" + chu_Lct_noiSuy_bang5 + ",QLDA,2,FALSE)/100";
                    wsTMDT.Range["I" + dung1_QLDA, Type.Missing].Formula = "=K" + dung1_QLDA + "/(1+" + chu_Vat_noiSuy_bang5 + ")";
                    wsTMDT.Range["J" + dung1_QLDA, Type.Missing].Formula = "=I" + dung1_QLDA + "*" + chu_Vat_noiSuy_bang5 + "";
                    // PRODUCT skips empty cells, so with H left blank, K is F times G.
                    wsTMDT.Range["K" + dung1_QLDA, Type.Missing].Formula = "=product(F" + dung1_QLDA + ":H" + dung1_QLDA + ")";
                    // These sums must cover the whole block, so the header total still includes
                    // rows added to the block later.
                    wsTMDT.Range["I" + (dung1_QLDA - 1), Type.Missing].Formula = "=sum(I" + dung1_QLDA + ":I" + dung2_QLDA + ")";
                    wsTMDT.Range["J" + (dung1_QLDA - 1), Type.Missing].Formula = "=sum(J" + dung1_QLDA + ":J" + dung2_QLDA + ")";
                    wsTMDT.Range["K" + (dung1_QLDA - 1), Type.Missing].Formula = "=sum(K" + dung1_QLDA + ":K" + dung2_QLDA + ")";

                    wsTMDT.Range["I" + (dung1_TV - 1), Type.Missing].Formula = "=sum(I" + dung1_TV + ":I" + dung2_TV + ")";
                    wsTMDT.Range["J" + (dung1_TV - 1), Type.Missing].Formula = "=sum(J" + dung1_TV + ":J" + dung2_TV + ")";
                    wsTMDT.Range["K" + (dung1_TV - 1), Type.Missing].Formula = "=sum(K" + dung1_TV + ":K" + dung2_TV + ")";
                    wsTMDT.Range["I" + (dung1_KH - 1), Type.Missing].Formula = "=sum(I" + dung1_KH + ":I" + dung2_KH + ")";
                    wsTMDT.Range["J" + (dung1_KH - 1), Type.Missing].Formula = "=sum(J" + dung1_KH + ":J" + dung2_KH + ")";
                    wsTMDT.Range["K" + (dung1_KH - 1), Type.Missing].Formula = "=sum(K" + dung1_KH + ":K" + dung2_KH + ")";
                    // Both rows are found by looking for "Vtm" in column 1 of their own sheet, so
                    // the two sheets may hold it at different rows.
                    int dongVtm_thuyetMinh = truyvan.timDong_TheoNoiDungCot(wsThuyetMinh, 1, "Vtm");
                    int dongVtm_bang2 = truyvan.timDong_TheoNoiDungCot(wsTMDT, 1, "Vtm");
                    // ROUND with -3 rounds to the nearest thousand. For example, a product of
                    // 1,234,567 becomes 1,235,000.
                    wsThuyetMinh.Range["C" + dongVtm_thuyetMinh, Type.Missing].Formula = "=round('" + wsTMDT.Name + "'!K" + dongVtm_bang2 + "*'" + wsTMDT.Name + "'!" + chu_Dv_noiSuy_bang5 + ",-3)";
                    // The filled summary sheet is brought to the front when the work is done.
                    wsTMDT.Activate();

                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    // Mode 2 flips the visibility, showing wsTMDT_ and very-hiding wsTMDT.
                    if (wsTMDT_.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        wsTMDT_.Visible = XlSheetVisibility.xlSheetVisible;
                    }

                    if (wsTMDT.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        wsTMDT.Visible = XlSheetVisibility.xlSheetVeryHidden;
                    }
                    int dongDauGbt_GPMB = truyvan.timDongDauNameSheet(Bien.nameS_GPMB, "B", 2, "Gbt");
                    // The same header-row setup as in mode 1 is done here on the other summary
                    // sheet.
                    int dongDauGbt = truyvan.timDongDauNameSheet(Bien.nameS_TMDT_, "D", 4, "Gbt");
                    wsTMDT_.Range["J" + (dongDauGbt - 1), Type.Missing].Value = 0;
                    wsTMDT_.Range["K" + (dongDauGbt - 1), Type.Missing].Formula = "=I" + (dongDauGbt - 1) + "+J" + (dongDauGbt - 1) + "";

                    // In mode 2 the source range runs from the "Gdtxd" row to the "Gtc" row of
                    // wsXD_, and each target block is bounded by "Gdtxd" and "Gkbs".
                    int dongDauTenXD = truyvan.timDongDauNameSheet(Bien.nameS_XD_, "C", 3, "Gdtxd");
                    int dongCuoiTenXD = truyvan.timDongCuoiNameSheet(Bien.nameS_XD_, "C", 3, "Gtc");
                    int soHangMucXD = 0;
                    if (dongDauTenXD > 0 && dongCuoiTenXD >= dongDauTenXD)
                    {
                        for (int i = dongDauTenXD; i <= dongCuoiTenXD; i++)
                        {
                            if (wsXD_.Cells[i, "B"].Value != null)
                            {
                                soHangMucXD++;
                            }
                        };
                    };

                    int dongTenXD_Tam = truyvan.timDongDauNameSheet(Bien.nameS_TMDT_, "D", 4, "Gdtxd");
                    int dongTenXD_Tam2 = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT_, "D", 4, "Gkbs");
                    // This uses the same delete-below or insert-below resize as in mode 1, applied
                    // to wsTMDT_.
                    if (soHangMucXD > 0 && ((dongTenXD_Tam2 - dongTenXD_Tam) + 1) > soHangMucXD)
                    {
                        wsTMDT_.Rows[(dongTenXD_Tam + soHangMucXD) + ":" + dongTenXD_Tam2, Type.Missing].Delete(XlDeleteShiftDirection.xlShiftUp);
                    }
                    else if ((soHangMucXD > 0) && (dongTenXD_Tam2 - dongTenXD_Tam) >= 0 && ((dongTenXD_Tam2 - dongTenXD_Tam) + 1) < soHangMucXD)
                    {
                        wsTMDT_.Rows[(dongTenXD_Tam2 + 1) + ":" + (dongTenXD_Tam2 + soHangMucXD - ((dongTenXD_Tam2 - dongTenXD_Tam) + 1)), Type.Missing].Insert(XlInsertShiftDirection.xlShiftDown);
                    }

                    int dongTenXD_Tam_ = truyvan.timDongDauNameSheet(Bien.nameS_TMDT_, "D", 4, "Gdtxd");
                    int dongTenXD_Tam2_ = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT_, "D", 4, "Gkbs");

                    // The column letters are looked up on wsXD_, which may lay out its columns
                    // differently from wsXD.
                    string chuCot1 = Chung.chuCaiTenCot_TheoNoiDungCell(wsXD_, 1, "12");
                    string chuCot2 = Chung.chuCaiTenCot_TheoNoiDungCell(wsXD_, 1, "13");
                    string chuCot3 = Chung.chuCaiTenCot_TheoNoiDungCell(wsXD_, 1, "14");

                    // Filling is skipped unless the resized block can hold every counted item.
                    if (soHangMucXD > 0 && dongTenXD_Tam2_ >= dongTenXD_Tam_ && dongCuoiTenXD >= dongDauTenXD && soHangMucXD <= (dongTenXD_Tam2_ - dongTenXD_Tam_ + 1))
                    {
                        int k = 0;
                        for (int i = dongDauTenXD; i <= dongCuoiTenXD; i++)
                        {
                            if (wsXD_.Cells[i, "B"].Value != null)
                            {
                                k = k + 1;
                                // Here every link formula quotes Bien.nameS_XD_ directly rather
                                // than the sheet object's Name.
                                wsTMDT_.Range["B" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD_ + "'!B" + i + "";
                                wsTMDT_.Range["C" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD_ + "'!D" + i + "";
                                wsTMDT_.Range["D" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD_ + "'!C" + i + "";
                                wsTMDT_.Range["E" + (dongTenXD_Tam + k - 1), Type.Missing].Value = "Bảng tính chi tiết số 2";
                                wsTMDT_.Range["I" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD_ + "'!" + chuCot1 + "" + i + "";
                                wsTMDT_.Range["J" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD_ + "'!" + chuCot2 + "" + i + "";
                                wsTMDT_.Range["K" + (dongTenXD_Tam + k - 1), Type.Missing].Formula = "='" + Bien.nameS_XD_ + "'!" + chuCot3 + "" + i + "";
                            }
                        }
                    };
                    // The header sums use the re-read bounds, so they cover the block after
                    // resizing.
                    wsTMDT_.Range["I" + (dongTenXD_Tam_ - 1), Type.Missing].Formula = "=sum(I" + dongTenXD_Tam_ + ":I" + dongTenXD_Tam2_ + ")";
                    wsTMDT_.Range["J" + (dongTenXD_Tam_ - 1), Type.Missing].Formula = "=sum(J" + dongTenXD_Tam_ + ":J" + dongTenXD_Tam2_ + ")";
                    wsTMDT_.Range["K" + (dongTenXD_Tam_ - 1), Type.Missing].Formula = "=sum(K" + dongTenXD_Tam_ + ":K" + dongTenXD_Tam2_ + ")";

                    int dongVtm_thuyetMinh = truyvan.timDong_TheoNoiDungCot(wsThuyetMinh, 1, "Vtm");
                    int dongVtm_bang2_2 = truyvan.timDong_TheoNoiDungCot(wsTMDT_, 1, "Vtm");
                    // The multiplier in mode 2 is the K cell of the row marked "Vat" in column 1,
                    // not the cell found for "Dvi".
                    int dongVat = truyvan.timDong_TheoNoiDungCot(wsTMDT_, 1, "Vat");
                    // get_Address with the row and column flags left out gives an absolute
                    // reference such as $K$12, which is then placed into the formula.
                    string gia_tri_VAT = wsTMDT_.Range["K" + dongVat, Type.Missing].get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString();
                    // This gives the same round-to-thousands link as in mode 1, built from
                    // wsTMDT_.
                    wsThuyetMinh.Range["C" + dongVtm_thuyetMinh, Type.Missing].Formula = "=round('" + wsTMDT_.Name + "'!K" + dongVtm_bang2_2 + "*'" + wsTMDT_.Name + "'!" + gia_tri_VAT + ",-3)";
                    wsTMDT_.Activate();
                }


            }
            catch (Exception ex)
            {
                // The error is logged first and then reported. Because the work stops at the
                // failing call, rows already deleted, inserted or written stay as they are.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình tạo giá trị XD và TB trong BẢNG TỔNG MỨC ĐẦU TƯ của dự án. Bạn có thể thử lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // This runs on success and on error alike, undoing the offScr call made at the
                // start.
                truyvan.onScr(true);
            }
        }
    }
}
