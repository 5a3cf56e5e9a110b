namespace CALVEVIK
{
    public partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ribbon1));
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.mnu_thongTin = this.Factory.CreateRibbonMenu();
            this.btn_phienBan = this.Factory.CreateRibbonButton();
            this.btn_dangKyThongTinKhach = this.Factory.CreateRibbonButton();
            this.btn_kichHoatKhoaCung = this.Factory.CreateRibbonButton();
            this.btn_lienHe = this.Factory.CreateRibbonButton();
            this.group4 = this.Factory.CreateRibbonGroup();
            this.btn_taoDuAnMoi = this.Factory.CreateRibbonButton();
            this.btn_openDuAnCu = this.Factory.CreateRibbonButton();
            this.btn_thongTinDuDan = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.btn_PPlapTMDT = this.Factory.CreateRibbonButton();
            this.btn_loaiCongTrinhChinh = this.Factory.CreateRibbonButton();
            this.menu1 = this.Factory.CreateRibbonMenu();
            this.btn_1GPMB = this.Factory.CreateRibbonButton();
            this.btn_xayDungThietBi = this.Factory.CreateRibbonButton();
            this.btn_TMDT = this.Factory.CreateRibbonButton();
            this.btn_tienDoSuDungVon = this.Factory.CreateRibbonButton();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.menu8 = this.Factory.CreateRibbonMenu();
            this.btn_phanBoVDTXDtheoTienDo = this.Factory.CreateRibbonButton();
            this.btn_lapBangPhanBoTheoHM = this.Factory.CreateRibbonButton();
            this.btn_themHangMucPhanBo = this.Factory.CreateRibbonButton();
            this.menu4 = this.Factory.CreateRibbonMenu();
            this.btn_tienDat = this.Factory.CreateRibbonButton();
            this.btn_themThuaDat = this.Factory.CreateRibbonButton();
            this.btn_xoaThuaDat = this.Factory.CreateRibbonButton();
            this.menu5 = this.Factory.CreateRibbonMenu();
            this.btn_doanhThu = this.Factory.CreateRibbonButton();
            this.btn_themSanPham = this.Factory.CreateRibbonButton();
            this.btn_xoaSanPham = this.Factory.CreateRibbonButton();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.menu6 = this.Factory.CreateRibbonMenu();
            this.btn_lapBangTinh = this.Factory.CreateRibbonButton();
            this.btn_themHM_PhanBo = this.Factory.CreateRibbonButton();
            this.btn_themThuaDatPhanBo = this.Factory.CreateRibbonButton();
            this.menu9 = this.Factory.CreateRibbonMenu();
            this.btn_bangChiPhiSanXuatTimeline = this.Factory.CreateRibbonButton();
            this.btn_themChiPhi = this.Factory.CreateRibbonButton();
            this.menu7 = this.Factory.CreateRibbonMenu();
            this.btn_thueVAT = this.Factory.CreateRibbonButton();
            this.btn_laiVay = this.Factory.CreateRibbonButton();
            this.separator4 = this.Factory.CreateRibbonSeparator();
            this.btn_dongTien1 = this.Factory.CreateRibbonButton();
            this.btnXuatBaoCao = this.Factory.CreateRibbonButton();
            this.btn_chayDoNhay = this.Factory.CreateRibbonButton();
            this.group3 = this.Factory.CreateRibbonGroup();
            this.menu_hangMuc = this.Factory.CreateRibbonMenu();
            this.btn_themHangMucXD = this.Factory.CreateRibbonButton();
            this.btn_xoaHangMuc = this.Factory.CreateRibbonButton();
            this.btn_hamMoRong = this.Factory.CreateRibbonButton();
            this.btn_loiRepTMDT = this.Factory.CreateRibbonButton();
            this.btn_MucLuc = this.Factory.CreateRibbonButton();
            this.menu2 = this.Factory.CreateRibbonMenu();
            this.btn_hienBangNoiSuy = this.Factory.CreateRibbonButton();
            this.btn_anBangNoiSuy = this.Factory.CreateRibbonButton();
            this.btn_hienBangHeSoVung = this.Factory.CreateRibbonButton();
            this.btn_anBangHeSoVung = this.Factory.CreateRibbonButton();
            this.btn_AnHienCotTimline = this.Factory.CreateRibbonButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.group4.SuspendLayout();
            this.group2.SuspendLayout();
            this.group3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group4);
            this.tab1.Groups.Add(this.group2);
            this.tab1.Groups.Add(this.group3);
            resources.ApplyResources(this.tab1, "tab1");
            this.tab1.Name = "tab1";
            this.tab1.Position = this.Factory.RibbonPosition.BeforeOfficeId("TabHome");
            // 
            // group1
            // 
            this.group1.Items.Add(this.mnu_thongTin);
            resources.ApplyResources(this.group1, "group1");
            this.group1.Name = "group1";
            // 
            // mnu_thongTin
            // 
            this.mnu_thongTin.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.mnu_thongTin, "mnu_thongTin");
            this.mnu_thongTin.Items.Add(this.btn_phienBan);
            this.mnu_thongTin.Items.Add(this.btn_dangKyThongTinKhach);
            this.mnu_thongTin.Items.Add(this.btn_kichHoatKhoaCung);
            this.mnu_thongTin.Items.Add(this.btn_lienHe);
            this.mnu_thongTin.Name = "mnu_thongTin";
            this.mnu_thongTin.ShowImage = true;
            // 
            // btn_phienBan
            // 
            resources.ApplyResources(this.btn_phienBan, "btn_phienBan");
            this.btn_phienBan.Name = "btn_phienBan";
            this.btn_phienBan.ShowImage = true;
            this.btn_phienBan.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_phienBan_Click);
            // 
            // btn_dangKyThongTinKhach
            // 
            resources.ApplyResources(this.btn_dangKyThongTinKhach, "btn_dangKyThongTinKhach");
            this.btn_dangKyThongTinKhach.Name = "btn_dangKyThongTinKhach";
            this.btn_dangKyThongTinKhach.ShowImage = true;
            // 
            // btn_kichHoatKhoaCung
            // 
            resources.ApplyResources(this.btn_kichHoatKhoaCung, "btn_kichHoatKhoaCung");
            this.btn_kichHoatKhoaCung.Name = "btn_kichHoatKhoaCung";
            this.btn_kichHoatKhoaCung.ShowImage = true;
            // 
            // btn_lienHe
            // 
            resources.ApplyResources(this.btn_lienHe, "btn_lienHe");
            this.btn_lienHe.Name = "btn_lienHe";
            this.btn_lienHe.ShowImage = true;
            // 
            // group4
            // 
            this.group4.Items.Add(this.btn_taoDuAnMoi);
            this.group4.Items.Add(this.btn_openDuAnCu);
            this.group4.Items.Add(this.btn_thongTinDuDan);
            resources.ApplyResources(this.group4, "group4");
            this.group4.Name = "group4";
            // 
            // btn_taoDuAnMoi
            // 
            this.btn_taoDuAnMoi.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btn_taoDuAnMoi, "btn_taoDuAnMoi");
            this.btn_taoDuAnMoi.Name = "btn_taoDuAnMoi";
            this.btn_taoDuAnMoi.ShowImage = true;
            this.btn_taoDuAnMoi.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_taoDuAnMoi_Click);
            // 
            // btn_openDuAnCu
            // 
            this.btn_openDuAnCu.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btn_openDuAnCu, "btn_openDuAnCu");
            this.btn_openDuAnCu.Name = "btn_openDuAnCu";
            this.btn_openDuAnCu.ShowImage = true;
            this.btn_openDuAnCu.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_openDuAnCu_Click);
            // 
            // btn_thongTinDuDan
            // 
            this.btn_thongTinDuDan.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btn_thongTinDuDan, "btn_thongTinDuDan");
            this.btn_thongTinDuDan.Name = "btn_thongTinDuDan";
            this.btn_thongTinDuDan.ShowImage = true;
            this.btn_thongTinDuDan.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_thongTinDuDan_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.btn_PPlapTMDT);
            this.group2.Items.Add(this.btn_loaiCongTrinhChinh);
            this.group2.Items.Add(this.menu1);
            this.group2.Items.Add(this.separator1);
            this.group2.Items.Add(this.menu8);
            this.group2.Items.Add(this.menu4);
            this.group2.Items.Add(this.menu5);
            this.group2.Items.Add(this.separator2);
            this.group2.Items.Add(this.menu6);
            this.group2.Items.Add(this.menu9);
            this.group2.Items.Add(this.menu7);
            this.group2.Items.Add(this.separator4);
            this.group2.Items.Add(this.btn_dongTien1);
            this.group2.Items.Add(this.btnXuatBaoCao);
            this.group2.Items.Add(this.btn_chayDoNhay);
            resources.ApplyResources(this.group2, "group2");
            this.group2.Name = "group2";
            // 
            // btn_PPlapTMDT
            // 
            resources.ApplyResources(this.btn_PPlapTMDT, "btn_PPlapTMDT");
            this.btn_PPlapTMDT.Name = "btn_PPlapTMDT";
            this.btn_PPlapTMDT.ShowImage = true;
            this.btn_PPlapTMDT.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_PPlapTMDT_Click);
            // 
            // btn_loaiCongTrinhChinh
            // 
            resources.ApplyResources(this.btn_loaiCongTrinhChinh, "btn_loaiCongTrinhChinh");
            this.btn_loaiCongTrinhChinh.Name = "btn_loaiCongTrinhChinh";
            this.btn_loaiCongTrinhChinh.ShowImage = true;
            this.btn_loaiCongTrinhChinh.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_loaiCongTrinhChinh_Click);
            // 
            // menu1
            // 
            resources.ApplyResources(this.menu1, "menu1");
            this.menu1.Items.Add(this.btn_1GPMB);
            this.menu1.Items.Add(this.btn_xayDungThietBi);
            this.menu1.Items.Add(this.btn_TMDT);
            this.menu1.Items.Add(this.btn_tienDoSuDungVon);
            this.menu1.Name = "menu1";
            this.menu1.ShowImage = true;
            // 
            // btn_1GPMB
            // 
            resources.ApplyResources(this.btn_1GPMB, "btn_1GPMB");
            this.btn_1GPMB.Name = "btn_1GPMB";
            this.btn_1GPMB.ShowImage = true;
            this.btn_1GPMB.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_1GPMB_Click);
            // 
            // btn_xayDungThietBi
            // 
            resources.ApplyResources(this.btn_xayDungThietBi, "btn_xayDungThietBi");
            this.btn_xayDungThietBi.Name = "btn_xayDungThietBi";
            this.btn_xayDungThietBi.ShowImage = true;
            this.btn_xayDungThietBi.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_xayDungThietBi_Click);
            // 
            // btn_TMDT
            // 
            resources.ApplyResources(this.btn_TMDT, "btn_TMDT");
            this.btn_TMDT.Name = "btn_TMDT";
            this.btn_TMDT.ShowImage = true;
            this.btn_TMDT.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_TMDT_Click);
            // 
            // btn_tienDoSuDungVon
            // 
            resources.ApplyResources(this.btn_tienDoSuDungVon, "btn_tienDoSuDungVon");
            this.btn_tienDoSuDungVon.Name = "btn_tienDoSuDungVon";
            this.btn_tienDoSuDungVon.ShowImage = true;
            this.btn_tienDoSuDungVon.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_tienDoSuDungVon_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // menu8
            // 
            resources.ApplyResources(this.menu8, "menu8");
            this.menu8.Items.Add(this.btn_phanBoVDTXDtheoTienDo);
            this.menu8.Items.Add(this.btn_lapBangPhanBoTheoHM);
            this.menu8.Items.Add(this.btn_themHangMucPhanBo);
            this.menu8.Name = "menu8";
            this.menu8.ShowImage = true;
            // 
            // btn_phanBoVDTXDtheoTienDo
            // 
            resources.ApplyResources(this.btn_phanBoVDTXDtheoTienDo, "btn_phanBoVDTXDtheoTienDo");
            this.btn_phanBoVDTXDtheoTienDo.Name = "btn_phanBoVDTXDtheoTienDo";
            this.btn_phanBoVDTXDtheoTienDo.ShowImage = true;
            this.btn_phanBoVDTXDtheoTienDo.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_phanBoVDTXDtheoTienDo_Click);
            // 
            // btn_lapBangPhanBoTheoHM
            // 
            resources.ApplyResources(this.btn_lapBangPhanBoTheoHM, "btn_lapBangPhanBoTheoHM");
            this.btn_lapBangPhanBoTheoHM.Name = "btn_lapBangPhanBoTheoHM";
            this.btn_lapBangPhanBoTheoHM.ShowImage = true;
            this.btn_lapBangPhanBoTheoHM.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_lapBangPhanBoTheoHM_Click);
            // 
            // btn_themHangMucPhanBo
            // 
            resources.ApplyResources(this.btn_themHangMucPhanBo, "btn_themHangMucPhanBo");
            this.btn_themHangMucPhanBo.Name = "btn_themHangMucPhanBo";
            this.btn_themHangMucPhanBo.ShowImage = true;
            this.btn_themHangMucPhanBo.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_themHangMucPhanBo_Click);
            // 
            // menu4
            // 
            resources.ApplyResources(this.menu4, "menu4");
            this.menu4.Items.Add(this.btn_tienDat);
            this.menu4.Items.Add(this.btn_themThuaDat);
            this.menu4.Items.Add(this.btn_xoaThuaDat);
            this.menu4.Name = "menu4";
            this.menu4.ShowImage = true;
            // 
            // btn_tienDat
            // 
            resources.ApplyResources(this.btn_tienDat, "btn_tienDat");
            this.btn_tienDat.Name = "btn_tienDat";
            this.btn_tienDat.ShowImage = true;
            this.btn_tienDat.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_tienDat_Click);
            // 
            // btn_themThuaDat
            // 
            resources.ApplyResources(this.btn_themThuaDat, "btn_themThuaDat");
            this.btn_themThuaDat.Name = "btn_themThuaDat";
            this.btn_themThuaDat.ShowImage = true;
            this.btn_themThuaDat.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_themThuaDat_Click);
            // 
            // btn_xoaThuaDat
            // 
            resources.ApplyResources(this.btn_xoaThuaDat, "btn_xoaThuaDat");
            this.btn_xoaThuaDat.Name = "btn_xoaThuaDat";
            this.btn_xoaThuaDat.ShowImage = true;
            this.btn_xoaThuaDat.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_xoaThuaDat_Click);
            // 
            // menu5
            // 
            resources.ApplyResources(this.menu5, "menu5");
            this.menu5.Items.Add(this.btn_doanhThu);
            this.menu5.Items.Add(this.btn_themSanPham);
            this.menu5.Items.Add(this.btn_xoaSanPham);
            this.menu5.Name = "menu5";
            this.menu5.ShowImage = true;
            // 
            // btn_doanhThu
            // 
            resources.ApplyResources(this.btn_doanhThu, "btn_doanhThu");
            this.btn_doanhThu.Name = "btn_doanhThu";
            this.btn_doanhThu.ShowImage = true;
            this.btn_doanhThu.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_doanhThu_Click);
            // 
            // btn_themSanPham
            // 
            resources.ApplyResources(this.btn_themSanPham, "btn_themSanPham");
            this.btn_themSanPham.Name = "btn_themSanPham";
            this.btn_themSanPham.ShowImage = true;
            this.btn_themSanPham.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_themSanPham_Click);
            // 
            // btn_xoaSanPham
            // 
            resources.ApplyResources(this.btn_xoaSanPham, "btn_xoaSanPham");
            this.btn_xoaSanPham.Name = "btn_xoaSanPham";
            this.btn_xoaSanPham.ShowImage = true;
            this.btn_xoaSanPham.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_xoaSanPham_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // menu6
            // 
            resources.ApplyResources(this.menu6, "menu6");
            this.menu6.Items.Add(this.btn_lapBangTinh);
            this.menu6.Items.Add(this.btn_themHM_PhanBo);
            this.menu6.Items.Add(this.btn_themThuaDatPhanBo);
            this.menu6.Name = "menu6";
            this.menu6.ShowImage = true;
            // 
            // btn_lapBangTinh
            // 
            resources.ApplyResources(this.btn_lapBangTinh, "btn_lapBangTinh");
            this.btn_lapBangTinh.Name = "btn_lapBangTinh";
            this.btn_lapBangTinh.ShowImage = true;
            this.btn_lapBangTinh.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_lapBangTinh_Click);
            // 
            // btn_themHM_PhanBo
            // 
            resources.ApplyResources(this.btn_themHM_PhanBo, "btn_themHM_PhanBo");
            this.btn_themHM_PhanBo.Name = "btn_themHM_PhanBo";
            this.btn_themHM_PhanBo.ShowImage = true;
            this.btn_themHM_PhanBo.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_themHM_PhanBo_Click);
            // 
            // btn_themThuaDatPhanBo
            // 
            resources.ApplyResources(this.btn_themThuaDatPhanBo, "btn_themThuaDatPhanBo");
            this.btn_themThuaDatPhanBo.Name = "btn_themThuaDatPhanBo";
            this.btn_themThuaDatPhanBo.ShowImage = true;
            this.btn_themThuaDatPhanBo.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_themThuaDatPhanBo_Click);
            // 
            // menu9
            // 
            resources.ApplyResources(this.menu9, "menu9");
            this.menu9.Items.Add(this.btn_bangChiPhiSanXuatTimeline);
            this.menu9.Items.Add(this.btn_themChiPhi);
            this.menu9.Name = "menu9";
            this.menu9.ShowImage = true;
            // 
            // btn_bangChiPhiSanXuatTimeline
            // 
            resources.ApplyResources(this.btn_bangChiPhiSanXuatTimeline, "btn_bangChiPhiSanXuatTimeline");
            this.btn_bangChiPhiSanXuatTimeline.Name = "btn_bangChiPhiSanXuatTimeline";
            this.btn_bangChiPhiSanXuatTimeline.ShowImage = true;
            this.btn_bangChiPhiSanXuatTimeline.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_bangChiPhiSanXuatTimeline_Click);
            // 
            // btn_themChiPhi
            // 
            resources.ApplyResources(this.btn_themChiPhi, "btn_themChiPhi");
            this.btn_themChiPhi.Name = "btn_themChiPhi";
            this.btn_themChiPhi.ShowImage = true;
            this.btn_themChiPhi.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_themChiPhi_Click);
            // 
            // menu7
            // 
            resources.ApplyResources(this.menu7, "menu7");
            this.menu7.Items.Add(this.btn_thueVAT);
            this.menu7.Items.Add(this.btn_laiVay);
            this.menu7.Name = "menu7";
            this.menu7.ShowImage = true;
            // 
            // btn_thueVAT
            // 
            resources.ApplyResources(this.btn_thueVAT, "btn_thueVAT");
            this.btn_thueVAT.Name = "btn_thueVAT";
            this.btn_thueVAT.ShowImage = true;
            this.btn_thueVAT.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_thueVAT_Click);
            // 
            // btn_laiVay
            // 
            resources.ApplyResources(this.btn_laiVay, "btn_laiVay");
            this.btn_laiVay.Name = "btn_laiVay";
            this.btn_laiVay.ShowImage = true;
            this.btn_laiVay.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_laiVay_Click);
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            // 
            // btn_dongTien1
            // 
            resources.ApplyResources(this.btn_dongTien1, "btn_dongTien1");
            this.btn_dongTien1.Name = "btn_dongTien1";
            this.btn_dongTien1.ShowImage = true;
            this.btn_dongTien1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_dongTien1_Click);
            // 
            // btnXuatBaoCao
            // 
            resources.ApplyResources(this.btnXuatBaoCao, "btnXuatBaoCao");
            this.btnXuatBaoCao.Name = "btnXuatBaoCao";
            this.btnXuatBaoCao.ShowImage = true;
            this.btnXuatBaoCao.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnXuatBaoCao_Click);
            // 
            // btn_chayDoNhay
            // 
            resources.ApplyResources(this.btn_chayDoNhay, "btn_chayDoNhay");
            this.btn_chayDoNhay.Name = "btn_chayDoNhay";
            this.btn_chayDoNhay.ShowImage = true;
            this.btn_chayDoNhay.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_chayDoNhay_Click);
            // 
            // group3
            // 
            this.group3.Items.Add(this.menu_hangMuc);
            this.group3.Items.Add(this.btn_hamMoRong);
            this.group3.Items.Add(this.btn_loiRepTMDT);
            this.group3.Items.Add(this.btn_MucLuc);
            this.group3.Items.Add(this.menu2);
            this.group3.Items.Add(this.btn_AnHienCotTimline);
            resources.ApplyResources(this.group3, "group3");
            this.group3.Name = "group3";
            // 
            // menu_hangMuc
            // 
            resources.ApplyResources(this.menu_hangMuc, "menu_hangMuc");
            this.menu_hangMuc.Items.Add(this.btn_themHangMucXD);
            this.menu_hangMuc.Items.Add(this.btn_xoaHangMuc);
            this.menu_hangMuc.Name = "menu_hangMuc";
            this.menu_hangMuc.ShowImage = true;
            // 
            // btn_themHangMucXD
            // 
            resources.ApplyResources(this.btn_themHangMucXD, "btn_themHangMucXD");
            this.btn_themHangMucXD.Name = "btn_themHangMucXD";
            this.btn_themHangMucXD.ShowImage = true;
            this.btn_themHangMucXD.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_themHangMuc_Click);
            // 
            // btn_xoaHangMuc
            // 
            resources.ApplyResources(this.btn_xoaHangMuc, "btn_xoaHangMuc");
            this.btn_xoaHangMuc.Name = "btn_xoaHangMuc";
            this.btn_xoaHangMuc.ShowImage = true;
            this.btn_xoaHangMuc.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_xoaHangMuc_Click);
            // 
            // btn_hamMoRong
            // 
            resources.ApplyResources(this.btn_hamMoRong, "btn_hamMoRong");
            this.btn_hamMoRong.Name = "btn_hamMoRong";
            this.btn_hamMoRong.ShowImage = true;
            this.btn_hamMoRong.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_hamMoRong_Click);
            // 
            // btn_loiRepTMDT
            // 
            resources.ApplyResources(this.btn_loiRepTMDT, "btn_loiRepTMDT");
            this.btn_loiRepTMDT.Name = "btn_loiRepTMDT";
            this.btn_loiRepTMDT.ShowImage = true;
            this.btn_loiRepTMDT.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_loiRepTMDT_Click);
            // 
            // btn_MucLuc
            // 
            resources.ApplyResources(this.btn_MucLuc, "btn_MucLuc");
            this.btn_MucLuc.Name = "btn_MucLuc";
            this.btn_MucLuc.ShowImage = true;
            this.btn_MucLuc.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_MucLuc_Click);
            // 
            // menu2
            // 
            resources.ApplyResources(this.menu2, "menu2");
            this.menu2.Items.Add(this.btn_hienBangNoiSuy);
            this.menu2.Items.Add(this.btn_anBangNoiSuy);
            this.menu2.Items.Add(this.btn_hienBangHeSoVung);
            this.menu2.Items.Add(this.btn_anBangHeSoVung);
            this.menu2.Name = "menu2";
            this.menu2.ShowImage = true;
            // 
            // btn_hienBangNoiSuy
            // 
            resources.ApplyResources(this.btn_hienBangNoiSuy, "btn_hienBangNoiSuy");
            this.btn_hienBangNoiSuy.Name = "btn_hienBangNoiSuy";
            this.btn_hienBangNoiSuy.ShowImage = true;
            this.btn_hienBangNoiSuy.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_hienBangNoiSuy_Click);
            // 
            // btn_anBangNoiSuy
            // 
            resources.ApplyResources(this.btn_anBangNoiSuy, "btn_anBangNoiSuy");
            this.btn_anBangNoiSuy.Name = "btn_anBangNoiSuy";
            this.btn_anBangNoiSuy.ShowImage = true;
            this.btn_anBangNoiSuy.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_anBangNoiSuy_Click);
            // 
            // btn_hienBangHeSoVung
            // 
            resources.ApplyResources(this.btn_hienBangHeSoVung, "btn_hienBangHeSoVung");
            this.btn_hienBangHeSoVung.Name = "btn_hienBangHeSoVung";
            this.btn_hienBangHeSoVung.ShowImage = true;
            this.btn_hienBangHeSoVung.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_hienBangHeSoVung_Click);
            // 
            // btn_anBangHeSoVung
            // 
            resources.ApplyResources(this.btn_anBangHeSoVung, "btn_anBangHeSoVung");
            this.btn_anBangHeSoVung.Name = "btn_anBangHeSoVung";
            this.btn_anBangHeSoVung.ShowImage = true;
            this.btn_anBangHeSoVung.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_anBangHeSoVung_Click);
            // 
            // btn_AnHienCotTimline
            // 
            resources.ApplyResources(this.btn_AnHienCotTimline, "btn_AnHienCotTimline");
            this.btn_AnHienCotTimline.Name = "btn_AnHienCotTimline";
            this.btn_AnHienCotTimline.ShowImage = true;
            this.btn_AnHienCotTimline.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_AnHienCotTimline_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // Ribbon1
            // 
            this.Name = "Ribbon1";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.group4.ResumeLayout(false);
            this.group4.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.group3.ResumeLayout(false);
            this.group3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_hamMoRong;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group3;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group4;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_lienHe;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_taoDuAnMoi;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_openDuAnCu;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_thongTinDuDan;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_loiRepTMDT;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_kichHoatKhoaCung;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_dangKyThongTinKhach;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_themHangMucXD;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_xoaHangMuc;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_phanBoVDTXDtheoTienDo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_tienDat;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_themThuaDat;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_doanhThu;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_themSanPham;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_themChiPhi;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_bangChiPhiSanXuatTimeline;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_dongTien1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_thueVAT;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_laiVay;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_tienDoSuDungVon;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_chayDoNhay;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_lapBangPhanBoTheoHM;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_themHangMucPhanBo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_xoaThuaDat;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_xoaSanPham;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_lapBangTinh;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_themHM_PhanBo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_themThuaDatPhanBo;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnXuatBaoCao;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_hienBangNoiSuy;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_anBangNoiSuy;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_hienBangHeSoVung;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_anBangHeSoVung;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_PPlapTMDT;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_1GPMB;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_xayDungThietBi;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_TMDT;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu8;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu4;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu5;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator2;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu6;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu7;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu9;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnu_thongTin;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_phienBan;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu_hangMuc;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_MucLuc;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_loaiCongTrinhChinh;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator4;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btn_AnHienCotTimline;
    }
}
