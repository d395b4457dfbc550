/*
 * A named text style holding its Fuente string and a Handle.
 */
using MileLio.BaseDatos;

namespace MileLio.AutoCAD
{
    public class EstiloTexto : EntidadBase
    {
        public string Nombre { get; set; }
        public string Fuente { get; set; }
        public string Handle { get; set; }
    }
}
