using MileLio.SPE.Complementos;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    /// <summary>
    /// Curves of a pressurized system: only the base operations.
    /// </summary>
    public interface IRepositorioCurva : IRepositorioBase<Curva>
    {
    }
}
