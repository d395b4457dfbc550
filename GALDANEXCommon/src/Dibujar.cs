/*
 * Turns topography records (points, texts, polylines, polygons, lines, circles, contour curves,
 * triangles, dimensions and blocks) into entities of the working AutoCAD database and keeps those
 * entities in step with the records. Every draw call ends in Agregar, which opens a transaction,
 * sets layer and colour through Aplicar, appends the entity and returns its handle. Update calls
 * go through Modificar, which finds the entity again by that handle and rewrites it, and erase
 * calls go through Borrar. A record must therefore be drawn, which sets its Handle, before it can
 * be updated or erased; an absent or erased entity makes both do nothing. Text and dimension
 * styles are made or refreshed by name before the entities that use them are built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using MileLio.AutoCAD;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using AcColor = Autodesk.AutoCAD.Colors.Color;
using Dimension = MileLio.AutoCAD.Dimension;
using IdDB = LiteDB.ObjectId;
using ObjectId = Autodesk.AutoCAD.DatabaseServices.ObjectId;

namespace GALDANEXCommon
{
    /// <summary>
    /// Draws the stored objects into the working drawing, one transaction per object, and keeps
    /// the drawn entity's handle (a decimal number) in the object, so the same entity is found
    /// again to update or erase it. NombreCapa is the drawing layer the entity goes on (made when
    /// missing); the Capa gives the entity its colour and visibility (Act).
    /// </summary>
    public class Dibujar
    {
        #region Base
        /// <summary>
        /// Read on every use, so each call acts on whichever drawing is current at that moment
        /// rather than on one fixed earlier.
        /// </summary>
        private static Database BD => HostApplicationServices.WorkingDatabase;

        /// <summary>
        /// Records keep coordinates as (X, Y, Z) tuples. These helpers turn them into AutoCAD
        /// points, either one at a time or as a collection in the tuples' order.
        /// </summary>
        private static Point3d P(Tuple<double, double, double> T) => new Point3d(T.Item1, T.Item2, T.Item3);

        private static Point3dCollection P(IEnumerable<Tuple<double, double, double>> T)
        {
            var C = new Point3dCollection();
            foreach (var t in T) C.Add(P(t));
            return C;
        }

        /// <summary>
        /// Handles are kept as decimal strings of Handle.Value, so "1234" becomes Handle(1234). The
        /// result is ObjectId.Null when the text is not a number, when the drawing has no such
        /// handle, or when that entity is erased; every caller treats Null as nothing to do.
        /// </summary>
        private static ObjectId IdPorHandle(string Handle) => long.TryParse(Handle, out long h) && BD.TryGetObjectId(new Handle(h), out ObjectId Id) && !Id.IsErased ? Id : ObjectId.Null;

        /// <summary>
        /// Makes sure the layer exists and gives back its name, so the caller can assign it in one
        /// step.
        /// </summary>
        private static string ObtenerCapa(string NombreCapa, Transaction Tr)
        {
            // The layer table is opened read-only first and upgraded to write only when the layer
            // must be added. A new layer gets default settings apart from its name.
            var Tabla = (LayerTable)Tr.GetObject(BD.LayerTableId, OpenMode.ForRead);
            if (!Tabla.Has(NombreCapa))
            {
                var Registro = new LayerTableRecord { Name = NombreCapa };
                Tabla.UpgradeOpen();
                Tabla.Add(Registro);
                Tr.AddNewlyCreatedDBObject(Registro, true);
            }
            return NombreCapa;
        }

        private static void Aplicar(Entity E, Capa Capa, string NombreCapa, Transaction Tr)
        {
            // A null or empty layer name leaves the entity on the layer it already has, so update
            // calls can pass null to keep the layer unchanged.
            if (!string.IsNullOrEmpty(NombreCapa)) E.Layer = ObtenerCapa(NombreCapa, Tr);
            // Without a Capa only the layer is set, and colour and visibility are left untouched.
            if (Capa == null) return;
            // Capa.Color is a WPF colour; it is read late so this library needs no WPF reference.
            object Color = typeof(Capa).GetProperty("Color").GetValue(Capa);
            // Each channel is read by property name (R, G, B) and cast to byte, and the three make
            // an RGB colour; the alpha channel is not carried over. The entity is hidden whenever
            // Capa.Act is false.
            byte Canal(string Nombre) => (byte)Color.GetType().GetProperty(Nombre).GetValue(Color);
            E.Color = AcColor.FromRgb(Canal("R"), Canal("G"), Canal("B"));
            E.Visible = Capa.Act;
        }

        /// <summary>Adds the entity to the current space and gives back its handle.</summary>
        private static string Agregar(Entity E, Capa Capa, string NombreCapa)
        {
            using (Transaction Tr = BD.TransactionManager.StartTransaction())
            {
                // The current space is whichever of model or paper space is active. Aplicar runs
                // before the entity joins the space, so a layer it creates belongs to the same
                // transaction and commits together with the entity.
                var Espacio = (BlockTableRecord)Tr.GetObject(BD.CurrentSpaceId, OpenMode.ForWrite);
                Aplicar(E, Capa, NombreCapa, Tr);
                Espacio.AppendEntity(E);
                Tr.AddNewlyCreatedDBObject(E, true);
                Tr.Commit();
                // The handle exists once the entity is in the database. Its Value is written in
                // decimal, which is the form IdPorHandle parses back.
                return E.ObjectId.Handle.Value.ToString();
            }
        }

        /// <summary>Changes the drawn entity of the handle; does nothing when it is not in the drawing.</summary>
        private static void Modificar<T>(string Handle, Capa Capa, string NombreCapa, Action<T> Accion) where T : Entity
        {
            // An empty, unknown or erased handle stops here, before any transaction is started.
            ObjectId Id = IdPorHandle(Handle);
            if (Id.IsNull) return;
            using (Transaction Tr = BD.TransactionManager.StartTransaction())
            {
                // When the handle now names an entity of another type, nothing is changed,
                // although the transaction still commits. Aplicar runs before Accion, so the step
                // sees the new layer and colour already set.
                if (Tr.GetObject(Id, OpenMode.ForWrite) is T E)
                {
                    Aplicar(E, Capa, NombreCapa, Tr);
                    Accion?.Invoke(E);
                }
                Tr.Commit();
            }
        }

        private static void Borrar(string Handle)
        {
            ObjectId Id = IdPorHandle(Handle);
            if (Id.IsNull) return;
            using (Transaction Tr = BD.TransactionManager.StartTransaction())
            {
                // Erase only flags the object. IdPorHandle then sees it as erased, so a second
                // erase of the same handle does nothing.
                Tr.GetObject(Id, OpenMode.ForWrite).Erase();
                Tr.Commit();
            }
        }

        /// <summary>Runs the step on every item of the list (none when null) and gives the list back.</summary>
        private static List<T> Cada<T>(List<T> Lista, Func<T, T> Accion)
        {
            // The step's return value is ignored, so only its side effects count. The same list
            // comes back, and a null list comes back null.
            foreach (var x in Lista ?? new List<T>()) Accion(x);
            return Lista;
        }

        /// <summary>
        /// A SimplePoly 3D polyline runs straight through the points in their given order. Cerrada
        /// adds the segment from the last point back to the first.
        /// </summary>
        private static Polyline3d NuevaPolilinea(Tuple<double, double, double>[] Vertices, bool Cerrada) => new Polyline3d(Poly3dType.SimplePoly, P(Vertices), Cerrada);

        /// <summary>Puts the polyline's vertices in place of the drawn ones.</summary>
        private static void CambiarVertices(Polyline3d E, Tuple<double, double, double>[] Vertices)
        {
            // Uses the transaction already open on the entity's database, so this must run inside
            // Modificar's transaction. The new vertices join that transaction and are committed
            // with it.
            var Tr = E.Database.TransactionManager.TopTransaction;
            // The vertex ids are copied to a list first, so erasing them does not disturb the
            // enumeration. Every stored vertex is then appended anew in order, so a polyline that
            // goes from 5 vertices to 3 ends with exactly the 3 stored ones.
            foreach (ObjectId v in E.Cast<ObjectId>().ToList()) Tr.GetObject(v, OpenMode.ForWrite).Erase();
            foreach (var v in Vertices)
            {
                var Vertice = new PolylineVertex3d(P(v));
                E.AppendVertex(Vertice);
                Tr.AddNewlyCreatedDBObject(Vertice, true);
            }
        }
        #endregion

        #region Estilos
        /// <summary>
        /// Gets or makes the text style by name and writes size and typeface from the stored font
        /// string (FontConverter form, e.g. "Arial, 12pt"). The style's handle is written back into
        /// the record.
        /// </summary>
        public static ObjectId CrearOActualizarEstiloTexto(EstiloTexto Estilo)
        {
            // FontConverter reads the invariant form, so "Arial, 12pt" gives the name Arial and
            // the size 12. That size in points goes straight into TextSize as drawing units.
            Font Fuente = (Font)new FontConverter().ConvertFromInvariantString(Estilo.Fuente);
            using (Transaction Tr = BD.TransactionManager.StartTransaction())
            {
                var Tabla = (TextStyleTable)Tr.GetObject(BD.TextStyleTableId, OpenMode.ForWrite);
                // An existing style of that name is reused and overwritten. For a missing name,
                // Add returns the id of the new style.
                ObjectId Id = Tabla.Has(Estilo.Nombre) ? Tabla[Estilo.Nombre] : Tabla.Add(new TextStyleTableRecord { Name = Estilo.Nombre });
                var Registro = (TextStyleTableRecord)Tr.GetObject(Id, OpenMode.ForWrite);
                Registro.TextSize = Fuente.Size;
                // Bold and italic are taken from the font's style. Character set and
                // pitch-and-family are passed as 0.
                Registro.Font = new Autodesk.AutoCAD.GraphicsInterface.FontDescriptor(Fuente.Name, Fuente.Bold, Fuente.Italic, 0, 0);
                Tr.Commit();
                // The handle is written back only after the commit, in the same decimal form the
                // drawn entities use.
                Estilo.Handle = Id.Handle.Value.ToString();
                return Id;
            }
        }

        /// <summary>Gets or makes the dimension style by name and writes its settings.</summary>
        public static ObjectId CrearEstiloDimension(EstiloDimension Estilo)
        {
            using (Transaction Tr = BD.TransactionManager.StartTransaction())
            {
                var Tabla = (DimStyleTable)Tr.GetObject(BD.DimStyleTableId, OpenMode.ForWrite);
                ObjectId Id = Tabla.Has(Estilo.Nombre) ? Tabla[Estilo.Nombre] : Tabla.Add(new DimStyleTableRecord { Name = Estilo.Nombre });
                var R = (DimStyleTableRecord)Tr.GetObject(Id, OpenMode.ForWrite);
                // All seven settings are copied on every call, so an existing style of the same
                // name is rewritten to match the record.
                R.Dimtad = Estilo.Dimtad; R.Dimjust = Estilo.Dimjust; R.Dimtih = Estilo.Dimtih;
                R.Dimsd1 = Estilo.Dimsd1; R.Dimsd2 = Estilo.Dimsd2; R.Dimse1 = Estilo.Dimse1; R.Dimse2 = Estilo.Dimse2;
                Tr.Commit();
                Estilo.Handle = Id.Handle.Value.ToString();
                return Id;
            }
        }

        /// <summary>Gets or makes the table style named in the form; ObjectId.Null when the form names none.</summary>
        public static ObjectId CrearOActualizarEstiloTabla(FormularioCuadro Formulario)
        {
            if (string.IsNullOrEmpty(Formulario.EstiloTabla)) return ObjectId.Null;
            using (Transaction Tr = BD.TransactionManager.StartTransaction())
            {
                var Estilos = (DBDictionary)Tr.GetObject(BD.TableStyleDictionaryId, OpenMode.ForWrite);
                // An existing table style is returned as it is. Only a missing one is made, with
                // nothing set but its name.
                ObjectId Id = Estilos.Contains(Formulario.EstiloTabla) ? Estilos.GetAt(Formulario.EstiloTabla) : Estilos.SetAt(Formulario.EstiloTabla, new TableStyle { Name = Formulario.EstiloTabla });
                Tr.Commit();
                return Id;
            }
        }

        /// <summary>
        /// Gives the text height to use for a style: 0 when there is no style, otherwise the
        /// style's TextSize. The value is read in a transaction of its own, and nothing is written.
        /// </summary>
        private static double Altura(ObjectId Estilo)
        {
            if (Estilo.IsNull) return 0;
            using (Transaction Tr = BD.TransactionManager.StartTransaction())
                return ((TextStyleTableRecord)Tr.GetObject(Estilo, OpenMode.ForRead)).TextSize;
        }
        #endregion

        #region Texto
        public static Texto DibujarTexto(Texto Texto, Tuple<double, double, double> Posicion, Capa Capa, string NombreCapa, AttachmentPoint attachmentPoint, ObjectId textStyle, EstiloTexto estiloTexto)
        {
            // The height follows the style's text size, so a style of size 12 gives an MText 12
            // units high, and no style gives 0.
            var E = new MText { Contents = Texto.Contenido, Location = P(Posicion), Attachment = attachmentPoint, Rotation = Texto.Angulo, TextStyleId = textStyle, TextHeight = Altura(textStyle) };
            // Position and anchor are stored in the record before drawing, so later updates redraw
            // the text with the same placement.
            Texto.Posicion = Posicion;
            Texto.Anclaje = (int)attachmentPoint;
            Texto.Handle = Agregar(E, Capa, NombreCapa);
            return Texto;
        }

        /// <summary>Draws the text at its own position, anchor and angle with the given style.</summary>
        private static Texto DibujarTexto(Texto Texto, Capa Capa, EstiloTexto Estilo, string NombreCapa, IdDB IdGranPadre)
        {
            // The parent id is set before drawing. The style is made or refreshed from Estilo for
            // each text, and its id passes to the full overload.
            Texto.IdGranPadre = IdGranPadre;
            return DibujarTexto(Texto, Texto.Posicion, Capa, NombreCapa, (AttachmentPoint)Texto.Anclaje, CrearOActualizarEstiloTexto(Estilo), Estilo);
        }

        public static List<Texto> DibujarTextos(List<Texto> Textos, Capa Capa, EstiloTexto Estilo, string NombreCapa, IdDB IdGranPadre)
        {
            // Each text gets its own style refresh and its own transaction. A null list draws
            // nothing and comes back null.
            foreach (var x in Textos ?? new List<Texto>()) DibujarTexto(x, Capa, Estilo, NombreCapa, IdGranPadre);
            return Textos;
        }

        public static Texto ActualizarDibujoTexto(Texto Texto, Capa Capa, string NombreCapa, ObjectId textStyle)
        {
            // Every stored placement value is written again, so the drawn text matches the record
            // after any edit. A null Capa leaves colour and visibility alone, and a null layer
            // name keeps the layer.
            Modificar<MText>(Texto.Handle, Capa, NombreCapa, E =>
            {
                E.Contents = Texto.Contenido; E.Location = P(Texto.Posicion); E.Rotation = Texto.Angulo;
                E.Attachment = (AttachmentPoint)Texto.Anclaje; E.TextStyleId = textStyle; E.TextHeight = Altura(textStyle);
            });
            return Texto;
        }

        public static Texto ActualizarDibujoTexto(Texto Texto, Capa Capa, EstiloTexto Estilo, string NombreCapa, ObjectId textStyle) => ActualizarDibujoTexto(Texto, Capa, NombreCapa, textStyle);

        public static List<Texto> ActualizarDibujoTextos(List<Texto> Textos, Capa Capa, EstiloTexto Estilo)
        {
            // The style is made once for the whole list. Each text then passes a null layer name,
            // so it stays on its present layer.
            ObjectId Id = CrearOActualizarEstiloTexto(Estilo);
            foreach (var x in Textos ?? new List<Texto>()) ActualizarDibujoTexto(x, Capa, null, Id);
            return Textos;
        }

        /// <summary>Writes the text's content into its drawn MText inside the caller's transaction.</summary>
        public static void ActualizarTexto(Texto Texto, Transaction Transaction)
        {
            ObjectId Id = IdPorHandle(Texto.Handle);
            // Only the content changes, and nothing is committed here; the caller's transaction
            // decides whether the change is kept. A text with no drawn entity is skipped.
            if (!Id.IsNull && Transaction.GetObject(Id, OpenMode.ForWrite) is MText E) E.Contents = Texto.Contenido;
        }

        public static Texto EliminarDibujoTexto(Texto Texto)
        {
            // A null text is handed back without touching the drawing.
            if (Texto != null) Borrar(Texto.Handle);
            return Texto;
        }

        public static List<Texto> EliminarDibujoTextos(List<Texto> Textos) => Cada(Textos, EliminarDibujoTexto);

        /// <summary>The station label is drawn turned by the station's angle (radians), or upright when Vertical.</summary>
        public static Texto DibujarEtiquetaCadenamiento(Texto Texto, double Angulo, bool Vertical, Capa Capa, EstiloTexto Estilo, string NombreCapa, IdDB IdGranPadre)
        {
            // The record's own angle is overwritten, so a vertical label also keeps angle 0 on
            // later redraws.
            Texto.Angulo = Vertical ? 0 : Angulo;
            return DibujarTexto(Texto, Capa, Estilo, NombreCapa, IdGranPadre);
        }

        public static Texto EliminarDibujoEtiquetaCadenamiento(Texto Texto) => EliminarDibujoTexto(Texto);

        public static List<Texto> DibujarEtiquetasCurvas(List<Texto> Textos, bool Proyectar, Capa Capa, EstiloTexto Estilo, string NombreCapa, IdDB IdGranPadre) => DibujarTextos(Textos, Capa, Estilo, NombreCapa, IdGranPadre);

        public static List<Texto> EliminarDibujoEtiquetasCurvas(List<Texto> Textos) => EliminarDibujoTextos(Textos);

        /// <summary>Erases the drawn labels of a point and gives them back.</summary>
        public static List<Texto> EliminarDibujosEtiquetasPunto(Texto[] Etiquetas) => EliminarDibujoTextos(Etiquetas?.ToList() ?? new List<Texto>());
        #endregion

        #region Punto
        /// <summary>
        /// Draws the point and, where PintarEtiquetas says so by index, its labels: the first with
        /// the identifier layer and style, the others with the description ones.
        /// </summary>
        public static Punto DibujarPunto(Punto Punto, Capa CapaPunto, Capa CapaIdentificador, Capa CapaDescripcion, EstiloTexto EstiloIdentificador, EstiloTexto EstiloDescripcion, string NombreCapa, bool[] PintarEtiquetas, IdDB IdGranPadre)
        {
            // The parent id is stored in the point record, and the labels below receive the same
            // id.
            Punto.IdGranPadre = IdGranPadre;
            // The point entity is drawn first, and its labels follow, each in its own transaction.
            Punto.Handle = Agregar(new DBPoint(P(Punto.Posicion)), CapaPunto, NombreCapa);
            // A null PintarEtiquetas draws every label. Otherwise a label is drawn only when its
            // index holds true. For example, with three labels and {true, false}, only label 0 is
            // drawn, with the identifier layer and style; label 1 is skipped by its false entry
            // and label 2 because it lies past the array's end.
            for (int i = 0; i < (Punto.Etiquetas?.Length ?? 0); i++)
                if (PintarEtiquetas == null || (i < PintarEtiquetas.Length && PintarEtiquetas[i]))
                    DibujarTexto(Punto.Etiquetas[i], i == 0 ? CapaIdentificador : CapaDescripcion, i == 0 ? EstiloIdentificador : EstiloDescripcion, NombreCapa, IdGranPadre);
            return Punto;
        }

        public static List<Punto> DibujarPuntos(List<Punto> Puntos, Capa CapaPunto, Capa CapaIdentificador, Capa CapaDescripcion, EstiloTexto EstiloIdentificador, EstiloTexto EstiloDescripcion, string NombreCapa, bool[] PintarEtiquetas, IdDB IdGranPadre)
        {
            foreach (var x in Puntos ?? new List<Punto>()) DibujarPunto(x, CapaPunto, CapaIdentificador, CapaDescripcion, EstiloIdentificador, EstiloDescripcion, NombreCapa, PintarEtiquetas, IdGranPadre);
            return Puntos;
        }

        /// <summary>Moves the drawn point and draws its labels again.</summary>
        public static Punto ActualizarDibujoPuntoFeature(Punto Punto, Capa CapaPunto, Capa CapaIdentificador, Capa CapaDescripcion, EstiloTexto EstiloIdentificador, EstiloTexto EstiloDescripcion, string NombreCapa, bool[] PintarEtiquetas)
        {
            // The labels are erased first. EliminarDibujoPunto then erases the point and tries the
            // labels again, which does nothing because their handles now show as erased. Redrawing
            // writes new handles into the point and its labels and keeps the same IdGranPadre.
            EliminarDibujosEtiquetasPunto(Punto.Etiquetas);
            EliminarDibujoPunto(Punto);
            return DibujarPunto(Punto, CapaPunto, CapaIdentificador, CapaDescripcion, EstiloIdentificador, EstiloDescripcion, NombreCapa, PintarEtiquetas, Punto.IdGranPadre);
        }

        public static List<Punto> ActualizarDibujoPuntosFeature(List<Punto> Puntos, Capa CapaPunto, Capa CapaIdentificador, Capa CapaDescripcion, EstiloTexto EstiloIdentificador, EstiloTexto EstiloDescripcion, string NombreCapa, bool[] PintarEtiquetas)
        {
            foreach (var x in Puntos ?? new List<Punto>()) ActualizarDibujoPuntoFeature(x, CapaPunto, CapaIdentificador, CapaDescripcion, EstiloIdentificador, EstiloDescripcion, NombreCapa, PintarEtiquetas);
            return Puntos;
        }

        /// <summary>Erases the drawn point and its labels.</summary>
        public static Punto EliminarDibujoPunto(Punto Punto)
        {
            // Borrar skips an empty or unknown handle, so a point that was never drawn can go
            // through here without touching the drawing.
            Borrar(Punto.Handle);
            EliminarDibujosEtiquetasPunto(Punto.Etiquetas);
            return Punto;
        }

        public static List<Punto> EliminarDibujoPuntos(List<Punto> Puntos) => Cada(Puntos, EliminarDibujoPunto);
        #endregion

        #region Polilinea
        public static Polilinea DibujarPolilinea(Polilinea Polilinea, Capa Capa, string NombreCapa)
        {
            // Drawn as an open 3D polyline through the stored vertices.
            Polilinea.Handle = Agregar(NuevaPolilinea(Polilinea.Vertices, false), Capa, NombreCapa);
            return Polilinea;
        }

        public static Polilinea DibujarPolilinea(Polilinea Polilinea, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            Polilinea.IdGranPadre = IdGranPadre;
            return DibujarPolilinea(Polilinea, Capa, NombreCapa);
        }

        public static List<Polilinea> DibujarPolilineas(List<Polilinea> Polilineas, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            foreach (var x in Polilineas ?? new List<Polilinea>()) DibujarPolilinea(x, Capa, NombreCapa, IdGranPadre);
            return Polilineas;
        }

        public static Polilinea ActualizarDibujoPolilinea(Polilinea Polilinea, Capa Capa, string NombreCapa = null)
        {
            // The vertices are swapped inside Modificar's transaction, which CambiarVertices
            // needs. The default null layer name keeps the present layer.
            Modificar<Polyline3d>(Polilinea.Handle, Capa, NombreCapa, E => CambiarVertices(E, Polilinea.Vertices));
            return Polilinea;
        }

        public static List<Polilinea> ActualizarDibujoPolilineas(List<Polilinea> Polilineas, Capa Capa)
        {
            // No layer name is passed, so every polyline keeps its layer, while each one takes the
            // given Capa's colour and visibility.
            foreach (var x in Polilineas ?? new List<Polilinea>()) ActualizarDibujoPolilinea(x, Capa);
            return Polilineas;
        }

        public static Polilinea EliminarDibujoPolilinea(Polilinea Polilinea)
        {
            if (Polilinea != null) Borrar(Polilinea.Handle);
            return Polilinea;
        }

        public static List<Polilinea> EliminarDibujoPolilineas(List<Polilinea> Polilineas) => Cada(Polilineas, EliminarDibujoPolilinea);
        #endregion

        #region Poligono
        public static Poligono DibujarPoligono(Poligono Poligono, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            Poligono.IdGranPadre = IdGranPadre;
            // Same as a polyline but closed: the entity itself draws the segment from the last
            // vertex back to the first.
            Poligono.Handle = Agregar(NuevaPolilinea(Poligono.Vertices, true), Capa, NombreCapa);
            return Poligono;
        }

        public static List<Poligono> DibujarPoligonos(List<Poligono> Poligonos, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            foreach (var x in Poligonos ?? new List<Poligono>()) DibujarPoligono(x, Capa, NombreCapa, IdGranPadre);
            return Poligonos;
        }

        public static Poligono ActualizarDibujoPoligono(Poligono Poligono, Capa Capa, string NombreCapa = null)
        {
            // Only the vertices are replaced, so the entity keeps the closed state it was drawn
            // with.
            Modificar<Polyline3d>(Poligono.Handle, Capa, NombreCapa, E => CambiarVertices(E, Poligono.Vertices));
            return Poligono;
        }

        public static List<Poligono> ActualizarDibujoPoligonos(List<Poligono> Poligonos, Capa Capa)
        {
            // No layer name is passed, so every polygon keeps its layer.
            foreach (var x in Poligonos ?? new List<Poligono>()) ActualizarDibujoPoligono(x, Capa);
            return Poligonos;
        }

        public static Poligono EliminarDibujoPoligono(Poligono Poligono)
        {
            if (Poligono != null) Borrar(Poligono.Handle);
            return Poligono;
        }

        public static List<Poligono> EliminarDibujoPoligonos(List<Poligono> Poligonos) => Cada(Poligonos, EliminarDibujoPoligono);
        #endregion

        #region Linea
        public static Linea DibujarLinea(Linea Linea, Capa Capa, string NombreCapa)
        {
            // A plain line between the stored start and end points.
            Linea.Handle = Agregar(new Line(P(Linea.PuntoInicial), P(Linea.PuntoFinal)), Capa, NombreCapa);
            return Linea;
        }

        public static Linea DibujarLinea(Linea Linea, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            Linea.IdGranPadre = IdGranPadre;
            return DibujarLinea(Linea, Capa, NombreCapa);
        }

        /// <summary>A bare line on the named layer, kept in no record; its id is given back.</summary>
        public static ObjectId DibujarLinea(Point3d PuntoInicial, Point3d PuntoFinal, string NombreCapa)
        {
            // No Capa is given, so only the layer is set. The id can be read after Agregar because
            // the entity is in the database by then.
            var E = new Line(PuntoInicial, PuntoFinal);
            Agregar(E, null, NombreCapa);
            return E.ObjectId;
        }

        public static List<Linea> DibujarLineas(List<Linea> Lineas, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            foreach (var x in Lineas ?? new List<Linea>()) DibujarLinea(x, Capa, NombreCapa, IdGranPadre);
            return Lineas;
        }

        public static Linea ActualizarDibujoLinea(Linea Linea, Capa Capa, string NombreCapa = null)
        {
            // Both ends are rewritten from the record, so a moved end in the record moves the
            // drawn line.
            Modificar<Line>(Linea.Handle, Capa, NombreCapa, E => { E.StartPoint = P(Linea.PuntoInicial); E.EndPoint = P(Linea.PuntoFinal); });
            return Linea;
        }

        public static List<Linea> ActualizarDibujoLineas(List<Linea> Lineas, Capa Capa)
        {
            foreach (var x in Lineas ?? new List<Linea>()) ActualizarDibujoLinea(x, Capa);
            return Lineas;
        }

        public static Linea EliminarDibujoLinea(Linea Linea)
        {
            if (Linea != null) Borrar(Linea.Handle);
            return Linea;
        }

        public static List<Linea> EliminarDibujoLineas(List<Linea> Lineas) => Cada(Lineas, EliminarDibujoLinea);
        #endregion

        #region Circulo
        public static Circulo DibujarCirculo(Circulo Circulo, Capa Capa, string NombreCapa)
        {
            // The centre comes from the record and the radius is taken as stored.
            Circulo.Handle = Agregar(new Circle { Center = P(Circulo.Centro), Radius = Circulo.Radio }, Capa, NombreCapa);
            return Circulo;
        }

        public static Circulo DibujarCirculo(Circulo Circulo, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            Circulo.IdGranPadre = IdGranPadre;
            return DibujarCirculo(Circulo, Capa, NombreCapa);
        }

        public static List<Circulo> DibujarCirculos(List<Circulo> Circulos, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            foreach (var x in Circulos ?? new List<Circulo>()) DibujarCirculo(x, Capa, NombreCapa, IdGranPadre);
            return Circulos;
        }

        public static Circulo ActualizarDibujoCirculo(Circulo Circulo, Capa Capa, string NombreCapa = null)
        {
            Modificar<Circle>(Circulo.Handle, Capa, NombreCapa, E => { E.Center = P(Circulo.Centro); E.Radius = Circulo.Radio; });
            return Circulo;
        }

        /// <summary>Moves the circle to Centro with radius Escala, in the drawing and in the record.</summary>
        public static Circulo ActualizarDibujoCirculo(Circulo Circulo, Capa Capa, string NombreCapa, Point3d Centro, double Escala)
        {
            // The record is changed first, so that the common update writes these values to the
            // drawing. Escala becomes the radius itself; for example, 2.5 gives a circle of radius
            // 2.5.
            Circulo.Centro = Tuple.Create(Centro.X, Centro.Y, Centro.Z);
            Circulo.Radio = Escala;
            return ActualizarDibujoCirculo(Circulo, Capa, NombreCapa);
        }

        public static List<Circulo> ActualizarDibujoCirculos(List<Circulo> Circulos, Capa Capa)
        {
            foreach (var x in Circulos ?? new List<Circulo>()) ActualizarDibujoCirculo(x, Capa);
            return Circulos;
        }

        public static Circulo EliminarDibujoCirculo(Circulo Circulo)
        {
            if (Circulo != null) Borrar(Circulo.Handle);
            return Circulo;
        }

        public static List<Circulo> EliminarDibujoCirculos(List<Circulo> Circulos) => Cada(Circulos, EliminarDibujoCirculo);
        #endregion

        #region Curva
        /// <summary>A contour line is drawn as an open 3D polyline at its vertices, with its labels.</summary>
        public static Curva DibujarCurva(Curva Curva, Capa Capa, Capa CapaEtiquetas, EstiloTexto EstiloEtiquetas, string NombreCapa, IdDB IdGranPadre)
        {
            Curva.IdGranPadre = IdGranPadre;
            Curva.Handle = Agregar(NuevaPolilinea(Curva.Vertices, false), Capa, NombreCapa);
            // A null label list becomes an empty one, so Curva.Etiquetas is never null after
            // drawing. The labels take the label layer and style, not the curve's.
            Curva.Etiquetas = DibujarEtiquetasCurvas(Curva.Etiquetas ?? new List<Texto>(), Curva.Proyectar, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
            return Curva;
        }

        public static List<Curva> DibujarCurvas(List<Curva> Curvas, Capa Capa, Capa CapaEtiquetas, EstiloTexto EstiloEtiquetas, string NombreCapa, IdDB IdGranPadre)
        {
            foreach (var x in Curvas ?? new List<Curva>()) DibujarCurva(x, Capa, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
            return Curvas;
        }

        public static Curva ActualizarDibujoCurva(Curva Curva, Capa Capa, EstiloTexto EstiloEtiquetas, string NombreCapa)
        {
            // The curve's vertices change under its own Capa. The labels then follow with the
            // refreshed label style, a null Capa so their colour and visibility stay, and the
            // given layer name.
            Modificar<Polyline3d>(Curva.Handle, Capa, NombreCapa, E => CambiarVertices(E, Curva.Vertices));
            ObjectId Estilo = CrearOActualizarEstiloTexto(EstiloEtiquetas);
            Curva.Etiquetas?.ForEach(x => ActualizarDibujoTexto(x, null, NombreCapa, Estilo));
            return Curva;
        }

        public static List<Curva> ActualizarDibujoCurvas(List<Curva> Curvas, Capa Capa, EstiloTexto EstiloEtiquetas, string NombreCapa)
        {
            foreach (var x in Curvas ?? new List<Curva>()) ActualizarDibujoCurva(x, Capa, EstiloEtiquetas, NombreCapa);
            return Curvas;
        }

        /// <summary>Erases the drawn curve only; its labels are erased with EliminarDibujoEtiquetasCurvas.</summary>
        public static Curva EliminarDibujoCurva(Curva Curva)
        {
            Borrar(Curva.Handle);
            return Curva;
        }

        public static List<Curva> EliminarDibujoCurvas(List<Curva> Curvas) => Cada(Curvas, EliminarDibujoCurva);
        #endregion

        #region Triangulo
        /// <summary>A triangle is drawn as a 3D face through its three vertices.</summary>
        public static Triangulo DibujarTriangulo(Triangulo Triangulo, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            Triangulo.IdGranPadre = IdGranPadre;
            // The four true values make all four edges of the face visible.
            Triangulo.Handle = Agregar(new Face(P(Triangulo.Vertice1), P(Triangulo.Vertice2), P(Triangulo.Vertice3), true, true, true, true), Capa, NombreCapa);
            return Triangulo;
        }

        public static List<Triangulo> DibujarTriangulos(List<Triangulo> Triangulos, Capa Capa, string NombreCapa, IdDB IdGranPadre)
        {
            foreach (var x in Triangulos ?? new List<Triangulo>()) DibujarTriangulo(x, Capa, NombreCapa, IdGranPadre);
            return Triangulos;
        }

        /// <summary>The drawn face takes the triangle's vertices in place; the fourth repeats the third, as when it was drawn.</summary>
        public static Triangulo ActualizarDibujoTriangulo(Triangulo Triangulo, Capa Capa, string NombreCapa = null)
        {
            Modificar<Face>(Triangulo.Handle, Capa, NombreCapa, E => { E.SetVertexAt(0, P(Triangulo.Vertice1)); E.SetVertexAt(1, P(Triangulo.Vertice2)); E.SetVertexAt(2, P(Triangulo.Vertice3)); E.SetVertexAt(3, P(Triangulo.Vertice3)); });
            return Triangulo;
        }

        public static List<Triangulo> ActualizarDibujoTriangulos(List<Triangulo> Triangulos, Capa Capa, string NombreCapa)
        {
            // Unlike the other list updates, this passes the given layer name on to each triangle.
            foreach (var x in Triangulos ?? new List<Triangulo>()) ActualizarDibujoTriangulo(x, Capa, NombreCapa);
            return Triangulos;
        }

        public static Triangulo EliminarDibujoTriangulo(Triangulo Triangulo)
        {
            Borrar(Triangulo.Handle);
            return Triangulo;
        }

        public static List<Triangulo> EliminarDibujoTriangulos(List<Triangulo> Triangulos) => Cada(Triangulos, EliminarDibujoTriangulo);
        #endregion

        #region Dimension
        /// <summary>An aligned dimension between the stored points, showing the stored text with its dimension style.</summary>
        public static Dimension DibujarDimension(Dimension Dimension, Capa Capa, string NombreCapa, EstiloTexto Estilo)
        {
            // The text style is made or refreshed from Estilo before the dimension is built.
            // DimensionText takes the text's content, and a null Texto passes null.
            var E = new AlignedDimension { XLine1Point = P(Dimension.PuntoInicial), XLine2Point = P(Dimension.PuntoFinal), DimLinePoint = P(Dimension.DimLinePoint), DimensionText = Dimension.Texto?.Contenido, Dimgap = Dimension.Dimgap, TextStyleId = CrearOActualizarEstiloTexto(Estilo) };
            // A dimension style is made and assigned only when the record holds one.
            if (Dimension.EstiloDimension != null) E.DimensionStyle = CrearEstiloDimension(Dimension.EstiloDimension);
            Dimension.Handle = Agregar(E, Capa, NombreCapa);
            return Dimension;
        }

        public static Dimension ActualizarDibujoDimension(Dimension Dimension, Capa Capa, EstiloTexto Estilo)
        {
            // The text style is refreshed before the change. The dimension style is not touched on
            // update, and the null layer name keeps the layer.
            ObjectId IdEstilo = CrearOActualizarEstiloTexto(Estilo);
            Modificar<AlignedDimension>(Dimension.Handle, Capa, null, E =>
            {
                E.XLine1Point = P(Dimension.PuntoInicial); E.XLine2Point = P(Dimension.PuntoFinal); E.DimLinePoint = P(Dimension.DimLinePoint);
                E.DimensionText = Dimension.Texto?.Contenido; E.Dimgap = Dimension.Dimgap; E.TextStyleId = IdEstilo;
            });
            return Dimension;
        }

        public static Dimension EliminarDibujoDimension(Dimension Dimension)
        {
            if (Dimension != null) Borrar(Dimension.Handle);
            return Dimension;
        }
        #endregion

        #region Bloque
        /// <summary>
        /// Inserts the block by name at PuntoBase with the stored scale and rotation; a block
        /// the drawing lacks is brought in first from the drawing file OrigenDWG.
        /// </summary>
        public static Bloque DibujarBloque(Bloque Bloque, Capa Capa, string NombreCapa)
        {
            // The block definition is found, or copied in, before the reference is made. Escala
            // scales all three axes alike, so 2 gives (2, 2, 2).
            var E = new BlockReference(P(Bloque.PuntoBase), ObtenerBloque(Bloque)) { Rotation = Bloque.Rotacion, ScaleFactors = new Scale3d(Bloque.Escala) };
            Bloque.Handle = Agregar(E, Capa, NombreCapa);
            return Bloque;
        }

        public static Bloque ActualizarDibujoBloque(Bloque Bloque, Capa Capa)
        {
            // Position, rotation and uniform scale are rewritten, while the block definition the
            // reference points to stays the same.
            Modificar<BlockReference>(Bloque.Handle, Capa, null, E => { E.Position = P(Bloque.PuntoBase); E.Rotation = Bloque.Rotacion; E.ScaleFactors = new Scale3d(Bloque.Escala); });
            return Bloque;
        }

        /// <summary>Moves the block so that it is inserted at PuntoBase.</summary>
        public static Bloque ActualizarDibujoBloque(Bloque Bloque, Capa Capa, Point3d PuntoBase)
        {
            // The new base point goes into the record first, so the common update moves the
            // reference there.
            Bloque.PuntoBase = Tuple.Create(PuntoBase.X, PuntoBase.Y, PuntoBase.Z);
            return ActualizarDibujoBloque(Bloque, Capa);
        }

        public static Bloque EliminarDibujoBloque(Bloque Bloque)
        {
            if (Bloque != null) Borrar(Bloque.Handle);
            return Bloque;
        }

        private static ObjectId ObtenerBloque(Bloque Bloque)
        {
            using (Transaction Tr = BD.TransactionManager.StartTransaction())
            {
                var Tabla = (BlockTable)Tr.GetObject(BD.BlockTableId, OpenMode.ForRead);
                // The source drawing is read only when the block is missing and a source path is
                // given. Database(false, true) makes an empty database with no document tied to
                // it.
                if (!Tabla.Has(Bloque.NombreBloque) && !string.IsNullOrEmpty(Bloque.OrigenDWG))
                    using (var Origen = new Database(false, true))
                    {
                        // The file is opened with shared read access, code-page conversion allowed
                        // and an empty password.
                        Origen.ReadDwgFile(Bloque.OrigenDWG, System.IO.FileShare.Read, true, "");
                        using (Transaction TrO = Origen.TransactionManager.StartTransaction())
                        {
                            var TablaO = (BlockTable)TrO.GetObject(Origen.BlockTableId, OpenMode.ForRead);
                            // Only the named definition is cloned into this drawing's block table.
                            // DuplicateRecordCloning.Ignore leaves any definition of that name
                            // already present untouched.
                            Origen.WblockCloneObjects(new ObjectIdCollection(new[] { TablaO[Bloque.NombreBloque] }), BD.BlockTableId, new IdMapping(), DuplicateRecordCloning.Ignore, false);
                        }
                    }
                // The name is looked up again after any copy. The commit ends the transaction
                // normally before the id is returned.
                ObjectId Id = Tabla[Bloque.NombreBloque];
                Tr.Commit();
                return Id;
            }
        }
        #endregion
    }
}
