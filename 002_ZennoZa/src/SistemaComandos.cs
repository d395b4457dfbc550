/*
 * Static command layer for a network drawing. LimpiarTrazos turns selected lines into a point
 * list, and the ActualizarColor methods hand color changes to a fresh DibujosSP inside the
 * caller's transaction. Each Insertar method runs its element type's create, draw and save steps
 * in that order, adds the result to the matching Sistema list and then updates the system.
 * Calculation writes an INP file to a fixed folder and runs the solver through ESistema. The
 * returned code is split into warnings (0 to 7) and errors (above 7), and negative pressures are
 * checked only for codes 0 and 6.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Gile.AutoCAD.Geometry;
using GALDANEXCommon;
using RalmeRio;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using ZennoZa.Dibujos;
using ZennoZa.Elementos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZennoZa
{
    public class SistemaComandos
    {
        /// <summary>
        /// Returns the perimeter points of the lines, followed by the far ends of lines reached
        /// from them, with duplicates removed.
        /// </summary>
        public static List<Point3d> LimpiarTrazos(List<Line> TrazosSeleccionados, double Tolerancia)
        {
            List<Line> trazos = new List<Line>();
            #region Limpiar y filtrar linea por longitud
            foreach (Line Lineas in TrazosSeleccionados)
            {
                if (Lineas.Length >= Tolerancia)
                {
                    // Lines shorter than Tolerancia are dropped, and the kept ones are copied, so
                    // the snapping below never alters the caller's Line objects.
                    trazos.Add(new Line(Lineas.StartPoint, Lineas.EndPoint));
                }
            }

            /*Actualizar puntos mas cercanos que la tolerancia*/
            if (Tolerancia > 0)
            {
                // Every ordered pair of distinct lines is compared, and endpoints of LineaComparar
                // that lie within Tolerancia of an endpoint of Linea are moved onto that point.
                // Earlier lines in the list act as anchors. Example with Tolerancia 0.5: A
                // (0,0)-(10,0) and B (10.2,0)-(10,5) give a distance of 0.2 from A's end to B's
                // start, so B's start becomes (10,0).
                foreach (Line Linea in trazos)
                {
                    foreach (Line LineaComparar in trazos)
                    {

                        if (Linea != LineaComparar)
                        {
                            double DistanciaSP = Linea.StartPoint.DistanceTo(LineaComparar.StartPoint);
                            // A zero distance is skipped because the points already coincide and
                            // nothing needs moving.
                            if (DistanciaSP != 0 && DistanciaSP <= Tolerancia)
                            {
                                LineaComparar.StartPoint = new Point3d(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z);
                            }

                            double DistanciaSP_EP = Linea.StartPoint.DistanceTo(LineaComparar.EndPoint);
                            if (DistanciaSP_EP != 0 && DistanciaSP_EP <= Tolerancia)
                            {
                                LineaComparar.EndPoint = new Point3d(Linea.StartPoint.X, Linea.StartPoint.Y, Linea.StartPoint.Z);
                            }

                            double DistanciaEP = Linea.EndPoint.DistanceTo(LineaComparar.StartPoint);
                            if (DistanciaEP != 0 && DistanciaEP <= Tolerancia)
                            {
                                LineaComparar.StartPoint = new Point3d(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z);
                            }

                            double DistanciaEP_EP = Linea.EndPoint.DistanceTo(LineaComparar.EndPoint);
                            if (DistanciaEP_EP != 0 && DistanciaEP_EP <= Tolerancia)
                            {
                                LineaComparar.EndPoint = new Point3d(Linea.EndPoint.X, Linea.EndPoint.Y, Linea.EndPoint.Z);
                            }
                        }
                    }
                }
            }
            #endregion

            //Z del plano
            var polylineSegCollection = new PolylineSegmentCollection();
            // Convert2d on a plane through the origin with normal Z keeps X and Y and drops Z, so
            // the joined shape is worked out in plan view.
            Plane plano = new Plane(Point3d.Origin, Vector3d.ZAxis);

            //Convertir Polilineas a elementos 2D
            foreach (Line Linea in trazos)
            {
                //Piramhe de coversiones por que los metodos de la DLL no funcionan bien
                polylineSegCollection.Add(new PolylineSegment(Linea.StartPoint.Convert2d(plano), Linea.EndPoint.Convert2d(plano), 0, 0));
            }
            //Union
            var Polilineas = polylineSegCollection.Join().ConvertAll(P => P.ToPolyline());

            //Obtener Perimetro Cerrado
            int Max = Polilineas.Max(P => P.NumberOfVertices);
            // The polyline with the most vertices is taken as the perimeter, and Find returns the
            // first one on a tie. If no line is at least Tolerancia long, Max throws
            // InvalidOperationException on the empty list.
            Polyline Perimetro = Polilineas.Find(P => P.NumberOfVertices == Max);

            #region Orden por extremos
            //Polyline a lista de puntos
            List<Point3d> PuntosPerimetro = new List<Point3d>();
            for (int i = 0; i < Perimetro.NumberOfVertices; i++)
            {
                PuntosPerimetro.Add(Perimetro.GetPoint3dAt(i));
            }
            // Desordenados is the same list object as PuntosPerimetro, not a copy, so points
            // appended below extend the perimeter list itself.
            List<Point3d> Desordenados = PuntosPerimetro;
            //Añadir ordenados
            List<Line> Ordenados = new List<Line>();
            for (int i = 0; i < Desordenados.Count - 1; i++)
            {
                foreach (Line Linea in trazos)
                {
                    // X and Y are compared exactly, without Z, because the perimeter vertices came
                    // from the 2D projection while the lines still carry Z.
                    if ((Desordenados[i].X == Linea.StartPoint.X && Desordenados[i].Y == Linea.StartPoint.Y && Desordenados[i + 1].X == Linea.EndPoint.X && Desordenados[i + 1].Y == Linea.EndPoint.Y) || (Desordenados[i + 1].X == Linea.EndPoint.X && Desordenados[i + 1].Y == Linea.EndPoint.Y && Desordenados[i + 1].X == Linea.StartPoint.X && Desordenados[i + 1].Y == Linea.StartPoint.Y))
                    {
                        // Ordenados only records lines already used, so the next loop does not add
                        // them again. The method returns points only.
                        Ordenados.Add(Linea);
                    }
                }
            }
            //Añadir no ordenados
            for (int i = 0; i < Desordenados.Count; i++)
            {
                // Desordenados.Count is read again on each pass, so points appended inside the
                // loop are visited too. The walk keeps going outward through lines that touch
                // earlier points until no unused line touches any listed point.
                foreach (Line Linea in trazos)
                {
                    if (!Ordenados.Contains(Linea))
                    {
                        if (Desordenados[i] == Linea.StartPoint)
                        {
                            Ordenados.Add(Linea);
                            Desordenados.Add(Linea.EndPoint);
                        }
                        else if (Desordenados[i] == Linea.EndPoint)
                        {
                            Ordenados.Add(Linea);
                            Desordenados.Add(Linea.StartPoint);
                        }
                    }
                }
            }
            #endregion
            // Distinct drops repeated points and keeps them in order of first occurrence.
            return Desordenados.Distinct().ToList();
        }

        public static void ActualizarColorCirculos(Circulo Circulo, Autodesk.AutoCAD.Colors.Color Color, bool Visible, Transaction Transaction)
        {
            DibujosSP SD = new DibujosSP();
            SD.ActualizarColorCirculos(Circulo, Color, Visible, Transaction);
        }

        public static void ActualizarColorLinea(Linea Linea, Autodesk.AutoCAD.Colors.Color Color, bool Visible, Transaction Transaction)
        {
            DibujosSP SD = new DibujosSP();
            SD.ActualizarColorLineas(Linea, Color, Visible, Transaction);
        }

        public static void ActualizarColorTexto(MileLio.AutoCAD.Texto Texto, string Contenido, Autodesk.AutoCAD.Colors.Color Color, bool Visible, Transaction Transaction)
        {
            DibujosSP SD = new DibujosSP();
            SD.ActualizarColorTexto(Texto, Contenido, Color, Visible, Transaction);
        }

        public static void ActualizarColorDimension(MileLio.AutoCAD.Dimension Dimension, Autodesk.AutoCAD.Colors.Color Color, bool Visible, Transaction Transaction)
        {
            DibujosSP SD = new DibujosSP();
            // A fixed text is passed as the content instead of anything supplied by the caller.
            SD.ActualizarColorDimension(Dimension, "Ya me actualice", Color, Visible, Transaction);
        }

        public static void ActualizarColorPolilinea(Polilinea Polilinea, Autodesk.AutoCAD.Colors.Color Color, bool Visible, Transaction Transaction)
        {
            DibujosSP SD = new DibujosSP();
            SD.ActualizarColorPolilinea(Polilinea, Color, Visible, Transaction);
        }

        public static void PintarTrazo(Point3d P1, Point3d P2)
        {
            GALDANEXCommon.Dibujar.DibujarLinea(P1, P2, "GALDANEXTrazos");
        }

        /// <summary>
        /// Creation, drawing and saving run in sequence, each taking the Sistema returned by the
        /// previous step. Reassigning the parameter does not change the caller's reference.
        /// </summary>
        public static void ReconocerSistema(ObjectId[] Lineas, Sistema Sistema, ServicioDatosSP SD)
        {
            Sistema = ESistema.CrearSistema(Lineas, Sistema);
            Sistema = ESistema.DibujarSistema(SD, Sistema);
            Sistema = ESistema.GuardarSistema(SD, Sistema);
        }

        public static void ActualizarSistema(ServicioDatosSP SD, Sistema Sistema)
        {
            ESistema.ActualizarSistema(SD, Sistema);
        }

        public static void ActualizarResultados(Sistema Sistema)
        {

        }

        public static void InsertarEmbalse(ServicioDatosSP SD, Point3d P3d, Sistema Sistema)
        {
            Embalse Nodo = EEmbalse.CrearEmbalse(P3d, Sistema);
            // A null result from the create step ends the insertion, so nothing is drawn, saved or
            // added to the system.
            if (Nodo == null) return;
            Nodo = EEmbalse.DibujarEmbalse(SD, Nodo, Sistema);
            Nodo = EEmbalse.GuardarEmbalse(SD, Nodo);
            Sistema.Embalses.Add(Nodo);
            // The system record is updated after the new node is in its list, and the database is
            // saved last.
            ESistema.ActualizarSistema(SD, Sistema);
            SD.GuardarDB();
        }

        public static void InsertarDeposito(ServicioDatosSP SD, Point3d P3d, Sistema Sistema)
        {
            Deposito Nodo = EDeposito.CrearDeposito(P3d, Sistema);
            if (Nodo == null) return;
            Nodo = EDeposito.DibujarDeposito(SD, Nodo, Sistema);
            Nodo = EDeposito.GuardarDeposito(SD, Nodo);
            Sistema.Depositos.Add(Nodo);
            ESistema.ActualizarSistema(SD, Sistema);
            SD.GuardarDB();
        }

        public static void InsertarConexion(ServicioDatosSP SD, Point3d P3d, Sistema Sistema)
        {
            Conexion Nodo = EConexion.CrearConexion(P3d, Sistema);
            Nodo = EConexion.DibujarConexion(SD, Nodo, Sistema);
            Nodo = EConexion.GuardarConexion(SD, Nodo);
            Sistema.Conexiones.Add(Nodo);
            ESistema.ActualizarSistema(SD, Sistema);
            SD.GuardarDB();
        }

        public static void InsertarTuberia(ServicioDatosSP SD, ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
        {
            Tuberia Elemento = ETuberia.CrearTuberia(Inicial, Final, Puntos, Sistema);
            if (Elemento == null) return;
            ETuberia.DibujarTuberia(SD, Elemento, Sistema);
            ETuberia.GuardarTuberia(SD, Elemento);
            Sistema.Tuberias.Add(Elemento);
            // Connecting elements also add their name to IdsElementosT before the system is
            // updated.
            Sistema.IdsElementosT.Add(Elemento.Nombre);
            ESistema.ActualizarSistema(SD, Sistema);
        }

        public static void InsertarValvula(ServicioDatosSP SD, ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
        {
            Valvula Elemento = EValvula.CrearValvula(Inicial, Final, Puntos, Sistema);
            if (Elemento == null) return;
            EValvula.DibujarValvula(SD, Elemento, Sistema);
            EValvula.GuardarValvula(SD, Elemento);
            Sistema.Valvulas.Add(Elemento);
            Sistema.IdsElementosT.Add(Elemento.Nombre);
            ESistema.ActualizarSistema(SD, Sistema);
        }

        public static void InsertarBomba(ServicioDatosSP SD, ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
        {
            Bomba Elemento = EBomba.CrearBomba(Inicial, Final, Puntos, Sistema);
            if (Elemento == null) return;
            EBomba.DibujarBomba(SD, Elemento, Sistema);
            EBomba.GuardarBomba(SD, Elemento);
            Sistema.Bombas.Add(Elemento);
            Sistema.IdsElementosT.Add(Elemento.Nombre);
            ESistema.ActualizarSistema(SD, Sistema);
            SD.GuardarDB();
        }

        public static void ExportarSistema(ServicioDatosSP SD, Sistema Sistema)
        {
            string NombreArchivo = "C:/test/EjemploC.inp";
            // CreateDirectory does nothing when the folder already exists, so the export can run
            // repeatedly to the same fixed file.
            Directory.CreateDirectory(Path.GetDirectoryName(NombreArchivo));

            ESistema.GenerarINP(Sistema, NombreArchivo);
        }

        public static Sistema CalcularPeriodoExtendido(ServicioDatosSP SD, Sistema Sistema)
        {
            string NombreArchivoInp = @"C:/temp/EjemploC.inp";
            string NombreArchivoOut = @"C:/temp/EjemploC.out";
            string NombreArchivoRpt = @"C:/temp/EjemploC.rpt";

            Directory.CreateDirectory(@"C:/temp/");
            ESistema.GenerarINP(Sistema, NombreArchivoInp);
            int Error = ESistema.Calcular(SD, Sistema, NombreArchivoInp, NombreArchivoOut, NombreArchivoRpt);
            // Codes up to 7 count as warnings, where 0 means none, and the run continues. Higher
            // codes go to VerError only.
            if (Error <= 7)
            {
                VerAdvertencia(Error);
                // Unlike Carcular, this path calls Close and does not load results into Sistema
                // before the negative-pressure check.
                ESistema.Close();
                VerPresionesNegativas(Error, Sistema);
            }
            else
            { VerError(Error); }
            return Sistema;
        }

        public static Sistema Carcular(ServicioDatosSP SD, Sistema Sistema)
        {
            string NombreArchivoInp = @"C:/temp/EjemploC.inp";
            string NombreArchivoOut = @"C:/temp/EjemploC.out";
            string NombreArchivoRpt = @"C:/temp/EjemploC.rpt";

            if (!Directory.Exists(@"C:/temp/"))
            {
                Directory.CreateDirectory(@"C:/temp/");
            }

            ESistema.GenerarINP(Sistema, NombreArchivoInp);
            int Error = ESistema.Calcular(SD, Sistema, NombreArchivoInp, NombreArchivoOut, NombreArchivoRpt);
            if (Error <= 7)
            {
                VerAdvertencia(Error);
                // Results are loaded into Sistema before the negative-pressure check and the
                // record and drawing updates, which all take Sistema as input.
                ESistema.CargarResultadosSistema(Sistema);
                VerPresionesNegativas(Error, Sistema);
                ESistema.ActualizarSistema(SD, Sistema);
                ESistema.ActualizarDibujosDeSistema(SD, Sistema, false);
            }
            else
            {
                VerError(Error);
            }
            return Sistema;
        }

        public static bool Revisar(ServicioDatosSP SD, Sistema Sistema)
        {
            bool Continuar = true;
            // Every pump is checked without stopping early, so each offending pump gets its own
            // message. An empty Bombas list returns true.
            foreach (Bomba bb in Sistema.Bombas)
            {
                // A pump fails when it still has the default curve (matched by Id) and its
                // Potencia is exactly 0; having either a curve or a power value passes.
                if (bb.CurvaCaracteristica.Id == Sistema.CurvaPorDefecto.Id && bb.Potencia == 0)
                {
                    Continuar = false;
                    MSG.MsgError("La bomba [" + bb.Nombre + "] no tiene asignada ninguna curva caracteristica o no se asignó un valor válido en potencia.");
                }
            }
            return Continuar;
        }

        public static void VerAdvertencia(int Error)
        {
            // Error 6 is left to VerPresionesNegativas. Example: 3 shows a warning here, 6 shows
            // none here, and 0 is outside the range.
            if ((Error >= 1 && Error <= 7) && Error != 6) // advertencia distintas a la 6 (presiones negativas)
            {
                string msg = VariablesSP.MsgWarning(Error, true);
                MSG.MsgWarning("Advertencia [" + Error.ToString() + "]", msg);
            }

        }

        public static void VerError(int Error)
        {
            // Code 7 also meets this test, but the calculation methods send 7 to VerAdvertencia,
            // so only codes above 7 arrive here from them.
            if (Error >= 7) // solo errores
            {
                string msg = VariablesSP.MsgError(Error, true);
                MSG.MsgError("Error [" + Error.ToString() + "]", msg);
            }

        }

        public static void VerPresionesNegativas(int Error, Sistema Sistema)
        {
            if (Error == 6 || Error == 0) // presiones negativas o sin errores
            {
                string PresionesNegativas = ESistema.VerPresionesNegativas(Sistema);
                // An empty list of nodes means no node has negative pressure, so no message is
                // shown.
                if (PresionesNegativas.Equals(String.Empty)) return;
                MSG.MsgWarning("Advertencia [" + Error.ToString() + "]", "Los siguientes nodos cuentan con presiones negativas: \n" + PresionesNegativas);
            }
        }
    }
}
