/*
 * Looks up Circulo records by handle and walks from a Circulo to the records above it: its IdPadre
 * names a Conexion and its IdGranPadre names a Sistema. The label and numbering methods go through
 * ObtenerConexion, so each returns null when either the circle or its connection is missing.
 */
namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    using RalmeRio;
    using RalmeRio.Interfaces.SistemasPresurizados;
    using MileLio.AutoCAD;
    using MileLio.SPE.ElementosFisicos;
    using MileLio.Topografia.Geometrias;
    using LiteDB;
    using System.Collections.Generic;
    using System.Linq;

    public class RepositorioCirculo : RepositorioBase<Circulo>, IRepositorioCirculo
    {
        public RepositorioCirculo(ILiteDatabase db) : base(db)
        {
        }

        public Conexion ObtenerConexion(string Handle)
        {
            RepositorioConexion rConexion = new RepositorioConexion(DB);
            Circulo c = ObtenerPorHandle(Handle);
            if (c != null)
            {
                return rConexion.EncontrarPorId(c.IdPadre);
            }
            else return null;
        }

        public EtiquetaConexion ObtenerEtiquetaConexion(string Handle)
        {
            Conexion c = ObtenerConexion(Handle);
            if (c != null)
            {
                return c.EtiquetaConexion;
            }
            else return null;
        }

        public Sistema ObtenerGranPadre(string Handle)
        {
            RepositorioSistema rSistema = new RepositorioSistema(DB);
            Circulo c = ObtenerPorHandle(Handle);
            if (c != null)
            {
                // The system comes straight from the circle's own IdGranPadre, without passing
                // through the Conexion.
                return rSistema.EncontrarPorId(c.IdGranPadre);
            }
            else return null;
        }

        public Texto ObtenerNumeracion(string Handle)
        {
            RepositorioTextoSistema rTextoSistema = new RepositorioTextoSistema(DB);
            Conexion c = ObtenerConexion(Handle);
            if (c != null)
            {
                return c.Numeracion;
            }
            else return null;
        }

        public Circulo ObtenerPorHandle(string Handle)
        {
            // FindOne gives one matching Circulo, or null when no record has this handle.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        /// <summary>
        /// Only the listed handles under the given system.
        /// </summary>
        public List<Circulo> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // A skip of 0 and a limit of int.MaxValue return every match. Handles with no circle,
            // or whose circle sits under another system, are simply left out.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre), 0, int.MaxValue).ToList();
        }
    }
}
