namespace CALVEVIK
{
    partial class frm_traChiPhiTuVan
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_thoat = new System.Windows.Forms.Button();
            this.btn_dongY = new System.Windows.Forms.Button();
            this.btn_timKiem = new System.Windows.Forms.Button();
            this.txt_timKiem = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dgv_huongDanTV = new System.Windows.Forms.DataGridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgv_chiPhiTuVan = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.noiDungChiPhi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cachTinh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vanBan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.huongDan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.noiDungChiPhi1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDanTV)).BeginInit();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_chiPhiTuVan)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Controls.Add(this.btn_thoat);
            this.panel1.Controls.Add(this.btn_dongY);
            this.panel1.Controls.Add(this.btn_timKiem);
            this.panel1.Controls.Add(this.txt_timKiem);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1386, 38);
            this.panel1.TabIndex = 0;
            // 
            // btn_thoat
            // 
            this.btn_thoat.BackColor = System.Drawing.SystemColors.Control;
            this.btn_thoat.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_thoat.Location = new System.Drawing.Point(1215, 7);
            this.btn_thoat.Name = "btn_thoat";
            this.btn_thoat.Size = new System.Drawing.Size(116, 25);
            this.btn_thoat.TabIndex = 3;
            this.btn_thoat.Text = "&Thoát";
            this.btn_thoat.UseVisualStyleBackColor = false;
            this.btn_thoat.Click += new System.EventHandler(this.btn_thoat_Click);
            // 
            // btn_dongY
            // 
            this.btn_dongY.BackColor = System.Drawing.SystemColors.Control;
            this.btn_dongY.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_dongY.Location = new System.Drawing.Point(1008, 7);
            this.btn_dongY.Name = "btn_dongY";
            this.btn_dongY.Size = new System.Drawing.Size(116, 25);
            this.btn_dongY.TabIndex = 2;
            this.btn_dongY.Text = "&Đồng Ý";
            this.btn_dongY.UseVisualStyleBackColor = false;
            this.btn_dongY.Click += new System.EventHandler(this.btn_dongY_Click);
            // 
            // btn_timKiem
            // 
            this.btn_timKiem.BackColor = System.Drawing.SystemColors.Control;
            this.btn_timKiem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_timKiem.Location = new System.Drawing.Point(650, 7);
            this.btn_timKiem.Name = "btn_timKiem";
            this.btn_timKiem.Size = new System.Drawing.Size(116, 25);
            this.btn_timKiem.TabIndex = 1;
            this.btn_timKiem.Text = "&Tìm kiếm";
            this.btn_timKiem.UseVisualStyleBackColor = false;
            this.btn_timKiem.Click += new System.EventHandler(this.btn_timKiem_Click);
            // 
            // txt_timKiem
            // 
            this.txt_timKiem.Location = new System.Drawing.Point(9, 7);
            this.txt_timKiem.Name = "txt_timKiem";
            this.txt_timKiem.Size = new System.Drawing.Size(624, 25);
            this.txt_timKiem.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1386, 300);
            this.panel2.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.groupBox2.Controls.Add(this.dgv_huongDanTV);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Hướng dẫn chi tiết:";
            // 
            // dgv_huongDanTV
            // 
            this.dgv_huongDanTV.AllowUserToAddRows = false;
            this.dgv_huongDanTV.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_huongDanTV.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgv_huongDanTV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_huongDanTV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.huongDan,
            this.noiDungChiPhi1});
            this.dgv_huongDanTV.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_huongDanTV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_huongDanTV.Name = "dgv_huongDanTV";
            this.dgv_huongDanTV.ReadOnly = true;
            this.dgv_huongDanTV.RowHeadersVisible = false;
            this.dgv_huongDanTV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_huongDanTV.TabIndex = 0;
            // 
            // huongDan
            // 
            this.huongDan.DataPropertyName = "huongDan";
            this.huongDan.HeaderText = "Hướng dẫn sử dụng Chi phí tư vấn";
            this.huongDan.Name = "huongDan";
            this.huongDan.Width = 1000;
            // 
            // noiDungChiPhi1
            // 
            this.noiDungChiPhi1.DataPropertyName = "noiDungChiPhi";
            this.noiDungChiPhi1.HeaderText = "Nội dung chi phí";
            this.noiDungChiPhi1.Name = "noiDungChiPhi1";
            this.noiDungChiPhi1.Width = 700;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Name = "panel3";
            this.panel3.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.groupBox1.Controls.Add(this.dgv_chiPhiTuVan);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kết quả:";
            // 
            // dgv_chiPhiTuVan
            // 
            this.dgv_chiPhiTuVan.AllowUserToAddRows = false;
            this.dgv_chiPhiTuVan.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_chiPhiTuVan.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgv_chiPhiTuVan.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_chiPhiTuVan.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.noiDungChiPhi,
            this.cachTinh,
            this.vanBan,
            this.TT});
            this.dgv_chiPhiTuVan.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_chiPhiTuVan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_chiPhiTuVan.Name = "dgv_chiPhiTuVan";
            this.dgv_chiPhiTuVan.RowHeadersVisible = false;
            this.dgv_chiPhiTuVan.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_chiPhiTuVan.TabIndex = 0;
            this.dgv_chiPhiTuVan.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_chiPhiTuVan_CellClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.Width = 30;
            // 
            // noiDungChiPhi
            // 
            this.noiDungChiPhi.DataPropertyName = "noiDungChiPhi";
            this.noiDungChiPhi.HeaderText = "Nội dung chi phí tư vấn";
            this.noiDungChiPhi.Name = "noiDungChiPhi";
            this.noiDungChiPhi.ReadOnly = true;
            this.noiDungChiPhi.Width = 900;
            // 
            // cachTinh
            // 
            this.cachTinh.DataPropertyName = "cachTinh";
            this.cachTinh.HeaderText = "Cách tính";
            this.cachTinh.Name = "cachTinh";
            this.cachTinh.ReadOnly = true;
            this.cachTinh.Width = 200;
            // 
            // vanBan
            // 
            this.vanBan.DataPropertyName = "vanBan";
            this.vanBan.HeaderText = "Văn bản";
            this.vanBan.Name = "vanBan";
            this.vanBan.ReadOnly = true;
            this.vanBan.Width = 250;
            // 
            // TT
            // 
            this.TT.DataPropertyName = "TT";
            this.TT.HeaderText = "STT";
            this.TT.Name = "TT";
            this.TT.ReadOnly = true;
            this.TT.Width = 125;
            // 
            // frm_traChiPhiTuVan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1386, 844);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frm_traChiPhiTuVan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TRA CHI PHÍ QUẢN LÝ DỰ ÁN, TƯ VẤN";
            this.Load += new System.EventHandler(this.frm_traChiPhiTuVan_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDanTV)).EndInit();
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_chiPhiTuVan)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_thoat;
        private System.Windows.Forms.Button btn_dongY;
        private System.Windows.Forms.Button btn_timKiem;
        private System.Windows.Forms.TextBox txt_timKiem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DataGridView dgv_huongDanTV;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgv_chiPhiTuVan;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn noiDungChiPhi;
        private System.Windows.Forms.DataGridViewTextBoxColumn cachTinh;
        private System.Windows.Forms.DataGridViewTextBoxColumn vanBan;
        private System.Windows.Forms.DataGridViewTextBoxColumn TT;
        private System.Windows.Forms.DataGridViewTextBoxColumn huongDan;
        private System.Windows.Forms.DataGridViewTextBoxColumn noiDungChiPhi1;
    }
}
