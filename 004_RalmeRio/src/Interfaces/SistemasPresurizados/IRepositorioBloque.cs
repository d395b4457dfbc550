/*
 * Repository contract for Bloque records under a Sistema, adding a handle lookup of the related
 * Tuberia.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    public interface IRepositorioBloque : IRepositorioGeometriaBase<Bloque, Sistema>
    {
        Tuberia ObtenerTuberia(string handle);
    }
}
