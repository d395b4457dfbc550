using MileLio.SPE.Complementos;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    /// <summary>
    /// Patterns: only the base operations.
    /// </summary>
    public interface IRepositorioPatron : IRepositorioBase<Patron>
    {
    }
}
