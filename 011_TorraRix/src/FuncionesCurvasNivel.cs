/*
 * Builds contour lines from a triangulated surface and keeps them in the drawing and in the data
 * service SD. CrearCurvasNivel and the three-argument ActualizarCurvasNivel pass the triangles of
 * a FormularioTriangulacion to CrearCurvas. For both the thick and the thin spacing, CrearCurvas
 * runs three steps: CrearCurvasDeNivel cuts each triangle into two-point segments per level,
 * MezclarLineas unions and joins those segments, and CrearCurvatura smooths each joined line into
 * a Curva. The other public methods label curves where a line crosses them, restyle, fetch or
 * delete curves, and each one that changes data ends with SD.GuardarDB. Storage goes through the
 * ServicioDatosT taken in the constructor, except in CrearIntersecciones, which gets one from its
 * own FuncionesSuperficie argument.
 */
using RalmeRio;
using MileLio;
using MileLio.Topografia;
using MileLio.Topografia.Geometrias;
using TorraRix.AutoCAD;
using TorraRix.Dibujos;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using MileLio.Topografia.Formularios;
using MileLio.AutoCAD;
using Autodesk.AutoCAD.Geometry;
using System.Drawing;

using GALDANEXCommon;
using Dreambuild.AutoCAD;

namespace TorraRix
{
    public class FuncionesCurvasNivel
    {
        /// <summary>
        /// Data service taken once from the FuncionesSuperficie passed to the constructor; every
        /// repository call and save in this class except those in CrearIntersecciones goes through
        /// it.
        /// </summary>
        ServicioDatosT SD;

        public FuncionesCurvasNivel(FuncionesSuperficie FS)
        {
            SD = FS.ObtenerSD();
        }

        /// <summary>
        /// Curves are stored under the decimal string of the AutoCAD handle, so the entity's
        /// ObjectId is turned into that string before the lookup.
        /// </summary>
        public CurvasNivel ObtenerCurvaNivel(ObjectId id)
        {
            return SD.RepositorioCurvasNivel.ObtenerCurvasNivel(id.Handle.Value.ToString());
        }

        public LiteDB.ObjectId ObtenerIdGranPadre(CurvasNivel Curvas)
        {
            return SD.RepositorioCurvasNivel.ObtenerIdGranPadre(Curvas);
        }

        /// <summary>
        /// Turns each selected entity's handle into its decimal string and returns the stored
        /// curves for those handles under IdGranPadre; the result is Curva records, not triangles.
        /// </summary>
        public List<Curva> ObtenerTriangulos(ObjectId[] ids, LiteDB.ObjectId IdGranPadre)
        {
            DibujosCurvas DC;
            List<Curva> curvas = new List<Curva>();

            DC = new DibujosCurvas(SD);

            curvas = SD.RepositorioCurva.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);

            return (curvas );

        }

