using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace CALVEVIK
{
    /// <summary>
    /// Tra chi phí quản lý dự án và chi phí tư vấn (bảng chiPhiTuVan, hướng dẫn huongDanCPTV của
    /// DatabaseQLDA_TV_K). Mở khi gõ từ khóa vào cột B của sheet TMDT giữa các mốc Gqlda..Gtv hoặc
    /// Gtv..Gk; Đồng Ý ghi khoản chi phí đã chọn vào dòng vừa gõ, như frm_chiPhiKhac làm cho khối
    /// Gk..Gdp.
    /// </summary>
    public partial class frm_traChiPhiTuVan : Form
    {
        Chung truyvan = new Chung();
        public frm_traChiPhiTuVan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Together with the WS_EX_NOACTIVATE style below, this keeps Excel's active window and the
        /// ActiveCell that the OK button reads.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x08000000;  // Turn on WS_EX_NOACTIVATE
                return createParams;
            }
        }

        private void frm_traChiPhiTuVan_Load(object sender, EventArgs e)
        {
            this.txt_timKiem.Text = ThisAddIn.ma;
            try
            {
                // As in frm_chiPhiKhac, a search text of exactly one space loads the partial list.
                if (txt_timKiem.Text == " ")
                {
                    DataTable db = new DataTable();
                    truyvan.selectMotPhanDbSQLite_TVDT(Bien.nameDb_TV_K, Bien.nameTb_TV, db);
                    dgv_chiPhiTuVan.DataSource = db;
                }
                else
                {
                    timKiemChiPhi();
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá load bảng chi phí tư vấn. Hãy thử lại hoặc liên hệ dalvevel.com và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btn_timKiem_Click(object sender, EventArgs e)
        {
            try
            {
                timKiemChiPhi();
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá load bảng chi phí tư vấn. Hãy thử lại hoặc liên hệ dalvevel.com và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void timKiemChiPhi()
        {
            DataTable db = new DataTable();
            if (truyvan.selectDbSQLite(Bien.nameDb_TV_K, Bien.nameTb_TV, db))
            {
                truyvan.timKiemChiPhiTVDT(db, txt_timKiem.Text, dgv_chiPhiTuVan);
            }
        }

        private void dgv_chiPhiTuVan_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataTable db = new DataTable();
            try
            {
                if (dgv_chiPhiTuVan.CurrentRow != null && dgv_chiPhiTuVan.CurrentRow.Cells["noiDungChiPhi"].Value != null)
                {
                    truyvan.selectSQLHuongDanTVDT(Bien.nameDb_TV_K, Bien.nameTb_TV_HD, db, dgv_chiPhiTuVan.CurrentRow.Cells["noiDungChiPhi"].Value.ToString());
                    dgv_huongDanTV.DataSource = db;
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình load thông tin hướng dẫn chi tiết. Thử làm lại hoặc liên hệ dalvevel.com và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Writes the first checked item into the typed row (the row above the active cell), inside
        /// the block that holds it: B number, C content, D code, E method, F base, G rate, I amount
        /// before VAT, J VAT, K total, L document, M TT.
        /// </summary>
        private void btn_dongY_Click(object sender, EventArgs e)
        {
            try
            {
                truyvan.offScr();
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet ws = Globals.ThisAddIn.Application.ActiveSheet;
                int dong = Globals.ThisAddIn.Application.ActiveCell.Row - 1;

                // The same blocks as Application_SheetChange: Gqlda..Gtv, otherwise Gtv..Gk.
                int dau = dongMoc("Gqlda");
                int cuoi = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gtv");
                if (!(dau > 1 && dong >= dau && dong <= cuoi))
                {
                    dau = dongMoc("Gtv");
                    cuoi = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gk");
                }

                foreach (DataGridViewRow row in dgv_chiPhiTuVan.Rows)
                {
                    if (ws.Name != Bien.nameS_TMDT || row.Cells[0].Value == null || Convert.ToBoolean(row.Cells[0].Value) == false)
                    {
                        continue;
                    }
                    // On the block's last row a row is inserted inside the block first, so the
                    // block subtotal range grows and a free row stays below for the next item.
                    if (dong == cuoi)
                    {
                        ws.Rows[dong, Type.Missing].Insert(Excel.XlInsertShiftDirection.xlShiftDown);
                        ws.Range["B" + (dong + 1), Type.Missing].ClearContents();
                    }

                    if (dong == dau)
                    {
                        ws.Range["B" + dong, Type.Missing].Value2 = 1;
                    }
                    else
                    {
                        ws.Range["B" + dong, Type.Missing].Formula = "=max(B" + dau + ":B" + (dong - 1) + ")+1";
                    }
                    ws.Range["C" + dong, Type.Missing].Value2 = row.Cells["noiDungChiPhi"].Value;
                    // The code joins D of the block's marker row with this row's number, e.g. "=D20&B23".
                    ws.Range["D" + dong, Type.Missing].Formula = "=D" + (dau - 1) + "&B" + dong;

                    string cachTinh = Convert.ToString(row.Cells["cachTinh"].Value);
                    ws.Range["E" + dong, Type.Missing].Value2 = "'" + cachTinh + (string.IsNullOrWhiteSpace(cachTinh) ? "" : "K*Kđc");
                    // The base is the subtotal on the marker row of the named cost group.
                    switch (cachTinh)
                    {
                        case "=(Gxd) *":
                            ws.Range["F" + dong, Type.Missing].Formula = "=I" + (dongMoc("Gxd") - 1);
                            break;
                        case "=(Gtb) *":
                            ws.Range["F" + dong, Type.Missing].Formula = "=I" + (dongMoc("Gtb") - 1);
                            break;
                        case "=(Gxd+Gtb) *":
                            ws.Range["F" + dong, Type.Missing].Formula = "=I" + (dongMoc("Gxd") - 1) + "+I" + (dongMoc("Gtb") - 1);
                            break;
                        case "=TMĐT*":
                            ws.Range["F" + dong, Type.Missing].Formula = "=I" + (dongMoc("Vtm") - 1);
                            break;
                    }

                    int tt;
                    if (Int32.TryParse(Convert.ToString(row.Cells["TT"].Value), out tt))
                    {
                        string tyLe = congThucTyLe(ws, wb.Sheets[Bien.nameS_noiSuy] as Excel.Worksheet, tt);
                        if (tyLe != null)
                        {
                            ws.Range["G" + dong, Type.Missing].Formula = tyLe;
                        }
                    }
                    string diaChi_Vat = truyvan.timDiaChiCell(ws, 1, "Vat", 1, "5");
                    ws.Range["I" + dong, Type.Missing].Formula = "=product(F" + dong + ":H" + dong + ")";
                    ws.Range["J" + dong, Type.Missing].Formula = "=I" + dong + "*" + diaChi_Vat;
                    ws.Range["K" + dong, Type.Missing].Formula = "=I" + dong + "+J" + dong;
                    ws.Range["L" + dong, Type.Missing].Value2 = row.Cells["vanBan"].Value;
                    ws.Range["M" + dong, Type.Missing].Value2 = row.Cells["TT"].Value;

                    Excel.Range rngDong = ws.Range["B" + dong + ":L" + dong, Type.Missing];
                    rngDong.WrapText = true;
                    rngDong.EntireRow.AutoFit();
                    if ((double)rngDong.EntireRow.RowHeight < 22)
                    {
                        rngDong.EntireRow.RowHeight = 22;
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình tính Chi phí tư vấn của dự án. Thử tính lại hoặc liên hệ dalvevel.com và gửi file error_log.txt trong thư mục: " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                truyvan.onScr(true);
            }
            this.Close();
        }

        /// <summary>
        /// Row after a marker in column D of TMDT (the first row of its block).
        /// </summary>
        private int dongMoc(string moc)
        {
            return truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, moc);
        }

        /// <summary>
        /// Rate formula of the NoiSuy table that TT names, as frm_chiPhiKhac builds it: TT 1, 7 and
        /// 8 link the first data row of the table K.n, TT 2 looks up Cct in K.2, TT 3 to 6 look up
        /// Lct in K.n. Any other TT gives null and G is left for the user.
        /// </summary>
        private string congThucTyLe(Excel.Worksheet ws, Excel.Worksheet wsNoiSuy, int tt)
        {
            switch (tt)
            {
                case 1:
                case 7:
                case 8:
                    Excel.ListObject lo = wsNoiSuy.ListObjects["K." + tt];
                    string diaChiFrom = lo.DataBodyRange.Cells[1, 2].Address;
                    return "='" + wsNoiSuy.Name + "'!" + diaChiFrom + "/ 100";
                case 2:
                    return "=VLOOKUP(" + truyvan.timDiaChiCell(ws, 1, "Cct", 1, "9") + ",K.2,2,FALSE)/100";
                case 3:
                case 4:
                case 5:
                case 6:
                    return "=VLOOKUP(" + truyvan.timDiaChiCell(ws, 1, "Lct", 1, "5") + ",K." + tt + ",2,FALSE)/100";
            }
            return null;
        }

        private void btn_thoat_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
