/*
 * Builds in-memory pipe records and finds layout values from a vertex list, using static helpers
 * that neither draw nor store anything. CrearBase turns two end nodes and a vertex list into an
 * ElementoT. The pipe's polyline, texts and two dimensions all point to the pipe's new id as
 * parent and to the system as grandparent. Center and CenterAngle pick a middle segment for
 * placing and turning a label, and LongitudReal measures a stored pipe again.
 */
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using NetTopologySuite.Geometries;
using NetTopologySuite.Utilities;
using System;
using System.Collections.Generic;
using static Dreambuild.AutoCAD.Algorithms;
using static Dreambuild.AutoCAD.Interaction;
using static Dreambuild.AutoCAD.NoDraw;
using _DBMap = Autodesk.AutoCAD.DatabaseServices.DBObject;
using _Line = Autodesk.AutoCAD.DatabaseServices.Line;
using _Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace ZennoZa.Elementos
{
    public class EElementoT : EElemento
	{
		public static ElementoT CrearBase(ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
		{
			// The id is made first so every child object can name the pipe as IdPadre before the
			// pipe exists.
			var idRef = ObjectId.NewObjectId();
			var Nombre = GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);
			if (Final != null && Inicial != null)
			{
				Point3d pi = new Point3d(Inicial.Circulo.Centro.Item1, Inicial.Circulo.Centro.Item2, Inicial.Circulo.Centro.Item3);
				Point3d pf = new Point3d(Final.Circulo.Centro.Item1, Final.Circulo.Centro.Item2, Final.Circulo.Centro.Item3);

				var Coordenadas = CrarCoordinateZ(Puntos);
				var Linea = new LineString(Coordenadas);
				// NetTopologySuite measures length in the XY plane, so vertex elevations add
				// nothing. When the schematic option is on, the fixed value replaces it in both
				// Longitud and the label. For example, 10.5 is shown as "[L: 10.50]".
				double Longitud = Linea.Length;
				if (Sistema.Opciones.UsarLongitudEsquematica) Longitud = Sistema.Opciones.LongitudEsquematica;

				var Polilinea = new Polilinea
				{
					Id = ObjectId.NewObjectId(),
					FechaCreacion = DateTime.Now,
					IdGranPadre = Sistema.Id,
					IdPadre = idRef,
					Proyectar = false,
					Vertices = Point3dToTuple(Puntos),
					Geometria = Linea.ToText()
				};

				// Both dimensions run between the two node centres with the same gap. They differ
				// only in style and text: the upper one holds the flow text, which starts as "[]",
				// and the lower one holds the id and length.
				var textoCaudal = new Texto
				{
					Contenido = "[]",
					Id = ObjectId.NewObjectId(),
					FechaCreacion = DateTime.Now,
					IdGranPadre = Sistema.Id,
					IdPadre = idRef
				};
				var texto = new Texto
				{
					Contenido = $"[ID: {Nombre}] [L: {Longitud:N2}]",
					Id = ObjectId.NewObjectId(),
					FechaCreacion = DateTime.Now,
					IdGranPadre = Sistema.Id,
					IdPadre = idRef
				};

				var etiquetaSuperior = new MileLio.AutoCAD.Dimension
				{
					Id = ObjectId.NewObjectId(),
					IdPadre = idRef,
					IdGranPadre = Sistema.Id,
					PuntoInicial = Inicial.Circulo.Centro,
					PuntoFinal = Final.Circulo.Centro,
					DimLinePoint = Inicial.Circulo.Centro,
					Dimgap = Sistema.EscalaSentidoDeFlujo,
					FechaCreacion = DateTime.Now,
					EstiloDimension = Sistema.EstiloDimension_Superior,
					Texto = textoCaudal
				};

				var etiquetaInferior = new MileLio.AutoCAD.Dimension
				{
					Id = ObjectId.NewObjectId(),
					IdPadre = idRef,
					IdGranPadre = Sistema.Id,
					PuntoInicial = Inicial.Circulo.Centro,
					PuntoFinal = Final.Circulo.Centro,
					DimLinePoint = Inicial.Circulo.Centro,
					Dimgap = Sistema.EscalaSentidoDeFlujo,
					FechaCreacion = DateTime.Now,
					EstiloDimension = Sistema.EstiloDimension_Inferior,
					Texto = texto
				};

				// The pipe keeps only the ids of its end nodes and has no block.
				var Tubo = new ElementoT
				{
					Inicial = Inicial.Id,
					Final = Final.Id,
					FechaCreacion = DateTime.Now,
					IdPadre = Sistema.Id,
					Bloque = null,
					Id = idRef,
					Polilinea = Polilinea,
					EtiquetaSuperior = etiquetaSuperior,
					EtiquetaInferior = etiquetaInferior,
					Nombre = Nombre,
					Longitud = Longitud,
					Diametro = Sistema.Opciones.DiametroEstatico
				};
				return Tubo;
			}
			else
			{
				// If either end is null, nothing is built and null is returned, so callers must
				// check the result.
				WriteLine("Error en la comparacion de puntos");
				return null;
			}
		}
		/// <summary>
		/// Nombre fills both Nombre and NombreBloque, and the parent links come from the caller.
		/// </summary>
		public static Bloque CrearBloque(string DWG, string Nombre, Point3d Punto, double Angulo, double Escala, ObjectId IDPadre, ObjectId IDGranPadre)
		{
			var Bloque = new Bloque
			{
				Escala = Escala,
				FechaCreacion = DateTime.Now,
				Id = ObjectId.NewObjectId(),
				IdGranPadre = IDGranPadre,
				IdPadre = IDPadre,
				Nombre = Nombre,
				OrigenDWG = DWG,
				NombreBloque = Nombre,
				Proyectar = false,
				Rotacion = Angulo,
				PuntoBase = Point3d_Tuple(Punto)
			};
			return Bloque;
		}
		/// <summary>
		/// With two or three points, the midpoint of the first segment is used. Otherwise the
		/// segment ending at index Count/2 is used: 4 or 5 points both give points 2 and 1. At
		/// least two points are needed.
		/// </summary>
		public static Point3d Center(List<Point3d> Puntos)
		{
			if(Puntos.Count == 2 || Puntos.Count == 3)
			{
				_Line Linea = Line(Puntos[0], Puntos[1]);
				return Linea.GetCenter();
			}
			else
			{
				int CentroIdx = Convert.ToInt32((Puntos.Count / 2));
				Point3d PtoA = Puntos[CentroIdx];
				Point3d PtoB = Puntos[CentroIdx - 1];
				_Line Linea = Line(PtoA, PtoB);
				return Linea.GetCenter();
			}
		}
		/// <summary>
		/// Uses the same segments as Center, but the points are taken in list order, so the angle
		/// follows the vertex direction. An empty list gives 0.
		/// </summary>
		public static double CenterAngle(List<Point3d> Puntos)
		{
			if (Puntos.Count > 0)
			{
				if (Puntos.Count == 2 || Puntos.Count == 3)
				{
					_Line Linea = Line(Puntos[0], Puntos[1]);
					return Linea.Angle;
				}
				else
				{
					int CentroIdx = Convert.ToInt32((Puntos.Count / 2));
					Point3d PtoA = Puntos[CentroIdx - 1];
					Point3d PtoB = Puntos[CentroIdx];
					_Line Linea = Line(PtoA, PtoB);
					return Linea.Angle;
				}
			}
			else return 0;
		}
		/// <summary>
		/// Always the measured XY length, ignoring the schematic option, so it can differ from
		/// E.Longitud.
		/// </summary>
		public static double LongitudReal(ElementoT E)
		{
			List<Point3d> Puntos = getPuntos(E);
			var Coordenadas = CrarCoordinateZ(Puntos);
			var Linea = new LineString(Coordenadas);
			return Linea.Length;
		}
	}
}
