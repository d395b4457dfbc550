/*
 * Builds connection labels, each one an EtiquetaConexion that groups a circle, three lines and
 * four texts, and stores, updates or deletes them through the repositories of a ServicioDatosSP.
 * It also finds an ElementoC by handle. GenerarEtiquetaConexion measures the four strings with the
 * system's annotation text style and layer, and passes the widths to PropiedadesEtiqueta, which
 * supplies the circle radius, the text positions and the line endpoints. Every child points to the
 * label through IdPadre and to the Sistema through IdGranPadre. The save, update and delete
 * methods all handle the same nine records in the same order: circle, three lines, four texts,
 * then the label itself.
 */
using Autodesk.AutoCAD.Geometry;

using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.DTO;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;

using RalmeRio;

using LiteDB;
using System.Collections.Generic;

namespace ZennoZa.Elementos
{

	/// <summary>
	/// Static helpers only; each single-label method has a list form with the same body run once
	/// per element, so an empty list does nothing.
	/// </summary>
	public class EElementoC : EElemento
	{

		/// <summary>
		/// Builds the label in memory only and writes nothing to the database; pass the result to
		/// GuardarEtiquetaConexion to store it.
		/// </summary>
		public static EtiquetaConexion GenerarEtiquetaConexion(
			string NumeroDeNodoStr, string CotaPiezometricaStr,
			string CotaDeTerrenoStr, string AlturaStr,
			Point3d Org, double Escalaonexion,
			ObjectId ObjectIdPadre,
			Sistema Sistema)
		{

			var EstiloTexto = Sistema.EstiloTextoDeConexion_Anotacion;

			var FontConverter = new System.Drawing.FontConverter();
			// The font is parsed from the style's Fuente string, and only its Size is used below,
			// as the font size given to the layout structure.
			var FontFromStyle = FontConverter.ConvertFromString(Sistema.EstiloTextoDeConexion_Anotacion.Fuente) as System.Drawing.Font;

			// All four widths use the same style and layer, so changing any one string can change
			// the layout of the whole label, not just its own text.
			var AnchoTxtNumNodo = ObtenerTamañoHorizontalTexto(NumeroDeNodoStr, EstiloTexto, Sistema.CapaDeConexion_Anotaciones);
			var AnchoTxtCotaTerreno = ObtenerTamañoHorizontalTexto(CotaDeTerrenoStr, EstiloTexto, Sistema.CapaDeConexion_Anotaciones);
			var AnchoTxtCotaPiezometrica = ObtenerTamañoHorizontalTexto(CotaPiezometricaStr, EstiloTexto, Sistema.CapaDeConexion_Anotaciones);
			var AnchoTxtAltura = ObtenerTamañoHorizontalTexto(AlturaStr, EstiloTexto, Sistema.CapaDeConexion_Anotaciones);


			// The widths go in the order node, piezometric, terrain, height, which differs from
			// the order they are measured in above; the strings then follow in that same order, so
			// keep both orders matched when editing this call.
			var InfoDimCirculo = new EstructuraEtiquetaConexion(
				AnchoTxtNumNodo, AnchoTxtCotaPiezometrica,
				AnchoTxtCotaTerreno, AnchoTxtAltura,
				Org.X, Org.Y, FontFromStyle.Size,
				NumeroDeNodoStr, CotaPiezometricaStr,
				CotaDeTerrenoStr, AlturaStr);


			var Propiedades = new PropiedadesEtiqueta(InfoDimCirculo);



			// The label's id is created before its parts so that each part can store it as
			// IdPadre; the EtiquetaConexion built below takes this same value as its Id.
			var IdEtiqueta = ObjectId.NewObjectId();

			// Centre and radius both come from PropiedadesEtiqueta, so the circle size follows the
			// measured text widths.
			var Circulo = new Circulo()
			{
				Id = ObjectId.NewObjectId(),
				Centro = Propiedades.CentroTuple(),
				FechaCreacion = System.DateTime.Now,
				Radio = Propiedades.Radio(),
				Proyectar = false,

				IdPadre = IdEtiqueta,
				IdGranPadre = Sistema.Id
			};

			// The four texts take four different slots from PropiedadesEtiqueta: node number in
			// the upper slot, piezometric level in MediaA, terrain level in MediaB and height in
			// the lower slot.
			var NumeroDeNodoText = new Texto()
			{
				Contenido = NumeroDeNodoStr,
				Posicion = Point3d_Tuple(Propiedades.Pos_EtiquetaSuperior()),
				FechaCreacion = System.DateTime.Now,
				Id = ObjectId.NewObjectId(),
				IdPadre = IdEtiqueta,
				IdGranPadre = Sistema.Id
			};
			var CotaPiezometricaText = new Texto()
			{
				Contenido = CotaPiezometricaStr,
				Posicion = Point3d_Tuple(Propiedades.Pos_EtiquetaMediaA()),
				FechaCreacion = System.DateTime.Now,
				Id = ObjectId.NewObjectId(),
				IdPadre = IdEtiqueta,
				IdGranPadre = Sistema.Id
			};
			var CotaDeTerrenoText = new Texto()
			{
				Contenido = CotaDeTerrenoStr,
				Posicion = Point3d_Tuple(Propiedades.Pos_EtiquetaMediaB()),
				FechaCreacion = System.DateTime.Now,
				Id = ObjectId.NewObjectId(),
				IdPadre = IdEtiqueta,
				IdGranPadre = Sistema.Id
			};
			var AlturaText = new Texto()
			{
				Contenido = AlturaStr,
				Posicion = Point3d_Tuple(Propiedades.Pos_EtiquetaInferior()),
				FechaCreacion = System.DateTime.Now,
				Id = ObjectId.NewObjectId(),
				IdPadre = IdEtiqueta,
				IdGranPadre = Sistema.Id
			};


			// LineaSup is called three times here, once each for the start point, the end point
			// and Geometria; the middle and lower lines follow the same pattern.
			var LineaSuperior = new Linea()
			{
				PuntoInicial = Point3d_Tuple(Propiedades.LineaSup().StartPoint),
				PuntoFinal = Point3d_Tuple(Propiedades.LineaSup().EndPoint),

				FechaCreacion = System.DateTime.Now,
				Id = ObjectId.NewObjectId(),
				IdPadre = IdEtiqueta,
				IdGranPadre = Sistema.Id,
				Geometria = LineToText(Propiedades.LineaSup())
			};
			var LineaMedia = new Linea()
			{
				PuntoInicial = Point3d_Tuple(Propiedades.LineaMed().StartPoint),
				PuntoFinal = Point3d_Tuple(Propiedades.LineaMed().EndPoint),

				FechaCreacion = System.DateTime.Now,
				Id = ObjectId.NewObjectId(),

				IdPadre = IdEtiqueta,
				IdGranPadre = Sistema.Id,
				Geometria = LineToText(Propiedades.LineaMed())
			};
			var LineaInferior = new Linea()
			{
				PuntoInicial = Point3d_Tuple(Propiedades.LineaInf().StartPoint),
				PuntoFinal = Point3d_Tuple(Propiedades.LineaInf().EndPoint),


				FechaCreacion = System.DateTime.Now,
				Id = ObjectId.NewObjectId(),

				IdPadre = IdEtiqueta,
				IdGranPadre = Sistema.Id,
				Geometria = LineToText(Propiedades.LineaInf())
			};



			// Unlike its parts, the label's IdPadre is the caller's ObjectIdPadre, while its own
			// Id is the IdEtiqueta shared by the children.
			var RtnEtiqueta = new EtiquetaConexion()
			{
				Id = IdEtiqueta,
				IdPadre = ObjectIdPadre,

				IdGranPadre = Sistema.Id,
				FechaCreacion = System.DateTime.Now,


				Altura = AlturaText,
				Circulo = Circulo,
				CotaDeTerreno = CotaDeTerrenoText,
				CotaPiezometrica = CotaPiezometricaText,
				NumeroDeNodo = NumeroDeNodoText,

				Superior = LineaSuperior,
				Media = LineaMedia,
				Inferior = LineaInferior


			};

			return RtnEtiqueta;
		}

