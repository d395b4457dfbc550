namespace SelmeTro
{
    partial class WelcomeForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeForm));
            this.PanelTop = new System.Windows.Forms.Panel();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.PanelBottom = new System.Windows.Forms.Panel();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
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
            this.LabelTitle.Size = new System.Drawing.Size(72, 13);
            this.LabelTitle.TabIndex = 2;
            this.LabelTitle.Text = "Bienvenido";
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
            this.PanelBottom.Controls.Add(this.ButtonNext);
            this.PanelBottom.Controls.Add(this.ButtonCancel);
            this.PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelBottom.Location = new System.Drawing.Point(0, 311);
            this.PanelBottom.Name = "PanelBottom";
            this.PanelBottom.Size = new System.Drawing.Size(484, 50);
            this.PanelBottom.TabIndex = 1;
            // 
            // ButtonNext
            // 
            this.ButtonNext.Location = new System.Drawing.Point(303, 15);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Size = new System.Drawing.Size(75, 23);
            this.ButtonNext.TabIndex = 0;
            this.ButtonNext.Text = "Siguiente";
            this.ButtonNext.UseVisualStyleBackColor = true;
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNextClick);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(397, 15);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "Cancelar";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // LabelSubtitle
            // 
            this.LabelSubtitle.AutoSize = true;
            this.LabelSubtitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSubtitle.Location = new System.Drawing.Point(12, 80);
            this.LabelSubtitle.Name = "LabelSubtitle";
            this.LabelSubtitle.Size = new System.Drawing.Size(366, 16);
            this.LabelSubtitle.TabIndex = 3;
            this.LabelSubtitle.Text = "Bienvenido al asistente de instalación de GALDANEX";
            // 
            // LabelDescription
            // 
            this.LabelDescription.Location = new System.Drawing.Point(12, 112);
            this.LabelDescription.Name = "LabelDescription";
            this.LabelDescription.Size = new System.Drawing.Size(460, 80);
            this.LabelDescription.TabIndex = 4;
            this.LabelDescription.Text = "Este asistente instalará GALDANEX en tu equipo." +
    "\r\n\r\nPara continuar presiona Siguiente, si deseas salir del asistente presiona Cancelar.";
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
            // WelcomeForm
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
            this.Name = "WelcomeForm";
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
        private System.Windows.Forms.Button ButtonNext;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Label LabelSubtitle;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Label LabelSeparatorBottom;
        private System.Windows.Forms.Label LabelSeparatorTop;
    }
}
