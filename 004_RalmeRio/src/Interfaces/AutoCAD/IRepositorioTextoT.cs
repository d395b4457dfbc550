/*
 * Repository contract for Texto records, built directly on the base repository. Each lookup takes
 * one handle string and returns the Texto itself or a related Superficie, Punto, Curva,
 * Cadenamiento or Eje.
 */
using RalmeRio.Interfaces;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Geometrias;

namespace RalmeRio.Interfaces.AutoCAD
{
    public interface IRepositorioTextoT : IRepositorioBase<Texto>
    {
        Superficie ObtenerGranPadre(string handle);
        Texto ObtenerPorHandle(string handle);
        Punto ObtenerPunto(string handle);
        Curva ObtenerCurva(string handle);
        Cadenamiento ObtenerCadenamiento(string handle);
        Eje ObtenerEje(string handle);
    }
}
