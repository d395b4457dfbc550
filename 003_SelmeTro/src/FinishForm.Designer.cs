namespace SelmeTro
{
    partial class FinishForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishForm));
            this.PanelTop = new System.Windows.Forms.Panel();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.PanelBottom = new System.Windows.Forms.Panel();
            this.ButtonFinish = new System.Windows.Forms.Button();
            this.LabelSubtitle = new System.Windows.Forms.Label();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelSeparatorBottom = new System.Windows.Forms.Label();
            this.LabelSeparatorTop = new System.Windows.Forms.Label();
            this.PanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).BeginInit();
            this.PanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelTop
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
            // LabelTitle
            // 
            this.LabelTitle.AutoSize = true;
            this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelTitle.Location = new System.Drawing.Point(12, 9);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(131, 13);
            this.LabelTitle.TabIndex = 2;
            this.LabelTitle.Text = "Instalación finalizada";
            // 
            // PictureBoxLogo
            // 
            this.PictureBoxLogo.BackgroundImage = global::SelmeTro.Properties.Resources.GALDANEXLogo;
            this.PictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PictureBoxLogo.Location = new System.Drawing.Point(384, 0);
            this.PictureBoxLogo.Name = "PictureBoxLogo";
            this.PictureBoxLogo.Size = new System.Drawing.Size(100, 60);
            this.PictureBoxLogo.TabIndex = 2;
            this.PictureBoxLogo.TabStop = false;
            // 
            // PanelBottom
            // 
            this.PanelBottom.Controls.Add(this.ButtonFinish);
            this.PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelBottom.Location = new System.Drawing.Point(0, 311);
            this.PanelBottom.Name = "PanelBottom";
            this.PanelBottom.Size = new System.Drawing.Size(484, 50);
            this.PanelBottom.TabIndex = 1;
            // 
            // ButtonFinish
            // 
            this.ButtonFinish.Location = new System.Drawing.Point(397, 15);
            this.ButtonFinish.Name = "ButtonFinish";
            this.ButtonFinish.Size = new System.Drawing.Size(75, 23);
            this.ButtonFinish.TabIndex = 0;
            this.ButtonFinish.Text = "Finalizar";
            this.ButtonFinish.UseVisualStyleBackColor = true;
            this.ButtonFinish.Click += new System.EventHandler(this.ButtonFinishClick);
            // 
            // LabelSubtitle
            // 
            this.LabelSubtitle.AutoSize = true;
            this.LabelSubtitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSubtitle.Location = new System.Drawing.Point(12, 80);
            this.LabelSubtitle.Name = "LabelSubtitle";
            this.LabelSubtitle.Size = new System.Drawing.Size(307, 16);
            this.LabelSubtitle.TabIndex = 3;
            this.LabelSubtitle.Text = "GALDANEX se ha instalado correctamente";
            // 
            // LabelDescription
            // 
            this.LabelDescription.Location = new System.Drawing.Point(12, 112);
            this.LabelDescription.Name = "LabelDescription";
            this.LabelDescription.Size = new System.Drawing.Size(460, 80);
            this.LabelDescription.TabIndex = 4;
            this.LabelDescription.Text = "Puedes iniciar GALDANEX desde sus accesos directos." +
    "\r\n\r\nPresiona Finalizar para salir del asistente.";
            // 
            // LabelSeparatorBottom
            // 
            this.LabelSeparatorBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LabelSeparatorBottom.Location = new System.Drawing.Point(0, 311);
            this.LabelSeparatorBottom.Name = "LabelSeparatorBottom";
            this.LabelSeparatorBottom.Size = new System.Drawing.Size(484, 2);
            this.LabelSeparatorBottom.TabIndex = 5;
            // 
            // LabelSeparatorTop
            // 
            this.LabelSeparatorTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LabelSeparatorTop.Location = new System.Drawing.Point(0, 58);
            this.LabelSeparatorTop.Name = "LabelSeparatorTop";
            this.LabelSeparatorTop.Size = new System.Drawing.Size(484, 2);
            this.LabelSeparatorTop.TabIndex = 6;
            // 
            // FinishForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.LabelSeparatorTop);
            this.Controls.Add(this.LabelSeparatorBottom);
            this.Controls.Add(this.LabelDescription);
            this.Controls.Add(this.LabelSubtitle);
            this.Controls.Add(this.PanelBottom);
            this.Controls.Add(this.PanelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 400);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "FinishForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GALDANEX";
            this.PanelTop.ResumeLayout(false);
            this.PanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).EndInit();
            this.PanelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel PanelTop;
        private System.Windows.Forms.PictureBox PictureBoxLogo;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.Panel PanelBottom;
        private System.Windows.Forms.Button ButtonFinish;
        private System.Windows.Forms.Label LabelSubtitle;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Label LabelSeparatorBottom;
        private System.Windows.Forms.Label LabelSeparatorTop;
    }
}
