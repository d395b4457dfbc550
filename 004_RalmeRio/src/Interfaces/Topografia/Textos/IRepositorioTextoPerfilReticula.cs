/*
 * Repository contract for Texto records whose grand parent is a Reticula, adding handle lookups of
 * the related FormularioReticula and Perfil.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;

namespace RalmeRio.Interfaces.Topografia.Textos
{
    public interface IRepositorioTextoPerfilReticula : IRepositorioTextoBase<Texto, Reticula>
    {
        FormularioReticula ObtenerFormularioReticula(string Handle);
        Perfil ObtenerPerfil(string Handle);
    }
}
