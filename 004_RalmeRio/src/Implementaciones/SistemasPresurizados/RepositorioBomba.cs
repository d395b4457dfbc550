/*
 * Stores Bomba records in LiteDB and finds them from drawing handles. A Bomba has no handle of its
 * own: a handle belongs to one of its drawn parts (a Dimension label, a Bloque or a Polilinea).
 * ObtenerPorHandle asks each part repository in turn and follows the part's IdPadre back to the
 * Bomba. The label, parent-system and list methods all build on that lookup.
 */
namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    using RalmeRio;
    using RalmeRio.Implementaciones.AutoCAD;
    using RalmeRio.Interfaces.SistemasPresurizados;
    using MileLio.AutoCAD;
    using MileLio.SPE.Complementos;
    using MileLio.SPE.ElementosFisicos;
    using MileLio.Topografia.Geometrias;
    using LiteDB;
    using System.Collections.Generic;
    using System.Linq;

    public class RepositorioBomba : RepositorioBase<Bomba>, IRepositorioBomba
    {
        /// <summary>
        /// Each Include replaces a stored reference with the referenced document, so without it
        /// that member would come back unloaded. The Texto and EstiloDimension includes follow the
        /// include of their label, so the label is loaded before its own references are resolved.
        /// </summary>
        public override Bomba EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<Bloque>(x => x.Bloque)
                .Include<MileLio.SPE.Complementos.Curva>(x => x.CurvaDeRend)
                .Include<MileLio.SPE.Complementos.Curva>(x => x.CurvaCaracteristica)
                .Include<Patron>(x => x.Patron)
                .Include<Patron>(x => x.PatronDePrecios)
                .Include<Dimension>(x => x.EtiquetaInferior)
                .Include<Texto>(x => x.EtiquetaInferior.Texto)
                .Include<EstiloDimension>(x => x.EtiquetaInferior.EstiloDimension)
                .Include<Dimension>(x => x.EtiquetaSuperior)
                .Include<Texto>(x => x.EtiquetaSuperior.Texto)
                .Include<EstiloDimension>(x => x.EtiquetaSuperior.EstiloDimension)
                .Include<Polilinea>(x => x.Polilinea)
                .FindOne(x => x.Id.Equals(id));
        }

        public RepositorioBomba(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// The Bomba's IdPadre is read as a Sistema id, so the system is one step above the Bomba.
        /// Returns null when the handle reaches no Bomba.
        /// </summary>
        public Sistema ObtenerGranPadre(string handle)
        {
            RepositorioSistema rSistema = new RepositorioSistema(DB);
            Bomba b = ObtenerPorHandle(handle);
            if (b != null)
            {
                return rSistema.EncontrarPorId(b.IdPadre);
            }
            else return null;
        }

        /// <summary>
        /// Parts are tried in a fixed order (Dimension, then Bloque, then Polilinea), and the first
        /// hit wins. A handle found in none of them gives null.
        /// </summary>
        public Bomba ObtenerPorHandle(string Handle)
        {
            RepositorioDimension rDimension = new RepositorioDimension(DB);
            RepositorioBloque rBloque = new RepositorioBloque(DB);
            RepositorioPolilinea rPolilinea = new RepositorioPolilinea(DB);
            Dimension d = rDimension.ObtenerPorHandle(Handle);
            if (d != null)
                return this.EncontrarPorId(d.IdPadre);
            Bloque b = rBloque.ObtenerPorHandle(Handle);
            if (b != null)
                return this.EncontrarPorId(b.IdPadre);
            Polilinea p = rPolilinea.ObtenerPorHandle(Handle);
            if (p != null)
                return this.EncontrarPorId(p.IdPadre);
            return null;
        }

        public Dimension ObtenerEtiquetaTuberiaInferior(string handle)
        {
            Bomba b = ObtenerPorHandle(handle);
            if (b != null)
            {
                return b.EtiquetaInferior;
            }
            else return null;
        }

        public Dimension ObtenerEtiquetaTuberiaSuperior(string handle)
        {
            Bomba b = ObtenerPorHandle(handle);
            if (b != null)
            {
                return b.EtiquetaSuperior;
            }
            else return null;
        }

        /// <summary>
        /// Both parent and name must match; if several records share them, FindOne returns only
        /// one.
        /// </summary>
        public Bomba ObtenerPorNombre(ObjectId IdPadre, string Nombre)
        {
            return Collection.FindOne(x => x.IdPadre.Equals(IdPadre) && x.Nombre.Equals(Nombre));
        }

        /// <summary>
        /// The element has no handle of its own: each handle is resolved through its drawn parts,
        /// and only the elements of the given system (their IdPadre) are kept, once each.
        /// </summary>
        public List<Bomba> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Several handles of one Bomba, for example its block and its polyline, resolve to the
            // same record. Grouping by Id and taking the first keeps it once, at the position of
            // its first handle.
            return Handles.Select(ObtenerPorHandle).Where(x => x != null && x.IdPadre.Equals(IdGranPadre)).GroupBy(x => x.Id).Select(x => x.First()).ToList();
        }
    }
}
