/*
 * Keeps an editable working copy of a rain-gauge station's data for the IDF form. The copy is
 * built from a NubeDeEstaciones.Estacion and written back to it. EstacionClass copies the
 * station's coefficients, options and dated rainfall records into its own fields when it is
 * constructed. It keeps two derived views of the records: a yearly maximum and a per-year list.
 * Each add or remove call rebuilds both views from RegistrosPluviales. Mapear then pushes the
 * edited values and records back onto the wrapped station.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenviTo
{
    internal partial class FormularioParaIDF : Form
    {
        /// <summary>
        /// Read-only properties below read straight through to the wrapped station, so they always
        /// show its current values. The fields hold local copies that reach the station only when
        /// Mapear runs.
        /// </summary>
        internal class EstacionClass
        {
            #region Properties
            internal double Altitud => Estacion.Altitud;
            internal int Clave => Estacion.Clave;
            internal string Estado => Estacion.Estado;
            internal double Latitud => Estacion.Latitud;
            internal double Longitud => Estacion.Longitud;
            internal string Municipio => Estacion.Municipio;
            internal string Nombre => Estacion.Nombre;
            internal bool Operando => Estacion.Operando;
            internal string RH => Estacion.RH;
            #endregion

            #region Fields
            /// <summary>
            /// The wrapped station. Its values are copied in by the constructor and written back by
            /// Mapear.
            /// </summary>
            internal NubeDeEstaciones.Estacion Estacion;
            internal double A = 0;
            internal int AñoSeleccionado = 0;
            internal double B = 0;
            internal double C = 0;
            internal double F = 0;
            internal double DesviacionEstandarDePrecipitaciones = 0;
            internal double DesviacionEstandarDeLogaritmosPrecipitaciones = 0;
            internal double FactorDeCorreccion = 1.13;
            internal double FactorDeConveccionR = 0.65;
            internal int MetodoDeAjusteSeleccionado = 0;
            internal List<int> Minutos = new List<int>();
            internal double MediaDePrecipitacion = 0;
            internal double MediaDeLogaritmosPrecipitaciones = 0;
            internal double P602 = 0; internal double P610 = 0;
            internal List<RegistroPluvialClass> RegistrosPluviales = new List<RegistroPluvialClass>();
            /// <summary>
            /// Maps each year to copies of that year's records, kept in the same order as in
            /// RegistrosPluviales.
            /// </summary>
            internal Dictionary<int, List<RegistroPluvialClass>> RegistrosPluvialesTodosLosMesesPorAño = new Dictionary<int, List<RegistroPluvialClass>>();
            /// <summary>
            /// Maps each year to one record dated January 1 of that year, holding the largest
            /// precipitation recorded in that year.
            /// </summary>
            internal Dictionary<int, RegistroPluvialClass> RegistrosPluvialesTodosLosAños = new Dictionary<int, RegistroPluvialClass>();
            internal List<int> TiemposDeRetorno = new List<int>();
            internal bool UsarFactorDeConveccionR = false;
            internal bool UsarIntensidadChengLungChen = true;
            #endregion

            #region Constructors
            /// <summary>
            /// Copies values out of the station and converts its tuples into RegistroPluvialClass
            /// records. It then builds both derived views. The mean and standard-deviation fields
            /// are not read here and keep their defaults.
            /// </summary>
            internal EstacionClass(NubeDeEstaciones.Estacion Estacion)
            {
                this.Estacion = Estacion;
                A = Estacion.A;
                AñoSeleccionado = Estacion.AñoSeleccionado;
                B = Estacion.B;
                C = Estacion.C;
                F = Estacion.F;
                FactorDeCorreccion = Estacion.FactorDeCorreccion;
                FactorDeConveccionR = Estacion.FactorDeConveccionR;
                P602 = Estacion.P602; P610 = Estacion.P610;
                // First pass only registers each distinct year as a key with a null value. The
                // second pass fills those values in.
                foreach (var Item in Estacion.RegistrosPluviales)
                {
                    RegistrosPluviales.Add(new RegistroPluvialClass(Item.Item1, Item.Item2));
                    if (!RegistrosPluvialesTodosLosAños.ContainsKey(Item.Item1.Year))
                        RegistrosPluvialesTodosLosAños.Add(Item.Item1.Year, null);
                }
                // The keys are snapshotted with ToList before values are assigned, so the
                // dictionary is not written while its key collection is enumerated. Max never sees
                // an empty sequence, because every key came from a record of that year. For
                // example, 2001-03-05 with 12.0 and 2001-07-10 with 40.5 yield key 2001 mapped to
                // (2001-01-01, 40.5).
                RegistrosPluvialesTodosLosAños.Keys.ToList().ForEach(Key =>
                    RegistrosPluvialesTodosLosAños[Key] = new RegistroPluvialClass(new DateTime(Key, 1, 1),
                        RegistrosPluviales.Where(RP => RP.Fecha.Year == Key).Max(RP => RP.Precipitacion)));
                foreach (var Item in Estacion.RegistrosPluviales)
                {
                    // A year's list is built only the first time that year is met. An inner scan
                    // then collects every record of that year.
                    if (!RegistrosPluvialesTodosLosMesesPorAño.ContainsKey(Item.Item1.Year))
                    {
                        RegistrosPluvialesTodosLosMesesPorAño.Add(Item.Item1.Year, new List<RegistroPluvialClass>());
                        foreach (var I in Estacion.RegistrosPluviales)
                            if (I.Item1.Year == Item.Item1.Year)
                                RegistrosPluvialesTodosLosMesesPorAño.Last().Value.Add(new RegistroPluvialClass(I.Item1, I.Item2));
                    }
                }
                // With exactly one year of data, that year is chosen automatically. Otherwise the
                // station's stored selection stays.
                if (RegistrosPluvialesTodosLosAños.Keys.Count == 1) AñoSeleccionado = RegistrosPluvialesTodosLosAños.First().Key;
                foreach (var Item in Estacion.Minutos) Minutos.Add(Item);
                foreach (var TR in Estacion.TiemposDeRetorno) TiemposDeRetorno.Add(TR);
                UsarFactorDeConveccionR = Estacion.UsarFactorDeConveccionR;
                UsarIntensidadChengLungChen = Estacion.UsarIntensidadChengLungChen;
                MetodoDeAjusteSeleccionado = Estacion.MetodoDeAjusteSeleccionado;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Appends without checking for a duplicate date. Both derived views are then cleared
            /// and rebuilt from the full list, so they always match RegistrosPluviales after the
            /// call.
            /// </summary>
            internal void AgregarRegistroPluvial(RegistroPluvialClass NuevoRegistroPluvial)
            {
                RegistrosPluviales.Add(NuevoRegistroPluvial);
                RegistrosPluvialesTodosLosAños.Clear();
                foreach (var Item in RegistrosPluviales)
                    if (!RegistrosPluvialesTodosLosAños.ContainsKey(Item.Fecha.Year))
                        RegistrosPluvialesTodosLosAños.Add(Item.Fecha.Year, null);
                // Same two-phase yearly-maximum rebuild as in the constructor.
                RegistrosPluvialesTodosLosAños.Keys.ToList().ForEach(Key =>
                    RegistrosPluvialesTodosLosAños[Key] = new RegistroPluvialClass(new DateTime(Key, 1, 1),
                        RegistrosPluviales.Where(RP => RP.Fecha.Year == Key).Max(RP => RP.Precipitacion)));
                // Cleared before rebuilding, so the Last() lookup below again returns the entry
                // just added.
                RegistrosPluvialesTodosLosMesesPorAño.Clear();
                foreach (var Item in RegistrosPluviales)
                {
                    if (!RegistrosPluvialesTodosLosMesesPorAño.ContainsKey(Item.Fecha.Year))
                    {
                        RegistrosPluvialesTodosLosMesesPorAño.Add(Item.Fecha.Year, new List<RegistroPluvialClass>());
                        foreach (var I in RegistrosPluviales)
                            if (I.Fecha.Year == Item.Fecha.Year)
                                RegistrosPluvialesTodosLosMesesPorAño.Last().Value.Add(new RegistroPluvialClass(I.Fecha, I.Precipitacion));
                    }
                }
            }
            /// <summary>
            /// Drops every record in the given year and rebuilds both views. If no record matches,
            /// the views are just rebuilt unchanged. AñoSeleccionado is not touched even when it
            /// names the removed year.
            /// </summary>
            internal void RemoverRegistrosPluvialesPorAño(int Año)
            {
                // The matches are materialised first because removing items from
                // RegistrosPluviales while the Where query still enumerates it would throw.
                List<RegistroPluvialClass> RegistrosPluvialesAEliminar = RegistrosPluviales.Where(RP => RP.Fecha.Year == Año).ToList();
                foreach (RegistroPluvialClass Item in RegistrosPluvialesAEliminar) RegistrosPluviales.Remove(Item);
                // Rebuilding from what remains drops the removed year's key from both views.
                // Removing the last year leaves both views empty.
                RegistrosPluvialesTodosLosAños.Clear();
                foreach (var Item in RegistrosPluviales)
                    if (!RegistrosPluvialesTodosLosAños.ContainsKey(Item.Fecha.Year))
                        RegistrosPluvialesTodosLosAños.Add(Item.Fecha.Year, null);
                RegistrosPluvialesTodosLosAños.Keys.ToList().ForEach(Key =>
                    RegistrosPluvialesTodosLosAños[Key] = new RegistroPluvialClass(new DateTime(Key, 1, 1),
                        RegistrosPluviales.Where(RP => RP.Fecha.Year == Key).Max(RP => RP.Precipitacion)));
                RegistrosPluvialesTodosLosMesesPorAño.Clear();
                foreach (var Item in RegistrosPluviales)
                {
                    if (!RegistrosPluvialesTodosLosMesesPorAño.ContainsKey(Item.Fecha.Year))
                    {
                        RegistrosPluvialesTodosLosMesesPorAño.Add(Item.Fecha.Year, new List<RegistroPluvialClass>());
                        foreach (var I in RegistrosPluviales)
                            if (I.Fecha.Year == Item.Fecha.Year)
                                RegistrosPluvialesTodosLosMesesPorAño.Last().Value.Add(new RegistroPluvialClass(I.Fecha, I.Precipitacion));
                    }
                }
            }
            /// <summary>
            /// Matches by date only, not by reference or precipitation. Every record sharing the
            /// given Fecha is removed, including duplicates added by AgregarRegistroPluvial.
            /// </summary>
            internal void RemoverRegistroPluvial(RegistroPluvialClass RRegistroPluvial)
            {
                RegistrosPluviales.RemoveAll(RP => RP.Fecha.Equals(RRegistroPluvial.Fecha));
                // The derived views are rebuilt exactly as after an addition, so a year whose last
                // record was removed disappears from both.
                RegistrosPluvialesTodosLosAños.Clear();
                foreach (var Item in RegistrosPluviales)
                    if (!RegistrosPluvialesTodosLosAños.ContainsKey(Item.Fecha.Year))
                        RegistrosPluvialesTodosLosAños.Add(Item.Fecha.Year, null);
                RegistrosPluvialesTodosLosAños.Keys.ToList().ForEach(Key =>
                    RegistrosPluvialesTodosLosAños[Key] = new RegistroPluvialClass(new DateTime(Key, 1, 1),
                        RegistrosPluviales.Where(RP => RP.Fecha.Year == Key).Max(RP => RP.Precipitacion)));
                RegistrosPluvialesTodosLosMesesPorAño.Clear();
                foreach (var Item in RegistrosPluviales)
                {
                    if (!RegistrosPluvialesTodosLosMesesPorAño.ContainsKey(Item.Fecha.Year))
                    {
                        RegistrosPluvialesTodosLosMesesPorAño.Add(Item.Fecha.Year, new List<RegistroPluvialClass>());
                        foreach (var I in RegistrosPluviales)
                            if (I.Fecha.Year == Item.Fecha.Year)
                                RegistrosPluvialesTodosLosMesesPorAño.Last().Value.Add(new RegistroPluvialClass(I.Fecha, I.Precipitacion));
                    }
                }
            }
            /// <summary>
            /// Writes the working copy back onto the wrapped station, overwriting its values. Until
            /// this runs, edits made here are invisible to the station.
            /// </summary>
            internal void Mapear()
            {
                Estacion.A = A;
                Estacion.AñoSeleccionado = AñoSeleccionado;
                Estacion.B = B;
                Estacion.C = C;
                Estacion.F = F;
                Estacion.DesviacionEstandarDePrecipitaciones = DesviacionEstandarDePrecipitaciones;
                Estacion.DesviacionEstandarDeLogaritmosPrecipitaciones = DesviacionEstandarDeLogaritmosPrecipitaciones;
                Estacion.FactorDeCorreccion = FactorDeCorreccion;
                Estacion.FactorDeConveccionR = FactorDeConveccionR;
                Estacion.MetodoDeAjusteSeleccionado = MetodoDeAjusteSeleccionado;
                // The station's lists are cleared and refilled rather than replaced, so any other
                // holder of those list objects sees the new contents.
                Estacion.Minutos.Clear(); foreach (var Minuto in Minutos) Estacion.Minutos.Add(Minuto);
                Estacion.P602 = P602; Estacion.P610 = P610;
                Estacion.MediaDePrecipitacion = MediaDePrecipitacion;
                Estacion.MediaDeLogaritmosPrecipitaciones = MediaDeLogaritmosPrecipitaciones;
                Estacion.UsarFactorDeConveccionR = UsarFactorDeConveccionR;
                Estacion.UsarIntensidadChengLungChen = UsarIntensidadChengLungChen;
                Estacion.TiemposDeRetorno.Clear(); TiemposDeRetorno.ForEach(TR => Estacion.TiemposDeRetorno.Add(TR));
                // Records are converted back into date–precipitation tuples in current list order.
                // The derived views are not stored, since they are rebuilt from these records.
                Estacion.RegistrosPluviales.Clear(); RegistrosPluviales.ForEach(RP => Estacion.RegistrosPluviales.Add(new Tuple<DateTime, double>(RP.Fecha, RP.Precipitacion)));
            }
            #endregion
        }

        /// <summary>
        /// A mutable date and precipitation pair. The derived views hold separate copies, so
        /// changing one of them does not change RegistrosPluviales.
        /// </summary>
        internal class RegistroPluvialClass
        {
            #region Constructors
            internal RegistroPluvialClass(DateTime Fecha, double Precipitacion)
            {
                this.Fecha = Fecha; this.Precipitacion = Precipitacion;
            }
            #endregion

            #region Fields
            internal DateTime Fecha;
            internal double Precipitacion;
            #endregion
        }
    }
}
