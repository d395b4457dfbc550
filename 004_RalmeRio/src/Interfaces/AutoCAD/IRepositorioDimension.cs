/*
 * Repository contract for Dimension records under a Sistema, adding a lookup of the Tuberia tied
 * to a handle.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia;

namespace RalmeRio.Interfaces.AutoCAD
{
    public interface IRepositorioDimension : IRepositorioGeometriaBase<Dimension, Sistema>
    {
        Tuberia ObtenerTuberia(string handle);
    }
}
