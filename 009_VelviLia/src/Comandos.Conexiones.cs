/*
 * AutoCAD commands that edit a network model kept in repositories behind this.SD. They locate a
 * node by its identifier, turn an Embalse or Deposito into a Conexion, delete a Conexion along
 * with its adjacent links, change a Conexion's demand, and draw a new link between two nodes.
 * Every command starts from an entity the user picks and turns its handle into a decimal string,
 * which is the key for looking up the model record. Drawing and record changes go through the E*
 * helper classes and SistemaComandos. When a node is replaced or removed, the adjacent links are
 * updated first, and only then is the Sistema record edited and saved.
 */
using Autodesk.AutoCAD.Runtime;
using RalmeRio;
using Dreambuild.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using MileLio.SPE.ElementosFisicos;
using System;
using ZennoZa;
using ZennoZa.Elementos;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using static Autodesk.AutoCAD.EditorInput.Editor;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using MileLio.BaseDatos;
using System.Windows.Forms;
using Convert = System.Convert;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using ObjectId = Autodesk.AutoCAD.DatabaseServices.ObjectId;
using LiteDB;
using System.Runtime.Remoting.Messaging;
using Autodesk.AutoCAD.ApplicationServices.Core;
using System.Windows;

namespace VelviLia
{
    public partial class Comandos
    {

        #region Conexion

