/*
 * A minor-loss entry whose public fields start as an empty name, a zero coefficient and a zero
 * count.
 */
namespace MileLio.SPE.DTO
{
    public class FactorPerdidas
    {
        public string Nombre = "";
        public double Coeficiente = 0;
        public int Numero = 0;
    }
}
