using MileLio.SPE.DTO;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;

namespace MileLio.SPE.ElementosFisicos
{
    /// <summary>
    /// Pipe link: input properties first, then simulation results from Caudal on.
    /// </summary>
    public class Tuberia : ElementoT
    {
        public string ClaveDiametro { get; set; }//Diametro
        public double Rugosidad { get; set; } //Rougness
        public double CoeficienteDePerdidas { get; set; }//LOSSCOEFF
        public string EstadoInicial { get; set; }//STATUS
        public double CoeficienteDeFlujo { get; set; }//BULK
        public double CoeficienteDePared { get; set; }//WALL
        /// <summary>
        /// Minor losses are kept inside the pipe's document: FactorPerdidas has no Id of its own.
        /// </summary>
        public List<FactorPerdidas> PerdidasMenores { get; set; }
        public double Caudal { get; set; }//FLOW
        public double Velocidad { get; set; }//VELOCITY
        public double PerdidasUnitarias { get; set; } //UNITHEADLOSSE
        public double FactorFriccion { get; set; } //FRICTIONFACT
        public double VelocidadDeReaccion { get; set; }//REACTIONRATE
        public string EstadoFinal { get; set; }//FINALSTATUS
    }
}
