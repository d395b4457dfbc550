/*
 * Lists the engine's hydraulic results for a chosen set of tramos in a grid, and lets the user
 * edit only the diameter and the crown elevations. The constructor runs the engine's general
 * calculation first. It then fills one row for each selected tramo that has an engine counterpart,
 * keeping that engine tramo in the Tag of the row's first cell. Each edit goes straight to the
 * engine tramo and the row is refilled from it, so the grid always shows the engine's values.
 * Aceptar then copies every engine tramo and every linked pozo back to the network objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// Shows the hydraulic state of the selected tramos, as the engine computed it, and lets the
    /// user change their diameter and crown elevations. Aceptar writes the engine's values back to
    /// the tramos and pozos of the network; CheckBoxDibujarPerfil says whether the profile is drawn
    /// next.
    /// </summary>
    internal class FormularioParaPerfilHidraulico : Form
    {
        /// <summary>
        /// These indexes follow the order of the header array in InitializeComponent; only columns
        /// 1 to 3 are editable.
        /// </summary>
        private const int ColumnaTramo = 0;
        private const int ColumnaDiametro = 1;
        private const int ColumnaCotaClaveInicial = 2;
        private const int ColumnaCotaClaveFinal = 3;
        private const int ColumnaPendiente = 4;
        private const int ColumnaGasto = 5;
        private const int ColumnaVelocidad = 6;
        private const int ColumnaLlenado = 7;

        // .: Constructor :.
        internal FormularioParaPerfilHidraulico(MotorParaCalculoHidraulico.DrenajeUrbano DrenajeUrbano, List<ZenviTo.Tramo> Tramos)
        {
            this.DrenajeUrbano = DrenajeUrbano;
            // The engine calculates the network as it stands (the caller respects the user's changes meanwhile).
            DrenajeUrbano.IniciarCalculoGeneral();
            InitializeComponent();
            // Only the engine tramos of the selection are listed, in the order of the selection.
            foreach (var Tramo in Tramos)
            {
                // The match is by reference to the network tramo held in TramoBase.
                var TramoDU = DrenajeUrbano.Tramos.Find(T => T.TramoBase == Tramo);
                if (TramoDU is null) continue;
                int Fila = DataGridViewTramos.Rows.Add();
                DataGridViewTramos.Rows[Fila].Cells[ColumnaTramo].Tag = TramoDU;
                MostrarTramo(DataGridViewTramos.Rows[Fila]);
            }
        }

        // .: Atributos :.
        private MotorParaCalculoHidraulico.DrenajeUrbano DrenajeUrbano;
        private DataGridView DataGridViewTramos;
        internal CheckBox CheckBoxDibujarPerfil;

        private void MostrarTramo(DataGridViewRow Row)
        {
            var Tramo = Row.Cells[ColumnaTramo].Tag as MotorParaCalculoHidraulico.DrenajeUrbano.Tramo;
            // The handler is detached while the cells are filled, because each assignment would
            // raise CellValueChanged and re-enter this method through the handler.
            DataGridViewTramos.CellValueChanged -= DataGridViewTramosCellValueChanged;
            Row.Cells[ColumnaTramo].Value = Tramo.NombreTramo;
            Row.Cells[ColumnaDiametro].Value = Tramo.ClaveDeDiametro;
            Row.Cells[ColumnaCotaClaveInicial].Value = Tramo.CotaClaveInicial.ToString("F3");
            Row.Cells[ColumnaCotaClaveFinal].Value = Tramo.CotaClaveFinal.ToString("F3");
            // The slope is shown in per mille, so 0.0025 becomes "2.50".
            Row.Cells[ColumnaPendiente].Value = (Tramo.Pendiente * 1000).ToString("F2");
            Row.Cells[ColumnaGasto].Value = Tramo.GastoMaximoExtraordinario.ToString("F3");
            Row.Cells[ColumnaVelocidad].Value = Tramo.VelocidadMaxima.ToString("F3");
            Row.Cells[ColumnaLlenado].Value = Tramo.PorcentajeDeLlenado.ToString("F1");
            DataGridViewTramos.CellValueChanged += DataGridViewTramosCellValueChanged;
        }
        /// <summary>
        /// An unknown diameter key or an unreadable elevation puts the previous value back.
        /// </summary>
        private void DataGridViewTramosCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0) return;
            var Row = DataGridViewTramos.Rows[DataGridViewCellEventArgs.RowIndex];
            var Tramo = Row.Cells[ColumnaTramo].Tag as MotorParaCalculoHidraulico.DrenajeUrbano.Tramo;
            if (Tramo is null) return;
            // The cell is read as text whatever it holds, so a diameter is matched as a catalogue
            // key and an elevation is parsed with the current culture.
            string Valor = Convert.ToString(Row.Cells[DataGridViewCellEventArgs.ColumnIndex].Value);
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaDiametro:
                    if (Catalogos.Diametros.ContainsKey(Valor)) Tramo.ClaveDeDiametro = Valor;
                    break;
                case ColumnaCotaClaveInicial:
                    if (double.TryParse(Valor, out double CotaClaveInicial)) Tramo.CotaClaveInicial = CotaClaveInicial;
                    break;
                case ColumnaCotaClaveFinal:
                    if (double.TryParse(Valor, out double CotaClaveFinal)) Tramo.CotaClaveFinal = CotaClaveFinal;
                    break;
                // Read-only columns return here and never reach the refresh below.
                default:
                    return;
            }
            // Refilling from the engine tramo also reformats an accepted elevation to three
            // decimals, so "101.5" shows as "101.500".
            MostrarTramo(Row);
        }
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            // Every engine tramo is saved, not only the rows shown; pozos without a PozoBase have
            // no network node to write to and are skipped.
            foreach (var Tramo in DrenajeUrbano.Tramos) Tramo.GuardarATramoBase();
            foreach (var Pozo in DrenajeUrbano.Pozos.Where(P => P.PozoBase != null)) Pozo.GuardarANodoBase();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            var T = Disposicion.Tabla(this, 760, 420);
            T.SuspendLayout();
            DataGridViewTramos = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Height = 320 };
            foreach (var Encabezado in new[] { "Tramo", "Diámetro", "Cota clave inicial", "Cota clave final", "Pendiente (‰)", "Gasto (l/s)", "Velocidad (m/s)", "Llenado (%)" })
                DataGridViewTramos.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Encabezado, SortMode = DataGridViewColumnSortMode.NotSortable });
            foreach (int Columna in new[] { ColumnaTramo, ColumnaPendiente, ColumnaGasto, ColumnaVelocidad, ColumnaLlenado })
            {
                DataGridViewTramos.Columns[Columna].ReadOnly = true;
                DataGridViewTramos.Columns[Columna].DefaultCellStyle.BackColor = Color.LightGray;
            }
            DataGridViewTramos.CellValueChanged += DataGridViewTramosCellValueChanged;
            Disposicion.Fila(T, null, DataGridViewTramos);
            CheckBoxDibujarPerfil = Disposicion.Fila(T, null, new CheckBox { Text = "Dibujar perfil", Checked = true });
            Disposicion.Botones(this, T, ButtonAceptarClick);
            Text = "Perfil Hidráulico";
            T.ResumeLayout(false);
        }
    }
}
