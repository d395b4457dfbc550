using MileLio.SPE.Complementos;
using System.Collections.Generic;
using LiteDB;

namespace MileLio.SPE.ElementosFisicos
{
    public class Conexion : ElementoC
    {
        public double DemandaBase { get; set; }

        public double CoeficienteEmisor { get; set; }

        [BsonRef(nameof(Demanda))]
        public List<Demanda> Demandas { get; set; }

        [BsonRef(nameof(Patron))]
        public Patron Patron { get; set; }

        public double CategoriaDeDemanda { get; set; }

        public double DemandaActual { get; set; }

        public double AlturaTotal { get; set; }

        public double Presion { get; set; }

        public double Calidad { get; set; }

        /// <summary>
        /// Stored as a string, not a BsonRef, so Include does not resolve it, unlike Patron.
        /// </summary>
        public string IdPatronDeDemanda { get; set; }
    }
}
