/*
 * Builds tank (Deposito) records for a water system, stores them and their drawing parts through
 * the data service, and keeps the system's list of element names up to date. CrearDeposito makes a
 * new tank with a fresh id and a generated name. CrearDepositoDeDeposito rebuilds the drawing
 * parts at a new point but keeps an existing tank's id, name and hydraulic values. Guardar,
 * Actualizar and Eliminar pass each child part to its repository and handle the tank record last.
 * Drawing calls go to a new DibujosDepositos each time, and the elevation and name edits change
 * the record, redraw it, then store it.
 */
using System;
using RalmeRio;
using Autodesk.AutoCAD.Geometry;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using MileLio.AutoCAD;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.ApplicationServices;
using ZennoZa.Dibujos;

namespace ZennoZa.Elementos
{
    public class EDeposito : EElementoC
    {
        public static Deposito CrearDeposito(Point3d Punto, Sistema Sistema)
        {
            // Every child part (circle, number text, block, connection label) gets this id as
            // IdPadre and the system id as IdGranPadre, which ties the parts back to this tank and
            // system.
            ObjectId DepositoId = ObjectId.NewObjectId();
            // The name is built from the system's starting id and its list of used names. It is
            // only added to that list at the end of the method, after all parts are built.
            string Nombre = GenerarIdElemento(Sistema.IdInicialC, Sistema.IdsElementosC);

            // Positions are offsets from the insertion point scaled by EscalaDeposito, with Z
            // forced to 0. For example, with scale 2 and point (10,20), the label goes at
            // (12.5,22.5,0) and the number text at (12,22.2,0).
            var etiquetaPos1 = new Point3d(Punto.X + (Sistema.EscalaDeposito * 1.25), Punto.Y + (Sistema.EscalaDeposito * 1.25), 0);

            var textoNpos = new Point3d(Punto.X + Sistema.EscalaDeposito, Punto.Y + (Sistema.EscalaDeposito * 1.10), 0);

            // The three "0.00" strings fill the label slots that CrearDepositoDeDeposito fills
            // with CotaPiezometrica, CotaDeTerreno and Altura. They match the zero values given to
            // those fields below.
            var etiquetaConexion = GenerarEtiquetaConexion(Nombre, "0.00", "0.00", "0.00", etiquetaPos1, Sistema.EscalaDeposito, DepositoId, Sistema);

            // The circle is centred on the insertion point, and its radius equals the tank scale,
            // so it grows with the same factor as the block and the label offsets.
            var circulo = new Circulo
            {
                Centro = Point3d_Tuple(Punto),
                Radio = Sistema.EscalaDeposito,
                Id = ObjectId.NewObjectId(),
                FechaCreacion = DateTime.Now,
                Proyectar = false,
                IdPadre = DepositoId,
                IdGranPadre = Sistema.Id
            };

            var nodoNTexto = new Texto
            {
                Contenido = Nombre,
                Posicion = Point3d_Tuple(new Point3d(textoNpos.X, textoNpos.Y, textoNpos.Z)),
                FechaCreacion = DateTime.Now,
                Id = ObjectId.NewObjectId(),
                IdPadre = DepositoId,
                IdGranPadre = Sistema.Id
            };

            // The block is inserted unrotated at the insertion point from a fixed DWG path with
            // block name HTPSPDeposito, scaled by the same tank factor.
            var bloque = new Bloque
            {
                Escala = Sistema.EscalaDeposito,
                Id = ObjectId.NewObjectId(),
                FechaCreacion = DateTime.Now,
                IdPadre = DepositoId,
                IdGranPadre = Sistema.Id,
                Nombre = Nombre,
                OrigenDWG = "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPDeposito.dwg",
                NombreBloque = "HTPSPDeposito",
                Proyectar = false,
                Rotacion = 0,
                PuntoBase = Point3d_Tuple(Punto)
            };

            // A new tank starts with levels 10 (initial), 20 (maximum) and 0 (minimum), diameter
            // 50 and mixing model "Mezcla". Its volume curve and time pattern come from the system
            // defaults.
            var deposito = new Deposito
            {
                Id = DepositoId,
                IdPadre = Sistema.Id,
                Nombre = Nombre,
                CalidadInicial = 0,
                CotaPiezometrica = 0,
                Descripcion = "",
                Tipo = "Deposito",
                CotaDeTerreno = 0.00,
                Presion = 0,
                ProfundidadDeLaInstalacion = 0.00,
                Circulo = circulo,
                FechaCreacion = DateTime.Now,
                EtiquetaConexion = etiquetaConexion,
                Numeracion = nodoNTexto,
                Altura = 0,
                Cota = 0,
                CotaSalida = 0,
                Bloque = bloque,
                CaudalNetoNoEntrante = 0,
                CoeficienteDeReaccion = 0,
                Cola = 0,
                CurvaDeVolumen = Sistema.CurvaPorDefecto,
                Diametro = 50,
                Etiqueta = "",
                ModeloDeMezcla = "Mezcla",
                NivelInicial = 10,
                NivelMaximo = 20,
                NivelMinimo = 0,
                VolumenMinimo = 0,
                PatronDeTiempo = Sistema.PatronPorDefecto,
                TipoDeFuente = "",
                CalidadDeLaFuente = 0,
            };

            Sistema.IdsElementosC.Add(Nombre);

            return deposito;
        }
        public static Deposito CrearDepositoDeDeposito(Point3d Punto, Sistema Sistema, Deposito DepositoOLD)
        {
            // Only the tank keeps its old id and name. The circle, text and block below get new
            // ObjectIds, so they are new child records that point to the same tank id.
            ObjectId DepositoId = DepositoOLD.Id;
            string Nombre = DepositoOLD.Nombre;

            var etiquetaPos1 = new Point3d(Punto.X + (Sistema.EscalaDeposito * 1.25), Punto.Y + (Sistema.EscalaDeposito * 1.25), 0);

            var textoNpos = new Point3d(Punto.X + Sistema.EscalaDeposito, Punto.Y + (Sistema.EscalaDeposito * 1.10), 0);

            // The old values are formatted with "N2", which gives two decimals with group
            // separators in the current culture. For example, 1234.567 becomes "1,234.57" in an
            // English culture.
            var etiquetaConexion = GenerarEtiquetaConexion(Nombre, DepositoOLD.CotaPiezometrica.ToString("N2"), DepositoOLD.CotaDeTerreno.ToString("N2"), DepositoOLD.Altura.ToString("N2"), etiquetaPos1, Sistema.EscalaDeposito, DepositoId, Sistema);

            var circulo = new Circulo
            {
                Centro = Point3d_Tuple(Punto),
                Radio = Sistema.EscalaDeposito,
                Id = ObjectId.NewObjectId(),
                FechaCreacion = DateTime.Now,
                Proyectar = false,
                IdPadre = DepositoId,
                IdGranPadre = Sistema.Id
            };

            var nodoNTexto = new Texto
            {
                Contenido = Nombre,
                Posicion = Point3d_Tuple(new Point3d(textoNpos.X, textoNpos.Y, textoNpos.Z)),
                FechaCreacion = DateTime.Now,
                Id = ObjectId.NewObjectId(),
                IdPadre = DepositoId,
                IdGranPadre = Sistema.Id
            };

            var bloque = new Bloque
            {
                Escala = Sistema.EscalaDeposito,
                Id = ObjectId.NewObjectId(),
                FechaCreacion = DateTime.Now,
                IdPadre = DepositoId,
                IdGranPadre = Sistema.Id,
                Nombre = Nombre,
                OrigenDWG = "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPDeposito.dwg",
                NombreBloque = "HTPSPDeposito",
                Proyectar = false,
                Rotacion = 0,
                PuntoBase = Point3d_Tuple(Punto)
            };
            // Every hydraulic and quality value listed is copied from the old tank. FechaCreacion
            // is reset to now, and IdPadre is taken from the Sistema passed in rather than from
            // the old tank.
            Deposito deposito = new Deposito
            {
                Altura = DepositoOLD.Altura,
                Bloque = bloque,
                CalidadDeLaFuente = DepositoOLD.CalidadDeLaFuente,
                CalidadFinal = DepositoOLD.CalidadFinal,
                CotaDeTerreno = DepositoOLD.CotaDeTerreno,
                CalidadInicial = DepositoOLD.CalidadInicial,
                CaudalNetoNoEntrante = DepositoOLD.CaudalNetoNoEntrante,
                Circulo = circulo,
                CoeficienteDeReaccion = DepositoOLD.CoeficienteDeReaccion,
                Cola = DepositoOLD.Cola,
                Cota = DepositoOLD.Cota,
                CotaPiezometrica = DepositoOLD.CotaPiezometrica,
                CotaSalida = DepositoOLD.CotaSalida,
                CurvaDeVolumen = DepositoOLD.CurvaDeVolumen,
                Descripcion = DepositoOLD.Descripcion,
                Diametro = DepositoOLD.Diametro,
                ElevacionDeLaTuberia = DepositoOLD.ElevacionDeLaTuberia,
                Etiqueta = DepositoOLD.Etiqueta,
                EtiquetaConexion = etiquetaConexion,
                FechaCreacion = DateTime.Now,
                FraccionDeMezcla = DepositoOLD.FraccionDeMezcla,
                Id = DepositoId,
                IdPadre = Sistema.Id,
                IndexEPANET = DepositoOLD.IndexEPANET,
                ModeloDeMezcla = DepositoOLD.ModeloDeMezcla,
                NivelInicial = DepositoOLD.NivelInicial,
                NivelMaximo = DepositoOLD.NivelMaximo,
                NivelMinimo = DepositoOLD.NivelMinimo,
                Nombre = DepositoOLD.Nombre,
                Numeracion = nodoNTexto,
                PatronDeTiempo = DepositoOLD.PatronDeTiempo,
                Presion = DepositoOLD.Presion,
                ProfundidadDeLaInstalacion = DepositoOLD.ProfundidadDeLaInstalacion,
                Tipo = DepositoOLD.Tipo,
                TipoDeFuente = DepositoOLD.TipoDeFuente,
                VolumenMinimo = DepositoOLD.VolumenMinimo
            };

            // Add runs without checking whether the name is already in the list.
            Sistema.IdsElementosC.Add(Nombre);

            return deposito;
        }
        /// <summary>
        /// Each child part is updated before the tank record. The connection label goes through the
        /// shared label helper rather than a single repository.
        /// </summary>
        public static Deposito ActualizarDeposito(ServicioDatosSP SD, Deposito Deposito)
        {
            SD.RepositorioCirculo.Actualizar(Deposito.Circulo);
            ActualizarEtiquetaConexion(SD, Deposito.EtiquetaConexion);
            SD.RepositorioBloque.Actualizar(Deposito.Bloque);
            SD.RepositorioTextoSistema.Actualizar(Deposito.Numeracion);
            SD.RepositorioDeposito.Actualizar(Deposito);

            return Deposito;
        }
        /// <summary>
        /// This uses Crear on every repository, so it is meant for a tank built by one of the Crear
        /// methods and not yet stored. Its children are created before the tank itself.
        /// </summary>
        public static Deposito GuardarDeposito(ServicioDatosSP SD, Deposito Deposito)
        {
            SD.RepositorioCirculo.Crear(Deposito.Circulo);
            GuardarEtiquetaConexion(SD, Deposito.EtiquetaConexion);
            SD.RepositorioBloque.Crear(Deposito.Bloque);
            SD.RepositorioTextoSistema.Crear(Deposito.Numeracion);
            SD.RepositorioDeposito.Crear(Deposito);

            return Deposito;
        }
        /// <summary>
        /// Circulo, Bloque and Numeracion are dereferenced for their Id, so if any of them is null,
        /// a NullReferenceException stops the method after any earlier deletions and before the
        /// tank record is removed.
        /// </summary>
        public static void EliminarDeposito(ServicioDatosSP SD, Deposito Deposito)
        {
            SD.RepositorioCirculo.Eliminar(Deposito.Circulo.Id);
            SD.RepositorioBloque.Eliminar(Deposito.Bloque.Id);
            EliminarEtiquetaConexion(SD, Deposito.EtiquetaConexion);
            SD.RepositorioTextoSistema.Eliminar(Deposito.Numeracion.Id);
            SD.RepositorioDeposito.Eliminar(Deposito.Id);
        }
        /// <summary>
        /// A new DibujosDepositos is built for each call from the data service and system. This
        /// method returns whatever that object's DibujarDeposito returns.
        /// </summary>
        public static Deposito DibujarDeposito(ServicioDatosSP SD, Deposito Deposito, Sistema Sistema)
        {
            var dibujosDepositos = new DibujosDepositos(SD, Sistema);

            return dibujosDepositos.DibujarDeposito(Deposito);
        }
        /// <summary>
        /// RN is passed through unchanged. This file calls it only with false.
        /// </summary>
        public static Deposito ActualizarDibujoDeposito(ServicioDatosSP SD, Deposito Deposito, Sistema Sistema, bool RN)
        {
            var dibujosDepositos = new DibujosDepositos(SD, Sistema);
            
            return dibujosDepositos.ActualizarDibujoDeposito(Deposito, RN);
        }
        public static void EliminarDibujoDeposito(ServicioDatosSP SD, Deposito Deposito, Sistema Sistema)
        {
            var dibujosDepositos = new DibujosDepositos(SD, Sistema);
            
            dibujosDepositos.EliminarDibujoDeposito(Deposito);
        }
        public static void AsignarElevacion(ServicioDatosSP SD, double Elevacion, double ProfundidadDeInstalacion, Deposito Deposito, Sistema Sistema)
        {
            Deposito.CotaDeTerreno = Elevacion;
            Deposito.ProfundidadDeLaInstalacion = ProfundidadDeInstalacion;
            // The pipe elevation is ground level minus installation depth. For example, 100 and
            // 1.5 give 98.5.
            Deposito.ElevacionDeLaTuberia = Elevacion - ProfundidadDeInstalacion;
            // Plain ToString() is used here, so 100 shows as "100", not in the "N2" style used
            // when a tank is rebuilt.
            Deposito.EtiquetaConexion.CotaDeTerreno.Contenido = Elevacion.ToString();
            // The record is changed and redrawn first and stored afterwards. ActualizarDeposito
            // also updates the label again, so the label is written twice.
            ActualizarDibujoDeposito(SD, Deposito, Sistema, false);
            ActualizarEtiquetaConexion(SD, Deposito.EtiquetaConexion);
            ActualizarDeposito(SD, Deposito);
        }
        public static void EditarNumeracion(ServicioDatosSP SD, string Nombre, Deposito Deposito, Sistema Sistema)
        {
            // The new name is not checked against Sistema.IdsElementosC; it replaces the old name
            // in that list, which is stored with the system. A duplicate name is accepted as given.
            Sistema.IdsElementosC.Remove(Deposito.Nombre);
            Sistema.IdsElementosC.Add(Nombre);
            // The name is changed in three places that must stay the same: the tank, its number
            // text and the node number in its connection label.
            Deposito.Nombre = Nombre;
            Deposito.Numeracion.Contenido = Nombre;
            Deposito.EtiquetaConexion.NumeroDeNodo.Contenido = Nombre;
            ActualizarDibujoDeposito(SD, Deposito, Sistema, false);
            ActualizarDeposito(SD, Deposito);
            // The system is stored last so the changed name list is kept along with the renamed
            // tank.
            SD.RepositorioSistema.Actualizar(Sistema);
        }
    }
}
