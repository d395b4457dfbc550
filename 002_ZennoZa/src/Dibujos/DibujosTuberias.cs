using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System;
using System.Collections.Generic;
using RalmeRio;
using MileLio.SPE.ElementosFisicos;
using ZennoZa.Elementos;
using GALDANEXCommon;

using MileLio.AutoCAD;
using System.Windows;
using System.Windows.Controls;
using AcGi = Autodesk.AutoCAD.GraphicsInterface;

namespace ZennoZa.Dibujos
{
   #region Dibujos_Tuberias
   /// <summary>
   /// Clase que define todos los dibujos-gráficos-visuales de las Tuberías del sistema.
   /// </summary>
   public class DibujosTuberias : DibujosSP
   {
      #region Definiciones de propiedades

      /// <summary>
      /// Used only to persist pipes through ETuberia.ActualizarTuberia and the repositories; the
      /// pure drawing methods never touch it.
      /// </summary>
      public ServicioDatosSP SD;
      public Sistema Sistema;

      /// <summary>
      /// Copied once from the system in the constructor; if the system's layer settings change
      /// later, a new instance is needed to pick them up.
      /// </summary>
      public string NombreCapa;
      public Capa CapaDeTuberia_Anotacion;
      public Capa CapaDeTuberia_Linea;
      public Capa CapaDeTuberia_SentidoDeFlujo;
      public EstiloTexto EstiloTextoDeTuberia_Anotacion;

      #endregion

      /// <summary>
      /// Inicializa la clase pasando como parámetro el servicio de datos de la aplicación.
      /// El constructor extrae los nombres de las capas desde el sistema.
      /// </summary>
      /// <param name="Sistema"></param>
      /// <param name="SD"></param>
      public DibujosTuberias(ServicioDatosSP SD, Sistema Sistema)
      {
         // The layer and text style fields are captured here from Sistema, so every drawing method
         // below uses the values the system had at construction time.
         this.SD = SD;
         this.Sistema = Sistema;
         NombreCapa = Sistema.NombreCapa;
         CapaDeTuberia_Anotacion = Sistema.CapaDeTuberia_Anotacion;
         CapaDeTuberia_Linea = Sistema.CapaDeTuberia_Linea;
         CapaDeTuberia_SentidoDeFlujo = Sistema.CapaDeTuberia_SentidoDeFlujo;
         EstiloTextoDeTuberia_Anotacion = Sistema.EstiloTextoDeTuberia_Anotacion;
      }

      #region Métodos de Tubería

