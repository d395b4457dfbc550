using MileLio.BaseDatos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;

namespace MileLio.Topografia.Extra
{
    public class Seccion : PerfilBase
    {
        [BsonRef(nameof(Linea))]
        public Linea Eje { get; set; }

        /// <summary>
        /// Instalaciones and Dren both point into collection "Circulo".
        /// </summary>
        [BsonRef(nameof(Circulo))]
        public List<Circulo> Instalaciones { get; set; }

        [BsonRef(nameof(Linea))]
        public List<Linea> Recubierta { get; set; }

        [BsonRef(nameof(Circulo))]
        public Circulo Dren { get; set; }

        /// <summary>
        /// Eje, Recubierta and HilerasAisladoras all point into collection "Linea".
        /// </summary>
        [BsonRef(nameof(Linea))]
        public List<Linea> HilerasAisladoras { get; set; }

    }
}
