/*
 * Holds the shared workbook vocabulary: sheet names, marker labels, database and table names,
 * fixed cell addresses on the ThongTin sheet, file-system paths and input colours, all as static
 * members reached through Bien. Each integer accessor looks up ThongTin in the active workbook on
 * every call, reads one cell's Value2 and converts it to int. Results therefore reflect the sheet
 * at that moment, and an open workbook containing ThongTin is required. Path fields are built
 * once, in textual order, when the class is first touched, so later ones depend on earlier ones.
 */
using Microsoft.Office.Interop.Excel;
using System;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
namespace CALVEVIK
{
    /// <summary>
    /// Callers shown here use only static members; the one instance field further down is set up
    /// only if a Bien object is created.
    /// </summary>
    public class Bien
    {


    


        public static string progId = "TELTAREN-FS";

        //TÊN SHEET BÁO CÁO
        public static string nameS_MucLuc = "MucLuc";
        /// <summary>
        /// These names are public static fields that are not readonly, so any code can reassign one
        /// and every later lookup through it then targets another sheet; the const members further
        /// down cannot change and are copied into calling code at compile time.
        /// </summary>
        public static string nameS_BaoCao = "BAOCAO";
        public static string nameS_ThuyetMinh = "TM";
        public static string nameS_TMDT = "TMDT";
        public static string nameS_TMDT_ = "_TMDT";
        public static string nameS_GPMB = "1.GPMB";

        public static string nameS_XD = "2.XDTB";
        public static string nameS_XD_ = "_2.XDTB";
        public static string nameS_HamMR = "2.1.HMR";
        public static string nameS_ChiSoGia = "CSGL";
        public static string nameS_DuPhong = "3.DP";
        public static string nameS_DuPhong_ = "_3.DP";
        public static string nameS_VonDTXD = "4.1.VonDTXD";
        public static string nameS_VonDTXD_ = "4.1.VonDTXD_";
        public static string nameS_PhanBoHM = "4.2.PB.HM";
        public static string nameS_PhanBoHM_ = "4.2.PB.HM_";
        public static string nameS_TienDat = "5.Dat";
        public static string nameS_DoanhThu1 = "6.Dthu1";
        public static string nameS_DoanhThu2 = "6.Dthu2";

        public static string nameS_PBCPSP = "7.PB.SP";
        public static string nameS_PBCPSP1 = "7.PB.SP1";
        public static string nameS_PBCPSP2 = "7.PB.SP2";

        /// <summary>
        /// Markers read by resetThemChiPhi: the cost blocks in column A of 8.CPSX / 8.CPBH (the
        /// variable costs run from Bphi, under the period-index row, to Dphi; the fixed costs from
        /// Dphi to CP-vat, so the block between cpbhNhap and cpqlNhap is empty), the linked rows of
        /// the allocation sheets, and the labels written on a new cost line.
        /// </summary>
        public static class TieuChiSX
        {
            public const string cpsxNhap = "Bphi";
            public const string cpbhNhap = "Dphi";
            public const string cpqlNhap = "Dphi";
            public const string cpkhNhap = "CP-vat";
            public const string hQuaKD = "Dsp";
            public const string hheMua = "Ghm";
            public const string cpKhac = "Gpbxd";
        }
        /// <summary>
        /// Label texts. loai_Bphi_Dphi keeps a trailing space, so joined with c_ngan_Bphi it reads
        /// "Chi phí biến đổi" and with c_ngan_Dphi it reads "Chi phí cố định".
        /// </summary>
        public static class PTTieuChi
        {
            public const string Cdau = "Cdau";
            public const string Ccuoi = "Ccuoi";
            public const string Ctong = "Ctong";
            public const string loai_Bphi_Dphi = "Chi phí ";
            public const string c_ngan_Bphi = "biến đổi";
            public const string c_ngan_Dphi = "cố định";
            public const string nhanGiaTri = "Giá trị";
            public const string nhanHeSoSuDung = "Hệ số sử dụng";
            public const string nhanTenDong = "Tỷ lệ";
            public const string doanhThu = "Doanh thu";
            public const string cpdtxd = "Chi phí đầu tư xây dựng";
            public const string nhan_tenDoiTuong = "Đối tượng";
        }

        public static string nameS_CPSX = "8.CPSX";
        public static string nameS_CPBH = "8.CPBH";
        public static string nameS_VLĐ = "8.VLĐ";
        public static string nameS_VLĐ_ = "_8.VLĐ";

