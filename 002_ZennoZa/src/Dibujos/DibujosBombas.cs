using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;

namespace ZennoZa.Dibujos
{
    /// <summary>
    /// Keeps the pump drawings in AutoCAD and the pump records in the database in step, using the
    /// layers, layer name and text style taken from one Sistema.
    /// </summary>
    public class DibujosBombas : DibujosSP
    {
        public ServicioDatosSP SD;
        public Sistema Sistema;
        public string NombreCapa;
        public Capa CapaDeTuberia_Anotacion;
        public Capa CapaDeTuberia_Linea;
        public Capa CapaDeTuberia_Bloque;
        public EstiloTexto FuenteDeBomba_Anotacion;

        /// <summary>
        /// Layer and style values are copied once here, so later changes to the Sistema's layers
        /// are not seen by this instance.
        /// </summary>
        public DibujosBombas(ServicioDatosSP SD, Sistema Sistema)
        {
            this.SD = SD;
            this.Sistema = Sistema;
            NombreCapa = Sistema.NombreCapa;
            CapaDeTuberia_Anotacion = Sistema.CapaDeTuberia_Anotacion;
            CapaDeTuberia_Linea = Sistema.CapaDeTuberia_Bomba;
            // The block goes on the flow-direction layer and the outline on the pump layer, as
            // taken from the Sistema.
            CapaDeTuberia_Bloque = Sistema.CapaDeTuberia_SentidoDeFlujo;
            FuenteDeBomba_Anotacion = Sistema.EstiloTextoDeTuberia_Anotacion;
        }

        /// <summary>
        /// Crea los dibujos de una Bomba y, una vez creados, crea los objetos igual en la Base de Datos. NO LOS REEMPLAZA
        /// </summary>
        /// <param name="Bomba"></param>
        /// <returns></returns>
        public Bomba CrearBomba(Bomba Bomba)
        {
            // Each drawing call returns the element, and the result is stored back on the Bomba so
            // the database calls below receive what the drawing step produced.
            Bomba.Bloque = Dibujar.DibujarBloque(Bomba.Bloque, CapaDeTuberia_Bloque, NombreCapa);
            Bomba.EtiquetaSuperior = Dibujar.DibujarDimension(Bomba.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, FuenteDeBomba_Anotacion);
            Bomba.EtiquetaInferior = Dibujar.DibujarDimension(Bomba.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, FuenteDeBomba_Anotacion);
            Bomba.Polilinea = Dibujar.DibujarPolilinea(Bomba.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            // The labels and the block are saved before the pump itself, and their returned values
            // are stored on the Bomba before it is saved.
            Bomba.EtiquetaSuperior = SD.RepositorioDimension.Crear(Bomba.EtiquetaSuperior);
            Bomba.EtiquetaInferior = SD.RepositorioDimension.Crear(Bomba.EtiquetaInferior);
            Bomba.Bloque = SD.RepositorioBloque.Crear(Bomba.Bloque);
            Bomba = SD.RepositorioBomba.Crear(Bomba);
            return Bomba;
        }

        /// <summary>
        /// Crea los dibujos de una 'lista' de Bombas y, una vez creados, crea los objetos igual en la Base de Datos. NO LOS REEMPLAZA
        /// </summary>
        /// <param name="Bombas"></param>
        /// <returns></returns>
        public List<Bomba> CrearBombas(List<Bomba> Bombas)
        {
            // Every pump is drawn before any record is written, so a failure while drawing leaves
            // the database untouched for the whole list.
            foreach (Bomba x in Bombas)
            {
                x.Bloque = Dibujar.DibujarBloque(x.Bloque, CapaDeTuberia_Bloque, NombreCapa);
                x.EtiquetaSuperior = Dibujar.DibujarDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, FuenteDeBomba_Anotacion);
                x.EtiquetaInferior = Dibujar.DibujarDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, FuenteDeBomba_Anotacion);
                x.Polilinea = Dibujar.DibujarPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            };
            // Son creados en la base de datos
            Bombas.ForEach(x => SD.RepositorioDimension.Crear(x.EtiquetaSuperior));
            // The values returned by Crear are discarded here, so the list keeps the elements as
            // they were after drawing, unlike CrearBomba.
            Bombas.ForEach(x => SD.RepositorioDimension.Crear(x.EtiquetaInferior));
            Bombas.ForEach(x => SD.RepositorioBloque.Crear(x.Bloque));
            // The labels and blocks of every pump are saved before any pump record.
            Bombas.ForEach(x => SD.RepositorioBomba.Crear(x));
            return Bombas;
        }

