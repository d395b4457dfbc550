using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace MileLio.Topografia
{
    public class Eje : EntidadBase
    {
        public string Nombre { get; set; }

        /// <summary>
        /// Only the id is stored; the form is read from collection "FormularioEje".
        /// </summary>
        [BsonRef(nameof(FormularioEje))]
        public FormularioEje FormularioEje { get; set; }
    }
}
