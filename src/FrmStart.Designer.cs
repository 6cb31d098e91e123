namespace DalneTo {
    partial class FrmStart {
        private System.ComponentModel.IContainer components = null;

        // Dispose
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmStart));
            this.lblSchool = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblIP = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panIP = new System.Windows.Forms.Panel();
            this.btnAutoIP = new System.Windows.Forms.Button();
            this.btnSetPing = new System.Windows.Forms.Button();
            this.btnIPOK = new System.Windows.Forms.Button();
            this.txtSerIP = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPCIP = new System.Windows.Forms.Label();
            this.panIP.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSchool
            // 
            this.lblSchool.AutoSize = true;
            this.lblSchool.Font = new System.Drawing.Font("华文中宋", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSchool.ForeColor = System.Drawing.Color.White;
            this.lblSchool.Location = new System.Drawing.Point(38, 19);
            this.lblSchool.Name = "lblSchool";
            this.lblSchool.Size = new System.Drawing.Size(82, 24);
            this.lblSchool.TabIndex = 0;
            this.lblSchool.Text = "XX中学";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(208)))));
            this.label1.Font = new System.Drawing.Font("黑体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(75, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(416, 29);
            this.label1.TabIndex = 1;
            this.label1.Text = "示例考试练习系统学生端";
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(193, 253);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(157, 29);
            this.button1.TabIndex = 2;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(208)))));
            this.lblTime.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTime.ForeColor = System.Drawing.Color.White;
            this.lblTime.Location = new System.Drawing.Point(207, 205);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(103, 25);
            this.lblTime.TabIndex = 3;
            this.lblTime.Text = "正在启动...";
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(208)))));
            this.lblIP.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblIP.ForeColor = System.Drawing.Color.White;
            this.lblIP.Location = new System.Drawing.Point(407, 9);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(41, 12);
            this.lblIP.TabIndex = 4;
            this.lblIP.Text = "本机IP";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panIP
            // 
            this.panIP.Controls.Add(this.btnAutoIP);
            this.panIP.Controls.Add(this.btnSetPing);
            this.panIP.Controls.Add(this.btnIPOK);
            this.panIP.Controls.Add(this.txtSerIP);
            this.panIP.Controls.Add(this.label3);
            this.panIP.Controls.Add(this.lblPCIP);
            this.panIP.Location = new System.Drawing.Point(115, 138);
            this.panIP.Name = "panIP";
            this.panIP.Size = new System.Drawing.Size(342, 144);
            this.panIP.TabIndex = 5;
            this.panIP.Visible = false;
            // 
            // btnAutoIP
            // 
            this.btnAutoIP.BackColor = System.Drawing.Color.White;
            this.btnAutoIP.FlatAppearance.BorderSize = 0;
            this.btnAutoIP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAutoIP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAutoIP.Location = new System.Drawing.Point(37, 96);
            this.btnAutoIP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAutoIP.Name = "btnAutoIP";
            this.btnAutoIP.Size = new System.Drawing.Size(81, 28);
            this.btnAutoIP.TabIndex = 22;
            this.btnAutoIP.Text = "自动填写";
            this.btnAutoIP.UseVisualStyleBackColor = false;
            this.btnAutoIP.Click += new System.EventHandler(this.btnAutoIP_Click);
            // 
            // btnSetPing
            // 
            this.btnSetPing.BackColor = System.Drawing.Color.White;
            this.btnSetPing.FlatAppearance.BorderSize = 0;
            this.btnSetPing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetPing.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSetPing.Location = new System.Drawing.Point(135, 96);
            this.btnSetPing.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSetPing.Name = "btnSetPing";
            this.btnSetPing.Size = new System.Drawing.Size(81, 28);
            this.btnSetPing.TabIndex = 21;
            this.btnSetPing.Text = "ping";
            this.btnSetPing.UseVisualStyleBackColor = false;
            this.btnSetPing.Click += new System.EventHandler(this.btnSetPing_Click);
            // 
            // btnIPOK
            // 
            this.btnIPOK.BackColor = System.Drawing.Color.White;
            this.btnIPOK.FlatAppearance.BorderSize = 0;
            this.btnIPOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIPOK.Location = new System.Drawing.Point(233, 96);
            this.btnIPOK.Name = "btnIPOK";
            this.btnIPOK.Size = new System.Drawing.Size(81, 28);
            this.btnIPOK.TabIndex = 3;
            this.btnIPOK.Text = "确定";
            this.btnIPOK.UseVisualStyleBackColor = false;
            this.btnIPOK.Click += new System.EventHandler(this.btnIPOK_Click);
            // 
            // txtSerIP
            // 
            this.txtSerIP.Location = new System.Drawing.Point(117, 54);
            this.txtSerIP.Name = "txtSerIP";
            this.txtSerIP.Size = new System.Drawing.Size(197, 21);
            this.txtSerIP.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(35, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "教师机IP：";
            // 
            // lblPCIP
            // 
            this.lblPCIP.AutoSize = true;
            this.lblPCIP.ForeColor = System.Drawing.Color.White;
            this.lblPCIP.Location = new System.Drawing.Point(35, 26);
            this.lblPCIP.Name = "lblPCIP";
            this.lblPCIP.Size = new System.Drawing.Size(53, 12);
            this.lblPCIP.TabIndex = 0;
            this.lblPCIP.Text = "本机IP：";
            // 
            // FrmStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(208)))));
            this.ClientSize = new System.Drawing.Size(571, 311);
            this.Controls.Add(this.panIP);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblSchool);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmStart";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例考试系统";
            this.panIP.ResumeLayout(false);
            this.panIP.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSchool;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panIP;
        private System.Windows.Forms.Button btnIPOK;
        private System.Windows.Forms.TextBox txtSerIP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblPCIP;
        private System.Windows.Forms.Button btnSetPing;
        private System.Windows.Forms.Button btnAutoIP;
    }
}
