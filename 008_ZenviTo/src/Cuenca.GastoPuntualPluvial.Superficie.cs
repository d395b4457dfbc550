/*
 * Wraps one surface belonging to a GastoPuntualPluvialClass around an AutoCAD polyline. Every
 * input for the surface is kept as a string in the inherited GALDANEXPropiedades dictionary, which
 * is seeded from the defaults in DiccionarioDeGALDANEXPropiedades. Each typed property parses its
 * string on read. When parsing fails, the property writes its fallback string back before
 * returning it, so a bad value is replaced on first access. Weighted coefficients, travel times
 * and the times derived from them are recomputed from child collections on every read and are
 * never cached. The stored Ahora flag picks whether drawing styles come from the parent Cuenca's
 * Ahora set or its Antes set.
 */
using System;
using System.Globalization;
using System.Linq;

using AutoCAD = Autodesk.AutoCAD.DatabaseServices;

using BraroMex;

namespace ZenviTo
{
    internal partial class Cuenca
    {
        internal partial class GastoPuntualPluvialClass
        {
            internal partial class SuperficieClass : GALDANEXObjeto
            {
                /// <summary>
                /// Drawing entity that backs the surface. Its visibility is the assigned flag, and
                /// while it is visible its live area replaces the stored one.
                /// </summary>
                internal AutoCAD.Polyline Polyline;

                /// <summary>
                /// Owning calculation, fixed at construction. It supplies the parent handle and,
                /// through its Cuenca, the four style sets.
                /// </summary>
                internal readonly GastoPuntualPluvialClass GastoPuntualPluvial;

                /// <summary>
                /// Type tag returned by GALDANEXTipo for every instance of this class.
                /// </summary>
                internal const string HTPDUTipo = "ZenviToSuperficie";

                internal EtiquetaDeIdentificacionClass EtiquetaDeIdentificacion;

                /// <summary>
                /// These overrides tie the surface into the GALDANEXObjeto framework. They give the
                /// type tag, the owner's handle as parent handle, and the polyline as the database
                /// object.
                /// </summary>
                internal override string GALDANEXTipo => HTPDUTipo;
                internal override string HandlePadre => this.GastoPuntualPluvial.Handle;
                internal override AutoCAD.DBObject DBObject => Polyline;

                /// <summary>
                /// Default string for each stored property. A new dictionary is built on every
                /// access, so edits to a returned instance are not kept. Flags default to "false"
                /// except Ahora, UsarAlgoritmoKerbyHathaWay and UsarAlgoritmoKirpich, which default
                /// to "true". Numbers default to "0.0" except FactorDeAjusteParaEstanques at "1.0"
                /// and the storm index at "0".
                /// </summary>
                protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades =>
                    new ObservableDictionary<string, string>()
                    {
                        { "Ahora", "true" },
                        { "Area", "0.0" },
                        { "UsarCoeficienteDeEscurrimientoPonderado",    "false" },
                        { "CoeficienteDeEscurrimiento",                 "0.0" },
                        { "CoeficientesDeEscurrimiento",                string.Empty },
                        { "UsarCurvaDeEscurrimientoPonderado",          "false" },
                        { "CurvaDeEscurrimiento",                       "0.0" },
                        { "CurvasDeEscurrimiento",                      string.Empty },
                        { "EtiquetaDeIdentificacion",                   string.Empty },
                        { "Id",                                         string.Empty },
                        { "CaucesEnTerreno",                            string.Empty },
                        { "UsarTiempoDeViajeUno",                       "false" },
                        { "UsarAlgoritmoKerbyHathaWay",                 "true" },
                        { "UsarAlgoritmoFederalAviationAgency",         "false" },
                        { "CaucesNaturales",                            string.Empty },
                        { "UsarTiempoDeViajeDos",                       "false" },
                        { "UsarAlgoritmoBransBay",                      "false" },
                        { "UsarAlgoritmoClark",                         "false" },
                        { "UsarAlgoritmoUSCorpsOfEngineers",            "false" },
                        { "UsarAlgoritmoGiandotti",                     "false" },
                        { "UsarAlgoritmoKirpich",                       "true" },
                        { "UsarAlgoritmoPassini",                       "false" },
                        { "UsarAlgoritmoRowe",                          "false" },
                        { "UsarAlgoritmoTemez",                         "false" },
                        { "UsarAlgoritmoValencia",                      "false" },
                        { "UsarAlgoritmoVenTChow",                      "false" },
                        { "CaucesEnCanal",                              string.Empty },
                        { "UsarTiempoDeViajeTres",                      "false" },
                        { "NumeroDeLaCurva",                              "0.0" },
                        { "IndiceDeTipoDeTormenta",                     System.Convert.ToString((int)0) },
                        { "FactorDeAjusteParaEstanques",                "1.0" }
                    };

