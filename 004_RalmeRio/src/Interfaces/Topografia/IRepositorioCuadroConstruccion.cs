using MileLio.Topografia;

namespace RalmeRio.Interfaces.Topografia
{
    /// <summary>
    /// Construction tables, found by id with their form.
    /// </summary>
    public interface IRepositorioCuadroConstruccion : IRepositorioBase<CuadroConstruccion>
    {
    }
}
