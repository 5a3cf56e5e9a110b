namespace CALVEVIK
{
    partial class frm_traSuatVonDauTu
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnThoat = new System.Windows.Forms.Button();
            this.btn_timKiemFull = new System.Windows.Forms.Button();
            this.btn_thoat = new System.Windows.Forms.Button();
            this.btn_dongY = new System.Windows.Forms.Button();
            this.btn_timKiem = new System.Windows.Forms.Button();
            this.txt_timKiem = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dgv_huongDan = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.huongDan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgv_huongDanSVDT = new System.Windows.Forms.DataGridView();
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
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDanSVDT)).BeginInit();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_suatVDT)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Controls.Add(this.btnThoat);
            this.panel1.Controls.Add(this.btn_timKiemFull);
            this.panel1.Controls.Add(this.btn_thoat);
            this.panel1.Controls.Add(this.btn_dongY);
            this.panel1.Controls.Add(this.btn_timKiem);
            this.panel1.Controls.Add(this.txt_timKiem);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1608, 47);
            this.panel1.TabIndex = 0;
            // 
            // btnThoat
            // 
            this.btnThoat.BackColor = System.Drawing.SystemColors.Control;
            this.btnThoat.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnThoat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnThoat.Location = new System.Drawing.Point(1335, 9);
            this.btnThoat.Margin = new System.Windows.Forms.Padding(4);
            this.btnThoat.Name = "btnThoat";
            this.btnThoat.Size = new System.Drawing.Size(124, 31);
            this.btnThoat.TabIndex = 5;
            this.btnThoat.Text = "Thoát";
            this.btnThoat.UseVisualStyleBackColor = false;
            this.btnThoat.Click += new System.EventHandler(this.btnThoat_Click);
            // 
            // btn_timKiemFull
            // 
            this.btn_timKiemFull.BackColor = System.Drawing.SystemColors.Control;
            this.btn_timKiemFull.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_timKiemFull.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_timKiemFull.Location = new System.Drawing.Point(1011, 9);
            this.btn_timKiemFull.Margin = new System.Windows.Forms.Padding(4);
            this.btn_timKiemFull.Name = "btn_timKiemFull";
            this.btn_timKiemFull.Size = new System.Drawing.Size(163, 31);
            this.btn_timKiemFull.TabIndex = 4;
            this.btn_timKiemFull.Text = "Tìm kiếm &Full";
            this.btn_timKiemFull.UseVisualStyleBackColor = false;
            this.btn_timKiemFull.Click += new System.EventHandler(this.btn_timKiemFull_Click);
            // 
            // btn_thoat
            // 
            this.btn_thoat.BackColor = System.Drawing.SystemColors.Control;
            this.btn_thoat.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_thoat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_thoat.Location = new System.Drawing.Point(1620, 9);
            this.btn_thoat.Margin = new System.Windows.Forms.Padding(4);
            this.btn_thoat.Name = "btn_thoat";
            this.btn_thoat.Size = new System.Drawing.Size(155, 31);
            this.btn_thoat.TabIndex = 3;
            this.btn_thoat.Text = "&Thoát";
            this.btn_thoat.UseVisualStyleBackColor = false;
            this.btn_thoat.Click += new System.EventHandler(this.btn_thoat_Click);
            // 
            // btn_dongY
            // 
            this.btn_dongY.BackColor = System.Drawing.SystemColors.Control;
            this.btn_dongY.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_dongY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_dongY.Location = new System.Drawing.Point(1195, 9);
            this.btn_dongY.Margin = new System.Windows.Forms.Padding(4);
            this.btn_dongY.Name = "btn_dongY";
            this.btn_dongY.Size = new System.Drawing.Size(124, 31);
            this.btn_dongY.TabIndex = 2;
            this.btn_dongY.Text = "&Đồng Ý";
            this.btn_dongY.UseVisualStyleBackColor = false;
            this.btn_dongY.Click += new System.EventHandler(this.btn_dongY_Click);
            // 
            // btn_timKiem
            // 
            this.btn_timKiem.BackColor = System.Drawing.SystemColors.Control;
            this.btn_timKiem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_timKiem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_timKiem.Location = new System.Drawing.Point(867, 9);
            this.btn_timKiem.Margin = new System.Windows.Forms.Padding(4);
            this.btn_timKiem.Name = "btn_timKiem";
            this.btn_timKiem.Size = new System.Drawing.Size(125, 31);
            this.btn_timKiem.TabIndex = 1;
            this.btn_timKiem.Text = "&Tìm kiếm";
            this.btn_timKiem.UseVisualStyleBackColor = false;
            this.btn_timKiem.Click += new System.EventHandler(this.btn_timKiem_Click);
            // 
            // txt_timKiem
            // 
            this.txt_timKiem.Location = new System.Drawing.Point(12, 9);
            this.txt_timKiem.Margin = new System.Windows.Forms.Padding(4);
            this.txt_timKiem.Multiline = true;
            this.txt_timKiem.Name = "txt_timKiem";
            this.txt_timKiem.Size = new System.Drawing.Size(831, 30);
            this.txt_timKiem.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 502);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1608, 429);
            this.panel2.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.groupBox2.Controls.Add(this.dgv_huongDan);
            this.groupBox2.Controls.Add(this.dgv_huongDanSVDT);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(1608, 429);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Hướng dẫn chi tiết:";
            // 
            // dgv_huongDan
            // 
            this.dgv_huongDan.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_huongDan.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_huongDan.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_huongDan.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_huongDan.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.huongDan});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_huongDan.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_huongDan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_huongDan.EnableHeadersVisualStyles = false;
            this.dgv_huongDan.Location = new System.Drawing.Point(4, 23);
            this.dgv_huongDan.Margin = new System.Windows.Forms.Padding(4);
            this.dgv_huongDan.Name = "dgv_huongDan";
            this.dgv_huongDan.ReadOnly = true;
            this.dgv_huongDan.RowHeadersVisible = false;
            this.dgv_huongDan.RowHeadersWidth = 62;
            this.dgv_huongDan.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_huongDan.Size = new System.Drawing.Size(1600, 402);
            this.dgv_huongDan.TabIndex = 2;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "maBang";
            this.dataGridViewTextBoxColumn1.HeaderText = "Bảng số";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 8;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // huongDan
            // 
            this.huongDan.DataPropertyName = "huongDan";
            this.huongDan.HeaderText = "Hướng dẫn sử dụng bảng Suất vốn đầu tư";
            this.huongDan.MinimumWidth = 8;
            this.huongDan.Name = "huongDan";
            this.huongDan.ReadOnly = true;
            this.huongDan.Width = 1500;
            // 
            // dgv_huongDanSVDT
            // 
            this.dgv_huongDanSVDT.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_huongDanSVDT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_huongDanSVDT.Location = new System.Drawing.Point(4, 23);
            this.dgv_huongDanSVDT.Margin = new System.Windows.Forms.Padding(4);
            this.dgv_huongDanSVDT.Name = "dgv_huongDanSVDT";
            this.dgv_huongDanSVDT.RowHeadersWidth = 62;
            this.dgv_huongDanSVDT.Size = new System.Drawing.Size(1600, 402);
            this.dgv_huongDanSVDT.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 47);
            this.panel3.Margin = new System.Windows.Forms.Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1608, 455);
            this.panel3.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.groupBox1.Controls.Add(this.dgv_suatVDT);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(1608, 455);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kết quả tra suất vốn đầu tư:";
            // 
            // dgv_suatVDT
            // 
            this.dgv_suatVDT.AllowUserToAddRows = false;
            this.dgv_suatVDT.AllowUserToDeleteRows = false;
            this.dgv_suatVDT.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_suatVDT.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_suatVDT.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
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
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_suatVDT.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgv_suatVDT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_suatVDT.EnableHeadersVisualStyles = false;
            this.dgv_suatVDT.Location = new System.Drawing.Point(4, 23);
            this.dgv_suatVDT.Margin = new System.Windows.Forms.Padding(4);
            this.dgv_suatVDT.MultiSelect = false;
            this.dgv_suatVDT.Name = "dgv_suatVDT";
            this.dgv_suatVDT.RowHeadersVisible = false;
            this.dgv_suatVDT.RowHeadersWidth = 62;
            this.dgv_suatVDT.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_suatVDT.Size = new System.Drawing.Size(1600, 428);
            this.dgv_suatVDT.TabIndex = 0;
            this.dgv_suatVDT.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_suatVDT_CellClick);
            // 
            // Column1
            // 
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "";
            this.Column1.MinimumWidth = 8;
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column1.Width = 30;
            // 
            // maBang
            // 
            this.maBang.DataPropertyName = "maBang";
            this.maBang.Frozen = true;
            this.maBang.HeaderText = "Bảng số";
            this.maBang.MinimumWidth = 8;
            this.maBang.Name = "maBang";
            this.maBang.ReadOnly = true;
            this.maBang.Width = 150;
            // 
            // maSVDT
            // 
            this.maSVDT.DataPropertyName = "maSVDT";
            this.maSVDT.Frozen = true;
            this.maSVDT.HeaderText = "Mã hiệu";
            this.maSVDT.MinimumWidth = 8;
            this.maSVDT.Name = "maSVDT";
            this.maSVDT.ReadOnly = true;
            this.maSVDT.Width = 150;
            // 
            // tenDuAn
            // 
            this.tenDuAn.DataPropertyName = "tenDuAn";
            this.tenDuAn.Frozen = true;
            this.tenDuAn.HeaderText = "Tên công trình, hạng mục công trình";
            this.tenDuAn.MinimumWidth = 8;
            this.tenDuAn.Name = "tenDuAn";
            this.tenDuAn.ReadOnly = true;
            this.tenDuAn.Width = 750;
            // 
            // donVi
            // 
            this.donVi.DataPropertyName = "donVi";
            this.donVi.Frozen = true;
            this.donVi.HeaderText = "Đơn vị";
            this.donVi.MinimumWidth = 8;
            this.donVi.Name = "donVi";
            this.donVi.ReadOnly = true;
            this.donVi.Width = 150;
            // 
            // suatVDT
            // 
            this.suatVDT.DataPropertyName = "suatVDT";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N0";
            dataGridViewCellStyle5.NullValue = null;
            this.suatVDT.DefaultCellStyle = dataGridViewCellStyle5;
            this.suatVDT.HeaderText = "Suất VĐT";
            this.suatVDT.MinimumWidth = 8;
            this.suatVDT.Name = "suatVDT";
            this.suatVDT.ReadOnly = true;
            this.suatVDT.Width = 150;
            // 
            // suatXD
            // 
            this.suatXD.DataPropertyName = "suatXD";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N0";
            dataGridViewCellStyle6.NullValue = null;
            this.suatXD.DefaultCellStyle = dataGridViewCellStyle6;
            this.suatXD.HeaderText = "Suất XD";
            this.suatXD.MinimumWidth = 8;
            this.suatXD.Name = "suatXD";
            this.suatXD.ReadOnly = true;
            this.suatXD.Width = 150;
            // 
            // suatTB
            // 
            this.suatTB.DataPropertyName = "suatTB";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N0";
            dataGridViewCellStyle7.NullValue = null;
            this.suatTB.DefaultCellStyle = dataGridViewCellStyle7;
            this.suatTB.HeaderText = "Suất TB";
            this.suatTB.MinimumWidth = 8;
            this.suatTB.Name = "suatTB";
            this.suatTB.ReadOnly = true;
            this.suatTB.Width = 150;
            // 
            // frm_traSuatVonDauTu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.ClientSize = new System.Drawing.Size(1608, 931);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frm_traSuatVonDauTu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TRA SUẤT VỐN ĐẦU TƯ";
            this.Load += new System.EventHandler(this.frm_traSuatVonDauTu_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDanSVDT)).EndInit();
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
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgv_huongDanSVDT;
        private System.Windows.Forms.DataGridView dgv_suatVDT;
        private System.Windows.Forms.DataGridView dgv_huongDan;
        private System.Windows.Forms.Button btn_timKiemFull;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn maBang;
        private System.Windows.Forms.DataGridViewTextBoxColumn maSVDT;
        private System.Windows.Forms.DataGridViewTextBoxColumn tenDuAn;
        private System.Windows.Forms.DataGridViewTextBoxColumn donVi;
        private System.Windows.Forms.DataGridViewTextBoxColumn suatVDT;
        private System.Windows.Forms.DataGridViewTextBoxColumn suatXD;
        private System.Windows.Forms.DataGridViewTextBoxColumn suatTB;
        private System.Windows.Forms.Button btnThoat;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn huongDan;
    }
}