        /// <summary>
        /// Zooms to a node that the user names inside the network of a picked element. A network,
        /// an identifier or a drawn entity that cannot be found ends the command, each with no
        /// change to the model.
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_LOCALIZAR")]
        public void ConexionLocalizar()
        {
            // A null id means nothing was picked, and the command then ends without any message.
            ObjectId id = Interaction.GetEntity("Seleccione un elemento del sistema...\n");
            if (ObjectId.Null != id)
            {
                // The handle's numeric value, as a decimal string, is mapped to the parent Sistema
                // id. When no id comes back, the lookup by id is skipped and pSistema stays null.
                LiteDB.ObjectId pIdPadre = this.SD.RepositorioSistema.ObtenerId(id.Handle.Value.ToString());
                Sistema pSistema = pIdPadre == null ? null : this.SD.RepositorioSistema.EncontrarPorId(pIdPadre);
                if (pSistema == null)
                {
                    Interaction.WriteLine("Elemento invalido");
                    return;
                }
                else
                {
                    // A null string means the input was cancelled, and the command then ends
                    // quietly.
                    var primaryKey = Interaction.GetString("Indique el identificador de Nodo a buscar...\n");
                    if (primaryKey != null)
                    {
                        // The identifier is searched only among the ElementoC of this one Sistema,
                        // so a node that belongs to another network is reported as not found.
                        ElementoC pConexion = ESistema.BuscarElementoC(pSistema, primaryKey);
                        if (pConexion == null)
                        {
                            Interaction.WriteLine("Nodo no encontrado");
                            return;
                        }
                        if (pConexion != null)
                        {
                            // The stored handle of the node's circle is mapped back to a drawing
                            // ObjectId. The zoom runs only if that entity still exists in the
                            // drawing.
                            ObjectId pHandle = ZennoZa.Elementos.EElemento.getObjectIdACAD(pConexion.Circulo.Handle);
                            if (pHandle != ObjectId.Null)
                                Interaction.ZoomObjects(new ObjectId[] { pHandle }.ToList());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a picked Embalse or Deposito with a new Conexion at the same centre and under
        /// the same name. Every adjacent link is re-pointed to the new node, and then the old
        /// node's drawing and record are removed.
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_CONVERTIR")]
        public void ConexionConvertir()
        {
            ObjectId id = Interaction.GetEntity("Seleccione un Embalse/Deposito...");
            if (ObjectId.Null == id) return;

            // Here the Sistema is looked up directly by the entity's handle, not through a parent
            // id as in ConexionLocalizar.
            Sistema pSistema = this.SD.RepositorioSistema.ObtenerPorHandle(id.Handle.Value.ToString());
            if (pSistema == null)
            {
                Interaction.WriteLine("Error al recuperar la red");
                return;
            }

            {
                // This block and the Deposito block below both run in turn. If the handle matches
                // no Embalse, nothing happens here and only the Deposito lookup can act.
                Embalse pEmbalse = this.SD.RepositorioEmbalse.ObtenerPorHandle(id.Handle.Value.ToString());
                if (pEmbalse != null)
                {
                    // The new node takes the Embalse's name in three places (Nombre, the numbering
                    // and the label), so the identifier users search by stays the same after
                    // conversion.
                    Conexion nConexion = EConexion.CrearConexion(ZennoZa.Elementos.EElemento.Point3dFromTuple(pEmbalse.Circulo.Centro), pSistema);
                    nConexion.Nombre = pEmbalse.Nombre;
                    nConexion.Numeracion.Contenido = pEmbalse.Nombre;
                    nConexion.EtiquetaConexion.NumeroDeNodo.Contenido = pEmbalse.Nombre;

                    // Checks that the Embalse belongs to this Sistema before any link record is
                    // touched.
                    if (!pSistema.Embalses.Exists(x => x.Id.Equals(pEmbalse.Id)))
                    {
                        Interaction.WriteLine($"Error al Convertir [{pEmbalse.Nombre}]");
                        return;
                    }
                    // Each adjacent link id is tried against the Tuberia, Bomba and Valvula
                    // repositories. Only the endpoint that equals the Embalse id is changed. For
                    // example, a Tuberia with Inicial = Embalse and Final = X becomes Inicial =
                    // nConexion.Id, with Final still X.
                    List<ElementoT> pElementos = ESistema.ElementosTAdyacentes(this.SD, pEmbalse);
                    foreach (ElementoT pElementoT in pElementos)
                    {
                        Tuberia pTu = this.SD.RepositorioTuberia.EncontrarPorId(pElementoT.Id);
                        if (pTu != null)
                        {
                            if (pTu.Inicial.Equals(pEmbalse.Id)) pTu.Inicial = nConexion.Id;
                            if (pTu.Final.Equals(pEmbalse.Id)) pTu.Final = nConexion.Id;
                            this.SD.RepositorioTuberia.Actualizar(pTu);
                        }
                        Bomba pBo = this.SD.RepositorioBomba.EncontrarPorId(pElementoT.Id);
                        if (pBo != null)
                        {
                            if (pBo.Inicial.Equals(pEmbalse.Id)) pBo.Inicial = nConexion.Id;
                            if (pBo.Final.Equals(pEmbalse.Id)) pBo.Final = nConexion.Id;
                            this.SD.RepositorioBomba.Actualizar(pBo);
                        }
                        Valvula pVa = this.SD.RepositorioValvula.EncontrarPorId(pElementoT.Id);
                        if (pVa != null)
                        {
                            if (pVa.Inicial.Equals(pEmbalse.Id)) pVa.Inicial = nConexion.Id;
                            if (pVa.Final.Equals(pEmbalse.Id)) pVa.Final = nConexion.Id;
                            this.SD.RepositorioValvula.Actualizar(pVa);

                        }
                    }
                    // The Sistema is reloaded after the link updates, so the lists edited below
                    // start from the stored state rather than the copy fetched earlier.
                    pSistema = this.SD.RepositorioSistema.EncontrarPorId(pSistema.Id);

                    // The loop keeps the last matching position. With no match, index stays -1 and
                    // the conversion is reported as failed.
                    int index = -1;
                    for (int i = 0; i < pSistema.Embalses.Count; i++)
                    {
                        if (pSistema.Embalses[i].Id.Equals(pEmbalse.Id))
                            index = i;
                    }
                    if (index != -1)
                    {
                        // Order matters: the Embalse leaves the list and its drawing and record
                        // are deleted before the Conexion is saved, drawn and updated. The new
                        // node is added to Conexiones, and the Sistema is saved last so that it
                        // holds both changes.
                        pSistema.Embalses.RemoveAt(index);
                        EEmbalse.EliminarDibujoEmbalse(this.SD, pEmbalse, pSistema);
                        EEmbalse.EliminarEmbalse(this.SD, pEmbalse);
                        EConexion.GuardarConexion(this.SD, nConexion);
                        EConexion.DibujarConexion(this.SD, nConexion, pSistema);
                        EConexion.ActualizarConexion(this.SD, nConexion);
                        pSistema.Conexiones.Add(nConexion);
                        ESistema.ActualizarSistema(this.SD, pSistema);
                    }
                    else
                    {
                        // Reached when the reloaded Sistema no longer lists the Embalse.
                        Interaction.WriteLine($"Error al Convertir [{pEmbalse.Nombre}]");
                        return;
                    }


                }
            }

            {
                // Same steps as the Embalse block, applied to a Deposito found under the same
                // handle.
                Deposito pDeposito = this.SD.RepositorioDeposito.ObtenerPorHandle(id.Handle.Value.ToString());
                if (pDeposito != null)
                {
                    Conexion nConexion = EConexion.CrearConexion(ZennoZa.Elementos.EElemento.Point3dFromTuple(pDeposito.Circulo.Centro), pSistema);
                    nConexion.Nombre = pDeposito.Nombre;
                    nConexion.Numeracion.Contenido = pDeposito.Nombre;
                    nConexion.EtiquetaConexion.NumeroDeNodo.Contenido = pDeposito.Nombre;


                    // Checks that the Deposito belongs to this Sistema before any link record is
                    // rewritten.
                    if (!pSistema.Depositos.Exists(x => x.Id.Equals(pDeposito.Id)))
                    {
                        Interaction.WriteLine($"Error al Convertir [{pDeposito.Nombre}]");
                        return;
                    }
                    List<ElementoT> pElementos = ESistema.ElementosTAdyacentes(this.SD, pDeposito);
                    foreach (ElementoT pElementoT in pElementos)
                    {
                        Tuberia pTu = this.SD.RepositorioTuberia.EncontrarPorId(pElementoT.Id);
                        if (pTu != null)
                        {
                            if (pTu.Inicial.Equals(pDeposito.Id)) pTu.Inicial = nConexion.Id;
                            if (pTu.Final.Equals(pDeposito.Id)) pTu.Final = nConexion.Id;
                            this.SD.RepositorioTuberia.Actualizar(pTu);
                        }
                        Bomba pBo = this.SD.RepositorioBomba.EncontrarPorId(pElementoT.Id);
                        if (pBo != null)
                        {
                            if (pBo.Inicial.Equals(pDeposito.Id)) pBo.Inicial = nConexion.Id;
                            if (pBo.Final.Equals(pDeposito.Id)) pBo.Final = nConexion.Id;
                            this.SD.RepositorioBomba.Actualizar(pBo);
                        }
                        Valvula pVa = this.SD.RepositorioValvula.EncontrarPorId(pElementoT.Id);
                        if (pVa != null)
                        {
                            if (pVa.Inicial.Equals(pDeposito.Id)) pVa.Inicial = nConexion.Id;
                            if (pVa.Final.Equals(pDeposito.Id)) pVa.Final = nConexion.Id;
                            this.SD.RepositorioValvula.Actualizar(pVa);

                        }
                    }

                    // Reload so that the Depositos list reflects the stored Sistema after the link
                    // updates.
                    pSistema = this.SD.RepositorioSistema.EncontrarPorId(pSistema.Id);

                    int index = -1;
                    for (int i = 0; i < pSistema.Depositos.Count; i++)
                    {
                        if (pSistema.Depositos[i].Id.Equals(pDeposito.Id))
                            index = i;
                    }
                    if (index != -1)
                    {
                        pSistema.Depositos.RemoveAt(index);
                        EDeposito.EliminarDibujoDeposito(this.SD, pDeposito, pSistema);
                        EDeposito.EliminarDeposito(this.SD, pDeposito);
                        EConexion.GuardarConexion(this.SD, nConexion);
                        EConexion.DibujarConexion(this.SD, nConexion, pSistema);
                        EConexion.ActualizarConexion(this.SD, nConexion);
                        pSistema.Conexiones.Add(nConexion);
                        ESistema.ActualizarSistema(this.SD, pSistema);
                    }
                    else
                    {
                        // With no matching index, nothing is removed or added, and the method ends
                        // here.
                        Interaction.WriteLine($"Error al Convertir [{pDeposito.Nombre}]");
                    }
                }



            }


        }

        /// <summary>
        /// Deletes a picked Conexion after first deleting every link attached to it. Any exception
        /// is caught and reported together with the last step number reached.
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_ELIMINAR")]
        public void ConexionEliminar()
        {
            // paso records the last step reached and is handed to VerError, so an error report
            // shows where the sequence stopped.
            string paso = "0";

            try
            {
                paso = "1";
                ObjectId id = Interaction.GetEntity("Seleccione un elemento...");
                if (ObjectId.Null == id) return;

                paso = "2";
                // Only a Conexion handle goes any further. A pick that does not resolve to one
                // ends the command with no message.
                Conexion pConexion = this.SD.RepositorioConexion.ObtenerPorHandle(id.Handle.Value.ToString());
                if (pConexion != null)
                {
                    paso = "3";
                    Sistema pSistema = this.SD.RepositorioSistema.EncontrarPorId(pConexion.IdPadre);
                    if (pSistema == null)
                    {
                        paso = "4";
                        Interaction.WriteLine("Error al recuperar la red");
                        return;
                    }
                    paso = "5";

                    // The adjacent links are gathered before anything is removed. Each one is then
                    // deleted through SuprimirElementoT, and the count is printed first.
                    List<ElementoT> pElementosT = ESistema.ElementosTAdyacentes(this.SD, pConexion);

                    paso = "6";
                    Interaction.WriteLine($"Se eliminarán [{pElementosT.Count}] elementos");
                    foreach (ElementoT pElmt in pElementosT)
                    {
                        paso = "7";
                        ESistema.SuprimirElementoT(this.SD, pSistema, pElmt);
                    }

                    paso = "11";
                    // The network's drawings are refreshed once all links are gone, before the
                    // node itself is taken out.
                    ESistema.ActualizarDibujosDeSistema(this.SD, pSistema, false);
                    paso = "12";

                    // IdsElementosC is keyed by the node's Nombre, so the node's identifier is
                    // released here.
                    pSistema.IdsElementosC.Remove(pConexion.Nombre);
                    paso = "13";
                    // List.Remove uses Conexion's equality, so the node is removed only if the
                    // object loaded here equals the one held in the list.
                    pSistema.Conexiones.Remove(pConexion);
                    paso = "14";
                    // The node's drawing is erased while its record still exists, and the record
                    // is deleted only after that.
                    EConexion.EliminarDibujoConexion(this.SD, pConexion, pSistema);
                    paso = "15";
                    EConexion.EliminarConexion(this.SD, pConexion);
                    paso = "16";
                    ZennoZa.Elementos.EElemento.VerConexion(pConexion);
                    paso = "17";
                    var noc = this.SD.RepositorioConexion.EncontrarPorId(pConexion.Id);
                    // The Sistema is saved last, after both of its node lists have been edited.
                    this.SD.RepositorioSistema.Actualizar(pSistema);
                }

            }
            catch (System.Exception ex)
            {
                ZennoZa.Elementos.EElemento.VerError(ex, paso);
            }

        }

        /// <summary>
        /// Repeatedly asks for a node and a new demand until the pick is cancelled. Each accepted
        /// value is assigned through EConexion.AsignarDemanda.
        /// </summary>
        [CommandMethod("HTPSP_CONEXION_DEMANDA")]
        public void ConexionDemanda()
        {
            string pEsteMensaje = "Seleccione un Nodo...\n";
            bool continuar = true;
            while (continuar)
            {
                ObjectId id = Interaction.GetEntity(pEsteMensaje);
                // After the first pass the prompt changes, which signals that the loop goes on
                // until the user stops picking.
                pEsteMensaje = "Seleccione otro Nodo...\n";
                if (ObjectId.Null == id) return;
                // A pick that is not a Conexion skips the demand prompt, and the loop asks again.
                Conexion pConexion = this.SD.RepositorioConexion.ObtenerPorHandle(id.Handle.Value.ToString());
                if (pConexion != null)
                {
                    Sistema pSistema = this.SD.RepositorioSistema.EncontrarPorId(pConexion.IdPadre);
                    if (pSistema == null)
                    {
                        Interaction.WriteLine("Error al recuperar la red");
                        return;
                    }

                    // Modificar Demanda
                    double dem = Interaction.GetValue($"Ingrese la nueva Demanda <{pConexion.DemandaBase.ToString()}>...\n");

                    // A NaN from GetValue is treated as invalid input. The node keeps its demand,
                    // and the loop moves on to the next pick.
                    if (double.IsNaN(dem))
                    {
                        Interaction.WriteLine("Valor invalido, intente nuevamente\n");
                    }
                    else
                    {
                        EConexion.AsignarDemanda(this.SD, dem, pConexion, pSistema);
                    }

                }

                // The database is saved on every pass, including passes where nothing changed.
                this.SD.GuardarDB();
            }






        }

        #endregion

        #region Tuberia

        /// <summary>
        /// Pipe insertion uses the shared two-node routine with the type string "Tuberia".
        /// </summary>
        [CommandMethod("HTPSP_TUBERIA_INSERTAR")]
        public void InsertarTuberia()
        {
            InsertarElementoT("Tuberia");
        }

        #endregion


        #region Elementos T

        /// <summary>
        /// Draws a link of the type named by Tipo between two picked nodes, optionally through
        /// intermediate points. Only "Tuberia", "Valvula" and "Bomba" insert anything, and any
        /// other string inserts nothing but still saves the database.
        /// </summary>
        public void InsertarElementoT(string Tipo)
        {
            ObjectId id = Interaction.GetEntity("Seleccione el elemento inicial...");
            if (ObjectId.Null == id) return;
            // The start node is resolved by handle among all ElementoC records, whatever their
            // concrete kind.
            ElementoC pC1 = ZennoZa.Elementos.EElementoC.BuscarElementoC(this.SD, id.Handle.Value.ToString());
            if (pC1 == null)
            {
                Interaction.WriteLine("Elemento seleccionado invalido");
                return;
            }

            // The link is inserted into the start node's Sistema, and the end node's network is
            // not compared with it.
            Sistema pSistema = this.SD.RepositorioSistema.EncontrarPorId(pC1.IdPadre);
            if (pSistema == null)
            {
                Interaction.WriteLine("Sistema no encontrado");
                return;
            }

            // trazosDibujo holds the path's vertices in order. It starts at the start node's
            // centre, intermediate clicks are appended, and the end node's centre is added last.
            Point3d currentP = ZennoZa.Elementos.EElemento.Point3dFromTuple(pC1.Circulo.Centro);

            bool nextSelection = true;
            List<Point3d> trazosDibujo = new List<Point3d>();
            trazosDibujo.Add(currentP);

            Document dwg = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = dwg.Database;
            Editor acDocEd = dwg.Editor;

            // The Multipunto keyword lets the user click intermediate vertices before choosing the
            // end node.
            PromptEntityOptions peo1 = new PromptEntityOptions("Selecciona el elemento final");
            peo1.Keywords.Add("Multipunto");
            PromptEntityResult per = acDocEd.GetEntity(peo1);

            if (per.Status == PromptStatus.Keyword)
            {
                if (per.StringResult.Equals("Multipunto"))
                {

                    PromptPointOptions ppo = new PromptPointOptions("Presione ENTER/ESC para seleccionar el nodo final");
                    ppo.AllowArbitraryInput = false;
                    ppo.LimitsChecked = false;
                    ppo.AllowNone = true;
                    // The base point together with the dashed line draws a rubber band from the
                    // last vertex to the cursor.
                    ppo.UseBasePoint = true;
                    ppo.UseDashedLine = true;
                    ppo.BasePoint = currentP;

                    nextSelection = true;
                    // Each accepted point is appended, a trace segment is painted from the
                    // previous vertex, and the base moves to the new point. Cancel, Error or an
                    // empty Enter ends the loop. Example: start (0,0), clicks (5,0) and (5,5),
                    // then Enter gives [(0,0),(5,0),(5,5)] before the end centre is added.
                    while (nextSelection)
                    {
                        PromptPointResult ppr1 = acDocEd.GetPoint(ppo);
                        if (ppr1.Status == PromptStatus.OK)
                        {
                            Point3d p = ppr1.Value;
                            trazosDibujo.Add(p);
                            SistemaComandos.PintarTrazo(currentP, p);
                            currentP = p;
                            ppo.BasePoint = currentP;
                        }
                        if (ppr1.Status == PromptStatus.Cancel)
                        {
                            nextSelection = false;
                        }
                        if (ppr1.Status == PromptStatus.Error)
                        {
                            nextSelection = false;
                        }
                        if (ppr1.Status == PromptStatus.None)
                        {
                            nextSelection = false;
                        }
                    }

                    // The keyword is removed so that the second prompt accepts only an entity.
                    peo1.Keywords.Clear();
                    per = acDocEd.GetEntity(peo1);

                }
            }

            if (per.Status == PromptStatus.OK)
            {
                ObjectId id2 = per.ObjectId;
                if (ObjectId.Null == id2) return;
                // The end node is resolved the same way as the start node.
                ElementoC pC2 = ZennoZa.Elementos.EElementoC.BuscarElementoC(this.SD, id2.Handle.Value.ToString());
                if (pC2 == null)
                {
                    Interaction.WriteLine("Elemento seleccionado invalido");
                    return;
                }
                else if (pC2.Id.Equals(pC1.Id))
                {
                    // A link whose two ends are the same node is rejected, and nothing is inserted
                    // or saved.
                    Interaction.WriteLine("El nodo no puede conectarse a si mismo");
                    return;
                }

                Point3d pointF = ZennoZa.Elementos.EElemento.Point3dFromTuple(pC2.Circulo.Centro);
                // The end centre closes the path, so the list always has at least two vertices.
                trazosDibujo.Add(pointF);

                // The type is matched with exact, case-sensitive string comparison.
                if (Tipo.Equals("Tuberia"))
                {
                    SistemaComandos.InsertarTuberia(this.SD, pC1, pC2, trazosDibujo, pSistema);
                }
                if (Tipo.Equals("Valvula"))
                {
                    SistemaComandos.InsertarValvula(this.SD, pC1, pC2, trazosDibujo, pSistema);
                }
                if (Tipo.Equals("Bomba"))
                {
                    SistemaComandos.InsertarBomba(this.SD, pC1, pC2, trazosDibujo, pSistema);
                }
            }

            // A cancelled end pick skips the save. Other statuses that are not OK reach the save
            // with no link added.
            if (per.Status == PromptStatus.Cancel)
            {
                return;
            }
            this.SD.GuardarDB();

        }

        /// <summary>
        /// Not registered as a command. It picks two ElementoC nodes by handle and builds a Line
        /// between their centres.
        /// </summary>
        public void TuberiaOLD()
        {
            ObjectId id = Interaction.GetEntity("Seleccione el elemento inicial...");
            if (ObjectId.Null == id) return;

            ElementoC pC1 = ZennoZa.Elementos.EElementoC.BuscarElementoC(this.SD, id.Handle.Value.ToString());
            if (pC1 == null)
            {
                Interaction.WriteLine("Elemento seleccionado invalido");
                return;
            }

            // Esperar a seleccionar el siguiente elemento
            ObjectId id2 = Interaction.GetEntity("Seleccione el elemento Final...");
            if (ObjectId.Null == id2) return;
            ElementoC pC2 = ZennoZa.Elementos.EElementoC.BuscarElementoC(this.SD, id2.Handle.Value.ToString());
            if (pC2 == null)
            {
                return;
            }



            // The circle centre's Item1 and Item2 are used as x and y, with z fixed at 0.
            Point3d p1 = new Point3d(pC1.Circulo.Centro.Item1, pC1.Circulo.Centro.Item2, 0);
            Point3d p2 = new Point3d(pC2.Circulo.Centro.Item1, pC2.Circulo.Centro.Item2, 0);

            Line line = new Line(p1, p2);

            Sistema pSistema = this.SD.RepositorioSistema.EncontrarPorId(pC1.IdPadre);
            if (pSistema == null) return;


        }
        #endregion

    }
}