        /// <summary>
        /// Actualiza los dibujos de un Bomba y, una vez actualizades, actualiza los objetos igual en la Base de Datos. NO LOS REEMPLAZA
        /// </summary>
        /// <param name="Bomba"></param>
        /// <returns></returns>
        public Bomba ActualizarBomba(Bomba Bomba)
        {
            // The block is redrawn at its stored base point, so the insertion point comes from the
            // record and not from the current drawing.
            Bomba.Bloque = Dibujar.ActualizarDibujoBloque(Bomba.Bloque, CapaDeTuberia_Bloque, Point3dFromTuple(Bomba.Bloque.PuntoBase));
            Bomba.EtiquetaSuperior = Dibujar.ActualizarDibujoDimension(Bomba.EtiquetaSuperior, CapaDeTuberia_Anotacion, FuenteDeBomba_Anotacion);
            Bomba.EtiquetaInferior = Dibujar.ActualizarDibujoDimension(Bomba.EtiquetaInferior, CapaDeTuberia_Anotacion, FuenteDeBomba_Anotacion);
            Bomba.Polilinea = Dibujar.ActualizarDibujoPolilinea(Bomba.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            // Se actualizan los objetos en la Base De Datos
            SD.RepositorioDimension.Actualizar(Bomba.EtiquetaSuperior);
            // The records are updated in the same order as when created: labels, block, then the
            // pump.
            SD.RepositorioDimension.Actualizar(Bomba.EtiquetaInferior);
            SD.RepositorioBloque.Actualizar(Bomba.Bloque);
            SD.RepositorioBomba.Actualizar(Bomba);
            return Bomba;
        }

        /// <summary>
        /// Actualiza los dibujos de una 'lista' de Bombas y, una vez actualizades, actualiza los objetos igual en la Base de Datos. NO LOS REEMPLAZA
        /// </summary>
        /// <param name="Bombas"></param>
        /// <returns></returns>
        public List<Bomba> ActualizarBombas(List<Bomba> Bombas)
        {
            // Every pump is redrawn before any record is updated, so a failure while redrawing
            // updates no records.
            foreach (Bomba x in Bombas)
            {
                x.Bloque = Dibujar.ActualizarDibujoBloque(x.Bloque, CapaDeTuberia_Bloque, Point3dFromTuple(x.Bloque.PuntoBase));
                x.EtiquetaSuperior = Dibujar.ActualizarDibujoDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, FuenteDeBomba_Anotacion);
                x.EtiquetaInferior = Dibujar.ActualizarDibujoDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, FuenteDeBomba_Anotacion);
                x.Polilinea = Dibujar.ActualizarDibujoPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            };
            // Se actualizan los objetos en la Base De Datos
            Bombas.ForEach(x => SD.RepositorioDimension.Actualizar(x.EtiquetaSuperior));
            Bombas.ForEach(x => SD.RepositorioDimension.Actualizar(x.EtiquetaInferior));
            Bombas.ForEach(x => SD.RepositorioBloque.Actualizar(x.Bloque));
            Bombas.ForEach(x => SD.RepositorioBomba.Actualizar(x));
            Bombas.ForEach(x => SD.RepositorioBomba.Actualizar(x));
            return Bombas;
        }

        /// <summary>
        /// Elimina los dibujos(AutoCAD) y objetos(Bases de datos) de una Bomba.
        /// </summary>
        /// <param name="Bomba"></param>
        /// <returns></returns>
        public Bomba EliminarBomba(Bomba Bomba)
        {
            // The drawings are removed first and the returned elements kept, because their Id
            // values are used below to delete the records.
            Bomba.Bloque = Dibujar.EliminarDibujoBloque(Bomba.Bloque);
            Bomba.EtiquetaSuperior = Dibujar.EliminarDibujoDimension(Bomba.EtiquetaSuperior);
            Bomba.EtiquetaInferior = Dibujar.EliminarDibujoDimension(Bomba.EtiquetaInferior);
            // The result for the outline is not stored back on the Bomba, unlike the block and
            // labels.
            Dibujar.EliminarDibujoPolilinea(Bomba.Polilinea);
            // Records are deleted in the order labels, block, pump, so the pump record goes last.
            SD.RepositorioDimension.Eliminar(Bomba.EtiquetaSuperior.Id);
            SD.RepositorioDimension.Eliminar(Bomba.EtiquetaInferior.Id);
            SD.RepositorioBloque.Eliminar(Bomba.Bloque.Id);
            SD.RepositorioBomba.Eliminar(Bomba.Id);
            return Bomba;
        }

        /// <summary>
        /// Elimina los dibujos(AutoCAD) y objetos(Bases de datos) de una 'lista' de Bombas.
        /// </summary>
        /// <param name="Bombas"></param>
        /// <returns></returns>
        public List<Bomba> EliminarBombas(List<Bomba> Bombas)
        {
            // All drawings in the list are removed before any record is deleted.
            foreach (Bomba x in Bombas)
            {
                x.Bloque = Dibujar.EliminarDibujoBloque(x.Bloque);
                x.EtiquetaSuperior = Dibujar.EliminarDibujoDimension(x.EtiquetaSuperior);
                x.EtiquetaInferior = Dibujar.EliminarDibujoDimension(x.EtiquetaInferior);
                Dibujar.EliminarDibujoPolilinea(x.Polilinea);
            };
            // Son eliminados de la base de datos
            Bombas.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaSuperior.Id));
            Bombas.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaInferior.Id));
            Bombas.ForEach(x => SD.RepositorioBloque.Eliminar(x.Bloque.Id));
            Bombas.ForEach(x => SD.RepositorioBomba.Eliminar(x.Id));
            return Bombas;
        }

        /// <summary>
        /// Dibuja el dibujo en AutoCAD de una Bomba
        /// </summary>
        /// <param name="Bomba"></param>
        /// <returns></returns>
        public Bomba DibujarBomba(Bomba Bomba)
        {
            // Fuente
            var FuenteDeBomba_AnotacionId = Dibujar.CrearOActualizarEstiloTexto(FuenteDeBomba_Anotacion);
            // Dibujos
            Dibujar.DibujarBloque(Bomba.Bloque, CapaDeTuberia_Bloque, NombreCapa);
            // This draws only; nothing is written to the database and the values returned by the
            // drawing calls are discarded, so the Bomba is returned unchanged.
            Dibujar.DibujarPolilinea(Bomba.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            Dibujar.DibujarDimension(Bomba.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, FuenteDeBomba_Anotacion);
            Dibujar.DibujarDimension(Bomba.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, FuenteDeBomba_Anotacion);
            return Bomba;
        }

        /// <summary>
        /// Dibuja el dibujo en AutoCAD de una 'lista' de Bombas
        /// </summary>
        /// <param name="Bombas"></param>
        /// <returns></returns>
        public List<Bomba> DibujarBombas(List<Bomba> Bombas)
        {
            // Fuente
            var FuenteDeBomba_AnotacionId = Dibujar.CrearOActualizarEstiloTexto(FuenteDeBomba_Anotacion);
            // Dibujos
            Bombas.ForEach(x => Dibujar.DibujarBloque(x.Bloque, CapaDeTuberia_Bloque, NombreCapa));
            // Each kind of element is drawn for the whole list before the next kind, so all blocks
            // exist before any outline or label.
            Bombas.ForEach(x => Dibujar.DibujarPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa));
            Bombas.ForEach(x => Dibujar.DibujarDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, NombreCapa, FuenteDeBomba_Anotacion));
            Bombas.ForEach(x => Dibujar.DibujarDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, NombreCapa, FuenteDeBomba_Anotacion));
            return Bombas;
        }

        /// <summary>
        /// Regenera el dibujo en AutoCAD de una Bomba
        /// </summary>
        /// <param name="Bomba"></param>
        /// <returns></returns>
        public Bomba ActualizarDibujoBomba(Bomba Bomba)
        {
            // Fuente
            var FuenteDeBomba_AnotacionId = Dibujar.CrearOActualizarEstiloTexto(FuenteDeBomba_Anotacion);
            // Dibujos
            Dibujar.ActualizarDibujoBloque(Bomba.Bloque, CapaDeTuberia_Bloque);
            // Unlike ActualizarBomba, the block is redrawn without passing its stored base point.
            Dibujar.ActualizarDibujoPolilinea(Bomba.Polilinea, CapaDeTuberia_Linea, NombreCapa);
            Dibujar.ActualizarDibujoDimension(Bomba.EtiquetaSuperior, CapaDeTuberia_Anotacion, FuenteDeBomba_Anotacion);
            Dibujar.ActualizarDibujoDimension(Bomba.EtiquetaInferior, CapaDeTuberia_Anotacion, FuenteDeBomba_Anotacion);
            return Bomba;
        }

        /// <summary>
        /// Regenera el dibujo en AutoCAD de una 'lista' de Bombas
        /// </summary>
        /// <param name="Bombas"></param>
        /// <returns></returns>
        public List<Bomba> ActualizarDibujosBombas(List<Bomba> Bombas)
        {
            // Fuente
            var FuenteDeBomba_AnotacionId = Dibujar.CrearOActualizarEstiloTexto(FuenteDeBomba_Anotacion);
            // Dibujos
            Bombas.ForEach(x => Dibujar.ActualizarDibujoBloque(x.Bloque, CapaDeTuberia_Bloque));
            // Only the drawings are regenerated; the database records are left as they are.
            Bombas.ForEach(x => Dibujar.ActualizarDibujoPolilinea(x.Polilinea, CapaDeTuberia_Linea, NombreCapa));
            Bombas.ForEach(x => Dibujar.ActualizarDibujoDimension(x.EtiquetaSuperior, CapaDeTuberia_Anotacion, FuenteDeBomba_Anotacion));
            Bombas.ForEach(x => Dibujar.ActualizarDibujoDimension(x.EtiquetaInferior, CapaDeTuberia_Anotacion, FuenteDeBomba_Anotacion));
            return Bombas;
        }

        /// <summary>
        /// Elimina el dibujo en AutoCAD de una Bomba
        /// </summary>
        /// <param name="Bomba"></param>
        /// <returns></returns>
        public Bomba EliminarDibujoBomba(Bomba Bomba)
        {
            // Dibujos
            Dibujar.EliminarDibujoBloque(Bomba.Bloque);
            // The drawings are removed but the records stay in the database, so the pump can be
            // drawn again from them.
            Dibujar.EliminarDibujoPolilinea(Bomba.Polilinea);
            Dibujar.EliminarDibujoDimension(Bomba.EtiquetaSuperior);
            Dibujar.EliminarDibujoDimension(Bomba.EtiquetaInferior);
            return Bomba;
        }

        /// <summary>
        /// Elimina el dibujo en AutoCAD de una 'lista' de Bombas
        /// </summary>
        /// <param name="Bomba"></param>
        /// <returns></returns>
        public List<Bomba> EliminarDibujosBombas(List<Bomba> Bomba)
        {
            // Dibujos
            Bomba.ForEach(x => Dibujar.EliminarDibujoBloque(x.Bloque));
            // Each kind of element is removed for the whole list before the next kind.
            Bomba.ForEach(x => Dibujar.EliminarDibujoPolilinea(x.Polilinea));
            Bomba.ForEach(x => Dibujar.EliminarDibujoDimension(x.EtiquetaSuperior));
            Bomba.ForEach(x => Dibujar.EliminarDibujoDimension(x.EtiquetaInferior));
            return Bomba;
        }

        /// <summary>
        /// Retorna un Point3d a partir del Tuple original
        /// </summary>
        /// <param name="Tuple"></param>
        /// <returns></returns>
        public Autodesk.AutoCAD.Geometry.Point3d Point3dFromTuple(Tuple<double, double, double> Tuple)
        {
            // Item1, Item2 and Item3 map to X, Y and Z; for example (10.0, 5.0, 0.0) gives the
            // point X=10, Y=5, Z=0.
            return new Autodesk.AutoCAD.Geometry.Point3d(Tuple.Item1, Tuple.Item2, Tuple.Item3);
        }
    }
}
