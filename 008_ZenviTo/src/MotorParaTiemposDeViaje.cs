/*
 * Estimates travel times with empirical formulas and Manning-type flow relations, grouped into
 * three static classes that share no state. The first two classes each evaluate the formulas whose
 * flags are set and return the arithmetic mean of those results, so enabling more formulas
 * averages them rather than adding them. Several formulas rescale their inputs internally,
 * dividing lengths by 1000 and areas by 1,000,000. The third class divides a length by a Manning
 * velocity, taken either from a given depth or from a depth solved by bisection against a flow
 * from CalcularGasto.
 */
using System;

namespace ZenviTo
{
    internal static class MotorParaTiemposDeViaje
    {
        internal static class TiempoDeViajeUno
        {
            /// <summary>
            /// Adds the result of each enabled formula and divides by how many were enabled; with
            /// both flags set the result is (KerbyHathaway + FAA) / 2.
            /// </summary>
            internal static double CalcularTiempoDeViaje(double Longitud, double Pendiente, double NumeroDeRugosidad, double CoeficienteDeEscurrimiento, bool UsarKerbyHathaway, bool UsarFederalAviationAgency)
            {
                double TiempoDeViaje = 0;

                int Total = 0;

                if (UsarKerbyHathaway)
                {
                    TiempoDeViaje += CalcularKerbyHathaway(Longitud, Pendiente, NumeroDeRugosidad);

                    Total++;
                }

                if (UsarFederalAviationAgency)
                {
                    TiempoDeViaje += CalcularFederalAviationAgency(Longitud, Pendiente, CoeficienteDeEscurrimiento);

                    Total++;
                }

                // With no flag set the sum is still 0, so forcing the divisor to 1 returns 0
                // instead of the NaN that 0/0 would give.
                if (Total == 0)
                    Total = 1;

                TiempoDeViaje /= Total;

                return TiempoDeViaje;
            }

            /// <summary>
            /// Example: n = 0.2, L = 100, S = 0.04 gives 2.198·0.2·100 / 0.2 = 219.8, and
            /// 219.8^0.467 ≈ 12.4. A zero slope divides by zero.
            /// </summary>
            internal static double CalcularKerbyHathaway(double Longitud, double Pendiente, double NumeroDeRugosidad) =>
                Math.Pow(2.198 * NumeroDeRugosidad * Longitud / Math.Sqrt(Pendiente), 0.467);

            /// <summary>
            /// Example: C = 0.5, L = 100, S = 0.008 gives 0.7035·0.6·10 / 0.008^0.333 ≈ 4.221 /
            /// 0.2003 ≈ 21.1. A coefficient above 1.1 makes the result negative.
            /// </summary>
            internal static double CalcularFederalAviationAgency(double Longitud, double Pendiente, double CoeficienteDeEscurrimiento) =>
                0.7035 * (1.1 - CoeficienteDeEscurrimiento) * Math.Sqrt(Longitud) / Math.Pow(Pendiente, 0.333);

            /// <summary>
            /// Terrenos and RugosidadDeTerrenos are parallel by index, with ten entries each, so a
            /// terrain name at index i has the roughness at index i; adding a terrain means adding
            /// to both arrays at the same position.
            /// </summary>
            internal static readonly string[] Terrenos = { "Pavimentos Lisos", "Concreto", "Suelo Compacto", "Terreno Rugoso", "Césped Disperso", "Césped Moderado", "Césped Denso", "Pasto Denso", "Pasto Bermuda", "Bosque Maderable" };
            /// <summary>
            /// Taken from the first array slot, so its roughness is RugosidadDeTerrenos[0], which
            /// is 0.2.
            /// </summary>
            internal static readonly string TerrenoPredeterminado = Terrenos[0];
            internal static readonly double[] RugosidadDeTerrenos = { 0.2, 0.05, 0.1, 0.3, 0.2, 0.4, 0.17, 0.17, 0.3, 0.6 };
        }

        internal static class TiempoDeViajeDos
        {
            /// <summary>
            /// These indices follow the same order as the flag parameters of CalcularTiempoDeViaje
            /// below.
            /// </summary>
            internal const int ALGORITMO_BRANSBAY = 0;
            internal const int ALGORITMO_CLARK = 1;
            internal const int ALGORITMO_GIANDOTTI = 2;
            internal const int ALGORITMO_KIRPITCH = 3;
            internal const int ALGORITMO_PASSINI = 4;
            internal const int ALGORITMO_ROWE = 5;
            internal const int ALGORITMO_TEMEZ = 6;
            internal const int ALGORITMO_CORPSENGINEERS = 7;
            internal const int ALGORITMO_VALENCIA = 8;
            internal const int ALGORITMO_VENTCHOW = 9;

