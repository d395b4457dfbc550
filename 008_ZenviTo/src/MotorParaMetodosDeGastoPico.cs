/*
 * Computes storm peak discharge by four methods chosen by an integer index: a rational formula,
 * TR55, VenTChow and HUT. The rational method is one static function. Each of the other methods is
 * a class whose two constructors accept either a stretch or a basin surface, run the same
 * arithmetic and keep the intermediate values as read-only properties. A static Gasto on each
 * class repeats that arithmetic, returns only the discharge and hands other values back through
 * ref parameters. TR55 and HUT scale one intensity to a 24-hour depth, while VenTChow asks a
 * caller function for depths over fixed durations and keeps the largest discharge. Every entry
 * point returns zero when the area or another of its required inputs is zero.
 */
using System;
using System.Windows.Forms;

namespace ZenviTo
{
    internal partial class MotorParaMetodosDeGastoPico
    {
        /// <summary>
        /// Index values for the methods; each equals the position of that method's label in
        /// NombreDeMetodos, so the constants and the array must be reordered together.
        /// </summary>
        internal const int MetodoRacionalAmericano = 0;
        internal const int MetodoTR55 = 1;
        internal const int MetodoVenTChow = 2;
        internal const int MetodoHUT = 3;

        /// <summary>
        /// Display labels indexed by the Metodo* constants above.
        /// </summary>
        internal static readonly string[] NombreDeMetodos =
        {
            "Racional",
            "TR-55",
            "Ven T Chow",
            "HUT",
        };

        internal static readonly string[] Tipos =
        {
            "Concurrente",
            "Consecutivo"
        };

        internal static class RacionalAmericano
        {
            /// <summary>
            /// Divides the area by 10,000 and returns 2.778 × area × coefficient × intensity /
            /// 1000. Example: area 20,000, coefficient 0.5 and intensity 100 give area 2, then
            /// 2.778 × 2 × 0.5 × 100 / 1000 = 0.2778.
            /// </summary>
            internal static double Gasto(double Area, double CoeficienteDeEscurrimiento, double IntensidadDeLluvia)
            {
                // A zero factor would make the product zero anyway; the early return only skips
                // the arithmetic. Negative inputs are not screened.
                if (Area == 00 || CoeficienteDeEscurrimiento == 0 || IntensidadDeLluvia == 00) return (0.00);
                Area /= 10000.00;
                return (2.778 * Area * CoeficienteDeEscurrimiento * IntensidadDeLluvia / 1000.00);
            }
        }

        /// <summary>
        /// Each instance holds the intermediate values of one run, computed once in a constructor;
        /// the properties have only getters, so nothing changes after construction.
        /// </summary>
        internal class TR55
        {
            /// <summary>
            /// Pass one of these as the surface's IndiceDeTipoDeTormenta; any value outside 0..3
            /// makes Interpolacion throw IndexOutOfRangeException on its table lookup.
            /// </summary>
            internal const int IndiceDeTipoDeTormentaI = 0;
            internal const int IndiceDeTipoDeTormentaIA = 1;
            internal const int IndiceDeTipoDeTormentaII = 2;
            internal const int IndiceDeTipoDeTormentaIII = 3;

            internal static readonly string[] NombresTiposDeTormenta =
            {
                "I",
                "IA",
                "II",
                "III",
            };

            /// <summary>
            /// Area after division by 1,000,000; this scaled value feeds both the area-reduction
            /// factor and the final product.
            /// </summary>
            internal double Area
            {
                get;
            }

            internal double PrecipitacionDeDiseño
            {
                get;
            }

            /// <summary>
            /// Holds 5080 / CurvaDeEscurrimiento − 50.8, which is 0.2 times the retention computed
            /// below, the threshold the corrected depth must pass before any excess appears.
            /// </summary>
            internal double EstimacionDeLluviaPorExceso
            {
                get;
            }

            /// <summary>
            /// Equals 1 at zero area and falls toward 1 − 0.091293 ≈ 0.9087 as the area grows; a
            /// scaled area of 100 gives 1 − 0.091293 × (1 − e^−0.5794) ≈ 0.960.
            /// </summary>
            internal double FactorDeReduccionPorArea
            {
                get;
            }

