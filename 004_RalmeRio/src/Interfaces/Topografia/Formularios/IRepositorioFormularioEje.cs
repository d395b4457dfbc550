using MileLio.Topografia.Formularios;

namespace RalmeRio.Interfaces.Topografia.Formularios
{
    /// <summary>
    /// FormularioEje settings, found by id with their layers, styles and the parts they refer to.
    /// </summary>
    public interface IRepositorioFormularioEje : IRepositorioBase<FormularioEje>
    {
    }
}
