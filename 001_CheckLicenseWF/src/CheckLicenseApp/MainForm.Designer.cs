namespace CheckLicenseApp
{
    partial class MainForm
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
            this.lbl_tenPhanMem = new System.Windows.Forms.Label();
            this.lbl_trangThai = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_tenPhanMem
            // 
            this.lbl_tenPhanMem.AutoSize = true;
            this.lbl_tenPhanMem.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_tenPhanMem.Location = new System.Drawing.Point(20, 20);
            this.lbl_tenPhanMem.Name = "lbl_tenPhanMem";
            this.lbl_tenPhanMem.TabIndex = 0;
            this.lbl_tenPhanMem.Text = "TELTAREN-FS";
            // 
            // lbl_trangThai
            // 
            this.lbl_trangThai.AutoSize = true;
            this.lbl_trangThai.Location = new System.Drawing.Point(22, 60);
            this.lbl_trangThai.Name = "lbl_trangThai";
            this.lbl_trangThai.TabIndex = 1;
            this.lbl_trangThai.Text = "Add-in trên Excel đã được mở khóa. Giữ cửa sổ này mở trong khi làm việc.";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 100);
            this.Controls.Add(this.lbl_trangThai);
            this.Controls.Add(this.lbl_tenPhanMem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TELTAREN-FS";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbl_tenPhanMem;
        private System.Windows.Forms.Label lbl_trangThai;
    }
}