            internal double PrecipitacionDeDiseñoCorregida
            {
                get;
            }

            internal double PrecipitacionEnExceso
            {
                get;
            }

            internal double RetencionMaximaPotencial
            {
                get;
            }

            internal double PerdidasInicialeDuranteLaTormenta
            {
                get;
            }

            /// <summary>
            /// Ratio of the initial losses to the corrected design depth; it selects and
            /// interpolates the coefficient row in Interpolacion, clamped to the 0.10..0.50 range
            /// of the tables.
            /// </summary>
            internal double IAPC
            {
                get;
            }

            /// <summary>
            /// Holds the IAPC used followed by the three coefficients; element 0 is not used in the
            /// peak formula. Stays null when the constructor takes the zero-input early return.
            /// </summary>
            internal double[] C
            {
                get;
            }

            internal double GastoPicoUnitario
            {
                get;
            }

            internal double GastoPuntualPluvial
            {
                get;
            }

            /// <summary>
            /// Time of concentration is divided by 60 before its log10, so it is read in minutes
            /// and used in hours. Worked case: CurvaDeEscurrimiento 80 gives a retention of 63.5
            /// and a threshold of 12.7; intensity 5 gives a depth of 120, and with the reduction
            /// factor near 1 the excess is 107.3² / (120 + 50.8) ≈ 67.4 and IAPC ≈ 0.106.
            /// </summary>
            internal TR55(GastoPuntualPluvialEnTramo.Superficie Superficie, double IntensidadDeLluvia)
            {
                // On this early return only GastoPuntualPluvial is set; every other property keeps
                // its default of 0 and C stays null.
                if (Superficie.Area == 00 || Superficie.CurvaDeEscurrimiento == 0 || Superficie.TiempoDeConcentracion == 0)
                {
                    GastoPuntualPluvial = 0;
                    return;
                }

                Area = Superficie.Area / 1000000;
                // The intensity is multiplied by 24 to give the depth of a 24-hour storm, which
                // every later step uses.
                PrecipitacionDeDiseño = IntensidadDeLluvia * 24;
                EstimacionDeLluviaPorExceso = 5080.00 / Superficie.CurvaDeEscurrimiento - 50.80;
                FactorDeReduccionPorArea = (1 - 0.091293 * (1 - Math.Exp(-0.005794 * Area)));
                PrecipitacionDeDiseñoCorregida = PrecipitacionDeDiseño * FactorDeReduccionPorArea;
                // This is the SCS excess-rainfall equation, (P - 0.2S)² / (P + 0.8S), in
                // millimetres. When the corrected depth does not exceed the initial abstraction
                // the excess is zero.
                PrecipitacionEnExceso = PrecipitacionDeDiseñoCorregida - EstimacionDeLluviaPorExceso <= 0 ? 0 : Math.Pow((PrecipitacionDeDiseñoCorregida - EstimacionDeLluviaPorExceso), 2) / (PrecipitacionDeDiseñoCorregida + 20320.00 / Superficie.CurvaDeEscurrimiento - 203.20);
                // With this retention, PerdidasInicialeDuranteLaTormenta comes out equal to
                // EstimacionDeLluviaPorExceso, so IAPC and the excess threshold rest on the same
                // value.
                RetencionMaximaPotencial = 25400 / Superficie.CurvaDeEscurrimiento - 254.00;
                PerdidasInicialeDuranteLaTormenta = 0.200 * RetencionMaximaPotencial;
                // Zero intensity is not screened. With CurvaDeEscurrimiento below 100, this
                // division gives +Infinity, which Interpolacion clamps to the last row; the
                // discharge is still zero because the excess is zero.
                IAPC = PerdidasInicialeDuranteLaTormenta / PrecipitacionDeDiseñoCorregida;
                C = Interpolacion(Superficie.IndiceDeTipoDeTormenta, IAPC);
                // The exponent is C[1] + C[2]·log t + C[3]·(log t)² − 2.366 with t in hours, so
                // the result is scaled by 10^−2.366. For t = 60 minutes both log terms vanish,
                // leaving 10^(C[1] − 2.366).
                GastoPicoUnitario = Math.Pow(10, (C[1] + C[2] * Math.Log10(Superficie.TiempoDeConcentracion / 60.00) + C[3] * Math.Pow(Math.Log10(Superficie.TiempoDeConcentracion / 60.00), 2) - 2.366));
                // The excess is divided by 10, turning millimetres into centimetres, then
                // multiplied by the pond adjustment factor and the scaled area.
                GastoPuntualPluvial = GastoPicoUnitario * (PrecipitacionEnExceso / 10.00) * Superficie.FactorDeAjusteParaEstanques * Area;
            }

