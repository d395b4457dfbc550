/*
 * Implements the AutoCAD commands that configure, measure, number, rename, locate, convert and
 * delete pipes (Tuberia) and insert reservoirs (Embalse) in a network (Sistema). Almost every
 * command starts by having the user pick an entity. The numeric value of the entity's handle, as a
 * string, is then the key for looking up the stored record in the repositories on SD. The owning
 * Sistema is reached either through the record's IdPadre or directly by the picked handle. The
 * work is then handed to ETuberia, EBomba, EValvula, ESistema and EElemento, which redraw entities
 * and update stored records, and several commands end with SD.GuardarDB.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Dreambuild.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using ZennoZa;
using ZennoZa.Elementos;
using VelviLia.Formularios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelviLia
{
    public partial class Comandos
    {
        #region Tuberias

        /// <summary>
        /// Resolves the picked pipe and then its parent Sistema through IdPadre, and shows the
        /// configuration dialog. Only when the dialog returns OK are the form values copied back,
        /// the drawing and record refreshed, and GuardarDB called. Any other dialog result leaves
        /// everything as it was.
        /// </summary>
        [CommandMethod("HTPSP_TUBERIA_CONFIGURAR")]
        public void TuberiaConfigurar()
        {
            ObjectId objectId = Interaction.GetEntity("Seleccione una Tuberia...");
            if (ObjectId.Null == objectId)
                return;

            // A null result means the picked entity is not a registered pipe, so the command
            // reports "No encontrado" and stops.
            Tuberia T = SD.RepositorioTuberia.ObtenerPorHandle(objectId.Handle.Value.ToString());
            if (T != null)
            {
                Sistema hijo = SD.RepositorioSistema.EncontrarPorId(T.IdPadre);
                if (hijo == null)
                {
                    Interaction.WriteLine($"Error al recuperar la red");
                    return;
                }
                FormularioParaLaConfiguracionDeTuberia form = new FormularioParaLaConfiguracionDeTuberia(hijo, T);
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The direct cast requires CargarValoresATuberia to return a Tuberia; any
                    // other runtime type throws InvalidCastException.
                    T = (Tuberia)form.CargarValoresATuberia();
                    // The drawing is refreshed from the edited object first, and the stored pipe
                    // record is updated afterwards.
                    ETuberia.ActualizarDibujoTuberia(SD, T, hijo);
                    ETuberia.ActualizarTuberia(SD, T);
                    SD.GuardarDB();
                }
            }
            else
                Interaction.WriteLine("No encontrado");
        }

        /// <summary>
        /// Overrides a pipe's length by hand. This is only allowed when the owning Sistema has
        /// UsarLongitudEsquematica enabled; otherwise the user is told where to enable it.
        /// </summary>
        [CommandMethod("HTPSP_TUBERIA_LONGITUD")]
        public void TuberiaLongitud()
        {
            ObjectId objectId = Interaction.GetEntity("Seleccione una Tuberia...");
            if (ObjectId.Null == objectId)
                return;

            Tuberia T = SD.RepositorioTuberia.ObtenerPorHandle(objectId.Handle.Value.ToString());
            if (T != null)
            {
                Sistema hijo = SD.RepositorioSistema.EncontrarPorId(T.IdPadre);
                if (hijo == null)
                {
                    Interaction.WriteLine($"Error al recuperar la red");
                    return;
                }
                if (!hijo.Opciones.UsarLongitudEsquematica)
                {
                    Interaction.WriteLine($"La longitud esquematica esta desactivada, puede activarla desde Sistema → Configurar Parametros.");
                    return;
                }
                double longitud = Interaction.GetValue("Ingrese la nueva longitud");
                // A NaN result from the prompt is treated as cancellation, so the pipe is left
                // unchanged.
                if (double.IsNaN(longitud))
                    return;
                T.Longitud = longitud;
                // The upper label is regenerated from the new length before ActualizarTuberia
                // runs, so the stored record and the drawn label carry the same text.
                T.EtiquetaSuperior.Texto.Contenido = ETuberia.GenerarTextoEtiquetaSuperior(T);
                ETuberia.ActualizarTuberia(SD, T);
                ETuberia.ActualizarDibujoTuberia(SD, T, hijo);

                Tuberia T_ = SD.RepositorioTuberia.EncontrarPorId(T.Id);
            }
            else
                Interaction.WriteLine($"Error al recuperar la tuberia");
        }

        /// <summary>
        /// Sets the starting number for pipe numbering from a picked pipe, pump or valve. The
        /// number is asked for before the element is picked. Convert.ToInt32 rounds to the nearest
        /// integer with ties going to even, so 2.5 becomes 2 and 3.5 becomes 4. A value outside the
        /// int range throws OverflowException.
        /// </summary>
        [CommandMethod("HTPSP_TUBERIA_NUMERACION_INICIALIZAR")]
        public void TuberiaNumerar()
        {
            double PTexto = Interaction.GetValue("Ingrese el nuevo identificador numérico... ");
            int numero = -1;
            if (double.IsNaN(PTexto))
            {
                Interaction.WriteLine($"Para utilizar esta funcion debe de indicar un valor numerico válido.");
                return;
            }
            else
                numero = Convert.ToInt32(PTexto);

            ObjectId objectId = Interaction.GetEntity("Seleccione una Tubería/Válvula/Bomba Para iniciar la numeriación...");
            if (ObjectId.Null == objectId)
                return;

            // Unlike most commands here, the Sistema is looked up directly by the picked element's
            // handle rather than through IdPadre. If nothing is found, no numbering is attempted.
            Sistema hijo = SD.RepositorioSistema.ObtenerPorHandle(objectId.Handle.Value.ToString());
            ElementoC inicial = null;
            string iniciarEn = "_N/A";
            if (hijo == null)
            {
                Interaction.WriteLine($"Error al recuperar la red");
                return;
            }
            else
            {
                // The three repository lookups are independent if blocks, so each one that matches
                // the handle calls NumerarTuberias with that element as the start. Each block
                // converts the same PTexto again, so all of them get the same number.
                Tuberia T = SD.RepositorioTuberia.ObtenerPorHandle(objectId.Handle.Value.ToString());
                if (T != null)
                {
                    iniciarEn = T.Nombre;
                    numero = Convert.ToInt32(PTexto);
                    ETuberia.NumerarTuberias(SD, hijo, T, numero);
                }
                Bomba B = SD.RepositorioBomba.ObtenerPorHandle(objectId.Handle.Value.ToString());
                if (B != null)
                {
                    iniciarEn = B.Nombre;
                    numero = Convert.ToInt32(PTexto);
                    ETuberia.NumerarTuberias(SD, hijo, B, numero);
                }
                Valvula V = SD.RepositorioValvula.ObtenerPorHandle(objectId.Handle.Value.ToString());
                if (V != null)
                {
                    iniciarEn = V.Nombre;
                    numero = Convert.ToInt32(PTexto);
                    ETuberia.NumerarTuberias(SD, hijo, V, numero);
                }
            }
        }

        /// <summary>
        /// Repeatedly renames pipes, pumps or valves until the user picks nothing. Before renaming,
        /// BuscarElementoT finds whichever element in the same Sistema already holds the requested
        /// identifier. That element then receives the old name, so the two identifiers are swapped.
        /// For example, renaming T1 to T5 while T5 exists leaves the former T5 named T1.
        /// </summary>
        [CommandMethod("HTPSP_TUBERIA_NUMERACION_EDITAR")]
        public void TuberiaEditarNumeracion()
        {
            string instrucciones = "Seleccione una Tubería/Bomba/Válvula...\n";
            while (true)
            {
                ObjectId objectId = Interaction.GetEntity(instrucciones);
                
                // After the first pick the prompt asks for "another" element. The first wording is
                // shown only once.
                instrucciones = "Seleccione otra Tubería/Bomba/Válvula...\n";

                if (ObjectId.Null == objectId)
                    return;

                ElementoT EncontradoT = null;

                string contenidoAntiguo = "_N/A";
                Tuberia T = SD.RepositorioTuberia.ObtenerPorHandle(objectId.Handle.Value.ToString());
                if (T != null)
                {
                    Sistema hijo = SD.RepositorioSistema.EncontrarPorId(T.IdPadre);
                    if (hijo == null)
                    {
                        Interaction.WriteLine($"Error al recuperar la red");
                        return;
                    }
                    contenidoAntiguo = T.Nombre;
                    string cadena = Interaction.GetString("Ingrese el nuevo identificador [" + T.Nombre + "]... \n");
                    // The search runs before EditarNumeracion, so it finds the element currently
                    // holding the requested name and not the element being renamed.
                    EncontradoT = ESistema.BuscarElementoT(hijo, cadena);
                    // A null string, as from a cancelled prompt, ends the whole command, not just
                    // the current pass.
                    if (cadena != null)
                        ETuberia.EditarNumeracion(SD, cadena, T, hijo);
                    else
                        return;
                }
                Bomba B = SD.RepositorioBomba.ObtenerPorHandle(objectId.Handle.Value.ToString());
                if (B != null)
                {
                    Sistema hijo = SD.RepositorioSistema.EncontrarPorId(B.IdPadre);
                    if (hijo == null)
                    {
                        Interaction.WriteLine($"Error al recuperar la red");
                        return;
                    }
                    contenidoAntiguo = B.Nombre;
                    string cadena = Interaction.GetString("Ingrese el nuevo identificador [" + B.Nombre + "]... \n");
                    EncontradoT = ESistema.BuscarElementoT(hijo, cadena);
                    if (cadena != null)
                        EBomba.EditarNumeracion(SD, cadena, B, hijo);
                    else
                        return;
                }
                Valvula V = SD.RepositorioValvula.ObtenerPorHandle(objectId.Handle.Value.ToString());

                if (V != null)
                {
                    Sistema hijo = SD.RepositorioSistema.EncontrarPorId(V.IdPadre);
                    if (hijo == null)
                    {
                        Interaction.WriteLine($"Error al recuperar la red");
                        return;
                    }
                    string cadena = Interaction.GetString("Ingrese el nuevo identificador [" + V.Nombre + "]... \n");
                    EncontradoT = ESistema.BuscarElementoT(hijo, cadena);
                    contenidoAntiguo = V.Nombre;
                    if (cadena != null)
                        EValvula.EditarNumeracion(SD, cadena, V, hijo);
                    else
                        return;
                }

                // This is the swap step. The Id of the element that held the requested name is
                // tried against all three repositories, and whichever matches is renamed to
                // contenidoAntiguo, then GuardarDB is called.
                if (EncontradoT != null)
                {
                    T = SD.RepositorioTuberia.EncontrarPorId(EncontradoT.Id);
                    if (T != null)
                    {
                        Sistema hijo = SD.RepositorioSistema.EncontrarPorId(T.IdPadre);
                        if (hijo == null)
                        {
                            Interaction.WriteLine($"Error al recuperar la red");
                            return;
                        }
                        ETuberia.EditarNumeracion(SD, contenidoAntiguo, T, hijo);
                        SD.GuardarDB();
                    }

                    B = SD.RepositorioBomba.EncontrarPorId(EncontradoT.Id);
                    if (B != null)
                    {
                        Sistema hijo = SD.RepositorioSistema.EncontrarPorId(B.IdPadre);
                        if (hijo == null)
                        {
                            Interaction.WriteLine($"Error al recuperar la red");
                            return;
                        }
                        EBomba.EditarNumeracion(SD, contenidoAntiguo, B, hijo);
                        SD.GuardarDB();
                    }

                    V = SD.RepositorioValvula.EncontrarPorId(EncontradoT.Id);
                    if (V != null)
                    {
                        Sistema hijo = SD.RepositorioSistema.EncontrarPorId(V.IdPadre);
                        if (hijo == null)
                        {
                            Interaction.WriteLine($"Error al recuperar la red");
                            return;
                        }
                        EValvula.EditarNumeracion(SD, contenidoAntiguo, V, hijo);
                        SD.GuardarDB();
                    }
                }
                // GuardarDB is called at the end of every pass, including passes where the picked
                // entity matched no repository.
                SD.GuardarDB();
            }
        }

        /// <summary>
        /// Locates a pipe by its identifier. The user picks any element to identify the network,
        /// types an identifier, and the view zooms to that element's polyline.
        /// </summary>
        [CommandMethod("HTPSP_TUBERIA_LOCALIZAR")]
        public void TuberiaLocalizar()
        {
            ObjectId objectId = Interaction.GetEntity("Seleccione un elemento del sistema...\n");
            if (ObjectId.Null != objectId)
            {
                // ObtenerId returns a LiteDB id. The null check skips EncontrarPorId when the
                // handle is not registered to any Sistema.
                LiteDB.ObjectId redId = SD.RepositorioSistema.ObtenerId(objectId.Handle.Value.ToString());
                Sistema R = redId == null ? null : SD.RepositorioSistema.EncontrarPorId(redId);
                if (R == null)
                {
                    Interaction.WriteLine($"Elemento invalido");
                }
                else
                {
                    string PIdea = Interaction.GetString($"\nIndique el identificador de la Tuberia a buscar...\n");
                    if (PIdea != null)
                    {
                        ElementoT E = ESistema.BuscarElementoT(R, PIdea);
                        if (E == null)
                        {
                            Interaction.WriteLine($"\nElemento no encontrado\n");
                            return;
                        }
                        if (E != null)
                        {
                            // Maps the stored polyline handle back to an AutoCAD ObjectId. When it
                            // comes back as ObjectId.Null, the zoom is skipped without any
                            // message.
                            ObjectId idTuberia = EElemento.getObjectIdACAD(E.Polilinea.Handle);
                            if (idTuberia != ObjectId.Null)
                                Dreambuild.AutoCAD.Interaction.ZoomObjects(new ObjectId[] { idTuberia }.ToList());
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Replaces a picked pump or valve with a plain pipe. The new pipe joins the same start and
        /// end nodes along the same points and inherits the element's name; for a valve it also
        /// takes the diameter. The Sistema is re-read by Id before its lists are edited. The
        /// element is removed from the list and its drawing and record deleted before the new pipe
        /// is saved, drawn, updated and added. ActualizarSistema then stores the edited lists.
        /// </summary>
        [CommandMethod("HTPSP_TUBERIA_CONVERTIR")]
        public void TuberiaConvertir()
        {
            ObjectId objectId = Interaction.GetEntity("Seleccione una Bomba/Válvula...");
            if (ObjectId.Null == objectId)
                return;

            ElementoT encontradoT = null;
            string contenidoAntiguo = "_N/A";

            Sistema r = SD.RepositorioSistema.ObtenerPorHandle(objectId.Handle.Value.ToString());
            if (r == null)
            {
                Interaction.WriteLine($"Error al recuperar la red");
                return;
            }
            Bomba B = SD.RepositorioBomba.ObtenerPorHandle(objectId.Handle.Value.ToString());
            if (B != null)
            {
                ElementoC nodoI = ESistema.getElementoC(SD, B.Inicial);
                ElementoC nodoF = ESistema.getElementoC(SD, B.Final);

                // If either end node cannot be resolved, the command stops before anything is
                // created or deleted.
                if (nodoI == null || nodoF == null)
                {
                    Interaction.WriteLine($"Error al recuperar los nodos");
                    return;
                }
                Tuberia ramal = ETuberia.CrearTuberia(nodoI, nodoF, EElemento.getPuntos(B), r);
                ramal.Nombre = B.Nombre;
                // The new pipe's upper label is set to the literal "[]".
                ramal.EtiquetaSuperior.Texto.Contenido = "[]";
                // For example, Nombre "P-3" with Longitud 12.345 gives "[ID: P-3] [L: 12.35]". The
                // N2 format uses the current culture, so 1234.5 shows as "1,234.50" under an
                // English culture.
                ramal.EtiquetaInferior.Texto.Contenido = $"[ID: {ramal.Nombre}] [L: {ramal.Longitud.ToString("N2")}]";

                r = SD.RepositorioSistema.EncontrarPorId(r.Id);

                // The loop keeps the last index whose Id equals the pump's Id. If it stays at -1,
                // the pump is not in this Sistema's Bombas, and the command reports an error
                // without deleting anything.
                int posicion = -1;
                for (int i = 0; i < r.Bombas.Count; i++)
                {
                    if (r.Bombas[i].Id.Equals(B.Id))
                        posicion = i;
                }

                if (posicion != -1)
                {
                    r.Bombas.RemoveAt(posicion);
                    EBomba.EliminarDibujoBomba(SD, B, r);
                    EBomba.EliminarBomba(SD, B);

                    ETuberia.GuardarTuberia(SD, ramal);
                    ETuberia.DibujarTuberia(SD, ramal, r);
                    ETuberia.ActualizarTuberia(SD, ramal);

                    r.Tuberias.Add(ramal);

                    ESistema.ActualizarSistema(SD, r);
                }
                else
                {
                    Interaction.WriteLine($"Error al Convertir [{B.Nombre}]");
                    return;
                }
            }
            // The valve lookup runs after the pump branch as a separate check, using the same
            // handle and the same Sistema variable.
            Valvula V = SD.RepositorioValvula.ObtenerPorHandle(objectId.Handle.Value.ToString());
            if (V != null)
            {
                ElementoC nodoI = ESistema.getElementoC(SD, V.Inicial);
                ElementoC nodoF = ESistema.getElementoC(SD, V.Final);

                if (nodoI == null || nodoF == null)
                {
                    Interaction.WriteLine($"Error al recuperar los nodos");
                    return;
                }
                Tuberia ramal = ETuberia.CrearTuberia(nodoI, nodoF, EElemento.getPuntos(V), r);
                ramal.Nombre = V.Nombre;
                ramal.Diametro = V.Diametro;
                ramal.EtiquetaSuperior.Texto.Contenido = "[]";
                ramal.EtiquetaInferior.Texto.Contenido = $"[ID: {ramal.Nombre}] [L: {ramal.Longitud.ToString("N2")}]";

                r = SD.RepositorioSistema.EncontrarPorId(r.Id);

                // Same search as for pumps but over Valvulas. A missing valve leaves the drawing
                // and records untouched.
                int posicion = -1;
                for (int i = 0; i < r.Valvulas.Count; i++)
                {
                    if (r.Valvulas[i].Id.Equals(V.Id))
                        posicion = i;
                }

                if (posicion != -1)
                {
                    r.Valvulas.RemoveAt(posicion);
                    EValvula.EliminarDibujoValvula(SD, V, r);
                    EValvula.EliminarValvula(SD, V);

                    ETuberia.GuardarTuberia(SD, ramal);
                    ETuberia.DibujarTuberia(SD, ramal, r);
                    ETuberia.ActualizarTuberia(SD, ramal);

                    r.Tuberias.Add(ramal);

                    ESistema.ActualizarSistema(SD, r);
                }
                else
                {
                    Interaction.WriteLine($"Error al Convertir [{V.Nombre}]");
                    return;
                }
            }
        }

        /// <summary>
        /// Deletes a pipe. Its name is removed from IdsElementosT and the pipe from Tuberias, then
        /// its drawing and stored record are deleted. lastTestMethod records the last step reached,
        /// so the catch block can pass it to VerError together with the exception. GuardarDB runs
        /// even when the pipe was not found.
        /// </summary>
        [CommandMethod("HTPSP_TUBERIA_ELIMINAR")]
        public void TuberiaEliminar()
        {
            string lastTestMethod = "0";
            try
            {
                ObjectId ts = Interaction.GetEntity("Seleccione una Tuberia...");
                if (ObjectId.Null == ts)
                    return;
                lastTestMethod = "1";
                Tuberia tuberia = SD.RepositorioTuberia.ObtenerPorHandle(ts.Handle.Value.ToString());
                if (tuberia != null)
                {
                    lastTestMethod = "2";
                    Sistema R = SD.RepositorioSistema.EncontrarPorId(tuberia.IdPadre);
                    lastTestMethod = "3";
                    if (R == null)
                    {
                        Interaction.WriteLine($"Error al recuperar la red");
                        return;
                    }
                    lastTestMethod = "4";
                    // The name is removed first so the identifier is no longer recorded for this
                    // Sistema.
                    R.IdsElementosT.Remove(tuberia.Nombre);
                    lastTestMethod = "5";

                    lastTestMethod = "6";
                    R.Tuberias.Remove(tuberia);

                    lastTestMethod = "7";
                    // The drawing is removed while R is still available to EliminarDibujoTuberia,
                    // and before the stored record is deleted.
                    ETuberia.EliminarDibujoTuberia(SD, tuberia, R);
                    lastTestMethod = "8";
                    ETuberia.EliminarTuberia(SD, tuberia);
                    lastTestMethod = "9";
                    EElemento.VerTuberia(tuberia);
                    lastTestMethod = "10";
                }
                else
                    Interaction.WriteLine($"No encontrado");
                SD.GuardarDB();
            }
            catch (System.Exception ex)
            {
                EElemento.VerError(ex, lastTestMethod);
            }
        }

        [CommandMethod("HTPSP_DEMANDA_TUBERIA")]
        public void DemandaTuberia()
        {

        }

        #endregion

        #region Embalses

        /// <summary>
        /// Inserts a reservoir into the network of a picked element. The Sistema is found by that
        /// element's handle, then the user picks the reservoir's position. InsertarEmbalse does the
        /// creation.
        /// </summary>
        [CommandMethod("HTPSP_EMBALSE_INSERTAR")]
        public void EmbalseInsertar()
        {
            ObjectId sistemaID = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null != sistemaID)
            {
                Sistema R = SD.RepositorioSistema.ObtenerPorHandle(sistemaID.Handle.Value.ToString());
                if (R == null)
                {
                    Interaction.WriteLine($"Elemento invalido");
                }
                else
                {
                    Point3d ubi = Interaction.GetPoint("Indica la posición del Embalse...");
                    // A null point from the prompt is reported, and no reservoir is inserted.
                    if (ubi.IsNull()) Interaction.WriteLine($"No se seleccionó un punto valido");
                    else SistemaComandos.InsertarEmbalse(SD, ubi, R);
                }
            }
        }

        [CommandMethod("HTPSP_EMBALSE_NUMERACION_EDITAR")]
        public void EmbalseEditarNumeracion()
        {

        }

        [CommandMethod("HTPSP_EMBALSE_LOCALIZAR")]
        public void EmbalseLocalizar()
        {

        }

        #endregion
    }
}
