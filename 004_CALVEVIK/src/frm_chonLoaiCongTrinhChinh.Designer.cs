namespace CALVEVIK
{
    partial class frm_chonLoaiCongTrinhChinh
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.cbb_nhomCongTrinh = new System.Windows.Forms.ComboBox();
            this.lbl_nhomCongTrinh = new System.Windows.Forms.Label();
            this.cbb_capCongTrinh = new System.Windows.Forms.ComboBox();
            this.lbl_capCongTrinh = new System.Windows.Forms.Label();
            this.cbb_loaiCongTrinh = new System.Windows.Forms.ComboBox();
            this.lbl_loaiCongTrinh = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_dongY = new System.Windows.Forms.Button();
            this.btn_Huy = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Cbb_loaiPCCC = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(722, 299);
            this.panel1.TabIndex = 0;
            // 
            // groupBox9
            // 
            this.groupBox9.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox9.Controls.Add(this.cbb_nhomCongTrinh);
            this.groupBox9.Controls.Add(this.lbl_nhomCongTrinh);
            this.groupBox9.Controls.Add(this.cbb_capCongTrinh);
            this.groupBox9.Controls.Add(this.lbl_capCongTrinh);
            this.groupBox9.Controls.Add(this.cbb_loaiCongTrinh);
            this.groupBox9.Controls.Add(this.lbl_loaiCongTrinh);
            this.groupBox9.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox9.Location = new System.Drawing.Point(10, 6);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(702, 185);
            this.groupBox9.TabIndex = 8;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Chọn loại công trình chính của dự án:";
            // 
            // cbb_nhomCongTrinh
            // 
            this.cbb_nhomCongTrinh.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbb_nhomCongTrinh.FormattingEnabled = true;
            this.cbb_nhomCongTrinh.Items.AddRange(new object[] {
            "I. CÔNG TRÌNH XÂY DỰNG DÂN DỤNG",
            "Công trình nhà ở",
            "Công trình giáo dục, đào tạo, nghiên cứu",
            "Công trình y tế",
            "Công trình thể thao",
            "Công trình văn hóa",
            "Công trình đa năng; Trụ sở, văn phòng làm việc",
            "Công trình dịch vụ (khách sạn)",
            "II. CÔNG TRÌNH CÔNG NGHIỆP",
            "Công trình sản xuất vật liệu xây dựng, sản phẩm xây dựng",
            "Công trình luyện kim và cơ khí chế tạo",
            "Công trình công nghiệp dầu khí",
            "Công trình năng lượng",
            "Đường dây",
            "Trạm biến áp",
            "Công trình công nghiệp nhẹ",
            "Công trình nhà xưởng và kho chuyên dụng",
            "III. CÔNG TRÌNH HẠ TẦNG KỸ THUẬT",
            "Công trình cấp nước",
            "Công trình nhà máy cấp nước sinh hoạt",
            "Tuyến ống cấp nước",
            "Công trình thoát nước",
            "Tuyến cống thoát nước mưa, nước thải",
            "Công trình hạ tầng Kỹ thuật khu công nghiệp, khu đô thị",
            "Công trình thông tin truyền thông",
            "IV. CÔNG TRÌNH GIAO THÔNG",
            "Công trình đường bộ",
            "Đường bê tông xi măng",
            "Đường bê tông nhựa, thấm nhập nhựa, láng nhựa",
            "Công trình cầu đường bộ",
            "Công trình đường cất hạ cánh",
            "V. CÔNG TRÌNH NÔNG NGHIỆP VÀ PHÁT TRIỂN NÔNG THÔN",
            "Công trình kênh bê tông",
            "Công trình đầu mối trạm bơm tưới, tiêu",
            "Công trình hồ chứa nước"});
            this.cbb_nhomCongTrinh.Location = new System.Drawing.Point(161, 144);
            this.cbb_nhomCongTrinh.Name = "cbb_nhomCongTrinh";
            this.cbb_nhomCongTrinh.Size = new System.Drawing.Size(536, 26);
            this.cbb_nhomCongTrinh.TabIndex = 7;
            // 
            // lbl_nhomCongTrinh
            // 
            this.lbl_nhomCongTrinh.AutoSize = true;
            this.lbl_nhomCongTrinh.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_nhomCongTrinh.Location = new System.Drawing.Point(13, 148);
            this.lbl_nhomCongTrinh.Name = "lbl_nhomCongTrinh";
            this.lbl_nhomCongTrinh.Size = new System.Drawing.Size(138, 18);
            this.lbl_nhomCongTrinh.TabIndex = 6;
            this.lbl_nhomCongTrinh.Text = "3. Nhóm công trình:";
            // 
            // cbb_capCongTrinh
            // 
            this.cbb_capCongTrinh.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbb_capCongTrinh.FormattingEnabled = true;
            this.cbb_capCongTrinh.Items.AddRange(new object[] {
            "Cấp đặc biệt",
            "Cấp I",
            "Cấp II",
            "Cấp III",
            "Cấp IV"});
            this.cbb_capCongTrinh.Location = new System.Drawing.Point(161, 94);
            this.cbb_capCongTrinh.Name = "cbb_capCongTrinh";
            this.cbb_capCongTrinh.Size = new System.Drawing.Size(536, 26);
            this.cbb_capCongTrinh.TabIndex = 5;
            // 
            // lbl_capCongTrinh
            // 
            this.lbl_capCongTrinh.AutoSize = true;
            this.lbl_capCongTrinh.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_capCongTrinh.Location = new System.Drawing.Point(13, 98);
            this.lbl_capCongTrinh.Name = "lbl_capCongTrinh";
            this.lbl_capCongTrinh.Size = new System.Drawing.Size(124, 18);
            this.lbl_capCongTrinh.TabIndex = 4;
            this.lbl_capCongTrinh.Text = "2. Cấp công trình:";
            // 
            // cbb_loaiCongTrinh
            // 
            this.cbb_loaiCongTrinh.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbb_loaiCongTrinh.FormattingEnabled = true;
            this.cbb_loaiCongTrinh.Items.AddRange(new object[] {
            "Công trình dân dụng",
            "Công trình công nghiệp",
            "Công trình hạ tầng kỹ thuật",
            "Công trình giao thông",
            "Công trình nông nghiệp và phát triển nông thôn"});
            this.cbb_loaiCongTrinh.Location = new System.Drawing.Point(161, 43);
            this.cbb_loaiCongTrinh.Name = "cbb_loaiCongTrinh";
            this.cbb_loaiCongTrinh.Size = new System.Drawing.Size(536, 26);
            this.cbb_loaiCongTrinh.TabIndex = 3;
            this.cbb_loaiCongTrinh.SelectedIndexChanged += new System.EventHandler(this.cbb_loaiCongTrinh_SelectedIndexChanged);
            // 
            // lbl_loaiCongTrinh
            // 
            this.lbl_loaiCongTrinh.AutoSize = true;
            this.lbl_loaiCongTrinh.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_loaiCongTrinh.Location = new System.Drawing.Point(13, 48);
            this.lbl_loaiCongTrinh.Name = "lbl_loaiCongTrinh";
            this.lbl_loaiCongTrinh.Size = new System.Drawing.Size(125, 18);
            this.lbl_loaiCongTrinh.TabIndex = 0;
            this.lbl_loaiCongTrinh.Text = "1. Loại công trình:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 299);
            this.panel2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(722, 74);
            this.panel2.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox1.Controls.Add(this.btn_dongY);
            this.groupBox1.Controls.Add(this.btn_Huy);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(702, 48);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // btn_dongY
            // 
            this.btn_dongY.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btn_dongY.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_dongY.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_dongY.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btn_dongY.Location = new System.Drawing.Point(26, 12);
            this.btn_dongY.Name = "btn_dongY";
            this.btn_dongY.Size = new System.Drawing.Size(123, 30);
            this.btn_dongY.TabIndex = 8;
            this.btn_dongY.Text = "Đồng ý";
            this.btn_dongY.UseVisualStyleBackColor = false;
            this.btn_dongY.Click += new System.EventHandler(this.btn_dongY_Click);
            // 
            // btn_Huy
            // 
            this.btn_Huy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btn_Huy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Huy.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Huy.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btn_Huy.Location = new System.Drawing.Point(549, 13);
            this.btn_Huy.Name = "btn_Huy";
            this.btn_Huy.Size = new System.Drawing.Size(123, 30);
            this.btn_Huy.TabIndex = 9;
            this.btn_Huy.Text = "Hủy";
            this.btn_Huy.UseVisualStyleBackColor = false;
            this.btn_Huy.Click += new System.EventHandler(this.btn_Huy_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.groupBox2.Controls.Add(this.Cbb_loaiPCCC);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(10, 197);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(702, 93);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Chọn loại Dự án/Công trình chính thẩm định PCCC của dự án:";
            // 
            // Cbb_loaiPCCC
            // 
            this.Cbb_loaiPCCC.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cbb_loaiPCCC.FormattingEnabled = true;
            this.Cbb_loaiPCCC.Items.AddRange(new object[] {
            "Dự án, công trình hạ tầng kỹ thuật, công trình giao thông",
            "Dự án, công trình dầu khí, năng lượng, hóa chất",
            "Dự án, công trình dân dụng, công nghiệp khác",
            "Dự án, công trình khác"});
            this.Cbb_loaiPCCC.Location = new System.Drawing.Point(17, 43);
            this.Cbb_loaiPCCC.Name = "Cbb_loaiPCCC";
            this.Cbb_loaiPCCC.Size = new System.Drawing.Size(680, 26);
            this.Cbb_loaiPCCC.TabIndex = 3;
            // 
            // frm_chonLoaiCongTrinhChinh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 373);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "frm_chonLoaiCongTrinhChinh";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frm_chonLoaiCongTrinhChinh_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_dongY;
        private System.Windows.Forms.Button btn_Huy;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.ComboBox cbb_nhomCongTrinh;
        private System.Windows.Forms.Label lbl_nhomCongTrinh;
        private System.Windows.Forms.ComboBox cbb_capCongTrinh;
        private System.Windows.Forms.Label lbl_capCongTrinh;
        private System.Windows.Forms.ComboBox cbb_loaiCongTrinh;
        private System.Windows.Forms.Label lbl_loaiCongTrinh;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox Cbb_loaiPCCC;
    }
}
