/*
 * Stores Tuberia records in LiteDB and maps a drawing handle to a pipe, and from there to its end
 * connections, tank, reservoir, labels or system. ObtenerPorHandle finds the dimension, block or
 * polyline that carries the handle and loads the pipe from that part's IdPadre. Every pipe it
 * returns comes through the EncontrarPorId override, so its referenced parts arrive loaded. Each
 * single handle-based lookup starts from ObtenerPorHandle and returns null when that call does.
 */
using RalmeRio.Implementaciones.AutoCAD;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using LiteDB;
using System.Collections.Generic;
using System.Linq;


namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioTuberia : RepositorioBase<Tuberia>, IRepositorioTuberia
    {
        public RepositorioTuberia(ILiteDatabase db) : base(db)
        {

        }

        /// <summary>
        /// Include loads the block, the minor losses, both label dimensions with their text and
        /// dimension style, and the polyline. FindOne gives null when no pipe has the id.
        /// </summary>
        public override Tuberia EncontrarPorId(ObjectId id)
        {
            //definir controles Include, es decir las foeignkeys
            return Collection
                .Include(x => x.Bloque)
                .Include(x => x.PerdidasMenores)
                .Include(x => x.EtiquetaSuperior)
                .Include(x => x.EtiquetaSuperior.Texto)
                .Include(x => x.EtiquetaSuperior.EstiloDimension)
                .Include(x => x.EtiquetaInferior)
                .Include(x => x.EtiquetaInferior.Texto)
                .Include(x => x.EtiquetaInferior.EstiloDimension)
                .Include(x => x.Polilinea)
                .FindOne(x => x.Id.Equals(id));
        }

        public Conexion ObtenerConexionInicial(string handle)
        {
            var repCon = new RepositorioConexion(DB);
            var tub = ObtenerPorHandle(handle);
            if (tub != null)
                return repCon.EncontrarPorId(tub.Inicial);
            return null;
        }

        public Conexion ObtenerConexionFinal(string handle)
        {
            var repCon = new RepositorioConexion(DB);
            var tub = ObtenerPorHandle(handle);
            if (tub != null)
                return repCon.EncontrarPorId(tub.Final);
            return null;
        }

        public Deposito ObtenerDeposito(string handle)
        {
            var repDep = new RepositorioDeposito(DB);
            var tub = ObtenerPorHandle(handle);
            Deposito dep = null;
            if (tub != null)
            {
                // Inicial is tried first, and Final only when Inicial is not a tank, so a pipe
                // with tanks at both ends yields the tank at Inicial.
                dep = repDep.EncontrarPorId(tub.Inicial);
                if (dep == null)
                {
                    dep = repDep.EncontrarPorId(tub.Final);
                }
            }
            return dep;
        }

        public Embalse ObtenerEmbalse(string handle)
        {
            var repEmb = new RepositorioEmbalse(DB);
            var tub = ObtenerPorHandle(handle);
            Embalse emb = null;
            if (tub != null)
            {
                emb = repEmb.EncontrarPorId(tub.Inicial);
                if (emb == null)
                {
                    // Same order as for tanks: the Final end is consulted only when the Inicial
                    // end is not a reservoir.
                    emb = repEmb.EncontrarPorId(tub.Final);
                }
            }
            return emb;
        }

        public Dimension ObtenerEtiquetaTuberiaInferior(string handle)
        {
            var tub = ObtenerPorHandle(handle);
            if (tub != null)
            {
                // The label comes from the pipe loaded with its Includes, so its Texto and
                // EstiloDimension are already filled in.
                return tub.EtiquetaInferior;
            }
            return null;
        }

        public Dimension ObtenerEtiquetaTuberiaSuperior(string handle)
        {
            var tub = ObtenerPorHandle(handle);
            if (tub != null)
            {
                return tub.EtiquetaSuperior;
            }
            return null;
        }

        public Sistema ObtenerGranPadre(string handle)
        {
            var repSis = new RepositorioSistema(DB);
            var tub = ObtenerPorHandle(handle);
            if (tub != null)
            {
                // For a pipe, IdPadre is the system id, the same field ObtenerLista filters on.
                var sis = repSis.EncontrarPorId(tub.IdPadre);
                return sis;
            }
            return null;
        }

        public Tuberia ObtenerPorHandle(string Handle)
        {
            var repDim = new RepositorioDimension(DB);
            var repBlo = new RepositorioBloque(DB);
            var repPol = new RepositorioPolilinea(DB);

            // Parts are tried in the order dimension, block, polyline, and the first match wins.
            // If that part's IdPadre is not a pipe id, the result is null and the later parts are
            // not tried.
            var dim = repDim.ObtenerPorHandle(Handle);
            if (dim != null)
                return EncontrarPorId(dim.IdPadre);

            var blo = repBlo.ObtenerPorHandle(Handle);
            if (blo != null)
                return EncontrarPorId(blo.IdPadre);

            var pol = repPol.ObtenerPorHandle(Handle);
            if (pol != null)
                return EncontrarPorId(pol.IdPadre);

            return null;
        }

        /// <summary>
        /// Both the parent id and the name must match; when several pipes do, FindOne returns just
        /// one of them.
        /// </summary>
        public Tuberia ObtenerPorNombre(ObjectId IdPadre, string Nombre) => Collection.FindOne(x => x.IdPadre.Equals(IdPadre) && x.Nombre.Equals(Nombre));

        /// <summary>
        /// The element has no handle of its own: each handle is resolved through its drawn parts,
        /// and only the elements of the given system (their IdPadre) are kept, once each.
        /// </summary>
        public List<Tuberia> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Example: handles for pipe A's dimension, pipe A's block and pipe B's polyline
            // resolve to A, A, B. Grouping by Id then keeps the first of each, in order of first
            // appearance, giving [A, B]. Each handle can cost up to three part lookups plus one
            // pipe load.
            return Handles.Select(ObtenerPorHandle).Where(x => x != null && x.IdPadre.Equals(IdGranPadre)).GroupBy(x => x.Id).Select(x => x.First()).ToList();
        }
    }
}