        public static string nameS_TNDN1 = "9.TNDN1";

        public static string nameS_TNDN2 = "9.TNDN2";


        public static string nameS_VatTNDN = "9.Vat+TNDN";
        public static string nameS_VatTNDN1 = "9.Vat+TNDN1";
        public static string nameS_VatTNDN2 = "9.Vat+TNDN2";

        public static string nameS_LaiVay = "10.LaiVay";

        public static string nameS_DongTien = "11.D.TIEN";

        public static string nameS_DongTien1 = "12.D.TIEN1";
        public static string nameS_DongTien1_1 = "12.D.TIEN1.1";
        public static string nameS_DongTien1_2 = "12.D.TIEN1.2";

        public static string nameS_DongTien2 = "13.D.TIEN2";
        public static string nameS_DongTien2_1 = "13.D.TIEN2.1";
        public static string nameS_DongTien2_2 = "13.D.TIEN2.2";

        public static string nameS_DoNhay = "14.D.NHAY";

        //TÊN SHEET DATABASE
        public static string nameS_noiSuy = "NoiSuy";
        public static string nameS_thongTin = "ThongTin";
        public static string nameS_Vung = "Vung";
        public static string nameS_Mau = "Mau";

        //TÊN DATABASE
        public static string nameDb_SVDT;
        /// <summary>
        /// nameDb_SVDT, just above, has no initializer, so it reads null until some code assigns
        /// it.
        /// </summary>
        public const string nameDbSvdt2023 = "SVDT_2023_QD.816.BXD";
        public const string nameDbSvdt2024 = "SVDT_2024_QD.409.BXD";
        public const string nameDbSvdt2025 = "SVDT_2025_QD.425.BXD";

        public const string nameTemplate = "Template";
        public const string nameVersion = "versionTELTAREN-FS";
        public const string nameDb_TV_K = "DatabaseQLDA_TV_K";
        // TÊN BẢNG
        public static string nameTb_SVDT = "SVDT2023";
        public static string nameTb_HDSVDT = "huongDanBang";
        public static string nameTb_TV = "chiPhiTuVan";
        public static string nameTb_TV_HD = "huongDanCPTV";
        public static string nameTb_K = "chiPhiKhac";
        public static string nameTb_K_HD = "huongDanCPK";

        // Biến tên ô thiết kế
        public static string CellPP_TMDT = "C22";
        /// <summary>
        /// Addresses on the ThongTin sheet, read by the matching accessors below. Each accessor
        /// reads its field at call time, so moving an input cell in the template only needs the
        /// address changed here.
        /// </summary>
        public static string CellLoaiDoanhThu = "D18";
        public static string CellLoaiThoiGian = "B10";
        public static string CellCheckBangChiPhiSX = "D63";
        public static string CellLoaiLaiVay = "C26";
        public static string CellPPtinhChiPhi = "B64";
        public static string cellAnHienTimeLine = "B63";

        
        /// <summary>
        /// Flag cells B52 to B58, each read by the Check method whose name ends the same way; a
        /// blank flag cell reads as 0.
        /// </summary>
        public static string CellCheckXayDung = "B52";
        public static string CellCheckDat = "B53";
        public static string CellCheckDthu1 = "B54";
        public static string CellCheckDthu2 = "B55";
        public static string CellCheckCPSX = "B56";
        public static string CellCheckCPBH = "B57";
        public static string CellCheckLaiVay = "B58";

        //Vị trí lưu file
        private static string GetAppFolder()
        {
            // Tốt nhất là dùng AppDomain hoặc Environment của .NET thay vì VBA's CurDir()
            string basePath = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory may or may not end with a separator; adding one only when missing lets
            // callers append a file name directly, e.g. C:\App becomes C:\App\ while C:\App\ is
            // left as is.
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                basePath += System.IO.Path.DirectorySeparatorChar; // Chú ý ký tự phân cách thư mục
            }
            return basePath;
        }
        // Tên quản lý tạm thời
        public static string PathProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        /// <summary>
        /// Static initializers run in textual order, so PathProgramData must stay above this line;
        /// placed below, it would still be null here and Path.Combine would throw
        /// ArgumentNullException.
        /// </summary>
        public static string PathThuMucChung = System.IO.Path.Combine(PathProgramData, "CheckLicenseTELTAREN-FS");
        public static string PathThuMucData = System.IO.Path.Combine(PathThuMucChung, "Data");
        public static string licensePath = System.IO.Path.Combine(PathThuMucChung, "license.lic");
        public static string error_logPath = System.IO.Path.Combine(PathThuMucChung, "error_log.txt");



