/*
 * Helpers for a Windows Forms app that read SQLite tables into DataTables, search them into
 * DataGridViews, work with Excel worksheets through COM interop, and spell money amounts in
 * Vietnamese words. Each select method builds its path from Bien.pathNameDb plus nameDb + ".db",
 * opens its own connection, clears the caller's table and refills it, so callers pass in a
 * DataTable they own and can reuse. timKiem and timKiemChiPhiTVDT filter an already loaded table
 * in memory through FilterRows, while timKiemFull queries the database directly. NumberToWords
 * drives IntToWords, which splits a number into billion, million and thousand groups and spells
 * each group through IntLopTram.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class Chung
    {
        /// <summary>
        /// Autofits every column from cotDau to cotCuoi inclusive; it returns silently, doing
        /// nothing, on a null sheet or a reversed or non-positive range.
        /// </summary>
        public void AutoFitCot_Chuan(Excel.Worksheet ws, int cotDau, int cotCuoi)
        {
            if (ws == null) return;
            if (cotDau < 1 || cotCuoi < cotDau) return;
            if (ws.ProtectContents) return; // bảo vệ luôn cản AutoFit

            // Row 1 only anchors the column span; EntireColumn widens each column to fit all of
            // its cells, not just row 1.
            ws.Range[ws.Cells[1, cotDau], ws.Cells[1, cotCuoi]].EntireColumn.AutoFit();
        }

        /// <summary>
        /// Loads every column and row of nameTb into table and returns false only when the .db file
        /// is missing; errors from Open or Fill surface as exceptions rather than a false result.
        /// </summary>
        public bool selectDbSQLite(string nameDb, string nameTb, DataTable table)
        {
            // Clear drops the old rows but keeps the existing columns, so Fill adds the new rows
            // into that schema, adding any columns it lacks.
            table.Clear();
            // Đường dẫn file SQLite
            string dbPath = Path.Combine(Bien.pathNameDb, nameDb + ".db");

            if (!File.Exists(dbPath))
            {
                // On a missing file the user sees the path in a message box, and the table stays
                // empty after the Clear above.
                MessageBox.Show("Không tìm thấy file database: " + dbPath);
                return false;
            }

            // Chuỗi kết nết SQLite
            string connectionString = "Data Source=" + dbPath + "; Version=3;";

            // Câu lệnh truy vấn
            string query = "Select * from " + nameTb;

            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                // load dl vào bảng 
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(query, conn))
                {
                    // Fill opens nothing itself here because the connection is already open; it
                    // stays open until the using block disposes it.
                    adapter.Fill(table);
                }
            }

            return true;
        }

        /// <summary>
        /// Same flow as selectDbSQLite but fetches only the four columns noiDungChiPhi, cachTinh,
        /// vanBan and TT, and it runs no File.Exists check, so it always returns true when no
        /// exception is thrown.
        /// </summary>
        public bool selectMotPhanDbSQLite_TVDT(string nameDb, string nameTb, DataTable table)
        {
            table.Clear();
            // Đường dẫn và chuỗi kết nối SQLite
            string dbPath = Path.Combine(Bien.pathNameDb, nameDb + ".db");
            string connectionString = $"Data Source={dbPath};Version=3;";

            // Câu lệnh truy vấn (chỉ lấy các cột cần thiết)
            string query = $"Select noiDungChiPhi,cachTinh,vanBan,TT from {nameTb}";

            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();

                // Load dữ liệu vào bảng với DataAdapter
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(query, conn))
                {
                    adapter.Fill(table);
                }
            }

            return true;
        }

        /// <summary>
        /// Fills table with the rows of nameTb whose maBang equals the given value; the value goes
        /// in as a parameter, while the table name is concatenated into the SQL text.
        /// </summary>
        public bool selectDbSQLiteHuongDan(string nameDb, string nameTb, DataTable table, string maBang)
        {
            table.Clear();
            // Đường dẫn file SQLite
            string dbPath = Path.Combine(Bien.pathNameDb, nameDb + ".db");
            // Chuỗi kết nối SQLite
            string connectionString = $"Data Source={dbPath};Version=3;";

            string query = "Select * from " + nameTb + " where maBang=@maBang";
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    // Tạo tham số cho maBang
                    cmd.Parameters.AddWithValue("@maBang", maBang);

                    // Thực thi truy vấn và nạp dữ liệu vào DataTable
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // Load takes its schema from the reader, so on a table with no columns yet
                        // the result columns match the query.
                        table.Load(reader);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Same as selectDbSQLiteHuongDan but filters on noiDungChiPhi, returning true whenever no
        /// exception is thrown, even when no row matches.
        /// </summary>
        public bool selectSQLHuongDanTVDT(string nameDb, string nameTb, DataTable table, string noiDungChiPhi)
        {
            table.Clear();
            // Đường dẫn file SQLite
            string dbPath = Path.Combine(Bien.pathNameDb, nameDb + ".db");
            // Chuỗi kết nối SQLite
            string connectionString = $"Data Source={dbPath};Version=3;";

            string query = "Select * from " + nameTb + " where noiDungChiPhi=@noiDungChiPhi";
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    // Tạo tham số cho noiDungChiPhi
                    cmd.Parameters.AddWithValue("@noiDungChiPhi", noiDungChiPhi);

                    // Thực thi truy vấn và nạp dữ liệu vào DataTable
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        table.Load(reader);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A row passes only when every word appears, case-insensitively, in at least one of the
        /// listed columns; for example the words "A" and "B" match a row with "A" in one column and
        /// "B" in another. Every name in columns must exist in the table, or row[col] throws.
        /// </summary>
        private static IEnumerable<DataRow> FilterRows(DataTable table, string[] words, string[] columns)
        {
            // AsParallel without AsOrdered does not keep the source order, so the matched rows can
            // come back in a different order from the table.
            return table.AsEnumerable().AsParallel().Where(row =>
                words.All(word =>
                    columns.Any(col =>
                    {
                        // Only double and string cells are compared; a cell of any other type,
                        // DBNull included, never matches.
                        object value = row[col];
                        // Nếu là kiểu số
                        if (value is double)
                            return value.ToString().ToUpper().Contains(word.ToUpper());
                        // Nếu là chuỗi
                        return value is string s && s.ToUpper().Contains(word.ToUpper());
                    })
                )
            );
        }

        /// <summary>
        /// Searches the loaded table in memory on the maSVDT and tenDuAn columns and binds the
        /// matches to dgv; when nothing matches, a message is shown and the grid keeps its previous
        /// data source.
        /// </summary>
        public void timKiem(DataTable table, string maTim, DataGridView dgv)
        {
            string[] columns = { "maSVDT", "tenDuAn" };//tìm kiếm cột phù hợp
            // FilterRows uppercases again, so this makes no difference to the match.
            maTim = maTim.ToUpper();
            if (table.Rows.Count > 0)
            {
                // Kiểm tra xem maTim có dấu cách không
                if (maTim.Contains(" "))
                {
                    // Splitting on single spaces turns two spaces in a row into an empty word, and
                    // an empty word is contained in every string or double cell.
                    string[] words = maTim.Split(' ');

                    // Thực hiện lọc
                    var filteredRows = FilterRows(table, words, columns);

                    // The query is lazy, so Any runs the filter and CopyToDataTable runs it again.
                    if (filteredRows.Any())
                    {
                        // Tạo DataTable mới từ các hàng tìm được
                        DataTable filteredData = filteredRows.CopyToDataTable();
                        // CopyToDataTable builds a new table with the source schema, so edits made
                        // in the grid do not reach the original table.
                        dgv.DataSource = filteredData;
                    }
                    else
                    {
                        MessageBox.Show("Không tìm thấy kết quả phù hợp!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Gán từ khóa tìm kiếm vào mảng
                    string[] words = { maTim };

                    // Thực hiện lọc
                    var filteredRows = FilterRows(table, words, columns);

                    if (filteredRows.Any())
                    {
                        // Tạo DataTable mới từ các hàng tìm được
                        DataTable filteredData = filteredRows.CopyToDataTable();
                        dgv.DataSource = filteredData;
                    }
                    else
                    {
                        MessageBox.Show("Không tìm thấy kết quả phù hợp!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                // An empty source table gets the same no-result message as a search with no match.
                MessageBox.Show("Không tìm thấy kết quả phù hợp!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Unlike timKiem, this searches the database file directly: a row matches when suatVDT,
        /// tenDuAn or quyMo contains maTim as a substring through SQL LIKE.
        /// </summary>
        public void timKiemFull(string nameDb, string nameTb, string maTim, DataGridView dgv_truyenVao)
        {
            DataSet dataset;
            string path = Path.Combine(Bien.pathNameDb, nameDb + ".db");
            using (var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + path + ";Version=3;"))
            {
                con.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand("Select * from " + nameTb + " where suatVDT like @maTim" + " or tenDuAn like @maTim" + " or quyMo like @maTim", con))
                {
                    // The one @maTim parameter serves all three LIKE clauses, and the % on both
                    // sides makes it a contains test; SQLite's LIKE ignores case only for ASCII
                    // letters by default.
                    cmd.Parameters.AddWithValue("@maTim", "%" + maTim + "%");
                    using (var da = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                    {
                        dataset = new DataSet();
                        // The result is put in a DataSet table named dsVT, which is the name the
                        // lines below read it back by.
                        da.Fill(dataset, "dsVT");
                        if (dataset.Tables.Count == 0 || dataset.Tables["dsVT"].Rows.Count == 0)
                        {
                            MessageBox.Show("Không tìm thấy kết quả phù hợp!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // The grid is rebound even when nothing matched, so an empty search result
                        // clears the grid after the message.
                        dgv_truyenVao.DataSource = dataset.Tables["dsVT"];
                    }
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same in-memory search as timKiem, but only on the noiDungChiPhi column; maTim is not
        /// uppercased here because FilterRows compares both sides uppercased anyway.
        /// </summary>
        public void timKiemChiPhiTVDT(DataTable table, string maTim, DataGridView dgv)
        {
            string[] columns = { "noiDungChiPhi" };//tìm kiếm cột phù hợp
            if (table.Rows.Count > 0)
            {
                // Kiểm tra xem maTim có dấu cách không
                if (maTim.Contains(" "))
                {
                    string[] words = maTim.Split(' ');

                    // Thực hiện lọc
                    var filteredRows = FilterRows(table, words, columns);

                    if (filteredRows.Any())
                    {
                        // Tạo DataTable mới từ các hàng tìm được
                        DataTable filteredData = filteredRows.CopyToDataTable();
                        dgv.DataSource = filteredData;
                    }
                    else
                    {
                        MessageBox.Show("Không tìm thấy kết quả phù hợp!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Gán từ khóa tìm kiếm vào mảng
                    string[] words = { maTim };

                    // Thực hiện lọc
                    var filteredRows = FilterRows(table, words, columns);

                    if (filteredRows.Any())
                    {
                        // Tạo DataTable mới từ các hàng tìm được
                        DataTable filteredData = filteredRows.CopyToDataTable();
                        dgv.DataSource = filteredData;
                    }
                    else
                    {
                        MessageBox.Show("Không tìm thấy kết quả phù hợp!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                MessageBox.Show("Không tìm thấy kết quả phù hợp!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Turns a 1-based column number into Excel letters in bijective base 26; for 28, (27 % 26)
        /// = 1 gives B, then 27 / 26 = 1 gives A in front, so the result is "AB". Zero or a
        /// negative number gives an empty string.
        /// </summary>
        public static string chuCaiTenCotExcel(int columnNumber)
        {
            string columnName = string.Empty;
            while (columnNumber > 0)
            {
                // Subtracting 1 first maps 1..26 to 0..25 and so to A..Z, because there is no zero
                // digit.
                int modulo = (columnNumber - 1) % 26;
                columnName = Convert.ToChar(65 + modulo) + columnName;
                columnNumber = (columnNumber - 1) / 26;
            }
            return columnName;
        }

        /// <summary>
        /// Returns the column letters of the first cell in selectedRow whose trimmed text contains
        /// searchText, ignoring case, or null when none does.
        /// </summary>
        public static string chuCaiTenCot_TheoNoiDungCell(Excel.Worksheet ws, int selectedRow, string searchText)
        {
            if (ws == null)
                throw new ArgumentNullException(nameof(ws));
            if (selectedRow < 1)
                throw new ArgumentException("selectedRow phải >= 1");
            if (string.IsNullOrWhiteSpace(searchText))
                throw new ArgumentException("searchText không được rỗng");

            // Going left from the sheet's last column finds the last used cell in the row; on an
            // empty row it stops at column 1.
            int lastColumn = ws.Cells[selectedRow, ws.Columns.Count].End[Excel.XlDirection.xlToLeft].Column; // Tìm cột cuối cùng có dữ liệu trong hàng
            for (int i = 1; i <= lastColumn; i++) // Duyệt qua từng ô trong hàng và kiểm tra chứa từ khóa
            {
                // Value2 is converted with Convert.ToString, so a number cell is matched against
                // its text form in the current culture.
                string cellText = Convert.ToString((ws.Cells[selectedRow, i] as Excel.Range)?.Value2)?.Trim();
                if (!string.IsNullOrEmpty(cellText) &&
                    cellText.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return chuCaiTenCotExcel(i); // trả về tên cột
                }
            }

            return null; // Không tìm thấy
        }

        /// <summary>
        /// Spells only the whole part of an amount followed by "đồng": the cast to long truncates,
        /// so 1234.9 is spelled as 1234, and 0.4 gets past the zero check but is spelled from 0 as
        /// "không".
        /// </summary>
        public static string NumberToWords(double number)
        {
            if (number == 0)
                return "không đồng";

            string temp = "";
            if (number < 0)
            {
                temp = "âm ";
                number = -number;
            }

            // Values beyond the range of long are out of scope here: the cast does not produce a
            // meaningful amount for them.
            long intPart = (long)number;
            string textInt = IntToWords(intPart);

            temp += textInt + " đồng";
            return temp;
        }

        /// <summary>
        /// Groups are taken from largest to smallest, and i counts the groups already written: the
        /// first gets i = 1 and the leading style in IntLopTram, later ones get the padded style.
        /// For 1 005 000, millions gives "một triệu, ", thousands gives "không trăm linh năm nghìn,
        /// ", and the units are 0 and are skipped.
        /// </summary>
        public static string IntToWords(long number)
        {
            string[] chuSo = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
            string[] chuSoHangChuc = { "không", "mười", "hai mươi", "ba mươi", "bốn mươi", "năm mươi", "sáu mươi", "bảy mươi", "tám mươi", "chín mươi" };

            if (number == 0) return "không";
            if (number < 0) return "âm " + IntToWords(Math.Abs(number));

            string temp = "";
            int i = 0;

            // Tỉ
            if (number / 1000000000 > 0)
            {
                i++;
                // The billions quotient is not reduced further, so IntLopTram gets it whole; for
                // quotients above 999 it uses its thousands branch, e.g. 1 234 is spelled "một
                // nghìn hai trăm ba mươi bốn".
                temp += IntLopTram(i, number / 1000000000) + " tỷ, ";
                number = number % 1000000000;
            }

            // Triệu
            if (number / 1000000 > 0)
            {
                i++;
                temp += IntLopTram(i, number / 1000000) + " triệu, ";
                number = number % 1000000;
            }

            // Nghìn
            if (number / 1000 > 0)
            {
                i++;
                temp += IntLopTram(i, number / 1000) + " nghìn, ";
                number = number % 1000;
            }

            // The units group after a higher group is three places unless it is zero. For example,
            // 2 005 ends in "không trăm linh năm" and 2 000 in "nghìn".
            if (i > 0 && number > 0)
            {
                // Hàng trăm
                if (number / 100 > 0)
                {
                    temp += chuSo[number / 100] + " trăm ";
                    number = number % 100;
                }
                else
                    temp += "không trăm ";

                // Hàng chục, đơn vị
                if (number > 0)
                {
                    // A units group of 1 to 9 after a zero tens digit uses "linh", as in "không
                    // trăm linh năm".
                    if (number < 10)
                        temp += "linh " + chuSo[number];
                    else
                    {
                        temp += chuSoHangChuc[number / 10];
                        if (number % 10 > 0)
                            temp += " " + chuSo[number % 10];
                    }
                }
            }
            int i2 = 0;
            // When i is 0 no group was written, so the number is below 1000 and is spelled without
            // padding; i2 records whether a hundreds word was written.
            if (i == 0)
            {
                // Trường hợp số < 1000
                if (number / 100 > 0)
                {
                    i2++;
                    temp += chuSo[number / 100] + " trăm ";
                    number %= 100;
                }

                if (i2 > 0)
                {
                    if (number > 0)
                    {
                        // After a hundreds word a single digit also takes "linh", so 105 gives
                        // "một trăm" followed by "linh năm".
                        if (number < 10)
                            temp += (" linh " + chuSo[number]);
                        else
                        {
                            temp += chuSoHangChuc[number / 10];
                            if (number % 10 > 0)
                                temp += (" " + chuSo[number % 10]);
                        }
                    }
                }
                else
                {
                    if (number > 0)
                    {
                        if (number < 10)
                            temp += chuSo[number];
                        else
                        {
                            temp += chuSoHangChuc[number / 10];
                            if (number % 10 > 0)
                                temp += (" " + chuSo[number % 10]);
                        }
                    }
                }
            }
            // Groups end in ", ", so when lower groups are zero the text ends with a comma; for 2
            // 000, "hai nghìn, " becomes "hai nghìn".
            return temp.Trim().TrimEnd(',');
        }

        /// <summary>
        /// thuTuLop &lt;= 1 marks the leading group, which is spelled without leading zeros and may carry
        /// a thousands digit (the billions quotient). thuTuLop &gt; 1 marks a later group, which always
        /// starts with a hundreds word, "không trăm" when that digit is 0.
        /// </summary>
        public static string IntLopTram(int thuTuLop, long number)
        {
            // The same digit word tables as in IntToWords; index 0 of each is "không".
            string[] chuSo = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
            string[] chuSoHangChuc = { "không", "mười", "hai mươi", "ba mươi", "bốn mươi", "năm mươi", "sáu mươi", "bảy mươi", "tám mươi", "chín mươi" };

            string temp = "";

            if (thuTuLop <= 1)
            {
                if (number / 1000 > 0)
                {
                    temp += chuSo[number / 1000] + " nghìn ";
                    number = number % 1000;
                }
                if (number / 100 > 0)
                {
                    temp += chuSo[number / 100] + " trăm ";
                    number = number % 100;
                }
                if (number > 0)
                {
                    if (number < 10)
                    {
                        temp += chuSo[number];
                    }
                    else
                    {
                        temp += chuSoHangChuc[number / 10];
                        if (number % 10 > 0)
                        {
                            temp += " " + chuSo[number % 10];
                        }
                    }
                }
            }
            if (thuTuLop > 1)
            {

                if ((number / 100) > 0)
                {
                    temp += chuSo[number / 100] + " trăm ";
                    number = number % 100;
                }
                else
                {
                    temp += "không trăm ";
                }
                if (number > 0)
                {
                    if (number < 10)
                        temp += ("linh " + chuSo[number]);
                    else
                    {
                        temp += chuSoHangChuc[number / 10];
                        if (number % 10 > 0)
                            temp += (" " + chuSo[number % 10]);
                    }
                }

            }

            // Trim removes the space left after "nghìn" or "trăm" when the lower digits are zero,
            // e.g. 300 ends as "ba trăm".
            return temp.Trim();
        }

    }
}