      /// <summary>
      /// Crea una nueva tubería, incluyendo sus dimensiones y polilínea.
      /// Este método no implementa cambios a la base de datos.
      /// </summary>
      /// <param name="Tuberia"></param>
      /// <returns>Tuberia</returns>
      public Tuberia CrearTuberia(Tuberia Tuberia)
      {
         // Records the last step reached so the error line written in the catch shows where the
         // failure happened; "-" means the try block was never entered.
         string Paso = "-";
         try
         {
            Paso = "1";
            Paso = "2";
            // The upper label is drawn first, then the lower label, then the line; if one of them
            // throws, the ones already drawn stay assigned and the rest keep their previous
            // values.
            Tuberia.EtiquetaSuperior = GALDANEXCommon.Dibujar.DibujarDimension(Tuberia.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
            Paso = "3";
            Tuberia.EtiquetaInferior = GALDANEXCommon.Dibujar.DibujarDimension(Tuberia.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
            Paso = "4";
            Tuberia.Polilinea = GALDANEXCommon.Dibujar.DibujarPolilinea(Tuberia.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            Paso = "5";
         }
         catch (System.Exception ex)
         {
            // The exception is reported and swallowed, so the caller always gets the pipe back,
            // possibly only partly drawn.
            Dreambuild.AutoCAD.Interaction.WriteLine("Error: [" + Paso + "]\n" + ex.Message + "\n" + ex.Source + "\n" + ex.HResult.ToString());
         }
         return Tuberia;
      }

      /// <summary>
      /// Crea una lista de tuberías, incluyendo, para cada una, sus dimensiones y polilínea.
      /// Este método no implementa cambios a la base de datos.
      /// </summary>
      /// <param name="Tuberias"></param>
      /// <returns>Tuberias</returns>
      public List<Tuberia> CrearTuberias(List<Tuberia> Tuberias)
      {
         // Unlike CrearTuberia there is no error handling here, so an exception on one pipe stops
         // the loop and leaves earlier pipes drawn and later ones untouched.
         foreach (Tuberia x in Tuberias)
         {
            x.EtiquetaSuperior = GALDANEXCommon.Dibujar.DibujarDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
            x.EtiquetaInferior = GALDANEXCommon.Dibujar.DibujarDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
            x.Polilinea = GALDANEXCommon.Dibujar.DibujarPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa);
         }
         return Tuberias;
      }

      /// <summary>
      /// Actualiza los dibujos-gráficos de una Tubería.
      /// Implementa cambios a la base de datos.
      /// </summary>
      /// <param name="Tuberia"></param>
      /// <returns>Tuberia</returns>
      public Tuberia ActualizarTuberia(Tuberia Tuberia)
      {
         // The flow-direction block is updated without a null check, unlike in ActualizarTuberias,
         // so a pipe without a block depends on how ActualizarDibujoBloque handles null.
         Tuberia.Bloque = GALDANEXCommon.Dibujar.ActualizarDibujoBloque(Tuberia.Bloque, CapaDeTuberia_SentidoDeFlujo);
         Tuberia.EtiquetaSuperior = GALDANEXCommon.Dibujar.ActualizarDibujoDimension(Tuberia.EtiquetaSuperior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
         Tuberia.EtiquetaInferior = GALDANEXCommon.Dibujar.ActualizarDibujoDimension(Tuberia.EtiquetaInferior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
         Tuberia.Polilinea = GALDANEXCommon.Dibujar.ActualizarDibujoPolilinea(Tuberia.Polilinea, CapaDeTuberia_Linea, NombreCapa);

         // Persisting runs only after all four drawing updates, so the stored pipe reflects the
         // returned objects.
         ETuberia.ActualizarTuberia(SD, Tuberia);
         return Tuberia;
      }

      /// <summary>
      /// Actualiza los dibujos-gráficos de una lista de Tuberia.
      /// Implementa cambios a la base de datos.
      /// </summary>
      /// <param name="Tuberias"></param>
      /// <returns>Tuberias</returns>
      public List<Tuberia> ActualizarTuberias(List<Tuberia> Tuberias)
      {
         // Tracks the step reached for EElemento.VerError; after step 7 the next pipe restarts at
         // 2.
         string Q = "0";
         try
         {
            Q = "1";
            foreach (Tuberia x in Tuberias)
            {
               Q = "2";
               // A pipe may have no flow-direction block; that step is then skipped and the labels
               // and line are still updated.
               if(x.Bloque != null)
               {
                  Q = "3";
                  x.Bloque = GALDANEXCommon.Dibujar.ActualizarDibujoBloque(x.Bloque, CapaDeTuberia_SentidoDeFlujo);
               }
               Q = "4";
               x.EtiquetaSuperior = GALDANEXCommon.Dibujar.ActualizarDibujoDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
               Q = "5";
               x.EtiquetaInferior = GALDANEXCommon.Dibujar.ActualizarDibujoDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
               Q = "6";
               x.Polilinea = GALDANEXCommon.Dibujar.ActualizarDibujoPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa);
               Q = "7";
               // Each pipe is saved right after its own drawings are updated, so if a later pipe
               // fails, the pipes before it are already saved.
               ETuberia.ActualizarTuberia(SD, x);
            }
         }
         catch (System.Exception ex)
         {
            // The error is reported and swallowed; the remaining pipes in the list are neither
            // redrawn nor saved, and the list is still returned.
            Elementos.EElemento.VerError(ex, Q);
         }
         return Tuberias;
      }

      /// <summary>
      /// Elimina los dibujos-gráficos de una Tubería.
      /// Este método no implementa cambios a la base de datos.
      /// </summary>
      /// <param name="Tuberia"></param>
      /// <returns>Tuberia</returns>
      public Tuberia EliminarTuberia(Tuberia Tuberia)
      {
         // Block and labels take the returned values, while the result of the polyline removal is
         // discarded, so Tuberia.Polilinea keeps its old reference.
         Tuberia.Bloque = GALDANEXCommon.Dibujar.EliminarDibujoBloque(Tuberia.Bloque);
         Tuberia.EtiquetaSuperior = GALDANEXCommon.Dibujar.EliminarDibujoDimension(Tuberia.EtiquetaSuperior);
         Tuberia.EtiquetaInferior = GALDANEXCommon.Dibujar.EliminarDibujoDimension(Tuberia.EtiquetaInferior);
         GALDANEXCommon.Dibujar.EliminarDibujoPolilinea(Tuberia.Polilinea);
         return Tuberia;
      }

      /// <summary>
      /// Elimina bloque, dimensiones y polilínea de una lista de Tuberia y sus registros en la base de datos.
      /// Implementa cambios a la base de datos.
      /// </summary>
      /// <param name="Tuberias"></param>
      /// <returns>Tuberias</returns>
      public List<Tuberia> EliminarTuberias(List<Tuberia> Tuberias)
      {
         foreach (Tuberia x in Tuberias)
         {
            // The block, labels and line of each pipe are erased before any record is deleted.
            x.Bloque = GALDANEXCommon.Dibujar.EliminarDibujoBloque(x.Bloque);
            x.EtiquetaSuperior = GALDANEXCommon.Dibujar.EliminarDibujoDimension(x.EtiquetaSuperior);
            x.EtiquetaInferior = GALDANEXCommon.Dibujar.EliminarDibujoDimension(x.EtiquetaInferior);
            x.Polilinea = GALDANEXCommon.Dibujar.EliminarDibujoPolilinea(x.Polilinea);
         }
         // Records are deleted only after every pipe is erased; labels, then blocks (a pipe may
         // have none), then pipes.
         Tuberias.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaSuperior.Id));
         Tuberias.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaInferior.Id));
         Tuberias.FindAll(x => x.Bloque != null).ForEach(x => SD.RepositorioBloque.Eliminar(x.Bloque.Id));
         Tuberias.ForEach(x => SD.RepositorioTuberia.Eliminar(x.Id));
         return Tuberias;
      }

