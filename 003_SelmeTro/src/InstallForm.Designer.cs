namespace SelmeTro
{
partial class InstallForm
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
System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallForm));
this.TopPanel = new System.Windows.Forms.Panel();
this.TitleLabel = new System.Windows.Forms.Label();
this.LogoPictureBox = new System.Windows.Forms.PictureBox();
this.ProgressBar = new System.Windows.Forms.ProgressBar();
this.SeparatorTopLabel = new System.Windows.Forms.Label();
this.ProgressLabel = new System.Windows.Forms.Label();
this.BottomPanel = new System.Windows.Forms.Panel();
this.ButtonNext = new System.Windows.Forms.Button();
this.SeparatorBottomLabel = new System.Windows.Forms.Label();
this.DescriptionSlideLabel = new System.Windows.Forms.Label();
this.SlidePictureBox = new System.Windows.Forms.PictureBox();
this.TopPanel.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
this.BottomPanel.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.SlidePictureBox)).BeginInit();
this.SuspendLayout();
//
// TopPanel
//
this.TopPanel.BackColor = System.Drawing.Color.White;
this.TopPanel.Controls.Add(this.TitleLabel);
this.TopPanel.Controls.Add(this.LogoPictureBox);
this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
this.TopPanel.Location = new System.Drawing.Point(0, 0);
this.TopPanel.Name = "TopPanel";
this.TopPanel.Size = new System.Drawing.Size(484, 60);
this.TopPanel.TabIndex = 0;
//
// TitleLabel
//
this.TitleLabel.AutoSize = true;
this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.TitleLabel.Location = new System.Drawing.Point(12, 9);
this.TitleLabel.Name = "TitleLabel";
this.TitleLabel.Size = new System.Drawing.Size(78, 13);
this.TitleLabel.TabIndex = 1;
this.TitleLabel.Text = "Instalando...";
//
// LogoPictureBox
//
this.LogoPictureBox.BackgroundImage = global::SelmeTro.Properties.Resources.GALDANEXLogo;
this.LogoPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
this.LogoPictureBox.Location = new System.Drawing.Point(384, 0);
this.LogoPictureBox.Name = "LogoPictureBox";
this.LogoPictureBox.Size = new System.Drawing.Size(100, 60);
this.LogoPictureBox.TabIndex = 0;
this.LogoPictureBox.TabStop = false;
//
// ProgressBar
//
this.ProgressBar.Location = new System.Drawing.Point(15, 272);
this.ProgressBar.Name = "ProgressBar";
this.ProgressBar.Size = new System.Drawing.Size(457, 23);
this.ProgressBar.Step = 1;
this.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
this.ProgressBar.TabIndex = 1;
//
// SeparatorTopLabel
//
this.SeparatorTopLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
this.SeparatorTopLabel.Location = new System.Drawing.Point(0, 59);
this.SeparatorTopLabel.Name = "SeparatorTopLabel";
this.SeparatorTopLabel.Size = new System.Drawing.Size(484, 2);
this.SeparatorTopLabel.TabIndex = 2;
//
// ProgressLabel
//
this.ProgressLabel.AutoSize = true;
this.ProgressLabel.Location = new System.Drawing.Point(12, 256);
this.ProgressLabel.Name = "ProgressLabel";
this.ProgressLabel.Size = new System.Drawing.Size(147, 13);
this.ProgressLabel.TabIndex = 3;
this.ProgressLabel.Text = "Instalación en Proceso... (0%)";
//
// BottomPanel
//
this.BottomPanel.Controls.Add(this.ButtonNext);
this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
this.BottomPanel.Location = new System.Drawing.Point(0, 311);
this.BottomPanel.Name = "BottomPanel";
this.BottomPanel.Size = new System.Drawing.Size(484, 50);
this.BottomPanel.TabIndex = 4;
//
// ButtonNext
//
this.ButtonNext.Enabled = false;
this.ButtonNext.Location = new System.Drawing.Point(397, 15);
this.ButtonNext.Name = "ButtonNext";
this.ButtonNext.Size = new System.Drawing.Size(75, 23);
this.ButtonNext.TabIndex = 5;
this.ButtonNext.Text = "Siguiente";
this.ButtonNext.UseVisualStyleBackColor = true;
this.ButtonNext.Click += new System.EventHandler(this.ButtonNextClick);
//
// SeparatorBottomLabel
//
this.SeparatorBottomLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
this.SeparatorBottomLabel.Location = new System.Drawing.Point(0, 311);
this.SeparatorBottomLabel.Name = "SeparatorBottomLabel";
this.SeparatorBottomLabel.Size = new System.Drawing.Size(484, 2);
this.SeparatorBottomLabel.TabIndex = 6;
//
// DescriptionSlideLabel
//
this.DescriptionSlideLabel.Location = new System.Drawing.Point(222, 256);
this.DescriptionSlideLabel.Name = "DescriptionSlideLabel";
this.DescriptionSlideLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
this.DescriptionSlideLabel.Size = new System.Drawing.Size(250, 15);
this.DescriptionSlideLabel.TabIndex = 8;
this.DescriptionSlideLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
//
// SlidePictureBox
//
this.SlidePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
this.SlidePictureBox.Location = new System.Drawing.Point(15, 66);
this.SlidePictureBox.Name = "SlidePictureBox";
this.SlidePictureBox.Size = new System.Drawing.Size(457, 187);
this.SlidePictureBox.TabIndex = 7;
this.SlidePictureBox.TabStop = false;
//
// InstallForm
//
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(484, 361);
this.ControlBox = false;
this.Controls.Add(this.DescriptionSlideLabel);
this.Controls.Add(this.SlidePictureBox);
this.Controls.Add(this.SeparatorBottomLabel);
this.Controls.Add(this.BottomPanel);
this.Controls.Add(this.ProgressLabel);
this.Controls.Add(this.SeparatorTopLabel);
this.Controls.Add(this.ProgressBar);
this.Controls.Add(this.TopPanel);
this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
this.MaximizeBox = false;
this.MaximumSize = new System.Drawing.Size(500, 400);
this.MinimizeBox = false;
this.MinimumSize = new System.Drawing.Size(500, 400);
this.Name = "InstallForm";
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
this.Text = "GALDANEX";
this.TopMost = true;
this.TopPanel.ResumeLayout(false);
this.TopPanel.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
this.BottomPanel.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.SlidePictureBox)).EndInit();
this.ResumeLayout(false);
this.PerformLayout();
}

private System.Windows.Forms.Panel TopPanel;
private System.Windows.Forms.PictureBox LogoPictureBox;
private System.Windows.Forms.Label TitleLabel;
private System.Windows.Forms.ProgressBar ProgressBar;
private System.Windows.Forms.Label SeparatorTopLabel;
private System.Windows.Forms.Label ProgressLabel;
private System.Windows.Forms.Panel BottomPanel;
private System.Windows.Forms.Button ButtonNext;
private System.Windows.Forms.Label SeparatorBottomLabel;
private System.Windows.Forms.PictureBox SlidePictureBox;
private System.Windows.Forms.Label DescriptionSlideLabel;
private System.ComponentModel.BackgroundWorker BackgroundWorkerInstallation;
private System.ComponentModel.BackgroundWorker BackgroundWorkerSlides;
}
}