            /// <summary>
            /// Only Rowe uses Inclinacion, and only BransBay, Giandotti, Passini and Valencia use
            /// Area; the other formulas depend on length and slope alone.
            /// </summary>
            internal static double CalcularTiempoDeViaje(double Area, double Longitud, double Inclinacion, double Pendiente, bool UsarAlgoritmoBransBay, bool UsarAlgoritmoClark, bool UsarAlgoritmoGiandotti, bool UsarAlgoritmoKirpich, bool UsarAlgoritmoPassini, bool UsarAlgoritmoRowe, bool UsarAlgoritmoTemez, bool UsarAlgoritmoUSCorpsEngineers, bool UsarAlgoritmoValencia, bool UsarAlgoritmoVenTChow)
            {
                int Totalización = 0;

                double Resultado = 0;

                if (UsarAlgoritmoBransBay)
                {
                    Resultado += CalcularAlgoritmoBransBay(Area, Longitud, Pendiente);

                    Totalización++;
                }

                if (UsarAlgoritmoClark)
                {
                    Resultado += CalcularAlgoritmoClark(Longitud, Pendiente);

                    Totalización++;
                }

                if (UsarAlgoritmoGiandotti)
                {
                    Resultado += CalcularAlgoritmoGiandotti(Area, Longitud, Pendiente);

                    Totalización++;
                }

                if (UsarAlgoritmoKirpich)
                {
                    Resultado += CalcularAlgoritmoKirpich(Longitud, Pendiente);

                    Totalización++;
                }

                if (UsarAlgoritmoPassini)
                {
                    Resultado += CalcularAlgoritmoPassini(Area, Longitud, Pendiente);

                    Totalización++;
                }

                if (UsarAlgoritmoRowe)
                {
                    Resultado += CalcularAlgoritmoRowe(Longitud, Inclinacion);

                    Totalización++;
                }

                if (UsarAlgoritmoTemez)
                {
                    Resultado += CalcularAlgoritmoTemez(Longitud, Pendiente);

                    Totalización++;
                }

                if (UsarAlgoritmoUSCorpsEngineers)
                {
                    Resultado += CalcularAlgoritmoUSCorpsEngineers(Longitud, Pendiente);

                    Totalización++;
                }

                if (UsarAlgoritmoValencia)
                {
                    Resultado += CalcularAlgoritmoValencia(Area, Longitud, Pendiente);

                    Totalización++;
                }

                if (UsarAlgoritmoVenTChow)
                {
                    Resultado += CalcularAlgoritmoVenTChow(Longitud, Pendiente);

                    Totalización++;
                }

                // With no formula enabled the method returns 0 directly rather than dividing by
                // zero.
                if (Totalización == 0)
                    return 0;
                else
                    return Resultado / Totalización;
            }

            internal static double CalcularAlgoritmoBransBay(double Area, double Longitud, double Pendiente)
            {
                // Example: Area = 1,000,000 becomes 1, t = 1.5·√(4/π) ≈ 1.693, L = 2000 gives 2 /
                // 1.693 ≈ 1.182, (1²/0.01)^0.2 ≈ 2.512, and 1.182·2.512·60 ≈ 178.
                Area /= 1000000.0;
                double t = 1.5 * Math.Sqrt(4 * Area / 3.141592653589793);
                double TiempoDeViaje = Longitud / 1000 / t;
                double Resultado = Math.Pow(Area * Area / Pendiente, 0.2);
                Resultado *= TiempoDeViaje;
                return Resultado * 60;
            }

