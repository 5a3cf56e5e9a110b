-- Cơ sở dữ liệu suất vốn đầu tư năm 2025 (SVDT_2025_QD.425.BXD.db), dựng bằng sqlite3 khi build (001_CheckLicenseWF/Data.targets).
-- Đọc bởi Chung.selectDbSQLite / selectDbSQLiteHuongDan / timKiemFull (frm_traSuatVonDauTu, frm_traSVDT_HMR).
-- Bảng SVDT2023 giữ cùng tên trong cả ba file năm (Bien.nameTb_SVDT).
CREATE TABLE SVDT2023 (
    maBang  TEXT,
    maSVDT  TEXT,
    tenDuAn TEXT,
    donVi   TEXT,
    suatVDT REAL,
    suatXD  REAL,
    suatTB  REAL,
    quyMo   TEXT
);

CREATE TABLE huongDanBang (
    maBang   TEXT,
    huongDan TEXT
);

-- DỮ LIỆU MẪU (sample data): không phải số liệu công bố của Bộ Xây dựng.
INSERT INTO SVDT2023 VALUES ('B1', 'M.11.01', 'Nhà chung cư cao đến 5 tầng (mẫu)', '1.000 đ/m2 sàn', 9350.0, 8030.0, 660.0, 'Đến 5 tầng');
INSERT INTO SVDT2023 VALUES ('B1', 'M.11.02', 'Nhà chung cư cao từ 6 đến 10 tầng (mẫu)', '1.000 đ/m2 sàn', 11220.0, 9460.0, 990.0, 'Từ 6 đến 10 tầng');
INSERT INTO SVDT2023 VALUES ('B2', 'M.12.01', 'Trường học phổ thông (mẫu)', '1.000 đ/m2 sàn', 8360.0, 7150.0, 550.0, 'Đến 3 tầng');
INSERT INTO SVDT2023 VALUES ('B3', 'M.13.01', 'Bệnh viện đa khoa (mẫu)', '1.000 đ/giường', 1375000.0, 990000.0, 308000.0, 'Đến 250 giường');

INSERT INTO huongDanBang VALUES ('B1', 'Hướng dẫn sử dụng bảng B1 (dữ liệu mẫu): suất vốn tính trên 1 m2 sàn, chưa gồm chi phí bồi thường.');
INSERT INTO huongDanBang VALUES ('B2', 'Hướng dẫn sử dụng bảng B2 (dữ liệu mẫu): áp dụng cho trường học xây mới.');
INSERT INTO huongDanBang VALUES ('B3', 'Hướng dẫn sử dụng bảng B3 (dữ liệu mẫu): suất vốn tính trên 1 giường bệnh.');
