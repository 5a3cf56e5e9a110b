/*
 * Rebuilds the per-product cost allocation sheet so that its product columns match the products
 * listed on the revenue sheet. It counts the products between two marker rows on the revenue sheet
 * and resizes the product column block to that count. It then rewrites the product header links,
 * the lookup and total formulas, and the per-product formulas for the building-allocation block
 * and then the land block, before widening the columns. All positions are found through marker
 * text in row 1 or column 1, so the markers must exist before this runs.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;



namespace CALVEVIK
{
    public partial class Ribbon1
    {
        private void resetPhanBo_SanPham_2()
        {
            try
            {
                // Screen updating is switched off for the whole rebuild; the finally block turns
                // it back on even when a step throws.
                truyvan.offScr();
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;

                Excel.Worksheet sT = wb.Sheets[Bien.nameS_thongTin];

                Excel.Worksheet sp = wb.Sheets[Bien.nameS_PBCPSP2] as Excel.Worksheet;

                Excel.Worksheet dt = wb.Sheets[Bien.nameS_DoanhThu2] as Excel.Worksheet;

                // Product rows lie strictly between the "Dtct" and "D-vat" marker rows, and a row
                // counts only if its column C shows non-empty text.
                int dtct = truyvan.timDong_TheoNoiDungCot(dt, 1, "Dtct");
                int dvat = truyvan.timDong_TheoNoiDungCot(dt, 1, "D-vat");
                int soSanPham = 0;
                for (int i = dtct + 1; i <= dvat - 1; i++)
                {
                    if (dt.Range["C" + i, Type.Missing].Text != "")
                    {
                        ++soSanPham;
                    }
                }

                // The count is forced to at least 1, so the product block never shrinks to zero
                // columns, even when the revenue sheet lists no products.
                if (soSanPham == 0)
                {
                    soSanPham = 1;
                }
           
                // The product block runs from the column after the "Ctong" marker to the column
                // before the "Ccuoi" marker.
                int cSP = truyvan.timCotTheoNoiDungNameSheet(sp.Name, 1, "Ctong") + 1;
                int cDSP = truyvan.timCotTheoNoiDungNameSheet(sp.Name, 1, "Ccuoi") - 1;

                // A single-column block cannot be grown by a routine that keeps both end columns,
                // so a second column is inserted first.
                if (soSanPham > 1 && cDSP == cSP)
                {
                    sp.Columns[cDSP + 1].Insert();
                }
                // And back: themXoaSoLuongCot keeps both end columns of the block, so a block of
                // several columns is brought down to the single product column here.
                else if (soSanPham == 1 && cDSP > cSP)
                {
                    sp.Range[sp.Columns[cSP + 1], sp.Columns[cDSP]].Delete();
                }

                // The insert or delete moved the "Ccuoi" marker, so the block's right edge is read
                // again before resizing.
                cDSP = truyvan.timCotTheoNoiDungNameSheet(sp.Name, 1, "Ccuoi") - 1;

                truyvan.themXoaSoLuongCot(sp, soSanPham, cSP, cDSP);

                // ccuoi is the last product column, e.g. cSP = 7 with 3 products gives 9.
                int ccuoi = cSP + soSanPham - 1;

                // Each listed product fills one column in order, linking the "Dsp" row to revenue
                // column D and the row below it to revenue column E. For example, products on
                // revenue rows 6 and 8 fill cSP and cSP+1.
                int dDSP = truyvan.timDong_TheoNoiDungCot(sp, 1, "Dsp");
                int demCot = 0;
                for (int i = dtct + 1; i <= dvat - 1; i++)
                {
                    if (dt.Range[("C" + i), Type.Missing].Text != "")
                    {
                        sp.Cells[dDSP, cSP + demCot].Formula = "='" + dt.Name + "'!D" + i;
                        sp.Cells[dDSP + 1, cSP + demCot].Formula = "='" + dt.Name + "'!E" + i;
                        demCot++;
                    }
                }

                // The title row above "Dsp" is centred across the whole product block, and borders
                // cover that title row plus the two linked rows.
                Excel.Range r = sp.Range[(Chung.chuCaiTenCotExcel(cSP) + (dDSP - 1)), (Chung.chuCaiTenCotExcel(ccuoi) + (dDSP - 1))];
                truyvan.centerAcrossSelectionRange(r);
                sp.Range[(Chung.chuCaiTenCotExcel(cSP) + (dDSP - 1)), (Chung.chuCaiTenCotExcel(cSP + soSanPham - 1) + (dDSP + 1))].Borders.LineStyle = true;






                // The building-allocation rows lie between the "Gpbxd" and "Gpbdat" markers, and
                // the land rows lie between "Gpbdat" and "Gcuoi".
                int dGpbXD = truyvan.timDong_TheoNoiDungCot(sp, 1, "Gpbxd");
                int dGpbD = truyvan.timDong_TheoNoiDungCot(sp, 1, "Gpbdat");

                // The lookup source sheet depends on loaiPP_TMDT(); for any other value, columns E
                // and F of the first data row are left unchanged.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    Excel.Worksheet sPBHM = wb.Sheets[Bien.nameS_PhanBoHM] as Excel.Worksheet;
                    int cSHM = truyvan.timCotTheoNoiDungNameSheet(sPBHM.Name, 1, "Ctong") + 1;
                    int cDSHM = truyvan.timCotTheoNoiDungNameSheet(sPBHM.Name, 1, "Ccuoi") - 1;
                    int dTieuDe_PBHM = truyvan.timDong_TheoNoiDungCot(sPBHM, 1, "Dhm");

                    // HLOOKUP searches the three rows starting at the "Dhm" header row across the
                    // source's product block. It returns the second row into E and the third row
                    // into F, and IFERROR turns a miss into 0.
                    sp.Range["E" + (dGpbXD + 1), Type.Missing].Formula = "=IFERROR(HLOOKUP($D" + (dGpbXD + 1) + ",'" + sPBHM.Name + "'!"
                        + "$" + Chung.chuCaiTenCotExcel(cSHM) + "$" + (dTieuDe_PBHM) + ":"
                        + "$" + Chung.chuCaiTenCotExcel(cDSHM) + "$" + (dTieuDe_PBHM + 2) + ",2,FALSE),0)";
                    sp.Range["F" + (dGpbXD + 1), Type.Missing].Formula = "=IFERROR(HLOOKUP($D" + (dGpbXD + 1) + ",'" + sPBHM.Name + "'!"
                        + "$" + Chung.chuCaiTenCotExcel(cSHM) + "$" + (dTieuDe_PBHM) + ":"
                        + "$" + Chung.chuCaiTenCotExcel(cDSHM) + "$" + (dTieuDe_PBHM + 2) + ",3,FALSE),0)";
                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    Excel.Worksheet sPBHM_ = wb.Sheets[Bien.nameS_PhanBoHM_] as Excel.Worksheet;
                    int cSHM = truyvan.timCotTheoNoiDungNameSheet(sPBHM_.Name, 1, "Ctong") + 1;
                    int cDSHM = truyvan.timCotTheoNoiDungNameSheet(sPBHM_.Name, 1, "Ccuoi") - 1;
                    int dTieuDe_PBHM = truyvan.timDong_TheoNoiDungCot(sPBHM_, 1, "Dhm");

                    sp.Range["E" + (dGpbXD + 1), Type.Missing].Formula = "=IFERROR(HLOOKUP($D" + (dGpbXD + 1) + ",'" + sPBHM_.Name + "'!"
                        + "$" + Chung.chuCaiTenCotExcel(cSHM) + "$" + (dTieuDe_PBHM) + ":"
                        + "$" + Chung.chuCaiTenCotExcel(cDSHM) + "$" + (dTieuDe_PBHM + 2) + ",2,FALSE),0)";
                    sp.Range["F" + (dGpbXD + 1), Type.Missing].Formula = "=IFERROR(HLOOKUP(D" + (dGpbXD + 1) + ",'" + sPBHM_.Name + "'!"
                        + "$" + Chung.chuCaiTenCotExcel(cSHM) + "$" + (dTieuDe_PBHM) + ":"
                        + "$" + Chung.chuCaiTenCotExcel(cDSHM) + "$" + (dTieuDe_PBHM + 2) + ",3,FALSE),0)";
                }

                // These sums start at column G, so they cover exactly the product block only when
                // that block begins at G.
                sp.Range["F" + (dGpbXD + 2), Type.Missing].Formula = "=Sum(G" + (dGpbXD + 2) + ":"
                            + Chung.chuCaiTenCotExcel(ccuoi) + (dGpbXD + 2) + ")";

                // The column just after the product block holds a row total across all product
                // columns.
                sp.Range[Chung.chuCaiTenCotExcel(ccuoi + 1) + (dGpbXD + 1), Type.Missing].Formula = "=Sum(G" + (dGpbXD + 1) + ":"
                            + Chung.chuCaiTenCotExcel(ccuoi) + (dGpbXD + 1) + ")";

                string vungF = "$C" + (dGpbXD + 1) + ":$C" + (dGpbD - 1);
                string vungxdF = "F" + (dGpbXD + 1) + ":F" + (dGpbD - 1);
                string vungxdG = "G" + (dGpbXD + 1) + ":G" + (dGpbD - 1);

                // The header row sums F and G only over rows whose column C is greater than 0.
                sp.Range["F" + (dGpbXD), Type.Missing].Formula = "=SUMIF(" + vungF + ",\">0\"," + vungxdF + ")";
                sp.Range["G" + (dGpbXD), Type.Missing].Formula = "=SUMIF(" + vungF + ",\">0\"," + vungxdG + ")";

                // Each row with a value in column C gets the column G formulas copied into every
                // product column.
                for (int i = dGpbXD + 1; i < dGpbD; i++)
                {
                    
                    if (sp.Range["C" + i, Type.Missing].Value2 != null )
                    {
        
                        for (int l = 0; l < soSanPham; l++)
                        {   
                   
                            // Copy keeps relative references, so each copied formula shifts to its
                            // own product column. The copy takes the row above and the current
                            // row, plus the row two below.
                            sp.Range["G" + (i - 1), "G" + i].Copy(sp.Range[Chung.chuCaiTenCotExcel(cSP + l) + (i - 1),
                                Chung.chuCaiTenCotExcel(cSP + l) + i]);
                            sp.Range["G" + (i + 2), Type.Missing].Copy(sp.Range[Chung.chuCaiTenCotExcel(cSP + l) + (i + 2),
                                Type.Missing]);
                        }
                    }
                }

                // The block's grand total sums the row-total column across the block's data rows.
                sp.Range[Chung.chuCaiTenCotExcel(ccuoi + 1) + dGpbXD, Type.Missing].Formula = "=SUM("
                            + Chung.chuCaiTenCotExcel(ccuoi + 1) + (dGpbXD + 1) + ":" +
                            Chung.chuCaiTenCotExcel(ccuoi + 1) + (dGpbD - 1) + ")";

                int dGcuoi = truyvan.timDong_TheoNoiDungCot(sp, 1, "Gcuoi");

                // The land lookup table runs from column D after the "Motlan" row to the row
                // before "Hnam", and ends one column left of the "Cdau" marker.
                Excel.Worksheet sTDat = wb.Sheets[Bien.nameS_TienDat] as Excel.Worksheet;
                int cTDau = truyvan.timCotTheoNoiDungNameSheet(sTDat.Name, 1, "Cdau") - 1;
                int dMotLan = truyvan.timDong_TheoNoiDungCot(sTDat, 1, "Motlan");
                int dHangNam = truyvan.timDong_TheoNoiDungCot(sTDat, 1, "Hnam");

                // The VLOOKUP returns the table's second column into E and its sixth column into
                // F, with 0 when the key is not found.
                sp.Range["E" + (dGpbD + 1), Type.Missing].Formula = "=IFERROR(VLOOKUP($D" + (dGpbD + 1) + ",'" + sTDat.Name + "'!"
                    + "$D$" + (dMotLan + 1) + ":$" + Chung.chuCaiTenCotExcel(cTDau) + "$" + (dHangNam - 1) + ",2,FALSE),0)";
                sp.Range["F" + (dGpbD + 1), Type.Missing].Formula = "=IFERROR(VLOOKUP($D" + (dGpbD + 1) + ",'" + sTDat.Name + "'!"
                    + "$D$" + (dMotLan + 1) + ":$" + Chung.chuCaiTenCotExcel(cTDau) + "$" + (dHangNam - 1) + ",6,FALSE),0)";

                sp.Range["F" + (dGpbD + 2), Type.Missing].Formula = "=Sum(G" + (dGpbD + 2) + ":"
                            + Chung.chuCaiTenCotExcel(ccuoi) + (dGpbD + 2) + ")";

                sp.Range[Chung.chuCaiTenCotExcel(ccuoi + 1) + (dGpbD + 1), Type.Missing].Formula = "=Sum(G" + (dGpbD + 1) + ":"
                            + Chung.chuCaiTenCotExcel(ccuoi) + (dGpbD + 1) + ")";

                string vungdF = "$C" + (dGpbD + 1) + ":$C" + (dGcuoi - 1);
                string vungdatF = "F" + (dGpbD + 1) + ":F" + (dGcuoi - 1);
                string vungdatG = "G" + (dGpbD + 1) + ":G" + (dGcuoi - 1);

                sp.Range["F" + (dGpbD), Type.Missing].Formula = "=SUMIF(" + vungdF + ",\">0\"," + vungdatF + ")";
                sp.Range["G" + (dGpbD), Type.Missing].Formula = "=SUMIF(" + vungdF + ",\">0\"," + vungdatG + ")";


                // The land rows get the same per-product copying as the building rows, bounded by
                // "Gpbdat" and "Gcuoi".
                for (int i = dGpbD + 1; i < dGcuoi; i++)
                {
                 
                    if (sp.Range["C" + i, Type.Missing].Value2 != null )
                    {

                        for (int l = 0; l < soSanPham; l++)
                        {   

                            sp.Range["G" + (i - 1), "G" + i].Copy(sp.Range[Chung.chuCaiTenCotExcel(cSP + l) + (i - 1),
                                Chung.chuCaiTenCotExcel(cSP + l) + i]);
                            sp.Range["G" + (i + 2), Type.Missing].Copy(sp.Range[Chung.chuCaiTenCotExcel(cSP + l) + (i + 2),
                                Type.Missing]);
                        }
                    }
                }

                sp.Range[Chung.chuCaiTenCotExcel(ccuoi + 1) + dGpbD, Type.Missing].Formula = "=SUM("
                           + Chung.chuCaiTenCotExcel(ccuoi + 1) + (dGpbD + 1) + ":" +
                           Chung.chuCaiTenCotExcel(ccuoi + 1) + (dGcuoi - 1) + ")";

                // Columns F through the last product column are widened over the rows from just
                // above "Gpbxd" down to "Gcuoi".
                Chung.AutoMoRongCotExcel(sp, "F", Chung.chuCaiTenCotExcel(ccuoi), dGpbXD - 1, dGcuoi);

            }
            catch (Exception ex)
            {
                // Any failure is logged under a name that carries today's date, and the user is
                // told where the error log is stored.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ support-portal.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Screen updating is restored whether the rebuild finished or failed.
                truyvan.onScr(true);
            }
        }

    }
}
