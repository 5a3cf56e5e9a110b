using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace CheckLicenseWF.Data
{
    /// <summary>
    /// Tạo sẵn toàn bộ dữ liệu Winform cần vào thư mục dữ liệu một lần.
    /// Các nghiệp vụ phía sau không phải tự kiểm tra và tạo dữ liệu nữa.
    /// </summary>
    internal class QuanLyData
    {
        /// <summary>
        /// Not used; the data folder comes from CALVEVIK.Bien.PathThuMucData.
        /// </summary>
        private const string TenThuMucGoc = "CheckLicenseTELTAREN-FS";
        private const string TenThuMucDuLieu = "Data";
        private const string TenFileMarker = ".dau_van_tai_nguyen.txt";
        /// <summary>
        /// The "Local\" prefix limits the mutex to the current Windows session, so only processes
        /// of the same login session wait on each other.
        /// </summary>
        private const string TenMutex = @"Local\TELTAREN-FS_DamBaoTaiNguyen_Winform";

        /// <summary>
        /// Read once when the class is first used; later changes to the source value are not seen.
        /// </summary>
        public static string ThuMucData = CALVEVIK.Bien.PathThuMucData;

        private enum CheDoCapNhat
        {
            /// <summary>Cập nhật file nhúng nếu phiên bản DLL thay đổi.</summary>
            CapNhatKhiThayDoiDauVan,
            /// <summary>Chỉ tạo lần đầu, không ghi đè file user có thể đang bảo trì.</summary>
            ChiTaoKhiThieu
        }

        private sealed class MoTaTaiNguyen
        {
            public string TenFileTuongDoi;
            public string DuoiEmbedded;
            public bool BatBuoc;
            public bool KiemTraRong;
            public bool ReadOnly;
            public bool Hidden;
            public CheDoCapNhat CheDo;

            public MoTaTaiNguyen(
                string tenFileTuongDoi,
                string duoiEmbedded,
                bool batBuoc,
                bool kiemTraRong,
                bool readOnly,
                bool hidden,
                CheDoCapNhat cheDo)
            {
                TenFileTuongDoi = tenFileTuongDoi;
                DuoiEmbedded = duoiEmbedded;
                BatBuoc = batBuoc;
                KiemTraRong = kiemTraRong;
                ReadOnly = readOnly;
                Hidden = hidden;
                CheDo = cheDo;
            }
        }

        /// <summary>
        /// Each entry maps a file in the data folder to an embedded resource suffix; the
        /// fingerprint and the readiness check both walk this list, so adding a file here changes
        /// the fingerprint and forces one full redeploy.
        /// </summary>
        private static readonly MoTaTaiNguyen[] DanhSachTaiNguyen = new[]
        {
            // File template là deliverable người dùng in. Không đặt ReadOnly để lần sau chương trình vẫn
            // có thể cập nhật nếu DLL có Template.xlsx mới hơn.
            new MoTaTaiNguyen(
                "Template.xlsx",
                TaoDuoiEmbedded(@"Data\Template.xlsx"),
                batBuoc: true,
                kiemTraRong: true,
                readOnly: false,
                hidden: false,
                cheDo: CheDoCapNhat.CapNhatKhiThayDoiDauVan),

            new MoTaTaiNguyen(
                "SVDT_2023_QD.816.BXD.db",
                TaoDuoiEmbedded(@"Data\SVDT_2023_QD.816.BXD.db"),
                batBuoc: true,
                kiemTraRong: true,
                readOnly: false,
                hidden: true,
                cheDo: CheDoCapNhat.CapNhatKhiThayDoiDauVan),

            new MoTaTaiNguyen(
                "SVDT_2024_QD.409.BXD.db",
                TaoDuoiEmbedded(@"Data\SVDT_2024_QD.409.BXD.db"),
                batBuoc: true,
                kiemTraRong: true,
                readOnly: false,
                hidden: true,
                cheDo: CheDoCapNhat.CapNhatKhiThayDoiDauVan),

            new MoTaTaiNguyen(
                "SVDT_2025_QD.425.BXD.db",
                TaoDuoiEmbedded(@"Data\SVDT_2025_QD.425.BXD.db"),
                batBuoc: true,
                kiemTraRong: true,
                readOnly: false,
                hidden: true,
                cheDo: CheDoCapNhat.CapNhatKhiThayDoiDauVan),

            new MoTaTaiNguyen(
                "DatabaseQLDA_TV_K.db",
                TaoDuoiEmbedded(@"Data\DatabaseQLDA_TV_K.db"),
                batBuoc: true,
                kiemTraRong: true,
                readOnly: false,
                hidden: true,
                cheDo: CheDoCapNhat.CapNhatKhiThayDoiDauVan),

            new MoTaTaiNguyen(
                "versionTELTAREN-FS.txt",
                TaoDuoiEmbedded(@"Data\versionTELTAREN-FS.txt"),
                batBuoc: true,
                kiemTraRong: true,
                readOnly: false,
                hidden: false,
                cheDo: CheDoCapNhat.CapNhatKhiThayDoiDauVan),
        };

        /// <summary>
        /// Relative names may contain subfolders; the deploy loop creates them.
        /// </summary>
        public static string LayDuongDan(string tenFileTuongDoi)
        {
            return Path.Combine(ThuMucData, tenFileTuongDoi);
        }

        /// <summary>
        /// Embedded resource names use dots for folders, so @"Data\Template.xlsx" becomes
        /// ".Data.Template.xlsx" and is matched by suffix.
        /// </summary>
        private static string TaoDuoiEmbedded(string duongDanTrongProject)
        {
            return "." + duongDanTrongProject.Replace('\\', '.').Replace('/', '.');
        }

        /// <summary>
        /// Đảm bảo các tài nguyên nhúng đã được giải nén vào thư mục dữ liệu.
        /// Nếu thư mục dữ liệu đã sẵn sàng và dấu vân tài nguyên nhúng không đổi thì thoát ngay.
        /// </summary>
        public static void DamBaoTaiNguyenDaSanSang()
        {
            Mutex mutex = null;
            try
            {
                // Created without ownership; WaitOne below acquires it.
                mutex = new Mutex(false, TenMutex);
                // Giới hạn chờ 5s thay vì vô hạn để nhiều tiến trình mở cùng lúc
                // không bị treo mãi ở bước khởi tạo. Nếu Mutex bị giữ lâu hơn thì bỏ qua —
                // dữ liệu có lẽ vẫn đang được tiến trình khác tạo xong.
                if (!mutex.WaitOne(TimeSpan.FromSeconds(5)))
                {
                    // When the wait times out, nothing is deployed and the mutex was never
                    // acquired; the release in finally then throws and is swallowed.
                    return;
                }

                Directory.CreateDirectory(ThuMucData);

                string duongDanMarker = Path.Combine(ThuMucData, TenFileMarker);
                Assembly asm = typeof(QuanLyData).Assembly;
                // Computed before the check so the same value is compared and later written to the
                // marker.
                string dauVanHienTai = TinhDauVanTaiNguyen(asm);

                if (!CoCanTrienKhai(duongDanMarker, dauVanHienTai))
                {
                    return;
                }

                foreach (MoTaTaiNguyen mt in DanhSachTaiNguyen)
                {
                    string duongDanDich = Path.Combine(ThuMucData, mt.TenFileTuongDoi);
                    string thuMucDich = Path.GetDirectoryName(duongDanDich);

                    if (!string.IsNullOrEmpty(thuMucDich))
                    {
                        Directory.CreateDirectory(thuMucDich);
                    }

                    // Files in ChiTaoKhiThieu mode are written only when absent, so user edits
                    // survive an update; all current entries use the other mode and are always
                    // overwritten.
                    bool chiTaoKhiThieu = mt.CheDo == CheDoCapNhat.ChiTaoKhiThieu;
                    if (chiTaoKhiThieu && File.Exists(duongDanDich))
                    {
                        continue;
                    }

                    GhiEmbeddedRaFile(asm, mt.DuoiEmbedded, duongDanDich);

                    // Thuộc tính READ-ONLY phải đặt sau khi ghi xong và ghi marker sau cùng.
                    DatThuocTinhTapTin(duongDanDich, mt.ReadOnly, mt.Hidden);
                }

                // Marker chỉ được cập nhật khi mọi file đã được ghi xong.
                // Gỡ thuộc tính Hidden/ReadOnly của marker trước khi ghi đè, ghi xong thì ẩn lại.
                DatThuocTinhTapTin(duongDanMarker, laReadOnly: false, laHidden: false);
                // Written last, so a crash mid-deploy leaves the old fingerprint and the next run
                // redeploys everything.
                File.WriteAllText(duongDanMarker, dauVanHienTai);
                DatThuocTinhTapTin(duongDanMarker, laReadOnly: false, laHidden: true);
            }
            finally
            {
                try { if (mutex != null) mutex.ReleaseMutex(); } catch { }
                try { if (mutex != null) mutex.Dispose(); } catch { }
            }
        }

        /// <summary>
        /// Redeploy is needed when the marker is missing, its fingerprint differs, or a required
        /// file is missing or, if checked, empty.
        /// </summary>
        private static bool CoCanTrienKhai(string duongDanMarker, string dauVanHienTai)
        {
            if (!File.Exists(duongDanMarker))
            {
                return true;
            }

            string dauVanCu = File.ReadAllText(duongDanMarker).Trim();
            if (!string.Equals(dauVanCu, dauVanHienTai, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            foreach (MoTaTaiNguyen mt in DanhSachTaiNguyen)
            {
                if (!mt.BatBuoc)
                {
                    continue;
                }

                string duongDan = Path.Combine(ThuMucData, mt.TenFileTuongDoi);
                if (!File.Exists(duongDan))
                {
                    return true;
                }

                if (mt.KiemTraRong)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(duongDan);
                        // A zero-length file is treated as a broken earlier copy and triggers
                        // redeploy.
                        if (fi.Length <= 0)
                        {
                            return true;
                        }
                    }
                    catch
                    {
                        // A file whose size cannot be read is also treated as needing redeploy.
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Băm tên + kích thước + một đoạn đầu/cuối của resource thay vì đọc toàn bộ DB.
        /// </summary>
        private static string TinhDauVanTaiNguyen(Assembly asm)
        {
            // Hashes, for each listed resource in list order, its full name, its 8-byte length and
            // up to 64 bytes from each end; reordering the list changes the fingerprint.
            using (SHA256 sha = SHA256.Create())
            {
                foreach (MoTaTaiNguyen mt in DanhSachTaiNguyen)
                {
                    string tenResource = TimTenTaiNguyenDayDu(asm, mt.DuoiEmbedded);
                    byte[] tenByte = Encoding.UTF8.GetBytes(tenResource);
                    sha.TransformBlock(tenByte, 0, tenByte.Length, null, 0);

                    using (Stream s = asm.GetManifestResourceStream(tenResource))
                    {
                        if (s == null)
                        {
                            throw new InvalidOperationException("Stream null: " + tenResource);
                        }

                        long kichThuoc = -1;
                        // A length of -1 is hashed when the stream cannot report one, keeping the
                        // input layout fixed.
                        try { kichThuoc = s.Length; } catch { }

                        byte[] kichThuocByte = BitConverter.GetBytes(kichThuoc);
                        sha.TransformBlock(kichThuocByte, 0, kichThuocByte.Length, null, 0);

                        // Đủ để phát hiện thay đổi mà không phải hash toàn bộ DB.
                        byte[] dauFile = DocMotDoan(s, 0, 64);
                        sha.TransformBlock(dauFile, 0, dauFile.Length, null, 0);

                        // For a resource shorter than 64 bytes the tail read starts at 0 and
                        // repeats the head bytes.
                        byte[] cuoiFile = kichThuoc > 0
                            ? DocMotDoan(s, Math.Max(0, kichThuoc - 64), 64)
                            : new byte[0];
                        sha.TransformBlock(cuoiFile, 0, cuoiFile.Length, null, 0);
                    }
                }

                sha.TransformFinalBlock(new byte[0], 0, 0);
                return ByteToHex(sha.Hash);
            }
        }

        /// <summary>
        /// Returns up to count bytes from offset, or an empty array on non-seekable streams, end of
        /// data or any error.
        /// </summary>
        private static byte[] DocMotDoan(Stream s, long offset, int count)
        {
            try
            {
                if (!s.CanSeek)
                {
                    return new byte[0];
                }

                s.Position = offset;
                byte[] ketQua = new byte[count];
                // A single Read may return fewer bytes than asked; the shorter result is trimmed,
                // not retried.
                int daDoc = s.Read(ketQua, 0, count);
                if (daDoc <= 0)
                {
                    return new byte[0];
                }

                if (daDoc == count)
                {
                    return ketQua;
                }

                byte[] phanDaDoc = new byte[daDoc];
                Buffer.BlockCopy(ketQua, 0, phanDaDoc, 0, daDoc);
                return phanDaDoc;
            }
            catch
            {
                return new byte[0];
            }
        }

        private static void GhiEmbeddedRaFile(Assembly asm, string duoiTaiNguyen, string duongDanDich)
        {
            string tenResource = TimTenTaiNguyenDayDu(asm, duoiTaiNguyen);

            using (Stream nguon = asm.GetManifestResourceStream(tenResource))
            {
                if (nguon == null)
                {
                    throw new InvalidOperationException("Stream null: " + tenResource);
                }

                // Nếu file đã tồn tại thì phải gỡ ReadOnly/Hidden trước khi ghi đè,
                // nếu không FileStream với FileMode.Create sẽ ném UnauthorizedAccessException.
                DatThuocTinhTapTin(duongDanDich, laReadOnly: false, laHidden: false);

                // FileMode.Create truncates an existing file; FileShare.None makes this throw if
                // another program holds the file open, which aborts the whole deploy before the
                // marker is written.
                using (FileStream fs = new FileStream(duongDanDich, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    nguon.CopyTo(fs);
                }
            }
        }

        private static string TimTenTaiNguyenDayDu(Assembly asm, string duoiTaiNguyen)
        {
            // The first resource whose name ends with the suffix wins, so two resources sharing a
            // suffix cannot be told apart.
            string kq = asm.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith(duoiTaiNguyen, StringComparison.OrdinalIgnoreCase));

            if (kq == null)
            {
                // The error lists every embedded name so a mistyped suffix can be seen directly.
                string danhSach = string.Join("\n", asm.GetManifestResourceNames());
                throw new InvalidOperationException(
                    "Khong tim thay embedded resource ket thuc bang: " + duoiTaiNguyen +
                    "\nDanh sach resource:\n" + danhSach);
            }

            return kq;
        }

        /// <summary>
        /// Sets or clears only ReadOnly and Hidden, keeping other attributes; a missing file or any
        /// failure is silently ignored.
        /// </summary>
        private static void DatThuocTinhTapTin(string duongDan, bool laReadOnly, bool laHidden)
        {
            try
            {
                if (!File.Exists(duongDan))
                {
                    return;
                }

                FileAttributes thuocTinh = File.GetAttributes(duongDan);

                if (laReadOnly)
                {
                    thuocTinh |= FileAttributes.ReadOnly;
                }
                else
                {
                    thuocTinh = thuocTinh & ~FileAttributes.ReadOnly;
                }

                if (laHidden)
                {
                    thuocTinh |= FileAttributes.Hidden;
                }
                else
                {
                    thuocTinh = thuocTinh & ~FileAttributes.Hidden;
                }

                File.SetAttributes(duongDan, thuocTinh);
            }
            catch
            {
                // ignore
            }
        }

        private static string ByteToHex(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return string.Empty;
            }

            // Yields uppercase hex without separators; CoCanTrienKhai compares it ignoring case.
            return BitConverter.ToString(data).Replace("-", string.Empty);
        }

        /// <summary>
        /// Writes every embedded resource name to the debug output, for checking the suffixes used
        /// above.
        /// </summary>
        public static void InDanhSachTaiNguyenNhungRaOutput()
        {
            Assembly asm = typeof(QuanLyData).Assembly;
            foreach (string ten in asm.GetManifestResourceNames())
            {
                System.Diagnostics.Debug.WriteLine(ten);
            }
        }
    }
}
