namespace CALVEVIK {
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using Excel = Microsoft.Office.Interop.Excel;
    using Timer = System.Windows.Forms.Timer;
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase {
        public static SynchronizationContext excelUiContext;
        internal FormManager FormManager;
        internal Excel.Workbook WorkbookA;
        private Excel.Application app;
        private Timer _uiTimer;
        private bool _lastWinformRunning = false;
        private Excel.AppEvents_Event _appEvents;
        private bool _isIterationConfigured = false;
        private Timer _ribbonDebounceTimer;
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        internal Microsoft.Office.Tools.SmartTagCollection VstoSmartTags;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        internal Excel.Application Application;
        public static string ma = "";
        /// <summary>
        /// Debounce ribbon refresh — tránh gọi ribbon update hàng chục lần mỗi giây.
        /// Chỉ apply state 500ms sau event cuối cùng.
        /// </summary>
        private void RequestRibbonRefresh() {
            if (_ribbonDebounceTimer == null) {
                _ribbonDebounceTimer = new Timer();
                _ribbonDebounceTimer.Interval = 500;
                _ribbonDebounceTimer.Tick += (_, __) => {
                    _ribbonDebounceTimer.Stop();
                    SafeApplyRibbonState();
                };
            }
            _ribbonDebounceTimer.Stop();
            _ribbonDebounceTimer.Start();
        }

        private Chung truyvan = new Chung();

        /// <summary>
        /// UI Timer (2s) — chỉ poll flag, KHÔNG gọi COM API.
        /// </summary>
        private void startUiTimer() {
            if (_uiTimer != null) return;
            this._lastWinformRunning = Ribbon1.IsWinformRunning();
            _uiTimer = new Timer();
            _uiTimer.Interval = 2000;
            _uiTimer.Tick += (_, __) => {
                try {
                    bool now = Ribbon1.IsWinformRunning(); // Chỉ đọc flag
                    if (now != _lastWinformRunning) {
                        _lastWinformRunning = now;
                        RequestRibbonRefresh();
                    }
                }
                catch (Exception ex) { Chung.ghiLoi(ex, "UI_Timer_" + DateTime.Today.ToString("yyyyMMdd")); }
            };
            _uiTimer.Start();
        }


        /// <summary>
        /// Caller phải đảm bảo đang ở UI thread (Excel main thread).
        /// </summary>
        private void Application_WorkbookOpen(Excel.Workbook wb) {
            configureIterationOnce();
            RequestRibbonRefresh();
        }

        private void Application_WorkbookActivate(Excel.Workbook wb) {
            configureIterationOnce();
            RequestRibbonRefresh();
        }
        private void Application_NewWorkbook(Excel.Workbook Wb) {
            configureIterationOnce();
            RequestRibbonRefresh();
        }

        /// <summary>
        /// Cấu hình Iteration 1 lần.
        /// </summary>
        private void configureIterationOnce() {
            if (_isIterationConfigured) return;
            try {
                var excelApp = Application;
                if (!excelApp.Iteration) {
                    excelApp.Iteration = true;
                    excelApp.MaxIterations = 100;
                    excelApp.MaxChange = 0.001;
                }
                _isIterationConfigured = true;
            }
            catch (System.Runtime.InteropServices.COMException ex) {
                Chung.ghiLoi(ex, "Iteration_COM_" + DateTime.Today.ToString("yyyyMMdd"));
            }
            catch (Exception ex) {
                Chung.ghiLoi(ex, "Iteration_" + DateTime.Today.ToString("yyyyMMdd"));
            }
        }


        /// <summary>
        /// Wrapper gọi RibbonState an toàn.
        /// </summary>
        private void SafeApplyRibbonState() {
            try {
                Globals.Ribbons.Ribbon1?.ApplyStateTheoTicket();
            }
            catch (Exception ex) {
                Chung.ghiLoi(ex, "ApplyState_" + DateTime.Today.ToString("yyyyMMdd"));
            }
        }
        private void Application_SheetChange(object Sh, Excel.Range Target) {
            Excel.Workbook wbd = Globals.ThisAddIn.Application.ActiveWorkbook;
            Excel.Worksheet ws = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            int dongThayDoi = Target.Row;

            if (ws.Name ==Bien.nameS_XD) {
                if (Target.Column == 2) {
                    int dongDau = truyvan.timDongDau("C", 2, "Gxd");
                    int dongCuoi = truyvan.timDongCuoi("C", 2, "Gtb");
                    if (Target.Row >= dongDau && Target.Row <= dongCuoi) {
                        if (Target.Text != "" && Target.Text != " " && Target.Value != null) {
                            Boolean coHangMuc = false;
                            for (int i = dongDau; i <= dongThayDoi; i++) {
                                if (Convert.ToString((object)ws.Range[$"C{i}"].Value2).ToString().Contains("HM")) {
                                    coHangMuc = true;
                                }
                            }
                            if (!coHangMuc) {
                                System.Windows.Forms.MessageBox.Show($@"Bạn cần phải thêm hạng mục công trình trước, sau đó mới tra suất vốn cho hạng mục công trình này", $@"Thông báo");
                                return;
                            }
                            if (!Target.Offset[0, 1].Text.ToUpper().Contains("HM") && !Target.Offset[0, 1].Text.ToUpper().Contains("TT") && !Target.Offset[0, 1].Text.ToUpper().Contains("CTTT")) {
                                    ma = Target.Text;
                                    Excel.Application varApp = Globals.ThisAddIn.Application;
                                    var manager = Globals.ThisAddIn;
                                    // KHÔNG tạo mới FormManager khi activate — giữ form đang mở
                                    if (manager.FormManager == null || manager.WorkbookA != varApp.ActiveWorkbook) {
                                        manager.WorkbookA = varApp.ActiveWorkbook;
                                        manager.FormManager = new FormManager(varApp, manager.WorkbookA);
                                    }
                                    var form = new frm_traSuatVonDauTu();
                                    manager.FormManager.ShowForm(form);
                                    return;
                                }
                            }
                        }
                    }
            } else if (ws.Name == Bien.nameS_TMDT) {
                if(Target.Column == 2) {
                    int dongDauQlda = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gqlda");
                    int dongCuoiQlda = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gtv");

                    if (dongDauQlda > 1 && Target.Row >= dongDauQlda && Target.Row <= dongCuoiQlda) {
                        if (Target.Text != "" && !int.TryParse(Target.Text.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out int nS)) {
                            ma = Target.Text;
                            Excel.Application varApp = Globals.ThisAddIn.Application;
                            var manager = Globals.ThisAddIn;
                            // KHÔNG tạo mới FormManager khi activate — giữ form đang mở
                            if (manager.FormManager == null || manager.WorkbookA != varApp.ActiveWorkbook) {
                                manager.WorkbookA = varApp.ActiveWorkbook;
                                manager.FormManager = new FormManager(varApp, manager.WorkbookA);
                            }
                            var form = new frm_traChiPhiTuVan();
                            manager.FormManager.ShowForm(form);
                            return;
                        } 
                    } else {
                        int dongDauTv = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gtv");
                        int dongCuoiTv = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gk");
                        int dongDauKhac = truyvan.timDongDauNameSheet(Bien.nameS_TMDT, "D", 4, "Gk");
                        int dongCuoiKhac = truyvan.timDongCuoiNameSheet(Bien.nameS_TMDT, "D", 4, "Gdp");

                        if (dongDauTv > 1 && Target.Row >= dongDauTv && Target.Row <= dongCuoiTv) {
                            if (Target.Text != "" && !int.TryParse(Target.Text.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out int nS)) {
                                ma = Target.Text;
                                Excel.Application varApp = Globals.ThisAddIn.Application;
                                var manager = Globals.ThisAddIn;
                                // KHÔNG tạo mới FormManager khi activate — giữ form đang mở
                                if (manager.FormManager == null || manager.WorkbookA != varApp.ActiveWorkbook) {
                                    manager.WorkbookA = varApp.ActiveWorkbook;
                                    manager.FormManager = new FormManager(varApp, manager.WorkbookA);
                                }
                                var form = new frm_traChiPhiTuVan();
                                manager.FormManager.ShowForm(form);
                                return;
                            }
                        } else if (dongDauKhac > 1 && Target.Row >= dongDauKhac && Target.Row <= dongCuoiKhac - 2) {
                            if (Target.Text != "" && !int.TryParse(Target.Text.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out int nS)) {
                                ma = Target.Text;
                                Excel.Application varApp = Globals.ThisAddIn.Application;
                                var manager = Globals.ThisAddIn;
                                // KHÔNG tạo mới FormManager khi activate — giữ form đang mở
                                if (manager.FormManager == null || manager.WorkbookA != varApp.ActiveWorkbook) {
                                    manager.WorkbookA = varApp.ActiveWorkbook;
                                    manager.FormManager = new FormManager(varApp, manager.WorkbookA);
                                }
                                var form = new frm_chiPhiKhac();
                                manager.FormManager.ShowForm(form);
                                return;
                            }
                        }
                    }
                }
            } else if (ws.Name == Bien.nameS_HamMR) {
                int soDong = ws.Range["D:D"].Rows.Count;
                int lastRow = ws.Cells[soDong, 4].End[Excel.XlDirection.xlUp].Row; // tìm dòng cuối

                if (Target.Column == 2) {
                    string tenCot = "B";
                    string noiDung = "STT";
                    int sttCot = 2;
                    int dongDau = truyvan.timDongDau(tenCot, sttCot, noiDung);

                    int dongCuoi = lastRow; // tìm dòng cuối
                    if (Target.Row >= dongDau + 2 && Target.Row <= dongCuoi + 20) {
                        if (Target.Text != "" && Target.Text != "TT" && Target != null) {
                            ma = Target.Text;
                            Excel.Application varApp = Globals.ThisAddIn.Application;
                            var manager = Globals.ThisAddIn;
                            // KHÔNG tạo mới FormManager khi activate — giữ form đang mở
                            if (manager.FormManager == null || manager.WorkbookA != varApp.ActiveWorkbook) {
                                manager.WorkbookA = varApp.ActiveWorkbook;
                                manager.FormManager = new FormManager(varApp, manager.WorkbookA);
                            }
                            var form = new frm_traSVDT_HMR();
                            manager.FormManager.ShowForm(form);
                            return;
                        }
                    }
                }
            } else if (ws.Name == Bien.nameS_XD_) {
                if (Target.Column == 2) {
                    int dongDau = truyvan.timDongDau("C", 2, "Gdtxd");
                    int dongCuoi = truyvan.timDongCuoi("C", 2, "Gtc");
                    if (Target.Row >= dongDau && Target.Row <= dongCuoi) {
                        if (Target.Text != "" && Target.Text != " " && Target.Value != null) {
                            Boolean coHangMuc = false;
                            for (int i = dongDau; i <= dongThayDoi; i++) {
                                if (Convert.ToString((object)ws.Range[$"C{i}"].Value2).ToString().Contains("HM")) {
                                    coHangMuc = true;
                                }
                            }
                            if (!coHangMuc) {
                                System.Windows.Forms.MessageBox.Show($@"Bạn cần phải thêm hạng mục công trình trước, sau đó mới tra suất vốn cho hạng mục công trình này", $@"Thông báo");
                                return;
                            }
                            if (!Target.Offset[0, 1].Text.ToUpper().Contains("HM") && !Target.Offset[0, 1].Text.ToUpper().Contains("TT") && !Target.Offset[0, 1].Text.ToUpper().Contains("CTTT")) {
                                ma = Target.Text;
                                Excel.Application varApp = Globals.ThisAddIn.Application;
                                var manager = Globals.ThisAddIn;
                                // KHÔNG tạo mới FormManager khi activate — giữ form đang mở
                                if (manager.FormManager == null || manager.WorkbookA != varApp.ActiveWorkbook) {
                                    manager.WorkbookA = varApp.ActiveWorkbook;
                                    manager.FormManager = new FormManager(varApp, manager.WorkbookA);
                                }
                                var form = new frm_traSuatVonDauTu();
                                manager.FormManager.ShowForm(form);
                            }
                        }
                    }
                }
            }
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup() {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private object missing = System.Type.Missing;

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public ThisAddIn(Microsoft.Office.Tools.Excel.ApplicationFactory factory, System.IServiceProvider serviceProvider) :
                base(factory, serviceProvider, "AddIn", "ThisAddIn") {
            Globals.Factory = factory;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize() {
            base.Initialize();
            this.Application = this.GetHostItem<Excel.Application>(typeof(Excel.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization() {
            this.InternalStartup();
            this.OnStartup();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings() {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData() {
            if ((this.DataHost == null)) {
                return;
            }
            if (this.DataHost.IsCacheInitialized) {
                this.DataHost.FillCachedData(this);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData() {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData() {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName) {
            this.DataHost.StartCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName) {
            this.DataHost.StopCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName) {
            return this.DataHost.IsCached(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization() {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
            this.VstoSmartTags.BeginInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization() {
            this.VstoSmartTags.EndInit();
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls() {
            this.CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
            this.VstoSmartTags = Globals.Factory.CreateSmartTagCollection(null, null, "VstoSmartTags", "VstoSmartTags", this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents() {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName) {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown() {
            this.VstoSmartTags.Dispose();
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }
    }
}
