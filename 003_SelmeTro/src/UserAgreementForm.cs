/*
 * Shows the licence agreement and privacy notice as one step in a chain of forms, and lets the
 * user move forward only after ticking the acceptance box. The constructor links this step to the
 * form before it, which it receives, and to the form after it, which it creates once and keeps. It
 * then fills the read-only rich text box one formatted run at a time. Back and Next hide this form
 * and show the neighbouring instance, so the step forms are reused rather than rebuilt. Show
 * clears the acceptance each time the step is displayed, and when the following form starts
 * closing, this form closes too.
 */
using System;
using System.Windows.Forms;

namespace SelmeTro
{
    public partial class UserAgreementForm : Form
    {
        /// <summary>
        /// Previous step, received from the constructor and shown again by Back. The constructor
        /// does not check it, so a null reference only fails later, with a NullReferenceException
        /// when Back is clicked.
        /// </summary>
        private WelcomeForm WelcomeForm;
        /// <summary>
        /// Next step, created once in the constructor with this form as its argument. Every Next
        /// click shows this same instance, so any state it holds is kept between visits.
        /// </summary>
        private RequirementsForm RequirementsForm;

        /// <summary>
        /// Builds the controls, wires the two neighbouring steps, and then writes the whole
        /// agreement text. The text is written once per instance, so showing the form again does
        /// not add it a second time.
        /// </summary>
        public UserAgreementForm(WelcomeForm WelcomeForm)
        {
            // Must run first, because every later line uses controls that the designer code
            // creates here, starting with RichTextBoxUserAgreement.
            InitializeComponent();

            // Sets the window caption again at run time, so the caption no longer depends only on
            // the designer value.
            Text               = "GALDANEX";
            this.WelcomeForm   = WelcomeForm;
            // The next step is created here rather than on the first Next click, so the
            // FormClosing subscription below is in place before that form can ever be shown.
            RequirementsForm   = new RequirementsForm(this);
            // Overload resolution binds this to the private Close(object, FormClosingEventArgs)
            // handler, because that is the only overload whose signature fits
            // FormClosingEventHandler. When the next step begins closing, this form is closed as
            // well.
            RequirementsForm.FormClosing += Close;

            // Rich text formatting works at the caret: SelectionAlignment and SelectionFont set
            // the format that the following AppendText uses. Each run must therefore be preceded
            // by its format. Reordering a pair would make a run take the previous run's style.
            RichTextBoxUserAgreement.SelectionAlignment = HorizontalAlignment.Center;
            // new Font(prototype, style) copies the family and size of the current selection font,
            // here the 7 pt font set in the designer, and replaces only the style. Bold and
            // Regular do not combine; each call sets one style outright.
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CONTRATO DE USUARIO");
            // Two newlines end the centred heading paragraph and leave one blank line, so the left
            // alignment set next applies to a new paragraph rather than to the heading.
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            // Alignment applies to the whole paragraph holding the caret, so it is switched only
            // after the newlines above; switching earlier would left-align the title line too.
            RichTextBoxUserAgreement.SelectionAlignment = HorizontalAlignment.Left;
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("EL PRESENTE CONTRATO CONTIENE TÉRMINOS Y CONDICIONES QUE DEBERÁ OBSERVAR EL USUARIO RESPECTO DE LA UTILIZACIÓN DE ESTE PRODUCTO EN ADELANTE DENOMINADO ");
            // From here the preamble alternates Regular and Bold runs so that the defined terms
            // stand out. Every bold run is followed by a switch back to Regular before the
            // ordinary text resumes.
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("\"SOFTWARE\" ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("CUYO USO ES OBJETO DE UNA LICENCIA OTORGADA POR ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("EMPRESA EJEMPLO S.C. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("(EN ADELANTE DENOMINADA ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("\"GALDANEX\"");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText(") A FAVOR DE ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("\"EL USUARIO\"");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText(".");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("Al hacer uso del SOFTWARE o de cualquier parte del mismo indica que el usuario acepta TÉRMINOS Y CONDICIONES contenidos en el presente.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            // Each clause follows the same pattern: a Bold "CLÁUSULA n. " label, a switch back to
            // Regular for the clause body, then two newlines.
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 1. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("OBJETO. Establecer las condiciones de licenciamiento, instalación y uso del programa adquirido (en adelante denominado \"el software\").");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 2. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("LICENCIA. GALDANEX otorga al USUARIO una licencia limitada y exclusiva para el uso del SOFTWARE o de cualquiera de sus partes, el uso del software deberá ser de acuerdo a lo expresamente autorizado por esta Licencia.");            
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 3. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("DERECHOS DE AUTORÍA. El Software es propiedad exclusiva de \"GALDANEX\", y está protegido por la legislación sobre derechos de autor y cuenta con Numero de Registro 03-2017-072411462100-01.");            
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 4. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("INSTALACIÓN. El Software objeto del presente será instalado en el equipo del Usuario y deberá disponer del sistema operativo correspondiente al software adquirido. Sólo podrá considerarse una copia el Software para ser reproducido y usado.");            
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.AppendText("Para acceder a la descarga del Software deberá Aceptar TERMINOS Y CONDICIONES que regularan la descarga del mismo denominado \"SOFTWARE-GALDANEX\" que forma parte integral de éste \"Acuerdo\".");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("Estos términos y condiciones constituyen un  acuerdo legal (\"Acuerdo\") entre el Usuario y GALDANEX en el que el simple hecho de seleccionar \"Acepto, comenzar descarga\" el USUARIO indica que conoce las condiciones que se contemplan en el \"Acuerdo\" y que acepta quedar vinculado a ellas.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("Quedan reservados a GALDANEX todos los derechos no especificados en los términos de este \"Acuerdo\" respecto de las Licencias otorgadas para emitir copias  del software para el ordenador y que puede contener documentación electrónica o \"en línea\" asi como todos los derechos de propiedad intelectual relacionados, no específicamente concedidos con arreglo a los términos de este \"Acuerdo\", ya que constituye el convenio completo y exclusivo, oral o escrito, entre el Usuario y GALDANEX.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 5. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            // Clause 5 is followed by several unlabelled paragraphs and a lettered list (a) to
            // (c). All of them stay Regular, and each is separated by a blank line.
            RichTextBoxUserAgreement.AppendText("DISPOSICIONES GENERALES. El USUARIO deberá hacer buen Uso del Software sin alterar o modificar el mismo, queda estrictamente prohibido utilizar el software para algún otro propósito que no esté expresamente autorizado.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("La modificación, manipulación o alteración en cuanto a ingeniería o recopilación o desmontaje del software queda reservado sólo a GALDANEX, quien podrá modificar o reinstalar el Software por versiones actualizadas.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("El uso del Software por parte de terceros o para el beneficio de, queda expresamente prohibido por lo que GALDANEX tiene el derecho de invalidar la Licencia del Software en cualquier momento, notificándole al Usuario con un día de anticipación; el Usuario no tendrá derecho a reclamar o solicitar compensación.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("Queda prohibido para \"El Usuario\";");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("(a) Arrendar o transferir mediante ningún título, o incluso por causa sin ánimo de lucro el uso del Software a terceros;");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("(b) Tomar aquellos pasos para, mediante la ingeniería inversa o cualquier otro método, descompilar, desensamblar, analizar o convertir el Software;");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("(c) Transferir el Software a otro Equipo, suyo o no.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("El Usuario deberá proporcionar a GALDANEX la información que le solicite respecto de cada Equipo que el Usuario Registre respecto del Software objeto de este contrato.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 6. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("CONFIDENCIALIDAD. El USUARIO se compromete a mantener en estricta confidencialidad toda información, documentación relacionada con el SOFTWARE, en virtud de que son propiedad de GALDANEX.");            
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 7. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("PROPIEDAD. El Software es, y seguirá siendo en todo momento propiedad exclusiva de \"GALDANEX\". El Usuario no tendrá ningún derecho, título o interés en el Software, y no permitirá que ninguna obligación o gravamen exista sobre éste, ni permitirá el uso del Software por terceros, ni realizará ningún acto que pueda modificar los derechos de autor del Software. Por lo tanto, el Usuario no puede vender, arrendar, prestar, revelar, transmitir o transferir ningún titulo, ni copiar el Software para terceros.");            
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 8. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("RESPONSABILIDAD DEL USUARIO; RIESGO DE PÉRDIDA. El Usuario deberá asumir todo riesgo de pérdida o daño del Software. Así mismo GALDANEX, no se responsabiliza de ningún daño o pérdida en su ordenador personal derivada del uso de este Software y de los manuales de instrucciones.");            
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 9. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("ROBO, PERDIDA, O CAMBIO DE ORDENADOR PERSONAL. En caso de robo, pérdida o cambio de su ordenador personal, GALDANEX no se responsabiliza.");            
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 10. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("PLAZO Y TERMINACIÓN. En este contrato será efectivo hasta que sea terminado. Usted podrá terminarlo en cualquier momento, mediante la destrucción en cualquier forma del software. También se terminará inmediatamente si usted incumple cualquier termino o condición del presente sin que esto signifique una renuncia de \"GALDANEX\" a su derecho de realizar acciones judiciales que se deriven del mismo.");            
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("CLÁUSULA 11. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("CONTRATO INTEGRAL. Este acuerdo de licencia constituye el contrato completo entre el USUARIO y GALDANEX, reemplaza cualquier acuerdo anterior o actual entre las partes. Este acuerdo no puede ser enmendado, modificado ni ratificado, excepto mediante documento por escrito firmado por ambas partes.");            
            // Three newlines here, not two, leave a wider gap between the last clause and the
            // privacy notice heading.
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine + Environment.NewLine);

            // The privacy heading repeats the format of the title: centred and bold, followed by
            // two newlines before the format changes back.
            RichTextBoxUserAgreement.SelectionAlignment = HorizontalAlignment.Center;
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("AVISO DE PRIVACIDAD");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            // Alignment returns to left only after the heading's newlines, so the heading
            // paragraph stays centred.
            RichTextBoxUserAgreement.SelectionAlignment = HorizontalAlignment.Left;
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);

            // The body of the notice opens in Regular and puts the responsible party's name in
            // Bold, using the same switch pattern as the preamble.
            RichTextBoxUserAgreement.AppendText("De acuerdo a lo Previsto en la \"Ley Federal de Protección de Datos Personales\", ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("Empresa Ejemplo S.C. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText(", ser una empresa legalmente constituida de conformidad con las leyes mexicanas, con domicilio en Calle Ficticia 100 Col. Centro, Ciudad Ejemplo, C.P. 00000; y como responsable del tratamiento de sus datos personales, hace de su conocimiento que la información de nuestros Usuarios es tratada de forma estrictamente confidencial por lo que al proporcionar sus datos personales, tales como:");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            // List items are separated by a single newline, so they sit on consecutive lines; two
            // newlines after the last item return to the usual paragraph spacing.
            RichTextBoxUserAgreement.AppendText("• Nombre Completo");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("• Direcciones");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("• Teléfonos");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("• Correo Electrónico");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.AppendText("Estos datos serán utilizados única y exclusivamente para los siguientes fines:");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            // The numbered purposes use the same single-newline spacing as the bullet list above.
            RichTextBoxUserAgreement.AppendText("1. Información y Prestación de Servicios.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("2. Actualización de la Base de Datos.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("3. Cualquier finalidad análoga o compatible con las anteriores.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("4. Atención Personalizada.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("5. Presupuestos de Suministro de Tubería y Accesorios.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.AppendText("Para prevenir el acceso no autorizado a sus datos personales y con el fin de asegurar que la información sea utilizada para los fines establecidos en este aviso de privacidad, hemos establecido diversos procedimientos con la finalidad de evitar el uso o divulgación no autorizados de sus datos, permitiéndonos tratarlos debidamente.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.AppendText("En nuestro programa de notificación de promociones, ofertas y servicios a través de correo electrónico, sólo Empresa Ejemplo S.C. tiene acceso a la información recabada. Este tipo de publicidad se realiza mediante avisos y mensajes proporcionadas por el usuario (Correo Electrónico, Whatsapp, etc.), los cuales sólo serán enviados a usted y a aquellos contactos registrados para tal propósito, esta indicación podrá usted modificarla en cualquier momento.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("Todos sus datos personales son tratados de acuerdo a la legislación aplicable y vigente en el país, por ello le informamos que usted tiene en todo momento los derechos (ARCO) de acceder, rectificar, cancelar u oponerse al tratamiento que le damos a sus datos personales.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("Empresa Ejemplo S.C. ");
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Regular);
            RichTextBoxUserAgreement.AppendText("aconseja al usuario que actualice sus datos cada vez que éstos sufran alguna modificación, ya que esto permitirá brindarle un servicio más personalizado.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.AppendText("A través de estos canales usted podrá actualizar sus datos y especificar el medio por el cual desea recibir información, ya que en caso de no contar con esta especificación de su parte, empresa-ejemplo.example podrá enviar información mediante avisos y mensajes promocionales proporcionadas por el usuario (Correo Electrónico, Whatsapp, etc.).");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            RichTextBoxUserAgreement.AppendText("Este aviso de privacidad podrá ser modificado por Empresa Ejemplo S.C, dichas modificaciones serán oportunamente informadas a través del Software, correo electrónico, vía telefónica o en el sitio web empresa-ejemplo.example");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxUserAgreement.AppendText("Esta declaración de Confidencialidad / Privacidad está sujeta a los términos y condiciones del Software antes descrito, lo cual constituye un acuerdo legal entre el usuario y Empresa Ejemplo S.C.");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);

            // This is the last Regular, left-aligned paragraph; the closing lines below change
            // both alignment and weight.
            RichTextBoxUserAgreement.AppendText("Si el usuario utiliza el Software, significa que ha leído, entendido y acordado los términos antes expuestos. Si no está de acuerdo con ellos, el usuario no deberá proporcionar ninguna información personal, ni utilizar los servicios del Software de Empresa Ejemplo S.C.");


            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            // Centring is set after the blank line so that it covers only the closing block. The
            // font stays Regular for "ATENTAMENTE" because no font change comes before it.
            RichTextBoxUserAgreement.SelectionAlignment = HorizontalAlignment.Center;
            RichTextBoxUserAgreement.AppendText("ATENTAMENTE");
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
            // The final name line is bold. Nothing resets the style afterwards, so the format left
            // at the caret is Bold and centred.
            RichTextBoxUserAgreement.SelectionFont = new System.Drawing.Font(RichTextBoxUserAgreement.SelectionFont, System.Drawing.FontStyle.Bold);
            RichTextBoxUserAgreement.AppendText("Empresa Ejemplo S.C. ");
            // Trailing newlines leave empty space below the signature line, so the last line of
            // text does not sit at the bottom edge of the box when scrolled fully down.
            RichTextBoxUserAgreement.AppendText(Environment.NewLine + Environment.NewLine);
        }

        /// <summary>
        /// Hides Form.Show with new, so this body runs only when a call is made through a reference
        /// typed as UserAgreementForm. A call through a Form or Control reference runs the base
        /// Show and skips the reset below.
        /// </summary>
        public new void Show()
        {
            // The form is shown before centring and focusing, because Focus works only on a
            // visible control.
            base.Show();
            CenterToScreen();
            // The chained assignment first sets ButtonNext.Enabled to false and then assigns that
            // same false to Checked. The step therefore always opens unaccepted, even if the box
            // was ticked on an earlier visit. Unchecking a ticked box raises CheckedChanged, which
            // leaves Next disabled.
            CheckBoxAcceptUserAgreement.Checked = ButtonNext.Enabled = false;
            // Runs last so that focus ends on the checkbox, even if the CheckedChanged handler
            // tried to move it to Next while the box was being cleared.
            CheckBoxAcceptUserAgreement.Focus();
        }

        /// <summary>
        /// Runs whenever the agreement box receives focus, for example from a click, and asks the
        /// logo picture box to take focus instead.
        /// </summary>
        private void RichTextBoxUserAgreementEnter(object Object, EventArgs EventArgs)
        {
            PictureBoxLogo.Focus();
        }

        /// <summary>
        /// Keeps the Next button's enabled state equal to the checkbox. Ticking the box enables
        /// Next and moves focus to it. Unticking disables Next; the focus call then has no effect,
        /// because a disabled control cannot take focus.
        /// </summary>
        private void CheckBoxAcceptAgreementUserCheckedChanged(object Object, EventArgs EventArgs)
        {
            ButtonNext.Enabled = CheckBoxAcceptUserAgreement.Checked;
            ButtonNext.Focus();
        }

        /// <summary>
        /// Hides this form instead of closing it, so this instance, with its text and checkbox
        /// state, can be shown again. The previous form is shown through the stored reference.
        /// </summary>
        private void ButtonBackClick(object Object, EventArgs EventArgs)
        {
            Hide();
            WelcomeForm.Show();
        }

        /// <summary>
        /// Closes only this form; the neighbouring step forms are not touched here.
        /// </summary>
        private void ButtonCancelClick(object Object, EventArgs EventArgs)
        {
            Close();
        }

        /// <summary>
        /// Reachable only while Next is enabled, which requires the acceptance box to be ticked.
        /// This form is hidden, not closed, so it can be shown again later.
        /// </summary>
        private void ButtonNextClick(object Object, EventArgs EventArgs)
        {
            Hide();
            RequirementsForm.Show();
        }

        /// <summary>
        /// Handler for the next step's FormClosing event. The parameterless Close it calls is a
        /// different overload, so it does not call itself. It runs even while this form is hidden,
        /// and closes this form as soon as the next step begins to close.
        /// </summary>
        private void Close(object Object, FormClosingEventArgs FormClosingEventArgs)
        {
            Close();
        }
    }
}