            /// <summary>
            /// Same computation as the constructor above, but for the basin surface type; a change
            /// to one must be copied to the other and to Gasto.
            /// </summary>
            internal TR55(GastoPuntualPluvialEnCuenca.Superficie Superficie, double IntensidadDeLluvia)
            {
                if (Superficie.Area == 00 || Superficie.CurvaDeEscurrimiento == 0 || Superficie.TiempoDeConcentracion == 0)
                {
                    GastoPuntualPluvial = 0;
                    return;
                }

                Area = Superficie.Area / 1000000;
                PrecipitacionDeDiseño = IntensidadDeLluvia * 24;
                EstimacionDeLluviaPorExceso = 5080.00 / Superficie.CurvaDeEscurrimiento - 50.80;
                FactorDeReduccionPorArea = (1 - 0.091293 * (1 - Math.Exp(-0.005794 * Area)));
                PrecipitacionDeDiseñoCorregida = PrecipitacionDeDiseño * FactorDeReduccionPorArea;
                PrecipitacionEnExceso = PrecipitacionDeDiseñoCorregida - EstimacionDeLluviaPorExceso <= 0 ? 0 : Math.Pow((PrecipitacionDeDiseñoCorregida - EstimacionDeLluviaPorExceso), 2) / (PrecipitacionDeDiseñoCorregida + 20320.00 / Superficie.CurvaDeEscurrimiento - 203.20);
                RetencionMaximaPotencial = 25400 / Superficie.CurvaDeEscurrimiento - 254.00;
                PerdidasInicialeDuranteLaTormenta = 0.200 * RetencionMaximaPotencial;
                IAPC = PerdidasInicialeDuranteLaTormenta / PrecipitacionDeDiseñoCorregida;
                C = Interpolacion(Superficie.IndiceDeTipoDeTormenta, IAPC);
                GastoPicoUnitario = Math.Pow(10, (C[1] + C[2] * Math.Log10(Superficie.TiempoDeConcentracion / 60.00) + C[3] * Math.Pow(Math.Log10(Superficie.TiempoDeConcentracion / 60.00), 2) - 2.366));
                GastoPuntualPluvial = GastoPicoUnitario * (PrecipitacionEnExceso / 10.00) * Superficie.FactorDeAjusteParaEstanques * Area;
            }

            /// <summary>
            /// Keeps no state: returns the discharge and writes the excess depth into the ref
            /// argument.
            /// </summary>
            internal static double Gasto(double Area, double CurvaDeEscurrimiento, double TiempoDeConcentracion, double IntensidadDeLluvia, double FactorDeAjustedeParaEstanques, int IndiceDeTipoDeTormenta, ref double PrecipitacionEnExceso)
            {
                // Unlike the VenTChow and HUT versions, this early return leaves the caller's
                // PrecipitacionEnExceso unchanged instead of zeroing it.
                if (Area == 00 || CurvaDeEscurrimiento == 0 || TiempoDeConcentracion == 0) return (0.00);

                Area /= 1000000;
                double PrecipitacionDeDiseño = IntensidadDeLluvia * 24;
                double EstimacionDeLluviaPorExceso = 5080.00 / CurvaDeEscurrimiento - 50.80;
                double FactorDeReduccionPorArea = (1 - 0.091293 * (1 - Math.Exp(-0.005794 * Area)));
                double PrecipitacionDeDiseñoCorregida = PrecipitacionDeDiseño * FactorDeReduccionPorArea;
                PrecipitacionEnExceso = PrecipitacionDeDiseñoCorregida - EstimacionDeLluviaPorExceso <= 0 ? 0 : Math.Pow((PrecipitacionDeDiseñoCorregida - EstimacionDeLluviaPorExceso), 2) / (PrecipitacionDeDiseñoCorregida + 20320.00 / CurvaDeEscurrimiento - 203.20);
                double RetencionMaximaPotencial = 25400 / CurvaDeEscurrimiento - 254.00;
                double PerdidasInicialeDuranteLaTormenta = 0.200 * RetencionMaximaPotencial;
                double IAPC = PerdidasInicialeDuranteLaTormenta / PrecipitacionDeDiseñoCorregida;
                double[] C = Interpolacion(IndiceDeTipoDeTormenta, IAPC);
                double GastoPicoUnitario = Math.Pow(10, (C[1] + C[2] * Math.Log10(TiempoDeConcentracion / 60.00) + C[3] * Math.Pow(Math.Log10(TiempoDeConcentracion / 60.00), 2) - 2.366));
                return (GastoPicoUnitario * (PrecipitacionEnExceso / 10.00) * FactorDeAjustedeParaEstanques * Area);
            }

