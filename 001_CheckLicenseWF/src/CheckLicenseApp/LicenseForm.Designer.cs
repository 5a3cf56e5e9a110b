namespace CheckLicenseApp
{
    partial class LicenseForm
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
            this.lbl_maThietBi = new System.Windows.Forms.Label();
            this.txt_maThietBi = new System.Windows.Forms.TextBox();
            this.lbl_maKichHoat = new System.Windows.Forms.Label();
            this.txt_maKichHoat = new System.Windows.Forms.TextBox();
            this.btn_dangKy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_maThietBi
            // 
            this.lbl_maThietBi.AutoSize = true;
            this.lbl_maThietBi.Location = new System.Drawing.Point(15, 15);
            this.lbl_maThietBi.Name = "lbl_maThietBi";
            this.lbl_maThietBi.TabIndex = 0;
            this.lbl_maThietBi.Text = "Mã thiết bị (gửi cho nhà cung cấp để nhận mã kích hoạt):";
            // 
            // txt_maThietBi
            // 
            this.txt_maThietBi.Location = new System.Drawing.Point(18, 35);
            this.txt_maThietBi.Name = "txt_maThietBi";
            this.txt_maThietBi.ReadOnly = true;
            this.txt_maThietBi.Size = new System.Drawing.Size(430, 20);
            this.txt_maThietBi.TabIndex = 1;
            // 
            // lbl_maKichHoat
            // 
            this.lbl_maKichHoat.AutoSize = true;
            this.lbl_maKichHoat.Location = new System.Drawing.Point(15, 70);
            this.lbl_maKichHoat.Name = "lbl_maKichHoat";
            this.lbl_maKichHoat.TabIndex = 2;
            this.lbl_maKichHoat.Text = "Mã kích hoạt:";
            // 
            // txt_maKichHoat
            // 
            this.txt_maKichHoat.Location = new System.Drawing.Point(18, 90);
            this.txt_maKichHoat.Multiline = true;
            this.txt_maKichHoat.Name = "txt_maKichHoat";
            this.txt_maKichHoat.Size = new System.Drawing.Size(430, 60);
            this.txt_maKichHoat.TabIndex = 3;
            // 
            // btn_dangKy
            // 
            this.btn_dangKy.Location = new System.Drawing.Point(354, 160);
            this.btn_dangKy.Name = "btn_dangKy";
            this.btn_dangKy.Size = new System.Drawing.Size(94, 28);
            this.btn_dangKy.TabIndex = 4;
            this.btn_dangKy.Text = "Đăng ký";
            this.btn_dangKy.UseVisualStyleBackColor = true;
            this.btn_dangKy.Click += new System.EventHandler(this.btn_dangKy_Click);
            // 
            // LicenseForm
            // 
            this.AcceptButton = this.btn_dangKy;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 200);
            this.Controls.Add(this.btn_dangKy);
            this.Controls.Add(this.txt_maKichHoat);
            this.Controls.Add(this.lbl_maKichHoat);
            this.Controls.Add(this.txt_maThietBi);
            this.Controls.Add(this.lbl_maThietBi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "LicenseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TELTAREN-FS - Đăng ký giấy phép";
            this.Load += new System.EventHandler(this.LicenseForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbl_maThietBi;
        private System.Windows.Forms.TextBox txt_maThietBi;
        private System.Windows.Forms.Label lbl_maKichHoat;
        private System.Windows.Forms.TextBox txt_maKichHoat;
        private System.Windows.Forms.Button btn_dangKy;
    }
}
