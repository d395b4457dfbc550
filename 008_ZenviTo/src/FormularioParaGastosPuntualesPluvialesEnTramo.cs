/*
 * Edits the point storm flows of one pipe segment (Tramo) in a dialog grid, holding working copies
 * until they are committed. The constructor builds the working items from the segment, and
 * ActualizarGastosPuntualesPluviales redraws the grid from the two lists. Each row carries its
 * item in the Tag of column 2, and the cell handlers use that Tag to find what to change. When a
 * child editor or the add-basin button needs the user to pick something elsewhere, the form hides
 * with DialogResult.Yes and records why in TipoDeSeleccion. On reappearing, the VisibleChanged
 * handler uses that state to reopen the same child editor. Aceptar validates every row first, then
 * replaces the segment's flows with the grid's items in row order.
 */
using BraroMex;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    internal class FormularioParaGastosPuntualesPluvialesEnTramo : Form
    {
        /// <summary>
        /// Grid column indexes, which must match the order of the columns passed to
        /// Columns.AddRange in InitializeComponent: checkbox, Id, edit button, method combo,
        /// method-summary button, type combo, area count, area, flow, delete button.
        /// </summary>
        private const int ColumnaHabilitado = 0;
        private const int ColumnaId = 1;
        private const int ColumnaGastoPuntualPluvial = 2;
        private const int ColumnaMetodo = 3;
        private const int ColumnaSeleccionMetodo = 4;
        private const int ColumnaTipo = 5;
        private const int ColumnaNumeroDeAreas = 6;
        private const int ColumnaArea = 7;
        private const int ColumnaGasto = 8;
        private const int ColumnaEliminar = 9;

        /// <summary>
        /// Handed to the segment-level child editor when a row's edit button is clicked.
        /// </summary>
        internal Documento Documento;
        /// <summary>
        /// The segment being edited; it is changed only in ButtonAceptarClick, so cancelling leaves
        /// it as it was.
        /// </summary>
        internal readonly Tramo Tramo;
        /// <summary>
        /// Tells the caller, and the VisibleChanged handler, why the form last hid itself with
        /// DialogResult.Yes.
        /// </summary>
        internal Seleccion TipoDeSeleccion = Seleccion.Ninguna;
        /// <summary>
        /// Working items for flows owned directly by the segment; the rows for these come first in
        /// the grid.
        /// </summary>
        internal System.Collections.Generic.List<GastoPuntualPluvialEnTramo> GastosPuntualesPluviales = new System.Collections.Generic.List<GastoPuntualPluvialEnTramo>();
        /// <summary>
        /// Working items built from basins; their rows follow the segment rows.
        /// </summary>
        internal System.Collections.Generic.List<GastoPuntualPluvialEnCuenca> GastosPuntualesPluvialesEnCuencas = new System.Collections.Generic.List<GastoPuntualPluvialEnCuenca>();

        /// <summary>
        /// Kept as fields so that, after a selection round, the VisibleChanged handler can show the
        /// same editor instance again with its selection state intact.
        /// </summary>
        internal FormularioParaGastoPuntualPluvialEnTramo FormularioParaGastoPuntualPluvialEnTramo;
        internal FormularioParaGastoPuntualPluvialEnCuenca FormularioParaGastoPuntualPluvialEnCuenca;

        internal FormularioParaGastosPuntualesPluvialesEnTramo(Documento Documento, Tramo Tramo)
        {
            InitializeComponent();

            this.Documento = Documento;
            this.Tramo = Tramo;

            GroupBox.Text = "Red [" + Tramo.Red.Sufijo + "] - Tramo [" + Tramo.PozoInicial.Id + " - " + Tramo.PozoFinal.Id + "]";

            // Each stored flow and each basin's flow is wrapped in a new working object, so the
            // grid edits those objects rather than the segment's lists.
            Tramo.GastosPuntualesPluviales.ForEach(GPP => GastosPuntualesPluviales.Add(new GastoPuntualPluvialEnTramo(GPP)));
            Tramo.Cuencas.ForEach(C => GastosPuntualesPluvialesEnCuencas.Add(new GastoPuntualPluvialEnCuenca(C.GastoPuntualPluvial)));

            ActualizarGastosPuntualesPluviales();
        }

        /// <summary>
        /// Builds an Id of the form "GPP" plus a number that no row in the grid already uses. The
        /// number starts at the segment-item count plus one. On a clash it increments and rescans
        /// every row, cuenca rows included, from the start. Example: two segment items with ids
        /// GPP1 and GPP3 give candidate GPP3; this clashes, so the method tries GPP4, rescans,
        /// finds no match and returns it.
        /// </summary>
        private string GenerarId()
        {
            // Both branches give Count + 1, so an empty list starts at 1.
            int numero = GastosPuntualesPluviales.Count == 0 ? 1 : GastosPuntualesPluviales.Count + 1;
            string id = "GPP" + numero;

            bool esUnico;
            do
            {
                esUnico = true;
                foreach (DataGridViewRow row in DataGridView.Rows)
                {
                    string celda = Convert.ToString(row.Cells[ColumnaId].Value);
                    // Ordinal comparison, so the match is exact and case-sensitive.
                    if (id.Equals(celda, StringComparison.Ordinal))
                    {
                        id = "GPP" + ++numero;
                        esUnico = false;
                        break;
                    }
                }
            } while (!esUnico);

            return id;
        }

        /// <summary>
        /// Rebuilds every row from the two lists, segment items first, then basin items, and then
        /// refreshes the totals. Row cells follow the column constants, with "..." as the label for
        /// the two buttons and "X" for delete. Any item with a nonzero regulation volume gets a
        /// read-only row, and the method returns true if at least one row was made read-only. Rows
        /// are cleared first, so callers that need a current cell must set it again afterwards.
        /// </summary>
        private bool ActualizarGastosPuntualesPluviales()
        {
            bool isReadOnly = false;
            DataGridView.Rows.Clear();
            foreach (GastoPuntualPluvialEnTramo GPP in GastosPuntualesPluviales)
            {
                // The method name is looked up by the item's index, so that index must be a valid
                // position in NombreDeMetodos.
                DataGridView.Rows.Add(GPP.HabilitadoParaGastoPuntualPluvial, GPP.Id, "...", MotorParaMetodosDeGastoPico.NombreDeMetodos[GPP.IndiceDeMetodoDeGastoPico], "...", GPP.Concurrente ? "Concurrente" : "Consecutivo", GPP.SuperficiesAhora.Count, GPP.AreaAhora.ToString("N"), GPP.GastoAhora.ToString("N3"), "X");
                DataGridViewRow row = DataGridView.Rows[DataGridView.Rows.Count - 1];
                if (GPP.VolumenDeRegulacion != 0.0d)
                {
                    row.ReadOnly = isReadOnly = true;
                }

                // This Tag is the only link from a row back to its item; every handler below reads
                // it.
                row.Cells[ColumnaGastoPuntualPluvial].Tag = GPP;
            }
            foreach (GastoPuntualPluvialEnCuenca GPP in GastosPuntualesPluvialesEnCuencas)
            {
                DataGridView.Rows.Add(GPP.HabilitadoParaGastoPuntualPluvial, GPP.Id, "...", MotorParaMetodosDeGastoPico.NombreDeMetodos[GPP.IndiceDeMetodoDeGastoPico], "...", GPP.Concurrente ? "Concurrente" : "Consecutivo", GPP.SuperficiesAhora.Count, GPP.AreaAhora.ToString("N"), GPP.GastoAhora.ToString("N3"), "X");
                DataGridViewRow row = DataGridView.Rows[DataGridView.Rows.Count - 1];
                if (GPP.VolumenDeRegulacion != 0.0d)
                {
                    row.ReadOnly = isReadOnly = true;
                }

                row.Cells[ColumnaGastoPuntualPluvial].Tag = GPP;
            }

            ActualizarTotales();

            return isReadOnly;
        }

        /// <summary>
        /// Sums area and flow over enabled items in both lists; disabled rows stay in the grid but
        /// are left out of the totals. Example: enabled areas 100 and 250 plus a disabled 50 give a
        /// total of 350; with nothing enabled both totals are 0.
        /// </summary>
        private void ActualizarTotales()
        {
            double area = GastosPuntualesPluviales.Where(GPP => GPP.HabilitadoParaGastoPuntualPluvial).ToList().Sum(GPP => GPP.AreaAhora) +
                          GastosPuntualesPluvialesEnCuencas.Where(GPP => GPP.HabilitadoParaGastoPuntualPluvial).ToList().Sum(GPP => GPP.AreaAhora);
            TextBoxAreaTotal.Text = area.ToString("N");

            double gasto = GastosPuntualesPluviales.Where(GPP => GPP.HabilitadoParaGastoPuntualPluvial).ToList().Sum(GPP => GPP.GastoAhora) +
                          GastosPuntualesPluvialesEnCuencas.Where(GPP => GPP.HabilitadoParaGastoPuntualPluvial).ToList().Sum(GPP => GPP.GastoAhora);
            TextBoxGastoTotal.Text = gasto.ToString("N3");
        }

        /// <summary>
        /// Adds a flow built from the given basin unless a basin row already refers to that same
        /// basin object. On success it returns true and marks the selection as made; on a duplicate
        /// it returns false and changes nothing.
        /// </summary>
        internal bool AgregarCuenca(Cuenca Cuenca)
        {
            foreach (DataGridViewRow row in DataGridView.Rows)
            {
                object tag = row.Cells[ColumnaGastoPuntualPluvial].Tag;
                if (tag is GastoPuntualPluvialEnCuenca)
                {
                    GastoPuntualPluvialEnCuenca GPP = tag as GastoPuntualPluvialEnCuenca;
                    // Casting both sides to object forces a reference comparison, so any
                    // overloaded equality on Cuenca is bypassed.
                    if ((object)GPP.Cuenca == (object)Cuenca)
                    {
                        return false;
                    }
                }
            }

            GastosPuntualesPluvialesEnCuencas.Add(new GastoPuntualPluvialEnCuenca(Cuenca.GastoPuntualPluvial));
            TipoDeSeleccion = Seleccion.CuencaSeleccionada;
            ActualizarGastosPuntualesPluviales();
            return true;
        }

        /// <summary>
        /// Runs when the form becomes visible again after hiding itself for a selection. It resumes
        /// the child editor named by TipoDeSeleccion, but only when that editor is still in one of
        /// its listed selection states; in any other state nothing happens. Setting Visible to
        /// false inside the handler fires it again, and the outer Visible check makes that second
        /// call do nothing.
        /// </summary>
        private void FormularioParaGastosPuntualesPluvialesVisibleChanged(object Object, EventArgs EventArgs)
        {
            if (Visible)
            {
                if (TipoDeSeleccion == Seleccion.TramoGastoPuntualPluvialSeleccionando)
                {
                    switch (FormularioParaGastoPuntualPluvialEnTramo.TipoDeSeleccion)
                    {
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CuencaOEstacionSeleccionanda:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CuencaOEstacionNoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SuperficieSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.SuperficieNoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.AreaParaCoeficienteDeEscurrimientoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.AreaParaCoeficienteDeEscurrimientoNoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.AreaParaCurvaDeEscurrimientoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.AreaParaCurvaDeEscurrimientoNoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeUnoSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeUnoNoSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeDosSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeDosNoSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeTresSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnTramo.Seleccion.CauceTiempoDeViajeTresNoSeleccionado:

                            // If the segment editor returns Yes again, it needs another selection,
                            // so this form hides once more with Yes. Any other result ends the
                            // round and redraws the grid.
                            DialogResult dialogResult = FormularioParaGastoPuntualPluvialEnTramo.ShowDialog();

                            if (dialogResult != DialogResult.Yes)
                            {
                                ActualizarGastosPuntualesPluviales();
                                TipoDeSeleccion = Seleccion.Ninguna;
                                Visible = true;
                            }
                            else
                            {
                                DialogResult = DialogResult.Yes;
                                TipoDeSeleccion = Seleccion.TramoGastoPuntualPluvialSeleccionando;
                                Visible = false;
                            }
                            break;
                    }
                }
                else if (TipoDeSeleccion == Seleccion.CuencaGastoPuntualPluvialSeleccionando)
                {
                    switch (FormularioParaGastoPuntualPluvialEnCuenca.TipoDeSeleccion)
                    {
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CuencaOEstacionSeleccionanda:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CuencaOEstacionNoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SuperficieSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.SuperficieNoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.AreaParaCoeficienteDeEscurrimientoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.AreaParaCoeficienteDeEscurrimientoNoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.AreaParaCurvaDeEscurrimientoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.AreaParaCurvaDeEscurrimientoNoSeleccionada:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeUnoSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeUnoNoSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeDosSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeDosNoSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeTresSeleccionado:
                        case FormularioParaGastoPuntualPluvialEnCuenca.Seleccion.CauceTiempoDeViajeTresNoSeleccionado:

                            // For the basin editor, Yes starts another selection round. OK
                            // replaces the list entry with the editor's edited object, and any
                            // other result just resets the state and redraws.
                            switch (FormularioParaGastoPuntualPluvialEnCuenca.ShowDialog())
                            {
                                case DialogResult.Yes:
                                    DialogResult = DialogResult.Yes;
                                    TipoDeSeleccion = Seleccion.CuencaGastoPuntualPluvialSeleccionando;
                                    Visible = false;
                                    break;
                                case DialogResult.OK:
                                    // The match is by Id, so this relies on the edited object
                                    // keeping the Id of an entry that is already in the list.
                                    int indice = GastosPuntualesPluvialesEnCuencas.FindIndex(QPP => QPP.Id == FormularioParaGastoPuntualPluvialEnCuenca.GastoPuntualPluvialEnCuenca.Id);
                                    GastosPuntualesPluvialesEnCuencas[indice] = FormularioParaGastoPuntualPluvialEnCuenca.GastoPuntualPluvialEnCuenca;
                                    TipoDeSeleccion = Seleccion.Ninguna;
                                    ActualizarGastosPuntualesPluviales();
                                    Visible = true;
                                    break;
                                default:
                                    Visible = true;
                                    TipoDeSeleccion = Seleccion.Ninguna;
                                    ActualizarGastosPuntualesPluviales();
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles checkbox toggles in column 0. The new state is read from the cell's Value, which
        /// DataGridViewCurrentCellDirtyStateChanged commits as soon as the box changes. The totals
        /// are refreshed without rebuilding the rows, so the grid keeps its current cell.
        /// </summary>
        private void DataGridViewCellContentClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
            {
                return;
            }

            DataGridViewRow row = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
            object tag = row.Cells[ColumnaGastoPuntualPluvial].Tag;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaHabilitado:
                    DataGridViewCheckBoxCell cell = row.Cells[ColumnaHabilitado] as DataGridViewCheckBoxCell;
                    bool valor = Convert.ToBoolean(cell.Value);

                    // Rows only ever carry one of the two item types, so anything that is not a
                    // segment item is treated as a basin item.
                    if (tag is GastoPuntualPluvialEnTramo)
                        (tag as GastoPuntualPluvialEnTramo).HabilitadoParaGastoPuntualPluvial = valor;
                    else
                        (tag as GastoPuntualPluvialEnCuenca).HabilitadoParaGastoPuntualPluvial = valor;

                    ActualizarTotales();
                    break;
            }
        }

        /// <summary>
        /// Dispatches clicks on the button columns. Before that, any click on a row whose item has
        /// a nonzero regulation volume shows a stop message and returns, whatever the column, so
        /// such items cannot be opened, re-evaluated or deleted from here.
        /// </summary>
        private void DataGridViewCellClick(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
            {
                return;
            }

            DataGridViewRow row = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
            object tag = row.Cells[ColumnaGastoPuntualPluvial].Tag;

            if (tag is GastoPuntualPluvialEnTramo)
            {
                GastoPuntualPluvialEnTramo GPP = tag as GastoPuntualPluvialEnTramo;
                if (GPP.VolumenDeRegulacion != 0.0d)
                {
                    MyMessageBox.Show("Gasto Puntual Pluvial", "No es posible modificar este Gasto Puntual Pluvial." + Environment.NewLine + "Debido a que tienen asignado un Volumen de Regulación.", MyMessageBoxIcon.Stop);
                    return;
                }
            }
            else
            {
                GastoPuntualPluvialEnCuenca GPP = tag as GastoPuntualPluvialEnCuenca;
                if (GPP.VolumenDeRegulacion != 0.0d)
                {
                    MyMessageBox.Show("Gasto Puntual Pluvial", "No es posible modificar este Gasto Puntual Pluvial." + Environment.NewLine + "Debido a que tienen asignado un Volumen de Regulación.", MyMessageBoxIcon.Stop);
                    return;
                }
            }

            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                // The edit button opens the matching child editor. A Yes result means the editor
                // needs a selection outside this form, so this form also returns Yes and records
                // which editor to resume in VisibleChanged.
                case ColumnaGastoPuntualPluvial:
                    if (tag is GastoPuntualPluvialEnTramo)
                    {
                        FormularioParaGastoPuntualPluvialEnTramo = new FormularioParaGastoPuntualPluvialEnTramo(Documento, tag as GastoPuntualPluvialEnTramo);

                        DialogResult dialogResult = FormularioParaGastoPuntualPluvialEnTramo.ShowDialog();

                        // The segment branch only redraws from the lists and never replaces the
                        // entry, so any change must already be on the object passed to the editor.
                        if (dialogResult != DialogResult.Yes)
                        {
                            Visible = true;
                            ActualizarGastosPuntualesPluviales();
                        }
                        else
                        {
                            DialogResult = DialogResult.Yes;
                            TipoDeSeleccion = Seleccion.TramoGastoPuntualPluvialSeleccionando;
                            Visible = false;
                        }
                    }
                    else
                    {
                        GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca = tag as GastoPuntualPluvialEnCuenca;

                        FormularioParaGastoPuntualPluvialEnCuenca = new FormularioParaGastoPuntualPluvialEnCuenca(GastoPuntualPluvialEnCuenca);

                        switch (FormularioParaGastoPuntualPluvialEnCuenca.ShowDialog())
                        {
                            case DialogResult.Yes:
                                DialogResult = DialogResult.Yes;
                                TipoDeSeleccion = Seleccion.CuencaGastoPuntualPluvialSeleccionando;
                                Visible = false;
                                break;
                            case DialogResult.OK:
                                int indice = GastosPuntualesPluvialesEnCuencas.FindIndex(QPP => QPP.Id == GastoPuntualPluvialEnCuenca.Id);
                                GastosPuntualesPluvialesEnCuencas[indice] = FormularioParaGastoPuntualPluvialEnCuenca.GastoPuntualPluvialEnCuenca;
                                ActualizarGastosPuntualesPluviales();
                                Visible = true;
                                break;
                            default:
                                ActualizarGastosPuntualesPluviales();
                                Visible = true;
                                break;
                        }
                    }

                    break;

                // The method-summary button needs more than one flow on the item. On OK it stores
                // the chosen method index and redraws. It then puts the current cell back on the
                // clicked button, because the redraw cleared the rows. The warning path breaks out
                // before that step.
                case ColumnaSeleccionMetodo:
                    if (tag is GastoPuntualPluvialEnTramo)
                    {
                        GastoPuntualPluvialEnTramo GPP = tag as GastoPuntualPluvialEnTramo;
                        if (!GPP.TieneMasDeUnGastoAhora)
                        {
                            MyMessageBox.Show("Gastos Puntuales Pluviales", "Es necesario indicar más de un gastos para el análisis.", MyMessageBoxIcon.Warning);
                            break;
                        }

                        FormularioParaResumenDeMetodosDeGastosPico formularioParaResumenDeMetodosDeGastosPico = new FormularioParaResumenDeMetodosDeGastosPico(GPP);
                        if (formularioParaResumenDeMetodosDeGastosPico.ShowDialog() == DialogResult.OK)
                        {
                            GPP.IndiceDeMetodoDeGastoPico = formularioParaResumenDeMetodosDeGastosPico.IndiceDeMetodoDeGastoPico;
                            ActualizarGastosPuntualesPluviales();
                        }


                        DataGridView.CurrentCell = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                    }
                    else
                    {
                        GastoPuntualPluvialEnCuenca GPP = tag as GastoPuntualPluvialEnCuenca;
                        if (!GPP.TieneMasDeUnGastoAhora)
                        {
                            MyMessageBox.Show("Gastos Puntuales Pluviales", "Es necesario indicar más de un gastos para el análisis.", MyMessageBoxIcon.Warning);
                            break;
                        }

                        FormularioParaResumenDeMetodosDeGastosPico formularioParaResumenDeMetodosDeGastosPico = new FormularioParaResumenDeMetodosDeGastosPico(GPP);
                        if (formularioParaResumenDeMetodosDeGastosPico.ShowDialog() == DialogResult.OK)
                        {
                            GPP.IndiceDeMetodoDeGastoPico = formularioParaResumenDeMetodosDeGastosPico.IndiceDeMetodoDeGastoPico;
                            ActualizarGastosPuntualesPluviales();
                        }

                        DataGridView.CurrentCell = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                    }
                    break;

                // Deletion asks for confirmation and removes the item from its own list; the
                // rebuilt grid then no longer shows it.
                case ColumnaEliminar:
                    if (tag is GastoPuntualPluvialEnTramo)
                    {
                        GastoPuntualPluvialEnTramo GPP = tag as GastoPuntualPluvialEnTramo;
                        DialogResult dialogResult = MyMessageBox.Show("Gasto Puntual Pluvial", "¿Realmente desea eliminar el gasto \"" + GPP.Id + "\"?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                        if (dialogResult == DialogResult.Yes)
                        {
                            GastosPuntualesPluviales.Remove(GPP);
                            ActualizarGastosPuntualesPluviales();
                        }
                    }
                    else
                    {
                        GastoPuntualPluvialEnCuenca GPP = tag as GastoPuntualPluvialEnCuenca;
                        DialogResult dialogResult = MyMessageBox.Show("Gasto Puntual Pluvial", "¿Realmente desea eliminar el gasto \"" + GPP.Id + "\"?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo);
                        if (dialogResult == DialogResult.Yes)
                        {
                            GastosPuntualesPluvialesEnCuencas.Remove(GPP);
                            ActualizarGastosPuntualesPluviales();
                        }
                    }
                    DataGridView.Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Writes combo edits back to the row's item. A method name is turned into its position in
        /// NombreDeMetodos, where text that is not found gives -1. A type counts as concurrent only
        /// when it sits at index 0 of MotorParaMetodosDeGastoPico.Tipos.
        /// </summary>
        private void DataGridViewCellValueChanged(object Object, DataGridViewCellEventArgs DataGridViewCellEventArgs)
        {
            if (DataGridViewCellEventArgs.RowIndex < 0)
            {
                return;
            }

            DataGridViewRow row = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex];
            object tag = row.Cells[ColumnaGastoPuntualPluvial].Tag;
            switch (DataGridViewCellEventArgs.ColumnIndex)
            {
                case ColumnaMetodo:
                    int indiceMetodo = MotorParaMetodosDeGastoPico.NombreDeMetodos.ToList().IndexOf(Convert.ToString(row.Cells[ColumnaMetodo].Value));
                    if (tag is GastoPuntualPluvialEnTramo)
                        (tag as GastoPuntualPluvialEnTramo).IndiceDeMetodoDeGastoPico = indiceMetodo;
                    else
                        (tag as GastoPuntualPluvialEnCuenca).IndiceDeMetodoDeGastoPico = indiceMetodo;

                    // Detaching the handler keeps the rebuild and the cell reselection from firing
                    // this handler again while the rows are replaced.
                    DataGridView.CellValueChanged -= DataGridViewCellValueChanged;
                    ActualizarGastosPuntualesPluviales();
                    try
                    {
                        // The rebuild destroyed the edited row. Reselecting the same cell and
                        // reopening its editor lets the user keep working in the combo; if the
                        // grid refuses with InvalidOperationException, it stays rebuilt without an
                        // open editor.
                        DataGridView.CurrentCell = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridView.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridView.CellValueChanged += DataGridViewCellValueChanged;
                    break;
                case ColumnaTipo:
                    int indiceTipo = MotorParaMetodosDeGastoPico.Tipos.ToList().IndexOf(Convert.ToString(row.Cells[ColumnaTipo].Value));
                    if (tag is GastoPuntualPluvialEnTramo)
                        (tag as GastoPuntualPluvialEnTramo).Concurrente = indiceTipo == 0;
                    else
                        (tag as GastoPuntualPluvialEnCuenca).Concurrente = indiceTipo == 0;

                    DataGridView.CellValueChanged -= DataGridViewCellValueChanged;
                    ActualizarGastosPuntualesPluviales();
                    try
                    {
                        DataGridView.CurrentCell = DataGridView.Rows[DataGridViewCellEventArgs.RowIndex].Cells[DataGridViewCellEventArgs.ColumnIndex];
                        DataGridView.BeginEdit(true);
                    }
                    catch (InvalidOperationException) { }
                    DataGridView.CellValueChanged += DataGridViewCellValueChanged;
                    break;
            }
        }

        /// <summary>
        /// Commits checkbox and combo changes as soon as they are made, so CellValueChanged and the
        /// checkbox click see the new value without the user leaving the cell.
        /// </summary>
        private void DataGridViewCurrentCellDirtyStateChanged(object Object, EventArgs EventArgs)
        {
            if (DataGridView.IsCurrentCellDirty)
            {
                DataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void ButtonAgregarClick(object Object, EventArgs EventArgs)
        {
            // New segment items start with an Id from GenerarId, which must run before the row
            // exists, since it scans the current rows.
            GastosPuntualesPluviales.Add(new GastoPuntualPluvialEnTramo(Tramo, GenerarId()));
            ActualizarGastosPuntualesPluviales();
        }

        /// <summary>
        /// Hands control back to the caller with Yes, and CuencaSeleccionando tells it that a basin
        /// is to be picked. AgregarCuenca is the member that takes a chosen basin.
        /// </summary>
        private void ButtonAgregarCuencaClick(object Object, EventArgs EventArgs)
        {
            TipoDeSeleccion = Seleccion.CuencaSeleccionando;
            DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Returns No so the caller can tell this exit apart from Aceptar (OK), Cancelar (Cancel)
        /// and the selection exits (Yes); the designer creates this button hidden.
        /// </summary>
        private void ButtonResumen_Click(object Object, EventArgs EventArgs)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// Runs two passes over the rows. The first rejects any item whose flow is exactly 0 and
        /// moves focus to its row, before anything on the segment is touched. The second clears
        /// both of the segment's flow collections and re-adds every item in grid order, so items
        /// deleted in the grid are dropped from the segment.
        /// </summary>
        private void ButtonAceptarClick(object Object, EventArgs EventArgs)
        {
            foreach (DataGridViewRow row in DataGridView.Rows)
            {
                object tag = row.Cells[ColumnaGastoPuntualPluvial].Tag;
                if (tag is GastoPuntualPluvialEnTramo)
                {
                    GastoPuntualPluvialEnTramo GPP = row.Cells[ColumnaGastoPuntualPluvial].Tag as GastoPuntualPluvialEnTramo;
                    if (GPP.GastoAhora == 0.0d)
                    {
                        MyMessageBox.Show("Gasto Puntual Pluvial", "Es necesario indicar un Gasto en [" + GPP.Id + "]", MyMessageBoxIcon.Warning);
                        DataGridView.CurrentCell = row.Cells[ColumnaGastoPuntualPluvial];
                        return;
                    }
                }
                else
                {
                    GastoPuntualPluvialEnCuenca QPP = row.Cells[ColumnaGastoPuntualPluvial].Tag as GastoPuntualPluvialEnCuenca;
                    if (QPP.GastoAhora == 0.0d)
                    {
                        MyMessageBox.Show("Gasto Puntual Pluvial", "Es necesario indicar un Gasto en [" + QPP.Id + "]", MyMessageBoxIcon.Warning);
                        DataGridView.CurrentCell = row.Cells[ColumnaGastoPuntualPluvial];
                        return;
                    }
                }
            }

            Tramo.BorrarGastosPuntualesPluviales();
            Tramo.BorrarGastosPuntualesPluvialesEnCuencas();

            foreach (DataGridViewRow row in DataGridView.Rows)
            {
                object tag = row.Cells[ColumnaGastoPuntualPluvial].Tag;
                if (tag is GastoPuntualPluvialEnTramo)
                {
                    GastoPuntualPluvialEnTramo GPP = row.Cells[ColumnaGastoPuntualPluvial].Tag as GastoPuntualPluvialEnTramo;
                    Tramo.AgregarGastoPuntualPluvial(GPP);
                }
                else
                {
                    GastoPuntualPluvialEnCuenca QPP = row.Cells[ColumnaGastoPuntualPluvial].Tag as GastoPuntualPluvialEnCuenca;
                    // Basin items apply their pending flow changes before being added; segment
                    // items are added as they are.
                    QPP.AplicarCambiosDeGastos();
                    Tramo.AgregarGastoPuntualPluvial(QPP);
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// States shared with the caller and with VisibleChanged. Ninguna means no selection is
        /// pending. The two Seleccionando values ending in GastoPuntualPluvialSeleccionando name
        /// the child editor to resume when the form is shown again.
        /// </summary>
        internal enum Seleccion
        {
            Ninguna,
            CuencaSeleccionando,
            CuencaSeleccionada,
            CuencaNoSeleccionada,
            TramoGastoPuntualPluvialSeleccionando,
            CuencaGastoPuntualPluvialSeleccionando,
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer component container when there is one; components stays null
        /// unless the designer adds to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid columns are added in the order that the index constants at the
        /// top assume. The method combo items and the "Concurrente"/"Consecutivo" items must
        /// contain the strings that ActualizarGastosPuntualesPluviales writes into those cells.
        /// Cancelar closes with DialogResult.Cancel through its button property, with no handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaGastosPuntualesPluvialesEnTramo));
            this.DataGridView = new RejillaDeDatos();
            this.Column3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSeleccionar = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ColumnTipo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnAreas = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnGasto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEliminar = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ButtonAgregar = new System.Windows.Forms.Button();
            this.ButtonAceptar = new System.Windows.Forms.Button();
            this.ButtonCancelar = new System.Windows.Forms.Button();
            this.GroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.TextBoxGastoTotal = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.TextBoxAreaTotal = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ButtonAgregarCuenca = new System.Windows.Forms.Button();
            this.ButtonResumen = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DataGridView
            // 
            this.DataGridView.AllowUserToAddRows = false;
            this.DataGridView.AllowUserToDeleteRows = false;
            this.DataGridView.AllowUserToResizeColumns = false;
            this.DataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.ColumnId,
            this.ColumnSeleccionar,
            this.Column1,
            this.Column2,
            this.ColumnTipo,
            this.ColumnAreas,
            this.ColumnArea,
            this.ColumnGasto,
            this.ColumnEliminar});
            this.tableLayoutPanel1.SetColumnSpan(this.DataGridView, 7);
            this.DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridView.Location = new System.Drawing.Point(0, 0);
            this.DataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.DataGridView.Name = "DataGridView";
            this.DataGridView.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.DataGridView.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DataGridView.ShowCellErrors = false;
            this.DataGridView.ShowEditingIcon = false;
            this.DataGridView.ShowRowErrors = false;
            this.DataGridView.Size = new System.Drawing.Size(779, 91);
            this.DataGridView.TabIndex = 0;
            this.DataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellClick);
            this.DataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellContentClick);
            this.DataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellValueChanged);
            this.DataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridViewCurrentCellDirtyStateChanged);
            // 
            // Column3
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.NullValue = false;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column3.Frozen = true;
            this.Column3.HeaderText = "";
            this.Column3.MinimumWidth = 25;
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.Width = 25;
            // 
            // ColumnId
            // 
            this.ColumnId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            this.ColumnId.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnId.FillWeight = 75F;
            this.ColumnId.Frozen = true;
            this.ColumnId.HeaderText = "Id";
            this.ColumnId.MinimumWidth = 75;
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            this.ColumnId.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnId.ToolTipText = "Identificador";
            this.ColumnId.Width = 75;
            // 
            // ColumnSeleccionar
            // 
            this.ColumnSeleccionar.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            this.ColumnSeleccionar.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnSeleccionar.FillWeight = 20F;
            this.ColumnSeleccionar.Frozen = true;
            this.ColumnSeleccionar.HeaderText = "";
            this.ColumnSeleccionar.MinimumWidth = 25;
            this.ColumnSeleccionar.Name = "ColumnSeleccionar";
            this.ColumnSeleccionar.ReadOnly = true;
            this.ColumnSeleccionar.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnSeleccionar.ToolTipText = "Modificar";
            this.ColumnSeleccionar.Width = 25;
            // 
            // Column1
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Column1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "Método";
            this.Column1.Items.AddRange(new object[] {
            "Racional",
            "TR-55",
            "Ven T Chow",
            "HUT"});
            this.Column1.MinimumWidth = 125;
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column1.Width = 125;
            // 
            // Column2
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column2.Frozen = true;
            this.Column2.HeaderText = "";
            this.Column2.MinimumWidth = 25;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.Width = 25;
            // 
            // ColumnTipo
            // 
            this.ColumnTipo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnTipo.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnTipo.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.ColumnTipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColumnTipo.Frozen = true;
            this.ColumnTipo.HeaderText = "Tipo";
            this.ColumnTipo.Items.AddRange(new object[] {
            "Concurrente",
            "Consecutivo"});
            this.ColumnTipo.MinimumWidth = 125;
            this.ColumnTipo.Name = "ColumnTipo";
            this.ColumnTipo.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnTipo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnTipo.ToolTipText = "Tipo";
            this.ColumnTipo.Width = 125;
            // 
            // ColumnAreas
            // 
            this.ColumnAreas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            this.ColumnAreas.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColumnAreas.Frozen = true;
            this.ColumnAreas.HeaderText = "No. Áreas";
            this.ColumnAreas.MinimumWidth = 100;
            this.ColumnAreas.Name = "ColumnAreas";
            this.ColumnAreas.ReadOnly = true;
            this.ColumnAreas.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnAreas.ToolTipText = "Número de Áreas";
            // 
            // ColumnArea
            // 
            this.ColumnArea.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle10.ForeColor = System.Drawing.Color.Black;
            this.ColumnArea.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColumnArea.HeaderText = "Área (m²)";
            this.ColumnArea.MinimumWidth = 125;
            this.ColumnArea.Name = "ColumnArea";
            this.ColumnArea.ReadOnly = true;
            this.ColumnArea.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnArea.ToolTipText = "Área";
            // 
            // ColumnGasto
            // 
            this.ColumnGasto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle11.ForeColor = System.Drawing.Color.Black;
            this.ColumnGasto.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColumnGasto.HeaderText = "Q (m³/s)";
            this.ColumnGasto.MinimumWidth = 75;
            this.ColumnGasto.Name = "ColumnGasto";
            this.ColumnGasto.ReadOnly = true;
            this.ColumnGasto.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnGasto.ToolTipText = "Gasto";
            // 
            // ColumnEliminar
            // 
            this.ColumnEliminar.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.Color.White;
            this.ColumnEliminar.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColumnEliminar.FillWeight = 20F;
            this.ColumnEliminar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColumnEliminar.HeaderText = "";
            this.ColumnEliminar.MinimumWidth = 25;
            this.ColumnEliminar.Name = "ColumnEliminar";
            this.ColumnEliminar.ReadOnly = true;
            this.ColumnEliminar.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnEliminar.ToolTipText = "Eliminar";
            this.ColumnEliminar.Width = 25;
            // 
            // ButtonAgregar
            // 
            this.ButtonAgregar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonAgregar.Location = new System.Drawing.Point(0, 91);
            this.ButtonAgregar.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonAgregar.Name = "ButtonAgregar";
            this.ButtonAgregar.Size = new System.Drawing.Size(200, 27);
            this.ButtonAgregar.TabIndex = 2;
            this.ButtonAgregar.Text = "Agregar Gasto Puntual Pluvial";
            this.ButtonAgregar.UseVisualStyleBackColor = true;
            this.ButtonAgregar.Click += new System.EventHandler(this.ButtonAgregarClick);
            // 
            // ButtonAceptar
            // 
            this.ButtonAceptar.Location = new System.Drawing.Point(586, 151);
            this.ButtonAceptar.Name = "ButtonAceptar";
            this.ButtonAceptar.Size = new System.Drawing.Size(100, 34);
            this.ButtonAceptar.TabIndex = 3;
            this.ButtonAceptar.Text = "Aceptar";
            this.ButtonAceptar.UseVisualStyleBackColor = true;
            this.ButtonAceptar.Click += new System.EventHandler(this.ButtonAceptarClick);
            // 
            // ButtonCancelar
            // 
            this.ButtonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancelar.Location = new System.Drawing.Point(692, 151);
            this.ButtonCancelar.Name = "ButtonCancelar";
            this.ButtonCancelar.Size = new System.Drawing.Size(100, 34);
            this.ButtonCancelar.TabIndex = 4;
            this.ButtonCancelar.Text = "Cancelar";
            this.ButtonCancelar.UseVisualStyleBackColor = true;
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.tableLayoutPanel1);
            this.GroupBox.Location = new System.Drawing.Point(7, 7);
            this.GroupBox.Name = "GroupBox";
            this.GroupBox.Size = new System.Drawing.Size(785, 138);
            this.GroupBox.TabIndex = 5;
            this.GroupBox.TabStop = false;
            this.GroupBox.Text = "Red[XYZ] - Tramo[1 - 2]";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.Controls.Add(this.ButtonAgregar, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.DataGridView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.TextBoxGastoTotal, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.label13, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.TextBoxAreaTotal, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.ButtonAgregarCuenca, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(779, 118);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // TextBoxGastoTotal
            // 
            this.TextBoxGastoTotal.BackColor = System.Drawing.Color.White;
            this.TextBoxGastoTotal.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.TextBoxGastoTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxGastoTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.TextBoxGastoTotal.Location = new System.Drawing.Point(682, 94);
            this.TextBoxGastoTotal.Name = "TextBoxGastoTotal";
            this.TextBoxGastoTotal.ReadOnly = true;
            this.TextBoxGastoTotal.Size = new System.Drawing.Size(94, 23);
            this.TextBoxGastoTotal.TabIndex = 32;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(607, 94);
            this.label13.Margin = new System.Windows.Forms.Padding(3);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(69, 21);
            this.label13.TabIndex = 33;
            this.label13.Text = "Q (m³/s):";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxAreaTotal
            // 
            this.TextBoxAreaTotal.BackColor = System.Drawing.Color.White;
            this.TextBoxAreaTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxAreaTotal.Location = new System.Drawing.Point(507, 94);
            this.TextBoxAreaTotal.Name = "TextBoxAreaTotal";
            this.TextBoxAreaTotal.ReadOnly = true;
            this.TextBoxAreaTotal.Size = new System.Drawing.Size(94, 21);
            this.TextBoxAreaTotal.TabIndex = 34;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(407, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 27);
            this.label1.TabIndex = 35;
            this.label1.Text = "Área Total (m²):";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ButtonAgregarCuenca
            // 
            this.ButtonAgregarCuenca.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonAgregarCuenca.Location = new System.Drawing.Point(200, 91);
            this.ButtonAgregarCuenca.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonAgregarCuenca.Name = "ButtonAgregarCuenca";
            this.ButtonAgregarCuenca.Size = new System.Drawing.Size(125, 27);
            this.ButtonAgregarCuenca.TabIndex = 36;
            this.ButtonAgregarCuenca.Text = "Agregar Cuenca";
            this.ButtonAgregarCuenca.UseVisualStyleBackColor = true;
            this.ButtonAgregarCuenca.Click += new System.EventHandler(this.ButtonAgregarCuencaClick);
            // 
            // ButtonResumen
            // 
            this.ButtonResumen.Location = new System.Drawing.Point(7, 151);
            this.ButtonResumen.Name = "ButtonResumen";
            this.ButtonResumen.Size = new System.Drawing.Size(100, 34);
            this.ButtonResumen.TabIndex = 6;
            this.ButtonResumen.Text = "Ir a Resumen";
            this.ButtonResumen.UseVisualStyleBackColor = true;
            this.ButtonResumen.Visible = false;
            this.ButtonResumen.Click += new System.EventHandler(this.ButtonResumen_Click);
            // 
            // FormularioParaGastosPuntualesPluvialesEnTramo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(804, 192);
            this.Controls.Add(this.ButtonResumen);
            this.Controls.Add(this.GroupBox);
            this.Controls.Add(this.ButtonCancelar);
            this.Controls.Add(this.ButtonAceptar);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(820, 230);
            this.MinimumSize = new System.Drawing.Size(820, 230);
            this.Name = "FormularioParaGastosPuntualesPluvialesEnTramo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gastos Puntuales Pluviales";
            this.VisibleChanged += new System.EventHandler(this.FormularioParaGastosPuntualesPluvialesVisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The grid is a RejillaDeDatos; the handlers reach its columns only through the index
        /// constants, never through the column fields below.
        /// </summary>
        private RejillaDeDatos DataGridView;

        private Button ButtonAgregar;

        private Button ButtonAceptar;

        private Button ButtonCancelar;

        private GroupBox GroupBox;

        private TextBox TextBoxGastoTotal;

        private Label label13;

        private Button ButtonResumen;

        private TableLayoutPanel tableLayoutPanel1;

        private TextBox TextBoxAreaTotal;

        private Label label1;

        private Button ButtonAgregarCuenca;

        private DataGridViewCheckBoxColumn Column3;

        private DataGridViewTextBoxColumn ColumnId;

        private DataGridViewButtonColumn ColumnSeleccionar;

        private DataGridViewComboBoxColumn Column1;

        private DataGridViewButtonColumn Column2;

        private DataGridViewComboBoxColumn ColumnTipo;

        private DataGridViewTextBoxColumn ColumnAreas;

        private DataGridViewTextBoxColumn ColumnArea;

        private DataGridViewTextBoxColumn ColumnGasto;

        private DataGridViewButtonColumn ColumnEliminar;

        /// <summary>
        /// Stays null here, which is why Dispose checks it before use.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