            /// <summary>
            /// Linearly interpolates the three coefficients between the two rows whose IAPC keys
            /// bracket the given value. On clamping or an exact match it returns the table's own
            /// row array, so callers must not write into the result; otherwise it returns a new
            /// array whose first element is the given IAPC.
            /// </summary>
            private static double[] Interpolacion(int IndiceDeTipoDeTormenta, double IAPC)
            {
                // The index must fall in 0..3 and selects by position in TiposDeTormenta, whose
                // order is I, IA, II, III, the same order as NombresTiposDeTormenta and the
                // IndiceDeTipoDeTormenta* constants.
                double[][] TipoDeTormenta = TiposDeTormenta[IndiceDeTipoDeTormenta];
                double PrimerIAPCMenor = TipoDeTormenta[0][0];
                double PrimerIAPCMAyor = TipoDeTormenta[TipoDeTormenta.Length - 1][0];

                // Values below 0.10 take the first row and values above 0.50 take the last; there
                // is no extrapolation.
                if (IAPC <= PrimerIAPCMenor) return TipoDeTormenta[0];
                if (IAPC >= PrimerIAPCMAyor) return TipoDeTormenta[TipoDeTormenta.Length - 1];
                // The loop stops before the last row because an exact match there was already
                // caught by the >= test.
                for (int r = 0; r < TipoDeTormenta.Length - 1; r++) if (IAPC == TipoDeTormenta[r][0]) return TipoDeTormenta[r];

                double IAPCMenor = PrimerIAPCMenor;
                double IAPCMAyor = PrimerIAPCMenor;
                int IndiceMenor = -1;

                // The keys ascend strictly, so only one pair can bracket the value; the loop keeps
                // scanning after finding it, but nothing else matches.
                for (int r = 0; r < TipoDeTormenta.Length - 1; r++)
                {
                    if (IAPC > TipoDeTormenta[r][0] && IAPC < TipoDeTormenta[r + 1][0])
                    {
                        IAPCMenor = TipoDeTormenta[r][0];
                        IAPCMAyor = TipoDeTormenta[r + 1][0];
                        IndiceMenor = r;
                    }
                }
                double DiferenciaDeIAPC = IAPCMAyor - IAPCMenor;
                double IAPCCercanoArange = IAPC - IAPCMenor;
                // Example, storm type II with IAPC 0.106: the bracket is 0.100..0.150, the ratio
                // is 0.006 / 0.05 = 0.12, and the first coefficient is 2.55323 + (2.53125 −
                // 2.55323) × 0.12 ≈ 2.55059.
                double RelacionDeradios = IAPCCercanoArange / DiferenciaDeIAPC;
                double X = (TipoDeTormenta[IndiceMenor + 1][1] - TipoDeTormenta[IndiceMenor][1]) * RelacionDeradios + TipoDeTormenta[IndiceMenor][1];
                double Y = (TipoDeTormenta[IndiceMenor + 1][2] - TipoDeTormenta[IndiceMenor][2]) * RelacionDeradios + TipoDeTormenta[IndiceMenor][2];
                double Z = (TipoDeTormenta[IndiceMenor + 1][3] - TipoDeTormenta[IndiceMenor][3]) * RelacionDeradios + TipoDeTormenta[IndiceMenor][3];
                return new double[] { IAPC, X, Y, Z };
            }
            /// <summary>
            /// Each row holds an IAPC key followed by the three exponent coefficients. The keys run
            /// from 0.10 to 0.50 in steps of 0.05 and must stay ascending for the bracketing and
            /// clamping to work.
            /// </summary>
            internal static double[][] TipoDeTormentaI = new double[][]
            {
                new double[]{0.100, 2.30550, -0.51429, -0.11750 },
                new double[]{0.150, 2.27044, -0.50908, -0.10339 },
                new double[]{0.200, 2.23537, -0.50387, -0.08929 },
                new double[]{0.250, 2.18219, -0.48488, -0.06589 },
                new double[]{0.300, 2.10624, -0.45695, -0.02835 },
                new double[]{0.350, 2.00303, -0.40769, -0.01983 },
                new double[]{0.400, 1.87733, -0.32274, -0.05754 },
                new double[]{0.450, 1.76312, -0.15644, -0.00453 },
                new double[]{0.500, 1.67889, -0.06930, 0.0 },
            };