		/// <summary>
		/// Each part is created in its own repository before the label record that holds them;
		/// nothing here groups these nine Crear calls, so a failure partway leaves the earlier
		/// records in place.
		/// </summary>
		public static void GuardarEtiquetaConexion(
			ServicioDatosSP SD,
			EtiquetaConexion EtiquetaConexion)
		{

			SD.RepositorioCirculo.Crear(EtiquetaConexion.Circulo);

			SD.RepositorioLinea.Crear(EtiquetaConexion.Superior);
			SD.RepositorioLinea.Crear(EtiquetaConexion.Media);
			SD.RepositorioLinea.Crear(EtiquetaConexion.Inferior);

			SD.RepositorioTextoSistema.Crear(EtiquetaConexion.NumeroDeNodo);
			SD.RepositorioTextoSistema.Crear(EtiquetaConexion.CotaDeTerreno);
			SD.RepositorioTextoSistema.Crear(EtiquetaConexion.CotaPiezometrica);
			SD.RepositorioTextoSistema.Crear(EtiquetaConexion.Altura);

			SD.RepositorioEtiquetaConexion.Crear(EtiquetaConexion);

		}
		/// <summary>
		/// Same sequence as GuardarEtiquetaConexion, run once per label in list order.
		/// </summary>
		public static void GuardarEtiquetasConexion(
			ServicioDatosSP SD,
			List<EtiquetaConexion> EtiquetasConexion)
		{

			foreach (var e in EtiquetasConexion)
			{
				SD.RepositorioCirculo.Crear(e.Circulo);

				SD.RepositorioLinea.Crear(e.Superior);
				SD.RepositorioLinea.Crear(e.Media);
				SD.RepositorioLinea.Crear(e.Inferior);

				SD.RepositorioTextoSistema.Crear(e.NumeroDeNodo);
				SD.RepositorioTextoSistema.Crear(e.CotaDeTerreno);
				SD.RepositorioTextoSistema.Crear(e.CotaPiezometrica);
				SD.RepositorioTextoSistema.Crear(e.Altura);

				SD.RepositorioEtiquetaConexion.Crear(e);
			}


		}
		/// <summary>
		/// Writes back every part of each label, not only the ones that changed, using the same
		/// order as the save methods.
		/// </summary>
		public static void ActualizarEtiquetasConexion(
			ServicioDatosSP SD,
			List<EtiquetaConexion> EtiquetasConexion)
		{
			foreach (var e in EtiquetasConexion)
			{
				SD.RepositorioCirculo.Actualizar(e.Circulo);

				SD.RepositorioLinea.Actualizar(e.Superior);
				SD.RepositorioLinea.Actualizar(e.Media);
				SD.RepositorioLinea.Actualizar(e.Inferior);

				SD.RepositorioTextoSistema.Actualizar(e.NumeroDeNodo);
				SD.RepositorioTextoSistema.Actualizar(e.CotaDeTerreno);
				SD.RepositorioTextoSistema.Actualizar(e.CotaPiezometrica);
				SD.RepositorioTextoSistema.Actualizar(e.Altura);

				SD.RepositorioEtiquetaConexion.Actualizar(e);
			}

		}
		/// <summary>
		/// Single-label form of ActualizarEtiquetasConexion; the circle, lines, texts and label are
		/// updated in that order.
		/// </summary>
		public static void ActualizarEtiquetaConexion(
			ServicioDatosSP SD,
			EtiquetaConexion EtiquetaConexion)
		{
			SD.RepositorioCirculo.Actualizar(EtiquetaConexion.Circulo);

			SD.RepositorioLinea.Actualizar(EtiquetaConexion.Superior);
			SD.RepositorioLinea.Actualizar(EtiquetaConexion.Media);
			SD.RepositorioLinea.Actualizar(EtiquetaConexion.Inferior);

			SD.RepositorioTextoSistema.Actualizar(EtiquetaConexion.NumeroDeNodo);
			SD.RepositorioTextoSistema.Actualizar(EtiquetaConexion.CotaDeTerreno);
			SD.RepositorioTextoSistema.Actualizar(EtiquetaConexion.CotaPiezometrica);
			SD.RepositorioTextoSistema.Actualizar(EtiquetaConexion.Altura);

			SD.RepositorioEtiquetaConexion.Actualizar(EtiquetaConexion);
		}

