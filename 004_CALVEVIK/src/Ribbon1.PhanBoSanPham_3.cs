/*
 * Rebuilds the product allocation sheet so it has one column for each product listed on the two
 * revenue sheets. For each revenue sheet, it counts the rows between the "Dtct" and "D-vat" marker
 * rows whose column C shows text. It then resizes that product block on the allocation sheet and
 * links each column to the D and E cells of its source row. Next it fills two row sections of the
 * allocation sheet, one starting at the "Gpbxd" row and one at the "Gpbdat" row. Each section gets
 * lookup formulas, SUMIF totals and subtotals, and per-row formulas copied from column G across
 * every product column. All column and row positions come from marker text searched in row 1 or
 * column 1, so they are read again after each insert or delete.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;

namespace CALVEVIK
{
	public partial class Ribbon1
    {
		/// <summary>
		/// Runs its steps in order and stops at the first exception, leaving earlier edits in
		/// place. Screen updating is restored in the finally block whether or not a step fails.
		/// </summary>
		private void resetPhanBo_SanPham_3()
		{
			try
			{
				// Paired with onScr(true) in the finally block, so screen updating is turned back
				// on even when a step throws.
				truyvan.offScr();
				Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
				Excel.Worksheet sMain = wb.Sheets[Bien.nameS_thongTin];
				Excel.Worksheet sPBS = wb.Sheets[Bien.nameS_PBCPSP] as Excel.Worksheet;
				int r, soSanPham1=0, cc, cs, cCuoiSP, soSanPham2;
				string matDatRange, dienTichRange, gpriceRange;
				int total;
				int dGcuoi;
				Excel.Worksheet sheet;

				//	Truong hop co khu
				Excel.Worksheet sheet1 = wb.Sheets[Bien.nameS_DoanhThu1] as Excel.Worksheet;
				// Only rows strictly between the two marker rows are scanned, so the marker rows
				// themselves are never counted as products.
				int firstR = truyvan.timDong_TheoNoiDungCot(sheet1, 1, "Dtct");
				int lastR = truyvan.timDong_TheoNoiDungCot(sheet1, 1, "D-vat");
				for (r = firstR + 1; r <= lastR-1; r++)
				{
					Excel.Range idxRange = null;
					try
					{
						idxRange = sheet1.Range["C" + r.ToString()];
						// Text is the displayed text, so a row counts when its C cell shows
						// anything. Each cell's COM reference is released in the finally block so
						// one reference is not held per scanned row.
						if (idxRange.Text !="")
						{
							soSanPham1++;
						}

					}
					finally
					{

						if (idxRange != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(idxRange);
					}
				}

				// With no products, one column is still kept, so the header range cSP1..cSP1 stays
				// valid. The formula loop below then writes nothing.
				if (soSanPham1 == 0)
				{
					soSanPham1 = 1;
				}



				// Them cot trong sheet Phan bo
				Excel.Worksheet sheetS = wb.Sheets[Bien.nameS_DoanhThu1] as Excel.Worksheet;
				// Same sheet and markers as the count above, so dtct and dvat equal firstR and
				// lastR.
				int dtct = truyvan.timDong_TheoNoiDungCot(sheetS, 1, "Dtct");
				int dvat = truyvan.timDong_TheoNoiDungCot(sheetS, 1, "D-vat");
				// The first group starts one column after the "Ctong" marker and ends one column
				// before the "Csp2" marker.
				int cSP1 = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Ctong") + 1;
				int cDSP1 = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Csp2") - 1;

				// A block that is exactly one column wide gets one extra column before it is
				// resized. The marker column shifts after the insert, so cDSP1 is looked up
				// again below.
				if (soSanPham1 > 1 && cDSP1 == cSP1)
				{
					sPBS.Columns[cDSP1 + 1].Insert();
				}
				// And back: themXoaSoLuongCot keeps both end columns of the block, so a block of
				// several columns is brought down to a single product column here.
				else if (soSanPham1 == 1 && cDSP1 > cSP1)
				{
					sPBS.Range[sPBS.Columns[cSP1 + 1], sPBS.Columns[cDSP1]].Delete();
				}

				cDSP1 = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Csp2") - 1;
				truyvan.themXoaSoLuongCot(sPBS, soSanPham1, cSP1, cDSP1);

				int totalColLast = cSP1 + soSanPham1 - 1;
				// Both product groups share this row: the D links go in rowProduct and the E links
				// in the row below.
				int rowProduct = truyvan.timDong_TheoNoiDungCot(sPBS, 1, "Dsp");

				int count = 0;
				// Nhap cong thuc P.B DT
				for (int i = dtct + 1; i <= dvat-1; i++)
				{
					// count advances only for rows whose C shows text, as the column count above,
					// so the linked columns are packed with no gaps for blank rows.
					if ((sheetS.Range["C" + i.ToString(), Type.Missing].Text != ""))
					{
						//Them cong thuc: tinh tong V
						sPBS.Cells[rowProduct, cSP1 + count].Formula = "='" + sheetS.Name + "'!D" + i.ToString();

						//Them cong thuc tinh tong VAT
						sPBS.Cells[rowProduct + 1, cSP1 + count].Formula = "='" + sheetS.Name + "'!E" + i.ToString();
						count++;
					}

				}

				// Merge cac cot
				Excel.Range merge1 = sPBS.Range[Chung.chuCaiTenCotExcel(cSP1) + (rowProduct - 1).ToString(), Chung.chuCaiTenCotExcel(cSP1 + soSanPham1 - 1) + (rowProduct - 1).ToString()];
				// The header row just above the product row is centred across the whole block.
				// Borders then cover that header row plus the two formula rows.
				truyvan.centerAcrossSelectionRange(merge1);
				sPBS.Range[Chung.chuCaiTenCotExcel(cSP1) + (rowProduct - 1).ToString(), Chung.chuCaiTenCotExcel(cSP1 + soSanPham1 - 1) + (rowProduct + 1).ToString()].Borders.LineStyle = true;


                //	Truong hop khong khu
                soSanPham2 = 0;
                Excel.Worksheet sheet2 = wb.Sheets[Bien.nameS_DoanhThu2] as Excel.Worksheet;
				int firstR2 = truyvan.timDong_TheoNoiDungCot(sheet2, 1, "Dtct");

				int lastR2 = truyvan.timDong_TheoNoiDungCot(sheet2, 1, "D-vat");

				for (int r2 = firstR2 + 1; r2 <= lastR2-1; r2++)
				{
					Excel.Range idxRange = null;
					try
					{
						idxRange = sheet2.Range["C" + r2.ToString()];
						if (idxRange.Text != "")
						{
							soSanPham2++;
						}

					}
					finally
					{

						if (idxRange != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(idxRange);
					}
				}
				if (soSanPham2 == 0)
				{
					soSanPham2 = 1;
				}

				// Them cot trong sheet Phan bo
				Excel.Worksheet sheetS2 = wb.Sheets[Bien.nameS_DoanhThu2] as Excel.Worksheet;
				int dtct2 = truyvan.timDong_TheoNoiDungCot(sheetS2, 1, "Dtct");
				int dvat2 = truyvan.timDong_TheoNoiDungCot(sheetS2, 1, "D-vat");
				// Unlike the first group, this group starts at the "Csp2" marker column itself and
				// ends one column before "Ccuoi".
				int cSP2 = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Csp2");
				int cDSP2 = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Ccuoi") - 1;

				if (soSanPham2 > 1 && cDSP2 == cSP2)
				{
					sPBS.Columns[cDSP2 + 1].Insert();
				}
				else if (soSanPham2 == 1 && cDSP2 > cSP2)
				{
					sPBS.Range[sPBS.Columns[cSP2 + 1], sPBS.Columns[cDSP2]].Delete();
				}

				cDSP2 = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Ccuoi") - 1;
				truyvan.themXoaSoLuongCot(sPBS, soSanPham2, cSP2, cDSP2);

				int totalColLast2 = cSP2 + soSanPham2 - 1;
				int rowProduct2 = truyvan.timDong_TheoNoiDungCot(sPBS, 1, "Dsp");

				int count1 = 0;
				// Nhap cong thuc P.B DT
				for (int i3 = dtct2 + 1; i3 <= dvat2-1; i3++)
				{
					// Same C-column text test as the count for this sheet, so count1 ends equal to
					// soSanPham2 whenever at least one product exists.
					if ((sheetS2.Range["C" + i3.ToString(), Type.Missing].Text != ""))
					{
						//Them cong thuc: tinh tong V
						sPBS.Cells[rowProduct2, cSP2 + count1].Formula = "='" + sheetS2.Name + "'!D" + i3.ToString();

						//Them cong thuc tinh tong VAT
						sPBS.Cells[rowProduct2 + 1, cSP2 + count1].Formula = "='" + sheetS2.Name + "'!E" + i3.ToString();
						count1++;
					}

				}

				// Merge cac cot
				Excel.Range merge2 = sPBS.Range[Chung.chuCaiTenCotExcel(cSP2) + (rowProduct2 - 1).ToString(), Chung.chuCaiTenCotExcel(cSP2 + soSanPham2 - 1) + (rowProduct2 - 1).ToString()];
				truyvan.centerAcrossSelectionRange(merge2);
				sPBS.Range[Chung.chuCaiTenCotExcel(cSP2) + (rowProduct2 - 1).ToString(), Chung.chuCaiTenCotExcel(cSP2 + soSanPham2 - 1) + (rowProduct2 + 1).ToString()].Borders.LineStyle = true;




				// The first section runs from row dGpbXD to dGpbD-1, and the second from dGpbD up
				// to the "Gcuoi" row.
				int dGpbXD = truyvan.timDong_TheoNoiDungCot(sPBS, 1, "Gpbxd");
				int dGpbD = truyvan.timDong_TheoNoiDungCot(sPBS, 1, "Gpbdat");

				// Values other than 1 or 2 leave E and F of the row after dGpbXD unchanged.
				if (Bien.loaiPP_TMDT() == 1)
				{
					Excel.Worksheet sPBHM = wb.Sheets[Bien.nameS_PhanBoHM] as Excel.Worksheet;
					int cSHM = truyvan.timCotTheoNoiDungNameSheet(sPBHM.Name, 1, "Ctong") + 1;
					int cDSHM = truyvan.timCotTheoNoiDungNameSheet(sPBHM.Name, 1, "Ccuoi") - 1;

					int dTieuDe_PBHM = truyvan.timDong_TheoNoiDungCot(sPBHM, 1, "Dhm");

					// The table is the three rows starting at the "Dhm" row, across the product
					// columns of the lookup sheet. For example, with columns G..K and "Dhm" at row
					// 5, it is $G$5:$K$7. Row 2 goes into E and row 3 into F, and a missing key
					// gives 0.
					sPBS.Range["E" + (dGpbXD + 1).ToString()].Formula = "=IFERROR(HLOOKUP(D" + (dGpbXD + 1).ToString() + ",'" + sPBHM.Name
		+ "'!" + "$" + Chung.chuCaiTenCotExcel(cSHM) + "$" + dTieuDe_PBHM + ":$" + Chung.chuCaiTenCotExcel(cDSHM) + "$" + (dTieuDe_PBHM + 2) + ",2,FALSE),0)";

					sPBS.Range["F" + (dGpbXD + 1).ToString()].Formula = "=IFERROR(HLOOKUP(D" + (dGpbXD + 1).ToString() + ",'" + sPBHM.Name
		+ "'!" + "$" + Chung.chuCaiTenCotExcel(cSHM) + "$" + dTieuDe_PBHM + ":$" + Chung.chuCaiTenCotExcel(cDSHM) + "$" + (dTieuDe_PBHM + 2) + ",3,FALSE),0)";
				}
				else if (Bien.loaiPP_TMDT() == 2)
				{
					// Same formulas as the branch above; only the sheet looked up differs.
					Excel.Worksheet sPBHM = wb.Sheets[Bien.nameS_PhanBoHM_] as Excel.Worksheet;
					int cSHM = truyvan.timCotTheoNoiDungNameSheet(sPBHM.Name, 1, "Ctong") + 1;
					int cDSHM = truyvan.timCotTheoNoiDungNameSheet(sPBHM.Name, 1, "Ccuoi") - 1;

					int dTieuDe_PBHM = truyvan.timDong_TheoNoiDungCot(sPBHM, 1, "Dhm");

					sPBS.Range["E" + (dGpbXD + 1).ToString()].Formula = "=IFERROR(HLOOKUP(D" + (dGpbXD + 1).ToString() + ",'" + sPBHM.Name
		+ "'!" + "$" + Chung.chuCaiTenCotExcel(cSHM) + "$" + dTieuDe_PBHM + ":$" + Chung.chuCaiTenCotExcel(cDSHM) + "$" + (dTieuDe_PBHM + 2) + ",2,FALSE),0)";

					sPBS.Range["F" + (dGpbXD + 1).ToString()].Formula = "=IFERROR(HLOOKUP(D" + (dGpbXD + 1).ToString() + ",'" + sPBHM.Name
		+ "'!" + "$" + Chung.chuCaiTenCotExcel(cSHM) + "$" + dTieuDe_PBHM + ":$" + Chung.chuCaiTenCotExcel(cDSHM) + "$" + (dTieuDe_PBHM + 2) + ",3,FALSE),0)";
				}


				//	Cong thuc tong

				cc = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Ctong") + 1;
				// The columns from G to cs-1 hold the first group of products, and the columns
				// from cs to cCuoiSP hold the second.
				cs = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Csp2");
				cCuoiSP = truyvan.timCotTheoNoiDungNameSheet(sPBS.Name, 1, "Ccuoi") - 1;

				// The grand total on the row below spans both product groups, from G through
				// cCuoiSP.
				sPBS.Range["F" + (dGpbXD + 2).ToString()].Formula = "=Sum(G" + (dGpbXD + 2).ToString()
		+ ":" + Chung.chuCaiTenCotExcel(cCuoiSP) + (dGpbXD + 2).ToString() + ")";

				// The column after cCuoiSP gets the first group's subtotal, and the column after
				// that gets the second group's subtotal. For example, with G..H and I..K, these
				// are H and K.
				sPBS.Range[Chung.chuCaiTenCotExcel(cCuoiSP + 1) + (dGpbXD + 1).ToString()].Formula = "=Sum(G" + (dGpbXD + 1).ToString()
		+ ":" + Chung.chuCaiTenCotExcel(cs - 1) + (dGpbXD + 1).ToString() + ")";

				sPBS.Range[Chung.chuCaiTenCotExcel(cCuoiSP + 2) + (dGpbXD + 1).ToString()].Formula = "=Sum(" + Chung.chuCaiTenCotExcel(cs)
		+ (dGpbXD + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cCuoiSP) + (dGpbXD + 1) + ")";

				// The ">0" criterion on column C means only rows whose C is positive add to the
				// section totals written in the section's own header row.
				dienTichRange = "$C" + (dGpbXD + 1).ToString() + ":$C" + (dGpbD - 1).ToString();
				matDatRange = "F" + (dGpbXD + 1).ToString() + ":F" + (dGpbD - 1).ToString();
				gpriceRange = "G" + (dGpbXD + 1).ToString() + ":G" + (dGpbD - 1).ToString();

				sPBS.Range["F" + (dGpbXD).ToString()].Formula = "=SUMIF(" + dienTichRange + ",\">0\"," + matDatRange + ")";
				sPBS.Range["G" + (dGpbXD).ToString()].Formula = "=SUMIF(" + dienTichRange + ",\">0\"," + gpriceRange + ")";
				// Number of product columns across both groups, used as the number of columns each
				// per-row formula is copied into.
				total = soSanPham1 + soSanPham2;
				for (int i = dGpbXD + 1; i < dGpbD; i++)
				{
					// Value2 is null only for empty cells, so a C cell holding zero or text still
					// gets its formulas copied.
					if ((sPBS.Range["C" + i.ToString(), Type.Missing].Value2 != null))
					{
						for (int j = 0; j < total; j++)
						{
							// Range.Copy with a destination pastes formulas and formats, adjusting
							// relative references by the column offset. For example, with cc at G
							// and total 5, rows i-1:i and i+2 of G are copied into G..K; the first
							// copy lands on G itself.
							sPBS.Range["G" + (i - 1).ToString(), "G" + i.ToString()].Copy(
								sPBS.Range[Chung.chuCaiTenCotExcel(cc + j) + (i - 1).ToString(),
								Chung.chuCaiTenCotExcel(cc + j) + i.ToString()]);
							sPBS.Range["G" + (i + 2).ToString(), Type.Missing].Copy(
								sPBS.Range[Chung.chuCaiTenCotExcel(cc + j) + (i + 2).ToString(),
								Type.Missing]);
						}
					}

				}

				//	Cong thuc cot Thue tinh tren tien thue:
				dGcuoi = truyvan.timDong_TheoNoiDungCot(sPBS, 1, "Gcuoi");

				//	Cong thuc cot tien thue

				sheet = (Excel.Worksheet)wb.Sheets[Bien.nameS_TienDat];
				// The lookup table runs from column D of the row after "Motlan" to the column
				// before "Cdau" on the row before "Hnam". Column 2 of it is the sheet's E and
				// column 6 is its I.
				int cTDau = truyvan.timCotTheoNoiDungNameSheet(sheet.Name, 1, "Cdau") - 1;
				int dMotLan = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Motlan");
				int dHangNam = truyvan.timDong_TheoNoiDungCot(sheet, 1, "Hnam");
				sPBS.Range["E" + (dGpbD + 1).ToString(), Type.Missing].Formula =
					"=IFERROR(VLOOKUP(D" + (dGpbD + 1).ToString()
					+ ",'" + sheet.Name + "'!"
					+ "$D$" + (dMotLan + 1).ToString()
					+ ":$" + Chung.chuCaiTenCotExcel(cTDau) + "$" + (dHangNam - 1).ToString()
					+ ",2,FALSE),0)";

				sPBS.Range["F" + (dGpbD + 1).ToString(), Type.Missing].Formula =
					"=IFERROR(VLOOKUP(D" + (dGpbD + 1).ToString()
					+ ",'" + sheet.Name + "'!"
					+ "$D$" + (dMotLan + 1).ToString()
					+ ":$" + Chung.chuCaiTenCotExcel(cTDau) + "$" + (dHangNam - 1).ToString() +
					",6,FALSE),0)";

				//	Cong thuc tong

				sPBS.Range["F" + (dGpbD + 2).ToString(), Type.Missing].Formula = "=Sum(G" + (dGpbD + 2).ToString()
		+ ":" + Chung.chuCaiTenCotExcel(cCuoiSP) + (dGpbD + 2).ToString() + ")";

				// Same subtotal layout as the first section: the first group's sum goes in the
				// column after cCuoiSP and the second group's sum in the one after that.
				sPBS.Range[Chung.chuCaiTenCotExcel(cCuoiSP + 1) + (dGpbD + 1).ToString()].Formula = "=Sum(G" + (dGpbD + 1).ToString()
		+ ":" + Chung.chuCaiTenCotExcel(cs - 1) + (dGpbD + 1).ToString() + ")";

				sPBS.Range[Chung.chuCaiTenCotExcel(cCuoiSP + 2) + (dGpbD + 1).ToString()].Formula = "=Sum(" + Chung.chuCaiTenCotExcel(cs)
		+ (dGpbD + 1).ToString() + ":" + Chung.chuCaiTenCotExcel(cCuoiSP) + (dGpbD + 1) + ")";

				// Second-section ranges stop at the row before "Gcuoi", so the "Gcuoi" row is left
				// out of both the SUMIF totals and the copy loop.
				dienTichRange = "$C" + (dGpbD + 1).ToString() + ":$C" + (dGcuoi - 1).ToString();
				matDatRange = "F" + (dGpbD + 1).ToString() + ":F" + (dGcuoi - 1).ToString();
				gpriceRange = "G" + (dGpbD + 1).ToString() + ":G" + (dGcuoi - 1).ToString();

				sPBS.Range["F" + (dGpbD).ToString(), Type.Missing].Formula = "=SUMIF(" + dienTichRange + ",\">0\"," + matDatRange + ")";
				sPBS.Range["G" + (dGpbD).ToString(), Type.Missing].Formula = "=SUMIF(" + dienTichRange + ",\">0\"," + gpriceRange + ")";

				for (int i = dGpbD + 1; i < dGcuoi; i++)
				{
					if ((sPBS.Range["C" + i.ToString(), Type.Missing].Value2 != null))
					{
						for (int j = 0; j < total; j++)
						{
							sPBS.Range["G" + (i - 1).ToString(), "G" + i.ToString()].Copy(
								sPBS.Range[Chung.chuCaiTenCotExcel(cc + j) + (i - 1).ToString(),
								Chung.chuCaiTenCotExcel(cc + j) + i.ToString()]);
							sPBS.Range["G" + (i + 2).ToString(), Type.Missing].Copy(
								sPBS.Range[Chung.chuCaiTenCotExcel(cc + j) + (i + 2).ToString(),
								Type.Missing]);
						}
					}

				}
				// Covers columns F through the last product column, and rows from just above the
				// first section down to the "Gcuoi" row.
				Chung.AutoMoRongCotExcel(sPBS, "F", Chung.chuCaiTenCotExcel(cCuoiSP), dGpbXD - 1, dGcuoi);


			}
			catch (Exception ex)
			{
				// The log tag is the add-in name followed by today's short date string. Once the
				// exception is logged, the user only sees the message box, and nothing is
				// rethrown.
				Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
				MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file "
					+ "error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs after success or after the catch.
				truyvan.onScr(true);
			}
		}
	}
}