                /// <summary>
                /// Each style getter reads Ahora on every call. Changing the stored Ahora string
                /// therefore switches all four between the parent Cuenca's Ahora and Antes sets
                /// with no other update.
                /// </summary>
                internal Estilo EstiloDeSuperficiesEtiquetas => Ahora ? GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesEtiquetasAhora : GastoPuntualPluvial.Cuenca.EstiloDeSuperficiesEtiquetasAntes;
                internal Estilo EstiloDeCaucesEnTerreno => Ahora ? GastoPuntualPluvial.Cuenca.EstiloDeCaucesEnTerrenoAhora : GastoPuntualPluvial.Cuenca.EstiloDeCaucesEnTerrenoAntes;
                internal Estilo EstiloDeCaucesNaturales => Ahora ? GastoPuntualPluvial.Cuenca.EstiloDeCaucesNaturalesAhora : GastoPuntualPluvial.Cuenca.EstiloDeCaucesNaturalesAntes;
                internal EstiloDeTexto EstiloDeTextoDeLasSuperficies => Ahora ? GastoPuntualPluvial.Cuenca.EstiloDeTextoDeSuperficiesAhora : GastoPuntualPluvial.Cuenca.EstiloDeTextoDeSuperficiesAntes;

                /// <summary>
                /// Read-only here. The value comes only from the stored string and defaults to true
                /// when that string is not a valid boolean.
                /// </summary>
                internal bool Ahora
                {
                    get
                    {
                        bool Valor;
                        // bool.TryParse accepts "true" or "false" in any letter case. Any other
                        // content falls through and the stored value is rewritten as "true".
                        if (bool.TryParse(GALDANEXPropiedades["Ahora"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["Ahora"] = "true");
                    }
                }

                internal double Area
                {
                    get
                    {
                        // A visible polyline wins: its current geometric area is returned and the
                        // stored "Area" string is ignored. For example, a visible polyline of area
                        // 250 with stored "100" returns 250. The setter only affects reads while
                        // the polyline is hidden.
                        if (Polyline.Visible)
                            return Polyline.Area;
                        else
                        {
                            double Valor;
                            // double.TryParse uses the current culture here, the same culture
                            // Convert.ToString uses in the setter. Values written and read under
                            // one culture therefore round-trip.
                            if (double.TryParse(GALDANEXPropiedades["Area"], out Valor))
                                return Valor;
                            else
                                return System.Convert.ToDouble(GALDANEXPropiedades["Area"] = "0.0");
                        }
                    }
                    set
                    {
                        // Writes only the stored string and never changes the polyline itself.
                        GALDANEXPropiedades["Area"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// A surface counts as assigned exactly when its polyline is visible, the same test
                /// Area uses to choose the live area.
                /// </summary>
                internal bool Asignada => Polyline.Visible;

                /// <summary>
                /// Raw string with no parsing and no fallback, so an empty string is returned as
                /// is.
                /// </summary>
                internal string Id
                {
                    get
                    {
                        return GALDANEXPropiedades["Id"];
                    }
                    set
                    {
                        GALDANEXPropiedades["Id"] = value;
                    }
                }

                /// <summary>
                /// Bounds is a nullable Extents3d. Reading Value requires the polyline to have
                /// computable extents; otherwise it throws InvalidOperationException.
                /// </summary>
                internal AutoCAD.Extents3d Contorno => Polyline.Bounds.Value;

                /// <summary>
                /// Chooses between one stored coefficient and a weighted sum. Convert.ToString
                /// stores the flag as "True" or "False", which TryParse reads back.
                /// </summary>
                internal bool UsarCoeficienteDeEscurrimientoPonderado
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarCoeficienteDeEscurrimientoPonderado"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarCoeficienteDeEscurrimientoPonderado"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarCoeficienteDeEscurrimientoPonderado"] = System.Convert.ToString(value);
                    }
                }
                internal double CoeficienteDeEscurrimiento
                {
                    get
                    {
                        // In weighted mode the result is the sum of each entry's Ponderacion, so
                        // entries of 0.42 and 0.18 give 0.60, and an empty collection gives 0. In
                        // this mode the stored single coefficient and the setter have no effect on
                        // what is read.
                        if (UsarCoeficienteDeEscurrimientoPonderado)
                            return CoeficientesDeEscurrimiento.Sum(Ce => Ce.Ponderacion);
                        else
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["CoeficienteDeEscurrimiento"], out Valor))
                                return Valor;
                            else
                                return System.Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeEscurrimiento"] = "0.0");
                        }
                    }
                    set
                    {
                        GALDANEXPropiedades["CoeficienteDeEscurrimiento"] = System.Convert.ToString(value);
                    }
                }