        /// <summary>
        /// Returns (thick, thin) curve lists. Each spacing is traced, merged and smoothed on its
        /// own, so a merge failure in one leaves only that list empty. Every new Curva gets IdPadre
        /// as its parent, a fresh Id and an empty label list.
        /// </summary>
        public ( List<Curva>, List<Curva>) CrearCurvas( List<Triangulo> Triangulos, double DistanciaGruesa, double DistanciaDelgada, int Suavizado, double Tolerancia, LiteDB.ObjectId IdPadre)
        {
            List<Curva> CurvasGruesas = new List<Curva>();
            List<Curva> CurvasDelgadas = new List<Curva>();
            NetTopologySuite.Operation.Linemerge.LineMerger lines = new NetTopologySuite.Operation.Linemerge.LineMerger();

            // Thick pass: the whole triangle set is cut at the levels of DistanciaGruesa, and the
            // merge step runs only if at least one segment came out.
            List<NetTopologySuite.Geometries.LineString> ContoursGruesos = CrearCurvasDeNivel(DistanciaGruesa, Triangulos);
            if (ContoursGruesos.Count > 0)
            {
                // MezclarLineas returns null when the union or merge throws; the thick list then
                // stays empty and only a message is written to the command line.
                var ContoursContagioso = MezclarLineas(ContoursGruesos, Tolerancia);
                if (ContoursContagioso != null)
                {
                    foreach (NetTopologySuite.Geometries.LineString itemsC in ContoursContagioso)
                    {
                        // Smoothing is given the Z of the first merged coordinate, and that single
                        // elevation stands for the whole contour, because all segments of one line
                        // were cut at the same level.
                        if (itemsC != null)
                        {
                            //se guardan las curvas de nivel en el itemsC
                            NetTopologySuite.Geometries.LineString ls = CrearCurvatura(itemsC.Coordinates, Suavizado, itemsC.Coordinates[0].Z);

                            if (ls != null)
                            {
                                // Geometria holds the smoothed line passed to ProyeccionLineString
                                // with the Albers and WebMercator projections, while Vertices
                                // keeps the unprojected smoothed coordinates; CrearIntersecciones
                                // and the labels later read Vertices.
                                CurvasGruesas.Add(new Curva
                                {
                                    Id = LiteDB.ObjectId.NewObjectId(),
                                    IdPadre = IdPadre,
                                    Geometria = GALDANEXCommon.Proyeccion.ProyeccionLineString(ls, GALDANEXCommon.Proyeccion.ProyeccionAlbers(), GALDANEXCommon.Proyeccion.WebMercator()),
                                    Vertices = ls.Coordinates.Select(x => Tuple.Create(x.X, x.Y, x.Z)).ToArray(),
                                    Etiquetas = new List<Texto>(),
                                    Proyectar = false,
                                    FechaCreacion = DateTime.Now
                                });
                            }
                        }
                    }
                }
                else
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al fusionar las lineas, modifique la tolerancia de fusión en el formulario");
            }

            // Thin pass, identical to the thick one but with DistanciaDelgada; it runs whether or
            // not the thick pass succeeded, and thin levels that coincide with thick ones are
            // traced again here.
            List<NetTopologySuite.Geometries.LineString> ContoursDelgadas = CrearCurvasDeNivel(DistanciaDelgada, Triangulos);
            if (ContoursDelgadas.Count > 0)
            {
                var ContoursContagiosoDelgados = MezclarLineas(ContoursDelgadas,Tolerancia);
                if(ContoursContagiosoDelgados != null)
                {
                    
                    foreach (NetTopologySuite.Geometries.LineString itemsC in ContoursContagiosoDelgados)
                    {
                        if (itemsC != null)
                        {
                            //se guardan las curvas de nivel en el itemsC
                            NetTopologySuite.Geometries.LineString ls = CrearCurvatura(itemsC.Coordinates, Suavizado, itemsC.Coordinates[0].Z);

                            if (ls != null)
                            {
                                CurvasDelgadas.Add(new Curva
                                {
                                    Id = LiteDB.ObjectId.NewObjectId(),
                                    IdPadre = IdPadre,
                                    Geometria = GALDANEXCommon.Proyeccion.ProyeccionLineString(ls, GALDANEXCommon.Proyeccion.ProyeccionAlbers(), GALDANEXCommon.Proyeccion.WebMercator()),
                                    Vertices = ls.Coordinates.Select(x => Tuple.Create(x.X, x.Y, x.Z)).ToArray(),
                                    Etiquetas = new List<Texto>(),
                                    Proyectar = false,
                                    FechaCreacion = DateTime.Now
                                });
                            }
                        }
                    }
                }
                else
                    Dreambuild.AutoCAD.Interaction.WriteLine("Error al fusionar las lineas, modifique la tolerancia de fusión en el formulario");

            }

            return ( CurvasGruesas,CurvasDelgadas);
        }

