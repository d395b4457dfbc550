using MileLio.Topografia.Extra;

namespace RalmeRio.Interfaces.Topografia.Extra
{
    /// <summary>
    /// Profiles, found by id with their lines, graduation, frame and profile lines.
    /// </summary>
    public interface IRepositorioPerfil : IRepositorioBase<Perfil>
    {
    }
}
