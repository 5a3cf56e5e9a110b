/*
 * Ribbon button handlers for sensitivity analysis, report export, row insertion, helper-sheet
 * visibility and version display, plus a helper that spells a money amount out in Vietnamese
 * words. Handlers work on the active workbook through Globals.ThisAddIn and find sheets by names
 * held in Bien. They then locate rows, columns and cells by marker text through truyvan helpers.
 * The export handler writes linking formulas into the report sheet, then passes a recalculated
 * cell of the explanation sheet to DocTienBangChu. Handlers that catch errors log them through
 * Chung.ghiLoi and show a message box.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Microsoft.Office.Tools.Ribbon;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Security.Cryptography;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        /// <summary>
        /// Hàm chạy Độ nhạy
        /// </summary>
        private void btn_chayDoNhay_Click(object sender, RibbonControlEventArgs e)
        {
            // The report sheet is fetched before the try so that the finally block can bring it
            // back to the front; a failure in this lookup is outside the try and escapes the
            // handler.
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_BaoCao] as Worksheet;
            try
            {
                Microsoft.Office.Interop.Excel.Application app = Globals.ThisAddIn.Application;
                var manager = Globals.ThisAddIn;

                // Reset manager nếu workbook hiện tại khác
                if (manager.FormManager == null || manager.WorkbookA != app.ActiveWorkbook)
                {
                    // The FormManager is bound to one workbook, so a new one is built whenever the
                    // active workbook differs; otherwise the existing instance is reused across
                    // clicks.
                    manager.WorkbookA = app.ActiveWorkbook;
                    manager.FormManager = new FormManager(app, manager.WorkbookA);
                }

                // Gọi form duy nhất
                manager.FormManager.ShowForm(new frm_chonDoNhay());
                
            }
            catch (Exception ex)
            {
                // The second argument is the add-in name followed by today's date in the current
                // culture's short date format.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xác định các loại doanh thu của dự án. Bạn có thể thử lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success and after a caught error alike.
                ws.Activate();
            }
        }

        /// <summary>
        /// Hàm chạy độ nhạy bằng 2 biến động
        /// </summary>
        public void chayDoNhay2BienDong(Worksheet ws,
                          Range rngTable,
                          Range rngRowInput,
                          Range rngColInput,
                          Range rngResult)
        {
            try
            {
                // Range.Select fails on a sheet that is not active, so the sheet is activated
                // first.
                ws.Activate();

                // Select the data table, including row/col input and top-left corner cell
                rngTable.Select();

                // Apply Excel’s Data Table (2-variable).
                rngTable.Table(rngRowInput, rngColInput);

                // Freeze the table's results as values
                rngResult.Value2 = rngResult.Value2;
            }
            catch (Exception ex)
            {
                // Errors are only shown, not logged or rethrown, so the caller gets no signal that
                // the table failed.
                MessageBox.Show(ex.Message, "Lỗi chạy độ nhạy");
            }
        }

        /// <summary>
        /// Spells a cell's numeric value out as Vietnamese money text ending in "đồng", optionally
        /// followed by "chẵn" and optionally upper-cased throughout; a null range, empty cell or
        /// non-numeric text gives an empty string. The amount is rounded to a whole number, split
        /// into three-digit groups, and each group is read from the highest down with its scale
        /// word.
        /// </summary>
        public static string DocTienBangChu(Worksheet ws, Range rngGiaTri, bool vietHoaToanBo = false, bool themChuChan = true)
        {
            object v = rngGiaTri?.Value2;
            // Uses a non-short-circuit | on purpose, as the comment beside it says. A null range has
            // already made v null through ?., so returning early on either test is enough.
            if (rngGiaTri == null | v == null)   // dùng |, KHÔNG dùng ||
                return "";

            // TryParse works on the cell's text form, so a cell holding numeric text is accepted
            // as well as a number.
            decimal value = 0m;
            // nếu v là string -> TryParse sẽ đảm bảo value = 0 khi không parse được
            if (decimal.TryParse(v.ToString(), out value) == false)
                return "";

            // Digit words are indexed 0 to 9; scale words are indexed by group position, with
            // group 0 (units) getting no word, group 1 thousand, up to group 5.
            string[] sochu = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
            string[] docScale = { "", "nghìn", "triệu", "tỷ", "nghìn tỷ", "triệu tỷ" };

            // Zero is handled here because the grouping loop would produce no groups and so no
            // words.
            if (value == 0m)
            {
                string resultZero = "Không đồng";
                if (themChuChan) resultZero += " chẵn";
                if (vietHoaToanBo) resultZero = resultZero.ToUpper();
                return resultZero;
            }

            bool isNegative = value < 0m;
            // Math.Round on a decimal rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4;
            // the sign is kept apart in isNegative.
            long absVal = (long)Math.Round(Math.Abs(value), 0);

            // Groups are stored lowest first, so 1,005,021 gives [21, 5, 1] and groups[i] pairs
            // with docScale[i]. The last group added is never zero, because the loop runs only
            // while absVal is positive.
            List<int> groups = new List<int>();
            while (absVal > 0)
            {
                groups.Add((int)(absVal % 1000));
                absVal /= 1000;
            }

            var sbResult = new StringBuilder();
            // Zero groups are skipped with no words and no scale, so 1,000,000 reads "Một triệu
            // đồng".
            for (int i = groups.Count - 1; i >= 0; i--)
            {
                int g = groups[i];
                if (g == 0) continue;

                // Hundreds, tens and units of the group: 21 gives 0, 2 and 1.
                int h = g / 100;
                int tn = (g % 100) / 10;
                int dv = g % 10;

                var sbGroup = new StringBuilder();

                // Set when any higher group is non-zero; since the top group is never zero, this
                // is true for every group except the top one.
                bool hasHigher = false;
                if (i < groups.Count - 1)
                {
                    for (int j = groups.Count - 1; j > i; j--)
                    {
                        if (groups[j] > 0) { hasHigher = true; break; }
                    }
                }

                // A lower group under 100 still reads its hundreds as "không trăm", and "lẻ" marks
                // a zero tens digit before a units digit: in 1,005,021 the middle group 5 reads
                // "không trăm lẻ năm". A top group under 100 has no hundreds part.
                if (h > 0 || (hasHigher && g < 100))
                {
                    sbGroup.Append(sochu[h]);
                    sbGroup.Append(" trăm");
                    if (tn == 0 && dv > 0) sbGroup.Append(" lẻ");
                }

                // From twenty up, units 1, 4 and 5 take the forms "mốt", "tư" and "lăm": 21 reads
                // "hai mươi mốt", 25 "hai mươi lăm".
                if (tn > 1)
                {
                    sbGroup.Append(" ");
                    sbGroup.Append(sochu[tn]);
                    sbGroup.Append(" mươi");
                    if (dv == 1) sbGroup.Append(" mốt");
                    else if (dv == 4) sbGroup.Append(" tư");
                    else if (dv == 5) sbGroup.Append(" lăm");
                    else if (dv > 0) sbGroup.Append(" " + sochu[dv]);
                }
                else if (tn == 1)
                {
                    // Ten to nineteen use "mười", with 15 read as "mười lăm" and other units as
                    // plain digit words.
                    sbGroup.Append(" mười");
                    if (dv == 5) sbGroup.Append(" lăm");
                    else if (dv > 0) sbGroup.Append(" " + sochu[dv]);
                }
                else if (dv > 0)
                {
                    // A lone units digit gets a leading space only when a hundreds part came
                    // before it in the group.
                    if (h > 0 || (hasHigher && g < 100))
                        sbGroup.Append(" " + sochu[dv]);
                    else
                        sbGroup.Append(sochu[dv]);
                }

                // Trim removes the leading space added before the tens word when the group has no
                // hundreds part.
                sbResult.Append(sbGroup.ToString().Trim());

                if (!string.IsNullOrWhiteSpace(docScale[i]))
                {
                    sbResult.Append(" ");
                    sbResult.Append(docScale[i]);
                }
                sbResult.Append(" ");
            }

            // Drops the trailing space left after the last group.
            string result = sbResult.ToString().Trim();

            if (isNegative)
                result = "Âm " + result;

            result += " đồng";
            if (themChuChan)
                result += " chẵn";

            // Only the first character is upper-cased here; with vietHoaToanBo the whole string is
            // upper-cased next. Traced, 1,005,021 gives "Một triệu không trăm lẻ năm nghìn không
            // trăm hai mươi mốt đồng chẵn".
            result = char.ToUpper(result[0]) + result.Substring(1); // Ký tự đầu in hoa
            if (vietHoaToanBo) result = result.ToUpper();

            return result;
        }

        /// <summary>
        /// Compares worksheet names of the active workbook with ordinal, case-sensitive equality
        /// and stops at the first match; chart sheets are not in Worksheets and so are never found.
        /// </summary>
        public bool kiemTraSheetTonTai(string nameSh)
        {
            bool tonTai = false;
            foreach (Worksheet ws in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                if (ws.Name == nameSh)
                {
                    tonTai = true;
                    break;
                }
            }
            return tonTai;
        }

        private void btn_themDong_Click(object sender, RibbonControlEventArgs e)
        {
            Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet ws = Globals.ThisAddIn.Application.ActiveSheet;
            Range rng = Globals.ThisAddIn.Application.ActiveCell;
            // copyRng is the whole row of the active cell; inserting it pushes that row down and
            // puts a blank row, formatted from the row above, in its place.
            Range copyRng = ws.Rows[rng.Row];
            if (ws.Name == Bien.nameS_XD)
            {
                string catCot = "C";
                string nameRang = "Gxd";
                string nameRangTB = "Gtb"; 
                int dongBD = 2;
                // On the construction sheet, two row bands are found by marker text in column C
                // from row 2: one bounded by the "Gxd" and "Gtb" rows, the other by the "Gtb" and
                // "Gtc" rows.
                int xd1 = truyvan.timDongDauNameSheet(Bien.nameS_XD, catCot, dongBD, nameRang);
                int xd2 = truyvan.timDongCuoiNameSheet(Bien.nameS_XD, catCot, dongBD, nameRangTB);

                string nameRangTBD = "Gtb";
                string nameRangTC = "Gtc";
                int tbd1 = truyvan.timDongDauNameSheet(Bien.nameS_XD, catCot, dongBD, nameRangTBD);
                int tbd2 = truyvan.timDongCuoiNameSheet(Bien.nameS_XD, catCot, dongBD, nameRangTC);

                // The active row must be below a band's first row and no lower than its last; the
                // construction band is tested first, and a row in neither band inserts nothing.
                if (rng.Row > xd1 & rng.Row <= xd2)
                {
                    copyRng.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                    // After the insert the rng reference has moved down one row, so rng.Row - 1 is
                    // the new row; ColorIndex -4142, Excel's xlColorIndexNone, clears the fill it
                    // took from above before the matching reset routine runs.
                    ws.Rows[(rng.Row - 1).ToString() + ":" + (rng.Row - 1).ToString()].Interior.ColorIndex = -4142;
                    resetBanTinhXayDung();
                }
                else if (rng.Row > tbd1 & rng.Row <= tbd2)
                {
                    copyRng.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                    ws.Rows[(rng.Row - 1).ToString() + ":" + (rng.Row - 1).ToString()].Interior.ColorIndex = -4142;
                    resetBanTinhThietBi();
                }
            }
            else
            {
                // On any other sheet the row is inserted with no band check and no reset.
                copyRng.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
            }

        }

        /// <summary>
        /// Hiện bảng Tmdt, dtm, ttri
        /// </summary>
        private void btn_taoSheetMoi_Click(object sender, RibbonControlEventArgs e)
        {
            truyvan.tao_SheetMoi();
        }

        

        /// <summary>
        /// Hiện bảng nội suy
        /// </summary>
        private void btn_hienBangNoiSuy_Click(object sender, RibbonControlEventArgs e)
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_noiSuy] as Worksheet;
            // A hidden or very hidden sheet is made visible before it is activated.
            if (ws.Visible != XlSheetVisibility.xlSheetVisible)
            {
                ws.Visible = XlSheetVisibility.xlSheetVisible;
                ws.Activate();
            }
            else
                ws.Activate();
        }

        private void btn_anBangNoiSuy_Click(object sender, RibbonControlEventArgs e)
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_noiSuy] as Worksheet;
            // Only a visible sheet is changed, and it becomes very hidden, which Excel's own
            // Unhide command cannot reverse; the show button above restores it. A sheet that is
            // merely hidden stays as it is.
            if (ws.Visible == XlSheetVisibility.xlSheetVisible)
            {
                ws.Visible = XlSheetVisibility.xlSheetVeryHidden;
            }
        }
        /// <summary>
        /// Hiện bảng hệ số vùng
        /// </summary>
        private void btn_hienBangHeSoVung_Click(object sender, RibbonControlEventArgs e)
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_Vung] as Worksheet;
            if (ws.Visible != XlSheetVisibility.xlSheetVisible)
            {
                ws.Visible = XlSheetVisibility.xlSheetVisible;
                ws.Activate();
            }
            else
                ws.Activate();
        }

        private void btn_anBangHeSoVung_Click(object sender, RibbonControlEventArgs e)
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_Vung] as Worksheet;
            // Same rule as for the interpolation table: only a visible sheet is set to very
            // hidden.
            if (ws.Visible == XlSheetVisibility.xlSheetVisible)
            {
                ws.Visible = XlSheetVisibility.xlSheetVeryHidden;
            }
        }
        /// <summary>
        /// Writes the report sheet's summary block as formulas linking to the investment, land cost
        /// and cash-flow sheets, then fills the explanation sheet's investment total and that
        /// amount in words.
        /// </summary>
        private void btnXuatBaoCao_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // truyvan.offScr pairs with truyvan.onScr(true) in finally, so the restore runs
                // even when a step throws.
                truyvan.offScr();
                Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Worksheet wsBaoCao = wb.Sheets[Bien.nameS_BaoCao] as Worksheet;
                Worksheet wsDongTien = wb.Sheets[Bien.nameS_DongTien] as Worksheet;

                // Positions come from marker text: the cash-flow column marked "Cdau" in row 1,
                // the rows marked "Hqtc1" and "Hqtc2" in column 1, and the report's "Ccuoi"
                // column.
                int cotDauDongTien = truyvan.timCotTheoNoiDungNameSheet(wsDongTien.Name, 1, "Cdau");
                int dongHqtc1 = truyvan.timDong_TheoNoiDungCot(wsDongTien, 1, "Hqtc1");
                int dongHqtc2 = truyvan.timDong_TheoNoiDungCot(wsDongTien, 1, "Hqtc2");

                int cotVung = truyvan.timCotTheoNoiDungNameSheet(wsBaoCao.Name, 1, "Giatri3");
                int cotCuoi = truyvan.timCotTheoNoiDungNameSheet(wsBaoCao.Name, 1, "Ccuoi");

                // Tổng mức đầu tư
                Range rng = wsBaoCao.Range[truyvan.timDiaChiCell(wsBaoCao, cotCuoi + 1, "Tmdt", 1, "Giatri3")];

                // rng is the report's anchor cell, found with "Tmdt" and "Giatri3"; every later
                // cell is a fixed row offset from it, so the report's row layout must keep this
                // order. loaiPP_TMDT picks the investment sheet to link; any value other than 1 or
                // 2 leaves the cell unwritten.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    Worksheet wsTMDT = wb.Sheets[Bien.nameS_TMDT] as Worksheet;
                    rng.Formula = "='" + wsTMDT.Name + "'!" + truyvan.timDiaChiCell(wsTMDT, 1, "Vtm", 1, "11") + "/1000";
                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    Worksheet wsTMDT = wb.Sheets[Bien.nameS_TMDT_] as Worksheet;
                    rng.Formula = "='" + wsTMDT.Name + "'!" + truyvan.timDiaChiCell(wsTMDT, 1, "Vtm", 1, "11") + "/1000";
                }

                // Tiền đất
                Worksheet wsTienDat = wb.Sheets[Bien.nameS_TienDat] as Worksheet;
                // Amounts linked with "/1000" appear in the report in thousands of the source
                // unit.
                rng.get_Offset(1, 0).Formula = "='" + wsTienDat.Name + "'!" + truyvan.timDiaChiCell(wsTienDat, 1, "Motlan", 1, "Ttien") + "/1000";

                // Doanh thu xây dựng (kèm SDDG)
                rng.get_Offset(5, 0).Formula = "='" + wsDongTien.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauDongTien) + (dongHqtc1 + 1).ToString() + "/1000";
                // Offsets 5 to 8 take the four rows after "Hqtc1" in the "Cdau" column, and only
                // the first is divided by 1000; offsets 10 to 13 repeat this for "Hqtc2".
                rng.get_Offset(6, 0).Formula = "='" + wsDongTien.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauDongTien) + (dongHqtc1 + 2).ToString();
                // Unit label beside the second row: loaiThoiGian 1, 2 and 3 give per year, quarter
                // and month, the leading apostrophe keeps the entry as text, and any other value
                // leaves the cell as it was.
                if (Bien.loaiThoiGian() == 1)
                {
                    rng.get_Offset(6, 1).Value2 = "'/năm";
                }
                else if (Bien.loaiThoiGian() == 2)
                {
                    rng.get_Offset(6, 1).Value2 = "'/quý";
                }
                else if (Bien.loaiThoiGian() == 3)
                {
                    rng.get_Offset(6, 1).Value2 = "'/tháng";
                }
                rng.get_Offset(7, 0).Formula = "='" + wsDongTien.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauDongTien) + (dongHqtc1 + 3).ToString();
                rng.get_Offset(8, 0).Formula = "='" + wsDongTien.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauDongTien) + (dongHqtc1 + 4).ToString();

                // Doanh thu thiết bị (đã thuế)
                rng.get_Offset(10, 0).Formula = "='" + wsDongTien.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauDongTien) + (dongHqtc2 + 1).ToString() + "/1000";
                rng.get_Offset(11, 0).Formula = "='" + wsDongTien.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauDongTien) + (dongHqtc2 + 2).ToString();
                // Same unit label choice as for the construction revenue block.
                if (Bien.loaiThoiGian() == 1)
                {
                    rng.get_Offset(11, 1).Value2 = "'/năm";
                }
                else if (Bien.loaiThoiGian() == 2)
                {
                    rng.get_Offset(11, 1).Value2 = "'/quý";
                }
                else if (Bien.loaiThoiGian() == 3)
                {
                    rng.get_Offset(11, 1).Value2 = "'/tháng";
                }
                rng.get_Offset(12, 0).Formula = "='" + wsDongTien.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauDongTien) + (dongHqtc2 + 3).ToString();
                rng.get_Offset(13, 0).Formula = "='" + wsDongTien.Name + "'!" + Chung.chuCaiTenCotExcel(cotDauDongTien) + (dongHqtc2 + 4).ToString();

                Worksheet wsThuyetMinh = wb.Sheets[Bien.nameS_ThuyetMinh] as Worksheet;
                // Both branches write ROUND(a*b,-3), rounding to the nearest thousand: a is the
                // chosen sheet's "Vtm" cell and b is its "Dvi" row under method 1 or its "Vat" row
                // under method 2. For example 1,234.5 × 1,000 = 1,234,500 rounds to 1,235,000.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    Worksheet wsTMDT = wb.Sheets[Bien.nameS_TMDT] as Worksheet;
                    string ch1 = truyvan.timDiaChiCell(wsThuyetMinh, 1, "Vtm", 1, "CotVtm");
                    string ch2 = truyvan.timDiaChiCell(wsTMDT, 1, "Vtm", 1, "11");
                    string ch3 = truyvan.timDiaChiCell(wsTMDT, 1, "Dvi", 1, "11");
                    string ch4 = truyvan.timDiaChiCell(wsThuyetMinh, 1, "DocSo", 1, "CotVtm");
                    wsThuyetMinh.Range[ch1].Formula = "=ROUND(" + wsTMDT.Name + "!" + ch2 + "*" + wsTMDT.Name + "!" + ch3 + ",-3)";
                    // The sheet is recalculated before DocTienBangChu reads the cell, so the words
                    // match the new formula's result and not a stale value.
                    wsThuyetMinh.Calculate();
                    wsThuyetMinh.Range[ch4].Value = DocTienBangChu(wsThuyetMinh, wsThuyetMinh.Range[ch1], false, true);
                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    Worksheet wsTMDT = wb.Sheets[Bien.nameS_TMDT_] as Worksheet;
                    string ch1 = truyvan.timDiaChiCell(wsThuyetMinh, 1, "Vtm", 1, "CotVtm");
                    string ch2 = truyvan.timDiaChiCell(wsTMDT, 1, "Vtm", 1, "11");
                    string ch3 = truyvan.timDiaChiCell(wsTMDT, 1, "Vat", 1, "11");
                    string ch4 = truyvan.timDiaChiCell(wsThuyetMinh, 1, "DocSo", 1, "CotVtm");
                    wsThuyetMinh.Range[ch1].Formula = "=ROUND(" + wsTMDT.Name + "!" + ch2 + "*" + wsTMDT.Name + "!" + ch3 + ",-3)";
                    wsThuyetMinh.Calculate();
                    wsThuyetMinh.Range[ch4].Value = DocTienBangChu(wsThuyetMinh, wsThuyetMinh.Range[ch1], false, true);
                }
                // Focus ends on the report sheet only after a successful run.
                wsBaoCao.Activate();
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xác định các loại doanh thu của dự án. Bạn có thể thử lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the screen state after success or failure alike.
                truyvan.onScr(true);
            }
        }

        private void btn_phienBan_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // Shows the file version from the installed license-check executable's version
                // resource; a missing file and a read failure each give their own message, the
                // latter with the full exception text including the stack trace.
                string exePath = FindInstalledExePath("CheckLicenseWF.exe");

                if (string.IsNullOrWhiteSpace(exePath))
                {
                    System.Windows.Forms.MessageBox.Show(
                        "Không tìm thấy file CheckLicenseWF.exe trong thư mục cài đặt TELTAREN-FS.");
                    return;
                }

                System.Diagnostics.FileVersionInfo info =
                    System.Diagnostics.FileVersionInfo.GetVersionInfo(exePath);

                System.Windows.Forms.MessageBox.Show(
                    "Version hiện tại của phần mềm là: " + info.FileVersion);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Không đọc được version.\n\nChi tiết: " + ex.ToString());
            }
        }

        /// <summary>
        /// Looks for exeName in a fixed folder under Program Files, then under Program Files (x86),
        /// returning the first full path that exists, or an empty string when neither does. In a
        /// 32-bit process on 64-bit Windows both special folders resolve to the x86 folder, so the
        /// same path is checked twice.
        /// </summary>
        private string FindInstalledExePath(string exeName)
        {
            string[] possibleFolders = new string[]
            {
        System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
            "TELTAREN-FS"),

        System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
            "TELTAREN-FS")
            };

            for (int i = 0; i < possibleFolders.Length; i++)
            {
                string folder = possibleFolders[i];
                string fullPath = System.IO.Path.Combine(folder, exeName);

                if (System.IO.File.Exists(fullPath))
                {
                    return fullPath;
                }
            }

            return "";
        }

    }
}
