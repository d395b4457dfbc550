/*
 * Repository contract for Valvula records under a Sistema. It adds handle lookups for the upper
 * and lower Dimension labels, and a lookup by name plus parent ObjectId.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public interface IRepositorioValvula : IRepositorioGeometriaBase<Valvula, Sistema>
    {
        Dimension ObtenerEtiquetaSuperior(string handle);
        Dimension ObtenerEtiquetaInferior(string handle);
        Valvula ObtenerPorNombre(LiteDB.ObjectId IdPadre, string Nombre);
    }
}
