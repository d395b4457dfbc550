/*
 * Keeps two parts of a pipe segment in step with the drawing: its pair of aligned-dimension labels
 * and its point storm-flow calculator. The label part rebuilds the lower dimension's text from the
 * segment's drained units and point flows. It re-applies the network's label styles and hides the
 * label when there is nothing to show. It can also erase both dimensions or test whether an
 * ObjectId belongs to them. The flow part stores its settings as strings in a property dictionary.
 * It totals and area-averages its current and previous surfaces, then hands them to the chosen
 * peak-flow method in MotorParaMetodosDeGastoPico. Reading a flow also writes that method's side
 * results (excess precipitation, peak time) back into the dictionary.
 */
using Autodesk.AutoCAD.DatabaseServices;
using BraroMex;
using System;
using System.Linq;
using System.Reflection;

namespace ZenviTo
{

    internal partial class Tramo : GALDANEXObjeto
    {

        #region EtiquetasDePropiedadesClass

        internal partial class EtiquetasDePropiedadesClass : GALDANEXObjeto
        {

            #region Métodos

            /// <summary>
            /// Rebuilds the lower label in one transaction. It resets layer and text, re-styles the
            /// label if the network layer is on, then appends one bracket per value that is
            /// switched on and positive. Visibility is set from the same tests, and the geometry
            /// moves only when Reposicionar is true. With ConservarCambiosDeUsuario true, a style
            /// is applied only where the label has no user changes against it; false forces both
            /// styles.
            /// </summary>
            internal void ActualizarEtiquetaInferior(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
            {
                // Undo recording stays off for the whole refresh so the label update adds no undo
                // entries; the finally block turns it back on even when an exception is caught.
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // The field is replaced by the write-opened object from this transaction,
                        // so later assignments in this block affect that copy; the as cast yields
                        // null if the id is not an AlignedDimension.
                        AlignedDimensionInferior = Transaction.GetObject(AlignedDimensionInferior.ObjectId, OpenMode.ForWrite) as AlignedDimension;
                        AlignedDimensionInferior.Layer = Tramo.Red.Capa.Nombre;
                        // Text is cleared before the appends below, so brackets never pile up
                        // across refreshes. If no bracket is added it stays empty, and in that
                        // case the visibility rule below evaluates to false.
                        AlignedDimensionInferior.DimensionText = "";
                        // Styles are re-applied only while the network layer is on; with the layer
                        // off, the existing style settings are left as they are.
                        if (Tramo.Red.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                if (!Tramo.Red.EstiloDeTramosEtiquetas.TieneCambiosDeUsuario(AlignedDimensionInferior))
                                    Tramo.Red.EstiloDeTramosEtiquetas.Aplicar(AlignedDimensionInferior);
                                if (!Tramo.Red.EstiloDeTextoDeTramosEtiquetas.TieneCambiosDeUsuario(AlignedDimensionInferior))
                                    Tramo.Red.EstiloDeTextoDeTramosEtiquetas.Aplicar(AlignedDimensionInferior);
                            }
                            else
                            {
                                Tramo.Red.EstiloDeTramosEtiquetas.Aplicar(AlignedDimensionInferior);
                                Tramo.Red.EstiloDeTextoDeTramosEtiquetas.Aplicar(AlignedDimensionInferior);
                            }
                        }
                        // Dimgap follows the network's flow-arrow scale on every refresh, whatever
                        // ConservarCambiosDeUsuario says.
                        AlignedDimensionInferior.Dimgap = Tramo.Red.EscalaDeFlechasDeFlujo;
                        // "N" formatting uses the current culture with its default two decimals,
                        // so 12.5 units become "[UD = 12.50, D = ...]"; the D value uses plain
                        // ToString.
                        if (Tramo.MostrarUnidadesDrenadas && Tramo.UnidadesDrenadas > 0)
                            AlignedDimensionInferior.DimensionText += "[UD = " + Tramo.UnidadesDrenadas.ToString("N") +
                                                                      ", D = " +
                                                                      Tramo.HabitantesPorUnidadesDrenadas.ToString() +
                                                                      "]";
                        // Sanitary point flow is printed as stored, with no scaling, unlike the
                        // two storm flows below.
                        if (Tramo.MostrarGastoPuntualSanitario && Tramo.GastoPuntualSanitario > 0)
                            AlignedDimensionInferior.DimensionText += "[Qps = " +
                                                                      Tramo.GastoPuntualSanitario.ToString("N") +
                                                                      " lps]";
                        // The storm flow is multiplied by 1000 before being labelled lps, so a
                        // stored 0.0255 is shown as "[Qpp = 25.50 lps]".
                        if (Tramo.MostrarGastoPuntualPluvial && Tramo.GastoPuntualPluvial > 0)
                            AlignedDimensionInferior.DimensionText += "[Qpp = " +
                                                                      (Tramo.GastoPuntualPluvial * 1000).ToString("N") +
                                                                      " lps]";
                        // Same scaling as the point storm flow: a stored 0.04 is shown as "[Qsp =
                        // 40.00 lps]".
                        if (Tramo.MostrarGastoSimplificadoPluvial && Tramo.GastoSimplificadoPluvial > 0)
                            AlignedDimensionInferior.DimensionText += "[Qsp = " +
                                                                      (Tramo.GastoSimplificadoPluvial * 1000).ToString("N") +
                                                                      " lps]";
                        // Repeats the four append conditions, so the label is visible only when at
                        // least one bracket was written and the network's label style is itself
                        // visible.
                        AlignedDimensionInferior.Visible =
                            Tramo.Red.EstiloDeTramosEtiquetas.Visible &&
                            ((Tramo.MostrarUnidadesDrenadas && Tramo.UnidadesDrenadas > 0) ||
                             (Tramo.MostrarGastoPuntualSanitario && Tramo.GastoPuntualSanitario > 0) ||
                             (Tramo.MostrarGastoPuntualPluvial && Tramo.GastoPuntualPluvial > 0) ||
                             (Tramo.MostrarGastoSimplificadoPluvial && Tramo.GastoSimplificadoPluvial > 0));
                        // Repositioning sets both extension points to the segment ends and puts
                        // the dimension line through the start point; without it, any user
                        // placement is kept.
                        if (Reposicionar)
                        {
                            AlignedDimensionInferior.XLine1Point = Tramo.PuntoInicial;
                            AlignedDimensionInferior.XLine2Point = Tramo.PuntoFinal;
                            AlignedDimensionInferior.DimLinePoint = Tramo.PuntoInicial;
                        }
                        // Committing here is the only way the changes persist; if an AutoCAD
                        // exception is thrown earlier, the transaction is disposed uncommitted.
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepción)
                {
                    // Only Autodesk.AutoCAD.Runtime.Exception is caught and reported through the
                    // web service; other exception types leave the method after the finally block
                    // runs.
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepción, this);
                }
                finally { Documento.Database.DisableUndoRecording(false); }
            }

