/*
 * Collects contact, location, material and accessory data, validates them and posts one quotation
 * to the web service. With a network, the material grid is filled from its tramos and locked;
 * without one, both grids are typed by the user. Enviar checks every row before anything is sent
 * and stops at the first bad one with a message naming its key. Only a successful post closes the
 * form with OK.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;

using BraroMex;
using GALDANEX;

namespace ZenviTo
{
    /// <summary>
    /// Request for a quotation. With a network, the materials are the lengths of its tramos by
    /// diameter key, taken from its hydraulic calculation; without one (Red null) the user lists
    /// diameter keys and lengths. Accessories are listed by catalogue key and amount. Enviar builds
    /// the Cotizacion and posts it to the service.
    /// </summary>
    internal class FormularioParaCotizarRed : Form
    {
        // .: Constructor :.
        internal FormularioParaCotizarRed(Red Red)
        {
            this.Red = Red;
            InitializeComponent();
            if (Red != null)
            {
                // Tramos without a diameter key are skipped, and each key gets one row with its
                // summed length. For example, tramos of 12.5 m and 30 m with the same key give
                // 42.50.
                foreach (var Grupo in Red.Tramos.Where(T => !string.IsNullOrEmpty(T.ClaveDeDiametro)).GroupBy(T => T.ClaveDeDiametro))
                    DataGridViewMateriales.Rows.Add(Grupo.Key, Grupo.Sum(T => T.Longitud).ToString("F2"));
                // Locked and without the new-row line, so the lengths sent always match the
                // network's tramos.
                DataGridViewMateriales.ReadOnly = true;
                DataGridViewMateriales.AllowUserToAddRows = false;
                TextBoxEstado.Text = Red.Estado;
                TextBoxMunicipio.Text = Red.Municipio;
                TextBoxLocalidad.Text = Red.Localidad;
                TextBoxDescripcion.Text = Red.NombreDeProyecto;
            }
        }

        // .: Atributos :.
        private Red Red;
        private TextBox TextBoxDirigido, TextBoxEmpresa, TextBoxCorreos, TextBoxTelefonosMoviles, TextBoxTelefonosFijos, TextBoxDescripcion;
        private TextBox TextBoxEstado, TextBoxMunicipio, TextBoxLocalidad, TextBoxDireccion, TextBoxDescripcionUbicacion;
        private NumericUpDown NumericUpDownLatitud, NumericUpDownLongitud;
        private DataGridView DataGridViewMateriales, DataGridViewAccesorios;

        private static List<string> Lista(TextBox TextBox) => TextBox.Text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(S => S.Trim()).Where(S => S.Length > 0).ToList();

        /// <summary>
        /// Materials need a known diameter key and a length; accessories a known catalogue key
        /// and an amount. Rows that don't pass stop the request.
        /// </summary>
        private void ButtonEnviarClick(object Object, EventArgs EventArgs)
        {
            var Materiales = new Dictionary<string, List<double>>();
            foreach (DataGridViewRow Row in DataGridViewMateriales.Rows)
            {
                if (Row.IsNewRow) continue;
                string Clave = Convert.ToString(Row.Cells[0].Value);
                // Lengths are parsed with the same current culture that formatted them in the
                // constructor.
                if (!Catalogos.Diametros.ContainsKey(Clave) || !double.TryParse(Convert.ToString(Row.Cells[1].Value), out double Longitud))
                {
                    MyMessageBox.Show("Cotización", "El material [" + Clave + "] no es válido.", MyMessageBoxIcon.Warning);
                    return;
                }
                // A key typed on several rows keeps every length in its list rather than summing
                // them.
                if (!Materiales.ContainsKey(Clave)) Materiales.Add(Clave, new List<double>());
                Materiales[Clave].Add(Longitud);
            }
            var Accesorios = new Dictionary<string, List<int>>();
            foreach (DataGridViewRow Row in DataGridViewAccesorios.Rows)
            {
                if (Row.IsNewRow) continue;
                string Clave = Convert.ToString(Row.Cells[0].Value);
                // Amounts must parse as integers, so a decimal amount stops the request here.
                if (!Catalogos.Accesorios.Todos.Exists(A => A.Clave == Clave) || !int.TryParse(Convert.ToString(Row.Cells[1].Value), out int Cantidad))
                {
                    MyMessageBox.Show("Cotización", "El accesorio [" + Clave + "] no es válido.", MyMessageBoxIcon.Warning);
                    return;
                }
                if (!Accesorios.ContainsKey(Clave)) Accesorios.Add(Clave, new List<int>());
                Accesorios[Clave].Add(Cantidad);
            }
            // Checked only after the rows, so a bad row is reported before missing contact data or
            // an empty request.
            if (TextBoxDirigido.Text.Length == 0 || Lista(TextBoxCorreos).Count == 0 || Materiales.Count + Accesorios.Count == 0)
            {
                MyMessageBox.Show("Cotización", "Debe indicar a quién va dirigida, al menos un correo y al menos un material o accesorio.", MyMessageBoxIcon.Warning);
                return;
            }
            // The identifier is the local time down to ten-thousandths of a second.
            var Cotizacion = new Cotizacion(DateTime.Now.ToString("yyyyMMddHHmmssffff"), Red, TextBoxDirigido.Text, TextBoxEmpresa.Text, Lista(TextBoxCorreos), Lista(TextBoxTelefonosMoviles), Lista(TextBoxTelefonosFijos),
                TextBoxDescripcion.Text, TextBoxEstado.Text, TextBoxMunicipio.Text, TextBoxLocalidad.Text, TextBoxDireccion.Text, TextBoxDescripcionUbicacion.Text,
                Convert.ToDouble(NumericUpDownLatitud.Value), Convert.ToDouble(NumericUpDownLongitud.Value), Materiales, Accesorios);
            Cursor = Cursors.WaitCursor;
            // The quotation travels as JSON text next to the project identifier.
            var Respuesta = WebService.Post("quotations", new NameValueCollection { { "project", Cotizacion.IdProyecto }, { "quotation", Cotizacion.ToJson().ToString() } });
            Cursor = Cursors.Default;
            // Spaces are stripped so both "success": false and "success":false match. Any other
            // reply counts as sent, including one without a success field.
            if (Respuesta is null || Respuesta.ToString().Replace(" ", "").Contains("\"success\":false"))
            {
                MyMessageBox.Show("Cotización", "No fue posible enviar la solicitud de cotización.", MyMessageBoxIcon.Error);
                return;
            }
            MyMessageBox.Show("Cotización", "La solicitud de cotización fue enviada.", MyMessageBoxIcon.Success);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Latitude spans −90 to 90 and longitude −180 to 180, both with six decimals and starting
        /// at 0. The button returned by Botones is relabelled Enviar.
        /// </summary>
        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 520, 760);
            T.SuspendLayout();
            TextBoxDirigido = Disposicion.Fila(T, "Dirigido a", new TextBox());
            TextBoxEmpresa = Disposicion.Fila(T, "Empresa", new TextBox());
            TextBoxCorreos = Disposicion.Fila(T, "Correos (separados por coma)", new TextBox());
            TextBoxTelefonosMoviles = Disposicion.Fila(T, "Teléfonos móviles", new TextBox());
            TextBoxTelefonosFijos = Disposicion.Fila(T, "Teléfonos fijos", new TextBox());
            TextBoxDescripcion = Disposicion.Fila(T, "Descripción", new TextBox());
            TextBoxEstado = Disposicion.Fila(T, "Estado", new TextBox());
            TextBoxMunicipio = Disposicion.Fila(T, "Municipio", new TextBox());
            TextBoxLocalidad = Disposicion.Fila(T, "Localidad", new TextBox());
            TextBoxDireccion = Disposicion.Fila(T, "Dirección", new TextBox());
            TextBoxDescripcionUbicacion = Disposicion.Fila(T, "Descripción de la ubicación", new TextBox());
            NumericUpDownLatitud = Disposicion.Fila(T, "Latitud (°)", Disposicion.Numero(0M, -90M, 90M, 6));
            NumericUpDownLongitud = Disposicion.Fila(T, "Longitud (°)", Disposicion.Numero(0M, -180M, 180M, 6));
            DataGridViewMateriales = Disposicion.Fila(T, null, new DataGridView { RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 150 });
            DataGridViewMateriales.Columns.Add("Material", "Clave de diámetro");
            DataGridViewMateriales.Columns.Add("Longitud", "Longitud (m)");
            DataGridViewAccesorios = Disposicion.Fila(T, null, new DataGridView { RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 120 });
            DataGridViewAccesorios.Columns.Add("Accesorio", "Clave de accesorio");
            DataGridViewAccesorios.Columns.Add("Cantidad", "Cantidad");
            Disposicion.Botones(this, T, ButtonEnviarClick).Text = "Enviar";
            Text = Red is null ? "Cotización Independiente" : "Cotización Red [" + Red.Sufijo + "]";
            T.ResumeLayout(false);
        }
    }
}
