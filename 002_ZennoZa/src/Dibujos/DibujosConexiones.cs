/*
 * Draws, redraws and erases the AutoCAD entities of connections and their labels. A connection is
 * drawn as a symbol circle, a numbering text and a label. The label is a circle, three lines and
 * four texts, bundled into a named group. Each public create, update or erase method for one
 * connection or a list of them hands the work to the matching draw, redraw or erase step. The same
 * label routines serve both paths. Every entity is tracked by a handle stored as text. That text
 * is turned back into an ObjectId through the working database, both to follow a circle the user
 * may have moved and to collect a label's parts for grouping. Layers and text styles come from the
 * Sistema given to the constructor.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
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
    public class DibujosConexiones : DibujosSP
    {
        /// <summary>
        /// Data service used by the rebuild path in ActualizarDibujoEtiquetaConexionRN, which
        /// deletes the old label record through it and stores the new one.
        /// </summary>
        private ServicioDatosSP SD;
        /// <summary>
        /// Kept for the values read at call time: the text styles passed to the drawing calls, and
        /// EscalaConexion.
        /// </summary>
        private Sistema Sistema;
        private string NombreCapa;
        /// <summary>
        /// The layers and text styles below are copied from Sistema once, in the constructor. Some
        /// calls still read Sistema.EstiloTextoDeConexion_* directly.
        /// </summary>
        private Capa CapaDeConexion_Anotaciones;
        private Capa CapaDeConexion_Simbolo;
        private Capa CapaDeConexion_Embalse;
        private Capa CapaDeConexion_Deposito;
        private Capa CapaDeConexion_Numeracion;
        private EstiloTexto FuenteDeConexion_Anotacion;
        private EstiloTexto FuenteDeConexion_Numeracion;

        /// <summary>
        /// Takes the layer name, the five connection layers and the two text styles from Sistema.
        /// The methods below read those cached fields instead of asking Sistema again.
        /// </summary>
        public DibujosConexiones(ServicioDatosSP SD, Sistema Sistema)
        {
            this.SD = SD;
            this.Sistema = Sistema;
            this.NombreCapa = Sistema.NombreCapa;
            this.CapaDeConexion_Anotaciones = Sistema.CapaDeConexion_Anotaciones;
            this.CapaDeConexion_Numeracion = Sistema.CapaDeConexion_Numeracion;
            this.CapaDeConexion_Simbolo = Sistema.CapaDeConexion_Simbolo;
            this.CapaDeConexion_Embalse = Sistema.CapaDeConexion_Embalse;
            this.CapaDeConexion_Deposito = Sistema.CapaDeConexion_Deposito;
            this.FuenteDeConexion_Anotacion = Sistema.EstiloTextoDeConexion_Anotacion;
            this.FuenteDeConexion_Numeracion = Sistema.EstiloTextoDeConexion_Numeracion;

        }

        //--------------- [ Conexión ] --------------- //

        #region  < CREAR Conexión >

        public Conexion CrearConexion(ServicioDatosSP SD, Conexion Conexion)
        {  
            // <-- 1.0 Dibuja - Conexión
            Conexion = DibujarConexion(Conexion);

            // <-- 2.0 Retorna - Conexión
            return Conexion;
        }

        /// <summary>
        /// For a list, the drawing is done in passes over the whole list, as DibujarConexiones does
        /// it. The list passed in is returned.
        /// </summary>
        public List<Conexion> CrearConexiones(ServicioDatosSP SD, List<Conexion> Conexiones)
        {
            // <-- 1.0 Dibuja - Conexiones
            Conexiones = DibujarConexiones(Conexiones);

            // <-- 2.0 Retorna - Conexiones
            return Conexiones;
        }

        #endregion

        #region  < ACTUALIZAR >

        /// <summary>
        /// Redraws an existing connection in place. The numbering style is created or refreshed
        /// first, because the text update needs its ObjectId. Then the symbol circle, the label and
        /// the numbering text are updated.
        /// </summary>
        public Conexion ActualizarConexion(Conexion Conexion)
        {
            // <-- 1.0 Actualizar - Estilo de texto
            ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);

            // <-- 2.0 Actualizar - Circulo
            GALDANEXCommon.Dibujar.ActualizarDibujoCirculo(Conexion.Circulo, CapaDeConexion_Simbolo, NombreCapa);

            // <-- 3.0 Actualizar - Etiqueta de conexión
            ActualizarDibujoEtiquetaConexion(Conexion.EtiquetaConexion);

            // <-- 4.0 Actualizar - Texto
            GALDANEXCommon.Dibujar.ActualizarDibujoTexto(Conexion.Numeracion, CapaDeConexion_Numeracion, Sistema.EstiloTextoDeConexion_Numeracion, NombreCapa, Style);

            //<-- 5.0 Retorna - Conexión
            return Conexion;
        }

        /// <summary>
        /// Same steps as ActualizarConexion, but the style is resolved once for the whole list.
        /// Each step then runs over every connection before the next starts: all circles first,
        /// then all labels, then all texts.
        /// </summary>
        public List<Conexion> ActualizarConexiones(List<Conexion> Conexiones)
        {
            // <-- 1.0 Actualizar - Estilo de texto
            ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);

            // <-- 2.0 Actualizar - Circulo
            Conexiones.ForEach(Conexion => GALDANEXCommon.Dibujar.ActualizarDibujoCirculo(Conexion.Circulo, CapaDeConexion_Simbolo, NombreCapa));

            // <-- 3.0 Actualizar - Etiqueta de conexión
            Conexiones.ForEach(Conexion => ActualizarDibujoEtiquetaConexion(Conexion.EtiquetaConexion));

            // <-- 4.0 Actualizar - Texto
            Conexiones.ForEach(Conexion => GALDANEXCommon.Dibujar.ActualizarDibujoTexto(Conexion.Numeracion, CapaDeConexion_Numeracion, Sistema.EstiloTextoDeConexion_Numeracion, NombreCapa, Style));

            // <-- 5.0 Retorna - Conexiones
            return Conexiones;
        }

        #endregion

        #region  < ELIMINAR > 

        /// <summary>
        /// Erases only drawing entities and returns the same Conexion object. The label goes first,
        /// then the connection's own entities.
        /// </summary>
        public Conexion EliminarConexion(ServicioDatosSP SD, Conexion Conexion)
        {
            // <-- 1.0 Elimina - Dibujo de conexión
            EliminarDibujoEtiquetaConexion(Conexion.EtiquetaConexion);
            // EliminarDibujoConexion erases the symbol circle and numbering text. It also passes
            // the label to EliminarDibujoEtiquetaConexion.
            EliminarDibujoConexion(Conexion);

            // <-- 2.0 Retorna - Conexión
            return Conexion;
        }

        /// <summary>
        /// Same as EliminarConexion, done one connection at a time. An empty list does nothing and
        /// is returned as is.
        /// </summary>
        public List<Conexion> EliminarConexiones(ServicioDatosSP SD, List<Conexion> Conexiones)
        {
            // <-- 1.0 Elimina - Dibujos de conexiones
            foreach (Conexion Conexion in Conexiones) { 
                EliminarDibujoEtiquetaConexion(Conexion.EtiquetaConexion);
                EliminarDibujoConexion(Conexion);
            }

            // <-- 2.0 Retorna - Conexiones
            return Conexiones;
        }

        #endregion

        #region  < DIBUJAR > 

        /// <summary>
        /// Creates the entities of one connection. The numbering style must exist before
        /// DibujarTexto receives its ObjectId. The symbol circle goes on the symbol layer and the
        /// label on the annotation layer. The numbering text is anchored TopLeft at its stored
        /// position.
        /// </summary>
        public Conexion DibujarConexion(Conexion Conexion)
        {
            // <-- 1.0 Actualizar - Estilo de texto
            ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);

            // <-- 2.0 Dibuja - Circulo
            GALDANEXCommon.Dibujar.DibujarCirculo(Conexion.Circulo, CapaDeConexion_Simbolo, NombreCapa);

            // <-- 3.0 Dibuja - Etiqueta de conexión
            DibujarEtiquetaConexion(Conexion.EtiquetaConexion);

            // <-- 4.0 Dibuja - Texto
            GALDANEXCommon.Dibujar.DibujarTexto(Conexion.Numeracion, Conexion.Numeracion.Posicion, CapaDeConexion_Numeracion, NombreCapa, AttachmentPoint.TopLeft, Style, Sistema.EstiloTextoDeConexion_Numeracion);

            //<-- 5.0 Retorna - Conexión
            return Conexion;
        }

        /// <summary>
        /// Batch version of DibujarConexion. The style is created once and reused. Circles, labels
        /// and numbering texts are drawn in three separate passes over the list.
        /// </summary>
        public List<Conexion> DibujarConexiones(List<Conexion> Conexiones)
        {
            // <-- 1.0 Actualizar - Estilo de texto
            ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);

            // <-- 2.0 Dibuja - Circulo
            Conexiones.ForEach(Conexion => GALDANEXCommon.Dibujar.DibujarCirculo(Conexion.Circulo, CapaDeConexion_Simbolo, NombreCapa));

            // <-- 3.0 Dibuja - Etiqueta de conexión
            Conexiones.ForEach(Conexion => DibujarEtiquetaConexion(Conexion.EtiquetaConexion));

            // <-- 4.0 Dibuja - Texto
            Conexiones.ForEach(Conexion => GALDANEXCommon.Dibujar.DibujarTexto(Conexion.Numeracion, Conexion.Numeracion.Posicion, CapaDeConexion_Numeracion, NombreCapa, AttachmentPoint.TopLeft, Style, Sistema.EstiloTextoDeConexion_Numeracion));

            // <-- 5.0 Retorna - Conexiones
            return Conexiones;
        }

        #endregion

        #region  < ACTUALIZAR - DIBUJO > 

        /// <summary>
        /// Rebuilds the symbol circle at its stored centre, scaled by Sistema.EscalaConexion. If RN
        /// is true, the label is recreated through ActualizarDibujoEtiquetaConexionRN and the new
        /// label replaces Conexion.EtiquetaConexion. Otherwise the existing label is updated in
        /// place. For example, a stored centre of (10, 20, 0) gives PuntoUbicacion (10, 20, 0).
        /// </summary>
        public Conexion ActualizarDibujoConexion(Conexion Conexion, bool RN)
        {
            // <-- 1.0 Obtiene - Punto de ubicación
            Point3d PuntoUbicacion = new Point3d(Conexion.Circulo.Centro.Item1, Conexion.Circulo.Centro.Item2, Conexion.Circulo.Centro.Item3);

            // <-- 2.0 Actualizar - Estilo de texto
            ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);

            // <-- 3.0 Actualizar - Circulo
            GALDANEXCommon.Dibujar.ActualizarDibujoCirculo(Conexion.Circulo, CapaDeConexion_Simbolo, NombreCapa, PuntoUbicacion , Sistema.EscalaConexion);

            // <-- 4.0 Actualizar - Etiqueta de conexión
            if (RN)
                Conexion.EtiquetaConexion = ActualizarDibujoEtiquetaConexionRN(Conexion.EtiquetaConexion);
            else
                ActualizarDibujoEtiquetaConexion(Conexion.EtiquetaConexion);

            // <-- 5.0 Actualizar - Texto
            GALDANEXCommon.Dibujar.ActualizarDibujoTexto(Conexion.Numeracion, CapaDeConexion_Numeracion, Sistema.EstiloTextoDeConexion_Numeracion, NombreCapa, Style);

            //<-- 6.0 Retorna - Conexión
            return Conexion;
        }

        /// <summary>
        /// Calls ActualizarDibujoConexion with RN set to false for each element. The labels are
        /// therefore updated in place and never recreated.
        /// </summary>
        public List<Conexion> ActualizarDibujosConexiones(List<Conexion> Conexiones)
        {
            // <-- 1.0 Actualizar - Conexiones
            Conexiones.ForEach(e => ActualizarDibujoConexion(e, false));

            //<-- 2.0 Retorna - Conexiones
            return Conexiones;
        }

        #endregion

        #region  < DIBUJAR - Etiqueta de Conexión > 

        /// <summary>
        /// Draws the eight parts of a label on the annotation layer and then groups them. Each
        /// drawing call's result is written back into EC. That is what IdsEtiquetaConexion later
        /// reads, so the group step has to come after all parts are drawn.
        /// </summary>
        public EtiquetaConexion DibujarEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
        {
            // <-- 1.0 Referencia - EtiquetaConexion
            EtiquetaConexion EC = EtiquetaConexion;

            // <-- 2.0 Actualizar - Estilo de texto
            ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);

            // <-- 3.0 Dibuja - Circulo, líneas y textos
            EC.Circulo = GALDANEXCommon.Dibujar.DibujarCirculo(EC.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
            // The three lines carry no style; only the texts below need the annotation style.
            EC.Superior = GALDANEXCommon.Dibujar.DibujarLinea(EC.Superior, CapaDeConexion_Anotaciones, NombreCapa);
            EC.Media = GALDANEXCommon.Dibujar.DibujarLinea(EC.Media, CapaDeConexion_Anotaciones, NombreCapa);
            EC.Inferior = GALDANEXCommon.Dibujar.DibujarLinea(EC.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
            // The four label texts are anchored TopCenter, while the connection numbering uses
            // TopLeft.
            EC.NumeroDeNodo = GALDANEXCommon.Dibujar.DibujarTexto(EC.NumeroDeNodo, EC.NumeroDeNodo.Posicion, CapaDeConexion_Anotaciones, NombreCapa,AttachmentPoint.TopCenter, Style, Sistema.EstiloTextoDeConexion_Anotacion);
            EC.CotaDeTerreno = GALDANEXCommon.Dibujar.DibujarTexto(EC.CotaDeTerreno, EC.CotaDeTerreno.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, Style, Sistema.EstiloTextoDeConexion_Anotacion);
            EC.CotaPiezometrica = GALDANEXCommon.Dibujar.DibujarTexto(EC.CotaPiezometrica, EC.CotaPiezometrica.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, Style, Sistema.EstiloTextoDeConexion_Anotacion);
            EC.Altura = GALDANEXCommon.Dibujar.DibujarTexto(EC.Altura, EC.Altura.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, Style, Sistema.EstiloTextoDeConexion_Anotacion);

            // <-- 4.0 Dibuja - Grupo
            Dreambuild.AutoCAD.Modify.Group(IdsEtiquetaConexion(EC), "Etiqueta_" + EC.NumeroDeNodo.Contenido);

            //<-- 5.0 Retorna - EtiquetaConexion
            return EC;
        }

        /// <summary>
        /// Loop version of DibujarEtiquetaConexion. Here the annotation style is created or
        /// refreshed on each pass. The group name uses each label's node number, so node 7 gives
        /// "Etiqueta_7".
        /// </summary>
        public List<EtiquetaConexion> DibujarEtiquetasConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            // <-- 1.0 Itera - EtiquetaConexiones
            foreach (EtiquetaConexion ZC in EtiquetasConexion)
            {
                // <-- 1.1 Referencia - EtiquetaConexion
                EtiquetaConexion EC = ZC;

                // <-- 1.2 Actualizar - Estilo de texto
                ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);

                // <-- 1.3 Dibuja - Circulo, líneas y textos
                EC.Circulo = GALDANEXCommon.Dibujar.DibujarCirculo(ZC.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
                // Lines and texts are drawn from EC, which refers to the same object as ZC.
                EC.Superior = GALDANEXCommon.Dibujar.DibujarLinea(EC.Superior, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Media = GALDANEXCommon.Dibujar.DibujarLinea(EC.Media, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Inferior = GALDANEXCommon.Dibujar.DibujarLinea(EC.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
                EC.NumeroDeNodo = GALDANEXCommon.Dibujar.DibujarTexto(EC.NumeroDeNodo, EC.NumeroDeNodo.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, Style, Sistema.EstiloTextoDeConexion_Anotacion);
                EC.CotaDeTerreno = GALDANEXCommon.Dibujar.DibujarTexto(EC.CotaDeTerreno, EC.CotaDeTerreno.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, Style, Sistema.EstiloTextoDeConexion_Anotacion);
                EC.CotaPiezometrica = GALDANEXCommon.Dibujar.DibujarTexto(EC.CotaPiezometrica, EC.CotaPiezometrica.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, Style, Sistema.EstiloTextoDeConexion_Anotacion);
                EC.Altura = GALDANEXCommon.Dibujar.DibujarTexto(EC.Altura, EC.Altura.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, Style, Sistema.EstiloTextoDeConexion_Anotacion);

                // <-- 1.4 Dibuja - Grupo
                Dreambuild.AutoCAD.Modify.Group(IdsEtiquetaConexion(EC), "Etiqueta_" + EC.NumeroDeNodo.Contenido);
            }

            //<-- 2.0 Retorna - EtiquetaConexions
            return EtiquetasConexion;
        }

        #endregion

        #region  < ACTUALIZAR - Etiqueta de Conexión > 

        /// <summary>
        /// Updates a label in place. First the label's circle centre is moved to match the circle
        /// currently in the drawing. Then every part is redrawn and regrouped.
        /// </summary>
        public EtiquetaConexion ActualizarDibujoEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
        {
            // Progress marker. It is set before each step and passed with the exception to
            // EElemento.VerError, so the failing step can be identified. After a failure the
            // method still returns EC as it stood at that point.
            string origen = "0";
            EtiquetaConexion EC = EtiquetaConexion;
            try
            {

                // <-- 1.0 Actualizar - Estilo de texto
                ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);
                origen = "1";

                // <-- 2.0 Actualizar - Punto 
                Database Db = HostApplicationServices.WorkingDatabase;
                origen = "2";
                // Left-top corner of the saved circle: centre (10, 20) with radius 2 gives (8, 22,
                // 0). This value is only used if it is overwritten by the lookup below.
                Point3d PuntoUbicacion = new Point3d(EC.Circulo.Centro.Item1 - EC.Circulo.Radio, EC.Circulo.Centro.Item2 + EC.Circulo.Radio, 0);
                origen = "3";
                using (Transaction Transaction = Db.TransactionManager.StartTransaction())
                {
                    origen = "4";
                    // The stored handle text is parsed with long.TryParse and resolved through
                    // TryGetObjectId. If parsing fails or no id exists, the saved centre stays
                    // unchanged.
                    BlockTableRecord CurrentSpace = (BlockTableRecord)Transaction.GetObject(Db.CurrentSpaceId, OpenMode.ForWrite);
                    long Indice;
                    origen = "5";
                    if (
                        long.TryParse(EC.Circulo.Handle, out Indice)
                        && Db.TryGetObjectId(new Handle(Indice), out ObjectId objectId)
                    ) {
                        origen = "6";
                        // Ids for erased objects are still returned by the database. They are
                        // skipped, so an erased circle never supplies a centre.
                        if (objectId.IsValid && !objectId.IsErased)
                        {
                            origen = "7";
                            // "as Circle" gives null when the handle points to some other entity
                            // type, and the saved centre is then kept.
                            var Cc = Transaction.GetObject(objectId, OpenMode.ForRead) as Circle;
                            origen = "8";
                            if (Cc != null)
                            {
                                PuntoUbicacion = new Point3d(Cc.Center.X, Cc.Center.Y, 0);
                                origen = "9";
                                // Writes the drawing's current X and Y back into the saved centre
                                // with Z forced to 0. The redraw below then uses the circle's
                                // actual position.
                                EC.Circulo.Centro = new Tuple<double, double, double>(PuntoUbicacion.X, PuntoUbicacion.Y, 0);
                            }
                        }
                    }

                }
                origen = "10";
                // <-- 3.0 Actualizar - Circulo
                EC.Circulo = GALDANEXCommon.Dibujar.ActualizarDibujoCirculo(EC.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
                // The lines and texts are updated from their own saved data. Only the circle's
                // centre was refreshed from the drawing.
                origen = "11";
                EC.Superior = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(EC.Superior, CapaDeConexion_Anotaciones, NombreCapa);
                origen = "12";
                EC.Media = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(EC.Media, CapaDeConexion_Anotaciones, NombreCapa);
                origen = "13";
                EC.Inferior = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(EC.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
                origen = "14";
                EC.NumeroDeNodo = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(EC.NumeroDeNodo, CapaDeConexion_Anotaciones, NombreCapa, Style);
                origen = "15";
                EC.CotaDeTerreno = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(EC.CotaDeTerreno, CapaDeConexion_Anotaciones, NombreCapa, Style);
                origen = "16";
                EC.CotaPiezometrica = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(EC.CotaPiezometrica, CapaDeConexion_Anotaciones, NombreCapa, Style);
                origen = "17";
                EC.Altura = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(EC.Altura, CapaDeConexion_Anotaciones, NombreCapa, Style);
                
                // The marker carries the node number, so a grouping failure names the label
                // involved.
                origen = "18 [" + EC.NumeroDeNodo.Contenido + "]";
                // <-- 4.0 Actualizar - Grupo
                Dreambuild.AutoCAD.Modify.Group(IdsEtiquetaConexion(EC), "Etiqueta_" + EC.NumeroDeNodo.Contenido);
            }
            catch (System.Exception ex)
            {
                // Every exception inside the try is caught here; none propagates to the caller.
                EElemento.VerError(ex, origen);
            }
            return EC;
        }

        /// <summary>
        /// Recreates a label instead of editing it. The new label's anchor point comes from the
        /// current drawing when the circle can be found. It is built from the old label's node
        /// number, elevations and height. The old entities and record are then deleted, the new
        /// record is stored through SD, and the new label is drawn. The returned label is a
        /// different object from the argument.
        /// </summary>
        public EtiquetaConexion ActualizarDibujoEtiquetaConexionRN(EtiquetaConexion EtiquetaConexion)
        {
            EtiquetaConexion EC = EtiquetaConexion;

            // <-- 1.0 Actualizar - Punto 
            Database Db = HostApplicationServices.WorkingDatabase;
            // Fallback anchor from the saved centre and radius, as in
            // ActualizarDibujoEtiquetaConexion.
            Point3d PuntoUbicacion = new Point3d(EC.Circulo.Centro.Item1 - EC.Circulo.Radio, EC.Circulo.Centro.Item2 + EC.Circulo.Radio, 0);
            using (Transaction Transaction = Db.TransactionManager.StartTransaction())
            {
                BlockTableRecord CurrentSpace = (BlockTableRecord)Transaction.GetObject(Db.CurrentSpaceId, OpenMode.ForWrite);
                long Indice;
                if (
                    long.TryParse(EC.Circulo.Handle, out Indice)
                    && Db.TryGetObjectId(new Handle(Indice), out ObjectId objectId)
                ) {
                    if (objectId.IsValid && !objectId.IsErased)
                    {
                        // When the circle is found, the anchor is offset from its live centre by
                        // the saved radius. Centre (15, 5) with radius 2 gives (13, 7, 0).
                        var Cc = Transaction.GetObject(objectId, OpenMode.ForRead) as Circle;
                        if (Cc != null)
                            PuntoUbicacion = new Point3d(Cc.Center.X - EC.Circulo.Radio, Cc.Center.Y + EC.Circulo.Radio, 0);
                    }
                }

            }

            // The new label is generated before anything is deleted, because it reads the contents
            // of the old one. EC.IdPadre ties it to the same parent.
            EtiquetaConexion Etiqueta = Elementos.EElementoC.GenerarEtiquetaConexion(EC.NumeroDeNodo.Contenido, EC.CotaPiezometrica.Contenido, EC.CotaDeTerreno.Contenido, EC.Altura.Contenido, PuntoUbicacion, Sistema.EscalaConexion, EC.IdPadre, Sistema);
            // Erasing the old drawing needs EC's handles. It therefore happens before the record
            // is removed.
            this.EliminarDibujoEtiquetaConexion(EC);
            Elementos.EElementoC.EliminarEtiquetaConexion(SD, EC);
            // The stored record must exist before drawing; DibujarEtiquetaConexion then fills in
            // the drawn parts of the new label.
            SD.RepositorioEtiquetaConexion.Crear(Etiqueta);
            DibujarEtiquetaConexion(Etiqueta);
            return Etiqueta;
        }

        /// <summary>
        /// List overload of the in-place label update. Unlike the single version, it does not
        /// refresh the circle centre from the drawing and has no error handling. An exception stops
        /// the loop partway.
        /// </summary>
        public List<EtiquetaConexion> ActualizarDibujoEtiquetaConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            // <-- 1.0 Actualizar - EtiquetaConexions
            foreach (EtiquetaConexion ZC in EtiquetasConexion)
            {
                // <-- 1.1 Referencia - EtiquetaConexion
                EtiquetaConexion EC = ZC;

                // <-- 1.2 Actualizar - Estilo de texto
                ObjectId Style = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);

                // <-- 1.3 Actualizar - Circulo
                EC.Circulo = GALDANEXCommon.Dibujar.ActualizarDibujoCirculo(EC.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Superior = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(EC.Superior, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Media = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(EC.Media, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Inferior = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(EC.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
                EC.NumeroDeNodo = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(EC.NumeroDeNodo, CapaDeConexion_Anotaciones, NombreCapa, Style);
                EC.CotaDeTerreno = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(EC.CotaDeTerreno, CapaDeConexion_Anotaciones, NombreCapa, Style);
                EC.CotaPiezometrica = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(EC.CotaPiezometrica, CapaDeConexion_Anotaciones, NombreCapa, Style);
                EC.Altura = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(EC.Altura, CapaDeConexion_Anotaciones, NombreCapa, Style);

                // <-- 1.4 Dibuja - Grupo
                Dreambuild.AutoCAD.Modify.Group(IdsEtiquetaConexion(EC), "Etiqueta_" + EC.NumeroDeNodo.Contenido);

            }

            //<-- 2.0 Retorna - EtiquetaConexions
            return EtiquetasConexion;
        }

        #endregion

        #region  < ELIMINAR - Etiqueta de Conexión > 

        /// <summary>
        /// Erases the circle, three lines and four texts of one label. The label object itself is
        /// left as it is and returned.
        /// </summary>
        public EtiquetaConexion EliminarDibujoEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
        {
            // <-- 1.0 Elimina - Circulo
            GALDANEXCommon.Dibujar.EliminarDibujoCirculo(EtiquetaConexion.Circulo);
            GALDANEXCommon.Dibujar.EliminarDibujoLinea(EtiquetaConexion.Superior);
            GALDANEXCommon.Dibujar.EliminarDibujoLinea(EtiquetaConexion.Media);
            GALDANEXCommon.Dibujar.EliminarDibujoLinea(EtiquetaConexion.Inferior);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(EtiquetaConexion.Altura);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(EtiquetaConexion.NumeroDeNodo);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(EtiquetaConexion.CotaDeTerreno);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(EtiquetaConexion.CotaPiezometrica);

            // <-- 2.0 Retorna - EtiquetaConexion
            return EtiquetaConexion;
        }

        /// <summary>
        /// Same erasure as EliminarDibujoEtiquetaConexion, done for each label in the list.
        /// </summary>
        public List<EtiquetaConexion> EliminarDibujosEtiquetaConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            // <-- 1.0 Itera - Etiquetas 
            foreach (EtiquetaConexion ZC in EtiquetasConexion)
            {
                // <-- 1.1 Elimina - Circulo
                GALDANEXCommon.Dibujar.EliminarDibujoCirculo(ZC.Circulo);
                GALDANEXCommon.Dibujar.EliminarDibujoLinea(ZC.Superior);
                GALDANEXCommon.Dibujar.EliminarDibujoLinea(ZC.Media);
                GALDANEXCommon.Dibujar.EliminarDibujoLinea(ZC.Inferior);
                GALDANEXCommon.Dibujar.EliminarDibujoTexto(ZC.Altura);
                GALDANEXCommon.Dibujar.EliminarDibujoTexto(ZC.NumeroDeNodo);
                GALDANEXCommon.Dibujar.EliminarDibujoTexto(ZC.CotaDeTerreno);
                GALDANEXCommon.Dibujar.EliminarDibujoTexto(ZC.CotaPiezometrica);
            }

            // <-- 2.0 Retorna - EtiquetasConexion
            return EtiquetasConexion;
        }

        #endregion 

        #region  < Eliminar - Dibujo > 

        /// <summary>
        /// Erases the symbol circle, then the whole label, then the numbering text of one
        /// connection.
        /// </summary>
        public Conexion EliminarDibujoConexion(Conexion Conexion)
        {
            // <-- 1.0 Elimina - Circulo
            GALDANEXCommon.Dibujar.EliminarDibujoCirculo(Conexion.Circulo);
            EliminarDibujoEtiquetaConexion(Conexion.EtiquetaConexion);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(Conexion.Numeracion);

            // <-- 2.0 Retorna - Conexión
            return Conexion;
        }

        /// <summary>
        /// Runs the three erasures as separate passes over the list: all circles, then all labels,
        /// then all numbering texts.
        /// </summary>
        public List<Conexion> EliminarDibujosConexiones(List<Conexion> Conexiones)
        {
            // <-- 1.0 Elimina - Circulo
            Conexiones.ForEach(Conexion => GALDANEXCommon.Dibujar.EliminarDibujoCirculo(Conexion.Circulo));
            Conexiones.ForEach(Conexion => EliminarDibujoEtiquetaConexion(Conexion.EtiquetaConexion));
            Conexiones.ForEach(Conexion => GALDANEXCommon.Dibujar.EliminarDibujoTexto(Conexion.Numeracion));

            // <-- 2.0 Retorna - Conexiones
            return Conexiones;
        }

        #endregion  

        /// <summary>
        /// Collects the ObjectIds of a label's eight parts for grouping. A part whose handle text
        /// does not resolve is left out rather than failing, so the group may hold fewer than eight
        /// members.
        /// </summary>
        public List<ObjectId> IdsEtiquetaConexion(EtiquetaConexion EC)
        {
            List<ObjectId> Ids = new List<ObjectId>();
            // The order is height, circle, node number, ground elevation, piezometric elevation,
            // then the lower, middle and upper lines.
            ObjectId Id = TxtToObjectId(EC.Altura.Handle);
            if (Id != ObjectId.Null)
                Ids.Add(Id);

            Id = TxtToObjectId(EC.Circulo.Handle);
            if (Id != ObjectId.Null)
                Ids.Add(Id);

            Id = TxtToObjectId(EC.NumeroDeNodo.Handle);
            if (Id != ObjectId.Null)
                Ids.Add(Id);

            Id = TxtToObjectId(EC.CotaDeTerreno.Handle);
            if (Id != ObjectId.Null)
                Ids.Add(Id);

            Id = TxtToObjectId(EC.CotaPiezometrica.Handle);
            if (Id != ObjectId.Null)
                Ids.Add(Id);

            Id = TxtToObjectId(EC.Inferior.Handle);
            if (Id != ObjectId.Null)
                Ids.Add(Id);

            Id = TxtToObjectId(EC.Media.Handle);
            if (Id != ObjectId.Null)
                Ids.Add(Id);

            Id = TxtToObjectId(EC.Superior.Handle);
            if (Id != ObjectId.Null)
                Ids.Add(Id);

            return Ids;
        }

        /// <summary>
        /// Turns stored handle text into an ObjectId of the working database. It returns
        /// ObjectId.Null when the text does not parse as a long, or when the database has no object
        /// for that handle.
        /// </summary>
        public ObjectId TxtToObjectId(string handleTxT)
        {
            Database Db = HostApplicationServices.WorkingDatabase;
            long Indice;
            if (
                long.TryParse(handleTxT, out Indice)
                && Db.TryGetObjectId(new Handle(Indice), out ObjectId objectId)
            )
            {
                // This id is returned even if the object is erased; no IsErased check is made
                // here.
                return objectId;
            }
            else
            {
                // ObjectId.Null is the signal that IdsEtiquetaConexion tests for when it leaves a
                // part out.
                return ObjectId.Null;
            }

        }
    }
}
