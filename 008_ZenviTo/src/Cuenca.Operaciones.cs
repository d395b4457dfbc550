/*
 * Partial class for a basin (cuenca) in an AutoCAD drawing. It erases a basin's entities, layer
 * and styles, tests whether an object id belongs to the basin, and links or unlinks a
 * precipitation source. It also holds static command entry points. Import reads KML/KMZ polygons,
 * projects them from WGS84 longitude/latitude to Albers metres and adds them as closed polylines,
 * optionally as a new basin. Other commands let the user pick a polyline or basin through
 * Documento's selection helpers, check that no regulation system blocks the change, and then call
 * the instance methods above.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ProjNet.Geometries;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using NetTopologySuite.Geometries;
using BraroMex;
using SharpKml.Dom;
using SharpKml.Engine;
using GeometryExtensions;

namespace ZenviTo
{
    internal partial class Cuenca : GALDANEXObjeto
    {
        #region "Generales:BORRAR y CONTIENE"
        /// <summary>
        /// Erases the basin polygon, then its label, influence areas, point rain flow, layer and
        /// every style. Returns the same instance so the call can be chained.
        /// </summary>
        internal Cuenca Borrar()
        {
            // Undo recording and erase protection are switched off only for the polygon erase. The
            // finally block switches both back on even if the erase throws.
            Documento.Database.DisableUndoRecording(true);
            Documento.EraseProtection.Disable();

            try
            {
                using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())//SE BORRA EL POLIGONO DE LA CUENCA EN AUTOCAD
                {
                    // Reopens the stored polyline for write in this transaction and replaces the
                    // field with that opened instance before erasing it.
                    Polyline = Transaction.GetObject(Polyline.ObjectId, OpenMode.ForWrite) as Polyline;
                    Polyline.Erase(true);
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                // Only AutoCAD runtime exceptions are caught here. They are reported and execution
                // goes on, so the dependent objects below are still erased when the polygon erase
                // fails.
                GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this, null);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }

            EtiquetaDeIdentificacion.Borrar();

            // ToList takes a snapshot of the values, so each area's Borrar runs over a copy and
            // not the live dictionary. Clear then drops every reference to the erased areas.
            AreasDeInfluencia.Values.ToList().ForEach(A => A.Borrar());
            AreasDeInfluencia.Clear();

            GastoPuntualPluvial.Borrar();

            // The layer and the styles are removed only after all the entities above have been
            // erased.
            Capa.Borrar();
            EstiloDeArea.Borrar();
            EstiloDeNombre.Borrar();
            EstiloDeAreasDeInfluencia.Borrar();

            EstiloDeSuperficiesAhora.Borrar();
            EstiloDeSuperficiesEtiquetasAhora.Borrar();
            EstiloDeCaucesEnTerrenoAhora.Borrar();
            EstiloDeCaucesNaturalesAhora.Borrar();

            EstiloDeSuperficiesAntes.Borrar();
            EstiloDeSuperficiesEtiquetasAntes.Borrar();
            EstiloDeCaucesEnTerrenoAntes.Borrar();
            EstiloDeCaucesNaturalesAntes.Borrar();

            EstiloDeTextoDeNombre.Borrar();
            EstiloDeTextoDeSuperficiesAhora.Borrar();
            EstiloDeTextoDeSuperficiesAntes.Borrar();

            return this;
        }

        /// <summary>
        /// True when the id is the polygon, the label, any influence area or the point rain flow.
        /// The checks short-circuit in that order, so a match on the polygon skips the rest.
        /// </summary>
        internal bool Contiene(ObjectId ObjectId)
        {
            return
                //El Poligono de Cuenca
                Polyline.ObjectId.Equals(ObjectId) ||
                //La Etiqueta de Cuenca
                EtiquetaDeIdentificacion.ObjectId.Equals(ObjectId) ||
                //Las Areas De Influencia
                AreasDeInfluencia.Values.ToList().Exists(P => P.Contiene(ObjectId)) ||
                //El Gasto Puntual Pluvial
                GastoPuntualPluvial.Contiene(ObjectId);
        }
        #endregion

        #region "Generales: ASIGNAR y QUITAR MÉTODO DE PRECIPITACIÓN"
        /// <summary>
        /// Switches the basin to a single station. When a point rain flow and a reach both exist,
        /// the reach is updated at once so its results follow the new station.
        /// </summary>
        internal void AsignarMetodoDePrecipitacionPorEstacion(NubeDeEstaciones.Estacion Estacion)
        {
            MetodoDePrecipitacion = TipoDeMetodoDePrecipitacion.PorEstacion;
            this.Estacion = Estacion;

            if (TieneGastoPuntualPluvial && TieneTramo)
            {
                Tramo.Actualizar(true, false);
            }
        }

        /// <summary>
        /// Same as the station variant, but it links a whole station cloud for Thiessen polygons.
        /// The previously assigned Estacion field is not touched here.
        /// </summary>
        internal void AsignarMetodoDePrecipitacionPorPoligonosDeThiessen(NubeDeEstaciones NubeDeEstaciones)
        {
            MetodoDePrecipitacion = TipoDeMetodoDePrecipitacion.PorPoligonosDeThiessen;
            this.NubeDeEstaciones = NubeDeEstaciones;

            if (TieneGastoPuntualPluvial && TieneTramo)
            {
                Tramo.Actualizar(true, false);
            }
        }

        /// <summary>
        /// Erases the current and previous surfaces first, then resets the method to none, clears
        /// the stored links and removes the influence areas.
        /// </summary>
        internal void QuitarMetodoDePrecipitacion()
        {
            GastoPuntualPluvial.BorrarSuperficiesAhora();
            GastoPuntualPluvial.BorrarSuperficiesAntes();

            MetodoDePrecipitacion = TipoDeMetodoDePrecipitacion.Ninguno;
            // The chained assignment evaluates right to left, so the Tramo, Estacion and
            // NubeDeEstaciones properties all end up as an empty string.
            GALDANEXPropiedades["NubeDeEstaciones"] = GALDANEXPropiedades["Estacion"] = GALDANEXPropiedades["Tramo"] = string.Empty;

            BorrarAreasDeInfluencia();
        }
        #endregion

        #region "Generales: COMANDOS"
        /// <summary>
        /// Import command. When the file holds more than one polygon, each one becomes a plain
        /// closed polyline. With a single polygon the user chooses between a plain polyline and a
        /// new basin; a basin needs a topologically valid ring and an accepted design form. The
        /// view is zoomed to extents only on the paths that do not return early.
        /// </summary>
        internal static void Importar(Documento Documento)
        {
            System.Windows.Forms.OpenFileDialog OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            // Falls back to an empty string so the dialog always gets a non-null starting folder.
            OpenFileDialog1.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) ?? "";
            OpenFileDialog1.Title = "KML";
            OpenFileDialog1.CheckFileExists = true;
            OpenFileDialog1.CheckPathExists = true;
            OpenFileDialog1.Multiselect = false;
            OpenFileDialog1.ShowHelp = true;
            OpenFileDialog1.DefaultExt = "kml";
            OpenFileDialog1.Filter = "KML|*.kml|KMZ|*.kmz";

            if (OpenFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // ReadKMLPolygon returns null when the root is not a Kml element, and an empty list
            // when there are no polygons. Both cases end the command silently.
            List<SharpKml.Dom.Polygon> Polygon = ReadKMLPolygon(OpenFileDialog1.FileName);
            if (Polygon is null || Polygon.Count == 0)
            {
                return;
            }
            List<XY> ListCoordenates;
            // Si se detecta que el documento tiene mas de una cuenca solo te deja importarlas como polylinea
            if (Polygon.Count >1)
            {
                foreach(var polygons in Polygon) 
                {
                    // Only the outer boundary is projected; inner boundaries (holes) are ignored.
                    // The result is in Albers metres, so it can be drawn directly in the drawing.
                    ListCoordenates = Custom_Albers2(polygons.OuterBoundary.LinearRing.Coordinates);

                    var pline = new Polyline();
                    // Bulge 0 and widths 0 give straight segments with no width between
                    // consecutive vertices.
                    for (int i = 0; i < ListCoordenates.Count; i++)
                        pline.AddVertexAt(i, new Autodesk.AutoCAD.Geometry.Point2d(ListCoordenates[i].X, ListCoordenates[i].Y), 0, 0, 0);

                    using (var trans = Documento.Database.TransactionManager.StartTransaction())
                    {
                        var btTbl = trans.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;

                        var btTblRcrdMsPs = trans.GetObject(btTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        // Each polyline is forced to layer "0" and closed, and it is added to
                        // model space in its own transaction, one per polygon.
                        pline.Layer = "0";
                        pline.Closed = true;

                        btTblRcrdMsPs.AppendEntity(pline);
                        trans.AddNewlyCreatedDBObject(pline, true);

                        trans.Commit();
                    }
                }
            }
            // Si el documento solo contiene una cuenca, te pregunta que si lo deseas importar como cuenca
            else
            {
                ListCoordenates = Custom_Albers2(Polygon[0].OuterBoundary.LinearRing.Coordinates);
                var pline = new Polyline();
                for (int i = 0; i < ListCoordenates.Count; i++)
                    pline.AddVertexAt(i, new Autodesk.AutoCAD.Geometry.Point2d(ListCoordenates[i].X, ListCoordenates[i].Y), 0, 0, 0);

                // The dialog offers only Yes and No, so these two cases cover every answer.
                switch (MyMessageBox.Show("Cuenca", "¿Deseas Reconocer la Polilínea como Cuenca?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo))
                {
                    case DialogResult.Yes:
                        List<Autodesk.AutoCAD.Geometry.Point2d> Puntos = pline.GetPoints2d();

                        GeometryFactory Factory = new GeometryFactory();
                        // NetTopologySuite needs a closed shell, so the first point is appended at
                        // the end. For example, 4 vertices become 5 coordinates. IsValid rejects
                        // self-intersecting rings, the "knots" the messages refer to.
                        NetTopologySuite.Geometries.Polygon PolygonForTopologyTest = Factory.CreatePolygon(Puntos.Select(P => new Coordinate(P.X, P.Y)).Append(new Coordinate(Puntos[0].X, Puntos[0].Y)).ToArray());
                        if (!PolygonForTopologyTest.IsValid)
                        {
                            // An invalid ring still goes into model space as a plain polyline, but
                            // no basin is created.
                            MyMessageBox.Show("Cuenca", "La Polilínea es Invalida para reconocer como Cuenca, revisa si existen nudos." + MyMessageBox.NewLine + "De igual forma sera importada al dibujo.", MyMessageBoxIcon.Warning);

                            using (var trans = Documento.Database.TransactionManager.StartTransaction())
                            {
                                var btTbl = trans.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;

                                var btTblRcrdMsPs = trans.GetObject(btTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                                pline.Layer = "0";
                                pline.Closed = true;

                                btTblRcrdMsPs.AppendEntity(pline);
                                trans.AddNewlyCreatedDBObject(pline, true);

                                trans.Commit();
                            }
                            // Returning here skips the final zoom.
                            return;
                        }

                        FormularioParaDiseñoDeCuenca Formulario = new FormularioParaDiseñoDeCuenca(Documento);
                        if (Formulario.Reconocer().ShowDialog() != DialogResult.OK) { return; }

                        // pline has not been appended to the database in this branch; it is passed
                        // to CrearCuenca as an in-memory object.
                        Documento.CrearCuenca(Formulario, pline);
                        break;
                    case DialogResult.No:
                        using (var trans = Documento.Database.TransactionManager.StartTransaction())
                        {
                            var btTbl = trans.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;

                            var btTblRcrdMsPs = trans.GetObject(btTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                            pline.Layer = "0";
                            pline.Closed = true;

                            btTblRcrdMsPs.AppendEntity(pline);
                            trans.AddNewlyCreatedDBObject(pline, true);

                            trans.Commit();
                        }
                        break;
                }
            }
            // Runs the ZOOM command with the Extents option so the new geometry is visible.
            Documento.Comando("ZOOM", "E");
        }

        /// <summary>
        /// Returns the outer-boundary coordinates of the first polygon in the first placemark. The
        /// loop returns on its first pass, and null is returned when the root is not Kml or there
        /// is no placemark.
        /// </summary>
        private static CoordinateCollection ReadKML(string KMLPath)
        {
            string strExtension = System.IO.Path.GetExtension(KMLPath);
            using (var kmlStream = new System.IO.StreamReader(KMLPath))
            {
                SharpKml.Engine.KmlFile File;
                // Only the exact extensions ".kmz" and ".KMZ" take the archive path; any other
                // case, such as ".Kmz", is loaded as plain KML.
                if ((strExtension.Equals(".kmz") || (strExtension.Equals(".KMZ"))))
                {
                    // The KMZ archive is opened from the reader's underlying stream, and its
                    // default KML entry is used.
                    var kmzFile = SharpKml.Engine.KmzFile.Open(kmlStream.BaseStream);
                    File = kmzFile.GetDefaultKmlFile();
                }
                else
                {
                    File = SharpKml.Engine.KmlFile.Load(kmlStream);
                }

                var kml = File.Root as Kml;
                if (kml != null)
                {

                    foreach (var placemark in kml.Flatten().OfType<Placemark>())
                    {
                        return placemark.Flatten().OfType<SharpKml.Dom.Polygon>().ToList().First().OuterBoundary.LinearRing.Coordinates;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every polygon of every placemark. For KMZ the KML text is extracted first and
        /// parsed as a string; otherwise the file stream is parsed directly.
        /// </summary>
        private static List<SharpKml.Dom.Polygon> ReadKMLPolygon(string kmlpath)
        {
            string line = "";
            // Local Variables
            var polygons = new System.Collections.Generic.List<SharpKml.Dom.Polygon>();
            var FileExtension = System.IO.Path.GetExtension(kmlpath);
            using (var kmlStream = new System.IO.StreamReader(kmlpath))
            {
                // Validación para detectar si el archivo es KMZ
                if (string.Equals(FileExtension, ".kmz") || string.Equals(FileExtension, ".KMZ"))
                {
                    var file = SharpKml.Engine.KmzFile.Open(kmlStream.BaseStream);

                    // The KML text read out of the archive goes into line; a non-empty value
                    // selects string parsing below.
                    line = file.ReadKml();
                }
                // Analisis del Archivo y conversión a un objeto SharpKml.Dom.Kml
                var parser = new SharpKml.Base.Parser();
                // An empty line means the file was not taken as KMZ, or its KML text was empty, so
                // the raw stream is parsed.
                if (line != "")
                {
                    parser.ParseString(line, false);
                }
                else
                {
                    parser.Parse(kmlStream, false);
                }
                // validacion para vericar si el objeto es un SharpKml.Dom.Kml 
                if (parser.Root is SharpKml.Dom.Kml kml)
                {
                    /*Revisión de cada elemento del objeto one por one aplanado con SharpKml.Engine.ElementExtensions.Flatten.
                    con OfType se pretende solo seleccionar/incluir los elementos de tipo SharpKml.Dom.Placemark */
                    foreach (var placemark in kml.Flatten().OfType<SharpKml.Dom.Placemark>())
                    {
                        // Seleccionar/incluir en la lista los elementos de tipo SharpKml.Dom.Polygon.
                        IEnumerable<SharpKml.Dom.Polygon> enumerableOfPolygons = placemark.Flatten().OfType<SharpKml.Dom.Polygon>();
                        // Flatten yields the placemark and all its descendants, so polygons nested
                        // in multi-geometries are collected as well.
                        polygons.AddRange(enumerableOfPolygons);
                    }

                    // Returns the list even when it is empty; callers treat empty and null the
                    // same.
                    return polygons;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a WGS84 geographic system (degrees, longitude east then latitude north) and an
        /// Albers projection in metres with the listed parameters. It then transforms every
        /// coordinate. The output keeps the input order and count, and altitude is dropped.
        /// </summary>
        private static List<XY> Custom_Albers2(CoordinateCollection points)
        {
            CoordinateSystemFactory coordinateSystemFactoryFrom = new CoordinateSystemFactory();

            //Create DATUM WGS 1984
            Ellipsoid WGS84Ellipsoid = coordinateSystemFactoryFrom.CreateFlattenedSphere("WGS_1984", 6378137,
                298.257223563, ProjNet.CoordinateSystems.LinearUnit.Metre);

            // Both systems share this datum, so no datum shift parameters are given.
            HorizontalDatum WGS84_GEO = coordinateSystemFactoryFrom.CreateHorizontalDatum("D_WGS_1984",
                DatumType.HD_Geocentric, WGS84Ellipsoid, null);

             
            GeographicCoordinateSystem WGS84GeographicCoordinateSystem =
                    coordinateSystemFactoryFrom.CreateGeographicCoordinateSystem("GCS_WGS_1984", AngularUnit.Degrees,
                WGS84_GEO
                , PrimeMeridian.Greenwich,
                new AxisInfo("Lon", AxisOrientationEnum.East), new AxisInfo("Lat", AxisOrientationEnum.North));

            //Applying PROJCS to Mexico
            List<ProjectionParameter> parameters = new List<ProjectionParameter>(5);
            parameters.Add(new ProjectionParameter("central_meridian", -102d));
            parameters.Add(new ProjectionParameter("latitude_of_center",
                + 12d
                ));
            parameters.Add(new ProjectionParameter("standard_parallel_1",17.5111274));
            parameters.Add(new ProjectionParameter("standard_parallel_2", 29.816916));
            parameters.Add(new ProjectionParameter("false_easting", 2500000.0d));
            parameters.Add(new ProjectionParameter("false_northing", 0));

            // The projection parameters above are passed to an Albers projection, which the
            // projected system below uses with metre units.
            IProjection proj = coordinateSystemFactoryFrom.CreateProjection("Albers", "Albers", parameters);

            ProjectedCoordinateSystem projectedCoordinateSystem = coordinateSystemFactoryFrom.CreateProjectedCoordinateSystem("Albers",
                WGS84GeographicCoordinateSystem, proj, LinearUnit.Metre,
                new AxisInfo("East", AxisOrientationEnum.East), new AxisInfo("North", AxisOrientationEnum.North)
                );

            // The transformation goes from geographic degrees to projected metres, matching the
            // axis order set on each system.
            ICoordinateTransformation transformation = new CoordinateTransformationFactory().CreateFromCoordinateSystems(WGS84GeographicCoordinateSystem, projectedCoordinateSystem);

            //Applying known coordinates
            //=============== Input Coordinates
            XY[] transformPoints = new XY[points.Count()];
            // Each point is written as (Longitude, Latitude) because the geographic system's first
            // axis is longitude.
            for (int i = 0; i < points.Count(); i++)
            {
                transformPoints[i] = new XY(points.ElementAt(i).Longitude, points.ElementAt(i).Latitude);
            }

            //=============== For this particular spot we need transform type xyToXY
            transformation.MathTransform.Transform(transformPoints);

            // The transform overwrote the array in place, so it now holds eastings and northings
            // in metres.
            return transformPoints.ToList();
        }

        /// <summary>
        /// Reconoce el poligono que el usuario ha generado/digitalizado/seleccionado como si fuera la topografía de la cuenca.
        /// </summary>
        internal static void Reconocer(Documento Documento)
        {
            // Any status other than OK, including a cancel, shows an error and ends the command.
            PromptEntityResult PromptForPolyline = Documento.SeleccionaPolyline("Seleciona una Polilínea", "Debes seleccionar una Polilínea");
            if (PromptForPolyline.Status != PromptStatus.OK)
            {
                MyMessageBox.Show("Reconocer", "Es necesario seleccionar una Polilínea", MyMessageBoxIcon.Error);
                return;
            }

            using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                // Tries a lightweight polyline first, then a 2D polyline, then a 3D polyline. The
                // last two are copied into a new in-memory lightweight polyline built from their
                // vertex positions.
                Polyline Polyline = Transaction.GetObject(PromptForPolyline.ObjectId, OpenMode.ForWrite) as Polyline;
                if (Polyline == null)
                {
                    Polyline2d Polyline2d = Transaction.GetObject(PromptForPolyline.ObjectId, OpenMode.ForWrite) as Polyline2d;
                    if (Polyline2d != null)
                    {
                        List<Vertex2d> Vertices2d = Polyline2d.GetVertices();
                        Polyline = new Polyline();

                        // Bulges are set to 0, so any arc segments of the 2D polyline become
                        // straight in the copy.
                        for (int i = 0; i < Vertices2d.Count; i++)
                            Polyline.AddVertexAt(i, new Autodesk.AutoCAD.Geometry.Point2d(Vertices2d[i].Position.ToArray()), 0, 0, 0);
                    }
                    else
                    {
                        Polyline3d Polyline3d = Transaction.GetObject(PromptForPolyline.ObjectId, OpenMode.ForWrite) as Polyline3d;
                        if (Polyline3d != null)
                        {
                            List<Autodesk.AutoCAD.Geometry.Point3d> Vertices3d = new List<Autodesk.AutoCAD.Geometry.Point3d>();
                            // Enumerating a 3D polyline yields its vertex ObjectIds; each vertex
                            // is opened only to read its position.
                            foreach (ObjectId ObjectId in Polyline3d)
                            {
                                PolylineVertex3d PolylineVertex3d = Transaction.GetObject(ObjectId, OpenMode.ForRead) as PolylineVertex3d;
                                Vertices3d.Add(PolylineVertex3d.Position);
                            }

                            Polyline = new Polyline();
                            for (int i = 0; i < Vertices3d.Count; i++)
                                Polyline.AddVertexAt(i, new Autodesk.AutoCAD.Geometry.Point2d(Vertices3d[i].ToArray()), 0, 0, 0);
                        }
                    }
                }

                List<Autodesk.AutoCAD.Geometry.Point2d> Puntos = Polyline.GetPoints2d();

                GeometryFactory Factory = new GeometryFactory();
                // Same closed-ring validity test as in the import command, but here an invalid
                // ring aborts without adding anything.
                NetTopologySuite.Geometries.Polygon PolygonForTopologyTest = Factory.CreatePolygon(Puntos.Select(P => new Coordinate(P.X, P.Y)).Append(new Coordinate(Puntos[0].X, Puntos[0].Y)).ToArray());
                if (!PolygonForTopologyTest.IsValid)
                {
                    MyMessageBox.Show("Cuenca", "La Polilínea es invalida, revisa si existen nudos.", MyMessageBoxIcon.Error);
                    return;
                }

                FormularioParaDiseñoDeCuenca Formulario = new FormularioParaDiseñoDeCuenca(Documento);
                if (Formulario.Reconocer().ShowDialog() != DialogResult.OK) { return; }

                Documento.CrearCuenca(Formulario, Polyline);
                // Commit follows CrearCuenca within this transaction. Returning earlier, for
                // example when the form is cancelled, disposes the transaction without committing,
                // which aborts it.
                Transaction.Commit();
            }
        }

        /// <summary>
        /// Opens the design form for a selected basin and, when it is accepted, updates the basin,
        /// passing the form's flag for keeping user changes.
        /// </summary>
        internal static void Modificar(Documento Documento)
        {
            Tuple<Cuenca, PromptEntityResult> TuplaUsuarioSelecionoCuenca = Documento.SeleccionaCuenca("Seleccione una cuenca:", "Debe seleccionar una cuenca:", null, "");
            if (TuplaUsuarioSelecionoCuenca.Item1 is null) { return; }
            Cuenca Cuenca = TuplaUsuarioSelecionoCuenca.Item1;

            FormularioParaDiseñoDeCuenca Formulario = new FormularioParaDiseñoDeCuenca(Documento);
            if (Formulario.Modificar(Cuenca).ShowDialog() != DialogResult.OK) { return; }

            Cuenca.Actualizar(Formulario.ConservarCambiosDeUsuario);
        }

        /// <summary>
        /// Deletion is refused while a regulation system is attached to the basin, and it needs an
        /// explicit Yes from the user.
        /// </summary>
        internal static void Eliminar(Documento Documento)
        {
            var TuplaUsuarioSelecionoCuenca = Documento.SeleccionaCuenca("Seleccione una cuenca:", "Debe seleccionar una cuenca:", null, "");
            if (TuplaUsuarioSelecionoCuenca.Item1 is null) { return; }
            var Cuenca = TuplaUsuarioSelecionoCuenca.Item1;

            if (Cuenca.TieneSistemaDeRegulacion)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] tiene el Sistema de Regulación [" + Cuenca.SistemaDeRegulacion.Sufijo + "]." + MyMessageBox.NewLineX2 + "No es posible Eliminarla.", MyMessageBoxIcon.Error);
                return;
            }

            if (MyMessageBox.Show("Cuenca", "¿Realmente desea Eliminar la Cuenca [" + Cuenca.Sufijo + "]?", MyMessageBoxIcon.Question, MyMessageBoxButtons.YesNo) != DialogResult.Yes) { return; }
            Documento.BorrarCuenca(Cuenca);
        }

        /// <summary>
        /// Links a selected basin to one selected station, unless a regulation system is attached
        /// to the basin.
        /// </summary>
        internal static void MetodoDePrecipitacionPorEstacion(Documento Documento)
        {
            var TuplaUsuarioSelecionoCuenca = Documento.SeleccionaCuenca("Seleccione una Cuenca:", "Debe seleccionar una Cuenca:", null, "");
            if (TuplaUsuarioSelecionoCuenca.Item1 is null) { return; }
            var Cuenca = TuplaUsuarioSelecionoCuenca.Item1;

            if (Cuenca.TieneSistemaDeRegulacion)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] tiene el Sistema de Regulación [" + Cuenca.SistemaDeRegulacion.Sufijo + "]." + MyMessageBox.NewLineX2 + "No es posible Reasignar un Método de Precipitación.", MyMessageBoxIcon.Error);
                return;
            }

            var TuplaUsuarioSelecionoEstacion = Documento.SeleccionaEstacion("Seleccione una Estación:", "Debe seleccionar una Estación:", null, "");
            if (TuplaUsuarioSelecionoEstacion.Item1 is null) { return; }
            var Estacion = TuplaUsuarioSelecionoEstacion.Item1;

            Cuenca.AsignarMetodoDePrecipitacionPorEstacion(Estacion);
            MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] esta Vinculada a la Estación [" + Estacion.Nombre + "].", MyMessageBoxIcon.Information);
        }

        internal static void MetodoDePrecipitacionPorPoligonosDeThiessen(Documento Documento)
        {
            var TuplaUsuarioSelecionoCuenca = Documento.SeleccionaCuenca("Seleccione una Cuenca:", "Debe seleccionar una Cuenca:", null, "");
            if (TuplaUsuarioSelecionoCuenca.Item1 is null) { return; }
            var Cuenca = TuplaUsuarioSelecionoCuenca.Item1;

            if (Cuenca.TieneSistemaDeRegulacion)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] tiene el Sistema de Regulación [" + Cuenca.SistemaDeRegulacion.Sufijo + "]." + MyMessageBox.NewLineX2 + "No es posible Reasignar un Método de Precipitación.", MyMessageBoxIcon.Error);
                return;
            }

            var TuplaUsuarioSelecionoNubeDeEstaciones = Documento.SeleccionaNubeDeEstaciones("Seleccione cualquier elemento de la Nube de Estaciones:", "Debe seleccionar cualquier elemento de la Nube de Estaciones:", null, "");
            if (TuplaUsuarioSelecionoNubeDeEstaciones.Item1 is null) { return; }
            var NubeDeEstaciones = TuplaUsuarioSelecionoNubeDeEstaciones.Item1;

            // Thiessen polygons need at least 3 stations. The check comes before the assignment,
            // so the basin stays unchanged when it fails.
            if (NubeDeEstaciones.Estaciones.Count < 3)
            {
                MyMessageBox.Show("Nube de Estaciones", "Es necesario que la Nube de Estaciones tenga por lo menos 3 Estaciones.", MyMessageBoxIcon.Error);
                return;
            }

            Cuenca.AsignarMetodoDePrecipitacionPorPoligonosDeThiessen(NubeDeEstaciones);
            MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] esta Vinculada a la Nube de Estaciones [" + NubeDeEstaciones.Sufijo + "].", MyMessageBoxIcon.Information);
        }

        /// <summary>
        /// Unlinks the precipitation source from a selected basin and removes its surfaces and
        /// influence areas, unless a regulation system is attached.
        /// </summary>
        internal static void QuitarMetodoDePrecipitacion(Documento Documento)
        {
            var TuplaUsuarioSelecionoCuenca = Documento.SeleccionaCuenca("Seleccione una Cuenca:", "Debe seleccionar una Cuenca:", null, "");
            if (TuplaUsuarioSelecionoCuenca.Item1 is null) { return; }
            var Cuenca = TuplaUsuarioSelecionoCuenca.Item1;

            if (Cuenca.TieneSistemaDeRegulacion)
            {
                MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] tiene el Sistema de Regulación [" + Cuenca.SistemaDeRegulacion.Sufijo + "]." + MyMessageBox.NewLineX2 + "No es posible Quitar el Método de Precipitación.", MyMessageBoxIcon.Error);
                return;
            }

            Cuenca.QuitarMetodoDePrecipitacion();
            MyMessageBox.Show("Cuenca", "La Cuenca [" + Cuenca.Sufijo + "] ha sido Desvinculada.", MyMessageBoxIcon.Information);
        }
        #endregion
    }
}
