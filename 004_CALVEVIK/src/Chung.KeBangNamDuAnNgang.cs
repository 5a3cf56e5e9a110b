/*
 * Writes a horizontal project timeline header into a worksheet, using phase timings from
 * cacMocThoiGian and a display mode read from a settings sheet. The old four-row block is unmerged
 * and cleared first. Then the period row, the year row and, in quarter or month mode, the quarter
 * or month row are filled with whole-row array writes. Finally, phase labels are laid across the
 * top row with datTextCenterAcross, with each year label centred over its run of equal years.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class Chung
    {
        /// <summary>
        /// Draws a four-row header over columns cotDau..cotCuoi starting at row dongDau: phase
        /// labels, year, quarter or month, then period index. Nothing is drawn unless the column
        /// count equals tongThoiGian from cacMocThoiGian.
        /// </summary>
        public void keBangNamDuAnNgang(Excel.Worksheet wsX, int dongDau, int cotDau, int cotCuoi)
        {
            // Settings sheet; its B10 cell selects the display mode read below.
            Excel.Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
            if (wsX == null) return;
            if (ws == null) return;
            if (dongDau < 1 || cotDau < 1) return;
            if (cotCuoi < cotDau) return;

            // These are ref arguments, so C# requires them to be assigned before the call;
            // cacMocThoiGian supplies the real timings.
            int namLapDuAn = 1;
            int quyLapDuAn = 1;
            int thangLapDuAn = 1;

            int namCB = 1;
            int quyChuanBi = 1;
            int thangChuanBi = 1;
            int timeFS_DenCB = 1;

            int timeCB = 1;
            int timeXD = 1;
            int tongThoiGian = 1;

            cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn, ref namCB, ref quyChuanBi, ref thangChuanBi, ref
                timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);

            // The column span must equal the period count so each 1×N array fits its row exactly.
            // For example, cotDau 5 and cotCuoi 14 give 10 columns, so tongThoiGian must be 10.
            if (cotCuoi - cotDau + 1 != tongThoiGian) return;

            // 1 means years, 2 quarters and 3 months; any other value exits at the switch default,
            // after the block is cleared and the period row is written.
            int optionKeBang = Convert.ToInt32(ws.Range["B10"].Value2);

            // Covers the four header rows dongDau..dongDau+3; unmerging first lets the whole block
            // be cleared in one step.
            Excel.Range rOld = wsX.Range[wsX.Cells[dongDau, cotDau], wsX.Cells[dongDau + 3, cotCuoi]] as Excel.Range;
            if (rOld.MergeCells == true) rOld.UnMerge();
            rOld.ClearContents();

            // Period indexes run from 0 to tongThoiGian-1 and go to the bottom row.
            object[,] arrayTimeKhai = new object[1, tongThoiGian];
            for (int k = 0; k < tongThoiGian; k++)
                arrayTimeKhai[0, k] = k;
            Excel.Range rTimeKhai = wsX.Range[wsX.Cells[dongDau + 3, cotDau], wsX.Cells[dongDau + 3, cotCuoi]] as Excel.Range; rTimeKhai.Value2 = arrayTimeKhai;
            rTimeKhai.NumberFormat = "0";

            object[,] arrayNoi = new object[1, tongThoiGian];
            object[,] arrayNgoai = new object[1, tongThoiGian];

            switch (optionKeBang)
            {
                case 1:
                    // Năm
                    for (int i = 0; i < tongThoiGian; i++)
                    {
                        // In year mode each column is one year and the quarter/month row is left
                        // as empty strings.
                        arrayNgoai[0, i] = namLapDuAn + i;
                        arrayNoi[0, i] = "";
                    }
                    break;
                // Quarters wrap after 4 and bump the year. For example, a start of Q3 2020 over 6
                // periods gives 2020 Q3, Q4, then 2021 Q1 to Q4.
                case 2:
                    // Quý
                    int _noic = quyLapDuAn;
                    int _ngoaic = namLapDuAn;

                    for (int i = 0; i < tongThoiGian; i++)
                    {
                        arrayNgoai[0, i] = _ngoaic;
                        arrayNoi[0, i] = _noic;
                        _noic++;
                        if (_noic > 4)
                        {
                            _noic = 1;
                            _ngoaic++;
                        }
                    }
                    break;
                // Same as quarter mode, but months wrap after 12.
                case 3:
                    // Tháng
                    int _noic2 = thangLapDuAn;
                    int _ngoaic2 = namLapDuAn;

                    for (int i = 0; i < tongThoiGian; i++)
                    {
                        arrayNgoai[0, i] = _ngoaic2;
                        arrayNoi[0, i] = _noic2;
                        _noic2++;
                        if (_noic2 > 12)
                        {
                            _noic2 = 1;
                            _ngoaic2++;
                        }
                    }
                    break;
                default:
                    return;
            }

            Excel.Range rNoi = wsX.Range[wsX.Cells[dongDau + 2, cotDau], wsX.Cells[dongDau + 2, cotCuoi]] as Excel.Range; rNoi.Value2 = arrayNoi;
            Excel.Range rNgoai = wsX.Range[wsX.Cells[dongDau + 1, cotDau], wsX.Cells[dongDau + 1, cotCuoi]] as Excel.Range; rNgoai.Value2 = arrayNgoai;

            // The format only adds a text prefix, so the cells keep their numeric values.
            rNgoai.NumberFormat = "\"Năm \"#";

            if (optionKeBang == 2) rNoi.NumberFormat = "\"Quý \"#";
            else if (optionKeBang == 3) rNoi.NumberFormat = "\"Tháng \"#";

            // Replaces the plain "0" format set earlier on the same range.
            rTimeKhai.NumberFormat = "\"Kỳ \"#";

            // Groups adjacent columns with the same year, compared as strings. The extra pass at
            // cotCuoi+1 flushes the last group. For example, years 2020, 2020, 2021 give one label
            // over the first two columns and one over the third.
            if (optionKeBang == 2 || optionKeBang == 3)
            {
                int first = cotDau;
                string namNhom = Convert.ToString(wsX.Cells[dongDau + 1, cotDau].Value2);

                for (int i = cotDau; i <= cotCuoi + 1; i++)
                {
                    string namCot = "";

                    if (i <= cotCuoi)
                        namCot = Convert.ToString(wsX.Cells[dongDau + 1, i].Value2);

                    if (i > cotCuoi || namCot != namNhom)
                    {
                        int last = i - 1;

                        if (last >= first)
                        {
                            Excel.Range rAcross = wsX.Range[wsX.Cells[dongDau + 1, first], wsX.Cells[dongDau + 1, last]] as Excel.Range;
                            datTextCenterAcross(rAcross, namNhom);
                            rAcross.NumberFormat = "\"Năm \"#";
                        }

                        first = i;
                        namNhom = namCot;
                    }
                }
            }

            int cotBat = cotDau;
            switch (optionKeBang)
            {
                case 1:
                    // In year mode, the preparation column is offset by the year difference only.
                    cotBat = cotDau + (namCB - namLapDuAn);
                    break;
                case 2:
                    // Column where the preparation phase starts, counted in quarters from the
                    // first plan period. For example, plan Q2 of 2020 and preparation Q3 of 2021 give
                    // cotDau + 4 - 1 + 2 = cotDau + 5.
                    cotBat = cotDau + (namCB - namLapDuAn) * 4 - (quyLapDuAn - 1) + (quyChuanBi - 1);
                    break;
                case 3:
                    // For example, a plan in month 11 of 2020 and preparation in month 2 of 2021
                    // give cotDau + 12 - 10 + 1 = cotDau + 3.
                    cotBat = cotDau + (namCB - namLapDuAn) * 12 - (thangLapDuAn - 1) + (thangChuanBi - 1);
                    break;
                default:
                    break;
            }

            // Keeps the preparation start inside the header, even if the preparation date precedes
            // the plan date or lies past the last period.
            if (cotBat < cotDau) cotBat = cotDau;
            if (cotBat > cotCuoi) cotBat = cotCuoi;

            // The research phase fills the columns before preparation and is omitted when
            // preparation starts at the first column.
            if (cotBat > cotDau)
            {
                Excel.Range rNghienCuu = wsX.Range[wsX.Cells[dongDau, cotDau], wsX.Cells[dongDau, cotBat - 1]] as Excel.Range;
                datTextCenterAcross(rNghienCuu, "GĐ_ N.cứu");
            }

            // Phases are laid out back to back: preparation for timeCB columns, then
            // construction for timeXD columns. Each span is cut off at cotCuoi.
            int cotBat2 = cotBat + timeCB;
            // After the clamp cotBat never exceeds cotCuoi, so only a zero or negative timeCB
            // skips this label.
            if (timeCB > 0 && cotBat <= cotCuoi)
            {
                int last2 = cotBat + timeCB - 1;
                if (last2 > cotCuoi) last2 = cotCuoi;
                Excel.Range rChuanBi = wsX.Range[wsX.Cells[dongDau, cotBat], wsX.Cells[dongDau, last2]] as Excel.Range;
                datTextCenterAcross(rChuanBi, "GĐ_ C.BỊ");
            }

            int cotBat3 = cotBat2 + timeXD;
            if (timeXD > 0 && cotBat2 <= cotCuoi)
            {
                int last3 = cotBat2 + timeXD - 1;
                if (last3 > cotCuoi) last3 = cotCuoi;
                Excel.Range rDauTuXD = wsX.Range[wsX.Cells[dongDau, cotBat2], wsX.Cells[dongDau, last3]] as Excel.Range;
                datTextCenterAcross(rDauTuXD, "GĐ_ Đầu tư XD");
            }

            // The operation label starts right after construction and spans Bien.timeKthacHienThi
            // + 1 columns from cotBat3.
            if (cotBat3 <= cotCuoi)
            {
                Excel.Range rKhaiThac = wsX.Range[wsX.Cells[dongDau, cotBat3], wsX.Cells[dongDau, cotBat3 + Bien.timeKthacHienThi]] as Excel.Range;
                datTextCenterAcross(rKhaiThac, "GĐ_ Khai thác");
            }
        }
    }
}
