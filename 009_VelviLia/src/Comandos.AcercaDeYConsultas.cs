/*
 * Defines AutoCAD commands and console helpers for inspecting a pressurized-system model that is
 * linked to drawing entities. Most routines follow the same path. The user picks an entity, and
 * its handle, turned into a decimal string, is used as the key to fetch a pipe or system record
 * through the shared SD data service. The result is then printed to the command line, edited in a
 * transaction or passed to a form. Only methods carrying a CommandMethod attribute here are
 * exposed as typed commands. The static Ver* helpers at the end format one record each and are
 * called from the instance routines.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Autodesk.AutoCAD.Runtime;
using AcGe = Autodesk.AutoCAD.Geometry;
using AcDb = Autodesk.AutoCAD.DatabaseServices;
using AcDbx = Autodesk.AutoCAD.DatabaseServices.Filters;
using AcWin = Autodesk.AutoCAD.Windows;
using AcWinD = Autodesk.AutoCAD.Windows.Data;

using NetTopologySuite.Geometries;

using GALDANEXFormularios = VelviLia.Formularios;

using SDSP = RalmeRio.ServicioDatosSP;

using AU = Dreambuild.AutoCAD.Interaction;

using GALDANEXCommon;
using MileLio;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE;
using MileLio.SPE.ElementosFisicos;

using RalmeRio.Implementaciones.SistemasPresurizados;

using ZennoZa;
using ZennoZa.Elementos;
using NetTopologySuite.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.Windows;
using System.Windows;
using System.Drawing;
using MileLio.Topografia.Geometrias;
using MileLio.Topografia;

namespace VelviLia
{
    public partial class Comandos
    {
        /// <summary>
        /// Single data-service instance built with the module identifier; every repository lookup,
        /// the review form and GuardarDB share it, so records read in one routine come from the
        /// same service used by the others.
        /// </summary>
        private SDSP SD = new SDSP(GALDANEXCommon.Variables.ModuloSistemasPresurizados);
        /// <summary>
        /// Registered command whose body is empty, so running it returns at once.
        /// </summary>
        [CommandMethod("HTPSP_DATOS_TIEMPO")]
        public void DatosTiempo()
        {
        }

        [CommandMethod("HTPSP_COTIZAR")]
        public void Cotizar()
        {
            // The only effect of this command is writing a line break to the command line.
            Dreambuild.AutoCAD.Interaction.WriteLine("\n");
        }

        [CommandMethod("HTPSP_ACERCA_DE")]
        public void AcercaDe()
        {
           // ShowDialog is modal, so the command does not return until the about form is closed.
           VelviLia.Formularios.FormularioParaVerAcercaDe F = new VelviLia.Formularios.FormularioParaVerAcercaDe();
            F.ShowDialog();
        }

        public void InsertarBloque()
        {
            // GetEntity returns ObjectId.Null when the user cancels, which skips everything below.
            var ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione una tuberia del sistema...");
            if (ObjetoSeleccionado != ObjectId.Null)
            {
                WKTReader reader = new WKTReader();
                // The block definition is brought in from the fixed bundle path before the pipe
                // lookup, so this call runs even when the picked entity turns out not to be a
                // pipe.
                ObjectId Id = Dreambuild.AutoCAD.Draw.BlockInDwg("HTPSPBomba", @"C:\Program Files\Autodesk\ApplicationPlugins\GALDANEX.Bundle\Contents\SistemasPresurizados\Bloque.dwg");


                // Handle.Value is a long and ToString writes it in decimal, so a handle shown as
                // hex 2A in AutoCAD is looked up as "42".
                MileLio.SPE.ElementosFisicos.Tuberia Tub = SD.RepositorioTuberia.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
                if (Tub != null)
                {
                    // Prints the pipe's fields first; VerTuberia dereferences both labels and the
                    // polyline, so those must be set.
                    VerTuberia(Tub);
                    // The stored geometry is WKT; only a LineString result gets a block, and any
                    // other geometry type leaves the pipe printed but nothing inserted.
                    if (reader.Read(Tub.Polilinea.Geometria) is LineString linea)
                    {
                        // This Line is never added to the database; it exists only to read Angle,
                        // the XY-plane angle of the chord from start to end point, e.g. (0,0) to
                        // (10,10) gives π/4 ≈ 0.785 rad. Z is forced to 0.
                        Autodesk.AutoCAD.DatabaseServices.Line lineCAD = Dreambuild.AutoCAD.NoDraw.Line(new Point3d(linea.StartPoint.X, linea.StartPoint.Y, 0), new Point3d(linea.EndPoint.X, linea.EndPoint.Y, 0));

                        // For a straight two-point pipe (0,0)-(10,0) the centroid is (5,0), so the
                        // block sits at the pipe's midpoint.
                        Point3d center = new Point3d(linea.Centroid.X, linea.Centroid.Y, 0);
                        // Rotated to lie along the pipe and scaled uniformly by 10 in X, Y and Z.
                        BlockReference ToInsert = new BlockReference(center, Id)
                        {
                            Rotation = lineCAD.Angle,
                            ScaleFactors = new Scale3d(10)
                        };
                        // Adds the reference to whichever space is current when the routine runs.
                        Dreambuild.AutoCAD.Draw.AddToCurrentSpace(ToInsert);
                    }
                }
           }
        }

        [CommandMethod("HTPSPE_Ver")]
        public void Version() {
            // The version text is a fixed literal, not read from the assembly.
            Dreambuild.AutoCAD.Interaction.WriteLine("VERSION: 2.1.3");
        }

        public void VerInfo()
        {

            // Prints both the decimal handle value, the same form used as repository key
            // elsewhere, and the session ObjectId, which helps match a drawing entity to its
            // stored record.
            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un elemento...");
            if (ObjetoSeleccionado != ObjectId.Null)
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("Handle:" + ObjetoSeleccionado.Handle.Value.ToString() + " \nID: " + ObjetoSeleccionado.ToString());
            }
        }

        public void VerSistemas()
        {
        }

        public void VerMaterial()
        {
            // Any entity whose handle maps to a system record works; other handles print "Elemento
            // invalido".
            var ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjetoSeleccionado != ObjectId.Null)
            {
                Sistema s = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
                if (s == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Elemento invalido"); return; }
                Dreambuild.AutoCAD.Interaction.WriteLine("Inicial: " + s.Opciones.NumeroInicialDeConexiones);
                // Each id in IdsElementosC is printed on its own line in square brackets.
                foreach (var o in s.IdsElementosC) { Dreambuild.AutoCAD.Interaction.WriteLine("\n[" + o + "]"); }
            }
        }

        public void Linea()
        {

            // Taken before the pick so the transaction below runs on the working database.
            AcDb.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un sistema...");
            if (ObjetoSeleccionado == ObjectId.Null) { return; }
            List<MileLio.SPE.ElementosFisicos.Tuberia> Tubos = new List<MileLio.SPE.ElementosFisicos.Tuberia>();
            // The pick must be the pipe's own keyed entity; if no pipe matches, the routine exits
            // without opening a transaction or showing the dialog.
            MileLio.SPE.ElementosFisicos.Tuberia T = SD.RepositorioTuberia.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
            if (T == null) { return; }
  
            // The transaction is open while the color dialog is shown and is passed into
            // ActualizarColorPolilinea so the color change is made inside it.
            using (var trans = db.TransactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.Windows.ColorDialog clor = new Autodesk.AutoCAD.Windows.ColorDialog();
                if(clor.ShowDialog() == DialogResult.OK)
                {
                    SistemaComandos.ActualizarColorPolilinea(T.Polilinea, clor.Color, true, trans);
                }
                // Commit runs whether or not the user confirmed the dialog; after a cancel nothing
                // was changed inside the transaction.
                trans.Commit();
            }
        }

        public void Ventana()
        {

            AcDb.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
           
            // The picked handle must belong to a system record; otherwise the routine returns
            // silently without opening the form.
            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un sistema...");
            if (ObjetoSeleccionado == ObjectId.Null) { return; }
           
            MileLio.SPE.ElementosFisicos.Sistema 
                S = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
            if (S == null) { return; }
           
            // The form receives this SD instance rather than a new one, so it works against the
            // same data service as the commands.
            Formularios.FormularioParaLaRevisionDeRed f = new Formularios.FormularioParaLaRevisionDeRed(S, this.SD);
            f.ShowDialog();
        }

        [CommandMethod("HTPSPE_RIBBON")]
        public void CargarRibbon()
        {
            // Builds the ribbon through ZennoZa with both flags false.
            ZennoZa.Ribbon.CreateRibbon(false,false);
            
        }

        public void GuardarDB()
        {
            // Delegates persistence entirely to the shared data service.
            SD.GuardarDB();
        }

        public void Patrones()
        {
            // FontConverter turns a font description string into a System.Drawing.Font.
            FontConverter Convertidor = new FontConverter();

            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjetoSeleccionado != ObjectId.Null)
            {
                // A fresh repository is built over SD.DB instead of using SD.RepositorioSistema,
                // but it reads the same database.
                var repo = new RepositorioSistema(SD.DB);
                Sistema s = repo.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
                if (s != null)
                {
                    // Echoes the raw stored font string before either conversion, so the input can
                    // be compared with both parsed results.
                    Dreambuild.AutoCAD.Interaction.WriteLine(s.EstiloTextoDeConexion_Numeracion.Fuente);
                    // ConvertFromString parses with the current culture and
                    // ConvertFromInvariantString with the invariant culture; printing both shows
                    // whether the stored string depends on the culture's separators.
                    Font r1 = (Convertidor.ConvertFromString(s.EstiloTextoDeConexion_Numeracion.Fuente) as Font);
                    Font r2 = (Convertidor.ConvertFromInvariantString(s.EstiloTextoDeConexion_Numeracion.Fuente) as Font);
                    // The "as Font" cast yields null when the converter returns no Font, which is
                    // reported as "R1 null" or "R2 null".
                    if (r1 == null) Dreambuild.AutoCAD.Interaction.WriteLine("R1 null");
                    else Dreambuild.AutoCAD.Interaction.WriteLine("R1: " + r1.Name + " : " + r1.Size);

                    if (r2 == null) Dreambuild.AutoCAD.Interaction.WriteLine("R2 null");
                    else Dreambuild.AutoCAD.Interaction.WriteLine("R2: " + r2.Name + " : " + r2.Size);

                }




            }


        }

        public void VerValvula()
        {
            // Same pick-then-lookup pattern as the other Ver* routines; the handle is echoed first
            // so it is visible even when the lookup fails.
            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un sistema...");
            if (ObjetoSeleccionado == ObjectId.Null) { return; }
            Dreambuild.AutoCAD.Interaction.WriteLine("ID: " + ObjetoSeleccionado.Handle.Value.ToString());

            Sistema S = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
            if (S == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Elemento invalido"); return; }
            // Each valve of the system is printed by EElemento.VerValvula; a system with no valves
            // prints only the handle line.
            foreach (MileLio.SPE.ElementosFisicos.Valvula V in S.Valvulas)
            {
                EElemento.VerValvula(V);
            }
        }

        public void VerEmbalse()
        {
            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un sistema...");
            if (ObjetoSeleccionado == ObjectId.Null) { return; }
            Dreambuild.AutoCAD.Interaction.WriteLine("ID: " + ObjetoSeleccionado.Handle.Value.ToString());

            Sistema S = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
            if (S == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Elemento invalido"); return; }
            // Lists every reservoir of the system through EElemento.VerEmbalse.
            foreach (MileLio.SPE.ElementosFisicos.Embalse E in S.Embalses)
            {
                EElemento.VerEmbalse(E);
            }
        }

        public void VerDeposito()
        {
            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un sistema...");
            if (ObjetoSeleccionado == ObjectId.Null) { return; }
            Dreambuild.AutoCAD.Interaction.WriteLine("ID: " + ObjetoSeleccionado.Handle.Value.ToString());

            Sistema S = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
            if (S == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Elemento invalido"); return; }
            // Lists every tank of the system through EElemento.VerDeposito.
            foreach (MileLio.SPE.ElementosFisicos.Deposito D in S.Depositos)
            {
                EElemento.VerDeposito(D);
            }
        }

        public void VerBomba()
        {
            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un sistema...");
            if (ObjetoSeleccionado == ObjectId.Null) { return; }
            Dreambuild.AutoCAD.Interaction.WriteLine("ID: " + ObjetoSeleccionado.Handle.Value.ToString());

            Sistema S = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
            if (S == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Elemento invalido"); return; }
            // Lists every pump of the system through EElemento.VerBomba.
            foreach (MileLio.SPE.ElementosFisicos.Bomba V in S.Bombas)
            {
                EElemento.VerBomba(V);
            }
        }

        public void VerEstiloDeTexto()
        {
            var ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjetoSeleccionado != ObjectId.Null)
            {
                Sistema s = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
                if (s == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Elemento invalido"); ; return; }
                // Shows only the pipe annotation text style, not the connection numbering style
                // read in Patrones.
                EElemento.VerEstiloTexto(s.EstiloTextoDeTuberia_Anotacion);
            }
        }

        public void VerEtiquetaSup()
        {
            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione una Elemento T...");
            if (ObjetoSeleccionado == ObjectId.Null) { return; }
            // The system lookup acts only as a gate: when the handle maps to no system the routine
            // stops before asking ESistema for the element.
            Sistema S = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
            if (S == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar la red"); return; }
            // ESistema.getElementoT is given the raw Handle, not its decimal string, together with
            // SD.
            ElementoT T = ESistema.getElementoT(SD, ObjetoSeleccionado.Handle);
            // Prints the upper label as a Dimension record through VerEtiquetaConexion.
            VerEtiquetaConexion(T.EtiquetaSuperior);
        }
        public void VerEtiquetaInf()
        {
            ObjectId ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione una Elemento T...");
            if (ObjetoSeleccionado == ObjectId.Null) { return; }
            Sistema S = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
            if (S == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Error al recuperar la red"); return; }
            ElementoT T = ESistema.getElementoT(SD, ObjetoSeleccionado.Handle);
            // Same as VerEtiquetaSup but prints the lower label.
            VerEtiquetaConexion(T.EtiquetaInferior);
        }

        public void VerEstiloDeDimencion()
        {
            var ObjetoSeleccionado = Dreambuild.AutoCAD.Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjetoSeleccionado != ObjectId.Null)
            {
                // Prints the upper then the lower dimension style, with an underscore rule between
                // them so the two blocks can be told apart.
                Sistema s = SD.RepositorioSistema.ObtenerPorHandle(ObjetoSeleccionado.Handle.Value.ToString());
                if (s == null) { Dreambuild.AutoCAD.Interaction.WriteLine("Elemento invalido"); }
                else
                {
                    EElemento.VerEstiloDeDimension(s.EstiloDimension_Superior);
                    Dreambuild.AutoCAD.Interaction.WriteLine("________________");
                    EElemento.VerEstiloDeDimension(s.EstiloDimension_Inferior);
                }
            }
        }

        /// <summary>
        /// Called by InsertarBloque before placing the block; it reads the handles of both labels
        /// and the polyline, so each of those must be non-null.
        /// </summary>
        public static void VerTuberia(Tuberia T)
        {
            Dreambuild.AutoCAD.Interaction.WriteLine("------------------------");
            Dreambuild.AutoCAD.Interaction.WriteLine("Nombre: " + T.Nombre);
            Dreambuild.AutoCAD.Interaction.WriteLine("Id: " + T.Id);
            Dreambuild.AutoCAD.Interaction.WriteLine("IdPadre: " + T.IdPadre);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaInferior: " + T.EtiquetaInferior.Handle);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaSuperior: " + T.EtiquetaSuperior.Handle);
            Dreambuild.AutoCAD.Interaction.WriteLine("Polilinea: " + T.Polilinea.Handle);
            
        }

        /// <summary>
        /// Reads the circle and every nested part of EtiquetaConexion, so each nested label and
        /// text must be set before it is called.
        /// </summary>
        public static void VerConexion(Conexion C)
        {
            Dreambuild.AutoCAD.Interaction.WriteLine("Circulo: " + C.Circulo.Handle);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaConexion.Id: " + C.EtiquetaConexion.Id);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaConexion.Superior: " + C.EtiquetaConexion.Superior.Id);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaConexion.Media: " + C.EtiquetaConexion.Media.Id);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaConexion.Inferior: " + C.EtiquetaConexion.Inferior.Id);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaConexion.NumeroDeNodo: " + C.EtiquetaConexion.NumeroDeNodo.Contenido);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaConexion.CotaDeTerreno: " + C.EtiquetaConexion.CotaDeTerreno.Contenido);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaConexion.CotaPiezometrica: " + C.EtiquetaConexion.CotaPiezometrica.Contenido);
            Dreambuild.AutoCAD.Interaction.WriteLine("EtiquetaConexion.Altura: " + C.EtiquetaConexion.Altura.Contenido);
            Dreambuild.AutoCAD.Interaction.WriteLine("FechaCreacion: " + C.FechaCreacion);
            Dreambuild.AutoCAD.Interaction.WriteLine("Id: " + C.Id);
            Dreambuild.AutoCAD.Interaction.WriteLine("IdPadre: " + C.IdPadre);
            Dreambuild.AutoCAD.Interaction.WriteLine("Nombre: " + C.Nombre);
        }

        /// <summary>
        /// Each value is turned into text by string concatenation, so points and dates appear in
        /// their default ToString form.
        /// </summary>
        public static void VerEtiquetaConexion(MileLio.AutoCAD.Dimension D)
        {
            Dreambuild.AutoCAD.Interaction.WriteLine("Dimgap: " + D.Dimgap);
            Dreambuild.AutoCAD.Interaction.WriteLine("DimLinePoint: " + D.DimLinePoint);
            Dreambuild.AutoCAD.Interaction.WriteLine("EstiloDimension: " + D.EstiloDimension);
            Dreambuild.AutoCAD.Interaction.WriteLine("FechaCreacion: " + D.FechaCreacion);
            Dreambuild.AutoCAD.Interaction.WriteLine("Handle: " + D.Handle);
            Dreambuild.AutoCAD.Interaction.WriteLine("Id: " + D.Id);
            Dreambuild.AutoCAD.Interaction.WriteLine("IdGranPadre: " + D.IdGranPadre);
            Dreambuild.AutoCAD.Interaction.WriteLine("PuntoFinal: " + D.PuntoFinal);
            Dreambuild.AutoCAD.Interaction.WriteLine("PuntoInicial: " + D.PuntoInicial);
            Dreambuild.AutoCAD.Interaction.WriteLine("Texto: " + D.Texto);
        }
    }
}
