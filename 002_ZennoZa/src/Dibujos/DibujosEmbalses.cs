/*
 * Draws, redraws and erases reservoir symbols (Embalse) and their connection labels in the AutoCAD
 * working database by handing each stored part to the GALDANEXCommon.Dibujar helpers. A reservoir
 * is a circle, a number text and a block, plus a label of one circle, three lines and four texts.
 * Layers, the layer name and text styles come from the Sistema given to the constructor. After
 * every draw or label redraw, the label's parts are regrouped under "Etiqueta_" plus the node
 * number. Any link between a stored part and its drawn entity goes through a handle string, which
 * TxtToObjectId turns back into an ObjectId.
 */
using System;
using System.Collections.Generic;
using ZennoZa.Elementos;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using MileLio.SPE.ElementosFisicos;
using System.Windows;
using RalmeRio;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using ZennoZa;

namespace ZennoZa.Dibujos
{
    public class DibujosEmbalses : DibujosSP
    {
        /// <summary>
        /// Data service used only by ActualizarDibujoEtiquetaConexionRN, which removes the old
        /// label record from it and adds the new one.
        /// </summary>
        private ServicioDatosSP SD;
        /// <summary>
        /// Kept to read the reservoir scale and the text style settings when each method runs, not
        /// just at construction.
        /// </summary>
        private Sistema Sistema;
        private string NombreCapa;
        private MileLio.AutoCAD.Capa CapaDeConexion_Anotaciones;
        private MileLio.AutoCAD.Capa CapaDeConexion_Embalse;
        private MileLio.AutoCAD.Capa CapaDeConexion_Numeracion;
        private MileLio.AutoCAD.EstiloTexto FuenteDeConexion_Anotacion;
        private MileLio.AutoCAD.EstiloTexto FuenteDeConexion_Numeracion;


        /// <summary>
        /// Layers, layer name and text styles are copied from Sistema once, here. If Sistema's
        /// properties are reassigned later, these fields keep the old objects, but the calls that
        /// read Sistema directly pick up the new ones.
        /// </summary>
        public DibujosEmbalses(ServicioDatosSP SD, Sistema Sistema)
        {
            this.SD = SD;
            this.Sistema = Sistema;
            CapaDeConexion_Anotaciones = Sistema.CapaDeConexion_Anotaciones;
            CapaDeConexion_Numeracion = Sistema.CapaDeConexion_Numeracion;
            CapaDeConexion_Embalse = Sistema.CapaDeConexion_Embalse;
            NombreCapa = Sistema.NombreCapa;
            FuenteDeConexion_Anotacion = Sistema.EstiloTextoDeConexion_Anotacion;
            FuenteDeConexion_Numeracion = Sistema.EstiloTextoDeConexion_Numeracion;
        }

        #region Embalse
        /// <summary>
        /// Only draws the reservoir through DibujarEmbalse; the SD argument is not read.
        /// </summary>
        public Embalse CrearEmbalse(ServicioDatosSP SD, Embalse Embalse)
        {
            Embalse = DibujarEmbalse(Embalse);
            return Embalse;
        }

        /// <summary>
        /// Redraws an existing reservoir. With RN true, the label is rebuilt as a new record and
        /// stored back into Embalse.EtiquetaConexion. With RN false, the existing label's drawing
        /// is updated from its stored data.
        /// </summary>
        public Embalse ActualizarDibujoEmbalse(Embalse Embalse, bool RN)
        {
            // The circle is redrawn about its stored centre, so Origen is built from that tuple
            // before any label work.
            Point3d Origen = new Point3d(Embalse.Circulo.Centro.Item1, Embalse.Circulo.Centro.Item2, Embalse.Circulo.Centro.Item3);
            // Creates or updates the numbering text style first, because the number text update
            // needs its ObjectId.
            ObjectId estilo = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);
            if (RN)
                Embalse.EtiquetaConexion = ActualizarDibujoEtiquetaConexionRN(Embalse.EtiquetaConexion);
            else
                ActualizarDibujoEtiquetaConexion(Embalse.EtiquetaConexion);
            GALDANEXCommon.Dibujar.ActualizarDibujoTexto(Embalse.Numeracion, CapaDeConexion_Numeracion, Sistema.EstiloTextoDeConexion_Numeracion, NombreCapa, estilo);
            GALDANEXCommon.Dibujar.ActualizarDibujoCirculo(Embalse.Circulo, CapaDeConexion_Embalse, NombreCapa, Origen, Sistema.EscalaEmbalse);
            GALDANEXCommon.Dibujar.ActualizarDibujoBloque(Embalse.Bloque, CapaDeConexion_Embalse);
            return Embalse;
        }

