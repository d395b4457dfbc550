/*
 * Stores one layer's settings as an entity: its name, the Act flag, a WPF Color, a transparency
 * value, and Tipo and Grosor as text.
 */
using MileLio.BaseDatos;
using System.Windows.Media;

namespace MileLio.AutoCAD
{
    public class Capa : EntidadBase
    {
        public string Nombre { get; set; }
        public bool Act { get; set; }
        public Color Color { get; set; }
        public double Transparencia { get; set; }
        public string Tipo { get; set; }
        public string Grosor { get; set; }
    }
}
