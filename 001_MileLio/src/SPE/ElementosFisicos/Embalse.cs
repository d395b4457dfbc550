using LiteDB;
using MileLio.Topografia.Geometrias;
using MileLio.SPE.DTO;

namespace MileLio.SPE.ElementosFisicos
{
    /// <summary>
    /// Reservoir node; the fixed head may be varied over time through PatronDeAltura.
    /// </summary>
    public class Embalse : ElementoC
    {
        [BsonRef("Patron")]
        public Complementos.Patron PatronDeAltura { get; set; } //Nombre de patron o IdPatron, solo para Embalses
        /// <summary>
        /// Hides nothing in ElementoC, but ElementoT and Deposito declare their own Bloque
        /// separately, so there is no shared block field for nodes.
        /// </summary>
        [BsonRef("Bloque")]
        public AutoCAD.Bloque Bloque { get; set; }
        public double CaudalSuministrado { get; set; }//DEMAND SUPPLIED
        public double AlturaDeTanque { get; set; }//TANQUE
        public double AlturaTotal { get; set; }//HEAD TOTAL
        public double CaudalNetoEntrante { get; set; }//INFLOW NET FLOW
        public double CotaPiezometricaResultante { get; set; }//INFLOW HEAD
        public double Presion { get; set; }//INFLOW PRESSURE
        public double Calidad { get; set; }//INFLOW QUALITY
        /// <summary>
        /// LiteDB needs a parameterless constructor to build the object on load.
        /// </summary>
        public Embalse() { }

        /// <summary>
        /// Lets a reference be built from a known id only, as LiteDB does for unloaded BsonRef
        /// targets.
        /// </summary>
        public Embalse(ObjectId Id) : this()
        {
            this.Id = Id;
        }
    }
}
