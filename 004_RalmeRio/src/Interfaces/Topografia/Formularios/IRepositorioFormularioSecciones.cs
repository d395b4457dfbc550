using MileLio.Topografia.Formularios;

namespace RalmeRio.Interfaces.Topografia.Formularios
{
    /// <summary>
    /// FormularioSecciones settings, found by id with their layers, styles and the parts they refer to.
    /// </summary>
    public interface IRepositorioFormularioSecciones : IRepositorioBase<FormularioSecciones>
    {
    }
}