        //Tên tam thời ở cài đặt
        public static string pathCaiDat = PathThuMucChung;
        public static string BasePath = PathThuMucData;
        /// <summary>
        /// This getter reads BasePath on every call, so it follows any later assignment to
        /// BasePath.
        /// </summary>
        public static string pathNameDb
        {
            get
            {
                return BasePath;
            }
        }

        /// <summary>
        /// Computed once at type initialization, so this keeps the folder BasePath held then, even
        /// if BasePath is reassigned later.
        /// </summary>
        public static string pathTemplate = System.IO.Path.Combine(BasePath, "Template.xlsx");
        /// <summary>
        /// The add-in's own base directory with a trailing separator, separate from the ProgramData
        /// folders above.
        /// </summary>
        public static string pathSetup = GetAppFolder();


        // Thời gian hiện thị thông báo
        public static int chieuCaoDong = 20;

        public static int timeKthacHienThi = 5;

        public static int loaiPP_TMDT()
        {
            // Every accessor repeats this lookup against whichever workbook is active at call
            // time, so switching workbooks changes the result. With no workbook open,
            // ActiveWorkbook is null and the call throws; a missing ThongTin sheet makes the
            // Sheets indexer fail; a ThongTin chart sheet makes the as-cast yield null.
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            // Value2 of an empty cell is null, which Convert.ToInt32 turns into 0. A number is
            // rounded to the nearest integer with ties to even, so 2.5 gives 2 and 3.5 gives 4.
            // Text that is not a number throws FormatException.
            return Convert.ToInt32(ws.Range[CellPP_TMDT].Value2);
        }
        public static int loaiDoanhThu()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            // dataLoai_CPhi_doanhThu compares against this value, so an empty D18 matches only
            // loai 0.
            return Convert.ToInt32(ws.Range[CellLoaiDoanhThu].Value2);
        }
        public static int loaiThoiGian()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellLoaiThoiGian].Value2);
        }
        /// <summary>
        /// True when the project's revenue type (ThongTin!D18) is the given one.
        /// </summary>
        public static bool dataLoai_CPhi_doanhThu(int loai)
        {
            return loaiDoanhThu() == loai;
        }
        public static int CheckTaoBangChiPhiSX()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            // D63 is read fresh each time like the other flags, so there is no cached state to
            // reset when the sheet changes.
            return Convert.ToInt32(ws.Range[CellCheckBangChiPhiSX].Value2);
        }

        public static int loaiLaiVay()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellLoaiLaiVay].Value2);
        }

        public static int PP_tinhChiPhi()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellPPtinhChiPhi].Value2);
        }
        /// <summary>
        /// The result is an int, not a bool, so a caller testing it must pick its own rule for
        /// nonzero values; 0.4 in B63 reads as 0 and 0.6 as 1.
        /// </summary>
        public static int anHienTimeLine()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[cellAnHienTimeLine].Value2);
        }
        public static int CheckXayDung()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellCheckXayDung].Value2);
        }
        public static int CheckDat()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellCheckDat].Value2);
        }
        public static int CheckDthu1()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellCheckDthu1].Value2);
        }
        public static int CheckDthu2()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellCheckDthu2].Value2);
        }
        public static int CheckCPSX()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellCheckCPSX].Value2);
        }
        public static int CheckCPBH()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellCheckCPBH].Value2);
        }
        public static int CheckLaiVay()
        {
            Worksheet ws = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[nameS_thongTin] as Worksheet;
            return Convert.ToInt32(ws.Range[CellCheckLaiVay].Value2);
        }

        /// <summary>
        /// Instance field in a class whose other members are all static: the Chung object is
        /// created only when a Bien is constructed, and no static member here uses it.
        /// </summary>
        Chung truyvan = new Chung();

        // Màu cho các ô nhập liệu
        public const string mauHangMucCongTrinh = "#FBE5D5";
        /// <summary>
        /// Colours are hex RGB strings with a leading #. Both are consts, so callers in other
        /// assemblies keep the old value until they are rebuilt.
        /// </summary>
        public const string mauNhapLieu = "#E2F0D9";
    }


}
