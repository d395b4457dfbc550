/*
 * Finds a pressurized network system stored in LiteDB and loads it with all of its referenced
 * documents, and finds which system owns a given drawing handle. EncontrarPorId runs a single
 * query whose Include paths expand every reference in the system's object graph: nodes, links,
 * labels, styles, layers, options and legends. ObtenerId and ObtenerPorHandle check a fixed list
 * of per-entity repositories, each built over the shared database handle, and stop at the first
 * one that knows the handle. Geometric records give their IdGranPadre directly, while network
 * elements reach it through their circle, block or polyline. ObtenerPorHandle passes that id to
 * EncontrarPorId, and both methods return null when nothing matches.
 */
using RalmeRio.Implementaciones.AutoCAD;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Linq;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    /// <summary>
    /// Repository for Sistema documents, built on RepositorioBase&lt;Sistema&gt;, which supplies
    /// the Collection and DB members used below. Besides the id lookup, it maps any handle known to
    /// one of the entity repositories back to the system that owns it.
    /// </summary>
    public class RepositorioSistema : RepositorioBase<Sistema>, IRepositorioSistema
    {
        /// <summary>
        /// Only forwards the database to the base class. The Collection and DB members used by
        /// every method here come from that base, so nothing else needs to be set up.
        /// </summary>
        public RepositorioSistema(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Replaces the base id lookup so that callers get a system whose sub-documents are filled
        /// in, not just stored as references. ObtenerPorHandle depends on this, because it returns
        /// whatever this method loads.
        /// </summary>
        public override Sistema EncontrarPorId(ObjectId id)
        {
            // Each nested path is listed after the path of its parent, for example Conexiones
            // before Conexiones.Select(y => y.Circulo). This keeps the parent reference expanded
            // before its children are resolved, so removing a parent line can leave its children
            // unresolved. Any referenced property with no path here comes back holding only its
            // id. FindById returns null when no system has the given id, and that null passes
            // unchanged to callers, including ObtenerPorHandle.
            return Collection.Include(x => x.PatronPorDefecto)
                             .Include(x => x.DemandaPorDefecto)
                             .Include(x => x.CurvaPorDefecto)
                             .Include(x => x.EstiloDimension_Superior)
                             .Include(x => x.EstiloDimension_Inferior)
                             .Include(x => x.Conexiones)
                             .Include(x => x.Conexiones.Select(y => y.Circulo))
                             .Include(x => x.Conexiones.Select(y => y.Numeracion))
                             .Include(x => x.Conexiones.Select(y => y.Patron))
                             .Include(x => x.Conexiones.Select(y => y.PatronDeTiempo))
                             .Include(x => x.Conexiones.Select(y => y.Demandas))
                             .Include(x => x.Conexiones.Select(y => y.Demandas.Select(z => z.Patron)))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.Altura))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.Circulo))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.CotaDeTerreno))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.CotaPiezometrica))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.CotaPiezometrica))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.Inferior))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.Media))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.NumeroDeNodo))
                             .Include(x => x.Conexiones.Select(y => y.EtiquetaConexion.Superior))
                             .Include(x => x.Depositos)
                             .Include(x => x.Depositos.Select(y => y.Circulo))
                             .Include(x => x.Depositos.Select(y => y.Numeracion))
                             .Include(x => x.Depositos.Select(y => y.CurvaDeVolumen))
                             .Include(x => x.Depositos.Select(y => y.Bloque))
                             .Include(x => x.Depositos.Select(y => y.PatronDeTiempo))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.Altura))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.Circulo))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.CotaDeTerreno))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.CotaPiezometrica))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.CotaPiezometrica))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.Inferior))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.Media))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.NumeroDeNodo))
                             .Include(x => x.Depositos.Select(y => y.EtiquetaConexion.Superior))
                             .Include(x => x.Embalses)
                             .Include(x => x.Embalses.Select(y => y.Circulo))
                             .Include(x => x.Embalses.Select(y => y.Numeracion))
                             .Include(x => x.Embalses.Select(y => y.Bloque))
                             .Include(x => x.Embalses.Select(y => y.PatronDeAltura))
                             .Include(x => x.Embalses.Select(y => y.PatronDeTiempo))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.Altura))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.Circulo))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.CotaDeTerreno))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.CotaPiezometrica))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.CotaPiezometrica))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.Inferior))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.Media))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.NumeroDeNodo))
                             .Include(x => x.Embalses.Select(y => y.EtiquetaConexion.Superior))
                             .Include(x => x.Curvas)
                             .Include(x => x.Patrones)
                             .Include(x => x.Opciones)
                             .Include(x => x.Opciones.PatronDePrecios)
                             .Include(x => x.Opciones.PatronPredeterminado)
                             .Include(x => x.Opciones.Leyenda_Linea_Calidad)
                             .Include(x => x.Opciones.Leyenda_Linea_Caudal)
                             .Include(x => x.Opciones.Leyenda_Linea_CoeficienteDeFlujo)
                             .Include(x => x.Opciones.Leyenda_Linea_CoeficienteDePared)
                             .Include(x => x.Opciones.Leyenda_Linea_Diametro)
                             .Include(x => x.Opciones.Leyenda_Linea_FactorFriccion)
                             .Include(x => x.Opciones.Leyenda_Linea_Longitud)
                             .Include(x => x.Opciones.Leyenda_Linea_PerdidasInit)
                             .Include(x => x.Opciones.Leyenda_Linea_Rugosidad)
                             .Include(x => x.Opciones.Leyenda_Linea_Velocidad)
                             .Include(x => x.Opciones.Leyenda_Linea_VelocidadDeReaccion)
                             .Include(x => x.Opciones.Leyenda_Nodo_Altura)
                             .Include(x => x.Opciones.Leyenda_Nodo_Calidad)
                             .Include(x => x.Opciones.Leyenda_Nodo_CalidadInicial)
                             .Include(x => x.Opciones.Leyenda_Nodo_Cota)
                             .Include(x => x.Opciones.Leyenda_Nodo_Demanda)
                             .Include(x => x.Opciones.Leyenda_Nodo_DemandaBase)
                             .Include(x => x.Opciones.Leyenda_Nodo_Presion)
                             .Include(x => x.Tuberias)
                             .Include(x => x.Tuberias.Select(y => y.Final))
                             .Include(x => x.Tuberias.Select(y => y.Inicial))
                             .Include(x => x.Tuberias.Select(y => y.EtiquetaInferior))
                             .Include(x => x.Tuberias.Select(y => y.EtiquetaInferior.Texto))
                             .Include(x => x.Tuberias.Select(y => y.EtiquetaInferior.EstiloDimension))
                             .Include(x => x.Tuberias.Select(y => y.EtiquetaSuperior))
                             .Include(x => x.Tuberias.Select(y => y.EtiquetaSuperior.Texto))
                             .Include(x => x.Tuberias.Select(y => y.EtiquetaSuperior.EstiloDimension))
                             .Include(x => x.Tuberias.Select(y => y.PerdidasMenores))
                             .Include(x => x.Tuberias.Select(y => y.Polilinea))
                             .Include(x => x.Tuberias.Select(y => y.Bloque))
                             .Include(x => x.Bombas)
                             .Include(x => x.Bombas.Select(y => y.Final))
                             .Include(x => x.Bombas.Select(y => y.Inicial))
                             .Include(x => x.Bombas.Select(y => y.EtiquetaInferior))
                             .Include(x => x.Bombas.Select(y => y.EtiquetaInferior.Texto))
                             .Include(x => x.Bombas.Select(y => y.EtiquetaInferior.EstiloDimension))
                             .Include(x => x.Bombas.Select(y => y.EtiquetaSuperior))
                             .Include(x => x.Bombas.Select(y => y.EtiquetaSuperior.Texto))
                             .Include(x => x.Bombas.Select(y => y.EtiquetaSuperior.EstiloDimension))
                             .Include(x => x.Bombas.Select(y => y.Polilinea))
                             .Include(x => x.Bombas.Select(y => y.Bloque))
                             .Include(x => x.Bombas.Select(y => y.CurvaCaracteristica))
                             .Include(x => x.Bombas.Select(y => y.CurvaDeRend))
                             .Include(x => x.Bombas.Select(y => y.Patron))
                             .Include(x => x.Bombas.Select(y => y.PatronDePrecios))
                             .Include(x => x.Valvulas)
                             .Include(x => x.Valvulas.Select(y => y.Final))
                             .Include(x => x.Valvulas.Select(y => y.Inicial))
                             .Include(x => x.Valvulas.Select(y => y.EtiquetaInferior))
                             .Include(x => x.Valvulas.Select(y => y.EtiquetaInferior.Texto))
                             .Include(x => x.Valvulas.Select(y => y.EtiquetaInferior.EstiloDimension))
                             .Include(x => x.Valvulas.Select(y => y.EtiquetaSuperior))
                             .Include(x => x.Valvulas.Select(y => y.EtiquetaSuperior.Texto))
                             .Include(x => x.Valvulas.Select(y => y.EtiquetaSuperior.EstiloDimension))
                             .Include(x => x.Valvulas.Select(y => y.Polilinea))
                             .Include(x => x.Valvulas.Select(y => y.Bloque))
                             .Include(x => x.EstiloTextoDeConexion_Anotacion)
                             .Include(x => x.EstiloTextoDeConexion_Numeracion)
                             .Include(x => x.EstiloTextoDeTuberia_Anotacion)
                             .Include(x => x.CapaDeTuberia_SentidoDeFlujo)
                             .Include(x => x.CapaDeTuberia_SentidoDeFlujo.Color)
                             .Include(x => x.CapaDeConexion_Anotaciones)
                             .Include(x => x.CapaDeConexion_Anotaciones.Color)
                             .Include(x => x.CapaDeConexion_Numeracion)
                             .Include(x => x.CapaDeConexion_Numeracion.Color)
                             .Include(x => x.CapaDeTuberia_Anotacion)
                             .Include(x => x.CapaDeTuberia_Anotacion.Color)
                             .Include(x => x.CapaDeTuberia_Bomba)
                             .Include(x => x.CapaDeTuberia_Bomba.Color)
                             .Include(x => x.CapaDeConexion_Simbolo)
                             .Include(x => x.CapaDeConexion_Simbolo.Color)
                             .Include(x => x.CapaDeConexion_Embalse)
                             .Include(x => x.CapaDeConexion_Embalse.Color)
                             .Include(x => x.CapaDeConexion_Deposito)
                             .Include(x => x.CapaDeConexion_Deposito.Color)
                             .Include(x => x.CapaDeTuberia_Linea)
                             .Include(x => x.CapaDeTuberia_Linea.Color)
                             .Include(x => x.CapaDeTuberia_Valvula)
                             .Include(x => x.CapaDeTuberia_Valvula.Color)
                             .FindById(id);
        }

        /// <summary>
        /// Returns the id of the system that owns the entity with this handle, without loading the
        /// system. The repositories are checked in a fixed order and the first hit wins. A handle
        /// stored both as a polyline and as a pipe record resolves through the polyline entry,
        /// since RepositorioPolilinea is checked first. When nothing matches, up to twelve
        /// repository lookups run before the method returns null.
        /// </summary>
        public ObjectId ObtenerId(string Handle)
        {
            // Plain geometric records (circle, line, polyline, block, dimension, text) are checked
            // first. For these, IdGranPadre is read straight off the record and taken as the
            // system id.
            var resultadoCirculo = new RepositorioCirculo(DB).ObtenerPorHandle(Handle);

            // Returns at once, so none of the later repositories is created or queried once a
            // circle matches.
            if (resultadoCirculo != null) return resultadoCirculo.IdGranPadre;

            // The line repository is only consulted when no circle holds this handle.
            var resultadoLínea = new RepositorioLinea(DB).ObtenerPorHandle(Handle);

            if (resultadoLínea != null) return resultadoLínea.IdGranPadre;

            // Checked after circles and lines, and before the pipe, pump and valve repositories,
            // which also reach the system through a polyline.
            var resultadoPolilínea = new RepositorioPolilinea(DB).ObtenerPorHandle(Handle);

            if (resultadoPolilínea != null) return resultadoPolilínea.IdGranPadre;

            // Blocks are checked here as standalone geometry. Deposits reach their block's
            // IdGranPadre later, at the deposit step.
            var resultadoBloque = new RepositorioBloque(DB).ObtenerPorHandle(Handle);

            if (resultadoBloque != null) return resultadoBloque.IdGranPadre;

            // Dimension records are matched on the same handle string and give their IdGranPadre
            // directly.
            var resultadoDimension = new RepositorioDimension(DB).ObtenerPorHandle(Handle);

            if (resultadoDimension != null) return resultadoDimension.IdGranPadre;

            // Text records give the system id directly, just as the other geometric records above
            // do.
            var resultadoTexto = new RepositorioTextoT(DB).ObtenerPorHandle(Handle);

            if (resultadoTexto != null) return resultadoTexto.IdGranPadre;

            // From here on the matched records are network elements, and the system id is read
            // through one of their geometry references. A connection uses its Circulo, so the
            // conexion repository's lookup must load that reference.
            var resultadoConexion = new RepositorioConexion(DB).ObtenerPorHandle(Handle);

            if (resultadoConexion != null) return resultadoConexion.Circulo.IdGranPadre;

            // A deposit reaches the system through its Bloque, not a circle, so its Bloque must be
            // populated by the deposit repository.
            var resultadoDeposito = new RepositorioDeposito(DB).ObtenerPorHandle(Handle);

            if (resultadoDeposito != null) return resultadoDeposito.Bloque.IdGranPadre;

            // A reservoir, like a connection, reaches the system through its Circulo.
            var resultadoEmbalse = new RepositorioEmbalse(DB).ObtenerPorHandle(Handle);

            if (resultadoEmbalse != null) return resultadoEmbalse.Circulo.IdGranPadre;

            // The link elements (pipe, pump, valve) each reach the system through their Polilinea.
            var resultadoTubería = new RepositorioTuberia(DB).ObtenerPorHandle(Handle);

            if (resultadoTubería != null) return resultadoTubería.Polilinea.IdGranPadre;

            // A pump is checked only after the pipe repository has failed to match.
            var resultadoBomba = new RepositorioBomba(DB).ObtenerPorHandle(Handle);

            if (resultadoBomba != null) return resultadoBomba.Polilinea.IdGranPadre;

            // The valve repository is the last one tried.
            var resultadoValvula = new RepositorioValvula(DB).ObtenerPorHandle(Handle);

            if (resultadoValvula != null) return resultadoValvula.Polilinea.IdGranPadre;

            // Reached only when all twelve repositories return null for the handle, for example an
            // empty handle or one from an entity no repository stores. Callers must handle a null
            // id.
            return null;
        }

        /// <summary>
        /// Follows ObtenerId step for step, with the same repositories, the same order and the same
        /// path to IdGranPadre. The difference is that the resolved id goes to EncontrarPorId, so
        /// the result is the fully loaded system. When changing the order or the list of
        /// repositories, keep both methods the same, or the two can map one handle to different
        /// systems.
        /// </summary>
        public Sistema ObtenerPorHandle(string Handle)
        {
            // A circle match returns the loaded system at once. If EncontrarPorId finds no system
            // for that IdGranPadre, the null is returned as is and the later repositories are not
            // tried.
            var resultadoCirculo = new RepositorioCirculo(DB).ObtenerPorHandle(Handle);

            if (resultadoCirculo != null) return EncontrarPorId(resultadoCirculo.IdGranPadre);

            // Lines come second, as they do in ObtenerId.
            var resultadoLínea = new RepositorioLinea(DB).ObtenerPorHandle(Handle);

            if (resultadoLínea != null)
                return EncontrarPorId(resultadoLínea.IdGranPadre);

            // Polylines are checked before the pipe, pump and valve records, which also resolve
            // through a polyline.
            var resultadoPolilínea = new RepositorioPolilinea(DB).ObtenerPorHandle(Handle);

            if (resultadoPolilínea != null) return EncontrarPorId(resultadoPolilínea.IdGranPadre);

            // Blocks match here when the handle belongs to the block record itself.
            var resultadoBloque = new RepositorioBloque(DB).ObtenerPorHandle(Handle);

            if (resultadoBloque != null) return EncontrarPorId(resultadoBloque.IdGranPadre);

            // Dimensions give their IdGranPadre directly to the full load.
            var resultadoDimension = new RepositorioDimension(DB).ObtenerPorHandle(Handle);

            if (resultadoDimension != null) return EncontrarPorId(resultadoDimension.IdGranPadre);

            // Text records are the last of the plain geometric checks.
            var resultadoTexto = new RepositorioTextoT(DB).ObtenerPorHandle(Handle);

            if (resultadoTexto != null) return EncontrarPorId(resultadoTexto.IdGranPadre);

            // Connections pass their Circulo's IdGranPadre to the full load.
            var resultadoConexion = new RepositorioConexion(DB).ObtenerPorHandle(Handle);

            if (resultadoConexion != null) return EncontrarPorId(resultadoConexion.Circulo.IdGranPadre);

            // Deposits go through their Bloque, as they do in ObtenerId.
            var resultadoDeposito = new RepositorioDeposito(DB).ObtenerPorHandle(Handle);

            if (resultadoDeposito != null) return EncontrarPorId(resultadoDeposito.Bloque.IdGranPadre);

            // Reservoirs go through their Circulo.
            var resultadoEmbalse = new RepositorioEmbalse(DB).ObtenerPorHandle(Handle);

            if (resultadoEmbalse != null) return EncontrarPorId(resultadoEmbalse.Circulo.IdGranPadre);

            // Pipes go through their Polilinea.
            var resultadoTubería = new RepositorioTuberia(DB).ObtenerPorHandle(Handle);

            if (resultadoTubería != null) return EncontrarPorId(resultadoTubería.Polilinea.IdGranPadre);

            // Pumps are matched only by their own handle through the pump repository.
            var resultadoBomba = new RepositorioBomba(DB).ObtenerPorHandle(Handle);

            if (resultadoBomba != null) return EncontrarPorId(resultadoBomba.Polilinea.IdGranPadre);

            //no se tiene en cuenta una posible curva o patron asignado a la bomba porque se estima que no hace falta

            var resultadoValvula = new RepositorioValvula(DB).ObtenerPorHandle(Handle);

            // Valves are the final check and resolve through their Polilinea.
            if (resultadoValvula != null) return EncontrarPorId(resultadoValvula.Polilinea.IdGranPadre);

            // A handle unknown to every repository gives null, with no attempt to load any system.
            return null;
        }
    }
}
