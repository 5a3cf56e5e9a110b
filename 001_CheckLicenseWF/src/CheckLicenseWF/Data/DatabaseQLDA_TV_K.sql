-- Cơ sở dữ liệu chi phí quản lý dự án, tư vấn và chi phí khác (DatabaseQLDA_TV_K.db), dựng bằng sqlite3
-- khi build (001_CheckLicenseWF/Data.targets).
-- Đọc bởi Chung.selectDbSQLite / selectMotPhanDbSQLite_TVDT / selectSQLHuongDanTVDT
-- (frm_chiPhiKhac: chiPhiKhac, huongDanCPK; frm_traChiPhiTuVan: chiPhiTuVan, huongDanCPTV).
-- cachTinh là một trong "=(Gxd) *", "=(Gtb) *", "=(Gxd+Gtb) *", "=TMĐT*" (form ghép thêm "K*Kđc");
-- TT chọn bảng nội suy K.n trên sheet NoiSuy (1..8).
CREATE TABLE chiPhiTuVan (
    noiDungChiPhi TEXT,
    cachTinh      TEXT,
    vanBan        TEXT,
    TT            INTEGER
);

CREATE TABLE huongDanCPTV (
    noiDungChiPhi TEXT,
    huongDan      TEXT
);

CREATE TABLE chiPhiKhac (
    noiDungChiPhi TEXT,
    cachTinh      TEXT,
    vanBan        TEXT,
    TT            INTEGER
);

CREATE TABLE huongDanCPK (
    noiDungChiPhi TEXT,
    huongDan      TEXT
);

-- DỮ LIỆU MẪU (sample data): không phải định mức công bố.
INSERT INTO chiPhiTuVan VALUES ('Chi phí lập báo cáo nghiên cứu khả thi', '=(Gxd+Gtb) *', 'Văn bản mẫu', 2);
INSERT INTO chiPhiTuVan VALUES ('Chi phí thiết kế xây dựng công trình', '=(Gxd) *', 'Văn bản mẫu', 3);
INSERT INTO chiPhiTuVan VALUES ('Chi phí thẩm tra thiết kế xây dựng', '=(Gxd) *', 'Văn bản mẫu', 4);
INSERT INTO chiPhiTuVan VALUES ('Chi phí giám sát thi công xây dựng', '=(Gxd) *', 'Văn bản mẫu', 5);
INSERT INTO chiPhiTuVan VALUES ('Chi phí giám sát lắp đặt thiết bị', '=(Gtb) *', 'Văn bản mẫu', 6);

INSERT INTO huongDanCPTV VALUES ('Chi phí lập báo cáo nghiên cứu khả thi', 'Hướng dẫn mẫu: tính theo tỷ lệ trên chi phí xây dựng và thiết bị.');
INSERT INTO huongDanCPTV VALUES ('Chi phí thiết kế xây dựng công trình', 'Hướng dẫn mẫu: tính theo tỷ lệ trên chi phí xây dựng.');
INSERT INTO huongDanCPTV VALUES ('Chi phí thẩm tra thiết kế xây dựng', 'Hướng dẫn mẫu: tính theo tỷ lệ trên chi phí xây dựng.');

INSERT INTO chiPhiKhac VALUES ('Chi phí rà phá bom mìn, vật nổ', '=(Gxd) *', 'Văn bản mẫu', 1);
INSERT INTO chiPhiKhac VALUES ('Chi phí bảo hiểm công trình', '=(Gxd) *', 'Văn bản mẫu', 2);
INSERT INTO chiPhiKhac VALUES ('Chi phí thẩm tra, phê duyệt quyết toán', '=TMĐT*', 'Văn bản mẫu', 3);
INSERT INTO chiPhiKhac VALUES ('Chi phí kiểm toán độc lập', '=TMĐT*', 'Văn bản mẫu', 7);
INSERT INTO chiPhiKhac VALUES ('Chi phí thẩm định giá thiết bị', '=(Gtb) *', 'Văn bản mẫu', 8);

INSERT INTO huongDanCPK VALUES ('Chi phí bảo hiểm công trình', 'Hướng dẫn mẫu: tính theo tỷ lệ trên chi phí xây dựng.');
INSERT INTO huongDanCPK VALUES ('Chi phí kiểm toán độc lập', 'Hướng dẫn mẫu: tính theo tỷ lệ trên tổng mức đầu tư.');
INSERT INTO huongDanCPK VALUES ('Chi phí thẩm tra, phê duyệt quyết toán', 'Hướng dẫn mẫu: tính theo tỷ lệ trên tổng mức đầu tư.');