            internal static double[][] TipoDeTormentaIA = new double[][]
            {
                new double[]{0.100, 2.03250, -0.31583, -0.13748 },
                new double[]{0.150, 1.97614, -0.29899, -0.10384 },
                new double[]{0.200, 1.91978, -0.28225, -0.07020 },
                new double[]{0.250, 1.83842, -0.25543, -0.02597 },
                new double[]{0.300, 1.72657, -0.19829, -0.02633 },
                new double[]{0.350, 1.70347, -0.17145, -0.01975 },
                new double[]{0.400, 1.68037, -0.14463, -0.01317 },
                new double[]{0.450, 1.65727, -0.11782, -0.00658 },
                new double[]{0.500, 1.63417, -0.09100, 0.0 },
            };

            internal static double[][] TipoDeTormentaII = new double[][]
            {
                new double[]{0.100, 2.55323, -0.61512, -0.16403 },
                new double[]{0.150, 2.53125, -0.61698, -0.15217 },
                new double[]{0.200, 2.50928, -0.61885, -0.14030 },
                new double[]{0.250, 2.48730, -0.62071, -0.12844 },
                new double[]{0.300, 2.46532, -0.62257, -0.11657 },
                new double[]{0.350, 2.41896, -0.61594, -0.08820 },
                new double[]{0.400, 2.36409, -0.59857, -0.05621 },
                new double[]{0.450, 2.29238, -0.57005, -0.02281 },
                new double[]{0.500, 2.20282, -0.51599, -0.01259 },
            };

            internal static double[][] TipoDeTormentaIII = new double[][]
            {
                new double[]{0.100, 2.47317, -0.51848, -0.17083 },
                new double[]{0.150, 2.45395, -0.51687, -0.16124 },
                new double[]{0.200, 2.43473, -0.51525, -0.15164 },
                new double[]{0.250, 2.41550, -0.51364, -0.14205 },
                new double[]{0.300, 2.39628, -0.51202, -0.13245 },
                new double[]{0.350, 2.35477, -0.49735, -0.11985 },
                new double[]{0.400, 2.30726, -0.46541, -0.11094 },
                new double[]{0.450, 2.24876, -0.41314, -0.11508 },
                new double[]{0.500, 2.17772, -0.36803, -0.09525 },
            };

            /// <summary>
            /// Static fields initialize in textual order, so this array must stay declared after
            /// the four tables; placed above them, it would hold nulls.
            /// </summary>
            internal static double[][][] TiposDeTormenta = new double[][][]
            {
                TipoDeTormentaI,
                TipoDeTormentaIA,
                TipoDeTormentaII,
                TipoDeTormentaIII,
            };

        }

        /// <summary>
        /// Tries every duration in Minutos, computes a peak discharge for each and keeps the
        /// largest; the properties record the winning trial.
        /// </summary>
        internal class VenTChow
        {
            /// <summary>
            /// Durations in minutes, in ascending order. When two discharges tie, the earlier and
            /// shorter duration is kept because the comparison is strict.
            /// </summary>
            private static readonly double[] Minutos =
            {
                 5.0,  10.0,  15.0,  20.0,
                30.0,  40.0,  45.0,  50.0,  60.0,  70.0,  80.0,  90.0, 100.0, 110.0, 120.0, 130.0, 140.0, 150.0,
               180.0, 240.0, 300.0, 360.0, 420.0, 480.0, 540.0, 600.0,
              1200.0,
              1440.0,
            };

