/*
 * Dialog that shows a point's coordinates and first two labels and hands the edited values back
 * through the Devolver methods; of the coordinates, only the elevation is written back.
 */
using MileLio.AutoCAD;
using MileLio.Topografia.Geometrias;
using System;
using System.Linq;
using System.Windows;
using Xceed.Wpf.Toolkit;

namespace NortaVia.VentanasPrincipales
{
    /// <summary>
    /// Lógica de interacción para VentanaEdicionPunto.xaml
    /// </summary>
    public partial class VentanaEdicionPunto : Window
    {
        private Punto Punto;

        public VentanaEdicionPunto(Punto Punto)
        {
            InitializeComponent();
            this.Punto = Punto;
            LLenarInfoPunto();
        }

        /// <summary>
        /// X, Y and Z come from the Posicion tuple. The first label fills the identifier box and
        /// the second the description, and a missing one clears its box. A null label list leaves
        /// both boxes untouched.
        /// </summary>
        public void LLenarInfoPunto()
        {
            PuntoX_UpDown.Value = Punto.Posicion.Item1;
            PuntoY_UpDown.Value = Punto.Posicion.Item2;
            PuntoZ_UpDown.Value = Punto.Posicion.Item3;
            if (Punto.Etiquetas != null)
            {
                if (Punto.Etiquetas.Count() >= 1)
                {
                    Identificador_TextBox.Text = Punto.Etiquetas[0].Contenido;
                }
                else Identificador_TextBox.Text = string.Empty;
                if (Punto.Etiquetas.Count() >= 2)
                {
                    Descripcion_TextBox.Text = Punto.Etiquetas[1].Contenido;
                }
                else Descripcion_TextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Both entries stay null when the point has no label list, even if the user typed into the
        /// boxes.
        /// </summary>
        public string[] DevolverInfoPuntoEtiquetas()
        {
            string[] Roro = new string[2];

            if (Punto.Etiquetas != null)
            {
                Roro[0] = Identificador_TextBox.Text;
                Roro[1] = Descripcion_TextBox.Text;
            }

            return Roro;
        }

        /// <summary>
        /// Changes the passed-in point in place, and only when the Z box holds a value different
        /// from the current elevation. Posicion and the WKT in Geometria are both updated so they
        /// agree: a point at (10, 20, 5) with 7.5 in the box becomes (10, 20, 7.5).
        /// </summary>
        public Punto DevolverInfoPunto()
        {
            var Componentes = TorraRix.Conversion.RecuperarPuntoFromWKT(Punto.Geometria);
            if (PuntoZ_UpDown.Value != null)
            {
                if (PuntoZ_UpDown.Value != Punto.Posicion.Item3)
                {
                    Punto.Posicion = new Tuple<double, double, double>(
                        Punto.Posicion.Item1, Punto.Posicion.Item2, (double)PuntoZ_UpDown.Value);
                    Componentes.Z = (double)PuntoZ_UpDown.Value;
                    Punto.Geometria = Componentes.AsText();
                }
            }
            return Punto;
        }

        /// <summary>
        /// DialogResult is what ShowDialog returns to the caller: true here, false on cancel.
        /// </summary>
        private void Aceptar_Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancelar_Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
