/*
 * Defines AutoCAD commands that build and maintain pressurized networks from drawing entities.
 * Trace segments are drawn on the "GALDANEXTrazos" layer, turned into a system through a
 * configuration dialog, and then edited, reconfigured, deleted or written to an EPANET .inp file.
 * Most commands start from a picked entity: its handle value, converted to a string, is looked up
 * in the system, connection, reservoir or tank repositories. The parent system is then found by
 * the element's IdPadre, and the change is persisted with SD.GuardarDB. Other commands assign
 * elevations and depths, compute grades from a 3DFACE triangulation, renumber nodes and set
 * emitter coefficients.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Dreambuild.AutoCAD;
using ZennoZa;
using ZennoZa.Elementos;
using VelviLia.Formularios;
using RalmeRio.Implementaciones.SistemasPresurizados;
using MileLio.SPE.ElementosFisicos;
using RalmeRio;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VelviLia
{
    public partial class Comandos
    {
        /// <summary>
        /// Comando que actua en conjunto con la paleta de sistemas presurizados. 
        /// Inicia la inserción del trazo utilizado para definir 
        /// </summary>
        [CommandMethod("HTPSP_SISTEMA_TRAZAR")]
        public void DibujarTrazo()
        {
            ObjectId layerid = DbHelper.GetLayerId("GALDANEXTrazos");
            // The first pick only sets the start of the chain and draws nothing.
            Point3d pregunta = Interaction.GetPoint("\nIndica la posición de la conexión");
            // When the first point is cancelled, the result is NullPoint3d and no segment is
            // drawn.
            bool siguiente = !Algorithms.IsNull(pregunta);
            // Each accepted point closes one segment and becomes the start of the next. Picking A,
            // B and C and then cancelling draws two separate segments, A-B and B-C.
            while (siguiente)
            {
                // GetLineEndPoint rubber-bands from the previous point, so the user sees the
                // segment before accepting it.
                Point3d puntoTempo = Interaction.GetLineEndPoint("\nIndica la siguiente posición de la conexión\n", pregunta);
                if (!Algorithms.IsNull(puntoTempo))
                {
                    // PintarTrazo receives both ends of the segment. The start is only moved
                    // forward after the segment is drawn, so the next segment shares this end
                    // point.
                    SistemaComandos.PintarTrazo(pregunta, puntoTempo);
                    pregunta = puntoTempo;
                }
                else
                {
                    // Cancelling any later prompt ends the command. Segments already drawn stay in
                    // the drawing.
                    siguiente = false;
                }
            }
        }

        /// <summary>
        /// Comando utilizado para reconocer un trazo. 
        /// </summary>
        [CommandMethod("HTPSP_SISTEMA_RECONOCER")]
        public void ReconocerSistema()
        {
            // The selection is filtered to LINE entities, so other entity types never reach the
            // layer check below.
            var selection = Interaction.GetSelection("Seleccione los trazos", "LINE");
            List<ObjectId> lineas = new List<ObjectId>();
            // Every selected line gets its own short read-only transaction. It is disposed without
            // a commit because nothing is modified.
            foreach (var item in selection)
            {
                Database db = HostApplicationServices.WorkingDatabase;
                using (Transaction transaction = db.TransactionManager.StartTransaction())
                {
                    // The as-cast cannot yield null here, because the selection filter admits only
                    // lines.
                    Line temporal = transaction.GetObject(item, OpenMode.ForRead) as Line;
                    // Only lines on the "GALDANEXTrazos" layer, the layer DibujarTrazo draws on,
                    // count as network traces. Other lines in the selection are ignored.
                    if (temporal.Layer == "GALDANEXTrazos")
                        lineas.Add(item);
                }
            }
            // The configuration dialog only opens when at least one trace line survived the layer
            // check.
            if (lineas.Count > 0)
            {
                // Passing null builds the form without an existing system, unlike the edit
                // command, which passes the system it found.
                FormularioParaLaConfiguracionDelSistema form = new FormularioParaLaConfiguracionDelSistema(null);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // AsignarRed is called with true here and with false in EditararSistema. It
                    // runs before form.Sistema is handed on, and the system is only saved after
                    // recognition finishes.
                    form.AsignarRed(true);
                    // The kept line ids, the system configured in the dialog and SD are passed
                    // together to the recognition step.
                    SistemaComandos.ReconocerSistema(lineas.ToArray(), form.Sistema, SD);
                    SD.GuardarDB();
                }
            }
            else
                MessageBox.Show("No se seleccionaron lineas sobre la capa Trazos [" + selection.Count().ToString() + "][" + lineas.Count.ToString() + "]");
        }

        /// <summary>
        /// Reopens the configuration dialog for the system that owns the picked entity. If the pick
        /// is cancelled or the entity belongs to no system, the command ends without a message.
        /// </summary>
        [CommandMethod("HTPSP_SISTEMA_EDITAR")]
        public void EditararSistema()
        {
            ObjectId id = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null != id)
            {
                RepositorioSistema repo = new RepositorioSistema(SD.DB);
                // The handle's numeric value, as a string, is the key the repository matches
                // against.
                var sistema = repo.ObtenerPorHandle(id.Handle.Value.ToString());
                if (sistema != null)
                {
                    FormularioParaLaConfiguracionDelSistema form = new FormularioParaLaConfiguracionDelSistema(sistema);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        form.AsignarRed(false);
                        // The drawings are refreshed before ActualizarSistema with the flag set to
                        // true. ConfigurarSistema does the reverse order with false.
                        ESistema.ActualizarDibujosDeSistema(SD, sistema, true);
                        ESistema.ActualizarSistema(SD, sistema);
                        SD.GuardarDB();
                    }
                }
            }
        }

        /// <summary>
        /// Edits only the options of the owning system through a separate options dialog.
        /// </summary>
        [CommandMethod("HTPSP_SISTEMA_CONFIGURAR")]
        public void ConfigurarSistema()
        {
            ObjectId id = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null != id)
            {
                RepositorioSistema repo = new RepositorioSistema(SD.DB);
                var sistema = repo.ObtenerPorHandle(id.Handle.Value.ToString());
                if (sistema != null)
                {
                    VelviLia.Formularios.FormularioParaLaConfiguracionDeOpciones form = new FormularioParaLaConfiguracionDeOpciones(sistema);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Only Opciones is copied back from the form. The system data is updated
                        // first, then the drawings are refreshed with false, then the result is
                        // saved.
                        sistema.Opciones = form.Opciones;
                        ESistema.ActualizarSistema(SD, sistema);
                        ESistema.ActualizarDibujosDeSistema(SD, sistema, false);
                        SD.GuardarDB();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the owning system as soon as it is found, with no confirmation prompt, and saves
        /// the database right after.
        /// </summary>
        [CommandMethod("HTPSP_SISTEMA_ELIMINAR")]
        public void EliminarSistema()
        {
            ObjectId id = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null != id)
            {
                RepositorioSistema repo = new RepositorioSistema(SD.DB);
                var sistema = repo.ObtenerPorHandle(id.Handle.Value.ToString());
                if (sistema != null)
                {
                    ESistema.EliminarSistema(SD, sistema);
                    SD.GuardarDB();
                }
            }
        }

        /// <summary>
        /// Writes the owning system to a file chosen by the user. Nothing in the database changes,
        /// so there is no save call.
        /// </summary>
        [CommandMethod("HTPSP_SISTEMA_EXPORTAR")]
        public void ExportarSistema()
        {
            ObjectId id = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null != id)
            {
                RepositorioSistema repo = new RepositorioSistema(SD.DB);
                var sistema = repo.ObtenerPorHandle(id.Handle.Value.ToString());
                if (sistema != null)
                {
                    string archivo = "";
                    SaveFileDialog sfd = new SaveFileDialog();
                    // The filter limits the dialog to .inp files, the EPANET network input format.
                    sfd.Filter = "Red EPANET|*.inp";
                    // Cancelling the save dialog leaves the command without writing anything.
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        archivo = sfd.FileName;
                        ESistema.GenerarINP(sistema, archivo);
                    }
                }
            }
        }

        [CommandMethod("HTPSP_SISTEMA_IMPORTAR")]
        public void ImportarSistema()
        {

        }

        [CommandMethod("HTPSP_CONEXION")]
        public void Conexion()
        {
        }

        /// <summary>
        /// Permite insertar el componente de conexión
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_INSERTAR")]
        public void ConexionInsertar()
        {
            ObjectId id = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null != id)
            {
                // This lookup goes through SD.RepositorioSistema rather than a new
                // RepositorioSistema, but uses the same handle-string key.
                var sistema = SD.RepositorioSistema.ObtenerPorHandle(id.Handle.Value.ToString());
                if (sistema == null)
                    Interaction.WriteLine("Elemento invalido");
                else
                {
                    // The connection is placed at a freely picked point. Only the system is taken
                    // from the earlier entity pick.
                    Point3d position = Interaction.GetPoint("Indica la posición de la Conexión...");
                    if (Algorithms.IsNull(position))
                        Interaction.WriteLine("No se seleccionó un punto valido");
                    else
                        SistemaComandos.InsertarConexion(SD, position, sistema);
                }
            }
        }

        /// <summary>
        /// Opens the connection dialog for a picked connection node and redraws it with the
        /// changes.
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_CONFIGURAR")]
        public void ConexionConfigurar()
        {
            ObjectId id = Interaction.GetEntity("Seleccione una conexión...");
            if (ObjectId.Null == id)
                return;
            // An entity that is not a connection skips the dialog entirely.
            var conexion = SD.RepositorioConexion.ObtenerPorHandle(id.Handle.Value.ToString());
            if (conexion != null) //Se encontró la conexión
            {
                // The owning system is found by the connection's IdPadre, not by handle.
                var sistema = SD.RepositorioSistema.EncontrarPorId(conexion.IdPadre);
                if (sistema == null)
                {
                    Interaction.WriteLine("Error al recuperar la red");
                    return;
                }

                FormularioParaLaConfiguracionDeConexion form = new FormularioParaLaConfiguracionDeConexion(conexion, sistema, SD);
                // La instranciacion necesita como parametros la ClaseConexion a configurar
                // y la lista de opciones de escoger en el formulario

                if (form.ShowDialog() == DialogResult.OK)
                {
                    EConexion.ActualizarConexion(SD, conexion); //Se aplican los cambios que se asignaron nuevamente en la ventana formulario
                    // The drawing is refreshed after the data update, with the flag set to false.
                    EConexion.ActualizarDibujoConexion(SD, conexion, sistema, false);
                }
            }
            // The save also runs when the pick was not a connection or the dialog was cancelled.
            // The only case that skips it is the early return for a missing system.
            SD.GuardarDB();
        }

        [CommandMethod("HTPSP_CONEXION_RASANTE_INDICAR")]
        public void ConexionIndicarRasante()
        {
            // Zero is offered as the default depth. The value entered here applies to every
            // element picked in the loop below.
            double rasante = Interaction.GetValue("Ingrese la Profundidad de Tubería...\n", 0);
            if (double.IsNaN(rasante)) //Verifica que la rasante si sea un número
            {
                Interaction.WriteLine("\nOperación cancelada\n");
            }
            else //si es un número 
            {
                string mensaje = "Seleccione un elemento...\n";
                bool siguiente = true;
                // The flag is never cleared, so the loop only ends through a return: a cancelled
                // pick or a parent system that cannot be found.
                while (siguiente) //con estos métodos se inicia la selección de conexiones
                {
                    ObjectId cObject = Interaction.GetEntity(mensaje); //Elemento de conexion seleccionado
                    // Only the first prompt differs; every later pick uses this message.
                    mensaje = "Seleccione otro Elemento...\n";
                    if (ObjectId.Null == cObject)
                        return;
                    // The same handle is tried against the connection, reservoir and tank
                    // repositories in turn. Each match asks for its own elevation.
                    var conexion = SD.RepositorioConexion.ObtenerPorHandle(cObject.Handle.Value.ToString());
                    if (conexion != null)
                    {
                        var sistema = SD.RepositorioSistema.EncontrarPorId(conexion.IdPadre);
                        if (sistema == null)
                        {
                            Interaction.WriteLine("Error al recuperar la red");
                            return;
                        }
                        // A cancelled elevation skips only this element; the loop goes on to the
                        // next pick.
                        double elevacion = Interaction.GetValue("Ingrese la elevación...\n");
                        if (!double.IsNaN(elevacion))
                        {
                            // The elevation is combined with the shared depth entered at the start
                            // of the command.
                            EConexion.AsignarElevacion(SD, elevacion, rasante, conexion, sistema);
                        }
                    }
                    //-----Embalse superficial
                    var embalse = SD.RepositorioEmbalse.ObtenerPorHandle(cObject.Handle.Value.ToString());
                    if (embalse != null)
                    {
                        var sistema = SD.RepositorioSistema.EncontrarPorId(embalse.IdPadre);
                        if (sistema == null)
                        {
                            Interaction.WriteLine("Error al recuperar la red");
                            return;
                        }
                        double elevacion = Interaction.GetValue("Ingrese la elevación...\n");
                        if (!double.IsNaN(elevacion))
                        {
                            // Reservoirs go through the same elevation-and-depth assignment, but
                            // via EEmbalse.
                            EEmbalse.AsignarElevacion(SD, elevacion, rasante, embalse, sistema);
                        }
                    }
                    //-----Deposito bajo suelo
                    var deposito = SD.RepositorioDeposito.ObtenerPorHandle(cObject.Handle.Value.ToString());
                    if (deposito != null)
                    {
                        var sistema = SD.RepositorioSistema.EncontrarPorId(deposito.IdPadre);
                        if (sistema == null)
                        {
                            Interaction.WriteLine("Error al recuperar la red");
                            return;
                        }
                        double elevacion = Interaction.GetValue("Ingrese la elevación...\n");
                        if (!double.IsNaN(elevacion))
                        {
                            // Tanks get the same treatment through EDeposito.
                            EDeposito.AsignarElevacion(SD, elevacion, rasante, deposito, sistema);
                        }
                    }
                    // Saving after every pick keeps earlier elevations even if a later pick ends
                    // the command with an error.
                    SD.GuardarDB();
                }
            }
        }

        /// <summary>
        /// Computes grade levels for a whole system from a picked triangulation, then applies one
        /// pipe depth to all its elements.
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_RASANTE_CALCULAR")]
        public void ConexionCalcularRasante()
        {
            ObjectId id = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null != id)
            {
                var sistema = SD.RepositorioSistema.ObtenerPorHandle(id.Handle.Value.ToString());
                if (sistema == null)
                {
                    Interaction.WriteLine("Elemento invalido");
                }
                else
                {
                    // The selection is filtered to 3DFACE entities. A cancelled selection is
                    // checked for null and ends the command quietly.
                    ObjectId[] triangulos = Interaction.GetSelection("Selecciona la triangulación", "3DFACE");
                    if (triangulos != null)
                    {
                        // Zero is offered as the default depth; cancelling with NaN aborts before
                        // any element is touched.
                        double profundidad = Interaction.GetValue("Ingrese la profundidad de la Tuberia", 0);
                        if (double.IsNaN(profundidad))
                        {
                            Interaction.WriteLine("Operación cancelada");
                            return;
                        }
                        // All the system's connection-type elements are collected first and passed
                        // together, with the triangles as a list.
                        var elementos = ESistema.ElementosCTotales(sistema);
                        EConexion.CalcularRasantes(SD, elementos, triangulos.ToList(), profundidad, sistema);
                        SD.GuardarDB();
                    }
                }
            }
        }

        /// <summary>
        /// Permite editar el número de identificación de una conexión, embalse superficial o deposito de seccionamiento. 
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_NUMERACION_EDITAR")]
        public void ConexionEditarNumeracion()
        {
            // Edición de la numeración para un ElementoC
            string msg = "Seleccione una Conexión/Embalse/Deposito...\n";
            // The flag is never cleared; the loop ends only through a return on a cancelled pick,
            // a cancelled name or a missing system.
            bool siguente = true;
            while (siguente)
            {
                ObjectId id = Interaction.GetEntity(msg);
                msg = "Seleccione otra Conexión/Embalse/Deposito...\n";
                if (ObjectId.Null == id)
                    return;
                // repetido will hold an element of the same system that already carries the new
                // name. actual keeps the picked element's old name so the two can swap.
                ElementoC repetido = null;
                string actual = "_N/A";
                var conexion = SD.RepositorioConexion.ObtenerPorHandle(id.Handle.Value.ToString());
                if (conexion != null)
                {
                    var sistema = SD.RepositorioSistema.EncontrarPorId(conexion.IdPadre);
                    if (sistema == null)
                    {
                        Interaction.WriteLine("Error al recuperar la red");
                        return;
                    }
                    actual = conexion.Nombre;
                    string numeracion = Interaction.GetString("Ingrese el nuevo identificador [" + conexion.Nombre + "]... \n");
                    // The duplicate is searched for before the rename, so it finds the element
                    // that held the name until now.
                    repetido = ESistema.BuscarElementoC(sistema, numeracion);
                    // A null name means the prompt was cancelled, and the whole command ends
                    // without saving this pick.
                    if (numeracion != null)
                    {
                        EConexion.EditarNumeracion(SD, numeracion, conexion, sistema);
                    }
                    else
                        return;
                }

                var embalse = SD.RepositorioEmbalse.ObtenerPorHandle(id.Handle.Value.ToString());
                if (embalse != null)
                {
                    var sistema = SD.RepositorioSistema.EncontrarPorId(embalse.IdPadre);
                    if (sistema == null)
                    {
                        Interaction.WriteLine("Error al recuperar la red");
                        return;
                    }
                    actual = embalse.Nombre;
                    string numeracion = Interaction.GetString("Ingrese el nuevo identificador [" + embalse.Nombre + "]... \n");
                    repetido = ESistema.BuscarElementoC(sistema, numeracion);
                    if (numeracion != null)
                    {
                        EEmbalse.EditarNumeracion(SD, numeracion, embalse, sistema);
                    }
                    else
                        return;
                }
                var deposito = SD.RepositorioDeposito.ObtenerPorHandle(id.Handle.Value.ToString());
                if (deposito != null)
                {
                    var sistema = SD.RepositorioSistema.EncontrarPorId(deposito.IdPadre);
                    if (sistema == null)
                    {
                        Interaction.WriteLine("Error al recuperar la red");
                        return;
                    }
                    string numeracion = Interaction.GetString("Ingrese el nuevo identificador [" + deposito.Nombre + "]... \n");
                    repetido = ESistema.BuscarElementoC(sistema, numeracion);
                    // For tanks the old name is read after the duplicate search; the swap result
                    // is the same as for the other two types.
                    actual = deposito.Nombre;
                    if (numeracion != null)
                    {
                        EDeposito.EditarNumeracion(SD, numeracion, deposito, sistema);
                    }
                    else
                        return;
                }

                // This branch completes a swap. Renaming N5 to N7 while another node is N7 gives
                // the picked element N7 and the former N7 gets N5. Entering the element's current
                // name finds the element itself and gives it back the same name.
                if (repetido != null)
                {
                    // The duplicate is looked up by id in each repository in turn, and only the
                    // matching type is renamed.
                    conexion = SD.RepositorioConexion.EncontrarPorId(repetido.Id);
                    if (conexion != null)
                    {
                        var sistema = SD.RepositorioSistema.EncontrarPorId(conexion.IdPadre);
                        if (sistema == null)
                        {
                            Interaction.WriteLine("Error al recuperar la red");
                            return;
                        }
                        EConexion.EditarNumeracion(SD, actual, conexion, sistema);
                        SD.GuardarDB();
                    }

                    embalse = SD.RepositorioEmbalse.EncontrarPorId(repetido.Id);
                    if (embalse != null)
                    {
                        var sistema = SD.RepositorioSistema.EncontrarPorId(embalse.IdPadre);
                        if (sistema == null)
                        {
                            Interaction.WriteLine("Error al recuperar la red");
                            return;
                        }
                        EEmbalse.EditarNumeracion(SD, actual, embalse, sistema);
                        SD.GuardarDB();
                    }

                    deposito = SD.RepositorioDeposito.EncontrarPorId(repetido.Id);
                    if (deposito != null)
                    {
                        var sistema = SD.RepositorioSistema.EncontrarPorId(deposito.IdPadre);
                        if (sistema == null)
                        {
                            Interaction.WriteLine("Error al recuperar la red");
                            return;
                        }
                        EDeposito.EditarNumeracion(SD, actual, deposito, sistema);
                        SD.GuardarDB();
                    }
                }
                // Each iteration saves, so renames from earlier picks persist when a later pick
                // ends the command.
                SD.GuardarDB();
            }
        }

        [CommandMethod("HTPSP_CONEXION_NUMERACION_INICIALIZAR")]
        public void ConexionNumerar()
        {
            // No default value is offered; cancelling or entering text yields NaN.
            double numerar = Interaction.GetValue("Ingrese el nuevo identificador numérico... ");
            int num = -1;
            if (double.IsNaN(numerar))
            {
                Interaction.WriteLine("Para utilizar esta funcion debe de indicar un valor numerico válido.");
            }
            else
            {
                // Convert.ToInt32 rounds to the nearest integer and breaks ties toward the even
                // one, so 12.5 gives 12 and 13.5 gives 14. Values outside the int range throw
                // OverflowException.
                num = System.Convert.ToInt32(numerar);
                ObjectId id = Interaction.GetEntity("Seleccione una Conexión/Embalse/Deposito Para iniciar la numeriación...");
                if (ObjectId.Null == id)
                    return;
                // The picked element must also resolve through the system repository by its own
                // handle. Otherwise an error is printed and nothing is numbered.
                var sistema = SD.RepositorioSistema.ObtenerPorHandle(id.Handle.Value.ToString());
                if (sistema == null)
                {
                    Interaction.WriteLine("Error al recuperar la red");
                    return;
                }
                ElementoC repetido = null;
                string actual = "_N/A";
                var conexion = SD.RepositorioConexion.ObtenerPorHandle(id.Handle.Value.ToString());
                if (conexion != null)
                {
                    actual = conexion.Nombre;
                    num = System.Convert.ToInt32(numerar);
                    // Numbering starts from the picked element with the given number. The same
                    // handle is tried as a connection, reservoir and tank in turn.
                    EConexion.NumerarNodos(SD, sistema, conexion, num);
                }
                var embalse = SD.RepositorioEmbalse.ObtenerPorHandle(id.Handle.Value.ToString());
                if (embalse != null)
                {
                    actual = embalse.Nombre;
                    num = System.Convert.ToInt32(numerar);
                    EConexion.NumerarNodos(SD, sistema, embalse, num);
                }
                var deposito = SD.RepositorioDeposito.ObtenerPorHandle(id.Handle.Value.ToString());
                if (deposito != null)
                {
                    actual = deposito.Nombre;
                    num = System.Convert.ToInt32(numerar);
                    EConexion.NumerarNodos(SD, sistema, deposito, num);
                }
            }
        }

        /// <summary>
        /// Sets the emitter coefficient of a single picked connection node.
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_COEFICIENTE_EMISOR")]
        public void ConexionCoeficienteEmisor()
        {
            ObjectId id = Interaction.GetEntity("Seleccione un Nodo...");
            if (ObjectId.Null == id)
                return;
            var conexion = SD.RepositorioConexion.ObtenerPorHandle(id.Handle.Value.ToString());
            if (conexion != null)
            {
                var sistema = SD.RepositorioSistema.EncontrarPorId(conexion.IdPadre);
                if (sistema == null)
                {
                    Interaction.WriteLine("Error al recuperar la red");
                    return;
                }
                // No default value is offered; a cancelled prompt returns NaN and skips the
                // assignment.
                double coeficienteEmisor = Interaction.GetValue("Ingrese el coeficiente del emisor...");
                if (!double.IsNaN(coeficienteEmisor))
                {
                    EConexion.AsignarCoeficienteEmisor(SD, coeficienteEmisor, conexion, sistema);
                }
            }
            // The save runs after any non-cancelled pick, including picks that were not
            // connections. The only case that skips it is a missing parent system.
            SD.GuardarDB();
        }
    }
}
