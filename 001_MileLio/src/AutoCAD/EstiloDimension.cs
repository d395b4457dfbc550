using MileLio.BaseDatos;

namespace MileLio.AutoCAD
{
    /// <summary>
    /// Stored copy of a dimension style from the drawing, found again through Handle.
    /// </summary>
    public class EstiloDimension : EntidadBase
    {
        /// <summary>
        /// Normbre del Estilo de dimension
        /// </summary>
        public string Nombre { get; set; }
        /// <summary>
        /// Posición vertical del Texto respecto a la línea de cota:
        /// 0 - Centrado
        /// 1 - Arriba
        /// 2 - Debajo
        /// 3 - Lejos de abajo
        /// </summary>
        public int Dimtad { get; set; }
        /// <summary>
        /// Posición horizontal del Texto:
        /// 0 - Centrado
        /// 1 - Primera extensión anexada
        /// 2 - Segunda extensión anexada
        /// 3 - Primera extensión anexada más encima
        /// 4 - Segunda extensión anexada más encima
        /// </summary>
        public int Dimjust { get; set; }
        /// <summary>
        /// Posición y dirección del Texto:
        /// 0 - Horizontal
        /// 1 - Alineado con la línea de cota
        /// </summary>
        public bool Dimtih { get; set; }
        /// <summary>
        /// Supress dimesnion line 1
        /// </summary>
        public bool Dimsd1 { get; set; }
        /// <summary>
        /// Supress dimesnion line 2
        /// </summary>
        public bool Dimsd2 { get; set; }
        /// <summary>
        /// Supress Extension Line 1
        /// </summary>
        public bool Dimse1 { get; set; }
        /// <summary>
        /// Supress Extension Line 2
        /// </summary>
        public bool Dimse2 { get; set; }
        /// <summary>
        /// Identificador unico en el DWG
        /// </summary>
        public string Handle { get; set; }
    }
}
