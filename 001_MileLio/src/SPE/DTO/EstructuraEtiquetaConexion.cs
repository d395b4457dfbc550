/*
 * Gathers a connection label's four measurements, origin, text height and four label strings into
 * one object filled by its constructor. The four strings are private properties, so only code
 * inside this class can read them.
 */
namespace MileLio.SPE.DTO
{
    public class EstructuraEtiquetaConexion
    {
        public double MedEtiquetaSuperior { get; set; }
        public double MedEtiquetaMediaA { get; set; }
        public double MedEtiquetaMediaB { get; set; }
        public double MedEtiquetaInferior { get; set; }
        public double OrgX { get; set; }
        public double OrgY { get; set; }
        public double HeigthTxT { get; set; }
        string TSup { get; set; }
        string TMedA { get; set; }
        string TMedB { get; set; }
        string TInf { get; set; }

        /// <summary>
        /// Copies each argument into the property of the same name; this. is required because each
        /// parameter shadows its property, and without it every assignment would write a parameter
        /// onto itself, leaving the properties at their defaults.
        /// </summary>
        public EstructuraEtiquetaConexion(double MedEtiquetaSuperior, double MedEtiquetaMediaA, double MedEtiquetaMediaB, double MedEtiquetaInferior,
                                            double OrgX, double OrgY, double HeigthTxT, string TSup, string TMedA, string TMedB, string TInf)
        {
            this.HeigthTxT = HeigthTxT;
            this.MedEtiquetaInferior = MedEtiquetaInferior;
            this.MedEtiquetaMediaA = MedEtiquetaMediaA;
            this.MedEtiquetaMediaB = MedEtiquetaMediaB;
            this.MedEtiquetaSuperior = MedEtiquetaSuperior;

            this.OrgX = OrgX;
            this.OrgY = OrgY;
            this.TSup = TSup;
            this.TMedA = TMedA;
            this.TMedB = TMedB;
            this.TInf = TInf;
        }
    }
}