            /// <summary>
            /// Length is divided by 1000 before the slope's square root is applied, and the
            /// quotient is raised to 0.593.
            /// </summary>
            internal static double CalcularAlgoritmoClark(double Longitud, double Pendiente) => 20.1 * Math.Pow(Longitud / 1000 / Math.Sqrt(Pendiente), 0.593);
            /// <summary>
            /// Both Area and Longitud are rescaled first; a zero slope or zero length makes the
            /// denominator 0.
            /// </summary>
            internal static double CalcularAlgoritmoGiandotti(double Area, double Longitud, double Pendiente)
            {
                Area /= 1000000.0;
                Longitud /= 1000;
                return (4 * Math.Sqrt(Area) + 1.5 * Longitud) / (25.3 * Math.Sqrt(Pendiente * Longitud)) * 60;
            }
            /// <summary>
            /// Example: L = 1000 and S = 0.01 give 3.98·1 / 0.01^0.385 ≈ 3.98 / 0.1698 ≈ 23.4.
            /// </summary>
            internal static double CalcularAlgoritmoKirpich(double Longitud, double Pendiente)
            {
                double Resultado = 3.98 * Math.Pow(Longitud / 1000, 0.77);
                double Producto = Math.Pow(Pendiente, 0.385);
                return Resultado / Producto;
            }
            /// <summary>
            /// 0.3333333333 stands in for a cube root of the product of the rescaled area and
            /// length.
            /// </summary>
            internal static double CalcularAlgoritmoPassini(double Area, double Longitud, double Pendiente)
            {
                Area /= 1000000.0;
                Longitud /= 1000;
                return 6.48 * Math.Pow(Area * Longitud, 0.3333333333) / Math.Sqrt(Pendiente);
            }
            /// <summary>
            /// Length is cubed after rescaling, so doubling it multiplies the inner term by 8 and
            /// the result by 8^0.385 ≈ 2.23.
            /// </summary>
            internal static double CalcularAlgoritmoRowe(double Longitud, double Inclinacion)
            {
                Longitud /= 1000;
                return Math.Pow(0.87 * Math.Pow(Longitud, 3) / Inclinacion, 0.385) * 60;
            }
            /// <summary>
            /// Temez and USCorpsEngineers share the same expression and differ only in the leading
            /// factor, so Temez is always 18/16.8 ≈ 1.07 times the other.
            /// </summary>
            internal static double CalcularAlgoritmoTemez(double Longitud, double Pendiente) =>
                18 * Math.Pow(Longitud / 1000 / Math.Pow(Pendiente, 0.25), 0.76);

            internal static double CalcularAlgoritmoUSCorpsEngineers(double Longitud, double Pendiente) =>
                16.8 * Math.Pow(Longitud / 1000 / Math.Pow(Pendiente, 0.25), 0.76);

            /// <summary>
            /// Negative exponents make the result fall as length or slope grow; only area raises
            /// it.
            /// </summary>
            internal static double CalcularAlgoritmoValencia(double Area, double Longitud, double Pendiente) =>
                27.924 * Math.Pow(Area / 1000000.0, 0.325) * Math.Pow(Longitud / 1000, -0.096) * Math.Pow(Pendiente, -0.29);

            /// <summary>
            /// The slope's square root divides the rescaled length before the 0.64 power is
            /// applied.
            /// </summary>
            internal static double CalcularAlgoritmoVenTChow(double Longitud, double Pendiente) =>
                5.716 * Math.Pow(Longitud / 1000 / Math.Sqrt(Pendiente), 0.64);
        }

        internal static class TiempoDeViajeTres
        {
            /// <summary>
            /// The depth is used directly as the hydraulic radius. Example: L = 600, n = 0.02, y =
            /// 1, S = 0.01 gives 60/0.02·1·0.1 = 300, so 600 / 300 = 2.
            /// </summary>
            internal static double CalcularTiempoDeViaje(double Longitud, double NumeroDeRugosidad, double Pendiente, double Tirante) =>
                Longitud / (60 / NumeroDeRugosidad * Math.Pow(Tirante, 0.6666666666666667) * Math.Sqrt(Pendiente));

            /// <summary>
            /// Uses a trapezoidal section with bottom width Ancho and side slopes KUno and KDos.
            /// Example: b = 2, k = 1, y = 1 gives area 3, perimeter ≈ 4.828, R ≈ 0.621, V ≈
            /// 50·0.728·0.1 ≈ 3.64, and with L = 600 the time is about 2.75.
            /// </summary>
            internal static double CalcularTiempoDeViaje(double Ancho, double KUno, double KDos, double NumeroDeRugosidad, double Longitud, double Pendiente, double Tirante)
            {
                double TrapecioEf = Ancho * Tirante + (KUno + KDos) / 2 * Math.Pow(Tirante, 2);
                double PTActualEf = Ancho + Tirante * Math.Sqrt(1 + Math.Pow(KUno, 2)) + Tirante * Math.Sqrt(1 + Math.Pow(KDos, 2));
                double RHEficiencia = TrapecioEf / PTActualEf;
                double VEf = 1 / NumeroDeRugosidad * Math.Pow(RHEficiencia, 2 / 3d) * Math.Sqrt(Pendiente);
                return Longitud / (VEf * 60);
            }

