namespace ME3_CZ_Installer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.rtfInstallLog = new System.Windows.Forms.RichTextBox();
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.btnBuyGame = new System.Windows.Forms.PictureBox();
            this.btnInstall = new System.Windows.Forms.PictureBox();
            this.btnZalnovia = new System.Windows.Forms.PictureBox();
            this.btnInfo = new System.Windows.Forms.PictureBox();
            this.btnJalbeRio = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBuyGame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInstall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZalnovia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnJalbeRio)).BeginInit();
            this.SuspendLayout();
            // 
            // rtfInstallLog
            // 
            this.rtfInstallLog.Location = new System.Drawing.Point(462, 303);
            this.rtfInstallLog.Name = "rtfInstallLog";
            this.rtfInstallLog.ReadOnly = true;
            this.rtfInstallLog.Size = new System.Drawing.Size(335, 74);
            this.rtfInstallLog.TabIndex = 1;
            this.rtfInstallLog.Text = "";
            this.rtfInstallLog.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Image = global::ME3_CZ_Installer.Properties.Resources.close_button;
            this.btnClose.Location = new System.Drawing.Point(748, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(49, 20);
            this.btnClose.TabIndex = 4;
            this.btnClose.TabStop = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseDown);
            this.btnClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseUp);
            this.btnClose.MouseEnter += new System.EventHandler(this.btnClose_MouseEnter);
            // 
            // btnBuyGame
            // 
            this.btnBuyGame.BackColor = System.Drawing.Color.Transparent;
            this.btnBuyGame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBuyGame.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBuyGame.Enabled = false;
            this.btnBuyGame.InitialImage = null;
            this.btnBuyGame.Location = new System.Drawing.Point(517, 203);
            this.btnBuyGame.Name = "btnBuyGame";
            this.btnBuyGame.Size = new System.Drawing.Size(219, 63);
            this.btnBuyGame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnBuyGame.TabIndex = 5;
            this.btnBuyGame.TabStop = false;
            this.btnBuyGame.Visible = false;
            this.btnBuyGame.MouseLeave += new System.EventHandler(this.btnBuyGame_MouseLeave);
            this.btnBuyGame.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnBuyGame_MouseClick);
            this.btnBuyGame.MouseEnter += new System.EventHandler(this.btnBuyGame_MouseEnter);
            // 
            // btnInstall
            // 
            this.btnInstall.BackColor = System.Drawing.Color.Transparent;
            this.btnInstall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInstall.Image = global::ME3_CZ_Installer.Properties.Resources.btn_instalovat;
            this.btnInstall.InitialImage = null;
            this.btnInstall.Location = new System.Drawing.Point(31, 270);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(317, 92);
            this.btnInstall.TabIndex = 6;
            this.btnInstall.TabStop = false;
            this.btnInstall.MouseLeave += new System.EventHandler(this.btnInstall_MouseLeave);
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            this.btnInstall.MouseEnter += new System.EventHandler(this.btnInstall_MouseEnter);
            // 
            // btnZalnovia
            // 
            this.btnZalnovia.BackColor = System.Drawing.Color.Transparent;
            this.btnZalnovia.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnZalnovia.Image = global::ME3_CZ_Installer.Properties.Resources.btn_zalnovia;
            this.btnZalnovia.InitialImage = null;
            this.btnZalnovia.Location = new System.Drawing.Point(31, 442);
            this.btnZalnovia.Name = "btnZalnovia";
            this.btnZalnovia.Size = new System.Drawing.Size(308, 119);
            this.btnZalnovia.TabIndex = 7;
            this.btnZalnovia.TabStop = false;
            this.btnZalnovia.MouseLeave += new System.EventHandler(this.btnZalnovia_MouseLeave);
            this.btnZalnovia.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnZalnovia_MouseClick);
            this.btnZalnovia.MouseEnter += new System.EventHandler(this.btnZalnovia_MouseEnter);
            // 
            // btnInfo
            // 
            this.btnInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInfo.Image = global::ME3_CZ_Installer.Properties.Resources.btn_info;
            this.btnInfo.Location = new System.Drawing.Point(720, 0);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(20, 20);
            this.btnInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnInfo.TabIndex = 8;
            this.btnInfo.TabStop = false;
            this.btnInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnInfo_MouseClick);
            // 
            // btnJalbeRio
            // 
            this.btnJalbeRio.BackColor = System.Drawing.Color.Transparent;
            this.btnJalbeRio.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnJalbeRio.Image = global::ME3_CZ_Installer.Properties.Resources.jalberio_masseffect;
            this.btnJalbeRio.InitialImage = null;
            this.btnJalbeRio.Location = new System.Drawing.Point(654, 46);
            this.btnJalbeRio.Name = "btnJalbeRio";
            this.btnJalbeRio.Size = new System.Drawing.Size(134, 82);
            this.btnJalbeRio.TabIndex = 9;
            this.btnJalbeRio.TabStop = false;
            this.btnJalbeRio.MouseLeave += new System.EventHandler(this.btnJalbeRio_MouseLeave);
            this.btnJalbeRio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnJalbeRio_MouseClick);
            this.btnJalbeRio.MouseEnter += new System.EventHandler(this.btnJalbeRio_MouseEnter);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ME3_CZ_Installer.Properties.Resources.cz_instalator_final_female_bg;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.btnJalbeRio);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this.btnZalnovia);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnBuyGame);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.rtfInstallLog);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mass Effect 3 CZ";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBuyGame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInstall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZalnovia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnJalbeRio)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.RichTextBox rtfInstallLog;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.PictureBox btnBuyGame;
        private System.Windows.Forms.PictureBox btnInstall;
        private System.Windows.Forms.PictureBox btnZalnovia;
        private System.Windows.Forms.PictureBox btnInfo;
        private System.Windows.Forms.PictureBox btnJalbeRio;
    }
}
