using System;
using System.Collections.Generic;
using System.Linq;

using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// Design of a detention system of chambers in a gravel bed. The excavation holds, from the
    /// bottom up, the bedding (Plantilla), the chambers and the cover (Colchon); rows of chambers
    /// are apart by Separacion and the bed reaches PerimetroDeGrava beyond the outer rows and the
    /// end caps. The stored volume is that of the chambers and caps plus the voids of the gravel
    /// (bulk gravel times porosity). Catalogue dimensions are in centimetres and volumes in m³.
    /// </summary>
    internal class MotorParaCalculoDeRegulacion
    {
        private const double g = 9.81;

        // .: Resultado del prediseño :.
        internal int HilerasA;
        internal int CamarasA;
        internal int HilerasB;
        internal int CamarasB;
        internal double AnchoNecesario;
        internal double LargoNecesario;
        internal double Area;
        internal int NumeroDeCamaras;
        internal int NumeroDeHileras;
        internal int NumeroDeTapas;
        internal double VolumenAlmacenado;
        internal double VolumenDeExcavacion;
        internal double VolumenDeGrava;
        internal double VolumenPorCamara;
        internal double VolumenPorTapa;
        internal string DescriptionDeSistema;

        /// <summary>
        /// Finds the fewest chambers whose stored volume reaches VolumenNecesario, laid out in as
        /// many rows as fit in AnchoDisponible (m). Colchon, Plantilla, Separacion and
        /// PerimetroDeGrava are in cm and PorosidadDeGrava in %. The chambers are spread evenly:
        /// HilerasA rows of CamarasA chambers and HilerasB rows of CamarasA - 1.
        /// </summary>
        internal static MotorParaCalculoDeRegulacion PreDiseño(Catalogos.Camaras.Camara Camara, double VolumenNecesario, double AnchoDisponible, double Colchon, double Plantilla, double Separacion, double PerimetroDeGrava, double PorosidadDeGrava)
        {
            double Ancho = Camara.Ancho / 100, Longitud = Camara.Longitud / 100, LongitudDeTapa = Camara.LongitudDeTapa / 100;
            double S = Separacion / 100, P = PerimetroDeGrava / 100, n = PorosidadDeGrava / 100;
            double Altura = (Plantilla + Camara.Alto + Colchon) / 100;
            int HilerasQueCaben = Math.Max(1, (int)Math.Floor((AnchoDisponible - 2 * P + S) / (Ancho + S) + 1e-9));
            // Rows of a system of several are drawn also holding, above their top cap, the inlet trunk (the chamber's first
            // manifold diameter, as a new system takes), the inlet manhole and the gap between them.
            double DiametroDeTroncal = Camara.Manifold.ElementAt(0).Key * 0.0254;
            double Entrada = DiametroDeTroncal / 2 + (DiametroDeTroncal < 0.762 ? 1.53 : 2.13) / 2 + SistemaDeRegulacion.DISTANCIA_DE_TAPA_A_POZO;

            var Motor = new MotorParaCalculoDeRegulacion();
            // Installed volume of one chamber or cap: its own volume plus the voids of the gravel
            // in its share of the bed.
            Motor.VolumenPorCamara = Camara.VolumenDeCamara + (Longitud * (Ancho + S) * Altura - Camara.VolumenDeCamara) * n;
            Motor.VolumenPorTapa = Camara.VolumenDeTapa + (LongitudDeTapa * (Ancho + S) * Altura - Camara.VolumenDeTapa) * n;
            for (int N = 1; N <= 100000; N++)
            {
                int Hileras = Math.Min(N, HilerasQueCaben);
                int CamarasPorHilera = (int)Math.Ceiling(N / (double)Hileras);
                Motor.NumeroDeCamaras = N;
                Motor.NumeroDeHileras = Hileras;
                Motor.NumeroDeTapas = 2 * Hileras;
                Motor.CamarasA = CamarasPorHilera;
                Motor.HilerasA = N - Hileras * (CamarasPorHilera - 1);
                Motor.CamarasB = CamarasPorHilera - 1;
                Motor.HilerasB = Hileras - Motor.HilerasA;
                // The rows as they are drawn: an outer one (or a single row) is the chamber, the gravel perimeter and half the
                // spacing wide, an inner one a chamber and a spacing; the rows of CamarasB are one chamber shorter.
                var Anchos = Enumerable.Range(0, Hileras).Select(i => i == 0 || i == Hileras - 1 ? Ancho + P + S / 2 : Ancho + S).ToList();
                Motor.AnchoNecesario = Anchos.Sum();
                Motor.LargoNecesario = CamarasPorHilera * Longitud + 2 * LongitudDeTapa + 2 * P + (Hileras == 1 ? 0 : Entrada);
                Motor.Area = Anchos.Select((AnchoDeHilera, i) => AnchoDeHilera * (Motor.LargoNecesario - (i < Motor.HilerasA ? 0 : Longitud))).Sum();
                Motor.VolumenDeExcavacion = Motor.Area * Altura;
                double VolumenDeCamaras = N * Camara.VolumenDeCamara + Motor.NumeroDeTapas * Camara.VolumenDeTapa;
                Motor.VolumenDeGrava = (Motor.VolumenDeExcavacion - VolumenDeCamaras) * n;
                Motor.VolumenAlmacenado = VolumenDeCamaras + Motor.VolumenDeGrava;
                if (Motor.VolumenAlmacenado >= VolumenNecesario) break;
            }
            Motor.DescriptionDeSistema = Motor.HilerasA + " hilera(s) de " + Motor.CamarasA + " cámara(s)"
                + (Motor.HilerasB > 0 && Motor.CamarasB > 0 ? " y " + Motor.HilerasB + " hilera(s) de " + Motor.CamarasB + " cámara(s)" : string.Empty)
                + " " + Camara.Nombre;
            return Motor;
        }

        /// <summary>
        /// Recomputes the volumes of a drawn system from its rows: the needed volume is the sum of
        /// the volumes of the flows assigned to it, the gravel is the excavation (area of the rows
        /// times the bed height) less the chambers and caps, and the stored volume adds the
        /// gravel voids.
        /// </summary>
        internal static void ReDiseño(SistemaDeRegulacion SistemaDeRegulacion)
        {
            SistemaDeRegulacion.VolumenNecesario =
                SistemaDeRegulacion.GastosPuntualesPluvialesEnTramo.Where(G => G.HabilitadoParaVolumenDeRegulacion).Sum(G => G.VolumenDeRegulacion) +
                SistemaDeRegulacion.GastosPuntualesPluvialesEnCuenca.Where(G => G.HabilitadoParaVolumenDeRegulacion).Sum(G => G.VolumenDeRegulacion);
            var Camara = SistemaDeRegulacion.Camara;
            double Altura = SistemaDeRegulacion.Plantilla + Camara.Alto / 100 + SistemaDeRegulacion.Colchon;
            double VolumenDeCamaras = SistemaDeRegulacion.NoDeCamaras * Camara.VolumenDeCamara + SistemaDeRegulacion.NoDeTapas * Camara.VolumenDeTapa;
            SistemaDeRegulacion.CantidadDeGrava = Math.Max(0, SistemaDeRegulacion.Area * Altura - VolumenDeCamaras);
            SistemaDeRegulacion.VolumenAlmacenado = VolumenDeCamaras + SistemaDeRegulacion.VolumenDeGrava;
        }

        /// <summary>
        /// Flow through a pipe of diameter D (m) under head h (m): as an orifice
        /// Q = Cd·A·√(2gh); as a weir over its crest Q = Cd·(2/3)·√(2g)·D·h^1.5.
        /// </summary>
        private static double Gasto(bool PorOrificio, double Carga, double CoeficienteDeDescarga, double Diametro)
        {
            if (Carga <= 0 || Diametro <= 0) return 0;
            if (PorOrificio) return CoeficienteDeDescarga * Math.PI * Diametro * Diametro / 4 * Math.Sqrt(2 * g * Carga);
            return CoeficienteDeDescarga * 2.0 / 3.0 * Math.Sqrt(2 * g) * Diametro * Math.Pow(Carga, 1.5);
        }

        internal static class AnalisisDeEntrada
        {
            internal static class Troncal
            {
                /// <summary>
                /// Allowed flow (m³/s) of the trunk; the diameter is in inches.
                /// </summary>
                internal static double GastoPermitido(bool PorOrificio, double CargaHidraulica, double CoeficienteDeDescarga, int Diametro) =>
                    Gasto(PorOrificio, CargaHidraulica, CoeficienteDeDescarga, Diametro * 0.0254);
            }

            /// <summary>
            /// Branches from the trunk into the rows: how many are needed so that together they
            /// carry the required flow. For a weir the coefficient follows the head over the crest
            /// (Rehbock, crest height equal to the diameter): Cd = 0.611 + 0.08·h/D.
            /// </summary>
            internal class Derivaciones
            {
                internal double CoeficienteDeDescarga;
                internal double GastoPermitido;
                internal int DerivacionesNecesarias;

                internal Derivaciones(SistemaDeRegulacion SistemaDeRegulacion, bool PorOrificio, double GastoNecesario, double CoeficienteDeDescarga, int Diametro, double CargaHidraulica)
                {
                    double D = Diametro * 0.0254;
                    this.CoeficienteDeDescarga = PorOrificio ? CoeficienteDeDescarga : Math.Round(0.611 + 0.08 * CargaHidraulica / D, 2);
                    GastoPermitido = Gasto(PorOrificio, CargaHidraulica, this.CoeficienteDeDescarga, D);
                    DerivacionesNecesarias = GastoPermitido > 0 ? Math.Max(1, (int)Math.Ceiling(GastoNecesario / GastoPermitido - 1e-9)) : 0;
                }
            }
        }

        /// <summary>
        /// Routes the inflow through the system minute by minute. The inflow is a triangular
        /// hydrograph with the peak of the assigned flows at the longest concentration time and a
        /// base of 2.67 times it. The water level is the stored volume over the stored capacity
        /// times the bed height. The outflow leaves through the outlet pipes (orifices whose centre
        /// is AlturaDeSalida + D/2 above the bottom) and, when enabled, the drain at the bottom;
        /// with UnicamenteDren only the drain counts. Times: peak in minutes, emptying in hours.
        /// </summary>
        internal class AnalisisDeSalida
        {
            internal double GastoDeSalida;
            internal int TiempoPicoDeSalida;
            internal double TiempoDeVaciado;
            internal List<double> HidrogramaDeEntrada = new List<double>();
            internal List<double> HidrogramaDeSalida = new List<double>();

            internal AnalisisDeSalida(SistemaDeRegulacion SistemaDeRegulacion, bool UnicamenteDren, double DiametroDeSalida, double AlturaDeSalida, double DiametroDeDren, double CoeficienteDeDescarga)
            {
                var EnTramo = SistemaDeRegulacion.GastosPuntualesPluvialesEnTramo;
                var EnCuenca = SistemaDeRegulacion.GastosPuntualesPluvialesEnCuenca;
                double GastoPico = EnTramo.Sum(G => G.GastoAhora) + EnCuenca.Sum(G => G.GastoAhora);
                double TiempoPico = Math.Max(1, Math.Max(EnTramo.Select(G => G.TiempoDeConcentracionAhora).DefaultIfEmpty(0).Max(), EnCuenca.Select(G => G.TiempoDeConcentracionAhora).DefaultIfEmpty(0).Max()));
                double TiempoBase = 2.67 * TiempoPico;
                double Altura = SistemaDeRegulacion.Plantilla + SistemaDeRegulacion.Camara.Alto / 100 + SistemaDeRegulacion.Colchon;
                double Capacidad = Math.Max(1e-6, SistemaDeRegulacion.VolumenAlmacenado);
                int Salidas = Math.Max(1, SistemaDeRegulacion.NoDeDerivacionesDeSalida);
                bool Dren = SistemaDeRegulacion.DrenHabilitado || UnicamenteDren;

                double Almacenado = 0;
                int Limite = 7 * 24 * 60;
                int Minuto = 0;
                for (; Minuto <= Limite; Minuto++)
                {
                    double Entrada = Minuto <= TiempoPico ? GastoPico * Minuto / TiempoPico : Minuto <= TiempoBase ? GastoPico * (TiempoBase - Minuto) / (TiempoBase - TiempoPico) : 0;
                    double Nivel = Almacenado / Capacidad * Altura;
                    double Salida = 0;
                    if (!UnicamenteDren) Salida += Salidas * Gasto(true, Nivel - AlturaDeSalida - DiametroDeSalida / 2, CoeficienteDeDescarga, DiametroDeSalida);
                    if (Dren) Salida += Gasto(true, Nivel - DiametroDeDren / 2, CoeficienteDeDescarga, DiametroDeDren);
                    // The outflow of a minute cannot take more than what is stored plus what comes in.
                    Salida = Math.Min(Salida, Almacenado / 60 + Entrada);
                    Almacenado = Math.Max(0, Almacenado + (Entrada - Salida) * 60);
                    HidrogramaDeEntrada.Add(Entrada);
                    HidrogramaDeSalida.Add(Salida);
                    if (Salida > GastoDeSalida)
                    {
                        GastoDeSalida = Salida;
                        TiempoPicoDeSalida = Minuto;
                    }
                    if (Minuto > TiempoBase && Almacenado < 1e-3) break;
                }
                TiempoDeVaciado = Minuto / 60.0;
            }
        }

        /// <summary>
        /// Bill of geotextiles. The non-woven one wraps the excavation (bottom, top and sides);
        /// the woven one lies under the isolator rows (entry and exit rows, one chamber wide plus
        /// the spacing) and, against scour, a pad of 2.5 m in front of each entry branch. Rolls
        /// are counted by area: 4.5 m × 100 m for the non-woven one and 3.8 m × 100 m for the
        /// woven one.
        /// </summary>
        internal class Despiese
        {
            internal double GeotextilNoTejido;
            internal double CantidadDeRolloDeGeotextilNoTejido;
            internal double GeotextilTejidoParaControlDeSocavacion;
            internal double GeotextilTejidoParaHileraAisladora;
            internal double CantidadDeRolloDeGeotextilTejido;

            internal Despiese(SistemaDeRegulacion SistemaDeRegulacion)
            {
                double Altura = SistemaDeRegulacion.Plantilla + SistemaDeRegulacion.Camara.Alto / 100 + SistemaDeRegulacion.Colchon;
                double AnchoDeFranja = SistemaDeRegulacion.AnchoDeCamara + SistemaDeRegulacion.Separacion;
                GeotextilNoTejido = 2 * SistemaDeRegulacion.Area + SistemaDeRegulacion.Perimetro * Altura;
                CantidadDeRolloDeGeotextilNoTejido = Math.Ceiling(GeotextilNoTejido / (4.5 * 100));
                GeotextilTejidoParaHileraAisladora = (SistemaDeRegulacion.LongitudDeHileraAisladoraDeEntrada + SistemaDeRegulacion.LongitudDeHileraAisladoraDeSalida) * AnchoDeFranja;
                GeotextilTejidoParaControlDeSocavacion = SistemaDeRegulacion.NoDeDerivacionesDeEntrada * AnchoDeFranja * 2.5;
                CantidadDeRolloDeGeotextilTejido = Math.Ceiling((GeotextilTejidoParaHileraAisladora + GeotextilTejidoParaControlDeSocavacion) / (3.8 * 100));
            }
        }
    }
}
