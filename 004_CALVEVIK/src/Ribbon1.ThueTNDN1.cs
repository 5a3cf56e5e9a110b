/*
 * Fills the worksheet ws with Excel formulas that turn per-period income and cost into a taxable
 * result, carry losses forward and work out the amount payable. Every anchor row is found by
 * marker text in column 1, and every first period column is one to the right of a "Cdau" marker.
 * The steps run in a fixed order. First the period header is drawn and the income/cost block and
 * its totals are written. Then the close-out periods are chosen from the header cells, the
 * carry-forward rows are resized to match, and their formulas are built. The later steps read
 * header and column E values back from the sheet, so they rely on the earlier writes already being
 * there.
 */
using System;
using Microsoft.Office.Interop.Excel;


namespace CALVEVIK
{
    public partial class Ribbon1
    {
        public void resetThueTNDN1(Worksheet ws)
        {
            Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            int namLapDuAn, quyLapDuAn, thangLapDuAn, namCB, quyChuanBi, thangChuanBi, timeFS_DenCB, timeCB, timeXD, tongThoiGian;
            // The values start at 1 only because C# needs a ref argument to be assigned before the
            // call; cacMocThoiGian supplies the real values.
            namLapDuAn = quyLapDuAn = thangLapDuAn = namCB = quyChuanBi = thangChuanBi = timeFS_DenCB = timeCB = timeXD = tongThoiGian = 1;

            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
            // The period header table starts one row below the "Btndn1B" marker row.
            int dongBatDauKeBang = truyvan.timDong_TheoNoiDungCot(ws, 1, "Btndn1B") + 1;
            int c1 = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau") + 1;
            // Example: with c1 = 8 and tongThoiGian = 10, the period columns run from 8 to 17, one
            // column per period.
            int cn = c1 + tongThoiGian - 1;
            truyvan.keBangNamDuAnNgang(ws, dongBatDauKeBang, c1, cn);

            int dongTnhap1 = truyvan.timDong_TheoNoiDungCot(ws, 1, "Tnhap1");
            int dongChiPhi = truyvan.timDong_TheoNoiDungCot(ws, 1, "Cphi1");
            int dongTN_CT = truyvan.timDong_TheoNoiDungCot(ws, 1, "Tnct1");

            // Tạo các biến thao tác mảng
            object[,] A1 = new object[dongTN_CT - dongTnhap1 + 1 + 5, 1];
            // Eight formula rows, from the revenue row downward, written in one block further down.
            object[,] B1 = new object[8, tongThoiGian];

            Worksheet ws2 = wb.Sheets[Bien.nameS_DoanhThu1] as Worksheet;
            // The revenue figures for period offset i are read from column cdDoanhThu1+i of this
            // row.
            int doanhThuThietLap = truyvan.timDong_TheoNoiDungCot(ws2, 1, "D-vat");
            int cdDoanhThu1 = truyvan.timCotTheoNoiDungNameSheet(ws2.Name, 1, "Cdau") + 1;

            Worksheet ws2b = wb.Sheets[Bien.nameS_DoanhThu2] as Worksheet;
            truyvan.timDong_TheoNoiDungCot(ws2b, 1, "D-vat");
            truyvan.timCotTheoNoiDungNameSheet(ws2b.Name, 1, "Cdau");

            int dongCPSP_XD = 1, cotPBHM = 1;
            Worksheet ws3 = null;
            // ws3 is only assigned for allocation methods 1 and 2. The roPhu formula reads ws3.Name, so it
            // relies on loaiDoanhThu() == 1 coming together with one of these methods.
            if (Bien.loaiPP_TMDT() == 1) // Chi phí phân bổ tỉ lệ
            {
                ws3 = wb.Sheets[Bien.nameS_PhanBoHM] as Worksheet;
                dongCPSP_XD = truyvan.timDong_TheoNoiDungCot(ws3, 1, "Ghm");
                cotPBHM = truyvan.timCotTheoNoiDungNameSheet(ws3.Name, 1, "Ctong");
            }
            else if (Bien.loaiPP_TMDT() == 2)//Nếu dùng công thức
            {
                ws3 = wb.Sheets[Bien.nameS_PhanBoHM_] as Worksheet;
                dongCPSP_XD = truyvan.timDong_TheoNoiDungCot(ws3, 1, "Ghm");
                cotPBHM = truyvan.timCotTheoNoiDungNameSheet(ws3.Name, 1, "Ctong");
            }            

            Worksheet wsTMDT_KHKH = wb.Sheets[Bien.nameS_PBCPSP] as Worksheet;
            int dongGiaTri_XD = truyvan.timDong_TheoNoiDungCot(wsTMDT_KHKH, 1, "Gpbxd");
            truyvan.timDong_TheoNoiDungCot(wsTMDT_KHKH, 1, "Gpbdat");
            int cotGiaTri = truyvan.timCotTheoNoiDungNameSheet(wsTMDT_KHKH.Name, 1, "Ccuoi");

            Worksheet ws4 = wb.Sheets[Bien.nameS_CPSX] as Worksheet;
            int dongCPSX = truyvan.timDong_TheoNoiDungCot(ws4, 1, "CP-vat");
            int cd_CPSX = truyvan.timCotTheoNoiDungNameSheet(ws4.Name, 1, "Cdau") + 1;

            Worksheet ws5 = wb.Sheets[Bien.nameS_CPBH] as Worksheet;
            truyvan.timDong_TheoNoiDungCot(ws5, 1, "CP-vat");
            truyvan.timCotTheoNoiDungNameSheet(ws5.Name, 1, "Cdau");

            Worksheet ws6 = wb.Sheets[Bien.nameS_TienDat] as Worksheet;
            int dongDienTichDat = truyvan.timDong_TheoNoiDungCot(ws6, 1, "Motlan");
            // Here one is subtracted rather than added. B1 row 6 reads column
            // cotDatDauTien_TienDat+2+i, which is Cdau+1+i, so period offset i lines up with the
            // other sheets.
            int cotDatDauTien_TienDat = truyvan.timCotTheoNoiDungNameSheet(ws6.Name, 1, "Cdau") - 1;
            int dongNamDB = truyvan.timDong_TheoNoiDungCot(ws6, 1, "Hnam");

            // Column c1-1 holds the totals across all periods for each row, written as a single
            // column block further down.
            A1[0, 0] = "=sum(" + Chung.chuCaiTenCotExcel(c1) + dongTnhap1 + ":" + Chung.chuCaiTenCotExcel(cn) + dongTnhap1 + ")";
            // A1 entry k lands on sheet row dongTnhap1+k. Entries 2 to 7 read rows counted from
            // dongChiPhi, so each total sits beside its own row only when dongChiPhi is
            // dongTnhap1+2.
            A1[1, 0] = "=sum(" + Chung.chuCaiTenCotExcel(c1) + (dongTnhap1 + 1) + ":" + Chung.chuCaiTenCotExcel(cn) + (dongTnhap1 + 1) + ")";
            A1[2, 0] = "=sum(" + Chung.chuCaiTenCotExcel(c1) + dongChiPhi + ":" + Chung.chuCaiTenCotExcel(cn) + dongChiPhi + ")";
            A1[3, 0] = "=sum(" + Chung.chuCaiTenCotExcel(c1) + (dongChiPhi + 1) + ":" + Chung.chuCaiTenCotExcel(cn) + (dongChiPhi + 1) + ")";
            A1[4, 0] = "=sum(" + Chung.chuCaiTenCotExcel(c1) + (dongChiPhi + 2) + ":" + Chung.chuCaiTenCotExcel(cn) + (dongChiPhi + 2) + ")";
            // This entry is not a sum: it links the land sheet's one-off value. B1 row 5 then
            // spreads it out through the c1-1 cell of row dongChiPhi+3.
            A1[5, 0] = "='" + ws6.Name + "'!" + Chung.chuCaiTenCotExcel(cotDatDauTien_TienDat) + dongDienTichDat;
            A1[6, 0] = "=sum(" + Chung.chuCaiTenCotExcel(c1) + (dongChiPhi + 4) + ":" + Chung.chuCaiTenCotExcel(cn) + (dongChiPhi + 4) + ")";
            A1[7, 0] = "=sum(" + Chung.chuCaiTenCotExcel(c1) + (dongChiPhi + 5) + ":" + Chung.chuCaiTenCotExcel(cn) + (dongChiPhi + 5) + ")";

            string roPhu, roChuyenKyTruoc, roQuarterChuyenKyTruoc;
            // These three cells sit left of the totals column in the cost block: roPhu is the
            // amount to spread, and the other two hold a period count and a starting period
            // number.
            roPhu = Chung.chuCaiTenCotExcel(c1 - 4) + (dongChiPhi + 2);
            roChuyenKyTruoc = Chung.chuCaiTenCotExcel(c1 - 2) + (dongChiPhi + 2);
            roQuarterChuyenKyTruoc = Chung.chuCaiTenCotExcel(c1 - 2) + (dongChiPhi + 3);

            // For any revenue type other than 1 or 3, roPhu keeps whatever formula it already had.
            if (Bien.loaiDoanhThu() == 1)
            {
                ws.Range[roPhu].Formula = "='" + ws3.Name + "'!" + Chung.chuCaiTenCotExcel(cotPBHM) + dongCPSP_XD;
            }
            else if (Bien.loaiDoanhThu() == 3)
            {
                ws.Range[roPhu].Formula = "='" + wsTMDT_KHKH.Name + "'!" + Chung.chuCaiTenCotExcel(cotGiaTri) + dongGiaTri_XD; // GiaTri
            }

            //Dòng "Doanh thu" thiết lập
            for (int i = 0; i < tongThoiGian; i++)
            {
                // Each period column sums the rows lying strictly between the revenue row and the
                // cost row.
                B1[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTnhap1 + 1) + ":" + Chung.chuCaiTenCotExcel(c1 + i) + (dongChiPhi - 1) + ")";

                B1[1, i] = "='" + ws2.Name + "'!" + Chung.chuCaiTenCotExcel(cdDoanhThu1 + i) + doanhThuThietLap;
                B1[2, i] = "=sum(" + Chung.chuCaiTenCotExcel(c1 + i) + (dongChiPhi + 1) + ":" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTN_CT - 1) + ")";
                B1[3, i] = "='" + ws4.Name + "'!" + Chung.chuCaiTenCotExcel(cd_CPSX + i) + dongCPSX;

                // Row 4 is filled only from column offset timeFS_DenCB+timeCB+timeXD onward. Its IF returns 0
                // once the period count, measured from that start column, goes past
                // roChuyenKyTruoc; until then it spreads roPhu evenly.
                if (i >= timeFS_DenCB + timeCB + timeXD)
                {
                    // Example: with roPhu = 90 and roChuyenKyTruoc = 3, the first three periods
                    // from the start column each get 30 and every later period gets 0. Columns
                    // before the start stay empty.
                    B1[4, i] = "=+IF(" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTnhap1 - 1) + "-" + Chung.chuCaiTenCotExcel(c1 + timeFS_DenCB + timeCB + timeXD) + (dongTnhap1 - 1) + "+1>" + roChuyenKyTruoc + ",0," + roPhu + "/" + roChuyenKyTruoc + ")";
                }