        /// <summary>
        /// Returns unmerged two-point segments, one per triangle and level crossing. For each
        /// triangle it finds where every level crosses each sloped edge by linear interpolation,
        /// then joins crossings of equal Z found on different edges. Levels come from one list
        /// built from the min and max elevation of all triangles, so every triangle uses the same
        /// values and segments from neighbouring triangles meet.
        /// </summary>
        internal List<NetTopologySuite.Geometries.LineString> CrearCurvasDeNivel(double Separacion, List<Triangulo> Triangulos)
        {
            Point3d ver1, ver2, ver3;

            Point3d[] ver_A = new Point3d[3];
            Point3d[] ver_B = new Point3d[3];

            double[] dist_AB = new double[3];
            double[] udX = new double[3];
            double[] udY = new double[3];

            double[] vX = new double[3];
            double[] vY = new double[3];
            double[] altitudes_intereses = new double[3];

            int[] Sentido = new int[3];
            double[] distancia = new double[3];
            double[] apuntarDireccion = new double[3];
            double[] xx = new double[3];
            double[] yy = new double[3];
            double[] yG = new double[3];

            Point3d PF;
            double nuevaDis = 0.0;
            double dist_Ver_Punto = 0.0;
            double x_Punto = 0.0;
            double y_Punto = 0.0;

            List<(Point3d, Point3d)> RevisaLinea = new List<(Point3d, Point3d)>();
            int j = 0;

            Point3d[] verticeA = new Point3d[3];
            Point3d[] verticeB = new Point3d[3];

            List<Point3d> puntosCurvas = new List<Point3d>();
            List<Point3d> puntosCurvasAux = new List<Point3d>();
            List<Point3d> puntosCurvasAux2 = new List<Point3d>();

            List<Line> lineasQnoPersoverIndices = new List<Line>();
            List<double> RedondeadoXs = new List<double>();

            List<double> vuelta1 = new List<double>();
            List<double> vuelta2 = new List<double>();
            List<double> vuelta3 = new List<double>();
            List<double> vuelta4 = new List<double>();
            List<double> vuelta5 = new List<double>();
            List<double> vuelta6 = new List<double>();

            List<double>[] intereses = new List<double>[3];
            List<double>[] interesesOrden = new List<double>[3];

            List<Point3d>[] vuelta = new List<Point3d>[3];
            List<Point3d>[] vueltaAux = new List<Point3d>[3];


            Point3d comparKey;
            Point3d junto;
            List<Point3d> puntosCurvasOrden = new List<Point3d>();
            List<NetTopologySuite.Geometries.LineString> ContorsGeometrias = new List<NetTopologySuite.Geometries.LineString>();

            // MaxMinElevaciones throws when Triangulos is empty, because LINQ Max has no element
            // to return.
            Tuple<double, double> ElevacionesMaxMin = MaxMinElevaciones(Triangulos);
            List<double> Curvas = CrearListaDeElevacionesCurvas(ElevacionesMaxMin.Item1, ElevacionesMaxMin.Item2, Separacion);

            foreach (Triangulo triangulo in Triangulos)
            {
                Point3d ver1Point = new Point3d(triangulo.Vertice1.Item1, triangulo.Vertice1.Item2, triangulo.Vertice1.Item3);
                Point3d ver2Point = new Point3d(triangulo.Vertice2.Item1, triangulo.Vertice2.Item2, triangulo.Vertice2.Item3);
                Point3d ver3Point = new Point3d(triangulo.Vertice3.Item1, triangulo.Vertice3.Item2, triangulo.Vertice3.Item3);


                ver1 = new Point3d(ver1Point.X, ver1Point.Y, ver1Point.Z);
                ver2 = new Point3d(ver2Point.X, ver2Point.Y, ver2Point.Z);
                ver3 = new Point3d(ver3Point.X, ver3Point.Y, ver3Point.Z);

                vX[0] = ver2.X;
                vY[0] = ver2.Y;
                altitudes_intereses[0] = ver2.Z;

                vX[1] = ver1.X;
                vY[1] = ver1.Y;
                altitudes_intereses[1] = ver1.Z;

                vX[2] = ver3.X;
                vY[2] = ver3.Y;
                altitudes_intereses[2] = ver3.Z;

                // Edges are 0: ver2 to ver1, 1: ver1 to ver3, 2: ver3 to ver2; vX, vY and
                // altitudes_intereses at index j always hold the start vertex ver_A[j], which the
                // interpolation below starts from.
                ver_A[0] = ver2;
                ver_B[0] = ver1;

                ver_A[1] = ver1;
                ver_B[1] = ver3;

                ver_A[2] = ver3;
                ver_B[2] = ver2;

                j = 0;
                for (j = 0; j < 3; j++)
                {
                    // 1 when the edge rises from A to B, -1 when it falls, 0 when it is flat.
                    if (ver_A[j].Z - ver_B[j].Z < 0)
                    {
                        Sentido[j] = 1;
                    }
                    else if (ver_A[j].Z - ver_B[j].Z > 0)
                    {
                        Sentido[j] = -1;
                    }
                    else
                    {
                        Sentido[j] = 0;
                    }
                }

                // Each edge gets the levels between its two Z values, bounds included, passed as
                // (higher, lower). Flat edges get an empty list, so a level equal to a flat edge's
                // Z gives no crossing on it. A level equal to a vertex Z is found on both edges
                // that meet at that vertex.
                for (int jx = 0; jx < 3; jx++)
                {
                    vuelta1 = new List<double>();
                    if (Sentido[jx] > 0)
                        vuelta1 = ListaAcotadaCurvas(Curvas, ver_B[jx].Z, ver_A[jx].Z);
                    else if (Sentido[jx] < 0)
                        vuelta1 = ListaAcotadaCurvas(Curvas, ver_A[jx].Z, ver_B[jx].Z);


                    intereses[jx] = vuelta1.ToList();

                }

                for (j = 0; j < 3; j++)
                {
                    vuelta[j] = new List<Point3d>();
                    foreach (double i in intereses[j])
                    {
                        // dist_AB is the horizontal (XY) length of the edge; for an edge with both
                        // ends at the same XY it is 0 and the unit direction becomes NaN.
                        dist_AB[j] = Math.Sqrt(Math.Pow(ver_B[j].X - ver_A[j].X, 2) + Math.Pow(ver_B[j].Y - ver_A[j].Y, 2));
                        udX[j] = (ver_B[j].X - ver_A[j].X) / dist_AB[j];
                        udY[j] = (ver_B[j].Y - ver_A[j].Y) / dist_AB[j];
                        verticeA[j] = ver_A[j];
                        verticeB[j] = ver_B[j];
                        // xx and yy equal B minus A in X and Y, the full horizontal run of the
                        // edge.
                        xx[j] = udX[j] * dist_AB[j];
                        yy[j] = udY[j] * dist_AB[j];

                        // Rising edge: nuevaDis is the horizontal distance from A to the level.
                        // Example: A=(0,0,100), B=(10,0,110), level 105 gives
                        // (105-100)*10/(110-100)=5.
                        if (Sentido[j] > 0)
                        {
                            nuevaDis = (i - ver_A[j].Z) * dist_AB[j] / (ver_B[j].Z - ver_A[j].Z);
                            dist_Ver_Punto = Math.Sqrt(Math.Pow(nuevaDis, 2) + Math.Pow((i - ver_A[j].Z), 2));
                        }
                        else if (Sentido[j] < 0)
                        {
                            // Falling edge: the numerator i-A.Z is negative or zero here, so
                            // nuevaDis comes out negative and Math.Abs below restores the
                            // distance. Example: A.Z=110, B.Z=100, dist 10, level 105 gives -5,
                            // used as 5.
                            nuevaDis = (i - ver_A[j].Z) * dist_AB[j] / (ver_A[j].Z - ver_B[j].Z);
                            dist_Ver_Punto = Math.Sqrt(Math.Pow(nuevaDis, 2) + Math.Pow((i - ver_A[j].Z), 2));
                        }

                        // x_Punto is the fraction t of the edge from A; the crossing is A +
                        // t*(B-A) in XY with Z set to the level. In the examples t=5/10=0.5, so
                        // the point is (5,0,105).
                        x_Punto = Math.Abs(nuevaDis) / dist_AB[j];
                        y_Punto = vX[j] + xx[j] * x_Punto;
                        yG[j] = vY[j] + yy[j] * x_Punto;

                        PF = new Point3d(y_Punto, yG[j], i);
                        DBPoint acada = new DBPoint(PF);
                        puntosCurvas.Add(PF);
                        vuelta[j].Add(PF);
                    }
                }

                j = 0;

                // Pairs each crossing on edge 0 with the first crossing of the same level on edge
                // 1 and on edge 2, then edge 1 with edge 2. Exact Z comparison works because every
                // crossing's Z is copied from the same level value.
                foreach (Point3d punto in vuelta[j])
                {
                    if (vuelta[j + 1].Exists(x => x.Z == punto.Z))
                    {
                        Point3d Ver1 = punto;
                        Point3d Ver2 = vuelta[j + 1].Find(x => x.Z == punto.Z);

                        // Skips endpoints whose X and Y are both 0 or NaN. NaN comes from a
                        // zero-length edge, where dist_AB is 0. X and Y are rounded to 3 decimals
                        // so a crossing computed from both triangles of an edge gives the same
                        // point and the segments join; Z is the contour's own elevation.
                        if (((Ver1.X != 0 && !double.IsNaN(Ver1.X)) || (Ver1.Y != 0 && !double.IsNaN(Ver1.Y))) && ((Ver2.X != 0 && !double.IsNaN(Ver2.X)) || (Ver2.Y != 0 && !double.IsNaN(Ver2.Y))))
                            AgregarSegmento(ContorsGeometrias, Ver1, Ver2);
                    }


                    if (vuelta[j + 2].Exists(x => x.Z == punto.Z))
                    {
                        Point3d Ver1 = punto;
                        Point3d Ver2 = vuelta[j + 2].Find(x => x.Z == punto.Z);

                        if (((Ver1.X != 0 && !double.IsNaN(Ver1.X)) || (Ver1.Y != 0 && !double.IsNaN(Ver1.Y))) && ((Ver2.X != 0 && !double.IsNaN(Ver2.X)) || (Ver2.Y != 0 && !double.IsNaN(Ver2.Y))))
                            AgregarSegmento(ContorsGeometrias, Ver1, Ver2);
                    }
                }

                foreach (Point3d punto in vuelta[j + 1])
                {
                    if (vuelta[j + 2].Exists(x => x.Z == punto.Z))
                    {
                        Point3d Ver1 = punto;
                        Point3d Ver2 = vuelta[j + 2].Find(x => x.Z == punto.Z);

                        if (((Ver1.X != 0 && !double.IsNaN(Ver1.X)) || (Ver1.Y != 0 && !double.IsNaN(Ver1.Y))) && ((Ver2.X != 0 && !double.IsNaN(Ver2.X)) || (Ver2.Y != 0 && !double.IsNaN(Ver2.Y))))
                            AgregarSegmento(ContorsGeometrias, Ver1, Ver2);
                    }
                }

            }

            return ContorsGeometrias;
        }

