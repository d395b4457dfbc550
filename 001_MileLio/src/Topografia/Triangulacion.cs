using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace MileLio.Topografia
{
    public class Triangulacion : EntidadBase
    {
        public string Nombre { get; set; }

        /// <summary>
        /// Only the id is stored; the form is read from collection "FormularioTriangulacion".
        /// </summary>
        [BsonRef (nameof(FormularioTriangulacion))]
        public FormularioTriangulacion FormularioTriangulacion { get; set; }
    }
}
