namespace CALVEVIK
{
    partial class frm_PPtinhLaiVay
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdb_duNoBinhQuan = new System.Windows.Forms.RadioButton();
            this.rdb_duNoDauKy = new System.Windows.Forms.RadioButton();
            this.btn_dongY = new System.Windows.Forms.Button();
            this.btn_Thoat = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdb_duNoBinhQuan);
            this.groupBox1.Controls.Add(this.rdb_duNoDauKy);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(620, 110);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Chọn phương pháp tính lãi vay:";
            // 
            // rdb_duNoBinhQuan
            // 
            this.rdb_duNoBinhQuan.AutoSize = true;
            this.rdb_duNoBinhQuan.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdb_duNoBinhQuan.Location = new System.Drawing.Point(18, 32);
            this.rdb_duNoBinhQuan.Name = "rdb_duNoBinhQuan";
            this.rdb_duNoBinhQuan.TabIndex = 0;
            this.rdb_duNoBinhQuan.Text = "Lãi vay tính trên dư nợ bình quân (đầu kỳ và cuối kỳ)";
            // 
            // rdb_duNoDauKy
            // 
            this.rdb_duNoDauKy.AutoSize = true;
            this.rdb_duNoDauKy.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdb_duNoDauKy.Location = new System.Drawing.Point(18, 68);
            this.rdb_duNoDauKy.Name = "rdb_duNoDauKy";
            this.rdb_duNoDauKy.TabIndex = 1;
            this.rdb_duNoDauKy.Text = "Lãi vay tính trên dư nợ đầu kỳ";
            // 
            // btn_dongY
            // 
            this.btn_dongY.Location = new System.Drawing.Point(380, 128);
            this.btn_dongY.Name = "btn_dongY";
            this.btn_dongY.Size = new System.Drawing.Size(116, 28);
            this.btn_dongY.TabIndex = 1;
            this.btn_dongY.Text = "&Đồng Ý";
            this.btn_dongY.Click += new System.EventHandler(this.btn_dongY_Click);
            // 
            // btn_Thoat
            // 
            this.btn_Thoat.Location = new System.Drawing.Point(512, 128);
            this.btn_Thoat.Name = "btn_Thoat";
            this.btn_Thoat.Size = new System.Drawing.Size(116, 28);
            this.btn_Thoat.TabIndex = 2;
            this.btn_Thoat.Text = "Hủy";
            this.btn_Thoat.Click += new System.EventHandler(this.btn_Thoat_Click);
            // 
            // frm_PPtinhLaiVay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(636, 166);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_dongY);
            this.Controls.Add(this.btn_Thoat);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_PPtinhLaiVay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PHƯƠNG PHÁP TÍNH LÃI VAY";
            this.Load += new System.EventHandler(this.frm_PPtinhLaiVay_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdb_duNoBinhQuan;
        private System.Windows.Forms.RadioButton rdb_duNoDauKy;
        private System.Windows.Forms.Button btn_dongY;
        private System.Windows.Forms.Button btn_Thoat;
    }
}
