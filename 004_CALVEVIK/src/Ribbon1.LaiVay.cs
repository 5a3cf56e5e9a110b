/*
 * Builds the loan-interest schedule as live Excel formulas on the interest sheet and links its
 * results into the investment sheets and the tax sheet; a second routine clears the computed
 * interest cells. resetLaiVay reads the timeline from truyvan.cacMocThoiGian, resizes the period
 * columns, and maps marker rows and columns. It then fills two formula blocks, each built as a 2D
 * array and written with one Formula assignment per range: a long-term block from Tvon to the row
 * above Cbtn, and a cash block from Kntn to BlvE. Settings read from Bien (time unit, investment
 * method, revenue type, interest method) pick the source sheets and formula variants. loiVALUE
 * clears the interest input on the selected investment sheet and the period cells of the Lvay row.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Management;
using Microsoft.SqlServer.Server;
using Microsoft.Office.Core;
using System.Collections.Generic;

namespace CALVEVIK
{
    public partial class Ribbon1 : RibbonBase
    {
        /// <summary>
        /// Rebuilds every formula on the loan-interest sheet for the current timeline length tongThoiGian,
        /// then links the interest total into the investment sheets and the tax sheet. It works by
        /// marker text in column 1 (BlvB, Tvon, Vcsh, Lvay, Cbtn, Kntn, BlvE), so those markers
        /// must stay in that order on the sheet.
        /// </summary>
        public void resetLaiVay()
        {
            Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet s_BaoCao = wb.Sheets[Bien.nameS_BaoCao] as Excel.Worksheet;
            Excel.Worksheet sLaiVay = wb.Sheets[Bien.nameS_LaiVay] as Excel.Worksheet;
            int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1, timeCB = 1, timeXD = 1, tongThoiGian = 1;
            // Every timeline bound starts at 1 and is then filled by cacMocThoiGian. tongThoiGian is the
            // number of period columns, and timeFS_DenCB + timeCB + timeXD is the number of leading periods
            // treated as construction.
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
            // BlvB and cDau point one past their markers, while cCuoi is the Ccuoi marker column
            // itself; these positions describe the layout before the column count is changed.
            int BlvB = truyvan.timDong_TheoNoiDungCot(sLaiVay, 1, "BlvB") + 1;
            int cDau = truyvan.timCotTheoNoiDungNameSheet(sLaiVay.Name, 1, "Cdau") + 1;
            int cCuoi = truyvan.timCotTheoNoiDungNameSheet(sLaiVay.Name, 1, "Ccuoi");
            // New last period column. With cDau = 6 and tongThoiGian = 12, the year header is
            // drawn over columns 6 to 17.
            int cCuoiMoi = cDau + tongThoiGian - 1;
            truyvan.themXoaSoLuongCot(sLaiVay, tongThoiGian, cDau, cCuoi);
            truyvan.keBangNamDuAnNgang(sLaiVay, BlvB, cDau, cCuoiMoi);
            // The maps are built only after columns were added or removed, so the positions read
            // from them match the sheet as it now stands.
            Dictionary<string, int> mapDong = Chung.taoMapDong(sLaiVay, 1);
            Dictionary<string, int> mapCot = Chung.taoMapCot(sLaiVay, 1);
            int tdBLVB = Chung.getDong(mapDong, "BlvB"), tdTvon = Chung.getDong(mapDong, "Tvon"), tdVcsh = Chung.getDong(mapDong, "Vcsh"), tdTntk = Chung.getDong(mapDong, "Tntk"), tdLvay = Chung.getDong(mapDong, "Lvay"), tdCbtn = Chung.getDong(mapDong, "Cbtn"), tdKntn = Chung.getDong(mapDong, "Kntn"), tdBlvE = Chung.getDong(mapDong, "BlvE");
            // Period columns start one column to the right of the Cdau marker. With Cdau in column
            // 5 and tongThoiGian = 12, the periods span columns 6 to 17.
            int tcCdau = Chung.getCot(mapCot, "Cdau") + 1, tcCcuoi = tcCdau + tongThoiGian - 1;
            //=========================================
            //I. Báo cáo lãi vay
            //1. Ngân hàng
            string chuoi = Chung.chuCaiTenCotExcel(tcCdau - 1) + tdTvon.ToString();
            // Totals column (the Cdau marker column, tcCdau - 1) for every row from Tvon down to
            // the row above Cbtn; each row offset i writes row tdTvon + i.
            Excel.Range r1 = sLaiVay.Range[chuoi, Chung.chuCaiTenCotExcel(tcCdau - 1) + (tdCbtn - 1).ToString()];
            object[,] l1 = new object[tdCbtn - tdTvon, 1];
            for (int i = 0; i < (tdCbtn - tdTvon); i++)
            {
                // Offsets 5, 7 and 11 get no total. In the loop below, offset 5 repeats the
                // previous period's row, offset 7 adds to the previous column, and offset 11 takes
                // a MIN per period.
                switch (i)
                {
                    case 5:
                    case 7:
                    case 11:
                        l1[i, 0] = "";
                        break;
                    default:
                        // Example: tcCdau = 6, tongThoiGian = 12, tdTvon = 10, i = 0 gives a sum
                        // over columns 6 to 17 of row 10.
                        l1[i, 0] = @"=sum(" + Chung.chuCaiTenCotExcel(tcCdau) + (tdTvon + i) + ":" + Chung.chuCaiTenCotExcel(tcCcuoi) + (tdTvon + i) + ")";
                        break;
                }
            }
            r1.Formula = l1;
            //1.1.  Vốn chủ sở hữu và dài hạn
            Excel.Range r11 = sLaiVay.Range[Chung.chuCaiTenCotExcel(tcCdau) + tdTvon.ToString(), Chung.chuCaiTenCotExcel(tcCcuoi) + (tdCbtn - 1).ToString()];
            // l11 is indexed [row offset from tdTvon, period]. The loop writes offsets 0 through
            // 14, so the Tvon..Cbtn span must hold at least 15 rows, or the array access throws
            // IndexOutOfRangeException.
            object[,] l11 = new object[tdCbtn - tdTvon, tongThoiGian];
            //Cac Dong Va Cot Sheet 
            Excel.Worksheet s_TienDat = wb.Sheets[Bien.nameS_TienDat] as Excel.Worksheet;
            Dictionary<string, int> mapDongTienDat = Chung.taoMapDong(s_TienDat, 1), mapCotTienDat = Chung.taoMapCot(s_TienDat, 1);
            // The land sheet's period columns also start one past its Cdau marker, so period i
            // reads column tcTienDat + i of the Gdat row.
            int tdTienDat = Chung.getDong(mapDongTienDat, "Gdat"), tcTienDat = Chung.getCot(mapCotTienDat, "Cdau") + 1;
            //---------------
            Excel.Worksheet s_vDtxd = wb.Sheets[Bien.nameS_VonDTXD] as Excel.Worksheet;
            int td_vDtxd = truyvan.timDong_TheoNoiDungCot(s_vDtxd, 1, "Vdtxd"), tc_vDtxd = truyvan.timCotTheoNoiDungNameSheet(s_vDtxd.Name, 1, "Cdau") + 1;
            Excel.Worksheet s_vDtxd_ = wb.Sheets[Bien.nameS_VonDTXD_] as Excel.Worksheet;
            int td_vDtxd_ = truyvan.timDong_TheoNoiDungCot(s_vDtxd_, 1, "Vdtxd"), tc_vDtxd_ = truyvan.timCotTheoNoiDungNameSheet(s_vDtxd_.Name, 1, "Cdau") + 1;
            //---------------
            Excel.Worksheet s_cpsx = wb.Sheets[Bien.nameS_CPSX] as Excel.Worksheet;
            // Both the production-cost and sales-cost sheets are read at their Bcpsxend row.
            int td_cpsx = truyvan.timDong_TheoNoiDungCot(s_cpsx, 1, "Bcpsxend"), tc_cpsx = truyvan.timCotTheoNoiDungNameSheet(s_cpsx.Name, 1, "Cdau") + 1;
            Excel.Worksheet s_cpbh = wb.Sheets[Bien.nameS_CPBH] as Excel.Worksheet;
            int td_cpbh = truyvan.timDong_TheoNoiDungCot(s_cpbh, 1, "Bcpsxend"), tc_cpbh = truyvan.timCotTheoNoiDungNameSheet(s_cpbh.Name, 1, "Cdau") + 1;
            //---------------
            int td_vCsh = truyvan.timDong_TheoNoiDungCot(s_BaoCao, 1, "Vcsh");
            // The equity input sits two columns left of the first period and is linked to column E
            // of the report sheet at its Vcsh row.
            sLaiVay.Range[Chung.chuCaiTenCotExcel(tcCdau - 2) + tdVcsh.ToString()].Formula = "='" + Bien.nameS_BaoCao + "'!E" + td_vCsh;
            int td_lxVayCD = truyvan.timDong_TheoNoiDungCot(s_BaoCao, 1, "Lxuatvay");
            // The per-period rate comes from the report's rate row, divided by the number of
            // periods in a year. Example: 12 gives 3 per quarter and 1 per month. Any other time
            // unit leaves the rate cell untouched.
            if (Bien.loaiThoiGian() == 1)//theo nam
            {
                sLaiVay.Range[Chung.chuCaiTenCotExcel(tcCdau - 2) + tdLvay.ToString()].Formula = "='" + Bien.nameS_BaoCao + "'!E" + td_lxVayCD;
            }
            else
                if (Bien.loaiThoiGian() == 2)//theo quy
            {
                sLaiVay.Range[Chung.chuCaiTenCotExcel(tcCdau - 2) + tdLvay.ToString()].Formula = "='" + Bien.nameS_BaoCao + "'!E" + td_lxVayCD + "/4";
            }
            else
                    if (Bien.loaiThoiGian() == 3)//theo thang
            {
                sLaiVay.Range[Chung.chuCaiTenCotExcel(tcCdau - 2) + tdLvay.ToString()].Formula = "='" + Bien.nameS_BaoCao + "'!E" + td_lxVayCD + "/12";
            }

            string sBTC = "C" + tdBLVB.ToString();
            // This is the rate cell times cell C of the BlvB marker row (C3, the sensitivity
            // multiplier), and it is shared by every interest formula below.
            string tapHop = Chung.chuCaiTenCotExcel(tcCdau - 2) + tdLvay.ToString() + "*" + sBTC;
            for (int i = 0; i < tongThoiGian; i++)
            {
                // Offset 0 is, for each period, the sum of the rows from tdTvon + 1 down to the
                // row above Vcsh.
                l11[0, i] = @"=sum(" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdTvon + 1) + ":" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh - 1) + ")";
                l11[1, i] = "='" + s_TienDat.Name + "'!" + Chung.chuCaiTenCotExcel(tcTienDat + i) + tdTienDat;
                // Construction capital comes from the first capital sheet for method 1; any other
                // value uses the second sheet.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    l11[2, i] = "='" + s_vDtxd.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vDtxd + i) + td_vDtxd;
                }
                else
                {
                    l11[2, i] = "='" + s_vDtxd_.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vDtxd_ + i) + td_vDtxd_;
                }
                // Offset 3 takes the cost total by revenue type; type 3 adds both cost sheets.
                switch (Bien.loaiDoanhThu())
                {
                    case 1:
                        l11[3, i] = "='" + s_cpsx.Name + "'!" + Chung.chuCaiTenCotExcel(tc_cpsx + i) + td_cpsx;
                        break;
                    case 2:
                        l11[3, i] = "='" + s_cpbh.Name + "'!" + Chung.chuCaiTenCotExcel(tc_cpbh + i) + td_cpbh;
                        break;
                    case 3:
                        l11[3, i] = "='" + s_cpsx.Name + "'!" + Chung.chuCaiTenCotExcel(tc_cpsx + i) + td_cpsx + "+'" + s_cpbh.Name + "'!" + Chung.chuCaiTenCotExcel(tc_cpbh + i) + td_cpbh;
                        break;
                }
                // Offset 4 multiplies the period total by the scalar in column tcCdau - 2, row
                // tdTvon + 4.
                l11[4, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTvon + "*" + Chung.chuCaiTenCotExcel(tcCdau - 2) + (tdTvon + 4);
                // The first period has no previous column, so offset 5 stays blank and offset 7
                // takes only this period's row tdVcsh + 2.
                if (i == 0)
                {
                    l11[5, i] = "";
                    l11[7, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh + 2);
                }
                else
                {
                    // Offset 5 carries the previous period's value from row tdBlvE - 1 of the cash
                    // block.
                    l11[5, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i - 1) + (tdBlvE - 1);
                    // Offset 7 is a running amount: the previous column's row tdCbtn - 1 plus this
                    // period's row tdVcsh + 2.
                    l11[7, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i - 1) + (tdCbtn - 1) + "+" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh + 2);
                }
                // Offset 6 is the amount still needed after rows tdVcsh and tdVcsh + 1, floored at
                // zero. Example: 100 - 30 - 20 gives 50, while 100 - 30 - 80 gives 0.
                l11[6, i] = @"=IF(" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTvon + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdVcsh + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh + 1) + "<0,0," + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTvon + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdVcsh + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh + 1) + ")";
                // Method 1 charges interest on the average of rows tdVcsh + 3 and tdCbtn - 1;
                // otherwise only on row tdVcsh + 3. Example: 1000 and 800 at a rate of 0.1 with
                // multiplier 1 give 90, or 100.
                if (Bien.loaiLaiVay() == 1)
                {
                    l11[8, i] = @"=(" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh + 3) + "+" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdCbtn - 1) + ")/2*" + tapHop;
                }
                else
                {
                    l11[8, i] = @"=" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh + 3) + "*" + tapHop;
                }
                // The first timeFS_DenCB + timeCB + timeXD periods put row tdLvay into offset 9,
                // and later periods put it into offset 10. Example: 1 + 1 + 2 sends periods 0 to 3
                // to offset 9 and period 4 onward to offset 10.
                if (i < (timeFS_DenCB + timeCB + timeXD))
                {
                    l11[9, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdLvay.ToString();
                    l11[10, i] = "";
                }
                else
                {
                    l11[9, i] = "";
                    l11[10, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdLvay;
                }
                // Offset 11 is the smaller of row tdKntn and the sum of rows tdLvay - 1 and
                // tdLvay.
                l11[11, i] = "=MIN(" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdKntn + "," + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdLvay - 1) + "+" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdLvay + ")";
                // Offset 12 is row tdTntk minus row tdTntk + 2, offset 13 is the smaller of rows
                // tdLvay and tdTntk, and offset 14 is rows tdLvay - 1 plus tdLvay minus tdTntk.
                l11[12, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTntk + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdTntk + 2);
                l11[13, i] = "=MIN(" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdLvay + "," + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTntk + ")";
                l11[14, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdLvay - 1) + "+" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdLvay + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTntk;
            }
            //1.2 Ngắn hạn
            Excel.Range rKntn = sLaiVay.Range[Chung.chuCaiTenCotExcel(tcCdau - 1) + tdKntn.ToString(), Chung.chuCaiTenCotExcel(tcCdau - 1) + tdBlvE.ToString()];
            object[,] lKntn = new object[tdBlvE - tdKntn + 1, 1];
            for (int i = 0; i < (tdBlvE - tdKntn + 1); i++)
            {
                switch (i)
                {
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                        lKntn[i, 0] = @"=sum(" + Chung.chuCaiTenCotExcel(tcCdau) + (tdKntn + i) + ":" + Chung.chuCaiTenCotExcel(tcCcuoi) + (tdKntn + i) + ")";
                        break;
                    default:
                        lKntn[i, 0] = "";
                        break;
                }
            }
            rKntn.Formula = lKntn;
            Excel.Range rCbtn = sLaiVay.Range[Chung.chuCaiTenCotExcel(tcCdau) + tdKntn.ToString(), Chung.chuCaiTenCotExcel(tcCcuoi) + tdBlvE.ToString()];
            // lCbtn is indexed [row offset from tdKntn, period] and the loop writes offsets 0 to
            // 7, so Kntn..BlvE must span at least 8 rows.
            object[,] lCbtn = new object[tdBlvE - tdKntn + 1, tongThoiGian];
            Excel.Worksheet s_dThu1 = wb.Sheets[Bien.nameS_DoanhThu1] as Excel.Worksheet;
            int td_dthu1 = truyvan.timDong_TheoNoiDungCot(s_dThu1, 1, "D+vat"), tc_dthu1 = truyvan.timCotTheoNoiDungNameSheet(s_dThu1.Name, 1, "Cdau") + 1;
            Excel.Worksheet s_dThu2 = wb.Sheets[Bien.nameS_DoanhThu2] as Excel.Worksheet;
            int td_dthu2 = truyvan.timDong_TheoNoiDungCot(s_dThu2, 1, "D+vat"), tc_dthu2 = truyvan.timCotTheoNoiDungNameSheet(s_dThu2.Name, 1, "Cdau") + 1;
            Excel.Worksheet s_vat1 = wb.Sheets[Bien.nameS_VatTNDN1] as Excel.Worksheet;
            Excel.Worksheet s_vat2 = wb.Sheets[Bien.nameS_VatTNDN2] as Excel.Worksheet;
            Excel.Worksheet s_vat = wb.Sheets[Bien.nameS_VatTNDN] as Excel.Worksheet;
            int td_vat = 0, tc_vat = 0, td_Tncthue = 0, td_Ttndn = 0;
            // Tax-sheet rows are looked up only for the active revenue type. Rows for the other
            // types stay 0 and are not used by that type's formulas.
            switch (Bien.loaiDoanhThu())
            {
                case 1:
                    td_vat = truyvan.timDong_TheoNoiDungCot(s_vat1, 1, "BvatE");
                    tc_vat = truyvan.timCotTheoNoiDungNameSheet(s_vat1.Name, 1, "Cdau") + 1;
                    td_Ttndn = truyvan.timDong_TheoNoiDungCot(s_vat1, 1, "Ttndn1");
                    break;
                case 2:
                    td_vat = truyvan.timDong_TheoNoiDungCot(s_vat2, 1, "BvatE");
                    tc_vat = truyvan.timCotTheoNoiDungNameSheet(s_vat2.Name, 1, "Cdau") + 1;
                    td_Tncthue = truyvan.timDong_TheoNoiDungCot(s_vat2, 1, "Ttndn");
                    break;
                case 3:
                    td_vat = truyvan.timDong_TheoNoiDungCot(s_vat, 1, "BvatE");
                    tc_vat = truyvan.timCotTheoNoiDungNameSheet(s_vat.Name, 1, "Cdau") + 1;
                    td_Ttndn = truyvan.timDong_TheoNoiDungCot(s_vat, 1, "Ttndn1");
                    td_Tncthue = truyvan.timDong_TheoNoiDungCot(s_vat, 1, "Ttndn");
                    break;
            }
            for (int i = 0; i < tongThoiGian; i++)
            {
                // Offset 0 sums the rows from tdKntn + 1 to tdBlvE - 3. With an 8-row block these
                // are offsets 1 to 4.
                lCbtn[0, i] = "=sum(" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdKntn + 1) + ":" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdBlvE - 3) + ")";
                switch (Bien.loaiDoanhThu())
                {
                    case 1:
                        lCbtn[1, i] = "='" + s_dThu1.Name + "'!" + Chung.chuCaiTenCotExcel(tc_dthu1 + i) + td_dthu1;
                        break;
                    case 2:
                        lCbtn[1, i] = "='" + s_dThu2.Name + "'!" + Chung.chuCaiTenCotExcel(tc_dthu2 + i) + td_dthu2;
                        break;
                    case 3:
                        lCbtn[1, i] = "='" + s_dThu1.Name + "'!" + Chung.chuCaiTenCotExcel(tc_dthu1 + i) + td_dthu1 + "+'" + s_dThu2.Name + "'!" + Chung.chuCaiTenCotExcel(tc_dthu2 + i) + td_dthu2;
                        break;
                }
                // Offset 2 mirrors offset 6 of the long-term block: it holds the excess when row
                // tdTvon minus tdVcsh minus tdVcsh + 1 is negative. Example: 100 - 30 - 80 gives
                // 10 here and 0 there.
                lCbtn[2, i] = @"=IF(" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTvon + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdVcsh + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh + 1) + ">0,0,-(" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTvon + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdVcsh + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdVcsh + 1) + "))";
                switch (Bien.loaiDoanhThu())
                {
                    case 1:
                        // VAT and income tax are negated so that adding them in the offset 0 sum
                        // reduces the total.
                        lCbtn[3, i] = "='" + s_vat1.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vat + i) + td_vat + "*(-1)";
                        lCbtn[4, i] = "='" + s_vat1.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vat + i) + td_Ttndn + "*(-1)";
                        break;
                    case 2:
                        lCbtn[3, i] = "='" + s_vat2.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vat + i) + td_vat + "*(-1)";
                        lCbtn[4, i] = "='" + s_vat2.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vat + i) + td_Tncthue + "*(-1)";
                        break;
                    case 3:
                        lCbtn[3, i] = "='" + s_vat.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vat + i) + td_vat + "*(-1)";
                        lCbtn[4, i] = "=('" + s_vat.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vat + i) + td_Ttndn + "+'" + s_vat.Name + "'!" + Chung.chuCaiTenCotExcel(tc_vat + i) + td_Tncthue + ")*(-1)";
                        break;
                }
                // Offset 5 repeats this period's row tdTntk.
                lCbtn[5, i] = "=" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdTntk;
                // Offset 6 is row tdKntn minus row tdBlvE - 2, floored at zero. Offset 7 is their
                // ratio, and IFERROR blanks it when the divisor is zero.
                lCbtn[6, i] = @"=if(" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdKntn + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdBlvE - 2) + "<0,0," + Chung.chuCaiTenCotExcel(tcCdau + i) + tdKntn + "-" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdBlvE - 2) + ")";
                lCbtn[7, i] = @"=IFERROR(" + Chung.chuCaiTenCotExcel(tcCdau + i) + tdKntn + "/" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdBlvE - 2) + ",\"\")";
            }
            rCbtn.Formula = lCbtn;
            // Both blocks reference each other's rows (offset 5 above reads row tdBlvE - 1), and
            // Excel resolves them once both are written.
            r11.Formula = l11;
            //=========================================
            //II. Thông báo lãi vay => Tính thức cho 2 sheet BC Tổng hợp
            Excel.Worksheet s_tmdt = wb.Sheets[Bien.nameS_TMDT] as Excel.Worksheet;
            Excel.Worksheet s_tmdt_ = wb.Sheets[Bien.nameS_TMDT_] as Excel.Worksheet;
            int td_Gdp = truyvan.timDong_TheoNoiDungCot(s_tmdt, 1, "Gdp") - 1, td_Gkbs = truyvan.timDong_TheoNoiDungCot(s_tmdt_, 1, "Gkbs") + 2;
            // Only the sheet for the active investment method gets the link to the total of row
            // tdLvay + 1, and the other gets 0. Any other method value changes neither sheet.
            if (Bien.loaiPP_TMDT() == 1)
            {
                s_tmdt.Range["I" + td_Gdp.ToString()].Formula = "='" + sLaiVay.Name + "'!" + Chung.chuCaiTenCotExcel(tcCdau - 1) + (tdLvay + 1);
                s_tmdt_.Range["I" + td_Gkbs.ToString()].Value2 = 0;
            }
            else if (Bien.loaiPP_TMDT() == 2)
            {
                s_tmdt_.Range["I" + td_Gkbs.ToString()].Formula = "='" + sLaiVay.Name + "'!" + Chung.chuCaiTenCotExcel(tcCdau - 1) + (tdLvay + 1);
                s_tmdt.Range["I" + td_Gdp.ToString()].Value2 = 0;
            }
            //III. Hạch toán
            // Type 1 books the interest on its own tax sheet (9.Vat+TNDN1), type 3 on the combined one.
            Excel.Worksheet s_vatLai = Bien.loaiDoanhThu() == 1 ? s_vat1 : s_vat;
            // The row lookup runs for every type, including type 2, on the combined sheet.
            int td_tncTuoc2 = truyvan.timDong_TheoNoiDungCot(s_vatLai, 1, "Tnct1") - 1;
            // Type 2 skips this: only the TNDN1 block (types 1 and 3) has this row.
            if (Bien.loaiDoanhThu() != 2)
            {
                // The interest sheet's column numbers are reused on the tax sheet, so both sheets
                // must have their period columns at the same positions.
                Excel.Range rTnct = s_vatLai.Range[Chung.chuCaiTenCotExcel(tcCdau) + td_tncTuoc2.ToString(), Chung.chuCaiTenCotExcel(tcCcuoi) + td_tncTuoc2.ToString()];
                object[,] lTnct = new object[1, tongThoiGian];
                for (int i = 0; i < tongThoiGian; i++)
                {
                    // Each period links to row tdLvay + 2 of the interest sheet.
                    lTnct[0, i] = "='" + sLaiVay.Name + "'!" + Chung.chuCaiTenCotExcel(tcCdau + i) + (tdLvay + 2);
                }
                rTnct.Formula = lTnct;
            }
        }

        /// <summary>
        /// Fix tam thoi loi Value
        /// </summary>
        public void loiVALUE()
        {
            Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet sLaiVay = wb.Sheets[Bien.nameS_LaiVay] as Excel.Worksheet;
            // Only tongThoiGian is used after this call; it sets the width of the cleared range.
            int namLapDuAn = 1, quyLapDuAn = 1, thangLapDuAn = 1, namCB = 1, quyChuanBi = 1, thangChuanBi = 1, timeFS_DenCB = 1, timeCB = 1, timeXD = 1, tongThoiGian = 1;
            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
            Excel.Worksheet sTmdt = null;
            // tim sheet TMĐT
            if (Bien.loaiPP_TMDT() == 1)
            {
                sTmdt = wb.Sheets[Bien.nameS_TMDT] as Excel.Worksheet;
            }
            else
            if (Bien.loaiPP_TMDT() == 2)
            {
                sTmdt = wb.Sheets[Bien.nameS_TMDT_] as Excel.Worksheet;
            }
            // sTmdt stays null when the investment method is neither 1 nor 2, and the routine
            // stops after the message.
            if (sTmdt == null)
            {
                MessageBox.Show("Không tìm thấy sheet TMĐT!");
                return;
            }
            // sxoa lãi vay I1
            int dongLvay = truyvan.timDong_TheoNoiDungCot(sTmdt, 1, "Lvay");
            sTmdt.Range["I" + dongLvay.ToString()].ClearContents();

            // xoa lãi vay tai thang TH
            int td = truyvan.timDong_TheoNoiDungCot(sLaiVay, 1, "Lvay");
            // The period columns start one past Cdau and run for tongThoiGian columns; for
            // example, Cdau = 5 and 12 periods give columns 6 to 17.
            int cDaulaiVay = truyvan.timCotTheoNoiDungNameSheet(sLaiVay.Name, 1, "Cdau") + 1, cCuoilaiVay = cDaulaiVay + tongThoiGian - 1;
            // Only the tongThoiGian period columns of the Lvay row are cleared. The total column and the
            // scalar inputs are kept.
            sLaiVay.Range[Chung.chuCaiTenCotExcel(cDaulaiVay) + td.ToString(), Chung.chuCaiTenCotExcel(cCuoilaiVay) + td.ToString()].ClearContents();
        }
    }
}
