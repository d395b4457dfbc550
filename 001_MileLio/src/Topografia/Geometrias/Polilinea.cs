using MileLio.BaseDatos;
using System;

namespace MileLio.Topografia.Geometrias
{
    /// <summary>
    /// Referenced by FormularioEje.EjePrincipal and FormularioGeografico.Polilineas; the vertices
    /// stay inline, in order.
    /// </summary>
    public class Polilinea : GeometriaBase
    {
        public Tuple<double, double, double>[] Vertices { get; set; }
    }
}
