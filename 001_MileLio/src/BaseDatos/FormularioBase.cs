/*
 * FormularioBase keeps a named form's layer name and arrays of Capa and EstiloTexto references;
 * FormularioReticulaBase adds a scale factor, horizontal and vertical graduation steps, four
 * margins, a decimal count and two flags.
 */
using MileLio.AutoCAD;
using LiteDB;

namespace MileLio.BaseDatos
{
    public class FormularioBase : EntidadBase
    {
        public string Nombre { get; set; }
        public string NombreCapa { get; set; }
        /// <summary>
        /// Saved as references into the Capa collection; a load without Include returns each Capa
        /// with only its Id.
        /// </summary>
        [BsonRef("Capa")]
        public Capa[] Capas { get; set; }
        [BsonRef("EstiloTexto")]
        public EstiloTexto[] Estilos { get; set; }
    }

    public class FormularioReticulaBase : FormularioBase
    {
        public double Escalar { get; set; }
        public double GraduacionHorizontal { get; set; }
        public double GraduacionVertical { get; set; }
        public double HolguraTop { get; set; }
        public double HolguraDown { get; set; }
        public double HolguraLeft { get; set; }
        public double HolguraRight { get; set; }
        public int Decimales { get; set; }
        public bool MantenerInsercion { get; set; }

        public bool Estilo { get; set; }
    }

}
