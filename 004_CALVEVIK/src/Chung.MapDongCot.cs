using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Security.Principal;
#region Khai báo thêm
using System.Windows.Forms;
#endregion
#region Khai báo thêm
using System.Data.SQLite;
using Excel = Microsoft.Office.Interop.Excel;
#endregion
namespace CALVEVIK
{
    public partial class Chung
    {
        public void datTextCenterAcross(Excel.Range rng, string noiDung)
        {
            if (rng == null) return;

            // bỏ merge nếu có
            if (rng.MergeCells) rng.UnMerge();

            // xóa sạch nội dung
            rng.ClearContents();

            // lấy ô đầu tiên trong range
            Excel.Range first = rng.Cells[1, 1] as Excel.Range;
            if (first == null) return;

            // đặt giá trị vào ô đầu tiên
            first.Value2 = noiDung;

            // canh giữa qua hết vùng chọn
            rng.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenterAcrossSelection;
        }

        public void keBorderNgoaiTheoHienTrang(Excel.Range rng)
        {
            if (rng == null)
            {
                return;
            }

            // Only the four outer edges are drawn. Inner gridlines and the border weight are left
            // as they are.
            rng.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
            rng.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;

        }

        public void themXoaSoLuongDong_PhiaTrenDongCuoi_AnToan(
                        Excel.Worksheet ws,
                        int soDongCanCo,
                        int dongDauVung,
                        int dongCuoiVungHienTai,
                        int dongCuoiCoDinh,
                        int dongCuoiBaoVe)
        {
            if (ws == null) return;
            // Asking for zero or fewer rows does nothing rather than emptying the region.
            if (soDongCanCo < 1) return;

            // kiểm tra dữ liệu đầu vào
            if (dongDauVung < 1 ||
                dongCuoiVungHienTai < 1 ||
                dongCuoiCoDinh < 1 ||
                dongCuoiBaoVe < 1)
                return;

            // Every row argument is 1-based. The region must keep at least one row, and the fixed
            // row must sit strictly below it. dongCuoiBaoVe is only checked for order here and is
            // not otherwise used.
            if (dongCuoiVungHienTai < dongDauVung) return;      // vùng hiện tại phải có dữ liệu
            if (dongCuoiCoDinh <= dongCuoiVungHienTai) return;  // hàng cố định phải nằm dưới vùng hiện tại
            if (dongCuoiBaoVe < dongCuoiCoDinh) return;         // hàng bảo vệ không được nằm trên hàng cố định

            // số dòng đang có trong vùng hiện tại
            int soDongHienCo = dongCuoiVungHienTai - dongDauVung + 1;

            // nếu thiếu dòng thì CHÈN TRƯỚC DÒNG CUỐI VÙNG HIỆN TẠI
            // cái dòng cũ ở vị trí đó bị đẩy xuống dưới
            if (soDongCanCo > soDongHienCo)
            {
                int soDongCanChen = soDongCanCo - soDongHienCo;

                int dongBiDayXuong_Range = dongCuoiVungHienTai;
                // This is the last row of the inserted block, so the block spans exactly
                // soDongCanChen rows starting at the current last region row.
                int dongMoi_Range = dongCuoiVungHienTai + soDongCanChen - 1;

                // Example: region rows 5..7 (3 rows) and 5 needed gives 2 rows inserted at 7..8.
                // The old row 7 moves to row 9 and stays the region's last row, so anything
                // formatted or summed on it still follows the region.
                ws.Range[ws.Rows[dongBiDayXuong_Range], ws.Rows[dongMoi_Range]]
                    .Insert(Excel.XlInsertShiftDirection.xlShiftDown,
                            Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
            }
            // nếu thừa dòng thì XÓA MỚI NHẤT CỦA VÙNG
            // dòng cuối cùng của vùng sẽ bị xóa trước, rồi dần lên trên
            // hết thừa thì thôi, khỏi xóa nữa
            else if (soDongCanCo < soDongHienCo)
            {
                int soDongCanXoa = Math.Abs(soDongCanCo - soDongHienCo);

                int dongMoiNhatTrongVung = dongCuoiVungHienTai;
                // Rows are removed from the bottom of the region upward. Example: region 5..10 (6
                // rows) and 3 needed deletes rows 8..10, leaving 5..7.
                int dongCanXoa_Range = dongCuoiVungHienTai - soDongCanXoa + 1;

                // không được xóa chạm tới dòng đầu vùng
                if (dongCanXoa_Range <= dongDauVung) return;

                // không được xóa chạm tới hàng cố định
                if (dongMoiNhatTrongVung >= dongCuoiCoDinh) return;

                // Rows below shift up, so the fixed and protected rows move up by soDongCanXoa.
                ws.Range[ws.Rows[dongCanXoa_Range], ws.Rows[dongMoiNhatTrongVung]]
                    .Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
            }
            // đúng số dòng thì không làm gì hết
        }

        public void centerAcrossSelectionRange(Excel.Range rng)
        {
            if (rng == null)
            {
                System.Windows.Forms.MessageBox.Show("Range đang null.");
                return;
            }

            // Merged cells must be unmerged first, or the alignment would centre within the merge
            // rather than across the cells.
            if (rng.MergeCells)
            {
                // bỏ ô gộp nhưng vẫn giữ canh giữa qua hết vùng
                rng.UnMerge();
            }

            rng.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenterAcrossSelection;
            rng.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
        }

        /// <summary>
        /// Builds a label-to-row map from one column. It shows a message and returns an empty map
        /// on bad input instead of throwing.
        /// </summary>
        public static Dictionary<string, int> taoMapDong(Excel.Worksheet ws, int sttCot = 1)
        {
            var mapDong = new Dictionary<string, int>();
            if (ws == null)
            {
                System.Windows.Forms.MessageBox.Show("Worksheet đang null.");
                return mapDong;
            }

            if (sttCot < 1)
            {
                System.Windows.Forms.MessageBox.Show("Số thứ tự cột không hợp lệ: " + sttCot);
                return mapDong;
            }

            int soDongMax = ws.Rows.Count;
            // Starting from the sheet's last row and jumping up finds the last non-empty cell in
            // the column. On an empty column this stops at row 1, so the loop still reads only row
            // 1.
            int dongCuoiCot = ws.Cells[soDongMax, sttCot].End[Excel.XlDirection.xlUp].Row;

            for (int i = 1; i <= dongCuoiCot; i++)
            {
                Excel.Range oSTT = ws.Cells[i, sttCot] as Excel.Range;
                if (oSTT == null || oSTT.Value2 == null)
                    continue;

                string textTimKiem = oSTT.Value2.ToString().Trim();
                if (string.IsNullOrWhiteSpace(textTimKiem))
                    continue;

                // Keys are trimmed and upper-cased, so lookups ignore case and surrounding spaces.
                // getDong and getCot normalise their text the same way.
                string key = textTimKiem.ToUpper();

                // chỉ lấy phát hiện đầu tiên
                if (!mapDong.ContainsKey(key))
                {
                    mapDong.Add(key, i);
                }
            }

            return mapDong;
        }

        /// <summary>
        /// Builds a header-to-column map from one row, using the same rules as taoMapDong.
        /// </summary>
        public static Dictionary<string, int> taoMapCot(Excel.Worksheet ws, int sttDong = 1)
        {
            var mapCot = new Dictionary<string, int>();
            if (ws == null)
            {
                System.Windows.Forms.MessageBox.Show("Worksheet đang null.");
                return mapCot;
            }

            if (sttDong < 1)
            {
                System.Windows.Forms.MessageBox.Show("Số thứ tự dòng không hợp lệ: " + sttDong);
                return mapCot;
            }

            int soCotMax = ws.Columns.Count;

            // lấy đến cột cuối có dữ liệu trên dòng sttDong
            int cotCuoiDong = ws.Cells[sttDong, soCotMax].End[Excel.XlDirection.xlToLeft].Column;

            // duyệt từ cột 1 đến cột cuối có dữ liệu
            for (int i = 1; i <= cotCuoiDong; i++)
            {
                Excel.Range oHeader = ws.Cells[sttDong, i] as Excel.Range;
                if (oHeader == null || oHeader.Value2 == null)
                    continue;

                string textTimKiem = oHeader.Value2.ToString().Trim();
                if (string.IsNullOrWhiteSpace(textTimKiem))
                    continue;

                string key = textTimKiem.ToUpper();

                // chỉ lấy phát hiện đầu tiên
                if (!mapCot.ContainsKey(key))
                {
                    mapCot.Add(key, i);
                }
            }

            return mapCot;
        }

        public static int getDong(Dictionary<string, int> mapDong, string textTimKiem)
        {
            if (mapDong == null)
            {
                MessageBox.Show("mapDong đang null.");
                return 0;
            }

            if (string.IsNullOrWhiteSpace(textTimKiem))
                return 0;

            string key = textTimKiem.Trim().ToUpper();

            // A result of 0 means not found. It can never be a real position because Excel rows
            // start at 1.
            return mapDong.ContainsKey(key) ? mapDong[key] : 0;
        }

        public static int getCot(Dictionary<string, int> mapCot, string textTimKiem)
        {
            if (mapCot == null)
            {
                MessageBox.Show("mapCot đang null.");
                return 0;
            }

            if (string.IsNullOrWhiteSpace(textTimKiem))
                return 0;

            string key = textTimKiem.Trim().ToUpper();

            // A result of 0 means not found, because Excel columns start at 1.
            return mapCot.ContainsKey(key) ? mapCot[key] : 0;
        }

        /// <summary>
        /// These read Bien at type initialisation, so its paths must be set before Chung is first
        /// touched.
        /// </summary>
        private static readonly string LogFile = Bien.error_logPath;
        private static readonly Queue<Action> _pending = new Queue<Action>();
        private static readonly object _lock = new object();
        private static readonly string LogPath = Path.Combine(Bien.PathThuMucChung, "debug.log");
        public static readonly string thuMucChung = Bien.PathThuMucChung;
        public static readonly string duongDanTicket = Path.Combine(thuMucChung, "ticketTELTAREN-FS.txt");
        /// <summary>
        /// The ticket file is treated as valid for 120 seconds.
        /// </summary>
        public static readonly TimeSpan thoiGianSongTicket = TimeSpan.FromSeconds(120);

    }
}
