/*
 * Lets the user choose which of the two revenue sheets the project uses, then rebuilds those
 * sheets in the active Excel workbook. On load, the two check boxes mirror the code 1, 2 or 3 held
 * in cell D18 of the info sheet. On confirm, the choice is written as the same code to the cell
 * named by Bien.CellLoaiDoanhThu. A switch on D18 then resets, shows or very-hides the revenue
 * sheets and activates one. Resetting a sheet resizes its year columns and rewrites its block
 * formulas. Both steps locate rows and columns by marker text and read the project time spans from
 * cacMocThoiGian.
 */
using System;
using System.Windows.Forms;

namespace CALVEVIK
{
    public partial class frm_chonDoanhThu : Form
    {
        /// <summary>
        /// Shared helper instance that every method here uses for screen toggling, time spans and
        /// marker lookups; static helpers such as ghiLoi and chuCaiTenCotExcel are called on the
        /// Chung type instead.
        /// </summary>
        Chung truyvan = new Chung();

        public frm_chonDoanhThu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning true lets the form appear without taking focus from the Excel window behind
        /// it.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Starts from the styles Windows Forms would use and ORs in one extra extended-style bit,
        /// so every base style is kept.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParamsVar = base.CreateParams;
                createParamsVar.ExStyle |= 0x08000000;
                return createParamsVar;
            }
        }

        /// <summary>
        /// Restores the previous choice from D18 so reopening the form shows what was last
        /// confirmed.
        /// </summary>
        private void frm_chonDoanhThu_Load(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                // Only the info sheet is read in this handler. A number in D18 outside 1 to 3
                // matches no branch below and leaves both boxes unchecked, as the designer created
                // them.
                Microsoft.Office.Interop.Excel.Worksheet sheet_thongTin = workbook.Sheets[Bien.nameS_thongTin] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet sheet_DoanhThu_1 = workbook.Sheets[Bien.nameS_DoanhThu1];
                Microsoft.Office.Interop.Excel.Worksheet sheet_DoanhThu_2 = workbook.Sheets[Bien.nameS_DoanhThu2];

                // để tìm nameS_DoanhThu1 hay nameS_DoanhThu2 (nếu đã tạo 2 doanh thu), nếu chưa tạo thì là nameS_DoanhThu1
                if (sheet_thongTin.Range["D18", Type.Missing].Value == 1)
                {
                    cb_Loai1.Checked = true;
                    cb_loai2.Checked = false;
                }
                else if (sheet_thongTin.Range["D18", Type.Missing].Value == 2)
                {
                    cb_Loai1.Checked = false;
                    cb_loai2.Checked = true;
                }
                else if (sheet_thongTin.Range["D18", Type.Missing].Value == 3)
                {
                    cb_Loai1.Checked = true;
                    cb_loai2.Checked = true;
                }
            }
            catch (Exception loi)
            {
                // The log label is "CALVEVIK" followed by today's short date in the current
                // culture's format.
                Chung.ghiLoi(loi, "CALVEVIK" + System.DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình xử lý. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Order: screen off, read time spans, store the selection code, stop if nothing is chosen,
        /// reset and show the chosen sheets, restore Excel, then close. The finally block turns the
        /// screen back on on every path.
        /// </summary>
        private void btn_dongY_Click(object sender, EventArgs e)
        {
            try
            {
                // Paired with onScr(true) in the finally block, so the early return and any
                // exception still run it.
                truyvan.offScr();
                Microsoft.Office.Interop.Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
                Microsoft.Office.Interop.Excel.Worksheet sheet_thongTin = workbook.Sheets[Bien.nameS_thongTin] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet sheet_DoanhThu1 = workbook.Sheets[Bien.nameS_DoanhThu1] as Microsoft.Office.Interop.Excel.Worksheet;
                Microsoft.Office.Interop.Excel.Worksheet sheet_DoanhThu2 = workbook.Sheets[Bien.nameS_DoanhThu2] as Microsoft.Office.Interop.Excel.Worksheet;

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

                truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn
                    , ref namCB, ref quyChuanBi, ref thangChuanBi
                    , ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian
                    );

                // Maps the check boxes to a code: Loai 1 alone gives 1, Loai 2 alone gives 2, both
                // give 3.
                if (cb_Loai1.Checked && !cb_loai2.Checked)
                {
                    //doanh thu nameS_DoanhThu1
                    sheet_thongTin.Range[Bien.CellLoaiDoanhThu, Type.Missing].Value = 1;
                }
                else if (!cb_Loai1.Checked && cb_loai2.Checked)
                {
                    //doanh thu nameS_DoanhThu2
                    sheet_thongTin.Range[Bien.CellLoaiDoanhThu, Type.Missing].Value = 2;
                }
                else if (cb_Loai1.Checked && cb_loai2.Checked)
                {
                    //doanh thu nameS_DoanhThu1 và nameS_DoanhThu2
                    sheet_thongTin.Range[Bien.CellLoaiDoanhThu, Type.Missing].Value = 3;
                }

                // When neither box is checked, none of the branches above writes anything. The
                // stored code keeps its old value and no sheet is touched.
                if (!cb_Loai1.Checked && !cb_loai2.Checked)
                {
                    MessageBox.Show("Bạn cần chọn loại sản phẩm của dự án trước khi tính doanh thu!", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The switch reads D18, the cell the Load handler reads, and converts it with
                // Convert.ToInt32. A value outside 1 to 3 matches no case, so nothing is reset and
                // the form still closes below.
                switch (Convert.ToInt32(sheet_thongTin.Range["D18", Type.Missing].Value))
                {
                    // chuyen den sheet
                    case 1:
                        // Only the very-hidden state is switched to visible here; a sheet in the
                        // plain hidden state stays as it is.
                        resetDoanhThu1(sheet_DoanhThu1);
                        if (sheet_DoanhThu1.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden)
                        {
                            sheet_DoanhThu1.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        }

                        // The unused revenue sheet is set very hidden, which cannot be undone from
                        // Excel's own Unhide command.
                        if (sheet_DoanhThu2.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            sheet_DoanhThu2.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;
                        }
                        sheet_DoanhThu1.Activate();
                        break;

                    // chuyen den sheet
                    case 2:
                        // resetDoanhThu1 works on whichever sheet it is given;
                        // resetCongThucDoanhThu picks the formulas by the sheet's name.
                        resetDoanhThu1(sheet_DoanhThu2);
                        if (sheet_DoanhThu2.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden)
                        {
                            sheet_DoanhThu2.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        }

                        if (sheet_DoanhThu1.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            sheet_DoanhThu1.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;
                        }

                        sheet_DoanhThu2.Activate();

                        break;
                    // Both sheets are reset and made visible, and neither is hidden.
                    case 3:
                        resetDoanhThu1(sheet_DoanhThu1);
                        resetDoanhThu1(sheet_DoanhThu2);
                        if (sheet_DoanhThu1.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden)
                        {
                            sheet_DoanhThu1.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        }

                        if (sheet_DoanhThu2.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden)
                        {
                            sheet_DoanhThu2.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        }

                        // With both sheets shown, the second one ends up active.
                        sheet_DoanhThu2.Activate();
                        break;
                }

                //Gọi ra hàm để hiện lại excel sau khi tắt.
                truyvan.HienExcelKhiDongWinform();
                // Closing happens only on success; on an error the form stays open so the user can
                // retry.
                Close();
            }
            catch (Exception loi)
            {
                Chung.ghiLoi(loi, "CALVEVIK" + System.DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Thiết lập các bảng doanh thu. Bạn có thể thực hiện lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after Close and after the early return alike.
                truyvan.onScr(true);
            }
        }

        /// <summary>
        /// Rows and columns are found from the marker texts "Bdt", "Cdau" and "Ccuoi" rather than
        /// fixed addresses. The year columns are adjusted to tongThoiGian, and then the formulas
        /// are rewritten.
        /// </summary>
        private void resetDoanhThu1(Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            Microsoft.Office.Interop.Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
            Microsoft.Office.Interop.Excel.Worksheet sheet_thongTin = workbook.Sheets[Bien.nameS_thongTin] as Microsoft.Office.Interop.Excel.Worksheet;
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

            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn
                , ref namCB, ref quyChuanBi, ref thangChuanBi
                , ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian
                );

            // dong_bdt here is one row below the Bdt marker row, while resetCongThucDoanhThu uses
            // the marker row itself.
            int dong_bdt = truyvan.timDong_TheoNoiDungCot(ws, 1, "Bdt") + 1;
            int cot_Cdau = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau") + 1;
            // Unlike cot_Cdau, no 1 is added: cot_Ccuoi is the Ccuoi marker column itself, found
            // before any column is added or removed.
            int cot_Ccuoi = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Ccuoi");
            // This is the last year column. Example: a Cdau marker in column 10 and tongThoiGian =
            // 5 give cot_Cdau = 11 and cot_Cendt = 15.
            int cot_Cendt = cot_Cdau + tongThoiGian - 1;
            // The column count changes first, so the range from cot_Cdau to cot_Cendt drawn next
            // covers the resized set of year columns.
            truyvan.themXoaSoLuongCot(ws, tongThoiGian, cot_Cdau, cot_Ccuoi);
            truyvan.keBangNamDuAnNgang(ws, dong_bdt, cot_Cdau, cot_Cendt);

            // Formulas are written last, after the column count has changed, because they address
            // exactly tongThoiGian columns from cot_Cdau.
            resetCongThucDoanhThu(ws);
        }

        /// <summary>
        /// Writes formulas across tongThoiGian year columns from cot_Cdau. Every sheet gets the
        /// three VAT rows, and only the two named revenue sheets get their own detail rows.
        /// tongThoiGian must be at least 1 for the ranges below to match their arrays.
        /// </summary>
        public void resetCongThucDoanhThu(Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            Microsoft.Office.Interop.Excel.Workbook workbook = Globals.ThisAddIn.Application.ActiveWorkbook;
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

            truyvan.cacMocThoiGian(ref namLapDuAn, ref quyLapDuAn, ref thangLapDuAn
                , ref namCB, ref quyChuanBi, ref thangChuanBi
                , ref timeFS_DenCB, ref timeCB, ref timeXD, ref tongThoiGian
                );

            // tính giá trị mặc định của dòng và cột

            int cot_Cdau = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Cdau") + 1;
            // The markers are searched again here instead of being passed in, so the positions
            // reflect the sheet after any column changes.
            int cot_vat = truyvan.timCotTheoNoiDungNameSheet(ws.Name, 1, "Vat");
            // This is the Bdt marker row itself; the VAT and detail formulas below reference cells
            // on this row.
            int dong_bdt = truyvan.timDong_TheoNoiDungCot(ws, 1, "Bdt");
            int dong_Dvat = truyvan.timDong_TheoNoiDungCot(ws, 1, "D-vat");
            int dong_Dtct = truyvan.timDong_TheoNoiDungCot(ws, 1, "Dtct");

            // The block spans three rows starting at the D-vat marker row, across every year
            // column. Example: D-vat on row 20, cot_Cdau as K and tongThoiGian = 3 give K20:M22.
            Microsoft.Office.Interop.Excel.Range cellcc = ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dvat).ToString()
                , (Chung.chuCaiTenCotExcel(cot_Cdau + tongThoiGian - 1)) + (dong_Dvat + 2).ToString()
                ];

            // The array must have the same shape as the range, 3 rows by tongThoiGian columns,
            // because one Formula assignment fills the whole block in a single interop call.
            object[,] ccArray = new object[3, tongThoiGian];

            // Each pass fills one year column of the three-row VAT block, using that column's
            // letter for index i.
            for (int i = 0; i < tongThoiGian; i++)
            {
                // Sums this year column over the rows between the Dtct and D-vat markers, counting
                // only rows whose column C is above zero. Example: Dtct on row 10, D-vat on row
                // 20, column K gives =SUMIF(C11:C19,">0",K11:K19).
                ccArray[0, i] = "=SUMIF(C" + (dong_Dtct + 1) + ":C" + (dong_Dvat - 1) + ",\">0\","
                    + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dtct + 1).ToString()
                    + ":"
                    + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dvat - 1).ToString()
                    + ")"
                    ;
                // Multiplies the sum just above by the cell on the Bdt row in the Vat marker
                // column, giving for example =K20*F5.
                ccArray[1, i] = "="
                    + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dvat).ToString()
                    + "*"
                    + (Chung.chuCaiTenCotExcel(cot_vat)) + (dong_bdt).ToString()
                    ;
                // Adds the first two rows of the block, for example =K20+K21.
                ccArray[2, i] = "="
                + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dvat).ToString()
                + "+"
                + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dvat + 1).ToString()                
                ;
            }
            cellcc.Formula = ccArray;
            //end

            if (ws.Name == Bien.nameS_DoanhThu1)
            {
                // This single cell sits two columns left of the first year column, on the first
                // detail row, and holds G times H times the $C cell on the Bdt row.
                ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau - 2)) + (dong_Dtct + 1).ToString(), Type.Missing].Formula = "="
                    + "G" + (dong_Dtct + 1).ToString()
                    + "*"
                    + "H" + (dong_Dtct + 1).ToString()
                    + "*"
                    + "$C$" + (dong_bdt).ToString()
                    ;
                // Four detail rows, from one to four below the Dtct marker, across every year
                // column.
                Microsoft.Office.Interop.Excel.Range cell = ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 1).ToString()
                    , (Chung.chuCaiTenCotExcel(cot_Cdau + tongThoiGian - 1)) + (dong_Dtct + 4).ToString()
                    ];

                object[,] cArray = new object[4, tongThoiGian];

                for (int i = 0; i < tongThoiGian; i++)
                {
                    // The first timeFS_DenCB + timeCB + timeXD year columns are cleared, and formulas start
                    // after them. Example: 2 + 1 + 1 leaves indexes 0 to 3 blank and starts at
                    // index 4.
                    if (i < timeFS_DenCB + timeCB + timeXD)
                    {
                        // Writing empty strings clears these cells, so no formula is left over
                        // from an earlier, longer layout.
                        cArray[0, i] = "";
                        cArray[1, i] = "";
                        cArray[2, i] = "";
                        cArray[3, i] = "";
                    }
                    else
                    {
                        // The first detail row is the product of the third and fourth detail rows
                        // in the same column.
                        cArray[0, i] = "=" + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dtct + 3).ToString()
                            + "*" + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dtct + 4).ToString()
                            ;
                        // Carries the previous column's second-row value forward. If the blank
                        // span is 0, index 0 refers to column cot_Cdau - 1, the Cdau marker
                        // column.
                        cArray[1, i] = "=" + Chung.chuCaiTenCotExcel(cot_Cdau + i - 1) + (dong_Dtct + 2).ToString();
                        // Scales this column's second-row value by the fixed $G cell on the first
                        // detail row.
                        cArray[2, i] = "=$G" + (dong_Dtct + 1).ToString() + "*" + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dtct + 2).ToString();

                        // Compounds $H times the Bdt-row $C value by (1 + $J) raised to the
                        // difference between this column's and the first year column's values on
                        // the row above the Dtct marker. Example: Dtct on row 10, Bdt on row 5,
                        // column M and cot_Cdau as K give =$H11*$C$5*(1+$J11)^(M$9-$K$9).
                        cArray[3, i] = "=" + string.Format("$H{0}*$C${1}*(1+$J{2})^", dong_Dtct + 1, dong_bdt, dong_Dtct + 1)
                            + string.Format(@"({0}${1}-${2}${3})", Chung.chuCaiTenCotExcel(cot_Cdau + i), dong_Dtct - 1, Chung.chuCaiTenCotExcel(cot_Cdau), dong_Dtct - 1);
                    }
                }
                cell.Formula = cArray;
            }
            else if (ws.Name == Bien.nameS_DoanhThu2)
            {
                // The cells two columns left of the year range hold a G*H*C product and three row
                // totals. Each SUM spans exactly tongThoiGian year columns, so it follows the
                // resized layout.
                ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau - 2)) + (dong_Dtct + 1).ToString(), Type.Missing].Formula = "="
                    + "G" + (dong_Dtct + 1).ToString()
                    + "*"
                    + "H" + (dong_Dtct + 1).ToString()
                    + "*"
                    + "$C$" + (dong_bdt).ToString()
                    ;
                ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau - 2)) + (dong_Dtct + 2).ToString(), Type.Missing].Formula = "=sum("
                    + (Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 2).ToString()
                    + ":"
                    + (Chung.chuCaiTenCotExcel(cot_Cdau + tongThoiGian - 1)) + (dong_Dtct + 2).ToString()
                    + ")"
                    ;

                ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau - 2)) + (dong_Dtct + 3).ToString(), Type.Missing].Formula = "=sum("
                    + (Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 3).ToString()
                    + ":"
                    + (Chung.chuCaiTenCotExcel(cot_Cdau + tongThoiGian - 1)) + (dong_Dtct + 3).ToString()
                    + ")"
                    ;

                ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau - 2)) + (dong_Dtct + 4).ToString(), Type.Missing].Formula = "=sum("
                    + (Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 4).ToString()
                    + ":"
                    + (Chung.chuCaiTenCotExcel(cot_Cdau + tongThoiGian - 1)) + (dong_Dtct + 4).ToString()
                    + ")"
                    ;


                // Both one-row ranges are filled from arrays of matching shape, 1 by tongThoiGian,
                // in one Formula assignment each.
                Microsoft.Office.Interop.Excel.Range cellcc2 = ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 1).ToString()
                    , (Chung.chuCaiTenCotExcel(cot_Cdau + tongThoiGian - 1)) + (dong_Dtct + 1).ToString()
                    ];

                object[,] ccArray2 = new object[1, tongThoiGian];

                Microsoft.Office.Interop.Excel.Range cellc = ws.Range[(Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 3).ToString()
                    , (Chung.chuCaiTenCotExcel(cot_Cdau + tongThoiGian - 1)) + (dong_Dtct + 3).ToString()
                    ];

                object[,] cArray = new object[1, tongThoiGian];

                for (int i = 0; i < tongThoiGian; i++)
                {
                    // The first year column has no earlier columns to sum, so it takes the product
                    // of the third and fourth detail rows directly.
                    if (i == 0)
                    {
                        ccArray2[0, i] = "=" + Chung.chuCaiTenCotExcel(cot_Cdau)
                            + (dong_Dtct + 3).ToString()
                            + "*"
                            + Chung.chuCaiTenCotExcel(cot_Cdau) + (dong_Dtct + 4).ToString()
                            ;
                    }
                    else
                    {
                        // If the running total of the fourth detail row up to the previous column
                        // is under 100%, the cumulative third-row sum times this column's rate is
                        // added to this column's third row times that running total. Otherwise
                        // this column's third-row value is taken at 100%. Example: Dtct on row 10,
                        // cot_Cdau as K and i = 2 give
                        // =IF(SUM($K14:L14)<100%,SUM($K13:M13)*M14+M13*SUM($K14:L14),M13*100%).
                        ccArray2[0, i] = "=IF(SUM($"
                            + (Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 4).ToString()
                            + ":"
                            + (Chung.chuCaiTenCotExcel(cot_Cdau + i - 1)) + (dong_Dtct + 4).ToString()
                            + ")" + "<100%,"

                            + "SUM($"
                            + (Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 3).ToString()
                            + ":"
                            + (Chung.chuCaiTenCotExcel(cot_Cdau + i)) + (dong_Dtct + 3).ToString()
                            + ")"
                            + "*"
                            + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dtct + 4).ToString()
                            + "+"
                            + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dtct + 3).ToString()
                            + "*"
                            + "SUM($"
                            + (Chung.chuCaiTenCotExcel(cot_Cdau)) + (dong_Dtct + 4).ToString()
                            + ":"
                            + (Chung.chuCaiTenCotExcel(cot_Cdau + i - 1)) + (dong_Dtct + 4).ToString()
                            + ")"

                            + "," + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dtct + 3).ToString()

                            + "*100%)"
                            ;
                    }
                    cArray[0, i] = "=" + string.Format("$I{0}*", (dong_Dtct + 1))
                        + Chung.chuCaiTenCotExcel(cot_Cdau + i) + (dong_Dtct + 2).ToString()
                        ;
                }
                cellcc2.Formula = ccArray2;
                cellc.Formula = cArray;
            }
            //end
        }
        /// <summary>
        /// Closes without writing to the workbook and without toggling the screen.
        /// </summary>
        private void btn_Thoat_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
