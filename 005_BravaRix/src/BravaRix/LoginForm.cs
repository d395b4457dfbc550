/*
 * Runs the login window: it checks the email and password, starts a server session, and then hands
 * control to the main form. The email label turns red while the typed address fails
 * Internet.MailFormat, and Enter in either box triggers the login button. A successful login
 * stores the session, hides this form, offers any available update, shows a server notification if
 * there is one and then reveals Program.MainForm. Closing this form exits the whole application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace BravaRix
{
  public class LoginForm : Form
  {
    /// <summary>
    /// No code here assigns it, so Dispose normally finds it null.
    /// </summary>
    private IContainer components = null;
    /// <summary>
    /// Created on the first link click and then reused, so the dialog keeps its state between
    /// openings.
    /// </summary>
    private TermsAndConditionsForm TermsAndConditionsForm;
    private NoticeOfPrivacyForm NoticeOfPrivacyForm;

    private PictureBox PictureBoxLogo;
    private TextBox TextBoxEmail;
    private TextBox TextBoxPassword;
    private Button ButtonStartSession;
    private Label LabelEmail;
    private Label LabelPassword;
    private Label label3;
    private LinkLabel LinkLabelRegistration;
    private LinkLabel LinkLabelTermsAndConditions;
    private LinkLabel LinkLabelNoticeOfPrivacy;
    private Label LabelVersion;

    /// <summary>
    /// Replaces the designer's placeholder version text. The revision shown must match the one
    /// Internet sends to the server.
    /// </summary>
    public LoginForm()
    {
      InitializeComponent();
      this.Text = "GALDANEX";
      LabelVersion.Text = "Rev. 3.2.22";
    }

    #region Eventos del formulario

    /// <summary>
    /// VisibleChanged fires on both hide and show, so the re-centering and focus only happen when
    /// the form appears.
    /// </summary>
    private void LoginFormVisibleChanged(Object Object, EventArgs EventArgs)
    {
      if (this.Visible)
      {
        CenterToScreen();
        this.ActiveControl = TextBoxEmail;
      }
    }

    /// <summary>
    /// Closing the login window ends the whole application, main form included.
    /// </summary>
    private void LoginFormFormClosed(Object Object, FormClosedEventArgs FormClosingEventArgs)
    {
      Application.Exit();
    }

    /// <summary>
    /// Runs on every key release, so the email label turns red while the address is incomplete and
    /// black once it parses.
    /// </summary>
    private void TextBoxEmailKeyUp(Object Object, KeyEventArgs KeyEventArgs)
    {
      if (!Internet.MailFormat(TextBoxEmail.Text)) LabelEmail.ForeColor = Color.Red;
      else LabelEmail.ForeColor = Color.Black;
    }

    /// <summary>
    /// Clears the red warning that a click with an empty password sets.
    /// </summary>
    private void TextBoxPasswordKeyUp(Object Object, KeyEventArgs KeyEventArgs)
    {
      LabelPassword.ForeColor = Color.Black;
    }

    /// <summary>
    /// Shared by both text boxes. Suppressing the key press stops the Enter key from being handled
    /// as typed input, and PerformClick runs the same checks as a mouse click.
    /// </summary>
    private void TextBoxEmailPasswordKeyDown(Object Object, KeyEventArgs KeyEventArgs)
    {
      switch (KeyEventArgs.KeyCode)
      {
        case Keys.Enter:
          KeyEventArgs.SuppressKeyPress = true;
          ButtonStartSession.PerformClick();
          break;
      }
    }

    #endregion

    #region Eventos

    /// <summary>
    /// Checks run in order: empty email, bad email format, then empty password. Only the first
    /// failing field is marked and focused.
    /// </summary>
    private void ButtonStartSessionClick(Object Object, EventArgs EventArgs)
    {
      if (TextBoxEmail.Text.Length == 0)
      {
        LabelEmail.ForeColor = Color.Red;
        TextBoxEmail.Focus();
      }
      else if (!Internet.MailFormat(TextBoxEmail.Text))
      {
        LabelEmail.ForeColor = Color.Red;
        TextBoxEmail.Focus();
      }
      else if (TextBoxPassword.Text.Length == 0)
      {
        LabelPassword.ForeColor = Color.Red;
        TextBoxPassword.Focus();
      }
      else
      {
        // The requests below block the UI thread, so the button is disabled to keep a second login
        // from starting.
        ButtonStartSession.Enabled = false;
        Cursor.Current = Cursors.WaitCursor;
        if (GALDANEX.WebService.IsConnected)
        {
          String Email = TextBoxEmail.Text;
          String Password = TextBoxPassword.Text;
          // The same code is sent to the server and then given to Session.StartSession.
          String Code = Session.GenerateCode(Email);
          GALDANEX.JsonObjectCollection JsonObjectCollection;
          if (Internet.StartSession(Email, Password, Code, out JsonObjectCollection))
          {
            // Login succeeds only if "start_session" is true and the reply has no
            // "sessions_exceeded" key at all, whatever that key's value.
            if (Convert.ToBoolean(JsonObjectCollection["start_session"].GetValue()))
            {
              if (JsonObjectCollection["sessions_exceeded"] == null)
              {
                Session.StartSession(Email, Code, JsonObjectCollection);
                TextBoxEmail.Text = "";
                TextBoxPassword.Text = "";
                ButtonStartSession.Enabled = true;
                this.Hide();
                // Read now because SearchUpdate reuses JsonObjectCollection as its out variable
                // and overwrites the login reply.
                String Notification = JsonObjectCollection["notification"] != null ? Convert.ToString(JsonObjectCollection["notification"].GetValue()) : null;
                  if (Internet.SearchUpdate(out JsonObjectCollection))
                  {
                    if (Convert.ToBoolean(JsonObjectCollection["update"].GetValue()))
                    {
                      // Prefers "date" and falls back to "released_at" when the update reply lacks
                      // it.
                      String Date = Convert.ToString(( JsonObjectCollection["date"] != null ? JsonObjectCollection["date"].GetValue() : JsonObjectCollection["released_at"].GetValue()));
                      String Revision = Convert.ToString(JsonObjectCollection["revision"].GetValue());
                      String Changes = Convert.ToString(JsonObjectCollection["changes"].GetValue());
                      String URL = Convert.ToString(JsonObjectCollection["url"].GetValue());
                      if (UpdateForm.Show(this, Revision) == DialogResult.Yes)
                        Program.MainForm.LoadUpdate(Date, Revision, Changes, URL, true);
                    }
                  }
                  if (Notification != null)
                    MessageBox.Show(this, Notification, "Notificación", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Shown only after the update prompt and the notification have been dismissed.
                Program.MainForm.Visible = true;
              }
              else
              {
                MessageBox.Show("Tu límite de sesiones a sido alcanzado.", "Iniciar Sesión", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                TextBoxPassword.Text = "";
                TextBoxPassword.Focus();
              }
            }
            else
            {
              MessageBox.Show("El correo, o la contraseña son incorrectos.", "Iniciar Sesión", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              TextBoxPassword.Text = "";
              TextBoxPassword.Focus();
            }
          }
          else
          {
            // Shows the text from the out collection, which holds the exception message when the
            // request or parsing failed.
            MessageBox.Show(this, Convert.ToString(JsonObjectCollection["error"].GetValue()), "Iniciar Sesión", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            TextBoxPassword.Text = "";
            TextBoxPassword.Focus();
          }
        }
        else
        {
          MessageBox.Show("Es necesario estar conectado a internet.", "Conexión a internet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          TextBoxPassword.Text = "";
          TextBoxPassword.Focus();
        }
        // Reached after every branch past validation, so the cursor and button are restored
        // whether the login worked or not.
        Cursor.Current = Cursors.Default;
        ButtonStartSession.Enabled = true;
      }
    }

    /// <summary>
    /// Opens the registration page with the shell's default handler for the address.
    /// </summary>
    private void LinkLabelRegistrationLinkClicked(Object Object, LinkLabelLinkClickedEventArgs LinkLabelLinkClickedEventArgs)
    {
      System.Diagnostics.Process.Start("https://portal.example/capacitacion/Inicio/registro");
    }

    private void LinkLabelTermsAndConditionsLinkClicked(Object Object, LinkLabelLinkClickedEventArgs LinkLabelLinkClickedEventArgs)
    {
      if (this.TermsAndConditionsForm == null) this.TermsAndConditionsForm = new TermsAndConditionsForm();
      this.TermsAndConditionsForm.ShowDialog(this);
    }

    private void LinkLabelNoticeOfPrivacyLinkClicked(Object Object, LinkLabelLinkClickedEventArgs LinkLabelLinkClickedEventArgs)
    {
      if (this.NoticeOfPrivacyForm == null) this.NoticeOfPrivacyForm = new NoticeOfPrivacyForm();
      this.NoticeOfPrivacyForm.ShowDialog(this);
    }

    #endregion

    #region Componentes

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The size is fixed by equal minimum and maximum bounds, the form stays
    /// topmost, the password box masks its input and both text boxes share the Enter-key handler.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
      this.PictureBoxLogo = new System.Windows.Forms.PictureBox();
      this.TextBoxEmail = new System.Windows.Forms.TextBox();
      this.TextBoxPassword = new System.Windows.Forms.TextBox();
      this.ButtonStartSession = new System.Windows.Forms.Button();
      this.LabelEmail = new System.Windows.Forms.Label();
      this.LabelPassword = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.LinkLabelRegistration = new System.Windows.Forms.LinkLabel();
      this.LinkLabelTermsAndConditions = new System.Windows.Forms.LinkLabel();
      this.LinkLabelNoticeOfPrivacy = new System.Windows.Forms.LinkLabel();
      this.LabelVersion = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).BeginInit();
      this.SuspendLayout();
      // 
      // PictureBoxLogo
      // 
      this.PictureBoxLogo.BackColor = System.Drawing.Color.White;
      this.PictureBoxLogo.BackgroundImage = global::BravaRix.Properties.Resources.GALDANEXLogo;
      this.PictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.PictureBoxLogo.Location = new System.Drawing.Point(12, 12);
      this.PictureBoxLogo.Name = "PictureBoxLogo";
      this.PictureBoxLogo.Size = new System.Drawing.Size(235, 162);
      this.PictureBoxLogo.TabIndex = 0;
      this.PictureBoxLogo.TabStop = false;
      // 
      // TextBoxEmail
      // 
      this.TextBoxEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.TextBoxEmail.Location = new System.Drawing.Point(12, 209);
      this.TextBoxEmail.Name = "TextBoxEmail";
      this.TextBoxEmail.Size = new System.Drawing.Size(235, 21);
      this.TextBoxEmail.TabIndex = 1;
      this.TextBoxEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxEmailPasswordKeyDown);
      this.TextBoxEmail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxEmailKeyUp);
      // 
      // TextBoxPassword
      // 
      this.TextBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.TextBoxPassword.Location = new System.Drawing.Point(12, 250);
      this.TextBoxPassword.Name = "TextBoxPassword";
      this.TextBoxPassword.Size = new System.Drawing.Size(235, 21);
      this.TextBoxPassword.TabIndex = 2;
      this.TextBoxPassword.UseSystemPasswordChar = true;
      this.TextBoxPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxEmailPasswordKeyDown);
      this.TextBoxPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxPasswordKeyUp);
      // 
      // ButtonStartSession
      // 
      this.ButtonStartSession.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.ButtonStartSession.Location = new System.Drawing.Point(61, 286);
      this.ButtonStartSession.Name = "ButtonStartSession";
      this.ButtonStartSession.Size = new System.Drawing.Size(144, 34);
      this.ButtonStartSession.TabIndex = 3;
      this.ButtonStartSession.Text = "Iniciar Sesión";
      this.ButtonStartSession.UseVisualStyleBackColor = true;
      this.ButtonStartSession.Click += new System.EventHandler(this.ButtonStartSessionClick);
      // 
      // LabelEmail
      // 
      this.LabelEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.LabelEmail.Location = new System.Drawing.Point(9, 191);
      this.LabelEmail.Name = "LabelEmail";
      this.LabelEmail.Size = new System.Drawing.Size(47, 15);
      this.LabelEmail.TabIndex = 4;
      this.LabelEmail.Text = "Correo:";
      // 
      // LabelPassword
      // 
      this.LabelPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.LabelPassword.Location = new System.Drawing.Point(9, 232);
      this.LabelPassword.Name = "LabelPassword";
      this.LabelPassword.Size = new System.Drawing.Size(73, 15);
      this.LabelPassword.TabIndex = 5;
      this.LabelPassword.Text = "Contraseña:";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.label3.Location = new System.Drawing.Point(9, 333);
      this.label3.Margin = new System.Windows.Forms.Padding(3, 0, 1, 0);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(137, 15);
      this.label3.TabIndex = 6;
      this.label3.Text = "¿No tienes una cuenta?";
      // 
      // LinkLabelRegistration
      // 
      this.LinkLabelRegistration.ActiveLinkColor = System.Drawing.Color.Blue;
      this.LinkLabelRegistration.AutoSize = true;
      this.LinkLabelRegistration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.LinkLabelRegistration.LinkColor = System.Drawing.Color.Blue;
      this.LinkLabelRegistration.Location = new System.Drawing.Point(142, 333);
      this.LinkLabelRegistration.Name = "LinkLabelRegistration";
      this.LinkLabelRegistration.Size = new System.Drawing.Size(63, 15);
      this.LinkLabelRegistration.TabIndex = 7;
      this.LinkLabelRegistration.TabStop = true;
      this.LinkLabelRegistration.Text = "Registrate";
      this.LinkLabelRegistration.UseWaitCursor = true;
      this.LinkLabelRegistration.VisitedLinkColor = System.Drawing.Color.Blue;
      this.LinkLabelRegistration.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelRegistrationLinkClicked);
      // 
      // LinkLabelTermsAndConditions
      // 
      this.LinkLabelTermsAndConditions.ActiveLinkColor = System.Drawing.Color.Gray;
      this.LinkLabelTermsAndConditions.AutoSize = true;
      this.LinkLabelTermsAndConditions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.LinkLabelTermsAndConditions.LinkColor = System.Drawing.Color.Gray;
      this.LinkLabelTermsAndConditions.Location = new System.Drawing.Point(9, 440);
      this.LinkLabelTermsAndConditions.Name = "LinkLabelTermsAndConditions";
      this.LinkLabelTermsAndConditions.Size = new System.Drawing.Size(119, 13);
      this.LinkLabelTermsAndConditions.TabIndex = 8;
      this.LinkLabelTermsAndConditions.TabStop = true;
      this.LinkLabelTermsAndConditions.Text = "Terminos y Condiciones";
      this.LinkLabelTermsAndConditions.VisitedLinkColor = System.Drawing.Color.Gray;
      this.LinkLabelTermsAndConditions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelTermsAndConditionsLinkClicked);
      // 
      // LinkLabelNoticeOfPrivacy
      // 
      this.LinkLabelNoticeOfPrivacy.ActiveLinkColor = System.Drawing.Color.Gray;
      this.LinkLabelNoticeOfPrivacy.AutoSize = true;
      this.LinkLabelNoticeOfPrivacy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.LinkLabelNoticeOfPrivacy.LinkColor = System.Drawing.Color.Gray;
      this.LinkLabelNoticeOfPrivacy.Location = new System.Drawing.Point(150, 440);
      this.LinkLabelNoticeOfPrivacy.Margin = new System.Windows.Forms.Padding(0);
      this.LinkLabelNoticeOfPrivacy.Name = "LinkLabelNoticeOfPrivacy";
      this.LinkLabelNoticeOfPrivacy.Size = new System.Drawing.Size(101, 13);
      this.LinkLabelNoticeOfPrivacy.TabIndex = 9;
      this.LinkLabelNoticeOfPrivacy.TabStop = true;
      this.LinkLabelNoticeOfPrivacy.Text = "Aviso de Privacidad";
      this.LinkLabelNoticeOfPrivacy.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.LinkLabelNoticeOfPrivacy.VisitedLinkColor = System.Drawing.Color.Gray;
      this.LinkLabelNoticeOfPrivacy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelNoticeOfPrivacyLinkClicked);
      // 
      // LabelVersion
      // 
      this.LabelVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelVersion.ForeColor = System.Drawing.Color.YellowGreen;
      this.LabelVersion.Location = new System.Drawing.Point(145, 156);
      this.LabelVersion.Name = "LabelVersion";
      this.LabelVersion.Size = new System.Drawing.Size(102, 18);
      this.LabelVersion.TabIndex = 10;
      this.LabelVersion.Text = "Version";
      this.LabelVersion.TextAlign = System.Drawing.ContentAlignment.BottomRight;
      // 
      // LoginForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(259, 462);
      this.Controls.Add(this.LabelVersion);
      this.Controls.Add(this.LinkLabelNoticeOfPrivacy);
      this.Controls.Add(this.LinkLabelTermsAndConditions);
      this.Controls.Add(this.LinkLabelRegistration);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.LabelPassword);
      this.Controls.Add(this.LabelEmail);
      this.Controls.Add(this.ButtonStartSession);
      this.Controls.Add(this.TextBoxPassword);
      this.Controls.Add(this.TextBoxEmail);
      this.Controls.Add(this.PictureBoxLogo);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(275, 500);
      this.MinimumSize = new System.Drawing.Size(275, 500);
      this.Name = "LoginForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "GALDANEX";
      this.TopMost = true;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoginFormFormClosed);
      this.VisibleChanged += new System.EventHandler(this.LoginFormVisibleChanged);
      ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLogo)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
