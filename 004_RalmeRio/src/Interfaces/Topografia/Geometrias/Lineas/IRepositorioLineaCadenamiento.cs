/*
 * Repository contract for Linea records under an Eje. A handle yields the related FormularioEje or
 * Cadenamiento, and a list of handles yields a list of Cadenamiento.
 */
using RalmeRio.Interfaces;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using System.Collections.Generic;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Lineas
{
    public interface IRepositorioLineaCadenamiento : IRepositorioGeometriaBase<Linea, Eje>
    {
        FormularioEje ObtenerFormularioEje(string Handle);
        Cadenamiento ObtenerCadenamiento(string Handle);
        List<Cadenamiento> ObtenerCadenamientos(List<string> Handles);
    }
}