        /// <summary>
        /// Adds the segment Ver1-Ver2 unless it has no length or is already listed: a level at a vertex puts the vertex
        /// on both edges that meet there, and a segment along an edge at the level comes from both triangles.
        /// </summary>
        private static void AgregarSegmento(List<NetTopologySuite.Geometries.LineString> Lineas, Point3d Ver1, Point3d Ver2)
        {
            // Rounding X and Y to 3 decimals makes a crossing shared by two triangles compare
            // equal however each triangle computed it.
            Ver1 = new Point3d(Math.Round(Ver1.X, 3), Math.Round(Ver1.Y, 3), Ver1.Z);
            Ver2 = new Point3d(Math.Round(Ver2.X, 3), Math.Round(Ver2.Y, 3), Ver2.Z);
            Func<NetTopologySuite.Geometries.Coordinate, Point3d, bool> Igual = (c, p) => new Point3d(c.X, c.Y, c.Z).IsEqualTo(p);
            // IsEqualTo compares within AutoCAD's global tolerance. The duplicate check scans
            // every segment listed so far, in both directions, so a reversed copy of a segment is
            // also rejected.
            if (Ver1.IsEqualTo(Ver2) || Lineas.Exists(l => (Igual(l.Coordinates[0], Ver1) && Igual(l.Coordinates[1], Ver2)) || (Igual(l.Coordinates[0], Ver2) && Igual(l.Coordinates[1], Ver1))))
                return;
            Lineas.Add(new NetTopologySuite.Geometries.LineString(new[] { new NetTopologySuite.Geometries.CoordinateZ(Ver1.X, Ver1.Y, Ver1.Z), new NetTopologySuite.Geometries.CoordinateZ(Ver2.X, Ver2.Y, Ver2.Z) }));
        }

