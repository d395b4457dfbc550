/*
 * Defines AutoCAD commands that act on a selected entity of a pressurized network: configuring,
 * deleting or creating pumps from a pipe or valve, running the network calculation, opening the
 * review form, and several registered commands with empty bodies. Each command asks for an entity
 * and resolves its domain object through the repositories on SD, keyed by the entity's handle as a
 * decimal string. It then finds the owning Sistema, changes the model and the drawing, and
 * persists with SD.GuardarDB. Drawing and record updates go through the EBomba, ETuberia, EValvula
 * and ESistema helpers, each of which receives SD.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;
using Dreambuild.AutoCAD;
using RalmeRio;
using RalmeRio.Implementaciones.SistemasPresurizados;
using RalmeRio.Interfaces;
using MileLio.SPE.ElementosFisicos;
using ZennoZa;
using ZennoZa.Elementos;
using VelviLia.Formularios;
using System;
using System.Collections.Generic;

namespace VelviLia
{
    public partial class Comandos
    {

        /// <summary>
        /// Lets the user edit a pump through a dialog; nothing is changed or saved unless the
        /// dialog returns OK.
        /// </summary>
        [CommandMethod("HTPSP_BOMBA_CONFIGURAR")]
        public void BombaConfigurar()
        {
            var OB = Interaction.GetEntity("Seleccione una Bomba...");
            if (ObjectId.Null == OB) return;

            // Handle.Value.ToString() gives the decimal form of the handle, which is the key every
            // repository lookup in this class uses.
            Bomba B = SD.RepositorioBomba.ObtenerPorHandle(OB.Handle.Value.ToString());
            if (B != null)
            {
                Sistema S = SD.RepositorioSistema.EncontrarPorId(B.IdPadre);
                if (S == null) { Interaction.WriteLine("Error al recuperar la red"); return; }

                FormularioParaLaConfiguracionDeBomba GUI = new FormularioParaLaConfiguracionDeBomba(B, S, SD);
                if (GUI.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The form's values are copied into B first, so the label texts regenerated
                    // next reflect the new configuration.
                    GUI.CargarInformacionABomba();

                    B.EtiquetaInferior.Texto.Contenido = EBomba.GenerarTextoEtiquetaInferior(B);
                    B.EtiquetaSuperior.Texto.Contenido = EBomba.GenerarTextoEtiquetaSuperior(B);

                    // The drawing is refreshed before the pump record is updated and the database
                    // is saved.
                    EBomba.ActualizarDibujoBomba(SD, B, S);
                    EBomba.ActualizarBomba(SD, B);

                    SD.GuardarDB();
                }

            }
            else Interaction.WriteLine("No encontrado");
        }




        /// <summary>
        /// Removes a pump from its network. Paso records the last step reached, so
        /// EElemento.VerError can report where an exception happened; for example, a failure inside
        /// EliminarDibujoBomba reports "7".
        /// </summary>
        [CommandMethod("HTPSP_BOMBA_ELIMINAR")]
        public void BombaEliminar()
        {
            string Paso = "0";
            try
            {

                var O = Interaction.GetEntity("Seleccione una Tuberia...");
                if (ObjectId.Null == O) return;
                Paso = "1";

                Bomba B = SD.RepositorioBomba.ObtenerPorHandle(O.Handle.Value.ToString());
                if (B != null)
                {
                    Paso = "2";
                    Sistema S = SD.RepositorioSistema.EncontrarPorId(B.IdPadre);
                    Paso = "3";
                    if (S == null) { Interaction.WriteLine("Error al recuperar la red"); return; }
                    Paso = "4";

                    // The pump's name is removed from the system's element list and the system
                    // drawings are refreshed before the pump itself leaves S.Bombas.
                    S.IdsElementosT.Remove(B.Nombre);
                    Paso = "5";

                    ESistema.ActualizarDibujosDeSistema(SD, S, false);
                    Paso = "6";
                    S.Bombas.Remove(B);
                    Paso = "7";

                    EBomba.EliminarDibujoBomba(SD, B, S);
                    Paso = "8";
                    EBomba.EliminarBomba(SD, B);
                    Paso = "10";
                }
                else Interaction.WriteLine("No encontrado");


                // This also runs when no pump was found, saving without changes.
                SD.GuardarDB();
            }
            catch (System.Exception ex)
            {
                EElemento.VerError(ex, Paso);
            }
        }


        /// <summary>
        /// Registered with an empty body, so running this command does nothing.
        /// </summary>
        [CommandMethod("HTPSP_BOMBA_LOCALIZAR")]
        public void BombaLocalizar()
        {

        }



        /// <summary>
        /// Replaces a selected pipe or valve with a pump that keeps its name, end nodes and points.
        /// The pipe branch and the valve branch run one after another on the same handle, so the
        /// valve lookup happens even after a pipe was converted.
        /// </summary>
        [CommandMethod("HTPSP_BOMBA_CONVERTIR")]
        public void BombaConvertir()
        {
            var O = Interaction.GetEntity("Seleccione una Tuberia/Válvula...");
            if (ObjectId.Null == O) return;

            // The owning system is resolved from the handle first; without it, neither branch
            // runs.
            Sistema S = SD.RepositorioSistema.ObtenerPorHandle(O.Handle.Value.ToString());
            
            if (S == null) { Interaction.WriteLine("Error al recuperar la red"); return; }

            Tuberia T = SD.RepositorioTuberia.ObtenerPorHandle(O.Handle.Value.ToString());
            if (T != null)
            {


                ElementoC AI = ESistema.getElementoC(SD, T.Inicial);
                ElementoC AF = ESistema.getElementoC(SD, T.Final);

                if (AI == null || AF == null)
                {
                    Interaction.WriteLine("Error al recuperar los nodos");
                    return;
                }

                // The pump is built from the pipe's start and end connection elements and its
                // points. The upper label starts as "-" and the lower one shows the pipe name; for
                // example, a pipe named T-12 gives "[ID: T-12]".
                Bomba B = EBomba.CrearBomba(AI, AF, EElemento.getPuntos(T), S);
                B.Nombre = T.Nombre;
                B.EtiquetaSuperior.Texto.Contenido = "-";
                B.EtiquetaInferior.Texto.Contenido = "[ID: " + T.Nombre + "]";

                // S is looked up again by Id, so the index search and removal below work on the
                // instance the repository returns for that Id.
                S = SD.RepositorioSistema.EncontrarPorId(S.Id);

                // Contador keeps the last index whose Id matches T.Id. It stays -1 when the pipe
                // is not listed, which aborts the conversion with a message.
                int Contador = -1;
                for (int i = 0; i < S.Tuberias.Count; i++)
                {
                    if (S.Tuberias[i].Id.Equals(T.Id)) Contador = i;
                }

                if (Contador != -1)
                {
                    S.Tuberias.RemoveAt(Contador);
                    ETuberia.EliminarDibujoTuberia(SD, T, S);
                    ETuberia.EliminarTuberia(SD, T);

                    // The pump is saved before it is drawn and updated, and only then added to
                    // S.Bombas before the whole system is updated.
                    EBomba.GuardarBomba(SD, B);
                    EBomba.DibujarBomba(SD, B, S);
                    EBomba.ActualizarBomba(SD, B);

                    S.Bombas.Add(B);

                    ESistema.ActualizarSistema(SD, S);
                }
                else
                {
                    Interaction.WriteLine("Error al Convertir [" + T.Nombre + "]");
                    return;
                }
            }
            Valvula A = SD.RepositorioValvula.ObtenerPorHandle(O.Handle.Value.ToString());
            if(A!=null)
            {
                ElementoC AI = ESistema.getElementoC(SD, A.Inicial);
                ElementoC AF = ESistema.getElementoC(SD, A.Final);

                // Unlike the pipe branch, a missing node here only prints a message and falls
                // through to the end of the method.
                if (AI == null || AF == null)
                {
                    Interaction.WriteLine("Error al recuperar los nodos");
                    
                }
                else
                {
                    Bomba B = EBomba.CrearBomba(AI, AF, EElemento.getPuntos(A), S);
                    B.Nombre = A.Nombre;
                    B.EtiquetaSuperior.Texto.Contenido = "-";
                    B.EtiquetaInferior.Texto.Contenido = "[ID: " + A.Nombre + "]";

                    S = SD.RepositorioSistema.EncontrarPorId(S.Id);

                    int Contador = -1;
                    for (int i = 0; i < S.Valvulas.Count; i++)
                    {
                        if (S.Valvulas[i].Id.Equals(A.Id)) Contador = i;
                    }

                    if (Contador != -1)
                    {
                        S.Valvulas.RemoveAt(Contador);
                        EValvula.EliminarDibujoValvula(SD, A, S);
                        EValvula.EliminarValvula(SD, A);

                        EBomba.GuardarBomba(SD, B);
                        EBomba.DibujarBomba(SD, B, S);
                        EBomba.ActualizarBomba(SD, B);

                        S.Bombas.Add(B);

                        ESistema.ActualizarSistema(SD, S);
                    }
                    else
                    {
                        Interaction.WriteLine("Error al Convertir [" + A.Nombre + "]");
                        
                    }
                }
            }

        }

        /// <summary>
        /// Calculation proceeds only if an entity is picked, its system is found,
        /// SistemaComandos.Revisar passes and the project-data form returns OK.
        /// </summary>
        [CommandMethod("HTPSP_CALCULAR")]
        public void Calcular()
        {
            var O = Interaction.GetEntity("Seleccione un elemento del sistema...");

            if (ObjectId.Null != O)
            {
                // Saving before building a new RepositorioSistema on SD.DB means the lookup below
                // reads the state just written.
                SD.GuardarDB();
                
                RalmeRio.Implementaciones.SistemasPresurizados.RepositorioSistema RDS = new RalmeRio.Implementaciones.SistemasPresurizados.RepositorioSistema(SD.DB);
                Sistema S = RDS.ObtenerPorHandle(O.Handle.Value.ToString());
                if(S!=null)
                {
                    if(SistemaComandos.Revisar(SD,S))
                    {
                        FormularioParaLaConfiguracionDeDatosDeProyecto form = new FormularioParaLaConfiguracionDeDatosDeProyecto(S);
                        if(form.ShowDialog()==System.Windows.Forms.DialogResult.OK)
                        {
                            // The calculation returns the system used from here on, so S is
                            // reassigned to it.
                            S = SistemaComandos.Carcular(SD, S);

                            // A spreadsheet report is made only when GenerarMemoria is set. The
                            // project is uploaded with the form's materials only when static
                            // diameters are not used.
                            if (S.GenerarMemoria)
                            {
                                Excel E = new Excel(false,S);
                                E.CrearExcel();
                                if (!S.Opciones.UsarDiametroEstatico)
                                {
                                    Servicios.SubirProyecto(S, form.GetMateriales());
                                }
                            }

                            SD.GuardarDB();
                        }
                    }
                    

                }

            }
        }


        /// <summary>
        /// Opens the review form for the system owning the selected entity. It returns silently
        /// when nothing is selected or no system is found.
        /// </summary>
        [CommandMethod("HTPSP_REVISION")]
        public void Revisar()
        {
            var O = Interaction.GetEntity("Seleccione un sistema...");
            if (ObjectId.Null == O) return;

            Sistema S = SD.RepositorioSistema.ObtenerPorHandle(O.Handle.Value.ToString());
            if (S == null) return;
            FormularioParaLaRevisionDeRed F = new FormularioParaLaRevisionDeRed(S, SD);
            F.ShowDialog();


        }





        /// <summary>
        /// The hydraulic-profile commands and the exterior-connection command are registered with
        /// empty bodies, so running them does nothing.
        /// </summary>
        [CommandMethod("HTPSP_PERFILHIDRAULICO_GENERAR")]
        public void PerfilGenerar()
        {
            
        }



        [CommandMethod("HTPSP_PERFILHIDRAULICO_EDITAR")]
        public void PerfilEditar()
        {
            
        }




        [CommandMethod("HTPSP_PERFILHIDRAULICO_ELIMINAR")]
        public void PerfilEliminar()
        {
            
        }




        [CommandMethod("HTPSP_GEOMETRIA_CONEXION_INSERTAR_EXTERIOR")]
        public void GeometriaInsertarConexionExterior()
        {
           
        }


    }
}
