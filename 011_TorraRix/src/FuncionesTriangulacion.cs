/*
 * Builds, edits and removes triangulated surfaces made from survey points, and keeps the stored
 * records and the drawn AutoCAD entities in step. Point lists become a conforming Delaunay mesh
 * through NetTopologySuite, which can be filtered by longest side and smallest interior angle, and
 * the convex hull of the kept triangles becomes the outline polygon. Every method works through
 * the data service taken at construction, and drawing changes go through a DibujosTriangulacion
 * built for the relevant form. Most changing methods end by updating a repository and calling
 * SD.GuardarDB. Drawing entities are matched to stored records by their handle value written as a
 * decimal string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Dreambuild.AutoCAD;
using RalmeRio;
using RalmeRio.Interfaces;
using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using TorraRix.Dibujos;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;
using NetTopologySuite.Triangulate;
using LiteDB;
using MileLio.Topografia;
using ObjectId = LiteDB.ObjectId;

namespace TorraRix
{

    /// <summary>
    /// Clase de triangulacion
    /// </summary>

    public class FuncionesTriangulacion
    {
        /// <summary>
        /// Data service shared by every method; it is set once in the constructor from
        /// FS.ObtenerSD, so all repository calls and saves here go to the same store.
        /// </summary>
        ServicioDatosT SD;

       
        /// <summary>
        /// Constructor de triangulacion
        /// </summary>
        public FuncionesTriangulacion(FuncionesSuperficie FS) 
        {
            SD=FS.ObtenerSD();
        }
        /// <summary>
        /// Obtiene la lista de nombres de las triangulaciones
        /// </summary>
        public List<string> ObtenerTriangulaciones()
        {
            return SD.RepositorioTriangulacion.ObtenerTriangulaciones();
        }

        /// <summary>
        /// Obtiene el objeto en la base de datos
        /// </summary>
        public Triangulacion ObtenerTriangulacion(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            // The AutoCAD ObjectId is not used as the key; the lookup uses its handle value as a
            // decimal string, the same key form used in ObtenerTriangulos and EliminarElementos.
            return SD.RepositorioTriangulacion.ObtenerTriangulacion(id.Handle.Value.ToString());
        }


        /// <summary>
        /// Obtiene el id del gran padre desde la triangulacion
        /// </summary>
        public ObjectId ObtenerIdGranPadre(Triangulacion Triangulacion)
        {
            return SD.RepositorioTriangulacion.ObtenerIdGranPadre(Triangulacion);
        }

        /// <summary>
        /// Busca en la base de datos desde los ids provistos
        /// </summary>
        public List<Triangulo> ObtenerTriangulos(Autodesk.AutoCAD.DatabaseServices.ObjectId[] ids, ObjectId IdGranPadre)
        {
            DibujosTriangulacion DT;
            List<Triangulo> Triangulos = new List<Triangulo>();
            DT = new DibujosTriangulacion(SD);
            // Each selected entity is reduced to its handle string, and IdGranPadre is passed
            // along to scope the repository lookup.
            Triangulos = SD.RepositorioTriangulo.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            return Triangulos;
        }

        /// <summary>
        /// Crea los triangulos segun una lista de puntos. Descarta los que superan la distancia maxima o no cumplen el angulo minimo. Devuelve triangulos geometricos y el contorno
        /// </summary>
        public (List<Triangulo>, Poligono) CrearTriangulos(List<Punto> Puntos,double Tolerancia, double DistanciaMaxima, double AnguloMinimo, ObjectId IdPadre)
        {
            GeometryFactory factory = new GeometryFactory();
            List<Triangulo> Triangulos;
            Triangulos= new List<Triangulo>();
            List<Autodesk.AutoCAD.DatabaseServices.Face> Faces;
            Faces= new List<Autodesk.AutoCAD.DatabaseServices.Face>();
            List<Geometry> TriangulosGeo;
            TriangulosGeo = new List<Geometry>();
            Poligono Contorno;
            Contorno = null;


            // NetTopologySuite triangulates in X and Y; Posicion.Item3 rides along as Z on each
            // coordinate so the triangle vertices keep their elevations.
            var points = Puntos.Select(x=>new NetTopologySuite.Geometries.Point(x.Posicion.Item1, x.Posicion.Item2,x.Posicion.Item3));
            var pntsCollect = factory.CreateMultiPoint(points.ToArray());
            ConformingDelaunayTriangulationBuilder builder = new ConformingDelaunayTriangulationBuilder();
            // Sites closer together than this tolerance are treated by the builder as one vertex.
            builder.Tolerance = Tolerancia;
            builder.SetSites(pntsCollect);
            // Each triangle comes back as a polygon whose ring has four coordinates, the first
            // repeated at the end, so indices 0 to 2 below are the three distinct vertices.
            GeometryCollection triPolys = builder.GetTriangles(factory);
            // Normalize puts each ring in a canonical start and orientation and sorts the
            // collection, so the same input gives the same vertex order in the stored triangles.
            triPolys.Normalize();
            // Fewer than three distinct sites, or sites all on one line, give no triangles; in
            // that case an empty list and a null outline are returned.
            if (triPolys.NumGeometries > 0)
            {
                foreach (Geometry Tri in triPolys.Geometries)
                {
                    // Each call measures the angle at its middle argument, in radians; the middle
                    // points are vertices 0, 1 and 2 in turn.
                    double ang1 = NetTopologySuite.Algorithm.AngleUtility.InteriorAngle(Tri.Coordinates[1], Tri.Coordinates[0], Tri.Coordinates[2]);
                    double ang2 = NetTopologySuite.Algorithm.AngleUtility.InteriorAngle(Tri.Coordinates[0], Tri.Coordinates[1], Tri.Coordinates[2]);
                    double ang3 = NetTopologySuite.Algorithm.AngleUtility.InteriorAngle(Tri.Coordinates[1], Tri.Coordinates[2], Tri.Coordinates[0]);
                    double a1 = AngleUtility.ToDegrees(ang1);
                    double a2 = AngleUtility.ToDegrees(ang2);
                    double a3 = AngleUtility.ToDegrees(ang3);
                    // The longest edge is tested against DistanciaMaxima; for example, a triangle
                    // with sides 3, 4 and 5 is kept with DistanciaMaxima 5 but dropped with 4.9.
                    double LongLados = new NetTopologySuite.Geometries.Triangle(Tri.Coordinates[0], Tri.Coordinates[1], Tri.Coordinates[2]).LongestSideLength();
                    if (LongLados <= DistanciaMaxima )
                    {
                        // All three angles must reach AnguloMinimo degrees; with AnguloMinimo 10,
                        // a triangle with angles 5, 85 and 90 is dropped even when its sides are
                        // short.
                        if (a1 >= AnguloMinimo && a2 >= AnguloMinimo && a3 >= AnguloMinimo)
                        {
                            // Each kept triangle gets a fresh LiteDB id, its WKT in Geometria and
                            // its vertices in ring order; IdPadre links it to the triangulation
                            // form passed in.
                            Triangulos.Add(new Triangulo()
                            {
                                Id = ObjectId.NewObjectId(),
                                IdPadre = IdPadre,
                                Geometria = Tri.AsText(),
                                Proyectar = false,
                                Vertice1 = Tuple.Create(Tri.Coordinates[0].X, Tri.Coordinates[0].Y, Tri.Coordinates[0].Z),
                                Vertice2 = Tuple.Create(Tri.Coordinates[1].X, Tri.Coordinates[1].Y, Tri.Coordinates[1].Z),
                                Vertice3 = Tuple.Create(Tri.Coordinates[2].X, Tri.Coordinates[2].Y, Tri.Coordinates[2].Z),
                                FechaCreacion = DateTime.Now
                            }) ;
                            // Kept polygons are gathered separately so that the outline covers
                            // only triangles that passed both filters.
                            TriangulosGeo.Add(Tri);
                        }
                    }

                }
                // The outline is null when every triangle was filtered out, because CrearContorno
                // returns null for an empty collection.
                Contorno = CrearContorno(TriangulosGeo, IdPadre);
            }
            return (Triangulos, Contorno);
        }

        /// <summary>
        /// Metodo para volver a crear triangulos en base a una lista de puntos sin intentar eliminar algunos triangulos
        /// En este caso devuelve la lista de objetos de geometrias pero no las crea en las superficies
        /// </summary>
        public List<Triangulo> CrearTriangulos(List<Punto> Puntos, double Tolerancia, ObjectId IdPadre)
        {
            GeometryFactory factory = new GeometryFactory();
            List<Triangulo> Triangulos;
            Triangulos = new List<Triangulo>();
            List<Autodesk.AutoCAD.DatabaseServices.Face> Faces;
            Faces = new List<Autodesk.AutoCAD.DatabaseServices.Face>();

            var points = Puntos.Select(x => new NetTopologySuite.Geometries.Point(x.Posicion.Item1, x.Posicion.Item2, x.Posicion.Item3));
            var pntsCollect = factory.CreateMultiPoint(points.ToArray());
            ConformingDelaunayTriangulationBuilder builder = new ConformingDelaunayTriangulationBuilder();
            builder.Tolerance = Tolerancia;
            builder.SetSites(pntsCollect);
            GeometryCollection triPolys = builder.GetTriangles(factory);
            triPolys.Normalize();
            // Every triangle the builder returns is kept, whatever its shape or size, and no
            // outline is built, so callers get the full mesh of the points.
            if (triPolys.NumGeometries > 0)
            {
                foreach (Geometry Tri in triPolys.Geometries)
                {
                    double ang1 = NetTopologySuite.Algorithm.AngleUtility.InteriorAngle(Tri.Coordinates[1], Tri.Coordinates[0], Tri.Coordinates[2]);
                    double ang2 = NetTopologySuite.Algorithm.AngleUtility.InteriorAngle(Tri.Coordinates[0], Tri.Coordinates[1], Tri.Coordinates[2]);
                    double ang3 = NetTopologySuite.Algorithm.AngleUtility.InteriorAngle(Tri.Coordinates[1], Tri.Coordinates[2], Tri.Coordinates[0]);
                    double a1 = AngleUtility.ToDegrees(ang1);
                    double a2 = AngleUtility.ToDegrees(ang2);
                    double a3 = AngleUtility.ToDegrees(ang3);
                    double LongLados = new NetTopologySuite.Geometries.Triangle(Tri.Coordinates[0], Tri.Coordinates[1], Tri.Coordinates[2]).LongestSideLength();
                    Triangulos.Add(new Triangulo()
                    {
                        Id=ObjectId.NewObjectId(),
                        IdPadre = IdPadre,
                        Geometria = Tri.AsText(),
                        Proyectar = false,
                        Vertice1= Tuple.Create(Tri.Coordinates[0].X, Tri.Coordinates[0].Y, Tri.Coordinates[0].Z),
                        Vertice2=Tuple.Create(Tri.Coordinates[1].X, Tri.Coordinates[1].Y, Tri.Coordinates[1].Z),
                        Vertice3=Tuple.Create(Tri.Coordinates[2].X, Tri.Coordinates[2].Y, Tri.Coordinates[2].Z),
                        FechaCreacion = DateTime.Now
                    });

                }
            }
            return Triangulos;
        }
        /// <summary>
        /// Metodo para intercambiar la diagonal comun de dos triangulos adyacentes cuando forman un cuadrilatero convexo
        /// </summary>
        public void IntercambiarTriangulos(Triangulo TrianguloA, Triangulo TrianguloB)
        {
            GeometryFactory factory = new GeometryFactory();
            // When either stored WKT gives no polygon, the method returns before anything is
            // changed.
            Polygon PTrianguloA = Conversion.RecuperarPoligonoFromWKT(TrianguloA.Geometria);
            if (PTrianguloA == null) return;
            Polygon PTrianguloB = Conversion.RecuperarPoligonoFromWKT(TrianguloB.Geometria);
            if (PTrianguloB == null) return;
            GeometryCollection TriEnvelope = new GeometryCollection(new Geometry[] { PTrianguloA, PTrianguloB });
            Geometry EnvelopeConvexo = TriEnvelope.ConvexHull();
            // NumPoints counts the closing coordinate of the hull ring, so a triangular hull gives
            // 4 and a quadrilateral hull gives 5.
            if (EnvelopeConvexo.NumPoints > 3)
            {
                // The shared quadrilateral is convex only when its hull area equals the summed
                // area of both triangles; the comparison allows for rounding noise in the last
                // bits of a double.
                if (Math.Abs(TriEnvelope.Area - EnvelopeConvexo.Area) <= EnvelopeConvexo.Area * 1e-9)
                {
                    // For two triangles that share an edge, the intersection is that edge, and its
                    // two coordinates are the ends of the current diagonal.
                    Geometry Comun = PTrianguloA.Intersection(PTrianguloB);
                    // The symmetric difference of the two vertex sets leaves only the vertex of
                    // each triangle that is off the shared edge; for A (0,0),(1,0),(0,1) and B
                    // (1,0),(0,1),(1,1) it leaves (0,0) and (1,1).
                    Geometry NoComunes = factory.CreateMultiPointFromCoords(PTrianguloA.Coordinates).SymmetricDifference(factory.CreateMultiPointFromCoords(PTrianguloB.Coordinates));
                    // The swap happens only when exactly one edge is shared and each triangle has
                    // one vertex off it; triangles that merely touch or overlap are left as they
                    // are.
                    if (Comun.NumPoints == 2 && NoComunes.NumPoints == 2)
                    {
                        FormularioTriangulacion Formulario = SD.RepositorioFormularioTriangulacion.EncontrarPorId(TrianguloA.IdPadre);
                        if (Formulario != null)
                        {
                            DibujosTriangulacion DT = new DibujosTriangulacion(SD,Formulario);
                            // New A is the two opposite vertices plus one end of the old diagonal,
                            // and new B uses the other end, so the new shared edge joins the
                            // opposite vertices; in the example above the new diagonal runs from
                            // (0,0) to (1,1).
                            Polygon TriNuevoA = new NetTopologySuite.Geometries.Polygon(new LinearRing(new Coordinate[] { NoComunes.Coordinates[0], NoComunes.Coordinates[1], Comun.Coordinates[0], NoComunes.Coordinates[0] }));
                            // The records are changed in place, so their ids and IdPadre stay the
                            // same, and the drawn entity is then refreshed from the new vertices
                            // and WKT.
                            TrianguloA.Vertice1 = Tuple.Create(NoComunes.Coordinates[0].X, NoComunes.Coordinates[0].Y, NoComunes.Coordinates[0].Z);
                            TrianguloA.Vertice2 = Tuple.Create(NoComunes.Coordinates[1].X, NoComunes.Coordinates[1].Y, NoComunes.Coordinates[1].Z);
                            TrianguloA.Vertice3 = Tuple.Create(Comun.Coordinates[0].X, Comun.Coordinates[0].Y, Comun.Coordinates[0].Z);
                            TrianguloA.Geometria = TriNuevoA.AsText();

                            DT.ActualizarTrianguloTopografico(TrianguloA);

                            Polygon TriNuevoB = new NetTopologySuite.Geometries.Polygon(new LinearRing(new Coordinate[] { NoComunes.Coordinates[0], NoComunes.Coordinates[1], Comun.Coordinates[1], NoComunes.Coordinates[0] }));
                            TrianguloB.Vertice1 = Tuple.Create(NoComunes.Coordinates[0].X, NoComunes.Coordinates[0].Y, NoComunes.Coordinates[0].Z);
                            TrianguloB.Vertice2 = Tuple.Create(NoComunes.Coordinates[1].X, NoComunes.Coordinates[1].Y, NoComunes.Coordinates[1].Z);
                            TrianguloB.Vertice3 = Tuple.Create(Comun.Coordinates[1].X, Comun.Coordinates[1].Y, Comun.Coordinates[1].Z);
                            TrianguloB.Geometria = TriNuevoB.AsText();

                            DT.ActualizarTrianguloTopografico(TrianguloB);

                            // The form is saved and the store flushed only after both triangles
                            // have been redrawn.
                            SD.RepositorioFormularioTriangulacion.Actualizar(Formulario);

                            SD.GuardarDB();
                        }
                        else 
                        {
                            // Reached when no stored form matches the triangles' IdPadre; neither
                            // triangle is changed in that case.
                            Interaction.WriteLine("No se pudo recuperar la triangulacion");  
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Metodo para agregar puntos en la triangulacion, rehaciendo la malla con todos los puntos
        /// </summary>
        public void AgregarPuntosTriangulacion(List<Punto> PuntosGeometricos, Triangulacion Triangulacion, ObjectId IdGranPadre)
        {
            // Only AutoCAD runtime exceptions are caught and written to the command line; any
            // other exception reaches the caller.
            try
            {
                DibujosTriangulacion DT= new DibujosTriangulacion(SD,Triangulacion.FormularioTriangulacion);
                List<NetTopologySuite.Geometries.Point> Puntos = PuntosGeometricos.Select(x => new NetTopologySuite.Geometries.Point(x.Posicion.Item1, x.Posicion.Item2, x.Posicion.Item3)).ToList();
                FormularioTriangulacion Formulario = Triangulacion.FormularioTriangulacion;
                // The existing and new points are triangulated together with the form's length
                // and angle limits, and the result replaces the existing triangles, so the new
                // points join the mesh.
                List<Punto> TodosPuntos = Formulario.Puntos.Concat(PuntosGeometricos.Where(p => !Formulario.Puntos.Exists(x => x.Id.Equals(p.Id)))).ToList();
                // Only the triangles are used from the result; the outline is rebuilt later by
                // RegenerarContorno from the form's final triangle list.
                List<Triangulo> NuevosTriangulos = CrearTriangulos(TodosPuntos, Formulario.Tolerancia, Formulario.DistanciaMaxima, Formulario.AnguloMinimo, Formulario.Id).Item1;
                // When the combined points give no triangle that passes the filters, the drawing
                // and the form stay exactly as they were.
                if (NuevosTriangulos.Count() > 0)
                {
                    // The old triangle entities are erased before the new ones are drawn, and only
                    // then is the form's list replaced.
                    DT.EliminarTriangulosTopograficos(Formulario.Triangulos);
                    DT.CrearTriangulosTopograficos(NuevosTriangulos, IdGranPadre);
                    Formulario.Triangulos = NuevosTriangulos;
                    // New points join the form only after the mesh has succeeded, and any point
                    // whose Id is already present is skipped, so calling again with the same
                    // points adds no duplicates.
                    foreach (var Punto in PuntosGeometricos)
                    {
                        if (!Triangulacion.FormularioTriangulacion.Puntos.Exists(x => x.Id.Equals(Punto.Id)))
                            Triangulacion.FormularioTriangulacion.Puntos.Add(Punto);
                    }
                    SD.RepositorioFormularioTriangulacion.Actualizar(Triangulacion.FormularioTriangulacion);
                    // The outline is rebuilt from all triangles after the form has been saved with
                    // the new triangles.
                    RegenerarContorno(Formulario,DT,  IdGranPadre);
                    SD.GuardarDB();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                Interaction.WriteLine("Error: " + ex.Source + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rehace el contorno envolvente de los triangulos, dibujos los nuevos y actualiza el formulario con los datos
        /// </summary>
        public void RegenerarContorno(FormularioTriangulacion Formulario,DibujosTriangulacion DT, ObjectId IdGranPadre)
        {
            // The old outline entities are erased and the list is cleared before the new hull is
            // built, so the form holds at most one outline afterwards.
            DT.EliminarContornosTopograficos(Formulario.Contornos);
            Formulario.Contornos = new List<Poligono>();

            // The hull is built from the stored vertex tuples of the form's triangles, not from
            // their WKT.
            Poligono Contorno = CrearContorno(Formulario.Triangulos, Formulario.Id);
            if (Contorno != null)
            {
                // Only a non-empty outline is drawn and saved; when no outline results, the form
                // is left in memory with an empty outline list.
                if (Contorno.Vertices.Length > 0)
                {
                    DT.CrearContornoTopografica(Contorno, IdGranPadre);
                    Formulario.Contornos.Add(Contorno);
                    SD.RepositorioFormularioTriangulacion.Actualizar(Formulario);
                }
            }
        }

        /// <summary>
        /// Metodo para crear un contorno a partir de una lista de triangulos
        /// </summary>
        public Poligono CrearContorno(List<Triangulo> Triangulos, ObjectId IdPadre)
        {
            // Each triangle's ring is rebuilt from its three vertex tuples and closed by repeating
            // the first one, which a LinearRing requires.
            List<Polygon> Trians = new List<Polygon>();
            foreach (var Tri in Triangulos)
            {
                var c1 = new CoordinateZ(Tri.Vertice1.Item1, Tri.Vertice1.Item2, Tri.Vertice1.Item3);
                var c2 = new CoordinateZ(Tri.Vertice2.Item1, Tri.Vertice2.Item2, Tri.Vertice2.Item3);
                var c3 = new CoordinateZ(Tri.Vertice3.Item1, Tri.Vertice3.Item2, Tri.Vertice3.Item3);
                Trians.Add(new NetTopologySuite.Geometries.Polygon(new LinearRing(new CoordinateZ[] { c1, c2, c3, c1 })));
            }
            GeometryCollection Col = new GeometryCollection(Trians.ToArray().Cast<Geometry>().ToArray());
            // The outline is the convex hull, so bays in the mesh edge are spanned; an L-shaped
            // mesh over (0,0), (2,0), (2,1), (1,1), (1,2) and (0,2) gets an outline that runs
            // straight from (2,1) to (1,2).
            var Visible = Col.ConvexHull();
            // An empty list, or a hull with zero area when all points lie on a line, gives null,
            // which callers check before drawing.
            if (Col.NumGeometries > 0 && Visible.Area > 0)
            {
                return new Poligono()
                {
                    Id = ObjectId.NewObjectId(),
                    Proyectar = false,
                    IdPadre = IdPadre,
                    Geometria = Visible.AsText(),
                    Vertices = Visible.Coordinates.Select(x => new Tuple<double, double, double>(x.X, x.Y, x.Z)).ToArray(),
                    FechaCreacion=DateTime.Now
                };
            }
            else
            {
                return null;
            }
        }
        public Poligono CrearContorno(List<Geometry> Triangulos, ObjectId IdPadre)
        {

            // Takes the NetTopologySuite polygons directly, in the form that the filtering
            // CrearTriangulos collects them, and applies the same hull and null rules as the
            // overload above.
            GeometryCollection Col = new GeometryCollection(Triangulos.ToArray());
            var Visible = Col.ConvexHull();
            if (Col.NumGeometries > 0 && Visible.Area > 0)
            {
                return new Poligono()
                {
                    Id = ObjectId.NewObjectId(),
                    Proyectar = false,
                    IdPadre = IdPadre,
                    Geometria = Visible.AsText(),
                    Vertices = Visible.Coordinates.Select(x => new Tuple<double, double, double>(x.X, x.Y, x.Z)).ToArray(),
                    FechaCreacion = DateTime.Now
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Crea la triangulacion en base a un formulario, un padre geografico donde agregarla
        /// </summary>
        public void CrearTriangulacion(FormularioTriangulacion Formulario, FormularioGeografico FormularioPadre)
        {
            // The id is generated first because the form's IdPadre must point to the triangulation
            // record built below.
            ObjectId Id = ObjectId.NewObjectId();
            Formulario.IdPadre = Id;

            DibujosTriangulacion DT = new DibujosTriangulacion(SD,Formulario);
            // Triangles are parented to Formulario.Id, while the form itself is parented to the
            // new triangulation id.
            var TriResult = CrearTriangulos(Formulario.Puntos, Formulario.Tolerancia, Formulario.DistanciaMaxima, Formulario.AnguloMinimo, Formulario.Id);
            Formulario.Triangulos = TriResult.Item1;
            // The outline is appended, so Formulario.Contornos must already be a list when this is
            // called.
            if (TriResult.Item2 != null) Formulario.Contornos.Add(TriResult.Item2);

            Triangulacion nuevaTriangulacion = new Triangulacion()
            {
                Id = Id,
                IdPadre = FormularioPadre.Id,
                Nombre = Formulario.Nombre,
                FormularioTriangulacion = DT.CrearFormulario(FormularioPadre.IdPadre),
                FechaCreacion=DateTime.Now
            };
            // The record is stored first, then added to the parent's list, and the parent is saved
            // before the final flush.
            SD.RepositorioTriangulacion.Crear(nuevaTriangulacion);
            FormularioPadre.Triangulaciones.Add(nuevaTriangulacion);
            SD.RepositorioFormularioGeografico.Actualizar(FormularioPadre);
            SD.GuardarDB();
        }

        /// <summary>
        /// Actualiza la triangulacion en base a los vertices
        /// </summary>
        public void ActualizarTriangulacion(Triangulacion Triangulacion, ObjectId IdGranPadre)
        {
            DibujosTriangulacion DT = new DibujosTriangulacion(SD,Triangulacion.FormularioTriangulacion);
            FormularioTriangulacion Formulario = Triangulacion.FormularioTriangulacion;
            // The points are re-read from the repository by their handles, so the mesh uses their
            // current stored positions and not the copies held on the form.
            var ListaPuntos = SD.RepositorioPunto.ObtenerLista(Triangulacion.FormularioTriangulacion.Puntos.Select(x => x.Handle).ToList(), IdGranPadre);
            // At least three points are needed to form a triangle; with fewer, only a message is
            // written and nothing changes.
            if (ListaPuntos.Count > 2)
            {
                var TriRes = CrearTriangulos(ListaPuntos, Formulario.Tolerancia, Formulario.DistanciaMaxima, Formulario.AnguloMinimo, Formulario.Id);
                Formulario.Triangulos = TriRes.Item1;
                // The new outline is appended, so any outlines already in the list stay there.
                if (TriRes.Item2 != null) Formulario.Contornos.Add(TriRes.Item2);
                // Layers and styles are brought up to date before the new entities are drawn, so
                // they pick up the current settings.
                DT.ActualizarCapasEstilos();
                // Both lists are replaced by what the drawing calls return, and those returned
                // lists are what is saved.
                Formulario.Triangulos = DT.CrearTriangulosTopograficos(Formulario.Triangulos, IdGranPadre);
                Formulario.Contornos = DT.CrearContornosTopograficos(Formulario.Contornos, IdGranPadre);
                SD.RepositorioFormularioTriangulacion.Actualizar(Formulario);
                SD.RepositorioTriangulacion.Actualizar(Triangulacion);
                SD.GuardarDB();
            }
            else
                Interaction.WriteLine("No se encontraron puntos suficientes para rehacer la triangulación");

        }

        /// <summary>
        /// Actualiza la triangulacion en base a los triangulos existentes
        /// </summary>
        public void ActualizarTriangulacion(Triangulacion Triangulacion)
        {
            // No re-triangulation happens here; the existing triangles and outlines are redrawn
            // with the current layers and styles, and the returned lists are saved.
            DibujosTriangulacion DT = new DibujosTriangulacion(SD,Triangulacion.FormularioTriangulacion);
            FormularioTriangulacion Formulario = Triangulacion.FormularioTriangulacion;
            DT.ActualizarCapasEstilos();
            Formulario.Triangulos = DT.ActualizarTriangulosTopograficos(Formulario.Triangulos);
            Formulario.Contornos = DT.ActualizarContornosTopograficos(Formulario.Contornos);
            SD.RepositorioFormularioTriangulacion.Actualizar(Formulario);
            SD.RepositorioTriangulacion.Actualizar(Triangulacion);
            SD.GuardarDB();
        }

        /// <summary>
        /// Eliminar geometrias de la triangulacion
        /// </summary>
        public void EliminarGeometrias(FormularioTriangulacion Formulario)
        {
            DibujosTriangulacion DT = new DibujosTriangulacion(SD,Formulario);
            // The drawn entities are removed first, then the form's lists are emptied, and the
            // store is flushed.
            DT.EliminarTriangulosTopograficos(Formulario.Triangulos);
            Formulario.Triangulos = new List<Triangulo>();
            DT.EliminarContornosTopograficos(Formulario.Contornos);
            Formulario.Contornos = new List<Poligono>();
            SD.GuardarDB();
        }

        /// <summary>
        /// Eliminar triangulacion
        /// </summary>
        public void EliminarTriangulacion(Triangulacion Triangulacion)
        {
            FormularioTriangulacion Formulario = Triangulacion.FormularioTriangulacion;
            DibujosTriangulacion DT = new DibujosTriangulacion(SD,Formulario);

            // Contour lines built from this triangulation are removed first, both their drawing
            // and their stored record.
            if (Triangulacion.FormularioTriangulacion.CurvasDeNivel != null)
            {
                DibujosCurvas DC = new DibujosCurvas(SD, Triangulacion.FormularioTriangulacion.CurvasDeNivel.FormularioCurvas);
                DC.EliminarFormulario();
                SD.RepositorioCurvasNivel.Eliminar(Triangulacion.FormularioTriangulacion.CurvasDeNivel.Id);
            }

            var Padre = SD.RepositorioFormularioGeografico.EncontrarPorId(Triangulacion.IdPadre);
            // The removal from the parent's list, the erasing of the form's drawing and the
            // deletion of the record happen only when the parent geographic form is found;
            // otherwise only the contour removal and the flush take place.
            if (Padre != null)
            {
                Padre.Triangulaciones.Remove(Triangulacion);
                DT.EliminarFormulario();
                SD.RepositorioTriangulacion.Eliminar(Triangulacion.Id);
                SD.RepositorioFormularioGeografico.Actualizar(Padre);
            }
            SD.GuardarDB();

        }




        /// <summary>
        /// Elimina geometria en base a los ids provistos
        /// </summary>
        public void EliminarElementos(Autodesk.AutoCAD.DatabaseServices.ObjectId[] ids, ObjectId IdGranPadre)
        {
            DibujosTriangulacion DT;
            List<Triangulo> Triangulos = new List<Triangulo>();
            List<Poligono> Contornos = new List<Poligono>();
            DT = new DibujosTriangulacion(SD);
            // The same handle strings are looked up as triangles and then as outlines, so a mixed
            // selection removes both kinds, and handles that match neither are left out.
            Triangulos = SD.RepositorioTriangulo.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            Contornos = SD.RepositorioPoligonoContorno.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            if (Triangulos.Count > 0) 
            {
                DT.EliminarTriangulosTopograficos(Triangulos);
            }
            if (Contornos.Count > 0)
            {
                DT.EliminarContornosTopograficos(Contornos);
            }
            SD.GuardarDB();
        }
    }
}
