/*
 * Repository contract for Polilinea records whose grand parent is a Reticula, adding handle
 * lookups for the related Perfil and FormularioReticula.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias
{
    public interface IRepositorioPolilineaPerfilReticula : IRepositorioGeometriaBase<Polilinea, Reticula>
    {
        Perfil ObtenerPerfil(string Handle);
        FormularioReticula ObtenerFormularioReticula(string Handle);
    }
}
