/*
 * Repository contract for Conexion under a Sistema that adds a label lookup by handle and a lookup
 * by name within a parent.
 */
using MileLio.SPE.ElementosFisicos;
using LiteDB;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public interface IRepositorioConexion : RalmeRio.Interfaces.IRepositorioGeometriaBase<Conexion, Sistema>
    {
        EtiquetaConexion ObtenerEtiqueta(string handle);
        Conexion ObtenerPorNombre(ObjectId IdPadre, string Nombre);
    }
}
