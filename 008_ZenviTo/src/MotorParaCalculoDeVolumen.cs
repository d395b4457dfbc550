/*
 * Computes a storage volume for five hydrologic methods, each held in its own nested static class.
 * Each method has one overload that takes a basin flow object and one that takes a reach flow
 * object, and the two run the same arithmetic. The volumetric class steps a clock one unit at a
 * time. It builds an inflow hydrograph (a triangle, or the dimensionless table scaled), subtracts
 * an outflow (the earlier inflow hydrograph, a constant flow after a delay, or a supplied
 * hydrograph read through Interpolacion), and returns the highest running total of inflow minus
 * outflow. The triangular, IDF, TR-55 and Guo classes derive the volume from ratios of the earlier
 * flow to the current flow, and every Volumen overload returns zero instead of a negative result.
 */
using System;
using System.Linq;
using BraroMex;

namespace ZenviTo
{
    /// <summary>
    /// Holds no instance state. It groups the method constants, their display names and the five
    /// calculator classes, and every member of those classes is static.
    /// </summary>
    abstract class MotorParaCalculoDeVolumen
    {
        /// <summary>
        /// Each method index is also the position of that method's display name in NombreDeMetodos:
        /// 0 is the volumetric method and 4 is Guo. Adding or reordering a method means changing
        /// both lists together.
        /// </summary>
        internal const int METODO_VOLUMETRICO_MAPAS_2015 = 0;
        internal const int METODO_HIDROGRAMA_TRIANGULAR = 1;
        internal const int METODO_CURVAS_IDF = 2;
        internal const int METODO_TR55 = 3;
        internal const int METODO_JAMES_C_Y_GUO = 4;
        /// <summary>
        /// Nombres de los Métodos Hidrológicos.
        /// </summary>
        internal static readonly string[] NombreDeMetodos = { "Volumétrico (MAPAS 2015)", "Hidrograma Triangular", "Curvas IDF", "TR-55", "James C. Y Guo" };
        /// <summary>
        /// Mass-balance calculator. Both Volumen overloads pick one of twelve branches from three
        /// settings: hydrograph shape, whether the peak-flow method index is 3, and outflow type.
        /// Each branch then accumulates inflow minus outflow step by step and reports the peak of
        /// that running total.
        /// </summary>
        internal abstract class VolumentricoMapas2015
        {
            /// <summary>
            /// Only TIPO_HIDROGRAMA_TRIANGULAR is tested explicitly. Any other value, not just
            /// TIPO_HIDROGRAMA_SINTETICO_SCS, takes the table-driven path.
            /// </summary>
            internal const int TIPO_HIDROGRAMA_TRIANGULAR = 0;
            internal const int TIPO_HIDROGRAMA_SINTETICO_SCS = 1;
            /// <summary>
            /// Only values 0 and 1 are tested explicitly. Value 2, and any unknown value, falls
            /// through to the supplied-hydrograph branch, which needs a non-null Hidrograma.
            /// </summary>
            internal const int TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA = 0;
            internal const int TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA = 1;
            internal const int TIPO_DE_GASTO_DE_SALIDA_HIDROGRAMA_DE_SALIDA = 2;
            /// <summary>
            /// Column positions inside each two-element row of HidrogramaSintetico and of the
            /// scaled copies built from it: 0 is the time coordinate and 1 is the flow coordinate.
            /// </summary>
            internal const int INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO = 0;
            internal const int INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO = 1;
            /// <summary>
            /// Dimensionless hydrograph: column 0 is time over peak time and column 1 is flow over
            /// peak flow. It rises to 1.0 at row 10 and returns to 0 at a time ratio of 5.0. The
            /// time ratios strictly increase but are unevenly spaced, because the step widens after
            /// 2.0 and again near the tail. Interpolacion depends on this ascending order.
            /// Multiplying a row by a peak time and a peak flow gives a real hydrograph point.
            /// </summary>
            internal static readonly double[][] HidrogramaSintetico = new double[][]
            {
            new double[2]{ 0, 0 },              // 0
            new double[2]{ 0.1, 0.030 },        // 1
            new double[2]{ 0.2, 0.100 },        // 2
            new double[2]{ 0.3, 0.190 },        // 3
            new double[2]{ 0.4, 0.310 },        // 4
            new double[2]{ 0.5, 0.470 },        // 5
            new double[2]{ 0.6, 0.660 },        // 6
            new double[2]{ 0.7, 0.820 },        // 7
            new double[2]{ 0.8, 0.930 },        // 8
            new double[2]{ 0.9, 0.990 },        // 9
            new double[2]{ 1.0, 1.000 },        // 10
            new double[2]{ 1.1, 0.990 },        // 11
            new double[2]{ 1.2, 0.930 },        // 12
            new double[2]{ 1.3, 0.860 },        // 13
            new double[2]{ 1.4, 0.780 },        // 14
            new double[2]{ 1.5, 0.680 },        // 15
            new double[2]{ 1.6, 0.560 },        // 16
            new double[2]{ 1.7, 0.460 },        // 17
            new double[2]{ 1.8, 0.390 },        // 18
            new double[2]{ 1.9, 0.330 },        // 19
            new double[2]{ 2.0, 0.280 },        // 20
            new double[2]{ 2.2, 0.207 },        // 21
            new double[2]{ 2.4, 0.147 },        // 22
            new double[2]{ 2.6, 0.107 },        // 23
            new double[2]{ 2.8, 0.077 },        // 24
            new double[2]{ 3.0, 0.055 },        // 25
            new double[2]{ 3.2, 0.040 },        // 26
            new double[2]{ 3.4, 0.029 },        // 27
            new double[2]{ 3.8, 0.015 },        // 28
            new double[2]{ 4.0, 0.011 },        // 29
            new double[2]{ 4.5, 0.005 },        // 30
            new double[2]{ 5.0, 0   },          // 31
            };
            /// <summary>
            /// Metodo estático que calcula el Volumen de Agua Acumulado en Cuenca según el Método Volumétrico Mapas 2015 
            /// </summary>
            /// <param name="TipoDeHidrograma">El Hidrograma que define la pendiente de llegada del agua al punto donde se calcula el volumen (TIPO_HIDROGRAMA_TRIANGULAR o TIPO_HIDROGRAMA_SINTETICO_SCS)</param>
            /// <param name="TipoDeGastoDeSalida">Define el cómo se interprea el valor del parámetro GastoDeSalida (TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA, TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA o TIPO_DE_GASTO_DE_SALIDA_HIDROGRAMA_DE_SALIDA)</param>
            /// <param name="GastoDeSalida">(OPCIONAL!) Cuando se vacía almacenamiento en cuenca de forma constante a lo largo del evento, se utiliza este parámetro para indicar el gasto. Si interpreta cuando TipoDeGastoDeSalida=TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA</param>
            /// <param name="TiempoDeRetecion">(OPCIONAL!) Cuando se retrase la salida del fin del evento, se utiliza este parámetro para indicar a que tiempo en minutos, mediante un gasto constante igual a 0.</param>
            /// <param name="Hidrograma">(OPCIONAL!)Cuando se vacía almacenamiento en cuenca de forma no constante a lo largo del evento, se utiliza este parámetro para indicar el hidrograma. Si interpreta cuando TipoDeGastoDeSalida=TIPO_DE_GASTO_DE_SALIDA_HIDROGRAMA_DE_SALIDA</param>
            /// <returns>El volumen en m³</returns>
            internal static double Volumen( int TipoDeHidrograma, int TipoDeGastoDeSalida, GastoPuntualPluvialEnCuenca GastoPuntualPluvial, double GastoDeSalida = 0, int TiempoDeRetecion = 0, double[][] Hidrograma = null)
            {
                // Triangular inflow path. The inflow is built analytically from a rising line and
                // a falling line rather than by interpolating a table.
                if (TipoDeHidrograma == TIPO_HIDROGRAMA_TRIANGULAR)
                {
                    // With index 3, the peak times are TiempoPicoAhora and TiempoPicoAntes
                    // multiplied by 60, and each triangle reaches zero at 2.67 times its peak.
                    // With any other index, the concentration times are used unscaled and each
                    // triangle reaches zero at twice its peak.
                    if(GastoPuntualPluvial.IndiceDeMetodoDeGastoPico == 3)
                    {
                        // Outflow here is the earlier inflow triangle, so the stored volume is the
                        // running excess of the current hydrograph over the earlier one.
                        if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA)
                        {
                            double QentradaActual = GastoPuntualPluvial.GastoAhora;
                            double QentradaAntes = GastoPuntualPluvial.GastoAntes;

                            // The factor of 60 puts the peak times on the same integer step axis
                            // the loop counts along. For example, 0.5 becomes step 30.
                            double tiempoPicoActual = GastoPuntualPluvial.TiempoPicoAhora * 60;
                            double tiempoPicoAntes = GastoPuntualPluvial.TiempoPicoAntes * 60;

                            // tiempoTotal is the later of the two peaks, rounded up to a whole
                            // step. Peaks of 30 and 24.6 give 30. This bounds the loop so the
                            // longer triangle is covered.
                            int tiempoTotal = System.Convert.ToInt32(System.Math.Ceiling(tiempoPicoActual > tiempoPicoAntes ? tiempoPicoActual : tiempoPicoAntes));

                            double existenciaActual = 0;
                            // Starting at double.MinValue ensures the first step's total always
                            // replaces it, so the maximum can also track totals that stay
                            // negative.
                            double existenciaMaxima = double.MinValue;
                            // The bound tiempoTotal * 2.67 is the base of the longer triangle.
                            // With tiempoTotal 30 the bound is 80.1, so i runs from 0 through 80.
                            for (int i = 0; i <= tiempoTotal * 2.67; i++)
                            {
                                double Qactual;
                                // Rising limb: flow grows linearly from 0 at step 0 to the peak.
                                // Falling limb: it drops over (2.67 − 1) × peak steps. With peak
                                // flow 2 and peak 30, step 50 gives 2 − (2 / 50.1) × 20 ≈ 1.20,
                                // and the flow reaches zero at step 80.1.
                                if (i <= tiempoPicoActual)
                                    Qactual = (QentradaActual / tiempoPicoActual) * i;
                                else
                                    Qactual = QentradaActual - ((QentradaActual / ((tiempoPicoActual * 2.67) - tiempoPicoActual)) * (i - tiempoPicoActual));
                                double Qantes;
                                if (i <= tiempoPicoAntes)
                                    Qantes = (QentradaAntes / tiempoPicoAntes) * i;
                                else
                                    Qantes = QentradaAntes - ((QentradaAntes / ((tiempoPicoAntes * 2.67) - tiempoPicoAntes)) * (i - tiempoPicoAntes));
                                // Once i passes a triangle's base the falling-limb formula goes
                                // negative. That happens to the shorter triangle while the loop
                                // still covers the longer one, so it is clamped to zero.
                                if (Qactual < 0)
                                    Qactual = 0;
                                if (Qantes < 0)
                                    Qantes = 0;
                                // Each step adds the flow multiplied by 60, so a flow of 2
                                // contributes 120 to the running total for that step.
                                double entradaActual = Qactual * 60;
                                double entradaAntes = Qantes * 60;
                                double diferenciaActual = entradaActual - entradaAntes;
                                // existenciaActual is the running storage: inflow so far minus
                                // outflow so far. Only its highest point is kept, because the
                                // required volume is the peak storage, not the final balance.
                                existenciaActual += diferenciaActual;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            // When the earlier hydrograph never falls below the current one, the
                            // running total never turns positive, and the result is reported as
                            // zero.
                            if (existenciaMaxima < 0)
                                existenciaMaxima = 0;
                            return existenciaMaxima;
                        }
                        else if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA)
                        {
                            // Constant-outflow branch. Only the current inflow triangle is built,
                            // and the earlier flow values are not read.
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double tiempoPico = GastoPuntualPluvial.TiempoPicoAhora * 60;

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Fixed horizon of 1441 steps (0 through 24 × 60), whatever the peak
                            // time. Past the triangle's base the inflow stays at zero while the
                            // outflow keeps draining, so later steps only lower the running total.
                            for (int tiempoMinutos = 0; tiempoMinutos <= 24 * 60; tiempoMinutos++)
                            {
                                double Q;
                                if (tiempoMinutos <= tiempoPico)
                                    Q = (Qentrada / tiempoPico) * tiempoMinutos;
                                else
                                    Q = Qentrada - ((Qentrada / ((tiempoPico * 2.67) - tiempoPico)) * (tiempoMinutos - tiempoPico));
                                // Outflow is zero before TiempoDeRetecion and equals GastoDeSalida
                                // from that step on. With a retention time of 10, steps 0 to 9
                                // store everything that arrives.
                                double Qsalida = 0;
                                if (tiempoMinutos >= TiempoDeRetecion)
                                    Qsalida = GastoDeSalida;
                                if (Q < 0)
                                    Q = 0;
                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            // At step 0 the inflow is zero, so a positive outflow makes the first
                            // total negative. If storage never recovers above zero, the branch
                            // returns 0.
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else // TIPO_DE_GASTO_DE_SALIDA_HIDROGRAMA_DE_SALIDA
                        {
                            // Supplied-hydrograph branch. The outflow at each step is read from
                            // Hidrograma, whose rows are time/flow pairs in ascending time order
                            // on the loop's step axis.
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double tiempoPico = GastoPuntualPluvial.TiempoPicoAhora * 60;

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // The largest time in Hidrograma sets the horizon. Enumerable.Max on
                            // an empty sequence throws, so this branch needs a non-null Hidrograma
                            // with at least one row.
                            double ultimo = Enumerable.Max(Hidrograma.ToList().Select(D => D[0]));
                            // The horizon is extended to the inflow triangle's base when that is
                            // later, so neither hydrograph is cut short. A peak of 30 gives a base
                            // of 80.1.
                            ultimo = (tiempoPico * 2.67) > ultimo ? tiempoPico * 2.67 : ultimo;
                            // Strict less-than, so the last step is the integer below ultimo. When
                            // ultimo is exactly an integer, that step is skipped.
                            for (int tiempoMinutos = 0; tiempoMinutos < ultimo; tiempoMinutos++)
                            {
                                double Q;
                                if (tiempoMinutos <= tiempoPico)
                                    Q = (Qentrada / tiempoPico) * tiempoMinutos;
                                else
                                    Q = Qentrada - ((Qentrada / ((tiempoPico * 2.67) - tiempoPico)) * (tiempoMinutos - tiempoPico));
                                // Interpolacion returns 0 at or before the first supplied time and
                                // beyond the last, so the outflow is zero at step 0 and after the
                                // supplied hydrograph ends.
                                double Qsalida = Interpolacion(tiempoMinutos, Hidrograma);
                                if (Q < 0)
                                    Q = 0;
                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                existenciaMaxima = 0;
                            return existenciaMaxima;
                        }
                    }
                    else
                    {
                        // Non-3 triangle: the concentration time serves directly as the peak, and
                        // the falling slope equals the rising slope.
                        if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA)
                        {
                            double QentradaActual = GastoPuntualPluvial.GastoAhora;
                            double QentradaAntes = GastoPuntualPluvial.GastoAntes;

                            // Concentration times are used without the factor of 60, so they are
                            // taken as already on the loop's step axis.
                            double tiempoPicoActual = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                            double tiempoPicoAntes = GastoPuntualPluvial.TiempoDeConcentracionAntes;

                            // The later concentration time, rounded up, bounds the loop. For
                            // example, 12.3 and 9 give 13.
                            int tiempoTotal = Convert.ToInt32(Math.Ceiling(tiempoPicoActual > tiempoPicoAntes ? tiempoPicoActual : tiempoPicoAntes));

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Loop bound of twice tiempoTotal: each symmetric triangle has a base
                            // of twice its peak, so 13 runs i from 0 through 26.
                            for (int i = 0; i <= tiempoTotal * 2; i++)
                            {
                                double Qactual;
                                // The falling limb subtracts the same slope used on the rising
                                // limb. With peak flow 2 and peak 10, step 15 gives 2 − 0.2 × 5 =
                                // 1, and the flow reaches zero at step 20.
                                if (i <= tiempoPicoActual)
                                    Qactual = (QentradaActual / tiempoPicoActual) * i;
                                else
                                    Qactual = QentradaActual - ((QentradaActual / tiempoPicoActual) * (i - tiempoPicoActual));
                                double Qantes;
                                if (i <= tiempoPicoAntes)
                                    Qantes = (QentradaAntes / tiempoPicoAntes) * i;
                                else
                                    Qantes = QentradaAntes - ((QentradaAntes / tiempoPicoAntes) * (i - tiempoPicoAntes));
                                // When a concentration time is zero, step 0 evaluates (Q / 0) × 0,
                                // which is NaN. Later steps drop to negative infinity and are
                                // clamped. The NaN test turns step 0 into zero, so that hydrograph
                                // adds nothing instead of poisoning the running total.
                                if (Qactual < 0 || double.IsNaN(Qactual))
                                    Qactual = 0;
                                if (Qantes < 0 || double.IsNaN(Qantes))
                                    Qantes = 0;
                                double entradaActual = Qactual * 60;
                                double entradaAntes = Qantes * 60;
                                double diferenciaActual = entradaActual - entradaAntes;
                                existenciaActual += diferenciaActual;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                existenciaMaxima = 0;
                            return existenciaMaxima;
                        }
                        else if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA)
                        {
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            // The current concentration time is the peak. Only the current inflow
                            // is built, and it is drained by a constant outflow.
                            double tiempoPico = GastoPuntualPluvial.TiempoDeConcentracionAhora;

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            for (int tiempoMinutos = 0; tiempoMinutos <= 24 * 60; tiempoMinutos++)
                            {
                                double Q;
                                // Symmetric triangle: the flow falls to zero at twice the peak,
                                // then is clamped to zero for the rest of the 1441-step horizon.
                                if (tiempoMinutos <= tiempoPico)
                                    Q = (Qentrada / tiempoPico) * tiempoMinutos;
                                else
                                    Q = Qentrada - ((Qentrada / tiempoPico) * (tiempoMinutos - tiempoPico));
                                // The outflow switches on at TiempoDeRetecion, as in the index-3
                                // branch, with no check that GastoDeSalida is non-negative.
                                double Qsalida = 0;
                                if (tiempoMinutos >= TiempoDeRetecion)
                                    Qsalida = GastoDeSalida;
                                if (Q < 0)
                                    Q = 0;
                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else
                        {
                            // Symmetric-triangle inflow against the supplied outflow hydrograph.
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double tiempoPico = GastoPuntualPluvial.TiempoDeConcentracionAhora;

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            double ultimo = Enumerable.Max(Hidrograma.ToList().Select(D => D[0]));
                            // The horizon is the later of the supplied hydrograph's last time and
                            // the triangle's base at twice the concentration time.
                            ultimo = (tiempoPico * 2.0) > ultimo ? tiempoPico * 2.0 : ultimo;
                            for (int tiempoMinutos = 0; tiempoMinutos < ultimo; tiempoMinutos++)
                            {
                                double Q;
                                if (tiempoMinutos <= tiempoPico)
                                    Q = (Qentrada / tiempoPico) * tiempoMinutos;
                                else
                                    Q = Qentrada - ((Qentrada / tiempoPico) * (tiempoMinutos - tiempoPico));

                                // The outflow is interpolated from the supplied rows and is zero
                                // outside their time range.
                                double Qsalida = Interpolacion(tiempoMinutos, Hidrograma);
                                if (Q < 0)
                                    Q = 0;
                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                existenciaMaxima = 0;
                            return existenciaMaxima;
                        }
                    }
                }
                else
                {
                    // Table-driven path. Each inflow is HidrogramaSintetico scaled to a peak time
                    // and a peak flow, and is read back at integer steps through Interpolacion.
                    if (GastoPuntualPluvial.IndiceDeMetodoDeGastoPico == 3)
                    {
                        if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA)
                        {
                            // With index 3, the peak time is TiempoPicoAhora multiplied by 60, the
                            // same scaling as on the triangular path.
                            double tiempoPicoActual = GastoPuntualPluvial.TiempoPicoAhora * 60;
                            double QentradaActual = GastoPuntualPluvial.GastoAhora;
                            // Fresh arrays are built for each call, so the shared
                            // HidrogramaSintetico table is only read, never modified.
                            double[][] hidrogramaActual = new double[HidrogramaSintetico.Length][];

                            double tiempoPicoAntes = GastoPuntualPluvial.TiempoPicoAntes * 60;
                            double QentradaAntes = GastoPuntualPluvial.GastoAntes;
                            double[][] hidrogramaAntes = new double[HidrogramaSintetico.Length][];

                            // Each table row becomes a real point. With peak 30 and peak flow 2,
                            // row 5 (0.5, 0.47) becomes (15, 0.94), and row 31 becomes (150, 0).
                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrogramaActual[i] = new double[] { tiempoPicoActual * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], QentradaActual * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                                hidrogramaAntes[i] = new double[] { tiempoPicoAntes * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], QentradaAntes * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            // The later peak time, rounded up to a whole step, sets the loop
                            // length.
                            int tiempoTotal = System.Convert.ToInt32(System.Math.Ceiling(tiempoPicoActual > tiempoPicoAntes ? tiempoPicoActual : tiempoPicoAntes));

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // The table ends at 5.0 times the peak, so five times the later peak
                            // covers both hydrographs until they return to zero.
                            for (int tiempoMinutos = 0; tiempoMinutos <= tiempoTotal * 5; tiempoMinutos++)
                            {
                                // No clamp is needed here. The table's flows are all non-negative,
                                // and linear interpolation between non-negative points stays
                                // non-negative. Outside the table Interpolacion gives 0.
                                double Qactual = Interpolacion(tiempoMinutos, hidrogramaActual);
                                double Qantes = Interpolacion(tiempoMinutos, hidrogramaAntes);

                                double entradaActual = Qactual * 60;
                                double entradaAntes = Qantes * 60;
                                double diferenciaActual = entradaActual - entradaAntes;
                                existenciaActual += diferenciaActual;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                existenciaMaxima = 0;
                            return existenciaMaxima;
                        }
                        else if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA)
                        {
                            // Scaled table hydrograph drained by a constant outflow over the fixed
                            // 1441-step horizon.
                            double tiempoPico = GastoPuntualPluvial.TiempoPicoAhora * 60;
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrograma = new double[HidrogramaSintetico.Length][];

                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrograma[i] = new double[] { tiempoPico * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], Qentrada * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            for (int tiempoMinutos = 0; tiempoMinutos <= 24 * 60; tiempoMinutos++)
                            {
                                // Interpolacion returns 0 at step 0 and after five times the peak,
                                // which is where the table itself ends.
                                double Q = Interpolacion(tiempoMinutos, hidrograma);

                                // The outflow starts at TiempoDeRetecion and stays constant to the
                                // end of the horizon.
                                double Qsalida = 0;
                                if (tiempoMinutos >= TiempoDeRetecion)
                                    Qsalida = GastoDeSalida;

                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            // If the constant outflow always exceeds the accumulated inflow, the
                            // result is 0.
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else
                        {
                            // Table hydrograph for the current inflow, with the supplied
                            // Hidrograma subtracted as the outflow.
                            double tiempoPico = GastoPuntualPluvial.TiempoPicoAhora * 60;
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrogramaAhora = new double[HidrogramaSintetico.Length][];

                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrogramaAhora[i] = new double[] { tiempoPico * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], Qentrada * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // The supplied hydrograph's last time sets the horizon. It must be
                            // non-null and non-empty, because Max throws on an empty sequence.
                            double ultimo = Enumerable.Max(Hidrograma.ToList().Select(D => D[0]));
                            // The horizon is extended to five times the peak when that is later,
                            // so the scaled table is walked to its end.
                            ultimo = (tiempoPico * 5) > ultimo ? tiempoPico * 5 : ultimo;
                            // Inclusive bound here, unlike the strict bound on the triangular
                            // supplied-hydrograph branches.
                            for (int tiempoMinutos = 0; tiempoMinutos <= ultimo; tiempoMinutos++)
                            {
                                double Qactual = Interpolacion(tiempoMinutos, hidrogramaAhora);
                                // Despite the name Qantes, this is the caller's outflow
                                // hydrograph, and it is zero outside its time range.
                                double Qantes = Interpolacion(tiempoMinutos, Hidrograma);

                                double entrada = Qactual * 60;
                                double salida = Qantes * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                existenciaMaxima = 0;
                            return existenciaMaxima;
                        }
                    }
                    else
                    {
                        if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA)
                        {
                            // Non-3 table path: the concentration times serve as peak times
                            // without the factor of 60.
                            double tiempoPicoActual = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                            double QentradaActual = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrogramaActual = new double[HidrogramaSintetico.Length][];

                            double tiempoPicoAntes = GastoPuntualPluvial.TiempoDeConcentracionAntes;
                            double QentradaAntes = GastoPuntualPluvial.GastoAntes;
                            double[][] hidrogramaAntes = new double[HidrogramaSintetico.Length][];

                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrogramaActual[i] = new double[] { tiempoPicoActual * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], QentradaActual * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                                hidrogramaAntes[i] = new double[] { tiempoPicoAntes * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], QentradaAntes * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            // The later concentration time, rounded up, times five covers both
                            // scaled tables to their end.
                            int tiempoTotal = Convert.ToInt32(Math.Ceiling(tiempoPicoActual > tiempoPicoAntes ? tiempoPicoActual : tiempoPicoAntes));

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            for (int tiempoMinutos = 0; tiempoMinutos <= tiempoTotal * 5; tiempoMinutos++)
                            {
                                double Qactual = Interpolacion(tiempoMinutos, hidrogramaActual);
                                double Qantes = Interpolacion(tiempoMinutos, hidrogramaAntes);

                                double entradaActual = Qactual * 60;
                                double entradaAntes = Qantes * 60;
                                double diferenciaActual = entradaActual - entradaAntes;
                                existenciaActual += diferenciaActual;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            // The less-or-equal test gives the same result as the other branches,
                            // because a maximum of exactly zero is already zero.
                            if (existenciaMaxima <= 0)
                                existenciaMaxima = 0;
                            return existenciaMaxima;
                        }
                        else if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA)
                        {
                            // Current concentration time as the peak, with the scaled table
                            // drained by a constant outflow.
                            double tiempoPico = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrograma = new double[HidrogramaSintetico.Length][];
                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrograma[i] = new double[] { tiempoPico * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], Qentrada * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            for (int tiempoMinutos = 0; tiempoMinutos <= 24 * 60; tiempoMinutos++)
                            {
                                // The inflow comes from the scaled table, which is zero at step 0
                                // and beyond five times the concentration time.
                                double Q = Interpolacion(tiempoMinutos, hidrograma);
                                double Qsalida = 0;
                                if (tiempoMinutos >= TiempoDeRetecion)
                                    Qsalida = GastoDeSalida;

                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else
                        {
                            // Scaled current inflow table against the supplied outflow hydrograph.
                            double tiempoPico = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrogramaActual = new double[HidrogramaSintetico.Length][];

                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrogramaActual[i] = new double[] { tiempoPico * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], Qentrada * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            double ultimo = Enumerable.Max(Hidrograma.ToList().Select(D => D[0]));
                            // The horizon is the later of the supplied last time and five times
                            // the concentration time.
                            ultimo = (tiempoPico * 5) > ultimo ? tiempoPico * 5 : ultimo;
                            for (int tiempoMinutos = 0; tiempoMinutos <= ultimo; tiempoMinutos++)
                            {
                                double Qactual = Interpolacion(tiempoMinutos, hidrogramaActual);
                                double Qantes = Interpolacion(tiempoMinutos, Hidrograma);

                                double entrada = Qactual * 60;
                                double salida = Qantes * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                    }

                }
            }
            /// <summary>
            /// Metodo estático que calcula el Volumen de Agua Acumulado en Tramo según el Método Volumétrico Mapas 2015 
            /// </summary>
            /// <param name="TipoDeHidrograma">El Hidrograma que define la pendiente de llegada del agua al punto donde se calcula el volumen (TIPO_HIDROGRAMA_TRIANGULAR o TIPO_HIDROGRAMA_SINTETICO_SCS)</param>
            /// <param name="TipoDeGastoDeSalida">Define el cómo se interprea el valor del parámetro GastoDeSalida (TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA, TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA o TIPO_DE_GASTO_DE_SALIDA_HIDROGRAMA_DE_SALIDA)</param>
            /// <param name="GastoDeSalida">(OPCIONAL!) Cuando se vacía almacenamiento en cuenca de forma constante a lo largo del evento, se utiliza este parámetro para indicar el gasto. Si interpreta cuando TipoDeGastoDeSalida=TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA</param>
            /// <param name="TiempoDeRetecion">(OPCIONAL!) Cuando se retrase la salida del fin del evento, se utiliza este parámetro para indicar a que tiempo en minutos, mediante un gasto constante igual a 0.</param>
            /// <param name="Hidrograma">(OPCIONAL!)Cuando se vacía almacenamiento en cuenca de forma no constante a lo largo del evento, se utiliza este parámetro para indicar el hidrograma. Si interpreta cuando TipoDeGastoDeSalida=TIPO_DE_GASTO_DE_SALIDA_HIDROGRAMA_DE_SALIDA</param>
            /// <returns>El volumen en m³</returns>
            internal static double Volumen(int TipoDeHidrograma, int TipoDeGastoDeSalida, GastoPuntualPluvialEnTramo GastoPuntualPluvial, double GastoDeSalida = 0, int TiempoDeRetecion = 0, double[][] Hidrograma = null)
            {
                // Reach overload. It uses the same twelve-branch split, the same constants and the
                // same arithmetic as the basin overload, reading identically named properties from
                // a reach flow object. Each branch returns 0 directly instead of assigning it
                // first.
                if (TipoDeHidrograma == TIPO_HIDROGRAMA_TRIANGULAR)
                {
                    // As in the basin overload, index 3 selects scaled peak times with a base of
                    // 2.67 times the peak. Other values select raw concentration times with a base
                    // of twice the peak.
                    if (GastoPuntualPluvial.IndiceDeMetodoDeGastoPico == 3)
                    {
                        // The outflow is the earlier inflow triangle, so the result is the peak
                        // excess of the current triangle over the earlier one.
                        if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA)
                        {
                            double QentradaActual = GastoPuntualPluvial.GastoAhora;
                            double QentradaAntes = GastoPuntualPluvial.GastoAntes;

                            double tiempoPicoActual = GastoPuntualPluvial.TiempoPicoAhora * 60;
                            double tiempoPicoAntes = GastoPuntualPluvial.TiempoPicoAntes * 60;

                            // The later of the two scaled peaks, rounded up, is used so the loop
                            // can reach the longer triangle's base.
                            int tiempoTotal = System.Convert.ToInt32(System.Math.Ceiling(tiempoPicoActual > tiempoPicoAntes ? tiempoPicoActual : tiempoPicoAntes));

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Steps run from 0 through the floor of 2.67 times tiempoTotal. For
                            // example, peak 20 gives i from 0 to 53.
                            for (int i = 0; i <= tiempoTotal * 2.67; i++)
                            {
                                double Qactual;
                                if (i <= tiempoPicoActual)
                                    Qactual = (QentradaActual / tiempoPicoActual) * i;
                                else
                                    Qactual = QentradaActual - ((QentradaActual / ((tiempoPicoActual * 2.67) - tiempoPicoActual)) * (i - tiempoPicoActual));
                                double Qantes;
                                if (i <= tiempoPicoAntes)
                                    Qantes = (QentradaAntes / tiempoPicoAntes) * i;
                                else
                                    Qantes = QentradaAntes - ((QentradaAntes / ((tiempoPicoAntes * 2.67) - tiempoPicoAntes)) * (i - tiempoPicoAntes));
                                // Negative values past each triangle's base are clamped so that a
                                // finished hydrograph contributes nothing.
                                if (Qactual < 0)
                                    Qactual = 0;
                                if (Qantes < 0)
                                    Qantes = 0;
                                double entradaActual = Qactual * 60;
                                double entradaAntes = Qantes * 60;
                                double diferenciaActual = entradaActual - entradaAntes;
                                existenciaActual += diferenciaActual;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            // The peak storage is reported as zero when the earlier hydrograph
                            // dominates at every step.
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA)
                        {
                            // Current triangle only, drained by GastoDeSalida starting at
                            // TiempoDeRetecion.
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double tiempoPico = GastoPuntualPluvial.TiempoPicoAhora * 60;

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Fixed horizon of 1441 steps, independent of the peak time.
                            for (int tiempoMinutos = 0; tiempoMinutos <= 24 * 60; tiempoMinutos++)
                            {
                                double Q;
                                if (tiempoMinutos <= tiempoPico)
                                    Q = (Qentrada / tiempoPico) * tiempoMinutos;
                                else
                                    Q = Qentrada - ((Qentrada / ((tiempoPico * 2.67) - tiempoPico)) * (tiempoMinutos - tiempoPico));
                                double Qsalida = 0;
                                if (tiempoMinutos >= TiempoDeRetecion)
                                    Qsalida = GastoDeSalida;
                                if (Q < 0)
                                    Q = 0;
                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else // TIPO_DE_GASTO_DE_SALIDA_HIDROGRAMA_DE_SALIDA
                        {
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double tiempoPico = GastoPuntualPluvial.TiempoPicoAhora * 60;

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Supplied-hydrograph horizon: the last supplied time, or the
                            // triangle's base at 2.67 times the peak if that is later. Hidrograma
                            // must hold at least one row.
                            double ultimo = Enumerable.Max(Hidrograma.ToList().Select(D => D[0]));
                            ultimo = (tiempoPico * 2.67) > ultimo ? tiempoPico * 2.67 : ultimo;
                            // Strict bound, so the step equal to an integral ultimo is not
                            // evaluated.
                            for (int tiempoMinutos = 0; tiempoMinutos < ultimo; tiempoMinutos++)
                            {
                                double Q;
                                if (tiempoMinutos <= tiempoPico)
                                    Q = (Qentrada / tiempoPico) * tiempoMinutos;
                                else
                                    Q = Qentrada - ((Qentrada / ((tiempoPico * 2.67) - tiempoPico)) * (tiempoMinutos - tiempoPico));
                                double Qsalida = Interpolacion(tiempoMinutos, Hidrograma);
                                if (Q < 0)
                                    Q = 0;
                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                    }
                    else
                    {
                        // Symmetric-triangle branch using concentration times directly as peaks.
                        if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA)
                        {
                            double QentradaActual = GastoPuntualPluvial.GastoAhora;
                            double QentradaAntes = GastoPuntualPluvial.GastoAntes;

                            double tiempoPicoActual = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                            double tiempoPicoAntes = GastoPuntualPluvial.TiempoDeConcentracionAntes;

                            // The later concentration time, rounded up, sets the half-length of
                            // the loop.
                            int tiempoTotal = Convert.ToInt32(Math.Ceiling(tiempoPicoActual > tiempoPicoAntes ? tiempoPicoActual : tiempoPicoAntes));

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Each symmetric triangle returns to zero at twice its peak, hence
                            // twice tiempoTotal.
                            for (int i = 0; i <= tiempoTotal * 2; i++)
                            {
                                double Qactual;
                                if (i <= tiempoPicoActual)
                                    Qactual = (QentradaActual / tiempoPicoActual) * i;
                                else
                                    Qactual = QentradaActual - ((QentradaActual / tiempoPicoActual) * (i - tiempoPicoActual));
                                double Qantes;
                                if (i <= tiempoPicoAntes)
                                    Qantes = (QentradaAntes / tiempoPicoAntes) * i;
                                else
                                    Qantes = QentradaAntes - ((QentradaAntes / tiempoPicoAntes) * (i - tiempoPicoAntes));
                                // A zero concentration time yields NaN at step 0 and negative
                                // infinity afterwards. Both become zero here, so that hydrograph
                                // drops out of the balance.
                                if (Qactual < 0 || double.IsNaN(Qactual))
                                    Qactual = 0;
                                if (Qantes < 0 || double.IsNaN(Qantes))
                                    Qantes = 0;
                                double entradaActual = Qactual * 60;
                                double entradaAntes = Qantes * 60;
                                double diferenciaActual = entradaActual - entradaAntes;
                                existenciaActual += diferenciaActual;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA)
                        {
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double tiempoPico = GastoPuntualPluvial.TiempoDeConcentracionAhora;

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // The constant-outflow balance runs over the same 1441 steps as in the
                            // basin overload.
                            for (int tiempoMinutos = 0; tiempoMinutos <= 24 * 60; tiempoMinutos++)
                            {
                                double Q;
                                // The rise and the fall share one slope. Peak flow 4 with
                                // concentration time 8 gives 2 at step 4 and at step 12, and zero
                                // from step 16.
                                if (tiempoMinutos <= tiempoPico)
                                    Q = (Qentrada / tiempoPico) * tiempoMinutos;
                                else
                                    Q = Qentrada - ((Qentrada / tiempoPico) * (tiempoMinutos - tiempoPico));
                                double Qsalida = 0;
                                if (tiempoMinutos >= TiempoDeRetecion)
                                    Qsalida = GastoDeSalida;
                                if (Q < 0)
                                    Q = 0;
                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else
                        {
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double tiempoPico = GastoPuntualPluvial.TiempoDeConcentracionAhora;

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // The horizon is the later of the supplied hydrograph's end and twice
                            // the concentration time.
                            double ultimo = Enumerable.Max(Hidrograma.ToList().Select(D => D[0]));
                            ultimo = (tiempoPico * 2.0) > ultimo ? tiempoPico * 2.0 : ultimo;
                            for (int tiempoMinutos = 0; tiempoMinutos < ultimo; tiempoMinutos++)
                            {
                                double Q;
                                if (tiempoMinutos <= tiempoPico)
                                    Q = (Qentrada / tiempoPico) * tiempoMinutos;
                                else
                                    Q = Qentrada - ((Qentrada / tiempoPico) * (tiempoMinutos - tiempoPico));

                                // The outflow interpolated from Hidrograma is 0 before its first
                                // time and after its last.
                                double Qsalida = Interpolacion(tiempoMinutos, Hidrograma);
                                if (Q < 0)
                                    Q = 0;
                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                    }
                }
                else
                {
                    // Table-driven path for the reach. It builds scaled copies of
                    // HidrogramaSintetico for the current flow and, where needed, the earlier
                    // flow.
                    if (GastoPuntualPluvial.IndiceDeMetodoDeGastoPico == 3)
                    {
                        if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA)
                        {
                            double tiempoPicoActual = GastoPuntualPluvial.TiempoPicoAhora * 60;
                            double QentradaActual = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrogramaActual = new double[HidrogramaSintetico.Length][];

                            double tiempoPicoAntes = GastoPuntualPluvial.TiempoPicoAntes * 60;
                            double QentradaAntes = GastoPuntualPluvial.GastoAntes;
                            double[][] hidrogramaAntes = new double[HidrogramaSintetico.Length][];

                            // Each copy multiplies the table's time ratio by the peak time and its
                            // flow ratio by the peak flow. Peak 20 and flow 3 turn row 10 into
                            // (20, 3).
                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrogramaActual[i] = new double[] { tiempoPicoActual * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], QentradaActual * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                                hidrogramaAntes[i] = new double[] { tiempoPicoAntes * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], QentradaAntes * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            int tiempoTotal = System.Convert.ToInt32(System.Math.Ceiling(tiempoPicoActual > tiempoPicoAntes ? tiempoPicoActual : tiempoPicoAntes));

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Five times the later peak reaches the table's final zero-flow row
                            // for both hydrographs.
                            for (int tiempoMinutos = 0; tiempoMinutos <= tiempoTotal * 5; tiempoMinutos++)
                            {
                                double Qactual = Interpolacion(tiempoMinutos, hidrogramaActual);
                                double Qantes = Interpolacion(tiempoMinutos, hidrogramaAntes);

                                double entradaActual = Qactual * 60;
                                double entradaAntes = Qantes * 60;
                                double diferenciaActual = entradaActual - entradaAntes;
                                existenciaActual += diferenciaActual;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA)
                        {
                            // The scaled current table is drained by a constant outflow that
                            // starts at TiempoDeRetecion.
                            double tiempoPico = GastoPuntualPluvial.TiempoPicoAhora * 60;
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrograma = new double[HidrogramaSintetico.Length][];

                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrograma[i] = new double[] { tiempoPico * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], Qentrada * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Fixed horizon of 1441 steps, the same as the triangular
                            // constant-outflow branches.
                            for (int tiempoMinutos = 0; tiempoMinutos <= 24 * 60; tiempoMinutos++)
                            {
                                double Q = Interpolacion(tiempoMinutos, hidrograma);

                                double Qsalida = 0;
                                if (tiempoMinutos >= TiempoDeRetecion)
                                    Qsalida = GastoDeSalida;

                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else
                        {
                            // The scaled current table is set against the caller's outflow
                            // hydrograph.
                            double tiempoPico = GastoPuntualPluvial.TiempoPicoAhora * 60;
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrogramaAhora = new double[HidrogramaSintetico.Length][];

                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrogramaAhora[i] = new double[] { tiempoPico * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], Qentrada * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            // Taking the Max over the supplied times requires Hidrograma to be
                            // non-null and non-empty.
                            double ultimo = Enumerable.Max(Hidrograma.ToList().Select(D => D[0]));
                            ultimo = (tiempoPico * 5) > ultimo ? tiempoPico * 5 : ultimo;
                            // Inclusive loop up to the later of the supplied end and five times
                            // the peak.
                            for (int tiempoMinutos = 0; tiempoMinutos <= ultimo; tiempoMinutos++)
                            {
                                double Qactual = Interpolacion(tiempoMinutos, hidrogramaAhora);
                                double Qantes = Interpolacion(tiempoMinutos, Hidrograma);

                                double entrada = Qactual * 60;
                                double salida = Qantes * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                    }
                    else
                    {
                        // The concentration times, unscaled, serve as peak times for both scaled
                        // tables.
                        if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_POR_ENTREDA_Y_SALIDA)
                        {
                            double tiempoPicoActual = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                            double QentradaActual = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrogramaActual = new double[HidrogramaSintetico.Length][];

                            double tiempoPicoAntes = GastoPuntualPluvial.TiempoDeConcentracionAntes;
                            double QentradaAntes = GastoPuntualPluvial.GastoAntes;
                            double[][] hidrogramaAntes = new double[HidrogramaSintetico.Length][];

                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrogramaActual[i] = new double[] { tiempoPicoActual * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], QentradaActual * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                                hidrogramaAntes[i] = new double[] { tiempoPicoAntes * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], QentradaAntes * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            // The later concentration time is rounded up before being multiplied
                            // by five for the horizon.
                            int tiempoTotal = Convert.ToInt32(Math.Ceiling(tiempoPicoActual > tiempoPicoAntes ? tiempoPicoActual : tiempoPicoAntes));

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            for (int tiempoMinutos = 0; tiempoMinutos <= tiempoTotal * 5; tiempoMinutos++)
                            {
                                double Qactual = Interpolacion(tiempoMinutos, hidrogramaActual);
                                double Qantes = Interpolacion(tiempoMinutos, hidrogramaAntes);

                                double entradaActual = Qactual * 60;
                                double entradaAntes = Qantes * 60;
                                double diferenciaActual = entradaActual - entradaAntes;
                                existenciaActual += diferenciaActual;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else if (TipoDeGastoDeSalida == TIPO_DE_GASTO_DE_SALIDA_GASTO_PUNTUAL_DE_SALIDA)
                        {
                            // The scaled table uses the current concentration time as its peak,
                            // and outflow is a constant after the retention step.
                            double tiempoPico = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrograma = new double[HidrogramaSintetico.Length][];
                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrograma[i] = new double[] { tiempoPico * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], Qentrada * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            for (int tiempoMinutos = 0; tiempoMinutos <= 24 * 60; tiempoMinutos++)
                            {
                                // The interpolated inflow is zero at step 0, so the running total
                                // starts at minus the outflow when retention is 0.
                                double Q = Interpolacion(tiempoMinutos, hidrograma);
                                double Qsalida = 0;
                                if (tiempoMinutos >= TiempoDeRetecion)
                                    Qsalida = GastoDeSalida;

                                double entrada = Q * 60;
                                double salida = Qsalida * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                        else
                        {
                            // The scaled current table is set against the supplied outflow
                            // hydrograph.
                            double tiempoPico = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                            double Qentrada = GastoPuntualPluvial.GastoAhora;
                            double[][] hidrogramaActual = new double[HidrogramaSintetico.Length][];

                            for (int i = 0; i < HidrogramaSintetico.Length; i++)
                            {
                                hidrogramaActual[i] = new double[] { tiempoPico * HidrogramaSintetico[i][INDICE_HIDROGRAMA_TIEMPO_SOBRE_TIEMPO_PICO], Qentrada * HidrogramaSintetico[i][INDICE_HIDROGRAMA_GASTO_SOBRE_GASTO_PICO] };
                            }

                            double existenciaActual = 0;
                            double existenciaMaxima = double.MinValue;
                            double ultimo = Enumerable.Max(Hidrograma.ToList().Select(D => D[0]));
                            // The horizon is the later of the supplied hydrograph's end and five
                            // times the concentration time.
                            ultimo = (tiempoPico * 5) > ultimo ? tiempoPico * 5 : ultimo;
                            for (int tiempoMinutos = 0; tiempoMinutos <= ultimo; tiempoMinutos++)
                            {
                                double Qactual = Interpolacion(tiempoMinutos, hidrogramaActual);
                                double Qantes = Interpolacion(tiempoMinutos, Hidrograma);

                                double entrada = Qactual * 60;
                                double salida = Qantes * 60;
                                double diferencia = entrada - salida;
                                existenciaActual += diferencia;
                                if (existenciaMaxima < existenciaActual)
                                    existenciaMaxima = existenciaActual;
                            }
                            if (existenciaMaxima < 0)
                                return 0;
                            return existenciaMaxima;
                        }
                    }

                }
            }
            /// <summary>
            /// Método estático que por medio de interpolación lineal calcula el valor en el eje Y que le corresponde al valor X
            /// </summary>
            /// <param name="Tx">Valor del eje X sobre el hidrograma en el que se quiere calcular el correspondiente en Y</param>
            /// <param name="Hidrograma">La lista de valores que forman el Hidrograma, su segundo índice tan solo guarda 2 valores el 0 corresponde a los valores del eje X el 1 a los del eje Y</param>
            /// <returns>El valor del Hidrograma en el eje Y que le corresponde al valor del eje X indicado</returns>
            internal static double Interpolacion(int Tx, double[][] Hidrograma)
            {
                // Rows are scanned in order, and the first segment whose interval contains Tx is
                // used. The x values must ascend for the right segment to be found.
                for (int i = 0; i < Hidrograma.Length - 1; i++)
                {
                    // The left end is exclusive and the right end inclusive. Because of that, mT1
                    // is always greater than mT0 and the slope never divides by zero. Tx equal to
                    // the first x falls in no segment.
                    if (Hidrograma[i][0] < Tx && Hidrograma[i + 1][0] >= Tx)
                    {
                        double mT0 = Hidrograma[i][0];
                        double mT1 = Hidrograma[i + 1][0];
                        double mY0 = Hidrograma[i][1];
                        double mY1 = Hidrograma[i + 1][1];
                        // Straight-line interpolation. With rows (10, 0) and (20, 4), Tx = 15
                        // gives 0 + (4 / 10) × 5 = 2.
                        return mY0 + (((mY1 - mY0) / (mT1 - mT0)) * (Tx - mT0));
                    }
                }
                // Values at or before the first x, beyond the last x, or in a table with fewer
                // than two rows all read as zero flow. The Volumen branches rely on this zero
                // outside a hydrograph's span.
                return 0;
            }
        }
        /// <summary>
        /// Closed-form volume from two ratios, with no time stepping. The result depends only on
        /// the current and earlier peak times, the current and earlier flows, and the peak-flow
        /// method index.
        /// </summary>
        internal abstract class HidrogramaTriangular
        {
            /// <summary>
            /// GastoAhora and the current peak or concentration time are divisors here, so they
            /// need to be nonzero for the ratios to be finite.
            /// </summary>
            internal static double Volumen(GastoPuntualPluvialEnCuenca GastoPuntualPluvial)
            {
                double T;
                double TT;
                // With index 3, T is the current triangle's base (TiempoPicoAhora × 2.67 × 60).
                // For example, 0.5 gives 80.1. Otherwise T is twice the current concentration
                // time.
                if (GastoPuntualPluvial.IndiceDeMetodoDeGastoPico == 3)
                {
                    T = GastoPuntualPluvial.TiempoPicoAhora * 2.67 * 60;
                    // TT is the earlier time over the current time. Equal times give 1.
                    TT = GastoPuntualPluvial.TiempoPicoAntes / GastoPuntualPluvial.TiempoPicoAhora;
                }
                else
                {
                    T = GastoPuntualPluvial.TiempoDeConcentracionAhora * 2;
                    TT = GastoPuntualPluvial.TiempoDeConcentracionAntes / GastoPuntualPluvial.TiempoDeConcentracionAhora;
                }

                // QQ is the earlier flow over the current flow. Flows of 1 and 2 give 0.5.
                double QQ = GastoPuntualPluvial.GastoAntes / GastoPuntualPluvial.GastoAhora;

                // TU is compared against QQ to choose between the two expressions on the next
                // line.
                double TU = 2 - TT;

                // When TU exceeds QQ the factor is (TT − QQ) / (TT + QQ): TT 1 and QQ 0.5 give 0.5
                // / 1.5 ≈ 0.333. Otherwise the second expression applies: TT 1.8 and QQ 0.5 give
                // 2.8 × (1.8 × −1.7) / 1.3 ≈ −6.59.
                double resultado = TU > QQ ? ((TT - QQ) / (TT + QQ)) : ((TT + QQ + QQ) * (TT * (TT + QQ - 4))) / (TT - QQ);

                // The scale factor is T × 60 × current flow ÷ 2. With concentration time 10 and
                // current flow 2, T is 20 and the factor is 1200, so a ratio of 0.333 gives a
                // volume of 400.
                double aux = T * 60 * GastoPuntualPluvial.GastoAhora / 2;

                resultado *= aux;
                // A negative factor, as in the TT 1.8 example, gives a negative product, and that
                // is reported as 0.
                if (resultado < 0)
                    return 0;
                return resultado;
            }

            /// <summary>
            /// Reach overload with the same arithmetic, reading the same property names from the
            /// reach flow object.
            /// </summary>
            internal static double Volumen(GastoPuntualPluvialEnTramo GastoPuntualPluvial)
            {
                double T;
                double TT;
                if (GastoPuntualPluvial.IndiceDeMetodoDeGastoPico == 3)
                {
                    // With index 3, T is the scaled base TiempoPicoAhora × 2.67 × 60, and TT is
                    // the ratio of the earlier peak to the current peak.
                    T = GastoPuntualPluvial.TiempoPicoAhora * 2.67 * 60;
                    TT = GastoPuntualPluvial.TiempoPicoAntes / GastoPuntualPluvial.TiempoPicoAhora;
                }
                else
                {
                    // Otherwise T is twice the current concentration time, and TT is the ratio of
                    // the earlier concentration time to the current one.
                    T = GastoPuntualPluvial.TiempoDeConcentracionAhora * 2;
                    TT = GastoPuntualPluvial.TiempoDeConcentracionAntes / GastoPuntualPluvial.TiempoDeConcentracionAhora;
                }

                double QQ = GastoPuntualPluvial.GastoAntes / GastoPuntualPluvial.GastoAhora;

                double TU = 2 - TT;

                // The choice between branches depends only on whether 2 − TT exceeds QQ. Equal
                // values take the second expression.
                double resultado = TU > QQ ? ((TT - QQ) / (TT + QQ)) : ((TT + QQ + QQ) * (TT * (TT + QQ - 4))) / (TT - QQ);

                double aux = T * 60 * GastoPuntualPluvial.GastoAhora / 2;

                resultado *= aux;
                if (resultado < 0)
                    return 0;
                return resultado;
            }
        }
        /// <summary>
        /// Searches storm durations from 0 to 250 in steps of 5. For each duration it computes
        /// inflow volume minus outflow volume, keeps the largest, and records the duration that
        /// produced it on the flow object.
        /// </summary>
        internal abstract class CurvasIDF
        {
            internal static double Volumen(GastoPuntualPluvialEnCuenca GastoPuntualPluvial)
            {

                // X is the earlier flow over the current flow, and it feeds the quadratic below.
                // GastoAhora must be nonzero.
                double X = GastoPuntualPluvial.GastoAntes / GastoPuntualPluvial.GastoAhora;
                // Quadratic factor on the outflow term. X = 0.5 gives 1.01287 − 0.21456 + 0.05046
                // ≈ 0.849.
                double Rp = 1.01287 - 0.42912 * X + 0.20185 * System.Math.Pow(X, 2);

                #region LOOP
                double C = GastoPuntualPluvial.CoeficienteDeEscurrimientoAhora;
                // The area is divided by 10000 before entering the inflow term, so an AreaAhora of
                // 50000 enters as 5.
                double A = GastoPuntualPluvial.AreaAhora / 10000.0;
                double Qs = GastoPuntualPluvial.GastoAntes;
                double resultado = double.MinValue;
                // Duration 0 multiplies both terms by zero. With a finite intensity, resultado
                // therefore starts at 0 and the recorded duration starts at 0.
                for (int i = 0; i <= 250; i += 5)
                {
                    // The basin overload takes its intensity for duration i from the flow object's
                    // Cuenca.
                    double I = GastoPuntualPluvial.Cuenca.IntensidadDeLluvia(i);
                    // Inflow volume over duration i. With C 0.8, I 100, A 5 and i 10, it gives
                    // about 667.2.
                    double primero = 0.00278 * C * I * A * i * 60;
                    // Outflow volume over the same duration. With Qs 0.5, Rp 0.849 and i 10, it
                    // gives about 254.6, so the difference is about 412.6.
                    double segundo = Qs * Rp * i * 60;
                    double aux = primero - segundo;
                    // Overwrites DuracionDeTormentaCurvasIDF on the caller's object each time a
                    // larger volume is found. The object keeps the duration of the maximum as a
                    // side effect.
                    if (resultado < aux)
                    {
                        resultado = aux;
                        GastoPuntualPluvial.DuracionDeTormentaCurvasIDF = i;
                    }
                    // The search stops at the first negative difference. Longer durations are not
                    // tried once outflow overtakes inflow.
                    if (aux < 0)
                    {
                        break;
                    }
                }
                // A negative resultado can only arise when no step produced zero or more. Such a
                // result is reported as 0.
                if (resultado < 0)
                    return 0;
                return resultado;
                #endregion
            }

            /// <summary>
            /// Reach overload. The arithmetic is identical, but the intensity comes from the reach
            /// object itself.
            /// </summary>
            internal static double Volumen(GastoPuntualPluvialEnTramo GastoPuntualPluvial)
            {

                double X = GastoPuntualPluvial.GastoAntes / GastoPuntualPluvial.GastoAhora;
                double Rp = 1.01287 - 0.42912 * X + 0.20185 * System.Math.Pow(X, 2);

                #region LOOP
                double C = GastoPuntualPluvial.CoeficienteDeEscurrimientoAhora;
                double A = GastoPuntualPluvial.AreaAhora / 10000.0;
                double Qs = GastoPuntualPluvial.GastoAntes;
                double resultado = double.MinValue;
                for (int i = 0; i <= 250; i += 5)
                {
                    // The intensity is read from the reach flow object directly rather than
                    // through a Cuenca property.
                    double I = GastoPuntualPluvial.IntensidadDeLluvia(i);
                    double primero = 0.00278 * C * I * A * i * 60;
                    double segundo = Qs * Rp * i * 60;
                    double aux = primero - segundo;
                    if (resultado < aux)
                    {
                        resultado = aux;
                        // Writes the duration of the largest volume back to the reach object, as
                        // the basin overload does.
                        GastoPuntualPluvial.DuracionDeTormentaCurvasIDF = i;
                    }
                    if (aux < 0)
                    {
                        break;
                    }
                }
                if (resultado < 0)
                    return 0;
                return resultado;
                #endregion
            }
        }
        /// <summary>
        /// Volume from a cubic in the ratio of the TR-55 earlier flow to the current flow, scaled
        /// by area times excess precipitation.
        /// </summary>
        internal abstract class TR55
        {
            internal static double Volumen(GastoPuntualPluvialEnCuenca GastoPuntualPluvial)
            {
                // X uses GastoAntesTR55 rather than GastoAntes. The current flow must be nonzero.
                double X = GastoPuntualPluvial.GastoAntesTR55 / GastoPuntualPluvial.GastoAhora;
                // Cubic factor. X = 0.5 gives 0.682 − 0.715 + 0.41 − 0.1005 = 0.2765.
                double Vr = 0.682 - 1.43 * X + 1.64 * System.Math.Pow(X, 2) - 0.804 * System.Math.Pow(X, 3);
                // Area times excess precipitation divided by 1000. An area of 10000 with excess 50
                // gives 500, so the 0.2765 factor yields 138.25.
                double aux = GastoPuntualPluvial.AreaAhora * ((GastoPuntualPluvial.PrecipitacionEnExcesoTR55Ahora / 1000.0));
                Vr *= aux;
                // A negative cubic factor, which depends only on X, is reported as zero volume.
                if (Vr < 0)
                    return 0;
                return Vr;
            }

            /// <summary>
            /// Reach overload with the same cubic and scaling applied to the reach object's
            /// properties.
            /// </summary>
            internal static double Volumen(GastoPuntualPluvialEnTramo GastoPuntualPluvial)
            {
                double X = GastoPuntualPluvial.GastoAntesTR55 / GastoPuntualPluvial.GastoAhora;
                double Vr = 0.682 - 1.43 * X + 1.64 * System.Math.Pow(X, 2) - 0.804 * System.Math.Pow(X, 3);
                double aux = GastoPuntualPluvial.AreaAhora * ((GastoPuntualPluvial.PrecipitacionEnExcesoTR55Ahora / 1000.0));
                Vr *= aux;
                if (Vr < 0)
                    return 0;
                return Vr;
            }
        }
        /// <summary>
        /// Searches storm durations in steps of 5, starting near the current concentration time and
        /// running up to 1440. For each it computes inflow volume minus an outflow that depends on
        /// duration, keeps the largest, and records the duration on the flow object.
        /// </summary>
        internal abstract class JamesCGuo
        {
            internal static double Volumen(GastoPuntualPluvialEnCuenca GastoPuntualPluvial)
            {
                #region LOOP
                // C, the area divided by 10000, Tc and the earlier flow stay fixed for the whole
                // search. Only the intensity and the duration change per step.
                double C = GastoPuntualPluvial.CoeficienteDeEscurrimientoAhora;
                double A = GastoPuntualPluvial.AreaAhora / 10000.0;
                double Tc = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                double Qs = GastoPuntualPluvial.GastoAntes;
                double resultado = double.MinValue;
                // The start is the concentration time rounded to the nearest multiple of 5, with
                // halves rounding up. Tc 12 gives 10, Tc 13 gives 15, and Tc 12.5 gives 15.
                for (int i = System.Convert.ToInt32(System.Math.Floor((GastoPuntualPluvial.TiempoDeConcentracionAhora + 2.5) / 5.0) * 5.0); i <= 1440; i += 5)
                {
                    // The basin overload reads the intensity for duration i through the object's
                    // Cuenca.
                    double I = GastoPuntualPluvial.Cuenca.IntensidadDeLluvia(i);
                    double Qe = 0.00278 * C * I * A * i * 60;
                    // The outflow rate is half of (1 + Tc / i) times Qs. At i equal to Tc this is
                    // Qs itself, and it approaches Qs / 2 as i grows.
                    double aux = 0.5 * (1 + Tc / i) * Qs;
                    // Outflow volume over duration i. With Tc 10, i 10 and Qs 0.5, it gives 0.5 ×
                    // 600 = 300.
                    double Qsal = aux * i * 60;
                    double cal = Qe - Qsal;
                    // Each new maximum overwrites DuracionDeTormentaJamesCGUO on the caller's
                    // object.
                    if (resultado < cal)
                    {
                        resultado = cal;
                        GastoPuntualPluvial.DuracionDeTormentaJamesCGUO = i;
                    }
                    // The search stops at the first negative balance, so later durations are not
                    // examined.
                    if (cal < 0)
                    {
                        break;
                    }
                }
                // If no duration gave a non-negative balance, zero is returned.
                if (resultado < 0)
                    return 0;
                return resultado;
                #endregion
            }

            /// <summary>
            /// Reach overload with identical arithmetic. The intensity comes from the reach object
            /// itself.
            /// </summary>
            internal static double Volumen(GastoPuntualPluvialEnTramo GastoPuntualPluvial)
            {
                #region LOOP
                double C = GastoPuntualPluvial.CoeficienteDeEscurrimientoAhora;
                double A = GastoPuntualPluvial.AreaAhora / 10000.0;
                double Tc = GastoPuntualPluvial.TiempoDeConcentracionAhora;
                double Qs = GastoPuntualPluvial.GastoAntes;
                double resultado = double.MinValue;
                // The same rounding of Tc to a multiple of 5 sets the first duration, and the
                // upper limit is again 1440.
                for (int i = System.Convert.ToInt32(System.Math.Floor((GastoPuntualPluvial.TiempoDeConcentracionAhora + 2.5) / 5.0) * 5.0); i <= 1440; i += 5)
                {
                    // The intensity is read directly from the reach flow object for each duration.
                    double I = GastoPuntualPluvial.IntensidadDeLluvia(i);
                    double Qe = 0.00278 * C * I * A * i * 60;
                    double aux = 0.5 * (1 + Tc / i) * Qs;
                    double Qsal = aux * i * 60;
                    double cal = Qe - Qsal;
                    if (resultado < cal)
                    {
                        resultado = cal;
                        GastoPuntualPluvial.DuracionDeTormentaJamesCGUO = i;
                    }
                    if (cal < 0)
                    {
                        break;
                    }
                }
                if (resultado < 0)
                    return 0;
                return resultado;
                #endregion
            }
        }
    }
}
