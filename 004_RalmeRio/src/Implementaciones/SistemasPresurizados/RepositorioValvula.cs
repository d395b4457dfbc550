/*
 * Stores Valvula records in LiteDB and maps a drawing handle to a valve, and from there to its end
 * connections, tank, reservoir, labels or system. ObtenerPorHandle finds the dimension, block or
 * polyline that carries the handle and loads the valve from that part's IdPadre through the
 * EncontrarPorId override, so referenced parts arrive loaded. Each single handle-based lookup
 * starts from ObtenerPorHandle and returns null when that call does. ObtenerLista resolves many
 * handles to distinct valves of one system.
 */
using RalmeRio.Implementaciones.AutoCAD;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using LiteDB;
using System.Collections.Generic;
using System.Linq;


namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioValvula : RepositorioBase<Valvula>, IRepositorioValvula
    {
        public RepositorioValvula(ILiteDatabase db) : base(db)
        {
        }

        public override Valvula EncontrarPorId(ObjectId id)
        {
            // Include loads the block, both label dimensions with their text and dimension style,
            // and the polyline. FindOne gives null when no valve has the id.
            return Collection
                .Include(x => x.Bloque)
                .Include(x => x.EtiquetaInferior)
                .Include(x => x.EtiquetaInferior.Texto)
                .Include(x => x.EtiquetaInferior.EstiloDimension)
                .Include(x => x.EtiquetaSuperior)
                .Include(x => x.EtiquetaSuperior.Texto)
                .Include(x => x.EtiquetaSuperior.EstiloDimension)
                .Include(x => x.Polilinea)
                .FindOne(x => x.Id.Equals(id));
        }

        public Conexion ObtenerConexionInicial(string handle)
        {
            var repCon = new RepositorioConexion(DB);
            var val = ObtenerPorHandle(handle);
            // Inicial and Final hold connection ids, which are also tried as tank and reservoir
            // ids below.
            if (val != null)
                return repCon.EncontrarPorId(val.Inicial);
            return null;
        }

        public Conexion ObtenerConexionFinal(string handle)
        {
            var repCon = new RepositorioConexion(DB);
            var val = ObtenerPorHandle(handle);
            if (val != null)
                return repCon.EncontrarPorId(val.Final);
            return null;
        }

        public Deposito ObtenerDeposito(string handle)
        {
            var repDep = new RepositorioDeposito(DB);
            var val = ObtenerPorHandle(handle);
            Deposito dep = null;
            if (val != null)
            {
                // Inicial is tried first, and Final only when Inicial is not a tank, so a valve
                // between two tanks yields the tank at Inicial.
                dep = repDep.EncontrarPorId(val.Inicial);
                if (dep == null)
                {
                    dep = repDep.EncontrarPorId(val.Final);
                }
            }
            return dep;
        }

        public Embalse ObtenerEmbalse(string handle)
        {
            var repEmb = new RepositorioEmbalse(DB);
            var val = ObtenerPorHandle(handle);
            Embalse emb = null;
            if (val != null)
            {
                // The same order applies to reservoirs: Final is consulted only when Inicial
                // matches none.
                emb = repEmb.EncontrarPorId(val.Inicial);
                if (emb == null)
                {
                    emb = repEmb.EncontrarPorId(val.Final);
                }
            }
            return emb;
        }

        public Dimension ObtenerEtiquetaInferior(string handle)
        {
            var val = ObtenerPorHandle(handle);
            if (val != null)
            {
                // The label comes from the valve loaded with its Includes, so its Texto and
                // EstiloDimension are already filled in.
                return val.EtiquetaInferior;
            }
            return null;
        }

        public Dimension ObtenerEtiquetaSuperior(string handle)
        {
            var val = ObtenerPorHandle(handle);
            if (val != null)
            {
                return val.EtiquetaSuperior;
            }
            return null;
        }

        public Sistema ObtenerGranPadre(string handle)
        {
            var repSis = new RepositorioSistema(DB);
            var val = ObtenerPorHandle(handle);
            if (val != null)
            {
                // For a valve, IdPadre is the system id, the same field ObtenerLista filters on.
                var sis = repSis.EncontrarPorId(val.IdPadre);
                return sis;
            }
            return null;
        }

        public Valvula ObtenerPorHandle(string Handle)
        {
            // Parts are tried in the order dimension, block, polyline, and each later repository
            // is built only when the earlier lookup found nothing. Once a part matches, its
            // IdPadre decides the result, even when that gives null.
            var repDim = new RepositorioDimension(DB);
            var dim = repDim.ObtenerPorHandle(Handle);
            if (dim != null)
                return EncontrarPorId(dim.IdPadre);
            else
            {
                var repBlo = new RepositorioBloque(DB);
                var blo = repBlo.ObtenerPorHandle(Handle);
                if (blo != null)
                    return EncontrarPorId(blo.IdPadre);
                else
                {
                    var repPol = new RepositorioPolilinea(DB);
                    var pol = repPol.ObtenerPorHandle(Handle);
                    if (pol != null)
                        return EncontrarPorId(pol.IdPadre);
                    return null;
                }
            }
        }

        /// <summary>
        /// Both the parent id and the name must match; when several valves do, FindOne returns just
        /// one of them.
        /// </summary>
        public Valvula ObtenerPorNombre(ObjectId IdPadre, string Nombre) => Collection.FindOne(x => x.IdPadre.Equals(IdPadre) && x.Nombre.Equals(Nombre));

        /// <summary>
        /// The element has no handle of its own: each handle is resolved through its drawn parts,
        /// and only the elements of the given system (their IdPadre) are kept, once each.
        /// </summary>
        public List<Valvula> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Example: handles for valve V's block, valve V's polyline and a handle matching
            // nothing resolve to V, V, null. The null is dropped, and grouping by Id keeps the
            // first V, giving [V]. An empty Handles list gives an empty list.
            return Handles.Select(ObtenerPorHandle).Where(x => x != null && x.IdPadre.Equals(IdGranPadre)).GroupBy(x => x.Id).Select(x => x.First()).ToList();
        }
    }
}
