using MileLio.BaseDatos;
using LiteDB;
using MileLio.Topografia.Geometrias;
using System.Collections.Generic;

namespace MileLio.Topografia.Formularios
{
    public class FormularioCurvas : FormularioBase
    {
        public double DistanciaDelgadas { get; set; }

        public double DistanciaGruesas { get; set; }

        public int Suavizado { get; set; }

        public double Tolerancia { get; set; }

        /// <summary>
        /// Both lists share collection "Curva"; only the curve ids are kept in this form.
        /// </summary>
        [BsonRef (nameof(Curva))]
        public List<Curva> CurvasGruesas { get; set; }

        [BsonRef(nameof(Curva))]
        public List<Curva> CurvasDelgadas { get; set; }
    }
}
