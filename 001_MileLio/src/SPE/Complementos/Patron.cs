/*
 * A named pattern; Opciones, Sistema, Embalse and ElementoC reference Patron documents through
 * BsonRef.
 */
using MileLio.BaseDatos;
using System.Collections.Generic;

namespace MileLio.SPE.Complementos
{
    public class Patron : EntidadBase
    {
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public List<double> Multiplicadores { get; set; } //Multiplicador para cada hora simulada
    }
}
