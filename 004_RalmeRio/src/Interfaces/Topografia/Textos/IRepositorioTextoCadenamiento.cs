/*
 * Repository contract for Texto records under an Eje, built on IRepositorioTextoBase. A handle
 * resolves the related FormularioEje or Cadenamiento, and a handle list yields Cadenamiento
 * objects.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using System.Collections.Generic;

namespace RalmeRio.Interfaces.Topografia.Textos
{
    public interface IRepositorioTextoCadenamiento : IRepositorioTextoBase<Texto, Eje>
    {
        FormularioEje ObtenerFormularioEje(string Handle);
        Cadenamiento ObtenerCadenamiento(string Handle);
        List<Cadenamiento> ObtenerCadenamientos(List<string> Handles);
    }
}
