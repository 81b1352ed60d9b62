/*
 * Modal dialog that asks which game language to overwrite and gives back a three-letter code for
 * it. SelectLanguage builds the form, shows it and then reads the private language field. Each
 * radio button's CheckedChanged handler overwrites that field with its own code, and the confirm
 * button closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ME3_CZ_Installer
{
    public class SelectLanguageForm : Form
    {
        /// <summary>
        /// Returns false with language null when the dialog ends with Cancel, for example when it
        /// is closed from the title bar; otherwise it returns true with the last code written.
        /// </summary>
        internal static bool SelectLanguage(out string language)
        {
            using (SelectLanguageForm dialog = new SelectLanguageForm())
            {
                language = null;
                if (dialog.ShowDialog() == DialogResult.Cancel)
                    return false;

                language = dialog.language;
                return true;
            }
        }

        private string language;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private RadioButton btnEnglish;
        private RadioButton btnFrench;
        private RadioButton btnGerman;
        private RadioButton btnItalian;
        private RadioButton btnSpanish;
        private RadioButton btnPolish;
        private RadioButton btnRussian;
        private Label label2;
        private Button btnConfirm;

        private SelectLanguageForm()
        {
            InitializeComponent();
            // btnPolish is checked in InitializeComponent before its handler is attached, so no
            // event fires for it; this line keeps the field matching the preselected button.
            this.language = "POL";
        }

        /// <summary>
        /// Setting DialogResult to OK is what makes SelectLanguage report success.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The handlers don't test Checked, so any change of a button writes its code.
        /// </summary>
        private void btnEnglish_CheckedChanged(object sender, EventArgs e)
        {
            this.language = "INT";
        }

        private void btnFrench_CheckedChanged(object sender, EventArgs e)
        {
            this.language = "FRA";
        }

        private void btnGerman_CheckedChanged(object sender, EventArgs e)
        {
            this.language = "DEU";
        }

        private void btnSpanish_CheckedChanged(object sender, EventArgs e)
        {
            this.language = "ESN";
        }

        private void btnItalian_CheckedChanged(object sender, EventArgs e)
        {
            this.language = "ITA";
        }

        private void btnPolish_CheckedChanged(object sender, EventArgs e)
        {
            this.language = "POL";
        }

        private void btnRussian_CheckedChanged(object sender, EventArgs e)
        {
            this.language = "RUS";
        }

        private void SelectLanguageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectLanguageForm));
            this.label1 = new Label();
            this.btnEnglish = new RadioButton();
            this.btnFrench = new RadioButton();
            this.btnGerman = new RadioButton();
            this.btnItalian = new RadioButton();
            this.btnSpanish = new RadioButton();
            this.btnPolish = new RadioButton();
            this.btnRussian = new RadioButton();
            this.label2 = new Label();
            this.btnConfirm = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 28);
            this.label1.Name = "label1";
            this.label1.Size = new Size(184, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Vyberte jazyk, který chcete přepsat:";
            // 
            // btnEnglish
            // 
            this.btnEnglish.AutoSize = true;
            this.btnEnglish.Location = new Point(45, 60);
            this.btnEnglish.Name = "btnEnglish";
            this.btnEnglish.Size = new Size(64, 17);
            this.btnEnglish.TabIndex = 1;
            this.btnEnglish.Text = "Anglický";
            this.btnEnglish.UseVisualStyleBackColor = true;
            this.btnEnglish.CheckedChanged += new EventHandler(this.btnEnglish_CheckedChanged);
            // 
            // btnFrench
            // 
            this.btnFrench.AutoSize = true;
            this.btnFrench.Location = new Point(45, 83);
            this.btnFrench.Name = "btnFrench";
            this.btnFrench.Size = new Size(85, 17);
            this.btnFrench.TabIndex = 2;
            this.btnFrench.Text = "Francouzský";
            this.btnFrench.UseVisualStyleBackColor = true;
            this.btnFrench.CheckedChanged += new EventHandler(this.btnFrench_CheckedChanged);
            // 
            // btnGerman
            // 
            this.btnGerman.AutoSize = true;
            this.btnGerman.Location = new Point(45, 106);
            this.btnGerman.Name = "btnGerman";
            this.btnGerman.Size = new Size(68, 17);
            this.btnGerman.TabIndex = 3;
            this.btnGerman.Text = "Německý";
            this.btnGerman.UseVisualStyleBackColor = true;
            this.btnGerman.CheckedChanged += new EventHandler(this.btnGerman_CheckedChanged);
            // 
            // btnItalian
            // 
            this.btnItalian.AutoSize = true;
            this.btnItalian.Location = new Point(45, 152);
            this.btnItalian.Name = "btnItalian";
            this.btnItalian.Size = new Size(57, 17);
            this.btnItalian.TabIndex = 5;
            this.btnItalian.Text = "Italský";
            this.btnItalian.UseVisualStyleBackColor = true;
            this.btnItalian.CheckedChanged += new EventHandler(this.btnItalian_CheckedChanged);
            // 
            // btnSpanish
            // 
            this.btnSpanish.AutoSize = true;
            this.btnSpanish.Location = new Point(45, 129);
            this.btnSpanish.Name = "btnSpanish";
            this.btnSpanish.Size = new Size(73, 17);
            this.btnSpanish.TabIndex = 4;
            this.btnSpanish.Text = "Španělský";
            this.btnSpanish.UseVisualStyleBackColor = true;
            this.btnSpanish.CheckedChanged += new EventHandler(this.btnSpanish_CheckedChanged);
            // 
            // btnPolish
            // 
            this.btnPolish.AutoSize = true;
            this.btnPolish.Checked = true;
            this.btnPolish.Location = new Point(45, 175);
            this.btnPolish.Name = "btnPolish";
            this.btnPolish.Size = new Size(55, 17);
            this.btnPolish.TabIndex = 6;
            this.btnPolish.TabStop = true;
            this.btnPolish.Text = "Polský";
            this.btnPolish.UseVisualStyleBackColor = true;
            this.btnPolish.CheckedChanged += new EventHandler(this.btnPolish_CheckedChanged);
            // 
            // btnRussian
            // 
            this.btnRussian.AutoSize = true;
            this.btnRussian.Location = new Point(45, 198);
            this.btnRussian.Name = "btnRussian";
            this.btnRussian.Size = new Size(54, 17);
            this.btnRussian.TabIndex = 7;
            this.btnRussian.Text = "Ruský";
            this.btnRussian.UseVisualStyleBackColor = true;
            this.btnRussian.CheckedChanged += new EventHandler(this.btnRussian_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new Point(12, 232);
            this.label2.Name = "label2";
            this.label2.Size = new Size(204, 31);
            this.label2.TabIndex = 8;
            this.label2.Text = "Nepřeložené texty se budou zobrazovat v tomto jazyce.";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new Point(77, 266);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(75, 23);
            this.btnConfirm.TabIndex = 9;
            this.btnConfirm.Text = "Potvrdit";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // SelectLanguageForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(228, 301);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnRussian);
            this.Controls.Add(this.btnPolish);
            this.Controls.Add(this.btnItalian);
            this.Controls.Add(this.btnSpanish);
            this.Controls.Add(this.btnGerman);
            this.Controls.Add(this.btnFrench);
            this.Controls.Add(this.btnEnglish);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectLanguageForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Vyberte jazyk";
            this.FormClosing += new FormClosingEventHandler(this.SelectLanguageForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
