namespace CALVEVIK
{
    partial class frmThongTinDuAn
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_namSVDT = new System.Windows.Forms.Label();
            this.lbl_loaiThoiGian = new System.Windows.Forms.Label();
            this.lbl_lapDuAn = new System.Windows.Forms.Label();
            this.lbl_chuanBi = new System.Windows.Forms.Label();
            this.lbl_thoiGianCB = new System.Windows.Forms.Label();
            this.lbl_thoiGianXD = new System.Windows.Forms.Label();
            this.lbl_tongThoiGian = new System.Windows.Forms.Label();
            this.cbb_namSVDT = new System.Windows.Forms.ComboBox();
            this.ckb_haNoi = new System.Windows.Forms.CheckBox();
            this.cbb_loaiThoiGian = new System.Windows.Forms.ComboBox();
            this.nud_namLap = new System.Windows.Forms.NumericUpDown();
            this.nud_kyLap = new System.Windows.Forms.NumericUpDown();
            this.nud_namCB = new System.Windows.Forms.NumericUpDown();
            this.nud_kyCB = new System.Windows.Forms.NumericUpDown();
            this.nud_thoiGianCB = new System.Windows.Forms.NumericUpDown();
            this.nud_thoiGianXD = new System.Windows.Forms.NumericUpDown();
            this.nud_tongThoiGian = new System.Windows.Forms.NumericUpDown();
            this.btn_dongY = new System.Windows.Forms.Button();
            this.btn_Huy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_namSVDT
            // 
            this.lbl_namSVDT.AutoSize = true;
            this.lbl_namSVDT.Location = new System.Drawing.Point(18, 20);
            this.lbl_namSVDT.Name = "lbl_namSVDT";
            this.lbl_namSVDT.Text = "Năm công bố suất vốn đầu tư:";
            // 
            // lbl_loaiThoiGian
            // 
            this.lbl_loaiThoiGian.AutoSize = true;
            this.lbl_loaiThoiGian.Location = new System.Drawing.Point(18, 90);
            this.lbl_loaiThoiGian.Name = "lbl_loaiThoiGian";
            this.lbl_loaiThoiGian.Text = "Đơn vị thời gian tính toán:";
            // 
            // lbl_lapDuAn
            // 
            this.lbl_lapDuAn.AutoSize = true;
            this.lbl_lapDuAn.Location = new System.Drawing.Point(18, 125);
            this.lbl_lapDuAn.Name = "lbl_lapDuAn";
            this.lbl_lapDuAn.Text = "Bắt đầu nghiên cứu lập dự án (năm, quý/tháng):";
            // 
            // lbl_chuanBi
            // 
            this.lbl_chuanBi.AutoSize = true;
            this.lbl_chuanBi.Location = new System.Drawing.Point(18, 160);
            this.lbl_chuanBi.Name = "lbl_chuanBi";
            this.lbl_chuanBi.Text = "Bắt đầu chuẩn bị đầu tư (năm, quý/tháng):";
            // 
            // lbl_thoiGianCB
            // 
            this.lbl_thoiGianCB.AutoSize = true;
            this.lbl_thoiGianCB.Location = new System.Drawing.Point(18, 195);
            this.lbl_thoiGianCB.Name = "lbl_thoiGianCB";
            this.lbl_thoiGianCB.Text = "Thời gian chuẩn bị (số kỳ):";
            // 
            // lbl_thoiGianXD
            // 
            this.lbl_thoiGianXD.AutoSize = true;
            this.lbl_thoiGianXD.Location = new System.Drawing.Point(18, 230);
            this.lbl_thoiGianXD.Name = "lbl_thoiGianXD";
            this.lbl_thoiGianXD.Text = "Thời gian xây dựng (số kỳ):";
            // 
            // lbl_tongThoiGian
            // 
            this.lbl_tongThoiGian.AutoSize = true;
            this.lbl_tongThoiGian.Location = new System.Drawing.Point(18, 265);
            this.lbl_tongThoiGian.Name = "lbl_tongThoiGian";
            this.lbl_tongThoiGian.Text = "Tổng số kỳ tính toán của dự án:";
            // 
            // cbb_namSVDT
            // 
            this.cbb_namSVDT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_namSVDT.Items.AddRange(new object[] {
            "2023",
            "2024",
            "2025"});
            this.cbb_namSVDT.Location = new System.Drawing.Point(430, 17);
            this.cbb_namSVDT.Name = "cbb_namSVDT";
            this.cbb_namSVDT.Size = new System.Drawing.Size(150, 26);
            this.cbb_namSVDT.TabIndex = 0;
            // 
            // ckb_haNoi
            // 
            this.ckb_haNoi.AutoSize = true;
            this.ckb_haNoi.Location = new System.Drawing.Point(18, 55);
            this.ckb_haNoi.Name = "ckb_haNoi";
            this.ckb_haNoi.TabIndex = 1;
            this.ckb_haNoi.Text = "Dự án xây dựng tại Hà Nội";
            // 
            // cbb_loaiThoiGian
            // 
            this.cbb_loaiThoiGian.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_loaiThoiGian.Items.AddRange(new object[] {
            "Năm",
            "Quý",
            "Tháng"});
            this.cbb_loaiThoiGian.Location = new System.Drawing.Point(430, 87);
            this.cbb_loaiThoiGian.Name = "cbb_loaiThoiGian";
            this.cbb_loaiThoiGian.Size = new System.Drawing.Size(150, 26);
            this.cbb_loaiThoiGian.TabIndex = 2;
            this.cbb_loaiThoiGian.SelectedIndexChanged += new System.EventHandler(this.cbb_loaiThoiGian_SelectedIndexChanged);
            // 
            // nud_namLap
            // 
            this.nud_namLap.Location = new System.Drawing.Point(430, 122);
            this.nud_namLap.Maximum = new decimal(new int[] {
            2200,
            0,
            0,
            0});
            this.nud_namLap.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
            this.nud_namLap.Name = "nud_namLap";
            this.nud_namLap.Size = new System.Drawing.Size(80, 24);
            this.nud_namLap.TabIndex = 3;
            // 
            // nud_kyLap
            // 
            this.nud_kyLap.Location = new System.Drawing.Point(520, 122);
            this.nud_kyLap.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.nud_kyLap.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_kyLap.Name = "nud_kyLap";
            this.nud_kyLap.Size = new System.Drawing.Size(60, 24);
            this.nud_kyLap.TabIndex = 4;
            // 
            // nud_namCB
            // 
            this.nud_namCB.Location = new System.Drawing.Point(430, 157);
            this.nud_namCB.Maximum = new decimal(new int[] {
            2200,
            0,
            0,
            0});
            this.nud_namCB.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
            this.nud_namCB.Name = "nud_namCB";
            this.nud_namCB.Size = new System.Drawing.Size(80, 24);
            this.nud_namCB.TabIndex = 5;
            // 
            // nud_kyCB
            // 
            this.nud_kyCB.Location = new System.Drawing.Point(520, 157);
            this.nud_kyCB.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.nud_kyCB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_kyCB.Name = "nud_kyCB";
            this.nud_kyCB.Size = new System.Drawing.Size(60, 24);
            this.nud_kyCB.TabIndex = 6;
            // 
            // nud_thoiGianCB
            // 
            this.nud_thoiGianCB.Location = new System.Drawing.Point(430, 192);
            this.nud_thoiGianCB.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.nud_thoiGianCB.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nud_thoiGianCB.Name = "nud_thoiGianCB";
            this.nud_thoiGianCB.Size = new System.Drawing.Size(80, 24);
            this.nud_thoiGianCB.TabIndex = 7;
            // 
            // nud_thoiGianXD
            // 
            this.nud_thoiGianXD.Location = new System.Drawing.Point(430, 227);
            this.nud_thoiGianXD.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.nud_thoiGianXD.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nud_thoiGianXD.Name = "nud_thoiGianXD";
            this.nud_thoiGianXD.Size = new System.Drawing.Size(80, 24);
            this.nud_thoiGianXD.TabIndex = 8;
            // 
            // nud_tongThoiGian
            // 
            this.nud_tongThoiGian.Location = new System.Drawing.Point(430, 262);
            this.nud_tongThoiGian.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.nud_tongThoiGian.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_tongThoiGian.Name = "nud_tongThoiGian";
            this.nud_tongThoiGian.Size = new System.Drawing.Size(80, 24);
            this.nud_tongThoiGian.TabIndex = 9;
            // 
            // btn_dongY
            // 
            this.btn_dongY.Location = new System.Drawing.Point(332, 310);
            this.btn_dongY.Name = "btn_dongY";
            this.btn_dongY.Size = new System.Drawing.Size(116, 28);
            this.btn_dongY.TabIndex = 10;
            this.btn_dongY.Text = "&Đồng Ý";
            this.btn_dongY.Click += new System.EventHandler(this.btn_dongY_Click);
            // 
            // btn_Huy
            // 
            this.btn_Huy.Location = new System.Drawing.Point(464, 310);
            this.btn_Huy.Name = "btn_Huy";
            this.btn_Huy.Size = new System.Drawing.Size(116, 28);
            this.btn_Huy.TabIndex = 11;
            this.btn_Huy.Text = "Hủy";
            this.btn_Huy.Click += new System.EventHandler(this.btn_Huy_Click);
            // 
            // frmThongTinDuAn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(600, 350);
            this.Controls.Add(this.lbl_namSVDT);
            this.Controls.Add(this.lbl_loaiThoiGian);
            this.Controls.Add(this.lbl_lapDuAn);
            this.Controls.Add(this.lbl_chuanBi);
            this.Controls.Add(this.lbl_thoiGianCB);
            this.Controls.Add(this.lbl_thoiGianXD);
            this.Controls.Add(this.lbl_tongThoiGian);
            this.Controls.Add(this.cbb_namSVDT);
            this.Controls.Add(this.ckb_haNoi);
            this.Controls.Add(this.cbb_loaiThoiGian);
            this.Controls.Add(this.nud_namLap);
            this.Controls.Add(this.nud_kyLap);
            this.Controls.Add(this.nud_namCB);
            this.Controls.Add(this.nud_kyCB);
            this.Controls.Add(this.nud_thoiGianCB);
            this.Controls.Add(this.nud_thoiGianXD);
            this.Controls.Add(this.nud_tongThoiGian);
            this.Controls.Add(this.btn_dongY);
            this.Controls.Add(this.btn_Huy);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmThongTinDuAn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "THÔNG TIN DỰ ÁN";
            this.Load += new System.EventHandler(this.frmThongTinDuAn_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_namSVDT;
        private System.Windows.Forms.Label lbl_loaiThoiGian;
        private System.Windows.Forms.Label lbl_lapDuAn;
        private System.Windows.Forms.Label lbl_chuanBi;
        private System.Windows.Forms.Label lbl_thoiGianCB;
        private System.Windows.Forms.Label lbl_thoiGianXD;
        private System.Windows.Forms.Label lbl_tongThoiGian;
        private System.Windows.Forms.ComboBox cbb_namSVDT;
        private System.Windows.Forms.CheckBox ckb_haNoi;
        private System.Windows.Forms.ComboBox cbb_loaiThoiGian;
        private System.Windows.Forms.NumericUpDown nud_namLap;
        private System.Windows.Forms.NumericUpDown nud_kyLap;
        private System.Windows.Forms.NumericUpDown nud_namCB;
        private System.Windows.Forms.NumericUpDown nud_kyCB;
        private System.Windows.Forms.NumericUpDown nud_thoiGianCB;
        private System.Windows.Forms.NumericUpDown nud_thoiGianXD;
        private System.Windows.Forms.NumericUpDown nud_tongThoiGian;
        private System.Windows.Forms.Button btn_dongY;
        private System.Windows.Forms.Button btn_Huy;
    }
}
