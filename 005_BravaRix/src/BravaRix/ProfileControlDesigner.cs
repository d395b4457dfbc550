/*
 * Builds the control's fixed 804x372 layout and wires its event handlers to the methods in
 * ProfileControl.cs, including Load and VisibleChanged. The apply button starts disabled and the
 * camera picture box starts hidden. Both phone boxes share the digits-only KeyPress filter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BravaRix.Properties;
using BraroMex;

namespace BravaRix
{
  public partial class ProfileControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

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

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.LabelName = new Label();
      this.LabelEmail = new Label();
      this.ButtonCloseSession = new Button();
      this.LabelSeparator = new Label();
      this.LabeLastAccess = new Label();
      this.TextBoxCompany = new TextBox();
      this.LabelCompany = new Label();
      this.LabelPosition = new Label();
      this.TextBoxPosition = new TextBox();
      this.LabelPhone = new Label();
      this.TextBoxPhone = new TextBox();
      this.LabelProfession = new Label();
      this.TextBoxProfession = new TextBox();
      this.ComboBoxStates = new ComboBox();
      this.LabelState = new Label();
      this.LabelTown = new Label();
      this.ComboBoxTowns = new ComboBox();
      this.label1 = new Label();
      this.TextBoxDescription = new TextBox();
      this.LabelCellPhone = new Label();
      this.TextBoxMobilePhone = new TextBox();
      this.ButtonApply = new Button();
      this.LinkLabelTermsAndConditions = new LinkLabel();
      this.LinkLabelNoticeOfPrivacy = new LinkLabel();
      this.CirclePictureBoxGallery = new CirclePictureBox();
      this.CirclePictureBoxCamera = new CirclePictureBox();
      this.CirclePictureBoxAvatar = new CirclePictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.CirclePictureBoxGallery)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.CirclePictureBoxCamera)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.CirclePictureBoxAvatar)).BeginInit();
      this.SuspendLayout();
      //
      // LabelName
      //
      this.LabelName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.LabelName.Location = new Point(644, 163);
      this.LabelName.Name = "LabelName";
      this.LabelName.Size = new Size(150, 23);
      this.LabelName.TabIndex = 2;
      this.LabelName.Text = "Nombre de Usuario";
      this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // LabelEmail
      //
      this.LabelEmail.Font = new Font("Microsoft Sans Serif", 7.5F);
      this.LabelEmail.Location = new Point(644, 190);
      this.LabelEmail.Name = "LabelEmail";
      this.LabelEmail.Size = new Size(150, 23);
      this.LabelEmail.TabIndex = 3;
      this.LabelEmail.Text = "Correo Electrónico";
      this.LabelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // ButtonCloseSession
      //
      this.ButtonCloseSession.Font = new Font("Microsoft Sans Serif", 9F);
      this.ButtonCloseSession.Location = new Point(647, 323);
      this.ButtonCloseSession.Name = "ButtonCloseSession";
      this.ButtonCloseSession.Size = new Size(147, 34);
      this.ButtonCloseSession.TabIndex = 4;
      this.ButtonCloseSession.Text = "Cerrar Sesión";
      this.ButtonCloseSession.UseVisualStyleBackColor = true;
      this.ButtonCloseSession.Click += new EventHandler(this.ButtonCloseSessionClick);
      //
      // LabelSeparator
      //
      this.LabelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.LabelSeparator.Location = new Point(636, 11);
      this.LabelSeparator.Name = "LabelSeparator";
      this.LabelSeparator.Size = new Size(2, 346);
      this.LabelSeparator.TabIndex = 22;
      //
      // LabeLastAccess
      //
      this.LabeLastAccess.Font = new Font("Microsoft Sans Serif", 8F);
      this.LabeLastAccess.Location = new Point(644, 213);
      this.LabeLastAccess.Name = "LabeLastAccess";
      this.LabeLastAccess.Size = new Size(150, 53);
      this.LabeLastAccess.TabIndex = 23;
      this.LabeLastAccess.Text = "Última Conexión:";
      this.LabeLastAccess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // TextBoxCompany
      //
      this.TextBoxCompany.Location = new Point(16, 70);
      this.TextBoxCompany.MaxLength = 75;
      this.TextBoxCompany.Name = "TextBoxCompany";
      this.TextBoxCompany.Size = new Size(302, 20);
      this.TextBoxCompany.TabIndex = 24;
      //
      // LabelCompany
      //
      this.LabelCompany.Font = new Font("Microsoft Sans Serif", 9F);
      this.LabelCompany.Location = new Point(13, 52);
      this.LabelCompany.Name = "LabelCompany";
      this.LabelCompany.Size = new Size(57, 15);
      this.LabelCompany.TabIndex = 25;
      this.LabelCompany.Text = "Empresa";
      //
      // LabelPosition
      //
      this.LabelPosition.Font = new Font("Microsoft Sans Serif", 9F);
      this.LabelPosition.Location = new Point(13, 93);
      this.LabelPosition.Name = "LabelPosition";
      this.LabelPosition.Size = new Size(40, 15);
      this.LabelPosition.TabIndex = 27;
      this.LabelPosition.Text = "Cargo";
      //
      // TextBoxPosition
      //
      this.TextBoxPosition.Location = new Point(16, 111);
      this.TextBoxPosition.MaxLength = 75;
      this.TextBoxPosition.Name = "TextBoxPosition";
      this.TextBoxPosition.Size = new Size(302, 20);
      this.TextBoxPosition.TabIndex = 26;
      //
      // LabelPhone
      //
      this.LabelPhone.Font = new Font("Microsoft Sans Serif", 9F);
      this.LabelPhone.Location = new Point(13, 133);
      this.LabelPhone.Name = "LabelPhone";
      this.LabelPhone.Size = new Size(55, 15);
      this.LabelPhone.TabIndex = 31;
      this.LabelPhone.Text = "Teléfono";
      //
      // TextBoxPhone
      //
      this.TextBoxPhone.Location = new Point(16, 151);
      this.TextBoxPhone.MaxLength = 20;
      this.TextBoxPhone.Name = "TextBoxPhone";
      this.TextBoxPhone.Size = new Size(145, 20);
      this.TextBoxPhone.TabIndex = 30;
      this.TextBoxPhone.KeyPress += new KeyPressEventHandler(this.TextBoxOnlyNumbersKeyPress);
      //
      // LabelProfession
      //
      this.LabelProfession.Font = new Font("Microsoft Sans Serif", 9F);
      this.LabelProfession.Location = new Point(13, 11);
      this.LabelProfession.Name = "LabelProfession";
      this.LabelProfession.Size = new Size(59, 15);
      this.LabelProfession.TabIndex = 29;
      this.LabelProfession.Text = "Profesión";
      //
      // TextBoxProfession
      //
      this.TextBoxProfession.Location = new Point(16, 29);
      this.TextBoxProfession.MaxLength = 75;
      this.TextBoxProfession.Name = "TextBoxProfession";
      this.TextBoxProfession.Size = new Size(302, 20);
      this.TextBoxProfession.TabIndex = 28;
      //
      // ComboBoxStates
      //
      this.ComboBoxStates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxStates.FormattingEnabled = true;
      this.ComboBoxStates.Location = new Point(324, 28);
      this.ComboBoxStates.Name = "ComboBoxStates";
      this.ComboBoxStates.Size = new Size(306, 21);
      this.ComboBoxStates.TabIndex = 32;
      //
      // LabelState
      //
      this.LabelState.Font = new Font("Microsoft Sans Serif", 9F);
      this.LabelState.Location = new Point(324, 10);
      this.LabelState.Name = "LabelState";
      this.LabelState.Size = new Size(45, 15);
      this.LabelState.TabIndex = 33;
      this.LabelState.Text = "Estado";
      //
      // LabelTown
      //
      this.LabelTown.Font = new Font("Microsoft Sans Serif", 9F);
      this.LabelTown.Location = new Point(324, 52);
      this.LabelTown.Name = "LabelTown";
      this.LabelTown.Size = new Size(61, 15);
      this.LabelTown.TabIndex = 35;
      this.LabelTown.Text = "Municipio";
      //
      // ComboBoxTowns
      //
      this.ComboBoxTowns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxTowns.FormattingEnabled = true;
      this.ComboBoxTowns.Location = new Point(324, 70);
      this.ComboBoxTowns.Name = "ComboBoxTowns";
      this.ComboBoxTowns.Size = new Size(303, 21);
      this.ComboBoxTowns.TabIndex = 34;
      //
      // label1
      //
      this.label1.Font = new Font("Microsoft Sans Serif", 9F);
      this.label1.Location = new Point(13, 174);
      this.label1.Name = "label1";
      this.label1.Size = new Size(72, 15);
      this.label1.TabIndex = 36;
      this.label1.Text = "Descripción";
      //
      // TextBoxDescription
      //
      this.TextBoxDescription.Location = new Point(13, 192);
      this.TextBoxDescription.MaxLength = 300;
      this.TextBoxDescription.Multiline = true;
      this.TextBoxDescription.Name = "TextBoxDescription";
      this.TextBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.TextBoxDescription.Size = new Size(614, 117);
      this.TextBoxDescription.TabIndex = 37;
      //
      // LabelCellPhone
      //
      this.LabelCellPhone.Font = new Font("Microsoft Sans Serif", 9F);
      this.LabelCellPhone.Location = new Point(164, 133);
      this.LabelCellPhone.Name = "LabelCellPhone";
      this.LabelCellPhone.Size = new Size(87, 15);
      this.LabelCellPhone.TabIndex = 39;
      this.LabelCellPhone.Text = "Teléfono Móvil";
      //
      // TextBoxMobilePhone
      //
      this.TextBoxMobilePhone.Location = new Point(167, 151);
      this.TextBoxMobilePhone.MaxLength = 20;
      this.TextBoxMobilePhone.Name = "TextBoxMobilePhone";
      this.TextBoxMobilePhone.Size = new Size(151, 20);
      this.TextBoxMobilePhone.TabIndex = 38;
      this.TextBoxMobilePhone.KeyPress += new KeyPressEventHandler(this.TextBoxOnlyNumbersKeyPress);
      //
      // ButtonApply
      //
      this.ButtonApply.Enabled = false;
      this.ButtonApply.Font = new Font("Microsoft Sans Serif", 9F);
      this.ButtonApply.Location = new Point(13, 323);
      this.ButtonApply.Name = "ButtonApply";
      this.ButtonApply.Size = new Size(147, 34);
      this.ButtonApply.TabIndex = 43;
      this.ButtonApply.Text = "Aplicar Cambios";
      this.ButtonApply.UseVisualStyleBackColor = true;
      this.ButtonApply.Click += new EventHandler(this.ButtonApplyClick);
      //
      // LinkLabelTermsAndConditions
      //
      this.LinkLabelTermsAndConditions.ActiveLinkColor = Color.Gray;
      this.LinkLabelTermsAndConditions.Font = new Font("Microsoft Sans Serif", 8F);
      this.LinkLabelTermsAndConditions.LinkColor = Color.Gray;
      this.LinkLabelTermsAndConditions.Location = new Point(647, 279);
      this.LinkLabelTermsAndConditions.Margin = new Padding(0);
      this.LinkLabelTermsAndConditions.Name = "LinkLabelTermsAndConditions";
      this.LinkLabelTermsAndConditions.Size = new Size(147, 15);
      this.LinkLabelTermsAndConditions.TabIndex = 49;
      this.LinkLabelTermsAndConditions.TabStop = true;
      this.LinkLabelTermsAndConditions.Text = "Terminos y Condiciones";
      this.LinkLabelTermsAndConditions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.LinkLabelTermsAndConditions.VisitedLinkColor = Color.Gray;
      this.LinkLabelTermsAndConditions.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelTermsAndConditionsLinkClicked);
      //
      // LinkLabelNoticeOfPrivacy
      //
      this.LinkLabelNoticeOfPrivacy.ActiveLinkColor = Color.Gray;
      this.LinkLabelNoticeOfPrivacy.Font = new Font("Microsoft Sans Serif", 8F);
      this.LinkLabelNoticeOfPrivacy.LinkColor = Color.Gray;
      this.LinkLabelNoticeOfPrivacy.Location = new Point(647, 294);
      this.LinkLabelNoticeOfPrivacy.Margin = new Padding(0);
      this.LinkLabelNoticeOfPrivacy.Name = "LinkLabelNoticeOfPrivacy";
      this.LinkLabelNoticeOfPrivacy.Size = new Size(147, 15);
      this.LinkLabelNoticeOfPrivacy.TabIndex = 50;
      this.LinkLabelNoticeOfPrivacy.TabStop = true;
      this.LinkLabelNoticeOfPrivacy.Text = "Aviso de Privacidad";
      this.LinkLabelNoticeOfPrivacy.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.LinkLabelNoticeOfPrivacy.VisitedLinkColor = Color.Gray;
      this.LinkLabelNoticeOfPrivacy.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelNoticeOfPrivacyLinkClicked);
      //
      // CirclePictureBoxGallery
      //
      this.CirclePictureBoxGallery.BackColor = Color.White;
      this.CirclePictureBoxGallery.BackgroundImage = Resources.PhotoIcon;
      this.CirclePictureBoxGallery.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.CirclePictureBoxGallery.Location = new Point(644, 130);
      this.CirclePictureBoxGallery.Name = "CirclePictureBoxGallery";
      this.CirclePictureBoxGallery.Padding = new Padding(5);
      this.CirclePictureBoxGallery.Size = new Size(30, 30);
      this.CirclePictureBoxGallery.TabIndex = 48;
      this.CirclePictureBoxGallery.TabStop = false;
      this.CirclePictureBoxGallery.Click += new EventHandler(this.CirclePictureBoxPhotoClick);
      this.CirclePictureBoxGallery.MouseEnter += new EventHandler(this.CirclePictureBoxMouseEnter);
      this.CirclePictureBoxGallery.MouseLeave += new EventHandler(this.CirclePictureBoxMouseLeave);
      //
      // CirclePictureBoxCamera
      //
      this.CirclePictureBoxCamera.BackColor = Color.White;
      this.CirclePictureBoxCamera.BackgroundImage = Resources.CameraIcon;
      this.CirclePictureBoxCamera.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.CirclePictureBoxCamera.Location = new Point(764, 130);
      this.CirclePictureBoxCamera.Name = "CirclePictureBoxCamera";
      this.CirclePictureBoxCamera.Padding = new Padding(5);
      this.CirclePictureBoxCamera.Size = new Size(30, 30);
      this.CirclePictureBoxCamera.TabIndex = 45;
      this.CirclePictureBoxCamera.TabStop = false;
      this.CirclePictureBoxCamera.Visible = false;
      this.CirclePictureBoxCamera.Click += new EventHandler(this.CirclePictureBoxCameraClick);
      this.CirclePictureBoxCamera.MouseEnter += new EventHandler(this.CirclePictureBoxMouseEnter);
      this.CirclePictureBoxCamera.MouseLeave += new EventHandler(this.CirclePictureBoxMouseLeave);
      //
      // CirclePictureBoxAvatar
      //
      this.CirclePictureBoxAvatar.BackColor = Color.Gainsboro;
      this.CirclePictureBoxAvatar.BackgroundImage = Resources.UserIcon;
      this.CirclePictureBoxAvatar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.CirclePictureBoxAvatar.Location = new Point(644, 10);
      this.CirclePictureBoxAvatar.Name = "CirclePictureBoxAvatar";
      this.CirclePictureBoxAvatar.Size = new Size(150, 150);
      this.CirclePictureBoxAvatar.TabIndex = 0;
      this.CirclePictureBoxAvatar.TabStop = false;
      //
      // ProfileControl
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = Color.White;
      this.Controls.Add(this.LinkLabelNoticeOfPrivacy);
      this.Controls.Add(this.LinkLabelTermsAndConditions);
      this.Controls.Add(this.CirclePictureBoxGallery);
      this.Controls.Add(this.CirclePictureBoxCamera);
      this.Controls.Add(this.ButtonApply);
      this.Controls.Add(this.LabelCellPhone);
      this.Controls.Add(this.TextBoxMobilePhone);
      this.Controls.Add(this.TextBoxDescription);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.LabelTown);
      this.Controls.Add(this.ComboBoxTowns);
      this.Controls.Add(this.LabelState);
      this.Controls.Add(this.ComboBoxStates);
      this.Controls.Add(this.LabelPhone);
      this.Controls.Add(this.TextBoxPhone);
      this.Controls.Add(this.LabelProfession);
      this.Controls.Add(this.TextBoxProfession);
      this.Controls.Add(this.LabelPosition);
      this.Controls.Add(this.TextBoxPosition);
      this.Controls.Add(this.LabelCompany);
      this.Controls.Add(this.TextBoxCompany);
      this.Controls.Add(this.LabeLastAccess);
      this.Controls.Add(this.LabelSeparator);
      this.Controls.Add(this.ButtonCloseSession);
      this.Controls.Add(this.LabelEmail);
      this.Controls.Add(this.CirclePictureBoxAvatar);
      this.Controls.Add(this.LabelName);
      this.MaximumSize = new Size(804, 372);
      this.MinimumSize = new Size(804, 372);
      this.Name = "ProfileControl";
      this.Padding = new Padding(10);
      this.Size = new Size(804, 372);
      this.Load += new EventHandler(this.ProfileControlLoad);
      this.VisibleChanged += new EventHandler(this.ProfileControlVisibleChanged);
      ((System.ComponentModel.ISupportInitialize)(this.CirclePictureBoxGallery)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.CirclePictureBoxCamera)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.CirclePictureBoxAvatar)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
