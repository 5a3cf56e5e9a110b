/*
 * A tool window over the active Excel workbook that reads SVDT rows from a SQLite database chosen
 * by the year on the info sheet, shows them in dgv_suatVDT, and writes a checked row into the
 * active sheet as values and formulas. On load the keyword comes from ThisAddIn.ma, and the grid
 * is filled either with the whole table or through chung.timKiem. Clicking a result row loads the
 * matching instructions into dgv_huongDan. btn_dongY_Click treats the row above the active cell as
 * the row the user typed a code into and fills it. On the nameS_XD sheet it also adds or updates a
 * linked line in the Gtb..Gtc region. The handlers share one Chung instance and the static names
 * in Bien, and the grid handlers log failures through Chung.ghiLoi before showing a message box.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class frm_traSuatVonDauTu : Form
    {
        /// <summary>
        /// One Chung instance serves every handler for database reads, searches and row lookups on
        /// the sheet. Static helpers such as ghiLoi and chuCaiTenCot_TheoNoiDungCell are called on
        /// the type instead.
        /// </summary>
        Chung chung = new Chung();
        public frm_traSuatVonDauTu()
        {
            InitializeComponent();
            // Adds a wheel handler so that each wheel event moves the first shown row by a fixed
            // step, clamped to the grid's rows.
            dgv_suatVDT.MouseWheel += dgv_suatVDT_MouseWheel;
        }

        /// <summary>
        /// Returning true lets the form appear without taking focus, so the user stays in the Excel
        /// window and on the active cell that btn_dongY_Click later reads.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                // ORing keeps every style bit from base.CreateParams and only adds the no-activate
                // flag, so clicking the form does not make it the foreground window either.
                param.ExStyle = param.ExStyle | 0x8000000;    // WS_EX_NOACTIVATE
                return param;
            }
        }
        private void dgv_suatVDT_MouseWheel(object sender, MouseEventArgs e)
        {
            // An empty grid has no valid index for FirstDisplayedScrollingRowIndex, so the handler
            // returns before touching it.
            if (dgv_suatVDT.RowCount == 0)
            {
                return;
            }

            int step = 3; // Số dòng muốn cuộn mỗi lần
            int currentIndex = dgv_suatVDT.FirstDisplayedScrollingRowIndex;

            try
            {
                // A positive Delta scrolls up, a negative one scrolls down, and zero does nothing.
                // For example, with row 5 shown first, one wheel step up gives Math.Max(0, 2) = 2;
                // from row 1 it gives Math.Max(0, -2) = 0, so the top is never passed.
                if (e.Delta > 0)
                {
                    dgv_suatVDT.FirstDisplayedScrollingRowIndex = Math.Max(0, currentIndex - step);
                }
                else if (e.Delta < 0)
                {
                    // Clamps to the last row index. With 10 rows and row 8 shown first, 8 + 3 = 11
                    // becomes Math.Min(9, 11) = 9.
                    int lastRow = dgv_suatVDT.RowCount - 1;
                    dgv_suatVDT.FirstDisplayedScrollingRowIndex = Math.Min(lastRow, currentIndex + step);
                }
            }
            catch (Exception ex)
            {
                // A failure, such as an index the grid refuses to show, is logged under a key
                // built from "CALVEVIK" and today's short date, then reported to the user. The
                // other grid handlers follow the same pattern.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void frm_traSuatVonDauTu_Load(object sender, EventArgs e)
        {
            // The search box starts with ThisAddIn.ma, so the form opens already filtered by that
            // keyword whenever it is set.
            txt_timKiem.Text = ThisAddIn.ma;

            // The year in cell C5 of the info sheet picks which SQLite database every later read
            // uses. Any other value matches no case, including an empty cell, which
            // Convert.ToInt32 turns into 0, and then Bien.nameDb_SVDT keeps whatever it held
            // before. This step runs before the try block below.
            Excel.Worksheet wsTT = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin];
            switch (Convert.ToInt32(wsTT.Range["C5"].Value2))
            {
                case 2023:
                    Bien.nameDb_SVDT = "SVDT_2023_QD.816.BXD";
                    break;
                case 2024:
                    Bien.nameDb_SVDT = "SVDT_2024_QD.409.BXD";
                    break;
                case 2025:
                    Bien.nameDb_SVDT = "SVDT_2025_QD.425.BXD";
                    break;
            }


            // Nothing in this form enables these two buttons again, so the result grid only
            // changes through the search done here at load.
            btn_timKiem.Enabled = false;
            btn_timKiemFull.Enabled = false;

            try
            {
                // The text "Tìm kiếm" counts as no keyword, the same as an empty box, and then the
                // whole table is shown.
                if (txt_timKiem.Text == "Tìm kiếm" || txt_timKiem.Text == "") // nếu chưa nhập từ khóa tìm kiếm
                {
                    DataTable tblGoc = new DataTable();
                    // selectDbSQLite fills the table passed in, and that same DataTable becomes
                    // the grid's source.
                    chung.selectDbSQLite(Bien.nameDb_SVDT, Bien.nameTb_SVDT, tblGoc);
                    dgv_suatVDT.DataSource = tblGoc;
                }
                else
                {
                    // With a keyword the whole table is still read first. chung.timKiem then
                    // receives both the table and the grid, so it decides what dgv_suatVDT finally
                    // shows.
                    DataTable tblCs = new DataTable();

                    var tu_khoa = txt_timKiem.Text;
                    chung.selectDbSQLite(Bien.nameDb_SVDT, Bien.nameTb_SVDT, tblCs);
                    chung.timKiem(tblCs, tu_khoa, dgv_suatVDT);
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình hiển thị Suất vốn đầu tư. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        // khi click vào 1 bảng
        private void dgv_suatVDT_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Each click builds a new table and rebinds the grid, so instructions from an earlier
            // pick do not remain mixed in.
            DataTable tblMoi = new DataTable();
            try
            {
                // hiển thị
                string ma_ = "";

                // Only a row with a maBang value triggers a read. The code is passed to
                // selectDbSQLiteHuongDan with the instructions table name. The designer columns of
                // dgv_huongDan bind by DataPropertyName to maBang and huongDan, so the returned
                // table needs those column names to fill them.
                if (dgv_suatVDT.CurrentRow.Cells["maBang"].Value != null)
                {
                    ma_ = dgv_suatVDT.CurrentRow.Cells["maBang"].Value.ToString();
                    chung.selectDbSQLiteHuongDan(Bien.nameDb_SVDT, Bien.nameTb_HDSVDT, tblMoi, ma_);
                    dgv_huongDan.DataSource = tblMoi;

                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        private void btn_timKiem_Click(object sender, EventArgs e)
        {
            var tenDb = "";
            var tenTb = "";
            try
            {
                if (txt_timKiem.Text == "Tìm kiếm" || txt_timKiem.Text == "") // nếu chưa nhập từ khóa tìm kiếm
                {
                    DataTable tblGoc = new DataTable();
                    chung.selectDbSQLite(tenDb, tenTb, tblGoc);

                }
                else
                {
                    DataTable tblMoi = new DataTable();
                    var tu_khoa = txt_timKiem.Text;
                    chung.timKiem(tblMoi, tu_khoa, dgv_huongDanSVDT);
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void btn_timKiemFull_Click(object sender, EventArgs e)
        {
            var tenDatabase = "";
            var tenBang = "";
            try
            {
                if (txt_timKiem.Text == "Tìm kiếm" || txt_timKiem.Text == "") // nếu chưa nhập từ khóa tìm kiếm
                {
                    DataTable tblGoc = new DataTable();
                    chung.selectDbSQLite(tenDatabase, tenBang, tblGoc);

                }
                else
                {
                    var tu_khoa = txt_timKiem.Text;
                    chung.timKiemFull(tenDatabase, tenBang, tu_khoa, dgv_suatVDT);
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath + "", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Closing here writes nothing to the sheet; only btn_dongY_Click writes before it closes.
        /// </summary>
        private void btn_thoat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes the checked grid row into the active sheet. All writes target row dong - 1, the
        /// row above the active cell. On the nameS_XD sheet every path through the loop body ends
        /// in break, so only the first checked row is ever written. On nameS_XD_ a row outside the
        /// block writes nothing and the loop goes on to the next row.
        /// </summary>
        private void btn_dongY_Click(object sender, EventArgs e)
        {
            Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet wsCurrent = Globals.ThisAddIn.Application.ActiveSheet;
            Excel.Worksheet wsTT = wb.Sheets[Bien.nameS_thongTin];
            Excel.Range rCell = Globals.ThisAddIn.Application.ActiveCell;

            int dong = rCell.Row;
            // The typed code is cleared below only where the form writes: above an active cell in
            // the block of 2.XDTB (Gxd..Gtb) or of _2.XDTB (Gdtxd..Gtc).
            bool trongKhoi = (wsCurrent.Name == Bien.nameS_XD && dong - 1 >= chung.timDongDau("C", 2, "Gxd") && dong - 1 <= chung.timDongCuoi("C", 2, "Gtb"))
                || (wsCurrent.Name == Bien.nameS_XD_ && dong - 1 >= chung.timDongDau("C", 2, "Gdtxd") && dong - 1 <= chung.timDongCuoi("C", 2, "Gtc"));

            foreach (DataGridViewRow dataGridViewRow in dgv_suatVDT.Rows)
            {
                // Cells[0] is the check box column, and a cell never touched holds null, which
                // counts as unchecked. The indices used below follow the designer order: 2 maSVDT,
                // 3 tenDuAn, 4 donVi, 5 suatVDT, 6 suatXD, 7 suatTB.
                if (dataGridViewRow.Cells[0].Value != null && Convert.ToBoolean(dataGridViewRow.Cells[0].Value) == true)
                {
                    if (wsCurrent.Name == Bien.nameS_XD)
                    {

                        int dongDauKhoi = chung.timDongDau("C", 2, "Gxd");
                        int dongCuoiKhoi = chung.timDongCuoi("C", 2, "Gtb");

                        // The addresses of the coefficient cells found by chung.timDiaChiCell are
                        // pasted into formulas as text. The formulas therefore keep pointing at
                        // those cells instead of copying their current values.
                        var o_kkv = chung.timDiaChiCell(wsCurrent, 1, "Kkv", 1, "8");
                        var o_ktg = chung.timDiaChiCell(wsCurrent, 1, "Ktg", 1, "15");
                        var o_vat = chung.timDiaChiCell(wsCurrent, 1, "Vat", 1, "14");

                        var o_hsDnhay = chung.timDiaChiCell(wsCurrent, 1, "Dnhay", 1, "15"); //hệ số điều chỉnh độ nhầy

                        var o_heSoDoNhay = chung.timDiaChiCell(wsCurrent, 1, "Dnhay", 1, "13");

                        // These return column letters, because a row number is appended to each
                        // one, as in o_SVDT_chuaHSDN + (dong - 1).
                        var o_SVDT_chuaHSDN_KHS = Chung.chuCaiTenCot_TheoNoiDungCell(wsCurrent, 1, "12");
                        var o_SVDT_sauHSDN_KHS = Chung.chuCaiTenCot_TheoNoiDungCell(wsCurrent, 1, "13");


                        var o_SVDT_chuaHSDN = Chung.chuCaiTenCot_TheoNoiDungCell(wsCurrent, 1, "14");
                        var o_SVDT_sauHSDN = Chung.chuCaiTenCot_TheoNoiDungCell(wsCurrent, 1, "15");

                        // For example, with Gxd at row 10 and Gtb at row 20, dongDauKhoi is 11
                        // and dongCuoiKhoi 19, so active rows 12 to 20 pass, as in SheetChange. At
                        // row 20 the target row is 19, the last row above Gtb, which takes the insert
                        // branch.
                        if (dong - 1 >= dongDauKhoi && dong - 1 <= dongCuoiKhoi)
                        {
                            // Điều chỉnh cho SVDT Xây dựng (xd)
                            wsCurrent.Range[o_SVDT_chuaHSDN + (dong - 1), Type.Missing].set_Value(Type.Missing, "=F" + (dong - 1) + "*PRODUCT(G" + (dong - 1) + ":J" + (dong - 1) + ")");

                            // With F = 2, PRODUCT(G:J) = 1,000,000 and Vat = 0.1, the first column
                            // holds 2,000,000. This column then holds 2,000,000 / 1.1 ≈ 1,818,182,
                            // and the next one 1,818,182 × 0.1 ≈ 181,818.
                            wsCurrent.Range[o_SVDT_chuaHSDN_KHS + (dong - 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN + (dong - 1) + "/(1+" + o_vat + ")");

                            // Only formula text is written, so the order of these writes does not
                            // change the results. The nameS_XD_ branch writes the same two in the
                            // opposite order.
                            wsCurrent.Range[o_SVDT_sauHSDN_KHS + (dong - 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN_KHS + (dong - 1) + "*" + o_vat);

                            //Ghi viết tắt tóm lược phương pháp tính
                            wsCurrent.Range[o_SVDT_sauHSDN + (dong - 1), Type.Missing].set_Value(Type.Missing, "=\"[13]=[5]*...*[9]\"");

                            // Inserting at dong pushes the Gtb row down. rCell moves down with
                            // it, so the offsets switch from -1 to -2 to reach the typed row, and
                            // a free row stays below it inside the block.
                            if (dong - 1 == dongCuoiKhoi)
                            {
                                wsCurrent.Rows[dong].Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                                // With the active cell in column B, offsets 1 to 3 land in C, D
                                // and E: the code, then the name with its row height refitted for
                                // wrapped text, then the unit.
                                rCell.get_Offset(-2, 1).set_Value(Type.Missing, dataGridViewRow.Cells[2].Value);
                                rCell.get_Offset(-2, 2).set_Value(Type.Missing, dataGridViewRow.Cells[3].Value);
                                rCell.get_Offset(-2, 2).Rows.AutoFit();
                                rCell.get_Offset(-2, 3).Value2 = dataGridViewRow.Cells[4].Value;
                                // Builds a formula from the grid's suatXD value scaled by
                                // o_hsDnhay / o_heSoDoNhay. A value of 12500000 gives "=12500000*"
                                // followed by the two addresses. With the active cell in column B,
                                // this lands in G, the first factor of the PRODUCT(G:J) formula
                                // above.
                                rCell.get_Offset(-2, 5).set_Value(Type.Missing, "=" + dataGridViewRow.Cells[6].Value?.ToString() + "*" + o_hsDnhay + "/" + o_heSoDoNhay);

                                rCell.get_Offset(-2, 6).set_Value(Type.Missing, "=" + o_kkv);
                                rCell.get_Offset(-2, 7).set_Value(Type.Missing, "=" + o_ktg);
                                rCell.get_Offset(-2, 0).Value2 = "";

                            }
                            else
                            {
                                // When the target row is above the block's last row nothing is
                                // inserted, the active cell has not moved, and -1 reaches the
                                // typed row.
                                rCell.get_Offset(-1, 1).set_Value(Type.Missing, dataGridViewRow.Cells[2].Value);
                                rCell.get_Offset(-1, 2).set_Value(Type.Missing, dataGridViewRow.Cells[3].Value);
                                rCell.get_Offset(-1, 2).Rows.AutoFit();
                                rCell.get_Offset(-1, 3).Value2 = dataGridViewRow.Cells[4].Value;
                                rCell.get_Offset(-1, 5).set_Value(Type.Missing, "=" + dataGridViewRow.Cells[6].Value?.ToString() + "*" + o_hsDnhay + "/" + o_heSoDoNhay);

                                rCell.get_Offset(-1, 6).set_Value(Type.Missing, "=" + o_kkv);
                                rCell.get_Offset(-1, 7).set_Value(Type.Missing, "=" + o_ktg);
                                rCell.get_Offset(-1, 0).Value2 = "";
                            }
                        }
                        else
                        {
                            // Outside the block nothing is written and the whole loop ends, so
                            // later checked rows are ignored as well.
                            break;
                        }

                        Excel.Range rangeTemp2 = null;
                        // maHM and dongP link the written row to a line in the Gtb..Gtc region; a
                        // dongP of 0 means no such line was found.
                        string maHM = "";
                        int dongP = 0;

                        // Xác định hàng mục 
                        try
                        {
                            // Reads column C from the block's first row down to the target row in
                            // one call. The scan runs bottom up, so the nearest code containing
                            // "HM" above the target row wins. When the range is a single cell,
                            // Value2 is not an array, valuesheet is null and maHM stays empty.
                            rangeTemp2 = wsCurrent.Range["C" + dongDauKhoi + ":C" + (dong - 1) + "", Type.Missing];
                            var valuesheet = rangeTemp2.Value2 as Object[,];
                            if (valuesheet != null)
                            {
                                for (var i = valuesheet.GetLength(0); i >= 1; i--)
                                {
                                    var cellValue = Convert.ToString(valuesheet[i, 1]);
                                    if (!string.IsNullOrEmpty(cellValue) && cellValue.Contains("HM") == true)
                                    {
                                        maHM = cellValue;
                                        break;
                                    }
                                }
                            }

                        }
                        finally
                        {
                            if (rangeTemp2 != null)
                            {
                                // Releases the temporary Range as soon as it has been read instead
                                // of leaving its COM reference to garbage collection.
                                Marshal.ReleaseComObject(rangeTemp2);
                            }
                        }

                        // The second region runs from the row timDongDau gives for Gtb to the row
                        // timDongCuoi gives for Gtc. Every search below stays inside it.
                        var dongDautb = chung.timDongDau("C", 2, "Gtb");
                        var dongCuoitb = chung.timDongCuoi("C", 2, "Gtc");

                        // Xác định dòng hàng mục
                        Excel.Range range_C = null;
                        try
                        {
                            // Looks for the same code text in column C of that region, top down,
                            // so the first match wins. When maHM is empty, the first empty C cell
                            // also matches, because Convert.ToString turns null into an empty
                            // string.
                            range_C = wsCurrent.Range["C" + dongDautb + ":" + "C" + dongCuoitb + "", Type.Missing];
                            var valuesheet2 = range_C.Value2 as Object[,];
                            if (valuesheet2 != null)
                            {
                                for (var i = 1; i <= valuesheet2.GetLength(0); i++)
                                {
                                    var cellValue = Convert.ToString(valuesheet2[i, 1]);
                                    if (cellValue == maHM)
                                    {
                                        // The array index i is 1-based, so i = 1 maps to
                                        // dongDautb. A match at i = 4 with dongDautb = 30 gives
                                        // row 33.
                                        dongP = dongDautb + i - 1;
                                        break;
                                    }
                                }
                            }

                        }
                        finally
                        {
                            if (range_C != null)
                            {
                                Marshal.ReleaseComObject(range_C);
                            }
                        }

                        // No matching code line was found, so the new line goes right after the
                        // last non-empty D cell of the whole region.
                        if (dongP == 0)
                        {
                            // Xác định dòng kết thúc hàng mục cuoiMa
                            var cuoiMa = 0;
                            Excel.Range range_D = null;
                            try
                            {
                                range_D = wsCurrent.Range["D" + dongDautb + ":" + "D" + dongCuoitb + "", Type.Missing];
                                var valuesheet2 = range_D.Value2 as Object[,];
                                if (valuesheet2 != null)
                                {
                                    // cuoiMa is overwritten on every non-null cell, so it ends on
                                    // the last filled D row of the region.
                                    for (var i = 1; i <= valuesheet2.GetLength(0); i++)
                                    {
                                        var cellValue = valuesheet2[i, 1];
                                        if (cellValue != null)
                                        {
                                            cuoiMa = dongDautb + i - 1;
                                        }
                                    }
                                }

                            }
                            finally
                            {
                                if (range_D != null)
                                {
                                    Marshal.ReleaseComObject(range_D);
                                }
                            }
                            // When that last filled row is the region's final row, a row is
                            // inserted below it. The written line then lands inside the region
                            // rather than on the row after its end.
                            if (cuoiMa == dongCuoitb)
                            {
                                wsCurrent.Rows[cuoiMa + 1].Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);

                            }

                            // Here the first column is F*G only, not the PRODUCT(G:J) used for the
                            // typed row.
                            wsCurrent.Range[o_SVDT_chuaHSDN + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, "=F" + (cuoiMa + 1) + "*" + "G" + (cuoiMa + 1));

                            wsCurrent.Range[o_SVDT_sauHSDN_KHS + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN_KHS + (cuoiMa + 1) + "*" + o_vat);

                            wsCurrent.Range[o_SVDT_chuaHSDN_KHS + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN + (cuoiMa + 1) + "/(1+" + o_vat + ")");

                            //Ghi viết tắt tóm lược phương pháp tính
                            wsCurrent.Range[o_SVDT_sauHSDN + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, "=\"[13]=[5]*...*[9]\"");

                            // The new line refers to the target row's name, unit and quantity
                            // through =D, =E and =F, so later edits to that row carry over. Only
                            // column G takes a grid value, suatTB, scaled the same way as the
                            // typed row's rate.
                            wsCurrent.Range["C" + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, dataGridViewRow.Cells[2].Value);
                            wsCurrent.Range["D" + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, "=D" + (dong - 1) + "");
                            wsCurrent.Range["D" + (cuoiMa + 1), Type.Missing].Rows.AutoFit();

                            wsCurrent.Range["E" + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, "=E" + (dong - 1) + "");
                            wsCurrent.Range["F" + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, "=F" + (dong - 1) + "");
                            wsCurrent.Range["G" + (cuoiMa + 1), Type.Missing].set_Value(Type.Missing, "=" + dataGridViewRow.Cells[7].Value?.ToString() + "*" + o_hsDnhay + "/" + o_heSoDoNhay);



                            // Each outcome ends the loop, so one checked row adds at most one line
                            // to this region.
                            break;
                        }

                        // Tìm dòng đã tham chiếu tới ô D của dòng vừa nhập
                        var oThamChieu = "D" + (dong - 1);
                        var vungTim = "D" + dongDautb + ":D" + dongCuoitb;
                        // A positive result is a row in the region's D column that
                        // Chung.TimDongTheoOThamChieuTrongRange finds for oThamChieu. That row is
                        // rewritten in place with the same formulas a new line gets, instead of a
                        // second line being added.
                        int dongThamChieu = Chung.TimDongTheoOThamChieuTrongRange(wsCurrent, oThamChieu, vungTim);
                        if (dongThamChieu > 0)
                        {
                            wsCurrent.Range[o_SVDT_chuaHSDN + dongThamChieu, Type.Missing].set_Value(Type.Missing, "=F" + dongThamChieu + "*G" + dongThamChieu);
                            wsCurrent.Range[o_SVDT_sauHSDN_KHS + dongThamChieu, Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN_KHS + dongThamChieu + "*" + o_vat);
                            wsCurrent.Range[o_SVDT_chuaHSDN_KHS + dongThamChieu, Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN + dongThamChieu + "/(1+" + o_vat + ")");
                            wsCurrent.Range[o_SVDT_sauHSDN + dongThamChieu, Type.Missing].set_Value(Type.Missing, "=\"[13]=[5]*...*[9]\"");

                            wsCurrent.Range["C" + dongThamChieu, Type.Missing].set_Value(Type.Missing, dataGridViewRow.Cells[2].Value);
                            wsCurrent.Range["D" + dongThamChieu, Type.Missing].set_Value(Type.Missing, "=D" + (dong - 1));

                            wsCurrent.Range["D" + dongThamChieu, Type.Missing].Rows.AutoFit();

                            wsCurrent.Range["E" + dongThamChieu, Type.Missing].set_Value(Type.Missing, "=E" + (dong - 1));
                            wsCurrent.Range["F" + dongThamChieu, Type.Missing].set_Value(Type.Missing, "=F" + (dong - 1));
                            wsCurrent.Range["G" + dongThamChieu, Type.Missing].set_Value(Type.Missing, "=" + dataGridViewRow.Cells[7].Value?.ToString() + "*" + o_hsDnhay + "/" + o_heSoDoNhay);

                            break;
                        }

                        // Tìm dòng bắt đầu hàng mục kế tiếp (cột B có dữ liệu)
                        int dongHMKeTiep = 0;
                        // Scans column B below the code line, one cell per call, for the next
                        // non-empty cell. A dongHMKeTiep of 0 means none was found before the
                        // region's end.
                        for (var i = dongP + 1; i <= dongCuoitb; i++)
                        {
                            if (wsCurrent.Range["B" + i, Type.Missing].get_Value(Type.Missing) != null)
                            {
                                dongHMKeTiep = i;
                                break;
                            }
                        }

                        if (dongHMKeTiep > 0)
                        {
                            // Xác định dòng cuối có dữ liệu của hàng mục
                            int dongCuoiHM = 0;
                            // Finds the last non-empty D from the code line down to the row before
                            // the next B entry. For example, with dongP = 30, the next entry at 35
                            // and D filled on rows 30 to 32, the line goes to row 33. With D
                            // filled up to row 34, a row is inserted at 35 and the line goes
                            // there.
                            for (var i = dongP; i <= dongHMKeTiep - 1; i++)
                            {
                                if (wsCurrent.Range["D" + i, Type.Missing].get_Value(Type.Missing) != null)
                                {
                                    dongCuoiHM = i;
                                }
                            }
                            // With no D value in that span, the fallback is the region's first
                            // row, so the line goes right below dongDautb.
                            if (dongCuoiHM == 0)
                            {
                                dongCuoiHM = dongDautb;
                            }
                            if (dongCuoiHM == dongHMKeTiep - 1)
                            {
                                // This insert takes its format from the row above, so the new row
                                // matches the code's existing lines; the other inserts in this
                                // method take it from below.
                                wsCurrent.Rows[dongCuoiHM + 1].Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                            }

                            wsCurrent.Range[o_SVDT_chuaHSDN + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, "=F" + (dongCuoiHM + 1) + "*G" + (dongCuoiHM + 1));
                            wsCurrent.Range[o_SVDT_sauHSDN_KHS + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN_KHS + (dongCuoiHM + 1) + "*" + o_vat);
                            wsCurrent.Range[o_SVDT_chuaHSDN_KHS + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN + (dongCuoiHM + 1) + "/(1+" + o_vat + ")");
                            wsCurrent.Range[o_SVDT_sauHSDN + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, "=\"[13]=[5]*...*[9]\"");

                            wsCurrent.Range["C" + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, dataGridViewRow.Cells[2].Value);
                            wsCurrent.Range["D" + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, "=D" + (dong - 1));

                            wsCurrent.Range["D" + (dongCuoiHM + 1), Type.Missing].Rows.AutoFit();

                            wsCurrent.Range["E" + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, "=E" + (dong - 1));
                            wsCurrent.Range["F" + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, "=F" + (dong - 1));
                            wsCurrent.Range["G" + (dongCuoiHM + 1), Type.Missing].set_Value(Type.Missing, "=" + dataGridViewRow.Cells[7].Value?.ToString() + "*" + o_hsDnhay + "/" + o_heSoDoNhay);

                            break;
                        }

                        // Xác định dòng cuối có dữ liệu trong vùng thiết bị
                        int dongCuoiD = 0;
                        Excel.Range range_D2 = null;
                        try
                        {
                            // No later B entry exists, so the line goes after the last non-empty D
                            // of the whole region, as in the case with no matching code.
                            range_D2 = wsCurrent.Range["D" + dongDautb + ":D" + dongCuoitb, Type.Missing];
                            var valuesheet3 = range_D2.Value2 as Object[,];
                            if (valuesheet3 != null)
                            {
                                for (var i = 1; i <= valuesheet3.GetLength(0); i++)
                                {
                                    if (valuesheet3[i, 1] != null)
                                    {
                                        dongCuoiD = dongDautb + i - 1;
                                    }
                                }
                            }
                            // An empty D column falls back to the region's first row, so the line
                            // goes to dongDautb + 1.
                            if (dongCuoiD == 0)
                            {
                                dongCuoiD = dongDautb;
                            }
                        }
                        finally
                        {
                            if (range_D2 != null)
                            {
                                Marshal.ReleaseComObject(range_D2);
                            }
                        }
                        if (dongCuoiD == dongCuoitb)
                        {
                            wsCurrent.Rows[dongCuoiD + 1].Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                        }

                        wsCurrent.Range[o_SVDT_chuaHSDN + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, "=F" + (dongCuoiD + 1) + "*G" + (dongCuoiD + 1));
                        wsCurrent.Range[o_SVDT_sauHSDN_KHS + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN_KHS + (dongCuoiD + 1) + "*" + o_vat);
                        wsCurrent.Range[o_SVDT_chuaHSDN_KHS + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN + (dongCuoiD + 1) + "/(1+" + o_vat + ")");
                        wsCurrent.Range[o_SVDT_sauHSDN + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, "=\"[13]=[5]*...*[9]\"");

                        wsCurrent.Range["C" + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, dataGridViewRow.Cells[2].Value);
                        wsCurrent.Range["D" + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, "=D" + (dong - 1));

                        wsCurrent.Range["D" + (dongCuoiD + 1), Type.Missing].Rows.AutoFit();

                        wsCurrent.Range["E" + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, "=E" + (dong - 1));
                        wsCurrent.Range["F" + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, "=F" + (dong - 1));
                        wsCurrent.Range["G" + (dongCuoiD + 1), Type.Missing].set_Value(Type.Missing, "=" + dataGridViewRow.Cells[7].Value?.ToString() + "*" + o_hsDnhay + "/" + o_heSoDoNhay);

                        // This break also ends the loop, so the nameS_XD branch never reaches the
                        // trongKhoi step at the bottom; the branch has already emptied offset (-1,
                        // 0) itself.
                        break;

                    }
                    else if (wsCurrent.Name == Bien.nameS_XD_)
                    {

                        // The second sheet uses the Gdtxd..Gtc block and reads the coefficient
                        // cells through the same markers and headers.
                        int dongDauKhoi = chung.timDongDau("C", 2, "Gdtxd");
                        int dongCuoiKhoi = chung.timDongCuoi("C", 2, "Gtc");

                        var o_kkv = chung.timDiaChiCell(wsCurrent, 1, "Kkv", 1, "8");
                        var o_ktg = chung.timDiaChiCell(wsCurrent, 1, "Ktg", 1, "15");
                        var o_vat = chung.timDiaChiCell(wsCurrent, 1, "Vat", 1, "14");

                        var o_hsDnhay = chung.timDiaChiCell(wsCurrent, 1, "Dnhay", 1, "15"); //hệ số điều chỉnh độ nhầy

                        var o_heSoDoNhay = chung.timDiaChiCell(wsCurrent, 1, "Dnhay", 1, "13");

                        var o_SVDT_chuaHSDN_KHS = Chung.chuCaiTenCot_TheoNoiDungCell(wsCurrent, 1, "12");
                        var o_SVDT_sauHSDN_KHS = Chung.chuCaiTenCot_TheoNoiDungCell(wsCurrent, 1, "13");


                        var o_SVDT_chuaHSDN = Chung.chuCaiTenCot_TheoNoiDungCell(wsCurrent, 1, "14");
                        var o_SVDT_sauHSDN = Chung.chuCaiTenCot_TheoNoiDungCell(wsCurrent, 1, "15");

                        if (dong - 1 >= dongDauKhoi && dong - 1 <= dongCuoiKhoi)
                        {
                            // Điều chỉnh cho SVDT Xây dựng (xd)
                            wsCurrent.Range[o_SVDT_chuaHSDN + (dong - 1), Type.Missing].set_Value(Type.Missing, "=F" + (dong - 1) + "*PRODUCT(G" + (dong - 1) + ":J" + (dong - 1) + ")");

                            wsCurrent.Range[o_SVDT_sauHSDN_KHS + (dong - 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN_KHS + (dong - 1) + "*" + o_vat);

                            wsCurrent.Range[o_SVDT_chuaHSDN_KHS + (dong - 1), Type.Missing].set_Value(Type.Missing, "=" + o_SVDT_chuaHSDN + (dong - 1) + "/(1+" + o_vat + ")");

                            //Ghi viết tắt tóm lược phương pháp tính
                            wsCurrent.Range[o_SVDT_sauHSDN + (dong - 1), Type.Missing].Formula = "=\"[13]=[5]*...*[9]\"";

                            if (dong - 1 == dongCuoiKhoi)
                            {
                                wsCurrent.Rows[dong].Insert(Excel.XlInsertShiftDirection.xlShiftDown, Excel.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                                rCell.get_Offset(-2, 1).set_Value(Type.Missing, dataGridViewRow.Cells[2].Value);
                                rCell.get_Offset(-2, 2).set_Value(Type.Missing, dataGridViewRow.Cells[3].Value);
                                rCell.get_Offset(-2, 2).Rows.AutoFit();
                                rCell.get_Offset(-2, 3).Value2 = dataGridViewRow.Cells[4].Value;
                                // Uses Cells[5], the suatVDT column, where the first sheet uses
                                // Cells[6]. No linked line in another region is written for this
                                // sheet.
                                rCell.get_Offset(-2, 5).set_Value(Type.Missing, "=" + dataGridViewRow.Cells[5].Value?.ToString() + "*" + o_hsDnhay + "/" + o_heSoDoNhay);

                                rCell.get_Offset(-2, 6).set_Value(Type.Missing, "=" + o_kkv);
                                rCell.get_Offset(-2, 7).set_Value(Type.Missing, "=" + o_ktg);
                                rCell.get_Offset(-2, 0).Value2 = "";

                            }
                            else
                            {
                                rCell.get_Offset(-1, 1).set_Value(Type.Missing, dataGridViewRow.Cells[2].Value);
                                rCell.get_Offset(-1, 2).set_Value(Type.Missing, dataGridViewRow.Cells[3].Value);
                                rCell.get_Offset(-1, 2).Rows.AutoFit();
                                rCell.get_Offset(-1, 3).Value2 = dataGridViewRow.Cells[4].Value;
                                rCell.get_Offset(-1, 5).set_Value(Type.Missing, "=" + dataGridViewRow.Cells[5].Value?.ToString() + "*" + o_hsDnhay + "/" + o_heSoDoNhay);

                                rCell.get_Offset(-1, 6).set_Value(Type.Missing, "=" + o_kkv);
                                rCell.get_Offset(-1, 7).set_Value(Type.Missing, "=" + o_ktg);
                                rCell.get_Offset(-1, 0).Value2 = "";
                            }

                            // Only a row inside the block ends the loop. Outside it this sheet
                            // writes nothing, and later checked rows meet the same test because
                            // dong does not change.
                            break;
                        }
                    }
                }
                // This runs for every grid row that did not break out, unchecked rows included. An
                // active cell outside the block, or on another sheet, leaves the cell above it as is.
                if (trongKhoi)
                {
                    rCell.get_Offset(-1, 0).Value2 = "";
                }
            }


            // Xử lý độ rộng cột E đến M ở sheet XD
            Excel.Worksheet wsXD = wb.Sheets[Bien.nameS_XD] as Excel.Worksheet;
            // Both sheets are looked up whether or not they are used below.
            Excel.Worksheet wsXD_ = wb.Sheets[Bien.nameS_XD_] as Excel.Worksheet;

            // C22 of the info sheet picks which sheet has columns E to M refitted; any value other
            // than "1" or "2" refits nothing. An empty cell becomes "" through Convert.ToString,
            // so Trim does not fail.
            string kiemTra = Convert.ToString(wsTT.Range["C22", Type.Missing].Value2).Trim();
            if (kiemTra == "1")
            {
                int dongDauBang = chung.timDongDauNameSheet(Bien.nameS_XD, "C", 2, "Gxd");
                int dongCuoiBang = chung.timDongCuoiNameSheet(Bien.nameS_XD, "C", 2, "Gtc");

                // The range starts six rows above the row found for Gxd. With that row at 15 it
                // begins at E9 and runs down to column M on the row found for Gtc.
                wsXD.Range["E" + (dongDauBang - 6) + ":M" + (dongCuoiBang) + "", Type.Missing].Columns.AutoFit();
            }
            else if (kiemTra == "2")
            {
                int dongDauBang = chung.timDongDauNameSheet(Bien.nameS_XD_, "C", 2, "Gdtxd");
                int dongCuoiBang = chung.timDongCuoiNameSheet(Bien.nameS_XD_, "C", 2, "Gtc");

                wsXD_.Range["E" + (dongDauBang - 6) + ":M" + (dongCuoiBang) + "", Type.Missing].Columns.AutoFit();
            }

            // The form closes whether or not any row was checked or written.
            this.Close();
        }

        /// <summary>
        /// Has the same effect as btn_thoat_Click; the designer wires the two handlers to separate
        /// buttons.
        /// </summary>
        private void btnThoat_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
