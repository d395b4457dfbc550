using LiteDB;
using MileLio.SPE.DTO;
using MileLio.Topografia.Geometrias;

namespace MileLio.SPE.ElementosFisicos
{
    /// <summary>
    /// Tank node; the inherited fields give its identity and drawing, and this class adds the tank
    /// geometry and mixing settings sent to the simulation.
    /// </summary>
    public class Deposito : ElementoC
    {
        /// <summary>
        /// This Bloque hides ElementoC has none, but any base-typed access will not see it.
        /// </summary>
        [BsonRef("Bloque")]
        public AutoCAD.Bloque Bloque { get; set; }

        /// <summary>
        /// Stored as a reference to the Curva collection, so only the id is saved and the curve
        /// must be loaded with Include to be filled.
        /// </summary>
        [BsonRef("Curva")]
        public Complementos.Curva CurvaDeVolumen { get; set; }//CURVE

        public double Cota { get; set; }//ELEVATION
        public double CotaSalida { get; set; }//Cota + ElevacionTubuladura
        public double NivelInicial { get; set; }//INIT LEVEL
        public double NivelMaximo { get; set; }//MAX TANK
        public double NivelMinimo { get; set; }//MIN TANK
        public double Diametro { get; set; }//DIAMETER
        public double VolumenMinimo { get; set; }//MIN VOL
        public double FraccionDeMezcla { get; set; }//MIXING FRACTION
        public string ModeloDeMezcla { get; set; }//MIXING MODEL
        public double CoeficienteDeReaccion { get; set; }//BULK COEFF
        public double CaudalNetoNoEntrante { get; set; }//NO CONTAMINANT INFLOW
        /// <summary>
        /// Cola and Presion carry no note here; check where they are written before giving them a
        /// meaning.
        /// </summary>
        public double Cola { get; set; }
        public double Presion { get; set; }
    }
}
