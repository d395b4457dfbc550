/*
 * A docked panel that shows a detention system's figures and has buttons that send geometry
 * commands to its document. Only ActualizarInformacion fills the labels, and the constructor does
 * not call it, so the labels stay empty until it runs. Rows appear in the order in which Dato and
 * Boton are called in InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Palette of a detention system in the "Sistemas de Regulación" palette set: its rows,
    /// chambers, caps, area and the needed against the stored volume, and buttons that run the
    /// geometry commands.
    /// </summary>
    internal class FormularioParaSistemaDeRegulacionModificacionDeGeometria : UserControl
    {
        // .: Constructor :.
        internal FormularioParaSistemaDeRegulacionModificacionDeGeometria(SistemaDeRegulacion SistemaDeRegulacion)
        {
            this.SistemaDeRegulacion = SistemaDeRegulacion;
            InitializeComponent();
        }

        // .: Atributos :.
        private SistemaDeRegulacion SistemaDeRegulacion;
        private TableLayoutPanel TableLayoutPanel;
        private Label LabelHileras, LabelCamaras, LabelTapas, LabelArea, LabelVolumenNecesario, LabelVolumenAlmacenado;

        /// <summary>
        /// The stored volume shows in red while it is below the needed volume.
        /// </summary>
        internal void ActualizarInformacion()
        {
            // Counts and totals are read fresh from the system on every call, so the panel shows
            // its state only as of the last call.
            LabelHileras.Text = SistemaDeRegulacion.Hileras.Count.ToString();
            LabelCamaras.Text = SistemaDeRegulacion.NoDeCamaras.ToString();
            LabelTapas.Text = SistemaDeRegulacion.NoDeTapas.ToString();
            LabelArea.Text = SistemaDeRegulacion.Area.ToString("N2") + " m²";
            LabelVolumenNecesario.Text = SistemaDeRegulacion.VolumenNecesario.ToString("N2") + " m³";
            LabelVolumenAlmacenado.Text = SistemaDeRegulacion.VolumenAlmacenado.ToString("N2") + " m³";
            // Equal volumes count as enough and show in green.
            LabelVolumenAlmacenado.ForeColor = SistemaDeRegulacion.VolumenAlmacenado < SistemaDeRegulacion.VolumenNecesario ? Color.Red : Color.Green;
        }

        private Label Dato(string Texto)
        {
            // Each call adds one two-column row, with the caption on the left and the returned
            // value label on the right.
            var Label = new Label { AutoSize = true };
            Disposicion.Fila(TableLayoutPanel, Texto, Label);
            return Label;
        }
        private void Boton(string Texto, string Comando)
        {
            var Button = Disposicion.Fila(TableLayoutPanel, null, new Button { Text = Texto });
            // The command asks for the system again, so the user picks it in the drawing.
            Button.Click += (S, E) => SistemaDeRegulacion.Documento.Comando(Comando);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            TableLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(6) };
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            Controls.Add(TableLayoutPanel);
            LabelHileras = Dato("Hileras");
            LabelCamaras = Dato("Cámaras");
            LabelTapas = Dato("Tapas");
            LabelArea = Dato("Área");
            LabelVolumenNecesario = Dato("Volumen necesario");
            LabelVolumenAlmacenado = Dato("Volumen almacenado");
            Boton("Pozos", Aplicacion.HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_POZOS);
            Boton("Conexión", Aplicacion.HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_CONEXION);
            Boton("Agregar hilera", Aplicacion.HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_AGREGAR_HILERA);
            Boton("Eliminar hilera", Aplicacion.HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_ELIMINAR_HILERA);
            Boton("Agregar cámara", Aplicacion.HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_AGREGAR_CAMARA);
            Boton("Dren", Aplicacion.HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA_DREN);
            Name = "FormularioParaSistemaDeRegulacionModificacionDeGeometria";
            Size = new Size(260, 400);
            ResumeLayout(false);
        }
    }
}
