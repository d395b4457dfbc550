/*
 * Exposes a row's stored settings and derived geometry as properties of the nested Hilera class.
 * Persistent values are kept as strings in the GALDANEXPropiedades dictionary. Booleans and enum
 * names are parsed on read, and wells are stored by their Handle and resolved through the parent
 * system's Pozos map. Derived values combine these stored values with the parent system's shared
 * dimensions, its entry and exit wells, and the order of its Hileras collection. Geometric queries
 * read the row's outline polyline and its two cap entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion : BraroMex.GALDANEXObjeto
    {
        internal partial class Hilera : BraroMex.GALDANEXObjeto
        {
            /// <summary>
            /// The well is stored as its Handle string. A handle that is not a key in
            /// SistemaDeRegulacion.Pozos reads back as null, and assigning null stores an empty
            /// string.
            /// </summary>
            internal Pozo PozoSuperior
            {
                get => SistemaDeRegulacion.Pozos.ContainsKey(GALDANEXPropiedades["PozoSuperior"]) ? SistemaDeRegulacion.Pozos[GALDANEXPropiedades["PozoSuperior"]] : null;
                set => GALDANEXPropiedades["PozoSuperior"] = value != null ? value.Handle : string.Empty;
            }
            /// <summary>
            /// The row has a lower well only when the stored handle resolves to an entry in Pozos.
            /// </summary>
            internal bool TienePozoInferior => (PozoInferior != null);
            internal Pozo PozoInferior
            {
                get => SistemaDeRegulacion.Pozos.ContainsKey(GALDANEXPropiedades["PozoInferior"]) ? SistemaDeRegulacion.Pozos[GALDANEXPropiedades["PozoInferior"]] : null;
                set => GALDANEXPropiedades["PozoInferior"] = value != null ? value.Handle : string.Empty;
            }

            /// <summary>
            /// A row with an upper well always reports a branch, whatever flag is stored. Otherwise
            /// the stored text is parsed, and text that cannot be parsed is overwritten with
            /// "false" on read, so the getter can change the dictionary.
            /// </summary>
            internal bool DerivacionSuperior
            {
                get
                {
                    if (TienePozoSuperior) return true; //Si tiene, la derivación es obligatoria
                    else if (bool.TryParse(GALDANEXPropiedades["DerivacionSuperior"], out bool Resultado)) return Resultado;
                    else return Convert.ToBoolean(GALDANEXPropiedades["DerivacionSuperior"] = "false");
                }
                set => GALDANEXPropiedades["DerivacionSuperior"] = Convert.ToString(value);
            }
            /// <summary>
            /// Text that does not parse as a TipoDeTroncal name reads as Ninguna. Unlike the
            /// boolean getters, this default is not written back.
            /// </summary>
            internal TipoDeTroncal TipoDeDerivacionSuperior
            {
                get => Enum.TryParse(GALDANEXPropiedades["TipoDeDerivacionSuperior"], out TipoDeTroncal Resultado) ? Resultado : TipoDeTroncal.Ninguna;
                set => GALDANEXPropiedades["TipoDeDerivacionSuperior"] = Convert.ToString(value);
            }

            /// <summary>
            /// Mirrors DerivacionSuperior: an existing lower well forces true, and unparseable text
            /// is reset to "false" on read.
            /// </summary>
            internal bool DerivacionInferior
            {
                get
                {
                    if (TienePozoInferior) return true; //Si tiene, la derivación es obligatoria
                    else if (bool.TryParse(GALDANEXPropiedades["DerivacionInferior"], out bool Resultado)) return Resultado;
                    else return Convert.ToBoolean(GALDANEXPropiedades["DerivacionInferior"] = "false");
                }
                set => GALDANEXPropiedades["DerivacionInferior"] = Convert.ToString(value);
            }
            internal TipoDeTroncal TipoDeDerivacionInferior
            {
                get => Enum.TryParse(GALDANEXPropiedades["TipoDeDerivacionInferior"], out TipoDeTroncal Resultado) ? Resultado : TipoDeTroncal.Ninguna;
                set => GALDANEXPropiedades["TipoDeDerivacionInferior"] = Convert.ToString(value);
            }

            /// <summary>
            /// True when either side has a branch enabled and that side's trunk well is the
            /// system's entry well. A side with no trunk well never matches.
            /// </summary>
            internal bool DerivacionDeEntrada
            {
                get => (DerivacionSuperior && TienePozoTroncalSuperior && PozoTroncalSuperior == SistemaDeRegulacion.PozoDeEntrada)
                    || (DerivacionInferior && TienePozoTroncalInferior && PozoTroncalInferior == SistemaDeRegulacion.PozoDeEntrada);
            }
            /// <summary>
            /// When both sides lead to the entry well, the upper side's branch type wins, because
            /// the upper test is checked first.
            /// </summary>
            internal TipoDeTroncal TipoDeDerivacionDeEntrada
            {
                get => DerivacionDeEntrada
                    ? DerivacionSuperior && TienePozoTroncalSuperior && PozoTroncalSuperior == SistemaDeRegulacion.PozoDeEntrada
                        ? TipoDeDerivacionSuperior
                        : TipoDeDerivacionInferior
                    : TipoDeTroncal.Ninguna;
            }
            /// <summary>
            /// Both points share X and differ only in Y, so the distance is the absolute value of
            /// RADIO_DE_POZO_DE_ENTRADA_EXTERIOR minus the entry trunk radius. For example, a
            /// radius of 1.0 and a trunk diameter of 0.6 give 1.0 - 0.3 = 0.7. The cap position
            /// does not change the result.
            /// </summary>
            internal double LongitudDeDerivacionDeEntrada => !DerivacionDeEntrada
                ? 0
                : new Autodesk.AutoCAD.Geometry.Point2d(TapaSuperior.Position.X, TapaSuperior.Position.Y + LongitudDeTapa)
                    .GetDistanceTo(new Autodesk.AutoCAD.Geometry.Point2d(TapaSuperior.Position.X, TapaSuperior.Position.Y + LongitudDeTapa + SistemaDeRegulacion.RADIO_DE_POZO_DE_ENTRADA_EXTERIOR - RadioDeTroncalDeEntrada));

            /// <summary>
            /// Same test as DerivacionDeEntrada, compared against the system's exit well.
            /// </summary>
            internal bool DerivacionDeSalida
            {
                get => (DerivacionSuperior && TienePozoTroncalSuperior && PozoTroncalSuperior == SistemaDeRegulacion.PozoDeSalida)
                    || (DerivacionInferior && TienePozoTroncalInferior && PozoTroncalInferior == SistemaDeRegulacion.PozoDeSalida);
            }
            /// <summary>
            /// When both sides lead to the exit well, the upper side's type is returned.
            /// </summary>
            internal TipoDeTroncal TipoDeDerivacionDeSalida
            {
                get => DerivacionDeSalida
                    ? DerivacionSuperior && TienePozoTroncalSuperior && PozoTroncalSuperior == SistemaDeRegulacion.PozoDeSalida
                        ? TipoDeDerivacionSuperior
                        : TipoDeDerivacionInferior
                    : TipoDeTroncal.Ninguna;
            }
            /// <summary>
            /// Measured downward from the lower cap. The result is the absolute difference between
            /// the exit well's outer radius and the exit trunk radius, so it is 0 when no exit
            /// branch exists.
            /// </summary>
            internal double LongitudDeDerivacionDeSalida => !DerivacionDeSalida
                    ? 0
                    : new Autodesk.AutoCAD.Geometry.Point2d(TapaInferior.Position.X, TapaInferior.Position.Y - LongitudDeTapa)
                        .GetDistanceTo(new Autodesk.AutoCAD.Geometry.Point2d(TapaInferior.Position.X, TapaInferior.Position.Y - LongitudDeTapa - SistemaDeRegulacion.RADIO_DE_POZO_DE_SALIDA_EXTERIOR + RadioDeTroncalDeSalida));

            /// <summary>
            /// Like the other well links, this is null when the stored handle is absent from Pozos.
            /// </summary>
            internal bool TienePozoTroncalSuperior => (PozoTroncalSuperior != null);
            internal Pozo PozoTroncalSuperior
            {
                get => SistemaDeRegulacion.Pozos.ContainsKey(GALDANEXPropiedades["PozoTroncalSuperior"]) ? SistemaDeRegulacion.Pozos[GALDANEXPropiedades["PozoTroncalSuperior"]] : null;
                set => GALDANEXPropiedades["PozoTroncalSuperior"] = value != null ? value.Handle : string.Empty;
            }

            internal bool TienePozoTroncalInferior => (PozoTroncalInferior != null);
            internal Pozo PozoTroncalInferior
            {
                get => SistemaDeRegulacion.Pozos.ContainsKey(GALDANEXPropiedades["PozoTroncalInferior"]) ? SistemaDeRegulacion.Pozos[GALDANEXPropiedades["PozoTroncalInferior"]] : null;
                set => GALDANEXPropiedades["PozoTroncalInferior"] = value != null ? value.Handle : string.Empty;
            }

            /// <summary>
            /// Missing or unparseable text defaults to false and is written back on first read. The
            /// other three connection flags behave the same way.
            /// </summary>
            internal bool TieneConexionAlTroncalSuperiorAnterior
            {
                get => bool.TryParse(GALDANEXPropiedades["TieneConexionAlTroncalSuperiorAnterior"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["TieneConexionAlTroncalSuperiorAnterior"] = "false");
                set => GALDANEXPropiedades["TieneConexionAlTroncalSuperiorAnterior"] = Convert.ToString(value);
            }
            internal bool TieneConexionAlTroncalSuperiorSiguiente
            {
                get => bool.TryParse(GALDANEXPropiedades["TieneConexionAlTroncalSuperiorSiguiente"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["TieneConexionAlTroncalSuperiorSiguiente"] = "false");
                set => GALDANEXPropiedades["TieneConexionAlTroncalSuperiorSiguiente"] = Convert.ToString(value);
            }

            internal bool TieneConexionAlTroncalInferiorAnterior
            {
                get => bool.TryParse(GALDANEXPropiedades["TieneConexionAlTroncalInferiorAnterior"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["TieneConexionAlTroncalInferiorAnterior"] = "false");
                set => GALDANEXPropiedades["TieneConexionAlTroncalInferiorAnterior"] = Convert.ToString(value);
            }
            internal bool TieneConexionAlTroncalInferiorSiguiente
            {
                get => bool.TryParse(GALDANEXPropiedades["TieneConexionAlTroncalInferiorSiguiente"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["TieneConexionAlTroncalInferiorSiguiente"] = "false");
                set => GALDANEXPropiedades["TieneConexionAlTroncalInferiorSiguiente"] = Convert.ToString(value);
            }

            /// <summary>
            /// Unlike the connection flags, this defaults to true and stores "true" when the text
            /// cannot be parsed. Activa uses the same default.
            /// </summary>
            internal bool Habilitada
            {
                get => bool.TryParse(GALDANEXPropiedades["Habilitada"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["Habilitada"] = "true");
                set => GALDANEXPropiedades["Habilitada"] = Convert.ToString(value);
            }
            internal bool Activa
            {
                get => bool.TryParse(GALDANEXPropiedades["Activa"], out bool Resultado) ? Resultado : Convert.ToBoolean(GALDANEXPropiedades["Activa"] = "true");
                set => GALDANEXPropiedades["Activa"] = Convert.ToString(value);
            }

            private double PerimetroDeGrava => SistemaDeRegulacion.PerimetroDeGrava;
            private double LongitudDeCamara => SistemaDeRegulacion.LongitudDeCamara;
            private double AnchoDeCamara => SistemaDeRegulacion.AnchoDeCamara;
            private double Separacion => SistemaDeRegulacion.Separacion;
            private double LongitudDeTapa => SistemaDeRegulacion.LongitudDeTapa;

            private double DiametroDeTroncalDeEntrada => SistemaDeRegulacion.DiametroDeTroncalDeEntrada;
            /// <summary>
            /// Radii are half the system-wide diameters. Entry and exit use separate trunk and
            /// branch diameters.
            /// </summary>
            private double RadioDeTroncalDeEntrada => SistemaDeRegulacion.DiametroDeTroncalDeEntrada / 2.0;
            private double DiametroDeDerivacionDeEntrada => SistemaDeRegulacion.DiametroDeDerivacionesDeEntrada;
            private double RadioDeDerivacionDeEntrada => SistemaDeRegulacion.DiametroDeDerivacionesDeEntrada / 2.0;

            private double DiametroDeTroncalDeSalida => SistemaDeRegulacion.DiametroDeTroncalDeSalida;
            private double RadioDeTroncalDeSalida => SistemaDeRegulacion.DiametroDeTroncalDeSalida / 2.0;
            private double DiametroDeDerivacionDeSalida => SistemaDeRegulacion.DiametroDeDerivacionesDeSalida;
            private double RadioDeDerivacionDeSalida => SistemaDeRegulacion.DiametroDeDerivacionesDeSalida / 2.0;

            /// <summary>
            /// Adds both caps to the distance between the cap positions. For example, a cap length
            /// of 0.5 and cap positions 10 apart give 2 × 0.5 + 10 = 11.
            /// </summary>
            internal double Longitud => (NoDeTapas * LongitudDeTapa) + TapaSuperior.Position.DistanceTo(TapaInferior.Position);
            /// <summary>
            /// Fixed at two, one upper cap and one lower cap, which Longitud multiplies by the cap
            /// length.
            /// </summary>
            internal int NoDeTapas => 2;
            /// <summary>
            /// Only chambers whose Visible flag is set are counted.
            /// </summary>
            internal int NoDeCamaras => Camaras.Count(C => C.Visible);
            /// <summary>
            /// Zero-based position in the enumeration order of Hileras.Values. The value is -1 when
            /// this row is not in the collection, and the list is rebuilt on each call.
            /// </summary>
            internal int NoDeHilera => SistemaDeRegulacion.Hileras.Values.ToList().IndexOf(this);

            /// <summary>
            /// Returns null for the first row. Hileras must not be empty, since First and Last
            /// throw InvalidOperationException on an empty sequence. Siguiente likewise returns
            /// null for the last row.
            /// </summary>
            internal Hilera Anterior => SistemaDeRegulacion.Hileras.Values.First() != this ? SistemaDeRegulacion.Hileras.Values.ToList()[SistemaDeRegulacion.Hileras.Values.ToList().IndexOf(this) - 1] : null;
            internal Hilera Siguiente => SistemaDeRegulacion.Hileras.Values.Last() != this ? SistemaDeRegulacion.Hileras.Values.ToList()[SistemaDeRegulacion.Hileras.Values.ToList().IndexOf(this) + 1] : null;

            /// <summary>
            /// Reads outline vertex 0. PuntoInferiorDerecha reads vertex 2, the opposite corner
            /// when the outline is a four-vertex rectangle traced in order.
            /// </summary>
            internal Autodesk.AutoCAD.Geometry.Point2d PuntoSuperiorIzquierda => Polyline.GetPoint2dAt(0);
            internal Autodesk.AutoCAD.Geometry.Point2d PuntoInferiorDerecha => Polyline.GetPoint2dAt(2);

            /// <summary>
            /// Both values come straight from the outline polyline, so they follow any edit to its
            /// vertices.
            /// </summary>
            internal double Area => Polyline.Area;
            internal double Perimetro => Polyline.Length;

            /// <summary>
            /// Compared by reference against the system's designated first and last rows.
            /// </summary>
            internal bool EsInicial => SistemaDeRegulacion.HileraInicial == this;
            internal bool EsFinal => SistemaDeRegulacion.HileraFinal == this;

            /// <summary>
            /// Builds a new list on each call, in this order: outline, upper cap, lower cap, upper
            /// trunk entities, all chambers (including hidden ones), then lower trunk entities.
            /// </summary>
            internal System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.Entity> Todo => new List<Autodesk.AutoCAD.DatabaseServices.Entity>() { Polyline, TapaSuperior, TapaInferior }
                .Concat(TroncalSuperior)
                .Concat(Camaras)
                .Concat(TroncalInferior)
                .ToList();
        }
    }
}