        /// <summary>
        /// Every item takes the RN false path, so labels are updated in place and never
        /// regenerated. An empty list draws nothing, and the same list instance is returned.
        /// </summary>
        public List<Embalse> ActualizarDibujoEmbalses(List<Embalse> Embalses)
        {
            Embalses.ForEach(x => ActualizarDibujoEmbalse(x, false));
            return Embalses;
        }

        /// <summary>
        /// Removes only drawings; the SD argument is not read. The label parts are passed to
        /// EliminarDibujoEtiquetaConexion here and again inside EliminarDibujoEmbalse.
        /// </summary>
        public Embalse EliminarEmbalse(ServicioDatosSP SD, Embalse Embalse)
        {
            EliminarDibujoEtiquetaConexion(Embalse.EtiquetaConexion);
            EliminarDibujoEmbalse(Embalse);
            return Embalse;
        }

        /// <summary>
        /// Erases the number, block and circle, then the connection label.
        /// </summary>
        public Embalse EliminarDibujoEmbalse(Embalse Embalse)
        {
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(Embalse.Numeracion);
            GALDANEXCommon.Dibujar.EliminarDibujoBloque(Embalse.Bloque);
            GALDANEXCommon.Dibujar.EliminarDibujoCirculo(Embalse.Circulo);
            EliminarDibujoEtiquetaConexion(Embalse.EtiquetaConexion);
            return Embalse;
        }

