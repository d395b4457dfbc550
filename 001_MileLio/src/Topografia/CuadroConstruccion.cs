using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace MileLio.Topografia
{
    public class CuadroConstruccion : EntidadBase
    {
        public string Nombre { get; set; }

        /// <summary>
        /// Only the form's id is stored here; it lives in collection "FormularioCuadro".
        /// </summary>
        [BsonRef(nameof(FormularioCuadro))]
        public FormularioCuadro FormularioCuadro { get; set; }
    }
}
