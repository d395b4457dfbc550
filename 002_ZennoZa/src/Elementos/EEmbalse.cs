/*
 * Creates, stores, redraws and edits reservoir nodes. The factories build an Embalse around one
 * point, with a circle, name text, connection label and block, all sized by the system's reservoir
 * scale. The save, update and delete methods send each part to its own repository, and drawing
 * goes through a DibujosEmbalses built on each call. AsignarElevacion and EditarNumeracion change
 * the object, refresh the drawing and then store the changes.
 */
using Autodesk.AutoCAD.Geometry;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System;

namespace ZennoZa.Elementos
{
    public class EEmbalse : EElementoC
	{
		public static Embalse CrearEmbalse(Point3d Punto, Sistema Sistema)
		{
			// The reservoir id is the IdPadre of the circle, text, label and block.
			var idRef = ObjectId.NewObjectId();
			var Nombre = GenerarIdElemento(Sistema.IdInicialC, Sistema.IdsElementosC);
			// Anchors sit up and to the right by multiples of the scale, with Z set to 0. For
			// example, point (100, 200) at scale 2 puts the label at (102.5, 202.5) and the name
			// at (102, 202.2).
			Point3d PtoNombre = new Point3d(Punto.X + (Sistema.EscalaEmbalse * 1.25), Punto.Y + (Sistema.EscalaEmbalse * 1.25), 0);
			Point3d PtoInicialTexto = new Point3d(Punto.X + Sistema.EscalaEmbalse, Punto.Y + (Sistema.EscalaEmbalse * 1.1), 0);

			// A new reservoir's label shows "0.00" for its three values, which matches the zeroed
			// fields below.
			EtiquetaConexion EtiquetaConexion = GenerarEtiquetaConexion(Nombre, "0.00", "0.00", "0.00", PtoNombre, Sistema.EscalaEmbalse, idRef, Sistema);

			// The radius equals the reservoir scale, which is also the block's scale.
			Circulo Ref = new Circulo
			{
				Centro = Point3d_Tuple(Punto),
				Id = ObjectId.NewObjectId(),
				Radio = Sistema.EscalaEmbalse,
				FechaCreacion = DateTime.Now,
				Proyectar = false,
				IdPadre = idRef,
				IdGranPadre = Sistema.Id
			};
			var TXTNombre = new Texto
			{
				Contenido = Nombre,
				Posicion = Point3d_Tuple(new Point3d(PtoInicialTexto.X, PtoInicialTexto.Y, PtoInicialTexto.Z)),
				FechaCreacion = DateTime.Now,
				Id = ObjectId.NewObjectId(),
				IdPadre = idRef,
				IdGranPadre = Sistema.Id
			};
			var Bloque = new Bloque
			{
				Id = ObjectId.NewObjectId(),
				FechaCreacion = DateTime.Now,
				IdPadre = idRef,
				IdGranPadre = Sistema.Id,
				Nombre = Nombre,
				OrigenDWG = @"C:\Program Files\Autodesk\ApplicationPlugins\GALDANEX.Bundle\Contents\SistemasPresurizados\HTPSPEmbalse.dwg",
				NombreBloque = "HTPSPEmbalse",
				Proyectar = false,
				Rotacion = 0,
				PuntoBase = Point3d_Tuple(Punto),
				Escala = Sistema.EscalaEmbalse
			};
			var Embalse = new Embalse
			{
				Id = idRef,
				IdPadre = Sistema.Id,
				Nombre = Nombre,
				Calidad = 0,
				CotaPiezometrica = 0,
				Descripcion = "",
				CotaDeTerreno = 0,
				Presion = 0,
				ProfundidadDeLaInstalacion = 0,
				Circulo = Ref,
				CalidadInicial = 0,
				FechaCreacion = DateTime.Now,
				EtiquetaConexion = EtiquetaConexion,
				Tipo = "Embalse",
				Numeracion = TXTNombre,
				CaudalNetoEntrante = 0,
				PatronDeAltura = Sistema.PatronPorDefecto,
				Altura = 0,
				CotaPiezometricaResultante = 0,
				Bloque = Bloque
			};
			// The name joins the system's list only after the object is built, and Sistema itself
			// is not stored here.
			Sistema.IdsElementosC.Add(Nombre);
			return Embalse;
		}
		/// <summary>
		/// Rebuilds an existing reservoir's geometry at a new point but keeps its Id and Nombre, so
		/// links to that id still hold. The circle, text and block get new ids. The name is not
		/// added to IdsElementosC again.
		/// </summary>
		public static Embalse CrearEmbalseDeEmbalse(Point3d Punto, Sistema Sistema, Embalse EmbalseOLD)
		{
			var idRef = EmbalseOLD.Id;
			var Nombre = EmbalseOLD.Nombre;
			Point3d PtoNombre = new Point3d(Punto.X + (Sistema.EscalaEmbalse * 1.25), Punto.Y + (Sistema.EscalaEmbalse * 1.25), 0);
			Point3d PtoInicialTexto = new Point3d(Punto.X + Sistema.EscalaEmbalse, Punto.Y + (Sistema.EscalaEmbalse * 1.1), 0);

			// The label takes the old values with two decimals.
			EtiquetaConexion EtiquetaConexion = GenerarEtiquetaConexion(Nombre, EmbalseOLD.CotaPiezometrica.ToString("N2"), EmbalseOLD.CotaDeTerreno.ToString("N2"), EmbalseOLD.Altura.ToString("N2"), PtoNombre, Sistema.EscalaEmbalse, idRef, Sistema);

			Circulo Ref = new Circulo
			{
				Centro = Point3d_Tuple(Punto),
				Id = ObjectId.NewObjectId(),
				Radio = Sistema.EscalaEmbalse,
				FechaCreacion = DateTime.Now,
				Proyectar = false,
				IdPadre = idRef,
				IdGranPadre = Sistema.Id
			};
			var TXTNombre = new Texto
			{
				Contenido = Nombre,
				Posicion = Point3d_Tuple(new Point3d(PtoInicialTexto.X, PtoInicialTexto.Y, PtoInicialTexto.Z)),
				FechaCreacion = DateTime.Now,
				Id = ObjectId.NewObjectId(),
				IdPadre = idRef,
				IdGranPadre = Sistema.Id
			};
			var Bloque = new Bloque
			{
				Id = ObjectId.NewObjectId(),
				FechaCreacion = DateTime.Now,
				IdPadre = idRef,
				IdGranPadre = Sistema.Id,
				Nombre = Nombre,
				OrigenDWG = @"C:\Program Files\Autodesk\ApplicationPlugins\GALDANEX.Bundle\Contents\SistemasPresurizados\HTPSPEmbalse.dwg",
				NombreBloque = "HTPSPEmbalse",
				Proyectar = false,
				Rotacion = 0,
				PuntoBase = Point3d_Tuple(Punto),
				Escala = Sistema.EscalaEmbalse
			};
			// Hydraulic and result fields are copied unchanged; only geometry, labels and creation
			// time are new.
			var Embalse = new Embalse
			{
				Altura = EmbalseOLD.Altura,
				AlturaDeTanque = EmbalseOLD.AlturaDeTanque,
				AlturaTotal = EmbalseOLD.AlturaTotal,
				Bloque = Bloque,
				Calidad = EmbalseOLD.Calidad,
				CalidadDeLaFuente = EmbalseOLD.CalidadDeLaFuente,
				CalidadFinal = EmbalseOLD.CalidadFinal,
				CalidadInicial = EmbalseOLD.CalidadInicial,
				CaudalNetoEntrante = EmbalseOLD.CaudalNetoEntrante,
				CaudalSuministrado = EmbalseOLD.CaudalSuministrado,
				Circulo = Ref,
				CotaDeTerreno = EmbalseOLD.CotaDeTerreno,
				CotaPiezometrica = EmbalseOLD.CotaPiezometrica,
				CotaPiezometricaResultante = EmbalseOLD.CotaPiezometricaResultante,
				Descripcion = EmbalseOLD.Descripcion,
				ElevacionDeLaTuberia = EmbalseOLD.ElevacionDeLaTuberia,
				Etiqueta = EmbalseOLD.Etiqueta,
				EtiquetaConexion = EtiquetaConexion,
				FechaCreacion = DateTime.Now,
				Id = idRef,
				IdPadre = Sistema.Id,
				IndexEPANET = EmbalseOLD.IndexEPANET,
				Nombre = Nombre,
				Numeracion = TXTNombre,
				PatronDeAltura = EmbalseOLD.PatronDeAltura,
				PatronDeTiempo = EmbalseOLD.PatronDeTiempo,
				Presion = EmbalseOLD.Presion,
				ProfundidadDeLaInstalacion = EmbalseOLD.ProfundidadDeLaInstalacion,
				Tipo = EmbalseOLD.Tipo,
				TipoDeFuente = EmbalseOLD.TipoDeFuente
			};
			return Embalse;
		}
		/// <summary>
		/// Child objects are created before the reservoir record that embeds them.
		/// </summary>
		public static Embalse GuardarEmbalse(RalmeRio.ServicioDatosSP SD, Embalse Embalse)
		{
			SD.RepositorioCirculo.Crear(Embalse.Circulo);
			GuardarEtiquetaConexion(SD, Embalse.EtiquetaConexion);
			SD.RepositorioBloque.Crear(Embalse.Bloque);
			SD.RepositorioTextoSistema.Crear(Embalse.Numeracion);
			SD.RepositorioEmbalse.Crear(Embalse);
			return Embalse;
		}
		/// <summary>
		/// Updates parts by the ids they already hold, so the reservoir must have been saved
		/// earlier.
		/// </summary>
		public static Embalse ActualizarEmbalse(RalmeRio.ServicioDatosSP SD, Embalse Embalse)
		{
			SD.RepositorioCirculo.Actualizar(Embalse.Circulo);
			ActualizarEtiquetaConexion(SD, Embalse.EtiquetaConexion);
			SD.RepositorioTextoSistema.Actualizar(Embalse.Numeracion);
			SD.RepositorioBloque.Actualizar(Embalse.Bloque);
			SD.RepositorioEmbalse.Actualizar(Embalse);
			return Embalse;

		}
		/// <summary>
		/// Each part is deleted by its id, so Circulo, Bloque and Numeracion must be set. The
		/// reservoir record is deleted last.
		/// </summary>
		public static void EliminarEmbalse(RalmeRio.ServicioDatosSP SD, Embalse Embalse)
		{
			SD.RepositorioCirculo.Eliminar(Embalse.Circulo.Id);
			SD.RepositorioBloque.Eliminar(Embalse.Bloque.Id);
			EliminarEtiquetaConexion(SD, Embalse.EtiquetaConexion);
			SD.RepositorioTextoSistema.Eliminar(Embalse.Numeracion.Id);
			SD.RepositorioEmbalse.Eliminar(Embalse.Id);
		}
		public static Embalse DibujarEmbalse(RalmeRio.ServicioDatosSP SD, Embalse Embalse, Sistema Sistema)
		{
			// A new drawing helper is built on every call, so no drawing state is kept between
			// calls.
			Dibujos.DibujosEmbalses Dibujo = new Dibujos.DibujosEmbalses(SD,Sistema);
			return Dibujo.DibujarEmbalse(Embalse);
		}
		public static Embalse ActualizarDibujoEmbalse(RalmeRio.ServicioDatosSP SD, Embalse Embalse, Sistema Sistema ,bool RN)
		{
			Dibujos.DibujosEmbalses Dibujo = new Dibujos.DibujosEmbalses(SD, Sistema);
			return Dibujo.ActualizarDibujoEmbalse(Embalse, RN);
		}
		public static void EliminarDibujoEmbalse(RalmeRio.ServicioDatosSP SD, Embalse Embalse, Sistema Sistema)
		{
			Dibujos.DibujosEmbalses Dibujo = new Dibujos.DibujosEmbalses(SD, Sistema);
			Dibujo.EliminarDibujoEmbalse(Embalse);
		}
		public static void AsignarElevacion(RalmeRio.ServicioDatosSP SD, double Elevacion,double ProfundidadDeInstalacion, Embalse Embalse, Sistema Sistema)
		{
			// Pipe elevation is ground minus depth: ground 120 and depth 1.5 give 118.5. The label
			// uses plain ToString, so it shows "120" instead of "120.00".
			Embalse.CotaDeTerreno = Elevacion;
			Embalse.ProfundidadDeLaInstalacion = ProfundidadDeInstalacion;
			Embalse.ElevacionDeLaTuberia = Elevacion - ProfundidadDeInstalacion;
			Embalse.EtiquetaConexion.CotaDeTerreno.Contenido = Elevacion.ToString();
			// The drawing is refreshed before the label and the record are written.
			ActualizarDibujoEmbalse(SD, Embalse, Sistema, false);
			ActualizarEtiquetaConexion(SD, Embalse.EtiquetaConexion);
			ActualizarEmbalse(SD, Embalse);

		}
		/// <summary>
		/// The new name replaces the old one in IdsElementosC, but is not checked against it, so
		/// duplicates are possible.
		/// </summary>
		public static void EditarNumeracion(RalmeRio.ServicioDatosSP SD, string Nombre, Embalse Embalse, Sistema Sistema)
		{
			// The old name must be removed before Nombre is overwritten. The new name then goes to
			// the numbering text and the node label. Sistema is stored last so the changed name
			// list is saved.
			Sistema.IdsElementosC.Remove(Embalse.Nombre);
			Sistema.IdsElementosC.Add(Nombre);
			Embalse.Nombre = Nombre;
			Embalse.Numeracion.Contenido = Nombre;
			Embalse.EtiquetaConexion.NumeroDeNodo.Contenido = Nombre;
			ActualizarDibujoEmbalse(SD, Embalse, Sistema, false);
			ActualizarEmbalse(SD, Embalse);
			SD.RepositorioSistema.Actualizar(Sistema);
		}
	}
}
