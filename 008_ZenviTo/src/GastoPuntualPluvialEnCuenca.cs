/*
 * Builds an editable copy of a Cuenca.GastoPuntualPluvialClass, computes peak flows from it and
 * writes the edits back to the source. The constructor copies the settings, the present and
 * earlier surface lists and the hydrograph. Each surface becomes a Superficie that keeps its
 * outline as a point list and owns three lists of flow paths, whose travel times add up to its
 * time of concentration. Area-weighted totals over SuperficiesAhora or SuperficiesAntes feed the
 * rational, TR-55, Ven Te Chow and HUT calculations, picked by an index, and several of these
 * store side results on the object. AplicarCambiosDeGastos and AplicarCambiosDeVolumenes push two
 * separate groups of fields back, and AplicarTodosLosCambios runs both in that order.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviTo
{
    /// <summary>
    /// Detached working state for one basin's point flow. Edits stay on this object until one of
    /// the Aplicar methods copies them onto GastoPuntualPluvial, so the source is untouched if the
    /// copy is dropped.
    /// </summary>
    internal class GastoPuntualPluvialEnCuenca
    {
        /// <summary>
        /// Taken from the constructor argument's Cuenca. Rainfall intensity and depth for every
        /// method are read through it.
        /// </summary>
        internal readonly Cuenca Cuenca;
        /// <summary>
        /// The object that the Aplicar methods write into. The constructor reads it through Cuenca
        /// rather than keeping the argument itself.
        /// </summary>
        internal readonly Cuenca.GastoPuntualPluvialClass GastoPuntualPluvial;
        internal string Id;
        /// <summary>
        /// One drainage surface. Its runoff coefficient, curve number and time of concentration
        /// come either from direct values or from weighted sub-lists and path lists. The outer
        /// class combines several of these by area.
        /// </summary>
        internal class Superficie
        {
            internal readonly GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca;
            /// <summary>
            /// Holds copied vertices, not the drawing entity. It stays null when the source
            /// polyline was not visible, and Asignada reports that case.
            /// </summary>
            internal Point2dCollection Point2dCollection;
            internal bool Asignada { get { return Point2dCollection != null; } }
            internal string Id;
            internal double TiempoPico;
            #region ATRIBUTOS
            internal double Area = 0.0;
            internal bool UsarCoeficienteDeEscurrimientoPonderado = false;
            /// <summary>
            /// In weighted mode the getter ignores the stored value and sums Ponderacion over the
            /// list. The setter always writes the stored value, so switching the flag changes the
            /// result without losing either source. Example: entries at 40% with 0.8 and 60% with
            /// 0.5 give 0.32 + 0.30 = 0.62.
            /// </summary>
            internal double CoeficienteDeEscurrimiento { get { if (UsarCoeficienteDeEscurrimientoPonderado) return CoeficientesDeEscurrimiento.Sum(Ce => Ce.Ponderacion); else return _CoeficienteDeEscurrimiento; } set { _CoeficienteDeEscurrimiento = value; } }
            private double _CoeficienteDeEscurrimiento = 0.0;
            internal List<CoeficienteDeEscurrimientoClass> CoeficientesDeEscurrimiento = new List<CoeficienteDeEscurrimientoClass>();
            /// <summary>
            /// One share of a weighted coefficient. Area is stored but not used in Ponderacion,
            /// which relies only on the percentage.
            /// </summary>
            internal class CoeficienteDeEscurrimientoClass
            {
                /// <summary>
                /// Percentages are not normalised. If the entries add up to 80% instead of 100%,
                /// the weighted coefficient is 80% of the true average.
                /// </summary>
                internal double Ponderacion { get { return Porcentaje * CoeficienteDeEscurrimiento / 100.0; } }
                internal double Area = 0.0;
                internal double Porcentaje = 0.0;
                internal double CoeficienteDeEscurrimiento = 0.0;
                internal CoeficienteDeEscurrimientoClass(double Area, double Porcentaje, double CoeficienteDeEscurrimiento)
                {
                    this.Area = Area;
                    this.Porcentaje = Porcentaje;
                    this.CoeficienteDeEscurrimiento = CoeficienteDeEscurrimiento;
                }
            }
            internal bool UsarCurvaDeEscurrimientoPonderado = false;
            /// <summary>
            /// Same scheme as CoeficienteDeEscurrimiento, but with curve numbers. Example: 70% at
            /// 80 and 30% at 60 give 56 + 18 = 74.
            /// </summary>
            internal double CurvaDeEscurrimiento { get { if (UsarCurvaDeEscurrimientoPonderado) return CurvasDeEscurrimiento.Sum(Ce => Ce.Ponderacion); else return _CurvaDeEscurrimiento; } set { _CurvaDeEscurrimiento = value; } }
            private double _CurvaDeEscurrimiento = 0.0;
            internal List<CurvaDeEscurrimientoClass> CurvasDeEscurrimiento = new List<CurvaDeEscurrimientoClass>();
            internal class CurvaDeEscurrimientoClass
            {
                /// <summary>
                /// Percentage share of this curve number, for example 25% of 90 gives 22.5.
                /// </summary>
                internal double Ponderacion { get { return Porcentaje * NumeroDeCurva / 100.0; } }
                internal double Area = 0.0;
                internal double Porcentaje = 0.0;
                internal double NumeroDeCurva = 0.0;
                internal CurvaDeEscurrimientoClass(double Area, double Porcentaje, double NumeroDeCurva)
                {
                    this.Area = Area;
                    this.Porcentaje = Porcentaje;
                    this.NumeroDeCurva = NumeroDeCurva;
                }
            }
            /// <summary>
            /// Total travel time over the CauceEnTerreno list, using each path's stored
            /// TiempoDeViaje. It reflects new inputs only after ActualizarCauces or the path's own
            /// update has run.
            /// </summary>
            internal double TiempoDeViajeUno { get { return CaucesEnTerreno.Sum(C => C.TiempoDeViaje); } }
            /// <summary>
            /// These two flags pick the formula used by every CauceEnTerreno of this surface when
            /// its travel time is recalculated.
            /// </summary>
            internal bool UsarAlgoritmoKerbyHathaWay = true;
            internal bool UsarAlgoritmoFederalAviationAgency = false;
            internal List<CauceEnTerreno> CaucesEnTerreno = new List<CauceEnTerreno>();
            /// <summary>
            /// One flow path whose travel time depends on length, slope, roughness and the owning
            /// surface's runoff coefficient.
            /// </summary>
            internal class CauceEnTerreno
            {
                /// <summary>
                /// Back-reference used at recalculation time to read the surface's current
                /// coefficient and formula flags.
                /// </summary>
                internal Superficie Superficie;
                internal Point2dCollection Point2dCollection;
                internal bool Asignada { get { return Point2dCollection != null; } }
                internal double Longitud;
                internal double Inclinacion;
                internal double Pendiente;
                internal int IndiceDeTerreno;
                internal double NumeroDeRugosidad;
                internal double TiempoDeViaje;
                /// <summary>
                /// Copies the polyline's vertices into a new collection only when the polyline is
                /// visible. Otherwise Point2dCollection stays null and Asignada is false. The
                /// numeric inputs are stored as given and are not recomputed here.
                /// </summary>
                internal CauceEnTerreno(Superficie Superficie, Polyline Polyline, double Longitud, double Inclinacion, double Pendiente, int IndiceDeTerreno, double NumeroDeRugosidad, double TiempoDeViaje)
                {
                    this.Superficie = Superficie;                  
                    if (Polyline.Visible)
                    {
                        Point2dCollection = new Point2dCollection();
                        for (int k = 0; k < Polyline.NumberOfVertices; k++)
                        {
                            Point2dCollection.Add(new Point2d(Polyline.GetPoint2dAt(k).ToArray()));
                        }
                    }
                    this.Longitud = Longitud;
                    this.Inclinacion = Inclinacion;
                    this.Pendiente = Pendiente;
                    this.IndiceDeTerreno = IndiceDeTerreno;
                    this.NumeroDeRugosidad = NumeroDeRugosidad;
                    this.TiempoDeViaje = TiempoDeViaje;
                }
                /// <summary>
                /// Stores the given collection as it is, without copying it. A path built this way
                /// shares its vertices with whatever object passed them in.
                /// </summary>
                internal CauceEnTerreno(Superficie Superficie, Point2dCollection Point2dCollection, double Longitud, double Inclinacion, double Pendiente, int IndiceDeTerreno, double NumeroDeRugosidad, double TiempoDeViaje)
                {
                    this.Superficie = Superficie;
                    this.Point2dCollection = Point2dCollection;
                    this.Longitud = Longitud;
                    this.Inclinacion = Inclinacion;
                    this.Pendiente = Pendiente;
                    this.IndiceDeTerreno = IndiceDeTerreno;
                    this.NumeroDeRugosidad = NumeroDeRugosidad;
                    this.TiempoDeViaje = TiempoDeViaje;
                }
                /// <summary>
                /// Recomputes slope as drop over length, then travel time from the shared engine.
                /// Example: Inclinacion 2 and Longitud 100 give Pendiente 0.02. A Longitud of zero
                /// makes Pendiente infinite or NaN. Because the coefficient is read from Superficie
                /// at call time, change the surface's coefficient before calling this.
                /// </summary>
                internal void ActualizarTiempoDeViaje()
                {
                    Pendiente = Inclinacion / Longitud;
                    TiempoDeViaje = MotorParaTiemposDeViaje.TiempoDeViajeUno.CalcularTiempoDeViaje(Longitud, Pendiente, NumeroDeRugosidad, Superficie.CoeficienteDeEscurrimiento, Superficie.UsarAlgoritmoKerbyHathaWay, Superficie.UsarAlgoritmoFederalAviationAgency);
                }
            }
            /// <summary>
            /// Formula choices for every CauceNatural of this surface. Only Kirpich is on by
            /// default. Four of them are switched off at calculation time when the surface has no
            /// positive area.
            /// </summary>
            internal bool UsarAlgoritmoBransBay = false;
            internal bool UsarAlgoritmoClark = false;
            internal bool UsarAlgoritmoGiandotti = false;
            internal bool UsarAlgoritmoKirpich = true;
            internal bool UsarAlgoritmoPassini = false;
            internal bool UsarAlgoritmoRowe = false;
            internal bool UsarAlgoritmoTemez = false;
            internal bool UsarAlgoritmoUSCorpsOfEngineers = false;
            internal bool UsarAlgoritmoValencia = false;
            internal bool UsarAlgoritmoVenTChow = false;
            /// <summary>
            /// Sum of the stored travel times of the CauceNatural list.
            /// </summary>
            internal double TiempoDeViajeDos { get { return CaucesNaturales.Sum(C => C.TiempoDeViaje); } }
            internal List<CauceNatural> CaucesNaturales = new List<CauceNatural>();
            /// <summary>
            /// One flow path whose travel time comes from a set of selectable formulas, using the
            /// surface's area together with the path's length and drop.
            /// </summary>
            internal class CauceNatural
            {
                internal Superficie Superficie;
                internal Point2dCollection Point2dCollection;
                internal bool Asignada { get { return Point2dCollection != null; } }
                internal double Longitud;
                internal double Inclinacion;
                internal double Pendiente;
                internal double TiempoDeViaje;
                /// <summary>
                /// Same capture rule as CauceEnTerreno: vertices are copied only from a visible
                /// polyline, otherwise the path is left unassigned.
                /// </summary>
                internal CauceNatural(Superficie Superficie, Polyline Polyline, double Longitud, double Inclinacion, double Pendiente, double TiempoDeViaje)
                {
                    this.Superficie = Superficie;
                    if (Polyline.Visible)
                    {
                        Point2dCollection = new Point2dCollection();
                        for (int k = 0; k < Polyline.NumberOfVertices; k++)
                        {
                            Point2dCollection.Add(new Point2d(Polyline.GetPoint2dAt(k).ToArray()));
                        }
                    }
                    this.Longitud = Longitud;
                    this.Inclinacion = Inclinacion;
                    this.Pendiente = Pendiente;
                    this.TiempoDeViaje = TiempoDeViaje;
                }
                /// <summary>
                /// Keeps the passed collection reference rather than copying points.
                /// </summary>
                internal CauceNatural(Superficie Superficie, Point2dCollection Point2dCollection, double Longitud, double Inclinacion, double Pendiente, double TiempoDeViaje)
                {
                    this.Superficie = Superficie;
                    this.Point2dCollection = Point2dCollection;
                    this.Longitud = Longitud;
                    this.Inclinacion = Inclinacion;
                    this.Pendiente = Pendiente;
                    this.TiempoDeViaje = TiempoDeViaje;
                }
                /// <summary>
                /// Local copies of the surface flags shadow the fields. BransBay, Giandotti,
                /// Passini and Valencia are passed as false when Area is zero or negative, so they
                /// are only used when there is an area to feed them. Slope is recomputed first
                /// because the engine takes both Inclinacion and Pendiente.
                /// </summary>
                internal void ActualizarTiempoDeViaje()
                {
                    bool UsarAlgoritmoBransBay = Superficie.UsarAlgoritmoBransBay && Superficie.Area > 0.0;
                    bool UsarAlgoritmoClark = Superficie.UsarAlgoritmoClark;
                    bool UsarAlgoritmoGiandotti = Superficie.UsarAlgoritmoGiandotti && Superficie.Area > 0.0;
                    bool UsarAlgoritmoKirpich = Superficie.UsarAlgoritmoKirpich;
                    bool UsarAlgoritmoPassini = Superficie.UsarAlgoritmoPassini && Superficie.Area > 0.0;
                    bool UsarAlgoritmoRowe = Superficie.UsarAlgoritmoRowe;
                    bool UsarAlgoritmoTemez = Superficie.UsarAlgoritmoTemez;
                    bool UsarAlgoritmoUSCorpsOfEngineers = Superficie.UsarAlgoritmoUSCorpsOfEngineers;
                    bool UsarAlgoritmoValencia = Superficie.UsarAlgoritmoValencia && Superficie.Area > 0.0;
                    bool UsarAlgoritmoVenTChow = Superficie.UsarAlgoritmoVenTChow;
                    Pendiente = Inclinacion / Longitud;
                    TiempoDeViaje = MotorParaTiemposDeViaje.TiempoDeViajeDos.CalcularTiempoDeViaje(Superficie.Area, Longitud, Inclinacion, Pendiente, UsarAlgoritmoBransBay, UsarAlgoritmoClark, UsarAlgoritmoGiandotti, UsarAlgoritmoKirpich, UsarAlgoritmoPassini, UsarAlgoritmoRowe, UsarAlgoritmoTemez, UsarAlgoritmoUSCorpsOfEngineers, UsarAlgoritmoValencia, UsarAlgoritmoVenTChow);
                }
            }
            /// <summary>
            /// Sum of the stored travel times of the CauceEnCanal list. These paths have no update
            /// method, so their times change only when set from outside.
            /// </summary>
            internal double TiempoDeViajeTres { get { return CaucesEnCanal.Sum(C => C.TiempoDeViaje); } }
            internal List<CauceEnCanal> CaucesEnCanal = new List<CauceEnCanal>();
            /// <summary>
            /// A flow path defined by length, depth, roughness and drop. Unlike the other two path
            /// types it keeps no geometry.
            /// </summary>
            internal class CauceEnCanal
            {
                internal Superficie Superficie;
                internal double Longitud;
                internal double Tirante;
                internal double NumeroDeRugosidad;
                internal double Inclinacion;
                internal double Pendiente;
                internal double TiempoDeViaje;
                internal CauceEnCanal(Superficie Superficie, double Longitud, double Tirante, double NumeroDeRugosidad, double Inclinacion, double Pendiente, double TiempoDeViaje)
                {
                    this.Superficie = Superficie;
                    this.Longitud = Longitud;
                    this.Tirante = Tirante;
                    this.NumeroDeRugosidad = NumeroDeRugosidad;
                    this.Inclinacion = Inclinacion;
                    this.Pendiente = Pendiente;
                    this.TiempoDeViaje = TiempoDeViaje;
                }
            }
            #region Hidraulica
            /// <summary>
            /// Storm type index. Only the first surface's value reaches the TR-55 call in the outer
            /// class.
            /// </summary>
            internal int IndiceDeTipoDeTormenta = 0;
            /// <summary>
            /// Defaults to 1.0. The outer class averages it over surfaces weighted by area.
            /// </summary>
            internal double FactorDeAjusteParaEstanques = 1.0;
            internal double PrecipitacionEnExcesoTR55 = 0.0;
            internal double PrecipitacionEnExcesoVenTChow = 0.0;
            internal double PrecipitacionEnExcesoHUT = 0.0;
            #region Gastos
            /// <summary>
            /// Travel times of the three path lists added together. Example: 12 + 30 + 8 gives 50.
            /// </summary>
            internal double TiempoDeConcentracion { get { return TiempoDeViajeUno + TiempoDeViajeDos + TiempoDeViajeTres; } }
            /// <summary>
            /// Divides by 60 and scales by 0.67. Example: a time of concentration of 90 gives 1.5 ×
            /// 0.67 = 1.005.
            /// </summary>
            internal double TiempoDeRetardo { get { return TiempoDeConcentracion / 60.0 * .67; } }
            internal double GastoRacionalAmericano = 0.0;
            internal double GastoTR55 = 0.0;
            internal double GastoVenTChow = 0.0;
            internal double GastoHUT = 0.0;
            /// <summary>
            /// True when the four stored per-surface flows add up to more than zero. These fields
            /// are not set anywhere in this class.
            /// </summary>
            internal bool TieneGasto { get { return GastoRacionalAmericano + GastoTR55 + GastoVenTChow + GastoHUT > 0.0; } }
            #endregion
            #endregion
            #endregion
            /// <summary>
            /// Creates an empty surface with default settings: Kirpich and Kerby–Hathaway on, no
            /// paths, and no outline.
            /// </summary>
            internal Superficie(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca, string Id)
            {
                this.GastoPuntualPluvialEnCuenca = GastoPuntualPluvialEnCuenca;
                this.Id = Id;
            }
            /// <summary>
            /// Copies a stored surface into a working one. Vertices are copied only from a visible
            /// polyline, and new paths point back to this copy. TiempoPico, the excess
            /// precipitations and the flow fields are not copied and keep their defaults. The
            /// coefficient and curve number are read through the source's properties, so their
            /// values depend on how the source resolves weighted mode.
            /// </summary>
            internal Superficie(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca, Cuenca.GastoPuntualPluvialClass.SuperficieClass Superficie)
            {
                this.GastoPuntualPluvialEnCuenca = GastoPuntualPluvialEnCuenca;
                Id = Superficie.Id;
                Area = Superficie.Area;
                if (Superficie.Polyline.Visible)
                {
                    Point2dCollection = new Point2dCollection();
                    for (int k = 0; k < Superficie.Polyline.NumberOfVertices; k++) Point2dCollection.Add(new Point2d(Superficie.Polyline.GetPoint2dAt(k).ToArray()));
                }
                UsarCoeficienteDeEscurrimientoPonderado = Superficie.UsarCoeficienteDeEscurrimientoPonderado;
                // Assigned after the weighted flag, but the setter only fills the stored value, so
                // the order does not change the getter's result.
                CoeficienteDeEscurrimiento = Superficie.CoeficienteDeEscurrimiento;
                foreach (Cuenca.GastoPuntualPluvialClass.SuperficieClass.CoeficienteDeEscurrimientoClass Ce in Superficie.CoeficientesDeEscurrimiento) CoeficientesDeEscurrimiento.Add(new CoeficienteDeEscurrimientoClass(Ce.Area, Ce.Porcentaje, Ce.CoeficienteDeEscurrimiento));
                UsarCurvaDeEscurrimientoPonderado = Superficie.UsarCurvaDeEscurrimientoPonderado;
                CurvaDeEscurrimiento = Superficie.CurvaDeEscurrimiento;
                foreach (Cuenca.GastoPuntualPluvialClass.SuperficieClass.CurvaDeEscurrimientoClass Ce in Superficie.CurvasDeEscurrimiento) CurvasDeEscurrimiento.Add(new CurvaDeEscurrimientoClass(Ce.Area, Ce.Porcentaje, Ce.NumeroDeCurva));
                UsarAlgoritmoKerbyHathaWay = Superficie.UsarAlgoritmoKerbyHathaWay;
                UsarAlgoritmoFederalAviationAgency = Superficie.UsarAlgoritmoFederalAviationAgency;
                foreach (Cuenca.GastoPuntualPluvialClass.SuperficieClass.CauceEnTerrenoClass CT in Superficie.CaucesEnTerreno) CaucesEnTerreno.Add(new CauceEnTerreno(this, CT.Polyline, CT.Longitud, CT.Inclinacion, CT.Pendiente, CT.IndiceDeTerreno, CT.NumeroDeRugosidad, CT.TiempoDeViaje));
                UsarAlgoritmoBransBay = Superficie.UsarAlgoritmoBransBay;
                UsarAlgoritmoClark = Superficie.UsarAlgoritmoClark;
                UsarAlgoritmoGiandotti = Superficie.UsarAlgoritmoGiandotti;
                UsarAlgoritmoKirpich = Superficie.UsarAlgoritmoKirpich;
                UsarAlgoritmoPassini = Superficie.UsarAlgoritmoPassini;
                UsarAlgoritmoRowe = Superficie.UsarAlgoritmoRowe;
                UsarAlgoritmoTemez = Superficie.UsarAlgoritmoTemez;
                UsarAlgoritmoUSCorpsOfEngineers = Superficie.UsarAlgoritmoUSCorpsOfEngineers;
                UsarAlgoritmoValencia = Superficie.UsarAlgoritmoValencia;
                UsarAlgoritmoVenTChow = Superficie.UsarAlgoritmoVenTChow;
                foreach (Cuenca.GastoPuntualPluvialClass.SuperficieClass.CauceNaturalClass CN in Superficie.CaucesNaturales) CaucesNaturales.Add(new CauceNatural(this, CN.Polyline, CN.Longitud, CN.Inclinacion, CN.Pendiente, CN.TiempoDeViaje));
                foreach (Cuenca.GastoPuntualPluvialClass.SuperficieClass.CauceEnCanalClass CC in Superficie.CaucesEnCanal) CaucesEnCanal.Add(new CauceEnCanal(this, CC.Longitud, CC.Tirante, CC.NumeroDeRugosidad, CC.Inclinacion, CC.Pendiente, CC.TiempoDeViaje));
                IndiceDeTipoDeTormenta = Superficie.IndiceDeTipoDeTormenta;
                FactorDeAjusteParaEstanques = Superficie.FactorDeAjusteParaEstanques;
            }
            /// <summary>
            /// Clones a working surface, for example when moving it between the present and earlier
            /// lists. The outline is rebuilt point by point, while the terrain and natural paths
            /// reuse the source's vertex collections. The coefficient and curve number are read
            /// through the getters, so a source in weighted mode hands its weighted sum to the copy
            /// as the stored direct value.
            /// </summary>
            internal Superficie(GastoPuntualPluvialEnCuenca GastoPuntualPluvialEnCuenca, Superficie Superficie)
            {
                this.GastoPuntualPluvialEnCuenca = GastoPuntualPluvialEnCuenca;
                Id = Superficie.Id;
                Area = Superficie.Area;
                if (Superficie.Point2dCollection != null)
                {
                    Point2dCollection = new Point2dCollection();
                    // A new Point2d is built from each source point's coordinates, so this outline
                    // does not share point objects with the source.
                    for (int k = 0; k < Superficie.Point2dCollection.Count; k++) Point2dCollection.Add(new Point2d(Superficie.Point2dCollection.ToArray()[k].ToArray()));
                }
                UsarCoeficienteDeEscurrimientoPonderado = Superficie.UsarCoeficienteDeEscurrimientoPonderado;
                CoeficienteDeEscurrimiento = Superficie.CoeficienteDeEscurrimiento;
                foreach (Superficie.CoeficienteDeEscurrimientoClass Ce in Superficie.CoeficientesDeEscurrimiento) CoeficientesDeEscurrimiento.Add(new CoeficienteDeEscurrimientoClass(Ce.Area, Ce.Porcentaje, Ce.CoeficienteDeEscurrimiento));
                UsarCurvaDeEscurrimientoPonderado = Superficie.UsarCurvaDeEscurrimientoPonderado;
                CurvaDeEscurrimiento = Superficie.CurvaDeEscurrimiento;
                foreach (Superficie.CurvaDeEscurrimientoClass Ce in Superficie.CurvasDeEscurrimiento) CurvasDeEscurrimiento.Add(new CurvaDeEscurrimientoClass(Ce.Area, Ce.Porcentaje, Ce.NumeroDeCurva));
                UsarAlgoritmoKerbyHathaWay = Superficie.UsarAlgoritmoKerbyHathaWay;
                UsarAlgoritmoFederalAviationAgency = Superficie.UsarAlgoritmoFederalAviationAgency;
                foreach (Superficie.CauceEnTerreno CT in Superficie.CaucesEnTerreno) CaucesEnTerreno.Add(new CauceEnTerreno(this, CT.Point2dCollection, CT.Longitud, CT.Inclinacion, CT.Pendiente, CT.IndiceDeTerreno, CT.NumeroDeRugosidad, CT.TiempoDeViaje));
                UsarAlgoritmoBransBay = Superficie.UsarAlgoritmoBransBay;
                UsarAlgoritmoClark = Superficie.UsarAlgoritmoClark;
                UsarAlgoritmoGiandotti = Superficie.UsarAlgoritmoGiandotti;
                UsarAlgoritmoKirpich = Superficie.UsarAlgoritmoKirpich;
                UsarAlgoritmoPassini = Superficie.UsarAlgoritmoPassini;
                UsarAlgoritmoRowe = Superficie.UsarAlgoritmoRowe;
                UsarAlgoritmoTemez = Superficie.UsarAlgoritmoTemez;
                UsarAlgoritmoUSCorpsOfEngineers = Superficie.UsarAlgoritmoUSCorpsOfEngineers;
                UsarAlgoritmoValencia = Superficie.UsarAlgoritmoValencia;
                UsarAlgoritmoVenTChow = Superficie.UsarAlgoritmoVenTChow;
                foreach (Superficie.CauceNatural CN in Superficie.CaucesNaturales) CaucesNaturales.Add(new CauceNatural(this, CN.Point2dCollection, CN.Longitud, CN.Inclinacion, CN.Pendiente, CN.TiempoDeViaje));
                foreach (Superficie.CauceEnCanal CC in Superficie.CaucesEnCanal) CaucesEnCanal.Add(new CauceEnCanal(this, CC.Longitud, CC.Tirante, CC.NumeroDeRugosidad, CC.Inclinacion, CC.Pendiente, CC.TiempoDeViaje));
                IndiceDeTipoDeTormenta = Superficie.IndiceDeTipoDeTormenta;
                FactorDeAjusteParaEstanques = Superficie.FactorDeAjusteParaEstanques;
            }
            /// <summary>
            /// Recalculates travel times for terrain and natural paths only. Channel paths keep
            /// their stored times. Call this after changing lengths, drops, roughness, the
            /// coefficient or the formula flags, or TiempoDeConcentracion will still reflect the
            /// old values.
            /// </summary>
            internal void ActualizarCauces()
            {
                CaucesEnTerreno.ForEach(CT => CT.ActualizarTiempoDeViaje());
                CaucesNaturales.ForEach(CN => CN.ActualizarTiempoDeViaje());
            }
        }
        /// <summary>
        /// Settings copied from the source. AplicarCambiosDeGastos writes back all of them except
        /// HabilitadoParaVolumenDeRegulacion, which goes back through AplicarCambiosDeVolumenes.
        /// </summary>
        internal bool HabilitadoParaGastoPuntualPluvial;
        internal bool HabilitadoParaVolumenDeRegulacion;
        /// <summary>
        /// Chooses the method for GastoAhora and GastoAntes: 1 is TR-55, 2 is Ven Te Chow, 3 is
        /// HUT, and 0 or any other value falls through to the rational method.
        /// </summary>
        internal int IndiceDeMetodoDeGastoPico;
        internal bool Concurrente;
        internal int NumeroDeAreasAhora { get { return SuperficiesAhora.Count; } }
        /// <summary>
        /// Both the area-weighted averages below divide by this. With surfaces whose total area is
        /// zero the division 0/0 yields NaN.
        /// </summary>
        internal double AreaAhora { get { return SuperficiesAhora.Sum(S => S.Area); } }
        /// <summary>
        /// Area-weighted mean curve number. Example: 2 units at 80 and 3 units at 70 give (160 +
        /// 210) / 5 = 74.
        /// </summary>
        internal double CurvaDeEscurrimientoAhora { get { return SuperficiesAhora.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaAhora; } }
        internal double CoeficienteDeEscurrimientoAhora { get { return SuperficiesAhora.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / AreaAhora; } }
        /// <summary>
        /// When Concurrente is set, the slowest surface governs; otherwise the surfaces' times are
        /// added. Example: times of 10 and 25 give 25 when concurrent and 35 when not. An empty
        /// list gives 0 either way.
        /// </summary>
        internal double TiempoDeConcentracionAhora { get { if (Concurrente) return SuperficiesAhora.Count > 0 ? SuperficiesAhora.Max(S => S.TiempoDeConcentracion) : 0.0; else return SuperficiesAhora.Sum(S => S.TiempoDeConcentracion); } }
        internal double FactorDeAjusteParaEstanquesAhora { get { return SuperficiesAhora.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / AreaAhora; } }
        internal double TiempoDeRetardoAhora { get { return TiempoDeConcentracionAhora / 60.0 * .67; } }
        /// <summary>
        /// Side results of the methods. The constructor fills them from the source, and each TR-55,
        /// Ven Te Chow or HUT evaluation below overwrites its own fields.
        /// </summary>
        internal double TiempoPicoAhora;
        internal double PrecipitacionEnExcesoTR55Ahora;
        internal double PrecipitacionEnExcesoVenTChowAhora;
        internal double PrecipitacionEnExcesoHUTAhora;
        /// <summary>
        /// Reading this runs all four methods. Because methods 1, 2 and 3 store side results on this
        /// object, reading it also overwrites the present-surface excess precipitation and peak
        /// time.
        /// </summary>
        internal bool TieneGastoAhora
        {
            get
            {
                double GastoRacionalAhora = GastoAhoraPorIndiceDeMetodoDeGastoPico(0);
                double GastoTR55Ahora = GastoAhoraPorIndiceDeMetodoDeGastoPico(1);
                double GastoVenTChowAhora = GastoAhoraPorIndiceDeMetodoDeGastoPico(2);
                double GastoHUTAhora = GastoAhoraPorIndiceDeMetodoDeGastoPico(3);
                return GastoRacionalAhora + GastoTR55Ahora + GastoVenTChowAhora + GastoHUTAhora > 0.0;
            }
        }
        /// <summary>
        /// Counts the methods that give a positive flow. Each check reruns the full calculation, so
        /// this too overwrites the stored side results. Example: rational 3.0, TR-55 2.1 and the
        /// rest 0 give a count of 2 and a result of true.
        /// </summary>
        internal bool TieneMasDeUnGastoAhora
        {
            get
            {
                int Cantidad = 0;
                if (TieneGastoRacionalAhora) Cantidad++;
                if (TieneGastoTR55Ahora) Cantidad++;
                if (TieneGastoVenTChowAhora) Cantidad++;
                if (TieneGastoHUTAhora) Cantidad++;
                return Cantidad > 1;
            }
        }
        /// <summary>
        /// Each of these runs one method and keeps its result only as a yes or no. Methods 1 to 3
        /// still leave their side results on the object.
        /// </summary>
        internal bool TieneGastoRacionalAhora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(0) > 0.0; } }
        internal bool TieneGastoTR55Ahora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(1) > 0.0; } }
        internal bool TieneGastoVenTChowAhora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(2) > 0.0; } }
        internal bool TieneGastoHUTAhora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(3) > 0.0; } }
        /// <summary>
        /// Returns 0 for an empty list without calling any engine or touching the stored side
        /// results. Otherwise it builds the area-weighted inputs on every call, so their cost grows
        /// with the number of surfaces and paths.
        /// </summary>
        internal double GastoAhoraPorIndiceDeMetodoDeGastoPico(int IndiceDeMetodoDeGastoPico)
        {
            if (SuperficiesAhora.Count == 0) return 0.0;
            else
            {
                switch (IndiceDeMetodoDeGastoPico)
                {
                    case 1:
                        double PrecipitacionEnExcesoTR55Ahora = 0.0;
                        // TR-55 takes the rainfall intensity for a fixed 1440 min duration and the
                        // storm type of the first surface only. Its excess precipitation is kept
                        // on this object below.
                        double GastoTR55Ahora = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeConcentracionAhora, IntensidadDeLluvia(1440.0), FactorDeAjusteParaEstanquesAhora, SuperficiesAhora.First().IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55Ahora);
                        this.PrecipitacionEnExcesoTR55Ahora = PrecipitacionEnExcesoTR55Ahora;
                        return GastoTR55Ahora;
                    case 2:
                        double PrecipitacionEnExcesoVenTChowAhora = 0.0;
                        // Uses the lag time rather than the time of concentration.
                        // PrecipitacionDeLluvia is passed as a method, not a value, so the engine
                        // asks the basin for rainfall depth at whatever duration it needs.
                        double GastoVenTChowAhora = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeRetardoAhora, PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChowAhora);
                        this.PrecipitacionEnExcesoVenTChowAhora = PrecipitacionEnExcesoVenTChowAhora;
                        return GastoVenTChowAhora;
                    case 3:
                        double TiempoPicoAhora = 0.0;
                        double PrecipitacionEnExcesoHUTAhora = 0.0;
                        // Like TR-55, uses the intensity for a fixed 1440 duration. It returns
                        // both a peak time and an excess precipitation, and both are stored.
                        double GastoHUTAhora = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeConcentracionAhora, IntensidadDeLluvia(1440.0), ref TiempoPicoAhora, ref PrecipitacionEnExcesoHUTAhora);
                        this.TiempoPicoAhora = TiempoPicoAhora;
                        this.PrecipitacionEnExcesoHUTAhora = PrecipitacionEnExcesoHUTAhora;
                        return GastoHUTAhora;
                    default:
                        // The rational method is the only one that takes the weighted runoff
                        // coefficient, and it evaluates intensity at the group's own time of
                        // concentration rather than at a fixed duration.
                        return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaAhora, CoeficienteDeEscurrimientoAhora, IntensidadDeLluvia(TiempoDeConcentracionAhora));
                }
            }
        }
        /// <summary>
        /// Flow from the selected method. Reading it can overwrite the stored side results for that
        /// method.
        /// </summary>
        internal double GastoAhora { get { return GastoAhoraPorIndiceDeMetodoDeGastoPico(IndiceDeMetodoDeGastoPico); } }
        /// <summary>
        /// The members below mirror the present-state ones, using SuperficiesAntes and the Antes
        /// side-result fields.
        /// </summary>
        internal int NumeroDeAreasAntes { get { return SuperficiesAntes.Count; } }
        internal double AreaAntes { get { return SuperficiesAntes.Sum(S => S.Area); } }
        internal double CurvaDeEscurrimientoAntes { get { return SuperficiesAntes.Sum(S => S.CurvaDeEscurrimiento * S.Area) / AreaAntes; } }
        internal double CoeficienteDeEscurrimientoAntes { get { return SuperficiesAntes.Sum(S => S.CoeficienteDeEscurrimiento * S.Area) / AreaAntes; } }
        /// <summary>
        /// Same concurrent-or-sum rule as the present-state time, applied to the earlier surfaces.
        /// </summary>
        internal double TiempoDeConcentracionAntes { get { if (Concurrente) return SuperficiesAntes.Count > 0 ? SuperficiesAntes.Max(S => S.TiempoDeConcentracion) : 0.0; else return SuperficiesAntes.Sum(S => S.TiempoDeConcentracion); } }
        internal double FactorDeAjusteParaEstanquesAntes { get { return SuperficiesAntes.Sum(S => S.FactorDeAjusteParaEstanques * S.Area) / AreaAntes; } }
        internal double TiempoDeRetardoAntes { get { return TiempoDeConcentracionAntes / 60.0 * .67; } }
        internal double TiempoPicoAntes;
        internal double PrecipitacionEnExcesoTR55Antes;
        internal double PrecipitacionEnExcesoVenTChowAntes;
        internal double PrecipitacionEnExcesoHUTAntes;
        /// <summary>
        /// Runs all four methods on the earlier surfaces. Methods 1 to 3 overwrite the Antes excess
        /// precipitation and peak time as they go.
        /// </summary>
        internal bool TieneGastoAntes
        {
            get
            {
                double GastoRacionalAntes = GastoAntesPorIndiceDeMetodoDeGastoPico(0);
                double GastoTR55Antes = GastoAntesPorIndiceDeMetodoDeGastoPico(1);
                double GastoVenTChowAntes = GastoAntesPorIndiceDeMetodoDeGastoPico(2);
                double GastoHUTAntes = GastoAntesPorIndiceDeMetodoDeGastoPico(3);
                return GastoRacionalAntes + GastoTR55Antes + GastoVenTChowAntes + GastoHUTAntes > 0.0;
            }
        }
        internal bool TieneGastoRacionalAntes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(0) > 0.0; } }
        internal bool TieneGastoTR55Antes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(1) > 0.0; } }
        internal bool TieneGastoVenTChowAntes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(2) > 0.0; } }
        internal bool TieneGastoHUTAntes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(3) > 0.0; } }
        /// <summary>
        /// Same dispatch as GastoAhoraPorIndiceDeMetodoDeGastoPico: TR-55 takes the first earlier
        /// surface's storm type, and any index outside 1 to 3 uses the rational method.
        /// </summary>
        internal double GastoAntesPorIndiceDeMetodoDeGastoPico(int IndiceDeMetodoDeGastoPico)
        {
            if (SuperficiesAntes.Count == 0) return 0.0;
            else
            {
                switch (IndiceDeMetodoDeGastoPico)
                {
                    case 1:
                        double PrecipitacionEnExcesoTR55Antes = 0.0;
                        double GastoTR55Antes = MotorParaMetodosDeGastoPico.TR55.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeConcentracionAntes, IntensidadDeLluvia(1440.0), FactorDeAjusteParaEstanquesAntes, SuperficiesAntes.First().IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55Antes);
                        this.PrecipitacionEnExcesoTR55Antes = PrecipitacionEnExcesoTR55Antes;
                        return GastoTR55Antes;
                    case 2:
                        double PrecipitacionEnExcesoVenTChowAntes = 0.0;
                        double GastoVenTChowAntes = MotorParaMetodosDeGastoPico.VenTChow.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeRetardoAntes, PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChowAntes);
                        this.PrecipitacionEnExcesoVenTChowAntes = PrecipitacionEnExcesoVenTChowAntes;
                        return GastoVenTChowAntes;
                    case 3:
                        double TiempoPicoAntes = 0.0;
                        double PrecipitacionEnExcesoHUTAntes = 0.0;
                        double GastoHUTAntes = MotorParaMetodosDeGastoPico.HUT.Gasto(AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeConcentracionAntes, IntensidadDeLluvia(1440.0), ref TiempoPicoAntes, ref PrecipitacionEnExcesoHUTAntes);
                        this.TiempoPicoAntes = TiempoPicoAntes;
                        this.PrecipitacionEnExcesoHUTAntes = PrecipitacionEnExcesoHUTAntes;
                        return GastoHUTAntes;
                    default:
                        return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(AreaAntes, CoeficienteDeEscurrimientoAntes, IntensidadDeLluvia(TiempoDeConcentracionAntes));
                }
            }
        }
        /// <summary>
        /// Flow for the earlier surfaces using the selected method, not necessarily TR-55.
        /// </summary>
        internal double GastoAntes { get { return GastoAntesPorIndiceDeMetodoDeGastoPico(IndiceDeMetodoDeGastoPico); } }
        /// <summary>
        /// Copied from the source in the constructor. It is written back by
        /// AplicarCambiosDeVolumenes; AplicarCambiosDeGastos sends GastoAntes to the source instead
        /// of this field.
        /// </summary>
        internal double GastoAntesTR55;


        /// <summary>
        /// Working surfaces owned by this copy. AplicarCambiosDeGastos replaces the source's lists
        /// with them.
        /// </summary>
        internal List<Superficie> SuperficiesAhora = new List<Superficie>();
        internal List<Superficie> SuperficiesAntes = new List<Superficie>();

        internal int IndiceDeMetodoDeCalculoDeVolumen;
        internal double VolumenDeRegulacion = 0.0;
        internal int IndiceDeTipoDeHidrograma;
        internal int IndiceDeTipoDeGastoDeSalida;
        internal double GastoDeSalida;
        internal int TiempoDeRetencion;
        /// <summary>
        /// Two values per row, taken from Item1 and Item2 of the source hydrograph entries.
        /// </summary>
        internal double[][] HidrogramaDeSalida;
        internal int DuracionDeTormentaCurvasIDF;
        internal int DuracionDeTormentaJamesCGUO;
        internal List<double> Hidrograma;
        /// <summary>
        /// Copied by reference and not written back by either Aplicar method.
        /// </summary>
        internal SistemaDeRegulacion SistemaDeRegulacion;
        /// <summary>
        /// Fills the working state from the source. Each stored surface becomes a new Superficie
        /// tied to this object, and the stored side results are copied as they are rather than
        /// recomputed.
        /// </summary>
        internal GastoPuntualPluvialEnCuenca(Cuenca.GastoPuntualPluvialClass GastoPuntualPluvial)
        {
            Cuenca = GastoPuntualPluvial.Cuenca;
            this.GastoPuntualPluvial = Cuenca.GastoPuntualPluvial;
            Id = Cuenca.Sufijo;
            HabilitadoParaGastoPuntualPluvial = GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial;
            HabilitadoParaVolumenDeRegulacion = GastoPuntualPluvial.HabilitadoParaVolumenDeRegulacion;
            IndiceDeMetodoDeGastoPico = GastoPuntualPluvial.IndiceDeMetodoDeGastoPico;
            Concurrente = GastoPuntualPluvial.Concurrente;
            GastoPuntualPluvial.SuperficiesAhora.ForEach(S => SuperficiesAhora.Add(new Superficie(this, S)));
            TiempoPicoAhora = GastoPuntualPluvial.TiempoPicoAhora;
            PrecipitacionEnExcesoTR55Ahora = GastoPuntualPluvial.PrecipitacionEnExcesoTR55Ahora;
            PrecipitacionEnExcesoVenTChowAhora = GastoPuntualPluvial.PrecipitacionEnExcesoVenTChowAhora;
            PrecipitacionEnExcesoHUTAhora = GastoPuntualPluvial.PrecipitacionEnExcesoHUTAhora;
            GastoPuntualPluvial.SuperficiesAntes.ForEach(S => SuperficiesAntes.Add(new Superficie(this, S)));
            TiempoPicoAntes = GastoPuntualPluvial.TiempoPicoAntes;
            PrecipitacionEnExcesoTR55Antes = GastoPuntualPluvial.PrecipitacionEnExcesoTR55Antes;
            PrecipitacionEnExcesoVenTChowAntes = GastoPuntualPluvial.PrecipitacionEnExcesoVenTChowAntes;
            PrecipitacionEnExcesoHUTAntes = GastoPuntualPluvial.PrecipitacionEnExcesoHUTAntes;
            IndiceDeMetodoDeCalculoDeVolumen = GastoPuntualPluvial.IndiceDeMetodoDeCalculoDeVolumen;
            IndiceDeTipoDeHidrograma = GastoPuntualPluvial.IndiceDeTipoDeHidrograma;
            IndiceDeTipoDeGastoDeSalida = GastoPuntualPluvial.IndiceDeTipoDeGastoDeSalida;
            GastoDeSalida = GastoPuntualPluvial.GastoDeSalida;
            TiempoDeRetencion = GastoPuntualPluvial.TiempoDeRetencion;
            // Item1 widens from an integer to a double here. AplicarCambiosDeVolumenes converts it
            // back.
            HidrogramaDeSalida = new double[GastoPuntualPluvial.Hidrograma.Count][];
            for (int k = 0; k < HidrogramaDeSalida.Length; k++) HidrogramaDeSalida[k] = new double[] { GastoPuntualPluvial.Hidrograma[k].Item1, GastoPuntualPluvial.Hidrograma[k].Item2 };
            DuracionDeTormentaCurvasIDF = GastoPuntualPluvial.DuracionDeTormentaCurvasIDF;
            GastoAntesTR55 = GastoPuntualPluvial.GastoAntesTR55;
            DuracionDeTormentaJamesCGUO = GastoPuntualPluvial.DuracionDeTormentaJamesCGUO;
            VolumenDeRegulacion = GastoPuntualPluvial.VolumenDeRegulacion;
            SistemaDeRegulacion = GastoPuntualPluvial.SistemaDeRegulacion;
        }
        /// <summary>
        /// Clears the source's present and earlier surfaces and re-adds these. The stored side
        /// results are sent before GastoAntes is evaluated, so anything that evaluation stores on
        /// this object is not passed on by this call.
        /// </summary>
        internal void AplicarCambiosDeGastos()
        {
            GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial = HabilitadoParaGastoPuntualPluvial;
            GastoPuntualPluvial.IndiceDeMetodoDeGastoPico = IndiceDeMetodoDeGastoPico;
            GastoPuntualPluvial.Concurrente = Concurrente;
            GastoPuntualPluvial.BorrarSuperficiesAhora();
            SuperficiesAhora.ForEach(S => GastoPuntualPluvial.AgregarSuperficieAhora(S));
            GastoPuntualPluvial.TiempoPicoAhora = TiempoPicoAhora;
            GastoPuntualPluvial.PrecipitacionEnExcesoTR55Ahora = PrecipitacionEnExcesoTR55Ahora;
            GastoPuntualPluvial.PrecipitacionEnExcesoVenTChowAhora = PrecipitacionEnExcesoVenTChowAhora;
            GastoPuntualPluvial.PrecipitacionEnExcesoHUTAhora = PrecipitacionEnExcesoHUTAhora;
            GastoPuntualPluvial.BorrarSuperficiesAntes();
            SuperficiesAntes.ForEach(S => GastoPuntualPluvial.AgregarSuperficieAntes(S));
            GastoPuntualPluvial.TiempoPicoAntes = TiempoPicoAntes;
            GastoPuntualPluvial.PrecipitacionEnExcesoTR55Antes = PrecipitacionEnExcesoTR55Antes;
            GastoPuntualPluvial.PrecipitacionEnExcesoVenTChowAntes = PrecipitacionEnExcesoVenTChowAntes;
            GastoPuntualPluvial.PrecipitacionEnExcesoHUTAntes = PrecipitacionEnExcesoHUTAntes;
            // Sends the flow of the selected method to the source. If AplicarCambiosDeVolumenes
            // runs afterwards, it replaces this value with this object's GastoAntesTR55 field.
            GastoPuntualPluvial.GastoAntesTR55 = GastoAntes;
        }
        /// <summary>
        /// Writes back the regulation-volume settings and rebuilds the source hydrograph from
        /// HidrogramaDeSalida, clearing it first so that rows are replaced rather than appended.
        /// </summary>
        internal void AplicarCambiosDeVolumenes()
        {
            GastoPuntualPluvial.HabilitadoParaVolumenDeRegulacion = HabilitadoParaVolumenDeRegulacion;
            GastoPuntualPluvial.IndiceDeMetodoDeCalculoDeVolumen = IndiceDeMetodoDeCalculoDeVolumen;
            GastoPuntualPluvial.IndiceDeTipoDeHidrograma = IndiceDeTipoDeHidrograma;
            GastoPuntualPluvial.IndiceDeTipoDeGastoDeSalida = IndiceDeTipoDeGastoDeSalida;
            GastoPuntualPluvial.GastoDeSalida = GastoDeSalida;
            GastoPuntualPluvial.TiempoDeRetencion = TiempoDeRetencion;
            GastoPuntualPluvial.Hidrograma.Clear();
            // Convert.ToInt32 rounds the first column to the nearest integer, with halves going to
            // the even value: 2.5 becomes 2 and 3.5 becomes 4. Fractional values entered here do
            // not survive the write-back.
            for (int k = 0; k < HidrogramaDeSalida.Length; k++) GastoPuntualPluvial.Hidrograma.Add(Tuple.Create(Convert.ToInt32(HidrogramaDeSalida[k][0]), HidrogramaDeSalida[k][1]));
            GastoPuntualPluvial.DuracionDeTormentaCurvasIDF = DuracionDeTormentaCurvasIDF;
            GastoPuntualPluvial.GastoAntesTR55 = GastoAntesTR55;
            GastoPuntualPluvial.DuracionDeTormentaJamesCGUO = DuracionDeTormentaJamesCGUO;
            GastoPuntualPluvial.VolumenDeRegulacion = VolumenDeRegulacion;
        }
        /// <summary>
        /// The order matters: the volume step runs last, so its GastoAntesTR55 overwrites the value
        /// sent by the flow step.
        /// </summary>
        internal void AplicarTodosLosCambios()
        {
            AplicarCambiosDeGastos();
            AplicarCambiosDeVolumenes();
        }
        /// <summary>
        /// Passes straight through to the basin. Callers use it both with a time of concentration
        /// and with a fixed 1440 duration.
        /// </summary>
        internal double IntensidadDeLluvia(double TiempoDeConcentracion)
        {
            return Cuenca.IntensidadDeLluvia(TiempoDeConcentracion);
        }
        /// <summary>
        /// Passes straight through to the basin. It is handed to the Ven Te Chow engine as a method
        /// so that the engine picks the duration.
        /// </summary>
        internal double PrecipitacionDeLluvia(double TiempoDeConcentracion)
        {
            return Cuenca.PrecipitacionDeLluvia(TiempoDeConcentracion);
        }
    }
}
