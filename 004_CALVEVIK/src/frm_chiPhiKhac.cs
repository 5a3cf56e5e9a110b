/*
 * Lets the user look up cost items from a local SQLite table, read the detailed guidance for one
 * item, and write a ticked item into the active Excel sheet as a row of values and formulas. On
 * load and on search, the item grid is filled through the shared truyvan helper. Clicking a row
 * fetches that item's guidance into the lower grid. Đồng Ý reads the active cell, finds marker
 * rows on the TMDT sheet, writes the item into the row just above the active cell, renumbers,
 * sizes that row and closes the form. The form is shown without being activated.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    public partial class frm_chiPhiKhac : Form
    {
        #region Creating Form Builder
        /// <summary>
        /// Initialize Form and variable
        /// </summary>
        /// 
        Chung truyvan = new Chung();
        public frm_chiPhiKhac()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning true shows the form without activating it, so the window that was active
        /// before keeps focus.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
        /// <summary>
        /// Adds the no-activate extended style, so clicks on the form also leave activation where
        /// it was, in line with ShowWithoutActivation.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x08000000;  // Turn on WS_EX_NOACTIVATE
                return createParams;
            }
        }

        /// <summary>
        /// Fills the cost grid when the form opens. Any exception from the queries is logged and
        /// reported in a message box, and the form stays open with whatever the grid holds.
        /// </summary>
        private void frm_chiPhiKhac_Load(object sender, EventArgs e)
        {
            // The search box is seeded from ThisAddIn.ma, and its text decides which load path
            // runs below.
            this.txt_timKiem.Text = ThisAddIn.ma;
            try
            {
                // Only text of exactly one space takes the partial-load branch, whose table is
                // bound straight to the grid. Any other text, the empty string included, loads the
                // whole table and hands it with the text to the search helper, which fills the
                // grid.
                if (txt_timKiem.Text == " ")
                {
                    DataTable db = new DataTable();
                    truyvan.selectMotPhanDbSQLite_TVDT("DatabaseQLDA_TV_K", Bien.nameTb_K, db);
                    dgv_chiPhiKhac.DataSource = db;
                }
                else
                {
                    DataTable db = new DataTable();
                    string input = txt_timKiem.Text;
                    truyvan.selectDbSQLite("DatabaseQLDA_TV_K", Bien.nameTb_K, db);
                    truyvan.timKiemChiPhiTVDT(db, input, dgv_chiPhiKhac);
                }
            }
            catch (Exception ex)
            {
                // The log tag joins the program name with today's short date, and the message
                // tells the user which folder holds the error log.
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá load bảng chi phí khác. Hãy thử lại hoặc liên hệ dalvevel.com và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }


        }
        #endregion

        /// <summary>
        /// Tìm kiếm thông tin chiếu hướng dẫn và DataGridView: Chi phí
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        #region DataGridView: Chi phí

        private void btn_timKiem_Click(object sender, EventArgs e)
        {
            // Each click reloads the whole table and filters it by the current search text. This
            // is the same path the load handler takes for any text other than a single space.
            DataTable db = new DataTable();
            String input = txt_timKiem.Text;
            truyvan.selectDbSQLite("DatabaseQLDA_TV_K", Bien.nameTb_K, db);
            truyvan.timKiemChiPhiTVDT(db, input, dgv_chiPhiKhac);
        }

        /// <summary>
        /// Writes the first ticked item into the row above the active cell, called the target row
        /// below, and then closes the form.
        /// </summary>
        private void btn_dongY_Click(object sender, EventArgs e)
        {
            // tt receives the number parsed from the item's last written column, and that number
            // selects the formula case.
            int tt;
            try
            {
                foreach (DataGridViewRow row in dgv_chiPhiKhac.Rows)
                {
                    // Workbook, sheet and active cell are read again on each pass through the grid
                    // rows.
                    Microsoft.Office.Interop.Excel.Workbook excelWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                    Microsoft.Office.Interop.Excel.Worksheet excelSheet = Globals.ThisAddIn.Application.ActiveSheet;
                    Microsoft.Office.Interop.Excel.Worksheet wsNoiSuy = excelWorkbook.Sheets[Bien.nameS_noiSuy] as Microsoft.Office.Interop.Excel.Worksheet;
                    Microsoft.Office.Interop.Excel.Range activeCell = Globals.ThisAddIn.Application.ActiveCell;
                    // row1 is the active cell's row. Every write goes to row1 - 1, and the
                    // formulas name that row by its number.
                    int row1 = activeCell.Row;

                    // Row positions are looked up on the TMDT sheet by the labels Gk, Gdp, Gxd,
                    // Gtb and Vtm. Numbering starts at rowdTMDT, and rowcTMDT marks the block's
                    // end.
                    int rowdTMDT = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gk");
                    int rowcTMDT = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gdp");
                    int rowdGxd = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gxd");
                    int rowdGtbpm = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gtb");
                    int rowdVtm = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Vtm");

                    // If the typed row is the block's last free row, a blank row is pushed in
                    // below the numbered row under it, so the block grows while the typed row and
                    // activeCell stay where they are.
                    if (row1 == rowcTMDT - 1)
                    {
                        excelSheet.Rows[rowcTMDT, Type.Missing].Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                        // Vtm lies below the inserted row.
                        rowdVtm = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Vtm");
                    }
                    // The first ticked row ends the loop at the break below, so at most one item
                    // is written per click; the renumbering and row sizing follow it. A row
                    // ticked and then unticked is passed over like one never ticked.
                    if (row.Cells[0].Value != null && Convert.ToBoolean(row.Cells[0].Value) == true)
                    {
                        if (Convert.ToBoolean(row.Cells[0].Value) == true)
                        {
                            // Rows in the first two positions get a literal 1 or 2. Later rows up
                            // to rowcTMDT + 1 get a formula one above the highest number so far.
                            // Example: rowdTMDT = 10 and row1 = 14 write =max(B10:B12)+1 into row
                            // 13. Outside these ranges the number cell keeps its old value.
                            if (row1 == rowdTMDT + 1)
                            {
                                activeCell.get_Offset(-1, 0).set_Value(Type.Missing, 1);
                            }
                            else if (row1 == rowdTMDT + 2)
                            {
                                activeCell.get_Offset(-1, 0).set_Value(Type.Missing, 2);
                            }
                            else if (row1 > rowdTMDT + 2 && row1 <= rowcTMDT + 1)
                            {
                                activeCell.get_Offset(-1, 0).set_Value(Type.Missing, "=max(B" + rowdTMDT + ":B" + (row1 - 2) + ")+1");
                            }

                            // The column letters in the formulas match the offsets when the active
                            // cell is in column B: offset 1 is C, 2 is D, 3 is E, 4 is F, 5 is G,
                            // 7 is I, 8 is J, 9 is K, 10 is L and 11 is M.
                            activeCell.get_Offset(-1, 1).ClearContents();
                            activeCell.get_Offset(-1, 1).set_Value(Type.Missing, row.Cells[1].Value);

                            activeCell.get_Offset(-1, 2).ClearContents();
                            // The code joins column D of the row above rowdTMDT with this row's
                            // number. With rowdTMDT = 10 and row1 = 14 the formula is =D9&B13.
                            activeCell.get_Offset(-1, 2).Formula = "=D" + (rowdTMDT - 1) + "&B" + (row1 - 1);

                            activeCell.get_Offset(-1, 3).ClearContents();
                            // The leading apostrophe stores the method as text even when it starts
                            // with '='. A non-blank method gets K*Kđc appended, so a value of
                            // =(Gxd) * is shown as =(Gxd) *K*Kđc, which is the text the checks
                            // further down compare against.
                            if (string.IsNullOrWhiteSpace(Convert.ToString(row.Cells[2].Value)) == true)
                            {
                                activeCell.get_Offset(-1, 3).set_Value(Type.Missing, "'" + row.Cells[2].Value);
                            }
                            else
                            {
                                activeCell.get_Offset(-1, 3).set_Value(Type.Missing, "'" + row.Cells[2].Value + "K*Kđc");
                            }
                            activeCell.get_Offset(-1, 9).set_Value(Type.Missing, "=I" + (row1 - 1) + "+J" + (row1 - 1) + "");
                            activeCell.get_Offset(-1, 10).ClearContents();
                            // L first gets the document column, and M gets the grid's last column
                            // with thousands separators. The switch below overwrites L only for
                            // numbers 1 to 8.
                            activeCell.get_Offset(-1, 10).set_Value(Type.Missing, row.Cells[3].Value);
                            activeCell.get_Offset(-1, 11).ClearContents();
                            activeCell.get_Offset(-1, 11).set_Value(Type.Missing, row.Cells[4].Value);
                            activeCell.get_Offset(-1, 11).NumberFormat= "#,##0";
                            // Addresses of the cells labelled Lct, Cct and Vat on the active sheet
                            // supply the VLOOKUP keys and the multiplier used for J.
                            string diaChi_Lct = truyvan.timDiaChiCell(excelSheet, 1, "Lct", 1, "5");
                            string diaChi_Cct = truyvan.timDiaChiCell(excelSheet, 1, "Cct", 1, "9");
                            string diaChi_Vat = truyvan.timDiaChiCell(excelSheet, 1, "Vat", 1, "5");
                            if (Int32.TryParse(Convert.ToString(activeCell.get_Offset(-1, 11).Value), out tt))
                            {
                                switch (tt)
                                {
                                    case 1:
                                        // Cases 1, 7 and 8 link G to the first data row, column 2,
                                        // of the table on the wsNoiSuy sheet, divided by 100. Column 5
                                        // is copied into L as a fixed value, not a formula.
                                        Excel.ListObject lo = wsNoiSuy.ListObjects["K.1"];
                                        string diaChiFrom = lo.DataBodyRange.Cells[1, 2].Address;
                                        activeCell.get_Offset(-1, 5).Formula = "='" + wsNoiSuy.Name + "'!" + diaChiFrom + "/ 100";
                                        activeCell.get_Offset(-1, 10).Value = lo.DataBodyRange.Cells[1, 5].Value;
                                        activeCell.get_Offset(-1, 7).set_Value(Type.Missing, "=if(product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")>150,150,if(product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")<0.5,0.5,product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")))");
                                        activeCell.get_Offset(-1, 8).set_Value(Type.Missing, 0);
                                        break;
                                    case 2:
                                        activeCell.get_Offset(-1, 5).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Cct + ",K.2,2,FALSE)/100");
                                        activeCell.get_Offset(-1, 10).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Cct + ",K.2,5,FALSE)/100");
                                        activeCell.get_Offset(-1, 7).set_Value(Type.Missing, "=if(product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")>150,150,if(product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")<0.5,0.5,product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")))");
                                        activeCell.get_Offset(-1, 8).set_Value(Type.Missing, 0);
                                        break;
                                    case 3:
                                        activeCell.get_Offset(-1, 5).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Lct + ",K.3,2,FALSE)/100");
                                        activeCell.get_Offset(-1, 10).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Lct + ",K.3,5,FALSE)/100");
                                        activeCell.get_Offset(-1, 7).set_Value(Type.Missing, "=if(product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")>150,150,if(product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")<0.5,0.5,product(F" + (row1 - 1) + ":H" + (row1 - 1) + ")))");
                                        activeCell.get_Offset(-1, 8).set_Value(Type.Missing, 0);
                                        break;
                                    case 4:
                                        activeCell.get_Offset(-1, 5).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Lct + ",K.4,2,FALSE)/100");
                                        activeCell.get_Offset(-1, 10).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Lct + ",K.4,5,FALSE)/100");
                                        activeCell.get_Offset(-1, 7).set_Value(Type.Missing, "=if(product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")>150,150,if(product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")<0.5,0.5,product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")))");
                                        activeCell.get_Offset(-1, 8).set_Value(Type.Missing, 0);
                                        break;
                                    case 5:
                                        activeCell.get_Offset(-1, 5).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Lct + ",K.5,2,FALSE)/100");
                                        activeCell.get_Offset(-1, 10).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Lct + ",K.5,5,FALSE)/100");
                                        activeCell.get_Offset(-1, 7).set_Value(Type.Missing, "=if(product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")>150,150,if(product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")<0.5,0.5,product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")))");
                                        activeCell.get_Offset(-1, 8).set_Value(Type.Missing, 0);
                                        break;
                                    case 6:
                                        activeCell.get_Offset(-1, 5).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Lct + ",K.6,2,FALSE)/100");
                                        activeCell.get_Offset(-1, 10).set_Value(Type.Missing, "=VLOOKUP(" + diaChi_Lct + ",K.6,5,FALSE)/100");
                                        activeCell.get_Offset(-1, 7).set_Value(Type.Missing, "=if(product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")>150,150,if(product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")<0.5,0.5,product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")))");
                                        activeCell.get_Offset(-1, 8).set_Value(Type.Missing, 0);
                                        break;
                                    case 7:
                                        Excel.ListObject lo7 = wsNoiSuy.ListObjects["K.7"];
                                        string diaChiFrom7 = lo7.DataBodyRange.Cells[1, 2].Address;
                                        activeCell.get_Offset(-1, 5).Formula = "='" + wsNoiSuy.Name + "'!" + diaChiFrom7 + "/ 100";
                                        activeCell.get_Offset(-1, 10).set_Value(Type.Missing, lo7.DataBodyRange.Cells[1, 5].Value);
                                        activeCell.get_Offset(-1, 7).set_Value(Type.Missing, "=product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")");
                                        activeCell.get_Offset(-1, 8).set_Value(Type.Missing, "=I" + (row1 - 1) + "*" + diaChi_Vat + "");
                                        break;
                                    case 8:
                                        Excel.ListObject lo8 = wsNoiSuy.ListObjects["K.8"];
                                        string diaChiFrom8 = lo8.DataBodyRange.Cells[1, 2].Address;
                                        activeCell.get_Offset(-1, 5).Formula = "='" + wsNoiSuy.Name + "'!" + diaChiFrom8 + "/ 100";
                                        activeCell.get_Offset(-1, 10).Value = lo8.DataBodyRange.Cells[1, 5].Value;
                                        activeCell.get_Offset(-1, 7).set_Value(Type.Missing, "=product(f" + (row1 - 1) + ":H" + (row1 - 1) + ")");
                                        activeCell.get_Offset(-1, 8).set_Value(Type.Missing, "=I" + (row1 - 1) + "*" + diaChi_Vat + "");
                                        break;
                                }
                            }
                            if (activeCell.get_Offset(-1, 3).Text == "=(Gxd) *K*Kđc")
                            {
                                activeCell.get_Offset(-1, 4).set_Value(Type.Missing, "=I" + (rowdGxd - 1));
                            }
                            if (activeCell.get_Offset(-1, 3).Text == "=(Gtb) *K*Kđc")
                            {
                                activeCell.get_Offset(-1, 4).set_Value(Type.Missing, "=I" + (rowdGtbpm - 1));
                            }
                            if (activeCell.get_Offset(-1, 3).Text == "=(Gxd+Gtb) *K*Kđc")
                            {
                                activeCell.get_Offset(-1, 4).set_Value(Type.Missing, "=I" + (rowdGxd - 1) + "+I" + (rowdGtbpm - 1));
                            }
                            if (activeCell.get_Offset(-1, 3).Text == "=TMĐT*K*Kđc")
                            {
                                activeCell.get_Offset(-1, 4).set_Value(Type.Missing, "=I" + (rowdVtm - 1));
                            }
                        }

                        // After the write, column B of row rowcTMDT - 1 gets the next number. With
                        // rowdTMDT = 10 and rowcTMDT = 20 it becomes =max(B10:B18)+1 in B19.
                        excelSheet.Range["B" + (rowcTMDT - 1), Type.Missing].Formula = "=max(B" + rowdTMDT + ":B" + (rowcTMDT - 2) + ")+1";
                        // Cells B to L of the target row wrap their text, and the row is fitted to
                        // that text but never made lower than 22 points.
                        Excel.Range rngDong = excelSheet.Range["B" + (row1 - 1) + ":L" + (row1 - 1), Type.Missing];
                        rngDong.WrapText = true;
                        rngDong.EntireRow.AutoFit();
                        if ((double)rngDong.EntireRow.RowHeight < 22)
                        {
                            rngDong.EntireRow.RowHeight = 22;
                        }
                        break;
                    }

                    // This is reached only for rows that are not ticked. It blanks the number cell
                    // above the active cell before moving to the next grid row.
                    activeCell.get_Offset(-1, 0).Value2 = "";
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình tính Chi phí khác của dự án. Thử tính lại hoặc liên hệ dalvevel.com và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The form closes both after a successful write and after a caught error.
            this.Close();
        }
        #endregion

        private void btn_thoat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows guidance for the clicked row. The text in its noiDungChiPhi cell is the lookup key
        /// into the guidance table, and the result is bound to the lower grid. If that cell is
        /// null, the lower grid keeps its current contents.
        /// </summary>
        private void dgv_chiPhiKhac_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataTable db = new DataTable();
            try
            {
                String str = "";
                if (dgv_chiPhiKhac.CurrentRow.Cells["noiDungChiPhi"].Value != null)
                {
                    str = dgv_chiPhiKhac.CurrentRow.Cells["noiDungChiPhi"].Value.ToString();

                    truyvan.selectSQLHuongDanTVDT("DatabaseQLDA_TV_K", Bien.nameTb_K_HD, db, str);
                    dgv_huongDanKhac.DataSource = db;
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình load thông tin hướng dẫn chi tiết. Thử làm lại hoặc liên hệ dalvevel.com và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
