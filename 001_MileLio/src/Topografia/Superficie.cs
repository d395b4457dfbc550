using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace MileLio.Topografia
{
    public class Superficie : EntidadBase
    {
        public string Nombre { get; set; }

        /// <summary>
        /// Each hop of the Superficie tree is a reference, so a full load needs one Include per
        /// level.
        /// </summary>
        [BsonRef(nameof(FormularioGeografico))]
        public FormularioGeografico FormularioGeografico { get; set; }
    }
}
