namespace CALVEVIK
{
    partial class frm_PPlapTMDT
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
            this.rdb_PP1 = new System.Windows.Forms.RadioButton();
            this.rdb_PP2 = new System.Windows.Forms.RadioButton();
            this.btn_dongY = new System.Windows.Forms.Button();
            this.btn_Huy = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdb_PP1);
            this.groupBox1.Controls.Add(this.rdb_PP2);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(620, 110);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Chọn phương pháp lập Tổng mức đầu tư:";
            // 
            // rdb_PP1
            // 
            this.rdb_PP1.AutoSize = true;
            this.rdb_PP1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdb_PP1.Location = new System.Drawing.Point(18, 32);
            this.rdb_PP1.Name = "rdb_PP1";
            this.rdb_PP1.TabIndex = 0;
            this.rdb_PP1.Text = "Phương pháp 1: Tính riêng chi phí xây dựng và chi phí thiết bị";
            // 
            // rdb_PP2
            // 
            this.rdb_PP2.AutoSize = true;
            this.rdb_PP2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdb_PP2.Location = new System.Drawing.Point(18, 68);
            this.rdb_PP2.Name = "rdb_PP2";
            this.rdb_PP2.TabIndex = 1;
            this.rdb_PP2.Text = "Phương pháp 2: Theo suất vốn đầu tư tổng hợp";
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
            // btn_Huy
            // 
            this.btn_Huy.Location = new System.Drawing.Point(512, 128);
            this.btn_Huy.Name = "btn_Huy";
            this.btn_Huy.Size = new System.Drawing.Size(116, 28);
            this.btn_Huy.TabIndex = 2;
            this.btn_Huy.Text = "Hủy";
            this.btn_Huy.Click += new System.EventHandler(this.btn_Huy_Click);
            // 
            // frm_PPlapTMDT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(636, 166);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_dongY);
            this.Controls.Add(this.btn_Huy);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_PPlapTMDT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PHƯƠNG PHÁP LẬP TMĐT";
            this.Load += new System.EventHandler(this.frm_PPlapTMDT_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdb_PP1;
        private System.Windows.Forms.RadioButton rdb_PP2;
        private System.Windows.Forms.Button btn_dongY;
        private System.Windows.Forms.Button btn_Huy;
    }
}