            internal double Area
            {
                get;
            }

            /// <summary>
            /// Winning duration in minutes; Di is the same duration in hours, P and Pe are its
            /// depth and excess, DeTr is its ratio to the lag time, and Z is its factor.
            /// </summary>
            internal double De
            {
                get;
            }

            internal double Di
            {
                get;
            }

            internal double P
            {
                get;
            }

            internal double Pe
            {
                get;
            }

            internal double DeTr
            {
                get;
            }

            internal double Z
            {
                get;
            }

            internal double GastoPuntualPluvial
            {
                get;
            }

            /// <summary>
            /// PrecipitacionDeLluvia must map a duration in minutes to a rainfall depth; it is
            /// called once per entry of Minutos, in order. Any finite discharge beats
            /// double.MinValue, so the first duration always fills the properties on the normal
            /// path.
            /// </summary>
            internal VenTChow(GastoPuntualPluvialEnTramo.Superficie Superficie, Func<double, double> PrecipitacionDeLluvia)
            {
                // The guard tests TiempoDeRetardo rather than the time of concentration because
                // TiempoDeRetardo is the divisor of DeTr.
                if (Superficie.Area == 00 || Superficie.CurvaDeEscurrimiento == 0 || Superficie.TiempoDeRetardo == 0)
                {
                    GastoPuntualPluvial = 0;
                    return;
                }

                Area = Superficie.Area / 1000000;
                double MayorGastoDeEntreTodosLosMinutos = double.MinValue;

                foreach (double De in Minutos)
                {
                    double Di = De / 60;
                    double P = PrecipitacionDeLluvia(De);
                    // Same excess form as TR55, applied to each duration's own depth with no
                    // area-reduction factor.
                    double Pe = (P - 5080 / Superficie.CurvaDeEscurrimiento + 50.8) <= 0 ? 0 : Math.Pow((P - 5080 / Superficie.CurvaDeEscurrimiento + 50.8), 2) / (P + 20320 / Superficie.CurvaDeEscurrimiento - 203.2);
                    double DeTr = Di / Superficie.TiempoDeRetardo;

                    // Z is 1 for ratios of 2 and above; below that, two power laws that nearly
                    // meet apply. At 0.6 both give about 0.450, at 2 the middle law gives about
                    // 1.001, and a ratio of 1 gives 0.6315.
                    double Z = 1;
                    if (DeTr > 0.6 && DeTr < 2) Z = 0.6315 * Math.Pow(DeTr, 0.6652);
                    else if (DeTr <= 0.6) Z = 0.7401 * Math.Pow(DeTr, 0.974);

                    // Example: an excess of 50, a scaled area of 2, Z = 0.6315 and a 1-hour
                    // duration give 2.778 × 5 × 2 × 0.6315 ≈ 17.54.
                    double Q = 2.778 * (Pe / 10) * Area * Z / Di;

                    if (Q > MayorGastoDeEntreTodosLosMinutos)
                    {
                        this.De = De;
                        this.Di = Di;
                        this.P = P;
                        this.Pe = Pe;
                        this.DeTr = DeTr;
                        this.Z = Z;
                        MayorGastoDeEntreTodosLosMinutos = Q;
                    }
                }

                GastoPuntualPluvial = MayorGastoDeEntreTodosLosMinutos;
            }

