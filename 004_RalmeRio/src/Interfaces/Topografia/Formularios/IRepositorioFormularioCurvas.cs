using MileLio.Topografia.Formularios;

namespace RalmeRio.Interfaces.Topografia.Formularios
{
    /// <summary>
    /// FormularioCurvas settings, found by id with their layers, styles and the parts they refer to.
    /// </summary>
    public interface IRepositorioFormularioCurvas : IRepositorioBase<FormularioCurvas>
    {
    }
}
