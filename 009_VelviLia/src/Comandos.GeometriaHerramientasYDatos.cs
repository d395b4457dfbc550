/*
 * Adds editing, tool and data commands for a network of pipes, pumps, valves, connections,
 * reservoirs and tanks drawn in AutoCAD. Each command starts from a picked entity and uses its
 * handle, as decimal text, as the key into the repositories: first the system that owns the
 * element, then the element itself. The geometry commands change the network in two ways. One
 * splits a pipe, pump or valve into two pipes joined by a new node. The other moves a node and
 * redraws the pipes that touch it. Both then update the system record and call GuardarDB. The
 * remaining commands open forms, start another command or insert a detail drawing file.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;

using Dreambuild.AutoCAD;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.Runtime;

using Exception = System.Exception;


using RalmeRio;
using RalmeRio.Implementaciones.SistemasPresurizados;
using MileLio;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using ZennoZa.Elementos;

using VelviLia.Formularios;

using NetTopologySuite.Geometries;


namespace VelviLia
{
    public partial class Comandos
    {
        #region GeometriaConexion

        /// <summary>
        /// Splits a picked pipe, pump or valve at the picked point into two new pipes joined by a
        /// new connection node. The pipe, pump and valve lookups run one after another, each with
        /// the same handle. Each one is checked on its own, so a handle found by more than one
        /// repository goes through every matching branch. GuardarDB runs at the end whether or not
        /// a branch ran, unless an earlier return leaves first.
        /// </summary>
        [CommandMethod("HTPSP_GEOMETRIA_CONEXION_INSERTAR_INTERIOR", CommandFlags.Modal)]
        public void GeometriaInsertarConexionInterior()
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var dataBaseUis = doc.Database;
            var editor = doc.Editor;


            // Picks on locked layers are allowed, so elements on locked layers can still be split;
            // any prompt status other than OK ends the command before anything changes.
            var optionsui = new PromptEntityOptions("\nSeleccine el punto sobre Tuberia/Valvula/Bomba");
            optionsui.AllowObjectOnLockedLayer = true;
            optionsui.AllowNone = false;
            var resultui = editor.GetEntity(optionsui);

            if (resultui.Status != PromptStatus.OK) return;

            // The handle value is appended to an empty string, which gives the same decimal text
            // key that the other commands get from Handle.Value.ToString().
            var id = string.Empty;

            id += resultui.ObjectId.Handle.Value;
            var puntio = resultui.PickedPoint;
            if (double.NaN == resultui.PickedPoint.X || double.NaN == resultui.PickedPoint.Y ||
                double.NaN == resultui.PickedPoint.Z)
            {
                Interaction.WriteLine("Error con el formato del punto seleccionado");
                return;
            }

            var punto = Tuple.Create(resultui.PickedPoint.X, resultui.PickedPoint.Y, resultui.PickedPoint.Z);
            // The system is found by the handle of the picked element, not by its own; without a
            // system no branch can run, so the command stops with a message.
            var sistema = SD.RepositorioSistema.ObtenerPorHandle(id);
            if (sistema == null)
            {
                Interaction.WriteLine($"Error al recuperar el Sistema [{id}]");
                return;
            }

            var tuberia = SD.RepositorioTuberia.ObtenerPorHandle(id);
            if (tuberia != null)
            {
                // Both end nodes are looked up inside the system by the names stored on the pipe;
                // both must exist, because their circle centres give the outer endpoints of the
                // two new pipes.
                var inicial = EElemento.BuscarElementoC(sistema, tuberia.Inicial);
                var final = EElemento.BuscarElementoC(sistema, tuberia.Final);
                if (final == null || inicial == null)
                {
                    Interaction.WriteLine(
                        $"Ocurrio un error al recuperar los nodos de la Tuberia [{tuberia.Nombre}]");
                    return;
                }

                // The endpoints come from the node circle centres, not from the old drawn
                // geometry, so each new pipe is a single straight segment with exactly two points.
                var i = new Point3d(inicial.Circulo.Centro.Item1, inicial.Circulo.Centro.Item2,
                    inicial.Circulo.Centro.Item3);
                var f = new Point3d(final.Circulo.Centro.Item1, final.Circulo.Centro.Item2,
                    final.Circulo.Centro.Item3);
                // The first list runs from the start node to the picked point and the second from
                // the picked point to the end node, matching the node order passed to CrearTuberia
                // below.
                var geometriaTuberia = new List<Point3d>() {i, resultui.PickedPoint};
                var geometriaNueva = new List<Point3d>() {resultui.PickedPoint, f};

                var ei = new CoordinateZ(i.X, i.Y, i.Z);
                var ef = new CoordinateZ(f.X, f.Y, f.Z);
                var l = new LineString(new[] {ei, ef});
                var longitudT = l.Length;
                var longitudNT = i.DistanceTo(resultui.PickedPoint);
                // The slope is the change per unit of straight length between the node centres;
                // with both ends at the same elevation it is zero, and the new node simply copies
                // the start elevation.
                var inclinación = (inicial.ElevacionDeLaTuberia - final.ElevacionDeLaTuberia) / longitudT;
                // Interpolates along the straight run between the two end-node centres: slope =
                // (elevation at start − elevation at end) / full length, applied over the distance
                // from the start to the picked point. Example: start 10, end 6, length 100, picked
                // 25 from the start gives slope 0.04 and 25 × 0.04 = 1; the result is then 10 − 1
                // = 9.
                var e = inicial.ElevacionDeLaTuberia - (longitudNT * inclinación);

                // Same interpolation as the elevation above, reusing the slope variable for
                // Altura; the slope term is again subtracted from the start value.
                inclinación = (inicial.Altura - final.Altura) / longitudT;
                var altura = inicial.Altura - (longitudNT * inclinación);

                // The new node gets the interpolated elevation and height right after creation,
                // before it is saved and drawn, so every later step sees those values.
                var nodointerior = EConexion.CrearConexion(resultui.PickedPoint, sistema);
                nodointerior.ElevacionDeLaTuberia = e;
                nodointerior.Altura = altura;

                // The old pipe's name stays in the T id list while the two new pipes are named,
                // and leaves it when SuprimirElementoT removes the pipe.
                var tnueva = ETuberia.CrearTuberia(inicial, nodointerior, geometriaTuberia, sistema);
                sistema.IdsElementosT.Add(tnueva.Nombre);
                var tnueva2 = ETuberia.CrearTuberia(nodointerior, final, geometriaNueva, sistema);
                sistema.IdsElementosT.Add(tnueva2.Nombre);
                sistema.IdsElementosC.Add(nodointerior.Nombre);
                sistema.IdsElementosC.Add(nodointerior.Nombre);
                // The old pipe is removed only after both replacement pipes have been created from
                // its end nodes and registered by name.
                ESistema.SuprimirElementoT(SD, sistema, tuberia);


                // The new elements go through a fixed order: saved, then drawn, then added to the
                // system's collections, then updated. The system record is updated last so that it
                // stores the added pipes and node.
                EConexion.GuardarConexion(SD, nodointerior);
                ETuberia.GuardarTuberia(SD, tnueva);
                ETuberia.GuardarTuberia(SD, tnueva2);

                EConexion.DibujarConexion(SD, nodointerior, sistema);
                ETuberia.DibujarTuberia(SD, tnueva, sistema);
                ETuberia.DibujarTuberia(SD, tnueva2, sistema);

                sistema.Tuberias.Add(tnueva);
                sistema.Tuberias.Add(tnueva2);
                sistema.Conexiones.Add(nodointerior);
                EConexion.ActualizarConexion(SD, nodointerior);
                ETuberia.ActualizarTuberia(SD, tnueva);
                ETuberia.ActualizarTuberia(SD, tnueva2);
                SD.RepositorioSistema.Actualizar(sistema);
            }

            // The pump branch repeats the split, and the pump is replaced by two plain pipes built
            // by CrearTuberia, not by another pump.
            var bomba = SD.RepositorioBomba.ObtenerPorHandle(id);
            if (bomba != null)
            {
                var inicial = EElemento.BuscarElementoC(sistema, bomba.Inicial);
                var final = EElemento.BuscarElementoC(sistema, bomba.Final);
                if (final == null || inicial == null)
                {
                    Interaction.WriteLine(
                        $"Ocurrio un error al recuperar los nodos de la Bomba [{bomba.Nombre}]");
                    return;
                }

                var i = new Point3d(inicial.Circulo.Centro.Item1, inicial.Circulo.Centro.Item2,
                    inicial.Circulo.Centro.Item3);
                var f = new Point3d(final.Circulo.Centro.Item1, final.Circulo.Centro.Item2,
                    final.Circulo.Centro.Item3);
                var geometriaTuberia = new List<Point3d>() {i, resultui.PickedPoint};
                var geometriaNueva = new List<Point3d>() {resultui.PickedPoint, f};

                var ei = new CoordinateZ(i.X, i.Y, i.Z);
                var ef = new CoordinateZ(f.X, f.Y, f.Z);
                var l = new LineString(new[] {ei, ef});
                var longitudT = l.Length;
                var longitudNT = i.DistanceTo(resultui.PickedPoint);
                var inclinación = (inicial.ElevacionDeLaTuberia - final.ElevacionDeLaTuberia) / longitudT;
                var e = inicial.ElevacionDeLaTuberia - (longitudNT * inclinación);

                inclinación = (inicial.Altura - final.Altura) / longitudT;
                var altura = inicial.Altura - (longitudNT * inclinación);

                var nodointerior = EConexion.CrearConexion(resultui.PickedPoint, sistema);
                nodointerior.ElevacionDeLaTuberia = e;
                nodointerior.Altura = altura;

                // Unlike the pipe branch, this branch takes the pump's name out of the T id list
                // before the new pipe names are added.
                sistema.IdsElementosT.Remove(bomba.Nombre);
                var tnueva = ETuberia.CrearTuberia(inicial, nodointerior, geometriaTuberia, sistema);
                sistema.IdsElementosT.Add(tnueva.Nombre);
                var tnueva2 = ETuberia.CrearTuberia(nodointerior, final, geometriaNueva, sistema);
                sistema.IdsElementosT.Add(tnueva2.Nombre);
                sistema.IdsElementosC.Add(nodointerior.Nombre);
                sistema.IdsElementosC.Add(nodointerior.Nombre);
                ESistema.SuprimirElementoT(SD, sistema, bomba);


                EConexion.GuardarConexion(SD, nodointerior);
                ETuberia.GuardarTuberia(SD, tnueva);
                ETuberia.GuardarTuberia(SD, tnueva2);

                EConexion.DibujarConexion(SD, nodointerior, sistema);
                ETuberia.DibujarTuberia(SD, tnueva, sistema);
                ETuberia.DibujarTuberia(SD, tnueva2, sistema);

                sistema.Tuberias.Add(tnueva);
                sistema.Tuberias.Add(tnueva2);
                sistema.Conexiones.Add(nodointerior);
                EConexion.ActualizarConexion(SD, nodointerior);
                ETuberia.ActualizarTuberia(SD, tnueva);
                ETuberia.ActualizarTuberia(SD, tnueva2);
                SD.RepositorioSistema.Actualizar(sistema);
            }

            // The valve branch follows the same steps as the pump branch, including removing the
            // valve's name from the T id list before the two new pipes are created.
            var valvula = SD.RepositorioValvula.ObtenerPorHandle(id);
            if (valvula != null)
            {
                var inicial = EElemento.BuscarElementoC(sistema, valvula.Inicial);
                var final = EElemento.BuscarElementoC(sistema, valvula.Final);
                if (final == null || inicial == null)
                {
                    Interaction.WriteLine(
                        $"Ocurrio un error al recuperar los nodos de la Válvula [{valvula.Nombre}]");
                    return;
                }

                var i = new Point3d(inicial.Circulo.Centro.Item1, inicial.Circulo.Centro.Item2,
                    inicial.Circulo.Centro.Item3);
                var f = new Point3d(final.Circulo.Centro.Item1, final.Circulo.Centro.Item2,
                    final.Circulo.Centro.Item3);
                var geometriaTuberia = new List<Point3d>() {i, resultui.PickedPoint};
                var geometriaNueva = new List<Point3d>() {resultui.PickedPoint, f};

                var ei = new CoordinateZ(i.X, i.Y, i.Z);
                var ef = new CoordinateZ(f.X, f.Y, f.Z);
                var l = new LineString(new[] {ei, ef});
                var longitudT = l.Length;
                var longitudNT = i.DistanceTo(resultui.PickedPoint);
                var inclinación = (inicial.ElevacionDeLaTuberia - final.ElevacionDeLaTuberia) / longitudT;
                var e = inicial.ElevacionDeLaTuberia - (longitudNT * inclinación);

                inclinación = (inicial.Altura - final.Altura) / longitudT;
                var altura = inicial.Altura - (longitudNT * inclinación);

                var nodointerior = EConexion.CrearConexion(resultui.PickedPoint, sistema);
                nodointerior.ElevacionDeLaTuberia = e;
                nodointerior.Altura = altura;

                sistema.IdsElementosT.Remove(valvula.Nombre);
                var tnueva = ETuberia.CrearTuberia(inicial, nodointerior, geometriaTuberia, sistema);
                sistema.IdsElementosT.Add(tnueva.Nombre);
                var tnueva2 = ETuberia.CrearTuberia(nodointerior, final, geometriaNueva, sistema);
                sistema.IdsElementosT.Add(tnueva2.Nombre);
                sistema.IdsElementosC.Add(nodointerior.Nombre);
                sistema.IdsElementosC.Add(nodointerior.Nombre);
                ESistema.SuprimirElementoT(SD, sistema, valvula);


                EConexion.GuardarConexion(SD, nodointerior);
                ETuberia.GuardarTuberia(SD, tnueva);
                ETuberia.GuardarTuberia(SD, tnueva2);

                EConexion.DibujarConexion(SD, nodointerior, sistema);
                ETuberia.DibujarTuberia(SD, tnueva, sistema);
                ETuberia.DibujarTuberia(SD, tnueva2, sistema);

                sistema.Tuberias.Add(tnueva);
                sistema.Tuberias.Add(tnueva2);
                sistema.Conexiones.Add(nodointerior);
                EConexion.ActualizarConexion(SD, nodointerior);
                ETuberia.ActualizarTuberia(SD, tnueva);
                ETuberia.ActualizarTuberia(SD, tnueva2);
                SD.RepositorioSistema.Actualizar(sistema);
            }

            // The message appears only when none of the three lookups matched; the database is
            // still saved after it.
            if (tuberia == null && bomba == null && valvula == null)
            {
                Interaction.WriteLine("Objeto invalido");
            }
            SD.GuardarDB();
        }

        /// <summary>
        /// Moves a connection, reservoir or tank to a new point and redraws the pipes attached to
        /// it. The string numero holds the last stage reached. Any exception is caught and passed
        /// with it to EElemento.VerError, so a failure report shows how far the command got. The
        /// three node kinds are checked one after another with the same handle, and each matching
        /// branch asks for its own new point.
        /// </summary>
        [CommandMethod("HTPSP_GEOMETRIA_CONEXION_MOVER", CommandFlags.Modal)]
        public void GeometriaConexionMover()
        {
            // Stage marker, reassigned before each step; the reservoir branch uses the text "13*"
            // rather than a plain number.
            var numero = "0";
            try
            {
                numero = "1";
                var idui = Interaction.GetEntity("Seleccione un elemento...");
                if (ObjectId.Null == idui) return;

                numero = "2";
                // The system is found by the picked element's handle in the same decimal text form
                // as the element lookups that follow.
                var sistema = SD.RepositorioSistema.ObtenerPorHandle(idui.Handle.Value.ToString());
                if (sistema == null)
                {
                    numero = "3";
                    Interaction.WriteLine("Error al recuperar la red");
                    return;
                }

                numero = "4";
                var conexion = SD.RepositorioConexion.ObtenerPorHandle(idui.Handle.Value.ToString());
                if (conexion != null)
                {
                    numero = "5";
                    var puntoNuevo = Interaction.GetPoint("Seleccione el nuevo punto");
                    // A point for which Algorithms.IsNull holds ends the command at once, which
                    // also skips the closing GuardarDB.
                    if (Algorithms.IsNull(puntoNuevo))
                    {
                        Interaction.WriteLine("Punto Invalido");
                        return;
                    }
                    numero = "6";
                    // Adjacent edges are collected before the node is replaced, so the list is
                    // built from the node as it stood at its old position.
                    var aristasAdyacentes = ESistema.ElementosTAdyacentes(SD, conexion);
                    numero = "7";
                    ESistema.RemplazarNodoGrafico(SD, sistema, conexion, puntoNuevo);
                    numero = "8";
                    // The system is reread by Id after the node replacement, so the edge loop and
                    // the final Actualizar work on the stored copy rather than the one read before
                    // the move.
                    sistema = SD.RepositorioSistema.EncontrarPorId(sistema.Id);
                    numero = "9";
                    // Every edge gathered earlier goes through RemplazarAristaGrafica with the
                    // reread system, one at a time.
                    foreach (var arista in aristasAdyacentes)
                    {
                        numero = "10";
                        ESistema.RemplazarAristaGrafica(SD, sistema, arista);
                    }

                    numero = "11";
                    SD.RepositorioSistema.Actualizar(sistema);
                }

                // The reservoir lookup runs even when a connection was already moved, because the
                // branches are not exclusive; its steps match the connection branch with their own
                // stage numbers.
                var embalse = SD.RepositorioEmbalse.ObtenerPorHandle(idui.Handle.Value.ToString());
                if (embalse != null)
                {
                    numero = "12";
                    var puntoNuevo = Interaction.GetPoint("Seleccione el nuevo punto");
                    if (Algorithms.IsNull(puntoNuevo))
                    {
                        Interaction.WriteLine("Punto Invalido");
                        return;
                    }
                    numero = "13*";
                    var aristasAdyacentes = ESistema.ElementosTAdyacentes(SD, embalse);
                    numero = "14";
                    ESistema.RemplazarNodoGrafico(SD, sistema, embalse, puntoNuevo);
                    numero = "15";
                    sistema = SD.RepositorioSistema.EncontrarPorId(sistema.Id);
                    numero = "16";
                    foreach (var arista in aristasAdyacentes)
                    {
                        numero = "17";
                        ESistema.RemplazarAristaGrafica(SD, sistema, arista);
                    }

                    numero = "18";
                    SD.RepositorioSistema.Actualizar(sistema);
                }

                // The tank branch repeats the same sequence with stages 19 to 25.
                var deposito = SD.RepositorioDeposito.ObtenerPorHandle(idui.Handle.Value.ToString());
                if (deposito != null)
                {
                    numero = "19";
                    var puntoNuevo = Interaction.GetPoint("Seleccione el nuevo punto");
                    if (Algorithms.IsNull(puntoNuevo))
                    {
                        Interaction.WriteLine("Punto Invalido");
                        return;
                    }
                    numero = "20";
                    var aristasAdyacentes = ESistema.ElementosTAdyacentes(SD, deposito);
                    numero = "21";
                    ESistema.RemplazarNodoGrafico(SD, sistema, deposito, puntoNuevo);
                    numero = "22";
                    sistema = SD.RepositorioSistema.EncontrarPorId(sistema.Id);
                    numero = "23";
                    foreach (var arista in aristasAdyacentes)
                    {
                        numero = "24";
                        ESistema.RemplazarAristaGrafica(SD, sistema, arista);
                    }

                    numero = "25";
                    SD.RepositorioSistema.Actualizar(sistema);
                }
                // GuardarDB runs once, after all branches, and only when no early return was
                // taken.
                SD.GuardarDB();

            }
            catch (Exception Ex)
            {
                // The exception is not rethrown; only the exception and the stage marker reach
                // VerError.
                EElemento.VerError(Ex, numero);
            }
        }

        #endregion

        #region GeometriaTubería

        [CommandMethod("HTPSP_GEOMETRIA_TUBERIA_CREAR", CommandFlags.Modal)]
        public void GeometriaTuberiaCrear()
        {
        }

        [CommandMethod("HTPSP_GEOMETRIA_TUBERIA_ELIMINAR", CommandFlags.Modal)]
        public void GeometriaTuberiaEliminar()
        {
        }

        #endregion

        #region Herramientas

        [CommandMethod("HTPSP_HERRAMIENTAS_DIAGRAMASUNIFILARES", CommandFlags.Modal)]
        public void HerramientasDiagramasUnifilares()
        {
        }

        /// <summary>
        /// Runs another registered command by its name; the catch uses a bare throw, so any
        /// exception leaves with its original stack trace.
        /// </summary>
        [CommandMethod("HTPSP_HERRAMIENTAS_POBLACION", CommandFlags.Modal)]
        public void HerramientasPoblacion()
        {
            try
            {
                new Cmds().SimpleCommand("HTPDU_HERRAMIENTAS_POBLACION_DE_PROYECTO ");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Shows the detail selection form and, only when it closes with OK, inserts the drawing
        /// file named by the chosen code; any other dialog result does nothing.
        /// </summary>
        [CommandMethod("HTPSP_HERRAMIENTAS_INSERTARDETALLES", CommandFlags.Modal)]
        public void HerramientaDetalless()
        {
            FormularioParaDetallesSanitarios formulario = new FormularioParaDetallesSanitarios();
            if (formulario.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // Detail drawings are read from an GALDANEX folder under the user temp
                    // directory, named by the code chosen in the form; the file must already be
                    // there.
                    string rutaDefinitiva = Path.GetTempPath() + "GALDANEX/" + formulario.getCode() + ".dwg";
                    string nombreDetalle = formulario.getCode();
                    string segundaOpcion = "INSERT," + rutaDefinitiva;
                    // The existence check comes first, so a missing file produces a message with
                    // the full path instead of an INSERT on a path that is not there.
                    if (File.Exists(rutaDefinitiva))
                    {
                        // The command name and the path are passed as separate items of the
                        // argument array.
                        new Cmds().Comando(new object[] { "INSERT", rutaDefinitiva });
                    }
                    else
                    {
                        Interaction.WriteLine("Ocurrio un error al ubicar el archivo[" + rutaDefinitiva + "]");
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception) { }
            }
        }

        #endregion

        #region Datos

        /// <summary>
        /// Opens the pattern form for the system that owns the picked element. A RepositorioSistema
        /// is built here over SD.DB instead of using SD.RepositorioSistema, with the same handle
        /// text key as the other commands. If no system matches, the command ends without a
        /// message.
        /// </summary>
        [CommandMethod("HTPSP_DATOS_PATRON", CommandFlags.Modal)]
        public void DatosPatron()
        {
            var idUi = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null == idUi) return;

            var r = new RepositorioSistema(SD.DB);
            var sistema = r.ObtenerPorHandle(idUi.Handle.Value.ToString());

            if (sistema != null)
            {
                var f = new FormularioParaLaSeleccionDePatrones(SD, sistema);
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Same flow as the pattern command but opens the curve form; it is shown modally, so the
        /// command returns only after the form closes, and nothing is saved here.
        /// </summary>
        [CommandMethod("HTPSP_DATOS_CURVA", CommandFlags.Modal)]
        public void DatosCurva()
        {
            var idUi = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null == idUi) return;
            var r = new RepositorioSistema(SD.DB);
            var sistema = r.ObtenerPorHandle(idUi.Handle.Value.ToString());

            if (sistema != null)
            {
                var f = new FormularioParaLaSeleccionDeCurvas(SD, sistema);
                f.ShowDialog();
            }
        }

        [CommandMethod("HTPSP_DATOS_CONTROLES", CommandFlags.Modal)]
        public void DatosControles()
        {
            
        }
        #endregion
    }
}
