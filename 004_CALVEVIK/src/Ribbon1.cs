/*
 * Excel ribbon add-in for project workbooks. It shows its tab and main buttons only while
 * Chung.TicketHopLe() passes. A WinForms timer rechecks this every second for the first ten ticks,
 * then every five seconds. The buttons create a new project from the template in
 * Documents\LuuFileFS with a unique timestamped name, trimming older copies. Other buttons open an
 * existing workbook, build a table-of-contents sheet, link the land-clearance cost into one of two
 * cost sheets, and set the construction and equipment sheet. Worksheet handlers turn screen
 * updating off with truyvan.offScr and turn it back on in finally, and errors go to Chung.ghiLoi
 * plus a message box.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using System.Linq;
using System.Data.SQLite;


namespace CALVEVIK
{
    public partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Set in Ribbon1_Load from the thread that raises the ribbon event, so it holds that UI
        /// thread's context. It is static, so every Ribbon1 instance shares it.
        /// </summary>
        private static SynchronizationContext ribbonUiContext;

        /// <summary>
        /// A WinForms timer raises Tick through the message loop on the thread that created it, so
        /// the handler can change ribbon controls directly without marshalling.
        /// </summary>
        private System.Windows.Forms.Timer boDemKiemTraTicket;
        /// <summary>
        /// Counts ticks since load and is compared with 10 only once, to slow the timer down. It
        /// keeps growing after that.
        /// </summary>
        private int soLanKiemTraNhanh = 0;

        private System.ComponentModel.IContainer components = null;

        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            try
            { 
                // The context is captured first, then the state is applied right away, so the tab
                // is correct before the first tick arrives a second later.
                ribbonUiContext = SynchronizationContext.Current;
                // Kiểm tra ticket ngay khi load
                ApplyStateTheoTicket();

                // Timer theo dõi liên tục ticket
                boDemKiemTraTicket = new System.Windows.Forms.Timer();
                boDemKiemTraTicket.Interval = 1000; // 1 giây/lần
                boDemKiemTraTicket.Tick += BoDemKiemTraTicket_Tick;
                boDemKiemTraTicket.Start();
            }
            catch (Exception ex)
            {
                // If ApplyStateTheoTicket throws here, the timer is never created, so the ticket
                // is not rechecked for this session.
                Chung.ghiLoi(ex, "Ribbon_Load_" + DateTime.Today.ToShortDateString());
            }
        }
        private void BoDemKiemTraTicket_Tick(object sender, EventArgs e)
        {
            try
            {
                // Any exception from the check is swallowed silently, so the tab keeps its last
                // state and the timer keeps running.
                ApplyStateTheoTicket();

                soLanKiemTraNhanh++;
                //  B. hen bộ đếm sau 10 giây mới check loại 5 giây/lần
                if (soLanKiemTraNhanh == 10)
                {
                    // Only the tenth tick matches. Ticks 1–10 come about every 1000 ms, about ten
                    // seconds in all, and every later tick comes every 5000 ms.
                    boDemKiemTraTicket.Interval = 5000;
                }
            }
            catch { }
        }
        /// <summary>
        /// Tests whether a named mutex exists in the session-local namespace. OpenExisting succeeds
        /// only while some process keeps that mutex alive. Every failure, whether the mutex is
        /// absent or access is denied, returns false. The opened handle is disposed at once,
        /// because only its existence matters.
        /// </summary>
        public static bool IsWinformRunning()
        {
            try
            {
                using (var mtx = Mutex.OpenExisting(@"Local\CALVEVIK_WINFORM_ALIVE"))
                {
                    return true; // Có winform đang sống
                }
            }
            catch
            {
                return false; // Không có winform
            }
        }
        /// <summary>
        /// The tab and the eight buttons are switched together. Because this runs on load and on
        /// every tick, an invalid ticket hides the tab within one timer interval.
        /// </summary>
        public void ApplyStateTheoTicket()
        {
            if (!Chung.TicketHopLe())
            {
                tab1.Visible = false;
                SetButtonsEnabled(false);
            }
            else
            {
                tab1.Visible = true;
                SetButtonsEnabled(true);
            }
        }

        /// <summary>
        /// Only these eight buttons are toggled. Handlers such as btn_openDuAnCu, btn_MucLuc and
        /// btn_1GPMB are not changed here.
        /// </summary>
        private void SetButtonsEnabled(bool enabled)
        {
            btn_taoDuAnMoi.Enabled = enabled;
            btn_thongTinDuDan.Enabled = enabled;
            btn_xayDungThietBi.Enabled = enabled;
            btn_tienDat.Enabled = enabled;
            btn_doanhThu.Enabled = enabled;
            btn_thueVAT.Enabled = enabled;
            btn_laiVay.Enabled = enabled;
            btn_dongTien1.Enabled = enabled;
        }
            // ===============================================================
            // button 1.2
            // ===============================================================
            private void btn_taoDuAnMoi_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // Flow: ensure the folder exists, pick a free name, which also prunes old copies,
                // copy the template, clear its attributes, then open it. File.Copy does not
                // overwrite, so it relies on the name being unused.
                string templatePath = Bien.pathTemplate;
                string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "LuuFileFS"
                );

                Directory.CreateDirectory(folder);

                // baseName: tên gốc
                // extension: đuôi file
                string newFilePath = TaoTenFileKhongTrung(folder, "FS_DuAn", ".xlsx");

                File.Copy(templatePath, newFilePath);

                // A copied file keeps the template's attributes. Setting Normal removes a
                // read-only flag that would stop the user saving the new project.
                File.SetAttributes(newFilePath, FileAttributes.Normal);

                Globals.ThisAddIn.Application.Workbooks.Open(newFilePath);
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình tạo dự án mới. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        
            }

        /// <summary>
        /// Builds a name like FS_DuAn_yyyyMMdd_HHmmss.xlsx. If that exists, it tries _1, _2 and so
        /// on, appended after the timestamp. It then deletes all but the five newest files matching
        /// baseName_*extension by creation time. Pruning happens before the caller creates the new
        /// file, so the folder can hold six after the copy. Files that fail to delete are logged
        /// and counted, and one warning is shown. The name is still returned either way.
        /// </summary>
        public static string TaoTenFileKhongTrung(string folderPath, string baseName = "FS_DuAn", string extension = ".xlsx")
        {
            Directory.CreateDirectory(folderPath);

            string timeStamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            string newFileName = baseName + "_" + timeStamp + extension;
            string newFilePath = Path.Combine(folderPath, newFileName);

            // (rất hiếm) vẫn trùng tên thì thêm số 2,3...
            int suffix = 1;
            while (File.Exists(newFilePath))
            {
                newFileName = $"{baseName}_{timeStamp}_{suffix}{extension}";
                newFilePath = Path.Combine(folderPath, newFileName);
                suffix++;
            }

            // ===== Dọn file cũ: chỉ giữ 5 file mới nhất =====
            DirectoryInfo dirInfo = new DirectoryInfo(folderPath);

            // chỉ xét file cùng pattern (cùng baseName + extension)
            var files = dirInfo.GetFiles(baseName + "_*" + extension)
                               .OrderByDescending(f => f.CreationTime)   // mới nhất lên đầu
                               .ToList();

            int failCount = 0;

            // Index 0 is the newest file, so indexes 0–4 are kept. Example: with 8 matching files,
            // indexes 5, 6 and 7, the three oldest, are deleted. With 5 or fewer, the loop does
            // not run.
            for (int i = 5; i < files.Count; i++)
            {
                try
                {
                    // đảm bảo không bị read-only
                    File.SetAttributes(files[i].FullName, FileAttributes.Normal);

                    files[i].Delete();
                }
                catch (Exception ex)
                {
                    failCount++;
                    Chung.ghiLoi(new Exception("Delete failed: " + files[i].FullName, ex),
                                 "CALVEVIK" + DateTime.Today.ToShortDateString());
                }
            }

            
            if (failCount > 0)
            {
                MessageBox.Show(
                    $"Có {failCount} file cũ không xóa được. Vui lòng kiểm tra quyền/thuộc tính file hoặc gửi error_log.txt trong thư mục: {Bien.error_logPath}",
                    "Cảnh báo",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }

            return newFilePath;
        }

        /// <summary>
        /// Opening with FileShare.None fails with IOException while another process holds the file,
        /// so that returns true. FileNotFoundException derives from IOException, so a missing file
        /// also returns true. UnauthorizedAccessException is not an IOException and propagates to
        /// the caller.
        /// </summary>
        public static bool kiemTraFileDangOpen(string filePath)
        {
            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                return true; // File is opened
            }

            return false; // File is not opened
        }
        
        private void btn_openDuAnCu_Click(object sender, RibbonControlEventArgs e)
        { 
            // Cancelling does nothing. This handler has no try/catch, so a failing Open is not
            // logged by Chung.ghiLoi.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen file itself is opened, so saving it updates the saved project.
                Globals.ThisAddIn.Application.Workbooks.Open(openFileDialog1.FileName);
            }
        }
        //================================================================
        // button 1.3
        //================================================================
        private void btn_thongTinDuDan_Click(object sender, RibbonControlEventArgs e)
        {
            var app = Globals.ThisAddIn.Application;
            var addIn = Globals.ThisAddIn;

            // The FormManager is rebuilt when none exists or when the stored workbook differs from
            // the active one, so forms always work against the workbook now active.
            if (addIn.FormManager == null || addIn.WorkbookA != app.ActiveWorkbook)
            {
                addIn.WorkbookA = app.ActiveWorkbook;
                addIn.FormManager = new FormManager(app, addIn.WorkbookA);
            }

            addIn.FormManager.ShowForm(new frmThongTinDuAn());
        }
        //================================================================
        // button 1.4
        //================================================================
        private void btn_MucLuc_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // Lấy Workbook đang active và sheet mục lục

                Excel.Worksheet wsMucLuc = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[Bien.nameS_MucLuc];

                // Kiểm tra nếu sheet "MucLuc" bị ẩn, thì hiển thị nó
                if (wsMucLuc.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                {
                    // A missing sheet name makes the Sheets lookup throw, which goes to the catch.
                    // The sheet is unhidden and activated before the list is rebuilt.
                    wsMucLuc.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                }
                wsMucLuc.Activate();
                // Lập hoặc cập nhật mục lục
                UpdateMucLucSheet();

                MessageBox.Show("Đã cập nhật sheet 'MucLuc'.", "Thành công", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {

                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình tính Tạo/Cập nhật Mục Lục. Bạn có thể tạo lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.pathCaiDat, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        /// <summary>
        /// Cập nhật sheet "Mucluc" chứa liên kết đến các tab đang hiển thị trong workbook.
        /// </summary>
        private void UpdateMucLucSheet()
        {
            // Lấy workbook hiện tại và sheet "Mucluc"
            Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
            // The start row comes from truyvan.timDongDauNameSheet. Columns C to E from that row
            // down to row 100 are cleared before the sheets are listed again.
            Excel.Worksheet wsMucLuc = (Excel.Worksheet)wb.Sheets[Bien.nameS_MucLuc];

            // Xác định dòng bắt đầu nhập liệu
            int startRow = truyvan.timDongDauNameSheet(Bien.nameS_MucLuc, "B", 2, "TT");
            // Xóa dữ liệu cũ từ dòng bắt đầu đến dòng 100
            Excel.Range clearRange = wsMucLuc.get_Range("C" + startRow.ToString() + ":E100");
            clearRange.ClearContents();

            // Duyệt qua tất cả các worksheet trong workbook
            foreach (Excel.Worksheet ws in wb.Worksheets)
            {
                // Hidden sheets, very hidden sheets and the table sheet itself (name compared
                // case-insensitively) are skipped. startRow advances only for listed sheets.
                // Example: start row 5 and three other visible sheets fill rows 5, 6 and 7.
                // Nothing caps the list at row 100, so extra sheets go below the cleared area.
                if (ws.Visible == Excel.XlSheetVisibility.xlSheetVisible && !ws.Name.Equals(Bien.nameS_MucLuc, StringComparison.OrdinalIgnoreCase))
                {
                    // Lấy ô trên sheet Mucluc
                    Excel.Range oLienKet = wsMucLuc.Cells[startRow, 4];
                    // The sheet name is wrapped in quotes in the sub-address so names with spaces
                    // still resolve. Column D shows the name as link text.
                    wsMucLuc.Hyperlinks.Add(oLienKet, "", "'" + ws.Name + "'!A1", "Chuyển đến sheet " + ws.Name, ws.Name);

                    // Lấy giá trị ô A1 của sheet
                    var a1Value = ws.Range["A1"].Value2;
                    // An empty A1 leaves column C blank, because that cell was cleared earlier.
                    if (a1Value != null)
                    {
                        wsMucLuc.Cells[startRow, 3].Value2 = a1Value;
                    }

                    startRow++;
                }
            }
            wsMucLuc.UsedRange.Columns.AutoFit();
            // Font size is set only on the cleared block. The sheet is then moved before the first
            // worksheet.
            clearRange.Font.Size = 10;
            // Đưa sheet "Mucluc" lên vị trí đầu tiên
            wsMucLuc.Move(Before: wb.Worksheets[1]);
        }
        private void btn_PPlapTMDT_Click(object sender, RibbonControlEventArgs e)
        {
            frm_PPlapTMDT frmPPlapTMDT = new frm_PPlapTMDT();

            IntPtr handle = new IntPtr(Globals.ThisAddIn.Application.Hwnd);
            // The form is shown modeless, with Excel's main window handle wrapped as its owner, so
            // it stays tied to the Excel window rather than floating on its own.
            frmPPlapTMDT.Show(new NativeWindowWrapper(handle));
        }

        private void btn_loaiCongTrinhChinh_Click(object sender, RibbonControlEventArgs e)
        {
            frm_chonLoaiCongTrinhChinh frmChonLoaiCongTrinhChinh = new frm_chonLoaiCongTrinhChinh();

            IntPtr handle = new IntPtr(Globals.ThisAddIn.Application.Hwnd);
            // Same owner pattern as the other form: modeless, owned by Excel's window.
            frmChonLoaiCongTrinhChinh.Show(new NativeWindowWrapper(handle));
        }
        
        /// <summary>
        /// Bấm vào lấy giá trị khi thay đổi mặc định.
        /// </summary>
        private void btn_1GPMB_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // Paired with onScr(true) in finally, so screen updating is restored even when a
                // lookup or cast throws.
                truyvan.offScr();

                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet wsGPMB = wb.Sheets[Bien.nameS_GPMB] as Excel.Worksheet;
                Excel.Worksheet wsThongTinDuAn = wb.Sheets[Bien.nameS_thongTin] as Excel.Worksheet;
                Excel.Worksheet wsTMDT = wb.Sheets[Bien.nameS_TMDT] as Excel.Worksheet;
                Excel.Worksheet wsTMDT_ = wb.Sheets[Bien.nameS_TMDT_] as Excel.Worksheet;

                // Hiện sheet GPMB
                if (wsGPMB.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                {
                    wsGPMB.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                }


                // Tìm ô chứa "Ggpmb" trong worksheet wsGPMB
                string diaChiCellGPMB = truyvan.timDiaChiCell(wsGPMB, 1, "Gbt", 1, "Ggpmb");

                // Tìm ô chứa ký tự "9" trong worksheet wsTMDT
                string diaChiCellTMDT = truyvan.timDiaChiCell(wsTMDT, 1, "Gbt", 1, "9");

                // Tìm ô chứa ký tự "9" trong worksheet wsTMDT_
                string diaChiCellTMDT_ = truyvan.timDiaChiCell(wsTMDT_, 1, "Gbt", 1, "9");
                // Chọn địa chỉ theo mực đích của user

                switch (Convert.ToInt32(wsThongTinDuAn.Range["C22"].Value))
                {
                    // C22 on the project-info sheet picks the target. With 1, the TMDT cell gets a
                    // formula linking to the GPMB cell and the TMDT_ cell is zeroed. With 2, it is
                    // the other way round. Any other value writes nothing. An empty cell converts
                    // to 0, and non-numeric text throws FormatException into the catch.
                    case 1:
                        {
                            // Cập nhật công thức vào ô tìm được
                            wsTMDT.Range[diaChiCellTMDT].Formula = "='" + wsGPMB.Name + "'!" + diaChiCellGPMB;
                            // Zeroing the other sheet's marker cell keeps the clearance cost from
                            // being counted on both cost sheets.
                            wsTMDT_.Range[diaChiCellTMDT_].Value = "0";
                        }
                        break;
                    case 2:
                        {
                            // Cập nhật công thức vào ô tìm được
                            wsTMDT_.Range[diaChiCellTMDT_].Formula = "='" + wsGPMB.Name + "'!" + diaChiCellGPMB;
                            wsTMDT.Range[diaChiCellTMDT].Value = "0";
                        }
                        break;
                }
                // The GPMB sheet is activated in every case, including when C22 matched neither
                // value.
                wsGPMB.Activate();
            }
            catch (Exception ex)
            {
                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình lập bảng tính Chi phí Bồi thường GPMB. Vui lòng liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.pathCaiDat, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                truyvan.onScr(true);
            }
        }

        private void btn_xayDungThietBi_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                truyvan.offScr();
                // Lấy workbook và các worksheet liên quan
                Excel.Workbook wb = Globals.ThisAddIn.Application.ActiveWorkbook;
                Excel.Worksheet ws = (Excel.Worksheet)wb.Sheets[Bien.nameS_XD];
                Excel.Worksheet ws_ = (Excel.Worksheet)wb.Sheets[Bien.nameS_XD_];
                Excel.Worksheet wsTMDT = (Excel.Worksheet)wb.Sheets[Bien.nameS_TMDT];
                Excel.Worksheet wsTMDT_ = (Excel.Worksheet)wb.Sheets[Bien.nameS_TMDT_];
                Excel.Worksheet wsThongTinDuAn = (Excel.Worksheet)wb.Sheets[Bien.nameS_thongTin];

                // Bien.loaiPP_TMDT() picks the sheet. With 1, XD is shown and XD_ is made very
                // hidden, which the Excel UI cannot unhide. With 2, it is the reverse. Any other
                // value changes nothing.
                if (Bien.loaiPP_TMDT() == 1)
                {
                    // Chuyển tiếp tục vào sheet "XD"
                    if (ws.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        ws.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                    }
                    if (ws_.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        ws_.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                    }
                    // The row whose column 1 holds "Kkv" gets a VLOOKUP formula in column G. The
                    // two conditions on C23 are opposites, and they choose which of two lookup
                    // ranges on the Vung sheet the formula reads.
                    int dong = truyvan.timDong_TheoNoiDungCot(ws, 1, "Kkv"); // Tìm dòng có đơn vị là Kkv
                    if (wsThongTinDuAn.Range["C23"].Value == 1)
                    {
                        // Địa danh là Hà Nội
                        ws.Range["G" + dong.ToString()].Formula = "=IFERROR(VLOOKUP(M9,Vung!$M$7:$U$42,RIGHT(G9,1)+1,0),1)";
                    }
                    if (wsThongTinDuAn.Range["C23"].Value != 1)
                    {
                        ws.Range["G" + dong.ToString()].Formula = "=IFERROR(VLOOKUP(M9,Vung!$B$7:$J$42,RIGHT(G9,1)+1,0),1)";
                    }
                    ws.Activate();
                }
                else if (Bien.loaiPP_TMDT() == 2)
                {
                    // Chuyển tiếp tục vào sheet "XD_"
                    if (ws_.Visible != Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        ws_.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                    }
                    if (ws.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        ws.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
                    }
                    // This row number is looked up on XD and then used to write into XD_.
                    int dong = truyvan.timDong_TheoNoiDungCot(ws, 1, "Kkv"); // Tìm dòng có đơn vị là Kkv
                    if (wsThongTinDuAn.Range["C23"].Value == 1)
                    {
                        // Địa danh là Hà Nội
                        ws_.Range["G" + dong.ToString()].Formula = "=IFERROR(VLOOKUP(M9,Vung!$M$7:$U$42,RIGHT(G9,1)+1,0),1)";
                    }
                    if (wsThongTinDuAn.Range["C23"].Value != 1)
                    {
                        ws_.Range["G" + dong.ToString()].Formula = "=IFERROR(VLOOKUP(M9,Vung!$B$7:$J$42,RIGHT(G9,1)+1,0),1)";
                    }
                    ws_.Activate();

                }
            }
            catch (Exception ex)
            {

                Chung.ghiLoi(ex, "CALVEVIK" + DateTime.Today.ToShortDateString());
                MessageBox.Show("Đã xảy ra lỗi trong quá trình Tạo bảng chi phí Xây dựng và Thiết bị. Bạn có thể thử lại hoặc liên hệ hotro.example và gửi file error_log.txt trong thư mục " + Bien.error_logPath, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // Runs after either branch or an error, undoing the offScr call at the start.
                truyvan.onScr(true);
            }
        }
    }
}
