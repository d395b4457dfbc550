using MileLio.BaseDatos;
using System;

namespace MileLio.Topografia.Geometrias
{
    /// <summary>
    /// Referenced from FormularioGeografico.Poligonos and FormularioTriangulacion.Contornos, both
    /// in collection "Poligono".
    /// </summary>
    public class Poligono : GeometriaBase
    {
        public Tuple<double, double, double>[] Vertices { get; set; }
    }
}