                /// <summary>
                /// Same switch pattern as the coefficient flag, applied to the runoff curve value.
                /// </summary>
                internal bool UsarCurvaDeEscurrimientoPonderado
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarCurvaDeEscurrimientoPonderado"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarCurvaDeEscurrimientoPonderado"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarCurvaDeEscurrimientoPonderado"] = System.Convert.ToString(value);
                    }
                }
                internal double CurvaDeEscurrimiento
                {
                    get
                    {
                        // In weighted mode Ponderacion is summed over CurvasDeEscurrimiento, so 60
                        // and 18 give 78. Otherwise the stored value is parsed, with a 0.0
                        // fallback.
                        if (UsarCurvaDeEscurrimientoPonderado)
                            return CurvasDeEscurrimiento.Sum(N => N.Ponderacion);
                        else
                        {
                            double Valor;
                            if (double.TryParse(GALDANEXPropiedades["CurvaDeEscurrimiento"], out Valor))
                                return Valor;
                            else
                                return System.Convert.ToDouble(GALDANEXPropiedades["CurvaDeEscurrimiento"] = "0.0");
                        }
                    }
                    set
                    {
                        GALDANEXPropiedades["CurvaDeEscurrimiento"] = System.Convert.ToString(value);
                    }
                }

                /// <summary>
                /// Algorithm flags are independent booleans, so several can be true at once. No
                /// code in this class reads them; each only stores and parses its own string.
                /// </summary>
                internal bool UsarAlgoritmoKerbyHathaWay
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoKerbyHathaWay"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoKerbyHathaWay"] = "true");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoKerbyHathaWay"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoFederalAviationAgency
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoFederalAviationAgency"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoFederalAviationAgency"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoFederalAviationAgency"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// Sums TiempoDeViaje over CaucesEnTerreno on each read, and an empty collection
                /// gives 0. The stored UsarTiempoDeViajeUno entry is not read here.
                /// </summary>
                internal double TiempoDeViajeUno
                {
                    get
                    {
                        return CaucesEnTerreno.Sum(C => C.TiempoDeViaje);
                    }
                }

                /// <summary>
                /// Stored flag only. TiempoDeConcentracion adds TiempoDeViajeDos whether or not
                /// this flag is set.
                /// </summary>
                internal bool UsarTiempoDeViajeDos
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarTiempoDeViajeDos"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarTiempoDeViajeDos"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarTiempoDeViajeDos"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoBransBay
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoBransBay"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoBransBay"] = "true");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoBransBay"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoClark
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoClark"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoClark"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoClark"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoUSCorpsOfEngineers
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoUSCorpsOfEngineers"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoUSCorpsOfEngineers"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoUSCorpsOfEngineers"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoGiandotti
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoGiandotti"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoGiandotti"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoGiandotti"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// Falls back to true, matching its entry in the default dictionary.
                /// </summary>
                internal bool UsarAlgoritmoKirpich
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoKirpich"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoKirpich"] = "true");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoKirpich"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoPassini
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoPassini"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoPassini"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoPassini"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoRowe
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoRowe"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoRowe"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoRowe"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoTemez
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoTemez"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoTemez"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoTemez"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoValencia
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoValencia"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoValencia"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoValencia"] = System.Convert.ToString(value);
                    }
                }
                internal bool UsarAlgoritmoVenTChow
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarAlgoritmoVenTChow"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarAlgoritmoVenTChow"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarAlgoritmoVenTChow"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// Sums TiempoDeViaje over CaucesNaturales on each read, giving 0 for an empty
                /// collection.
                /// </summary>
                internal double TiempoDeViajeDos
                {
                    get
                    {
                        return CaucesNaturales.Sum(C => C.TiempoDeViaje);
                    }
                }

                /// <summary>
                /// Stored flag only. TiempoDeViajeTres is added into TiempoDeConcentracion
                /// regardless of this value.
                /// </summary>
                internal bool UsarTiempoDeViajeTres
                {
                    get
                    {
                        bool Valor;
                        if (bool.TryParse(GALDANEXPropiedades["UsarTiempoDeViajeTres"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToBoolean(GALDANEXPropiedades["UsarTiempoDeViajeTres"] = "false");
                    }
                    set
                    {
                        GALDANEXPropiedades["UsarTiempoDeViajeTres"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// Sums TiempoDeViaje over CaucesEnCanal on each read, giving 0 for an empty
                /// collection.
                /// </summary>
                internal double TiempoDeViajeTres
                {
                    get
                    {
                        return CaucesEnCanal.Sum(C => C.TiempoDeViaje);
                    }
                }

                /// <summary>
                /// Adds all three travel-time sums with no flag check, so 12.5 + 30 + 7.5 gives 50.
                /// Every change in any of the three channel collections shows up on the next read.
                /// </summary>
                internal double TiempoDeConcentracion
                {
                    get
                    {
                        return TiempoDeViajeUno + TiempoDeViajeDos + TiempoDeViajeTres;
                    }
                }

                /// <summary>
                /// Stored number with a 0.0 fallback. Unlike CurvaDeEscurrimiento, it has no
                /// weighted mode.
                /// </summary>
                internal double NumeroDeLaCurva
                {
                    get
                    {
                        double Valor;
                        if (double.TryParse(GALDANEXPropiedades["NumeroDeLaCurva"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToDouble(GALDANEXPropiedades["NumeroDeLaCurva"] = "0.0");
                    }
                    set
                    {
                        GALDANEXPropiedades["NumeroDeLaCurva"] = System.Convert.ToString(value);
                    }
                }
                /// <summary>
                /// Stored as an integer string. A decimal such as "1.5" fails int.TryParse, so the
                /// stored value is reset to "0" and 0 is returned.
                /// </summary>
                internal int IndiceDeTipoDeTormenta
                {
                    get
                    {
                        int Valor;
                        if (int.TryParse(GALDANEXPropiedades["IndiceDeTipoDeTormenta"], out Valor))
                            return Valor;
                        else
                            return System.Convert.ToInt32(GALDANEXPropiedades["IndiceDeTipoDeTormenta"] = System.Convert.ToString(0));
                    }
                    set
                    {
                        GALDANEXPropiedades["IndiceDeTipoDeTormenta"] = System.Convert.ToString(value);
                    }
                }

                /// <summary>
                /// Parses with NumberStyles.Float and the current culture. That allows surrounding
                /// white space, a sign, a decimal point and an exponent, but no thousands
                /// separators, so "1,000.5" in a culture using commas for thousands is reset. The
                /// fallback is 1.0 rather than 0.
                /// </summary>
                internal double FactorDeAjusteParaEstanques
                {
                    get
                    {
                        double Valor;
                        if (double.TryParse(GALDANEXPropiedades["FactorDeAjusteParaEstanques"], NumberStyles.Float, CultureInfo.CurrentCulture, out Valor))
                            return Valor;
                        else
                            return System.Convert.ToDouble(GALDANEXPropiedades["FactorDeAjusteParaEstanques"] = System.Convert.ToString(1.0));
                    }
                    set
                    {
                        GALDANEXPropiedades["FactorDeAjusteParaEstanques"] = System.Convert.ToString(value);
                    }
                }

                /// <summary>
                /// Divides TiempoDeConcentracion by 60 and multiplies by 0.67, so a concentration
                /// time of 90 gives 1.5 × 0.67 = 1.005. It is recomputed on each read and follows
                /// the channel collections.
                /// </summary>
                internal double TiempoDeRetardo => TiempoDeConcentracion / 60.0 * 0.67;
            }
        }
    }
}
