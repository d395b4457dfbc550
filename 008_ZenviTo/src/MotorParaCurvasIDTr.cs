/*
 * Fits several rainfall frequency distributions to a station's storm records and turns the chosen
 * fit into regional intensity and depth values for given return periods and durations. Datos keeps
 * every record in MisRegistros and a working set in Registros, filtered by year and sorted by
 * descending precipitation, plus cached statistics of that working set. Each Distribucion subclass
 * holds a reference to the same Datos and reads those cached fields, so
 * RecalcularParametrosEstadisticos must run after any change to the records before a fit is read.
 * MotorDeCalculo builds the Datos, calls Calcular to refresh the statistics and rebuild the seven
 * fits, then picks one by stored index or by lowest standard error. GenerarVariablesRegionales
 * copies the resulting values back onto a station.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;


namespace ZenviTo
{
    /// <summary>
    /// Modificación del MotorParaCurvasIDT para uso en el proyecto de Drenaje Urbano.
    /// </summary>
    internal static class MotorParaCurvasIDTr
    {

        /// <summary>
        /// Genera variables regionales comunes (a, b, c, P2, etc.) usadas para precipitacion/intensidad.
        /// </summary>
        internal static void GenerarVariablesRegionales(NubeDeEstaciones.Estacion Estacion)
        {
            // A MotorDeCalculo built from a NubeDeEstaciones.Estacion always replaces the fit
            // index with the one of lowest standard error, so the MetodoDeAjusteSeleccionado
            // written back on the next line is that index, not the value the station held before.
            MotorDeCalculo m = new MotorDeCalculo(Estacion);
            Estacion.MetodoDeAjusteSeleccionado = m.GET_IndiceMetodoDeAjuste;
            // A, B and C come from polynomials in RP, the R factor times 100, and do not depend on
            // the chosen fit; F, P602 and P610 come from the selected distribution's 24-hour and
            // 1-hour depths.
            Estacion.A = m.GET_a;
            Estacion.B = m.GET_b;
            Estacion.C = m.GET_c;
            Estacion.F = m.GET_f;
            Estacion.P602 = m.GET_P2;
            Estacion.P610 = m.GET_P6010;
            // These four statistics are read from the cached fields of Datos, filled by
            // RecalcularParametrosEstadisticos during construction; they describe the working set
            // Registros after the year filter and the correction factor, not every stored record.
            Estacion.MediaDePrecipitacion = m.GET_P_MediaDePrecipitacion;
            Estacion.DesviacionEstandarDePrecipitaciones = m.GET_S_DesviacionEstandarDePrecipitacion;
            Estacion.MediaDeLogaritmosPrecipitaciones = m.GET_Py_MediaDeLogaritmos;
            Estacion.DesviacionEstandarDeLogaritmosPrecipitaciones = m.GET_Sy_DesviacionEstandarDeLogaritmos;
        }

        /// <summary>(Métodos de cálculo disponibles:
        ///  1. Exponencial con b, 
        ///  2. Exponencial con b y x0,
        ///  3. Gumbel, 
        ///  4. Nash, 
        ///  5. Normal, 
        ///  6. Normal 2 (Log), 
        ///  7. Gamma 2)</summary>
        internal static readonly string[] NombreDeDistribuciones = new string[] {
           "Exponencial con b", "Exponencial con b y x0", "Gumbel", "Nash", "Normal", "Log Normal 2", "Gamma 2" };

        /// <summary>
        /// Holds two record lists: MisRegistros with every record, and Registros, the working set
        /// chosen by setUsarAño and kept in descending order of Precipitacion so that index 0 is
        /// the largest storm. The statistic fields are snapshots; the private getters compute them
        /// live from Registros, and RecalcularParametrosEstadisticos must run after any change to
        /// Registros before a Distribucion reads them.
        /// </summary>
        internal class Datos
        {
            /// <summary>
            /// When true, IntensidadAM and PrecipitacionAM in MotorDeCalculo use the formula built
            /// from a, b, c, F and P6010; when false, the one built only from P2.
            /// </summary>
            internal bool ChengLungChen;
            internal double Elevacion;
            /// <summary>
            /// Multiplier applied to PrecipitacionR to give Precipitacion on every record; kept so
            /// records added later can be scaled the same way.
            /// </summary>
            internal double FactorDeCorreccion;
            internal List<Registro> MisRegistros = new List<Registro>();
            /// <summary>
            /// Años are the return periods read by the T_ methods of each distribution and by the
            /// intensity tables; Minutos are the storm durations. AgregarAño and AgregarMinuto keep
            /// both lists ascending and without repeats.
            /// </summary>
            internal List<int> Años;
            internal List<int> Minutos;
            /// <summary>
            /// Starting indexes into Minutos and Años that MotorDeCalculo copies into indexMinuto
            /// and indexAño; an index outside its list makes MinutoSelecionado or AñoSelecionado
            /// return 0.
            /// </summary>
            internal int IndiceMinutosDiseño;
            internal int IndiceAñosDiseño;
            /// <summary>
            /// Index into MotorDeCalculo.Distribuciones, 0 to 6 in the order of
            /// NombreDeDistribuciones; -1 asks the engine to choose the fit with the lowest
            /// standard error.
            /// </summary>
            internal int IndiceMetodoDeAjuste;

            #region VariablesParaCalculadoras
            /// <summary>
            /// Cached statistics of Registros, written by RecalcularParametrosEstadisticos (and n
            /// also by FactorDeCoorelacionR). Distribucion subclasses read these fields, not the
            /// live getters, so they keep old values until the next recalculation.
            /// </summary>
            internal int n = 0;
            internal double MediaPr = 0;
            internal double DesviacionEstandarPr = 0;
            internal double MediadeLN = 0;
            internal double DesviacionEstandarLNPr = 0;
            internal double SumatoriaTr = 0;
            internal double MediaX = 0;
            internal double DesviacionEstandarX = 0;
            /// <summary>
            /// Slope and intercept of the line fitting Precipitacion against the reduced variate X;
            /// DistribucionNash uses them as its two parameters.
            /// </summary>
            internal double Pendiete = 0;
            internal double Interseccion = 0;
            /// <summary>
            /// Manual R value, returned by the R property instead of the elevation formula only
            /// while R_Modificada_Usar is true.
            /// </summary>
            internal double R_Modificada = 0;
            internal bool R_Modificada_Usar = false;

            /// <summary>
            /// 0 selects the largest record of each year; any other value keeps only records whose
            /// Año equals it. -1 is only the value before a constructor calls setUsarAño.
            /// </summary>
            internal int UsarAño = -1;

            /// <summary>
            /// Working subset sharing the same Registro objects as MisRegistros; setUsarAño and
            /// every re-sort replace it with a new list object.
            /// </summary>
            internal List<Registro> Registros = new List<Registro>();


            #endregion

            private int getn
            {
                get { return Registros.Count; }
            }

            private double getMediaPr
            {
                get
                {
                    // Sum over count; with an empty Registros this is 0/0 in double arithmetic and
                    // yields NaN rather than throwing.
                    return getSumatoriaPr / getn;
                }
            }

            private double getDesviacionEstandarPr
            {
                get
                {
                    // Sample standard deviation with n − 1 in the denominator: precipitations 10,
                    // 20 and 30 give mean 20, squared deviations summing to 200, 200 / 2 = 100 and
                    // result 10. A single record makes the divisor zero and the result NaN.
                    double M = getMediaPr;
                    double S = 0;

                    foreach (Registro r in Registros)
                    {
                        S += Math.Pow(r.Precipitacion - M, 2);
                    }

                    S /= (getn - 1);

                    return Math.Sqrt(S);
                }
            }

            private double getMediadeLN
            {
                get
                {
                    // Mean of natural logarithms; every Precipitacion must be positive, since
                    // Math.Log gives negative infinity for zero and NaN for a negative value, and
                    // that carries into the log-normal fit.
                    double LN = 0;

                    foreach (Registro r in Registros)
                    {
                        LN += Math.Log(r.Precipitacion);
                    }

                    return LN / getn;
                }
            }

            private double getDesviacionEstandarLNPr
            {
                get
                {
                    // Same n − 1 sample formula as getDesviacionEstandarPr, applied to
                    // ln(Precipitacion) around getMediadeLN.
                    double LNAverage = getMediadeLN;
                    double S = 0;

                    foreach (Registro r in Registros)
                    {
                        S += Math.Pow(Math.Log(r.Precipitacion) - LNAverage, 2);
                    }

                    S /= (getn - 1);

                    return Math.Sqrt(S);
                }
            }

            private double getSumatoriaPr
            {
                get
                {
                    double P = 0;

                    foreach (Registro r in Registros)
                    {
                        P += r.Precipitacion;
                    }

                    return P;
                }
            }

            private double getMediaX
            {
                get
                {
                    // Averages the reduced variate −ln(ln(1/p)) over rank positions only; it never
                    // reads a precipitation, so its value depends on nothing but the count n.
                    double X = 0;

                    for (int i = 0; i < getn; i++)
                    {
                        // Rank i in the descending order gets return period (n+1)/(i+1) and
                        // non-exceedance p = (Tr−1)/Tr. With n = 9, i = 0 gives Tr 10, p 0.9 and X
                        // ≈ 2.250; i = 8 gives Tr 1.111, p 0.1 and X ≈ −0.834. p stays strictly
                        // between 0 and 1, so both logarithms are defined.
                        double pTr = (getn + 1) / (i + 1.0);
                        double p = (pTr - 1) / pTr;
                        X += -1 * Math.Log(Math.Log(1 / p));
                    }

                    return X / getn;
                }
            }

            private double getDesviacionEstandarX
            {
                get
                {
                    // Recomputes each X exactly as getMediaX does and takes the n − 1 sample
                    // standard deviation; a single record again divides by zero.
                    double Average = getMediaX;
                    double X = 0;
                    for (int i = 0; i < getn; i++)
                    {
                        double pTr = (getn + 1) / (i + 1.0);
                        double p = (pTr - 1) / pTr;
                        double XS = -1 * Math.Log(Math.Log(1 / p));
                        X += Math.Pow(XS - Average, 2);
                    }
                    X /= (getn - 1);

                    return Math.Sqrt(X);
                }
            }





            /// <summary>
            /// Regression slope r·Sy/Sx. It reads the cached fields DesviacionEstandarX and
            /// DesviacionEstandarPr, not the getters, so those fields must already hold current
            /// values when it runs, as the order inside RecalcularParametrosEstadisticos provides.
            /// </summary>
            private double getPendiente()
            {
                double r = FactorDeCoorelacionR();
                double Sx = DesviacionEstandarX;
                double Sy = DesviacionEstandarPr;

                double m = r * (Sy / Sx);
                return m;

            }

            /// <summary>
            /// Intercept ȳ − x̄·m through the means, read from the cached MediaX and MediaPr
            /// fields; it calls getPendiente again rather than reading the Pendiete field.
            /// </summary>
            private double getInterseccion()
            {
                double X = MediaX;
                double Y = MediaPr;
                double p = getPendiente();

                double b = Y - X * p;
                return b;
            }

            /// <summary>
            /// Ratio that MotorDeCalculo uses to turn 24-hour depths into 1-hour depths. Without
            /// the manual value it is a quadratic in Elevacion: 0 gives 0.3073, and 1000 gives
            /// −0.009 + 0.2 + 0.3073 = 0.4983.
            /// </summary>
            internal double R
            {
                get
                {
                    if (R_Modificada_Usar) return R_Modificada;
                    else return -9E-09 * (Math.Pow(Elevacion, 2)) + 2E-04 * (Elevacion) + 3.073E-01;
                }
            }

            /// <summary>
            /// R as a percentage, so 0.4983 becomes 49.83; the a, b and c polynomials of
            /// MotorDeCalculo take this value.
            /// </summary>
            internal double RP
            {
                get { return R * 100; }
            }

            /// <summary>
            /// Takes the caller's record list by reference: MisRegistros becomes that same list,
            /// and the loop below rewrites Precipitacion on the caller's Registro objects.
            /// </summary>
            internal Datos(bool ChengLungChen,
                      List<Registro> Registros,
                      double Elevacion,
                      double FactorDeCorreccion,
                      double R_Modificada,
                      bool UsarRModificada,
                      int indiceAños,
                      int indiceMinutos,
                      List<int> Años,
                      List<int> Minutos, int indiceDeMetodoDeAjuste, int AñoAUsarOMenosUnoParaTodosLosAños)
            {
                this.ChengLungChen = ChengLungChen;
                this.Elevacion = Elevacion;
                this.MisRegistros = Registros;
                this.FactorDeCorreccion = FactorDeCorreccion;
                this.Minutos = Minutos;
                this.Años = Años;
                this.R_Modificada = R_Modificada;
                this.IndiceAñosDiseño = indiceAños;
                this.IndiceMinutosDiseño = indiceMinutos;
                this.IndiceMetodoDeAjuste = indiceDeMetodoDeAjuste;
                R_Modificada_Usar = UsarRModificada;


                foreach (Registro re in this.MisRegistros)
                {
                    // Scaling always starts from the raw PrecipitacionR, so applying another
                    // factor later never compounds; raw 50 with factor 1.13 gives 56.5.
                    re.Precipitacion = re.PrecipitacionR * FactorDeCorreccion;
                }

                // Builds Registros from MisRegistros, sorts it and fills the cached statistics;
                // until this runs Registros is empty.
                setUsarAño(AñoAUsarOMenosUnoParaTodosLosAños);
            }

            /// <summary>
            /// Builds Datos from a FormularioParaIDF station, formatting each DateTime as
            /// dd/MM/yyyy so the Registro string constructor can split it back into day, month and
            /// year. Años and Minutos are the station's own list objects, so AgregarAño and the
            /// other list edits change the station's lists too.
            /// </summary>
            internal Datos(FormularioParaIDF.EstacionClass Estacion)
            {
                foreach (FormularioParaIDF.RegistroPluvialClass r in Estacion.RegistrosPluviales)
                {
                    this.MisRegistros.Add(new Registro(r.Fecha.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), r.Precipitacion));
                    // The Registro constructor sets Precipitacion equal to the raw value; this
                    // line scales the record just added by the station factor.
                    this.MisRegistros.Last().Precipitacion = this.MisRegistros.Last().PrecipitacionR * Estacion.FactorDeCorreccion;
                }

                Registros.OrderByDescending(o => o.Precipitacion).ToList();

                this.IndiceMetodoDeAjuste = Estacion.MetodoDeAjusteSeleccionado;
                this.ChengLungChen = Estacion.UsarIntensidadChengLungChen;
                this.Elevacion = Estacion.Altitud;
                this.FactorDeCorreccion = Estacion.FactorDeCorreccion;
                this.Minutos = Estacion.Minutos;
                this.Años = Estacion.TiemposDeRetorno;
                // Design indexes start at 0, so AñoSelecionado and MinutoSelecionado return the
                // first return period and the first duration.
                this.IndiceAñosDiseño = 0;
                this.IndiceMinutosDiseño = 0;
                this.R_Modificada = Estacion.FactorDeConveccionR;
                this.R_Modificada_Usar = Estacion.UsarFactorDeConveccionR;

                setUsarAño(Estacion.AñoSeleccionado);


            }

            /// <summary>
            /// Same path as the FormularioParaIDF constructor, but records arrive as (date, value)
            /// tuples and Minutos and Años are copied with ToList, so later edits here do not reach
            /// the station's collections.
            /// </summary>
            internal Datos(NubeDeEstaciones.Estacion Estacion)
            {
                foreach (Tuple<DateTime, double> r in Estacion.RegistrosPluviales)
                {
                    this.MisRegistros.Add(new Registro(r.Item1.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), r.Item2));
                    this.MisRegistros.Last().Precipitacion = this.MisRegistros.Last().PrecipitacionR * Estacion.FactorDeCorreccion;
                }

                this.IndiceMetodoDeAjuste = Estacion.MetodoDeAjusteSeleccionado;
                this.ChengLungChen = Estacion.UsarIntensidadChengLungChen;
                this.Elevacion = Estacion.Altitud;
                this.FactorDeCorreccion = Estacion.FactorDeCorreccion;
                this.Minutos = Estacion.Minutos.ToList();
                this.Años = Estacion.TiemposDeRetorno.ToList();
                this.IndiceAñosDiseño = 0;
                this.IndiceMinutosDiseño = 0;
                this.R_Modificada = Estacion.FactorDeConveccionR;
                this.R_Modificada_Usar = Estacion.UsarFactorDeConveccionR;

                // The station's AñoSeleccionado follows the setUsarAño rule: 0 for annual maxima,
                // otherwise a single year.
                setUsarAño(Estacion.AñoSeleccionado);


            }




            #region FuncionesDeSeleccion
            /// <summary>
            /// Returns one record per distinct Año, in the order years first appear in
            /// MisRegistros. Within a year the strict comparison keeps the first record when two
            /// share the largest value. Records whose date failed to parse all carry Año −1 and
            /// form one group.
            /// </summary>
            internal List<Registro> MaximosRegistrosPorAño()
            {
                List<Registro> Max = new List<Registro>();
                List<int> Años = new List<int>();

                foreach (Registro r in MisRegistros)
                {
                    if (!(Años.Contains(r.Año))) Años.Add(r.Año);
                }

                foreach (int Añ in Años)
                {
                    // Starting at double.MinValue lets any finite precipitation, even a negative
                    // one, become the first candidate.
                    double mA = double.MinValue;
                    Registro regMax = null;

                    foreach (Registro r in MisRegistros)
                    {
                        if (Añ.Equals(r.Año))
                        {
                            if (mA < r.Precipitacion) { mA = r.Precipitacion; regMax = r; }
                        }
                    }

                    Max.Add(regMax);
                }

                return Max;
            }


            /// <summary>
            /// Order matters: means and standard deviations are assigned before Pendiete and
            /// Interseccion because getPendiente and getInterseccion read those fields, and n is
            /// assigned first because X, reached through FactorDeCoorelacionR, reads it through Tr.
            /// </summary>
            internal void RecalcularParametrosEstadisticos()
            {
                this.n = getn;
                this.MediaPr = getMediaPr;
                this.DesviacionEstandarPr = getDesviacionEstandarPr;
                this.MediadeLN = getMediadeLN;
                this.DesviacionEstandarLNPr = getDesviacionEstandarLNPr;
                this.MediaX = getMediaX;
                this.DesviacionEstandarX = getDesviacionEstandarX;
                this.Pendiete = getPendiente();
                this.Interseccion = getInterseccion();

            }

            /// <summary>
            /// Adds a return period only when absent and re-sorts, so Años stays ascending without
            /// repeats; [2, 10, 25] plus 5 becomes [2, 5, 10, 25].
            /// </summary>
            internal void AgregarAño(int NuevoAño)
            {
                bool AgregarNuevo = true;
                foreach (int i in Años)
                {
                    if (i.Equals(NuevoAño)) AgregarNuevo = false;
                }

                if (AgregarNuevo)
                {
                    Años.Add(NuevoAño);
                    Años.Sort();
                }
            }

            /// <summary>
            /// Same rule for durations: ignored when already present, otherwise added and Minutos
            /// sorted ascending.
            /// </summary>
            internal void AgregarMinuto(int NuevoMinuto)
            {
                bool AgregarNuevo = true;
                foreach (int i in Minutos)
                {
                    if (i.Equals(NuevoMinuto)) AgregarNuevo = false;
                }

                if (AgregarNuevo)
                {
                    Minutos.Add(NuevoMinuto);
                    Minutos.Sort();
                }
            }

            /// <summary>
            /// The record goes into Registros whatever year filter UsarAño holds; a later
            /// setUsarAño rebuilds Registros from MisRegistros. Every successful path re-sorts
            /// Registros by descending Precipitacion and refreshes the cached statistics.
            /// </summary>
            internal bool AgregarRegistro(Registro Reg)
            {
                if (Registros.Count == 0)//Si es el unico:
                {
                    Registros.Add(Reg);
                    MisRegistros.Add(Reg);
                    Registros = Registros.OrderByDescending(o => o.Precipitacion).ToList();
                    RecalcularParametrosEstadisticos();
                    return true;
                }
                else
                {
                    // Meaning of the search result: int.MinValue means no stored record matched or
                    // came later; a negative value −(k+1) names index k of a record from the same
                    // year and month; a non-negative value is an insertion index.
                    int b = BusquedaDeIndiceDeRegistroPorAgregar(Reg);
                    if (b == int.MinValue)//no se encontró posición previa, se agrega el registro
                    {
                        Registros.Add(Reg);
                        MisRegistros.Add(Reg);
                        Registros = Registros.OrderByDescending(o => o.Precipitacion).ToList();
                        RecalcularParametrosEstadisticos();
                        return true;
                    }
                    else if (b < 0)// al ver la fecha, ya había otro registro con esa fecha, se sobre escribe exclusivamente, si es que la precipitación no es menor que la registrada
                    {
                        // The stored record at index −b − 1 is replaced only when its
                        // precipitation is not greater than the new one; b = −3 points at index 2.
                        // If the stored value is larger nothing changes, but the method still
                        // returns true.
                        if (Registros[((int)(b * -1)) - 1].Precipitacion <= Reg.Precipitacion)
                        {
                            MisRegistros.Remove(Registros[((int)(b * -1)) - 1]);
                            MisRegistros.Add(Reg);
                            Registros[((int)(b * -1)) - 1] = (Reg);
                        }

                        Registros = Registros.OrderByDescending(o => o.Precipitacion).ToList();
                        RecalcularParametrosEstadisticos();
                        return true;
                    }
                    else if (b <= Registros.Count)// al ver la fecha, no se encontró concidencia, se crea exclusivamente un registro nuevo
                    {
                        // The insertion position does not last, since the re-sort on the next line
                        // orders purely by precipitation.
                        Registros.Insert(b, Reg);
                        MisRegistros.Add(Reg);
                        Registros = Registros.OrderByDescending(o => o.Precipitacion).ToList();
                        RecalcularParametrosEstadisticos();
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("Error de busqueda de registro");
                        return false;
                    }
                }
            }

            /// <summary>
            /// Regresa un número negativo, donde el signo es para buscar concidencia
            /// de tormentas en el tiempo, y el número, menos uno, siginifica que es el índice donde sobreescribir
            /// la tormenta correspondiente en caso de negativo.
            /// </summary>
            internal int BusquedaDeIndiceDeRegistroPorAgregar(Registro Reg)
            {
                // Walks Registros in its current order comparing year and month. For each entry: a
                // later stored year returns i at once and an earlier one moves on; in the same
                // year a later stored month returns i, the same month returns −(i+1), and an
                // earlier month moves on.
                int D;
                int M;
                int A;
                int i = 0;

                while (i < Registros.Count)
                {
                    D = Registros[i].Dia;
                    M = Registros[i].Mes;
                    A = Registros[i].Año;

                    // Example: stored entries 2001/03 and 2003/05, new record 2003/05: index 0 has
                    // an earlier year and is passed, index 1 matches year and month, so the result
                    // is −2.
                    if (Reg.Año > A) { }
                    else if (Reg.Año < A) return i;
                    else if (Reg.Año == A)
                    {
                        if (Reg.Mes < M) return i;
                        else if (Reg.Mes == M) return -(i + 1);
                    }

                    i++;
                }

                // Reached only when every stored record is from an earlier year, or from the same
                // year and an earlier month, than Reg.
                return int.MinValue;
            }

            /// <summary>
            /// Refuses to empty Años and returns false when one entry remains. Otherwise it removes
            /// the last matching entry and returns true whether or not the year was present.
            /// </summary>
            internal bool EliminarAño(int AñoPorEliminar)
            {
                if (Años.Count == 1)
                {
                    return false;
                }
                else
                {
                    int Año = AñoPorEliminar;
                    int index = -1;

                    for (int i = 0; i < Años.Count; i++)
                    {
                        if (Años[i].Equals(Año)) index = i;
                    }

                    if (!(index == -1)) Años.RemoveAt(index);
                    return true;
                }
            }

            /// <summary>
            /// Same rules as EliminarAño for durations: at least one entry stays, and true comes
            /// back whether or not anything was removed.
            /// </summary>
            internal bool EliminarMinuto(int MinutoPorEliminar)
            {
                if (Minutos.Count == 1) return false;
                else
                {
                    int Minuto = MinutoPorEliminar;
                    int index = -1;

                    for (int i = 0; i < Minutos.Count; i++)
                    {
                        if (Minutos[i].Equals(Minuto)) index = i;
                    }

                    if (!(index == -1)) Minutos.RemoveAt(index);
                    return true;
                }
            }

            /// <summary>
            /// Removes only from Registros; the record stays in MisRegistros, so the next
            /// setUsarAño brings it back. The index must be non-negative: a negative one reaches
            /// RemoveAt, which throws ArgumentOutOfRangeException.
            /// </summary>
            internal void EliminarRegistro(int index)
            {
                if (index < this.Registros.Count) this.Registros.RemoveAt(index);

                RecalcularParametrosEstadisticos();
            }

            /// <summary>
            /// Union merges both lists and, since Registro has no equality override, drops shared
            /// objects by reference so each record is scaled once. Scaling from PrecipitacionR
            /// means factor 1.13 turns raw 50 into 56.5 and a later factor 1.0 returns it to 50.
            /// </summary>
            internal void ActualizarFactorDeCorreccion(double NuevoFactorDeCorreccion)
            {
                FactorDeCorreccion = NuevoFactorDeCorreccion;

                foreach (Registro r in this.MisRegistros.Union(this.Registros))
                {
                    r.Precipitacion = r.PrecipitacionR * FactorDeCorreccion;
                }

                RecalcularParametrosEstadisticos();
            }



            #endregion

            /// <summary>
            /// Refreshes the cached statistics first so the dialog shows values for the current
            /// Registros.
            /// </summary>
            internal void VerResumen()
            {
                RecalcularParametrosEstadisticos();

                MessageBox.Show("N: " + n.ToString()
                    + "\nMedia Pr: " + MediaPr.ToString()
                    + "\nDesEst Pr: " + DesviacionEstandarPr.ToString()
                    + "\nMedia Log(Pr): " + MediadeLN.ToString()
                    + "\nDesEst Log(Pr): " + DesviacionEstandarLNPr.ToString()
                    + "\nMedia X: " + MediaX.ToString()
                    + "\nDesEst X: " + DesviacionEstandarX.ToString()
                    + "\nPendiente: " + Pendiete.ToString()
                    + "\nIntersección: " + Interseccion.ToString()
                    + "\nFact. R: " + FactorDeCoorelacionR().ToString());
            }

            /// <summary>
            /// Pearson correlation between the reduced variate X(i) and Precipitacion at each rank:
            /// the sum of products of z-scores divided by n − 1. It assigns n before the loop
            /// because X reaches Tr, which reads that field. Points on a rising straight line give
            /// 1.
            /// </summary>
            internal double FactorDeCoorelacionR()
            {
                double Xm = getMediaX;
                double SigmaX = getDesviacionEstandarX;
                double Ym = getMediaPr;
                double SigmaY = getDesviacionEstandarPr;
                double Sumatoria = 0;
                n = getn;

                for (int i = 0; i < Registros.Count; i++)
                {
                    double Zx = ((X(i) - Xm) / SigmaX);
                    double Zy = ((Registros[i].Precipitacion - Ym) / SigmaY);
                    Sumatoria += (Zx * Zy);
                }
                return (1.0 / (n - 1)) * Sumatoria;
            }


            /// <summary>
            /// Stores the manual R; it only takes effect in R while R_Modificada_Usar is true.
            /// </summary>
            internal void setRMod(double nuevoR)
            {
                this.R_Modificada = nuevoR;
                RecalcularParametrosEstadisticos();
            }

            /// <summary>Si el valor es 0 entonces se analizaran todas las tormentas, los máximos de cada año.
            /// Cualquier otro valor correspondera al año a utilizar.</summary>
            internal void setUsarAño(int añoOMenosUno)
            {
                // Clear empties the current list object before it is replaced or refilled, so a
                // caller still holding the old Registros reference sees it emptied.
                UsarAño = añoOMenosUno;
                Registros.Clear();
                // Only 0 selects annual maxima; any other value, −1 included, filters by exact Año
                // match, and −1 then matches records whose date could not be parsed.
                if (UsarAño == 0)
                    Registros = MaximosRegistrosPorAño();
                else
                {
                    foreach (Registro r in MisRegistros)
                    {
                        if (r.Año == UsarAño)
                            Registros.Add(r);
                    }
                }
                // The descending sort gives the rank order that Tr, FdeP and X assume: index 0 is
                // the largest precipitation.
                Registros = Registros.OrderByDescending(o => o.Precipitacion).ToList();
                RecalcularParametrosEstadisticos();
            }


            /// <summary>
            /// Return period of rank i from the cached n; with n = 9, i = 0 gives 10 and i = 9
            /// gives 1.
            /// </summary>
            internal double Tr(int i)
            {
                return (n + 1.0) / (i + 1);
            }
            /// <summary>
            /// Returns i/(n+1): with n = 9, i = 4 gives 0.4.
            /// </summary>
            internal double P(int i)
            {
                return (i) * 1.0 / (n + 1);
            }
            /// <summary>
            /// Non-exceedance (Tr−1)/Tr; for ranks 0 to n−1 it runs from n/(n+1) down to 1/(n+1),
            /// always strictly between 0 and 1.
            /// </summary>
            internal double FdeP(int i)
            {
                return ((Tr(i) - 1.0) / Tr(i));
            }
            /// <summary>
            /// Reduced variate −ln(ln(1/F)); later ranks of the descending list get smaller X. With
            /// n = 9 and i = 0, F is 0.9 and X ≈ 2.250.
            /// </summary>
            internal double X(int ind)
            {
                return (-1 * Math.Log(Math.Log(1.0 / FdeP(ind))));
            }

            /// <summary>
            /// Only sets the flag; MotorDeCalculo.MOD_UsarCriterioDePrediccionChenLungChen calls
            /// Calcular afterwards.
            /// </summary>
            internal void UsarChengLungChen(bool val)
            {
                this.ChengLungChen = val;
            }
        }

        /// <summary>
        /// One rainfall observation. PrecipitacionR holds the value as given and Precipitacion the
        /// value after the correction factor; both start equal, and Datos or MotorDeCalculo rescale
        /// Precipitacion.
        /// </summary>
        internal class Registro
        {
            internal string Fecha;
            internal double Precipitacion;
            internal double PrecipitacionR;
            internal int Dia;
            internal int Mes;
            internal int Año;

            internal Registro(string fecha_DD_MM_AAAA, double precipitacion)
            {
                this.Fecha = fecha_DD_MM_AAAA;

                // Expects day, month and year separated by '/'; any other count of parts leaves
                // all three at −1. Convert.ToInt32 throws FormatException when a part is not a
                // number, so "3/x/2001" fails while "3-5-2001" yields −1 for each.
                string[] Fx = this.Fecha.Split('/');

                if (Fx.Count() == 3)
                {
                    this.Dia = Convert.ToInt32(Fx[0]);
                    this.Mes = Convert.ToInt32(Fx[1]);
                    this.Año = Convert.ToInt32(Fx[2]);
                }
                else
                {
                    Dia = -1;
                    Mes = -1;
                    Año = -1;
                }

                this.Precipitacion = precipitacion;
                this.PrecipitacionR = precipitacion;
            }

            internal Registro(int dia, int mes, int año, double precipitacion)
            {
                this.Dia = dia;
                this.Mes = mes;
                this.Año = año;
                this.Precipitacion = precipitacion;
                this.PrecipitacionR = precipitacion;
                // Fecha is built without zero padding, such as 5/3/2010, unlike the dd/MM/yyyy
                // strings the Datos station constructors pass in.
                this.Fecha = Dia.ToString() + "/" + Mes.ToString() + "/" + Año.ToString();
            }
            internal Registro(int mes, int año, double precipitacion)
            {
                // Month-only record: Dia is fixed at 1.
                this.Dia = 1;
                this.Mes = mes;
                this.Año = año;
                this.PrecipitacionR = precipitacion;
                this.Precipitacion = precipitacion;
                this.Fecha = Dia.ToString() + "/" + Mes.ToString() + "/" + Año.ToString();
            }
            internal Registro(int año, double precipitacion)
            {
                // Year-only record placed on day 1 of month 1, so in
                // BusquedaDeIndiceDeRegistroPorAgregar all such records of one year share a month.
                this.Dia = 1;
                this.Mes = 1;
                this.Año = año;
                this.PrecipitacionR = precipitacion;
                this.Precipitacion = precipitacion;
                this.Fecha = Dia.ToString() + "/" + Mes.ToString() + "/" + Año.ToString();
            }
        }

        /// <summary>
        /// Base for the seven fits. Each instance reads through to one shared Datos, so it sees the
        /// cached statistics as of the last RecalcularParametrosEstadisticos. Methods without the
        /// T_ prefix work on observed ranks, indexes 0 to n−1 into Registros; T_ methods work on
        /// design return periods, indexes into Ts, which is Datos.Años.
        /// </summary>
        internal abstract class Distribucion
        {
            #region Variables
            internal Datos Datos;

            internal string Nombre = "N/A";

            /// <summary>
            /// Count of fitted parameters, subtracted from n in the denominator of EE.
            /// </summary>
            internal abstract double mp { get; }

            internal List<Registro> Registros { get { return Datos.Registros; } }
            internal List<int> Ts { get { return Datos.Años; } }

            internal int n { get { return Datos.n; } }
            internal double MediaPr { get { return Datos.MediaPr; } }
            internal double DesviacionEstandarPr { get { return Datos.DesviacionEstandarPr; } }
            internal double MediadeLN { get { return Datos.MediadeLN; } }
            internal double DesviacionEstandarLNPr { get { return Datos.DesviacionEstandarLNPr; } }

            internal double Pendiente { get { return Datos.Pendiete; } }
            internal double Interseccion { get { return Datos.Interseccion; } }

            /// <summary>
            /// Fitted 24-hour depth for each return period in Ts, in the same order.
            /// </summary>
            internal List<double> GET_Trs24
            {
                get
                {
                    List<double> R = new List<double>();
                    for (int i = 0; i < Datos.Años.Count; i++)
                    {
                        R.Add(T_PTr24(i));
                    }
                    return R;
                }
            }

            #endregion

            internal Distribucion(Datos Datos)
            {
                this.Datos = Datos;
            }

            /// <summary> Regresa el periodo de retorno (Tr) correspondiente a la precipitación indicada, (n+1) / (i+1), retorna -1 si no se encontró la precipitación en el registro </summary>
            internal double getTr(double Pr)
            {
                // Finds the first rank whose Precipitacion equals Pr exactly as a double and
                // returns (n+1)/(i+1); the scan stops at the cached n, not at Registros.Count.
                for (int i = 0; i < n; i++)
                {
                    if (Pr.Equals(this.Registros[i].Precipitacion))
                    {
                        return (n + 1.0) / (i + 1);
                    }
                }
                return -1;
            }
            /// <summary> Regresa la probabilidad de ocurrencia en que la tormenta no tiene probabilidad de ser igualada o superada (1/Tr), retorna -1 si no se encontró la precipitación en el registro </summary>
            internal double getP(double Pr)
            {
                // Same search; returns (i+1)/(n+1), so with n = 9 a match at i = 1 gives 0.2.
                for (int i = 0; i < n; i++)
                {
                    if (Pr.Equals(this.Registros[i].Precipitacion))
                    {
                        return (i + 1) / (n + 1.0);
                    }
                }
                return -1;
            }
            /// <summary> Regresa la función de probabilidad de la precipitación indicada:  (Tr-1)/(Tr), retorna -1 si no se encontró la precipitación en el registro </summary>
            internal double getFdeP(double Pr)
            {
                // Same search; returns (Tr−1)/Tr, e.g. 0.8 when Tr is 5.
                for (int i = 0; i < n; i++)
                {
                    if (Pr.Equals(this.Registros[i].Precipitacion))
                    {
                        double Tr = (n + 1.0) / (i + 1);
                        return (Tr - 1) / Tr;
                    }
                }
                return -1;
            }
            /// <summary> Regresa el logaritmo natural de la precipitación, retorna -1 si no se encontró la precipitación en el registro</summary>
            internal double getLNdePr(double Pr)
            {
                // Same search; returns ln(Pr) on a match, otherwise −1.
                for (int i = 0; i < n; i++)
                {
                    if (Pr.Equals(this.Registros[i].Precipitacion))
                    {
                        return Math.Log(Pr);
                    }
                }
                return -1;
            }






            /// <summary>
            /// Rank helpers built like those in Datos but reading n through Datos; here P is
            /// (i+1)/(n+1).
            /// </summary>
            internal double Tr(int i)
            {
                return (n + 1.0) / (i + 1);
            }
            /// <summary>
            /// With n = 9, rank 0 gives 0.1 and rank 8 gives 0.9.
            /// </summary>
            internal double P(int i)
            {
                return (i + 1) * 1.0 / (n + 1);
            }
            internal double FdeP(int i)
            {
                return ((Tr(i) - 1.0) / Tr(i));
            }
            internal double X(int ind)
            {
                return (-1 * Math.Log(Math.Log(1.0 / FdeP(ind))));
            }

            /// <summary>
            /// Natural log of the precipitation at rank i; an index outside Registros throws.
            /// </summary>
            internal double getLNdePr(int i)
            {
                return Math.Log(Registros[i].Precipitacion);
            }








            /// <summary>
            /// Refreshes the shared Datos, so every other distribution built on it sees the new
            /// values as well.
            /// </summary>
            internal void RecalcularParametrosEstadisticos()
            {
                this.Datos.RecalcularParametrosEstadisticos();
            }


            /// <summary>
            /// Base defaults of −1 for the fitted-value methods; each of the seven subclasses
            /// overrides them.
            /// </summary>
            internal virtual double PpTr(int ind)
            {
                return (-1);
            }
            internal virtual double PpTr_Pr2(int ind)
            {
                return (-1);
            }

            /// <summary>
            /// Sum of squared residuals over ranks 0 to n−1, each comparing the fitted value at a
            /// rank with the observed one.
            /// </summary>
            internal double SumatoriaPpTr_Pr2()
            {
                double Sumatoria = 0;

                for (int i = 0; i < n; i++)
                {
                    Sumatoria += PpTr_Pr2(i);
                }

                return Sumatoria;
            }

            /// <summary>
            /// Integer subtraction before the double division: Ts 10 gives 9 / 10.0 = 0.9, Ts 2
            /// gives 0.5 and Ts 1 gives 0.
            /// </summary>
            internal virtual double T_FdeP(int ind)
            {
                return ((Ts[ind] - 1) / (Ts[ind] * 1.0));
            }

            internal virtual double T_PTr24(int ind)
            {
                return (-1);
            }

            internal virtual double T_PTr24_2()
            {
                return (-1);
            }

            internal virtual double T_PTr24_10()
            {
                return (-1);
            }

            internal virtual double T_PTr24_100()
            {
                return (-1);
            }

            /// <summary>
            /// 1-hour depth as the 24-hour depth times Datos.R; 100 mm with R 0.4983 gives 49.83
            /// mm.
            /// </summary>
            internal double T_PTr1(int ind)
            {
                return T_PTr24(ind) * Datos.R;
            }
            internal double T_PTr1_2()
            {
                return T_PTr24_2() * Datos.R;
            }
            internal double T_PTr1_10()
            {
                return T_PTr24_10() * Datos.R;
            }

            /// <summary>
            /// Standard error sqrt(Σ(fitted − observed)² / (n − mp)); a sum of 32 with n = 10 and
            /// mp = 2 gives sqrt(4) = 2. When n equals mp the divisor is zero.
            /// </summary>
            internal double EE()
            {
                return Math.Sqrt(this.SumatoriaPpTr_Pr2() / ((n - mp) * 1.0));
            }

            internal virtual void VerVariables()
            {
                MessageBox.Show("N/A", "Ver Variables");
            }

            /// <summary>
            /// Shows T_PTr24 at Ts indexes 0, 2 and 6 beside the fixed-constant variants; Ts needs
            /// at least seven entries or the indexer throws.
            /// </summary>
            internal void CompararEstaticas()
            {
                MessageBox.Show("\n2: " + T_PTr24(0).ToString() + "\t" + T_PTr24_2().ToString()
                    + "\n10: " + T_PTr24(2).ToString() + "\t" + T_PTr24_10().ToString()
                    + "\n100: " + T_PTr24(6).ToString() + "\t" + T_PTr24_100().ToString(), Nombre);
            }
        }

        /// <summary>
        /// One-parameter exponential fit with BettaPrima = 1/MediaPr, so every depth is
        /// −MediaPr·ln(1 − F).
        /// </summary>
        internal class DistribucionExponencialConBetta : Distribucion
        {
            internal override double mp
            {
                get { return (1); }
            }

            internal double BettaPrima
            {
                get { return (1.0 / MediaPr); }
            }

            internal DistribucionExponencialConBetta(Datos Datos)
                : base(Datos)
            {
                this.Datos = Datos;
                Nombre = "Exp con Betta";
            }

            internal override double PpTr(int ind)
            {
                // Example MediaPr 80 and F 0.9: −80·ln(0.1) ≈ 184.2.
                return -1 * ((1 / BettaPrima) * Math.Log(1 - FdeP(ind)));
            }
            internal override double PpTr_Pr2(int ind)
            {
                return Math.Pow((PpTr(ind) - Registros[ind].Precipitacion), 2);
            }
            internal override double T_PTr24(int ind)
            {
                return -1 * ((1 / BettaPrima) * Math.Log(1 - T_FdeP(ind)));
            }
            internal override double T_PTr24_2()
            {
                // The _2, _10 and _100 variants put a fixed probability in place of T_FdeP, so
                // they do not depend on Ts.
                return -1 * ((1 / BettaPrima) * Math.Log(1 - 0.5));
            }
            internal override double T_PTr24_10()
            {
                return -1 * ((1 / BettaPrima) * Math.Log(1 - 0.9));
            }
            internal override double T_PTr24_100()
            {
                return -1 * ((1 / BettaPrima) * Math.Log(1 - 0.99));
            }

            internal override void VerVariables()
            {
                MessageBox.Show("Mp: " + mp.ToString()
                    + "\nBp: " + BettaPrima.ToString()
                    + "\nFdeP: " + FdeP(0).ToString()
                    + "\nPr: " + PpTr(0).ToString()
                    + "\n2: " + PpTr_Pr2(0).ToString()
                    + "\nT: " + Ts[0].ToString() + "\nT_FdeP: " + T_FdeP(0).ToString()

                    + "\n24: " + T_PTr24(0).ToString()
                    , this.Nombre);
            }

        }

        /// <summary>
        /// Two-parameter exponential: location Xo = mean − standard deviation and scale equal to
        /// the standard deviation.
        /// </summary>
        internal class DistribucionExponencialConXoyBetta : Distribucion
        {
            internal override double mp
            {
                get { return (2); }
            }

            internal double BettaPrima
            {
                get { return (DesviacionEstandarPr); }
            }

            internal double Xo
            {
                get { return MediaPr - DesviacionEstandarPr; }
            }

            internal DistribucionExponencialConXoyBetta(Datos Datos)
                : base(Datos)
            {
                this.Datos = Datos;
                Nombre = "Exp con Xo y Betta";
            }

            internal override double PpTr(int ind)
            {
                // Example mean 80, standard deviation 20 and F 0.9: 60 + 20·2.3026 ≈ 106.05.
                return Xo - BettaPrima * Math.Log(1 - FdeP(ind));
            }
            internal override double PpTr_Pr2(int ind)
            {
                return Math.Pow((PpTr(ind) - Registros[ind].Precipitacion), 2);
            }
            internal override double T_PTr24(int ind)
            {
                return Xo - BettaPrima * Math.Log(1 - T_FdeP(ind));
            }
            internal override double T_PTr24_2()
            {
                return Xo - BettaPrima * Math.Log(1 - 0.5);
            }
            internal override double T_PTr24_10()
            {
                return Xo - BettaPrima * Math.Log(1 - 0.9);
            }
            internal override double T_PTr24_100()
            {
                return Xo - BettaPrima * Math.Log(1 - 0.99);
            }

            internal override void VerVariables()
            {
                MessageBox.Show("Mp: " + mp.ToString()
                    + "\nBp: " + BettaPrima.ToString()
                    + "\nXo: " + Xo.ToString()
                    + "\nPr: " + Registros[51].Precipitacion.ToString()
                    + "\nPpTr: " + PpTr(51).ToString()
                    + "\n2: " + PpTr_Pr2(51).ToString()

                    + "\n24: " + T_PTr24(0).ToString()
                    + "\nn: " + n.ToString()
                    + "\nsumatoria: " + SumatoriaPpTr_Pr2().ToString()
                    + "\nEE: " + EE().ToString()
                    , this.Nombre);
            }

        }

        /// <summary>
        /// Fit whose location and scale come straight from the sample moments: Up = mean − 0.45·s
        /// and Alfap = 0.78·s.
        /// </summary>
        internal class DistribucionGumbel : Distribucion
        {
            internal override double mp
            {
                get { return (2); }
            }
            internal double Up
            {
                get { return MediaPr - 0.45 * DesviacionEstandarPr; }
            }
            internal double Alfap
            {
                get { return 0.78 * DesviacionEstandarPr; }
            }


            internal DistribucionGumbel(Datos Datos)
                : base(Datos)
            {
                Nombre = "Gumbel";
                this.Datos = Datos;
            }

            internal override double PpTr(int ind)
            {
                // Example mean 80 and s 20: Up 71 and Alfap 15.6; F 0.9 gives ln(ln(1/0.9)) ≈
                // −2.2504, so 71 + 15.6·2.2504 ≈ 106.1.
                return Up - Alfap * Math.Log(Math.Log(1 / FdeP(ind)));
            }
            internal override double PpTr_Pr2(int ind)
            {
                return Math.Pow((PpTr(ind) - Registros[ind].Precipitacion), 2);
            }
            internal override double T_PTr24(int ind)
            {
                return Up - Alfap * Math.Log(Math.Log(1 / T_FdeP(ind)));
            }
            /// <summary>
            /// These three variants pass a fixed constant to the inner logarithm instead of
            /// 1/T_FdeP.
            /// </summary>
            internal override double T_PTr24_2()
            {
                return Up - Alfap * Math.Log(Math.Log(2.000000000000000000));
            }
            internal override double T_PTr24_10()
            {
                return Up - Alfap * Math.Log(Math.Log(1.111111111111111111));
            }
            internal override double T_PTr24_100()
            {
                return Up - Alfap * Math.Log(Math.Log(1.010101010101010101));
            }

            internal override void VerVariables()
            {
                MessageBox.Show("Mp: " + mp.ToString()
                    + "\nUp: " + Up.ToString()
                    + "\nAp: " + Alfap.ToString()
                    + "\n2: " + PpTr_Pr2(51).ToString()

                    + "\n24: " + T_PTr24(0).ToString()
                    + "\nn: " + n.ToString()
                    + "\nsumatoria: " + SumatoriaPpTr_Pr2().ToString()
                    + "\nEE: " + EE().ToString()
                    , this.Nombre);
            }
        }

        /// <summary>
        /// Fit taken from the regression of Precipitacion on the reduced variate: Up is
        /// Datos.Interseccion and AlfaP is Datos.Pendiete, so it needs
        /// RecalcularParametrosEstadisticos to have run on the current records.
        /// </summary>
        internal class DistribucionNash : Distribucion
        {
            internal override double mp
            {
                get { return (2); }
            }
            internal double Up
            {
                get { return Interseccion; }
            }
            internal double AlfaP
            {
                get { return Pendiente; }
            }

            internal DistribucionNash(Datos Datos)
                : base(Datos)
            {
                Nombre = "Nash";
                this.Datos = Datos;
            }

            internal override double PpTr(int ind)
            {
                // X(ind) reads Datos.n through Tr, so ranks here follow the cached sample size.
                return Up + AlfaP * X(ind);
            }
            internal override double PpTr_Pr2(int ind)
            {
                return Math.Pow((PpTr(ind) - Registros[ind].Precipitacion), 2);
            }

            /// <summary>
            /// Same reduced variate as X but from a design return period: Ts 10 gives T_FdeP 0.9
            /// and T_X ≈ 2.250.
            /// </summary>
            internal double T_X(int ind)
            {
                return -1 * Math.Log(Math.Log(1 / T_FdeP(ind)));
            }

            internal override double T_PTr24(int ind)
            {
                return Up + AlfaP * T_X(ind);
            }
            /// <summary>
            /// Fixed reduced-variate constants take the place of T_X in these three variants.
            /// </summary>
            internal override double T_PTr24_2()
            {
                return Up + AlfaP * 0.366512920581664;
            }
            internal override double T_PTr24_10()
            {
                return Up + AlfaP * 2.25036732731244;
            }
            internal override double T_PTr24_100()
            {
                return Up + AlfaP * 4.600000000000000;
            }

            internal override void VerVariables()
            {
                MessageBox.Show("Mp: " + mp.ToString()
                    + "\nUp: " + Up.ToString()
                    + "\nAp: " + AlfaP.ToString()
                    + "\n2: " + PpTr_Pr2(0).ToString()

                    + "\n24: " + T_PTr24(0).ToString()
                    , this.Nombre);
            }
        }

        /// <summary>
        /// Fit with location Up = mean and scale Op = standard deviation; the depth is Up + Op·Ut,
        /// where Ut comes from a rational expression in V with coefficients B0 to B5.
        /// </summary>
        internal class DistribucionNormal : Distribucion
        {
            internal override double mp
            {
                get { return (2); }
            }
            internal double Up
            {
                get { return MediaPr; }
            }
            internal double Op
            {
                get { return DesviacionEstandarPr; }
            }
            internal double B0
            {
                get { return (2.515517); }
            }
            internal double B1
            {
                get { return (0.802853); }
            }
            internal double B2
            {
                get { return (0.010328); }
            }

            internal double B3
            {
                get { return (1.432788); }
            }
            internal double B4
            {
                get { return (0.189269); }
            }
            internal double B5
            {
                get { return (0.001308); }
            }

            internal DistribucionNormal(Datos Datos)
                : base(Datos)
            {
                this.Datos = Datos;
                Nombre = "Normal";
            }

            /// <summary>
            /// V = sqrt(ln(1/q²)) where q is 1 − P when P ≥ 0.5 and P itself otherwise. For P 0.9,
            /// q is 0.1 and V = sqrt(ln 100) ≈ 2.146.
            /// </summary>
            internal double V(int ind)
            {
                double P = FdeP(ind);

                if (0.5 <= P)
                {
                    return (Math.Sqrt(Math.Log(1 / Math.Pow(((1 - P)), 2))));
                }
                else return (Math.Sqrt(Math.Log(1 / Math.Pow(P, 2))));
            }

            /// <summary>
            /// The sign is −1 when FdeP ≤ 0.5. For P 0.9 with V ≈ 2.146 the numerator is ≈ 4.286
            /// and the denominator ≈ 4.959, so Ut ≈ 2.146 − 0.864 = 1.282. At exactly 0.5, V uses 1
            /// − P and the sign is −1.
            /// </summary>
            internal double Ut(int ind)
            {
                double Pmult = (FdeP(ind) <= 0.5) ? -1 : 1;

                return (Pmult * (V(ind) - ((B0 + B1 * V(ind) + B2 * Math.Pow(V(ind), 2)) / (1 + B3 * V(ind) + B4 * Math.Pow(V(ind), 2) + B5 * Math.Pow(V(ind), 3)))));
            }

            internal override double PpTr(int ind)
            {
                return Up + Op * Ut(ind);
            }
            internal override double PpTr_Pr2(int ind)
            {
                return Math.Pow((PpTr(ind) - Registros[ind].Precipitacion), 2);
            }

            /// <summary>
            /// T_V always uses 1 − T_FdeP and T_Ut applies no sign, matching the P ≥ 0.5 branch,
            /// which every Ts entry of 2 or more meets; Ts 1 gives T_V 0 and T_Ut −B0.
            /// </summary>
            internal double T_V(int ind)
            {
                return (Math.Sqrt(Math.Log(1 / Math.Pow(1 - T_FdeP(ind), 2))));
            }

            internal double T_Ut(int ind)
            {
                return (T_V(ind) - ((B0 + B1 * T_V(ind) + B2 * Math.Pow(T_V(ind), 2)) / (1 + B3 * T_V(ind) + B4 * Math.Pow(T_V(ind), 2) + B5 * Math.Pow(T_V(ind), 3))));
            }

            internal override double T_PTr24(int ind)
            {
                return Up + Op * T_Ut(ind);
            }

            /// <summary>
            /// Fixed multipliers of Op replace T_Ut in these three variants.
            /// </summary>
            internal override double T_PTr24_2()
            {
                return Up + Op * -0.000000101006675468085;
            }
            internal override double T_PTr24_10()
            {
                return Up + Op * 1.28172875650271;
            }
            internal override double T_PTr24_100()
            {
                return Up + Op * 2.32678533255897;
            }

            internal override void VerVariables()
            {
                MessageBox.Show("Mp: " + mp.ToString()
                   + "\nUp: " + Up.ToString()
                   + "\nOp: " + Op.ToString()
                   + "\nV: " + V(0).ToString()
                   + "\nUt: " + Ut(0).ToString()
                   + "\nPr: " + Registros[0].Precipitacion.ToString()
                   + "\nPt: " + PpTr(0).ToString()
                   + "\n2: " + PpTr_Pr2(0).ToString()

                   + "\n24: " + T_PTr24(0).ToString()
                    , this.Nombre);
            }
        }

        /// <summary>
        /// Same construction as DistribucionNormal applied to ln(Precipitacion): the variate is
        /// built on MediadeLN and DesviacionEstandarLNPr and the result is exponentiated, so every
        /// fitted depth is positive.
        /// </summary>
        internal class DistribucionLog_Normal2 : Distribucion
        {
            internal double Up { get { return MediadeLN; } }
            internal double Op { get { return DesviacionEstandarLNPr; } }
            internal double B0 { get { return (2.515517); } }
            internal double B1 { get { return (0.802853); } }
            internal double B2 { get { return (0.010328); } }

            internal double B3 { get { return (1.432788); } }
            internal double B4 { get { return (0.189269); } }
            internal double B5 { get { return (0.001308); } }

            internal override double mp
            {
                get
                {
                    return 2;
                }
            }

            internal DistribucionLog_Normal2(Datos Datos)
                : base(Datos)
            {
                Nombre = "Normal 2";
                this.Datos = Datos;
            }

            internal double V(int ind)
            {
                double P = FdeP(ind);

                if (0.5 <= P)
                {
                    return (Math.Sqrt(Math.Log(1 / Math.Pow(((1 - P)), 2))));
                }
                else return (Math.Sqrt(Math.Log(1 / Math.Pow(P, 2))));
            }

            internal double Ut(int ind)
            {
                double Pmult = (FdeP(ind) <= 0.5) ? -1 : 1;

                return (Pmult * (V(ind) - ((B0 + B1 * V(ind) + B2 * Math.Pow(V(ind), 2)) / (1 + B3 * V(ind) + B4 * Math.Pow(V(ind), 2) + B5 * Math.Pow(V(ind), 3)))));
            }

            internal override double PpTr(int ind)
            {
                // Example MediadeLN 4.3, log standard deviation 0.25 and Ut 1.282: exp(4.3 +
                // 0.3205) = exp(4.6205) ≈ 101.5.
                return Math.Exp(Up + Op * Ut(ind));
            }
            internal override double PpTr_Pr2(int ind)
            {
                return Math.Pow((PpTr(ind) - Registros[ind].Precipitacion), 2);
            }

            internal double T_V(int ind)
            {
                return (Math.Sqrt(Math.Log(1 / Math.Pow(1 - T_FdeP(ind), 2))));
            }

            internal double T_Ut(int ind)
            {
                return (T_V(ind) - ((B0 + B1 * T_V(ind) + B2 * Math.Pow(T_V(ind), 2)) / (1 + B3 * T_V(ind) + B4 * Math.Pow(T_V(ind), 2) + B5 * Math.Pow(T_V(ind), 3))));
            }

            internal override double T_PTr24(int ind)
            {
                return Math.Exp(Up + Op * T_Ut(ind));
            }

            internal override double T_PTr24_2()
            {
                return Math.Exp(Up + Op * -0.000000101006675468085);
            }
            internal override double T_PTr24_10()
            {
                return Math.Exp(Up + Op * 1.28172875650271);
            }
            internal override double T_PTr24_100()
            {
                return Math.Exp(Up + Op * 2.32678533255897);
            }

            internal override void VerVariables()
            {
                MessageBox.Show("Mp: " + mp.ToString()
                   + "\nUp: " + Up.ToString()
                   + "\nOp: " + Op.ToString()
                   + "\nV: " + V(0).ToString()
                   + "\nUt: " + Ut(0).ToString()
                   + "\nPr: " + Registros[0].Precipitacion.ToString()
                   + "\nPt: " + PpTr(0).ToString()
                   + "\n2: " + PpTr_Pr2(0).ToString()

                   + "\n24: " + T_PTr24(0).ToString()
                    , this.Nombre);
            }
        }

        /// <summary>
        /// Fit whose two parameters come from mean and standard deviation: AlfaPrima = s²/mean and
        /// BettaPrima = (mean/s)², so their product is the mean. The depth is mean·(1 − 1/(9β) +
        /// Ut·sqrt(1/(9β)))³, reusing the Ut construction of DistribucionNormal.
        /// </summary>
        internal class DistribucionGamma2 : Distribucion
        {
            internal override double mp { get { return 2; } }
            internal double AlfaPrima { get { return Math.Pow(this.DesviacionEstandarPr, 2) / MediaPr; } }
            internal double BettaPrima { get { return Math.Pow(MediaPr / DesviacionEstandarPr, 2); } }

            internal double B0 { get { return (2.515517); } }
            internal double B1 { get { return (0.802853); } }
            internal double B2 { get { return (0.010328); } }

            internal double B3 { get { return (1.432788); } }
            internal double B4 { get { return (0.189269); } }
            internal double B5 { get { return (0.001308); } }

            internal DistribucionGamma2(Datos Datos)
                : base(Datos)
            {
                Nombre = "Gamma 2";
                this.Datos = Datos;
            }

            internal double V(int ind)
            {
                double P = FdeP(ind);

                if (0.5 <= P)
                {
                    return (Math.Sqrt(Math.Log(1 / Math.Pow(((1 - P)), 2))));
                }
                else return (Math.Sqrt(Math.Log(1 / Math.Pow(P, 2))));
            }

            internal double Ut(int ind)
            {
                double Pmult = (FdeP(ind) <= 0.5) ? -1 : 1;

                return (Pmult * (V(ind) - ((B0 + B1 * V(ind) + B2 * Math.Pow(V(ind), 2)) / (1 + B3 * V(ind) + B4 * Math.Pow(V(ind), 2) + B5 * Math.Pow(V(ind), 3)))));
            }

            internal override double PpTr(int ind)
            {
                // Example mean 80 and s 20: β = 16, 1/(9β) ≈ 0.00694 and its root ≈ 0.0833; with
                // Ut 1.282 the bracket is ≈ 1.0999, its cube ≈ 1.3305, and the depth ≈ 106.4.
                return AlfaPrima * BettaPrima * Math.Pow((1 - 1 / (9 * BettaPrima) + Ut(ind) * Math.Sqrt(1 / (9 * BettaPrima))), 3);
            }
            internal override double PpTr_Pr2(int ind)
            {
                return Math.Pow((PpTr(ind) - Registros[ind].Precipitacion), 2);
            }

            internal double T_V(int ind)
            {
                return (Math.Sqrt(Math.Log(1 / Math.Pow(1 - T_FdeP(ind), 2))));
            }

            internal double T_Ut(int ind)
            {
                return (T_V(ind) - ((B0 + B1 * T_V(ind) + B2 * Math.Pow(T_V(ind), 2)) / (1 + B3 * T_V(ind) + B4 * Math.Pow(T_V(ind), 2) + B5 * Math.Pow(T_V(ind), 3))));
            }

            internal override double T_PTr24(int ind)
            {
                return AlfaPrima * BettaPrima * Math.Pow((1 - 1 / (9 * BettaPrima) + T_Ut(ind) * Math.Sqrt(1 / (9 * BettaPrima))), 3);
            }

            /// <summary>
            /// Fixed variate constants replace T_Ut in these three variants.
            /// </summary>
            internal override double T_PTr24_2()
            {
                return AlfaPrima * BettaPrima * Math.Pow((1 - 1 / (9 * BettaPrima) + -0.000000101006675468085 * Math.Sqrt(1 / (9 * BettaPrima))), 3);
            }
            internal override double T_PTr24_10()
            {
                return AlfaPrima * BettaPrima * Math.Pow((1 - 1 / (9 * BettaPrima) + 1.28172875650271 * Math.Sqrt(1 / (9 * BettaPrima))), 3);
            }
            internal override double T_PTr24_100()
            {
                return AlfaPrima * BettaPrima * Math.Pow((1 - 1 / (9 * BettaPrima) + 2.32678533255897 * Math.Sqrt(1 / (9 * BettaPrima))), 3);
            }

            internal override void VerVariables()
            {
                MessageBox.Show("Mp: " + mp.ToString() + "\nAp " + AlfaPrima.ToString() + "\nBp " + BettaPrima.ToString() + "\nV: " + V(0).ToString() + "\nUt: " + Ut(0).ToString() + "\nPr: " + Registros[0].Precipitacion.ToString() + "\nPt: " + PpTr(0).ToString() + "\n2: " + PpTr_Pr2(0).ToString() + "\n24: " + T_PTr24(0).ToString()
                    , this.Nombre);
            }
        }

        /// <summary>
        /// Para clases necesarias en el cálculo de las variables a usar como Estación activa.
        /// </summary>
        internal class MotorDeCalculo
        {
            /// <summary>
            /// The engine owns one Datos and one instance of each fit, all rebuilt by Calcular.
            /// DistribucionSeleccionada supplies P1h2a, P1h10a, P24h10a and P24h100a, which in turn
            /// give P2, P6010 and F for the intensity formulas.
            /// </summary>
            internal Datos Datos;
            internal DistribucionExponencialConBetta DistribucionExponencialConBetta;
            internal DistribucionExponencialConXoyBetta DistribucionExponencialConXoyBetta;
            internal DistribucionGumbel DistribucionGumbel;
            internal DistribucionNash DistribucionNash;
            internal DistribucionNormal DistribucionNormal;
            internal DistribucionLog_Normal2 DistribucionLog_Normal2;
            internal DistribucionGamma2 DistribucionGamma2;
            /// <summary>
            /// The order of this list, set in Calcular, fixes the meaning of IndiceMetodoDeAjuste:
            /// 0 exponential with β, 1 exponential with Xo and β, 2 Gumbel, 3 Nash, 4 Normal, 5
            /// log-normal, 6 Gamma 2.
            /// </summary>
            internal List<Distribucion> Distribuciones;

            internal Distribucion DistribucionSeleccionada = null;

            /// <summary>
            /// 1-hour and 24-hour depths from the selected fit's fixed-constant variants,
            /// recomputed on every read.
            /// </summary>
            private double P1h2a { get { return DistribucionSeleccionada.T_PTr1_2(); } }
            private double P1h10a { get { return DistribucionSeleccionada.T_PTr1_10(); } }
            private double P24h10a { get { return DistribucionSeleccionada.T_PTr24_10(); } }
            private double P24h100a { get { return DistribucionSeleccionada.T_PTr24_100(); } }
            /// <summary>
            /// a, b and c are polynomials in RP, so they change with elevation or the manual R but
            /// not with the records or the chosen fit.
            /// </summary>
            private double a { get { return -4.166E-06 * Math.Pow(Datos.RP, 4) + 5.2777E-04 * Math.Pow(Datos.RP, 3) - 1.625E-02 * Math.Pow(Datos.RP, 2) + 6.662E-01 * (Datos.RP) - 1.5E+00; } }
            private double b { get { return -2.7083E-06 * Math.Pow(Datos.RP, 4) + 4.1527E-04 * Math.Pow(Datos.RP, 3) - 2.477E-02 * Math.Pow(Datos.RP, 2) + 9.551E-01 * (Datos.RP) - 1.125E+01; } }
            private double c { get { return -1.2E-04 * Math.Pow(Datos.RP, 2) + 1.9E-02 * (Datos.RP) + 1.628E-01; } }
            /// <summary>
            /// F is the ratio of the selected fit's two fixed-constant 24-hour depths; IntensidadAM
            /// uses it as an exponent through F − 1 and 2 − F.
            /// </summary>
            private double F { get { return P24h100a / P24h10a; } }
            private double P2 { get { return P1h2a; } }
            internal double P6010 { get { return P1h10a; } }

            internal int GET_UsarAño()
            {
                return Datos.UsarAño;
            }

            internal double GET_FactorDeCorreccion { get { return Datos.FactorDeCorreccion; } }
            internal double GET_NumeroDeDatos { get { return Datos.n; } }
            internal double GET_P_MediaDePrecipitacion { get { return Datos.MediaPr; } }
            internal double GET_S_DesviacionEstandarDePrecipitacion { get { return Datos.DesviacionEstandarPr; } }
            internal double GET_Sy_DesviacionEstandarDeLogaritmos { get { return Datos.DesviacionEstandarLNPr; } }
            internal double GET_Py_MediaDeLogaritmos { get { return Datos.MediadeLN; } }
            internal List<Registro> GET_Registros { get { return Datos.MisRegistros; } }
            internal List<Registro> GET_RegistrosTabla { get { return Datos.Registros; } }

            internal int GET_IndiceMetodoDeAjuste { get { return (Datos.IndiceMetodoDeAjuste); } }
            internal bool GET_ChengLungChen { get { return (Datos.ChengLungChen); } }
            internal bool GET_UsarRModificada { get { return (Datos.R_Modificada_Usar); } }
            /// <summary>
            /// Returns the elevation-based R even while the manual one is in use, by toggling
            /// R_Modificada_Usar around the read and then restoring it.
            /// </summary>
            internal double GET_R
            {
                get
                {
                    double R;
                    if (Datos.R_Modificada_Usar)
                    {
                        Datos.R_Modificada_Usar = !Datos.R_Modificada_Usar;
                        R = Datos.R;
                        Datos.R_Modificada_Usar = !Datos.R_Modificada_Usar;
                    }
                    else R = Datos.R;

                    return R;
                }
            }
            /// <summary>
            /// Mirror of GET_R: returns R_Modificada whichever mode is active, restoring the flag
            /// afterwards.
            /// </summary>
            internal double GET_RModificada
            {
                get
                {
                    double R;
                    if (!Datos.R_Modificada_Usar)
                    {
                        Datos.R_Modificada_Usar = !Datos.R_Modificada_Usar;
                        R = Datos.R;
                        Datos.R_Modificada_Usar = !Datos.R_Modificada_Usar;
                    }
                    else R = Datos.R;

                    return R;
                }
            }

            internal double GET_a { get { return a; } }
            internal double GET_b { get { return b; } }
            internal double GET_c { get { return c; } }
            internal double GET_f { get { return F; } }
            internal double GET_P2 { get { return P2; } }
            internal double GET_P6010 { get { return P6010; } }


            internal List<int> GET_Años { get { return Datos.Años; } }
            internal List<int> GET_Minutos { get { return Datos.Minutos; } }



            /// <summary>
            /// Stays −1 until the constructor copies IndiceAñosDiseño or
            /// MOD_AsignarIndice_Año_PeriodoDeRetornoDeDiseño sets it.
            /// </summary>
            private int indexAño = -1;
            internal int AñoSelecionado
            {
                get
                {
                    // An empty list gives −1, an index out of range (the initial −1 included)
                    // gives 0, otherwise the return period at that index.
                    if (Datos.Años.Count == 0) return -1;
                    if (indexAño >= Datos.Años.Count || 0 > indexAño) return 0;
                    return Datos.Años[indexAño];
                }
            }

            private int indexMinuto = -1;
            internal int MinutoSelecionado
            {
                get
                {
                    // Same rule for durations: −1 on an empty list, 0 for an index out of range,
                    // otherwise the duration at indexMinuto.
                    if (Datos.Minutos.Count == 0) return -1;
                    if (indexMinuto >= Datos.Minutos.Count || 0 > indexMinuto) return 0;
                    return Datos.Minutos[indexMinuto];
                }
            }

            /// <summary>
            /// One intensity per return period in Años at a single duration, in Años order, which
            /// is one row of an IDF table.
            /// </summary>
            internal List<double> GET_Intensidades(int Minuto)
            {
                List<double> R = new List<double>();
                for (int i = 0; i < Datos.Años.Count; i++)
                {
                    R.Add(IntensidadAM(Datos.Años[i], Minuto));
                }
                return R;
            }

            /// <summary>
            /// One intensity per duration in Minutos for a single return period, in Minutos order.
            /// </summary>
            internal List<double> GET_IntensidadesAños(int Año)
            {
                List<double> R = new List<double>();
                for (int i = 0; i < Datos.Minutos.Count; i++)
                {
                    R.Add(IntensidadAM(Año, Datos.Minutos[i]));
                }
                return R;
            }


            /// <summary>
            /// Depths rather than intensities, one per return period at one duration.
            /// </summary>
            internal List<double> GET_Precipitaciones(int Minuto)
            {
                List<double> R = new List<double>();
                for (int i = 0; i < Datos.Años.Count; i++)
                {
                    R.Add(PrecipitacionAM(Datos.Años[i], Minuto));
                }
                return R;
            }

            internal double GET_Intensidad(int Año, int Minuto)
            {
                return IntensidadAM(Año, Minuto);
            }

            internal double GET_Precipitacion(int Año, int Minuto)
            {
                return PrecipitacionAM(Año, Minuto);
            }


            /// <summary>
            /// Fitted 24-hour depths of the exponential fit for every Ts entry; the other GET_
            /// lists below do the same for their own fit.
            /// </summary>
            internal List<double> GET_ExponencialConB
            {
                get
                {
                    List<double> R = new List<double>();
                    for (int i = 0; i < Datos.Años.Count; i++)
                    {
                        R.Add(DistribucionExponencialConBetta.T_PTr24(i));
                    }
                    return R;
                }
            }

            internal List<double> GET_ExponencialConXoyB
            {
                get
                {
                    List<double> R = new List<double>();
                    for (int i = 0; i < Datos.Años.Count; i++)
                    {
                        R.Add(DistribucionExponencialConXoyBetta.T_PTr24(i));
                    }
                    return R;
                }
            }

            internal List<double> GET_Gumbel
            {
                get
                {
                    List<double> R = new List<double>();
                    for (int i = 0; i < Datos.Años.Count; i++)
                    {
                        R.Add(DistribucionGumbel.T_PTr24(i));
                    }
                    return R;
                }
            }

            internal List<double> GET_Nash
            {
                get
                {
                    List<double> R = new List<double>();
                    for (int i = 0; i < Datos.Años.Count; i++)
                    {
                        R.Add(DistribucionNash.T_PTr24(i));
                    }
                    return R;
                }
            }

            internal List<double> GET_Normal
            {
                get
                {
                    List<double> R = new List<double>();
                    for (int i = 0; i < Datos.Años.Count; i++)
                    {
                        R.Add(DistribucionNormal.T_PTr24(i));
                    }
                    return R;
                }
            }

            internal List<double> GET_LogNormal2
            {
                get
                {
                    List<double> R = new List<double>();
                    for (int i = 0; i < Datos.Años.Count; i++)
                    {
                        R.Add(DistribucionLog_Normal2.T_PTr24(i));
                    }
                    return R;
                }
            }

            internal List<double> GET_Gamma2
            {
                get
                {
                    List<double> R = new List<double>();
                    for (int i = 0; i < Datos.Años.Count; i++)
                    {
                        R.Add(DistribucionGamma2.T_PTr24(i));
                    }
                    return R;
                }
            }

            /// <summary>
            /// Standard error of each fit, recomputed on every read from the current cached
            /// statistics.
            /// </summary>
            internal double GET_EE_ExponencialConB { get { return DistribucionExponencialConBetta.EE(); } }
            internal double GET_EE_ExponencialConXoyB { get { return DistribucionExponencialConXoyBetta.EE(); } }
            internal double GET_EE_Gumbel { get { return DistribucionGumbel.EE(); } }
            internal double GET_EE_Nash { get { return DistribucionNash.EE(); } }
            internal double GET_EE_Normal { get { return DistribucionNormal.EE(); } }
            internal double GET_EE_LogNormal2 { get { return DistribucionLog_Normal2.EE(); } }
            internal double GET_EE_Gamma2 { get { return DistribucionGamma2.EE(); } }

            /// <summary>
            /// Keeps the stored fit index unless it is −1, in which case the fit with the lowest
            /// standard error is chosen; any other index outside 0 to 6 makes the Distribuciones
            /// indexer throw.
            /// </summary>
            internal MotorDeCalculo(Datos Datos)
            {
                this.Datos = Datos;
                indexAño = Datos.IndiceAñosDiseño;
                indexMinuto = Datos.IndiceMinutosDiseño;

                // Calcular must run first: it fills the statistics and builds Distribuciones,
                // which the selection below reads.
                Calcular();


                if (Datos.IndiceMetodoDeAjuste == (-1)) Datos.IndiceMetodoDeAjuste = RegresaIndiceDistribucionConMenorErrorEstandar();


                DistribucionSeleccionada = Distribuciones[Datos.IndiceMetodoDeAjuste];
            }

            /// <summary>
            /// Same sequence, with Datos built from a FormularioParaIDF station.
            /// </summary>
            internal MotorDeCalculo(FormularioParaIDF.EstacionClass Estacion)
            {
                this.Datos = new Datos(Estacion);
                indexAño = Datos.IndiceAñosDiseño;
                indexMinuto = Datos.IndiceMinutosDiseño;
                Calcular();

                if (Datos.IndiceMetodoDeAjuste == (-1)) Datos.IndiceMetodoDeAjuste = RegresaIndiceDistribucionConMenorErrorEstandar();


                DistribucionSeleccionada = Distribuciones[Datos.IndiceMetodoDeAjuste];
            }

            internal MotorDeCalculo(NubeDeEstaciones.Estacion Estacion)
            {
                this.Datos = new Datos(Estacion);
                indexAño = Datos.IndiceAñosDiseño;
                indexMinuto = Datos.IndiceMinutosDiseño;
                Calcular();

                // This constructor always picks the lowest standard error, whatever index the
                // station had stored.
                Datos.IndiceMetodoDeAjuste = RegresaIndiceDistribucionConMenorErrorEstandar();

                DistribucionSeleccionada = Distribuciones[Datos.IndiceMetodoDeAjuste];
            }

            /// <summary>
            /// Delegates without Calcular; the fits still read the refreshed statistics because
            /// they share this Datos.
            /// </summary>
            internal bool AgregarRegistro(Registro Registro)
            {
                return Datos.AgregarRegistro(Registro);
            }

            internal void EliminarRegistro(int indice)
            {
                Datos.EliminarRegistro(indice);
            }

            /// <summary>
            /// Refreshes the cached statistics, then replaces every fit with a new instance over
            /// the same Datos. Fit objects obtained earlier keep reading the shared Datos but are
            /// no longer the ones in Distribuciones.
            /// </summary>
            internal void Calcular()
            {
                Datos.RecalcularParametrosEstadisticos();

                DistribucionExponencialConBetta = new DistribucionExponencialConBetta(Datos);
                DistribucionExponencialConXoyBetta = new DistribucionExponencialConXoyBetta(Datos);
                DistribucionGumbel = new DistribucionGumbel(Datos);
                DistribucionNash = new DistribucionNash(Datos);
                DistribucionNormal = new DistribucionNormal(Datos);
                DistribucionLog_Normal2 = new DistribucionLog_Normal2(Datos);
                DistribucionGamma2 = new DistribucionGamma2(Datos);

                Distribuciones = new List<Distribucion>();
                Distribuciones.Add(DistribucionExponencialConBetta);
                Distribuciones.Add(DistribucionExponencialConXoyBetta);
                Distribuciones.Add(DistribucionGumbel);
                Distribuciones.Add(DistribucionNash);
                Distribuciones.Add(DistribucionNormal);
                Distribuciones.Add(DistribucionLog_Normal2);
                Distribuciones.Add(DistribucionGamma2);

                // The stored fit method is kept when its index is valid, otherwise the lowest
                // standard error is used. Every constructor sets it right afterwards from
                // Datos.IndiceMetodoDeAjuste.
                DistribucionSeleccionada = (Datos.IndiceMetodoDeAjuste >= 0 && Datos.IndiceMetodoDeAjuste < Distribuciones.Count)
                    ? Distribuciones[Datos.IndiceMetodoDeAjuste]
                    : RegresaDistribucionConMenorErrorEstandar();
            }

            /// <summary>
            /// Picks the first fit with the smallest EE; the strict comparison keeps the earlier
            /// one on ties. If every EE is NaN no comparison succeeds and index 0 is returned.
            /// </summary>
            internal Distribucion RegresaDistribucionConMenorErrorEstandar()
            {
                int iR = 0;
                double EE = double.MaxValue;
                for (int i = 0; i < Distribuciones.Count; i++)
                {
                    if (EE > Distribuciones[i].EE())
                    {
                        EE = Distribuciones[i].EE();
                        iR = i;
                    }
                }

                return Distribuciones[iR];
            }

            /// <summary>
            /// Same search returning the index, which is what the constructors store in
            /// IndiceMetodoDeAjuste.
            /// </summary>
            internal int RegresaIndiceDistribucionConMenorErrorEstandar()
            {
                int iR = 0;
                double EE = double.MaxValue;
                for (int i = 0; i < Distribuciones.Count; i++)
                {
                    if (EE > Distribuciones[i].EE())
                    {
                        EE = Distribuciones[i].EE();
                        iR = i;
                    }
                }

                return iR;
            }

            /// <summary>
            /// Throws ArgumentOutOfRangeException for an index outside 0 to Count − 1.
            /// </summary>
            internal Distribucion SeleccionarDistribucion(int indiceDeDistribucion)
            {
                return Distribuciones[indiceDeDistribucion];
            }

            /// <summary>
            /// Matches against each fit's Nombre, such as "Exp con Betta" or "Normal 2", not the
            /// strings in NombreDeDistribuciones; shows a message and returns null when nothing
            /// matches.
            /// </summary>
            internal Distribucion SeleccionarDistribucion(string Nombre)
            {
                foreach (Distribucion D in Distribuciones)
                {
                    if (D.Nombre == Nombre) return D;
                }

                MessageBox.Show("Distibucion no encontrada");
                return null;
            }

            /// <summary>
            /// Exact runtime type match, so the argument must be a concrete subclass; the abstract
            /// Distribucion never matches.
            /// </summary>
            internal Distribucion SeleccionarDistribucion(Type Type)
            {
                foreach (Distribucion D in Distribuciones)
                {
                    if (D.GetType() == Type) return D;
                }

                MessageBox.Show("Distibucion no encontrada");
                return null;
            }

            internal void MOD_UsarAño(int AñoOMenosUno)
            {
                Datos.setUsarAño(AñoOMenosUno);
                // Each MOD_ method rebuilds all distributions and keeps
                // DistribucionSeleccionada on the stored fit method.
                Calcular();
            }

            /// <summary>
            /// a, b, c and the 1-hour depths read Datos.R live, so they reflect the new value on
            /// the next read, provided R_Modificada_Usar is true.
            /// </summary>
            internal void MOD_AsignarRModificada(double nuevoR)
            {
                Datos.setRMod(nuevoR);
                Calcular();
            }

            /// <summary>
            /// Switches R between the manual value and the elevation formula.
            /// </summary>
            internal void MOD_UsarR_Modificada(bool Val)
            {
                Datos.R_Modificada_Usar = Val;
                Calcular();
            }

            /// <summary>
            /// Años changes alter the T_ results and the intensity tables; the cached statistics do
            /// not depend on them.
            /// </summary>
            internal void MOD_AgregarAño(int NuevoAño)
            {
                Datos.AgregarAño(NuevoAño);
                Calcular();
            }

            internal void MOD_AgregarMinuto(int NuevoMinuto)
            {
                Datos.AgregarMinuto(NuevoMinuto);
                Calcular();
            }

            /// <summary>
            /// The result of EliminarAño is not checked, so when one year remains the call leaves
            /// it in place without notice.
            /// </summary>
            internal void MOD_EliminarAño(int AñoPorElimnar)
            {
                Datos.EliminarAño(AñoPorElimnar);
                Calcular();
            }

            internal void MOD_EliminarMinuto(int MinutoPorElimnar)
            {
                Datos.EliminarMinuto(MinutoPorElimnar);
                Calcular();
            }

            /// <summary>
            /// Only stores the index; AñoSelecionado, REG_i and IntensidadDeDiseño pick it up on
            /// their next read without Calcular.
            /// </summary>
            internal void MOD_AsignarIndice_Año_PeriodoDeRetornoDeDiseño(int index)
            {
                indexAño = index;
            }

            /// <summary>
            /// Only stores the index; MinutoSelecionado and REG_i use it on their next read.
            /// </summary>
            internal void MOD_AsignarIndice_Minuto_DuracionDeTormenta(int index)
            {
                indexMinuto = index;
            }

            /// <summary>
            /// The value is taken as the raw precipitation and scaled here by the current
            /// correction factor, since the Registro constructor leaves Precipitacion equal to the
            /// raw value.
            /// </summary>
            internal void MOD_AgregarRegistro(string Fecha, double Intensidad)
            {
                Registro reg = new Registro(Fecha, Intensidad);
                reg.Precipitacion = reg.PrecipitacionR * Datos.FactorDeCorreccion;
                Datos.AgregarRegistro(reg);

                Calcular();
            }

            /// <summary>
            /// Removal from Registros only; the record stays in MisRegistros, as in
            /// Datos.EliminarRegistro.
            /// </summary>
            internal void MOD_EliminarRegistro(int index)
            {
                Datos.EliminarRegistro(index);

                Calcular();
            }

            internal void MOD_ModificarFactorDeCorreccion(double nuevoR)
            {
                // ActualizarFactorDeCorreccion rescales both Registros and MisRegistros, so a
                // later setUsarAño rebuilds from the newly scaled values.
                Datos.ActualizarFactorDeCorreccion(nuevoR);

                Calcular();
            }

            /// <summary>
            /// Selects without recalculation. An index out of range throws in
            /// SeleccionarDistribucion before IndiceMetodoDeAjuste is written, so the stored index
            /// stays unchanged.
            /// </summary>
            internal void MOD_SelecionarMetodoDeAjuste(int Index)
            {
                DistribucionSeleccionada = SeleccionarDistribucion(Index);

                Datos.IndiceMetodoDeAjuste = Index;
            }

            /// <summary>
            /// Switches IntensidadAM and PrecipitacionAM between their two formulas.
            /// </summary>
            internal void MOD_UsarCriterioDePrediccionChenLungChen(bool val)
            {
                Datos.UsarChengLungChen(val);
                Calcular();
            }

            /// <summary>Regresa la intensidad de lluvia, se usa en curvas IDF, es más para uso interno, pero esta aquí por si de por si se
            /// quiere utilizar.</summary>
            internal double IntensidadAM(int Año, int Minuto)
            {

                // ChengLungChen branch: depth a·P6010·log10(10^(2−F)·T^(F−1))·t / (60·(t+b)^c),
                // divided by t/60 to give an hourly rate; the log term equals (2 − F) + (F −
                // 1)·log10 T, which is 1 for T 10 whatever F is. The other branch scales P2 by
                // (0.35·ln T + 0.76)·(0.54·t^0.25 − 0.50). Results are rounded to three decimals,
                // and Minuto 0 divides by zero.
                if (Datos.ChengLungChen)
                    return (Math.Round(
                      ((a * this.P6010 * Math.Log10(Math.Pow(10, (2 - F)) * Math.Pow(Año, (F - 1))) * Minuto)
                      / (60.0 * Math.Pow(Minuto + b, c))) / ((double)Minuto / 60.0)
                      , 3));
                else return (Math.Round((((0.35 * Math.Log(Año) + 0.76)
                      * (0.54 * Math.Pow(Minuto, 0.25) - 0.50) * P2)) / ((double)Minuto / 60)
                      , 3));

            }

            /// <summary>Regresa la precipitación para el periodo de retorno y duración indicada.</summary>
            internal double PrecipitacionAM(int Año, int Minuto)
            {
                // Same two formulas without the division by t/60, so up to rounding IntensidadAM
                // equals this times 60/t: 20 mm over 30 minutes gives 40 mm/h. In the P2 branch, T
                // 2 and t 60 make both factors about 1.003, so the depth is about P2.
                if (Datos.ChengLungChen)
                    return
                        Math.Round(((a * this.P6010 * Math.Log10(Math.Pow(10, (2 - F)) * Math.Pow(Año, F - 1)) * Minuto) / (60.0 * Math.Pow(Minuto + b, c))), 3);

                else return Math.Round((((0.35 * Math.Log(Año) + 0.76) * (0.54 * Math.Pow(Minuto, 0.25) - 0.50) * P2)), 3);

            }


            #region RegresionPorTormenta
            /// <summary>Yi, la intensidad correspondiente al periodo seleccionado y la duración indicada.</summary>
            internal double Reg_Yi(int Minuto)
            {
                // Intensity at the selected return period for the given duration; every regression
                // sum below evaluates it again for each duration.
                return (IntensidadAM(this.AñoSelecionado, Minuto));
            }
            /// <summary>Yip, inverso de la intensidad.</summary>
            internal double Reg_Yip(int Minuto)
            {
                // Reciprocal intensity, the dependent variable of the straight-line fit 1/i = a +
                // b·t, with the duration as the independent variable.
                return (1.0 / (IntensidadAM(this.AñoSelecionado, Minuto)));
            }
            /// <summary>Yip Cuadrado.</summary>
            internal double Reg_Yip2(int Minuto)
            {
                return Math.Pow(Reg_Yip(Minuto), 2);
            }
            internal double Reg_XiYip(int Minuto)
            {
                return (Reg_Yip(Minuto) * (double)Minuto);
            }
            /// <summary>Número de duraciones.</summary>
            internal int Reg_SUMA_n()
            {
                // n of the duration regression: the count of durations, not of precipitation
                // records.
                return (Datos.Minutos.Count);
            }
            /// <summary>Sumatoria de duraciones.</summary>
            internal int Reg_SUMA_Xi()
            {
                // Integer sum of the durations, used as Σt.
                return (Datos.Minutos.Sum());
            }
            internal double Reg_SUMA_Yi()
            {
                double R = 0;

                for (int i = 0; i < Datos.Minutos.Count; i++)
                {
                    R += Reg_Yi(Datos.Minutos[i]);
                }

                return R;
            }

            internal double Reg_SUMA_Yip()
            {
                double R = 0;

                for (int i = 0; i < Datos.Minutos.Count; i++)
                {
                    R += Reg_Yip(Datos.Minutos[i]);
                }

                return R;
            }

            internal double Reg_SUMA_Yip2()
            {
                double R = 0;

                for (int i = 0; i < Datos.Minutos.Count; i++)
                {
                    R += Reg_Yip2(Datos.Minutos[i]);
                }

                return R;
            }
            internal double Reg_SUMA_XiYip()
            {
                double R = 0;

                for (int i = 0; i < Datos.Minutos.Count; i++)
                {
                    R += Reg_XiYip(Datos.Minutos[i]);
                }

                return R;
            }
            internal double Reg_SUMA_Xi2()
            {
                double R = 0;

                for (int i = 0; i < Datos.Minutos.Count; i++)
                {
                    R += Math.Pow((double)Datos.Minutos[i], 2);
                }

                return R;
            }

            /// <summary>
            /// Least-squares slope of 1/i against t: (nΣtY − ΣtΣY) / (nΣt² − (Σt)²). It needs at
            /// least two distinct durations, otherwise the denominator is zero.
            /// </summary>
            internal double REG_b
            {
                get
                {
                    return (
                      ((Reg_SUMA_n() * Reg_SUMA_XiYip()) - (Reg_SUMA_Xi() * Reg_SUMA_Yip())) /
                      ((Reg_SUMA_n() * Reg_SUMA_Xi2()) - (Reg_SUMA_Xi() * Reg_SUMA_Xi()))
                      );
                }
            }

            /// <summary>
            /// Intercept (ΣY − b·Σt) / n of the same line.
            /// </summary>
            internal double REG_a
            {
                get
                {
                    return ((Reg_SUMA_Yip() - this.REG_b * Reg_SUMA_Xi()) / Reg_SUMA_n());
                }
            }

            /// <summary>
            /// Correlation coefficient between t and 1/i; 1 when the points lie exactly on a rising
            /// line.
            /// </summary>
            internal double REG_r
            {
                get
                {
                    return (
                      (Reg_SUMA_n() * Reg_SUMA_XiYip() - Reg_SUMA_Xi() * Reg_SUMA_Yip()) /
                      (Math.Sqrt(Reg_SUMA_n() * Reg_SUMA_Xi2() - Reg_SUMA_Xi() * Reg_SUMA_Xi()) * Math.Sqrt(Reg_SUMA_n() * Reg_SUMA_Yip2() - Reg_SUMA_Yip() * Reg_SUMA_Yip()))
                      );
                }
            }

            /// <summary>
            /// Rewriting 1/i = a + b·t as i = (1/b)/(a/b + t) gives Alpha = 1/b and Betta = a/b; a
            /// 0.01 and b 0.0005 give Alpha 2000 and Betta 20, and at 10 minutes i = 2000/30 ≈
            /// 66.7.
            /// </summary>
            internal double REG_Alpha
            {
                get { return (1 / REG_b); }
            }

            internal double REG_Betta
            {
                get { return (REG_a / REG_b); }
            }

            /// <summary>
            /// Design intensity at the selected duration taken from the fitted curve, not from
            /// IntensidadAM directly.
            /// </summary>
            internal double REG_i
            {
                get { return ((REG_Alpha) / (REG_Betta + MinutoSelecionado)); }
            }

            /// <summary>Intensidad de diseño.</summary>
            internal double IntensidadDeDiseño
            {
                get { return this.REG_i; }
            }
            /// <summary>
            /// Standard error of the fit currently selected.
            /// </summary>
            internal double ErrorEstandarSeleccionado
            {
                get { return DistribucionSeleccionada.EE(); }
            }

            #endregion
            internal void VerResumen()
            {

            }

            /// <summary>
            /// Shows the regional values and R for the current selection.
            /// </summary>
            internal void VerVariablesRegionales()
            {
                MessageBox.Show("\na: " + a.ToString() +
                  "\nb: " + b.ToString() +
                  "\nc: " + c.ToString() +
                  "\nF: " + F.ToString() +
                  "\nP2: " + P2.ToString() +
                  "\nP6010: " + P6010.ToString() +
                  "\nR: " + Datos.R.ToString());
            }

            /// <summary>
            /// One message box per fit, in Distribuciones order.
            /// </summary>
            internal void VerResumenErrorEstandar()
            {
                foreach (Distribucion D in Distribuciones)
                {
                    MessageBox.Show("n: " + D.n.ToString()
                        + "\nmp: " + D.mp.ToString()
                        + "\nsumatoria: " + D.SumatoriaPpTr_Pr2().ToString()
                        + "\nEE: " + D.EE().ToString(), D.Nombre);
                }
            }

            internal void VerVariablesDeRegresion()
            {
                MessageBox.Show("\nAño: " + AñoSelecionado.ToString() +
                  "\nMin: " + MinutoSelecionado.ToString() +
                  "\nAlfa: " + REG_Alpha.ToString() +
                  "\nBetta: " + REG_Betta.ToString() +
                  "\na: " + (REG_a).ToString() +
                  "\nb: " + (REG_b).ToString() +
                  "\nr: " + (REG_r).ToString() +
                  "\nIntensidad: " + (REG_i).ToString());
            }

            internal void VerSumasDeRegresion()
            {
                MessageBox.Show("\nn: " + Reg_SUMA_n().ToString() +
                  "\nXi: " + Reg_SUMA_Xi().ToString() +
                  "\nXi2: " + Reg_SUMA_Xi2().ToString() +
                  "\nXIYip: " + Reg_SUMA_XiYip().ToString() +
                  "\nYi: " + Reg_SUMA_Yi().ToString() +
                  "\nYip2: " + Reg_SUMA_Yip2().ToString() +
                  "\nYip: " + Reg_SUMA_Yip().ToString());

            }

            /// <summary>
            /// Shows one box per duration for a fixed return period of 5, titled with the selected
            /// fit's name.
            /// </summary>
            internal void VerIntensidad()
            {
                int Año = 5;
                int dur = 15;
                for (int i = 0; i < Datos.Minutos.Count; i++)
                {
                    MessageBox.Show("año: " + Año.ToString() + "\nmin: " + Datos.Minutos[i].ToString() + "\nint: " + IntensidadAM(Año, Datos.Minutos[i]).ToString(), DistribucionSeleccionada.Nombre);
                }
            }

            /// <summary>
            /// Shows the four depths from the selected fit behind P2, P6010 and F, together with R.
            /// </summary>
            internal void VerPHs()
            {
                MessageBox.Show("\nP1h2a: " + P1h2a.ToString()
                    + "\nP1h10a: " + P1h10a.ToString()
                    + "\nP24h10a: " + P24h10a.ToString()
                    + "\nP24h100a: " + P24h100a.ToString()
                    + "\nR: " + Datos.R.ToString());
            }
        }
    }
}
