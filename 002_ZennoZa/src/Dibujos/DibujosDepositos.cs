/*
 * Draws, redraws and erases a tank (Deposito) and its connection label in the current AutoCAD
 * drawing, using layers and text styles taken from the Sistema given to the constructor. A tank is
 * drawn as a circle, a numbering text and a block, plus an EtiquetaConexion. A label is a circle,
 * three lines and four texts, each of which carries a handle string. Drawing or updating a label
 * ends by turning those handles into ObjectIds and grouping them, so the parts must be drawn
 * before the group is made. The RN update path builds a new label at the circle's current position
 * and replaces the old one in the repository held by SD.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using ZennoZa.Elementos;
using System;
using System.Collections.Generic;

namespace ZennoZa.Dibujos
{
    /// <summary>
    /// Holds no drawing state of its own beyond the values cached in the constructor. Each call
    /// works on the model objects passed in and writes the results of the Dibujar helpers back into
    /// them.
    /// </summary>
    public class DibujosDepositos : DibujosSP
    {
        /// <summary>
        /// Data service used by the RN label path to delete the old label and store the new one.
        /// </summary>
        private ServicioDatosSP SD;
        /// <summary>
        /// Source of the cached layers and styles, and also read directly for EscalaDeposito and
        /// the text style objects passed alongside their ids.
        /// </summary>
        private MileLio.SPE.ElementosFisicos.Sistema Sistema;
        /// <summary>
        /// Layer name passed with every Capa when drawing or updating, for both tank parts and
        /// label parts.
        /// </summary>
        private string NombreCapa;
        private Capa CapaDeConexion_Anotaciones;
        private Capa CapaDeConexion_Deposito;
        private Capa CapaDeConexion_Numeracion;
        private EstiloTexto FuenteDeConexion_Anotacion;
        private EstiloTexto FuenteDeConexion_Numeracion;
        /// <summary>
        /// Copies the layers, layer name and text styles out of Sistema once. Later changes to
        /// those Sistema properties reach the cached fields only if they change the same objects,
        /// while calls that read Sistema directly see the new values.
        /// </summary>
        public DibujosDepositos(ServicioDatosSP SD, MileLio.SPE.ElementosFisicos.Sistema Sistema)
        {
            this.SD = SD;
            this.Sistema = Sistema;
            this.CapaDeConexion_Anotaciones = Sistema.CapaDeConexion_Anotaciones;
            this.CapaDeConexion_Numeracion = Sistema.CapaDeConexion_Numeracion;
            this.CapaDeConexion_Deposito = Sistema.CapaDeConexion_Deposito;
            this.NombreCapa = Sistema.NombreCapa;
            FuenteDeConexion_Anotacion = Sistema.EstiloTextoDeConexion_Anotacion;
            FuenteDeConexion_Numeracion = Sistema.EstiloTextoDeConexion_Numeracion;

        }
        /// <summary>
        /// Only delegates to DibujarDeposito and returns what it returns.
        /// </summary>
        public Deposito CrearDeposito(ServicioDatosSP SD, Deposito Deposito)
        {
            Deposito = DibujarDeposito(Deposito);
            return Deposito;
        }

        /// <summary>
        /// Redraws an existing tank in place. RN chooses how the label is refreshed: true rebuilds
        /// it as a new label and stores that new object on the tank, and false updates the existing
        /// label object field by field.
        /// </summary>
        public Deposito ActualizarDibujoDeposito(Deposito Deposito,bool RN)
        {
            // Turns the stored center tuple into a Point3d, keeping Z. For example, (100, 50, 0)
            // gives the point (100, 50, 0), which is passed to the circle update with the tank
            // scale.
            Autodesk.AutoCAD.Geometry.Point3d Centro = new Autodesk.AutoCAD.Geometry.Point3d(
                    (Deposito.Circulo.Centro.Item1),
                (Deposito.Circulo.Centro.Item2),
                (Deposito.Circulo.Centro.Item3)
                    );

            // The numbering text style is created or refreshed first so that its ObjectId can be
            // passed to the text update below.
            ObjectId ObjectIdFuenteDeConexion_Numeracion = Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);
            Dibujar.ActualizarDibujoCirculo(Deposito.Circulo, CapaDeConexion_Deposito, NombreCapa, Centro, Sistema.EscalaDeposito);
            // In the RN branch the label is a new object, so it must be assigned back. In the
            // other branch the update mutates the same EtiquetaConexion instance the tank already
            // holds, so its return value can be dropped.
            if (RN) { Deposito.EtiquetaConexion =ActualizarDibujoEtiquetaConexionRN(Deposito.EtiquetaConexion); }
            else { ActualizarDibujoEtiquetaConexion(Deposito.EtiquetaConexion); }
            Dibujar.ActualizarDibujoTexto(Deposito.Numeracion, CapaDeConexion_Numeracion, Sistema.EstiloTextoDeConexion_Numeracion, NombreCapa, ObjectIdFuenteDeConexion_Numeracion);
            Dibujar.ActualizarDibujoBloque(Deposito.Bloque, CapaDeConexion_Deposito);
            return Deposito;
        }

        /// <summary>
        /// Updates every tank in the list with RN set to false, so labels are refreshed in place
        /// and never rebuilt. The same list instance is returned, and an empty list simply comes
        /// back empty.
        /// </summary>
        public List<Deposito> ActualizarDibujoDepositos(List<Deposito> Depositos)
        {
            Depositos.ForEach(x => ActualizarDibujoDeposito(x, false));
            return Depositos;
        }

        /// <summary>
        /// Removes the label drawing and then the tank drawing, then returns the same object.
        /// Nothing is removed from any repository here.
        /// </summary>
        public Deposito EliminarDeposito(ServicioDatosSP SD, Deposito Deposito)
        {
            EliminarDibujoEtiquetaConexion(Deposito.EtiquetaConexion);
            EliminarDibujoDeposito(Deposito);
            return Deposito;
        }

        /// <summary>
        /// Erases the tank circle, its label, its numbering text and its block, in that order.
        /// </summary>
        public Deposito EliminarDibujoDeposito(Deposito Deposito)
        {
            
                Dibujar.EliminarDibujoCirculo(Deposito.Circulo);
                EliminarDibujoEtiquetaConexion(Deposito.EtiquetaConexion);
                Dibujar.EliminarDibujoTexto(Deposito.Numeracion);
                Dibujar.EliminarDibujoBloque(Deposito.Bloque);
            return Deposito;
        }

        /// <summary>
        /// First-time drawing of a tank. The numbering style id is obtained before the text is
        /// placed, and the numbering text is attached at its top-left corner at
        /// Numeracion.Posicion.
        /// </summary>
        public Deposito DibujarDeposito(Deposito Deposito)
        {

            ObjectId ObjectIdFuenteDeConexion_Numeracion = Dibujar.CrearOActualizarEstiloTexto(FuenteDeConexion_Numeracion);
            Dibujar.DibujarCirculo(Deposito.Circulo, CapaDeConexion_Deposito, NombreCapa);
            DibujarEtiquetaConexion(Deposito.EtiquetaConexion);
            Dibujar.DibujarTexto(Deposito.Numeracion, Deposito.Numeracion.Posicion, CapaDeConexion_Numeracion, NombreCapa, AttachmentPoint.TopLeft, ObjectIdFuenteDeConexion_Numeracion, Sistema.EstiloTextoDeConexion_Numeracion);
            Dibujar.DibujarBloque(Deposito.Bloque, CapaDeConexion_Deposito, NombreCapa);
            return Deposito;
        }

        /// <summary>
        /// Draws every part of one label on the annotations layer and stores each returned part
        /// back into the label. The four texts are attached at their top-center. Grouping happens
        /// last because IdsEtiquetaConexion reads the handles of the parts just drawn.
        /// </summary>
        public EtiquetaConexion DibujarEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
        {

            EtiquetaConexion EC = EtiquetaConexion;

            ObjectId IdFuenteDeConexion_Anotacion = Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);
            EC.Circulo = Dibujar.DibujarCirculo(EC.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
            EC.Superior = Dibujar.DibujarLinea(EC.Superior, CapaDeConexion_Anotaciones, NombreCapa);
            EC.Media = Dibujar.DibujarLinea(EC.Media, CapaDeConexion_Anotaciones, NombreCapa);
            EC.Inferior = Dibujar.DibujarLinea(EC.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
            EC.NumeroDeNodo = Dibujar.DibujarTexto(EC.NumeroDeNodo, EC.NumeroDeNodo.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, IdFuenteDeConexion_Anotacion, Sistema.EstiloTextoDeConexion_Anotacion);
            EC.CotaDeTerreno = Dibujar.DibujarTexto(EC.CotaDeTerreno, EC.CotaDeTerreno.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, IdFuenteDeConexion_Anotacion, Sistema.EstiloTextoDeConexion_Anotacion);
            EC.CotaPiezometrica = Dibujar.DibujarTexto(EC.CotaPiezometrica, EC.CotaPiezometrica.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, IdFuenteDeConexion_Anotacion, Sistema.EstiloTextoDeConexion_Anotacion);
            EC.Altura = Dibujar.DibujarTexto(EC.Altura, EC.Altura.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopCenter, IdFuenteDeConexion_Anotacion, Sistema.EstiloTextoDeConexion_Anotacion);
            IEnumerable<ObjectId> IdsEtiquetaConexion_ = IdsEtiquetaConexion(EC);
            // The group name is built from the node number text. For example, a
            // NumeroDeNodo.Contenido of "12" gives "Etiqueta_12".
            Modify.Group(IdsEtiquetaConexion_,"Etiqueta_"+EC.NumeroDeNodo.Contenido,true);
            return EC;
        }

        /// <summary>
        /// Same steps as DibujarEtiquetaConexion for each label in the list, except that the texts
        /// are attached at their top-left. The style is re-resolved on every pass of the loop. The
        /// list itself is returned.
        /// </summary>
        public List<EtiquetaConexion> DibujarEtiquetasConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            foreach (EtiquetaConexion etiqueta in EtiquetasConexion)
            {
                EtiquetaConexion EC = etiqueta;
                ObjectId IdFuenteDeConexion_Anotacion = Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);
                EC.Circulo = Dibujar.DibujarCirculo(EC.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Superior = Dibujar.DibujarLinea(EC.Superior, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Media = Dibujar.DibujarLinea(EC.Media, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Inferior = Dibujar.DibujarLinea(EC.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
                EC.NumeroDeNodo = Dibujar.DibujarTexto(EC.NumeroDeNodo, EC.NumeroDeNodo.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopLeft, IdFuenteDeConexion_Anotacion, Sistema.EstiloTextoDeConexion_Anotacion);
                EC.CotaDeTerreno = Dibujar.DibujarTexto(EC.CotaDeTerreno, EC.CotaDeTerreno.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopLeft, IdFuenteDeConexion_Anotacion, Sistema.EstiloTextoDeConexion_Anotacion);
                EC.CotaPiezometrica = Dibujar.DibujarTexto(EC.CotaPiezometrica, EC.CotaPiezometrica.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopLeft, IdFuenteDeConexion_Anotacion, Sistema.EstiloTextoDeConexion_Anotacion);
                EC.Altura = Dibujar.DibujarTexto(EC.Altura, EC.Altura.Posicion, CapaDeConexion_Anotaciones, NombreCapa, AttachmentPoint.TopLeft, IdFuenteDeConexion_Anotacion, Sistema.EstiloTextoDeConexion_Anotacion);
                IEnumerable<ObjectId> IdsEtiquetaConexion_ = IdsEtiquetaConexion(EC);
                Modify.Group(IdsEtiquetaConexion_, "Etiqueta_" + EC.NumeroDeNodo.Contenido, true);
            }
            return EtiquetasConexion;
        }

        /// <summary>
        /// Refreshes an existing label in place. Before redrawing, it looks up the live circle
        /// through its stored handle so that a circle moved in the drawing carries its new center
        /// into the model.
        /// </summary>
        public EtiquetaConexion ActualizarDibujoEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
        {
            EtiquetaConexion EC = EtiquetaConexion;
            ObjectId IdFuenteDeConexion_Anotacion = Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);

            Database Database = HostApplicationServices.WorkingDatabase;

            // Starting value: the stored center shifted by one radius to the left and up. For
            // example, center (10, 20) with radius 2 gives (8, 22, 0). It is replaced below when
            // the live circle is found.
            Point3d Centro = new Point3d(
                EC.Circulo.Centro.Item1 - EC.Circulo.Radio,
                EC.Circulo.Centro.Item2 + EC.Circulo.Radio, 0
                );
            using (Transaction Tx = Database.TransactionManager.StartTransaction())
            {
                BlockTableRecord BTR = (BlockTableRecord)Tx.GetObject(Database.CurrentSpaceId, OpenMode.ForWrite);

                long longHandle;
                ObjectId objectIdFromHandle;
                // The handle string is parsed as a base-10 long. If it is not numeric, or the
                // database has no object with that handle, the stored center is kept.
                if (long.TryParse(EC.Circulo.Handle, out longHandle) && Database.TryGetObjectId(new Handle(longHandle), out objectIdFromHandle))
                {
                    // The id is used only if it is still valid and not erased, and the object is
                    // used only if it is really a Circle. The as-cast yields null for any other
                    // entity type.
                    if (objectIdFromHandle.IsValid && !objectIdFromHandle.IsErased)
                    {
                        Circle circle = Tx.GetObject(objectIdFromHandle, OpenMode.ForRead) as Circle;
                        if (circle != null)
                        {
                            Centro = new Point3d(circle.Center.X , circle.Center.Y, 0);
                            // Writes the live center back into the model with Z forced to 0, so
                            // the circle update below redraws it where it currently is.
                            EC.Circulo.Centro = new Tuple<double, double, double>(Centro.X, Centro.Y, 0);
                        }
                    }
                }

            }



            EC.Circulo = Dibujar.ActualizarDibujoCirculo(EC.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
            EC.Superior = Dibujar.ActualizarDibujoLinea(EC.Superior, CapaDeConexion_Anotaciones, NombreCapa);
            EC.Media = Dibujar.ActualizarDibujoLinea(EC.Media, CapaDeConexion_Anotaciones, NombreCapa);
            EC.Inferior = Dibujar.ActualizarDibujoLinea(EC.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
            EC.NumeroDeNodo = Dibujar.ActualizarDibujoTexto(EC.NumeroDeNodo, CapaDeConexion_Anotaciones, NombreCapa, IdFuenteDeConexion_Anotacion);
            EC.CotaDeTerreno = Dibujar.ActualizarDibujoTexto(EC.CotaDeTerreno, CapaDeConexion_Anotaciones, NombreCapa, IdFuenteDeConexion_Anotacion);
            EC.CotaPiezometrica = Dibujar.ActualizarDibujoTexto(EC.CotaPiezometrica, CapaDeConexion_Anotaciones, NombreCapa, IdFuenteDeConexion_Anotacion);
            EC.Altura = Dibujar.ActualizarDibujoTexto(EC.Altura, CapaDeConexion_Anotaciones, NombreCapa, IdFuenteDeConexion_Anotacion);
            // Regroups the parts under the node number name after all of them have been updated.
            IEnumerable<ObjectId> IdsEtiquetaConexion_ = IdsEtiquetaConexion(EC);
            Modify.Group(IdsEtiquetaConexion_, "Etiqueta_" + EC.NumeroDeNodo.Contenido, true);
            return EC;
        }

        /// <summary>
        /// Rebuilds the label instead of editing it. It takes the position from the live circle
        /// when that can be found, generates a new label from the old one's texts, erases the old
        /// drawing and its stored record, saves the new one and draws it.
        /// </summary>
        public EtiquetaConexion ActualizarDibujoEtiquetaConexionRN(EtiquetaConexion EtiquetaConexion)
        {
            EtiquetaConexion EC = EtiquetaConexion;
            Database Database = HostApplicationServices.WorkingDatabase;

            // Fallback anchor is the stored center shifted by one radius left and up. The
            // live-circle branch below applies the same shift to the drawing's center.
            Point3d Centro = new Point3d(
                EC.Circulo.Centro.Item1 - EC.Circulo.Radio,
                EC.Circulo.Centro.Item2 + EC.Circulo.Radio, 0
                );
            using (Transaction Tx = Database.TransactionManager.StartTransaction())
            {
                BlockTableRecord BTR = (BlockTableRecord)Tx.GetObject(Database.CurrentSpaceId, OpenMode.ForWrite);

                long longHandle;
                ObjectId objectIdFromHandle;
                if (long.TryParse(EC.Circulo.Handle, out longHandle) && Database.TryGetObjectId(new Handle(longHandle), out objectIdFromHandle))
                {
                    if (objectIdFromHandle.IsValid && !objectIdFromHandle.IsErased)
                    {
                        Circle circle = Tx.GetObject(objectIdFromHandle, OpenMode.ForRead) as Circle;
                        if (circle != null)
                            Centro = new Point3d(circle.Center.X-EC.Circulo.Radio, circle.Center.Y+ EC.Circulo.Radio, 0);
                    }
                }
            }
            EtiquetaConexion etiquetaConexionReturn;
            // The new label is built from the old label's node number, piezometric level, ground
            // level and height texts, together with its IdPadre. This must happen before the old
            // label is deleted.
            etiquetaConexionReturn = EElementoC.GenerarEtiquetaConexion(EC.NumeroDeNodo.Contenido, EC.CotaPiezometrica.Contenido, EC.CotaDeTerreno.Contenido, EC.Altura.Contenido, Centro, Sistema.EscalaDeposito,EC.IdPadre,Sistema);
            // Order matters: the old drawing is erased through its handles, then the old record is
            // removed via SD, then the new record is created and drawn. Drawing gives the new
            // label its own handles and group.
            EliminarDibujoEtiquetaConexion(EC);
            EElementoC.EliminarEtiquetaConexion(SD, EC);
            SD.RepositorioEtiquetaConexion.Crear(etiquetaConexionReturn);
            DibujarEtiquetaConexion(etiquetaConexionReturn);
            return etiquetaConexionReturn;
        }

        /// <summary>
        /// List form of the in-place label update. Unlike the single-label version, it does not
        /// look up the live circle first, so stored centers are used as they are.
        /// </summary>
        public List<EtiquetaConexion> ActualizarDibujoEtiquetaConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            foreach (EtiquetaConexion etiqueta in EtiquetasConexion)
            {
                EtiquetaConexion EC = etiqueta;
                ObjectId IdFuenteDeConexion_Anotacion = Dibujar.CrearOActualizarEstiloTexto(Sistema.EstiloTextoDeConexion_Anotacion);
                EC.Circulo = Dibujar.ActualizarDibujoCirculo(EC.Circulo, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Superior = Dibujar.ActualizarDibujoLinea(EC.Superior, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Media = Dibujar.ActualizarDibujoLinea(EC.Media, CapaDeConexion_Anotaciones, NombreCapa);
                EC.Inferior = Dibujar.ActualizarDibujoLinea(EC.Inferior, CapaDeConexion_Anotaciones, NombreCapa);
                EC.NumeroDeNodo = Dibujar.ActualizarDibujoTexto(EC.NumeroDeNodo, CapaDeConexion_Anotaciones, NombreCapa, IdFuenteDeConexion_Anotacion);
                EC.CotaDeTerreno = Dibujar.ActualizarDibujoTexto(EC.CotaDeTerreno, CapaDeConexion_Anotaciones, NombreCapa, IdFuenteDeConexion_Anotacion);
                EC.CotaPiezometrica = Dibujar.ActualizarDibujoTexto(EC.CotaPiezometrica, CapaDeConexion_Anotaciones, NombreCapa, IdFuenteDeConexion_Anotacion);
                EC.Altura = Dibujar.ActualizarDibujoTexto(EC.Altura, CapaDeConexion_Anotaciones, NombreCapa, IdFuenteDeConexion_Anotacion);
                IEnumerable<ObjectId> IdsEtiquetaConexion_ = IdsEtiquetaConexion(EC);
                Modify.Group(IdsEtiquetaConexion_, "Etiqueta_" + EC.NumeroDeNodo.Contenido, true);
            }
            return EtiquetasConexion;
        }

        /// <summary>
        /// Erases the label circle, the three lines and the four texts. It does not touch the tank
        /// circle, numbering text or block.
        /// </summary>
        public EtiquetaConexion EliminarDibujoEtiquetaConexion(EtiquetaConexion EtiquetaConexion)
        {
            EtiquetaConexion EC = EtiquetaConexion;
            Dibujar.EliminarDibujoCirculo(EC.Circulo);
            Dibujar.EliminarDibujoLinea(EC.Superior);
            Dibujar.EliminarDibujoLinea(EC.Media);
            Dibujar.EliminarDibujoLinea(EC.Inferior);
            Dibujar.EliminarDibujoTexto(EC.Altura);
            Dibujar.EliminarDibujoTexto(EC.NumeroDeNodo);
            Dibujar.EliminarDibujoTexto(EC.CotaDeTerreno);
            Dibujar.EliminarDibujoTexto(EC.CotaPiezometrica);
            return EtiquetaConexion;
        }
        /// <summary>
        /// Same erasure as EliminarDibujoEtiquetaConexion, applied to each label in the list. The
        /// list itself is returned.
        /// </summary>
        public List<EtiquetaConexion> EliminarDibujosEtiquetaConexion(List<EtiquetaConexion> EtiquetasConexion)
        {
            foreach (EtiquetaConexion etiqueta in EtiquetasConexion)
            {
                Dibujar.EliminarDibujoCirculo(etiqueta.Circulo);
                Dibujar.EliminarDibujoLinea(etiqueta.Superior);
                Dibujar.EliminarDibujoLinea(etiqueta.Media);
                Dibujar.EliminarDibujoLinea(etiqueta.Inferior);
                Dibujar.EliminarDibujoTexto(etiqueta.Altura);
                Dibujar.EliminarDibujoTexto(etiqueta.NumeroDeNodo);
                Dibujar.EliminarDibujoTexto(etiqueta.CotaDeTerreno);
                Dibujar.EliminarDibujoTexto(etiqueta.CotaPiezometrica);
            }
            return EtiquetasConexion;
        }
        /// <summary>
        /// Collects the ObjectIds of the eight label parts in a fixed order: Altura, Circulo,
        /// NumeroDeNodo, CotaDeTerreno, CotaPiezometrica, Inferior, Media, Superior. A part whose
        /// handle cannot be resolved is skipped, so the list can have fewer than eight entries or
        /// none at all.
        /// </summary>
        public List<ObjectId> IdsEtiquetaConexion(EtiquetaConexion EC)
        {
            List<ObjectId> ObjectIds = new List<ObjectId>();
            ObjectId objectId;
            objectId = TxtToObjectId(EC.Altura.Handle);
            if (objectId != ObjectId.Null) { ObjectIds.Add(objectId); }
            objectId = TxtToObjectId(EC.Circulo.Handle);
            if (objectId != ObjectId.Null) { ObjectIds.Add(objectId); }
            objectId = TxtToObjectId(EC.NumeroDeNodo.Handle);
            if (objectId != ObjectId.Null) { ObjectIds.Add(objectId); }
            objectId = TxtToObjectId(EC.CotaDeTerreno.Handle);
            if (objectId != ObjectId.Null) { ObjectIds.Add(objectId); }
            objectId = TxtToObjectId(EC.CotaPiezometrica.Handle);
            if (objectId != ObjectId.Null) { ObjectIds.Add(objectId); }
            objectId = TxtToObjectId(EC.Inferior.Handle);
            if (objectId != ObjectId.Null) { ObjectIds.Add(objectId); }
            objectId = TxtToObjectId(EC.Media.Handle);
            if (objectId != ObjectId.Null) { ObjectIds.Add(objectId); }
            objectId = TxtToObjectId(EC.Superior.Handle);
            if (objectId != ObjectId.Null) { ObjectIds.Add(objectId); }
            return ObjectIds;
        }

        /// <summary>
        /// Resolves a handle string in the working database. The text is read as a base-10 long, so
        /// "1234" becomes Handle(1234). Null, empty or non-numeric text, or a handle the database
        /// does not know, yields ObjectId.Null.
        /// </summary>
        public ObjectId TxtToObjectId(string handleTxT)
        {
            Database Database = HostApplicationServices.WorkingDatabase;
            long longHandle;
            ObjectId objectIdFromHandle;
            if (long.TryParse(handleTxT, out longHandle) && Database.TryGetObjectId(new Handle(longHandle), out objectIdFromHandle))
            {
                return objectIdFromHandle;
            }
            else
            {
                return ObjectId.Null;
            }


        }
    }
}
