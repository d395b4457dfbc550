/*
 * Holds a regulation-system shaft whose state lives as strings in GALDANEXPropiedades, seeded from
 * a default dictionary. Typed properties parse those strings on each read. An unparsable value is
 * written back as its default before being returned. The row (Hilera) and the manhole
 * (PozoDeVisita) are stored as handles and resolved through the system's Hileras and the
 * document's Pozos dictionaries, and an empty or unknown handle resolves to null. The numeric
 * setters also push the value into EtiquetaDePropiedades before storing it. The diameters and
 * radii come from entrada or salida constants depending on EsEntrada.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion
    {
        internal partial class Pozo : BraroMex.GALDANEXObjeto
        {
            /// <summary>
            /// The drawn block. Centro reads its Position and DBObject exposes it, so both depend
            /// on it being set.
            /// </summary>
            BlockReference BlockReference = null;
            internal readonly Documento Documento;
            internal readonly SistemaDeRegulacion SistemaDeRegulacion;
            internal EtiquetaDeIdentificacionClass EtiquetaDeIdentificacion;
            internal EtiquetaDePropiedadesClass EtiquetaDePropiedades;
            internal SeleccionClass Seleccion;
            internal override string GALDANEXTipo => HTPDUTipo;
            internal override string HandlePadre => SistemaDeRegulacion.Handle;
            internal override DBObject DBObject => BlockReference;
            /// <summary>
            /// Builds a new dictionary with every key and its default each time it is read. Numbers
            /// default to "0.00", Entrada to "false", and handles to empty.
            /// </summary>
            protected override BraroMex.ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            {
                get
                {
                    var Auxiliar = new BraroMex.ObservableDictionary<string, string>();
                    Auxiliar.Add("Arrastre", "0.00");
                    Auxiliar.Add("Entrada", "false");
                    Auxiliar.Add("Elevacion", "0.00");
                    Auxiliar.Add("EtiquetaDePropiedades", string.Empty);
                    Auxiliar.Add("EtiquetaDeIdentificacion", string.Empty);
                    Auxiliar.Add("Profundidad", "0.00");
                    Auxiliar.Add("SeleccionDerecha", string.Empty);
                    Auxiliar.Add("SeleccionIzquierda", string.Empty);
                    Auxiliar.Add("Hilera", string.Empty);
                    Auxiliar.Add("PozoExterior", string.Empty);
                    Auxiliar.Add("PozoDeVisita", string.Empty);
                    return Auxiliar;
                }
            }
            /// <summary>
            /// Setting null stores an empty string, which is never found in Pozos, so reading it
            /// back gives null.
            /// </summary>
            internal ZenviTo.Pozo PozoDeVisita { get => Documento.Pozos.ContainsKey(GALDANEXPropiedades["PozoDeVisita"]) ? Documento.Pozos[GALDANEXPropiedades["PozoDeVisita"]] : null; set => GALDANEXPropiedades["PozoDeVisita"] = value == null ? string.Empty : value.Handle; }
            internal bool TienePozoDeVisita => PozoDeVisita == null ? false : true;
            internal SistemaDeRegulacion.Hilera Hilera { get => SistemaDeRegulacion.Hileras.ContainsKey(GALDANEXPropiedades["Hilera"]) ? SistemaDeRegulacion.Hileras[GALDANEXPropiedades["Hilera"]] : null; set => GALDANEXPropiedades["Hilera"] = value == null ? string.Empty : value.Handle; }
            internal string Id => TienePozoDeVisita ? PozoDeVisita.Id : string.Empty;
            /// <summary>
            /// A value such as "abc" makes the getter store "0.00" and return 0. The setter assigns
            /// the label first and then stores the result of that assignment, so the label and the
            /// property get the same number.
            /// </summary>
            internal double Arrastre { get => double.TryParse(GALDANEXPropiedades["Arrastre"], out double Auxiliar) ? Auxiliar : Convert.ToDouble(GALDANEXPropiedades["Arrastre"] = "0.00"); set => GALDANEXPropiedades["Arrastre"] = Convert.ToString(EtiquetaDePropiedades.Arrastre = value); }
            internal Point3d Centro => BlockReference.Position;
            internal double Elevacion { get => double.TryParse(GALDANEXPropiedades["Elevacion"], out double Auxiliar) ? Auxiliar : Convert.ToDouble(GALDANEXPropiedades["Elevacion"] = "0.00"); set => GALDANEXPropiedades["Elevacion"] = Convert.ToString(EtiquetaDePropiedades.Elevacion = value); }
            internal double Profundidad { get => double.TryParse(GALDANEXPropiedades["Profundidad"], out double Auxiliar) ? Auxiliar : Convert.ToDouble(GALDANEXPropiedades["Profundidad"] = "0.00"); set => GALDANEXPropiedades["Profundidad"] = Convert.ToString(EtiquetaDePropiedades.Profundidad = value); }
            /// <summary>
            /// An unparsable Entrada value is reset to "false", so that shaft reads as salida from
            /// then on.
            /// </summary>
            internal bool EsEntrada { get => bool.TryParse(GALDANEXPropiedades["Entrada"], out bool Auxiliar) ? Auxiliar : Convert.ToBoolean(GALDANEXPropiedades["Entrada"] = "false"); set => GALDANEXPropiedades["Entrada"] = Convert.ToString(value); }
            /// <summary>
            /// Any shaft not marked entrada counts as salida; no third state exists.
            /// </summary>
            internal bool EsSalida => !EsEntrada;
            internal bool EsSuperior => Hilera.TienePozoSuperior && Hilera.PozoSuperior == this;
            internal bool EsInferior => Hilera.TienePozoInferior && Hilera.PozoInferior == this;
            /// <summary>
            /// Entrada shafts take the interior entrada radius constant, and all others take the
            /// exterior salida radius constant.
            /// </summary>
            internal double Radio => EsEntrada ? SistemaDeRegulacion.RADIO_DE_POZO_DE_ENTRADA_INTERIOR : SistemaDeRegulacion.RADIO_DE_POZO_DE_SALIDA_EXTERIOR;
            internal double DIAMETRO_INTERIOR => EsEntrada ? SistemaDeRegulacion.DIAMETRO_DE_POZO_DE_ENTRADA_INTERIOR : SistemaDeRegulacion.DIAMETRO_DE_POZO_DE_SALIDA_INTERIOR;
            /// <summary>
            /// Half of the diameter chosen by EsEntrada. For example, a diameter of 1.20 gives
            /// 0.60; RADIO_EXTERIOR follows the same rule.
            /// </summary>
            internal double RADIO_INTERIOR => DIAMETRO_INTERIOR / 2d;
            internal double DIAMETRO_EXTERIOR => EsEntrada ? SistemaDeRegulacion.DIAMETRO_DE_POZO_DE_ENTRADA_EXTERIOR : SistemaDeRegulacion.DIAMETRO_DE_POZO_DE_SALIDA_EXTERIOR;
            internal double RADIO_EXTERIOR => DIAMETRO_EXTERIOR / 2d;
        }
    }

}
