using MileLio.Topografia.Extra;

namespace RalmeRio.Interfaces.Topografia.Extra
{
    /// <summary>
    /// Cross sections, found by id with their drawn parts.
    /// </summary>
    public interface IRepositorioSeccion : IRepositorioBase<Seccion>
    {
    }
}
