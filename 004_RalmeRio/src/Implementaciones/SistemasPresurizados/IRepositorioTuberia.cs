/*
 * Repository contract for Tuberia records whose grand parent is a Sistema. Besides the inherited
 * handle lookups, each added method resolves a related Dimension, Conexion, Embalse or Deposito
 * from one handle string, or finds a Tuberia by name plus parent ObjectId.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public interface IRepositorioTuberia : IRepositorioGeometriaBase<Tuberia, Sistema>
    {
        Dimension ObtenerEtiquetaTuberiaSuperior(string handle);
        Dimension ObtenerEtiquetaTuberiaInferior(string handle);
        Tuberia ObtenerPorNombre(LiteDB.ObjectId IdPadre, string Nombre);
        Embalse ObtenerEmbalse(string handle);
        Deposito ObtenerDeposito(string handle);
        Conexion ObtenerConexionInicial(string handle);
        Conexion ObtenerConexionFinal(string handle);
    }
}
