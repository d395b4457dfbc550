using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace MileLio.Topografia
{
    public class Seccionamientos : EntidadBase
    {
        public string Nombre { get; set; }

        /// <summary>
        /// Only the id is stored; the form is read from collection "FormularioSecciones".
        /// </summary>
        [BsonRef(nameof(FormularioSecciones))]
        public FormularioSecciones FormularioSecciones { get; set; }
    }
}
