/*
 * Pairs five WPF colors with four numeric values and a unit label; Opciones holds it without
 * BsonRef, so LiteDB stores it embedded inside the Opciones document.
 */
using System.Windows.Media;

namespace MileLio.SPE.DTO
{
    public class Leyenda
    {
        public string Unidad { get; set; }
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public Color Color3 { get; set; }
        public Color Color4 { get; set; }
        public Color Color5 { get; set; }
        public double Valor1 { get; set; }
        public double Valor2 { get; set; }
        public double Valor3 { get; set; }
        public double Valor4 { get; set; }
    }
}