        /// <summary>
        /// Contour elevations start one step above the whole number at or below the minimum, not at multiples of
        /// Separacion. Example: Min=102.7, Max=130, Separacion=5 gives 107, 112, 117, 122, 127.
        /// Separacion must be positive, or the loop never ends.
        /// </summary>
        internal List<double> CrearListaDeElevacionesCurvas(double Max, double Min, double Separacion)
        {
            List<double> ListaDeCurvas = new List<double>();

            // Example of the range check: Min=102.7, Separacion=0.5 starts at 102.5, which is
            // below Min and skipped, so the first level is 103. When Max is below the starting
            // value the list is empty.
            double n = Math.Floor(Min) + Separacion;

            while (n <= Max)
            {
                if (n >= Min && n <= Max)
                {
                    ListaDeCurvas.Add(n);
                }
                n += Separacion;
            }

            return ListaDeCurvas;
        }

        /// <summary>
        /// Returns (Max, Min) in that order over all three vertex elevations of every triangle; an
        /// empty list throws from Max.
        /// </summary>
        internal Tuple<double, double> MaxMinElevaciones(List<Triangulo> Triangulos)
        {
            List<double> Elevacion = new List<double>();

            foreach (Triangulo item in Triangulos)
            {
                Elevacion.AddRange(new double[] { item.Vertice1.Item3, item.Vertice2.Item3, item.Vertice3.Item3 });
            }

            double Max = Elevacion.Max();
            double Min = Elevacion.Min();

            return new Tuple<double, double>(Max, Min);
        }

        /// <summary>
        /// Parameters are (list, Max, Min), not (list, Min, Max); the range is inclusive and the
        /// levels keep the order of ListaDeCurvas.
        /// </summary>
        internal List<double> ListaAcotadaCurvas(List<double> ListaDeCurvas, double Max, double Min)
        {
            List<double> ListaAcotada = new List<double>();
            ListaAcotada.AddRange(ListaDeCurvas.Where((n, i) => n >= Min && n <= Max));

            return ListaAcotada;
        }

