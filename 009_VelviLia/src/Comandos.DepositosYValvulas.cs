/*
 * Runs AutoCAD commands that edit a hydraulic network model. Tank (Deposito) commands convert an
 * Embalse or Conexion node into a Deposito, or delete a Deposito. Valve commands configure a
 * Valvula, convert a Bomba or Tuberia into a Valvula, or delete one. Insertion of valves and pumps
 * is handed to InsertarElementoT. Every command picks one entity and uses its handle, written as a
 * decimal string, as the key into the repositories reached through SD. Conversions follow one
 * order: build the new model at the old element's geometry, reload the Sistema, find the old
 * element's index, remove its entry, drawing and record, then save, draw and update the new
 * element, add it to the Sistema and update the Sistema.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Dreambuild.AutoCAD;
using RalmeRio;
using MileLio;
using VelviLia.Formularios;
using Autodesk.Windows;
using MileLio.SPE.ElementosFisicos;
using ZennoZa.Elementos;
using Autodesk.AutoCAD.Colors;
using System.Windows.Forms;
using GALDANEXCommon;
using Autodesk.AutoCAD.Windows;
#region nuevas funciones 8May2025
#endregion

namespace VelviLia
{
    public partial class Comandos
    {
        /// <summary>
        /// The picked handle must first resolve to a Sistema. The same handle is then checked
        /// against the Embalse and the Conexion repositories in two separate if blocks, not an
        /// else-if, so each branch runs whenever its own lookup matches.
        /// </summary>
        [CommandMethod("HTPSP_DEPOSITO_CONVERTIR", CommandFlags.Modal)]
        public void DepositoConvertir()
        {
            //Seleccionar Elemento
            var isSelected = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un Embalse/Deposito...");
            // A cancelled or empty selection returns without any message.
            if (ObjectId.Null == isSelected) return;

            //Existe el objeto?
            var sistemaModel = SD.RepositorioSistema.ObtenerPorHandle(isSelected.Handle.Value.ToString());
            // The new Deposito is created inside this Sistema, so the command stops here when no
            // Sistema matches the handle.
            if (sistemaModel == null)
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar la red");
                return;
            }

            //Embalse?
            var embalseModel = SD.RepositorioEmbalse.ObtenerPorHandle(isSelected.Handle.Value.ToString());
            if (embalseModel != null)
            {
                // The Deposito is placed at the centre of the Embalse circle. Its name is copied
                // into Nombre and into both labels, so the converted node keeps the same visible
                // identifier.
                Deposito depositoModel = EDeposito.CrearDeposito(EElemento.Point3dFromTuple(embalseModel.Circulo.Centro), sistemaModel);
                depositoModel.Nombre = embalseModel.Nombre;
                depositoModel.Numeracion.Contenido = embalseModel.Nombre;
                depositoModel.EtiquetaConexion.NumeroDeNodo.Contenido = embalseModel.Nombre;
                // The Embalse must already be listed in the Sistema's Embalses. The check runs
                // before any link is touched, so a failure here leaves every Tuberia, Bomba and
                // Valvula unchanged. The message also prints how many Embalses the Sistema holds.
                if (!sistemaModel.Embalses.Exists(x => x.Id.Equals(embalseModel.Id)))
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al Convertir [" + embalseModel.Nombre + "]" + sistemaModel.Embalses.Count.ToString());
                    return;
                }
                // Each adjacent ElementoT id is looked up in three repositories in turn, and every
                // match has its endpoints repointed. For example, a Tuberia with Inicial = Embalse
                // id and Final = node B ends with Inicial = Deposito id and Final = B. If both
                // ends equal the Embalse id, both are rewritten.
                List<ElementoT> ListaT = ESistema.ElementosTAdyacentes(SD, embalseModel);
                foreach (var elementoT in ListaT)
                {
                    var fTuberia = SD.RepositorioTuberia.EncontrarPorId(elementoT.Id);
                    if (fTuberia != null)
                    {
                        if (fTuberia.Inicial.Equals(embalseModel.Id)) fTuberia.Inicial = depositoModel.Id;
                        if (fTuberia.Final.Equals(embalseModel.Id)) fTuberia.Final = depositoModel.Id;
                        // The change reaches the repository only through Actualizar. Reassigning
                        // Inicial or Final alone only edits the object in hand.
                        SD.RepositorioTuberia.Actualizar(fTuberia);
                    }
                    var fBomba = SD.RepositorioBomba.EncontrarPorId(elementoT.Id);
                    if (fBomba != null)
                    {
                        if (fBomba.Inicial.Equals(embalseModel.Id)) fBomba.Inicial = depositoModel.Id;
                        if (fBomba.Final.Equals(embalseModel.Id)) fBomba.Final = depositoModel.Id;
                        SD.RepositorioBomba.Actualizar(fBomba);
                    }
                    var fValvula = SD.RepositorioValvula.EncontrarPorId(elementoT.Id);
                    if (fValvula != null)
                    {
                        if (fValvula.Inicial.Equals(embalseModel.Id)) fValvula.Inicial = depositoModel.Id;
                        if (fValvula.Final.Equals(embalseModel.Id)) fValvula.Final = depositoModel.Id;
                        SD.RepositorioValvula.Actualizar(fValvula);
                    }
                }
                //se encarga del refresco de la red
                sistemaModel = SD.RepositorioSistema.EncontrarPorId(sistemaModel.Id);
                // The Sistema is reloaded just above, so the search runs on its stored lists. The
                // loop keeps the last matching index and leaves -1 when nothing matches.
                int itemBorrar = -1;
                for (int it = 0; it < sistemaModel.Embalses.Count; it++)
                {
                    if (sistemaModel.Embalses[it].Id.Equals(embalseModel.Id)) itemBorrar = it;
                }

                // The reservoir is removed and the tank saved only when the reservoir is found in
                // the reloaded list; the same check runs before the links are rewired.
                if (itemBorrar != -1)
                {
                    // The Embalse leaves the list before its drawing is deleted, so
                    // EliminarDibujoEmbalse receives a Sistema that no longer holds it. The
                    // Deposito is then saved, drawn and updated before it is added to Depositos
                    // and the Sistema is stored.
                    sistemaModel.Embalses.RemoveAt(itemBorrar);
                    EEmbalse.EliminarDibujoEmbalse(SD, embalseModel, sistemaModel);
                    EEmbalse.EliminarEmbalse(SD, embalseModel);

                    EDeposito.GuardarDeposito(SD, depositoModel);
                    EDeposito.DibujarDeposito(SD, depositoModel, sistemaModel);
                    EDeposito.ActualizarDeposito(SD, depositoModel);

                    sistemaModel.Depositos.Add(depositoModel);
                    ESistema.ActualizarSistema(SD, sistemaModel);
                }else
                {
                    // At this point the adjacent links have already been repointed to the Deposito
                    // id.
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al Convertir [" + embalseModel.Nombre + "]" + sistemaModel.Embalses.Count.ToString());
                    return;
                }
                
                
            }
            
            //Conexion?
            var conexionModel = SD.RepositorioConexion.ObtenerPorHandle(isSelected.Handle.Value.ToString());
            // The Conexion branch repeats the Embalse steps with the Conexion repository, the
            // Conexiones list and the EConexion deletion calls. It still runs after the Embalse
            // branch finishes, because that branch only returns on failure.
            if (conexionModel != null)
            {
                Deposito depositoModel = EDeposito.CrearDeposito(EElemento.Point3dFromTuple(conexionModel.Circulo.Centro), sistemaModel);
                depositoModel.Nombre = conexionModel.Nombre;
                depositoModel.Numeracion.Contenido = conexionModel.Nombre;
                depositoModel.EtiquetaConexion.NumeroDeNodo.Contenido = conexionModel.Nombre;
                // Unlike the Embalse branch, this message carries only the name, without a count.
                if (!sistemaModel.Conexiones.Exists(x => x.Id.Equals(conexionModel.Id)))
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al Convertir [" + conexionModel.Nombre + "]");
                    return;
                }
                // Links are repointed the same way as in the Embalse branch: each adjacent id is
                // tried as a Tuberia, a Bomba and a Valvula, and any endpoint equal to the
                // Conexion id is replaced by the Deposito id.
                List<ElementoT> ListaT = ESistema.ElementosTAdyacentes(SD, conexionModel);
                foreach (var elementoT in ListaT)
                {
                    var fTuberia = SD.RepositorioTuberia.EncontrarPorId(elementoT.Id);
                    if (fTuberia != null)
                    {
                        if (fTuberia.Inicial.Equals(conexionModel.Id)) fTuberia.Inicial = depositoModel.Id;
                        if (fTuberia.Final.Equals(conexionModel.Id)) fTuberia.Final = depositoModel.Id;
                        SD.RepositorioTuberia.Actualizar(fTuberia);
                    }
                    var fBomba = SD.RepositorioBomba.EncontrarPorId(elementoT.Id);
                    if (fBomba != null)
                    {
                        if (fBomba.Inicial.Equals(conexionModel.Id)) fBomba.Inicial = depositoModel.Id;
                        if (fBomba.Final.Equals(conexionModel.Id)) fBomba.Final = depositoModel.Id;
                        SD.RepositorioBomba.Actualizar(fBomba);
                    }
                    var fValvula = SD.RepositorioValvula.EncontrarPorId(elementoT.Id);
                    if (fValvula != null)
                    {
                        if (fValvula.Inicial.Equals(conexionModel.Id)) fValvula.Inicial = depositoModel.Id;
                        if (fValvula.Final.Equals(conexionModel.Id)) fValvula.Final = depositoModel.Id;
                        SD.RepositorioValvula.Actualizar(fValvula);
                    }
                }
                //se encarga del refresco de la red
                sistemaModel = SD.RepositorioSistema.EncontrarPorId(sistemaModel.Id);
                // The last matching index is kept, and -1 means the reloaded Sistema no longer
                // lists the Conexion.
                int itemBorrar = -1;
                for (int it = 0; it < sistemaModel.Conexiones.Count; it++)
                {
                    if (sistemaModel.Conexiones[it].Id.Equals(conexionModel.Id)) itemBorrar = it;
                }

                if (itemBorrar != -1)
                {
                    // The order matches the Embalse branch: take out the list entry, delete the
                    // drawing and the record, then save, draw and update the Deposito before the
                    // Sistema is stored.
                    sistemaModel.Conexiones.RemoveAt(itemBorrar);
                    EConexion.EliminarDibujoConexion(SD, conexionModel, sistemaModel);
                    EConexion.EliminarConexion(SD, conexionModel);

                    EDeposito.GuardarDeposito(SD, depositoModel);
                    EDeposito.DibujarDeposito(SD, depositoModel, sistemaModel);
                    EDeposito.ActualizarDeposito(SD, depositoModel);

                    sistemaModel.Depositos.Add(depositoModel);
                    ESistema.ActualizarSistema(SD, sistemaModel);
                }
                else
                {
                    // This is the end of the method, so no return is needed after the message.
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al Convertir [" + conexionModel.Nombre + "]");
                }


            }
        }

        /// <summary>
        /// filterError holds a step code that is updated as the work advances. Any exception lands
        /// in VerError with the code of the last step reached. Links attached to the Deposito are
        /// suppressed first. The Deposito is then removed from its Sistema by name, its drawing and
        /// record are deleted, and the Sistema is stored.
        /// </summary>
        [CommandMethod("HTPSP_DEPOSITO_ELIMINAR", CommandFlags.Modal)]
        public void DepositoEliminar()
        {
            // Each code marks a step. For example, an exception thrown inside SuprimirElementoT
            // reports "32", and one from EliminarDeposito reports "37".
            string filterError = "0";
            try{
                filterError = "1";
                var isSelected = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un elemento...");
                if (ObjectId.Null == isSelected) return;

                filterError = "2";
                var deposito = SD.RepositorioDeposito.ObtenerPorHandle(isSelected.Handle.Value.ToString());
                if (deposito != null)
                {
                    filterError = "29";
                    // The parent Sistema is found through the Deposito's IdPadre, not through the
                    // picked handle as in the conversion commands.
                    var sistema = SD.RepositorioSistema.EncontrarPorId(deposito.IdPadre);
                    if (sistema == null)
                    {
                        filterError = "30";
                        Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar la red");
                        return;
                    }
                    filterError = "31";
                    // Every adjacent ElementoT is suppressed through ESistema before the Deposito
                    // itself is touched.
                    List<ElementoT> TsBorrar = ESistema.ElementosTAdyacentes(SD, deposito);
                    filterError = "32";
                    foreach (var elementoT in TsBorrar)
                    {
                        ESistema.SuprimirElementoT(SD, sistema, elementoT);
                    }
                    filterError = "33";
                    filterError = "34";
                    int cuenta2 = -1;
                    // The match is by Nombre, not Id. If two Depositos share a name, the last one
                    // in the list is the one removed.
                    for (int ij = 0; ij < sistema.Depositos.Count; ij++) if (sistema.Depositos[ij].Nombre.Equals(deposito.Nombre)) cuenta2 = ij;
                    filterError = "35";
                    // When no name matches, the command returns with a message. The adjacent
                    // elements have already been suppressed by then.
                    if (cuenta2 == -1)
                    {
                        Dreambuild.AutoCAD.Interaction.WriteLine("Ocurrió un error al Eliminar el elemento");
                        return;
                    }
                    sistema.Depositos.RemoveAt(cuenta2);
                    // The name is also removed from IdsElementosC, so that list stays in step with
                    // Depositos.
                    sistema.IdsElementosC.Remove(deposito.Nombre);
                    filterError = "36";
                    EDeposito.EliminarDibujoDeposito(SD, deposito, sistema);
                    filterError = "37";
                    EDeposito.EliminarDeposito(SD, deposito);
                    filterError = "38";
                    EElemento.VerDeposito(deposito);
                    filterError = "39";
                    ESistema.ActualizarSistema(SD, sistema);
                }
                else
                {
                    // When the handle is not a Deposito, the raw handle value is printed so the
                    // picked entity can be identified.
                    Dreambuild.AutoCAD.Interaction.WriteLine("NULL: " + isSelected.Handle.Value.ToString());
                }
            }
            catch(System.Exception ex)
            {
                // VerError receives both the exception and the step code, so the failing stage is
                // visible.
                EElemento.VerError(ex, filterError);
            }

        }

        /// <summary>
        /// Valve insertion is fully delegated to InsertarElementoT, with "Valvula" choosing the
        /// element type.
        /// </summary>
        [CommandMethod("HTPSP_VALVULA_INSERTAR", CommandFlags.Modal)]
        public void ValvulaInsertar()
        {
            InsertarElementoT("Valvula");
        }
        
        [CommandMethod("HTPSP_VALVULA_NUMERACION_EDITAR", CommandFlags.Modal)]
        public void ValvulaNumeracion()
        {
        }

        [CommandMethod("HTPSP_VALVULA_LOCALIZAR", CommandFlags.Modal)]
        public void ValvulaLocalizar()
        {
        }

        [CommandMethod("HTPSP_VALVULA_CONFIGURAR", CommandFlags.Modal)]
        public void ValvulaConfigurar()
        {
            // The Valvula is looked up by the handle of the picked entity, and its Sistema through
            // IdPadre.
            Autodesk.AutoCAD.DatabaseServices.ObjectId isSelected = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione una valvula...");
            if (ObjectId.Null == isSelected) return;

            Valvula valvulaModel = this.SD.RepositorioValvula.ObtenerPorHandle(isSelected.Handle.Value.ToString());
            if (valvulaModel != null)
            {
                Sistema sistemaModel = this.SD.RepositorioSistema.EncontrarPorId(valvulaModel.IdPadre);
                if (sistemaModel == null)
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar la red");
                    return;
                }

                // The form is modal. Only a DialogResult of OK writes anything back; any other
                // result leaves the model, the drawing and the DB untouched.
                FormularioParaLaConfiguracionDeValvula form_Principal = new FormularioParaLaConfiguracionDeValvula(valvulaModel, sistemaModel, SD);
                if (form_Principal.ShowDialog() == DialogResult.OK)
                {
                    // CargarValoresAValvula returns the edited Valvula, which then replaces the
                    // local reference. The drawing is updated first, then the record, and finally
                    // GuardarDB runs.
                    valvulaModel = form_Principal.CargarValoresAValvula();
                    EValvula.ActualizarDibujoValvula(SD, valvulaModel, sistemaModel);
                    EValvula.ActualizarValvula(SD, valvulaModel);
                    this.SD.GuardarDB();
                }
                // Returning here keeps "No encontrado" for the case where the handle matched no
                // Valvula.
                return;
            }
            Dreambuild.AutoCAD.Interaction.WriteLine("No encontrado");
        }

        /// <summary>
        /// The Sistema is found by the picked handle. Then, in two independent blocks, the handle
        /// is checked as a Bomba and as a Tuberia. The new Valvula reuses the old element's end
        /// nodes and points, so no neighbouring element needs repointing.
        /// </summary>
        [CommandMethod("HTPSP_VALVULA_CONVERTIR", CommandFlags.Modal)]
        public void ValvulaConvertir()
        {
            //Seleccionar Elemento
            var isSelected = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione una Tuberia/Bomba...");
            if (ObjectId.Null == isSelected) return;

            //Existe el objeto?
            var sistemaModel = SD.RepositorioSistema.ObtenerPorHandle(isSelected.Handle.Value.ToString());
            if (sistemaModel == null)
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar la red");
                return;
            }

            //Bomba?
            var bombaModel = SD.RepositorioBomba.ObtenerPorHandle(isSelected.Handle.Value.ToString());
            if (bombaModel != null)
            {

                // getElementoC turns the stored Inicial and Final ids into node objects. Both are
                // required, because CrearValvula is given both ends.
                ElementoC iniModel = ESistema.getElementoC(SD, bombaModel.Inicial);
                ElementoC finModel = ESistema.getElementoC(SD, bombaModel.Final);
                if (iniModel == null || finModel == null)
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar los nodos");
                    return;
                }
                // The Valvula follows the Bomba's own points and keeps its Nombre. The upper label
                // is set to "-" and the lower one to "[ID: name]".
                Valvula valvulaModel = EValvula.CrearValvula(iniModel, finModel, EElemento.getPuntos(bombaModel), sistemaModel);
                valvulaModel.Nombre = bombaModel.Nombre;
                valvulaModel.EtiquetaSuperior.Texto.Contenido = "-";
                valvulaModel.EtiquetaInferior.Texto.Contenido = "[ID: " + bombaModel.Nombre + "]";
                //se encarga del refresco de la red
                sistemaModel = SD.RepositorioSistema.EncontrarPorId(sistemaModel.Id);
                
                // The Bomba's index is searched in the reloaded Sistema; the last match wins, and
                // -1 means it is not listed.
                int itemBorrar = -1;
                for (int it = 0; it < sistemaModel.Bombas.Count; it++)
                {
                    if (sistemaModel.Bombas[it].Id.Equals(bombaModel.Id)) itemBorrar = it;
                }

                if (itemBorrar != -1)
                {
                    // The Bomba is taken out of the list before its drawing and record are
                    // deleted. The Valvula is then saved, drawn, updated, added to Valvulas, and
                    // the Sistema is stored.
                    sistemaModel.Bombas.RemoveAt(itemBorrar);
                    EBomba.EliminarDibujoBomba(SD, bombaModel, sistemaModel);
                    EBomba.EliminarBomba(SD, bombaModel);

                    EValvula.GuardarValvula(SD, valvulaModel);
                    EValvula.DibujarValvula(SD, valvulaModel, sistemaModel);
                    EValvula.ActualizarValvula(SD, valvulaModel);

                    sistemaModel.Valvulas.Add(valvulaModel);
                    ESistema.ActualizarSistema(SD, sistemaModel);
                }
                else
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al Convertir [" + bombaModel.Nombre + "]");
                    return;
                }
            }

            //Tuberia?
            var tuberiaModel = SD.RepositorioTuberia.ObtenerPorHandle(isSelected.Handle.Value.ToString());
            // The Tuberia branch mirrors the Bomba branch, using the Tuberias list and the
            // ETuberia deletion calls.
            if (tuberiaModel != null)
            {
                ElementoC iniModel = ESistema.getElementoC(SD, tuberiaModel.Inicial);
                ElementoC finModel = ESistema.getElementoC(SD, tuberiaModel.Final);
                if (iniModel == null || finModel == null)
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar los nodos");
                    return;
                }
                Valvula valvulaModel = EValvula.CrearValvula(iniModel, finModel, EElemento.getPuntos(tuberiaModel), sistemaModel);
                valvulaModel.Nombre = tuberiaModel.Nombre;
                valvulaModel.EtiquetaSuperior.Texto.Contenido = "-";
                valvulaModel.EtiquetaInferior.Texto.Contenido = "[ID: " + tuberiaModel.Nombre + "]";
                //se encarga del refresco de la red
                sistemaModel = SD.RepositorioSistema.EncontrarPorId(sistemaModel.Id);
                int itemBorrar = -1;
                for (int it = 0; it < sistemaModel.Tuberias.Count; it++)
                {
                    if (sistemaModel.Tuberias[it].Id.Equals(tuberiaModel.Id)) itemBorrar = it;
                }

                if (itemBorrar != -1)
                {
                    sistemaModel.Tuberias.RemoveAt(itemBorrar);
                    ETuberia.EliminarDibujoTuberia(SD, tuberiaModel, sistemaModel);
                    ETuberia.EliminarTuberia(SD, tuberiaModel);

                    EValvula.GuardarValvula(SD, valvulaModel);
                    EValvula.DibujarValvula(SD, valvulaModel, sistemaModel);
                    EValvula.ActualizarValvula(SD, valvulaModel);

                    sistemaModel.Valvulas.Add(valvulaModel);
                    ESistema.ActualizarSistema(SD, sistemaModel);
                }
                else
                {
                    // No return is needed after this message, since the method ends here.
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al Convertir [" + tuberiaModel.Nombre + "]");
                }
            }
        }

        [CommandMethod("HTPSP_VALVULA_ELIMINAR", CommandFlags.Modal)]
        public void ValvulaEliminar()
        {
            // filterError stays "0" through the selection step, so an exception during picking
            // reports "0".
            string filterError = "0";
            try
            {
                var isSelected = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione una Tuberia...");
                if (ObjectId.Null == isSelected) return;
                filterError = "1";
                Valvula valvulaModel = this.SD.RepositorioValvula.ObtenerPorHandle(isSelected.Handle.Value.ToString());
                if (valvulaModel != null)
                {
                    filterError = "2";
                    Sistema sistemaModel = this.SD.RepositorioSistema.EncontrarPorId(valvulaModel.IdPadre);
                    filterError = "3";
                    if (sistemaModel == null)
                    {
                        Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar la red");
                        return;
                    }
                    filterError = "4";
                    // The Valvula's name leaves IdsElementosT before the system drawings are
                    // refreshed with the false flag. That refresh happens while the Valvula is
                    // still in Valvulas.
                    sistemaModel.IdsElementosT.Remove(valvulaModel.Nombre);
                    filterError = "5";
                    ESistema.ActualizarDibujosDeSistema(SD, sistemaModel, false);
                    filterError = "6";
                    // List.Remove uses the equality of Valvula, so the entry is dropped only if it
                    // equals the instance loaded from the repository.
                    sistemaModel.Valvulas.Remove(valvulaModel);
                    filterError = "7";
                    EValvula.EliminarDibujoValvula(SD, valvulaModel, sistemaModel);
                    filterError = "8";
                    EValvula.EliminarValvula(SD, valvulaModel);
                    filterError = "9";
                    EElemento.VerValvula(valvulaModel);
                    filterError = "10";
                }
                else Dreambuild.AutoCAD.Interaction.WriteLine("No encontrado");
                // GuardarDB runs after both paths, including when no Valvula matched the handle.
                this.SD.GuardarDB();
            }
            catch (System.Exception ex)
            {
                // The code passed to VerError is the last step number set before the failure.
                EElemento.VerError(ex, filterError);
            }
        }

        [CommandMethod("HTPSP_BOMBA_INSERTAR", CommandFlags.Modal)]
        public void BombaInsertar()
        {
            // Pump insertion goes through the same InsertarElementoT path as valves, with "Bomba"
            // as the type.
            InsertarElementoT("Bomba");
        }
    }
}
