/*
 * Shows each pattern name of the Sistema in a one-column grid and lets the user create, edit or
 * delete patterns. Create and edit open the demand pattern configuration dialog; only an OK result
 * changes the Sistema. After any change the whole Sistema is saved through SD and the grid is
 * rebuilt from Sistema.Patrones, so grid row order always matches list order.
 */
using RalmeRio;
using MileLio.SPE.ElementosFisicos;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MileLio.SPE.Complementos;
using ZennoZa.Elementos;

namespace VelviLia.Formularios
{
    public partial class FormularioParaLaSeleccionDePatrones : Form
    {
        private readonly Sistema Sistema;
        private readonly ServicioDatosSP SD;

        public FormularioParaLaSeleccionDePatrones(ServicioDatosSP SD, Sistema Sistema)
        {
            this.SD = SD;
            this.Sistema = Sistema;
            InitializeComponent();
            // Must follow InitializeComponent, since the grid it fills is created there.
            CargarPatrones();
        }

        public void CargarPatrones()
        {
            DataGridViewElemento.Rows.Clear();
            for (int a = 0; a < Sistema.Patrones.Count; a++)
            {
                DataGridViewElemento.Rows.Add();
                // Row a is filled from Patrones[a], so row index and list index stay aligned.
                DataGridViewElemento.Rows[a].Cells[0].Value = Sistema.Patrones[a].Nombre;
            }
        }

        /// <summary>
        /// Returns the smallest positive integer, as text, that no pattern uses as its Nombre; each
        /// candidate rescans the whole list. Example: names "1", "2", "4" reject 1 and 2, then 3 is
        /// free and "3" is returned.
        /// </summary>
        public string NuevoNombrePatron()
        {
            int a = 1;
            bool aa = true;
            while (aa)
            {
                aa = false;
                foreach (Patron p in Sistema.Patrones)
                {
                    if (p.Nombre.Equals(a.ToString())) aa = true;
                }
                if (aa) a++;
            }
            return a.ToString();
        }

        private void ButtonCrear_Click(object sender, EventArgs e)
        {
            try
            {
                Patron P = new Patron()
                {
                    Descripcion = "",
                    FechaCreacion = DateTime.Now,
                    Id = LiteDB.ObjectId.NewObjectId(),
                    Multiplicadores = new List<double>(),
                    Nombre = NuevoNombrePatron(),
                    IdPadre = Sistema.Id
                };
                FormularioParaLaConfiguracionDePatronDeDemanda FPCPD = new FormularioParaLaConfiguracionDePatronDeDemanda(Sistema, P, SD);
                // The new pattern joins the list and is saved only on OK; on cancel it is
                // discarded.
                if (FPCPD.ShowDialog() == DialogResult.OK)
                {
                    Sistema.Patrones.Add(P);
                    ESistema.ActualizarSistema(SD, Sistema);
                    CargarPatrones();
                }
            }
            catch (Exception ex)
            {
                ex.VerError();
            }
        }

        private void ButtonEditar_Click(object sender, EventArgs e)
        {
            // Nothing happens when no cell is selected or the Sistema has no patterns.
            if (DataGridViewElemento.SelectedCells.Count == 0 | Sistema.Patrones.Count == 0) return;
            string nombrepatron = DataGridViewElemento.CurrentCell.Value.ToString();
            Patron patron = ESistema.BuscarPatron(Sistema, nombrepatron);
            // A result named like the default pattern is reported as not found, so that pattern is
            // never edited here.
            if (patron.Nombre.Equals(Sistema.PatronPorDefecto.Nombre))
            {
                MessageBox.Show("Patron [" + nombrepatron + "] No Encontrado");
            }
            else
            {
                FormularioParaLaConfiguracionDePatronDeDemanda FPCPD = new FormularioParaLaConfiguracionDePatronDeDemanda(Sistema, patron, SD);
                if (FPCPD.ShowDialog() == DialogResult.OK)
                {
                    // The Sistema is saved only after OK; the grid is then reloaded.
                    SD.RepositorioSistema.Actualizar(Sistema);
                    CargarPatrones();
                }
            }
        }

        private void ButtonEliminar_Click(object sender, EventArgs e)
        {
            if (DataGridViewElemento.SelectedCells.Count == 0) return;
            string NombrePatron = DataGridViewElemento.CurrentCell.Value.ToString();
            Patron patron = ESistema.BuscarPatron(Sistema, NombrePatron);
            // Here too the default pattern's name counts as not found, so it is never deleted; if
            // Remove returns false, an error message is shown instead of saving.
            if (patron.Nombre.Equals(Sistema.PatronPorDefecto.Nombre))
            {
                MessageBox.Show("Patron [" + NombrePatron + "] No Encontrado");
            }
            else if (Sistema.Patrones.Remove(patron))
            {
                SD.RepositorioSistema.Actualizar(Sistema);
                CargarPatrones();
            }
            else MessageBox.Show("Error al Eliminar el Patrón [" + patron.Nombre + "]");
        }
    }
}