            /// <summary>
            /// Same trapezoidal calculation as the overload above, except that the depth comes from
            /// CalcularTirante instead of being passed in.
            /// </summary>
            internal static double CalcularTiempoDeViaje(double Area, double CoeficienteDeEscurrimiento, double Ancho, double KUno, double KDos, double NumeroDeRugosidad, double Longitud, double Pendiente, double IntensidadDeLluvia)
            {
                double yn = CalcularTirante(Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                double TrapecioEf = Ancho * yn + (KUno + KDos) / 2 * Math.Pow(yn, 2);
                double PTActualEf = Ancho + yn * Math.Sqrt(1 + Math.Pow(KUno, 2)) + yn * Math.Sqrt(1 + Math.Pow(KDos, 2));
                double RHEficiencia = TrapecioEf / PTActualEf;
                double VEf = 1 / NumeroDeRugosidad * Math.Pow(RHEficiencia, 2 / 3d) * Math.Sqrt(Pendiente);
                return Longitud / (VEf * 60);
            }

            internal static double CalcularTirante(double Area, double CoeficienteDeEscurrimiento, double Ancho, double KUno, double KDos, double NumeroDeRugosidad, double Pendiente, double IntensidadDeLluvia) =>
                Biseccion(Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);

            /// <summary>
            /// The search is confined to depths 0 to 100; if the residual keeps the same sign
            /// there, the lower end keeps moving up and the result ends close to 100.
            /// </summary>
            private static double Biseccion(double Area, double CoeficienteDeEscurrimiento, double Ancho, double KUno, double KDos, double NumeroDeRugosidad, double Pendiente, double IntensidadDeLluvia)
            {
                double a = 0;
                double b = 100;
                double m = 0;
                double evala = 0;
                double evalb = 0;
                double evalm = 0;
                do
                {
                    // Each pass halves the bracket [a, b] around the normal depth. Starting from
                    // [0, 100], a root is taken to lie in that range, and the loop ends when the
                    // residual at the midpoint falls below 1e-10 in absolute value or the bracket
                    // can no longer be halved.
                    m = (a + b) / 2d;
                    evala = Biseccion(a, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                    evalb = Biseccion(b, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                    evalm = Biseccion(m, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                    // A negative product means the residual changes sign between a and m, so the
                    // root is kept in the lower half; otherwise, including when evalm is exactly
                    // 0, the lower end moves up to m.
                    if (evalm * evala < 0d)
                    {
                        b = m;
                        evala = Biseccion(a, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                        evalb = Biseccion(b, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                        m = (a + b) / 2d;
                        evalm = Biseccion(m, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                    }
                    else
                    {
                        a = m;
                        evala = Biseccion(a, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                        evalb = Biseccion(b, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                        m = (a + b) / 2d;
                        evalm = Biseccion(m, Area, CoeficienteDeEscurrimiento, Ancho, KUno, KDos, NumeroDeRugosidad, Pendiente, IntensidadDeLluvia);
                    }
                }
                while (Math.Abs(evalm) >= 1e-10 && m != a && m != b);
                // Returns the last midpoint, which was recomputed after the final halving.
                return m;
            }

            /// <summary>
            /// Residual of Manning's relation for a trapezoid: A^(5/3)/P^(2/3) − n·Q/√S. With
            /// positive inputs it is negative at y = 0 and grows with y, so it has a single sign
            /// change.
            /// </summary>
            private static double Biseccion(double y, double Area, double CoeficienteDeEscurrimiento, double Ancho, double KUno, double KDos, double NumeroDeRugosidad, double Pendiente, double IntensidadDeLluvia)
            {
                double Numerador = Math.Pow(Ancho * y + (KUno + KDos) / 2d * Math.Pow(y, 2d), 1.6666666666666667);
                double Denominador = Math.Pow(Ancho + y * Math.Sqrt(1d + Math.Pow(KUno, 2d)) + y * Math.Sqrt(1d + Math.Pow(KDos, 2d)), 0.6666666666666666);
                double ValorInsertado = NumeroDeRugosidad * CalcularGasto(Area, CoeficienteDeEscurrimiento, IntensidadDeLluvia) / Math.Sqrt(Pendiente) * 1;
                return Numerador / Denominador * 1 - ValorInsertado * 1;
            }

            /// <summary>
            /// Multiplies the three inputs by a fixed factor. Example: Area = 1,000,000, C = 0.5, I
            /// = 50 gives 0.2778·0.5·50 ≈ 6.95.
            /// </summary>
            internal static double CalcularGasto(double Area, double CoeficienteDeEscurrimiento, double IntensidadDeLluvia)
            {
                double FrecuenciaDeCaudal = 0.0000002778 * Area * CoeficienteDeEscurrimiento * IntensidadDeLluvia;
                return FrecuenciaDeCaudal;
            }
        }
    }
}
