/*
 * Lets the user edit their profile against the shared static Session and the Regions lookup
 * tables, and ends the session. Load and VisibleChanged copy Session values into the fields. Every
 * text box and combo change re-runs a comparison with Session that enables or disables the apply
 * button. Apply uploads the fields and the avatar through Internet.UpdateSession, and copies them
 * into Session only when the server reports success. Handlers are attached in Load after the first
 * fill, so filling the controls does not itself trip the comparison or reset the town list.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using GALDANEX;
using BraroMex;
using CameraCapturer;

namespace BravaRix
{
  public partial class ProfileControl : UserControl
  {
    /// <summary>
    /// Owner of the file dialog, and told about the new avatar after a successful save.
    /// </summary>
    private readonly MainForm MainForm;
    private TermsAndConditionsForm TermsAndConditionsForm;
    private NoticeOfPrivacyForm NoticeOfPrivacyForm;
    private CirclePictureBox CirclePictureBoxAvatar;
    private Label LabelName;
    private Label LabelEmail;
    private Button ButtonCloseSession;
    private Label LabelSeparator;
    private Label LabeLastAccess;
    private TextBox TextBoxCompany;
    private Label LabelCompany;
    private Label LabelPosition;
    private TextBox TextBoxPosition;
    private Label LabelPhone;
    private TextBox TextBoxPhone;
    private Label LabelProfession;
    private TextBox TextBoxProfession;
    private ComboBox ComboBoxStates;
    private Label LabelState;
    private Label LabelTown;
    private ComboBox ComboBoxTowns;
    private Label label1;
    private TextBox TextBoxDescription;
    private Label LabelCellPhone;
    private TextBox TextBoxMobilePhone;
    private Button ButtonApply;
    private CirclePictureBox CirclePictureBoxCamera;
    private CirclePictureBox CirclePictureBoxGallery;
    private LinkLabel LinkLabelTermsAndConditions;
    private LinkLabel LinkLabelNoticeOfPrivacy;

    private readonly ToolTip ToolTipCamera = new ToolTip();
    private readonly ToolTip ToolTipGallery = new ToolTip();

    public ProfileControl(MainForm MainForm)
    {
      this.MainForm = MainForm;
      // The property is static, so this turns off the cross-thread access check for every control
      // in the process, not only this one.
      Control.CheckForIllegalCrossThreadCalls = false;
      InitializeComponent();
      ToolTipCamera.SetToolTip(CirclePictureBoxCamera, "Tomar Foto");
      ToolTipCamera.SetToolTip(CirclePictureBoxGallery, "Subir Foto");
    }

    /// <summary>
    /// Chequea si los campos del formulario son diferentes a los datos de la sesion
    /// </summary>
    /// <returns>Retorna si los campos del formulario son diferentes a los datos de la sesion</returns>
    private bool CheckIfComponentsIsDifferentToSession()
    {
      // Checks each field in turn and stops at the first difference. Description is stored with
      // "|" where the text box has line breaks, so it is converted before comparing. State and
      // town are compared by list position, not by text.
      if (TextBoxProfession.Text != Session.Profession) return true;
      if (TextBoxCompany.Text != Session.Company) return true;
      if (TextBoxPosition.Text != Session.Position) return true;
      if (TextBoxPhone.Text != Session.Phone) return true;
      if (TextBoxMobilePhone.Text != Session.MobilePhone) return true;
      if (TextBoxDescription.Text != Session.Description.Replace("|", Environment.NewLine)) return true;
      if (ComboBoxStates.SelectedIndex != Regions.States.ToList().IndexOf(Session.State)) return true;
      // When the selected state has a null town list, the ?. and ?? yield -1, which matches the
      // empty, disabled town combo's SelectedIndex of -1, so no difference is reported.
      if (ComboBoxTowns.SelectedIndex != (Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex]?.ToList().IndexOf(Session.Town) ?? -1)) return true;
      return false;
    }

    private void ProfileControlLoad(object Object, EventArgs EventArgs)
    {
      LabelName.Text = Session.FirstName + " " + Session.LastName;
      LabelEmail.Text = Session.Email;
      CirclePictureBoxAvatar.BackgroundImage = Session.Avatar;

      TextBoxProfession.Text = Session.Profession;
      // Subscribed only after the initial Text assignment, so loading the value does not enable
      // ButtonApply.
      TextBoxProfession.TextChanged += CheckIfComponentsIsDifferentToSession;
      TextBoxCompany.Text = Session.Company;
      TextBoxCompany.TextChanged += CheckIfComponentsIsDifferentToSession;
      TextBoxPosition.Text = Session.Position;
      TextBoxPosition.TextChanged += CheckIfComponentsIsDifferentToSession;
      TextBoxPhone.Text = Session.Phone;
      TextBoxPhone.TextChanged += CheckIfComponentsIsDifferentToSession;
      TextBoxMobilePhone.Text = Session.MobilePhone;
      TextBoxMobilePhone.TextChanged += CheckIfComponentsIsDifferentToSession;
      TextBoxDescription.Text = Session.Description.Replace("|", Environment.NewLine);
      TextBoxDescription.TextChanged += CheckIfComponentsIsDifferentToSession;
      LabeLastAccess.Text = "Última Conexión:" + Environment.NewLine + Session.LastAccess;

      foreach (var State in Regions.States)
        ComboBoxStates.Items.Add(State);
      // The combo holds Regions.States in order, so a position in Regions.States is also a combo
      // index.
      ComboBoxStates.SelectedIndex = Regions.States.ToList().IndexOf(Session.State);

      // A null entry means the state has no towns; the town combo is then left empty and disabled.
      if(Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex] != null)
      {
        foreach(var Town in Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex])
          ComboBoxTowns.Items.Add(Town);
        ComboBoxTowns.SelectedIndex = Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex].ToList().IndexOf(Session.Town);
      }
      else
        ComboBoxTowns.Enabled = false;

      // The states handler is added before the comparison handler, so on a state change the town
      // list is reloaded (index 0) before the comparison reads ComboBoxTowns.SelectedIndex. Both
      // are added after the initial selection so loading does not reset the town to the first
      // entry.
      ComboBoxStates.SelectedIndexChanged += ComboBoxStatesSelectedIndexChanged;
      ComboBoxStates.SelectedIndexChanged += CheckIfComponentsIsDifferentToSession;
      ComboBoxTowns.SelectedIndexChanged += CheckIfComponentsIsDifferentToSession;
    }

    private void ProfileControlVisibleChanged(object Object, EventArgs EventArgs)
    {
      if (Visible)
      {
        LabelName.Text = Session.FirstName + " " + Session.LastName;
        LabelEmail.Text = Session.Email;
        CirclePictureBoxAvatar.BackgroundImage = Session.Avatar;
        TextBoxProfession.Text = Session.Profession;
        TextBoxCompany.Text = Session.Company;
        TextBoxPosition.Text = Session.Position;
        TextBoxPhone.Text = Session.Phone;
        TextBoxMobilePhone.Text = Session.MobilePhone;
        TextBoxDescription.Text = Session.Description.Replace("|", Environment.NewLine);
        LabeLastAccess.Text = "Última Conexión:" + Environment.NewLine + Session.LastAccess;

        ComboBoxStates.SelectedIndex = Regions.States.ToList().IndexOf(Session.State);

        if (Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex] != null)
        {
          ComboBoxTowns.Items.Clear();
          foreach (var Town in Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex])
            ComboBoxTowns.Items.Add(Town);
          ComboBoxTowns.SelectedIndex = Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex].ToList().IndexOf(Session.Town);
        }
        else
          ComboBoxTowns.Enabled = false;
      }
    }

    /// <summary>
    /// Shared change handler for all text boxes and both combos. It keeps ButtonApply enabled only
    /// while some field differs from Session.
    /// </summary>
    private void CheckIfComponentsIsDifferentToSession(object Object, EventArgs EventArgs)
    {
      ButtonApply.Enabled = CheckIfComponentsIsDifferentToSession();
    }

    private void CirclePictureBoxCameraClick(object Object, EventArgs EventArgs)
    {
      // The loop keeps the last device enumerated; Device stays null when there is none.
      CaptureDevice Device = null;
      foreach(var CaptureDevice in CaptureDevice.GetDevices())
        Device = CaptureDevice;

      if(Device != null)
      {
        CameraCapturer.CameraCapturer Capturer = new CameraCapturer.CameraCapturer(Device);
        // The avatar is replaced only when the capture dialog returns OK. The apply button is
        // enabled directly because the avatar is not part of the field comparison.
        if (Capturer.ShowDialog() == DialogResult.OK)
        {
          CirclePictureBoxAvatar.BackgroundImage = Capturer.Photo;
          ButtonApply.Enabled = true;
        }
      }
      else
        MessageBox.Show("No se encontro ningun dispositivo.");
    }

    private void CirclePictureBoxPhotoClick(object Object, EventArgs EventArgs)
    {
      // Personal resolves to the user's documents folder; the filter lists upper and lower case
      // extensions.
      OpenFileDialog OpenFileDialog = new OpenFileDialog
      {
        InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) ?? "",
        Title = "Foto de Perfil",
        CheckFileExists = true,
        CheckPathExists = true,
        Multiselect = false,
        ShowHelp = true,
        Filter = "Imagenes (*.jpg, *.JPG, *.jpeg, *.JPEG, *.png, *.PNG) | *.jpg; *.jpeg; *.png; *.JPG; *.JPEG; *.PNG"
      };

      if (OpenFileDialog.ShowDialog(MainForm) == DialogResult.OK)
      {
        Bitmap PhotoBitmap = new Bitmap(OpenFileDialog.FileName);
        CirclePictureBoxAvatar.BackgroundImage = PhotoBitmap;
        ButtonApply.Enabled = true;
      }
    }

    private void CirclePictureBoxMouseEnter(object Object, EventArgs EventArgs)
    {
      (Object as CirclePictureBox).Cursor = Cursors.Hand;
    }

    private void CirclePictureBoxMouseLeave(object Object, EventArgs EventArgs)
    {
      (Object as CirclePictureBox).Cursor = Cursors.Default;
    }

    /// <summary>
    /// Keeps digits, backspace (0x08), '(' , ')' and '+'. For any other key, setting Handled drops
    /// the character; for example "-" or a letter is not inserted.
    /// </summary>
    private void TextBoxOnlyNumbersKeyPress(object Object, KeyPressEventArgs KeyPressEventArgs)
    {
      if (!(char.IsDigit(KeyPressEventArgs.KeyChar) || KeyPressEventArgs.KeyChar == 0x08 || KeyPressEventArgs.KeyChar == '(' || KeyPressEventArgs.KeyChar == ')' || KeyPressEventArgs.KeyChar == '+'))
        KeyPressEventArgs.Handled = true;
    }

    /// <summary>
    /// Runs only after Load has subscribed it, so the initial fill does not go through here.
    /// </summary>
    private void ComboBoxStatesSelectedIndexChanged(object Object, EventArgs EventArgs)
    {
      // Limpia el combo box de Municipio.
      ComboBoxTowns.Items.Clear();

      // Llena el combo box de Municipio de el estado seleccionado.
      if(Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex] != null)
      {
        ComboBoxTowns.Enabled = true;
        foreach(var Town in Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex])
          ComboBoxTowns.Items.Add(Town);
        // Selects the first town so that a state change always leaves a valid town position.
        ComboBoxTowns.SelectedIndex = 0;
      }
      else
        ComboBoxTowns.Enabled = false;
    }

    private void ButtonApplyClick(object Object, EventArgs EventArgs)
    {
      Cursor.Current = Cursors.WaitCursor;
      // Disabled first so a second click while the request runs cannot resubmit. It stays disabled
      // until a field changes again.
      ButtonApply.Enabled = false;

      if (WebService.IsConnected)
      {
        // Se guardan las variables del formulario.
        string FormCompany = TextBoxCompany.Text;
        string FormPosition = TextBoxPosition.Text;
        string FormProfession = TextBoxProfession.Text;
        string FormPhone = TextBoxPhone.Text;
        string FormMobilePhone = TextBoxMobilePhone.Text;
        // The server takes global indices. The state at the combo position is looked up in
        // StatesByCountry[Mexico] and then located in Regions.States. For example, combo position
        // 3 becomes the index of StatesByCountry[Mexico][3] within Regions.States.
        int FormState = Regions.States.ToList().IndexOf(Regions.StatesByCountry[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex]);
        // The combo position is relative to the selected state's towns, so it is mapped to that
        // town's position in the global Regions.Towns list.
        int FormTown = Regions.Towns.ToList().IndexOf(Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex][ComboBoxTowns.SelectedIndex]);
        string FormDescription = TextBoxDescription.Text;

        // Datos del Avatar.
        string FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";

        using (MemoryStream Stream = new MemoryStream())
        {
          // Copies the displayed avatar and re-encodes it as PNG through a memory stream, whatever
          // its source format, before writing the temporary file.
          Bitmap ImageMap = new Bitmap(CirclePictureBoxAvatar.BackgroundImage);
          ImageMap.Save(Stream, System.Drawing.Imaging.ImageFormat.Png);
          Image Photo = Image.FromStream(Stream);
          Photo.Save(FileName);
        }

        // Se modifican los datos en la base de datos.
        if (Internet.UpdateSession(FormCompany, FormPosition, FormProfession, FormPhone, FormMobilePhone, FormState,
          FormTown, FormDescription, new FileInfo(FileName), out var Response))
        {
          // The call can succeed while the server still refuses the update. Only a true
          // "update_session" value commits the form values into Session.
          if (Convert.ToBoolean(Response["update_session"].GetValue()))
          {
            // Se establecen los datos modificados del formulario a las variables de la sesión local.
            Session.Company = FormCompany;
            Session.Position = FormPosition;
            Session.Profession = FormProfession;
            Session.Phone = FormPhone;
            Session.MobilePhone = FormMobilePhone;
            Session.State = Regions.StatesByCountry[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex];
            Session.Town = Regions.TownsByState[(int)Regions.Countries.Mexico][ComboBoxStates.SelectedIndex][ComboBoxTowns.SelectedIndex];
            Session.Description = FormDescription;
            Session.Avatar = CirclePictureBoxAvatar.BackgroundImage;

            // Propagates the new avatar to the main window.
            MainForm.SetAvatar(CirclePictureBoxAvatar.BackgroundImage);
            ButtonApply.Enabled = false;
            MessageBox.Show("La actualización se realizo correctamente.", "Actualización", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
        else
          MessageBox.Show("Imposible realizar esta petición.\n" + Convert.ToString(Response["error"].GetValue()), "Actualizar Sesión", MessageBoxButtons.OK, MessageBoxIcon.Information);

        // The temporary PNG is removed whether the update succeeded or failed.
        if(File.Exists(FileName))
          File.Delete(FileName);
      }
      else
        MessageBox.Show("Es necesario estar conectado a internet.", "Conexión a internet", MessageBoxButtons.OK, MessageBoxIcon.Information);

      Cursor.Current = Cursors.Default;
    }

    private void LinkLabelTermsAndConditionsLinkClicked(object Object, LinkLabelLinkClickedEventArgs LinkLabelLinkClickedEventArgs)
    {
      // Created on first click and reused afterward, shown modally with this control as owner.
      if (TermsAndConditionsForm == null)
        TermsAndConditionsForm = new TermsAndConditionsForm();
      TermsAndConditionsForm.ShowDialog(this);
    }

    private void LinkLabelNoticeOfPrivacyLinkClicked(object Object, LinkLabelLinkClickedEventArgs LinkLabelLinkClickedEventArgs)
    {
      // Same lazy single-instance pattern as the terms form.
      if (NoticeOfPrivacyForm == null)
        NoticeOfPrivacyForm = new NoticeOfPrivacyForm();
      NoticeOfPrivacyForm.ShowDialog(this);
    }

    private void ButtonCloseSessionClick(object Object, EventArgs EventArgs)
    {
      // The default button is Button2 (No), so pressing Enter does not log out.
      if(MessageBox.Show("¿Realmente deseas cerrar de la sesión?", "Cerrar Sesión", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
      {
        if (WebService.IsConnected)
        {
          // Local state is cleared only after the server confirms "finish_session"; otherwise the
          // session remains.
          if (Internet.FinishSession(out var Response))
          {
            if (Convert.ToBoolean(Response["finish_session"].GetValue()))
            {
              // Destruye la sesión local.
              Session.FinishSession();

              // Cierra la pestaña actual y establece una pertura limpia de la pantalla de login
              Program.MainForm.Hide();
              // Goes through Program.MainForm rather than the MainForm field, then hides it,
              // resets it and shows the login form again.
              Program.MainForm.Reset();
              Program.LoginForm.Visible = true;
            }
          }
          else
            MessageBox.Show("Imposible realizar esta petición.\n" + Convert.ToString(Response["error"].GetValue()), "Cerrar Sesión", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
          MessageBox.Show("Es necesario estar conectado a internet.", "Conexión a internet", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }
  }
}
