/*
 * Maintains two helpers of a catchment object inside an AutoCAD drawing: a name label held as an
 * MText entity, and a point stormwater peak-flow calculator whose inputs and results are kept as
 * string properties. The label helper restyles, repositions or erases its MText in one transaction
 * with undo recording switched off, and sends AutoCAD runtime errors to a web service. The
 * calculator combines two surface lists, Ahora and Antes, into area-weighted coefficients and a
 * concentration time. It then dispatches on a stored method index to one of four peak-flow
 * engines. Several reads have side effects: computing a flow writes that method's by-products back
 * into the stored properties, and a getter that finds an unparsable value overwrites it with a
 * default.
 */
using BraroMex;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace ZenviTo
{
    internal partial class Cuenca : GALDANEXObjeto
    {
        internal partial class EtiquetaDeIdentificacionClass : GALDANEXObjeto
        {
            /// <summary>
            /// Refreshes the label MText in one transaction. The layer is always reassigned, but
            /// styling runs only while the catchment's layer is on. With ConservarCambiosDeUsuario
            /// true, each style is reapplied only where it detects no user edit, so manual changes
            /// survive. With false, both styles are forced, the text is reset to Cuenca.Sufijo and
            /// the label is recentred on the outline. Undo recording is paused for the whole call
            /// and restored in finally, even after a reported error.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true)
            {
                // Switched off first so the programmatic edit stays out of the undo history; the
                // finally block turns it back on whether or not the transaction commits.
                Documento.Database.DisableUndoRecording(true);
                try
                {
                    using (var Transaccion = Documento.Database.TransactionManager.StartTransaction())
                    {
                        // The stored MText supplies only its ObjectId here. The field is replaced
                        // by the write-opened instance from this transaction, so every edit below
                        // goes through the transaction, and the field keeps that new reference
                        // afterwards.
                        MText = Transaccion.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                        MText.Layer = Cuenca.Capa.Nombre;
                        // When the layer is off, only the layer assignment above is committed;
                        // styles, contents and position are left as they are.
                        if (Cuenca.Capa.Encendida)
                        {
                            if (ConservarCambiosDeUsuario)
                            {
                                // Each style is checked on its own: a user edit that blocks the
                                // name style does not stop the text style from being reapplied,
                                // and the reverse also holds.
                                if (!Cuenca.EstiloDeNombre.TieneCambiosDeUsuario(MText))
                                    Cuenca.EstiloDeNombre.Aplicar(MText);
                                if (!Cuenca.EstiloDeTextoDeNombre.TieneCambiosDeUsuario(MText))
                                    Cuenca.EstiloDeTextoDeNombre.Aplicar(MText);
                            }
                            else
                            {
                                // Contents, attachment and location are set after both styles, so
                                // any value a style gives those properties is overwritten by the
                                // lines that follow.
                                Cuenca.EstiloDeNombre.Aplicar(MText);
                                Cuenca.EstiloDeTextoDeNombre.Aplicar(MText);
                                MText.Contents = Cuenca.Sufijo;
                                MText.Attachment = AttachmentPoint.MiddleCenter;
                                // The label goes to the centre of the outline's bounding box, not
                                // its area centroid. For a MinPoint of (0, 0) and a MaxPoint of
                                // (100, 40) it lands at (50, 20, 0), with Z forced to zero.
                                var X = (Cuenca.Contorno.MinPoint.X + Cuenca.Contorno.MaxPoint.X) / 2.0;
                                var Y = (Cuenca.Contorno.MinPoint.Y + Cuenca.Contorno.MaxPoint.Y) / 2.0;
                                MText.Location = new Autodesk.AutoCAD.Geometry.Point3d(X, Y, 0.0);
                            }
                        }
                        // Without this commit the using block disposes the transaction and every
                        // change above is rolled back.
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E) { GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this, null); }
                finally { Documento.Database.DisableUndoRecording(false); }
            }

            /// <summary>
            /// Erases the label MText. Undo recording and the document's erase protection are both
            /// switched off before the transaction and restored in finally, so they come back on
            /// even when the erase throws and the AutoCAD error is sent to the web service.
            /// </summary>
            internal void Borrar()
            {
                Cuenca.Documento.Database.DisableUndoRecording(true);
                // Paired with Enable in finally, so the protection is off only for the span of
                // this erase.
                Cuenca.Documento.EraseProtection.Disable();
                try
                {
                    using (var Transaccion = Cuenca.Documento.Database.TransactionManager.StartTransaction())
                    {
                        // As in Actualizar, the field is swapped for the write-opened instance;
                        // Erase needs the entity open for write.
                        MText = Transaccion.GetObject(MText.ObjectId, OpenMode.ForWrite) as MText;
                        // Erase(true) marks the entity as erased instead of removing it from the
                        // database, and the field still refers to it afterwards.
                        MText.Erase(true);
                        Transaccion.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception E) { GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this, null); }
                finally
                {
                    Cuenca.Documento.Database.DisableUndoRecording(false);
                    Cuenca.Documento.EraseProtection.Enable();
                }
            }
        }
        internal partial class GastoPuntualPluvialClass : GALDANEXObjeto
        {
            /// <summary>
            /// Entity handed to the base class through the DBObject override.
            /// </summary>
            DBText DBText;
            /// <summary>
            /// Owning catchment. Its Handle becomes HandlePadre, and its rainfall intensity and
            /// precipitation feed every flow computation below.
            /// </summary>
            internal readonly Cuenca Cuenca;
            internal Documento Documento;
            /// <summary>
            /// Type tag returned by GALDANEXTipo.
            /// </summary>
            internal const string HTPDUTipo = "ZenviToCuencaGastoPuntualPluvial";
            /// <summary>
            /// Surfaces of the Ahora state; their areas and per-surface coefficients drive every
            /// Ahora aggregate. The list starts empty, and while it is empty the Ahora flow members
            /// return 0.
            /// </summary>
            internal List<SuperficieClass> SuperficiesAhora = new List<SuperficieClass>();
            /// <summary>
            /// Same role for the Antes state. It is kept separate so both states can be computed
            /// with the same method index and compared.
            /// </summary>
            internal List<SuperficieClass> SuperficiesAntes = new List<SuperficieClass>();
            internal GALDANEXLista<Tuple<int, double>> Hidrograma;
            internal override string GALDANEXTipo { get { return HTPDUTipo; } }
            /// <summary>
            /// Links this object to its parent catchment through the catchment's handle.
            /// </summary>
            internal override string HandlePadre { get { return Cuenca.Handle; } }
            internal override DBObject DBObject { get { return DBText; } }
            /// <summary>
            /// A new dictionary is built on every read. Its keys are the full set of stored
            /// properties, and the getters below index GALDANEXPropiedades by these exact strings, so
            /// renaming a key here breaks them.
            /// </summary>
            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    var DiccionarioDeGaldanexPropiedades = new ObservableDictionary<string, string>();
                    DiccionarioDeGaldanexPropiedades.Add("Concurrente", "true");
                    DiccionarioDeGaldanexPropiedades.Add("HabilitadoParaGastoPuntualPluvial", "true");
                    DiccionarioDeGaldanexPropiedades.Add("HabilitadoParaVolumenDeRegulacion", "true");
                    // Index 0 falls to the rational branch in the flow switches below, so a new
                    // object starts on that method.
                    DiccionarioDeGaldanexPropiedades.Add("IndiceDeMetodoDeGastoPico", Convert.ToString(0));
                    DiccionarioDeGaldanexPropiedades.Add("IndiceDeMetodoDeCalculoDeVolumen", Convert.ToString(0));
                    DiccionarioDeGaldanexPropiedades.Add("IndiceDeTipoDeHidrograma", Convert.ToString(0));
                    DiccionarioDeGaldanexPropiedades.Add("IndiceDeTipoDeGastoDeSalida", Convert.ToString(0));
                    DiccionarioDeGaldanexPropiedades.Add("GastoDeSalida", "0.001");
                    DiccionarioDeGaldanexPropiedades.Add("TiempoDeRetencion", "0");
                    DiccionarioDeGaldanexPropiedades.Add("Hidrograma", string.Empty);
                    DiccionarioDeGaldanexPropiedades.Add("TiempoPicoAhora", "0");
                    DiccionarioDeGaldanexPropiedades.Add("PrecipitacionEnExcesoTR55Ahora", "0.0");
                    DiccionarioDeGaldanexPropiedades.Add("PrecipitacionEnExcesoVenTChowAhora", "0.0");
                    DiccionarioDeGaldanexPropiedades.Add("PrecipitacionEnExcesoHUTAhora", "0.0");
                    DiccionarioDeGaldanexPropiedades.Add("TiempoPicoAntes", "0");
                    DiccionarioDeGaldanexPropiedades.Add("PrecipitacionEnExcesoTR55Antes", "0.0");
                    DiccionarioDeGaldanexPropiedades.Add("PrecipitacionEnExcesoVenTChowAntes", "0.0");
                    DiccionarioDeGaldanexPropiedades.Add("PrecipitacionEnExcesoHUTAntes", "0.0");
                    DiccionarioDeGaldanexPropiedades.Add("DuracionDeTormentaCurvasIDF", "0");
                    DiccionarioDeGaldanexPropiedades.Add("GastoAntesTR55", "0.0");
                    DiccionarioDeGaldanexPropiedades.Add("DuracionDeTormentaJamesCGUO", "0");
                    DiccionarioDeGaldanexPropiedades.Add("SuperficiesAhora", string.Empty);
                    DiccionarioDeGaldanexPropiedades.Add("SuperficiesAntes", string.Empty);
                    DiccionarioDeGaldanexPropiedades.Add("VolumenDeRegulacion", "0.0");
                    DiccionarioDeGaldanexPropiedades.Add("SistemaDeRegulacion", string.Empty);
                    return DiccionarioDeGaldanexPropiedades;
                }
            }
            internal bool HabilitadoParaGastoPuntualPluvial
            {
                get
                {
                    // bool.TryParse ignores case and surrounding white space, so the "True" or
                    // "False" that Convert.ToString writes back parses again.
                    if (bool.TryParse(GALDANEXPropiedades["HabilitadoParaGastoPuntualPluvial"], out var Tipo)) return Tipo;
                    // Any other text is overwritten with "true". The assignment expression yields
                    // the stored string, which Convert.ToBoolean then parses, so the getter
                    // returns true and repairs the property in the same step.
                    return Convert.ToBoolean(GALDANEXPropiedades["HabilitadoParaGastoPuntualPluvial"] = "true");
                }
                set
                {
                    GALDANEXPropiedades["HabilitadoParaGastoPuntualPluvial"] = Convert.ToString(value);
                }
            }
            internal bool HabilitadoParaVolumenDeRegulacion
            {
                get
                {
                    if (bool.TryParse(GALDANEXPropiedades["HabilitadoParaVolumenDeRegulacion"], out var Tipo)) return Tipo;
                    return Convert.ToBoolean(GALDANEXPropiedades["HabilitadoParaVolumenDeRegulacion"] = "true");
                }
                set
                {
                    GALDANEXPropiedades["HabilitadoParaVolumenDeRegulacion"] = Convert.ToString(value);
                }
            }
            internal int IndiceDeMetodoDeGastoPico
            {
                get
                {
                    // Same parse-or-repair pattern for an integer: a non-numeric value is replaced
                    // by "0", which selects the rational method.
                    if (int.TryParse(GALDANEXPropiedades["IndiceDeMetodoDeGastoPico"], out var Tipo)) return Tipo;
                    return Convert.ToInt32(GALDANEXPropiedades["IndiceDeMetodoDeGastoPico"] = Convert.ToString(0));
                }
                set { GALDANEXPropiedades["IndiceDeMetodoDeGastoPico"] = Convert.ToString(value); }
            }
            /// <summary>
            /// Defaults to true, which makes concentration time the largest surface time instead of
            /// the sum of all of them.
            /// </summary>
            internal bool Concurrente
            {
                get
                {
                    if (Boolean.TryParse(GALDANEXPropiedades["Concurrente"], out var Tipo)) return Tipo;
                    return Convert.ToBoolean(GALDANEXPropiedades["Concurrente"] = "true");
                }
                set { GALDANEXPropiedades["Concurrente"] = Convert.ToString(value); }
            }
            internal int NumeroDeAreasAhora { get { return SuperficiesAhora.Count; } }
            internal double AreaAhora { get { return SuperficiesAhora.Sum(S => S.Area); } } // Ac
            /// <summary>
            /// Area-weighted mean. Surfaces of area 2 with CN 80 and area 3 with CN 90 give (160 +
            /// 270) / 5 = 86. With no surfaces both sums are 0 and the double division yields NaN;
            /// the flow members check the count first, so they never pass that NaN on.
            /// </summary>
            internal double CurvaDeEscurrimientoAhora { get { return SuperficiesAhora.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaAhora; } } // CN
            /// <summary>
            /// Weighted the same way as the curve number, but only the rational branch uses it.
            /// </summary>
            internal double CoeficienteDeEscurrimientoAhora { get { return SuperficiesAhora.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / AreaAhora; } } // C
            internal double TiempoDeConcentracionAhora
            {
                get
                {
                    // With Concurrente true the largest surface time is used; otherwise the times
                    // are summed. For times of 10 and 25 that gives 25 versus 35. The count check
                    // is needed because Max throws on an empty sequence, while Sum of an empty
                    // list is already 0.
                    if (Concurrente) return SuperficiesAhora.Count > 0 ? SuperficiesAhora.Max(S => S.TiempoDeConcentracion) : 0.0;
                    return SuperficiesAhora.Sum(S => S.TiempoDeConcentracion);
                }
            } // Tc
            /// <summary>
            /// Area-weighted like CN; only the TR55 engine receives it.
            /// </summary>
            internal double FactorDeAjusteParaEstanquesAhora { get { return SuperficiesAhora.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / AreaAhora; } } // FA
            /// <summary>
            /// Concentration time divided by 60 and scaled by 0.67: a Tc of 30 gives 0.5 * 0.67 =
            /// 0.335. Only the VenTChow branch uses it.
            /// </summary>
            internal double TiempoDeRetardoAhora { get { return (TiempoDeConcentracionAhora / 60.0) * 0.67; } }
            /// <summary>
            /// Holds a result written by the HUT branch of the flow members, not an input; an
            /// unparsable stored value is replaced by "0.0".
            /// </summary>
            internal double TiempoPicoAhora
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["TiempoPicoAhora"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["TiempoPicoAhora"] = "0.0");
                }
                // Convert.ToString(double) and Double.TryParse both follow the current culture, so
                // text written under one decimal separator can fail to parse under another and is
                // then reset to 0.0.
                set { GALDANEXPropiedades["TiempoPicoAhora"] = Convert.ToString(value); }
            }
            /// <summary>
            /// Rewritten each time the TR55 branch runs for Ahora, whether through GastoAhora, the
            /// per-index method or any of the Tiene checks.
            /// </summary>
            internal double PrecipitacionEnExcesoTR55Ahora
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoTR55Ahora"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoTR55Ahora"] = "0.0");
                }
                set { GALDANEXPropiedades["PrecipitacionEnExcesoTR55Ahora"] = Convert.ToString(value); }
            }
            /// <summary>
            /// Rewritten each time the VenTChow branch runs for Ahora.
            /// </summary>
            internal double PrecipitacionEnExcesoVenTChowAhora
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAhora"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAhora"] = "0.0");
                }
                set { GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAhora"] = Convert.ToString(value); }
            }
            internal double PrecipitacionEnExcesoHUTAhora
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoHUTAhora"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoHUTAhora"] = "0.0");
                }
                set { GALDANEXPropiedades["PrecipitacionEnExcesoHUTAhora"] = Convert.ToString(value); }
            }
            /// <summary>
            /// Peak flow for the Ahora surfaces by the method stored in IndiceDeMetodoDeGastoPico:
            /// 1 is TR55, 2 is VenTChow, 3 is HUT, and any other value, including negatives, uses
            /// the rational method. Reading it has effects: the chosen branch stores its
            /// by-products in the properties above.
            /// </summary>
            internal double GastoAhora
            {
                get
                {
                    // Returning early keeps the weighted averages, which would be NaN with no
                    // area, away from every engine call.
                    if (SuperficiesAhora.Count == 0) return 0.0;
                    switch (IndiceDeMetodoDeGastoPico)
                    {
                        case 1:
                            var PrecipitacionEnExcesoTR55Ahora = 0.0;
                            // TR55 takes rainfall intensity for a fixed duration of 1440.0 instead
                            // of the concentration time. It also takes the storm type of the first
                            // surface only; the storm types of the other surfaces are not read.
                            var GastoAhoraTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeConcentracionAhora, Cuenca.IntensidadDeLluvia(1440.0), FactorDeAjusteParaEstanquesAhora, SuperficiesAhora.First().IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55Ahora);
                            // The local shares the property's name, so this. is what makes the
                            // value reach the stored property instead of being assigned back to
                            // the local.
                            this.PrecipitacionEnExcesoTR55Ahora = PrecipitacionEnExcesoTR55Ahora;
                            return GastoAhoraTR55;
                        case 2:
                            var PrecipitacionEnExcesoVenTChowAhora = 0.0;
                            // VenTChow works from the lag time and the catchment's total
                            // precipitation instead of an intensity.
                            var GastoAhoraVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeRetardoAhora, Cuenca.PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChowAhora);
                            this.PrecipitacionEnExcesoVenTChowAhora = PrecipitacionEnExcesoVenTChowAhora;
                            return GastoAhoraVenTChow;
                        case 3:
                            var TiempoPicoAhora = 0.0;
                            var PrecipitacionEnExcesoHUTAhora = 0.0;
                            // HUT returns both a peak time and an excess precipitation through
                            // ref, and the next two lines store both.
                            var GastoAhoraHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeConcentracionAhora, Cuenca.IntensidadDeLluvia(1440.0), ref TiempoPicoAhora, ref PrecipitacionEnExcesoHUTAhora);
                            this.TiempoPicoAhora = TiempoPicoAhora;
                            this.PrecipitacionEnExcesoHUTAhora = PrecipitacionEnExcesoHUTAhora;
                            return GastoAhoraHUT;
                        default:
                            // Rational method: weighted C with intensity looked up at the
                            // concentration time. This is the only branch that uses
                            // CoeficienteDeEscurrimientoAhora.
                            return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaAhora, CoeficienteDeEscurrimientoAhora, Cuenca.IntensidadDeLluvia(TiempoDeConcentracionAhora));
                    }
                }
            }
            /// <summary>
            /// Runs all four engines, so one read also overwrites every stored Ahora by-product of
            /// TR55, VenTChow and HUT, whichever method is selected. It is true when the sum of the
            /// four flows is positive, for example 0 + 0 + 1.2 + 0 = 1.2.
            /// </summary>
            internal bool TieneGastoAhora { get { double G0 = GastoAhoraPorIndiceDeMetodoDeGastoPico(0), G1 = GastoAhoraPorIndiceDeMetodoDeGastoPico(1), G2 = GastoAhoraPorIndiceDeMetodoDeGastoPico(2), G3 = GastoAhoraPorIndiceDeMetodoDeGastoPico(3); return G0 + G1 + G2 + G3 > 0.0; } }
            /// <summary>
            /// Each of these runs a single engine and, for indices 1 to 3, stores that engine's
            /// by-products as a side effect.
            /// </summary>
            internal bool TieneGastoRacionalAhora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(0) > 0.0; } }
            internal bool TieneGastoTR55Ahora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(1) > 0.0; } }
            internal bool TieneGastoVenTChowAhora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(2) > 0.0; } }
            internal bool TieneGastoHUTAhora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(3) > 0.0; } }
            /// <summary>
            /// Same dispatch as GastoAhora, but on the index passed in. The parameter hides the
            /// property of the same name, so the switch never reads the stored selection, and
            /// callers can compare methods without changing it.
            /// </summary>
            internal double GastoAhoraPorIndiceDeMetodoDeGastoPico(int IndiceDeMetodoDeGastoPico)
            {
                if (SuperficiesAhora.Count == 0) return 0.0;
                switch (IndiceDeMetodoDeGastoPico)
                {
                    case 1:
                        var PrecipitacionEnExcesoTR55Ahora = 0.0;
                        var GastoAhoraTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeConcentracionAhora, Cuenca.IntensidadDeLluvia(1440.0), FactorDeAjusteParaEstanquesAhora, SuperficiesAhora.First().IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55Ahora);
                        this.PrecipitacionEnExcesoTR55Ahora = PrecipitacionEnExcesoTR55Ahora;
                        return GastoAhoraTR55;
                    case 2:
                        var PrecipitacionEnExcesoVenTChowAhora = 0.0;
                        var GastoAhoraVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeRetardoAhora, Cuenca.PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChowAhora);
                        this.PrecipitacionEnExcesoVenTChowAhora = PrecipitacionEnExcesoVenTChowAhora;
                        return GastoAhoraVenTChow;
                    case 3:
                        var TiempoPicoAhora = 0.0;
                        var PrecipitacionEnExcesoHUTAhora = 0.0;
                        var GastoAhoraHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeConcentracionAhora, Cuenca.IntensidadDeLluvia(1440.0), ref TiempoPicoAhora, ref PrecipitacionEnExcesoHUTAhora);
                        this.TiempoPicoAhora = TiempoPicoAhora;
                        this.PrecipitacionEnExcesoHUTAhora = PrecipitacionEnExcesoHUTAhora;
                        return GastoAhoraHUT;
                    default:
                        return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaAhora, CoeficienteDeEscurrimientoAhora, Cuenca.IntensidadDeLluvia(TiempoDeConcentracionAhora));
                }
            }
            internal int NumeroDeAreasAntes { get { return SuperficiesAntes.Count; } }
            internal double AreaAntes { get { return SuperficiesAntes.Sum(S => S.Area); } } // Ac
            /// <summary>
            /// Antes counterpart of the Ahora average, with the same NaN on an empty list.
            /// </summary>
            internal double CurvaDeEscurrimientoAntes { get { return SuperficiesAntes.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaAntes; } } // CN
            internal double CoeficienteDeEscurrimientoAntes { get { return SuperficiesAntes.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / AreaAntes; } } // C
            internal double TiempoDeConcentracionAntes
            {
                get
                {
                    // Same rule as the Ahora time: maximum when Concurrente is true, sum
                    // otherwise, and 0 for an empty list either way.
                    if (Concurrente) return SuperficiesAntes.Count > 0 ? SuperficiesAntes.Max(S => S.TiempoDeConcentracion) : 0.0;
                    return SuperficiesAntes.Sum(S => S.TiempoDeConcentracion);
                }
            } // Tc
            internal double FactorDeAjusteParaEstanquesAntes { get { return SuperficiesAntes.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / AreaAntes; } } // FA
            internal double TiempoDeRetardoAntes { get { return (TiempoDeConcentracionAntes / 60.0) * 0.67; } }
            /// <summary>
            /// Written by the HUT branch for Antes, never by an Ahora computation.
            /// </summary>
            internal double TiempoPicoAntes
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["TiempoPicoAntes"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["TiempoPicoAntes"] = "0.0");
                }
                set { GALDANEXPropiedades["TiempoPicoAntes"] = Convert.ToString(value); }
            }
            internal double PrecipitacionEnExcesoTR55Antes
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoTR55Antes"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoTR55Antes"] = "0.0");
                }
                set { GALDANEXPropiedades["PrecipitacionEnExcesoTR55Antes"] = Convert.ToString(value); }
            }
            internal double PrecipitacionEnExcesoVenTChowAntes
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAntes"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAntes"] = "0.0");
                }
                set { GALDANEXPropiedades["PrecipitacionEnExcesoVenTChowAntes"] = Convert.ToString(value); }
            }
            internal double PrecipitacionEnExcesoHUTAntes
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["PrecipitacionEnExcesoHUTAntes"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["PrecipitacionEnExcesoHUTAntes"] = "0.0");
                }
                set { GALDANEXPropiedades["PrecipitacionEnExcesoHUTAntes"] = Convert.ToString(value); }
            }
            /// <summary>
            /// Antes counterpart of GastoAhora. It reads the same stored method index and the same
            /// catchment rainfall, so both states are computed by the same method.
            /// </summary>
            internal double GastoAntes
            {
                get
                {
                    if (SuperficiesAntes.Count == 0) return 0.0;
                    switch (IndiceDeMetodoDeGastoPico)
                    {
                        case 1:
                            var PrecipitacionEnExcesoTR55Antes = 0.0;
                            var GastoAntesTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeConcentracionAntes, Cuenca.IntensidadDeLluvia(1440.0), FactorDeAjusteParaEstanquesAntes, SuperficiesAntes.First().IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55Antes);
                            // As in the Ahora branch, this. is what reaches the property past the
                            // same-named local.
                            this.PrecipitacionEnExcesoTR55Antes = PrecipitacionEnExcesoTR55Antes;
                            return GastoAntesTR55;
                        case 2:
                            var PrecipitacionEnExcesoVenTChowAntes = 0.0;
                            var GastoAntesVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeRetardoAntes, Cuenca.PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChowAntes);
                            this.PrecipitacionEnExcesoVenTChowAntes = PrecipitacionEnExcesoVenTChowAntes;
                            return GastoAntesVenTChow;
                        case 3:
                            var TiempoPicoAntes = 0.0;
                            var PrecipitacionEnExcesoHUTAntes = 0.0;
                            var GastoAntesHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeConcentracionAntes, Cuenca.IntensidadDeLluvia(1440.0), ref TiempoPicoAntes, ref PrecipitacionEnExcesoHUTAntes);
                            this.TiempoPicoAntes = TiempoPicoAntes;
                            this.PrecipitacionEnExcesoHUTAntes = PrecipitacionEnExcesoHUTAntes;
                            return GastoAntesHUT;
                        default:
                            return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaAntes, CoeficienteDeEscurrimientoAntes, Cuenca.IntensidadDeLluvia(TiempoDeConcentracionAntes));
                    }
                }
            }
            /// <summary>
            /// Like TieneGastoAhora, one read reruns all four engines for Antes and rewrites their
            /// stored by-products.
            /// </summary>
            internal bool TieneGastoAntes { get { double G0 = GastoAntesPorIndiceDeMetodoDeGastoPico(0), G1 = GastoAntesPorIndiceDeMetodoDeGastoPico(1), G2 = GastoAntesPorIndiceDeMetodoDeGastoPico(2), G3 = GastoAntesPorIndiceDeMetodoDeGastoPico(3); return G0 + G1 + G2 + G3 > 0.0; } }
            internal bool TieneGastoRacionalAntes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(0) > 0.0; } }
            internal bool TieneGastoTR55Antes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(1) > 0.0; } }
            internal bool TieneGastoVenTChowAntes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(2) > 0.0; } }
            internal bool TieneGastoHUTAntes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(3) > 0.0; } }
            /// <summary>
            /// Antes version of the per-index dispatch; the parameter again hides the stored index,
            /// and the only state it changes is the TR55, VenTChow and HUT by-products.
            /// </summary>
            internal double GastoAntesPorIndiceDeMetodoDeGastoPico(int IndiceDeMetodoDeGastoPico)
            {
                if (SuperficiesAntes.Count == 0) return 0.0;
                switch (IndiceDeMetodoDeGastoPico)
                {
                    case 1:
                        var PrecipitacionEnExcesoTR55Antes = 0.0;
                        var GastoAntesTR55 = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeConcentracionAntes, Cuenca.IntensidadDeLluvia(1440.0), FactorDeAjusteParaEstanquesAntes, SuperficiesAntes.First().IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55Antes);
                        this.PrecipitacionEnExcesoTR55Antes = PrecipitacionEnExcesoTR55Antes;
                        return GastoAntesTR55;
                    case 2:
                        var PrecipitacionEnExcesoVenTChowAntes = 0.0;
                        var GastoAntesVenTChow = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeRetardoAntes, Cuenca.PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChowAntes);
                        this.PrecipitacionEnExcesoVenTChowAntes = PrecipitacionEnExcesoVenTChowAntes;
                        return GastoAntesVenTChow;
                    case 3:
                        var TiempoPicoAntes = 0.0;
                        var PrecipitacionEnExcesoHUTAntes = 0.0;
                        var GastoAntesHUT = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeConcentracionAntes, Cuenca.IntensidadDeLluvia(1440.0), ref TiempoPicoAntes, ref PrecipitacionEnExcesoHUTAntes);
                        this.TiempoPicoAntes = TiempoPicoAntes;
                        this.PrecipitacionEnExcesoHUTAntes = PrecipitacionEnExcesoHUTAntes;
                        return GastoAntesHUT;
                    default:
                        return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaAntes, CoeficienteDeEscurrimientoAntes, Cuenca.IntensidadDeLluvia(TiempoDeConcentracionAntes));
                }
            }
            /// <summary>
            /// This index and the next two follow the same rule: a non-integer stored value is
            /// replaced by "0" and returned as 0.
            /// </summary>
            internal int IndiceDeMetodoDeCalculoDeVolumen
            {
                get
                {
                    if (Int32.TryParse(GALDANEXPropiedades["IndiceDeMetodoDeCalculoDeVolumen"], out var Tipo)) return Tipo;
                    return Convert.ToInt32(GALDANEXPropiedades["IndiceDeMetodoDeCalculoDeVolumen"] = Convert.ToString(0));
                }
                set { GALDANEXPropiedades["IndiceDeMetodoDeCalculoDeVolumen"] = Convert.ToString(value); }
            }
            internal int IndiceDeTipoDeHidrograma
            {
                get
                {
                    if (Int32.TryParse(GALDANEXPropiedades["IndiceDeTipoDeHidrograma"], out var Tipo)) return Tipo;
                    return Convert.ToInt32(GALDANEXPropiedades["IndiceDeTipoDeHidrograma"] = Convert.ToString(0));
                }
                set { GALDANEXPropiedades["IndiceDeTipoDeHidrograma"] = Convert.ToString(value); }
            }
            internal int IndiceDeTipoDeGastoDeSalida
            {
                get
                {
                    if (Int32.TryParse(GALDANEXPropiedades["IndiceDeTipoDeGastoDeSalida"], out var Tipo)) return Tipo;
                    return Convert.ToInt32(GALDANEXPropiedades["IndiceDeTipoDeGastoDeSalida"] = Convert.ToString(0));
                }
                set { GALDANEXPropiedades["IndiceDeTipoDeGastoDeSalida"] = Convert.ToString(value); }
            }
            internal double GastoDeSalida
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["GastoDeSalida"], out var Tipo)) return Tipo;
                    // A fresh object reads the "0.001" seeded in the dictionary; only an
                    // unparsable stored value is replaced by this fallback, which reads as 0.
                    return Convert.ToDouble(GALDANEXPropiedades["GastoDeSalida"] = "0.00");
                }
                set { GALDANEXPropiedades["GastoDeSalida"] = Convert.ToString(value); }
            }
            /// <summary>
            /// Stored as an integer, so text such as "1.5" fails Int32.TryParse and is reset to 0.
            /// </summary>
            internal int TiempoDeRetencion
            {
                get
                {
                    if (Int32.TryParse(GALDANEXPropiedades["TiempoDeRetencion"], out var Tipo)) return Tipo;
                    return Convert.ToInt32(GALDANEXPropiedades["TiempoDeRetencion"] = "0");
                }
                set { GALDANEXPropiedades["TiempoDeRetencion"] = Convert.ToString(value); }
            }
            /// <summary>
            /// Same integer parse-or-repair rule as TiempoDeRetencion.
            /// </summary>
            internal int DuracionDeTormentaCurvasIDF
            {
                get
                {
                    if (Int32.TryParse(GALDANEXPropiedades["DuracionDeTormentaCurvasIDF"], out var Tipo)) return Tipo;
                    return Convert.ToInt32(GALDANEXPropiedades["DuracionDeTormentaCurvasIDF"] = "0");
                }
                set
                {
                    GALDANEXPropiedades["DuracionDeTormentaCurvasIDF"] = Convert.ToString(value);
                }
            }
            /// <summary>
            /// Kept apart from the computed GastoAntes: setting it runs no engine, and reading
            /// GastoAntes in TR55 mode does not update it.
            /// </summary>
            internal double GastoAntesTR55
            {
                get
                {
                    if (Double.TryParse(GALDANEXPropiedades["GastoAntesTR55"], out var Tipo)) return Tipo;
                    return Convert.ToDouble(GALDANEXPropiedades["GastoAntesTR55"] = "0.00");
                }
                set { GALDANEXPropiedades["GastoAntesTR55"] = Convert.ToString(value); }
            }
        }
    }
}
