/*
 * A dialog that records the project's main work type, grade, work group and fire-safety (PCCC)
 * category on the report sheet. On load it reads the four values from the report sheet into the
 * combo boxes. On confirm it writes them back to the same cells. Each cell is found from the
 * column holding "Giatri1" or "Giatri3" and an offset below the row holding "Bbaocao". Changing
 * the type rebuilds the group list, using a mode flag read from cell C22 of the info sheet.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace CALVEVIK
{
    public partial class frm_chonLoaiCongTrinhChinh : Form
    {
        /// <summary>
        /// Helper instance shared by the load and confirm handlers for the column and row lookups.
        /// </summary>
        Chung truyvan = new Chung();

        public frm_chonLoaiCongTrinhChinh()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The addresses used here must match the ones read in the Load handler, or saved values
        /// will not reappear. For example, if "Bbaocao" is found on row 10, type and grade go to
        /// row 14, group to row 15 and the PCCC category to row 17. Row 16 is left untouched.
        /// </summary>
        private void btn_dongY_Click(object sender, EventArgs e)
        {
            Worksheet Sheet = (Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_BaoCao];
            int col_giaTri1 = truyvan.timCotTheoNoiDungNameSheet(Sheet.Name, 1, "Giatri1");
            int col_giaTri3 = truyvan.timCotTheoNoiDungNameSheet(Sheet.Name, 1, "Giatri3");
            int row_data = truyvan.timDong_TheoNoiDungCot(Sheet, 1, "Bbaocao");
            // The column letter and the row number are joined into an A1-style address.
            // Type.Missing as the second argument makes this a single-cell range.
            Sheet.Range[Chung.chuCaiTenCotExcel(col_giaTri1) + (row_data + 4), Type.Missing].Value2 = cbb_loaiCongTrinh.Text.ToString();
            Sheet.Range[Chung.chuCaiTenCotExcel(col_giaTri1) + (row_data + 5), Type.Missing].Value2 = cbb_nhomCongTrinh.Text.ToString();
            Sheet.Range[Chung.chuCaiTenCotExcel(col_giaTri3) + (row_data + 4), Type.Missing].Value2 = cbb_capCongTrinh.Text.ToString();

            // Text is written even when it matches no list item, so anything typed into the combo
            // box is stored as it stands.
            Sheet.Range[Chung.chuCaiTenCotExcel(col_giaTri1) + (row_data + 7), Type.Missing].Value2 = Cbb_loaiPCCC.Text.ToString();

            // The form closes only after all four writes.
            this.Close();
        }

        /// <summary>
        /// Closes without writing anything, so edits made in the combo boxes are discarded.
        /// </summary>
        private void btn_Huy_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reads the cells' displayed Text rather than Value2, so each combo box shows what the
        /// sheet shows.
        /// </summary>
        private void frm_chonLoaiCongTrinhChinh_Load(object sender, EventArgs e)
        {
            try
            {
                Worksheet Sheet = (Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_BaoCao];
                int col_giaTri1 = truyvan.timCotTheoNoiDungNameSheet(Sheet.Name, 1, "Giatri1");
                int col_giaTri3 = truyvan.timCotTheoNoiDungNameSheet(Sheet.Name, 1, "Giatri3");
                int row_data = truyvan.timDong_TheoNoiDungCot(Sheet, 1, "Bbaocao");
                // The type is assigned first. If the text matches an item, the selection changes
                // and the group list is rebuilt before the group text is set on the line that
                // follows.
                cbb_loaiCongTrinh.Text = Sheet.Range[Chung.chuCaiTenCotExcel(col_giaTri1) + (row_data + 4), Type.Missing].Text;
                cbb_capCongTrinh.Text = Sheet.Range[Chung.chuCaiTenCotExcel(col_giaTri3) + (row_data + 4), Type.Missing].Text;
                cbb_nhomCongTrinh.Text = Sheet.Range[Chung.chuCaiTenCotExcel(col_giaTri1) + (row_data + 5), Type.Missing].Text;
                Cbb_loaiPCCC.Text = Sheet.Range[Chung.chuCaiTenCotExcel(col_giaTri1) + (row_data + 7), Type.Missing].Text;
            }
            catch (Exception eb)
            {
                // The log tag carries today's date. After the message, the combo boxes keep
                // whatever they held when the error occurred.
                Chung.ghiLoi(eb, "CALVEVIK" + System.DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Load thông tin đã nhập của dự án lên Bảng thông tin hiện tại. " +
                    "Bạn có thể thực hiện lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục: " +
                    Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs only when C22 on the info sheet, trimmed, is "1" or "2". For any other value the
        /// group list stays unchanged, which at first is the designer's full list with its section
        /// headings. An empty C22 gives Convert.ToString an empty string, so it matches neither
        /// branch.
        /// </summary>
        private void cbb_loaiCongTrinh_SelectedIndexChanged(object sender, EventArgs e)
        {
            Worksheet Sheet_thongTin = (Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_thongTin];
            // In this branch the infrastructure list has "Tuyến ống cấp nước" and the longer
            // industrial-zone entry ending in "cụm công nghiệp".
            if (Convert.ToString(Sheet_thongTin.Range["C22"].Value2).Trim() == "1")
            {
                // Cases 0 to 4 follow the order of the five designer items of cbb_loaiCongTrinh.
                // Reordering those items changes which list appears. SelectedIndex -1, when no
                // item is selected, matches no case.
                switch (cbb_loaiCongTrinh.SelectedIndex)
                {
                    case 0:
                        // Items are cleared first so that lists do not pile up on repeated
                        // changes. Each rebuilt list ends with "Công trình khác", which the
                        // designer list lacks.
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomDanDung = {"Công trình nhà ở",
                                "Công trình giáo dục, đào tạo, nghiên cứu",
                                "Công trình y tế",
                                "Công trình thể thao",
                                "Công trình văn hóa",
                                "Công trình đa năng; Trụ sở, văn phòng làm việc",
                                "Công trình dịch vụ (khách sạn)",
                                "Công trình khác"};
                        cbb_nhomCongTrinh.Items.AddRange(nhomDanDung);
                        break;

                    case 1:
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomCongNghiep = {"Công trình sản xuất vật liệu xây dựng, sản phẩm xây dựng",
                                "Công trình luyện kim và cơ khí chế tạo",
                                "Công trình công nghiệp dầu khí",
                                "Đường dây",
                                "Trạm biến áp",
                                "Công trình công nghiệp nhẹ",
                                "Công trình nhà xưởng và kho chuyên dụng",
                                "Công trình khác"};
                        cbb_nhomCongTrinh.Items.AddRange(nhomCongNghiep);
                        break;
                    case 2:
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomHaTang = {
                                "Công trình nhà máy cấp nước sinh hoạt",
                                "Tuyến ống cấp nước",
                                "Tuyến cống thoát nước mưa, nước thải",
                                "Công trình hạ tầng Kỹ thuật khu công nghiệp, khu đô thị, cụm công nghiệp",
                                "Công trình thông tin truyền thông",
                                "Công trình khác",

                            };
                        cbb_nhomCongTrinh.Items.AddRange(nhomHaTang);
                        break;
                    case 3:
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomGiaoThong = {
                                "Đường bê tông xi măng",
                                "Đường bê tông nhựa, thấm nhập nhựa, láng nhựa",
                                "Công trình cầu đường bộ",
                                "Công trình đường cất hạ cánh",
                                "Công trình khác"
                            };
                        cbb_nhomCongTrinh.Items.AddRange(nhomGiaoThong);
                        break;
                    case 4:
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomNongNghiep = {
                                "Công trình kênh bê tông",
                                "Công trình đầu mối trạm bơm tưới, tiêu",
                                "Công trình hồ chứa nước",
                                "Công trình khác"
                            };
                        cbb_nhomCongTrinh.Items.AddRange(nhomNongNghiep);
                        break;
                }
            }
            else if (Convert.ToString(Sheet_thongTin.Range["C22"].Value2).Trim() == "2")
            {
                switch (cbb_loaiCongTrinh.SelectedIndex)
                {
                    case 0:
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomDanDung = {"Công trình nhà ở",
                                "Công trình giáo dục, đào tạo, nghiên cứu",
                                "Công trình y tế",
                                "Công trình thể thao",
                                "Công trình văn hóa",
                                "Công trình đa năng; Trụ sở, văn phòng làm việc",
                                "Công trình dịch vụ (khách sạn)",
                                "Công trình khác"};
                        cbb_nhomCongTrinh.Items.AddRange(nhomDanDung);
                        break;

                    case 1:
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomCongNghiep = {"Công trình sản xuất vật liệu xây dựng, sản phẩm xây dựng",
                                "Công trình luyện kim và cơ khí chế tạo",
                                "Công trình công nghiệp dầu khí",
                                "Đường dây",
                                "Trạm biến áp",
                                "Công trình công nghiệp nhẹ",
                                "Công trình nhà xưởng và kho chuyên dụng",
                                "Công trình khác"};
                        cbb_nhomCongTrinh.Items.AddRange(nhomCongNghiep);
                        break;
                    case 2:
                        cbb_nhomCongTrinh.Items.Clear();
                        // This version has "Công trình thoát nước" in place of "Tuyến ống cấp
                        // nước", and the shorter industrial-zone entry.
                        string[] nhomHaTang = {
                                "Công trình nhà máy cấp nước sinh hoạt",
                                "Công trình thoát nước",
                                "Tuyến cống thoát nước mưa, nước thải",
                                "Công trình hạ tầng Kỹ thuật khu công nghiệp, khu đô thị",
                                "Công trình thông tin truyền thông",
                                "Công trình khác",

                            };
                        cbb_nhomCongTrinh.Items.AddRange(nhomHaTang);
                        break;
                    case 3:
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomGiaoThong = {
                                "Đường bê tông xi măng",
                                "Đường bê tông nhựa, thấm nhập nhựa, láng nhựa",
                                "Công trình cầu đường bộ",
                                "Công trình đường cất hạ cánh",
                                "Công trình khác"
                            };
                        cbb_nhomCongTrinh.Items.AddRange(nhomGiaoThong);
                        break;
                    case 4:
                        cbb_nhomCongTrinh.Items.Clear();
                        string[] nhomNongNghiep = {
                                "Công trình kênh bê tông",
                                "Công trình đầu mối trạm bơm tưới, tiêu",
                                "Công trình hồ chứa nước",
                                "Công trình khác"
                            };
                        cbb_nhomCongTrinh.Items.AddRange(nhomNongNghiep);
                        break;
                }
            }
        }
    }
}
