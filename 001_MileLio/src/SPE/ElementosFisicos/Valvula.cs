using MileLio.Topografia.Geometrias;
using System;
using System.Collections.Generic;

namespace MileLio.SPE.ElementosFisicos
{
    /// <summary>
    /// Valve link; Velocidad, Caudal, Perdidas and Calidad are simulation outputs.
    /// </summary>
    public class Valvula : ElementoT
    {
        public string Tipo { get; set; } //VALVULA TUBER
        public double Consigna { get; set; }
        /// <summary>
        /// The meaning of this value depends on the valve type, as the note lists.
        /// </summary>
        public double CoeficienteDePerdidas { get; set; }//CHECK VALVE: Coeficiente de Perdidas, MANUAL: Nro Ecuacion, НО ОГРАНИЧЕНИЙ: Posición
        /// <summary>
        /// Kept as text because several spellings are accepted, as the note lists; parse it with
        /// all of them.
        /// </summary>
        public string EstadoFijo { get; set; }//Obtiene el valore caul sea posible: 1,0,true,false,abierto,cerrado
        /// <summary>
        /// Plain (x, y) pairs embedded in the document.
        /// </summary>
        public List<Tuple<double, double>> Vertices { get; set; }
        public double Velocidad { get; set; } //Obtenidos despues de la simulación
        public double Caudal { get; set; }//Obtenidos despues de la simulación
        public double Perdidas { get; set; }//Obtenidos despues de la simulación
        public double Calidad { get; set; }//Obtenidos despues de la simulación
    }
}
