using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace MileLio.Topografia
{
    public class CurvasNivel : EntidadBase
    {
        public string Nombre { get; set; }

        /// <summary>
        /// Only the id is stored; the form is read from collection "FormularioCurvas".
        /// </summary>
        [BsonRef(nameof(FormularioCurvas))]
        public FormularioCurvas FormularioCurvas { get; set; }
    }
}
