/*
 * Draws, updates and erases the AutoCAD graphics of valves, where each valve has four parts: a
 * block, an upper and a lower dimension label, and a polyline. Every drawing call goes through the
 * Dibujar helpers, using the layers, layer name and text style copied from a Sistema in the
 * constructor. Single-valve methods have list counterparts, and most list versions make one pass
 * per part over the whole list. Some methods also touch stored data: the Actualizar valve methods
 * pass each redrawn valve to EValvula.ActualizarValvula with SD, and EliminarValvulas deletes
 * label, block and valve records through SD's repositories after erasing the drawings. Static
 * helpers print dimension and dimension-style fields to the editor, and a helper turns a tuple
 * into a Point3d.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using ZennoZa.Elementos;
using System;
using System.Collections.Generic;
namespace ZennoZa.Dibujos
{
    public class DibujosValvulas : DibujosSP
    {
        /// <summary>
        /// Data service passed to EValvula.ActualizarValvula and used for the repository deletions
        /// in EliminarValvulas.
        /// </summary>
        public ServicioDatosSP SD;
        public Sistema Sistema;
        /// <summary>
        /// The name and the layer and style fields hold what Sistema held at construction time.
        /// Assigning new values on that Sistema afterwards does not change them.
        /// </summary>
        public string NombreCapa;
        public Capa CapaDeTuberia_Anotacion;
        public Capa CapaDeTuberia_Linea;
        public Capa CapaDeTuberia_SentidoDeFlujo;
        public EstiloTexto EstiloTextoDeTuberia_Anotacion;
        public DibujosValvulas(ServicioDatosSP SD, Sistema Sistema)
        {
            this.SD = SD;
            this.Sistema = Sistema;
            this.NombreCapa = Sistema.NombreCapa;
            this.CapaDeTuberia_Anotacion = Sistema.CapaDeTuberia_Anotacion;
            this.CapaDeTuberia_Linea = Sistema.CapaDeTuberia_Linea;
            this.CapaDeTuberia_SentidoDeFlujo = Sistema.CapaDeTuberia_SentidoDeFlujo;
            this.EstiloTextoDeTuberia_Anotacion = Sistema.EstiloTextoDeTuberia_Anotacion;
        }

        /// <summary>
        /// Draws the block, both labels and then the polyline. paso records the last step reached,
        /// so a failure in the lower label prints "Error: [3]". Parts assigned before the failure
        /// keep their new values and later parts keep their old ones. The exception is swallowed
        /// and the valve is still returned.
        /// </summary>
        public Valvula CrearTuberia(Valvula Valvula)
        {
            string paso = "-";
            try
            {
                paso = "1";
                Valvula.Bloque = Dibujar.DibujarBloque(Valvula.Bloque, CapaDeTuberia_SentidoDeFlujo, NombreCapa);
                paso = "2";
                Valvula.EtiquetaSuperior = Dibujar.DibujarDimension(Valvula.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
                paso = "3";
                Valvula.EtiquetaInferior = Dibujar.DibujarDimension(Valvula.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
                paso = "4";
                Valvula.Polilinea = Dibujar.DibujarPolilinea(Valvula.Polilinea, CapaDeTuberia_Linea, NombreCapa);
                paso = "5";
            }
            catch (Exception ex)
            {
                Interaction.WriteLine($"Error: [{paso}]\n" + ex.Message + "\n" + ex.Source + "\n" + ex.HResult);
            }
            return Valvula;
        }
        /// <summary>
        /// Draws only the two labels and the polyline, never the block, and has no try block. An
        /// exception stops the loop with earlier valves already reassigned and later ones
        /// untouched.
        /// </summary>
        public List<Valvula> CrearValvulas(List<Valvula> Valvulas)
        {

            foreach (var Valvula in Valvulas)
            {
                Valvula.EtiquetaSuperior = Dibujar.DibujarDimension(Valvula.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
                Valvula.EtiquetaInferior = Dibujar.DibujarDimension(Valvula.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
                Valvula.Polilinea = Dibujar.DibujarPolilinea(Valvula.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            }

            return Valvulas;
        }
        /// <summary>
        /// The redrawn parts are stored on the valve before EValvula.ActualizarValvula runs, so the
        /// persisted update sees the returned objects. Unlike ActualizarTuberias, the block is
        /// passed on even when it is null.
        /// </summary>
        public Valvula ActualizarValvula(Valvula Valvula)
        {
            Valvula.Bloque = Dibujar.ActualizarDibujoBloque(Valvula.Bloque, CapaDeTuberia_SentidoDeFlujo);
            Valvula.EtiquetaSuperior = Dibujar.ActualizarDibujoDimension(Valvula.EtiquetaSuperior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
            Valvula.EtiquetaInferior = Dibujar.ActualizarDibujoDimension(Valvula.EtiquetaInferior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
            Valvula.Polilinea = Dibujar.ActualizarDibujoPolilinea(Valvula.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            EValvula.ActualizarValvula(SD, Valvula);
            return Valvula;
        }
        /// <summary>
        /// One try surrounds the whole loop, so an exception ends processing for the remaining
        /// valves. EElemento.VerError gets paso; for example, a failure in the fourth valve's
        /// polyline reports "6", with valves one to three already updated and persisted.
        /// </summary>
        public List<Valvula> ActualizarTuberias(List<Valvula> Valvulas)
        {
            string paso = "0";
            try
            {
                paso = "1";
                foreach (var Valvula in Valvulas)
                {
                    paso = "2";
                    // A valve without a block still has its labels and polyline updated and is
                    // still persisted.
                    if (Valvula.Bloque != null)
                    {
                        paso = "3";
                        Valvula.Bloque = Dibujar.ActualizarDibujoBloque(Valvula.Bloque, CapaDeTuberia_SentidoDeFlujo);
                    }
                    paso = "4";
                    Valvula.EtiquetaSuperior = Dibujar.ActualizarDibujoDimension(Valvula.EtiquetaSuperior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
                    paso = "5";
                    Valvula.EtiquetaInferior = Dibujar.ActualizarDibujoDimension(Valvula.EtiquetaInferior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
                    paso = "6";
                    Valvula.Polilinea = Dibujar.ActualizarDibujoPolilinea(Valvula.Polilinea, CapaDeTuberia_Linea, NombreCapa);
                    paso = "7";
                    EValvula.ActualizarValvula(SD, Valvula);
                }
            }
            catch (Exception PUTA)
            {
                EElemento.VerError(PUTA, paso);
            }
            return Valvulas;
        }
        /// <summary>
        /// Erases the drawing only; no repository record is touched. The block and label results
        /// are stored back, but the polyline keeps its original object.
        /// </summary>
        public Valvula EliminarValvula(Valvula Valvula)
        {
            Valvula.Bloque = Dibujar.EliminarDibujoBloque(Valvula.Bloque);
            Valvula.EtiquetaSuperior = Dibujar.EliminarDibujoDimension(Valvula.EtiquetaSuperior);
            Valvula.EtiquetaInferior = Dibujar.EliminarDibujoDimension(Valvula.EtiquetaInferior);
            Dibujar.EliminarDibujoPolilinea(Valvula.Polilinea);
            return Valvula;
        }
        public List<Valvula> EliminarValvulas(List<Valvula> Valvulas)
        {
            // Every valve's drawing is erased before any record is deleted.
            foreach (var item in Valvulas)
            {
                item.Bloque = Dibujar.EliminarDibujoBloque(item.Bloque);
                item.EtiquetaSuperior = Dibujar.EliminarDibujoDimension(item.EtiquetaSuperior);
                item.EtiquetaInferior = Dibujar.EliminarDibujoDimension(item.EtiquetaInferior);
                item.Polilinea = Dibujar.EliminarDibujoPolilinea(item.Polilinea);
            }

            // Deleting follows the order upper labels, lower labels, blocks, then valves. Each pass
            // covers the whole list before the next begins.
            Valvulas.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaSuperior.Id));
            // Ids are read from the label and block objects as reassigned by the erase loop above,
            // so those returned objects are what identify the records.
            Valvulas.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaInferior.Id));
            Valvulas.ForEach(x => SD.RepositorioBloque.Eliminar(x.Bloque.Id));
            Valvulas.ForEach(x => SD.RepositorioValvula.Eliminar(x.Id));

            return Valvulas;
        }
        /// <summary>
        /// The text style is created or updated first so the labels drawn after it can use it.
        /// Parts are drawn in the order block, polyline, upper label, lower label.
        /// </summary>
        public Valvula DibujarValvula(Valvula Valvula)
        {
            var I = Dibujar.CrearOActualizarEstiloTexto(EstiloTextoDeTuberia_Anotacion);
            Valvula.Bloque = Dibujar.DibujarBloque(Valvula.Bloque, CapaDeTuberia_SentidoDeFlujo, NombreCapa);
            Valvula.Polilinea = Dibujar.DibujarPolilinea(Valvula.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            Valvula.EtiquetaSuperior = Dibujar.DibujarDimension(Valvula.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
            Valvula.EtiquetaInferior = Dibujar.DibujarDimension(Valvula.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
            return Valvula;
        }
        /// <summary>
        /// The Dibujar results are discarded here, so each valve keeps the same part objects it
        /// came in with. Each part type is drawn for every valve before the next type begins.
        /// </summary>
        public List<Valvula> DibujarValvulas(List<Valvula> Valvulas)
        {
            var I = Dibujar.CrearOActualizarEstiloTexto(EstiloTextoDeTuberia_Anotacion);
            Valvulas.ForEach(x => Dibujar.DibujarBloque(x.Bloque, CapaDeTuberia_SentidoDeFlujo, NombreCapa));
            Valvulas.ForEach(x => Dibujar.DibujarPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa));
            Valvulas.ForEach(x => Dibujar.DibujarDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion));
            Valvulas.ForEach(x => Dibujar.DibujarDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion));
            return Valvulas;
        }


        /// <summary>
        /// Only the drawing is refreshed: nothing is passed to EValvula, so stored data is not
        /// updated as it is in ActualizarValvula. Results are not assigned back to the valve.
        /// </summary>
        public Valvula ActualizarDibujoValvula(Valvula Valvula)
        {
            var I = Dibujar.CrearOActualizarEstiloTexto(EstiloTextoDeTuberia_Anotacion);
            Dibujar.ActualizarDibujoBloque(Valvula.Bloque, CapaDeTuberia_SentidoDeFlujo);
            Dibujar.ActualizarDibujoPolilinea(Valvula.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            Dibujar.ActualizarDibujoDimension(Valvula.EtiquetaSuperior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
            Dibujar.ActualizarDibujoDimension(Valvula.EtiquetaInferior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
            return Valvula;
        }
        /// <summary>
        /// List form of ActualizarDibujoValvula, one pass per part type, with no persistence and no
        /// reassignment.
        /// </summary>
        public List<Valvula> ActualizarDibujosValvulas(List<Valvula> Valvulas)
        {
            var I = Dibujar.CrearOActualizarEstiloTexto(EstiloTextoDeTuberia_Anotacion);
            Valvulas.ForEach(x => Dibujar.ActualizarDibujoBloque(x.Bloque, CapaDeTuberia_SentidoDeFlujo));
            Valvulas.ForEach(x => Dibujar.ActualizarDibujoPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa));
            Valvulas.ForEach(x => Dibujar.ActualizarDibujoDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion));
            Valvulas.ForEach(x => Dibujar.ActualizarDibujoDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion));
            return Valvulas;
        }

        /// <summary>
        /// Erases the four drawn parts without reassigning them and without deleting any repository
        /// record.
        /// </summary>
        public Valvula EliminarDibujoValvula(Valvula Valvula)
        {
            Dibujar.EliminarDibujoBloque(Valvula.Bloque);
            Dibujar.EliminarDibujoPolilinea(Valvula.Polilinea);
            Dibujar.EliminarDibujoDimension(Valvula.EtiquetaSuperior);
            Dibujar.EliminarDibujoDimension(Valvula.EtiquetaInferior);
            return Valvula;
        }
        /// <summary>
        /// Erases all blocks first, then all polylines, then all upper labels, then all lower
        /// labels, leaving stored records in place.
        /// </summary>
        public List<Valvula> EliminarDibujosValvulas(List<Valvula> Valvulas)
        {
            Valvulas.ForEach(x => Dibujar.EliminarDibujoBloque(x.Bloque));
            Valvulas.ForEach(x => Dibujar.EliminarDibujoPolilinea(x.Polilinea));
            Valvulas.ForEach(x => Dibujar.EliminarDibujoDimension(x.EtiquetaSuperior));
            Valvulas.ForEach(x => Dibujar.EliminarDibujoDimension(x.EtiquetaInferior));
            return Valvulas;
        }
        /// <summary>
        /// Reference-typed fields use ?. so a null value prints just the label. Dimgap and
        /// FechaCreacion are formatted directly, and a null D throws before anything is printed.
        /// </summary>
        public static void VerEtiquetaConexion(Dimension D)
        {
            Interaction.WriteLine("Dimgap: " + D.Dimgap.ToString());
            Interaction.WriteLine("DimLinePoint: " + D.DimLinePoint?.ToString());
            Interaction.WriteLine("EstiloDimension: " + D.EstiloDimension?.ToString());
            Interaction.WriteLine("FechaCreacion: " + D.FechaCreacion.ToString());
            Interaction.WriteLine("Handle: " + D.Handle?.ToString());
            Interaction.WriteLine("Id: " + D.Id?.ToString());
            Interaction.WriteLine("IdGranPadre: " + D.IdGranPadre?.ToString());
            Interaction.WriteLine("PuntoFinal: " + D.PuntoFinal?.ToString());
            Interaction.WriteLine("PuntoInicial: " + D.PuntoInicial?.ToString());
            Interaction.WriteLine("Texto: " + D.Texto?.ToString());



        }
        /// <summary>
        /// Prints one line per field in the order shown. Most lines carry only a colon prefix, so
        /// output must be matched to fields by position.
        /// </summary>
        public static void VerEstiloDeDimension(EstiloDimension ED)
        {
            Interaction.WriteLine(": " + ED.Nombre);
            Interaction.WriteLine(": " + ED.Dimjust.ToString());
            Interaction.WriteLine(": " + ED.Dimsd1.ToString());
            Interaction.WriteLine(": " + ED.Dimsd2.ToString());
            Interaction.WriteLine(": " + ED.Dimse1.ToString());
            Interaction.WriteLine(": " + ED.Dimse2.ToString());
            Interaction.WriteLine(": " + ED.Dimtad.ToString());
            Interaction.WriteLine(": " + ED.Dimtih.ToString());
            Interaction.WriteLine(": " + ED.FechaCreacion.ToString());
            Interaction.WriteLine(": " + ED.Id?.ToString());
            Interaction.WriteLine("*: " + ED.IdPadre?.ToString());
            Interaction.WriteLine("Texto: " + ED.Handle?.ToString());
        }
        /// <summary>
        /// Item1, Item2 and Item3 become X, Y and Z; for example (1.5, 2, 0) gives Point3d(1.5, 2,
        /// 0). A null tuple throws NullReferenceException.
        /// </summary>
        public Point3d Point3dFromTuple(Tuple<double, double, double> Tuple)
        {
            return new Point3d(Tuple.Item1, Tuple.Item2, Tuple.Item3);
        }
    }
}
