namespace BravaRix
{
    partial class TermsAndConditionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TermsAndConditionsForm));
            this.PanelTop = new System.Windows.Forms.Panel();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.PanelBottom = new System.Windows.Forms.Panel();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.RichTextBoxTermsAndConditions = new System.Windows.Forms.RichTextBox();
            this.CheckBoxAcceptUserAgreement = new System.Windows.Forms.CheckBox();
            this.LabelSeparatorBottom = new System.Windows.Forms.Label();
            this.LabelSeparatorTop = new System.Windows.Forms.Label();
            this.PanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).BeginInit();
            this.PanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.PanelTop.BackColor = System.Drawing.Color.White;
            this.PanelTop.Controls.Add(this.LabelTitle);
            this.PanelTop.Controls.Add(this.PictureBoxLogo);
            this.PanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelTop.Location = new System.Drawing.Point(0, 0);
            this.PanelTop.Name = "PanelTop";
            this.PanelTop.Size = new System.Drawing.Size(484, 60);
            this.PanelTop.TabIndex = 0;
            // 
            // labelTitle
            // 
            this.LabelTitle.AutoSize = true;
            this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LabelTitle.Location = new System.Drawing.Point(12, 9);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(141, 13);
            this.LabelTitle.TabIndex = 2;
            this.LabelTitle.Text = "Terminos y Condiciones";
            // 
            // pictureBoxLogo
            // 
            this.PictureBoxLogo.BackgroundImage = global::BravaRix.Properties.Resources.GALDANEXLogo;
            this.PictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxLogo.Location = new System.Drawing.Point(384, 0);
            this.PictureBoxLogo.Name = "PictureBoxLogo";
            this.PictureBoxLogo.Size = new System.Drawing.Size(100, 60);
            this.PictureBoxLogo.TabIndex = 2;
            this.PictureBoxLogo.TabStop = false;
            // 
            // panelBottom
            // 
            this.PanelBottom.Controls.Add(this.ButtonClose);
            this.PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelBottom.Location = new System.Drawing.Point(0, 312);
            this.PanelBottom.Name = "PanelBottom";
            this.PanelBottom.Size = new System.Drawing.Size(484, 50);
            this.PanelBottom.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.ButtonClose.Location = new System.Drawing.Point(397, 15);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(75, 23);
            this.ButtonClose.TabIndex = 4;
            this.ButtonClose.Text = "Cerrar";
            this.ButtonClose.UseVisualStyleBackColor = true;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonCloseClick);
            // 
            // richTextBoxTermsAndConditions
            // 
            this.RichTextBoxTermsAndConditions.BackColor = System.Drawing.Color.White;
            this.RichTextBoxTermsAndConditions.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.RichTextBoxTermsAndConditions.Location = new System.Drawing.Point(12, 66);
            this.RichTextBoxTermsAndConditions.Name = "RichTextBoxTermsAndConditions";
            this.RichTextBoxTermsAndConditions.ReadOnly = true;
            this.RichTextBoxTermsAndConditions.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.RichTextBoxTermsAndConditions.ShortcutsEnabled = false;
            this.RichTextBoxTermsAndConditions.Size = new System.Drawing.Size(460, 217);
            this.RichTextBoxTermsAndConditions.TabIndex = 2;
            this.RichTextBoxTermsAndConditions.TabStop = false;
            this.RichTextBoxTermsAndConditions.Text = "";
            this.RichTextBoxTermsAndConditions.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.RichTextBoxTermsAndConditionsLinkClicked);
            this.RichTextBoxTermsAndConditions.Enter += new System.EventHandler(this.RichTextBoxTermsAndConditionsEnter);
            // 
            // checkBoxAcceptUserAgreement
            // 
            this.CheckBoxAcceptUserAgreement.AutoSize = true;
            this.CheckBoxAcceptUserAgreement.Checked = true;
            this.CheckBoxAcceptUserAgreement.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxAcceptUserAgreement.Enabled = false;
            this.CheckBoxAcceptUserAgreement.Location = new System.Drawing.Point(12, 289);
            this.CheckBoxAcceptUserAgreement.Name = "CheckBoxAcceptUserAgreement";
            this.CheckBoxAcceptUserAgreement.Size = new System.Drawing.Size(225, 17);
            this.CheckBoxAcceptUserAgreement.TabIndex = 1;
            this.CheckBoxAcceptUserAgreement.Text = "He leído y acepto las condiciones de uso.";
            this.CheckBoxAcceptUserAgreement.UseVisualStyleBackColor = true;
            // 
            // labelSeparatorBottom
            // 
            this.LabelSeparatorBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LabelSeparatorBottom.Location = new System.Drawing.Point(0, 311);
            this.LabelSeparatorBottom.Name = "LabelSeparatorBottom";
            this.LabelSeparatorBottom.Size = new System.Drawing.Size(484, 2);
            this.LabelSeparatorBottom.TabIndex = 3;
            // 
            // labelSeparatorTop
            // 
            this.LabelSeparatorTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LabelSeparatorTop.Location = new System.Drawing.Point(0, 58);
            this.LabelSeparatorTop.Name = "LabelSeparatorTop";
            this.LabelSeparatorTop.Size = new System.Drawing.Size(484, 2);
            this.LabelSeparatorTop.TabIndex = 4;
            // 
            // TermsAndConditionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 362);
            this.Controls.Add(this.LabelSeparatorTop);
            this.Controls.Add(this.LabelSeparatorBottom);
            this.Controls.Add(this.CheckBoxAcceptUserAgreement);
            this.Controls.Add(this.RichTextBoxTermsAndConditions);
            this.Controls.Add(this.PanelBottom);
            this.Controls.Add(this.PanelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 400);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "TermsAndConditionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GALDANEX";
            this.PanelTop.ResumeLayout(false);
            this.PanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).EndInit();
            this.PanelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel PanelTop;
        private System.Windows.Forms.PictureBox PictureBoxLogo;
        private System.Windows.Forms.Panel PanelBottom;
        private System.Windows.Forms.Button ButtonClose;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.RichTextBox RichTextBoxTermsAndConditions;
        private System.Windows.Forms.CheckBox CheckBoxAcceptUserAgreement;
        private System.Windows.Forms.Label LabelSeparatorBottom;
        private System.Windows.Forms.Label LabelSeparatorTop;
    }
}
