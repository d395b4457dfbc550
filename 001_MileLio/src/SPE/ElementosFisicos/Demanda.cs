using MileLio.BaseDatos;
using MileLio.SPE.Complementos;
using LiteDB;

namespace MileLio.SPE.ElementosFisicos
{
    public class Demanda : EntidadBase
    {
        public string Nombre { get; set; }

        public double DemandaBase { get; set; }

        public string Categoria { get; set; }

        /// <summary>
        /// Only the pattern's id is stored, in collection "Patron".
        /// </summary>
        [BsonRef(nameof(Patron))]
        public Patron Patron { get; set; }

        public int Act { get; set; }
    }
}
