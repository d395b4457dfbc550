/*
 * Builds and refreshes the drawing of a whole pressurized system, and turns loose line strokes
 * into an ordered point path. Drawing and updating pass each element collection of the system to a
 * per-type drawer built from the data service and the system, then store the returned collection
 * back on the system. LimpiarTrazos needs no instance. It drops short strokes, snaps nearby
 * endpoints together, joins the strokes into polylines, keeps the polyline with most vertices and
 * then appends the endpoints of strokes that branch off it.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Gile.AutoCAD.Geometry;
using RalmeRio;
using MileLio.SPE.ElementosFisicos;
using GALDANEXCommon;
using MileLio.AutoCAD;
using MileLio.Topografia.Geometrias;

namespace ZennoZa.Dibujos
{
    public class DibujosSistemasPresurizados
    {
        ServicioDatosSP SD;
        MileLio.SPE.ElementosFisicos.Sistema Sistema;
        string NombreCapa;
        Capa CapaDeConexion_Anotaciones;
        Capa CapaDeConexion_Simbolo;
        Capa CapaDeConexion_Embalse;
        Capa CapaDeConexion_Deposito;
        Capa CapaDeConexion_Numeracion;
        Capa CapaDeTuberia_Anotacion;
        Capa CapaDeTuberia_Bomba;
        Capa CapaDeTuberia_Linea;
        Capa CapaDeTuberia_Valvula;
        Capa CapaDeTuberia_SentidoDeFlujo;
        EstiloTexto FuenteDeConexion_Anotacion;
        EstiloTexto FuenteDeConexion_Numeracion;
        EstiloTexto FuenteDeTuberia_Anotacion;
        /// <summary>
        /// Keeps the data service and copies the system's layers and text styles into fields; the
        /// drawing helpers below receive that data service.
        /// </summary>
        public DibujosSistemasPresurizados(ServicioDatosSP SD, Sistema Sistema)
        {
            this.SD = SD;
            this.Sistema = Sistema;
            NombreCapa = Sistema.NombreCapa;
            CapaDeConexion_Anotaciones = Sistema.CapaDeConexion_Anotaciones;
            CapaDeTuberia_Anotacion = Sistema.CapaDeTuberia_Anotacion;
            CapaDeConexion_Numeracion = Sistema.CapaDeConexion_Numeracion;
            CapaDeTuberia_Bomba = Sistema.CapaDeTuberia_Bomba;
            CapaDeConexion_Simbolo = Sistema.CapaDeConexion_Simbolo;
            CapaDeConexion_Embalse = Sistema.CapaDeConexion_Embalse;
            CapaDeConexion_Deposito = Sistema.CapaDeConexion_Deposito;
            CapaDeTuberia_Linea = Sistema.CapaDeTuberia_Linea;
            CapaDeTuberia_Valvula = Sistema.CapaDeTuberia_Valvula;
            CapaDeTuberia_SentidoDeFlujo = Sistema.CapaDeTuberia_SentidoDeFlujo;
            FuenteDeConexion_Anotacion = Sistema.EstiloTextoDeConexion_Anotacion;
            FuenteDeConexion_Numeracion = Sistema.EstiloTextoDeConexion_Numeracion;
            FuenteDeTuberia_Anotacion = Sistema.EstiloTextoDeTuberia_Anotacion;
        }

        /// <summary>
        /// Connections are created before pipes. Both drawers receive the Sistema argument rather
        /// than the field, and the same object is returned with its two collections replaced.
        /// </summary>
        public Sistema DibujarSistema(Sistema Sistema)
        {
            Sistema.Conexiones = new DibujosConexiones(SD, Sistema).CrearConexiones(SD, Sistema.Conexiones);
            Sistema.Tuberias = new DibujosTuberias(SD, Sistema).CrearTuberias(Sistema.Tuberias);
            return Sistema;
        }
        /// <summary>
        /// Refreshes Conexiones, Tuberias, Bombas, Embalses, Depositos and Valvulas in that order,
        /// replacing each with what its drawer returns.
        /// </summary>
        public void ActualizarSistema(Sistema Sistema)
        {      
            Sistema.Conexiones = new DibujosConexiones(SD, Sistema).ActualizarConexiones(Sistema.Conexiones);
            Sistema.Tuberias = new DibujosTuberias(SD, Sistema).ActualizarTuberias(Sistema.Tuberias);
            Sistema.Bombas = new DibujosBombas(SD, Sistema).ActualizarDibujosBombas(Sistema.Bombas);
            Sistema.Embalses = new DibujosEmbalses(SD, Sistema).ActualizarDibujoEmbalses(Sistema.Embalses);
            Sistema.Depositos = new DibujosDepositos(SD, Sistema).ActualizarDibujoDepositos(Sistema.Depositos);
            Sistema.Valvulas = new DibujosValvulas(SD, Sistema).ActualizarDibujosValvulas(Sistema.Valvulas);
        }
        public static List<Point3d> LimpiarTrazos(List<Autodesk.AutoCAD.DatabaseServices.Line> TrazosSeleccionados, double Tolerancia)
        {
            // Copies are made as new Line objects, so the snapping below moves these copies and
            // not the caller's strokes.
            var lineasCorregidas = new List<Autodesk.AutoCAD.DatabaseServices.Line>();

            foreach (var linea in TrazosSeleccionados)
            {
                // Strokes shorter than Tolerancia are dropped. With Tolerancia zero or negative,
                // every stroke is kept and the snapping step is skipped.
                if (linea.Length >= Tolerancia)
                {
                    lineasCorregidas.Add(new Autodesk.AutoCAD.DatabaseServices.Line(linea.StartPoint, linea.EndPoint));
                }
            }
            if (Tolerancia > 0)
            {
                // Every ordered pair is visited, so a point on an earlier stroke becomes the
                // anchor that nearby endpoints of other strokes jump to. Example with Tolerancia
                // 0.5: A starts at (0,0) and B starts at (0.3,0). The pair (A,B) moves B's start
                // to (0,0), and the pair (B,A) then sees distance 0 and changes nothing.
                foreach (var linea in lineasCorregidas)
                {
                    foreach (var subLinea in lineasCorregidas)
                    {
                        if (linea != subLinea)
                        {
                            var DistanciaPINormal = linea.StartPoint.DistanceTo(subLinea.StartPoint);
                            // A distance of zero is skipped because the points already coincide,
                            // so only gaps up to Tolerancia are closed.
                            if (DistanciaPINormal != 0 && DistanciaPINormal <= Tolerancia)
                                subLinea.StartPoint = new Point3d(linea.StartPoint.X, linea.StartPoint.Y, linea.StartPoint.Z);

                            var DistanciaPINormalOReverso = linea.StartPoint.DistanceTo(subLinea.EndPoint);
                            if (DistanciaPINormalOReverso != 0 && DistanciaPINormalOReverso <= Tolerancia)
                                subLinea.EndPoint = new Point3d(linea.StartPoint.X, linea.StartPoint.Y, linea.StartPoint.Z);

                            var DistanciaPFNormal = linea.EndPoint.DistanceTo(subLinea.StartPoint);
                            if (DistanciaPFNormal != 0 && DistanciaPFNormal <= Tolerancia)
                                subLinea.StartPoint = new Point3d(linea.EndPoint.X, linea.EndPoint.Y, linea.EndPoint.Z);

                            var DistanciaPFNormalOReverso = linea.EndPoint.DistanceTo(subLinea.EndPoint);
                            if (DistanciaPFNormalOReverso != 0 && DistanciaPFNormalOReverso <= Tolerancia)
                                subLinea.EndPoint = new Point3d(linea.EndPoint.X, linea.EndPoint.Y, linea.EndPoint.Z);
                        }
                    }
                }
            }
            var PolylineSegmentCollection = new PolylineSegmentCollection();

            // Strokes are projected onto the XY plane, so their Z values play no part in joining.
            var Plano = new Plane(Point3d.Origin, Vector3d.ZAxis);

            foreach (Autodesk.AutoCAD.DatabaseServices.Line l in lineasCorregidas)
                PolylineSegmentCollection.Add(new PolylineSegment(l.StartPoint.Convert2d(Plano), l.EndPoint.Convert2d(Plano)));

            var polylines = PolylineSegmentCollection.Join().ConvertAll(P => P.ToPolyline());

            int Max = polylines.Max(P => P.NumberOfVertices);

            // The polyline with the most vertices becomes the main path, and on a tie Find returns
            // the first one in the list.
            Polyline Polilinea = polylines.Find(P => P.NumberOfVertices == Max);

            List<Point3d> R = new List<Point3d>();

            for(int i = 0; i < Polilinea.NumberOfVertices; i++)
            {
                R.Add(Polilinea.GetPoint3dAt(i));
            }
            // Vertices is the same list object as R, so points appended below extend the returned
            // result.
            List<Point3d> Vertices = R;

            var LineasIncluidas = new List<Autodesk.AutoCAD.DatabaseServices.Line>();

            // Marks the strokes that form a segment of the main path in either direction, using
            // exact X and Y equality, so they are not attached again as branches.
            for (int j = 0; j < Vertices.Count - 1; j++)
            {
                foreach (var Linea in lineasCorregidas)
                {
                    //Linea en sentido normal
                    if ((Vertices[j].X == Linea.StartPoint.X &&
                        Vertices[j].Y == Linea.StartPoint.Y &&
                        Vertices[j + 1].X == Linea.EndPoint.X &&
                        Vertices[j + 1].Y == Linea.EndPoint.Y)

                        ||

                     //Linea en sentido contrario
                     (Vertices[j].X == Linea.EndPoint.X &&
                     Vertices[j].Y == Linea.EndPoint.Y &&
                     Vertices[j + 1].X == Linea.StartPoint.X &&
                     Vertices[j + 1].Y == Linea.StartPoint.Y))
                        LineasIncluidas.Add(Linea);

                }
            }

            // The loop bound is re-read on each pass, so appended endpoints are visited too and
            // branches off branches are followed. Example: with path (0,0),(1,0), stroke
            // (1,0)-(1,1) appends (1,1), and stroke (1,1)-(2,1) is then attached when j reaches
            // (1,1).
            for (int j = 0; j < Vertices.Count; j++)
            {
                foreach (var Linea in lineasCorregidas)
                {
                    if (!LineasIncluidas.Contains(Linea))
                    {
                        // This compares X and Y only, like the test above, so a stroke whose Z
                        // differs from the polyline's vertices is still attached.
                        if (Vertices[j].X == Linea.StartPoint.X && Vertices[j].Y == Linea.StartPoint.Y)
                        {
                            LineasIncluidas.Add(Linea);
                            Vertices.Add(Linea.EndPoint);
                            continue;
                        }
                        else if (Vertices[j].X == Linea.EndPoint.X && Vertices[j].Y == Linea.EndPoint.Y)
                        {
                            LineasIncluidas.Add(Linea);
                            Vertices.Add(Linea.StartPoint);
                            continue;
                        }
                    }
                }
            }
            // Distinct drops repeated points, such as a branch endpoint equal to a path vertex.
            // Path vertices come first, then branch ends in the order they were found.
            Vertices = Vertices.Distinct().ToList();
            return Vertices;
        }
    }
}