                // From the period held in roQuarterChuyenKyTruoc onward, the c1-1 total is spread
                // evenly over that period and the ones that remain, up to and including the last.
                B1[5, i] = "=+IF(" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTnhap1 - 1) + ">=" + roQuarterChuyenKyTruoc + "," + Chung.chuCaiTenCotExcel(c1 - 1) + (dongChiPhi + 3) + "/(" + Chung.chuCaiTenCotExcel(cn) + (dongTnhap1 - 1) + "-" + roQuarterChuyenKyTruoc + "+1),0)";
                // This row takes the matching period column of the land sheet's "Hnam" row.
                B1[6, i] = "='" + ws6.Name + "'!" + Chung.chuCaiTenCotExcel(cotDatDauTien_TienDat + 2 + i) + dongNamDB;
                B1[7, i] = "";
            }
            // The A1 range covers dongTN_CT+5-dongTnhap1+1 rows, which matches A1's first
            // dimension. Only its first eight entries are set; the rest write blanks.
            ws.Range[Chung.chuCaiTenCotExcel(c1 - 1) + dongTnhap1, Chung.chuCaiTenCotExcel(c1 - 1) + (dongTN_CT + 5)].Formula = A1;
            // The block covers columns c1 to cn and eight rows starting at dongTnhap1, which
            // matches B1's size.
            ws.Range[Chung.chuCaiTenCotExcel(c1) + dongTnhap1, Chung.chuCaiTenCotExcel(cn) + (dongTnhap1 + 7)].Formula = B1;

            //Phần mới
            int kyTinhToan = 0;
            // mangKyKC holds the 0-based column offsets of the close-out periods, in ascending
            // order. Losses and tax are settled only at these periods.
            System.Collections.Generic.List<int> mangKyKC = new System.Collections.Generic.List<int>();
            switch (Bien.loaiThoiGian())//Lấy danh sách kỳ tính toán được kết chuyển
            {
                case 1://Năm
                    kyTinhToan = tongThoiGian;
                    for (int i = 0; i < tongThoiGian; i++)
                    {
                        mangKyKC.Add(i);
                    }
                    break;
                case 2://Quý
                    // Row dongTnhap1-2 is read as each column's quarter number. A column closes
                    // out at quarter 4, and the last column always closes out. Example: quarters
                    // 3,4,1,2,3,4 give offsets 1 and 5.
                    for (int i = 0; i < tongThoiGian; i++)
                    {
                        if (Convert.ToInt32(ws.Range[Chung.chuCaiTenCotExcel(c1 + i) + (dongTnhap1 - 2)].Value2) == 4 || i == tongThoiGian - 1)
                        {
                            kyTinhToan++;
                            mangKyKC.Add(i);
                        }
                    }
                    break;
                case 3://tháng
                    for (int i = 0; i < tongThoiGian; i++)
                    {
                        // This is the same rule as for quarters, with month 12 ending the year.
                        if (Convert.ToInt32(ws.Range[Chung.chuCaiTenCotExcel(c1 + i) + (dongTnhap1 - 2)].Value2) == 12 || i == tongThoiGian - 1)
                        {
                            kyTinhToan++;
                            mangKyKC.Add(i);
                        }
                    }
                    break;
            }
            // With annual periods, or quarterly and monthly ones, at least one period is found
            // whenever tongThoiGian is positive. This fallback only applies when loaiThoiGian is
            // some other value.
            if (kyTinhToan == 0)
            {
                kyTinhToan = 1;
                mangKyKC.Add(tongThoiGian - 1);
            }
            int dongKetChuyenLo = truyvan.timDong_TheoNoiDungCot(ws, 1, "Kcll1");
            int dongTongNguon_TrongThapKC = truyvan.timDong_TheoNoiDungCot(ws, 1, "Tntt1");

            // The call receives kyTinhToan together with the bounds of the carry-forward block and
            // the rows below it, so that the block is sized to one row per close-out period.
            truyvan.themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(ws, kyTinhToan, dongKetChuyenLo + 1, dongTongNguon_TrongThapKC - 1, dongTongNguon_TrongThapKC, dongTongNguon_TrongThapKC + 3);
            // The "Tntt1" row is searched for again because the previous call can shift it.
            dongTongNguon_TrongThapKC = truyvan.timDong_TheoNoiDungCot(ws, 1, "Tntt1");
            // The quoted text is shown before the number, while the cell keeps a plain numeric
            // offset. HLOOKUP and the A5 loop read that offset.
            ws.Range["E" + (dongKetChuyenLo + 1), "E" + (dongTongNguon_TrongThapKC - 1)].NumberFormat = "\"Kết chuyển lỗ/lãi kỳ tính toán thứ \"#";
            object[,] A2 = new object[kyTinhToan, 1];
            for (int i = 0; i < kyTinhToan; i++)
            {
                A2[i, 0] = mangKyKC[i];
            }

            // Column E of the carry-forward row i gets the column offset of close-out period i.
            ws.Range["E" + (dongKetChuyenLo + 1), "E" + (dongKetChuyenLo + kyTinhToan)].Value2 = A2;

            Range RDong = ws.Range[Chung.chuCaiTenCotExcel(c1 - 1) + (dongKetChuyenLo + 1), Chung.chuCaiTenCotExcel(c1 - 1) + (dongKetChuyenLo + kyTinhToan)];
            object[,] A3 = new object[kyTinhToan, 1];
            for (int i = 0; i < kyTinhToan; i++)
            {
                // The lookup finds the column whose header value in row dongTnhap1-1 equals the E
                // value. It returns that column's cell in row dongTN_CT, the period result. The
                // result is 0 when no header matches.
                A3[i, 0] = string.Format("=IFERROR(HLOOKUP(E{0},{1}:", (dongKetChuyenLo + 1 + i), Chung.chuCaiTenCotExcel(c1) + (dongTnhap1 - 1)) 
                    + string.Format("{0},{1},FALSE),0)", Chung.chuCaiTenCotExcel(cn) + (dongTN_CT), ((dongTN_CT) - (dongTnhap1 - 1) + 1));

            }
            RDong.Formula = A3;

            //tìm điều kiện số năm được chia lợi nhuận
            int soKyChuyenLoToiDa = 0;
            switch (Bien.loaiThoiGian())
            {
                case 1:
                    soKyChuyenLoToiDa = 5; // 5 năm Thương mại dịch vụ
                    break;
                case 2:
                    soKyChuyenLoToiDa = 20; // 20 quý Thương mại dịch vụ
                    break;
                case 3:
                    soKyChuyenLoToiDa = 60; // 60 tháng Thương mại dịch vụ
                    break;
            }
            //Đoạn tạo số liệu số kỳ lỗ
            Range RSoKyNamLo = ws.Range[Chung.chuCaiTenCotExcel(c1) + dongTN_CT, Chung.chuCaiTenCotExcel(cn) + dongKetChuyenLo];
            object[,] A4 = new object[2, tongThoiGian];
            for (int i = 0; i < tongThoiGian; i++)
            {
                A4[0, i] = "";
                A4[1, i] = "";
                for (int j = 0; j < kyTinhToan; j++)
                {
                    if (i == mangKyKC[j] && j == 0)
                    {
                        // The first close-out period takes revenue minus cost over every column
                        // from c1 up to and including itself.
                        A4[0, i] = "=SUM(" + Chung.chuCaiTenCotExcel(c1) + (dongTnhap1) + ":" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTnhap1) + ")-sum(" + Chung.chuCaiTenCotExcel(c1) + (dongChiPhi) + ":" + Chung.chuCaiTenCotExcel(c1 + i) + (dongChiPhi) + ")";
                        A4[1, i] = "=SUM(" + Chung.chuCaiTenCotExcel(c1 + i) + (dongKetChuyenLo + 1) + ":" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTongNguon_TrongThapKC - 1) + ")";
                    }
                    else if (i == mangKyKC[j] && j > 0)
                    {
                        // Later close-out periods start one column after the previous close-out.
                        // Example: with offsets 1 and 5, the second period sums columns c1+2 to
                        // c1+5.
                        A4[0, i] = "=SUM(" + Chung.chuCaiTenCotExcel(c1 + mangKyKC[j - 1] + 1) + (dongTnhap1) + ":" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTnhap1) + ")-sum(" + Chung.chuCaiTenCotExcel(c1 + mangKyKC[j - 1] + 1) + (dongChiPhi) + ":" + Chung.chuCaiTenCotExcel(c1 + i) + (dongChiPhi) + ")";
                        // This sums the carry-forward rows in this column; their entries are
                        // negative when a loss is used up.
                        A4[1, i] = "=SUM(" + Chung.chuCaiTenCotExcel(c1 + i) + (dongKetChuyenLo + 1) + ":" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTongNguon_TrongThapKC - 1) + ")";
                    }
                }
            }
            RSoKyNamLo.Formula = A4;


            //Đoạn tạo số liệu kết chuyển lỗ
            Range RSoKyNamLoKC = ws.Range[Chung.chuCaiTenCotExcel(c1) + (dongKetChuyenLo + 1), Chung.chuCaiTenCotExcel(cn) + (dongTongNguon_TrongThapKC - 1)];
            object[,] A5 = new object[kyTinhToan, tongThoiGian];
            // The cells in row dongTnhap1-1 and in column E are read as numbers. Because of
            // that, the header and E values written above must already be in the sheet.
            for (int j = 0; j < tongThoiGian; j++)
            {
                // The header value of column j is taken as its period number and compared with the
                // E offsets.
                string oSoKy = (Chung.chuCaiTenCotExcel(c1 + j) + (dongTnhap1 - 1));
                int soKy = Convert.ToInt32(ws.Range[oSoKy].Value2);
                string oThuNhap = (Chung.chuCaiTenCotExcel(c1 + j) + (dongTN_CT));

                for (int i = 0; i < kyTinhToan; i++)
                {
                    A5[i, j] = "";
                    var oKyKC = "E" + (dongKetChuyenLo + 1 + i);
                    int kyKC = Convert.ToInt32(ws.Range[oKyKC].Value2);

                    string oLoKyKC = (Chung.chuCaiTenCotExcel(c1 - 1) + (dongKetChuyenLo + 1 + i));
                    string oDauKyKC = (Chung.chuCaiTenCotExcel(c1) + (dongKetChuyenLo + 1 + i));
                    // A close-out period i can only feed a later close-out column j. It also has
                    // to lie within soKyChuyenLoToiDa periods before it, counted by header value.
                    if (j > i && mangKyKC.Contains(j)) //mảng KyKC là chứa j để giảm sai sót giả định số năm miễn thuế
                    {
                        // Row 0 uses the whole income of column j. Example: a loss of -100 against
                        // an income of 30 carries -30. At the next close-out with an income of
                        // 200, the remaining -70 is carried in full.
                        if (soKy > kyKC && soKy - kyKC <= soKyChuyenLoToiDa && i == 0)
                        {
                            // The inner SUM adds what this loss row has already carried in earlier
                            // columns, so only the remaining loss can be used.
                            A5[i, j] = "=IF(" + oLoKyKC + ">0,0,IF(" + oThuNhap + "<0,0,IF(ABS(" + oLoKyKC + "-SUM(" + oDauKyKC + ":" + Chung.chuCaiTenCotExcel(c1 + j - 1) + (dongKetChuyenLo + 1 + i) + "))>" + oThuNhap + ",-(" + oThuNhap + ")," + oLoKyKC + "-SUM(" + oDauKyKC + ":" + Chung.chuCaiTenCotExcel(c1 + j - 1) + (dongKetChuyenLo + 1 + i) + "))))";
                        }
                        else if (soKy > kyKC && soKy - kyKC <= soKyChuyenLoToiDa && i > 0)
                        {
                            // For later rows, the income is first reduced by the (negative)
                            // amounts that earlier loss rows already carried in column j. Example:
                            // an income of 50 with -30 already used leaves 20.
                            A5[i, j] = "=IF(" + oLoKyKC + ">0,0,IF(" + oThuNhap + "<0,0,IF(ABS(" + oLoKyKC + "-SUM(" + oDauKyKC + ":" + Chung.chuCaiTenCotExcel(c1 + j - 1) + (dongKetChuyenLo + 1 + i) + "))>" + oThuNhap + "+SUM(" + Chung.chuCaiTenCotExcel(c1 + j) + (dongKetChuyenLo + 1) + ':' + Chung.chuCaiTenCotExcel(c1 + j) + (dongKetChuyenLo + 1 + i - 1) + "),-(" + oThuNhap + "+SUM(" + Chung.chuCaiTenCotExcel(c1 + j) + (dongKetChuyenLo + 1) + ':' + Chung.chuCaiTenCotExcel(c1 + j) + (dongKetChuyenLo + 1 + i - 1) + ")),";

                            A5[i, j] += oLoKyKC + "-SUM(" + oDauKyKC + ":" + Chung.chuCaiTenCotExcel(c1 + j - 1) + (dongKetChuyenLo + 1 + i) + "))))";
                        }
                    }
                }
            }
            RSoKyNamLoKC.Formula = A5;

            // The carry-forward rows are passed together with column c1-1, which holds each
            // close-out period's result.
            truyvan.anDongTheoGiaTriCot(ws, dongKetChuyenLo + 1, dongTongNguon_TrongThapKC - 1, c1 - 1);

            //Đoạn 3
            Range R3 = ws.Range[Chung.chuCaiTenCotExcel(c1) + dongTongNguon_TrongThapKC, Chung.chuCaiTenCotExcel(cn) + (dongTongNguon_TrongThapKC + 3)];
            object[,] B3 = new object[4, tongThoiGian];
            for (int i = 0; i < tongThoiGian; i++)
            {
                B3[0, i] = "";
                B3[1, i] = "";
                B3[2, i] = "";
                B3[3, i] = "";
                // Only close-out columns get tax rows; every other column is written blank.
                if (mangKyKC.Contains(i))
                {
                    // The base is the period result plus the carried-in amount from row
                    // dongKetChuyenLo.
                    B3[0, i] = "=" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTN_CT) + "+" + Chung.chuCaiTenCotExcel(c1 + i) + (dongKetChuyenLo); //Tổng Nguồn
                    // Every close-out column refers to the same rate cell in column c1-2.
                    B3[1, i] = "=" + Chung.chuCaiTenCotExcel(c1 - 2) + (dongTongNguon_TrongThapKC + 1);
                    // A negative base gives no amount due. Otherwise the base is multiplied by the
                    // rate in the row below.
                    B3[2, i] = "=if(" + Chung.chuCaiTenCotExcel(c1 + i) + dongTongNguon_TrongThapKC + "<0,0," + Chung.chuCaiTenCotExcel(c1 + i) + dongTongNguon_TrongThapKC + "*" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTongNguon_TrongThapKC + 1) + ")";//TNDT phải nộp
                    // The last row is the period result minus the amount due that was computed two
                    // rows above.
                    B3[3, i] = "=" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTN_CT) + "-" + Chung.chuCaiTenCotExcel(c1 + i) + (dongTongNguon_TrongThapKC + 2);
                }
            }
            R3.Formula = B3;

        }

    }
}
