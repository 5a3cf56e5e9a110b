/*
 * Resizes a worksheet row block and reads project time milestones from the info sheet into the
 * caller's ref variables. The row helper keeps the block's first and last rows and inserts or
 * deletes rows just above the last one. cacMocThoiGian reads a time-unit code from cell B10 and
 * hands the same ref variables to a year, quarter or month reader. Any other code leaves every
 * variable unchanged.
 */
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace CALVEVIK
{
    public partial class Chung
    {
        #region Cac_Moc_Thoi_Gian

        /// <summary>
        /// Makes the inclusive span dongDau..dongCuoi hold soDongCanCo rows. Invalid input shows a
        /// message box and returns without touching the sheet.
        /// </summary>
        public void themXoaSoLuongDong_GiuDongDauDongCuoi(Worksheet ws, int soDongCanCo, int dongDau, int dongCuoi)
        {
            if (ws == null)
            {
                MessageBox.Show("Worksheet đang null.");
                return;
            }

            if (soDongCanCo < 1)
            {
                MessageBox.Show("soDongCanCo phải >= 1.");
                return;
            }

            if (dongDau < 1 || dongCuoi < 1)
            {
                MessageBox.Show("dongDau hoặc dongCuoi không hợp lệ.");
                return;
            }

            if (dongCuoi < dongDau)
            {
                MessageBox.Show(
                    "dongCuoi phải lớn hơn hoặc bằng dongDau.\n" +
                    "dongDau = " + dongDau + "\n" +
                    "dongCuoi = " + dongCuoi
                );
                return;
            }

            int soDongHienCo = dongCuoi - dongDau + 1;
            // Positive means rows to add and negative means rows to remove. For example, dongDau 5
            // and dongCuoi 8 give 4 current rows, so soDongCanCo 6 gives a difference of 2.
            int chenhLech = soDongCanCo - soDongHienCo;

            // =========================
            // TƯƠNG DƯ >= 1 thì chèn thêm
            // =========================
            if (chenhLech > 0)
            {
                int dongChenBatDau = dongCuoi;               // hàng đứng trước khối cuối hiện tại
                int dongChenKetThuc = dongCuoi + chenhLech - 1;

                // Inserting at dongCuoi pushes the old last row down. In the example, rows 8 to 9
                // are inserted and the old row 8 moves to row 10; the new rows take the formatting
                // of the row above.
                ws.Range[ws.Rows[dongChenBatDau], ws.Rows[dongChenKetThuc]].Insert(
                    XlInsertShiftDirection.xlShiftDown,
                    XlInsertFormatOrigin.xlFormatFromLeftOrAbove
                );
            }
            // =========================
            // TƯƠNG DƯ <= -1 thì xóa bớt
            // =========================
            else if (chenhLech < 0)
            {
                int soDongCanXoa = System.Math.Abs(chenhLech);

                // Xóa ngay trước dongCuoi
                int dongXoaDau = dongCuoi - soDongCanXoa;
                // With dongDau 5, dongCuoi 8 and soDongCanCo 2, rows 6 to 7 are deleted and the
                // last row moves up to 6.
                int dongXoaCuoi = dongCuoi - 1;

                // This check keeps dongDau from being deleted, so the block never shrinks below
                // two rows. For example, soDongCanCo 1 with rows 5 to 8 gives dongXoaDau 5 and is
                // refused.
                if (dongXoaDau <= dongDau)
                {
                    MessageBox.Show(
                        "Không thể xóa vì sẽ xóa vào dongDau hoặc không còn đủ dòng ở giữa.\n" +
                        "dongDau = " + dongDau + "\n" +
                        "dongXoaDau = " + dongXoaDau + "\n" +
                        "dongXoaCuoi = " + dongXoaCuoi + "\n" +
                        "dongCuoi = " + dongCuoi
                    );
                    return;
                }

                ws.Range[ws.Rows[dongXoaDau], ws.Rows[dongXoaCuoi]].Delete(
                    XlDeleteShiftDirection.xlShiftUp
                );
            }
        }

        public void cacMocThoiGian(
            ref int namLapDuAn,
            ref int quyLapDuAn,
            ref int thangLapDuAn,

            ref int namCB,
            ref int quyChuanBi,
            ref int thangChuanBi,

            ref int timeFS_DenCB,
            ref int timeCB,
            ref int timeXD,
            ref int tongThoiGian
            )
        {
            var ws_thongTin = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Worksheet;
            // An empty cell converts to 0 and falls to default, while non-numeric text makes
            // Convert.ToInt32 throw.
            switch (System.Convert.ToInt32(ws_thongTin.Range["B10"].Value))
            {
                case 1:
                    mocThoiGian_Nam(ref namLapDuAn, ref namCB, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
                    break;
                case 2:
                    mocThoiGian_Quy(ref namLapDuAn, ref quyLapDuAn, ref namCB, ref quyChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
                    break;
                case 3:
                    mocThoiGian_Thang(ref namLapDuAn, ref thangLapDuAn, ref namCB, ref thangChuanBi, ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian);
                    break;
                default:
                    break;
            }
        }

        public void mocThoiGian_Nam(ref int namLapDuAn, ref int namCB, ref int timeFS_DenCB,
            ref int timeCB, ref int timeXD, ref int tongThoiGian)
        {
            var ws_thongTin = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin] as Worksheet;

            //moc thoi gian
            int.TryParse(ws_thongTin.Range["B11"].Text, out namLapDuAn);
            // TryParse reads each cell's displayed text and writes 0 to its variable when the text
            // is not a plain integer.
            int.TryParse(ws_thongTin.Range["B17"].Text, out tongThoiGian);
            int.TryParse(ws_thongTin.Range["B12"].Text, out namCB);
            // This is the number of years from project setup to preparation, for example 2022
            // minus 2020 gives 2. A cell that fails to parse counts as 0 here.
            timeFS_DenCB = namCB - namLapDuAn;
            int.TryParse(ws_thongTin.Range["B13"].Text, out timeCB);
            int.TryParse(ws_thongTin.Range["B14"].Text, out timeXD);
        }
        #endregion
    }
}
