/*
 * Repository contract for Linea records whose grand parent is a Reticula, adding handle lookups of
 * the related FormularioReticula and Perfil.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Lineas
{
    public interface IRepositorioLineaPerfilReticula : IRepositorioGeometriaBase<Linea, Reticula>
    {
        FormularioReticula ObtenerFormularioReticula(string Handle);
        Perfil ObtenerPerfil(string Handle);
    }
}
