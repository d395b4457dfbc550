/*
 * Shows a fixed-size, read-only dialog with a privacy notice in Spanish, a display-only acceptance
 * checkbox and a close button. InitializeComponent builds the controls first. The constructor then
 * fills the rich text box piece by piece, setting alignment and bold or regular style before each
 * append so that formatting carries onto the text that follows. Handlers wired in
 * InitializeComponent close the form from the button, pass clicked link text to Process.Start, and
 * steer focus off the notice box. Dispose releases the components container before the base form.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace BravaRix {
    /// <summary>
    /// The window size is locked by setting MinimumSize and MaximumSize both to 500 by 400 and
    /// disabling maximize, so the absolute control positions in InitializeComponent never need to
    /// reflow.
    /// </summary>
    public class NoticeOfPrivacyForm : Form {

        private Panel PanelTop;
        private PictureBox PictureBoxLogo;
        private Panel PanelBottom;
        private Button ButtonClose;
        private Label LabelTitle;
        /// <summary>
        /// A read-only, vertically scrolling box that holds the whole notice. Its text is empty
        /// after InitializeComponent and is built only by the constructor.
        /// </summary>
        private RichTextBox RichTextBoxNoticeOfPrivacy;
        /// <summary>
        /// Starts checked and disabled, so it shows acceptance and the user cannot change it.
        /// </summary>
        private CheckBox CheckBoxAcceptUserAgreement;
        private Label LabelSeparatorBottom;
        private Label LabelSeparatorTop;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NoticeOfPrivacyForm() {
            // Must run first, because the rich text box does not exist until InitializeComponent
            // creates it.
            InitializeComponent();
            // With the box empty, the insertion point is at the end, so alignment and font set
            // here apply to the next appended text.
            RichTextBoxNoticeOfPrivacy.SelectionAlignment = HorizontalAlignment.Center;
            // new Font(prototype, style) keeps the family and size of the current selection font
            // (7-point, from InitializeComponent) and changes only the style, so toggling between
            // Bold and Regular never alters the size.
            RichTextBoxNoticeOfPrivacy.SelectionFont = new Font(RichTextBoxNoticeOfPrivacy.SelectionFont, FontStyle.Bold);
            RichTextBoxNoticeOfPrivacy.AppendText("AVISO DE PRIVACIDAD");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            // Switches back to left-aligned regular text for the body. Without this reset, the
            // centered bold title style would carry into every following paragraph.
            RichTextBoxNoticeOfPrivacy.SelectionAlignment = HorizontalAlignment.Left;
            RichTextBoxNoticeOfPrivacy.SelectionFont = new Font(RichTextBoxNoticeOfPrivacy.SelectionFont, FontStyle.Regular);
            RichTextBoxNoticeOfPrivacy.AppendText("De acuerdo a lo Previsto en la \"Ley Federal de Protección de Datos Personales\", ");
            // Bold is turned on only around the name and turned off again two lines down; later
            // mentions of the name use the same toggle.
            RichTextBoxNoticeOfPrivacy.SelectionFont = new Font(RichTextBoxNoticeOfPrivacy.SelectionFont, FontStyle.Bold);
            RichTextBoxNoticeOfPrivacy.AppendText("Compañía Ejemplo S.A. de C.V. ");
            RichTextBoxNoticeOfPrivacy.SelectionFont = new Font(RichTextBoxNoticeOfPrivacy.SelectionFont, FontStyle.Regular);
            RichTextBoxNoticeOfPrivacy.AppendText(", ser una empresa legalmente constituida de conformidad con las leyes mexicanas, con domicilio en Calle Ejemplo 100 Col. Centro, Ciudad Ejemplo, C.P. 00000; y como responsable del tratamiento de sus datos personales, hace de su conocimiento que la información de nuestros Usuarios es tratada de forma estrictamente confidencial por lo que al proporcionar sus datos personales, tales como:");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            // Each bullet item is a separate append with one newline between items, while
            // paragraphs end with two newlines to leave a blank line.
            RichTextBoxNoticeOfPrivacy.AppendText("• Nombre Completo");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("• Direcciones");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("• Teléfonos");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("• Correo Electrónico");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("Estos datos serán utilizados única y exclusivamente para los siguientes fines:");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("1. Información y Prestación de Servicios.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("2. Actualización de la Base de Datos.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("3. Cualquier finalidad análoga o compatible con las anteriores.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("4. Atención Personalizada.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("5. Presupuestos de Suministro de Tubería y Accesorios.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("Para prevenir el acceso no autorizado a sus datos personales y con el fin de asegurar que la información sea utilizada para los fines establecidos en este aviso de privacidad, hemos establecido diversos procedimientos con la finalidad de evitar el uso o divulgación no autorizados de sus datos, permitiéndonos tratarlos debidamente.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("En nuestro programa de notificación de promociones, ofertas y servicios a través de correo electrónico, sólo Compañía Ejemplo S.A. de C.V. tiene acceso a la información recabada. Este tipo de publicidad se realiza mediante avisos y mensajes promocionales proporcionadas por el usuario (Correo Electrónico, Whatsapp, etc.), los cuales sólo serán enviados a usted y a aquellos contactos registrados para tal propósito, esta indicación podrá usted modificarla en cualquier momento.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("Todos sus datos personales son tratados de acuerdo a la legislación aplicable y vigente en el país, por ello le informamos que usted tiene en todo momento los derechos (ARCO) de acceder, rectificar, cancelar u oponerse al tratamiento que le damos a sus datos personales.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.SelectionFont = new Font(RichTextBoxNoticeOfPrivacy.SelectionFont, FontStyle.Bold);
            RichTextBoxNoticeOfPrivacy.AppendText("Compañía Ejemplo S.A. de C.V. ");
            RichTextBoxNoticeOfPrivacy.SelectionFont = new Font(RichTextBoxNoticeOfPrivacy.SelectionFont, FontStyle.Regular);
            RichTextBoxNoticeOfPrivacy.AppendText("aconseja al usuario que actualice sus datos cada vez que éstos sufran alguna modificación, ya que esto permitirá brindarle un servicio más personalizado.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("A través de estos canales usted podrá actualizar sus datos y especificar el medio por el cual desea recibir información, ya que en caso de no contar con esta especificación de su parte, ejemplo.example podrá enviar información por medio de correo electrónico o vía telefónica.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("Este aviso de privacidad podrá ser modificado por Compañía Ejemplo S.A. de C.V, dichas modificaciones serán oportunamente informadas del Software, correo electrónico, vía telefónica o en el sitio web ejemplo.example");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("Esta declaración de Confidencialidad / Privacidad está sujeta a los términos y condiciones del Software antes descrito, lo cual constituye un acuerdo legal entre el usuario e Compañía Ejemplo S.A. de C.V.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.AppendText("Si el usuario utiliza el Software, significa que ha leído, entendido y acordado los términos antes expuestos. Si no está de acuerdo con ellos, el usuario no deberá proporcionar ninguna información personal, ni utilizar los servicios del Software de Compañía Ejemplo S.A. de C.V.");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            // Alignment stays centered from here to the end, so both the closing word and the name
            // below it are centered. The font is still regular until it is switched to bold before
            // the final name.
            RichTextBoxNoticeOfPrivacy.SelectionAlignment = HorizontalAlignment.Center;
            RichTextBoxNoticeOfPrivacy.AppendText("ATENTAMENTE");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxNoticeOfPrivacy.SelectionFont = new Font(RichTextBoxNoticeOfPrivacy.SelectionFont, FontStyle.Bold);
            RichTextBoxNoticeOfPrivacy.AppendText("Compañía Ejemplo S.A. de C.V. ");
            RichTextBoxNoticeOfPrivacy.AppendText(Environment.NewLine + Environment.NewLine);
        }

        /// <summary>
        /// Runs when the notice box is entered and asks the logo to take focus. Together with
        /// TabStop false on the box, this steers keyboard focus away from the read-only text.
        /// </summary>
        private void RichTextBoxNoticeOfPrivacyEnter(Object Object, EventArgs EventArgs) {
            PictureBoxLogo.Focus();
        }

        private void Close(Object Object, FormClosingEventArgs FormClosingEventArgs) {
            // The call has no arguments, so it resolves to the parameterless Close inherited from
            // Form rather than to this two-parameter overload.
            Close();
        }

        /// <summary>
        /// Wired to the close button's Click event in InitializeComponent.
        /// </summary>
        private void ButtonCloseClick(Object Object, EventArgs EventArgs) {
            Close();
        }

        private void RichTextBoxNoticeOfPrivacyLinkClicked(Object Object, LinkClickedEventArgs LinkClickedEventArgs) {
            // Raised by the rich text box for text it detects as a link. The link text is passed
            // unchanged to Process.Start.
            Process.Start(LinkClickedEventArgs.LinkText);
        }

        /// <summary>
        /// When called with disposing true, releases the components container, then lets the base
        /// form free its controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, places it in absolute pixels within the 484 by 362 client area,
        /// and wires the Click, LinkClicked and Enter handlers. Layout is suspended on the panels
        /// and the form while properties are set, then resumed at the end so docking is computed
        /// once. The top panel (60 high) and bottom panel (50 high) are docked. The notice box
        /// spans y 66 to 283 between them (66 + 217), and the checkbox sits at y 289.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager Resources = new System.ComponentModel.ComponentResourceManager(typeof(NoticeOfPrivacyForm));
            PanelTop = new Panel();
            LabelTitle = new Label();
            PictureBoxLogo = new PictureBox();
            PanelBottom = new Panel();
            ButtonClose = new Button();
            RichTextBoxNoticeOfPrivacy = new RichTextBox();
            CheckBoxAcceptUserAgreement = new CheckBox();
            LabelSeparatorBottom = new Label();
            LabelSeparatorTop = new Label();
            PanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(PictureBoxLogo)).BeginInit();
            PanelBottom.SuspendLayout();
            SuspendLayout();
            PanelTop.BackColor = System.Drawing.Color.White;
            PanelTop.Controls.Add(LabelTitle);
            PanelTop.Controls.Add(PictureBoxLogo);
            PanelTop.Dock = DockStyle.Top;
            PanelTop.Location = new System.Drawing.Point(0, 0);
            PanelTop.Name = "PanelTop";
            PanelTop.Size = new System.Drawing.Size(484, 60);
            PanelTop.TabIndex = 0;
            LabelTitle.AutoSize = true;
            LabelTitle.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LabelTitle.Location = new System.Drawing.Point(12, 9);
            LabelTitle.Name = "LabelTitle";
            LabelTitle.Size = new System.Drawing.Size(120, 13);
            LabelTitle.TabIndex = 2;
            LabelTitle.Text = "Aviso de Privacidad";
            PictureBoxLogo.BackgroundImage = Properties.Resources.GALDANEXLogo;
            PictureBoxLogo.BackgroundImageLayout = ImageLayout.Zoom;
            PictureBoxLogo.Location = new System.Drawing.Point(384, 0);
            PictureBoxLogo.Name = "PictureBoxLogo";
            PictureBoxLogo.Size = new System.Drawing.Size(100, 60);
            PictureBoxLogo.TabIndex = 2;
            PictureBoxLogo.TabStop = false;
            PanelBottom.Controls.Add(ButtonClose);
            PanelBottom.Dock = DockStyle.Bottom;
            PanelBottom.Location = new System.Drawing.Point(0, 312);
            PanelBottom.Name = "PanelBottom";
            PanelBottom.Size = new System.Drawing.Size(484, 50);
            PanelBottom.TabIndex = 1;
            ButtonClose.Location = new System.Drawing.Point(397, 15);
            ButtonClose.Name = "ButtonClose";
            ButtonClose.Size = new System.Drawing.Size(75, 23);
            ButtonClose.TabIndex = 4;
            ButtonClose.Text = "Cerrar";
            ButtonClose.UseVisualStyleBackColor = true;
            ButtonClose.Click += new EventHandler(ButtonCloseClick);
            RichTextBoxNoticeOfPrivacy.BackColor = System.Drawing.Color.White;
            RichTextBoxNoticeOfPrivacy.Font = new Font("Microsoft Sans Serif", 7F);
            RichTextBoxNoticeOfPrivacy.Location = new System.Drawing.Point(12, 66);
            RichTextBoxNoticeOfPrivacy.Name = "RichTextBoxNoticeOfPrivacy";
            RichTextBoxNoticeOfPrivacy.ReadOnly = true;
            RichTextBoxNoticeOfPrivacy.ScrollBars = RichTextBoxScrollBars.Vertical;
            RichTextBoxNoticeOfPrivacy.ShortcutsEnabled = false;
            RichTextBoxNoticeOfPrivacy.Size = new System.Drawing.Size(460, 217);
            RichTextBoxNoticeOfPrivacy.TabIndex = 2;
            RichTextBoxNoticeOfPrivacy.TabStop = false;
            RichTextBoxNoticeOfPrivacy.Text = "";
            RichTextBoxNoticeOfPrivacy.LinkClicked += new LinkClickedEventHandler(RichTextBoxNoticeOfPrivacyLinkClicked);
            RichTextBoxNoticeOfPrivacy.Enter += new EventHandler(RichTextBoxNoticeOfPrivacyEnter);
            CheckBoxAcceptUserAgreement.AutoSize = true;
            CheckBoxAcceptUserAgreement.Checked = true;
            CheckBoxAcceptUserAgreement.CheckState = CheckState.Checked;
            CheckBoxAcceptUserAgreement.Enabled = false;
            CheckBoxAcceptUserAgreement.Location = new System.Drawing.Point(12, 289);
            CheckBoxAcceptUserAgreement.Name = "CheckBoxAcceptUserAgreement";
            CheckBoxAcceptUserAgreement.Size = new System.Drawing.Size(225, 17);
            CheckBoxAcceptUserAgreement.TabIndex = 1;
            CheckBoxAcceptUserAgreement.Text = "He leído y acepto las condiciones de uso.";
            CheckBoxAcceptUserAgreement.UseVisualStyleBackColor = true;
            LabelSeparatorBottom.BorderStyle = BorderStyle.Fixed3D;
            LabelSeparatorBottom.Location = new System.Drawing.Point(0, 311);
            LabelSeparatorBottom.Name = "LabelSeparatorBottom";
            LabelSeparatorBottom.Size = new System.Drawing.Size(484, 2);
            LabelSeparatorBottom.TabIndex = 3;
            LabelSeparatorTop.BorderStyle = BorderStyle.Fixed3D;
            LabelSeparatorTop.Location = new System.Drawing.Point(0, 58);
            LabelSeparatorTop.Name = "LabelSeparatorTop";
            LabelSeparatorTop.Size = new System.Drawing.Size(484, 2);
            LabelSeparatorTop.TabIndex = 4;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(484, 362);
            Controls.Add(LabelSeparatorTop);
            Controls.Add(LabelSeparatorBottom);
            Controls.Add(CheckBoxAcceptUserAgreement);
            Controls.Add(RichTextBoxNoticeOfPrivacy);
            Controls.Add(PanelBottom);
            Controls.Add(PanelTop);
            Icon = ((System.Drawing.Icon)(Resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(500, 400);
            MinimumSize = new System.Drawing.Size(500, 400);
            Name = "NoticeOfPrivacyForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "GALDANEX";
            PanelTop.ResumeLayout(false);
            PanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(PictureBoxLogo)).EndInit();
            PanelBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

    }

}
