/*
 * Helpers for an Excel add-in, split into several groups. One checks whether a cell formula is a
 * bare link to a given sheet and cell. One queues actions onto the UI thread through a hidden
 * Control, and one writes a session log. Another issues and checks a signed ticket file, and the
 * last locates cells and sets row heights on a worksheet. InitOnUiThread creates the Control's
 * handle on the calling thread, so BeginInvoke runs posted actions there; until then Post stores
 * them in _pending for FlushPending. GhiTicketMoi writes key=value lines signed with HMAC-SHA256,
 * and TicketHopLe reads them back with LayGiaTri and CatPhanDuLieuCanKy, recomputes the signature
 * and compares.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Newtonsoft.Json;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;


namespace CALVEVIK
{
    public partial class Chung
    {

        /// <summary>
        /// Kiểm tra công thức của một ô có phải là link thuần tới DUNG CHUNG sheetNguon!diaChiNguon hay không.
        /// Chấp nhận cả có/không có $, có tên sheet (quoted hoặc không), case-insensitive.
        /// </summary>
        private static bool LaCongThucLinkThuanToiO(string formula, string tenSheetNguon, string diaChiNguon)
        {
            // Null or blank input is never a link, so empty cells and constants return false.
            if (string.IsNullOrWhiteSpace(formula))
                return false;

            // Bỏ dấu '='
            formula = formula.Trim();
            // Only text that starts with '=' after trimming counts as a formula; the plain text
            // "E16" is rejected.
            if (!formula.StartsWith("="))
                return false;

            string body = formula.Substring(1).Trim();

            // Match dạng: [Sheet!]=$?CELL  -- ví dụ: DUNG CHUNG!E16  /  'TEN SHEET'!$E$16  /  $E$16
            var regex = new Regex(
                @"^(?:(?:'(?<sheet>[^']+)'|(?<sheet>[A-Za-z0-9_\.]+))!)?(?<addr>\$?[A-Za-z]{1,3}\$?\d+)$",
                RegexOptions.IgnoreCase);

            // The whole body must match an optional sheet prefix and one cell reference. The
            // prefix is quoted (any characters except ') or unquoted (letters, digits, _ and .).
            // Anything extra, such as +1, a range or a function, fails. Example: 'DUNG
            // CHUNG'!$E$16 gives sheet DUNG CHUNG and addr $E$16.
            var m = regex.Match(body);
            if (!m.Success)
                return false;

            string sheet = m.Groups["sheet"].Value;
            // Both addresses drop $ and are upper-cased, so $e$16 and E16 compare equal and
            // absolute and relative references are treated alike.
            string addr = BoDauDollar(m.Groups["addr"].Value).ToUpperInvariant();
            string chuanAddr = BoDauDollar(diaChiNguon).ToUpperInvariant();

            if (addr != chuanAddr)
                return false;

            // Nếu không có sheet -> mặc định trỏ cùng sheet đang chứa công thức
            if (string.IsNullOrWhiteSpace(sheet))
                return true;

            // Sheet names compare trimmed and case-insensitively; tenSheetNguon must be non-null
            // here because Trim is called on it.
            return string.Equals(sheet.Trim(), tenSheetNguon.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Null or blank gives an empty string, so callers can compare without null checks;
        /// otherwise every $ is removed.
        /// </summary>
        private static string BoDauDollar(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
                return string.Empty;

            return address.Replace("$", "");
        }

        // Ghi nhận khởi tạo luồng hook điều khiển thông điệp UI
        public static void InitOnUiThread()
        {
            // A live Control with a handle is reused, so repeated calls do not replace it or flush
            // twice.
            if (_invoker != null &&
                !_invoker.IsDisposed &&
                _invoker.IsHandleCreated)
            {
                return;
            }

            // Tạo mới cụm hộp nhận popup ảo (invokers)
            _invoker = new Control();

            // Reading Handle forces the window handle to be created on this thread; without it
            // IsHandleCreated stays false and Post keeps queuing.
            IntPtr h = _invoker.Handle;

            // Queued actions are sent only once the handle exists, because BeginInvoke needs one.
            FlushPending();
        }

        // Trạng thái cờ phản ánh Control hook điều khiển đã tồn tại & sẵn sàng.
        public static bool IsReady
        {
            get
            {
                return _invoker != null &&
                       !_invoker.IsDisposed &&
                       _invoker.IsHandleCreated;
            }
        }

        // Dẻ đường đẩy task thao tác UI sang luồng chính Excel Addins Main UI.
        public static void Post(Action action)
        {
            // A null action is dropped silently.
            if (action == null) return;

            // The readiness check and enqueue use the same _lock that FlushPending holds while
            // copying and clearing, so an action cannot be added mid-drain.
            lock (_lock)
            {
                if (!IsReady)
                {
                    _pending.Enqueue(action);
                    return;
                }
            }

            try
            {
                // Once ready, the action is posted asynchronously outside the lock; an exception
                // from BeginInvoke is swallowed and that action does not run.
                _invoker.BeginInvoke(action);
            }
            catch
            {
            }
        }

        private static void FlushPending()
        {
            Action[] arr;

            lock (_lock)
            {
                // The queue is copied and cleared under the lock so the invokes run outside it, in
                // first-in first-out order.
                arr = _pending.ToArray();
                _pending.Clear();
            }

            foreach (Action action in arr)
            {
                try
                {
                    // Each post is guarded separately, so one failure does not stop the remaining
                    // actions.
                    _invoker.BeginInvoke(action);
                }
                catch
                {
                }
            }
        }

        public static void ResetLog()
        {
            try
            {
                // The log folder is created if needed; a path with no directory part skips this.
                string dir = System.IO.Path.GetDirectoryName(LogPath);
                if (!string.IsNullOrEmpty(dir))
                    System.IO.Directory.CreateDirectory(dir);
                // The file is overwritten with a session header, discarding earlier entries; IO
                // errors are ignored so logging never throws.
                System.IO.File.WriteAllText(
                    LogPath,
                    "=== NEW SESSION " +
                    System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                    " ===\r\n");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ghi một dòng log chuẩn hóa vào file log chung.
        /// </summary>
        public static void Log(string tag, string msg)
        {
            try
            {
                // Each line has the form [yyyy-MM-dd HH:mm:ss] tag: msg in local time, followed by
                // CRLF.
                string line =
                    "[" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                    "] " + tag + ": " + msg + "\r\n";

                // AppendAllText creates the file if it is missing; failures are swallowed like in
                // ResetLog.
                System.IO.File.AppendAllText(LogPath, line);
            }
            catch
            {
            }
        }
        public static void GhiTicketMoi()
        {
            Directory.CreateDirectory(thuMucChung);

            string user = Environment.UserName;
            string machine = Environment.MachineName;

            DateTime taoUtc = DateTime.UtcNow;
            // Expiry is the UTC creation time plus thoiGianSongTicket, so local time-zone changes
            // do not shift it.
            DateTime hetHanUtc = taoUtc.Add(thoiGianSongTicket);

            // The random nonce makes two tickets written at the same instant differ in content and
            // signature.
            string nonce = Guid.NewGuid().ToString("N");

            // Every field is a key=value line ending in \n; the "O" format keeps the UTC kind so
            // TicketHopLe can parse it with RoundtripKind.
            string phanDuLieu =
                "app=TELTAREN-FS\n" +
                "user=" + user + "\n" +
                "machine=" + machine + "\n" +
                "taoUtc=" + taoUtc.ToString("O") + "\n" +
                "hetHanUtc=" + hetHanUtc.ToString("O") + "\n" +
                "nonce=" + nonce + "\n";

            // The signature covers exactly phanDuLieu, including its final \n; CatPhanDuLieuCanKy
            // later cuts the file back to this same text.
            string chuKy = TaoChuKyHmacSha256(phanDuLieu, khoaBiMatHmac);

            string noiDung =
                phanDuLieu +
                "sig=" + chuKy + "\n";

            // The content is written to a .tmp file first and then swapped in, so readers see
            // either the old ticket or the complete new one.
            string file_nam_tam = duongDanTicket + ".tmp";

            File.WriteAllText(file_nam_tam, noiDung, Encoding.UTF8);

            if (File.Exists(duongDanTicket))
            {
                try
                {
                    // If Replace throws, the fallback deletes the old ticket and then moves the
                    // temp file, leaving a short moment with no ticket.
                    File.Replace(file_nam_tam, duongDanTicket, null);
                }
                catch
                {
                    File.Delete(duongDanTicket);
                    File.Move(file_nam_tam, duongDanTicket);
                }
            }
            else
            {
                File.Move(file_nam_tam, duongDanTicket);
            }
        }

        public static void XoaTicket()
        {
            try
            {
                // A missing file is skipped, and delete errors are ignored, so this never throws.
                if (File.Exists(duongDanTicket))
                {
                    File.Delete(duongDanTicket);
                }
            }
            catch
            {
            }
        }

        public static bool TicketHopLe()
        {
            try
            {
                if (!File.Exists(duongDanTicket))
                {
                    return false;
                }

                string noiDung = File.ReadAllText(duongDanTicket, Encoding.UTF8);

                // Values are found by key search; a missing key yields null and fails the checks
                // below.
                string app = LayGiaTri(noiDung, "app");
                string hetHanUtcText = LayGiaTri(noiDung, "hetHanUtc");
                string sig = LayGiaTri(noiDung, "sig");

                if (string.IsNullOrEmpty(app) || app != "TELTAREN-FS")
                {
                    return false;
                }

                if (string.IsNullOrEmpty(hetHanUtcText))
                {
                    return false;
                }

                DateTime hetHanUtc;

                // RoundtripKind keeps the UTC marker written by "O", so the comparison with UtcNow
                // is UTC against UTC.
                if (!DateTime.TryParse(
                        hetHanUtcText,
                        null,
                        DateTimeStyles.RoundtripKind,
                        out hetHanUtc))
                {
                    return false;
                }

                // The ticket is expired only when now is strictly past hetHanUtc.
                if (DateTime.UtcNow > hetHanUtc)
                {
                    return false;
                }

                // The HMAC is recomputed over the text before the sig line and compared with the
                // stored sig; any exception anywhere returns false.
                string phanDuLieuCanKy = CatPhanDuLieuCanKy(noiDung);

                string chuKyTinhLai = TaoChuKyHmacSha256(
                    phanDuLieuCanKy,
                    khoaBiMatHmac);

                return SoSanhAnToan(sig, chuKyTinhLai);
            }
            catch
            {
                return false;
            }
        }

        // ----------------------- Helper bổ trợ nội bộ -----------------------

        private static string LayGiaTri(string noiDung, string key)
        {
            // The first case-insensitive occurrence of "key=" wins. Example: for key sig in
            // "nonce=ab\nsig=f0\n", the value runs from after "sig=" to the next \n and gives
            // "f0"; Trim also removes a trailing \r.
            string tienTo = key + "=";

            int viTri =
                noiDung.IndexOf(
                    tienTo,
                    StringComparison.OrdinalIgnoreCase);

            if (viTri < 0)
            {
                return null;
            }

            int batDau = viTri + tienTo.Length;

            int ketThuc =
                noiDung.IndexOf(
                    "\n",
                    batDau,
                    StringComparison.OrdinalIgnoreCase);

            // A last line without \n runs to the end of the text.
            if (ketThuc < 0)
            {
                ketThuc = noiDung.Length;
            }

            return noiDung
                .Substring(batDau, ketThuc - batDau)
                .Trim();
        }

        private static string CatPhanDuLieuCanKy(string noiDung)
        {
            int viTri =
                noiDung.IndexOf(
                    "\nsig=",
                    StringComparison.OrdinalIgnoreCase);

            if (viTri < 0)
            {
                return noiDung;
            }

            // Only a sig line at the start of a line counts; the kept text ends with that \n,
            // matching the signed data. With no sig line the whole text is returned, and sig is
            // null, so the check fails.
            return noiDung.Substring(0, viTri + 1);
        }

        private static string TaoChuKyHmacSha256(
            string data,
            string secret)
        {
            // Key and data are UTF-8 encoded; the 32-byte hash becomes 64 lowercase hex
            // characters.
            byte[] khoaBytes = Encoding.UTF8.GetBytes(secret);
            byte[] dataBytes = Encoding.UTF8.GetBytes(data);

            using (HMACSHA256 hmac = new HMACSHA256(khoaBytes))
            {
                byte[] hashBytes =
                    hmac.ComputeHash(dataBytes);

                return ChuyenSangHex(hashBytes);
            }
        }

        private static string ChuyenSangHex(byte[] bytes)
        {
            StringBuilder sb =
                new StringBuilder(bytes.Length * 2);

            for (int i = 0; i < bytes.Length; i++)
            {
                // "x2" gives two lowercase hex digits per byte, so byte 10 becomes "0a".
                sb.Append(bytes[i].ToString("x2"));
            }

            return sb.ToString();
        }

        private static bool SoSanhAnToan(string a, string b)
        {
            if (a == null || b == null)
            {
                return false;
            }

            if (a.Length != b.Length)
            {
                return false;
            }

            int ketQua = 0;

            for (int i = 0; i < a.Length; i++)
            {
                // Every character pair is XORed into ketQua, so the loop runs the full length
                // wherever the first mismatch is. Example: "ab" vs "ac" gives 'b'^'c' = 1, so the
                // result is false.
                ketQua |= a[i] ^ b[i];
            }

            return ketQua == 0;
        }



        public int timDong_TheoNoiDungCot(Worksheet ws, int sttCot, string textTimKiem)
        {
            // Invalid input shows a message and returns 0, which is never a real row, so callers
            // treat 0 as not found.
            if (ws == null)
            {
                System.Windows.Forms.MessageBox.Show("Worksheet đang null.");
                return 0;
            }

            if (sttCot < 1)
            {
                System.Windows.Forms.MessageBox.Show("Số thứ tự cột không hợp lệ: " + sttCot);
                return 0;
            }

            if (string.IsNullOrWhiteSpace(textTimKiem))
            {
                System.Windows.Forms.MessageBox.Show("Nội dung tìm kiếm đang rỗng.");
                return 0;
            }

            int maxRow = ws.Rows.Count;
            // The last used row comes from End(xlUp) at the bottom cell of the column; rows after
            // it are not scanned.
            int row_cuoi = ws.Cells[maxRow, sttCot].End[XlDirection.xlUp].Row;

            // Both sides are trimmed and upper-cased and compared against the displayed Text, so
            // "abc " matches "ABC" and numbers match as formatted.
            string keyword = textTimKiem.Trim().ToUpper();

            for (int r = 1; r <= row_cuoi; r++)
            {
                Excel.Range c = ws.Cells[r, sttCot] as Excel.Range;

                string noidung = "";

                if (c != null && c.Text != null)
                    noidung = c.Text.ToString().Trim().ToUpper();

                if (noidung == keyword)
                {
                    // The first match from the top is returned.
                    return r;
                }
            }

            return 0;
        }

        public string timDiaChiCell(Worksheet ws, int sttCot, string textTimKiemTrenCot, int sttDong, string textTimKiemTrenDong)
        {
            if (ws == null)
            {
                System.Windows.Forms.MessageBox.Show("Worksheet đang null.");
                return "";
            }

            if (sttCot < 1)
            {
                System.Windows.Forms.MessageBox.Show("Số thứ tự cột tìm dòng không hợp lệ: " + sttCot);
                return "";
            }

            if (sttDong < 1)
            {
                System.Windows.Forms.MessageBox.Show("Số thứ tự dòng tìm cột không hợp lệ: " + sttDong);
                return "";
            }

            if (string.IsNullOrWhiteSpace(textTimKiemTrenCot))
            {
                System.Windows.Forms.MessageBox.Show("Nội dung tìm kiếm trên cột đang rỗng.");
                return "";
            }

            if (string.IsNullOrWhiteSpace(textTimKiemTrenDong))
            {
                System.Windows.Forms.MessageBox.Show("Nội dung tìm kiếm trên dòng đang rỗng.");
                return "";
            }

            // The row is searched in column sttCot; a result of 0 or less stops with a message.
            int row_pos = timDong_TheoNoiDungCot(ws, sttCot, textTimKiemTrenCot);

            if (row_pos <= 0)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Không tìm thấy nội dung [" + textTimKiemTrenCot +
                    "] trong cột số " + sttCot.ToString() +
                    " trên sheet [" + ws.Name + "].");
                return "";
            }

            // The column search gets the sheet name rather than ws, with sttDong as the row to
            // search.
            int col_pos = timCotTheoNoiDungNameSheet(ws.Name, sttDong, textTimKiemTrenDong);

            if (col_pos <= 0)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Không tìm thấy nội dung [" + textTimKiemTrenDong +
                    "] trong dòng số " + sttDong.ToString() +
                    " trên sheet [" + ws.Name + "].");
                return "";
            }

            // The result joins chuCaiTenCotExcel(col_pos) with the row number.
            return chuCaiTenCotExcel(col_pos) + row_pos.ToString();
        }

        public void ChieuCaoDong_AutoFitToiThieu(Worksheet ws, int dongDau, int dongCuoi, double chieuCaoToiThieu)
        {
            if (ws == null)
            {
                System.Windows.Forms.MessageBox.Show("Worksheet đang null.");
                return;
            }

            if (dongDau < 1 || dongCuoi < 1)
            {
                System.Windows.Forms.MessageBox.Show("Dòng đầu hoặc dòng cuối không hợp lệ.");
                return;
            }

            if (dongCuoi < dongDau)
            {
                System.Windows.Forms.MessageBox.Show("Dòng cuối nhỏ hơn dòng đầu.");
                return;
            }

            if (chieuCaoToiThieu <= 0)
            {
                System.Windows.Forms.MessageBox.Show("Chiều cao tối thiểu phải lớn hơn 0.");
                return;
            }

            // 1. Với các dòng bình thường: tự động giãn đầy đủ theo nội dung.
            ws.Rows[dongDau + ":" + dongCuoi].AutoFit();

            // 2. Với các dòng xấu hoặc bị set chiều cao quá nhỏ: nâng lại tối thiểu.
            for (int r = dongDau; r <= dongCuoi; r++)
            {
                // AutoFit runs first so each row fits its content, then any row below the minimum
                // is raised. Example: with a minimum of 15, a fitted 12.75 becomes 15 and a fitted
                // 30 stays 30.
                Excel.Range row = ws.Rows[r] as Excel.Range;

                if (Convert.ToDouble(row.RowHeight) < chieuCaoToiThieu)
                {
                    row.RowHeight = chieuCaoToiThieu;
                }
            }
        }


    }
}
