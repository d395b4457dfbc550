/*
 * Builds survey axes from AutoCAD polylines and keeps their chainage ticks in step with the stored
 * data. A polyline is either prompted for or opened by id, optionally reversed in place, and then
 * sampled. A perpendicular tick line and a "km+mmm.mm" label are made at each interval and at each
 * vertex. Every tick geometry is also projected from Albers to Web Mercator. Single ticks can be
 * inserted by distance or by point, tick lengths can be recomputed, and items can be deleted or
 * zoomed to. All reads and writes go through the SD data service, and the methods that change
 * stored data finish with SD.GuardarDB().
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Dreambuild.AutoCAD;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using TorraRix.Geometrias;
using LiteDB;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;
using Cadenamiento = MileLio.Topografia.Extra.Cadenamiento;
using ObjectId = LiteDB.ObjectId;
using Point3d = Autodesk.AutoCAD.Geometry.Point3d;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Vector3d = Autodesk.AutoCAD.Geometry.Vector3d;
using TorraRix.Dibujos;
using GALDANEXCommon;

namespace TorraRix
{
    /// <summary>
    /// Metodos para realizar operaciones con ejes
    /// </summary>
    public class FuncionesEje
    {
        //Servicio de datos
        private ServicioDatosT SD;

        /// <summary>
        /// Constructor 
        /// </summary>
        public FuncionesEje()
        {
            // Every method of this instance reads and writes through this one service object, so
            // repository changes made here are committed only when a method later calls GuardarDB.
            SD = AccesoDB.Instancia;
        }

        /// <summary>
        /// Obtiene la lista de nombres de ejes ordenados por fecha de creación
        /// </summary>
        /// <returns>Lista de <see cref="string"/></returns>
        public List<string> ObtenerEjes()
        {
            return SD.RepositorioEje.ObtenerEjesNombres();
        }

        /// <summary>
        /// Obtiene una lista de cadenamientos en base de una lista de ids
        /// </summary>
        /// <param name="ids">Lista de ids</param>
        /// <param name="Eje">Eje</param>
        /// <returns></returns>
        public List<Cadenamiento> ObtenerCadenamientos(Autodesk.AutoCAD.DatabaseServices.ObjectId[] ids, Eje Eje)
        {
            DibujosEje DE = new DibujosEje(SD);

            List<Cadenamiento> Cadenamientos = new List<Cadenamiento>();

            // Handles are compared as the decimal string of Handle.Value, the same form that
            // ObtenerEje, ObtenerCadenamiento and ZoomPunto use for stored handles. Any other
            // formatting, such as hex, would match nothing.
            List<string> ListaHandles = ids.Select(x => x.Handle.Value.ToString()).ToList();

            // A chainage is selected if either its tick line or its label was picked, so picking
            // only the text still returns the whole chainage. The filter runs on the axis form
            // held in memory, not on the repository.
            Cadenamientos = Eje.FormularioEje.Cadenamientos.FindAll(x => ListaHandles.Contains(x.Linea.Handle) || ListaHandles.Contains(x.Etiqueta.Handle));

            return Cadenamientos;
        }

        /// <summary>
        /// Obtiene un Id de AutoCAD en Eje
        /// </summary>
        /// <param name="id">Id de Autocad</param>
        /// <returns>Eje</returns>
        public Eje ObtenerEje(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            // Looks up the axis whose stored handle equals the entity's handle in decimal string
            // form. Whatever the repository returns for an unknown handle is passed straight back.
            return SD.RepositorioEje.ObtenerEje(id.Handle.Value.ToString());
        }

        /// <summary>
        /// Obtiene un id de un dibujo y lo transforma a Triangulacion
        /// </summary>
        /// <param name="id">Id de Autocad</param>
        /// <returns>Triangulacion</returns>
        public Triangulacion ObtenerTriangulacion(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            // Uses the same decimal-handle lookup as ObtenerEje, but against the triangulation
            // repository.
            return SD.RepositorioTriangulacion.ObtenerTriangulacion(id.Handle.Value.ToString());
        }

        /// <summary>
        /// Obtiene un Id de AutoCAD en Cadenamiento
        /// </summary>
        /// <param name="id">Id de Autocad</param>
        /// <returns>Cadenamiento</returns>
        public Cadenamiento ObtenerCadenamiento(Autodesk.AutoCAD.DatabaseServices.ObjectId id)
        {
            // Uses the same decimal-handle lookup, against the chainage repository.
            return SD.RepositorioCadenamiento.ObtenerPorHandle(id.Handle.Value.ToString());
        }

        /// <summary>
        /// Crea la polilinea y la proyecta al mapa
        /// </summary>
        /// <param name="Polilinea"></param>
        /// <param name="Proyectar"></param>
        /// <param name="IdPadre"></param>
        /// <returns></returns>
        public Polilinea CrearPolilineaEje(Polyline Polilinea, bool Proyectar, ObjectId IdPadre)
        {
            // Returns null for a null polyline without any message, and for a zero-length one
            // after printing a message.
            if (Polilinea != null)
            {
                if (Polilinea.Length > 0)
                {
                    // Each vertex becomes an NTS CoordinateZ so that the line can be reprojected
                    // as a LineString.
                    var coordenadas = Polilinea.GetPolyPoints().Select(x => new CoordinateZ(x.X, x.Y, x.Z)).ToArray();

                    LineString LineaCad = new LineString(coordenadas);

                    // The stored Geometria is the Albers to Web Mercator projection of the
                    // vertices, while Vertices keeps the raw drawing coordinates. The result is
                    // only built and returned here, and is not saved to a repository.
                    Polilinea eje = new Polilinea
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = IdPadre,
                        Geometria = Proyeccion.ProyeccionLineString(LineaCad, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                        Vertices = Polilinea.GetPolyPoints().Select(x => Tuple.Create(x.X, x.Y, x.Z)).ToArray(),
                        Proyectar = Proyectar,
                        FechaCreacion = DateTime.Now
                    };

                    return eje;
                }
                else
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("El tamaño de la polilinea no es el correcto");
                }
            }

            return null;
        }

        /// <summary>
        /// Obtiene una polilinea de AutoCAD
        /// </summary>
        /// <returns></returns>
        public Polyline ObtenerTrazo()
        {
            // Returns the prompted polyline only when it exists and has positive length. Otherwise
            // it returns null, printing a message in the zero-length case.
            Polyline PromptPolilinea = Dreambuild.AutoCAD.Interaction.GetPromptPolyline("Indique el vertice");
            if (PromptPolilinea != null)
            {
                if (PromptPolilinea.Length > 0)
                {
                    return PromptPolilinea;
                }
                else
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("El tamaño de la polilinea no es el correcto");
                }
            }

            return null;
        }

        /// <summary>
        /// Obtiene una polilinea de AutoCAD en base de Id
        /// </summary>
        /// <param name="IdPoly">Id de la polilinea a obtener</param>
        /// <returns><see cref="Polyline"/></returns>
        public Polyline ObtenerTrazo(Autodesk.AutoCAD.DatabaseServices.ObjectId IdPoly)
        {
            // Opens the entity read-only by id and applies the same null and zero-length checks as
            // the prompt overload.
            Polyline Polilinea = QuickSelection.QOpenForRead<Polyline>(IdPoly);

            if (Polilinea != null)
            {
                if (Polilinea.Length > 0)
                {
                    return Polilinea;
                }
                else
                {
                    Dreambuild.AutoCAD.Interaction.WriteLine("El tamaño de la polilinea no es el correcto");
                }
            }

            return null;
        }

        /// <summary>
        /// Crea cadenamientos en base de un intervalo
        /// </summary>
        /// <param name="Polyline"></param>
        /// <param name="DistanciaInicial">Distancia Inicial de cadenamiento</param>
        /// <param name="Proyectar"></param>
        /// <param name="Intervalo">Posicion donde van estar los cadenamientos</param>
        /// <param name="LongitudDerecha"></param>
        /// <param name="LongitudIzquierda"></param>
        /// <param name="IdPadre"></param>
        /// <returns></returns>
        internal List<Cadenamiento> CrearCadenamientos(Polyline Polyline, double DistanciaInicial, bool Proyectar, double Intervalo, double LongitudDerecha, double LongitudIzquierda, ObjectId IdPadre)
        {

            // Holds the interval ticks first and the extra vertex ticks after them, so the
            // returned list is not in distance order. For example, length 250, interval 100 and a
            // vertex at 130 give ticks in the order 0, 100, 200, 130, 250.
            List<Cadenamiento> Cadenamientos = new List<Cadenamiento>();

            // Collects the origins that already have a tick, so that the vertex pass skips
            // vertices an interval tick already covers.
            List<Point3d> PuntosCreados = new List<Point3d>();

            // Distance along the polyline from its start, excluding DistanciaInicial, which is
            // added only to the label text.
            double Distancia = 0;

            if (Polyline != null)
            {
                // This is computed before the Intervalo check. In double arithmetic a zero
                // interval gives infinity or NaN without throwing, and the check below then makes
                // the method return null.
                double NumeroCadenamientos = Polyline.Length / Intervalo;

                if (Intervalo > 0)
                {
                    // The loop runs while j is below Length/Intervalo, so ticks sit at 0,
                    // Intervalo, 2·Intervalo and so on, strictly before the end. With length 250
                    // and interval 100 the ratio is 2.5, j takes 0, 1 and 2, and ticks land at 0,
                    // 100 and 200. With length 200 only 0 and 100 are made here, and the end
                    // vertex is added by the vertex pass.
                    for (int j = 0; j < NumeroCadenamientos; j++)
                    {
                        Point3d Origen = Polyline.GetPointAtDist(Distancia);

                        // Both vectors start as the tangent at the origin. Each is scaled to its
                        // own length and then turned 90° counterclockwise about the polyline
                        // Normal, giving a direction perpendicular to the axis.
                        Vector3d VectorDerecha = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Origen));
                        Vector3d VectorIzquierda = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Origen));

                        VectorDerecha = VectorDerecha.GetNormal() * LongitudDerecha;
                        VectorIzquierda = VectorIzquierda.GetNormal() * LongitudIzquierda;

                        VectorDerecha = VectorDerecha.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));
                        VectorIzquierda = VectorIzquierda.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));

                        // The tick runs from Origen minus the left-scaled perpendicular to Origen
                        // plus the right-scaled one. With tangent (1,0,0), Normal +Z, Origen at 0,
                        // LongitudDerecha 10 and LongitudIzquierda 5, the ends are (0,-5,0) and
                        // (0,10,0).
                        Point3d PuntoInicial = Origen - VectorIzquierda;
                        Point3d PuntoFinal = Origen + VectorDerecha;

                        // IdLinea becomes the chainage Id and is also set as IdPadre on both its
                        // Linea and its Texto, which links the three records together.
                        ObjectId IdLinea = ObjectId.NewObjectId();

                        // This Line is never added to the drawing. It serves only to read Angle,
                        // measured from PuntoInicial to PuntoFinal, for both the label and the
                        // chainage.
                        Line linea = new Line(PuntoInicial, PuntoFinal);

                        Coordinate[] coordenadas = new CoordinateZ[]
                        {
                            new CoordinateZ(PuntoInicial.X,PuntoInicial.Y,PuntoInicial.Z),
                            new CoordinateZ(PuntoFinal.X,PuntoFinal.Y,PuntoFinal.Z)
                        };

                        LineString AlineamientoLinea = new LineString(coordenadas);

                        // The tick keeps both projected geometry and raw endpoints. Proyectar is
                        // passed through from the caller unchanged.
                        Linea CadenamientoLinea = new Linea
                        {
                            Id = ObjectId.NewObjectId(),
                            IdPadre = IdLinea,
                            Geometria = Proyeccion.ProyeccionLineString(AlineamientoLinea, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                            PuntoInicial = Tuple.Create(PuntoInicial.X, PuntoInicial.Y, PuntoInicial.Z),
                            PuntoFinal = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z),
                            Proyectar = Proyectar,
                            FechaCreacion = DateTime.Now,
                        };

                        // The label sits at the PuntoFinal end of the tick, rotated to the tick
                        // angle. Its text is the chainage with the initial offset added:
                        // DistanciaInicial 1000 and Distancia 100 give "1+100.00".
                        Texto Etiqueta = new Texto
                        {
                            Id = ObjectId.NewObjectId(),
                            IdPadre = IdLinea,
                            Anclaje = 4,
                            Angulo = linea.Angle,
                            Contenido = Formato(Distancia + DistanciaInicial),
                            Posicion = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z),
                            FechaCreacion = DateTime.Now,
                        };

                        // Distancia is stored as measured from the polyline start, without
                        // DistanciaInicial, and IdPadre links the chainage to the caller's parent
                        // id.
                        Cadenamientos.Add(new Cadenamiento
                        {
                            Id = IdLinea,
                            IdPadre = IdPadre,
                            Distancia = Distancia,
                            Angulo = linea.Angle,
                            Linea = CadenamientoLinea,
                            Etiqueta = Etiqueta,
                            Origen = Tuple.Create(Origen.X, Origen.Y, Origen.Z),
                            FechaCreacion = DateTime.Now
                        });

                        PuntosCreados.Add(Origen);

                        Distancia += Intervalo;
                    }

                    // This second pass adds a tick at every vertex that has no tick yet, so every
                    // bend and the end point get a chainage. A vertex that equals an interval
                    // origin is skipped, for example the first vertex, which matches the tick at
                    // distance 0.
                    for (int i = 0; i < Polyline.NumberOfVertices; i++)
                    {
                        if (!PuntosCreados.Exists(x => x.Equals(Polyline.GetPoint3dAt(i))))
                        {
                            Point3d Origen = Polyline.GetPoint3dAt(i);

                            Vector3d VectorDerecha = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Origen));
                            Vector3d VectorIzquierda = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Origen));

                            VectorDerecha = VectorDerecha.GetNormal() * LongitudDerecha;
                            VectorIzquierda = VectorIzquierda.GetNormal() * LongitudIzquierda;

                            VectorDerecha = VectorDerecha.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));
                            VectorIzquierda = VectorIzquierda.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));

                            Point3d PuntoInicial = Origen - VectorIzquierda;
                            Point3d PuntoFinal = Origen + VectorDerecha;

                            ObjectId IdLinea = ObjectId.NewObjectId();

                            Line linea = new Line(PuntoInicial, PuntoFinal);

                            Coordinate[] coordenadas = new CoordinateZ[]
                            {
                            new CoordinateZ(PuntoInicial.X,PuntoInicial.Y,PuntoInicial.Z),
                            new CoordinateZ(PuntoFinal.X,PuntoFinal.Y,PuntoFinal.Z)
                            };

                            LineString AlineamientoLinea = new LineString(coordenadas);

                            Linea CadenamientoLinea = new Linea
                            {
                                Id = ObjectId.NewObjectId(),
                                IdPadre = IdLinea,
                                Geometria = Proyeccion.ProyeccionLineString(AlineamientoLinea, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                                PuntoInicial = Tuple.Create(PuntoInicial.X, PuntoInicial.Y, PuntoInicial.Z),
                                PuntoFinal = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z),
                                Proyectar = Proyectar,
                                FechaCreacion = DateTime.Now,
                            };

                            // The distance is taken from the vertex position itself. Reusing
                            // Distancia is harmless here because the interval loop has already
                            // finished.
                            Distancia = Polyline.GetDistAtPoint(Origen);

                            Texto Etiqueta = new Texto
                            {
                                Id = ObjectId.NewObjectId(),
                                IdPadre = IdLinea,
                                Contenido = Formato(Distancia + DistanciaInicial),
                                Angulo = linea.Angle,
                                Anclaje = 4,
                                Posicion = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z),
                                FechaCreacion = DateTime.Now,
                            };

                            Cadenamientos.Add(new Cadenamiento
                            {
                                Id = IdLinea,
                                IdPadre = IdPadre,
                                Distancia = Distancia,
                                Linea = CadenamientoLinea,
                                Angulo = linea.Angle,
                                Etiqueta = Etiqueta,
                                Origen = Tuple.Create(Origen.X, Origen.Y, Origen.Z),
                                FechaCreacion = DateTime.Now
                            });

                            PuntosCreados.Add(Origen);
                        }
                    }

                    // Reached only when the polyline exists and Intervalo is positive. A null
                    // polyline or an interval of zero or less falls through to return null.
                    return Cadenamientos;
                }
            }

            return null;
        }

        /// <summary>
        /// Invierte un eje
        /// </summary>
        /// <param name="Polyline"></param>
        /// <param name="Inv">Si se va a invertir</param>
        /// <returns></returns>
        internal Polyline InvertirEje(Polyline Polyline, bool Inv)
        {
            // ReverseCurve changes the passed polyline in place, so the same instance is returned
            // and any caller holding it sees the reversed direction. If reversal throws, the
            // entity type is printed and null is returned.
            try
            {
                if (Inv)
                {
                    Polyline.ReverseCurve();

                    return Polyline;
                }
                else
                {
                    return Polyline;
                }
            }
            catch
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("\nNo se puede invertir un objecto del tipo {0}.", Polyline.GetType().Name);

                return null;
            }
        }

        /// <summary>
        /// Agrega un cadenamiento en base de la distancia
        /// </summary>
        /// <param name="Polyline"><see cref="Autodesk.AutoCAD.DatabaseServices.Polyline"/></param>
        /// <param name="DistanciaInicial"></param>
        /// <param name="Proyectar"></param>
        /// <param name="Distancia"></param>
        /// <param name="LongitudDerecha"></param>
        /// <param name="LongitudIzquierda"></param>
        /// <returns></returns>
        internal Cadenamiento AgregarCadenamientoDistancia(Polyline Polyline, double DistanciaInicial, bool Proyectar, double Distancia, double LongitudDerecha, double LongitudIzquierda)
        {
            // A Distancia equal to Length is accepted and places the tick at the end point.
            // Anything longer prints a message and returns null.
            if (Distancia <= Polyline.Length)
            {
                Point3d Origen = Polyline.GetPointAtDist(Distancia);

                // Computes the tick geometry in the same way as in CrearCadenamientos: the tangent
                // is scaled and turned 90° about the Normal, and each side is offset by its own
                // length.
                Vector3d VectorDerecha = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Origen));
                Vector3d VectorIzquierda = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Origen));

                VectorDerecha = VectorDerecha.GetNormal() * LongitudDerecha;
                VectorIzquierda = VectorIzquierda.GetNormal() * LongitudIzquierda;

                VectorDerecha = VectorDerecha.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));
                VectorIzquierda = VectorIzquierda.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));

                Point3d PuntoInicial = Origen - VectorIzquierda;
                Point3d PuntoFinal = Origen + VectorDerecha;

                ObjectId IdLinea = ObjectId.NewObjectId();

                Line linea = new Line(PuntoInicial, PuntoFinal);

                Coordinate[] coordenadas = new CoordinateZ[]
                {
                    new CoordinateZ(PuntoInicial.X,PuntoInicial.Y,PuntoInicial.Z),
                    new CoordinateZ(PuntoFinal.X,PuntoFinal.Y,PuntoFinal.Z)
                };

                LineString AlineamientoLinea = new LineString(coordenadas);

                Linea CadenamientoLinea = new Linea
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdLinea,
                    Geometria =Proyeccion.ProyeccionLineString(AlineamientoLinea, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                    PuntoInicial = Tuple.Create(PuntoInicial.X, PuntoInicial.Y, PuntoInicial.Z),
                    PuntoFinal = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z),
                    Proyectar = Proyectar,
                    FechaCreacion = DateTime.Now,
                };

                // The label value is rounded to two decimals before formatting, and it uses a
                // different Anclaje value from the interval ticks.
                Texto Etiqueta = new Texto
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdLinea,
                    Angulo = linea.Angle,
                    Anclaje = 6,
                    Contenido = Formato(Math.Round(Distancia + DistanciaInicial, 2)),
                    Posicion = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z),
                    FechaCreacion = DateTime.Now,
                };

                // IdPadre is left unset here. InsertarCadenamientoDistancia passes the axis id
                // separately to CrearCadenamientoTopografico.
                return new Cadenamiento
                {
                    Id = IdLinea,
                    Distancia = Distancia,
                    Linea = CadenamientoLinea,
                    Angulo = linea.Angle,
                    Etiqueta = Etiqueta,
                    Origen = Tuple.Create(Origen.X, Origen.Y, Origen.Z),
                    FechaCreacion = DateTime.Now
                };
            }
            else
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("La distancia sobrepasa el eje");
                return null;
            }
        }

        /// <summary>
        /// Crea un cadenamiento en base de un punto
        /// </summary>
        /// <param name="Polyline"><see cref="Polyline"/></param>
        /// <param name="DistanciaInicial"></param>
        /// <param name="Proyectar"></param>
        /// <param name="Punto"></param>
        /// <param name="LongitudDerecha1"></param>
        /// <param name="LongitudIzquierda1"></param>
        /// <returns></returns>
        internal Cadenamiento AgregarCadenamientosPunto(Polyline Polyline, double DistanciaInicial, bool Proyectar, Point3d Punto, double LongitudDerecha1, double LongitudIzquierda1)
        {
            // Stays null, and is returned as null, when the point is not on any line or arc
            // segment of the polyline.
            Cadenamiento Cadenamiento = null;

            if (IsPointOnPolyline(Polyline, Punto))
            {
                // Uses the same perpendicular construction as the other tick builders, but
                // centered on the picked point rather than on a point found by distance.
                Vector3d VectorDerecha = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Punto));
                Vector3d VectorIzquierda = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Punto));

                VectorDerecha = VectorDerecha.GetNormal() * LongitudDerecha1;
                VectorIzquierda = VectorIzquierda.GetNormal() * LongitudIzquierda1;

                VectorDerecha = VectorDerecha.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));
                VectorIzquierda = VectorIzquierda.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));

                Point3d PuntoInicial = Punto - VectorIzquierda;
                Point3d PuntoFinal = Punto + VectorDerecha;

                Line Linea = new Line(PuntoInicial, PuntoFinal);

                Coordinate[] coordenadas1 = new CoordinateZ[]
                {
                    new CoordinateZ(PuntoInicial.X,PuntoInicial.Y,PuntoInicial.Z),
                    new CoordinateZ(PuntoFinal.X,PuntoFinal.Y,PuntoFinal.Z)
                };

                LineString lineaCad = new LineString(coordenadas1);

                // Unlike the interval ticks, the Linea and Texto here get no IdPadre, and the
                // chainage Id below is a fresh id rather than a shared IdLinea.
                Linea CadenamientoLinea = new Linea
                {
                    Id = ObjectId.NewObjectId(),
                    Geometria = Proyeccion.ProyeccionLineString(lineaCad, Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator()),
                    PuntoInicial = Tuple.Create(PuntoInicial.X, PuntoInicial.Y, PuntoInicial.Z),
                    PuntoFinal = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z),
                    Proyectar = Proyectar,
                    FechaCreacion = DateTime.Now,
                };

                Texto Etiqueta = new Texto
                {
                    Id = ObjectId.NewObjectId(),
                    Contenido = Formato(Math.Round(DistanciaInicial + Polyline.GetDistAtPoint(Punto), 2)),
                    Posicion = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z),
                    Angulo = Linea.Angle,
                    Anclaje = 6,
                    FechaCreacion = DateTime.Now,
                };

                Cadenamiento = new Cadenamiento
                {
                    Id = ObjectId.NewObjectId(),
                    Distancia = Polyline.GetDistAtPoint(Punto),
                    Linea = CadenamientoLinea,
                    Etiqueta = Etiqueta,
                    Angulo = Linea.Angle,
                    Origen = Tuple.Create(Punto.X, Punto.Y, Punto.Z),
                    FechaCreacion = DateTime.Now,
                };
            }
            else
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("El punto no se encuentra sobre el eje");
            }



            return Cadenamiento;
        }

        /// <summary>
        /// Crea la distancia inicial de cadenamiento topografico
        /// </summary>
        /// <param name="KM"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        internal double CrearDistanciaInicial(double KM, double m)
        {
            // Combines kilometres and metres into metres. KM 2 and m 350 give 2350. If neither
            // part is positive the result is 0, while KM 1 and m -50 still give 950.
            if (KM > 0 || m > 0)
                return (KM * 1000) + m;

            return 0.0;
        }

        /// <summary>
        /// Formats a distance in metres as chainage text "km+mmm.mm", with the metre part padded to
        /// three integer digits.
        /// </summary>
        internal string Formato(double Distancia)
        {
            // m is the whole-kilometre part and n the remainder in metres. 2350.5 gives m 2 and n
            // 350.5. A negative input such as -250 gives m -1 and n 750, because Math.Floor rounds
            // down.
            double m = Math.Floor(Distancia / 1000);
            double n = Math.Abs(Distancia - (m * 1000));

            // The padding branches add zeros so the metre part always has three integer digits.
            // For 1005.25, n is 5.25, which gives "1+005.25"; 1042 gives "1+042.00", using "F"
            // with the culture's default decimals, which gives two digits in these examples.
            if (n == 0)
            {
                return m.ToString() + "+000.00";
            }

            else if (n < 10)
            {
                return m.ToString() + "+00" + (n).ToString("F");
            }

            else if (n < 100)
            {
                return m.ToString() + "+0" + (n).ToString("F");
            }

            else
            {
                return m.ToString() + "+" + (n).ToString("F");
            }
        }

        /// <summary>
        /// Inserta un cadenamiento en base de una distancia
        /// </summary>
        /// <param name="Distancia"></param>
        /// <param name="Eje"></param>
        public void InsertarCadenamientoDistancia(double Distancia, Eje Eje)
        {
            // DE is built on the axis's own form, so the tick it creates belongs to this axis.
            DibujosEje DE = new DibujosEje(SD, Eje.FormularioEje);

            FormularioEje Formulario = Eje.FormularioEje;

            // The stored axis polyline is converted back into an AutoCAD Polyline so that distance
            // and tangent queries can be run on it.
            Polyline PolilineaAutocad = Conversion.PolilineaToPolyline(Formulario.EjePrincipal);

            double DistanciaInicial = CrearDistanciaInicial(Formulario.DistanciaInicial.Item1, Formulario.DistanciaInicial.Item2);

            if (PolilineaAutocad != null)
            {
                // Ticks inserted one at a time are always created with Proyectar false, and use
                // the tick lengths saved in the form.
                Cadenamiento Cadenamiento = AgregarCadenamientoDistancia(PolilineaAutocad, DistanciaInicial, false, Distancia, Formulario.CadenamientoDerecha, Formulario.CadenamientoIzquierda);

                if (Cadenamiento != null)
                {
                    // Only a non-null result from DibujosEje is added to the form. The form is
                    // then updated in the repository and the database is saved, in that order.
                    Cadenamiento CadenamientoT = DE.CrearCadenamientoTopografico(Cadenamiento, Eje.Id);

                    if (CadenamientoT != null)
                    {
                        Formulario.Cadenamientos.Add(CadenamientoT);

                        SD.RepositorioFormularioEje.Actualizar(Formulario);

                        SD.GuardarDB();
                    }
                }
            }
        }

        /// <summary>
        /// Inserta un cadenamiento en base de un punto
        /// </summary>
        /// <param name="Origen"></param>
        /// <param name="Eje"></param>
        public void InsertarCadenamientoPunto(Point3d Origen, Eje Eje)
        {
            // Follows the same flow as InsertarCadenamientoDistancia, but locates the tick by a
            // picked point instead of a distance.
            DibujosEje DE = new DibujosEje(SD, Eje.FormularioEje);

            FormularioEje Formulario = Eje.FormularioEje;

            Polyline PolilineaAutocad = Conversion.PolilineaToPolyline(Formulario.EjePrincipal);

            double DistanciaInicial = CrearDistanciaInicial(Formulario.DistanciaInicial.Item1, Formulario.DistanciaInicial.Item2);

            if (PolilineaAutocad != null)
            {
                // Returns null, and so adds nothing, when the picked point lies on no line or arc
                // segment of the axis.
                Cadenamiento Cadenamiento = AgregarCadenamientosPunto(PolilineaAutocad, DistanciaInicial, false, Origen, Formulario.CadenamientoDerecha, Formulario.CadenamientoIzquierda);


                if (Cadenamiento != null)
                {
                    Cadenamiento CadenamientoT = DE.CrearCadenamientoTopografico(Cadenamiento, Eje.Id);

                    if (CadenamientoT != null)
                    {
                        Formulario.Cadenamientos.Add(CadenamientoT);

                        SD.RepositorioFormularioEje.Actualizar(Formulario);

                        SD.GuardarDB();
                    }
                }
            }
        }

        /// <summary>
        /// Verifica si un punto esta en Polilinea 
        /// </summary>
        /// <param name="pl"><see cref="Polyline"/></param>
        /// <param name="pt"><see cref="Point3d"/></param>
        /// <returns></returns>
        public bool IsPointOnPolyline(Polyline pl, Point3d pt)
        {
            Boolean bRes = false;

            // Checks the segment starting at each vertex index. Segment types other than Arc and
            // Line give no curve and are skipped.
            for (int i = 0; i < pl.NumberOfVertices; i++)
            {
                Curve3d crv = null;
                SegmentType stype = pl.GetSegmentType(i);
                if (stype == SegmentType.Arc)
                    crv = pl.GetArcSegmentAt(i);
                else if (stype == SegmentType.Line)
                    crv = pl.GetLineSegmentAt(i);

                if (crv != null)
                {
                    // Curve3d.IsOn uses AutoCAD's default tolerance, and the loop stops at the
                    // first segment that contains the point.
                    bRes = crv.IsOn(pt);
                    if (bRes)
                    {
                        break;
                    }
                }
            }
            return bRes;
        }

        /// <summary>
        /// Elimina una polilinea en base de su ids
        /// </summary>
        /// <param name="ids">Lista de ids</param>
        /// <param name="IdGranPadre"></param>
        public void EliminarElementos(Autodesk.AutoCAD.DatabaseServices.ObjectId[] ids, ObjectId IdGranPadre)
        {
            DibujosEje DE;

            List<Cadenamiento> Cadenamientos = new List<Cadenamiento>();

            DE = new DibujosEje(SD);

            // Finds stored chainages whose handles match any selected entity, whether a tick line
            // or a label.
            Cadenamientos = SD.RepositorioCadenamiento.ObtenerCadenamientos(ids.Select(x => x.Handle.Value.ToString()).ToList());

            // Takes only the first axis polyline that matches the selected handles and belongs to
            // IdGranPadre, so at most one axis polyline is deleted per call.
            Polilinea PolilineaEliminar = SD.RepositorioPolilineaEje.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre).FirstOrDefault();

            // Chainages are deleted before the axis polyline. The database is saved once at the
            // end, even when nothing matched.
            if (Cadenamientos.Count > 0)
                DE.EliminarCadenamientosTopografico(Cadenamientos);

            if (PolilineaEliminar != null)
                DE.EliminarEjeTopografico(PolilineaEliminar);

            SD.GuardarDB();
        }

        /// <summary>
        /// Elimina una polilinea y lista de cadenamientos topograficos
        /// </summary>
        /// <param name="Formulario"></param>
        public void EliminarGeometrias(FormularioEje Formulario)
        {
            // Removes every chainage in the form and then the main axis polyline. The Eje record
            // itself stays in RepositorioEje; EliminarEje is what removes it.
            DibujosEje DE = new DibujosEje(SD, Formulario);




            DE.EliminarCadenamientosTopografico(Formulario.Cadenamientos);

            DE.EliminarEjeTopografico(Formulario.EjePrincipal);

            SD.GuardarDB();
        }

        /// <summary>
        /// Elimina cadenamiento topografico
        /// </summary>
        /// <param name="Id"></param>
        public void EliminarCadenamiento(Autodesk.AutoCAD.DatabaseServices.ObjectId Id)
        {
            DibujosEje DE = new DibujosEje(SD);
            // Looks the chainage up by the decimal form of the picked entity's handle. If nothing
            // is found, a message is printed and nothing is saved.
            Cadenamiento CadenamientoBuscar = SD.RepositorioCadenamiento.ObtenerPorHandle(Id.Handle.Value.ToString());

            if (CadenamientoBuscar != null)
            {
                DE.EliminarCadenamientoTopografico(CadenamientoBuscar);

                SD.GuardarDB();
            }
            else
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("No se encontró el cadenamiento");
            }
        }

        /// <summary>
        /// Crea Eje y los cadenamientos topograficos
        /// </summary>
        /// <param name="Formulario"></param>
        /// <param name="Proyectar"></param>
        /// <param name="Polyline"></param>
        public void CrearEje(FormularioEje Formulario, bool Proyectar, Polyline Polyline)
        {
            // The new parent id is stored on the form before DibujosEje is built, and it becomes
            // the Eje Id below.
            ObjectId IdPadre = ObjectId.NewObjectId();
            Formulario.IdPadre = IdPadre;

            DibujosEje DE = new DibujosEje(SD, Formulario);

            // The return value is not needed because reversal happens in place on Polyline, so the
            // ticks and axis built next follow the reversed direction.
            InvertirEje(Polyline, Formulario.Invertir);

            double DistanciaInicial = CrearDistanciaInicial(Formulario.DistanciaInicial.Item1, Formulario.DistanciaInicial.Item2);

            // Ticks and axis polyline use Formulario.Id as their parent, not the new IdPadre. If
            // Intervalos is zero or less, CrearCadenamientos returns null and that null is stored.
            Formulario.Cadenamientos = CrearCadenamientos(Polyline, DistanciaInicial, Proyectar, 
                Formulario.Intervalos, Formulario.CadenamientoDerecha, Formulario.CadenamientoIzquierda, Formulario.Id);

            Formulario.EjePrincipal = CrearPolilineaEje(Polyline, Proyectar, Formulario.Id);

            // CrearFormulario runs only after Cadenamientos and EjePrincipal are set on the form
            // that DE was given. The Eje is then created and the database saved.
            Eje Eje = new Eje
            {
                Id = IdPadre,
                Nombre = Formulario.Nombre,
                FormularioEje = DE.CrearFormulario(IdPadre),
                FechaCreacion = DateTime.Now
            };

            SD.RepositorioEje.Crear(Eje);

            SD.GuardarDB();
        }

        /// <summary>
        /// Actualiza un eje y los cadenamientos
        /// </summary>
        /// <param name="Eje"></param>
        /// <param name="Proyectar"></param>
        public void ActualizarEje(Eje Eje, bool Proyectar)
        {
            DibujosEje DE = new DibujosEje(SD, Eje.FormularioEje);

            // Recomputes every tick's endpoints with the form's current left and right lengths.
            // AumentarCadenamiento takes Izquierda before Derecha, which is the reverse of the
            // other builders in this class.
            Eje.FormularioEje.Cadenamientos = AumentarCadenamiento(Eje.FormularioEje.Cadenamientos, Eje.FormularioEje.EjePrincipal, 
                Eje.FormularioEje.CadenamientoIzquierda, Eje.FormularioEje.CadenamientoDerecha);

            // DibujosEje is given the axis id after the ticks are recomputed. The Eje record is
            // then updated and the database saved, in that order.
            DE.ActualizarFormulario(Eje.Id);

            SD.RepositorioEje.Actualizar(Eje);

            SD.GuardarDB();
        }

        /// <summary>
        /// Elimina un eje
        /// </summary>
        /// <param name="Eje"></param>
        public void EliminarEje(Eje Eje)
        {
            DibujosEje DE = new DibujosEje(SD, Eje.FormularioEje);

            // The form's geometry is removed through DibujosEje first, then the Eje record by its
            // Id, and a single save commits both.
            DE.EliminarFormularioTodo();

            SD.RepositorioEje.Eliminar(Eje.Id);

            SD.GuardarDB();

        }

        /// <summary>
        /// Actualiza el cadenamiento 
        /// </summary>
        /// <param name="Cadenamiento">Cadenamiento a actualizar</param>
        /// <param name="Etiqueta">Nombre de la etiqueta</param>
        public void ActualizarCademientoEtiqueta(Cadenamiento Cadenamiento, string Etiqueta)
        {
            // The owning axis is found through the tick line's IdGranPadre. If none is found, the
            // method does nothing and prints no message.
            Eje Eje = SD.RepositorioEje.EncontrarPorId(Cadenamiento.Linea.IdGranPadre);

            if (Eje != null)
            {
                DibujosEje DE = new DibujosEje(SD, Eje.FormularioEje);

                // The old label is removed before a new one is created, which keeps a single label
                // per chainage.
                DE.EliminarEtiquetaCadenamientoTopografico(Cadenamiento);

                // The new label is anchored at the tick's PuntoInicial, whereas the tick builders
                // in this class place labels at PuntoFinal.
                NetTopologySuite.Geometries.Point Punto = new NetTopologySuite.Geometries.Point(Cadenamiento.Linea.PuntoInicial.Item1,
                   Cadenamiento.Linea.PuntoInicial.Item2, Cadenamiento.Linea.PuntoInicial.Item3);

                // The label text is the caller's string as given, not a formatted chainage, and
                // the label is tied to the chainage through Cadenamiento.Id.
                Cadenamiento.Etiqueta = Crear.CrearEtiqueta(Etiqueta, Punto, Cadenamiento.Id);

                DE.CrearEtiquetaCadenamiento(Cadenamiento, Eje.Id);

                SD.GuardarDB();
            }
        }

        /// <summary>
        /// Hace zoom a la linea y la etiqueta del cadenamiento
        /// </summary>
        /// <param name="Cadenamiento"></param>
        public void ZoomPunto(Cadenamiento Cadenamiento)
        {
            long n;
            List<Autodesk.AutoCAD.DatabaseServices.ObjectId> Ids = new List<Autodesk.AutoCAD.DatabaseServices.ObjectId>();
            Database Db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            // Stored handles are parsed as decimal longs, matching the Handle.Value.ToString()
            // form used when they are looked up.
            if (long.TryParse(Cadenamiento.Linea.Handle, out n))
            {
                // A zoom happens only if the tick line's handle resolves in the active drawing.
                // The label is added only after that, and only if its own handle also resolves.
                if (Db.TryGetObjectId(new Handle(n), out var id))
                {
                    if (id != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                        Ids.Add(id);

                    if (long.TryParse(Cadenamiento.Etiqueta.Handle, out n))
                    {
                        if (Db.TryGetObjectId(new Handle(n), out id))
                        {
                            Ids.Add(id);
                        }
                    }

                    Dreambuild.AutoCAD.Interaction.ZoomObjects(Ids);
                }
            }
        }

        /// <summary>
        /// Aumenta distancia del cadenamiento
        /// </summary>
        /// <param name="Cadenamientos"></param>
        /// <param name="Polilinea"></param>
        /// <param name="LongitudDerecha"></param>
        /// <param name="LongitudIzquierda"></param>
        /// <returns></returns>
        public List<Cadenamiento> AumentarCadenamiento(List<Cadenamiento> Cadenamientos, Polilinea Polilinea, double LongitudIzquierda, double LongitudDerecha)
        {
            // The list returned holds the same Cadenamiento objects, changed in place and kept in
            // their original order.
            List<Cadenamiento> Cadenamiento2 = new List<Cadenamiento>();

            // The stored axis is converted once per call, and every tick origin is measured
            // against it.
            Polyline Polyline = Conversion.PolilineaToPolyline(Polilinea);

            foreach (Cadenamiento caded in Cadenamientos)
            {
                Point3d Origen = new Point3d(caded.Origen.Item1, caded.Origen.Item2, caded.Origen.Item3);

                // Each tick is rebuilt at its stored Origen with the new lengths, using the same
                // perpendicular construction as when it was created.
                Vector3d VectorDerecha = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Origen));
                Vector3d VectorIzquierda = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(Origen));

                VectorDerecha = VectorDerecha.GetNormal() * LongitudDerecha;
                VectorIzquierda = VectorIzquierda.GetNormal() * LongitudIzquierda;

                VectorDerecha = VectorDerecha.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));
                VectorIzquierda = VectorIzquierda.TransformBy(Matrix3d.Rotation(90 * (Math.PI / 180), Polyline.Normal, Point3d.Origin));

                Point3d PuntoInicial = Origen - VectorIzquierda;
                Point3d PuntoFinal = Origen + VectorDerecha;

                // Only the line's endpoints, its projected geometry and the label position change
                // here. Distancia, Angulo and the label text keep their earlier values.
                caded.Linea.PuntoInicial = Tuple.Create(PuntoInicial.X, PuntoInicial.Y, PuntoInicial.Z);
                caded.Linea.PuntoFinal = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z);

                Coordinate[] coordenadas = new CoordinateZ[]
                {
                    new CoordinateZ(PuntoInicial.X,PuntoInicial.Y,PuntoInicial.Z),
                    new CoordinateZ(PuntoFinal.X,PuntoFinal.Y,PuntoFinal.Z)
                };

                // The line's coordinates are stored with the same Albers to Web Mercator
                // projection applied when the tick was created.
                caded.Linea.Geometria = Proyeccion.ProyeccionLineString(new LineString(coordenadas), Proyeccion.ProyeccionAlbers(), Proyeccion.WebMercator());

                // The label moves with the new PuntoFinal, which keeps it at the same end of the
                // tick as when the tick was created.
                caded.Etiqueta.Posicion = Tuple.Create(PuntoFinal.X, PuntoFinal.Y, PuntoFinal.Z);

                Cadenamiento2.Add(caded);
            }

            return Cadenamiento2;
        }
    }
}