            /// <summary>
            /// Identical to the stretch constructor apart from the surface type.
            /// </summary>
            internal VenTChow(GastoPuntualPluvialEnCuenca.Superficie Superficie, Func<double, double> PrecipitacionDeLluvia)
            {
                if (Superficie.Area == 00 || Superficie.CurvaDeEscurrimiento == 0 || Superficie.TiempoDeRetardo == 0)
                {
                    GastoPuntualPluvial = 0;
                    return;
                }

                Area = Superficie.Area / 1000000;
                double MayorGastoDeEntreTodosLosMinutos = double.MinValue;

                foreach (double De in Minutos)
                {
                    double Di = De / 60;
                    double P = PrecipitacionDeLluvia(De);
                    double Pe = (P - 5080 / Superficie.CurvaDeEscurrimiento + 50.8) <= 0 ? 0 : Math.Pow((P - 5080 / Superficie.CurvaDeEscurrimiento + 50.8), 2) / (P + 20320 / Superficie.CurvaDeEscurrimiento - 203.2);
                    double DeTr = Di / Superficie.TiempoDeRetardo;

                    double Z = 1;
                    if (DeTr > 0.6 && DeTr < 2) Z = 0.6315 * Math.Pow(DeTr, 0.6652);
                    else if (DeTr <= 0.6) Z = 0.7401 * Math.Pow(DeTr, 0.974);

                    double Q = 2.778 * (Pe / 10) * Area * Z / Di;

                    if (Q > MayorGastoDeEntreTodosLosMinutos)
                    {
                        this.De = De;
                        this.Di = Di;
                        this.P = P;
                        this.Pe = Pe;
                        this.DeTr = DeTr;
                        this.Z = Z;
                        MayorGastoDeEntreTodosLosMinutos = Q;
                    }
                }

                GastoPuntualPluvial = MayorGastoDeEntreTodosLosMinutos;
            }

            /// <summary>
            /// Keeps no state: returns the largest discharge and writes the winning duration's
            /// excess to the ref argument, or zero on the early return.
            /// </summary>
            internal static double Gasto(double Area, double CurvaDeEscurrimiento, double TiempoDeRetardo, Func<double, double> PrecipitacionDeLluvia, ref double PrecipitacionEnExceso)
            {
                if (Area == 00 || CurvaDeEscurrimiento == 0 || TiempoDeRetardo == 0)
                {
                    PrecipitacionEnExceso = 0;
                    return 0;
                }

                Area = Area / 1000000;
                double MayorGastoDeEntreTodosLosMinutos = double.MinValue;

                foreach (double De in Minutos)
                {
                    double Di = De / 60;
                    double P = PrecipitacionDeLluvia(De);
                    double Pe = (P - 5080 / CurvaDeEscurrimiento + 50.8) <= 0 ? 0 : Math.Pow((P - 5080 / CurvaDeEscurrimiento + 50.8), 2) / (P + 20320 / CurvaDeEscurrimiento - 203.2);
                    double DeTr = Di / TiempoDeRetardo;

                    double Z = 1;
                    if (DeTr > 0.6 && DeTr < 2) Z = 0.6315 * Math.Pow(DeTr, 0.6652);
                    else if (DeTr <= 0.6) Z = 0.7401 * Math.Pow(DeTr, 0.974);

                    double Q = 2.778 * (Pe / 10) * Area * Z / Di;

                    if (Q > MayorGastoDeEntreTodosLosMinutos)
                    {
                        PrecipitacionEnExceso = Pe;
                        MayorGastoDeEntreTodosLosMinutos = Q;
                    }
                }

                return (MayorGastoDeEntreTodosLosMinutos);
            }
        }

        internal class HUT
        {
            internal double Area
            {
                get;
            }

            internal double PrecipitacionDeDiseño
            {
                get;
            }

            /// <summary>
            /// Hours: the square root of the time of concentration in hours plus 0.6 times it; 60
            /// minutes gives 1 + 0.6 = 1.6.
            /// </summary>
            internal double TiempoPico
            {
                get;
            }

            /// <summary>
            /// 2.67 times the peak time, for example 4.272 for a peak time of 1.6; it does not
            /// enter the discharge.
            /// </summary>
            internal double TiempoBase
            {
                get;
            }

            internal double PrecipitacionEnExceso
            {
                get;
            }

            internal double GastoPuntualPluvial
            {
                get;
            }