      #endregion

      #region Métodos de Dibujo de Tubería

      /// <summary>
      /// Dibuja los dibujos/gráficos de una tubería
      /// </summary>
      /// <param name="Tuberia"></param>
      /// <returns></returns>
      public Tuberia DibujarTuberia(Tuberia Tuberia)
      {
         // Ensures the annotation text style exists in the drawing before any label uses it; the
         // returned id is not used further.
         ObjectId idET = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(EstiloTextoDeTuberia_Anotacion);
         // Here the line is drawn before the labels, the reverse of CrearTuberia.
         Tuberia.Polilinea = GALDANEXCommon.Dibujar.DibujarPolilinea(Tuberia.Polilinea, CapaDeTuberia_Linea, NombreCapa);
         Tuberia.EtiquetaSuperior = GALDANEXCommon.Dibujar.DibujarDimension(Tuberia.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
         Tuberia.EtiquetaInferior = GALDANEXCommon.Dibujar.DibujarDimension(Tuberia.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion);
         return Tuberia;
      }

      /// <summary>
      /// Dibuja los dibujos/gráficos de una lista de tuberías
      /// </summary>
      /// <returns></returns>
      public List<Tuberia> DibujarTuberias(List<Tuberia> Tuberias)
      {
         ObjectId idET = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(EstiloTextoDeTuberia_Anotacion);
         // Results are discarded, so any new objects returned by the drawing calls are not written
         // back to the pipes, unlike DibujarTuberia.
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.DibujarPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa));
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.DibujarDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion));
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.DibujarDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, EstiloTextoDeTuberia_Anotacion));
         return Tuberias;
      }

      /// <summary>
      /// Actualiza los dibujos/gráficos de una tubería
      /// </summary>
      /// <param name="Tuberia"></param>
      /// <returns></returns>
      public Tuberia ActualizarDibujoTuberia(Tuberia Tuberia)
      {
         ObjectId idET = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(EstiloTextoDeTuberia_Anotacion);
         // Return values are ignored, so the pipe keeps its current Polilinea and label
         // references.
         GALDANEXCommon.Dibujar.ActualizarDibujoPolilinea(Tuberia.Polilinea, CapaDeTuberia_Linea, NombreCapa);
         GALDANEXCommon.Dibujar.ActualizarDibujoDimension(Tuberia.EtiquetaSuperior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
         GALDANEXCommon.Dibujar.ActualizarDibujoDimension(Tuberia.EtiquetaInferior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion);
         return Tuberia;
      }

      /// <summary>
      /// Actualiza los dibujos/gráficos de una lista de Tuberias
      /// </summary>
      /// <param name="Tuberias"></param>
      /// <returns></returns>
      public List<Tuberia> ActualizarDibujosTuberias(List<Tuberia> Tuberias)
      {
         ObjectId idET = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(EstiloTextoDeTuberia_Anotacion);
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.ActualizarDibujoPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa));
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.ActualizarDibujoDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion));
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.ActualizarDibujoDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, EstiloTextoDeTuberia_Anotacion));
         return Tuberias;
      }

      /// <summary>
      /// Elimina el dibujo/gráfico de una tubería.
      /// </summary>
      /// <param name="Tuberia"></param>
      /// <returns></returns>
      public Tuberia EliminarDibujoTuberia(Tuberia Tuberia)
      {
         // Only the line and the two labels are removed; the flow-direction block is kept, unlike
         // EliminarTuberia.
         GALDANEXCommon.Dibujar.EliminarDibujoPolilinea(Tuberia.Polilinea);
         GALDANEXCommon.Dibujar.EliminarDibujoDimension(Tuberia.EtiquetaSuperior);
         GALDANEXCommon.Dibujar.EliminarDibujoDimension(Tuberia.EtiquetaInferior);
         return Tuberia;
      }

      /// <summary>
      /// Elimina el dibujo/gráfico de una lista de tuberías.
      /// </summary>
      /// <param name="Tuberias"></param>
      /// <returns></returns>
      public List<Tuberia> EliminarDibujosTuberias(List<Tuberia> Tuberias)
      {
         // All polylines are removed first, then all upper labels, then all lower labels; returned
         // values are discarded.
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.EliminarDibujoPolilinea(x.Polilinea));
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.EliminarDibujoDimension(x.EtiquetaSuperior));
         Tuberias.ForEach(x => GALDANEXCommon.Dibujar.EliminarDibujoDimension(x.EtiquetaInferior));
         return Tuberias;
      }

      #endregion

      #region Métodos utilitarios/auxiliares

      /// <summary>
      /// Visualiza en consola las propiedades de un objeto tipo Dimension.
      /// </summary>
      /// <param name="D"></param>
      public static void VerEtiquetaConexion(MileLio.AutoCAD.Dimension D)
      {
         // Values that can be null use ?. so a missing field prints an empty value instead of
         // throwing.
         Dreambuild.AutoCAD.Interaction.WriteLine("Dimgap: " + D.Dimgap.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("DimLinePoint: " + D.DimLinePoint?.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("EstiloDimension: " + D.EstiloDimension?.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("FechaCreacion: " + D.FechaCreacion.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("Handle: " + D.Handle);
         Dreambuild.AutoCAD.Interaction.WriteLine("Id: " + D.Id?.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("IdGranPadre: " + D.IdGranPadre?.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("PuntoFinal: " + D.PuntoFinal?.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("PuntoInicial: " + D.PuntoInicial?.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("Texto: " + D.Texto?.ToString());
      }

      /// <summary>
      /// Visualiza en consola las propiedades de un estilo de dimensión.
      /// </summary>
      /// <param name="ED"></param>
      public static void VerEstiloDeDimension(EstiloDimension ED)
      {
         // Only the name, date, ids and handle can be told apart by the output; the other values
         // print with just a ": " label.
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Nombre);
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Dimjust.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Dimsd1.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Dimsd2.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Dimse1.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Dimse2.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Dimtad.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Dimtih.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.FechaCreacion.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine(": " + ED.Id?.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("*: " + ED.IdPadre?.ToString());
         Dreambuild.AutoCAD.Interaction.WriteLine("Texto: " + ED.Handle);
      }

      /// <summary>
      /// Convierte una tupla de tres coordenadas en un Point3d.
      /// </summary>
      /// <param name="Tuple"></param>
      /// <returns></returns>
      public Point3d Point3dFromTuple(Tuple<double, double, double> Tuple)
      {
         // Item1, Item2 and Item3 map to X, Y and Z, e.g. (1, 2, 0) becomes point (1,2,0).
         return new Point3d(Tuple.Item1, Tuple.Item2, Tuple.Item3);
      }

      #endregion
   }
   #endregion
}
