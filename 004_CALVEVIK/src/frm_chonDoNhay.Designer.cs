namespace CALVEVIK
{
    partial class frm_chonDoNhay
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_dongY = new System.Windows.Forms.Button();
            this.btn_Thoat = new System.Windows.Forms.Button();
            this.grb_Chekbox = new System.Windows.Forms.GroupBox();
            this.ckb_laiVay = new System.Windows.Forms.CheckBox();
            this.ckb_CPBH = new System.Windows.Forms.CheckBox();
            this.ckb_CPSX = new System.Windows.Forms.CheckBox();
            this.ckb_Dthu2 = new System.Windows.Forms.CheckBox();
            this.ckb_Dthu1 = new System.Windows.Forms.CheckBox();
            this.ckb_tienDat = new System.Windows.Forms.CheckBox();
            this.ckb_XD = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.grb_Chekbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_dongY);
            this.groupBox2.Controls.Add(this.btn_Thoat);
            this.groupBox2.Location = new System.Drawing.Point(17, 368);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(889, 47);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            // 
            // btn_dongY
            // 
            this.btn_dongY.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.btn_dongY.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_dongY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_dongY.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btn_dongY.Location = new System.Drawing.Point(99, 13);
            this.btn_dongY.Name = "btn_dongY";
            this.btn_dongY.Size = new System.Drawing.Size(94, 28);
            this.btn_dongY.TabIndex = 4;
            this.btn_dongY.Text = "Đồng ý";
            this.btn_dongY.UseVisualStyleBackColor = false;
            this.btn_dongY.Click += new System.EventHandler(this.btn_dongY_Click);
            // 
            // btn_Thoat
            // 
            this.btn_Thoat.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.btn_Thoat.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Thoat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Thoat.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btn_Thoat.Location = new System.Drawing.Point(742, 13);
            this.btn_Thoat.Name = "btn_Thoat";
            this.btn_Thoat.Size = new System.Drawing.Size(94, 28);
            this.btn_Thoat.TabIndex = 5;
            this.btn_Thoat.Text = "Hủy";
            this.btn_Thoat.UseVisualStyleBackColor = false;
            this.btn_Thoat.Click += new System.EventHandler(this.btn_Thoat_Click);
            // 
            // grb_Chekbox
            // 
            this.grb_Chekbox.Controls.Add(this.ckb_laiVay);
            this.grb_Chekbox.Controls.Add(this.ckb_CPBH);
            this.grb_Chekbox.Controls.Add(this.ckb_CPSX);
            this.grb_Chekbox.Controls.Add(this.ckb_Dthu2);
            this.grb_Chekbox.Controls.Add(this.ckb_Dthu1);
            this.grb_Chekbox.Controls.Add(this.ckb_tienDat);
            this.grb_Chekbox.Controls.Add(this.ckb_XD);
            this.grb_Chekbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grb_Chekbox.Location = new System.Drawing.Point(17, 14);
            this.grb_Chekbox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grb_Chekbox.Name = "grb_Chekbox";
            this.grb_Chekbox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grb_Chekbox.Size = new System.Drawing.Size(889, 347);
            this.grb_Chekbox.TabIndex = 7;
            this.grb_Chekbox.TabStop = false;
            this.grb_Chekbox.Text = "Chọn 02 yếu tố để phân tích độ nhạy 2 chiều mà bạn mong muốn";
            // 
            // ckb_laiVay
            // 
            this.ckb_laiVay.AutoSize = true;
            this.ckb_laiVay.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_laiVay.Location = new System.Drawing.Point(63, 304);
            this.ckb_laiVay.Name = "ckb_laiVay";
            this.ckb_laiVay.Size = new System.Drawing.Size(484, 28);
            this.ckb_laiVay.TabIndex = 10;
            this.ckb_laiVay.Text = "Yếu tố lãi suất huy động (vay ngân hàng, trái phiếu, ...)";
            this.ckb_laiVay.UseVisualStyleBackColor = true;
            // 
            // ckb_CPBH
            // 
            this.ckb_CPBH.AutoSize = true;
            this.ckb_CPBH.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_CPBH.Location = new System.Drawing.Point(63, 260);
            this.ckb_CPBH.Name = "ckb_CPBH";
            this.ckb_CPBH.Size = new System.Drawing.Size(669, 28);
            this.ckb_CPBH.TabIndex = 9;
            this.ckb_CPBH.Text = "Yếu tố chi phí bán hàng đối với các sản phẩm hình thành từ Đầu tư xây dựng";
            this.ckb_CPBH.UseVisualStyleBackColor = true;
            // 
            // ckb_CPSX
            // 
            this.ckb_CPSX.AutoSize = true;
            this.ckb_CPSX.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_CPSX.Location = new System.Drawing.Point(63, 216);
            this.ckb_CPSX.Name = "ckb_CPSX";
            this.ckb_CPSX.Size = new System.Drawing.Size(406, 28);
            this.ckb_CPSX.TabIndex = 8;
            this.ckb_CPSX.Text = "Yếu tố chi phí sản xuất, kinh doanh vận hành";
            this.ckb_CPSX.UseVisualStyleBackColor = true;
            // 
            // ckb_Dthu2
            // 
            this.ckb_Dthu2.AutoSize = true;
            this.ckb_Dthu2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_Dthu2.Location = new System.Drawing.Point(63, 172);
            this.ckb_Dthu2.Name = "ckb_Dthu2";
            this.ckb_Dthu2.Size = new System.Drawing.Size(555, 28);
            this.ckb_Dthu2.TabIndex = 7;
            this.ckb_Dthu2.Text = "Yếu tố Doanh thu bán sản phẩm hình thành từ đầu tư xây dựng";
            this.ckb_Dthu2.UseVisualStyleBackColor = true;
            // 
            // ckb_Dthu1
            // 
            this.ckb_Dthu1.AutoSize = true;
            this.ckb_Dthu1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_Dthu1.Location = new System.Drawing.Point(63, 128);
            this.ckb_Dthu1.Name = "ckb_Dthu1";
            this.ckb_Dthu1.Size = new System.Drawing.Size(425, 28);
            this.ckb_Dthu1.TabIndex = 6;
            this.ckb_Dthu1.Text = "Yếu tố Doanh thu sản phẩm khai thác vận hành";
            this.ckb_Dthu1.UseVisualStyleBackColor = true;
            // 
            // ckb_tienDat
            // 
            this.ckb_tienDat.AutoSize = true;
            this.ckb_tienDat.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_tienDat.Location = new System.Drawing.Point(63, 84);
            this.ckb_tienDat.Name = "ckb_tienDat";
            this.ckb_tienDat.Size = new System.Drawing.Size(425, 28);
            this.ckb_tienDat.TabIndex = 5;
            this.ckb_tienDat.Text = "Yếu tố tiền sử dụng đất, tiền thuê đất của dự án";
            this.ckb_tienDat.UseVisualStyleBackColor = true;
            // 
            // ckb_XD
            // 
            this.ckb_XD.AutoSize = true;
            this.ckb_XD.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_XD.Location = new System.Drawing.Point(63, 40);
            this.ckb_XD.Name = "ckb_XD";
            this.ckb_XD.Size = new System.Drawing.Size(285, 28);
            this.ckb_XD.TabIndex = 4;
            this.ckb_XD.Text = "Yếu tố chi phí đầu tư xây dựng";
            this.ckb_XD.UseVisualStyleBackColor = true;
            // 
            // frm_chonDoNhay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(925, 430);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.grb_Chekbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frm_chonDoNhay";
            this.Text = "frm_chonDoNhay";
            this.Load += new System.EventHandler(this.frm_chonDoNhay_Load);
            this.groupBox2.ResumeLayout(false);
            this.grb_Chekbox.ResumeLayout(false);
            this.grb_Chekbox.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_dongY;
        private System.Windows.Forms.Button btn_Thoat;
        private System.Windows.Forms.GroupBox grb_Chekbox;
        private System.Windows.Forms.CheckBox ckb_XD;
        private System.Windows.Forms.CheckBox ckb_laiVay;
        private System.Windows.Forms.CheckBox ckb_CPBH;
        private System.Windows.Forms.CheckBox ckb_CPSX;
        private System.Windows.Forms.CheckBox ckb_Dthu2;
        private System.Windows.Forms.CheckBox ckb_Dthu1;
        private System.Windows.Forms.CheckBox ckb_tienDat;
    }
}