        /// <summary>
        /// Labels every contour that the segment PuntoA-PuntoB crosses. Each crossing point becomes
        /// a label whose text is the curve's elevation. Labels on crossed curves are replaced, and
        /// curves the segment misses keep theirs. The styles and database are saved at the end.
        /// </summary>
        public void CrearIntersecciones(Point3d PuntoA, Point3d PuntoB, CurvasNivel CurvasNivel, FuncionesSuperficie FS)
        {
            List<(NetTopologySuite.Geometries.LineString, Curva)> ls_Curvas = new List<(NetTopologySuite.Geometries.LineString, Curva)>();

            ServicioDatosT SD = FS.ObtenerSD();
            FormularioCurvas FC = CurvasNivel.FormularioCurvas;
            List<Texto> Etiquetas = new List<Texto>();
            DibujosCurvas DC = new DibujosCurvas(SD, FC);

            // Thin curves are gathered first, then thick; curves without Vertices are left out and
            // are never labelled.
            foreach (Curva geometries in CurvasNivel.FormularioCurvas.CurvasDelgadas)
            {
                if(geometries.Vertices != null)
                    ls_Curvas.Add((new NetTopologySuite.Geometries.LineString(geometries.Vertices.Select(x => new NetTopologySuite.Geometries.CoordinateZ(x.Item1, x.Item2, x.Item3)).ToArray()), geometries));
            }

            foreach (Curva geometries in CurvasNivel.FormularioCurvas.CurvasGruesas)
            {
                if (geometries.Vertices != null)
                    ls_Curvas.Add((new NetTopologySuite.Geometries.LineString(geometries.Vertices.Select(x => new NetTopologySuite.Geometries.CoordinateZ(x.Item1, x.Item2, x.Item3)).ToArray()), geometries));
            }
            NetTopologySuite.Geometries.Coordinate[] coordsLinea =
                { new NetTopologySuite.Geometries.CoordinateZ(PuntoA.X,PuntoA.Y, PuntoA.Z),
                                                    new NetTopologySuite.Geometries.CoordinateZ(PuntoB.X,PuntoB.Y,PuntoB.Z)};

            NetTopologySuite.Geometries.LineString linea = new NetTopologySuite.Geometries.LineString(coordsLinea);

            foreach ((NetTopologySuite.Geometries.LineString, Curva) curvas in ls_Curvas)
            {
                // NetTopologySuite intersects in XY, so the Z of PuntoA and PuntoB does not decide
                // whether a curve is crossed.
                var puntos = curvas.Item1.Intersection(linea).Coordinates;
                if (puntos.Length != 0)
                {
                    // The curve first receives the labels made by CrearEtiquetas, at the elevation
                    // of its first vertex. It is then passed to DC.CrearEtiquetasCurvas, whose
                    // returned list replaces them.
                    curvas.Item2.Etiquetas = CrearEtiquetas(puntos, Conversion.CurvaToPolyline(curvas.Item2), curvas.Item2.Vertices.First().Item3, curvas.Item2.Id);
                    curvas.Item2.Etiquetas = DC.CrearEtiquetasCurvas(curvas.Item2, FC.NombreCapa);
                }
            }
             
            // Styles from the form are saved before GuardarDB writes the label changes made above.
            Guardado guardado = new Guardado(SD);
            guardado.ActualizarEstilos(FC.Estilos);

            SD.GuardarDB();
        }

        /// <summary>
        /// Makes one label per coordinate. Each label is anchored at its bottom centre, rotated to
        /// the polyline's direction at that point and given the elevation as text through
        /// double.ToString. IdPadre is the Id of the curve the labels belong to.
        /// </summary>
        public List<Texto> CrearEtiquetas(NetTopologySuite.Geometries.Coordinate[] Coordenadas, Polyline Polyline, double Elevacion, LiteDB.ObjectId IdPadre)
        {
            List<Texto> Etiquetas = new List<Texto>();

            foreach (NetTopologySuite.Geometries.Coordinate c1 in Coordenadas)
            {
                // The first derivative at the point's parameter is the tangent there, and its
                // angle in the polyline's plane becomes the text rotation, so labels follow the
                // contour.
                Vector3d direc = Polyline.GetFirstDerivative(Polyline.GetParameterAtPoint(new Point3d(c1.X, c1.Y, c1.Z)));

                Etiquetas.Add(new Texto
                {
                    Id = LiteDB.ObjectId.NewObjectId(),
                    IdPadre = IdPadre,
                    Anclaje = (int)Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.BottomCenter,
                    Angulo = direc.AngleOnPlane(Polyline.GetPlane()),
                    Contenido = Elevacion.ToString(),
                    Posicion = Tuple.Create(c1.X, c1.Y, c1.Z),
                    FechaCreacion = DateTime.Now
                });
            }

            return Etiquetas;
        }

