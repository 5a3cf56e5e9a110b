namespace CALVEVIK
{
    partial class frm_chiPhiKhac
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_thoat = new System.Windows.Forms.Button();
            this.btn_dongY = new System.Windows.Forms.Button();
            this.btn_timKiem = new System.Windows.Forms.Button();
            this.txt_timKiem = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dgv_huongDanKhac = new System.Windows.Forms.DataGridView();
            this.dgv_huongDanSVDT = new System.Windows.Forms.DataGridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgv_chiPhiKhac = new System.Windows.Forms.DataGridView();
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
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDanKhac)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDanSVDT)).BeginInit();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_chiPhiKhac)).BeginInit();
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
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1386, 38);
            this.panel1.TabIndex = 6;
            // 
            // btn_thoat
            // 
            this.btn_thoat.BackColor = System.Drawing.SystemColors.Control;
            this.btn_thoat.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_thoat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.btn_dongY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.btn_timKiem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.txt_timKiem.Multiline = true;
            this.txt_timKiem.Name = "txt_timKiem";
            this.txt_timKiem.Size = new System.Drawing.Size(624, 25);
            this.txt_timKiem.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 383);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1386, 461);
            this.panel2.TabIndex = 7;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.groupBox2.Controls.Add(this.dgv_huongDanKhac);
            this.groupBox2.Controls.Add(this.dgv_huongDanSVDT);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1386, 461);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Hướng dẫn chi tiết:";
            // 
            // dgv_huongDanKhac
            // 
            this.dgv_huongDanKhac.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_huongDanKhac.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_huongDanKhac.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_huongDanKhac.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_huongDanKhac.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.huongDan,
            this.noiDungChiPhi1});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_huongDanKhac.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_huongDanKhac.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_huongDanKhac.EnableHeadersVisualStyles = false;
            this.dgv_huongDanKhac.Location = new System.Drawing.Point(3, 18);
            this.dgv_huongDanKhac.Name = "dgv_huongDanKhac";
            this.dgv_huongDanKhac.ReadOnly = true;
            this.dgv_huongDanKhac.RowHeadersVisible = false;
            this.dgv_huongDanKhac.RowHeadersWidth = 51;
            this.dgv_huongDanKhac.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_huongDanKhac.Size = new System.Drawing.Size(1380, 440);
            this.dgv_huongDanKhac.TabIndex = 2;
            // 
            // huongDan
            // 
            this.huongDan.DataPropertyName = "huongDan";
            this.huongDan.HeaderText = "Hướng dẫn sử dụng Chi phí khác";
            this.huongDan.MinimumWidth = 6;
            this.huongDan.Name = "huongDan";
            this.huongDan.ReadOnly = true;
            this.huongDan.Width = 1500;
            // 
            // noiDungChiPhi1
            // 
            this.noiDungChiPhi1.DataPropertyName = "noiDungChiPhi";
            this.noiDungChiPhi1.HeaderText = "Noi Dung Chi Phi";
            this.noiDungChiPhi1.MinimumWidth = 6;
            this.noiDungChiPhi1.Name = "noiDungChiPhi1";
            this.noiDungChiPhi1.ReadOnly = true;
            this.noiDungChiPhi1.Width = 700;
            // 
            // dgv_huongDanSVDT
            // 
            this.dgv_huongDanSVDT.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_huongDanSVDT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_huongDanSVDT.Location = new System.Drawing.Point(3, 18);
            this.dgv_huongDanSVDT.Name = "dgv_huongDanSVDT";
            this.dgv_huongDanSVDT.RowHeadersWidth = 51;
            this.dgv_huongDanSVDT.Size = new System.Drawing.Size(1380, 440);
            this.dgv_huongDanSVDT.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 38);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1386, 345);
            this.panel3.TabIndex = 8;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.groupBox1.Controls.Add(this.dgv_chiPhiKhac);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1386, 345);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kết quả:";
            // 
            // dgv_chiPhiKhac
            // 
            this.dgv_chiPhiKhac.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_chiPhiKhac.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_chiPhiKhac.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_chiPhiKhac.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_chiPhiKhac.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.noiDungChiPhi,
            this.cachTinh,
            this.vanBan,
            this.TT});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_chiPhiKhac.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgv_chiPhiKhac.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_chiPhiKhac.EnableHeadersVisualStyles = false;
            this.dgv_chiPhiKhac.Location = new System.Drawing.Point(3, 18);
            this.dgv_chiPhiKhac.Name = "dgv_chiPhiKhac";
            this.dgv_chiPhiKhac.RowHeadersVisible = false;
            this.dgv_chiPhiKhac.RowHeadersWidth = 51;
            this.dgv_chiPhiKhac.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_chiPhiKhac.Size = new System.Drawing.Size(1380, 324);
            this.dgv_chiPhiKhac.TabIndex = 0;
            this.dgv_chiPhiKhac.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_chiPhiKhac_CellClick);
            // 
            // Column1
            // 
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "";
            this.Column1.MinimumWidth = 6;
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column1.Width = 30;
            // 
            // noiDungChiPhi
            // 
            this.noiDungChiPhi.DataPropertyName = "noiDungChiPhi";
            this.noiDungChiPhi.Frozen = true;
            this.noiDungChiPhi.HeaderText = "Nội dung chi phí tư vấn";
            this.noiDungChiPhi.MinimumWidth = 6;
            this.noiDungChiPhi.Name = "noiDungChiPhi";
            this.noiDungChiPhi.Width = 900;
            // 
            // cachTinh
            // 
            this.cachTinh.DataPropertyName = "cachTinh";
            this.cachTinh.Frozen = true;
            this.cachTinh.HeaderText = "Cách tính";
            this.cachTinh.MinimumWidth = 6;
            this.cachTinh.Name = "cachTinh";
            this.cachTinh.Width = 200;
            // 
            // vanBan
            // 
            this.vanBan.DataPropertyName = "vanBan";
            this.vanBan.Frozen = true;
            this.vanBan.HeaderText = "Văn bản";
            this.vanBan.MinimumWidth = 6;
            this.vanBan.Name = "vanBan";
            this.vanBan.Width = 250;
            // 
            // TT
            // 
            this.TT.DataPropertyName = "TT";
            this.TT.Frozen = true;
            this.TT.HeaderText = "STT";
            this.TT.MinimumWidth = 6;
            this.TT.Name = "TT";
            this.TT.Width = 125;
            // 
            // frm_chiPhiKhac
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1386, 844);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frm_chiPhiKhac";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TRA CHI PHÍ KHÁC";
            this.Load += new System.EventHandler(this.frm_chiPhiKhac_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDanKhac)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_huongDanSVDT)).EndInit();
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_chiPhiKhac)).EndInit();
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
        private System.Windows.Forms.DataGridView dgv_huongDanKhac;
        private System.Windows.Forms.DataGridView dgv_huongDanSVDT;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgv_chiPhiKhac;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn noiDungChiPhi;
        private System.Windows.Forms.DataGridViewTextBoxColumn cachTinh;
        private System.Windows.Forms.DataGridViewTextBoxColumn vanBan;
        private System.Windows.Forms.DataGridViewTextBoxColumn TT;
        private System.Windows.Forms.DataGridViewTextBoxColumn huongDan;
        private System.Windows.Forms.DataGridViewTextBoxColumn noiDungChiPhi1;
    }
}