            /// <summary>
            /// Unlike TR55, the 24-hour depth gets no area-reduction factor and goes straight into
            /// the excess. The time of concentration is read in minutes and converted to hours.
            /// </summary>
            internal HUT(GastoPuntualPluvialEnTramo.Superficie Superficie, double IntensidadDeLluvia)
            {
                if (Superficie.Area == 00 || Superficie.CurvaDeEscurrimiento == 0 || Superficie.TiempoDeConcentracion == 0)
                {
                    GastoPuntualPluvial = 0;
                    return;
                }

                Area = Superficie.Area / 1000000;
                double TiempoDeConcentracion = Superficie.TiempoDeConcentracion / 60;
                double PrecipitacionDeDiseño = IntensidadDeLluvia * 24;

                TiempoPico = Math.Sqrt(TiempoDeConcentracion) + 0.6 * TiempoDeConcentracion;
                TiempoBase = TiempoPico * 2.67;
                PrecipitacionEnExceso = (PrecipitacionDeDiseño - 5080 / Superficie.CurvaDeEscurrimiento + 50.8) <= 0 ? 0 : Math.Pow(PrecipitacionDeDiseño - 5080 / Superficie.CurvaDeEscurrimiento + 50.8, 2) / (PrecipitacionDeDiseño + 20320 / Superficie.CurvaDeEscurrimiento - 203.2);
                // Example: CurvaDeEscurrimiento 80 and intensity 5 give an excess of about 67.4;
                // with a scaled area of 2 and a peak time of 1.6, 0.208 × 2 × 67.4 / 1.6 ≈ 17.5.
                GastoPuntualPluvial = 0.208 * Area * PrecipitacionEnExceso / TiempoPico;
            }

            /// <summary>
            /// Same as the stretch constructor, for the basin surface type.
            /// </summary>
            internal HUT(GastoPuntualPluvialEnCuenca.Superficie Superficie, double IntensidadDeLluvia)
            {
                if (Superficie.Area == 00 || Superficie.CurvaDeEscurrimiento == 0 || Superficie.TiempoDeConcentracion == 0)
                {
                    GastoPuntualPluvial = 0;
                    return;
                }

                Area = Superficie.Area / 1000000;
                double TiempoDeConcentracion = Superficie.TiempoDeConcentracion / 60;
                double PrecipitacionDeDiseño = IntensidadDeLluvia * 24;

                TiempoPico = Math.Sqrt(TiempoDeConcentracion) + 0.6 * TiempoDeConcentracion;
                TiempoBase = TiempoPico * 2.67;
                PrecipitacionEnExceso = (PrecipitacionDeDiseño - 5080 / Superficie.CurvaDeEscurrimiento + 50.8) <= 0 ? 0 : Math.Pow(PrecipitacionDeDiseño - 5080 / Superficie.CurvaDeEscurrimiento + 50.8, 2) / (PrecipitacionDeDiseño + 20320 / Superficie.CurvaDeEscurrimiento - 203.2);
                GastoPuntualPluvial = 0.208 * Area * PrecipitacionEnExceso / TiempoPico;
            }

            /// <summary>
            /// Writes the peak time and the excess through ref and does not produce a base time. On
            /// the early return the excess is zeroed, but the caller's TiempoPico is left
            /// unchanged.
            /// </summary>
            internal static double Gasto(double Area, double CurvaDeEscurrimiento, double TiempoDeConcentracion, double IntensidadDeLluvia, ref double TiempoPico, ref double PrecipitacionEnExceso)
            {
                if (Area == 00 || CurvaDeEscurrimiento == 0 || TiempoDeConcentracion == 0)
                { 
                    PrecipitacionEnExceso = 0;
                    return (0.00);
                }

                Area /= 1000000;
                TiempoDeConcentracion /= 60.0;
                double PrecipitacionDeDiseño = IntensidadDeLluvia * 24;

                TiempoPico = Math.Sqrt(TiempoDeConcentracion) + 0.6 * TiempoDeConcentracion;
                PrecipitacionEnExceso = (PrecipitacionDeDiseño - 5080 / CurvaDeEscurrimiento + 50.8) <= 0 ? 0 : Math.Pow(PrecipitacionDeDiseño - 5080 / CurvaDeEscurrimiento + 50.8, 2) / (PrecipitacionDeDiseño + 20320 / CurvaDeEscurrimiento - 203.2);
                return (0.208 * Area * PrecipitacionEnExceso / TiempoPico);
            }
        }
    }
}