        /// <summary>
        /// With Order above 0, Chaikin smoothing of that order runs on lines of three or more
        /// points. Two-point lines come back unchanged, and shorter input or an empty render gives
        /// null, which CrearCurvas skips. With Order 0 or below the coordinates are used as they
        /// are.
        /// </summary>
        public NetTopologySuite.Geometries.LineString CrearCurvatura(NetTopologySuite.Geometries.Coordinate[] Coordenadas, int Order,double Z)
        {
            if (Order > 0)
            {
                if (Coordenadas.Length > 2)
                {
                    SBRL.Rendering.Chaikin.ChaikinCurve ChaikinCurve = new SBRL.Rendering.Chaikin.ChaikinCurve();
                    // X and Y are converted to float for the smoother, so only about seven
                    // significant digits of each survive.
                    ChaikinCurve.Add(Coordenadas.Select(x => new PointF((float)x.X, (float)x.Y)).ToList());
                    ChaikinCurve.Order = Convert.ToInt32(Order);
                    ChaikinCurve.Render();

                    if (ChaikinCurve != null && ChaikinCurve.RenderedPoints.Count > 0)
                    {
                        // The rendered points carry no elevation, so ListaCoordenadas is given the
                        // contour's Z for the new coordinates.
                        NetTopologySuite.Geometries.Coordinate[] CoordenadasCurvadas = ChaikinCurve.ListaCoordenadas(Z) ;

                        return new NetTopologySuite.Geometries.LineString(CoordenadasCurvadas);
                    }
                }
                else
                {
                    if (Coordenadas.Length == 2)
                    {
                        return new NetTopologySuite.Geometries.LineString(Coordenadas);
                    }
                }
                return null;
            }
            else
                return new NetTopologySuite.Geometries.LineString(Coordenadas);
        }

        /// <summary>
        /// Creates a new CurvasNivel from the parent's triangles with the form's spacings,
        /// smoothing and tolerance, stores it, links it to the parent triangulation and saves.
        /// </summary>
        public void CrearCurvasNivel(FormularioCurvas Formulario, FormularioTriangulacion FormularioPadre, LiteDB.ObjectId IdGranPadre)
        {
            // A new Id is made first because it becomes the form's IdPadre and later the Id of the
            // CurvasNivel record.
            LiteDB.ObjectId IdH = LiteDB.ObjectId.NewObjectId();
            Formulario.IdPadre = IdH;

            DibujosCurvas DC = new DibujosCurvas(SD, Formulario);
            // Every generated curve gets the form's own Id as its parent, not IdH.
            var curvas = CrearCurvas(FormularioPadre.Triangulos, Formulario.DistanciaGruesas, Formulario.DistanciaDelgadas, Formulario.Suavizado, Formulario.Tolerancia, Formulario.Id);

             Formulario.CurvasGruesas = curvas.Item1;

            Formulario.CurvasDelgadas = curvas.Item2;

            // The curve lists are stored on Formulario, the object DC was created with, before
            // DC.CrearFormulario is called.
            var nuevo = new CurvasNivel
            {
                Id = IdH,
                IdPadre = FormularioPadre.Id,
                Nombre = Formulario.Nombre,
                FormularioCurvas = DC.CrearFormulario(IdGranPadre),
                FechaCreacion = DateTime.Now
            };

            // After the record is created, the parent triangulation is pointed at it and updated,
            // then everything is saved in one GuardarDB.
            SD.RepositorioCurvasNivel.Crear(nuevo);

            FormularioPadre.CurvasDeNivel = nuevo;
            SD.RepositorioFormularioTriangulacion.Actualizar(FormularioPadre);
            SD.GuardarDB();
        }

        /// <summary>
        /// Regenerates both curve sets from the parent's current triangles with the stored
        /// settings. It then refreshes layers and styles and has DC draw the new curves, replacing
        /// the form's lists with what DC returns. Finally it updates the form and the CurvasNivel
        /// record.
        /// </summary>
        public void ActualizarCurvasNivel(CurvasNivel CurvasNivel, FormularioTriangulacion FormularioPadre, LiteDB.ObjectId IdGranPadre)
        {
            DibujosCurvas DC = new DibujosCurvas(SD, CurvasNivel.FormularioCurvas);

            FormularioCurvas FC = CurvasNivel.FormularioCurvas;

            var curvas = CrearCurvas(FormularioPadre.Triangulos, FC.DistanciaGruesas, FC.DistanciaDelgadas, FC.Suavizado, FC.Tolerancia, FC.Id);
            FC.CurvasGruesas = curvas.Item1;
            FC.CurvasDelgadas = curvas.Item2;

            DC.ActualizarCapasEstilos();

            // Thick curves go on Capas[0] and thin curves on Capas[1], so Capas needs at least two
            // entries.
            FC.CurvasGruesas = DC.CrearCurvasTopograficas(FC.CurvasGruesas, CurvasNivel.FormularioCurvas.Capas[0], IdGranPadre);
            FC.CurvasDelgadas = DC.CrearCurvasTopograficas(FC.CurvasDelgadas, CurvasNivel.FormularioCurvas.Capas[1], IdGranPadre);

            SD.RepositorioFormularioCurvas.Actualizar(FC);
            SD.RepositorioCurvasNivel.Actualizar(CurvasNivel);

            SD.GuardarDB();
        }

