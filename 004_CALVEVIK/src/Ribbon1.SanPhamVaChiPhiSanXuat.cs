/*
 * Ribbon button handlers that edit product blocks on two revenue sheets and rebuild the cost
 * sheets' period timelines. The product area on a revenue sheet lies between the Dtct and D-vat
 * marker rows in column 1. It is split into blocks, each opening with a row numbered in column C.
 * Adding copies the first block below the last labelled row, and removing deletes the block under
 * the active cell; both then renumber columns C and D and rewrite the codes in D. The timeline
 * button picks which cost sheets to rebuild and show from the revenue type, using resetTinhChiPhi.
 * Sheet-editing handlers pair truyvan.offScr with onScr(true) in finally.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;


namespace CALVEVIK
{
    public partial class Ribbon1
    {
        /// <summary>
        /// Appends one product block on a revenue sheet by duplicating the first block. On any
        /// other active sheet the handler changes nothing.
        /// </summary>
        private void btn_themSanPham_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // onScr(true) in the finally block undoes this on every exit, including after an
                // exception.
                truyvan.offScr();
                Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Worksheet ws = Globals.ThisAddIn.Application.ActiveSheet;
                if (ws.Name == Bien.nameS_DoanhThu1 || ws.Name == Bien.nameS_DoanhThu2)
                {
                    // Every variable starts at 1 because ref arguments must be definitely
                    // assigned. Only tongThoiGian, the period count, is read afterwards.
                    int namLapDuAn = 1,
                         quyLapDuAn = 1, thangLapDuAn = 1,
                         namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1,
                         timeCB = 1, timeXD = 1,
                         tongThoiGian = 1;

                    truyvan.cacMocThoiGian(ref namLapDuAn,
                        ref quyLapDuAn, ref thangLapDuAn,
                        ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB,
                        ref timeCB, ref timeXD,
                        ref tongThoiGian);

                    // Product rows lie strictly between the Dtct marker row and the D-vat marker
                    // row, both found by text in column 1.
                    int dtct_Dong = truyvan.timDong_TheoNoiDungCot(ws, 1, "Dtct"), dvat_Dong = truyvan.timDong_TheoNoiDungCot(ws, 1, "D-vat");
                    // The first period column is the column just right of the Cdau marker column.
                    int cotDauThoiGian = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau") + 1;


                    // lastRow is the last row between the markers with a value in column E. The
                    // next line raises it to the first product row when nothing is labelled.
                    int lastRow = truyvan.TimDongCuoiCoGiaTriTrongVung(ws, "E", dtct_Dong + 1, dvat_Dong - 1);

                    if (lastRow < dtct_Dong + 1) lastRow = dtct_Dong + 1;

                    // When only the first row under Dtct is labelled, no block is added.
                    if (lastRow != dtct_Dong + 1)
                    {
                        int dongCuoiSPDau = 0;
                       
                        // The first block ends the row before the next numbered row in column C.
                        // For example, with dtct_Dong = 10 and C13 numbered, dongCuoiSPDau = 12.
                        for (int i = dtct_Dong + 2; i <= lastRow; i++)
                        {
                            if (ws.Range["C" + i].Value2 != null)
                            {
                                dongCuoiSPDau = i - 1;
                                break;
                            }


                        }
                        // With no second numbered row, the whole labelled range is treated as the
                        // first block.
                        if (dongCuoiSPDau == 0)
                        {
                            dongCuoiSPDau = lastRow;

                        }
                        // The count is the template block height plus one, e.g. dtct_Dong = 10 and
                        // dongCuoiSPDau = 12 gives 12 - 11 + 1 + 1 = 3 rows, inserted above the D-vat
                        // marker.
                        truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(ws, dongCuoiSPDau - (dtct_Dong + 1) + 1 + 1, lastRow + 1, dvat_Dong - 1, dvat_Dong, dvat_Dong + 2);


                        // The source block runs from the first row under the Dtct marker to
                        // dongCuoiSPDau, across columns C to the last period column.
                        Range copySrc = ws.Range["C" + (dtct_Dong + 1).ToString(),
                           Chung.chuCaiTenCotExcel(cotDauThoiGian + tongThoiGian - 1) + dongCuoiSPDau.ToString()];
                        // The row insertion pushed the D-vat marker down, so its row is read again
                        // before the destination is sized.
                        dvat_Dong = truyvan.timDong_TheoNoiDungCot(ws, 1, "D-vat");
                        // The destination starts right under the old last labelled row and ends
                        // two rows above the new D-vat marker.
                        Range copyDes = ws.Range["C" + (lastRow + 1).ToString(),
                            Chung.chuCaiTenCotExcel(cotDauThoiGian + tongThoiGian - 1) + (dvat_Dong - 2).ToString()];


                        // Range.Copy with a destination carries values, formulas and formatting
                        // into the new rows.
                        copySrc.Copy(copyDes);

                        // Numbering runs over every product row, so the new block gets the next
                        // number after the existing blocks.
                        truyvan.danhSoThuTu(dtct_Dong + 1, dvat_Dong - 1, "C", "D");

                        // Codes are the prefix plus the shown text of column C. For number 3 this
                        // gives SP3 on the first revenue sheet and SP.B3 on the second.
                        if (ws.Name == Bien.nameS_DoanhThu1)
                        {
                            for (int i = dtct_Dong + 1; i <= dvat_Dong - 1; i++)
                            {
                                if (ws.Range["C" + i].Value != null)
                                {
                                    Range oMaSP = ws.Range["D" + i];
                                    oMaSP.Value = "SP" + ws.Range["C" + i].Text;
                                }

                            }


                        }
                        else if (ws.Name == Bien.nameS_DoanhThu2)
                        {
                            for (int i = dtct_Dong + 1; i <= dvat_Dong - 1; i++)
                            {
                                if (ws.Range["C" + i].Value != null)
                                {
                                    Range oMaSP = ws.Range["D" + i];
                                    oMaSP.Value = "SP.B" + ws.Range["C" + i].Text;
                                }

                            }


                        }

                    }
                } 

            }

            catch (Exception ex)
            {
                // The error is logged under a label made of the add-in name and today's short
                // date. A message then names the error_log folder.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());

                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình Thêm sản phẩm mới. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath,
                                         "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);


            }
            finally
            {
                truyvan.onScr(true);
            }

        }



        /// <summary>
        /// Deletes the product block that contains the active cell on a revenue sheet. An active
        /// cell outside the product rows leaves the sheet unchanged.
        /// </summary>
        private void btn_xoaSanPham_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Worksheet ws = Globals.ThisAddIn.Application.ActiveSheet;
                if (ws.Name == Bien.nameS_DoanhThu1 || ws.Name == Bien.nameS_DoanhThu2)
                {
                    int rgRow = Globals.ThisAddIn.Application.ActiveCell.Row;
                    int dtct_Dong = truyvan.timDong_TheoNoiDungCot(ws, 1, "Dtct"), dvat_Dong = truyvan.timDong_TheoNoiDungCot(ws, 1, "D-vat");
                    int lastRow = truyvan.TimDongCuoiCoGiaTriTrongVung(ws, "E", dtct_Dong + 1, dvat_Dong - 1);

                    // The active row must lie inside a product block, between the first product
                    // row and the last row with a label in column E.
                    if (rgRow > dtct_Dong && rgRow <= lastRow)
                    {
                        // A block runs from its numbered row in column C to the row before the
                        // next numbered row, or to the last labelled row.
                        int dongDau = rgRow;
                        // The scan walks up to the nearest numbered row. For example, with
                        // dtct_Dong = 10, C11 and C14 numbered, lastRow = 16 and the active row at
                        // 15, dongDau stops at 14.
                        while (dongDau > dtct_Dong + 1 && ws.Range["C" + dongDau].Value2 == null)
                        {
                            dongDau--;
                        }
                        int dongCuoi = lastRow;
                        // In that example rows 15 and 16 have no number, so dongCuoi stays 16 and
                        // rows 14 to 16 are deleted.
                        for (int i = dongDau + 1; i <= lastRow; i++)
                        {
                            if (ws.Range["C" + i].Value2 != null)
                            {
                                dongCuoi = i - 1;
                                break;
                            }
                        }

                        // btn_themSanPham copies the first block, so the last product is kept.
                        if (dongDau == dtct_Dong + 1 && dongCuoi == lastRow)
                        {
                            MessageBox.Show("Dự án cần có ít nhất một sản phẩm, không thể xóa sản phẩm cuối cùng.", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Returning here still passes through finally, so the screen is
                            // restored.
                            return;
                        }

                        // Whole rows are removed, so D-vat and every marker below it move up. That
                        // is why D-vat is read again next.
                        ws.Range["C" + dongDau, "C" + dongCuoi].EntireRow.Delete();
                        dvat_Dong = truyvan.timDong_TheoNoiDungCot(ws, 1, "D-vat");
                        truyvan.danhSoThuTu(dtct_Dong + 1, dvat_Dong - 1, "C", "D");

                        // The product codes follow the new numbers, as btn_themSanPham writes them.
                        string maSP = ws.Name == Bien.nameS_DoanhThu1 ? "SP" : "SP.B";
                        for (int i = dtct_Dong + 1; i <= dvat_Dong - 1; i++)
                        {
                            if (ws.Range["C" + i].Value != null)
                            {
                                ws.Range["D" + i].Value = maSP + ws.Range["C" + i].Text;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình Xóa sản phẩm. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath,
                                         "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                truyvan.onScr(true);
            }
        }

        /// <summary>
        /// Shows and rebuilds the cost sheets that match the project's revenue type.
        /// </summary>
        private void btn_bangChiPhiSanXuatTimeline_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Worksheet wsCPSX = wb.Sheets[Bien.nameS_CPSX] as Worksheet, wsCPBH = wb.Sheets[Bien.nameS_CPBH] as Worksheet, wsThongTin = wb.Sheets[Bien.nameS_thongTin] as Worksheet;
                // Type 1 uses only the CPSX sheet, type 2 only CPBH, and type 3 both. Any other
                // value leaves the sheets as they are.
                if (Bien.loaiDoanhThu() == 1)
                {
                    // Each sheet is rebuilt before it is made visible and activated.
                    resetTinhChiPhi(wsCPSX);

                    // A hidden or very hidden sheet is made visible, and only visible sheets are
                    // hidden.
                    if (wsCPSX.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        wsCPSX.Visible = XlSheetVisibility.xlSheetVisible;
                    }
                    if (wsCPBH.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        // Very hidden sheets cannot be brought back from Excel's Unhide menu, only
                        // through code or the VBA editor.
                        wsCPBH.Visible = XlSheetVisibility.xlSheetVeryHidden;
                    }

                    wsCPSX.Activate();

                }
                else if (Bien.loaiDoanhThu() == 2)
                {
                    resetTinhChiPhi(wsCPBH);

                    if (wsCPBH.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        wsCPBH.Visible = XlSheetVisibility.xlSheetVisible;
                    }
                    if (wsCPSX.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        wsCPSX.Visible = XlSheetVisibility.xlSheetVeryHidden;
                    }

                    wsCPBH.Activate();
                }
                else if (Bien.loaiDoanhThu() == 3)
                {
                    // Type 3 rebuilds both sheets, makes both visible, and activates CPBH.
                    resetTinhChiPhi(wsCPBH);

                    resetTinhChiPhi(wsCPSX);

                    if (wsCPBH.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        wsCPBH.Visible = XlSheetVisibility.xlSheetVisible;
                    }



                    if (wsCPSX.Visible != XlSheetVisibility.xlSheetVisible)
                    {
                        wsCPSX.Visible = XlSheetVisibility.xlSheetVisible;
                    }

                    wsCPBH.Activate();
                }

            }

            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());

                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình xác định các loại doanh thu của dự án. Bạn có thể thử lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath,
                                         "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);


            }
            finally
            {
                truyvan.onScr(true);
            }

        }
        /// <summary>
        /// Rebuilds a cost sheet's timeline. It resizes the year columns to the period
        /// count, redraws the year header, then rewrites the subtotal, total, VAT and grand-total
        /// formulas.
        /// </summary>
        private void resetTinhChiPhi(Worksheet ws)
        {
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Worksheet wsThongTin = wb.Sheets[Bien.nameS_thongTin];

            int namLapDuAn = 1,
                         quyLapDuAn = 1, thangLapDuAn = 1,
                         namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1,
                         timeCB = 1, timeXD = 1,
                         tongThoiGian = 1;

            // All ref values are filled in, but only tongThoiGian sizes the timeline here.
            truyvan.cacMocThoiGian(ref namLapDuAn,
                        ref quyLapDuAn, ref thangLapDuAn,
                        ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB,
                        ref timeCB, ref timeXD,
                        ref tongThoiGian);
            // The header row is the row after Bcpsx. The Bcpsx row itself holds the VAT rate that
            // the VAT formulas read in the Vat column.
            int cpsxRowBatDau = truyvan.timDong_TheoNoiDungCot(ws, 1, "Bcpsx") + 1, cpsxRowKetThuc = truyvan.timDong_TheoNoiDungCot(ws, 1, "Bcpsxend");


            // The Ccuoi marker gives the current last timeline column, which is passed to the
            // column resize.
            int colCN = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau") + 1, colCC = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Ccuoi");
            // The timeline spans tongThoiGian columns from colCN, e.g. colCN = 5
            // and 3 periods gives columns 5 to 7.
            int colCuoi = colCN + tongThoiGian - 1;

            //////////thêm cột///////////

            
            truyvan.themXoaSoLuongCot(ws, tongThoiGian, colCN, colCC);

            truyvan.keBangNamDuAnNgang(ws, cpsxRowBatDau, colCN, colCuoi);




            // Marker rows are read only after the column resize and header drawing.
            int cpsx_BD = truyvan.timDong_TheoNoiDungCot(ws, 1, "Bphi"),
                cpsx_DM = truyvan.timDong_TheoNoiDungCot(ws, 1, "Dphi"),
                cpsx_ttn = truyvan.timDong_TheoNoiDungCot(ws, 1, "CP-vat"),
                cpsx_vt = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Vat");



            // Each formula set is built in an object array with exactly the range's shape, one row
            // or three rows by tongThoiGian, then written in a single Formula assignment.
            Range cpsx_r1 = ws.Range[Chung.chuCaiTenCotExcel(colCN) + cpsx_BD, Chung.chuCaiTenCotExcel(colCuoi) + cpsx_BD];
            object[,] cpsx_r1_s1 = new object[1, tongThoiGian];
            Range cpsx_r2 = ws.Range[Chung.chuCaiTenCotExcel(colCN) + cpsx_DM, Chung.chuCaiTenCotExcel(colCuoi) + cpsx_DM];
            object[,] cpsx_r2_s1 = new object[1, tongThoiGian];

            Range cpsx_r3 = ws.Range[Chung.chuCaiTenCotExcel(colCN) + cpsx_ttn, Chung.chuCaiTenCotExcel(colCuoi) + (cpsx_ttn + 2)];
            object[,] cpsx_r3_s1 = new object[3, tongThoiGian];


            for (int i = 0; i < tongThoiGian; i++)
            {
                // Only rows whose column C holds a number above zero are summed. For example, with
                // colCN = 5, cpsx_BD = 20 and cpsx_DM = 30, the first cell gets
                // =SUMIF(C21:C29,">0",E21:E29).
                cpsx_r1_s1[0, i] = "=SUMIF(C" + (cpsx_BD + 1) + ":C" + (cpsx_DM - 1) + ",\">0\"," + Chung.chuCaiTenCotExcel(colCN + i) + (cpsx_BD + 1) + ":" + Chung.chuCaiTenCotExcel(colCN + i) + (cpsx_DM - 1) + ")";
                cpsx_r2_s1[0, i] = "=SUMIF(C" + (cpsx_DM + 1) + ":C" + (cpsx_ttn - 1) + ",\">0\"," + Chung.chuCaiTenCotExcel(colCN + i) + (cpsx_DM + 1) + ":" + Chung.chuCaiTenCotExcel(colCN + i) + (cpsx_ttn - 1) + ")";


                // The CP-vat row adds the two subtotals, the next row applies VAT, and the third
                // adds VAT to the total.
                cpsx_r3_s1[0, i] = "=" + Chung.chuCaiTenCotExcel(colCN + i) + cpsx_BD + "+" + Chung.chuCaiTenCotExcel(colCN + i) + cpsx_DM;
                // The rate cell is written separately into each formula. For example, with
                // cpsx_ttn = 40, Vat in column H and Bcpsx at row 5, column F gets =F40*H5.
                cpsx_r3_s1[1, i] = "=" + Chung.chuCaiTenCotExcel(colCN + i) + cpsx_ttn + "*" + Chung.chuCaiTenCotExcel(cpsx_vt) + (cpsxRowBatDau - 1);
                cpsx_r3_s1[2, i] = "=" + Chung.chuCaiTenCotExcel(colCN + i) + cpsx_ttn + "+" + Chung.chuCaiTenCotExcel(colCN + i) + (cpsx_ttn + 1);




            }


            cpsx_r1.Formula = cpsx_r1_s1;
            cpsx_r2.Formula = cpsx_r2_s1;
            cpsx_r3.Formula = cpsx_r3_s1;
        }

        /// <summary>
        /// Opens the add-cost form without editing any sheet, so no screen toggling is done here.
        /// </summary>
        private void btn_themChiPhi_Click(object sender, RibbonControlEventArgs e)
        {

            try
            {

                Microsoft.Office.Interop.Excel.Application excelApp = Globals.ThisAddIn.Application;
                ThisAddIn addIn = Globals.ThisAddIn;

                // The FormManager is reused while the same workbook stays active. A new one is
                // built on first use or when another workbook is active, and WorkbookA is updated
                // first so the manager receives it.
                if (addIn.FormManager == null || addIn.WorkbookA != excelApp.ActiveWorkbook)
                {
                    addIn.WorkbookA = excelApp.ActiveWorkbook;
                    addIn.FormManager = new FormManager(excelApp, addIn.WorkbookA); // Tạo mới FormManager nếu cần
                }

                // Each click passes a fresh frm_themChiPhi instance to the manager.
                addIn.FormManager.ShowForm(new frm_themChiPhi());
            }
            catch (System.Exception ex)
            {
                // Errors are logged and reported the same way as in the other handlers.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());

                System.Windows.Forms.MessageBox.Show("Đã xảy ra lỗi trong quá trình xác định các loại doanh thu của dự án. Bạn có thể thử lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath,
                                         "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }



        }




    }







}
