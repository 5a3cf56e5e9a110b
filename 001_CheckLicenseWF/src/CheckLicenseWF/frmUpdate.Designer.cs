namespace CheckLicenseWF
{
    partial class frmUpdate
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
            this.lbl_phienBan = new System.Windows.Forms.Label();
            this.lbl_trangThai = new System.Windows.Forms.Label();
            this.btn_dong = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_phienBan
            // 
            this.lbl_phienBan.AutoSize = true;
            this.lbl_phienBan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_phienBan.Location = new System.Drawing.Point(15, 15);
            this.lbl_phienBan.Name = "lbl_phienBan";
            this.lbl_phienBan.TabIndex = 0;
            // 
            // lbl_trangThai
            // 
            this.lbl_trangThai.Location = new System.Drawing.Point(15, 45);
            this.lbl_trangThai.Name = "lbl_trangThai";
            this.lbl_trangThai.Size = new System.Drawing.Size(400, 60);
            this.lbl_trangThai.TabIndex = 1;
            this.lbl_trangThai.Text = "Đang tải và cài đặt, vui lòng chờ...";
            // 
            // btn_dong
            // 
            this.btn_dong.Enabled = false;
            this.btn_dong.Location = new System.Drawing.Point(321, 110);
            this.btn_dong.Name = "btn_dong";
            this.btn_dong.Size = new System.Drawing.Size(94, 28);
            this.btn_dong.TabIndex = 2;
            this.btn_dong.Text = "Đóng";
            this.btn_dong.UseVisualStyleBackColor = true;
            this.btn_dong.Click += new System.EventHandler(this.btn_dong_Click);
            // 
            // frmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 150);
            this.Controls.Add(this.btn_dong);
            this.Controls.Add(this.lbl_trangThai);
            this.Controls.Add(this.lbl_phienBan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cập nhật TELTAREN-FS";
            this.Shown += new System.EventHandler(this.frmUpdate_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbl_phienBan;
        private System.Windows.Forms.Label lbl_trangThai;
        private System.Windows.Forms.Button btn_dong;
    }
}
