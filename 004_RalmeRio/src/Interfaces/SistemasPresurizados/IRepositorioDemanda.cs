using MileLio.SPE.ElementosFisicos;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    /// <summary>
    /// Demands, found by id together with their pattern.
    /// </summary>
    public interface IRepositorioDemanda : IRepositorioBase<Demanda>
    {
    }
}