        /// <summary>
        /// Refreshes layers, styles and the existing curves through DC without recomputing any
        /// geometry, then stores the form and the record.
        /// </summary>
        public void ActualizarCurvasNivel(CurvasNivel CurvasNivel)
        {
            DibujosCurvas DC = new DibujosCurvas(SD, CurvasNivel.FormularioCurvas);

            FormularioCurvas FC = CurvasNivel.FormularioCurvas;

            DC.ActualizarCapasEstilos();

            FC.CurvasGruesas = DC.ActualizarCurvasTopograficas(FC.CurvasGruesas);
            FC.CurvasDelgadas = DC.ActualizarCurvasTopograficas(FC.CurvasDelgadas);

            SD.RepositorioFormularioCurvas.Actualizar(FC);
            SD.RepositorioCurvasNivel.Actualizar(CurvasNivel);

            SD.GuardarDB();
        }

        /// <summary>
        /// Removes both curve sets through DC and empties the form's lists, thick first, then thin,
        /// before saving.
        /// </summary>
        public void EliminarGeometrias(FormularioCurvas Formulario)
        {
            DibujosCurvas DC = new DibujosCurvas(SD, Formulario);

            DC.EliminarCurvasTopograficas(Formulario.CurvasGruesas);
            Formulario.CurvasGruesas = new List<Curva>();

            DC.EliminarCurvasTopograficas(Formulario.CurvasDelgadas);
            Formulario.CurvasDelgadas = new List<Curva>();

            SD.GuardarDB();
        }

        /// <summary>
        /// Deletes the contour set: the form through DC, then the CurvasNivel record, then the
        /// parent's link to it.
        /// </summary>
        public void EliminarCurvasNivel(CurvasNivel CurvasNivel)
        {
            FormularioCurvas FC = CurvasNivel.FormularioCurvas;
            DibujosCurvas DC = new DibujosCurvas(SD, FC);

            // The parent triangulation is read before anything is deleted so that its
            // CurvasDeNivel link can be cleared afterwards.
            FormularioTriangulacion ft = SD.RepositorioFormularioTriangulacion.EncontrarPorId(CurvasNivel.IdPadre);

            DC.EliminarFormulario();
                SD.RepositorioCurvasNivel.Eliminar(CurvasNivel.Id);

                ft.CurvasDeNivel = null;
                SD.RepositorioFormularioTriangulacion.Actualizar(ft);

                SD.GuardarDB();
        }

        /// <summary>
        /// Looks up the stored curves for the selected entities' handles under IdGranPadre and
        /// removes those found; the database is saved even when none matched.
        /// </summary>
        public void EliminarElementos(ObjectId[] ids, LiteDB.ObjectId IdGranPadre)
        {
            DibujosCurvas DC;
            List<Curva> curvas = new List<Curva>();

            DC = new DibujosCurvas(SD);

            curvas = SD.RepositorioCurva.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            
            if(curvas.Count > 0)
            {
                DC.EliminarCurvasTopograficas(curvas);
            }

            SD.GuardarDB();
        }

        /// <summary>
        /// Returns the merged lines, or null when NetTopologySuite throws a TopologyException or
        /// ArgumentException; the stack trace is written to the command line and the caller reports
        /// the failure.
        /// </summary>
        private List<NetTopologySuite.Geometries.LineString> MezclarLineas(List<NetTopologySuite.Geometries.LineString> lines,double Tolerance)
        {
            try
            {
                // The value named Tolerance is passed as the scale of a fixed PrecisionModel, so a
                // larger value means a finer grid rather than a looser match.
                var geometryFactory = new NetTopologySuite.Geometries.GeometryFactory(new NetTopologySuite.Geometries.PrecisionModel(Tolerance));
                var geometry = geometryFactory.BuildGeometry(lines);

                // The union dissolves overlapping segments and nodes the lines where they touch,
                // which gives the merger clean shared endpoints.
                var geo = geometry.Union();

                // LineMerger chains segments through points where exactly two lines meet, so each
                // contour comes out as one line until a branch or an end is reached.
                var merger2 = new NetTopologySuite.Operation.Linemerge.LineMerger();

                merger2.Add(geo);
                return merger2.GetMergedLineStrings().Cast<NetTopologySuite.Geometries.LineString>().ToList();
            }
            catch (NetTopologySuite.Geometries.TopologyException e)
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("Error: " + e.StackTrace);
                return null;
            }
            catch (ArgumentException e)
            {
                Dreambuild.AutoCAD.Interaction.WriteLine("Error: " + e.StackTrace);
                return null;
            }
        }
    }
}