		/// <summary>
		/// Deletes by the stored Id of each part, so all seven parts must be non-null on the object
		/// passed in; the label record goes last.
		/// </summary>
		public static void EliminarEtiquetaConexion(
			ServicioDatosSP SD,
			EtiquetaConexion EtiquetaConexion)
		{

			SD.RepositorioCirculo.Eliminar(EtiquetaConexion.Circulo.Id);

			SD.RepositorioLinea.Eliminar(EtiquetaConexion.Superior.Id);
			SD.RepositorioLinea.Eliminar(EtiquetaConexion.Media.Id);
			SD.RepositorioLinea.Eliminar(EtiquetaConexion.Inferior.Id);

			SD.RepositorioTextoSistema.Eliminar(EtiquetaConexion.NumeroDeNodo.Id);
			SD.RepositorioTextoSistema.Eliminar(EtiquetaConexion.CotaDeTerreno.Id);
			SD.RepositorioTextoSistema.Eliminar(EtiquetaConexion.CotaPiezometrica.Id);
			SD.RepositorioTextoSistema.Eliminar(EtiquetaConexion.Altura.Id);

			SD.RepositorioEtiquetaConexion.Eliminar(EtiquetaConexion.Id);

		}
		/// <summary>
		/// List form of EliminarEtiquetaConexion; labels are removed one after another in list
		/// order.
		/// </summary>
		public static void EliminarEtiquetasConexion(
			ServicioDatosSP SD,
			List<EtiquetaConexion> EtiquetasConexion)
		{
			foreach (var e in EtiquetasConexion)
			{

				SD.RepositorioCirculo.Eliminar(e.Circulo.Id);

				SD.RepositorioLinea.Eliminar(e.Superior.Id);
				SD.RepositorioLinea.Eliminar(e.Media.Id);
				SD.RepositorioLinea.Eliminar(e.Inferior.Id);

				SD.RepositorioTextoSistema.Eliminar(e.NumeroDeNodo.Id);
				SD.RepositorioTextoSistema.Eliminar(e.CotaDeTerreno.Id);
				SD.RepositorioTextoSistema.Eliminar(e.CotaPiezometrica.Id);
				SD.RepositorioTextoSistema.Eliminar(e.Altura.Id);


				SD.RepositorioEtiquetaConexion.Eliminar(e.Id);
			}


		}

		/// <summary>
		/// Looks up the handle in three repositories in turn (conexion, then embalse, then
		/// deposito) and stops at the first one that returns a result.
		/// </summary>
		public static ElementoC BuscarElementoC(
			ServicioDatosSP SD,
			string Handle)
		{
			ElementoC Rtn = SD.RepositorioConexion.ObtenerPorHandle(Handle);
			// The next repository is only queried when the previous one returned null, so if two
			// repositories share a handle, the earlier repository in this order wins.
			if (Rtn == null)
				Rtn = SD.RepositorioEmbalse.ObtenerPorHandle(Handle);
			if (Rtn == null)
				Rtn = SD.RepositorioDeposito.ObtenerPorHandle(Handle);

			// Returns null when none of the three repositories knows the handle.
			return Rtn;
		}

	}
}
