using MileLio.Topografia.Formularios;

namespace RalmeRio.Interfaces.Topografia.Formularios
{
    /// <summary>
    /// FormularioReticula settings, found by id with their layers, styles and the parts they refer to.
    /// </summary>
    public interface IRepositorioFormularioReticula : IRepositorioBase<FormularioReticula>
    {
    }
}
