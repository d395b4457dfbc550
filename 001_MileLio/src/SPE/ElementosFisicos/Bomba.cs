using MileLio.SPE.Complementos;
using LiteDB;

namespace MileLio.SPE.ElementosFisicos
{
    public class Bomba : ElementoT
    {
        [BsonRef(nameof(Patron))]
        public Patron Patron { get; set; }

        /// <summary>
        /// Both patterns reference collection "Patron" and may hold the same id.
        /// </summary>
        [BsonRef(nameof(Patron))]
        public Patron PatronDePrecios { get; set; }

        /// <summary>
        /// nameof keeps only the type name, so any type called Curva maps to collection "Curva".
        /// </summary>
        [BsonRef(nameof(Curva))]
        public Curva CurvaCaracteristica { get; set; } 

        [BsonRef(nameof(Curva))]
        public Curva CurvaDeRend { get; set; }

        public double PerdidasUnitarias { get; set; }

        public double Potencia { get; set; }

        public double VelocidadRelativa { get; set; }

        public double PrecioEnergia { get; set; }

        public double Caudal { get; set; }

        public double AlturaManometrica { get; set; }

        public double Calidad { get; set; }

        public string Estado { get; set; }
    }
}