        /// <summary>
        /// Order matters for the text: the style ObjectId must exist before DibujarTexto uses it.
        /// The number is anchored TopLeft at its stored position, while label texts use TopCenter.
        /// </summary>
        public Embalse DibujarEmbalse(Embalse Embalse)
        {
            ObjectId estiloNumeracion = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);
            GALDANEXCommon.Dibujar.DibujarCirculo(Embalse.Circulo, CapaDeConexion_Embalse, NombreCapa);
            DibujarEtiquetaConexion(Embalse.EtiquetaConexion);
            GALDANEXCommon.Dibujar.DibujarTexto(Embalse.Numeracion, Embalse.Numeracion.Posicion, CapaDeConexion_Numeracion, NombreCapa, attachmentPoint: AttachmentPoint.TopLeft, textStyle: estiloNumeracion, estiloTexto: Sistema.EstiloTextoDeConexion_Numeracion);
            GALDANEXCommon.Dibujar.DibujarBloque(Embalse.Bloque, CapaDeConexion_Embalse, NombreCapa);
            return Embalse;
        }
        #endregion

        #region EtiquetaConexion
        /// <summary>
        /// Each Dibujar call returns the part, and the result is assigned back onto the label. That
        /// way IdsEtiquetaConexion reads the handles the draw produced when the group is built at
        /// the end.
        /// </summary>
        public EtiquetaConexion DibujarEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
        {
            EtiquetaConexion A = EtiquetaConexion;
            ObjectId estilo = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);
            A.Circulo = GALDANEXCommon.Dibujar.DibujarCirculo(A.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
            A.Superior = GALDANEXCommon.Dibujar.DibujarLinea(A.Superior, CapaDeConexion_Anotaciones, NombreCapa);
            A.Media = GALDANEXCommon.Dibujar.DibujarLinea(A.Media, CapaDeConexion_Anotaciones, NombreCapa);
            A.Inferior = GALDANEXCommon.Dibujar.DibujarLinea(A.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
            A.NumeroDeNodo = GALDANEXCommon.Dibujar.DibujarTexto(A.NumeroDeNodo, A.NumeroDeNodo.Posicion, CapaDeConexion_Anotaciones, NombreCapa, attachmentPoint: AttachmentPoint.TopCenter, textStyle: estilo, estiloTexto: Sistema.EstiloTextoDeConexion_Anotacion);
            A.CotaDeTerreno = GALDANEXCommon.Dibujar.DibujarTexto(A.CotaDeTerreno, A.CotaDeTerreno.Posicion, CapaDeConexion_Anotaciones, NombreCapa, attachmentPoint: AttachmentPoint.TopCenter, textStyle: estilo, estiloTexto: Sistema.EstiloTextoDeConexion_Anotacion);
            A.CotaPiezometrica = GALDANEXCommon.Dibujar.DibujarTexto(A.CotaPiezometrica, A.CotaPiezometrica.Posicion, CapaDeConexion_Anotaciones, NombreCapa, attachmentPoint: AttachmentPoint.TopCenter, textStyle: estilo, estiloTexto: Sistema.EstiloTextoDeConexion_Anotacion);
            A.Altura = GALDANEXCommon.Dibujar.DibujarTexto(A.Altura, A.Altura.Posicion, CapaDeConexion_Anotaciones, NombreCapa, attachmentPoint: AttachmentPoint.TopCenter, textStyle: estilo, estiloTexto: Sistema.EstiloTextoDeConexion_Anotacion);
            // Grouping happens last so every part already has a handle. With node number "12", the
            // group is named "Etiqueta_12".
            Modify.Group(IdsEtiquetaConexion(A), "Etiqueta_" + A.NumeroDeNodo.Contenido);
            return A;
        }

        /// <summary>
        /// Same steps as DibujarEtiquetaConexion for each item, with the style created or updated
        /// once per item. An empty list returns at once.
        /// </summary>
        public List<EtiquetaConexion> DibujarEtiquetasConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            foreach (var item in EtiquetasConexion)
            {
                EtiquetaConexion A = item;
                ObjectId estilo = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);
                A.Circulo = GALDANEXCommon.Dibujar.DibujarCirculo(A.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
                A.Superior = GALDANEXCommon.Dibujar.DibujarLinea(A.Superior, CapaDeConexion_Anotaciones, NombreCapa);
                A.Media = GALDANEXCommon.Dibujar.DibujarLinea(A.Media, CapaDeConexion_Anotaciones, NombreCapa);
                A.Inferior = GALDANEXCommon.Dibujar.DibujarLinea(A.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
                A.NumeroDeNodo = GALDANEXCommon.Dibujar.DibujarTexto(A.NumeroDeNodo, A.NumeroDeNodo.Posicion, CapaDeConexion_Anotaciones, NombreCapa, attachmentPoint: AttachmentPoint.TopCenter, textStyle: estilo, estiloTexto: Sistema.EstiloTextoDeConexion_Anotacion);
                A.CotaDeTerreno = GALDANEXCommon.Dibujar.DibujarTexto(A.CotaDeTerreno, A.CotaDeTerreno.Posicion, CapaDeConexion_Anotaciones, NombreCapa, attachmentPoint: AttachmentPoint.TopCenter, textStyle: estilo, estiloTexto: Sistema.EstiloTextoDeConexion_Anotacion);
                A.CotaPiezometrica = GALDANEXCommon.Dibujar.DibujarTexto(A.CotaPiezometrica, A.CotaPiezometrica.Posicion, CapaDeConexion_Anotaciones, NombreCapa, attachmentPoint: AttachmentPoint.TopCenter, textStyle: estilo, estiloTexto: Sistema.EstiloTextoDeConexion_Anotacion);
                A.Altura = GALDANEXCommon.Dibujar.DibujarTexto(A.Altura, A.Altura.Posicion, CapaDeConexion_Anotaciones, NombreCapa, attachmentPoint: AttachmentPoint.TopCenter, textStyle: estilo, estiloTexto: Sistema.EstiloTextoDeConexion_Anotacion);
                Modify.Group(IdsEtiquetaConexion(A), "Etiqueta_" + A.NumeroDeNodo.Contenido);
            }
            return EtiquetasConexion;
        }

        /// <summary>
        /// Unlike the list overload, this one first reads the label circle's live centre from the
        /// drawing. A circle the user moved is then redrawn where it now is, not where it was
        /// stored.
        /// </summary>
        public EtiquetaConexion ActualizarDibujoEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
            {
            EtiquetaConexion A = EtiquetaConexion;
            ObjectId estilo = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);
            Database DB = HostApplicationServices.WorkingDatabase;
            // Starting value is the top-left corner of the circle's bounding square. For example,
            // centre (10, 20) with radius 2 gives (8, 22). It is replaced below when the drawn
            // circle is found.
            Point3d PuntoCira = new Point3d(A.Circulo.Centro.Item1 - A.Circulo.Radio, A.Circulo.Centro.Item2 + A.Circulo.Radio, 0);
            using (var tr = DB.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(DB.CurrentSpaceId, OpenMode.ForWrite);
                // The stored handle must parse as a decimal long and resolve in the working
                // database. If not, the stored centre is kept unchanged.
                if (long.TryParse(A.Circulo.Handle, out long ln) && (DB.TryGetObjectId(new Handle(ln), out ObjectId wd)))
                    if (wd.IsValid && !wd.IsErased)
                    {
                        // The "as" cast gives null if the handle now points to something that is
                        // not a Circle, and the stored centre is then left as it is.
                        Circle circulo = tr.GetObject(wd, OpenMode.ForRead) as Circle;
                        if (circulo != null)
                        {
                            // Here the live centre itself is taken, without the radius shift, and
                            // written back with Z forced to 0. The transaction is used only to
                            // read the circle and is never committed.
                            PuntoCira = new Point3d(circulo.Center.X, circulo.Center.Y, 0);
                            A.Circulo.Centro = new Tuple<double, double, double>(PuntoCira.X, PuntoCira.Y, 0);
                        }
                    }                
            }
            // All parts are then updated from the stored data; only the circle's centre may have
            // changed above.
            A.Circulo = GALDANEXCommon.Dibujar.ActualizarDibujoCirculo(A.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
            A.Superior = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(A.Superior, CapaDeConexion_Anotaciones, NombreCapa);
            A.Media = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(A.Media, CapaDeConexion_Anotaciones, NombreCapa);
            A.Inferior = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(A.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
            A.NumeroDeNodo = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(A.NumeroDeNodo, CapaDeConexion_Anotaciones, NombreCapa, estilo);
            A.CotaDeTerreno = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(A.CotaDeTerreno, CapaDeConexion_Anotaciones, NombreCapa, estilo);
            A.CotaPiezometrica = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(A.CotaPiezometrica, CapaDeConexion_Anotaciones, NombreCapa, estilo);
            A.Altura = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(A.Altura, CapaDeConexion_Anotaciones, NombreCapa, estilo);
            // Regrouped after the update, so the group holds the parts whose handles still
            // resolve.
            Modify.Group(IdsEtiquetaConexion(A), "Etiqueta_" + A.NumeroDeNodo.Contenido);
            return A;
        }

        /// <summary>
        /// Builds a new label instead of editing the old one. The caller must use the returned
        /// label; the argument's drawing and record are removed.
        /// </summary>
        public EtiquetaConexion ActualizarDibujoEtiquetaConexionRN(EtiquetaConexion EtiquetaConexion)
        {
            EtiquetaConexion A = EtiquetaConexion;
            Database DB = HostApplicationServices.WorkingDatabase;
            // Top-left corner of the stored circle, used if the drawn circle can't be found.
            Point3d PuntoCira = new Point3d(A.Circulo.Centro.Item1 - A.Circulo.Radio, A.Circulo.Centro.Item2 + A.Circulo.Radio, 0);
            using (var tr = DB.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(DB.CurrentSpaceId, OpenMode.ForWrite);
                if (long.TryParse(A.Circulo.Handle, out long ln) && (DB.TryGetObjectId(new Handle(ln), out ObjectId wd)))
                    if (wd.IsValid && !wd.IsErased)
                    {
                        Circle circulo = tr.GetObject(wd, OpenMode.ForRead) as Circle;
                        // When found, the corner comes from the live centre and the stored radius.
                        // For example, live centre (15, 5) with radius 2 gives (13, 7).
                        if (circulo != null)
                            PuntoCira = new Point3d(circulo.Center.X - A.Circulo.Radio, circulo.Center.Y + A.Circulo.Radio, 0);
                    }
            }
            // The new label reuses the old texts' contents, the old IdPadre and the reservoir
            // scale, positioned from PuntoCira.
            EtiquetaConexion B = EElementoC.GenerarEtiquetaConexion(A.NumeroDeNodo.Contenido, A.CotaPiezometrica.Contenido, A.CotaDeTerreno.Contenido, A.Altura.Contenido, PuntoCira, Sistema.EscalaEmbalse, A.IdPadre, Sistema);
            // Old drawings and the old record are removed before the new record is created and
            // drawn. This avoids leaving two labels for the same node.
            EliminarDibujoEtiquetaConexion(A);
            EElementoC.EliminarEtiquetaConexion(SD, A);
            SD.RepositorioEtiquetaConexion.Crear(B);
            DibujarEtiquetaConexion(B);
            return B;
        }

        /// <summary>
        /// List overload that updates each label from stored data only; it does not read the circle
        /// centre back from the drawing. Each item is regrouped after its update.
        /// </summary>
        public List<EtiquetaConexion> ActualizarDibujoEtiquetaConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            foreach (var item in EtiquetasConexion)
            {
                EtiquetaConexion A = item;
                ObjectId estilo = GALDANEXCommon.Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);
                A.Circulo = GALDANEXCommon.Dibujar.ActualizarDibujoCirculo(A.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
                A.Superior = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(A.Superior, CapaDeConexion_Anotaciones, NombreCapa);
                A.Media = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(A.Media, CapaDeConexion_Anotaciones, NombreCapa);
                A.Inferior = GALDANEXCommon.Dibujar.ActualizarDibujoLinea(A.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
                A.NumeroDeNodo = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(A.NumeroDeNodo, CapaDeConexion_Anotaciones, NombreCapa, estilo);
                A.CotaDeTerreno = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(A.CotaDeTerreno, CapaDeConexion_Anotaciones, NombreCapa, estilo);
                A.CotaPiezometrica = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(A.CotaPiezometrica, CapaDeConexion_Anotaciones, NombreCapa, estilo);
                A.Altura = GALDANEXCommon.Dibujar.ActualizarDibujoTexto(A.Altura, CapaDeConexion_Anotaciones, NombreCapa, estilo);
                Modify.Group(IdsEtiquetaConexion(A), "Etiqueta_" + A.NumeroDeNodo.Contenido);
            }
            return EtiquetasConexion;
        }

        /// <summary>
        /// Erases all eight drawn parts of a label and returns the same object. Its data record is
        /// left in place.
        /// </summary>
        public EtiquetaConexion EliminarDibujoEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
        {

            GALDANEXCommon.Dibujar.EliminarDibujoCirculo(EtiquetaConexion.Circulo);
            GALDANEXCommon.Dibujar.EliminarDibujoLinea(EtiquetaConexion.Superior);
            GALDANEXCommon.Dibujar.EliminarDibujoLinea(EtiquetaConexion.Media);
            GALDANEXCommon.Dibujar.EliminarDibujoLinea(EtiquetaConexion.Inferior);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(EtiquetaConexion.Altura);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(EtiquetaConexion.NumeroDeNodo);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(EtiquetaConexion.CotaDeTerreno);
            GALDANEXCommon.Dibujar.EliminarDibujoTexto(EtiquetaConexion.CotaPiezometrica);
            return EtiquetaConexion;
        }

        /// <summary>
        /// Same eight erasures for each item in the list, with no regrouping or record changes.
        /// </summary>
        public List<EtiquetaConexion> EliminarDibujosEtiquetaConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            foreach (var item in EtiquetasConexion)
            {
                GALDANEXCommon.Dibujar.EliminarDibujoCirculo(item.Circulo);
                GALDANEXCommon.Dibujar.EliminarDibujoLinea(item.Superior);
                GALDANEXCommon.Dibujar.EliminarDibujoLinea(item.Media);
                GALDANEXCommon.Dibujar.EliminarDibujoLinea(item.Inferior);
                GALDANEXCommon.Dibujar.EliminarDibujoTexto(item.Altura);
                GALDANEXCommon.Dibujar.EliminarDibujoTexto(item.NumeroDeNodo);
                GALDANEXCommon.Dibujar.EliminarDibujoTexto(item.CotaDeTerreno);
                GALDANEXCommon.Dibujar.EliminarDibujoTexto(item.CotaPiezometrica);
            }
            return EtiquetasConexion;
        }

        #endregion
        #region Extensiones
        /// <summary>
        /// Gathers the ObjectIds of the eight label parts, skipping any whose handle does not
        /// resolve. The group is built from what exists, and the result may be empty.
        /// </summary>
        public List<ObjectId> IdsEtiquetaConexion(EtiquetaConexion EC)
        {
            List<ObjectId> Retorna = new List<ObjectId>();
            var idEntidad = TxtToObjectId(EC.Altura.Handle);
            if (idEntidad != ObjectId.Null)
                Retorna.Add(idEntidad);
            idEntidad = TxtToObjectId(EC.Circulo.Handle);
            if (idEntidad != ObjectId.Null)
                Retorna.Add(idEntidad);
            idEntidad = TxtToObjectId(EC.NumeroDeNodo.Handle);
            if (idEntidad != ObjectId.Null)
                Retorna.Add(idEntidad);
            idEntidad = TxtToObjectId(EC.CotaDeTerreno.Handle);
            if (idEntidad != ObjectId.Null)
                Retorna.Add(idEntidad);
            idEntidad = TxtToObjectId(EC.CotaPiezometrica.Handle);
            if (idEntidad != ObjectId.Null)
                Retorna.Add(idEntidad);
            idEntidad = TxtToObjectId(EC.Inferior.Handle);
            if (idEntidad != ObjectId.Null)
                Retorna.Add(idEntidad);
            idEntidad = TxtToObjectId(EC.Media.Handle);
            if (idEntidad != ObjectId.Null)
                Retorna.Add(idEntidad);
            idEntidad = TxtToObjectId(EC.Superior.Handle);
            if (idEntidad != ObjectId.Null)
                Retorna.Add(idEntidad);
            return Retorna;
        }
        /// <summary>
        /// Returns ObjectId.Null when the text is not a decimal long or when the working database
        /// has no object for that handle. Unlike the centre lookups above, it does not check
        /// IsErased.
        /// </summary>
        public ObjectId TxtToObjectId(string handleTxT)
        {
            Database DB = HostApplicationServices.WorkingDatabase;
            if (long.TryParse(handleTxT, out long ln) && (DB.TryGetObjectId(new Handle(ln), out ObjectId wd)))
            {
                return wd;
            }
            else
                return ObjectId.Null;
        }
        #endregion
    }
}