            /// <summary>
            /// Erases both the lower and upper dimensions in one transaction, with undo recording
            /// and the document's erase protection switched off for the duration. Both are restored
            /// in the finally block.
            /// </summary>
            internal void Borrar()
            {
                Documento.Database.DisableUndoRecording(true);
                Documento.EraseProtection.Disable();
                try
                {
                    using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // Each dimension is reopened for write before Erase; if the first erase
                        // throws, the transaction is not committed and neither erase persists.
                        AlignedDimensionInferior = Transaction.GetObject(AlignedDimensionInferior.ObjectId, OpenMode.ForWrite) as AlignedDimension;
                        AlignedDimensionInferior.Erase(true);
                        AlignedDimensionSuperior = Transaction.GetObject(AlignedDimensionSuperior.ObjectId, OpenMode.ForWrite) as AlignedDimension;
                        AlignedDimensionSuperior.Erase(true);
                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Excepción)
                {
                    GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Excepción, this);
                }
                finally { Documento.Database.DisableUndoRecording(false); Documento.EraseProtection.Enable(); }
            }

            /// <summary>
            /// True when the id matches either the upper or the lower dimension; used to tell
            /// whether a picked or changed object is one of this segment's labels.
            /// </summary>
            internal bool Contiene(ObjectId ObjectId)
            {
                return AlignedDimensionSuperior.ObjectId.Equals(ObjectId) || AlignedDimensionInferior.ObjectId.Equals(ObjectId);
            }

            #endregion

        }

        #endregion

        #region GastoPuntualPluvialClass

        internal partial class GastoPuntualPluvialClass : GALDANEXObjeto
        {

            #region Atributos

            /// <summary>
            /// Backing drawing object returned through the DBObject override below.
            /// </summary>
            private DBText DBText = null;
            internal Documento Documento = null;
            internal readonly Tramo Tramo = null;
            /// <summary>
            /// Type tag returned by GALDANEXTipo for objects of this class.
            /// </summary>
            internal const string HTPDUTipo = "ZenviToTramoGastoPuntualPluvial";
            /// <summary>
            /// Surfaces for the current condition; every "Ahora" aggregate and flow below is
            /// derived from this list on each read, with nothing cached.
            /// </summary>
            internal System.Collections.Generic.List<SuperficieClass> SuperficiesAhora = new System.Collections.Generic.List<SuperficieClass>();
            /// <summary>
            /// Surfaces for the previous condition, feeding the "Antes" aggregates and flows in the
            /// same way.
            /// </summary>
            internal System.Collections.Generic.List<SuperficieClass> SuperficiesAntes = new System.Collections.Generic.List<SuperficieClass>();

            #region Escurrimiento

            internal GALDANEXLista<System.Tuple<int, double>> Hidrograma = null;

            #endregion

            #endregion

            #region Propiedades

            internal override string GALDANEXTipo => HTPDUTipo;

            /// <summary>
            /// The parent handle is the owning segment's handle, tying this calculator to its
            /// Tramo.
            /// </summary>
            internal override string HandlePadre => Tramo.Handle;

            internal override DBObject DBObject { get => DBText; }

            /// <summary>
            /// Default keys and string values for the property store; a new dictionary is built on
            /// every read. The typed properties below fall back to these same defaults when a
            /// stored string fails to parse.
            /// </summary>
            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get => new ObservableDictionary<string, string>()
                {
                    { "Concurrente", "true" },
                    { "Cuenca", string.Empty },
                    { "Estacion", string.Empty },
                    { "HabilitadoParaGastoPuntualPluvial", "true" },
                    { "HabilitadoParaVolumenDeRegulacion", "false" },
                    { "Id", string.Empty },
                    { "IndiceDeMetodoDeGastoPico", Convert.ToString(0) },
                    { "NubeDeEstaciones", string.Empty },
                    { "IndiceDeMetodoDeCalculoDeVolumen", Convert.ToString(0) },
                    { "IndiceDeTipoDeHidrograma", Convert.ToString(0) },
                    { "IndiceDeTipoDeGastoDeSalida", Convert.ToString(0) },
                    { "GastoDeSalida", "0.001" },
                    { "TiempoDeRetencion", "0" },
                    { "Hidrograma", string.Empty },
                    { "TiempoPicoAhora", "0" },
                    { "PrecipitacionEnExcesoTR55Ahora", "0.0" },
                    { "PrecipitacionEnExcesoVenTChowAhora", "0.0" },
                    { "PrecipitacionEnExcesoHUTAhora", "0.0" },
                    { "TiempoPicoAntes", "0" },
                    { "PrecipitacionEnExcesoTR55Antes", "0.0" },
                    { "PrecipitacionEnExcesoVenTChowAntes", "0.0" },
                    { "PrecipitacionEnExcesoHUTAntes", "0.0" },
                    { "DuracionDeTormentaCurvasIDF", "0" },
                    { "GastoAntesTR55", "0.0" },
                    { "DuracionDeTormentaJamesCGUO", "0" },
                    { "SuperficiesAhora", string.Empty },
                    { "SuperficiesAntes", string.Empty },
                    { "VolumenDeRegulacion", "0.0" },
                    { "SistemaDeRegulacion", string.Empty }
                };
            }

            /// <summary>
            /// Typed accessors share one pattern: parse the stored string; if parsing fails, write
            /// the default string back into the dictionary and return it. For example, a stored
            /// "abc" becomes "true" and the getter returns true. Setters store Convert.ToString of
            /// the value.
            /// </summary>
            internal bool HabilitadoParaGastoPuntualPluvial
            {
                get => bool.TryParse(GALDANEXPropiedades["HabilitadoParaGastoPuntualPluvial"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["HabilitadoParaGastoPuntualPluvial"] = "true");
                set => GALDANEXPropiedades["HabilitadoParaGastoPuntualPluvial"] = Convert.ToString(value);
            }
            internal bool HabilitadoParaVolumenDeRegulacion
            {
                get => bool.TryParse(GALDANEXPropiedades["HabilitadoParaVolumenDeRegulacion"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["HabilitadoParaVolumenDeRegulacion"] = "false");
                set => GALDANEXPropiedades["HabilitadoParaVolumenDeRegulacion"] = Convert.ToString(value);
            }
            internal string Id
            {
                get => GALDANEXPropiedades["Id"];
                set => GALDANEXPropiedades["Id"] = value;
            }
            internal int IndiceDeMetodoDeGastoPico
            {
                // Integer variant of the same pattern; an unparsable value is replaced by "0" and
                // 0 is returned.
                get => int.TryParse(GALDANEXPropiedades["IndiceDeMetodoDeGastoPico"], out int Resultado) ? Resultado : Convert.ToInt32(GALDANEXPropiedades["IndiceDeMetodoDeGastoPico"] = Convert.ToString(0));
                set => GALDANEXPropiedades["IndiceDeMetodoDeGastoPico"] = Convert.ToString(value);
            }
            internal bool Concurrente
            {
                get => bool.TryParse(GALDANEXPropiedades["Concurrente"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["Concurrente"] = "true");
                set => GALDANEXPropiedades["Concurrente"] = Convert.ToString(value);
            }
            /// <summary>
            /// Same total as AreaAhora: the sum of the current surfaces' areas, 0 for an empty
            /// list.
            /// </summary>
            internal double Area => SuperficiesAhora.Sum(S => S.Area);
            internal NubeDeEstaciones NubeDeEstaciones
            {
                // Looks up the cloud by the stored handle among the document's clouds and returns
                // null when that handle is not a key there; the setter stores only the handle.
                get => Documento.NubesDeEstaciones.ContainsKey(GALDANEXPropiedades["NubeDeEstaciones"]) ? Documento.NubesDeEstaciones[GALDANEXPropiedades["NubeDeEstaciones"]] : null;
                set => GALDANEXPropiedades["NubeDeEstaciones"] = value.Handle;
            }
            internal NubeDeEstaciones.Estacion Estacion
            {
                // The station is looked up inside the current cloud, so it reads null when either
                // the cloud or the station handle is not found.
                get => NubeDeEstaciones != null ? NubeDeEstaciones.Estaciones.ContainsKey(GALDANEXPropiedades["Estacion"]) ? NubeDeEstaciones.Estaciones[GALDANEXPropiedades["Estacion"]] : null : null;
                set => GALDANEXPropiedades["Estacion"] = value.Handle;
            }
            internal Cuenca Cuenca
            {
                // Same handle lookup against the document's basins; null when the stored handle is
                // not a basin key.
                get => Documento.Cuencas.ContainsKey(GALDANEXPropiedades["Cuenca"]) ? Documento.Cuencas[GALDANEXPropiedades["Cuenca"]] : null;
                set => GALDANEXPropiedades["Cuenca"] = value.Handle;
            }

            #region Gasto ahora

            internal double AreaAhora => SuperficiesAhora.Sum(S => S.Area);
            /// <summary>
            /// Area-weighted average. For example, 2 units of area with curve 80 and 3 with curve
            /// 70 give (160 + 210) / 5 = 74. With no surfaces this is 0/0, which is NaN for double.
            /// </summary>
            internal double CurvaDeEscurrimientoAhora => SuperficiesAhora.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaAhora;
            /// <summary>
            /// Same area weighting applied to the runoff coefficient used by the default (rational)
            /// branch.
            /// </summary>
            internal double CoeficienteDeEscurrimientoAhora => SuperficiesAhora.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / AreaAhora;
            internal double TiempoDeConcentracionAhora
            {
                get
                {
                    // Concurrent surfaces take the longest time, non-concurrent ones add up. Times
                    // of 10 and 15 give 15 when concurrent and 25 otherwise. An empty list gives 0
                    // either way.
                    if (Concurrente)
                        return SuperficiesAhora.Count > 0 ? SuperficiesAhora.Max(S => S.TiempoDeConcentracion) : 0;
                    else
                        return SuperficiesAhora.Sum(S => S.TiempoDeConcentracion);
                }
            }

            /// <summary>
            /// Area-weighted pond adjustment factor, passed only to the TR55 branch.
            /// </summary>
            internal double FactorDeAjusteParaEstanquesAhora => SuperficiesAhora.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / AreaAhora;
            /// <summary>
            /// Lag time is concentration time divided by 60 and scaled by 0.67. For example, 30
            /// gives 0.5 × 0.67 = 0.335. It is used only by the VenTChow branch.
            /// </summary>
            internal double TiempoDeRetardoAhora => TiempoDeConcentracionAhora / 60 * 0.67;
            internal double TiempoPicoAhora
            {
                // Holds the peak time written by the HUT branch; the fallback stores "0.0" rather
                // than the dictionary default "0", and both parse to 0.
                get => double.TryParse(GALDANEXPropiedades["TiempoPicoAhora"], out double Resultado) ? Resultado : Convert.ToDouble(GALDANEXPropiedades["TiempoPicoAhora"] = "0.0");
                set => GALDANEXPropiedades["TiempoPicoAhora"] = Convert.ToString(value);
            }
            internal double PrecipitacionEnExcesoTR55Ahora
            {
                // Holds the excess precipitation last written by the TR55 branch; it is only as
                // current as the last time that branch ran.
                get => double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoTR55Ahora"], out double Resultado) ? Resultado : Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoTR55Ahora"] = "0.0");
                set => GALDANEXPropiedades["PrecipitacionEnExcesoTR55Ahora"] = Convert.ToString(value);
            }
            internal double PrecipitacionEnExcesoVenTChowAhora
            {
                get => double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAhora"], out double Resultado) ? Resultado : Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAhora"] = "0.0");
                set => GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAhora"] = Convert.ToString(value);
            }
            internal double PrecipitacionEnExcesoHUTAhora
            {
                get => double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoHUTAhora"], out double Resultado) ? Resultado : Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoHUTAhora"] = "0.0");
                set => GALDANEXPropiedades["PrecipitacionEnExcesoHUTAhora"] = Convert.ToString(value);
            }
            /// <summary>
            /// Runs all four methods and reports whether their sum is positive. Because each method
            /// writes its side results, reading this refreshes every cached excess-precipitation
            /// and peak-time value.
            /// </summary>
            internal bool TieneGastoAhora
            {
                get
                {
                    double GastoRacional = GastoAhoraPorIndiceDeMetodoDeGastoPico(0);
                    double GastoTR55 = GastoAhoraPorIndiceDeMetodoDeGastoPico(1);
                    double GastoVenTChow = GastoAhoraPorIndiceDeMetodoDeGastoPico(2);
                    double GastoHUT = GastoAhoraPorIndiceDeMetodoDeGastoPico(3);
                    return GastoRacional + GastoTR55 + GastoVenTChow + GastoHUT > 0;
                }
            }
            /// <summary>
            /// Each of these runs a single method and compares its flow with zero, also refreshing
            /// that method's cached side results.
            /// </summary>
            internal bool TieneGastoRacionalAhora => GastoAhoraPorIndiceDeMetodoDeGastoPico(0) > 0;
            internal bool TieneGastoTR55Ahora => GastoAhoraPorIndiceDeMetodoDeGastoPico(1) > 0;
            internal bool TieneGastoVenTChowAhora => GastoAhoraPorIndiceDeMetodoDeGastoPico(2) > 0;
            internal bool TieneGastoHUTAhora => GastoAhoraPorIndiceDeMetodoDeGastoPico(3) > 0;

            /// <summary>
            /// Computes the current peak flow for the given method index. The three named MGP
            /// values pick TR55, VenTChow or HUT, and any other index falls through to the rational
            /// formula. Each named branch stores its out values in the matching property before
            /// returning the flow.
            /// </summary>
            internal double GastoAhoraPorIndiceDeMetodoDeGastoPico(int IndiceDeMetodoDeGastoPico)
            {
                // Returning early for an empty list avoids the NaN averages above and the
                // exception First() would throw in the TR55 branch.
                if (SuperficiesAhora.Count == 0)
                    return 0;
                switch (IndiceDeMetodoDeGastoPico)
                {
                    // TR55 uses the 1440 intensity rather than the one at the concentration time,
                    // plus the pond factor and the storm type of the first surface only.
                    case (int)MotorParaMetodosDeGastoPico.MGP.TR55:
                        double PrecipitacionEnExceso = 0;
                        double GastoTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(
                            AreaAhora,
                            CurvaDeEscurrimientoAhora,
                            TiempoDeConcentracionAhora,
                            IntensidadDeLluvia(1440),
                            FactorDeAjusteParaEstanquesAhora,
                            SuperficiesAhora.First().IndiceDeTipoDeTormenta,
                            ref PrecipitacionEnExceso);
                        // Side result stored so it can be read later without rerunning the method.
                        PrecipitacionEnExcesoTR55Ahora = PrecipitacionEnExceso;
                        return GastoTR55;
                    // VenTChow works from lag time and PrecipitacionDeLluvia instead of an
                    // intensity.
                    case (int)MotorParaMetodosDeGastoPico.MGP.VenTChow:
                        double PrecipitacionEnExcesoVenTChow = 0;
                        double GastoVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(
                            AreaAhora,
                            CurvaDeEscurrimientoAhora,
                            TiempoDeRetardoAhora,
                            PrecipitacionDeLluvia,
                            ref PrecipitacionEnExcesoVenTChow);
                        PrecipitacionEnExcesoVenTChowAhora = PrecipitacionEnExcesoVenTChow;
                        return GastoVenTChow;
                    // HUT returns both a peak time and an excess precipitation by ref, and both
                    // are stored before the flow is returned.
                    case (int)MotorParaMetodosDeGastoPico.MGP.HUT:
                        double TiempoPico = 0;
                        double PrecipitacionEnExcesoHUT = 0;
                        double GastoHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(
                            AreaAhora,
                            CurvaDeEscurrimientoAhora,
                            TiempoDeConcentracionAhora,
                            IntensidadDeLluvia(1440),
                            ref TiempoPico,
                            ref PrecipitacionEnExcesoHUT);
                        TiempoPicoAhora = TiempoPico;
                        PrecipitacionEnExcesoHUTAhora = PrecipitacionEnExcesoHUT;
                        return GastoHUT;
                    // Rational branch: intensity is taken at the current concentration time, with
                    // the area-weighted runoff coefficient.
                    default:
                        return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(
                            AreaAhora,
                            CoeficienteDeEscurrimientoAhora,
                            IntensidadDeLluvia(TiempoDeConcentracionAhora));
                }
            }
            /// <summary>
            /// Flow for the method selected in IndiceDeMetodoDeGastoPico, recomputed on every read.
            /// </summary>
            internal double GastoAhora => GastoAhoraPorIndiceDeMetodoDeGastoPico(IndiceDeMetodoDeGastoPico);

            #endregion

            #region Gasto antes

            /// <summary>
            /// The "Antes" members mirror the "Ahora" ones exactly but read SuperficiesAntes and
            /// write the "Antes" side-result keys.
            /// </summary>
            internal int NumeroDeAreasAntes => SuperficiesAntes.Count;
            internal double AreaAntes => SuperficiesAntes.Sum(S => S.Area);
            /// <summary>
            /// NaN for an empty previous list, as with the current average; the flow method guards
            /// against this by returning 0 first.
            /// </summary>
            internal double CurvaDeEscurrimientoAntes => SuperficiesAntes.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaAntes;
            internal double CoeficienteDeEscurrimientoAntes => SuperficiesAntes.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / AreaAntes;
            /// <summary>
            /// Concurrent surfaces take the longest time, non-concurrent ones add up; an empty list
            /// gives 0 either way.
            /// </summary>
            internal double TiempoDeConcentracionAntes
            {
                get
                {
                    if (Concurrente)
                        return SuperficiesAntes.Count > 0 ? SuperficiesAntes.Max(S => S.TiempoDeConcentracion) : 0;
                    else
                        return SuperficiesAntes.Sum(S => S.TiempoDeConcentracion);
                }
            }
            internal double FactorDeAjusteParaEstanquesAntes => SuperficiesAntes.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / AreaAntes;
            /// <summary>
            /// Same 0.67 factor as the current lag time: 60 gives 1 × 0.67 = 0.67.
            /// </summary>
            internal double TiempoDeRetardoAntes => TiempoDeConcentracionAntes / 60 * 0.67;
            internal double TiempoPicoAntes
            {
                get => double.TryParse(GALDANEXPropiedades["TiempoPicoAntes"], out double Resultado) ? Resultado : Convert.ToDouble(GALDANEXPropiedades["TiempoPicoAntes"] = "0.0");
                set => GALDANEXPropiedades["TiempoPicoAntes"] = Convert.ToString(value);
            }
            internal double PrecipitacionEnExcesoTR55Antes
            {
                get => double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoTR55Antes"], out double Resultado) ? Resultado : Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoTR55Antes"] = "0.0");
                set => GALDANEXPropiedades["PrecipitacionEnExcesoTR55Antes"] = Convert.ToString(value);
            }
            internal double PrecipitacionEnExcesoVenTChowAntes
            {
                get => double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAntes"], out double Resultado) ? Resultado : Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAntes"] = "0.0");
                set => GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAntes"] = Convert.ToString(value);
            }
            internal double PrecipitacionEnExcesoHUTAntes
            {
                get => double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoHUTAntes"], out double Resultado) ? Resultado : Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoHUTAntes"] = "0.0");
                set => GALDANEXPropiedades["PrecipitacionEnExcesoHUTAntes"] = Convert.ToString(value);
            }
            /// <summary>
            /// As with the current case, this reads all four previous-condition flows and refreshes
            /// every cached "Antes" side result.
            /// </summary>
            internal bool TieneGastoAntes
            {
                get
                {
                    double GastoRacional = GastoAntesPorIndiceDeMetodoDeGastoPico(0);
                    double GastoTR55 = GastoAntesPorIndiceDeMetodoDeGastoPico(1);
                    double GastoVenTChow = GastoAntesPorIndiceDeMetodoDeGastoPico(2);
                    double GastoHUT = GastoAntesPorIndiceDeMetodoDeGastoPico(3);
                    return GastoRacional + GastoTR55 + GastoVenTChow + GastoHUT > 0;
                }
            }
            internal bool TieneGastoRacionalAntes => GastoAntesPorIndiceDeMetodoDeGastoPico(0) > 0;
            internal bool TieneGastoTR55Antes => GastoAntesPorIndiceDeMetodoDeGastoPico(1) > 0;
            internal bool TieneGastoVenTChowAntes => GastoAntesPorIndiceDeMetodoDeGastoPico(2) > 0;
            internal bool TieneGastoHUTAntes => GastoAntesPorIndiceDeMetodoDeGastoPico(3) > 0;
            /// <summary>
            /// Same dispatch as the current-condition method: 0 for no surfaces, the three named
            /// methods by MGP value, and any other index falling through to the rational formula.
            /// </summary>
            internal double GastoAntesPorIndiceDeMetodoDeGastoPico(int IndiceDeMetodoDeGastoPico)
            {
                if (SuperficiesAntes.Count == 0)
                    return 0;
                switch (IndiceDeMetodoDeGastoPico)
                {
                    // TR55 takes the first previous surface's storm type only, along with the 1440
                    // intensity and the pond factor.
                    case (int)MotorParaMetodosDeGastoPico.MGP.TR55:
                        double PrecipitacionEnExceso = 0;
                        double GastoTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(
                            AreaAntes,
                            CurvaDeEscurrimientoAntes,
                            TiempoDeConcentracionAntes,
                            IntensidadDeLluvia(1440),
                            FactorDeAjusteParaEstanquesAntes,
                            SuperficiesAntes.First().IndiceDeTipoDeTormenta,
                            ref PrecipitacionEnExceso);
                        // Writes into the "Antes" keys so the previous-condition values never
                        // overwrite the current ones.
                        PrecipitacionEnExcesoTR55Antes = PrecipitacionEnExceso;
                        return GastoTR55;
                    case (int)MotorParaMetodosDeGastoPico.MGP.VenTChow:
                        double PrecipitacionEnExcesoVenTChow = 0;
                        double GastoVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(
                            AreaAntes,
                            CurvaDeEscurrimientoAntes,
                            TiempoDeRetardoAntes,
                            PrecipitacionDeLluvia,
                            ref PrecipitacionEnExcesoVenTChow);
                        PrecipitacionEnExcesoVenTChowAntes = PrecipitacionEnExcesoVenTChow;
                        return GastoVenTChow;
                    case (int)MotorParaMetodosDeGastoPico.MGP.HUT:
                        double TiempoPico = 0;
                        double PrecipitacionEnExcesoHUT = 0;
                        double GastoHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(
                            AreaAntes,
                            CurvaDeEscurrimientoAntes,
                            TiempoDeConcentracionAntes,
                            IntensidadDeLluvia(1440),
                            ref TiempoPico,
                            ref PrecipitacionEnExcesoHUT);
                        // Both HUT outputs are stored before returning, as in the current case.
                        TiempoPicoAntes = TiempoPico;
                        PrecipitacionEnExcesoHUTAntes = PrecipitacionEnExcesoHUT;
                        return GastoHUT;
                    // Rational formula with intensity at the previous condition's concentration
                    // time.
                    default:
                        return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(
                            AreaAntes,
                            CoeficienteDeEscurrimientoAntes,
                            IntensidadDeLluvia(TiempoDeConcentracionAntes));
                }
            }
            /// <summary>
            /// Previous-condition flow for the selected method; comparing it with GastoAhora
            /// requires both reads, each rerunning its method.
            /// </summary>
            internal double GastoAntes => GastoAntesPorIndiceDeMetodoDeGastoPico(IndiceDeMetodoDeGastoPico);

            #endregion

            #region Volumen de regulación

            /// <summary>
            /// Integer accessor with the same parse-or-reset-to-"0" behaviour as the other index
            /// properties.
            /// </summary>
            internal int IndiceDeMetodoDeCalculoDeVolumen
            {
                get => int.TryParse(GALDANEXPropiedades["IndiceDeMetodoDeCalculoDeVolumen"], out int Resultado) ? Resultado : Convert.ToInt32(GALDANEXPropiedades["IndiceDeMetodoDeCalculoDeVolumen"] = Convert.ToString(0));
                set => GALDANEXPropiedades["IndiceDeMetodoDeCalculoDeVolumen"] = Convert.ToString(value);
            }

            #endregion
            #endregion
        }

        #endregion

    }
}
