using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace MileLio.Topografia
{
    public class Reticula : EntidadBase
    {
        public string Nombre { get; set; }

        /// <summary>
        /// Only the id is stored; the form is read from collection "FormularioReticula".
        /// </summary>
        [BsonRef(nameof(FormularioReticula))]
        public FormularioReticula FormularioReticula { get; set; }

    }
}
