/*
 * Handles the ribbon button that adds a new work item ("hạng mục") row at the active cell on one
 * of two cost sheets, picked by sheet name. It locates section boundaries by label rows ("Gxd",
 * "Gtb", "Gtc" or "Gdtxd", "Gtc") and acts only when the active row lies inside the allowed range.
 * Near the end of a section it first inserts a spare row. It numbers the item by counting filled
 * column B cells above it, then writes the label, number and placeholder name and styles the row.
 * On the first sheet it also appends a formula-linked copy under the Gtb section, and each branch
 * finishes with its reset routine.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace CALVEVIK
{
    public partial class Ribbon1
    {
        private void btn_themHangMuc_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                var excel = Globals.ThisAddIn.Application;
                var workbook = excel.ActiveWorkbook;
                Excel.Worksheet activeWorksheet = Globals.ThisAddIn.Application.ActiveSheet;
                if (activeWorksheet.Name == Bien.nameS_XD) // Bảng tính giá XD
                {
                    // The first row after the "Gxd" label and the row just before "Gtb" bound the
                    // accepted range; with Gxd at 10 and Gtb at 20, rows 11 to 19 qualify.
                    var Dong_ChiPhiXD = truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gxd") + 1;
                    var Dong_ChiPhiTB = truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gtb") - 1;
                    truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gtb");
                    var Dong_TruocGtc = truyvan.timDong_TheoNoiDungCot(activeWorksheet, 1, "Gtc") - 1;

                    var RangeActive = Globals.ThisAddIn.Application.ActiveCell;
                    var Dong_HienTai = RangeActive.Row;

                    // Row just below the active cell, used as the insertion point when the section
                    // is nearly full.
                    Excel.Range HangMucMoi_Excel = activeWorksheet.Rows[RangeActive.Row + 1];

                    // Lấy ví trí Dòng cuối của mục Gtc
                    int Dong_HangMucCuoi = activeWorksheet.Cells[Dong_TruocGtc + 1, 4].End[Excel.XlDirection.xlUp].Row;
                    Excel.Range DongSauHangMucCuoi = activeWorksheet.Rows[Dong_HangMucCuoi + 2];

                    if (Dong_HienTai >= Dong_ChiPhiXD && Dong_HienTai <= Dong_ChiPhiTB)
                    {
                        // With Gtb at row 20, an active row of 18 or 19 triggers an insert below
                        // it, so a free row stays before Gtb.
                        if (Dong_HienTai >= Dong_ChiPhiTB - 1)
                        {
                            HangMucMoi_Excel.EntireRow.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                        }
                        // Lấy vị trí dòng đầu tiên của mục Xây dựng
                        int Dong_XaydungDau = truyvan.timDongDau("C", 3, "Gxd");
                        truyvan.timDongCuoi("C", 3, "Gtb");
                        truyvan.timDongDau("C", 3, "Gtb");
                        int Dong_ThietbiCuoi = truyvan.timDongCuoi("C", 3, "Gtc");

                        var RangeActiveDongcu = Globals.ThisAddIn.Application.ActiveCell;

                        Excel.Range CurrentWorkRow = activeWorksheet.Rows[RangeActiveDongcu.Row];
                        int currentRow = Dong_HienTai;

                        // End(xlUp) from the column D cell below that row walks up to the last
                        // filled D row, which is where the linked item is appended.
                        int Dong_HangMucCuoi_New = activeWorksheet.Cells[Dong_ThietbiCuoi + 1, 4].End[Excel.XlDirection.xlUp].Row;

                        // Locate the row after the last equipment line, which lies inside the
                        // section even when no free row is left before Gtc
                        HangMucMoi_Excel = activeWorksheet.Rows[Dong_HangMucCuoi_New + 1];

                        // Đếm số hạng mục từ đầu mục Xây dựng đến dòng hiện tại
                        int soHangMuc = 0;
                        // The count includes the current row when its B cell is already filled;
                        // the new number is count + 1, so numbers in rows 12 and 15 and an empty
                        // active row 18 give "HM 3".
                        for (int i_XD = Dong_XaydungDau; i_XD <= currentRow; i_XD++)
                        {
                            if ((activeWorksheet.Cells[i_XD, 2] as Excel.Range).Value != null)
                            {
                                soHangMuc++;
                            }
                        }
                        activeWorksheet.Cells[currentRow, 3].Value = "HM " + (soHangMuc + 1).ToString();
                        activeWorksheet.Cells[currentRow, 2].Value = soHangMuc + 1;
                        activeWorksheet.Cells[currentRow, 4].Value = "Nhập tên công trình/hạng mục ...";
                        // The column letter found for "15" in row 1 is the right edge of the bold,
                        // shaded band.
                        string endCol = Chung.chuCaiTenCot_TheoNoiDungCell(activeWorksheet, 1, "15");

                        // Set cell style
                        Excel.Range rangeHangMuc = activeWorksheet.Range["B" + currentRow.ToString(), endCol + currentRow.ToString()];
                        rangeHangMuc.Font.Bold = true;
                        rangeHangMuc.Interior.Color = Chung.maMauExcel_TheoMaHex("#FBE5D5");

                        // Inserts below the last filled D row when it is within two rows of the
                        // boundary row, making room for the linked item.
                        if (Dong_HangMucCuoi_New >= Dong_ThietbiCuoi - 2)
                        {
                            HangMucMoi_Excel.EntireRow.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                        }

                        truyvan.timDongDau("C", 3, "Gtb");
                        // The boundary is looked up again because the inserts above shift rows
                        // down.
                        int Dong_ChiPhiTB_daThem = truyvan.timDongCuoi("C", 3, "Gtc");
                        int Dong_HangMucCuoi_TB = activeWorksheet.Cells[Dong_ChiPhiTB_daThem + 1, 4].End[Excel.XlDirection.xlUp].Row;
                        int Dong_HangMucMoi_TB = Dong_HangMucCuoi_TB + 1;

                        // Liên kết hạng mục mới sang mục Thiết bị
                        activeWorksheet.Cells[Dong_HangMucMoi_TB, 3].Value = "=C" + currentRow.ToString();
                        // The B, C and D formulas make the linked row follow the number, label and
                        // name of the new item, so edits in the upper section carry over.
                        activeWorksheet.Cells[Dong_HangMucMoi_TB, 2].Value = "=B" + currentRow.ToString();
                        activeWorksheet.Cells[Dong_HangMucMoi_TB, 4].Value = "=D" + currentRow.ToString();

                        // Gives the linked row the same bold text and #FBE5D5 fill as the source
                        // row.
                        Excel.Range rangeHangMuc_TB = activeWorksheet.Range["B" + Dong_HangMucMoi_TB.ToString(), endCol + Dong_HangMucMoi_TB.ToString()];
                        rangeHangMuc_TB.Font.Bold = true;
                        rangeHangMuc_TB.Interior.Color = Chung.maMauExcel_TheoMaHex("#FBE5D5");
                    }

                    // Both resets run even when the active row was outside the range and nothing
                    // was added.
                    resetBanTinhXayDung();
                    resetBanTinhThietBi();
                }
                else if (activeWorksheet.Name == Bien.nameS_XD_) // Bảng tính giá XDTB
                {
                    // On this sheet the range includes the label rows themselves, as the
                    // comparison below is inclusive at both ends.
                    int Dong_Gdtxd = truyvan.timDongDau("C", 2, "Gdtxd");
                    int Dong_Gtc = truyvan.timDongCuoi("C", 2, "Gtc");

                    var RangeActive = Globals.ThisAddIn.Application.ActiveCell;
                    var Dong_HienTai = RangeActive.Row;
                    Excel.Range HangMucMoi_Excel = activeWorksheet.Rows[RangeActive.Row + 1];

                    if (Dong_HienTai >= Dong_Gdtxd && Dong_HienTai <= Dong_Gtc)
                    {
                        // An active row at Gtc or one above it gets a row inserted below, which
                        // keeps space before the Gtc row.
                        if (Dong_HienTai >= Dong_Gtc - 1)
                        {
                            HangMucMoi_Excel.EntireRow.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                        }

                        // Tăng Số Hạng mục cho các mục Xây dựng (HM 1.1, HM 1.2,...)
                        int TongHangmuc = 0;
                        // Counts filled column B cells from the Gdtxd row through the active row,
                        // as on the other sheet.
                        for (int i_Gdtxd = Dong_Gdtxd; i_Gdtxd <= Dong_HienTai; i_Gdtxd++)
                        {
                            if ((activeWorksheet.Cells[i_Gdtxd, 2] as Excel.Range).Value != null)
                            {
                                TongHangmuc++;
                            }
                        }

                        activeWorksheet.Cells[Dong_HienTai, 3].Value = "HM " + (TongHangmuc + 1).ToString();
                        activeWorksheet.Cells[Dong_HienTai, 2].Value = TongHangmuc + 1;
                        activeWorksheet.Cells[Dong_HienTai, 4].Value = "Nhập tên công trình/hạng mục ...";
                        string endCol = Chung.chuCaiTenCot_TheoNoiDungCell(activeWorksheet, 1, "15");

                        // Set cell style
                        Excel.Range rangeHangMuc = activeWorksheet.Range["B" + Dong_HienTai.ToString(), endCol + Dong_HienTai.ToString()];
                        rangeHangMuc.Font.Bold = true;
                        rangeHangMuc.Interior.Color = Chung.maMauExcel_TheoMaHex("#FBE5D5");
                    }
                    // Runs whether or not a row was added.
                    resetBanTinhXayDungThietBi();
                }
            }
            catch (Exception error)
            {
                // Any failure, including a missing label or a non-sheet active object, is logged
                // with a tag that carries today's short date.
                Chung.ghiLoi(error, "CALVEVIK" + DateTime.Today.ToShortDateString());
                // Points the user to the error log folder held in Bien.error_logPath.
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Thêm hạng mục mới. Vui lòng liên hệ support.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
