using MileLio.SPE.ElementosFisicos;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
    /// <summary>
    /// Network options, found by id with their patterns and legends.
    /// </summary>
    public interface IRepositorioOpciones : IRepositorioBase<Opciones>
    {
    }
}
