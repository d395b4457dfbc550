using MileLio.BaseDatos;
using System;

namespace MileLio.Topografia.Geometrias
{
    /// <summary>
    /// Collection "Linea" is shared by Cadenamiento.Linea and by Seccion's axis, cover and row
    /// lines.
    /// </summary>
    public class Linea : GeometriaBase
    {
        public Tuple<double, double, double> PuntoInicial { get; set; }

        public Tuple<double, double, double> PuntoFinal { get; set; }
    }
}
