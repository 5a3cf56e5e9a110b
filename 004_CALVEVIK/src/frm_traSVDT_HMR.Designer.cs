namespace CALVEVIK
{
    partial class frm_traSVDT_HMR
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
            this.dgv_huongDan = new System.Windows.Forms.DataGridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgv_suatVDT = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.maBang = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maSVDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tenDuAn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.donVi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.suatVDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.suatXD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.suatTB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maBang1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.huongDan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDan)).BeginInit();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_suatVDT)).BeginInit();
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
            this.groupBox2.Controls.Add(this.dgv_huongDan);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Hướng dẫn chi tiết:";
            // 
            // dgv_huongDan
            // 
            this.dgv_huongDan.AllowUserToAddRows = false;
            this.dgv_huongDan.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_huongDan.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgv_huongDan.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_huongDan.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.maBang1,
            this.huongDan});
            this.dgv_huongDan.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_huongDan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_huongDan.Name = "dgv_huongDan";
            this.dgv_huongDan.ReadOnly = true;
            this.dgv_huongDan.RowHeadersVisible = false;
            this.dgv_huongDan.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_huongDan.TabIndex = 0;
            // 
            // maBang1
            // 
            this.maBang1.DataPropertyName = "maBang";
            this.maBang1.HeaderText = "Bảng số";
            this.maBang1.Name = "maBang1";
            this.maBang1.Width = 150;
            // 
            // huongDan
            // 
            this.huongDan.DataPropertyName = "huongDan";
            this.huongDan.HeaderText = "Hướng dẫn sử dụng bảng Suất vốn đầu tư";
            this.huongDan.Name = "huongDan";
            this.huongDan.Width = 1200;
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
            this.groupBox1.Controls.Add(this.dgv_suatVDT);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kết quả tra suất vốn đầu tư:";
            // 
            // dgv_suatVDT
            // 
            this.dgv_suatVDT.AllowUserToAddRows = false;
            this.dgv_suatVDT.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_suatVDT.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgv_suatVDT.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_suatVDT.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.maBang,
            this.maSVDT,
            this.tenDuAn,
            this.donVi,
            this.suatVDT,
            this.suatXD,
            this.suatTB});
            this.dgv_suatVDT.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_suatVDT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_suatVDT.Name = "dgv_suatVDT";
            this.dgv_suatVDT.RowHeadersVisible = false;
            this.dgv_suatVDT.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_suatVDT.TabIndex = 0;
            this.dgv_suatVDT.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_suatVDT_CellClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.Width = 30;
            // 
            // maBang
            // 
            this.maBang.DataPropertyName = "maBang";
            this.maBang.HeaderText = "Bảng số";
            this.maBang.Name = "maBang";
            this.maBang.ReadOnly = true;
            this.maBang.Width = 100;
            // 
            // maSVDT
            // 
            this.maSVDT.DataPropertyName = "maSVDT";
            this.maSVDT.HeaderText = "Mã hiệu";
            this.maSVDT.Name = "maSVDT";
            this.maSVDT.ReadOnly = true;
            this.maSVDT.Width = 120;
            // 
            // tenDuAn
            // 
            this.tenDuAn.DataPropertyName = "tenDuAn";
            this.tenDuAn.HeaderText = "Tên công trình, hạng mục công trình";
            this.tenDuAn.Name = "tenDuAn";
            this.tenDuAn.ReadOnly = true;
            this.tenDuAn.Width = 600;
            // 
            // donVi
            // 
            this.donVi.DataPropertyName = "donVi";
            this.donVi.HeaderText = "Đơn vị";
            this.donVi.Name = "donVi";
            this.donVi.ReadOnly = true;
            this.donVi.Width = 100;
            // 
            // suatVDT
            // 
            this.suatVDT.DataPropertyName = "suatVDT";
            this.suatVDT.HeaderText = "Suất VĐT";
            this.suatVDT.Name = "suatVDT";
            this.suatVDT.ReadOnly = true;
            this.suatVDT.Width = 150;
            // 
            // suatXD
            // 
            this.suatXD.DataPropertyName = "suatXD";
            this.suatXD.HeaderText = "Suất XD";
            this.suatXD.Name = "suatXD";
            this.suatXD.ReadOnly = true;
            this.suatXD.Width = 150;
            // 
            // suatTB
            // 
            this.suatTB.DataPropertyName = "suatTB";
            this.suatTB.HeaderText = "Suất TB";
            this.suatTB.Name = "suatTB";
            this.suatTB.ReadOnly = true;
            this.suatTB.Width = 150;
            // 
            // frm_traSVDT_HMR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1386, 844);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frm_traSVDT_HMR";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TRA SUẤT VỐN ĐẦU TƯ HẦM MỞ RỘNG";
            this.Load += new System.EventHandler(this.frm_traSVDT_HMR_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDan)).EndInit();
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_suatVDT)).EndInit();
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
        private System.Windows.Forms.DataGridView dgv_huongDan;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgv_suatVDT;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn maBang;
        private System.Windows.Forms.DataGridViewTextBoxColumn maSVDT;
        private System.Windows.Forms.DataGridViewTextBoxColumn tenDuAn;
        private System.Windows.Forms.DataGridViewTextBoxColumn donVi;
        private System.Windows.Forms.DataGridViewTextBoxColumn suatVDT;
        private System.Windows.Forms.DataGridViewTextBoxColumn suatXD;
        private System.Windows.Forms.DataGridViewTextBoxColumn suatTB;
        private System.Windows.Forms.DataGridViewTextBoxColumn maBang1;
        private System.Windows.Forms.DataGridViewTextBoxColumn huongDan;
    }
}
