/*
 * A Windows Forms dialog for picking one of sixteen well types from a set of radio buttons. The
 * constructor checks the button whose text equals the code it receives. Checking any button fills
 * the description panel with the title, text and image found at the index stored in that button's
 * Tag. These come from three parallel static arrays. Accept reports OK only when some button is
 * checked, and the caller then reads the chosen code from Tipo.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
namespace ZenviTo
{
    internal partial class FormularioParaTipoDePozo : Form
    {
        /// <summary>
        /// The sixteen buttons in one fixed sequence, so the constructor and Tipo can scan them as
        /// a group. It is filled only after InitializeComponent has created the controls, which is
        /// why it is assigned in the constructor and not at its declaration.
        /// </summary>
        private RadioButton[] RadioButtons;
        internal FormularioParaTipoDePozo(string Tipo)
        {
            InitializeComponent();
            // The lookup into Titulos, Descripciones and Imagenes goes through each button's Tag,
            // not through its position in this array.
            RadioButtons = new RadioButton[16] { RadioButtonPV, RadioButtonPE1, RadioButtonPE2, RadioButtonPC1, RadioButtonPC2, RadioButtonPC3, RadioButtonPCU1, RadioButtonPCU2, RadioButtonPCDB, RadioButtonPCDC, RadioButtonPCDD, RadioButtonPCC1, RadioButtonPCC2, RadioButtonPCE1, RadioButtonPCE2, RadioButtonPCE3 };
            // The ordinal comparison is exact and case-sensitive, so "pe1" would not match a
            // button whose text is "PE1". The loop stops at the first match, so if two buttons
            // shared a text only the first would be checked. Setting Checked raises that button's
            // CheckedChanged event.
            foreach (RadioButton RB in RadioButtons) if (RB.Text.Equals(Tipo, StringComparison.Ordinal)) { RB.Checked = true; break; }
        }
        /// <summary>
        /// Titulos, Descripciones and Imagenes are parallel: position n in each describes the same
        /// type. Every button's Tag must therefore hold a number from 0 to 15. For example,
        /// position 3 is "Pozo Caja Tipo 1" here, its description, and the PC1 image.
        /// </summary>
        private static readonly string[] Titulos = { "Pozo de Visita Común", "Pozo de Visita Especial E1", "Pozo de Visita Especial E2", "Pozo Caja Tipo 1", "Pozo Caja Tipo 2", "Pozo Caja Tipo 3", "Pozo Caja Unión Tipo 1", "Pozo Caja Unión Tipo 2", "Pozo Caja Deflectora Tipo B", "Pozo Caja Deflectora Tipo C", "Pozo Caja Deflectora Tipo D", "Pozo Con Caída Tipo 1", "Pozo Con Caída Tipo 2", "Pozo Con Caída Escalonada Tipo 1", "Pozo Con Caída Escalonada Tipo 2", "Pozo Con Caída Escalonada Tipo 3" };
        /// <summary>
        /// Each description begins with Environment.NewLine, so its text starts on the second line
        /// of the description box.
        /// </summary>
        private static readonly string[] Descripciones = { Environment.NewLine + "Se utiliza para tuberías de hasta 0.60 metros de diámetro con entronques de hasta 0.45 metros de diámetro y permiten una deflexión máxima en la tubería de 90 grados." + Environment.NewLine + "El diámetro interior del pozo es de 1.20 metros.", Environment.NewLine + "Se utiliza para alojar tuberías de 76 cm a 107 cm de diámetro con entronques de hasta 30 cm de diámetro a 90° y permiten una deflexión máxima en la tubería principal de 45°. El diámetro interior del pozo es de 150 cm.", Environment.NewLine + "Se utiliza para alojar tuberías de 122 cm de diámetro con entronques de hasta 30 cm de diámetro a 90° y permiten una deflexión máxima en la tubería principal de 45°. El diámetro interior del pozo es de 200 cm.", Environment.NewLine + "Estos pozos no permiten deflexión. Se utiliza para alojar tuberías de 76 cm a 107 cm de diámetro con entronques de hasta 60 cm de diámetro a 45°.", Environment.NewLine + "Estos pozos no permiten deflexión. Se utiliza para alojar tuberías de 76 cm a 122 cm de diámetro con entronques de hasta 76 cm de diámetro a 45°.", Environment.NewLine + "Estos pozos no permiten deflexión. Se utiliza para alojar tuberías de 152 cm a 183 cm de diámetro con entronques de hasta 76 cm de diámetro a 45°.", Environment.NewLine + "Estos pozos no permiten deflexiones en las tuberías y son de forma irregular en planta. Alojan tuberías hasta 152 cm de diámetro con entronques de tuberías de hasta 122 cm a 45°.", Environment.NewLine + "Estos pozos no permiten deflexiones en las tuberías y son de forma irregular en planta. Alojan tuberías hasta 213 cm de diámetro con entronques de tuberías de hasta 152 cm de diámetro a 45°.", Environment.NewLine + "Se utiliza para tuberías de hasta 183 cm, permitiendo deflexiones de hasta 45°. No se permiten entronques o incorporaciones.", Environment.NewLine + "Se utiliza para tuberías de hasta 244 cm, permitiendo deflexiones de hasta 45°. No se permiten entronques o incorporaciones.", Environment.NewLine + "Se utiliza para tuberías de hasta 305 cm, permitiendo deflexiones de hasta 45°. No se permiten entronques o incorporaciones.", Environment.NewLine + "En el interior de se les construye una pantalla que funciona como deflector del caudal que cae.  Se construyen para tuberías de 30 cm a 61 cm de diámetro y con un desnivel hasta de 1.50 m.", Environment.NewLine + "En el interior de se les construye una pantalla que funciona como deflector del caudal que cae.  Se construyen para tuberías de 76 cm de diámetro y con un desnivel hasta de 150 cm.", Environment.NewLine + "Pozos con caída escalonada cuya variación es de 50 cm en 50 cm hasta llegar a 250 cm como máximo. Este tipo de estructuras se emplean en tuberías con diámetros desde 91 cm hasta de 122 cm.", Environment.NewLine + "Pozos con caída escalonada cuya variación es de 50 cm en 50 cm hasta llegar a 250 cm como máximo. Este tipo de estructuras se emplean en tuberías con diámetros desde 152 cm hasta de 163 cm.", Environment.NewLine + "Pozos con caída escalonada cuya variación es de 50 cm en 50 cm hasta llegar a 250 cm como máximo. Este tipo de estructuras se emplean en tuberías con diámetros desde 213 cm hasta de 244 cm." };
        /// <summary>
        /// Because the array is static, each bitmap is read from the assembly's embedded resources
        /// once, when the class is first used. Every instance of the dialog then shares the same
        /// Bitmap objects instead of loading its own.
        /// </summary>
        private static readonly Bitmap[] Imagenes = { new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PVC.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PE1.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PE2.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PC1.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PC2.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PC3.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCU1.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCU2.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCDB.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCDC.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCDD.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCC1.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCC2.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCE1.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCE2.png")), new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Imagenes.TipoDePozos.PCE3.png")) };
        /// <summary>
        /// Find returns null when no button is checked, so Tipo is then null. This happens
        /// when the constructor received a code that matched no button; accepting without
        /// picking one then closes the dialog as a cancel, so the caller keeps its type.
        /// </summary>
        internal String Tipo { get { return RadioButtons.ToList().Find(RB => RB.Checked)?.Text; } }
        private void TextBoxLostFocus(Object Objeto, EventArgs Evento) { PictureBoxTipo.Focus(); }
        private void ButtonCancelarClick(Object Objeto, EventArgs Evento) { DialogResult = DialogResult.Cancel; Close(); }
        /// <summary>
        /// Accepting with no button checked is reported as Cancel. A caller that only reads Tipo
        /// after an OK result therefore never receives null from it.
        /// </summary>
        private void ButtonAceptarClick(Object Objeto, EventArgs Evento) { DialogResult = Tipo != null ? DialogResult.OK : DialogResult.Cancel; Close(); }
        private void RadioButtonsCheckedChanged(Object Objeto, EventArgs Evento)
        {
            RadioButton RB = Objeto as RadioButton;
            // CheckedChanged fires both for the button being cleared and for the one being
            // checked, so the test updates the panel only for the newly selected button.
            // Convert.ToInt32 accepts a Tag stored either as a number or as numeric text. For
            // example, a Tag of "11" shows Titulos[11], "Pozo Con Caída Tipo 1", with its
            // description and the PCC1 image.
            if (RB.Checked) { Int32 Indice = Convert.ToInt32(RB.Tag); GroupBoxDescripcion.Text = Titulos[Indice]; TextBoxDescripcion.Text = Descripciones[Indice]; PictureBoxTipo.BackgroundImage = Imagenes[Indice]; }
        }
    }
}
