using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using WinForms = System.Windows.Forms;

namespace CALVEVIK
{
    public partial class Ribbon1 : RibbonBase
    {
		/// <summary>
		/// Adds an extended-basement cost item for the selected row: builds a nine-row parameter
		/// table on the basement sheet and links its result into the active estimate sheet. Only
		/// runs when the active sheet is one of the two estimate sheets and the active cell lies
		/// inside the estimate block.
		/// </summary>
		private void btn_hamMoRong_Click(object sender,RibbonControlEventArgs e) // tạo hầm mở rộng
		{
            Excel.Workbook wb =Globals.ThisAddIn.Application.ActiveWorkbook;
			Excel.Worksheet shHienHanh = Globals.ThisAddIn.Application.ActiveSheet; // worksheet đang chọn
			
			try {
				Excel.Worksheet shCongTrinh = wb.Sheets[Bien.nameS_XD]; // worksheet Dự toán
				Excel.Worksheet shCongTrinh_=wb.Sheets[Bien.nameS_XD_];
				Excel.Worksheet shHamMoRong = wb.Sheets[Bien.nameS_HamMR]; // worksheet Hầm mở rộng
                truyvan.offScr();
				if(shHienHanh.Name== Bien.nameS_XD) {
					Excel.Range cl=Globals.ThisAddIn.Application.ActiveCell;
					string cot="C";
					string oDauDTxd="Gxd";
                    string oCuoiTxd = "Gtc";
                    int sttCot =2;
					
                    int dongDauDuToan = truyvan.timDongDau(cot,sttCot,oDauDTxd); //  tìm dòng bắt đầu dự toán XD trước
                    int dongCuoiDuToan = truyvan.timDongCuoi(cot,sttCot,oCuoiTxd);  ;//  tìm dòng kết thúc dự toán XD trước
                    int dongChon = cl.Row; // dòng vừa chọn

                    if (cl.Row >= dongDauDuToan && cl.Row <= dongCuoiDuToan)
                    {
						if(shHamMoRong.Visible != Excel.XlSheetVisibility.xlSheetVisible) { // khi sheet được ẩn
							shHamMoRong.Visible=Excel.XlSheetVisibility.xlSheetVisible;
						}
						
                        // Searching up from the last sheet row finds the last used row of column
                        // D. The new table starts on the next row, so repeated runs stack tables
                        // without overwriting earlier ones.
                        int dongCuoiSheet = shHamMoRong.Range["D:D"].Rows.Count; // tìm dòng cuối cùng của cột D của sheet HamMR
                        int lastRow = shHamMoRong.Cells[dongCuoiSheet, 4].End[Excel.XlDirection.xlUp].Row; // tìm dòng cuối cùng trong cột D có nội dung 
                        Excel.Range cl2 = shHamMoRong.Range["B" + (lastRow + 1)]; // tạo ô cột B dòng cuối cùng sau dòng vừa tìm được = dòng vừa tìm được + 1
						int oBD =cl2.Row; // dòng đầu tạo bên sheet HamMR
						
						//---------     tìm dòng cuối của bảng dự toán công trình     ------------
						int dongHangMuc=1;
                        int dongHamMR=dongChon;// dòng hạng mục vừa chọn trên shCongTrinh

                        // Walks up from the selected row to the nearest row with a value in column
                        // B. That row's C and D are linked into the table header. If none is found
                        // down to the block start, dongHangMuc stays 1 and the user is told to create
                        // an item first.
                        for (int o=dongChon; o>=dongDauDuToan; o--) // 15-5-2025: tìm dòng bắt đầu bảng các hạng mục
						{
							if(shCongTrinh.Range["B"+o].Value2!=null){
								dongHangMuc= o;
								break;
							}
						}
						
						if(dongHangMuc>1){ // Nêu đã có dữ liệu => điền dữ liệu
							cl2.get_Offset(0,1).Value="='"+Bien.nameS_XD+"'!C"+dongHangMuc;
							cl2.get_Offset(0,2).Value="='"+Bien.nameS_XD+"'!D"+dongHangMuc;
							// Amount in column K of the header row is (F+1·H+4 − F+2·H+5) / F+3 ·
							// F+8, with each term read from the parameter rows below. IFERROR
							// turns an empty floor area in F+3 (division by zero) into 0 instead
							// of #DIV/0!. Example: with oBD = 20 this reads
							// (F21*H24−F22*H25)/F23*F28.
							cl2.get_Offset(0,9).Value="=IFERROR((F"+(oBD+1)+"*H"+(oBD+4)+"-F"+(oBD+2)+"* H"+(oBD+5)+")/F"+(oBD+3)+"*F"+(oBD+8)+", 0)"; // sửa lỗi chia 0
							cl2.get_Offset(0,10).Value="=IFERROR((F"+(oBD+1)+"*I"+(oBD+4)+"-F"+(oBD+2)+"* I"+(oBD+5)+")/F"+(oBD+3)+"*F"+(oBD+8)+", 0)"; 
							
							cl2.get_Offset(1,1).Value="'-";
							cl2.get_Offset(1,2).Value="Diện tích sàn xây dựng công trình:";
							cl2.get_Offset(1,3).Value="N";
							
							cl2.get_Offset(2,1).Value="'-";
							cl2.get_Offset(2,2).Value="Diện tích sàn xây dựng tầng nổi:";
							cl2.get_Offset(2,3).Value="Nnoi";
							
							cl2.get_Offset(3,1).Value="'-";
							cl2.get_Offset(3,2).Value="Diện tích tầng hầm trùng tầng nổi:";
							cl2.get_Offset(3,3).Value="Nnoiham";
							
							cl2.get_Offset(4,1).Value="'-";
							cl2.get_Offset(4,2).Value="Suất vốn đầu tư có hầm:";
							cl2.get_Offset(4,3).Value="S";
							
							cl2.get_Offset(5,1).Value="'-";
							cl2.get_Offset(5,2).Value="Suất vốn đầu tư không hầm:";
							cl2.get_Offset(5,3).Value="Snoi";
							
							cl2.get_Offset(6,1).Value="'-";
							cl2.get_Offset(6,2).Value="Diện tích đất xây dựng tầng hầm (cả hầm trùng nổi và hầm mở rộng):";
							cl2.get_Offset(6,3).Value="Nxdham";
							
							cl2.get_Offset(7,1).Value="'-";
							cl2.get_Offset(7,2).Value="Diện tích đất xây dựng tầng nổi:";
							cl2.get_Offset(7,3).Value="Nxdnoi";
							
							cl2.get_Offset(8,1).Value="'-";
							cl2.get_Offset(8,2).Value="Hệ số điều chỉnh tương ứng:";
							cl2.get_Offset(8,3).Value="Kdc";
							// Kdc is interpolated from the ratio of basement land area (F+6) to
							// above-ground land area (F+7) against the thresholds in rows 13 and
							// 14. If the ratio is at or below E13 it gives J13. Between E13 and
							// H13, and between E14 and H14, it interpolates linearly toward M13 or
							// M14. Above H14 it gives M14. Any error, such as F+7 being empty,
							// yields 1.
							cl2.get_Offset(8,4).Value="= IFERROR(IF(F"+(oBD+6)+"/F"+(oBD+7)+"<=$E$13,$J$13,IF(F"+(oBD+6)+"/F"+(oBD+7)+"<=$H$13,$J$13 - ($J$13 -$M$13)/($H$13 -$E$13)*(F"+(oBD+6)+"/F"+(oBD+7)+"-$E$13),IF(F"+(oBD+6)+"/F"+(oBD+7)+"<=$H$14,$J$14 - ($J$14 -$M$14)/($H$14 -$E$14)*(F"+(oBD+6)+"/F"+(oBD+7)+"-$E$14),$M$14))), 1)";
							// The third section of the format shows zero as "-". The Kdc cell uses
							// two decimals instead of three.
							shHamMoRong.Range["F"+oBD+":L"+(oBD+7)].NumberFormat="#,##0.###;-#,##0.###;-";
							cl2.get_Offset(8,4).NumberFormat="#,##0.##;-#,##0.##;-";
							
							// kẻ khung tô màu
							cl2.get_Offset(8,4).Interior.ThemeColor= Excel.XlThemeColor.xlThemeColorAccent4;
							cl2.get_Offset(8,4).Interior.TintAndShade= 0.8;
							
							shHamMoRong.Range["B"+oBD+":M"+(oBD+8)].Borders.LineStyle =true;
							shHamMoRong.Range["B"+oBD+":M"+oBD].Font.Bold =true;
							shHamMoRong.Range["B"+oBD+":M"+oBD].Interior.ThemeColor = Excel.XlThemeColor.xlThemeColorAccent4;
							shHamMoRong.Range["B"+oBD+":M"+oBD].Interior.TintAndShade =0.8;
							
							Excel.Range kV=shHamMoRong.Range["F"+(oBD+1)+":F"+(oBD+3)];
							Excel.Range kV5= shHamMoRong.Range["F"+(oBD+6)+":F"+(oBD+7)];
							// Union takes 30 optional parameters through COM, so each unused one
							// must be passed Type.Missing.
							shHamMoRong.Application.Union(kV,kV5, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
							                              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
							                              Type.Missing, Type.Missing,Type.Missing, Type.Missing, Type.Missing, 
							                              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
							                              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
							                              Type.Missing, Type.Missing, Type.Missing).Interior.Color = Chung.maMauExcel_TheoMaHex("#E2F0D9");

							shHamMoRong.Range["B"+(oBD+4)+":B"+(oBD+5)].Interior.ThemeColor = Excel.XlThemeColor.xlThemeColorAccent5;
							shHamMoRong.Range["B"+(oBD+4)+":B"+(oBD+5)].Interior.TintAndShade =0.4;
							
                            int dongCuoiHM = truyvan.timDongCuoiNameSheet(Bien.nameS_XD, "C", 2, "Gtb");// 15-5-2025: tìm dòng kết thúc hạng mục cuối cùng của Dự toán
							
							
                            Excel.Range  r= shCongTrinh.Rows[dongHamMR] as Excel.Range; // hạng mục vừa chọn

							// When the selected row is the last item row, a row is inserted above
							// it first. This keeps the new item from replacing the closing row.
							// After the insert, dongHamMR points to the new blank row.
							if (dongHamMR == dongCuoiHM) {
								r.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
							}
							
							// These are addresses of labelled coefficient cells looked up in row 1
							// of the estimate sheet. They are spliced into formulas as text, so
							// each must be a valid reference.
							string kkv= truyvan.timDiaChiCell(shCongTrinh,1,"Kkv",1,"8");
							string ktg= truyvan.timDiaChiCell(shCongTrinh,1,"Ktg",1,"15");
							string vat= truyvan.timDiaChiCell(shCongTrinh,1,"Vat",1,"14");
							string dnhay= truyvan.timDiaChiCell(shCongTrinh,1,"Dnhay",1,"15");
							string kHes= truyvan.timDiaChiCell(shCongTrinh,1,"Dnhay",1,"13");
							
							shCongTrinh.Range["C"+dongHamMR].Value="HamMR";
							shCongTrinh.Range["D"+dongHamMR].Value="Hầm mở rộng";
							shCongTrinh.Range["G"+dongHamMR].Formula="='"+Bien.nameS_HamMR+"'!K"+(lastRow+1)+"*"+dnhay;
							shCongTrinh.Range["H"+dongHamMR].Formula= "="+kkv;
							shCongTrinh.Range["I"+dongHamMR].Formula="="+ktg;
							string cotTruocThue =Chung.chuCaiTenCot_TheoNoiDungCell(shCongTrinh,1,"12");
							string cotThueVAT =Chung.chuCaiTenCot_TheoNoiDungCell(shCongTrinh,1,"13");
							string cotSauThue =Chung.chuCaiTenCot_TheoNoiDungCell(shCongTrinh,1,"14");
							
							// The amount is quantity F times every factor in G through J. The
							// pre-tax value is that amount divided by (1 + VAT), and the tax is
							// the pre-tax value times VAT.
							shCongTrinh.Range[cotSauThue+dongHamMR].Value= "=F"+dongHamMR+"*PRODUCT(G"+dongHamMR+":J"+dongHamMR+")";
							shCongTrinh.Range[cotTruocThue+dongHamMR].Value= "="+cotSauThue+dongHamMR+"/(1+"+vat+")";
							shCongTrinh.Range[cotThueVAT+dongHamMR].Value= "="+cotTruocThue+dongHamMR+"*"+vat;
							
                            int dongCuoiGtc = truyvan.timDongCuoiNameSheet(Bien.nameS_XD, "C", 2, "Gtc");// 15-5-2025: tìm dòng cuối cùng hạng mục Dự toán
							
							// Searching up in column D from the closing row finds the last filled
							// estimate row. The linked line goes right below it, and a row is
							// inserted when that would land on the last row before the closing
							// row or on the closing row itself.
							int o1= shCongTrinh.Cells[dongCuoiGtc+1,4].End[Excel.XlDirection.xlUp].Row;// tìm dòng cuối của dự toán
							Excel.Range r1 = shCongTrinh.Rows[o1+1] as Excel.Range;  // tạo dòng bổ sung 

							// AutoFit is applied to the ten rows starting at oBD, with 20 as the
							// minimum height.
							truyvan.ChieuCaoDong_AutoFitToiThieu(shHamMoRong,oBD,oBD+9,20);
							
							if (o1 >= (dongCuoiGtc-1)) {
								r1.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);// đó là dòng cuối 
							}
							
							
							shCongTrinh.Range["C"+(o1+1)].Value="HamMR";
							// The extra line mirrors D, E and F of the item row just written. G
							// then takes the second amount, from column L of the table header.
							// Because the r1 insert above comes after dongHamMR was written, dongHamMR
							// is still valid only when o1+1 lies below it.
							shCongTrinh.Range["D"+(o1+1)].Value="='"+Bien.nameS_XD+"'!D"+dongHamMR;
							shCongTrinh.Range["E"+(o1+1)].Value="='"+Bien.nameS_XD+"'!E"+dongHamMR;
							shCongTrinh.Range["F"+(o1+1)].Value="='"+Bien.nameS_XD+"'!F"+dongHamMR;
							shCongTrinh.Range["G"+(o1+1)].Formula="='"+Bien.nameS_HamMR+"'!L"+(lastRow+1)+"*"+dnhay;

							// cập nhật giá trị của cột đơn giá VL, nhân công, máy
							shCongTrinh.Range[cotSauThue+(o1+1)].Value= "=F"+(o1+1)+"*G"+(o1+1);
							shCongTrinh.Range[cotTruocThue+(o1+1)].Value= "="+cotSauThue+(o1+1)+"/(1+"+vat+")";
							shCongTrinh.Range[cotThueVAT+(o1+1)].Value= "="+cotTruocThue+(o1+1)+"*"+vat;

							// The inserts above can leave the new lines outside the item
							// subtotals, so both sections are rebuilt, as adding an item does.
							resetBanTinhXayDung();
							resetBanTinhThietBi();
						}
						
						else
                       {
                            System.Windows.Forms.MessageBox.Show("Bạn chưa TẠO HẠNG MỤC để chứa phần Hầm mở rộng này, Bạn nên TẠO HẠNG MỤC trước rồi mới tính chi phí cho phần Hầm mở rộng ", "Thông báo", MessageBoxButtons.OK);
                        }// nếu chưa có hạng mục nào

						shHamMoRong.Activate();	
					}
					
					
				}
				
				else if(shHienHanh.Name== Bien.nameS_XD_) {
					Excel.Range cl=Globals.ThisAddIn.Application.ActiveCell;
					string oDauDTxd="Gdtxd";
                    string oCuoiTxd = "Gtc";
                    int sttCot =2;
					
                    int dongDauDuToan = truyvan.timDongDau("C",sttCot,oDauDTxd); //  tìm dòng bắt đầu dự toán XD trước
                    int dongCuoiDuToan = truyvan.timDongCuoi("C",sttCot,oCuoiTxd) ;//  tìm dòng kết thúc dự toán XD trước
                    int dongChon = cl.Row; // dòng vừa chọn

                    if (cl.Row >= dongDauDuToan && cl.Row <= dongCuoiDuToan)
                    {
						if(shHamMoRong.Visible != Excel.XlSheetVisibility.xlSheetVisible) { // khi sheet được ẩn
							shHamMoRong.Visible=Excel.XlSheetVisibility.xlSheetVisible;
						}
						
                        int dongCuoiSheet = shHamMoRong.Range["D:D"].Rows.Count; // tìm dòng cuối cùng của cột D của sheet HamMR
                        int lastRow = shHamMoRong.Cells[dongCuoiSheet, 4].End[Excel.XlDirection.xlUp].Row; // tìm dòng cuối cùng trong cột D có nội dung 
                        Excel.Range cl2 = shHamMoRong.Range["B" + (lastRow + 1)]; // tạo ô cột B dòng cuối cùng sau dòng vừa tìm được = dòng vừa tìm được + 1
						int oBD =cl2.Row; // dòng đầu tạo bên sheet HamMR
						
						//---------     tìm dòng cuối của bảng dự toán công trình     ------------
						int dongHangMuc=1;
                        int dongHamMR=dongChon;// dòng hạng mục vừa chọn trên shCongTrinh_

                        for (int o=dongChon; o>=dongDauDuToan; o--) // 15-5-2025: tìm dòng bắt đầu bảng các hạng mục
						{
							if(shCongTrinh_.Range["B"+o].Value2!=null){
								dongHangMuc= o;
								break;
							}
						}
						
						if(dongHangMuc>1){ // Nêu đã có dữ liệu => điền dữ liệu
							cl2.get_Offset(0,1).Value="='"+Bien.nameS_XD_+"'!C"+dongHangMuc;
							cl2.get_Offset(0,2).Value="='"+Bien.nameS_XD_+"'!D"+dongHangMuc;
							// This sheet has a single amount column: J of the header row, computed
							// from G instead of H/I.
							cl2.get_Offset(0,8).Value="=IFERROR((F"+(oBD+1)+"*G"+(oBD+4)+"-F"+(oBD+2)+"* G"+(oBD+5)+")/F"+(oBD+3)+"*F"+(oBD+8)+", 0)"; // sửa lỗi chia 0
							
							cl2.get_Offset(1,1).Value="'-";
							cl2.get_Offset(1,2).Value="Diện tích sàn xây dựng công trình:";
							cl2.get_Offset(1,3).Value="N";
							
							cl2.get_Offset(2,1).Value="'-";
							cl2.get_Offset(2,2).Value="Diện tích sàn xây dựng tầng nổi:";
							cl2.get_Offset(2,3).Value="Nnoi";
							
							cl2.get_Offset(3,1).Value="'-";
							cl2.get_Offset(3,2).Value="Diện tích tầng hầm trùng tầng nổi:";
							cl2.get_Offset(3,3).Value="Nnoiham";
							
							cl2.get_Offset(4,1).Value="'-";
							cl2.get_Offset(4,2).Value="Suất vốn đầu tư có hầm:";
							cl2.get_Offset(4,3).Value="S";
							
							cl2.get_Offset(5,1).Value="'-";
							cl2.get_Offset(5,2).Value="Suất vốn đầu tư không hầm:";
							cl2.get_Offset(5,3).Value="Snoi";
							
							cl2.get_Offset(6,1).Value="'-";
							cl2.get_Offset(6,2).Value="Diện tích đất xây dựng tầng hầm (cả hầm trùng nổi và hầm mở rộng):";
							cl2.get_Offset(6,3).Value="Nxdham";
							
							cl2.get_Offset(7,1).Value="'-";
							cl2.get_Offset(7,2).Value="Diện tích đất xây dựng tầng nổi:";
							cl2.get_Offset(7,3).Value="Nxdnoi";
							
							cl2.get_Offset(8,1).Value="'-";
							cl2.get_Offset(8,2).Value="Hệ số điều chỉnh tương ứng:";
							cl2.get_Offset(8,3).Value="Kdc";
							cl2.get_Offset(8,4).Value="= IFERROR(IF(F"+(oBD+6)+"/F"+(oBD+7)+"<=$E$13,$J$13,IF(F"+(oBD+6)+"/F"+(oBD+7)+"<=$H$13,$J$13 - ($J$13 -$M$13)/($H$13 -$E$13)*(F"+(oBD+6)+"/F"+(oBD+7)+"-$E$13),IF(F"+(oBD+6)+"/F"+(oBD+7)+"<=$H$14,$J$14 - ($J$14 -$M$14)/($H$14 -$E$14)*(F"+(oBD+6)+"/F"+(oBD+7)+"-$E$14),$M$14))), 1)";
							shHamMoRong.Range["F"+oBD+":L"+(oBD+7)].NumberFormat="#,##0.###;-#,##0.###;-";
							cl2.get_Offset(8,4).NumberFormat="#,##0.##;-#,##0.##;-";
							
							// kẻ khung tô màu
							cl2.get_Offset(8,4).Interior.ThemeColor= Excel.XlThemeColor.xlThemeColorAccent4;
							cl2.get_Offset(8,4).Interior.TintAndShade= 0.8;
							shHamMoRong.Range["B"+oBD+":M"+(oBD+8)].Borders.LineStyle =true;
							shHamMoRong.Range["B"+oBD+":M"+oBD].Font.Bold =true;
							shHamMoRong.Range["B"+oBD+":M"+oBD].Interior.ThemeColor = Excel.XlThemeColor.xlThemeColorAccent4;
							shHamMoRong.Range["B"+oBD+":M"+oBD].Interior.TintAndShade =0.8;
							
							Excel.Range kV=shHamMoRong.Range["F"+(oBD+1)+":F"+(oBD+3)];
							Excel.Range kV5= shHamMoRong.Range["F"+(oBD+6)+":F"+(oBD+7)];
							shHamMoRong.Application.Union(kV,kV5, Type.Missing,Type.Missing,Type.Missing,Type.Missing,
							                              Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,
							                              Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,
							                              Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,
							                              Type.Missing,Type.Missing,Type.Missing,Type.Missing,Type.Missing,
							                              Type.Missing,Type.Missing,Type.Missing).Interior.Color = Chung.maMauExcel_TheoMaHex("#E2F0D9");
							
							shHamMoRong.Range["B"+(oBD+4)+":B"+(oBD+5)].Interior.ThemeColor = Excel.XlThemeColor.xlThemeColorAccent5;
							shHamMoRong.Range["B"+(oBD+4)+":B"+(oBD+5)].Interior.TintAndShade =0.4;
							
							
                            int dongCuoiHM = truyvan.timDongCuoiNameSheet(Bien.nameS_XD_, "C", 2, "Gtc");// 15-5-2025: tìm dòng kết thúc hạng mục cuối cùng của Dự toán

							string kkv= truyvan.timDiaChiCell(shCongTrinh_,1,"Kkv",1,"8");
							string ktg= truyvan.timDiaChiCell(shCongTrinh_,1,"Ktg",1,"15");
							string vat= truyvan.timDiaChiCell(shCongTrinh_,1,"Vat",1,"14");
							string dnhay= truyvan.timDiaChiCell(shCongTrinh_,1,"Dnhay",1,"15");
							string kHes= truyvan.timDiaChiCell(shCongTrinh_,1,"Dnhay",1,"13");
							string cotTruocThue =Chung.chuCaiTenCot_TheoNoiDungCell(shCongTrinh_,1,"12");
							string cotThueVAT =Chung.chuCaiTenCot_TheoNoiDungCell(shCongTrinh_,1,"13");
							string cotSauThue =Chung.chuCaiTenCot_TheoNoiDungCell(shCongTrinh_,1,"14");

                            Excel.Range  r= shCongTrinh_.Rows[dongChon] as Excel.Range; // hạng mục vừa chọn
							// On this sheet the item row always uses the selected row dongChon. When
							// that row is the closing row, a row is inserted and the selected
							// index now refers to the new blank row. The amount formulas are
							// written here and again just below.
							if (dongHamMR == dongCuoiHM) {
								r.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
								
								shCongTrinh_.Range[cotSauThue+dongChon].Value= "=F"+dongChon+"*PRODUCT(G"+dongChon+":J"+dongChon+")";
								shCongTrinh_.Range[cotTruocThue+dongChon].Value= "="+cotSauThue+dongChon+"/(1+"+vat+")";
								shCongTrinh_.Range[cotThueVAT+dongChon].Value= "="+cotTruocThue+dongChon+"*"+vat;
							}
							
							shCongTrinh_.Range["C"+dongChon].Value="HamMR";
							shCongTrinh_.Range["D"+dongChon].Value="Hầm mở rộng";
							// G reads column J, the single amount this variant writes.
							shCongTrinh_.Range["G"+dongChon].Formula="='"+Bien.nameS_HamMR+"'!J"+(lastRow+1)+"*"+dnhay;
							shCongTrinh_.Range["H"+dongChon].Formula= "="+kkv;
							shCongTrinh_.Range["I"+dongChon].Formula="="+ktg;
							
							shCongTrinh_.Range[cotSauThue+dongChon].Value= "=F"+dongChon+"*PRODUCT(G"+dongChon+":J"+dongChon+")";
							shCongTrinh_.Range[cotTruocThue+dongChon].Value= "="+cotSauThue+dongChon+"/(1+"+vat+")";
							shCongTrinh_.Range[cotThueVAT+dongChon].Value= "="+cotTruocThue+dongChon+"*"+vat;
							
                            shHamMoRong.Activate();	
						}
						
						else
                       {
                            System.Windows.Forms.MessageBox.Show("Bạn chưa TẠO HẠNG MỤC để chứa phần Hầm mở rộng này, Bạn nên TẠO HẠNG MỤC trước rồi mới tính chi phí cho phần Hầm mở rộng ", "Thông báo", MessageBoxButtons.OK);
                        }// nếu chưa có hạng mục nào

						
					}
				}
				
            }
			
			catch (Exception ex) {
                // The date is appended to the source tag so the log entry carries the day it
                // happened.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                WinForms.MessageBox.Show("Đã xảy ra lỗi trong quá trình tạo bảng Tiến độ sử dụng vốn. Bạn có thể thao tác lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục" + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
			finally {
            	// Screen updating is turned back on even after an error, so Excel is not left
            	// frozen.
            	truyvan.onScr(true);
			}


        }
	}
}
