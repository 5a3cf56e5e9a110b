/*
 * Deletes a work item from a cost sheet, then rebuilds the item numbering and subtotal formulas.
 * Each sheet is split into blocks by marker rows (Gxd, Gtb and Gtc on the Bien.nameS_XD sheet;
 * Gdtxd and Gtc on the Bien.nameS_XD_ sheet), which truyvan.timDong_TheoNoiDungCot locates. Inside
 * a block, a row is an item heading when column B is not blank. btn_xoaHangMuc_Click finds the
 * heading above the active cell with timDongHangMuc and removes the item's rows with
 * xoaDongHangMuc. It then calls the reset method for each affected block, which renumbers
 * headings, writes a SUBTOTAL per heading over its lines in three columns, and writes a block
 * total on the marker row.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Linq;

namespace CALVEVIK
{
    public partial class Ribbon1 : RibbonBase
    {
        /// <summary>
        /// Rebuilds the construction block of the Bien.nameS_XD sheet, the rows strictly between
        /// the Gxd and Gtb markers, in two passes. The second pass finds headings by the "HM" text
        /// that the first pass writes into column C, so the passes must run in this order.
        /// </summary>
        private void resetBanTinhXayDung()
        {

            //Khoi luong xay dung
            Excel.Worksheet wsKhoiLuongXayDung = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_XD] as Excel.Worksheet;
            // The +1 and -1 keep both marker rows out of the block. GXD - 1 is the Gxd marker row
            // itself, which receives the block total at the end.
            int GXD = truyvan.timDong_TheoNoiDungCot(wsKhoiLuongXayDung, 1, "Gxd") + 1;
            int GTB = truyvan.timDong_TheoNoiDungCot(wsKhoiLuongXayDung, 1, "Gtb") - 1;

            int DemSoHangMuc = 0;
            // The count restarts at 1 on each call, so after a deletion the remaining headings are
            // renumbered without gaps; for example 1, 3, 4 become 1, 2, 3.
            for (int i = GXD; i <= GTB; i++)
            {
                Excel.Range range = wsKhoiLuongXayDung.Range[$"B{i.ToString()}"];
                if (range.Text != "")
                {
                    // them stt vao
                    DemSoHangMuc += 1;
                    wsKhoiLuongXayDung.Range[$"C{i.ToString()}"].Value = "HM " + DemSoHangMuc.ToString();
                    wsKhoiLuongXayDung.Range[$"B{i.ToString()}"].Value = DemSoHangMuc;
                }
            }

            // These are the column letters of the three summed columns, located by the cells
            // holding "12", "13" and "14".
            string col_KLVL = Chung.chuCaiTenCot_TheoNoiDungCell(wsKhoiLuongXayDung, 1, "12");
            string col_CPVL = Chung.chuCaiTenCot_TheoNoiDungCell(wsKhoiLuongXayDung, 1, "13");
            string col_ThanhTien = Chung.chuCaiTenCot_TheoNoiDungCell(wsKhoiLuongXayDung, 1, "14");
            // firstRowSum == 1 means no heading has been seen yet. It cannot be a real start row,
            // since GXD is at least 2 and so i + 1 is at least 3. Once a heading is seen,
            // firstRowSum is its first line, so firstRowSum - 1 is the heading's own row.
            int firstRowSum = 1;
            int lastRowSum = 1;
            // The loop runs one row past GTB to reach the Gtb marker row, where the last open
            // group is closed. Example: with Gxd at 9, Gtb at 20 and headings at 10 and 14, row 10
            // gets =Subtotal(9,X11:X13), row 14 gets =Subtotal(9,X15:X19) when row 20 is reached,
            // and row 9 gets =Subtotal(9,X10:X19).
            for (int i = GXD; i <= GTB + 1; i++)
            {
                Excel.Range range = wsKhoiLuongXayDung.Range[$"C{i.ToString()}"];
                string text = range.Text;
                // Upper-casing makes the test case-insensitive. Any column C text containing HM
                // starts a group, not only the "HM n" labels written above.
                text = text.ToUpper();
                if (text.Contains("HM"))
                {
                    // The first heading only opens a group. There is no earlier group to close,
                    // and rows above it, blank or not, belong to no group.
                    if (firstRowSum == 1)
                    {
                        firstRowSum = i + 1;
                        continue;
                    }
                    else
                    {
                        lastRowSum = i - 1;
                    }
                    int row = firstRowSum - 1;

                    // Adjacent headings leave no lines between them; headings at 14 and 15 give
                    // firstRowSum 15 and lastRowSum 14. In that case a literal 0 is written
                    // instead of a formula over an inverted range.
                    if (lastRowSum - firstRowSum < 0)
                    {
                        wsKhoiLuongXayDung.Range[col_KLVL + row.ToString()].Value = 0;
                        wsKhoiLuongXayDung.Range[col_CPVL + row.ToString()].Value = 0;
                        wsKhoiLuongXayDung.Range[col_ThanhTien + row.ToString()].Value = 0;
                    }
                    else
                    {
                        wsKhoiLuongXayDung.Range[col_KLVL + row.ToString()].Value = "=Subtotal(9," + col_KLVL + firstRowSum.ToString() + ":" + col_KLVL + lastRowSum.ToString() + ")";
                        wsKhoiLuongXayDung.Range[col_CPVL + row.ToString()].Value = "=Subtotal(9," + col_CPVL + firstRowSum.ToString() + ":" + col_CPVL + lastRowSum.ToString() + ")";
                        wsKhoiLuongXayDung.Range[col_ThanhTien + row.ToString()].Value = "=Subtotal(9," + col_ThanhTien + firstRowSum.ToString() + ":" + col_ThanhTien + lastRowSum.ToString() + ")";
                    }

                    firstRowSum = i + 1;
                }
                else if (text.Contains("GTB"))
                {
                    {
                        lastRowSum = i - 1;
                    }
                    int row = firstRowSum - 1;

                    if (firstRowSum > 1 && lastRowSum > 1)
                    {

                        if (lastRowSum - firstRowSum < 0)
                        {
                            wsKhoiLuongXayDung.Range[col_KLVL + row.ToString()].Value = 0;
                            wsKhoiLuongXayDung.Range[col_CPVL + row.ToString()].Value = 0;
                            wsKhoiLuongXayDung.Range[col_ThanhTien + row.ToString()].Value = 0;
                            break;
                        }
                        else
                        {
                            wsKhoiLuongXayDung.Range[col_KLVL + row.ToString()].Value = "=Subtotal(9," + col_KLVL + firstRowSum.ToString() + ":" + col_KLVL + lastRowSum.ToString() + ")";
                            wsKhoiLuongXayDung.Range[col_CPVL + row.ToString()].Value = "=Subtotal(9," + col_CPVL + firstRowSum.ToString() + ":" + col_CPVL + lastRowSum.ToString() + ")";
                            wsKhoiLuongXayDung.Range[col_ThanhTien + row.ToString()].Value = "=Subtotal(9," + col_ThanhTien + firstRowSum.ToString() + ":" + col_ThanhTien + lastRowSum.ToString() + ")";
                            break;
                        }
                    }
                }
            }

            // The block total covers every row of the block, heading rows included. SUBTOTAL skips
            // cells in its range that themselves hold SUBTOTAL formulas, so the per-heading
            // subtotals are not counted twice.
            wsKhoiLuongXayDung.Range[col_KLVL + (GXD - 1).ToString()].Value = "=Subtotal(9," + col_KLVL + GXD.ToString() + ":" + col_KLVL + GTB.ToString() + ")";
            wsKhoiLuongXayDung.Range[col_CPVL + (GXD - 1).ToString()].Value = "=Subtotal(9," + col_CPVL + GXD.ToString() + ":" + col_CPVL + GTB.ToString() + ")";
            wsKhoiLuongXayDung.Range[col_ThanhTien + (GXD - 1).ToString()].Value = "=Subtotal(9," + col_ThanhTien + GXD.ToString() + ":" + col_ThanhTien + GTB.ToString() + ")";
        }

        /// <summary>
        /// Runs the same two passes as resetBanTinhXayDung, for the equipment block between the Gtb
        /// and Gtc markers of the same sheet. The last group is closed on a row whose column C
        /// contains GTC.
        /// </summary>
        private void resetBanTinhThietBi()
        {
            //Khoi luong thiet bi
            Excel.Worksheet wsKhoiLuongThietBi = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_XD] as Excel.Worksheet;
            // GTB is the first row under the Gtb marker and GTC the last row above Gtc. The totals
            // go on row GTB - 1, the Gtb marker row.
            int GTB = truyvan.timDong_TheoNoiDungCot(wsKhoiLuongThietBi, 1, "Gtb") + 1;
            int GTC = truyvan.timDong_TheoNoiDungCot(wsKhoiLuongThietBi, 1, "Gtc") - 1;

            int DemSoHangMuc = 0;
            for (int i = GTB; i <= GTC; i++)
            {
                Excel.Range range = wsKhoiLuongThietBi.Range[$"B{i.ToString()}"];
                if (range.Text != "")
                {
                    // them stt vao
                    DemSoHangMuc += 1;
                    wsKhoiLuongThietBi.Range[$"C{i.ToString()}"].Value = "HM " + DemSoHangMuc.ToString();
                    wsKhoiLuongThietBi.Range[$"B{i.ToString()}"].Value = DemSoHangMuc;
                }
            }
            // For each heading row met in the second pass, the address of its cell in each of the
            // three columns is added in sheet order, taken from Range.get_Address.
            List<string> row_KLVL = new List<string>();
            List<string> row_CPVL = new List<string>();
            List<string> row_ThanhTien = new List<string>();

            string col_KLVL = Chung.chuCaiTenCot_TheoNoiDungCell(wsKhoiLuongThietBi, 1, "12");
            string col_CPVL = Chung.chuCaiTenCot_TheoNoiDungCell(wsKhoiLuongThietBi, 1, "13");
            string col_ThanhTien = Chung.chuCaiTenCot_TheoNoiDungCell(wsKhoiLuongThietBi, 1, "14");
            int firstRowSum = 1;
            int lastRowSum = 1;

            for (int i = GTB; i <= GTC + 1; i++)
            {
                Excel.Range range = wsKhoiLuongThietBi.Range[$"C{i.ToString()}"];
                string text = range.Text;
                text = text.ToUpper();
                if (text.Contains("HM"))
                {
                    // Unlike the building section, there is no continue here. The first heading,
                    // wherever it lies in the range, falls through and is still recorded in the
                    // address lists.
                    if (firstRowSum == 1)
                    {
                        firstRowSum = i + 1;
                    }
                    else
                    {
                        lastRowSum = i - 1;
                        int row = firstRowSum - 1;

                        if (lastRowSum - firstRowSum < 0)
                        {
                            wsKhoiLuongThietBi.Range[col_KLVL + row.ToString()].Value = 0;
                            wsKhoiLuongThietBi.Range[col_CPVL + row.ToString()].Value = 0;
                            wsKhoiLuongThietBi.Range[col_ThanhTien + row.ToString()].Value = 0;
                        }
                        else
                        {
                            wsKhoiLuongThietBi.Range[col_KLVL + row.ToString()].Value = "=Subtotal(9," + col_KLVL + firstRowSum.ToString() + ":" + col_KLVL + lastRowSum.ToString() + ")";
                            wsKhoiLuongThietBi.Range[col_CPVL + row.ToString()].Value = "=Subtotal(9," + col_CPVL + firstRowSum.ToString() + ":" + col_CPVL + lastRowSum.ToString() + ")";
                            wsKhoiLuongThietBi.Range[col_ThanhTien + row.ToString()].Value = "=Subtotal(9," + col_ThanhTien + firstRowSum.ToString() + ":" + col_ThanhTien + lastRowSum.ToString() + ")";
                        }

                        firstRowSum = i + 1;
                    }
                    row_KLVL.Add(wsKhoiLuongThietBi.Range[col_KLVL + i.ToString()].get_Address());
                    row_CPVL.Add(wsKhoiLuongThietBi.Range[col_CPVL + i.ToString()].get_Address());
                    row_ThanhTien.Add(wsKhoiLuongThietBi.Range[col_ThanhTien + i.ToString()].get_Address());
                }
                else if (text.Contains("GTC"))
                {
                    lastRowSum = i - 1;
                    int row = firstRowSum - 1;
                    // firstRowSum > 1 means at least one heading was seen. Without one, no group
                    // subtotal is written and only the block total below is set.
                    if (firstRowSum > 1 && lastRowSum > 1)
                    {
                        // When the last heading sits directly above the Gtc marker, its group is
                        // empty, so its heading row gets zeros.
                        if (lastRowSum - firstRowSum < 0) {
                            wsKhoiLuongThietBi.Range[col_KLVL + row.ToString()].Value = 0;
                            wsKhoiLuongThietBi.Range[col_CPVL + row.ToString()].Value = 0;
                            wsKhoiLuongThietBi.Range[col_ThanhTien + row.ToString()].Value = 0;
                            break;
                        }
                        wsKhoiLuongThietBi.Range[col_KLVL + row.ToString()].Value = "=Subtotal(9," + col_KLVL + firstRowSum.ToString() + ":" + col_KLVL + lastRowSum.ToString() + ")";
                        wsKhoiLuongThietBi.Range[col_CPVL + row.ToString()].Value = "=Subtotal(9," + col_CPVL + firstRowSum.ToString() + ":" + col_CPVL + lastRowSum.ToString() + ")";
                        wsKhoiLuongThietBi.Range[col_ThanhTien + row.ToString()].Value = "=Subtotal(9," + col_ThanhTien + firstRowSum.ToString() + ":" + col_ThanhTien + lastRowSum.ToString() + ")";
                        break;
                    }
                }
            }

            // The block total goes on the Gtb marker row. SUBTOTAL ignores the nested heading
            // subtotals in its range.
            wsKhoiLuongThietBi.Range[col_KLVL + (GTB - 1).ToString()].Value = "=Subtotal(9," + col_KLVL + GTB.ToString() + ":" + col_KLVL + GTC.ToString() + ")";
            wsKhoiLuongThietBi.Range[col_CPVL + (GTB - 1).ToString()].Value = "=Subtotal(9," + col_CPVL + GTB.ToString() + ":" + col_CPVL + GTC.ToString() + ")";
            wsKhoiLuongThietBi.Range[col_ThanhTien + (GTB - 1).ToString()].Value = "=Subtotal(9," + col_ThanhTien + GTB.ToString() + ":" + col_ThanhTien + GTC.ToString() + ")";
        }

        /// <summary>
        /// Runs the same passes for the single block of the Bien.nameS_XD_ sheet, between the Gdtxd
        /// and Gtc markers. The block total goes on the Gdtxd marker row.
        /// </summary>
        private void resetBanTinhXayDungThietBi()
        {
            //Chi dinh khoi luong
            Excel.Worksheet wsChiDinhKhoiLuong = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_XD_] as Excel.Worksheet;
            int Gdtxd = truyvan.timDong_TheoNoiDungCot(wsChiDinhKhoiLuong, 1, "Gdtxd") + 1;
            int GTC = truyvan.timDong_TheoNoiDungCot(wsChiDinhKhoiLuong, 1, "Gtc") - 1;

            int DemSoHangMuc = 0;
            for (int i = Gdtxd; i <= GTC; i++)
            {
                Excel.Range range = wsChiDinhKhoiLuong.Range[$"B{i.ToString()}"];
                if (range.Text != "")
                {
                    // them stt vao
                    DemSoHangMuc += 1;
                    wsChiDinhKhoiLuong.Range[$"C{i.ToString()}"].Value = "HM " + DemSoHangMuc.ToString();
                    wsChiDinhKhoiLuong.Range[$"B{i.ToString()}"].Value = DemSoHangMuc;
                }
            }

            List<string> row_KLVL = new List<string>();
            List<string> row_CPVL = new List<string>();
            List<string> row_ThanhTien = new List<string>();

            string col_KLVL = Chung.chuCaiTenCot_TheoNoiDungCell(wsChiDinhKhoiLuong, 1, "12");
            string col_CPVL = Chung.chuCaiTenCot_TheoNoiDungCell(wsChiDinhKhoiLuong, 1, "13");
            string col_ThanhTien = Chung.chuCaiTenCot_TheoNoiDungCell(wsChiDinhKhoiLuong, 1, "14");
            int firstRowSum = 1;
            int lastRowSum = 1;

            for (int i = Gdtxd; i <= GTC + 1; i++)
            {
                Excel.Range range = wsChiDinhKhoiLuong.Range[$"C{i.ToString()}"];
                string text = range.Text;
                text = text.ToUpper();
                if (text.Contains("HM"))
                {
                    // The first heading only sets the start of its item rows, even when rows
                    // come before it.
                    if (firstRowSum == 1)
                    {
                        firstRowSum = i + 1;
                    }
                    else
                    {
                        lastRowSum = i - 1;
                        int row = firstRowSum - 1;

                        if (lastRowSum - firstRowSum < 0)
                        {
                            wsChiDinhKhoiLuong.Range[col_KLVL + row.ToString()].Value = 0;
                            wsChiDinhKhoiLuong.Range[col_CPVL + row.ToString()].Value = 0;
                            wsChiDinhKhoiLuong.Range[col_ThanhTien + row.ToString()].Value = 0;
                        }
                        else
                        {
                            wsChiDinhKhoiLuong.Range[col_KLVL + row.ToString()].Value = "=Subtotal(9," + col_KLVL + firstRowSum.ToString() + ":" + col_KLVL + lastRowSum.ToString() + ")";
                            wsChiDinhKhoiLuong.Range[col_CPVL + row.ToString()].Value = "=Subtotal(9," + col_CPVL + firstRowSum.ToString() + ":" + col_CPVL + lastRowSum.ToString() + ")";
                            wsChiDinhKhoiLuong.Range[col_ThanhTien + row.ToString()].Value = "=Subtotal(9," + col_ThanhTien + firstRowSum.ToString() + ":" + col_ThanhTien + lastRowSum.ToString() + ")";
                        }

                        firstRowSum = i + 1;
                    }
                    row_KLVL.Add(wsChiDinhKhoiLuong.Range[col_KLVL + i.ToString()].get_Address());
                    row_CPVL.Add(wsChiDinhKhoiLuong.Range[col_CPVL + i.ToString()].get_Address());
                    row_ThanhTien.Add(wsChiDinhKhoiLuong.Range[col_ThanhTien + i.ToString()].get_Address());
                }
                else if (text.Contains("GTC"))
                {
                    // Closes the last group on a row whose column C contains GTC, as in
                    // resetBanTinhThietBi.
                    lastRowSum = i - 1;
                    int row = firstRowSum - 1;
                    if (firstRowSum > 1 && lastRowSum > 1)
                    {
                        if (lastRowSum - firstRowSum < 0)
                        {
                            wsChiDinhKhoiLuong.Range[col_KLVL + row.ToString()].Value = 0;
                            wsChiDinhKhoiLuong.Range[col_CPVL + row.ToString()].Value = 0;
                            wsChiDinhKhoiLuong.Range[col_ThanhTien + row.ToString()].Value = 0;
                            break;
                        }
                        wsChiDinhKhoiLuong.Range[col_KLVL + row.ToString()].Value = "=Subtotal(9," + col_KLVL + firstRowSum.ToString() + ":" + col_KLVL + lastRowSum.ToString() + ")";
                        wsChiDinhKhoiLuong.Range[col_CPVL + row.ToString()].Value = "=Subtotal(9," + col_CPVL + firstRowSum.ToString() + ":" + col_CPVL + lastRowSum.ToString() + ")";
                        wsChiDinhKhoiLuong.Range[col_ThanhTien + row.ToString()].Value = "=Subtotal(9," + col_ThanhTien + firstRowSum.ToString() + ":" + col_ThanhTien + lastRowSum.ToString() + ")";
                        break;
                    }
                }
            }

            wsChiDinhKhoiLuong.Range[col_KLVL + (Gdtxd - 1).ToString()].Value = "=Subtotal(9," + col_KLVL + Gdtxd.ToString() + ":" + col_KLVL + GTC.ToString() + ")";
            wsChiDinhKhoiLuong.Range[col_CPVL + (Gdtxd - 1).ToString()].Value = "=Subtotal(9," + col_CPVL + Gdtxd.ToString() + ":" + col_CPVL + GTC.ToString() + ")";
            wsChiDinhKhoiLuong.Range[col_ThanhTien + (Gdtxd - 1).ToString()].Value = "=Subtotal(9," + col_ThanhTien + Gdtxd.ToString() + ":" + col_ThanhTien + GTC.ToString() + ")";
        }
        /// <summary>
        /// Deletes the work item at the active row, the inverse of btn_themHangMuc: its heading row
        /// (the nearest row at or above the cursor with a number in column B) and its lines. On the
        /// construction sheet the equipment item linked to it is deleted too. Any other sheet, or a
        /// row outside the blocks, is left unchanged.
        /// </summary>
        private void btn_xoaHangMuc_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // This is paired with truyvan.onScr(true) in finally, so it is undone even when a
                // deletion throws.
                truyvan.offScr();
                Excel.Worksheet activeWorksheet = Globals.ThisAddIn.Application.ActiveSheet;
                // Only the row of the active cell matters; its column is ignored.
                int Dong_HienTai = Globals.ThisAddIn.Application.ActiveCell.Row;
                if (activeWorksheet.Name == Bien.nameS_XD) // Bảng tính giá XD
                {
                    // These marker rows are read before any deletion. Afterwards only rows above
                    // the deleted ones are reused, and the reset methods look the markers up
                    // again.
                    int Dong_Gxd = truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gxd");
                    int Dong_Gtb = truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gtb");
                    int Dong_Gtc = truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gtc");
                    // The strict comparisons exclude the marker rows. A cursor on Gxd, Gtb or Gtc
                    // deletes nothing, but the sheet is still renumbered and re-summed.
                    if (Dong_HienTai > Dong_Gxd && Dong_HienTai < Dong_Gtb)
                    {
                        int Dong_HangMuc = timDongHangMuc(activeWorksheet, Dong_Gxd, Dong_HienTai);
                        if (Dong_HangMuc > 0)
                        {
                            // The equipment item that btn_themHangMuc linked to this one (column D
                            // "=D<row>") lies below, so it is deleted first.
                            for (int i = Dong_Gtb + 1; i < Dong_Gtc; i++)
                            {
                                // The match is on the formula text, not its value, so only a cell
                                // whose formula is exactly =D followed by this heading's row
                                // number counts as linked. The first match is deleted and the
                                // search stops.
                                if (Convert.ToString(activeWorksheet.Range["D" + i].Formula) == "=D" + Dong_HangMuc)
                                {
                                    // Bounding by Dong_Gtc stops the equipment item's lines at the
                                    // next heading or at the Gtc marker.
                                    xoaDongHangMuc(activeWorksheet, i, Dong_Gtc);
                                    break;
                                }
                            }
                            xoaDongHangMuc(activeWorksheet, Dong_HangMuc, Dong_Gtb);
                        }
                    }
                    else if (Dong_HienTai > Dong_Gtb && Dong_HienTai < Dong_Gtc)
                    {
                        // Deleting an item from the equipment block leaves any linked construction
                        // item in place.
                        int Dong_HangMuc = timDongHangMuc(activeWorksheet, Dong_Gtb, Dong_HienTai);
                        if (Dong_HangMuc > 0) xoaDongHangMuc(activeWorksheet, Dong_HangMuc, Dong_Gtc);
                    }
                    // Both blocks are rebuilt here, because either one may have lost rows.
                    resetBanTinhXayDung();
                    resetBanTinhThietBi();
                }
                else if (activeWorksheet.Name == Bien.nameS_XD_) // Bảng tính giá XDTB
                {
                    int Dong_Gdtxd = truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gdtxd");
                    int Dong_Gtc = truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gtc");
                    if (Dong_HienTai > Dong_Gdtxd && Dong_HienTai < Dong_Gtc)
                    {
                        int Dong_HangMuc = timDongHangMuc(activeWorksheet, Dong_Gdtxd, Dong_HienTai);
                        if (Dong_HangMuc > 0) xoaDongHangMuc(activeWorksheet, Dong_HangMuc, Dong_Gtc);
                    }
                    resetBanTinhXayDungThietBi();
                }
            }
            catch (Exception error)
            {
                // Logs the exception through Chung.ghiLoi under a name built from CALVEVIK and
                // today's short date, then tells the user the folder holding error_log.txt.
                Chung.ghiLoi(error, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Xóa hạng mục. Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }

        // The heading row of the item holding row dong: the nearest row at or above it, below the
        // marker row dongMuc, with a number in column B. 0 when there is none.
        private int timDongHangMuc(Excel.Worksheet ws, int dongMuc, int dong)
        {
            // Scans upward from the cursor row itself and stops before the marker. With the marker
            // at 9, a heading at 10 and the cursor at 13 it returns 10; a cursor on a heading
            // returns that row.
            for (int i = dong; i > dongMuc; i--)
            {
                if (ws.Range["B" + i].Text != "") return i;
            }
            return 0;
        }

        // Deletes an item's heading row and its lines, up to the next heading or the marker row
        // dongKetThuc. Blank rows after its last line stay, and a last line just above the marker
        // is emptied instead, so the block keeps a free row for btn_themHangMuc.
        private void xoaDongHangMuc(Excel.Worksheet ws, int dongHangMuc, int dongKetThuc)
        {
            // dongCuoi starts at the heading, so an item with no lines deletes only its heading
            // row.
            int dongCuoi = dongHangMuc;
            for (int i = dongHangMuc + 1; i < dongKetThuc && ws.Range["B" + i].Text == ""; i++)
            {
                if (ws.Range["D" + i].Text != "") dongCuoi = i;
            }
            if (dongCuoi == dongKetThuc - 1)
            {
                Excel.Range dongTrong = ws.Rows[dongCuoi];
                dongTrong.ClearContents();
                dongTrong.Interior.ColorIndex = -4142;
                dongTrong.Font.Bold = false;
                dongCuoi--;
            }
            // If the heading itself is the row just above the marker, it was emptied above and
            // dongCuoi is now below it, so no row is deleted.
            if (dongCuoi >= dongHangMuc) ws.Range["A" + dongHangMuc, "A" + dongCuoi].EntireRow.Delete();
        }
    }
}
