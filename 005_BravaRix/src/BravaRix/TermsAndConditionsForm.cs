/*
 * Builds a read-only license agreement window. The constructor fills the rich text box by
 * appending text in order, switching the insertion font between bold and regular and the alignment
 * between left and centered. Each style applies to the text appended after it, so the order of
 * style and append calls decides the look: moving an AppendText across a SelectionFont line
 * changes which words are bold. The handlers keep focus off the text box, close the window from
 * the button and pass clicked links to Process.Start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;


namespace BravaRix
{
    public partial class TermsAndConditionsForm : Form
    {
        public TermsAndConditionsForm()
        {
            // This must run first, because it creates the rich text box, gives it its 7-point font
            // and read-only state, and wires the handlers below. Every later call works on that
            // instance.
            InitializeComponent();

            // Starts the body left-aligned. Alignment set at the insertion point applies to each
            // paragraph appended after it, until the closing block switches to centered.
            RichTextBoxTermsAndConditions.SelectionAlignment = HorizontalAlignment.Left;
            // new Font(existing, style) copies the family and size of the current selection font,
            // so only the weight changes. For the first sentence that is the control's 7-point
            // face in regular weight.
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("EL PRESENTE CONTRATO CONTIENE TÉRMINOS Y CONDICIONES QUE DEBERÁ OBSERVAR EL USUARIO RESPECTO DE LA UTILIZACIÓN DE ESTE PRODUCTO EN ADELANTE DENOMINADO ");
            // Bold here and regular two lines down bracket one quoted term: the sentence runs
            // regular, then "SOFTWARE" in bold, then regular again. The same toggle repeats for
            // each quoted party name in this opening sentence, so every bold span needs its own
            // pair of switches.
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("\"SOFTWARE\" "); 
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("CUYO USO ES OBJETO DE UNA LICENCIA OTORGADA POR ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("COMPAÑÍA EJEMPLO S.A. DE C.V. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("(EN ADELANTE DENOMINADA ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("\"GALDANEX\"");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText(") A FAVOR DE ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("\"EL USUARIO\"");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText(".");
            // Two newlines end the paragraph and leave one blank line before the next. The same
            // pair separates every paragraph below.
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);

            // There is no font switch here; this sentence inherits the regular font set before the
            // period of the opening paragraph.
            RichTextBoxTermsAndConditions.AppendText("Al hacer uso del SOFTWARE o de cualquier parte del mismo indica que el usuario acepta TÉRMINOS Y CONDICIONES contenidos en el presente.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            // Each clause heading is appended in bold, and the font is switched back to regular
            // before its body. For example, "CLÁUSULA 1. " is bold and the "OBJETO..." text after
            // it is regular. Dropping the reset would make the whole clause body bold.
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 1. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("OBJETO. Establecer las condiciones de licenciamiento, instalación y uso del programa adquirido (en adelante denominado \"el software\").");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 2. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("LICENCIA. GALDANEX otorga al USUARIO una licencia limitada y exclusiva para el uso del SOFTWARE o de cualquiera de sus partes, el uso del software deberá ser de acuerdo a lo expresamente autorizado por esta Licencia.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold); 
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 3. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("DERECHOS DE AUTORÍA. El Software es propiedad exclusiva de \"GALDANEX\", y está protegido por la legislación sobre derechos de autor y cuenta con Numero de Registro 03-2017-072411462100-01.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold); 
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 4. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("INSTALACIÓN. El Software objeto del presente será instalado en el equipo del Usuario y deberá disponer del sistema operativo correspondiente al software adquirido. Sólo podrá considerarse una copia el Software para ser reproducido y usado.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            // Paragraphs without a heading keep the regular font left by the preceding clause
            // body, so no font switch is needed before them.
            RichTextBoxTermsAndConditions.AppendText("Para acceder a la descarga del Software deberá Aceptar TERMINOS Y CONDICIONES que regularan la descarga del mismo denominado \"SOFTWARE-GALDANEX\" que forma parte integral de éste \"Acuerdo\".");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.AppendText("Estos términos y condiciones constituyen un  acuerdo legal (\"Acuerdo\") entre el Usuario y GALDANEX en el que el simple hecho de seleccionar \"Acepto, comenzar descarga\" el USUARIO indica que conoce las condiciones que se contemplan en el \"Acuerdo\" y que acepta quedar vinculado a ellas.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.AppendText("Quedan reservados a GALDANEX todos los derechos no especificados en los términos de este \"Acuerdo\" respecto de las Licencias otorgadas para emitir copias  del software para el ordenador y que puede contener documentación electrónica o \"en línea\" así como todos los derechos de propiedad intelectual relacionados, no específicamente concedidos con arreglo a los términos de este \"Acuerdo\", ya que constituye el convenio completo y exclusivo, oral o escrito, entre el Usuario y GALDANEX.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 5. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("DISPOSICIONES GENERALES. El USUARIO deberá hacer buen Uso del Software sin alterar o modificar el mismo, queda estrictamente prohibido utilizar el software para algún otro propósito que no esté expresamente autorizado.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.AppendText("La modificación, manipulación o alteración en cuanto a ingeniería o recopilación o desmontaje del software queda reservado sólo a GALDANEX, quien podrá modificar o reinstalar el Software por versiones actualizadas.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.AppendText("El uso del Software por parte de terceros o para el beneficio de, queda expresamente prohibido por lo que GALDANEX tiene el derecho de invalidar la Licencia del Software en cualquier momento, notificándole al Usuario con un día de anticipación; el Usuario no tendrá derecho a reclamar o solicitar compensación.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            // The prohibited items (a) to (c) are plain text paragraphs with a blank line between
            // each, in the same regular left-aligned style as the clause text.
            RichTextBoxTermsAndConditions.AppendText("Queda prohibido para \"El Usuario\";");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.AppendText("(a) Arrendar o transferir mediante ningún título, o incluso por causa sin ánimo de lucro el uso del Software a terceros;");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.AppendText("(b) Tomar aquellos pasos para, mediante la ingeniería inversa o cualquier otro método, descompilar, desensamblar, analizar o convertir el Software;");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.AppendText("(c) Transferir el Software a otro Equipo, suyo o no.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.AppendText("El Usuario deberá proporcionar a GALDANEX la información que le solicite respecto de cada Equipo que el Usuario Registre respecto del Software objeto de este contrato.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 6. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("CONFIDENCIALIDAD. El USUARIO se compromete a mantener en estricta confidencialidad toda información, documentación relacionada con el SOFTWARE, en virtud de que son propiedad de GALDANEX.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 7. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("PROPIEDAD. El Software es, y seguirá siendo en todo momento propiedad exclusiva de \"GALDANEX\". El Usuario no tendrá ningún derecho, título o interés en el Software, y no permitirá que ninguna obligación o gravamen exista sobre éste, ni permitirá el uso del Software por terceros, ni realizará ningún acto que pueda modificar los derechos de autor del Software. Por lo tanto, el Usuario no puede vender, arrendar, prestar, revelar, transmitir o transferir ningún título, ni copiar el Software para terceros.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 8. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("RESPONSABILIDAD DEL USUARIO; RIESGO DE PÉRDIDA. El Usuario deberá asumir todo riesgo de pérdida o daño del Software. Así mismo GALDANEX, no se responsabiliza de ningún daño o pérdida en su ordenador personal derivada del uso de este Software y de los manuales de instrucciones.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 9. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("ROBO, PERDIDA, O CAMBIO DE ORDENADOR PERSONAL. En caso de robo, pérdida o cambio de su ordenador personal, GALDANEX no se responsabiliza.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold); 
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 10. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("PLAZO Y TERMINACIÓN. En este contrato será efectivo hasta que sea terminado. Usted podrá terminarlo en cualquier momento, mediante la destrucción en cualquier forma del software. También se terminará inmediatamente si usted incumple cualquier termino o condición del presente sin que esto signifique una renuncia de \"GALDANEX\" a su derecho de realizar acciones judiciales que se deriven del mismo.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("CLÁUSULA 11. ");
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Regular);
            RichTextBoxTermsAndConditions.AppendText("CONTRATO INTEGRAL. Este acuerdo de licencia constituye el contrato completo entre el USUARIO y GALDANEX, reemplaza cualquier acuerdo anterior o actual entre las partes. Este acuerdo no puede ser enmendado, modificado ni ratificado, excepto mediante documento por escrito firmado por ambas partes.");
            // Three newlines leave a two-line gap before the centered closing block, one line more
            // than between clauses.
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine + Environment.NewLine);

            // From here on alignment is centered. Nothing sets it back, so every remaining
            // paragraph, including the closing and signature lines, is centered.
            RichTextBoxTermsAndConditions.SelectionAlignment = HorizontalAlignment.Center;
            // RichTextBox detects URL-like text by default, so the web address in this sentence
            // can be shown as a link and raise LinkClicked.
            RichTextBoxTermsAndConditions.AppendText("Si el usuario utiliza el sitio web de www.ejemplo.example, significa que ha leído, entendido y acordado los términos antes expuestos. Si no está de acuerdo con ellos, el usuario no deberá proporcionar ninguna información personal, ni utilizar los servicios de los sitios de Compañía Ejemplo S.A. de C.V.");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            RichTextBoxTermsAndConditions.SelectionAlignment = HorizontalAlignment.Center;
            RichTextBoxTermsAndConditions.AppendText("ATENTAMENTE");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
            // Bold is not reset afterward, so the signature line and the trailing newlines stay
            // bold. Any text appended after this would also be bold unless the font is switched
            // back to regular first.
            RichTextBoxTermsAndConditions.SelectionFont = new Font(RichTextBoxTermsAndConditions.SelectionFont, FontStyle.Bold);
            RichTextBoxTermsAndConditions.AppendText("Compañía Ejemplo S.A. de C.V. ");
            RichTextBoxTermsAndConditions.AppendText(Environment.NewLine + Environment.NewLine);
        }

        /// <summary>
        /// Whenever the text box gains focus, this handler moves focus to the logo, so the box does
        /// not keep keyboard focus. It works alongside the designer settings that turn off the
        /// box's TabStop and make it read-only.
        /// </summary>
        void RichTextBoxTermsAndConditionsEnter(Object Object, EventArgs EventArgs)
        {
            // Focus only requests the move, and the Boolean it returns is ignored here.
            PictureBoxLogo.Focus();
        }

        /// <summary>
        /// The parameterless Close call resolves to Form.Close, not back to this method, because
        /// this overload takes two arguments.
        /// </summary>
        void Close(Object Object, FormClosingEventArgs FormClosingEventArgs)
        {
            Close();
        }

        /// <summary>
        /// Wired to the button's Click event in the designer. Form.Close raises the form's closing
        /// events and then closes the window.
        /// </summary>
        void ButtonCloseClick(Object Object, EventArgs EventArgs)
        {
            Close();
        }

        /// <summary>
        /// Raised only for text the box recognized as a link. LinkText carries that text, and it is
        /// passed unchanged to Process.Start to open it outside the application.
        /// </summary>
        void RichTextBoxTermsAndConditionsLinkClicked(Object Object, LinkClickedEventArgs LinkClickedEventArgs)
        {
            Process.Start(LinkClickedEventArgs.LinkText);
        }
    }
}
