using System.Windows.Forms;

namespace CALVEVIK
{
    partial class frm_chonDoanhThu
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///  <see langword="true" /> if managed resources should be disposed; otherwise, <see langword="false" />.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_chonDoanhThu));
            groupBox2 = new GroupBox();
            btn_dongY = new Button();
            btn_Thoat = new Button();
            groupBox5 = new GroupBox();
            cb_Loai1 = new CheckBox();
            cb_loai2 = new CheckBox();
            textBox3 = new TextBox();
            textBox4 = new TextBox();
            groupBox2.SuspendLayout();
            groupBox5.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(btn_dongY);
            groupBox2.Controls.Add(btn_Thoat);
            groupBox2.Location = new System.Drawing.Point(8, 304);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(889, 47);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            // 
            // btn_dongY
            // 
            btn_dongY.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            btn_dongY.FlatStyle = FlatStyle.Popup;
            btn_dongY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btn_dongY.ForeColor = System.Drawing.SystemColors.HighlightText;
            btn_dongY.Location = new System.Drawing.Point(137, 13);
            btn_dongY.Name = "btn_dongY";
            btn_dongY.Size = new System.Drawing.Size(94, 28);
            btn_dongY.TabIndex = 4;
            btn_dongY.Text = "Đồng ý";
            btn_dongY.UseVisualStyleBackColor = false;
            btn_dongY.Click += btn_dongY_Click;
            // 
            // btn_Thoat
            // 
            btn_Thoat.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            btn_Thoat.FlatStyle = FlatStyle.Popup;
            btn_Thoat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btn_Thoat.ForeColor = System.Drawing.SystemColors.HighlightText;
            btn_Thoat.Location = new System.Drawing.Point(780, 13);
            btn_Thoat.Name = "btn_Thoat";
            btn_Thoat.Size = new System.Drawing.Size(94, 28);
            btn_Thoat.TabIndex = 5;
            btn_Thoat.Text = "Hủy";
            btn_Thoat.UseVisualStyleBackColor = false;
            btn_Thoat.Click += btn_Thoat_Click;
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(cb_Loai1);
            groupBox5.Controls.Add(cb_loai2);
            groupBox5.Controls.Add(textBox3);
            groupBox5.Controls.Add(textBox4);
            groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            groupBox5.Location = new System.Drawing.Point(8, 13);
            groupBox5.Margin = new Padding(4);
            groupBox5.Name = "groupBox5";
            groupBox5.Padding = new Padding(4);
            groupBox5.Size = new System.Drawing.Size(889, 284);
            groupBox5.TabIndex = 3;
            groupBox5.TabStop = false;
            groupBox5.Text = "Chọn loại Sản phẩm của dự án, bao gồm (chọn 1 hoặc 2 hoặc cả 1 và 2):";
            // 
            // cb_Loai1
            // 
            cb_Loai1.AutoSize = true;
            cb_Loai1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cb_Loai1.Location = new System.Drawing.Point(18, 74);
            cb_Loai1.Name = "cb_Loai1";
            cb_Loai1.Size = new System.Drawing.Size(67, 22);
            cb_Loai1.TabIndex = 5;
            cb_Loai1.Text = "Loại 1";
            cb_Loai1.UseVisualStyleBackColor = true;
            // 
            // cb_loai2
            // 
            cb_loai2.AutoSize = true;
            cb_loai2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cb_loai2.Location = new System.Drawing.Point(18, 195);
            cb_loai2.Name = "cb_loai2";
            cb_loai2.Size = new System.Drawing.Size(67, 22);
            cb_loai2.TabIndex = 4;
            cb_loai2.Text = "Loại 2";
            cb_loai2.UseVisualStyleBackColor = true;
            // 
            // textBox3
            // 
            textBox3.BackColor = System.Drawing.SystemColors.Control;
            textBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            textBox3.Location = new System.Drawing.Point(101, 27);
            textBox3.Margin = new Padding(4);
            textBox3.Multiline = true;
            textBox3.Name = "textBox3";
            textBox3.Size = new System.Drawing.Size(773, 124);
            textBox3.TabIndex = 3;
            textBox3.Text = resources.GetString("textBox3.Text");
            // 
            // textBox4
            // 
            textBox4.BackColor = System.Drawing.SystemColors.Control;
            textBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            textBox4.Location = new System.Drawing.Point(101, 159);
            textBox4.Margin = new Padding(4);
            textBox4.Multiline = true;
            textBox4.Name = "textBox4";
            textBox4.Size = new System.Drawing.Size(773, 117);
            textBox4.TabIndex = 1;
            textBox4.Text = "Sản phẩm bán là các Sản phẩm HÌNH THÀNH TRỰC TIẾP từ quá trình Đầu tư xây dựng (Ví dụ: Căn hộ Chung cư, biệt thự, Diện tích sàn bán đứt, ...)";
            // 
            // frm_chonDoanhThu
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.ActiveCaption;
            ClientSize = new System.Drawing.Size(906, 375);
            Controls.Add(groupBox2);
            Controls.Add(groupBox5);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(4);
            Name = "frm_chonDoanhThu";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "frm_chonDoanhThu";
            Load += frm_chonDoanhThu_Load;
            groupBox2.ResumeLayout(false);
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_dongY;
        private System.Windows.Forms.Button btn_Thoat;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox cb_Loai1;
        private System.Windows.Forms.CheckBox cb_loai2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox4;
    }
}
