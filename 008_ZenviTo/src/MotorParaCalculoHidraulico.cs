/*
 * Builds a working model of a drainage network from a Red and runs its hydraulic design on it. The
 * constructor copies the network constants and switches, wraps each ZenviTo.Pozo and ZenviTo.Tramo
 * in nested Pozo and Tramo objects, and adds a level Tramo for each regulation system; Tramo
 * constructors register themselves in their pozos' lists, and that is the only adjacency the model
 * has. IniciarCalculoGeneral then runs in a fixed order: it marks cabeza de atarjea tramos, builds
 * the start and discharge lists, and checks for cycles. It then clears and re-accumulates the
 * sanitary and pluvial quantities upstream from each discharge pozo, routes regulated point flows,
 * sizes diameters, and aligns inverts and crowns. Last, it writes arrastre, depths, diameters and
 * cotas back to the base objects. Every Tramo cota setter keeps crown, axis and invert apart by
 * the current Diametro, and errors are shown in message boxes tagged with the step that failed.
 */
using System;
using System.Collections.Generic;
using BraroMex;
using ZenviTo;
using System.Windows.Forms;
using System.Linq;

namespace ZenviTo
{
    /// <summary>
    /// Holds the static entry point Calcular together with the nested working model (DrenajeUrbano
    /// with its Pozo and Tramo classes) and three static flow formulas.
    /// </summary>
    internal class MotorParaCalculoHidraulico
    {
        /// <summary>
        /// Construction must finish before IniciarCalculoGeneral, because the constructor is what
        /// creates the pozos and tramos and links them. If the constructor hits an exception it
        /// only shows a message, so the calculation then runs on whatever pozos and tramos were
        /// built up to that point.
        /// </summary>
        internal static DrenajeUrbano Calcular(Red Red)
        {
            System.Diagnostics.Stopwatch Cronometro = new System.Diagnostics.Stopwatch();
            Cronometro.Start();
            var DU = new DrenajeUrbano(Red);
            Cronometro.Stop();
            // The calculation writes its results into the PozoBase and TramoBase objects it wraps,
            // so the Red passed in is changed in place as well as being reflected in the returned
            // model.
            DU.IniciarCalculoGeneral();
            return DU;
        }
        /// <summary>
        /// One calculation run over one network. It owns the lists of wrapped pozos and tramos and
        /// the network-wide constants and switches; every Tramo reads these live through its DU
        /// reference, so changing a switch here changes what all tramo properties return.
        /// </summary>
        internal class DrenajeUrbano
        {
            /// <summary>
            /// Source network; only the Red-only constructor sets it.
            /// </summary>
            public Red Red;

            #region BaseDeDatos

            /// <summary>
            /// Filled by AsignacionesDeListas and null until then; AlineacionInicial() and
            /// VerificarCiclos iterate it.
            /// </summary>
            public List<Pozo> PozosInicialesDeRedPluvial;
            public List<Pozo> PozosInicialesDeRedSanitaria;
            /// <summary>
            /// Roots of every upstream accumulation pass, filled by AsignacionesDeListas from
            /// TramosDescargaDeRedSanitaria; it must be assigned before AcumulacionesSanitarias or
            /// AcumulacionesPluviales run.
            /// </summary>
            public List<Pozo> PozosDescargaDeRedSanitaria;

            #endregion

            #region Propiedades auxiliares Conología

            /// <summary>
            /// Incremented once per call of AlineacionInicial(Pozo, Tramo), so after a run it
            /// counts how many pozo visits the alignment walk made, repeats included.
            /// </summary>
            public int cnt = 0;

            #endregion

            #region Propiedades Auxiliares Switch

            /// <summary>
            /// When one of these three switches is false, the matching Tramo getter
            /// (PoblacionLongitudinal, UnidadesDrenadas, GastosPuntualesSanitarios) returns 0 while
            /// the stored value is kept, so the term drops out of every sum without losing data.
            /// </summary>
            public bool BPoblacionLongitudinal = false;  //[F Switch] 
            public bool BUnidadesDrenadas = false;  //[F Switch] 
            public bool BGastoPuntual = false;  //[F Switch] 
            /// <summary>
            /// The same on/off rule applies to the pluvial point flows, including the GPPs added
            /// for regulation systems (GPPs_TOTALES returns 0 when this is false).
            /// </summary>
            public bool BGastoPuntualPluvial = false;  //[Switch Array]
            /// <summary>
            /// When false, GastoPuntualPluvialSimplificado reads 0 on every tramo.
            /// </summary>
            public bool BGastoPuntualPluvialSimplificado = false;  //[Switch Array]
            public bool BGastosDeRegulacion = false;  //[Switch Array]

            /// <summary>
            /// When true, AsignacionDeValoresMinimosATramos, CalcularDiametroComercial, Escalonar
            /// and AlineacionInicial() return at once. The Tramo constructor keeps the base
            /// NumeroDeTubos, and the write-back in IniciarCalculoGeneral only touches tramos whose
            /// base has CalculoHidraulicoHabilitado false.
            /// </summary>
            public bool RespetarCambiosDeUsuario = false;  //[F Switch]

            public bool Alineacion = false;  //[Switch Array]
            public bool Alineacion_CotaClave = false;  //[Switch Array]
            /// <summary>
            /// Invert alignment is the default; both constructors set exactly one of the three
            /// flags from Red.Alineacion, and any value other than 0, 1 or 2 leaves this default.
            /// </summary>
            public bool Alineacion_CotaArrastre = true;  //[Switch Array]
            public bool Alineacion_CotaEje = false;  //[Switch Array]

            /// <summary>
            /// These constants stay NaN until a Red constructor fills them; any formula read on a
            /// model built with the parameterless constructor yields NaN.
            /// </summary>
            public double CoeficienteDeSeguridadPoblacion = double.NaN;  //[Const]
            /// <summary>
            /// Stored as a fraction: the constructor divides the Red value by 1000, so 2 becomes
            /// 0.002, the unit that Pendiente and CalcularPuntoPorPendiente use.
            /// </summary>
            public double PendienteMinima = double.NaN;  //[Const]
            public double PoblacionDeProyecto = double.NaN;  //[Const]
            public double ColchonMinimo = double.NaN;  //[Const]
            /// <summary>
            /// Catalogue key of the smallest pipe; new synthetic tramos start with it, and sizing
            /// falls back to it when the maximum flow is not a finite number.
            /// </summary>
            public string ClaveDiametroMinimo = string.Empty;  //[Const]
            /// <summary>
            /// Stored as a fraction of the entered value divided by 100, e.g. 75 becomes 0.75,
            /// which multiplies dotation in the mean flow.
            /// </summary>
            public double AportacionPorPersona = double.NaN;  //[Const]
            public double DotacionPorPersona = double.NaN;  //[Const]
            /// <summary>
            /// Floor applied to the adopted mean and minimum flows and to GastoMaximoExtraordinario
            /// per tube.
            /// </summary>
            public double GastoMinimPorTramo = double.NaN;  //[Const]

            /// <summary>
            /// Project population spread evenly over the sanitary length, e.g. 5000 inhabitants
            /// over 2500 m gives 2 per metre. It is recomputed on every read by summing all tramos,
            /// and it becomes infinite or NaN when LongitudSanitaria is zero.
            /// </summary>
            public double DensidadDePoblacion
            {
                get
                {
                    return this.PoblacionDeProyecto / (this.LongitudSanitaria * 1D);
                }
            }

            /// <summary>
            /// Sum of every tramo length, regulation chambers included.
            /// </summary>
            public double LongitudTotal
            {
                get
                {
                    double l_Longitud = 0;
                    foreach (var Tramo in this.Tramos) l_Longitud = Tramo.Longitud + l_Longitud;
                    return l_Longitud;
                }
            }

            /// <summary>
            /// Leaves out regulation tramos and tramos that end at a chamber entry pozo, so those
            /// lengths get no share of the project population.
            /// </summary>
            public double LongitudSanitaria
            {
                get
                {
                    double l_Longitud = 0;
                    foreach (var Tramo in this.Tramos) if (!Tramo.esRegulacion && !Tramo.PozoFinal.esPozoEntrada) l_Longitud = Tramo.Longitud + l_Longitud;
                    return l_Longitud;
                }
            }

            /// <summary>
            /// Each Tramo.UnidadesDrenadas reads 0 when BUnidadesDrenadas is off, so this total is
            /// then 0 too.
            /// </summary>
            public double NumeroDeUnidadesDrenadas
            {
                get
                {
                    double l_Unidades = 0;
                    foreach (var Tramo in this.Tramos) l_Unidades = Tramo.UnidadesDrenadas + l_Unidades;
                    return l_Unidades;
                }
            }

            #endregion BaseDeDatos completada con propiedades

            #region Constructor

            /// <summary>
            /// Wrapped pozos in the order they were built. BuscarPozo and the List.Find calls
            /// return the first pozo whose Id matches, so a repeated Id hides every later pozo with
            /// that Id.
            /// </summary>
            public List<Pozo> Pozos = new List<Pozo>();  //[Inst Pozos] 104
            /// <summary>
            /// Every tramo in the model, the synthetic regulation tramos included; list order
            /// decides which tramo wins ties in the search helpers.
            /// </summary>
            public List<Tramo> Tramos = new List<Tramo>();

            public string NombreProyecto = string.Empty;  //[Var Caratula]
            public string Localidad = string.Empty;  //[Var Caratula]
            public string Municipio = string.Empty;  //[Var Caratula]
            public string Estado = string.Empty;  //[Var Caratula] 
            public string Archivo = string.Empty;  //[Var Caratula] 
            /// <summary>
            /// Set to the current day, formatted day/month/year, when the object is created.
            /// </summary>
            public string Fecha = DateTime.Today.ToString("dd/MM/yyyy");  //[Var Caratula]

            /// <summary>
            /// Regulation systems whose entry pozo was found; only the Red-only constructor fills
            /// it, and AsignacionDeGastosPuntualesPluviales walks it to route point flows.
            /// </summary>
            private List<SistemaDeRegulacion> SistemasDeRegulacion = new List<SistemaDeRegulacion>();

            /// <summary>
            /// Empty model with no Red, NaN constants and no pozos or tramos; it is only useful if
            /// the lists are filled by hand.
            /// </summary>
            public DrenajeUrbano()
            {
                this.Pozos = new List<Pozo>();
                this.Tramos = new List<Tramo>();
            }

            /// <summary>
            /// Builds the model from a whole Red. Seccion records the step in progress so the catch
            /// block can report where construction failed; the exception is not rethrown.
            /// </summary>
            public DrenajeUrbano(Red Red)
            {
                string Seccion = "[Const]";
                try
                {
                    this.Red = Red;

                    #region Constantes

                    this.NombreProyecto = Red.NombreDeProyecto;  //[Var Caratula]
                    this.Localidad = Red.Localidad;  //[Var Caratula]
                    this.Municipio = Red.Municipio;  //[Var Caratula]
                    this.Estado = Red.Estado;  //[Var Caratula] 
                    this.Archivo = "";  //[Var Caratula] 
                    this.ColchonMinimo = Red.ColchonMinimo;
                    // e.g. a Red value of 5 per thousand is stored as 0.005.
                    this.PendienteMinima = Red.PendienteMinima / 1000;
                    this.PoblacionDeProyecto = Red.PoblacionTotal;
                    this.GastoMinimPorTramo = Red.GastoMinimoPorTramo;

                    #endregion

                    Seccion = "[Switch]";

                    #region Switches

                    switch (Red.Alineacion)
                    {
                        case 0:
                            Alineacion_CotaArrastre = true;
                            Alineacion_CotaClave = false;
                            Alineacion_CotaEje = false;
                            break;

                        case 1:
                            Alineacion_CotaArrastre = false;
                            Alineacion_CotaClave = true;
                            Alineacion_CotaEje = false;
                            break;

                        case 2:
                            Alineacion_CotaArrastre = false;
                            Alineacion_CotaClave = false;
                            Alineacion_CotaEje = true;
                            break;

                        default:
                            break;
                    }

                    Seccion = "[F Switch]";

                    this.ClaveDiametroMinimo = Red.ClaveDeDiametro;
                    this.BGastoPuntual = Red.UsarGastosPuntualesSanitarios;
                    this.BUnidadesDrenadas = Red.UsarPoblacionPorUnidadesDrenadas;
                    this.BPoblacionLongitudinal = Red.UsarPoblacionPorLongitudAcumulada;
                    this.BGastoPuntualPluvial = Red.UsarGastosPuntualesPluviales;
                    this.BGastoPuntualPluvialSimplificado = Red.UsarGastoPuntualPluvialSimplificado;
                    this.DotacionPorPersona = Red.DotacionPorPersona;
                    this.CoeficienteDeSeguridadPoblacion = Red.CoeficienteDeSeguridad;
                    // e.g. 80 entered becomes 0.80.
                    this.AportacionPorPersona = Red.AportacionDeLongitudAcumulada / 100d;

                    #endregion

                    // Must be read before the tramos are built, because the Tramo constructor
                    // checks it to decide whether to keep the base NumeroDeTubos.
                    RespetarCambiosDeUsuario = Red.UsarCambiosDeUsuario;

                    Seccion = "[Inst Pozos]";

                    // Each wrapper copies only Id and Elevacion from its base; its tramo lists
                    // stay empty until the tramos below register themselves.
                    foreach (var Pozo in Red.Pozos) this.Pozos.Add(new Pozo(this, Pozo));

                    Seccion = "[Inst Tramos]";

                    foreach (var Tramo in Red.Tramos)
                    {
                        // A base tramo whose two end pozos both belong to a regulation system is
                        // skipped; the loop below builds one synthetic chamber tramo per system in
                        // its place.
                        if (Tramo.PozoFinal.TienePozoDeRegulacion & Tramo.PozoInicial.TienePozoDeRegulacion) continue;
                        // Ordinal Id match against the wrappers; a missing Id gives null, the
                        // Tramo constructor then throws when it registers itself, and the catch
                        // below ends construction.
                        var PozoInicial = this.Pozos.Find(P => P.Id.Equals(Tramo.PozoInicial.Id, StringComparison.Ordinal));
                        var PozoFinal = this.Pozos.Find(P => P.Id.Equals(Tramo.PozoFinal.Id, StringComparison.Ordinal));
                        // The Tramo constructor adds itself to PozoInicial.TramosPorPozoInicial
                        // and PozoFinal.TramosPorPozoFinal; this is where the network's adjacency
                        // is built.
                        Tramos.Add(new Tramo(this, PozoInicial, PozoFinal, Tramo));
                    }

                    Seccion = "[Reg]";

                    foreach (var Pozo in Red.Pozos)
                    {
                        Seccion = "[Inst Reg]" + Pozo.Id;
                        if (!Pozo.TienePozoDeRegulacion) continue;
                    }

                    // Each pozo that belongs to a regulation system leads to its system's entry
                    // and exit wrappers, and a chamber tramo is built between them if none exists
                    // yet.
                    foreach (Pozo Pozo in this.Pozos)
                    {
                        if (!Pozo.PozoBase.TienePozoDeRegulacion) continue;

                        var SistemaDeRegulacion = Pozo.PozoBase.PozoDeRegulacion.SistemaDeRegulacion;
                        // Both ends are looked up by the Id of the visita pozo linked to the
                        // system's entry and exit.
                        var PozoDeEntrada = this.BuscarPozo(SistemaDeRegulacion.PozoDeEntrada.PozoDeVisita.Id);
                        var PozoDeSalida = this.BuscarPozo(SistemaDeRegulacion.PozoDeSalida.PozoDeVisita.Id);

                        // If either end pozo is not part of this model, the system gets no chamber
                        // tramo and is not registered.
                        if (PozoDeEntrada == null | PozoDeSalida == null) continue;

                        // Both pozos of a system reach this point, so the lookup keeps a second
                        // chamber tramo from being built for the same pair.
                        if (this.BuscarTramo(PozoDeEntrada.Id, PozoDeSalida.Id) == null)
                        {
                            // Length is the plan distance between the two pozo centres. This
                            // constructor marks the entry and exit pozos and loads the chamber
                            // sizes when the system is enabled for calculation.
                            var NewTramo = new Tramo(this, PozoDeEntrada, PozoDeSalida, PozoDeEntrada.PozoBase.Centro.DistanceTo(PozoDeSalida.PozoBase.Centro));
                            // The crowns are set again here because inside the constructor they
                            // were set before esRegulacion was known, so the invert had been
                            // derived from the catalogue diameter. Now Diametro returns the
                            // chamber height, and both ends take CotaSuperior, so the chamber is
                            // level.
                            NewTramo.CotaClaveInicial = SistemaDeRegulacion.CotaSuperior;
                            NewTramo.CotaClaveFinal = SistemaDeRegulacion.CotaSuperior;
                            Tramos.Add(NewTramo);
                        }

                        // The chamber tramo built above marks its entry pozo whichever of the two
                        // pozos is met first. The system is therefore added when the loop reaches
                        // its entry pozo, and not when it reaches the exit one.
                        if (Pozo.esPozoEntrada) SistemasDeRegulacion.Add(SistemaDeRegulacion);
                    }
                }
                catch (Exception ex)
                {
                    // Shows the failing step and the exception details and returns normally,
                    // leaving a partly built model to the caller.
                    MessageBox.Show("Error: " + Seccion + "\n" + ex.Message + "\n" + ex.StackTrace + "\n" + ex.Source + "\n" + ex.HResult.ToString());
                }
            }

            /// <summary>
            /// Builds a model from an explicit tramo list and runs the calculation itself.
            /// RespetarCambiosDeUsuario is forced to true, so the sizing and alignment steps inside
            /// GenerarAlineacion all return early and the cotas stay as copied. No Red, header
            /// fields or regulation systems are set, and nothing is written back to base objects.
            /// </summary>
            public DrenajeUrbano(Red Red, List<ZenviTo.Tramo> Tramos)
            {
                #region 

                {
                    #region Constantes

                    this.ColchonMinimo = Red.ColchonMinimo;
                    this.PendienteMinima = Red.PendienteMinima / 1000;
                    this.PoblacionDeProyecto = Red.PoblacionTotal;
                    this.GastoMinimPorTramo = Red.GastoMinimoPorTramo;

                    #endregion

                    #region Switches
                    
                    switch (Red.Alineacion)
                    {
                        case 0:
                            Alineacion_CotaArrastre = true;
                            Alineacion_CotaClave = false;
                            Alineacion_CotaEje = false;
                            break;

                        case 1:
                            Alineacion_CotaArrastre = false;
                            Alineacion_CotaClave = true;
                            Alineacion_CotaEje = false;
                            break;

                        case 2:
                            Alineacion_CotaArrastre = false;
                            Alineacion_CotaClave = false;
                            Alineacion_CotaEje = true;
                            break;
                        default:
                            break;
                    }

                    this.ClaveDiametroMinimo = Red.ClaveDeDiametro;
                    this.BUnidadesDrenadas = Red.UsarPoblacionPorUnidadesDrenadas;
                    this.BPoblacionLongitudinal = Red.UsarPoblacionPorLongitudAcumulada;
                    this.BGastoPuntual = Red.UsarGastosPuntualesSanitarios;
                    this.BGastoPuntualPluvial = Red.UsarGastosPuntualesPluviales;
                    this.BGastoPuntualPluvialSimplificado = Red.UsarGastoPuntualPluvialSimplificado;
                    this.DotacionPorPersona = Red.DotacionPorPersona;
                    this.CoeficienteDeSeguridadPoblacion = Red.CoeficienteDeSeguridad;
                    this.AportacionPorPersona = Red.AportacionDeLongitudAcumulada / 100d;
                    this.GastoMinimPorTramo = Red.GastoMinimoPorTramo;
                    this.RespetarCambiosDeUsuario = true;

                    #endregion

                    // Pozos are gathered from the tramos of Red, not from the Tramos argument,
                    // with two entries per tramo.
                    List<ZenviTo.Pozo> Pozos = new List<ZenviTo.Pozo>();

                    Red.Tramos.ForEach(delegate (ZenviTo.Tramo Tramo)
                    {
                        Pozos.Add(Tramo.PozoInicial);
                        Pozos.Add(Tramo.PozoFinal);
                    });

                    // Distinct removes repeated pozos as ZenviTo.Pozo equality defines them; a
                    // pozo shared by several tramos would otherwise get several wrappers, and Find
                    // would only ever return the first.
                    Pozos = Pozos.Distinct().ToList();

                    foreach (var Pozo in Pozos) this.Pozos.Add(new Pozo(this, Pozo));
                    
                }

                #endregion

                // Each argument tramo is matched to wrappers by ordinal Id; an end pozo that no
                // tramo of Red uses gives null, and since this constructor has no try/catch, the
                // Tramo constructor's exception reaches the caller.
                foreach (var Tramo in Tramos)
                {
                    Pozo PozoInicial, PozoFinal;
                    PozoInicial = this.Pozos.Find(P => P.Id.Equals(Tramo.PozoInicial.Id, StringComparison.Ordinal));
                    PozoFinal = this.Pozos.Find(P => P.Id.Equals(Tramo.PozoFinal.Id, StringComparison.Ordinal));
                    this.Tramos.Add(new Tramo(this, PozoInicial, PozoFinal, Tramo));
                }

                // Same order as IniciarCalculoGeneral: cabeza flags first, because the lists and
                // every continuation helper read CabezaDeAtarjea.
                AsignarCabezaDeAtarjea();

                AsignacionesDeListas();

                // The cycle check must come before the accumulations, which recurse upstream with
                // no visited set and would not end on a cycle.
                if (VerificarCiclos())
                {
                    MessageBox.Show("La red contiene ciclos, verifique su diseño. \n", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    Cero();
                    AcumulacionesSanitarias();
                    AcumulacionesPluviales();

                    GenerarAlineacion();
                }
            }

            #endregion

            #region Busquedas en colecciones

            /// <summary>
            /// Linear, direction-sensitive search by ordinal Ids; returns the first tramo from
            /// PozoInicial to PozoFinal, or null, so callers that chain a member access on the
            /// result need the tramo to exist.
            /// </summary>
            public Tramo BuscarTramo(string PozoInicial, string PozoFinal)
            {
                foreach (var Tramo in this.Tramos) if (Tramo.PozoInicial.Id.Equals(PozoInicial, StringComparison.Ordinal) && Tramo.PozoFinal.Id.Equals(PozoFinal, StringComparison.Ordinal)) return Tramo;
                return null;
            }

            /// <summary>
            /// string.Equals(string) is an ordinal comparison; returns the first match or null.
            /// </summary>
            public Pozo BuscarPozo(string Id)
            {
                foreach (var Pozo in this.Pozos) if (Pozo.Id.Equals(Id)) return Pozo;
                return null;
            }

            #endregion

            #region Busqueda de Id de listas

            /// <summary>
            /// TramosDescargaDeRedSanitaria must be filled before PozosDescargaDeRedSanitaria,
            /// which is built from it. All five lists depend on CabezaDeAtarjea and on the entry
            /// and exit flags, so this call belongs after AsignarCabezaDeAtarjea.
            /// </summary>
            public void AsignacionesDeListas()
            {
                this.PozosInicialesDeRedPluvial = BuscarPozosInicialesDeRedPluvial();
                this.PozosInicialesDeRedSanitaria = BuscarPozosInicialesDeRedSanitaria();
                this.TramosDescargaDeRedSanitaria = BuscarTramosDescargaDeRedSanitaria();
                this.PozosDescargaDeRedSanitaria = BuscarPozosDescargaDeRedSanitaria();
                this.PozosDeRegulacion = BuscarPozosDeEntradaDeRegulacion();
            }

            /// <summary>
            /// A pozo counts as a network start when one of its outgoing tramos is a cabeza de
            /// atarjea or when no tramo ends at it.
            /// </summary>
            List<Pozo> PozosInicialesDeRed()
            {
                var Pozos = new List<Pozo>();
                foreach (Pozo Pozo in this.Pozos) if (Pozo.esPozoInicialDeRed) Pozos.Add(Pozo);
                return Pozos;
            }

            /// <summary>
            /// Uses esPozoInicialPluvial: chamber entry pozos, pozos with a cabeza tramo or a tramo
            /// into an entry pozo, and pozos with no incoming tramo.
            /// </summary>
            List<Pozo> BuscarPozosInicialesDeRedPluvial()
            {
                var Pozos = new List<Pozo>();
                foreach (Pozo Pozo in this.Pozos) if (Pozo.esPozoInicialPluvial) Pozos.Add(Pozo);
                return Pozos;
            }

            /// <summary>
            /// Uses esPozoInicialSanitario, which also counts every chamber exit pozo, so each exit
            /// starts its own sanitary walk.
            /// </summary>
            List<Pozo> BuscarPozosInicialesDeRedSanitaria()
            {
                var Pozos = new List<Pozo>();
                foreach (Pozo Pozo in this.Pozos) if (Pozo.esPozoInicialSanitario) Pozos.Add(Pozo);
                return Pozos;
            }

            /// <summary>
            /// One entry per discharge tramo, so a pozo reached by two discharge tramos appears
            /// twice. The accumulation passes assign rather than add, so running them twice from
            /// the same pozo gives the same values. On any exception, such as a null
            /// TramosDescargaDeRedSanitaria, it shows the details and returns null.
            /// </summary>
            List<Pozo> BuscarPozosDescargaDeRedSanitaria()
            {
                try
                {
                    List<Pozo> Pozos = new List<Pozo>();
                    foreach (Tramo Tramo in this.TramosDescargaDeRedSanitaria) Pozos.Add(Tramo.PozoFinal);
                    return Pozos;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.HResult.ToString() + " \n" + ex.InnerException?.ToString() + " \n" + ex.Message + " \n" + ex.Source + " \n" + ex.StackTrace);
                    return null;
                }
            }

            /// <summary>
            /// Collects the final pozo of each regulation tramo, which the chamber Tramo
            /// constructor marks esPozoSalida; on any exception it shows the details and returns
            /// null.
            /// </summary>
            List<Pozo> BuscarPozosDeEntradaDeRegulacion()
            {
                try
                {
                    List<Pozo> Pozos = new List<Pozo>();
                    foreach (Tramo Tramo in this.Tramos) if (Tramo.esRegulacion) Pozos.Add(Tramo.PozoFinal);
                    return Pozos;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.HResult.ToString() + " \n" + ex.InnerException?.ToString() + " \n" + ex.Message + " \n" + ex.Source + " \n" + ex.StackTrace);
                    return null;
                }
            }
            #endregion

            #region Listas de busquedas

            /// <summary>
            /// Discharge tramos of the sanitary network; null until AsignacionesDeListas runs.
            /// </summary>
            public List<Tramo> TramosDescargaDeRedSanitaria;
            public List<Tramo> BuscarTramosDescargaDeRedSanitaria()
            {
                try
                {
                    List<Tramo> Tramos = new List<Tramo>();
                    // & binds tighter than |, so a tramo qualifies when its end pozo has no
                    // sanitary continuation and is not a chamber entry, or when its end pozo has a
                    // tramo into a chamber entry. The pozos just upstream of each chamber
                    // therefore become accumulation roots of their own.
                    foreach (Tramo Tramo in this.Tramos) if (Tramo.PozoFinal.esPozoDescargaSanitario & !Tramo.PozoFinal.esPozoEntrada | Tramo.PozoFinal.esPozoInicialPluvialAdyacente) Tramos.Add(Tramo);
                    return Tramos;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.HResult.ToString() + " \n" + ex.InnerException?.ToString() + " \n" + ex.Message + " \n" + ex.Source + " \n" + ex.StackTrace);
                    return null;
                }
            }

            #endregion

            #region Asignaciones de cabezas de atarjea

            /// <summary>
            /// At a pozo with two or more eligible outgoing tramos (not into a chamber entry and
            /// not already cabeza), every one is marked cabeza except the first with the steepest
            /// computed ground slope, which stays the continuation. Example: slopes 0.004, 0.010,
            /// 0.010 leave only the second as continuation. Tramos already marked are left out, so
            /// a second run changes nothing.
            /// </summary>
            public void AsignarCabezaDeAtarjea()
            {
                foreach (Pozo Pozo in this.Pozos)
                {
                    var TramosPorPozoInicial = Pozo.TramosPorPozoInicial;
                    var TramosPermitidos = new List<Tramo>();
                    foreach (Tramo Tramo in TramosPorPozoInicial) if (!Tramo.PozoFinal.esPozoEntrada & !Tramo.CabezaDeAtarjea) TramosPermitidos.Add(Tramo);

                    #region AsignacionesYRevisiones

                    if (TramosPermitidos.Count > 1)
                    {
                        // PendienteDeTerrenoCalculada floors each slope at PendienteMinima, so
                        // uphill or flat tramos tie at the minimum; e.g. -0.01 and 0.001 with a
                        // minimum of 0.002 both count as 0.002, and the first in list order is
                        // kept.
                        double PendienteMaxima = TramosPermitidos[0].PendienteDeTerrenoCalculada;
                        foreach (Tramo TP in TramosPermitidos) if (TP.PendienteDeTerrenoCalculada > PendienteMaxima) PendienteMaxima = TP.PendienteDeTerrenoCalculada;
                        foreach (Tramo TramoPermitido in TramosPermitidos) if (!TramoPermitido.PozoFinal.esPozoEntrada) TramoPermitido.CabezaDeAtarjea = true;
                        // The exact == comparison matches because PendienteMaxima was taken from
                        // the same computed values; break keeps only one tramo unmarked when
                        // several tie.
                        foreach (Tramo Tramo in TramosPermitidos) if (Tramo.PendienteDeTerrenoCalculada == PendienteMaxima & !Tramo.PozoFinal.esPozoEntrada) { Tramo.CabezaDeAtarjea = false; break; }
                    }

                    #endregion
                }
            }


            #endregion

            #region Verificación de ciclos en la red

            /// <summary>
            /// From each sanitary start pozo it walks the first sanitary continuation of each pozo
            /// downstream. A walk longer than the number of pozos must have repeated one, so it
            /// reports a cycle. Only the first continuation of each pozo is followed.
            /// </summary>
            public bool VerificarCiclos()
            {
                var PozosIniciales = this.PozosInicialesDeRedSanitaria;
                foreach (var PI in PozosIniciales)
                {
                    var PozosRuta = new List<Pozo>();
                    PozosRuta.Add(PI);
                    // Pigeonhole test: with 5 pozos, a walk that reaches 6 entries has visited
                    // some pozo twice.
                    if (VeficaCiclosSanitario(PozosRuta).Count > Pozos.Count)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Appends the first sanitary continuation of the last pozo and recurses; it stops at a
            /// pozo with no continuation or once the list is longer than Pozos, so recursion depth
            /// is at most Pozos.Count + 1.
            /// </summary>
            public List<Pozo> VeficaCiclosSanitario(List<Pozo> pozos)
            {
                var PozoActual = pozos.Last();
                var Continuaciones = PozoActual.PozoContinuacionSanitario;
                if (Continuaciones.Count > 0) pozos.Add(Continuaciones[0]);
                if (Continuaciones.Count == 0 | pozos.Count > this.Pozos.Count) return pozos; else
                    return VeficaCiclosSanitario(pozos);
            }

            /// <summary>
            /// Appends the first pluvial continuation of the last pozo and then continues the walk
            /// through VeficaCiclosSanitario, with the same stop rules.
            /// </summary>
            public List<Pozo> VeficaCiclosPluvial(List<Pozo> pozos)
            {
                var PozoActual = pozos.Last();
                var Continuaciones = PozoActual.PozoContinuacionPluvial;
                if (Continuaciones.Count > 0) pozos.Add(Continuaciones[0]);
                if (Continuaciones.Count == 0 | pozos.Count > this.Pozos.Count) return pozos; else
                    return VeficaCiclosSanitario(pozos);
            }

            #endregion            

            #region CalculoGeneralDioramonicoLINQ | Wakakakakak -_- X´c

            /// <summary>
            /// Full calculation on a constructed model. Each step depends on the flags, lists or
            /// flows the one before it produces, so the order below must be kept. Unlike the
            /// constructor, the catch shows the failing step and rethrows. A cycle stops the run
            /// with a warning and no write-back.
            /// </summary>
            public void IniciarCalculoGeneral()
            {
                string Seccion = "Init";
                try
                {
                    #region Asignaciones de cabezas de atarjea
                    Seccion = "[Asg CT]";
                    AsignarCabezaDeAtarjea();
                    #endregion

                    #region Asignaciones de listas
                    Seccion = "[Asg List]";
                    AsignacionesDeListas();
                    #endregion

                    #region Ciclos
                    Seccion = "[Ciclos]";
                    if (VerificarCiclos())
                    { MessageBox.Show("Existen ciclos en la red, verifique su diseño", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                    #endregion

                    #region Calculo por acumulaciones

                    Seccion = "[Cero]";
                    // Clears tributary and accumulated values first; the passes only write tramos
                    // reachable from a discharge pozo, so any other tramo keeps 0 rather than NaN
                    // or a value from an earlier run.
                    Cero();
                    Seccion = "[Ac SAN]";
                    AcumulacionesSanitarias();
                    Seccion = "[Ac REG]";
                    // Must run before AcumulacionesPluviales: it adds the GPP entries and sets
                    // GastoPicoRegulacion on chamber tramos, which GastoSalidaPico reads when the
                    // pluvial pass reaches a chamber exit.
                    AsignacionDeGastosPuntualesPluviales();
                    Seccion = "[Ac PLV]";
                    AcumulacionesPluviales();
                    Seccion = "[Al]";
                    // Alignment comes last because diameter sizing uses GastoMaximoExtraordinario,
                    // which needs the accumulated values.
                    this.GenerarAlineacion();
                    #endregion

                    Seccion = "[Pozos]";
                    // Wrappers built without a base pozo have no PozoBase and are skipped.
                    foreach (Pozo Pozo in this.Pozos)
                    {
                        if (Pozo.PozoBase == null) continue;
                        Pozo.PozoBase.Arrastre = Pozo.Arrastre;
                        // Depth is ground elevation minus the pozo's lowest invert, e.g. 102.50 −
                        // 100.30 = 2.20.
                        Pozo.PozoBase.Profundidad = Pozo.Elevacion - Pozo.Arrastre;
                    }

                    Seccion = "[Tramos]";

                    foreach (Tramo Tramo in this.Tramos)
                    {
                        // Only the synthetic chamber tramos have no TramoBase; their results go to
                        // the regulation system and to its pozos.
                        if (Tramo.TramoBase == null)
                        {
                            if (Tramo.esRegulacion)
                            {
                                SistemaDeRegulacion SR1 = Tramo.PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion;
                                // Floor level of the chamber, the invert less the plantilla, e.g.
                                // 98.00 − 0.30 = 97.70.
                                var CotaPlantilla = Tramo.CotaArrastreInicial - Tramo.PlantillaDeRegulacion;
                                SR1.CotaSuperior = Tramo.CotaClaveInicial;
                                SR1.CotaInferior = Tramo.CotaArrastreInicial;

                                // Unless user changes are respected, the entry pozo's base takes
                                // the lower of its computed arrastre and the chamber floor.
                                if (!RespetarCambiosDeUsuario) Tramo.PozoInicial.PozoBase.Arrastre = Tramo.PozoInicial.Arrastre > CotaPlantilla ? CotaPlantilla : Tramo.PozoInicial.Arrastre;
                                var PS = Tramo.PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion.PozoDeSalida;
                                // When the system's exit has no linked visita pozo, the arrastre
                                // and depth are stored on the exit record itself; otherwise on the
                                // visita pozo, taking the lower of the chamber floor and the tramo
                                // end pozo's arrastre.
                                if (Tramo.PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion.PozoDeSalida.PozoDeVisita == null)
                                {
                                    PS.Arrastre = CotaPlantilla;
                                    PS.Profundidad = PS.Elevacion - PS.Arrastre;
                                }
                                else
                                {
                                    PS.PozoDeVisita.Arrastre = Tramo.PozoFinal.Arrastre > CotaPlantilla ? CotaPlantilla : Tramo.PozoFinal.Arrastre;
                                    PS.PozoDeVisita.Profundidad = PS.PozoDeVisita.Elevacion - PS.PozoDeVisita.Arrastre;
                                }

                                if (!RespetarCambiosDeUsuario)
                                {
                                    Tramo.PozoInicial.PozoBase.Arrastre = Tramo.PozoInicial.Arrastre > CotaPlantilla ? CotaPlantilla : Tramo.PozoInicial.Arrastre;
                                    Tramo.PozoInicial.PozoBase.Profundidad = Tramo.PozoInicial.Elevacion - Tramo.PozoInicial.PozoBase.Arrastre;
                                }
                            }
                        }
                        else if (!RespetarCambiosDeUsuario || !Tramo.TramoBase.CalculoHidraulicoHabilitado)
                        {
                            Tramo.TramoBase.ClaveDeDiametro = Tramo.ClaveDeDiametro;
                            Tramo.TramoBase.CoeficienteDeRugosidad = Tramo.CoeficienteDeRugosidad;
                            // Slope goes back to per-thousand, the reverse of the /1000 on read,
                            // e.g. 0.005 becomes 5.
                            Tramo.TramoBase.Pendiente = Tramo.Pendiente * 1000;
                            Tramo.TramoBase.NumeroDeTubos = Tramo.NumeroDeTubos;

                            Tramo.TramoBase.CotaArrastreInicial = Tramo.CotaArrastreInicial;
                            Tramo.TramoBase.CotaArrastreFinal = Tramo.CotaArrastreFinal;

                            Tramo.TramoBase.CotaClaveInicial = Tramo.CotaClaveInicial;
                            Tramo.TramoBase.CotaClaveFinal = Tramo.CotaClaveFinal;
                            Tramo.TramoBase.CalculoHidraulicoHabilitado = true;
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Seccion + " | " + ex.HResult.ToString() + " \n" + ex.InnerException?.ToString() + " \n" + ex.Message + " \n" + ex.Source + " \n" + ex.StackTrace); throw;
                }
            }

            /// <summary>
            /// Resets every tributary and accumulated sanitary and pluvial total on every tramo so
            /// the accumulation passes start from zero.
            /// </summary>
            public void Cero()
            {
                foreach (var Tramo in this.Tramos)
                {
                    Tramo.LongitudTributaria = 0;
                    Tramo.PoblacionLongitudinalTributaria = 0;
                    Tramo.GastosPuntualesSanitariosTributarios = 0;
                    Tramo.UnidadesDrenadasTributarias = 0;
                    Tramo.PoblacionPorUnidadesDrenadasTributaria = 0;
                    Tramo.GastoPuntualPluvialSimplificadoTributario = 0;
                    Tramo.GastosPuntualesPluvialesTributarios = 0;

                    Tramo.LongitudAcumulada = 0;
                    Tramo.PoblacionLongitudinalAcumulada = 0;
                    Tramo.GastosPuntualesSanitariosAcumulados = 0;
                    Tramo.UnidadesDrenadasAcumuladas = 0;
                    Tramo.PoblacionPorUnidadesDrenadasAcumuladas = 0;
                    Tramo.GastoPuntualPluvialSimplificadoAcumulado = 0;
                    Tramo.GastosPuntualesPluvialesAcumulados = 0;
                }
            }

            #region Acumulaciones sanitarias

            /// <summary>
            /// Runs the five sanitary accumulations from each discharge pozo; each pass overwrites
            /// its own pair of fields on the tramos it reaches.
            /// </summary>
            public void AcumulacionesSanitarias()
            {
                var PozosDescargaDeRedSanitaria = this.PozosDescargaDeRedSanitaria;
                foreach (var PozoDescarga in PozosDescargaDeRedSanitaria)
                {
                    CalcularLongitudAcumulada(PozoDescarga);
                    CalcularPoblacionLongitudinalAcumulada(PozoDescarga);
                    CalcularPoblacionUnidadesDrenadasAcumulada(PozoDescarga);
                    CalcularUnidadesDrenadasAcumulada(PozoDescarga);
                    CalcularGastosPuntualSanitarioAcumulados(PozoDescarga);
                }

                // Tramos that start or end at a chamber entry pozo are then set to zero
                // accumulated length and population, whatever the passes wrote.
                foreach (var Tramo in this.Tramos) if (Tramo.PozoFinal.esPozoEntrada | Tramo.PozoInicial.esPozoEntrada) { Tramo.LongitudAcumulada = 0; Tramo.PoblacionLongitudinalAcumulada = 0; }
            }

            #endregion

            #region Acumulaciones pluviales

            /// <summary>
            /// Filled by AsignacionesDeListas through BuscarPozosDeEntradaDeRegulacion.
            /// </summary>
            public List<Pozo> PozosDeRegulacion;
            /// <summary>
            /// Runs the three pluvial accumulations from the same discharge pozos as the sanitary
            /// ones; it relies on GastoPicoRegulacion having been set on the chamber tramos first.
            /// </summary>
            private void AcumulacionesPluviales()
            {
                var PozosDescargaDeRedSanitaria = this.PozosDescargaDeRedSanitaria;
                foreach (var PozoDescarga in PozosDescargaDeRedSanitaria)
                {
                    CalcularGastosPluvialesSimplificadosAcumulados(PozoDescarga);
                    CalcularGastosPuntualesPluvialesAcumulados(PozoDescarga);
                    CalcularGastosPuntualesPluvialesNoAsignadosAcumulados(PozoDescarga);
                }
            }
            #endregion

            #region Verificaciones

            /// <summary>
            /// Scans a local list that is created empty just above the loop, so the loop body never
            /// runs and the method returns true.
            /// </summary>
            public bool VerificarConeccionesConSistemasDeRegulacion()
            {
                bool res = true;
                List<Pozo> PozosConRegulacion = new List<Pozo>();

                foreach (Pozo Pozo in PozosConRegulacion)
                {
                    if (Pozo.PozoBase.TienePozoDeRegulacion)
                    {
                        if (Pozo.PozoBase.PozoDeRegulacion.EsSalida) continue;
                        var SistemaDeRegulacion = Pozo.PozoBase.PozoDeRegulacion.SistemaDeRegulacion;
                        foreach (var GPPSR in SistemaDeRegulacion.Tramos)
                        {
                            if (ConeccionEntrePozos(GPPSR.PozoFinal.Id, SistemaDeRegulacion.PozoDeEntrada.Id))
                            {
                                res = false;
                                var mensaje = "No existe conección entre los gastos de diseño en el tramo [" + GPPSR.PozoInicial?.ToString() + " - " + GPPSR.PozoFinal?.ToString() + "] y el Sistema de Regulación [" + SistemaDeRegulacion.Sufijo + "] en el Pozo [" + SistemaDeRegulacion.PozoDeEntrada.Id + "] Verifique su diseño.";
                            }
                        }
                    }
                }
                return res;
            }

            #region Coneccion entre pozos

            /// <summary>
            /// Walks downstream through PozoContinuacion, recursing into each continuation pozo;
            /// Res becomes true only when PozoDestino is a direct continuation of PozoOrigen.
            /// </summary>
            public bool ConeccionEntrePozos(Pozo PozoOrigen, Pozo PozoDestino)
            {
                bool Res = false;
                var Continuaciones = PozoOrigen.PozoContinuacion;
                foreach (Pozo Continuacion in Continuaciones)
                {
                    if (PozoDestino.Id.Equals(Continuacion.Id)) Res = true; else
                        ConeccionEntrePozos(Continuacion, PozoDestino);
                }
                return Res;
            }

            /// <summary>
            /// Id-based form of the walk: an unknown origin Id shows a message and returns false;
            /// otherwise true only when the destination Id is a direct continuation of the origin.
            /// </summary>
            public bool ConeccionEntrePozos(string PozoOrigenID, string PozoDestinoID)
            {
                Pozo PO = Pozos.Find(P => P.Id.Equals(PozoOrigenID, StringComparison.Ordinal));
                if (PO == null) { MessageBox.Show("error"); return false; }

                bool Res = false;
                var Continuaciones = PO.PozoContinuacion;
                foreach (Pozo Continuacion in Continuaciones)
                {
                    if (PozoDestinoID.Equals(Continuacion.Id)) Res = true; else
                        ConeccionEntrePozos(Continuacion.Id, PozoDestinoID);
                }
                return Res;
            }

            #endregion

            #endregion

            #region Calculos by LINQ

            #region Poblacionales

            #region Poblacion acumulada

            #region Longitud

            /// <summary>
            /// Returns DensidadDePoblacion, so it is also recomputed over all tramos on each call.
            /// </summary>
            public double CalcularDensidadDePoblacion()
            {
                return this.DensidadDePoblacion;
            }

            /// <summary>
            /// Accumulates length from every discharge pozo and zeroes tramos touching a chamber
            /// entry. It then runs again from each entry pozo with predecessors, so the tramos
            /// feeding a chamber get their accumulated length back.
            /// </summary>
            public void CalcularLongitudAcumulada()
            {
                var PozosDescargaDeRedSanitaria = this.PozosDescargaDeRedSanitaria;
                foreach (var PozoDescarga in PozosDescargaDeRedSanitaria)
                {
                    CalcularLongitudAcumulada(PozoDescarga);
                }

                foreach (var Tramo in this.Tramos) if (Tramo.PozoFinal.esPozoEntrada | Tramo.PozoInicial.esPozoEntrada) Tramo.LongitudAcumulada = 0;

                foreach (var Pozo in Pozos)
                {
                    if (Pozo.esPozoEntrada && Pozo.PozosAnteriores.Count > 0)
                    {
                        CalcularLongitudAcumulada(Pozo);
                    }
                }
            }

            /// <summary>
            /// For each tramo ending at Pozo, the accumulated value is its own length plus
            /// everything that accumulates into its start pozo. The recursion stops at a cabeza
            /// tramo, at a tramo leaving a chamber exit, or at a pozo with nothing upstream;
            /// tributary is accumulated minus own. The method returns the sum over the incoming
            /// tramos. Example: A→B 50 m, B→C 40 m and D→C 30 m give 90 (tributary 50) and 30 from
            /// C, returning 120.
            /// </summary>
            public double CalcularLongitudAcumulada(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double PoblacionAnterior = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        // A cabeza tramo takes only its own length because the upstream of its
                        // start pozo flows out through that pozo's other continuation, where it is
                        // counted; at most one such continuation exists after
                        // AsignarCabezaDeAtarjea, so no branch is counted twice.
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | Tramo.PozoInicial.PozosAnteriores.Count == 0)
                            PoblacionAnterior = Tramo.Longitud + PoblacionAnterior;
                        else
                            PoblacionAnterior = Tramo.Longitud + CalcularLongitudAcumulada(Tramo.PozoInicial) + PoblacionAnterior;
                        Tramo.LongitudAcumulada = PoblacionAnterior;
                        Tramo.LongitudTributaria = PoblacionAnterior - Tramo.Longitud;
                        Sumatoria += PoblacionAnterior;
                        // Reset so the next incoming tramo starts its own sum; Sumatoria keeps the
                        // running total that the recursive caller adds.
                        PoblacionAnterior = 0;
                    }
                }
                return Sumatoria;
            }

            #endregion

            #region Poblacion

            /// <summary>
            /// Runs only the longitudinal population pass from each discharge pozo.
            /// </summary>
            public void CalcularPoblacionAcumuladaOLD()
            {
                var PozosDescargaDeRedSanitaria = this.PozosDescargaDeRedSanitaria;
                foreach (var PozoDescarga in PozosDescargaDeRedSanitaria)
                {
                    CalcularPoblacionLongitudinalAcumulada(PozoDescarga);
                }
            }

            /// <summary>
            /// Same recursion as CalcularLongitudAcumulada for population. Each tramo's own
            /// population is first set to length times DensidadDePoblacion, e.g. 40 m at 2 per
            /// metre is 80, replacing the value the constructor took from the base. One more case
            /// stops the recursion: a tramo into a chamber entry from a pozo next to it.
            /// </summary>
            double CalcularPoblacionLongitudinalAcumulada(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double PoblacionAnterior = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        // Writes the backing field through the setter; the getter still returns 0
                        // while BPoblacionLongitudinal is off, which makes the whole accumulation
                        // 0.
                        Tramo.PoblacionLongitudinal = Tramo.Longitud * DensidadDePoblacion;
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | Tramo.PozoInicial.PozosAnteriores.Count == 0 | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & Tramo.PozoFinal.esPozoEntrada))
                        {
                            PoblacionAnterior = Tramo.PoblacionLongitudinal + PoblacionAnterior;
                        }
                        else
                            PoblacionAnterior = Tramo.PoblacionLongitudinal + CalcularPoblacionLongitudinalAcumulada(Tramo.PozoInicial) + PoblacionAnterior;
                        Tramo.PoblacionLongitudinalAcumulada = PoblacionAnterior;
                        Tramo.PoblacionLongitudinalTributaria = PoblacionAnterior - Tramo.PoblacionLongitudinal;
                        Sumatoria += PoblacionAnterior;
                        PoblacionAnterior = 0;
                    }
                }
                return Sumatoria;
            }

            /// <summary>
            /// Same recursion for the population derived from drained units,
            /// PoblacionPorUnidadesDrenadas (units times DensidadPorUnidadDrenada), with the same
            /// stop cases as the longitudinal population.
            /// </summary>
            double CalcularPoblacionUnidadesDrenadasAcumulada(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double PoblacionAnterior = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | Tramo.PozoInicial.PozosAnteriores.Count == 0 | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & Tramo.PozoFinal.esPozoEntrada))
                            PoblacionAnterior = Tramo.PoblacionPorUnidadesDrenadas + PoblacionAnterior;
                        else
                            PoblacionAnterior = Tramo.PoblacionPorUnidadesDrenadas + CalcularPoblacionUnidadesDrenadasAcumulada(Tramo.PozoInicial) + PoblacionAnterior;
                        Tramo.PoblacionPorUnidadesDrenadasAcumuladas = PoblacionAnterior;
                        Tramo.PoblacionPorUnidadesDrenadasTributaria = PoblacionAnterior - Tramo.PoblacionPorUnidadesDrenadas;
                        Sumatoria += PoblacionAnterior;
                        PoblacionAnterior = 0;
                    }
                }
                return Sumatoria;
            }
            #endregion

            #endregion

            #endregion

            #region Gastos puntuales

            /// <summary>
            /// Same recursion summing the raw drained units, stored as UnidadesDrenadasAcumuladas
            /// and UnidadesDrenadasTributarias.
            /// </summary>
            double CalcularUnidadesDrenadasAcumulada(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double GPAnterior = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | Tramo.PozoInicial.PozosAnteriores.Count == 0 | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & Tramo.PozoFinal.esPozoEntrada))
                            GPAnterior = Tramo.UnidadesDrenadas + GPAnterior;
                        else
                            GPAnterior = Tramo.UnidadesDrenadas + CalcularUnidadesDrenadasAcumulada(Tramo.PozoInicial) + GPAnterior;
                        Tramo.UnidadesDrenadasAcumuladas = GPAnterior;
                        Tramo.UnidadesDrenadasTributarias = GPAnterior - Tramo.UnidadesDrenadas;
                        Sumatoria += GPAnterior;
                        GPAnterior = 0;
                    }
                }
                return Sumatoria;
            }

            /// <summary>
            /// Same recursion for sanitary point flows; every value reads 0 when BGastoPuntual is
            /// off.
            /// </summary>
            double CalcularGastosPuntualSanitarioAcumulados(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double GPAnterior = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | Tramo.PozoInicial.PozosAnteriores.Count == 0 | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & Tramo.PozoFinal.esPozoEntrada))
                            GPAnterior = Tramo.GastosPuntualesSanitarios + GPAnterior;
                        else
                            GPAnterior = Tramo.GastosPuntualesSanitarios + CalcularGastosPuntualSanitarioAcumulados(Tramo.PozoInicial) + GPAnterior;
                        Tramo.GastosPuntualesSanitariosAcumulados = GPAnterior;
                        Tramo.GastosPuntualesSanitariosTributarios = GPAnterior - Tramo.GastosPuntualesSanitarios;
                        Sumatoria += GPAnterior;
                        GPAnterior = 0;
                    }
                }
                return Sumatoria;
            }
            #endregion

            #region Longitud

            /// <summary>
            /// Length accumulation with different stop cases: a cabeza tramo, a tramo starting at a
            /// chamber entry, or a tramo into an entry from the pozo next to it; a pozo with
            /// nothing upstream simply contributes 0 through the recursion.
            /// </summary>
            double CalcularAcumulacionDeGastosSanitarios(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double PoblacionAnterior = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoEntrada | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & Tramo.PozoFinal.esPozoEntrada))
                            PoblacionAnterior = Tramo.Longitud + PoblacionAnterior;
                        else
                            PoblacionAnterior = Tramo.Longitud + CalcularAcumulacionDeGastosSanitarios(Tramo.PozoInicial) + PoblacionAnterior;
                        Tramo.LongitudAcumulada = PoblacionAnterior;
                        Tramo.LongitudTributaria = PoblacionAnterior - Tramo.Longitud;
                        Sumatoria += PoblacionAnterior;
                        PoblacionAnterior = 0;
                    }
                }
                return Sumatoria;
            }
            #endregion

            #region Presipitaciones

            /// <summary>
            /// Same recursion for the simplified pluvial flow, with the same stop cases as the
            /// population passes.
            /// </summary>
            double CalcularGastosPluvialesSimplificadosAcumulados(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double GP = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | Tramo.PozoInicial.PozosAnteriores.Count == 0 | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & Tramo.PozoFinal.esPozoEntrada))
                            GP = Tramo.GastoPuntualPluvialSimplificado + GP;
                        else
                            GP = Tramo.GastoPuntualPluvialSimplificado + CalcularGastosPluvialesSimplificadosAcumulados(Tramo.PozoInicial) + GP;
                        Tramo.GastoPuntualPluvialSimplificadoAcumulado = GP;
                        Tramo.GastoPuntualPluvialSimplificadoTributario = GP - Tramo.GastoPuntualPluvialSimplificado;
                        Sumatoria += GP;
                        GP = 0;
                    }
                }
                return Sumatoria;
            }

            /// <summary>
            /// Same recursion for pluvial point flows. At a stopping tramo it also adds its start
            /// pozo's GastoSalidaPico for that tramo, so a chamber's regulated outflow enters the
            /// tramo leaving the chamber exit. Example: own 5, peak 40 gives 45. Here the pozo next
            /// to a chamber counts as a stop only when the tramo does not end at the entry.
            /// </summary>
            double CalcularGastosPuntualesPluvialesAcumulados(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double GP = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & !Tramo.PozoFinal.esPozoEntrada) | Tramo.PozoInicial.PozosAnteriores.Count == 0)
                        {
                            GP = Tramo.GastosPuntualesPluviales + GP + Tramo.PozoInicial.GastoSalidaPico(Tramo);
                        }
                        else
                            GP = Tramo.GastosPuntualesPluviales + CalcularGastosPuntualesPluvialesAcumulados(Tramo.PozoInicial) + GP;
                        Tramo.GastosPuntualesPluvialesAcumulados = GP;
                        Tramo.GastosPuntualesPluvialesTributarios = GP - Tramo.GastosPuntualesPluviales;
                        Sumatoria += GP;
                        GP = 0;
                    }
                }
                return Sumatoria;
            }

            /// <summary>
            /// Same as the point-flow pass, but it fills the NoAsignados accumulated and tributary
            /// fields, and it uses the population passes' stop case for tramos entering a chamber
            /// entry.
            /// </summary>
            double CalcularGastosPuntualesPluvialesNoAsignadosAcumulados(Pozo Pozo)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double GP = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & Tramo.PozoFinal.esPozoEntrada) | Tramo.PozoInicial.PozosAnteriores.Count == 0)
                        {
                            GP = Tramo.GastosPuntualesPluvialesNoAsignados + GP + Tramo.PozoInicial.GastoSalidaPico(Tramo);
                        }
                        else
                            GP = Tramo.GastosPuntualesPluvialesNoAsignados + CalcularGastosPuntualesPluvialesNoAsignadosAcumulados(Tramo.PozoInicial) + GP;
                        Tramo.GastosPuntualesPluvialesNoAsignadosAcumulados = GP;
                        Tramo.GastosPuntualesPluvialesNoAsignadosTributarios = GP - Tramo.GastosPuntualesPluvialesNoAsignados;
                        Sumatoria += GP;
                        GP = 0;
                    }
                }
                return Sumatoria;
            }

            /// <summary>
            /// Same pass as the single-argument overload, using the population passes' stop case
            /// for tramos into a chamber entry; IdSistema is only handed down the recursion.
            /// </summary>
            double CalcularGastosPuntualesPluvialesAcumulados(Pozo Pozo, string IdSistema)
            {
                var PozosAnteriores = Pozo.PozosAnteriores;
                var TramosAnteriores = Pozo.TramosAnteriores;
                double GP = 0;
                double Sumatoria = 0;
                if (PozosAnteriores.Count > 0)
                {
                    foreach (var Tramo in TramosAnteriores)
                    {
                        if (Tramo.CabezaDeAtarjea | Tramo.PozoInicial.esPozoSalida | (Tramo.PozoInicial.esPozoInicialPluvialAdyacente & Tramo.PozoFinal.esPozoEntrada) | Tramo.PozoInicial.PozosAnteriores.Count == 0)
                        {
                            GP = Tramo.GastosPuntualesPluviales + GP + Tramo.PozoInicial.GastoSalidaPico(Tramo);
                        }
                        else
                            GP = Tramo.GastosPuntualesPluviales + CalcularGastosPuntualesPluvialesAcumulados(Tramo.PozoInicial, IdSistema) + GP;
                        Tramo.GastosPuntualesPluvialesAcumulados = GP;
                        Tramo.GastosPuntualesPluvialesTributarios = GP - Tramo.GastosPuntualesPluviales;
                        Sumatoria += GP;
                        GP = 0;
                    }
                }
                return Sumatoria;
            }


            #endregion

            /// <summary>
            /// Depth-first search upstream from Pozo for PozoBuscado, skipping cabeza tramos and
            /// tramos that leave a chamber exit. Tramos are appended as the recursion unwinds, so
            /// the list runs from the tramo next to the target down to the tramo entering Pozo.
            /// Example: P→Q→R searched from R for P gives [P→Q, Q→R]. It returns as soon as the
            /// shared list is non-empty.
            /// </summary>
            public List<Tramo> RutaPozoAPozo(List<Tramo> Ruta, Pozo Pozo, Pozo PozoBuscado)
            {
                var TramosAnteriores = Pozo.TramosAnteriores;
                foreach (var TA in TramosAnteriores)
                {
                    if (TA.CabezaDeAtarjea | TA.PozoInicial.esPozoSalida) continue;
                    if (TA.PozoInicial.Id.Equals(PozoBuscado.Id))
                    {
                        Ruta.Add(TA);
                    }
                    else
                    {
                        if (RutaPozoAPozo(Ruta, TA.PozoInicial, PozoBuscado).Count > 0) Ruta.Add(TA);
                    }
                    // The check is on the shared list, so a caller that passes a non-empty list
                    // gets it back after the first incoming tramo is examined.
                    if (Ruta.Count > 0)
                    {
                        return Ruta;
                    }
                }
                return Ruta;
            }

            /// <summary>
            /// For each regulated pozo of the given Red, adds a GPP entry to the matching tramo for
            /// each of its system's point flows, both on tramos and on cuencas. BuscarTramo returns
            /// null when the tramo is missing, and the following member access then throws.
            /// </summary>
            public void CargaDeGastosPuntuales2(Red DU)
            {
                foreach (var Pozo in DU.Pozos)
                {
                    if (Pozo.TienePozoDeRegulacion)
                    {
                        foreach (var GPPSR in Pozo.PozoDeRegulacion.SistemaDeRegulacion.GastosPuntualesPluvialesEnTramo)
                        {
                            var Tramo = BuscarTramo(GPPSR.Tramo.PozoInicial.Id, GPPSR.Tramo.PozoFinal.Id);
                            Tramo.GPPs.Add(new Tramo.GastoPuntualPluvial(GPPSR.SistemaDeRegulacion.Sufijo, Tramo.NombreTramo, GPPSR.GastoAhora));
                        }

                        foreach (var GPPSR in Pozo.PozoDeRegulacion.SistemaDeRegulacion.GastosPuntualesPluvialesEnCuenca)
                        {
                            var Tramo = BuscarTramo(GPPSR.Cuenca.Tramo.PozoInicial.Id, GPPSR.Cuenca.Tramo.PozoFinal.Id);
                            Tramo.GPPs.Add(new Tramo.GastoPuntualPluvial(GPPSR.SistemaDeRegulacion.Sufijo, GPPSR.Cuenca.Sufijo, GPPSR.GastoAhora));
                        }
                    }
                }
            }

            /// <summary>
            /// Searches upstream from PD for both the start and the end pozo of T. When both
            /// searches succeed it returns the route to T's start pozo, which begins with T itself;
            /// otherwise it returns a new empty list.
            /// </summary>
            public List<Tramo> RutaTramoAPozo(Tramo T, Pozo PD)
            {
                List<Tramo> Ruta = new List<Tramo>();
                var PozoI = T.PozoInicial;
                var PozoF = T.PozoFinal;
                List<Tramo> RPD = new List<Tramo>();
                List<Tramo> RTD = new List<Tramo>();
                RutaPozoAPozo(RPD, PD, PozoI);
                RutaPozoAPozo(RTD, PD, PozoF);

                if (RTD.Empty() | RPD.Empty()) return Ruta;
                else
                    return RPD;
            }

            /// <summary>
            /// For each registered system, it first builds a route from every point flow (on
            /// cuencas and on tramos) to the system's entry pozo. Only when every route exists does
            /// it add a GPP carrying that flow to each tramo on the route and set the chamber
            /// tramo's GastoPicoRegulacion; otherwise it shows a message for that system. Seccion
            /// tags the step shown if an exception occurs, and the exception is rethrown.
            /// </summary>
            public void AsignacionDeGastosPuntualesPluviales()
            {
                string Seccion = "";
                try
                {
                    Seccion = "[F1]";
                    foreach (SistemaDeRegulacion SR in SistemasDeRegulacion)
                    {
                        List<List<Tramo>> GPRutas = new List<List<Tramo>>();

                        Seccion = "[BF2]";
                        foreach (GastoPuntualPluvialEnCuenca GPC in SR.GastosPuntualesPluvialesEnCuenca)
                        {
                            Seccion = "[BF2.B1]";
                            var T = BuscarTramo(GPC.Cuenca.Tramo.PozoInicial.Id, GPC.Cuenca.Tramo.PozoFinal.Id);
                            Seccion = "[BF2.B2]";
                            var pe = BuscarPozo(SR.PozoDeEntrada.Id);
                            List<Tramo> Ruta = new List<Tramo>();
                            // The tag records whether the tramo or the entry pozo was not found,
                            // so a failure inside RutaTramoAPozo can be traced to a missing
                            // lookup.
                            Seccion = "[BF2.R1]" + (T == null).ToString() + " | " + (pe == null).ToString();
                            Ruta = RutaTramoAPozo(T, pe);
                            GPRutas.Add(Ruta);
                        }

                        Seccion = "[BF3]";
                        foreach (GastoPuntualPluvialEnTramo GPT in SR.GastosPuntualesPluvialesEnTramo)
                        {
                            Seccion = "[BF3.B1] |" + GPT.Tramo.PozoInicial.Id + "|";
                            var T = BuscarTramo(GPT.Tramo.PozoInicial.Id, GPT.Tramo.PozoFinal.Id);
                            Seccion = "[BF3.B2]";
                            var pe = BuscarPozo(SR.PozoDeEntrada.Id);
                            List<Tramo> Ruta = new List<Tramo>();
                            Seccion = "[BF3.R1]";
                            Ruta = RutaTramoAPozo(T, pe);
                            Seccion = "[BF3.F1]";
                            GPRutas.Add(Ruta);
                        }

                        // A system with no point flows skips all assignment, so its chamber tramo
                        // keeps GastoPicoRegulacion 0 and adds nothing downstream.
                        if (GPRutas.Count > 0)
                        {
                            // Counts the non-empty routes; all of them must be non-empty, so one
                            // unreachable flow blocks every flow of the system.
                            if (GPRutas.Where(R => R.Count != 0).ToList().Count == GPRutas.Count)
                            {
                                foreach (GastoPuntualPluvialEnCuenca GPC in SR.GastosPuntualesPluvialesEnCuenca)
                                {
                                    Seccion = "[F2.B1]";
                                    var T = BuscarTramo(GPC.Cuenca.Tramo.PozoInicial.Id, GPC.Cuenca.Tramo.PozoFinal.Id);
                                    Seccion = "[F2.B2]";
                                    var pe = BuscarPozo(SR.PozoDeEntrada.Id);
                                    List<Tramo> Ruta = new List<Tramo>();
                                    Seccion = "[F2.R1]";
                                    Ruta = RutaTramoAPozo(T, pe);
                                    if (!Ruta.Empty())
                                    {
                                        Seccion = "[F2.R1.B1]";
                                        var pd = BuscarPozo(SR.PozoDeSalida.Id);
                                        // Outflow uses the same ×1000 scaling as
                                        // GastoPuntualPluvial, e.g. 0.040 becomes 40.
                                        BuscarTramo(pe.Id, pd.Id).GastoPicoRegulacion = SR.GastoDeSalida * 1000;
                                        Seccion = "[F2.R1.B1.Gpp1]";
                                        // One GPP object is shared by every tramo on the route,
                                        // and GPPs_TOTALES sums per tramo, so each tramo on the
                                        // route carries the full flow.
                                        var GPP = new Tramo.GastoPuntualPluvial(SR.Sufijo, GPC.Id, GPC.GastoAhora);


                                        Seccion = "[F2.R1.B1.Gpp1.F1]";
                                        foreach (var T1 in Ruta)
                                        {
                                            T1.GPPs.Add(GPP);
                                        }
                                    }
                                }

                                Seccion = "[F3]";
                                foreach (GastoPuntualPluvialEnTramo GPT in SR.GastosPuntualesPluvialesEnTramo)
                                {

                                    Seccion = "[F3.B1] |" + GPT.Tramo.PozoInicial.Id + "|";
                                    var T = BuscarTramo(GPT.Tramo.PozoInicial.Id, GPT.Tramo.PozoFinal.Id);
                                    Seccion = "[F3.B2]";
                                    var pe = BuscarPozo(SR.PozoDeEntrada.Id);
                                    List<Tramo> Ruta = new List<Tramo>();
                                    Seccion = "[F3.R1]";
                                    Ruta = RutaTramoAPozo(T, pe);

                                    Seccion = "[F3.F1]";
                                    if (!Ruta.Empty())
                                    {
                                        Seccion = "[F3.F1.B1]";
                                        var pd = BuscarPozo(SR.PozoDeSalida.Id);
                                        Seccion = "[F3.F1.B1.Bt1]";
                                        BuscarTramo(pe.Id, pd.Id).GastoPicoRegulacion = SR.GastoDeSalida * 1000;
                                        Seccion = "[F3.F1.Gpp]";
                                        var GPP = new Tramo.GastoPuntualPluvial(SR.Sufijo, GPT.Id, GPT.GastoAhora);


                                        Seccion = "[F3.F1.F]";
                                        foreach (var T1 in Ruta)
                                        {
                                            T1.GPPs.Add(GPP);
                                        }
                                    }
                                }

                                Seccion = "F4";
                                // Set once more on the chamber tramo; if no tramo links entry and
                                // exit in that direction, a message is shown and the method
                                // carries on with the next system.
                                var TS = BuscarTramo(SR.PozoDeEntrada.Id, SR.PozoDeSalida.Id);
                                if (TS == null) MessageBox.Show("Error en la asignación del gasto de salida en " + SR.Sufijo);
                                else
                                {
                                    TS.GastoPicoRegulacion = SR.GastoDeSalida * 1000;
                                }
                            }
                            else
                            {
                                MessageBox.Show("El Sistema de regulacion [" + SR.Sufijo + "] no tiene conexión con todos los gastos asociados a el, verifique su diseño.");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error [" + Seccion + "]\n" + ex.Message + "\n" + ex.Source + "\n" + ex.StackTrace); throw;
                }
            }

            /// <summary>
            /// Variant that routes from the entry pozo to the start pozo of each point flow with
            /// RutaPozoAPozo instead of RutaTramoAPozo, and shows a message box for every tramo
            /// that receives a GPP.
            /// </summary>
            public void AsignacionDeGastosPuntualesPluvialesOLD()
            {
                string Seccion = "";
                try
                {
                    Seccion = "[F1]";
                    foreach (SistemaDeRegulacion SR in SistemasDeRegulacion)
                    {

                        List<List<Tramo>> GPRutas = new List<List<Tramo>>();

                        Seccion = "[BF2]";
                        foreach (GastoPuntualPluvialEnCuenca GPC in SR.GastosPuntualesPluvialesEnCuenca)
                        {
                            Seccion = "[BF2.B1]";
                            var P1 = BuscarPozo(GPC.Cuenca.Tramo.PozoInicial.Id);
                            Seccion = "[BF2.B2]";
                            var P2 = BuscarPozo(SR.PozoDeEntrada.Id);
                            List<Tramo> Ruta = new List<Tramo>();
                            Seccion = "[BF2.R1]";
                            Ruta = RutaPozoAPozo(Ruta, P2, P1);
                            GPRutas.Add(Ruta);
                        }

                        Seccion = "[BF3]";
                        foreach (GastoPuntualPluvialEnTramo GPT in SR.GastosPuntualesPluvialesEnTramo)
                        {
                            Seccion = "[BF3.B1] |" + GPT.Tramo.PozoInicial.Id + "|";
                            var P1 = BuscarPozo(GPT.Tramo.PozoInicial.Id);
                            Seccion = "[BF3.B2]";
                            var P2 = BuscarPozo(SR.PozoDeEntrada.Id);
                            List<Tramo> Ruta = new List<Tramo>();
                            Seccion = "[BF3.R1]";
                            Ruta = RutaPozoAPozo(Ruta, P2, P1);
                            Seccion = "[BF3.F1]";
                            GPRutas.Add(Ruta);
                        }

                        if (GPRutas.Count > 0)
                        {
                            if (GPRutas.Where(R => R.Count != 0).ToList().Count == GPRutas.Count)
                            {
                                foreach (GastoPuntualPluvialEnCuenca GPC in SR.GastosPuntualesPluvialesEnCuenca)
                                {
                                    Seccion = "[F2.B1]";
                                    var P1 = BuscarPozo(GPC.Cuenca.Tramo.PozoInicial.Id);
                                    Seccion = "[F2.B2]";
                                    var P2 = BuscarPozo(SR.PozoDeEntrada.Id);
                                    List<Tramo> Ruta = new List<Tramo>();
                                    Seccion = "[F2.R1]";
                                    Ruta = RutaPozoAPozo(Ruta, P2, P1);
                                    var P3 = BuscarPozo(GPC.Cuenca.Tramo.PozoInicial.Id);
                                    Seccion = "[F2.B2.1]";
                                    var Ruta1 = new List<Tramo>();
                                    Seccion = "[F2.R1.1]";
                                    Ruta1 = RutaPozoAPozo(Ruta, P2, P3);
                                    if (Ruta.Count > 0 & Ruta1.Count > 0)
                                    {
                                        Seccion = "[F2.R1.B1]";
                                        var pd = BuscarPozo(SR.PozoDeSalida.Id);
                                        BuscarTramo(P2.Id, pd.Id).GastoPicoRegulacion = SR.GastoDeSalida * 1000;
                                        Seccion = "[F2.R1.B1.Gpp1]";
                                        var GPP = new Tramo.GastoPuntualPluvial(SR.Sufijo, GPC.Id, GPC.GastoAhora);


                                        Seccion = "[F2.R1.B1.Gpp1.F1]";
                                        foreach (var T in Ruta)
                                        {
                                            T.GPPs.Add(GPP);
                                            MessageBox.Show("Agregando a: " + T.NombreTramo + " ← " + GPP.Gasto.ToString());
                                        }
                                    }
                                }

                                Seccion = "[F3]";
                                foreach (GastoPuntualPluvialEnTramo GPT in SR.GastosPuntualesPluvialesEnTramo)
                                {

                                    Seccion = "[F3.B1] |" + GPT.Tramo.PozoInicial.Id + "|";
                                    var P1 = BuscarPozo(GPT.Tramo.PozoInicial.Id);
                                    Seccion = "[F3.B2]";
                                    var P2 = BuscarPozo(SR.PozoDeEntrada.Id);
                                    List<Tramo> Ruta = new List<Tramo>();
                                    Seccion = "[F3.R1]";
                                    Ruta = RutaPozoAPozo(Ruta, P2, P1);
                                    var P3 = BuscarPozo(GPT.Tramo.PozoInicial.Id);
                                    Seccion = "[F3.B2.1]";
                                    var Ruta1 = new List<Tramo>();
                                    Seccion = "[F3.R1.1]";
                                    Ruta1 = RutaPozoAPozo(Ruta, P2, P1);
                                    Seccion = "[F3.F1]";
                                    if (Ruta.Count > 0 & Ruta1.Count > 0)
                                    {
                                        Seccion = "[F3.F1.B1]";
                                        var pd = BuscarPozo(SR.PozoDeSalida.Id);
                                        Seccion = "[F3.F1.B1.Bt1]";
                                        BuscarTramo(P2.Id, pd.Id).GastoPicoRegulacion = SR.GastoDeSalida * 1000;
                                        Seccion = "[F3.F1.Gpp]";
                                        var GPP = new Tramo.GastoPuntualPluvial(SR.Sufijo, GPT.Id, GPT.GastoAhora);


                                        Seccion = "[F3.F1.F]";
                                        foreach (var T in Ruta)
                                        {
                                            T.GPPs.Add(GPP);
                                            MessageBox.Show("Agregando a: " + T.NombreTramo + " ← " + GPP.Gasto.ToString());
                                        }
                                    }
                                }

                                Seccion = "F4";
                                var TS = BuscarTramo(SR.PozoDeEntrada.Id, SR.PozoDeSalida.Id);
                                if (TS == null) MessageBox.Show("Error en la asignación del gasto de salida en " + SR.Sufijo);
                                else
                                {
                                    TS.GastoPicoRegulacion = SR.GastoDeSalida * 1000;
                                }
                            }
                            else
                            {
                                MessageBox.Show("El Sistema de regulacion [" + SR.Sufijo + "] no tiene conexión con todos los gastos asociados a el, verifique su diseño.");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error [" + Seccion + "]\n" + ex.Message + "\n" + ex.Source + "\n" + ex.StackTrace); throw;
                }
            }


            #endregion

            #endregion

            #region Misceláneos de Calculos

            #region Misceláneos de alineación

            /// <summary>
            /// Sets minimum depths, then alternates diameter sizing and stepping with downstream
            /// alignment. Sizing depends on slope through GastoDeTubo and alignment changes slopes
            /// and cotas, so sizing and stepping are repeated after the first alignment and the
            /// alignment then runs once more. Exceptions are shown and rethrown.
            /// </summary>
            public void GenerarAlineacion()
            {
                string Seccion = "";
                try
                {
                    #region Asignaciones de gastos puntuales por regulación

                    AsignacionDeValoresMinimosATramos();
                    CalcularDiametroComercial();
                    Escalonar();
                    CalcularDiametroComercial();
                    Escalonar();
                    AlineacionInicial();

                    #endregion

                    CalcularDiametroComercial();
                    Escalonar();

                    AlineacionInicial();
                }
                catch (Exception ex )
                {
                    MessageBox.Show(Seccion + " | " + ex.HResult.ToString() + " \n" + ex.InnerException?.ToString() + " \n" + ex.Message + " \n" + ex.Source + " \n" + ex.StackTrace); throw;
                }
            }

            /// <summary>
            /// For each chamber entry pozo, it brings the final invert of its lowest incoming tramo
            /// and the initial invert of its last outgoing tramo to the lower of the two. Each
            /// chamber is then levelled and the walk downstream from it is realigned. The loop
            /// repeats while any chamber tramo's crowns still differ by more than 1e-15.
            /// </summary>
            public void RevisarAlineacionPluvial()
            {
                foreach (Pozo Pozo in this.Pozos)
                {
                    if (Pozo.esPozoEntrada)
                    {
                        var TP = Pozo.TramosPorPozoInicial.Last();

                        if (TP == null)
                        {
                            MessageBox.Show("Error"); break;
                        }
                        var TPozoAnterior = Pozo.TramosAnteriores;
                        if (TPozoAnterior.Count > 0)
                        {
                            Tramo TPAE = TPozoAnterior[0];
                            // Keeps the incoming tramo with the lowest final invert.
                            foreach (var TPAEx in TPozoAnterior) if (TPAE.CotaArrastreFinal > TPAEx.CotaArrastreFinal) TPAE = TPAEx;
                            if (TPAE.CotaArrastreFinal < TP.CotaArrastreInicial)
                            {
                                TP.CotaArrastreInicial = TPAE.CotaArrastreFinal;
                            }
                            if (TPAE.CotaArrastreFinal > TP.CotaArrastreInicial)
                            {
                                TPAE.CotaArrastreFinal = TP.CotaArrastreInicial;
                            }
                        }
                    }
                }

                foreach (Tramo T in this.Tramos) if (T.esRegulacion)
                    {
                        T.RevisiónDeProfundidadDeRegulacion();
                        AlineacionInicial(T.PozoFinal, T);
                    }

                bool Seguir = true;
                while (Seguir)
                {
                    Seguir = false;
                    foreach (Tramo T in this.Tramos)
                    {
                        if (T.esRegulacion & Math.Abs(Math.Abs(T.CotaClaveInicial - T.CotaClaveFinal)) > 1E-15) { Seguir = true; T.RevisiónDeProfundidadDeRegulacion(); AlineacionInicial(T.PozoFinal, T); }
                    }
                }
            }

            #region Proceso

            /// <summary>
            /// Cota at the far end of a constant slope: P1 − pendiente × longitud, e.g. 250.00 −
            /// 0.003 × 80 = 249.76.
            /// </summary>
            public double CalcularPuntoPorPendiente(double P1, double pendiente, double longitud)
            {
                return -1 * ((pendiente * longitud) - P1);
            }

            /// <summary>
            /// Sets every tramo to minimum cover and slope; skipped entirely when user changes are
            /// respected.
            /// </summary>
            public void AsignacionDeValoresMinimosATramos()
            {
                if (RespetarCambiosDeUsuario) return;
                foreach (var Tramo in Tramos)
                {
                    Tramo.AsignarProfindidadesMinimas();
                }
            }

            /// <summary>
            /// Sizes every tramo; the per-tramo method skips chamber tramos itself.
            /// </summary>
            public void CalcularDiametroComercial()
            {
                if (RespetarCambiosDeUsuario) return;
                foreach (var Tramo in Tramos)
                    Tramo.CalcularDiametroComercialMaterial();
            }

            /// <summary>
            /// Steps the outgoing continuations of every pozo except chamber entries, whose
            /// outgoing tramo is the chamber.
            /// </summary>
            public void Escalonar()
            {
                if (RespetarCambiosDeUsuario) return;
                foreach (var Pozo in this.Pozos)
                    if (!Pozo.esPozoEntrada) Pozo.EscalonarTramosContinuacion();
            }

            /// <summary>
            /// Starts the downstream walk from each sanitary start pozo that is not a chamber
            /// entry, then again from the end pozo of every cabeza tramo, so branches joining a
            /// trunk through a cabeza tramo are aligned too. Stretches below a junction are reached
            /// by several walks and realigned on each pass.
            /// </summary>
            public void AlineacionInicial()
            {
                if (RespetarCambiosDeUsuario) return;
                var PozosIniciales = this.PozosInicialesDeRedSanitaria;
                foreach (var PI in PozosIniciales)
                {
                    if (PI.esPozoEntrada) continue; else AlineacionInicial(PI, null);
                }


                foreach (var Tramo in Tramos)
                {
                    if (Tramo.CabezaDeAtarjea)
                    {
                        System.Diagnostics.Stopwatch Cronometro = new System.Diagnostics.Stopwatch();
                        Cronometro.Start();
                        AlineacionInicial(Tramo.PozoFinal, null);
                        Cronometro.Stop();
                    }
                }
            }

            
            /// <summary>
            /// Recursive downstream walk. At each pozo it picks the first sanitary and first
            /// pluvial continuation, which can be the same tramo, and aligns the larger one (TM)
            /// and then the other (Tm). Each is aligned against the incoming tramo with the lowest
            /// invert, by the active mode or by AlineacionARegulacion for a chamber, and the walk
            /// then recurses down that tramo. Exceptions are shown with the step code C and not
            /// rethrown, so the caller's walk goes on.
            /// </summary>
            public void AlineacionInicial(Pozo Pozo, Tramo TramoAnterior)
            {
                var C = "0.0";
                try
                {
                    cnt++;
                    string TA = TramoAnterior == null ? " ningun tramo " : TramoAnterior.NombreTramo;
                    C = "1.0";
                    var Tramos = Pozo.TramoContinuacionGeneral;
                    C = "2.0";
                    var TramosA = Pozo.TramosAnteriores;
                    C = "3.0";
                    // TramoContinuacionPluvial falls back to the sanitary list when there is no
                    // tramo into a chamber entry, so for an ordinary pozo TramoS and TramoP are
                    // the same tramo.
                    var TramoS = Pozo.TramoContinuacionSanitario.Count > 0 ? Pozo.TramoContinuacionSanitario[0] : null;
                    C = "4.0";
                    var TramoP = Pozo.TramoContinuacionPluvial.Count > 0 ? Pozo.TramoContinuacionPluvial[0] : null;

                    string N = "";
                    if (TramoS != null) N = TramoS.NombreTramo;
                    if (TramoP != null) N = N + " | " + TramoP.NombreTramo;
                    C = "5.0";
                    if (Tramos.Count == 0) return;
                    C = "6.0";
                    Tramo TM, Tm;
                    TM = Tm = null;
                    C = "7.0";
                    if (TramoS == null && TramoP == null) return;
                    C = "8.0";

                    if (TramoS != null && TramoP != null)
                    {
                        C = "8.1";
                        // With equal diameters the pluvial continuation becomes TM.
                        if (TramoS.Diametro > TramoP.Diametro)
                        {
                            C = "8.1.1";
                            TM = TramoS; Tm = TramoP;
                        }
                        else
                        {
                            C = "8.1.2";
                            TM = TramoP; Tm = TramoS;
                        }
                    }
                    N = "";
                    if (TM != null) N = TM.NombreTramo;
                    if (Tm != null) N = "TM: " + N + " | Tm: " + Tm.NombreTramo;
                    if (TramoS != null) N = N + "\nTCS: " + TramoS.NombreTramo;
                    if (TramoP != null) N = N + " | TCP: " + TramoP.NombreTramo;


                    // With only one continuation present, it becomes TM and Tm stays null.
                    if (TramoS != null & TM == null)
                    {
                        C = "8.2.1";
                        TM = TramoS;
                    }
                    else if (TM == null)
                    {
                        C = "8.2.2";
                        if (TramoP == null) { System.Windows.Forms.MessageBox.Show("Null dual", C); return; }
                        TM = TramoP;
                    }

                    C = "9.0";
                    // The incoming tramo with the lowest final invert; null at a pozo with nothing
                    // upstream.
                    Tramo TramoDeEntradaMaximaProfundidad = Pozo.TramoDeEntradaMaximaProfundidad;
                    C = "10.0";
                    // With nothing upstream there is nothing to align against, so the walk only
                    // moves on down TM.
                    if (TramoDeEntradaMaximaProfundidad == null)
                    {
                        C = "10.1";
                        AlineacionInicial(TM.PozoFinal, TM);
                    }
                    else
                    {
                        C = "10.2";
                        // A chamber is aligned against the tramo this walk arrived by, not against
                        // the lowest incoming one.
                        if (TM.esRegulacion) AlineacionARegulacion(TramoAnterior, TM);
                        else
                        {
                            C = "10.2.1";
                            if (Alineacion_CotaClave) AlineacionPorCotaClave(TramoDeEntradaMaximaProfundidad, TM);
                            if (Alineacion_CotaEje) AlineacionPorCotaEje(TramoDeEntradaMaximaProfundidad, TM);
                            if (Alineacion_CotaArrastre) AlineacionPorCotaArrastre(TramoDeEntradaMaximaProfundidad, TM);
                            C = "10.2.2";
                            // After the next tramo's start has been moved, the pozo's sanitary and
                            // pluvial continuations are brought to the same starting invert and
                            // checked for minimum slope.
                            Pozo.AlineacionDeDescargas();
                        }
                        C = "10.3";
                        AlineacionInicial(TM.PozoFinal, TM);
                    }

                    C = "11.0 TM[" + (TM == null).ToString() + "] Tm[" + (Tm == null).ToString();
                    if (Tm == null) return;
                    // Names match when TramoS and TramoP were the same tramo, which has already
                    // been aligned and walked.
                    if (TM.NombreTramo == Tm.NombreTramo)
                    {
                        return;
                    }

                    C = "12.0";
                    if (TramoDeEntradaMaximaProfundidad == null)
                    {
                        C = "12.1";
                        // At a pozo with nothing upstream, the second branch is walked with no
                        // arriving tramo.
                        AlineacionInicial(Tm.PozoFinal, null);
                    }
                    else
                    {
                        C = "12.1.1";
                        if (Tm.esRegulacion) AlineacionARegulacion(TramoAnterior, Tm);
                        else
                        {
                            C = "12.1.1.1";
                            if (Alineacion_CotaClave) AlineacionPorCotaClave(TramoDeEntradaMaximaProfundidad, Tm);
                            if (Alineacion_CotaEje) AlineacionPorCotaEje(TramoDeEntradaMaximaProfundidad, Tm);
                            if (Alineacion_CotaArrastre) AlineacionPorCotaArrastre(TramoDeEntradaMaximaProfundidad, Tm);
                            C = "12.1.1.2";
                            Pozo.AlineacionDeDescargas();
                        }
                        C = "12.1.2";
                        AlineacionInicial(Tm.PozoFinal, Tm);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Error: " + C + "\n" + ex.Message + "\n" + ex.StackTrace + "\n" + ex.Source + "\n" + ex.HResult.ToString());
                }
            }

            /// <summary>
            /// Same walk as AlineacionInicial, except that TM is reset to TramoS whenever it exists
            /// after the diameter comparison; there is no exception handling, and the recursion
            /// goes through AlineacionInicial.
            /// </summary>
            public void AlineacionInicialOLD(Pozo Pozo, Tramo TramoAnterior)
            {
                cnt++;
                string TA = TramoAnterior == null ? " ningun tramo " : TramoAnterior.NombreTramo;
                var Tramos = Pozo.TramoContinuacionGeneral;
                var TramosA = Pozo.TramosAnteriores;
                var TramoS = Pozo.TramoContinuacionSanitario.Count > 0 ? Pozo.TramoContinuacionSanitario[0] : null;
                var TramoP = Pozo.TramoContinuacionPluvial.Count > 0 ? Pozo.TramoContinuacionPluvial[0] : null;
                if (Tramos.Count == 0) return;
                Tramo TM, Tm;
                TM = Tm = null;
                if (TramoS == null && TramoP == null) return;

                if (TramoS != null && TramoP != null)
                {
                    if (TramoS.Diametro > TramoP.Diametro)
                    {
                        TM = TramoS; Tm = TramoP;
                    }
                    else
                    {
                        TM = TramoP; Tm = TramoS;
                    }
                }
                if (TramoS != null) TM = TramoS; else TM = TramoP;

                Tramo TramoDeEntradaMaximaProfundidad = Pozo.TramoDeEntradaMaximaProfundidad;
                if (TramoDeEntradaMaximaProfundidad == null)
                {
                    AlineacionInicial(TM.PozoFinal, TM);
                }
                else
                {
                    if (TM.esRegulacion) AlineacionARegulacion(TramoAnterior, TM);
                    else
                    {
                        if (Alineacion_CotaClave) AlineacionPorCotaClave(TramoDeEntradaMaximaProfundidad, TM);
                        if (Alineacion_CotaEje) AlineacionPorCotaEje(TramoDeEntradaMaximaProfundidad, TM);
                        if (Alineacion_CotaArrastre) AlineacionPorCotaArrastre(TramoDeEntradaMaximaProfundidad, TM);
                        Pozo.AlineacionDeDescargas();
                    }

                    AlineacionInicial(TM.PozoFinal, TM);
                }


                if (TM.NombreTramo == Tm.NombreTramo)
                {
                    return;
                }

                if (TramoDeEntradaMaximaProfundidad == null)
                {
                    AlineacionInicial(Tm.PozoFinal, null);
                }
                else
                {
                    if (Tm.esRegulacion) AlineacionARegulacion(TramoAnterior, Tm);
                    else
                    {
                        if (Alineacion_CotaClave) AlineacionPorCotaClave(TramoDeEntradaMaximaProfundidad, Tm);
                        if (Alineacion_CotaEje) AlineacionPorCotaEje(TramoDeEntradaMaximaProfundidad, Tm);
                        if (Alineacion_CotaArrastre) AlineacionPorCotaArrastre(TramoDeEntradaMaximaProfundidad, Tm);
                        Pozo.AlineacionDeDescargas();
                    }
                    AlineacionInicial(Tm.PozoFinal, Tm);
                }
            }


            /// <summary>
            /// Fits a chamber tramo to the tramo arriving at its entry. When the arriving crown is
            /// below the chamber crown, a pipe larger than the whole chamber puts the chamber floor
            /// at the pipe's invert. Otherwise whichever invert is higher is brought down to the
            /// other. When the arriving crown is at or above the chamber crown, the invert
            /// comparison is guided by the chamber height. Every change is followed by
            /// RevisarPendiete, which keeps a chamber level.
            /// </summary>
            public void AlineacionARegulacion(Tramo TramoAnterior, Tramo TramoRegulacion)
            {
                var C = "0.0";
                try
                {
                    if (!TramoRegulacion.esRegulacion) return;
                    C = "1.0";
                    double Cota;

                    if (TramoAnterior.CotaClaveFinal < TramoRegulacion.CotaClaveInicial)
                    {
                        C = "1.1";
                        // TamañoDelSistema is plantilla + chamber height + colchon, the full
                        // chamber size, compared with the arriving pipe's diameter.
                        if (TramoAnterior.Diametro > TramoRegulacion.TamañoDelSistema)
                        {
                            C = "1.1.1";
                            TramoRegulacion.CotaArrastreInicial = TramoRegulacion.CotaArrastreFinal = Cota = TramoAnterior.CotaArrastreFinal;
                            C = "1.1.2";
                            TramoRegulacion.RevisarPendiete();
                        }
                        else
                        {
                            C = "1.2";
                            if (TramoAnterior.CotaArrastreFinal > TramoRegulacion.CotaArrastreInicial)
                            {
                                C = "1.2.1";
                                TramoAnterior.CotaArrastreFinal = TramoRegulacion.CotaArrastreInicial;
                                TramoAnterior.RevisarPendiete();
                            }
                            else
                            {
                                C = "1.3.1";
                                TramoRegulacion.CotaArrastreInicial = TramoRegulacion.CotaArrastreFinal = Cota = TramoAnterior.CotaArrastreFinal;
                                TramoRegulacion.RevisarPendiete();
                            }
                        }
                    }
                    else
                    {
                        C = "2.0";
                        if (TramoAnterior.Diametro > TramoRegulacion.Diametro)
                        {
                            C = "2.1";
                            if (TramoAnterior.CotaArrastreFinal > TramoRegulacion.CotaArrastreInicial)
                            {
                                C = "2.1.0";
                                TramoAnterior.CotaArrastreInicial = TramoRegulacion.CotaArrastreInicial;
                                C = "2.1.0";
                                TramoAnterior.RevisarPendiete();
                            }
                            else
                            {
                                C = "2.2.0";
                                TramoRegulacion.CotaArrastreInicial = TramoRegulacion.CotaArrastreFinal = Cota = TramoAnterior.CotaArrastreFinal;
                                C = "2.2.1";
                                TramoRegulacion.RevisarPendiete();
                            }
                        }
                        else
                        {
                            C = "2.2";
                            TramoAnterior.CotaArrastreFinal = TramoRegulacion.CotaArrastreInicial;
                            TramoAnterior.RevisarPendiete();
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(C + " | " + ex.HResult.ToString() + " \n" + ex.InnerException?.ToString() + " \n" + ex.Message + " \n" + ex.Source + " \n" + ex.StackTrace);
                    throw;
                }
            }

            /// <summary>
            /// Variant of AlineacionARegulacion that offsets every comparison and assignment by the
            /// chamber plantilla.
            /// </summary>
            public void AlineacionARegulacionOLD(Tramo TramoAnterior, Tramo TramoRegulacion)
            {
                var C = "0.0";
                try
                {
                    if (!TramoRegulacion.esRegulacion) return;
                    C = "1.0";
                    if (TramoAnterior.CotaClaveFinal < (TramoRegulacion.CotaClaveInicial - TramoRegulacion.PlantillaDeRegulacion))
                    {
                        C = "1.1";
                        if (TramoAnterior.Diametro > (TramoRegulacion.TamañoDelSistema - TramoRegulacion.PlantillaDeRegulacion))
                        {
                            C = "1.1.1";
                            TramoRegulacion.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal + TramoRegulacion.PlantillaDeRegulacion;
                            C = "1.1.2";
                            TramoRegulacion.RevisarPendiete();
                        }
                        else
                        {
                            C = "1.2";
                            if (TramoAnterior.CotaArrastreFinal > TramoRegulacion.CotaArrastreInicial - TramoRegulacion.PlantillaDeRegulacion)
                            {
                                C = "1.2.1";
                                TramoAnterior.CotaArrastreFinal = TramoRegulacion.CotaArrastreInicial - TramoRegulacion.PlantillaDeRegulacion;
                                TramoAnterior.RevisarPendiete();
                            }
                            else
                            {
                                C = "1.3.1";
                                TramoRegulacion.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - TramoRegulacion.PlantillaDeRegulacion;
                                TramoRegulacion.RevisarPendiete();
                            }
                        }
                    }
                    else
                    {
                        C = "2.0";
                        if (TramoAnterior.Diametro > TramoRegulacion.Diametro)
                        {
                            C = "2.1";
                            if (TramoAnterior.CotaArrastreFinal > TramoRegulacion.CotaArrastreInicial)
                            {
                                C = "2.1.0";
                                TramoAnterior.CotaArrastreInicial = TramoRegulacion.CotaArrastreInicial + TramoRegulacion.PlantillaDeRegulacion;
                                C = "2.1.0";
                                TramoAnterior.RevisarPendiete();
                            }
                            else
                            {
                                C = "2.2.0";
                                TramoRegulacion.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - TramoRegulacion.PlantillaDeRegulacion;
                                C = "2.2.1";
                                TramoRegulacion.RevisarPendiete();
                            }
                        }
                        else
                        {
                            C = "2.2";
                            TramoAnterior.CotaArrastreFinal = TramoRegulacion.CotaArrastreInicial + TramoRegulacion.PlantillaDeRegulacion;
                            TramoAnterior.RevisarPendiete();
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(C + " | " + ex.HResult.ToString() + " \n" + ex.InnerException?.ToString() + " \n" + ex.Message + " \n" + ex.Source + " \n" + ex.StackTrace); throw;
                }
            }

            /// <summary>
            /// Crown-matching join at a pozo. Plantilla and colchon count only when the arriving
            /// tramo is a chamber. If the arriving crown (less plantilla) is below the next crown,
            /// a larger arriving pipe sets the next invert to the arriving invert; otherwise the
            /// next crown drops to the arriving crown. Example: arriving 0.30 m with crown 99.50,
            /// next 0.45 m with crown 99.80, gives a next crown of 99.50 and invert 99.05. In the
            /// opposite case the higher invert or the arriving crown is lowered.
            /// </summary>
            public void AlineacionPorCotaClave(Tramo TramoAnterior, Tramo TramoSiguiente)
            {
                double PlantillaRegulacion = 0, Colchon = 0;
                if (TramoAnterior.esRegulacion)
                {
                    PlantillaRegulacion = TramoAnterior.PlantillaDeRegulacion;
                    Colchon = TramoAnterior.ColchonRegulacion;
                }
                double TamañoCamara = PlantillaRegulacion + Colchon;
                if (TramoAnterior.CotaClaveFinal - PlantillaRegulacion < TramoSiguiente.CotaClaveInicial)
                {
                    if (TramoAnterior.Diametro + TamañoCamara > TramoSiguiente.Diametro)
                    {
                        // Larger pipe arriving: inverts are matched instead of crowns, e.g.
                        // arriving 0.45 m invert 99.05 sets a 0.30 m next tramo to invert 99.05,
                        // crown 99.35.
                        TramoSiguiente.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - PlantillaRegulacion;
                        TramoSiguiente.RevisarPendiete();
                    }
                    else
                    {
                        TramoSiguiente.CotaClaveInicial = TramoAnterior.CotaClaveFinal;
                        TramoSiguiente.RevisarPendiete();
                    }
                }
                else
                {
                    if (TramoAnterior.Diametro + TamañoCamara > TramoSiguiente.Diametro)
                    {
                        // Whichever invert is higher is brought down to the other, so neither
                        // tramo is ever raised.
                        if (TramoSiguiente.CotaArrastreInicial - PlantillaRegulacion > TramoAnterior.CotaArrastreFinal)
                        {
                            TramoAnterior.CotaArrastreFinal = TramoSiguiente.CotaArrastreInicial + PlantillaRegulacion;
                            TramoAnterior.RevisarPendiete();
                        }
                        else
                        {
                            TramoSiguiente.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - PlantillaRegulacion;
                            TramoSiguiente.RevisarPendiete();
                        }
                    }
                    else
                    {
                        TramoAnterior.CotaClaveFinal = TramoSiguiente.CotaClaveInicial;
                        TramoAnterior.RevisarPendiete();
                    }
                }
            }

            /// <summary>
            /// Invert-matching join, the default mode. Unlike the crown and axis modes, the size
            /// test adds only the plantilla, not the colchon. In each case the higher of the two
            /// inverts is moved down to the lower, offset by the plantilla. Example: equal 0.30 m
            /// pipes with inverts 99.20 (arriving) and 99.35 (next) put the next invert at 99.20.
            /// </summary>
            public void AlineacionPorCotaArrastre(Tramo TramoAnterior, Tramo TramoSiguiente)
            {
                double PlantillaRegulacion = 0, Colchon = 0;
                if (TramoAnterior.esRegulacion)
                {
                    PlantillaRegulacion = TramoAnterior.PlantillaDeRegulacion;
                    Colchon = TramoAnterior.ColchonRegulacion;
                }
                double TamañoCamara = PlantillaRegulacion + Colchon;
                if (TramoAnterior.CotaClaveFinal - PlantillaRegulacion < TramoSiguiente.CotaClaveInicial)
                {
                    if (TramoAnterior.Diametro + PlantillaRegulacion > TramoSiguiente.Diametro)
                    {
                        TramoSiguiente.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - PlantillaRegulacion;
                        TramoSiguiente.RevisarPendiete();
                    }
                    else
                    {
                        if (TramoAnterior.CotaArrastreFinal - PlantillaRegulacion > TramoSiguiente.CotaArrastreInicial)
                        {
                            TramoAnterior.CotaArrastreFinal = TramoSiguiente.CotaArrastreInicial + PlantillaRegulacion;
                            TramoAnterior.RevisarPendiete();
                        }
                        else
                        {
                            TramoSiguiente.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - PlantillaRegulacion;
                            TramoSiguiente.RevisarPendiete();
                        }
                    }
                }
                else
                {
                    if (TramoAnterior.Diametro + PlantillaRegulacion > TramoSiguiente.Diametro)
                    {
                        if (TramoAnterior.CotaArrastreFinal > TramoSiguiente.CotaArrastreInicial)
                        {
                            TramoAnterior.CotaArrastreFinal = TramoSiguiente.CotaArrastreInicial + PlantillaRegulacion;
                            TramoAnterior.RevisarPendiete();
                        }
                        else
                        {
                            TramoSiguiente.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - PlantillaRegulacion;
                            TramoSiguiente.RevisarPendiete();
                        }
                    }
                    else
                    {
                        // Smaller arriving pipe with its crown at or above the next crown: its
                        // invert is higher than the next one's, so setting it to the next invert
                        // lowers it.
                        TramoAnterior.CotaArrastreFinal = TramoSiguiente.CotaArrastreInicial + PlantillaRegulacion;
                        TramoAnterior.RevisarPendiete();
                    }
                }
            }

            /// <summary>
            /// Axis-matching join: same cases as crown matching, but when the arriving pipe is not
            /// larger the centrelines are matched. Example: arriving 0.30 m with axis 99.35 puts a
            /// 0.45 m next tramo at axis 99.35, crown 99.575, invert 99.125.
            /// </summary>
            public void AlineacionPorCotaEje(Tramo TramoAnterior, Tramo TramoSiguiente)
            {
                double PlantillaRegulacion = 0, Colchon = 0;
                if (TramoAnterior.esRegulacion)
                {
                    PlantillaRegulacion = TramoAnterior.PlantillaDeRegulacion;
                    Colchon = TramoAnterior.ColchonRegulacion;
                }
                double TamañoCamara = PlantillaRegulacion + Colchon;
                if (TramoAnterior.CotaClaveFinal - PlantillaRegulacion < TramoSiguiente.CotaClaveInicial)
                {
                    if (TramoAnterior.Diametro + TamañoCamara > TramoSiguiente.Diametro)
                    {
                        TramoSiguiente.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - PlantillaRegulacion;
                        TramoSiguiente.RevisarPendiete();
                    }
                    else
                    {
                        TramoSiguiente.CotaEjeInicial = TramoAnterior.CotaEjeFinal;
                        TramoSiguiente.RevisarPendiete();
                    }
                }
                else
                {
                    if (TramoAnterior.Diametro + TamañoCamara > TramoSiguiente.Diametro)
                    {
                        if (TramoSiguiente.CotaArrastreInicial > TramoAnterior.CotaArrastreFinal - PlantillaRegulacion)
                        {
                            TramoAnterior.CotaArrastreFinal = TramoSiguiente.CotaArrastreInicial + PlantillaRegulacion;
                            TramoAnterior.RevisarPendiete();
                        }
                        else
                        {
                            TramoSiguiente.CotaArrastreInicial = TramoAnterior.CotaArrastreFinal - PlantillaRegulacion;
                            TramoSiguiente.RevisarPendiete();
                        }
                    }
                    else
                    {
                        TramoAnterior.CotaEjeFinal = TramoSiguiente.CotaEjeInicial;
                        TramoAnterior.RevisarPendiete();
                    }
                }
            }

            #endregion

            /// <summary>
            /// Debug listing of pozo Ids, one per line; shows "Vacia" for an empty list.
            /// </summary>
            public void ImprimirListaPozos(List<Pozo> pozos)
            {
                string Mensaje = string.Empty;
                foreach (var P in pozos) Mensaje = Mensaje + "[" + P.Id + "] \n";
                Mensaje = Mensaje == string.Empty ? "Vacia" : Mensaje;
                MessageBox.Show(Mensaje);
            }

            /// <summary>
            /// Debug listing of tramo names run together; each NombreTramo already ends with a
            /// space.
            /// </summary>
            public void ImprimirListaTramos(List<Tramo> tramos)
            {
                string Mensaje = string.Empty;
                foreach (var P in tramos) Mensaje = Mensaje + P.NombreTramo;
                Mensaje = Mensaje == string.Empty ? "Vacia" : Mensaje;
                MessageBox.Show(Mensaje);
            }
            #endregion
            #endregion
            #region Clases Gasto
            #region Gasto Puntual Sanitario

            /// <summary>
            /// Container for the components of one sanitary point flow: a direct value plus lists
            /// of housing, drained-unit and tributary-area contributions.
            /// </summary>
            public class GastoPuntualSanitario
            {
                public double GastoDirecto = double.NaN;
                public List<GastoHabitacional> GastosHabitacionales = new List<GastoHabitacional>();
                public List<UnidadDrenada> UnidadesDrenadas = new List<UnidadDrenada>();
                public List<AreaTributaria> AreasTributarias = new List<AreaTributaria>();

                public GastoPuntualSanitario()
                {

                }
            }

            #endregion
            /// <summary>
            /// Flow figures for one group of inhabitants, all derived on read from the four stored
            /// inputs. Example: 2000 inhabitants, dotation 200, aportacion 75 (stored 0.75), safety
            /// 1.5 give a mean of 3.47, Harmon 3.586, instantaneous maximum 12.45 and extraordinary
            /// maximum 18.68.
            /// </summary>
            public class GastoHabitacional
            {
                public double CoeficienteDeHarmon
                {
                    get
                    {
                        // This coefficient's upper limit is exclusive, unlike the static Gasto
                        // below.
                        if (this.Poblacion < 1000) return 3.8;
                        else if (this.Poblacion < 100000) return (1 + (14 / (4 + Math.Sqrt(this.Poblacion / 1000))));
                        else return 2;
                    }
                }

                /// <summary>
                /// Dotation × aportacion fraction × population / 86400, e.g. 200 × 0.75 × 2000 /
                /// 86400 = 3.47.
                /// </summary>
                public double GastoMedio
                {
                    get
                    { return this.Dotacion * this.Aportacion * this.Poblacion / 86400; }
                }

                /// <summary>
                /// Half the mean, e.g. 1.74 for the example above.
                /// </summary>
                public double GastoMinimo
                {
                    get
                    { return this.GastoMedio / 2; }
                }

                public double GastoMaximoInstantaneo
                {
                    get
                    { return this.GastoMedio * this.CoeficienteDeHarmon; }
                }

                public double GastoMaximoExtraordinario
                {
                    get
                    { return this.GastoMaximoInstantaneo * this.CoeficienteDeSeguridad; }
                }

                public string ID = string.Empty;
                public double Poblacion = double.NaN;
                public double Dotacion = double.NaN;
                public double Aportacion = double.NaN;
                public double CoeficienteDeSeguridad = double.NaN;

                /// <summary>
                /// Aportacion arrives as entered and is divided by 100 here, so callers must not
                /// pre-convert it.
                /// </summary>
                public GastoHabitacional(string iD, double poblacion, double dotacion, double aportacion, double coeficienteDeSeguridad)
                {
                    this.ID = iD;
                    this.Poblacion = poblacion;
                    this.Dotacion = dotacion;
                    this.Aportacion = aportacion / 100;
                    this.CoeficienteDeSeguridad = coeficienteDeSeguridad;
                }
            }
            /// <summary>
            /// Flow of a drained unit from population, dotation and aportacion fraction times the
            /// fixed factor, e.g. 100 × 200 × 0.75 × 0.000011574 = 0.1736; CoeficienteDeSeguridad
            /// is stored but not used in Gasto.
            /// </summary>
            public class UnidadDrenada
            {
                public double Gasto
                {
                    get
                    { return this.Poblacion * this.Dotacion * this.Aportacion * 0.000011574; }
                }

                public string Id = string.Empty;
                public double Poblacion = double.NaN;
                public double CoeficienteDeSeguridad = double.NaN;
                public double Aportacion = double.NaN;
                public double Dotacion = double.NaN;

                /// <summary>
                /// Aportacion is divided by 100 as in GastoHabitacional.
                /// </summary>
                public UnidadDrenada(string id, double poblacion, double coeficienteDeSeguridad, double aportacion, double dotacion)
                {
                    this.Id = id;
                    this.Poblacion = poblacion;
                    this.CoeficienteDeSeguridad = coeficienteDeSeguridad;
                    this.Aportacion = aportacion / 100;
                    this.Dotacion = dotacion;
                }
            }
            /// <summary>
            /// Flow of a tributary area computed like UnidadDrenada with Area in place of
            /// population; the Harmon coefficient is supplied by the caller instead of computed.
            /// </summary>
            public class AreaTributaria
            {
                public double Gasto
                {
                    get
                    { return this.Area * this.Dotacion * this.Aportacion * 0.000011574; }
                }
                public double GastoXCHarmon
                {
                    get
                    {
                        return this.Gasto * this.CoeficienteDeHarmon;
                    }
                }
                public double GastoXCSeguridad
                {
                    get
                    {
                        return this.Gasto * this.CoeficienteDeHarmon;
                    }
                }
                public double GastoXCHarmonXCSeguiridad
                {
                    get
                    {
                        return this.Gasto * this.CoeficienteDeHarmon;
                    }
                }

                public string Id = string.Empty;
                public double Area = double.NaN;
                public double Aportacion = double.NaN;
                public double Dotacion = double.NaN;
                public double CoeficienteDeHarmon = double.NaN;
                public double CoeficienteDeSeguridad = double.NaN;

                /// <summary>
                /// Aportacion is divided by 100 here too.
                /// </summary>
                public AreaTributaria(string id, double area, double aportacion, double dotacion, double coeficienteDeHarmon, double coeficienteDeSeguridad)
                {
                    this.Id = id;
                    this.Area = area;
                    this.Aportacion = aportacion / 100;
                    this.Dotacion = dotacion;
                    this.CoeficienteDeHarmon = coeficienteDeHarmon;
                    this.CoeficienteDeSeguridad = coeficienteDeSeguridad;
                }

            }

            #endregion
            #region Clases Pozo y Tramo

            #region Pozo

            /// <summary>
            /// Wrapper for one manhole in the model. Its two tramo lists are filled only by Tramo
            /// constructors, and every derived list and flag below is rebuilt from them on each
            /// read, so they always reflect the current cabeza and entry flags.
            /// </summary>
            public class Pozo  //[Class Pozo] 103
            {
                #region Propiedades

                /// <summary>
                /// Lowest invert at the pozo: the smaller of the lowest incoming final invert and
                /// the lowest outgoing initial invert. Example: incoming ends 98.40 and 98.10 with
                /// an outgoing start of 97.95 give 97.95. A pozo with only outgoing tramos at 99.00
                /// and 98.60 gives 98.60. With no tramos at all the NaN comparison fails and
                /// double.MaxValue is returned.
                /// </summary>
                public double Arrastre
                {
                    get
                    {
                        double Cota = ElevacionArrastreMinimaDeEntradaGeneral < ElevacionArrastreMinimaDeSalidaGeneral ? ElevacionArrastreMinimaDeEntradaGeneral : ElevacionArrastreMinimaDeSalidaGeneral;
                        return Cota;
                    }
                }

                /// <summary>
                /// Incoming tramo with the lowest final invert, the first one on ties; null when
                /// nothing ends here.
                /// </summary>
                public Tramo TramoDeEntradaMaximaProfundidad
                {
                    get
                    {
                        // Index 0 is compared with itself first, so the loop starts from a valid
                        // candidate; -1 marks the empty case.
                        int IdTramo = this.TramosAnteriores.Count == 0 ? -1 : 0;
                        for (int NumeroDeTramoAnterior = 0; NumeroDeTramoAnterior < this.TramosAnteriores.Count; NumeroDeTramoAnterior++)
                        {
                            if (this.TramosAnteriores[NumeroDeTramoAnterior].CotaArrastreFinal < this.TramosAnteriores[IdTramo].CotaArrastreFinal)
                            {
                                IdTramo = NumeroDeTramoAnterior;
                            }
                        }
                        return IdTramo != -1 ? this.TramosAnteriores[IdTramo] : null;
                    }
                }

                /// <summary>
                /// With incoming tramos, their lowest final invert; with none, the highest outgoing
                /// initial invert, or NaN when the pozo has no tramos.
                /// </summary>
                public double ElevacionArrastreMinimaDeEntradaGeneral
                {
                    get
                    {
                        double TempCota = double.MaxValue;
                        foreach (var Tramo in this.TramosAnteriores) if (Tramo.CotaArrastreFinal < TempCota) TempCota = Tramo.CotaArrastreFinal;
                        double Res = TempCota;
                        if (Res != double.MaxValue) return Res;
                        TempCota = double.MinValue;
                        foreach (var Tramo in this.TramosPorPozoInicial) { if (Tramo.CotaArrastreInicial > TempCota) TempCota = Tramo.CotaArrastreInicial; }
                        return TempCota == double.MinValue ? double.NaN : TempCota;
                    }
                }

                /// <summary>
                /// double.MaxValue when the pozo has no outgoing tramo, so Arrastre then takes the
                /// incoming value.
                /// </summary>
                public double ElevacionArrastreMinimaDeSalidaGeneral
                {
                    get
                    {
                        double TempCota = double.MaxValue;
                        foreach (var Tramo in this.TramosPorPozoInicial) if (Tramo.CotaArrastreInicial < TempCota) TempCota = Tramo.CotaArrastreInicial;
                        return TempCota;
                    }
                }

                /// <summary>
                /// Lowest initial invert among the outgoing cabeza tramos, or NaN when there is
                /// none; Escalonar leaves crowns alone on NaN.
                /// </summary>
                public double ElevacionMinimaSalidaSinDescarga()
                {
                    double TempCota = double.MaxValue;
                    var TramosPorPozoI = this.TramosPorPozoInicial;
                    foreach(var Tramo in TramosPorPozoI) if (Tramo.CabezaDeAtarjea & Tramo.CotaArrastreInicial < TempCota) TempCota = Tramo.CotaArrastreInicial;
                    return double.MaxValue == TempCota ? double.NaN : TempCota;
                }

                public double ElevacionMinimaSalidaSinDescarga1()
                {
                    double TempCota = double.MaxValue;
                    var TramosPorPozoI = this.TramosPorPozoInicial;
                    var TramosPluvial = this.TramoContinuacionPluvial;
                    var TramosSanitarios = this.TramoContinuacionSanitario;
                    foreach (var Tramo in TramosPorPozoI)
                    {
                        bool permitido = true;
                        foreach (var T in TramoContinuacionPluvial) if (T.Id == Tramo.Id) permitido = false;
                        foreach (var T in TramoContinuacionSanitario) if (T.Id == Tramo.Id) permitido = false;
                        if (Tramo.CotaArrastreFinal > TempCota & permitido) TempCota = Tramo.CotaArrastreInicial;
                    }
                    return double.MaxValue == TempCota ? double.NaN : TempCota;
                }

                double ElevacionMinimaSinDescarga1()
                {
                    double CotaDef = this.Elevacion - this.DU.ColchonMinimo;
                    var TPPF = this.TramosPorPozoFinal;
                    var TPPI = this.TramosPorPozoInicial;
                    var TramosPluvial = this.TramoContinuacionPluvial;
                    var TramosSanitarios = this.TramoContinuacionSanitario;
                    double TempCota = this.Elevacion - this.DU.ColchonMinimo;
                    foreach (var Tramo in TPPF) if (Tramo.CotaArrastreFinal < TempCota) TempCota = Tramo.CotaArrastreFinal;
                    CotaDef = this.Elevacion - this.DU.ColchonMinimo;
                    foreach (var Tramo in TPPI)
                    {
                        bool permitido = true;
                        foreach (var T in TramoContinuacionPluvial) if (T.Id == Tramo.Id) permitido = false;
                        foreach (var T in TramoContinuacionSanitario) if (T.Id == Tramo.Id) permitido = false;
                        if (Tramo.CotaArrastreFinal < TempCota & permitido) TempCota = Tramo.CotaArrastreInicial;
                    }
                    return TempCota < CotaDef ? TempCota : CotaDef;
                }

                /// <summary>
                /// Regulated peak outflow seen at a chamber exit: 0 unless this pozo is an exit
                /// with a continuation; otherwise the GastoPicoRegulacion of its first incoming
                /// tramo, the chamber tramo.
                /// </summary>
                double gastoPicoRegulacion
                {
                    get
                    {
                        if (!this.esPozoSalida) return 0;
                        else
                        {
                            if (this.TramoContinuacionGeneral.Count == 0) return 0;
                            if (this.TramosAnteriores.Count > 0)
                            {
                                return this.TramosAnteriores[0].GastoPicoRegulacion;
                            }
                            else return 0;
                        }
                    }
                }

                #endregion

                #region Propiedades basicas

                public string Id = string.Empty;  //[CJ Pozo] 
                public double Elevacion = double.NaN;  //[CJ Pozo] 
                public double AlturaDeTrabajo = double.NaN;  //[CJ Pozo] 
                /// <summary>
                /// Back-reference to the model; needed for ColchonMinimo and for every switch read
                /// by the tramos.
                /// </summary>
                public DrenajeUrbano DU = null;  //[CJ Pozo] 
                public double ProfundidadDeSalida = double.NaN;  //[CJ Pozo] 
                /// <summary>
                /// Set only by the chamber Tramo constructor, which marks its end pozo as exit and
                /// its start pozo as entry.
                /// </summary>
                public bool esPozoSalida = false;  //[CJ Pozo] 
                public bool esPozoEntrada = false;  //[CJ Pozo] 
                /// <summary>
                /// Filled by Tramo constructors, not here; these two lists are the model's only
                /// adjacency data.
                /// </summary>
                public List<Tramo> TramosPorPozoInicial = new List<Tramo>();  //[CJ Pozo] y de control
                public List<Tramo> TramosPorPozoFinal = new List<Tramo>();
                /// <summary>
                /// Null for pozos built without a base, which IniciarCalculoGeneral skips when
                /// writing back.
                /// </summary>
                public ZenviTo.Pozo PozoBase;

                #endregion

                #region Constructores

                /// <summary>
                /// Copies only Id and Elevacion; entry and exit flags stay false until a chamber
                /// tramo is built from this pozo.
                /// </summary>
                public Pozo(DrenajeUrbano DrenajeUrbano, ZenviTo.Pozo PozoBase)   //Contructor alternativo
                {
                    this.DU = DrenajeUrbano;

                    this.PozoBase = PozoBase;

                    this.Id = PozoBase.Id;
                    this.Elevacion = PozoBase.Elevacion;

                    this.ProfundidadDeSalida = 0;
                }
                public Pozo(string id, double elevacion, DrenajeUrbano drenajeUrbano)   //[CT Pozo] 103
                {
                    this.Id = id;
                    this.Elevacion = elevacion;
                    this.DU = drenajeUrbano;
                    this.esPozoEntrada = false;
                    this.esPozoSalida = false;


                }
                public Pozo(string id, double elevacion, DrenajeUrbano drenajeUrbano, bool EsPozoSalida, bool EsPozoEntrada)   //[CT Pozo] 103
                {
                    this.Id = id;
                    this.Elevacion = elevacion;
                    this.DU = drenajeUrbano;
                    this.esPozoEntrada = EsPozoEntrada;
                    this.esPozoSalida = EsPozoSalida;
                }
                public Pozo(string id, double elevacion, DrenajeUrbano drenajeUrbano, bool EsPozoEntrada, bool EsPozoSalida, double gastoPicoSalida, double profundidadDeSalida)   //[CT Pozo] 103
                {
                    this.Id = id;
                    this.Elevacion = elevacion;
                    this.DU = drenajeUrbano;
                    this.esPozoEntrada = EsPozoEntrada;
                    this.esPozoSalida = EsPozoSalida;
                    this.ProfundidadDeSalida = profundidadDeSalida;
                }
                /// <summary>
                /// Copies identity and flags only; the new pozo has empty tramo lists and no
                /// PozoBase.
                /// </summary>
                public Pozo(Pozo Pozo)
                {
                    this.Id = Pozo.Id;
                    this.Elevacion = Pozo.Elevacion;
                    this.DU = Pozo.DU;
                    this.esPozoEntrada = Pozo.esPozoEntrada;
                    this.esPozoSalida = Pozo.esPozoSalida;
                    this.ProfundidadDeSalida = Pozo.ProfundidadDeSalida;
                }

                #endregion

                #region propiedades de pozo

                /// <summary>
                /// Sanitary walks start at chamber exits, at pozos with an outgoing cabeza tramo,
                /// and at pozos with nothing upstream.
                /// </summary>
                public bool esPozoInicialSanitario  // 103
                {
                    get
                    {
                        if (this.esPozoSalida) return true;
                        var TPPI = this.TramosPorPozoInicial;
                        foreach (var TramoPorPI in TPPI) if (TramoPorPI.CabezaDeAtarjea) return true;
                        return this.TramosPorPozoFinal.Count == 0;
                    }
                }

                /// <summary>
                /// Pluvial starts also include chamber entries and pozos with a tramo into an
                /// entry.
                /// </summary>
                public bool esPozoInicialPluvial  // 103
                {
                    get
                    {
                        if (this.esPozoEntrada) return true;
                        var TPPI = this.TramosPorPozoInicial;
                        foreach (var TramoPorPI in TPPI) if (TramoPorPI.CabezaDeAtarjea | TramoPorPI.PozoFinal.esPozoEntrada) return true;
                        return this.TramosPorPozoFinal.Count == 0;
                    }
                }

                public bool esPozoInicialPluvialAdyacente  // 103
                {
                    get
                    {
                        // True when any outgoing tramo ends at a chamber entry pozo.
                        foreach (var Tramo in this.TramosPorPozoInicial) if (Tramo.PozoFinal.esPozoEntrada) return true;
                        return false;
                    }
                }

                public bool esPozoDescargaSanitario  // 103
                {
                    get
                    {
                        // True when no outgoing tramo is a non-cabeza tramo to a non-entry pozo,
                        // so a pozo whose only outlet feeds a chamber counts as a sanitary
                        // discharge.
                        return TramoContinuacionSanitario.Count == 0;
                    }
                }

                public bool esPozoDescargaPluvial  // 103
                {
                    get
                    {
                        return TramoContinuacionPluvial.Count == 0 | esPozoInicialPluvialAdyacente;
                    }
                }

                public bool esPozoInicialDeRed  // 103
                {
                    get
                    {
                        // Same test as esPozoInicialSanitario without the exit-pozo case.
                        bool puedo = true;
                        var TPPI = this.TramosPorPozoInicial;
                        foreach (var Tramo in TPPI)
                            if (Tramo.CabezaDeAtarjea) return true;
                        return this.TramosPorPozoFinal.Count == 0;
                    }
                }

                public bool esPozoDescargaDeRed  // 103
                {
                    get
                    {
                        return this.PozosSiguientes.Count == 0;
                    }
                }

                #endregion

                #region Pozos Siguientes y anteriores

                /// <summary>
                /// One entry per outgoing tramo, so parallel tramos repeat a pozo.
                /// </summary>
                public List<Pozo> PozosSiguientes  // 103 //?
                {
                    get
                    {
                        var PS = new List<Pozo>();
                        foreach (var Tramo in this.TramosPorPozoInicial) PS.Add(Tramo.PozoFinal);
                        return PS;
                    }
                }

                public List<Pozo> PozosAnteriores  // 103  //?
                {
                    get
                    {
                        var PS = new List<Pozo>();
                        foreach (var Tramo in this.TramosPorPozoFinal) PS.Add(Tramo.PozoInicial);
                        return PS;
                    }
                }

                /// <summary>
                /// End pozos of outgoing tramos that are neither cabeza nor into a chamber entry.
                /// </summary>
                public List<Pozo> PozoContinuacion
                {
                    get
                    {
                        var PA = new List<Pozo>();
                        foreach (var Tramo in this.TramosPorPozoInicial) if (!Tramo.CabezaDeAtarjea && !Tramo.PozoFinal.esPozoEntrada) PA.Add(Tramo.PozoFinal);
                        return PA;
                    }
                }

                #endregion

                #region Tramos de continuacion y superiores
                /// <summary>
                /// Every non-cabeza outgoing tramo, including a tramo into a chamber entry.
                /// </summary>
                public List<Tramo> TramoContinuacionGeneral
                {
                    get
                    {
                        var PA = new List<Pozo>();
                        var TA = new List<Tramo>();
                        foreach (var Tramo in this.TramosPorPozoInicial) if (!Tramo.CabezaDeAtarjea) TA.Add(Tramo);
                        return TA;
                    }
                }

                /// <summary>
                /// Non-cabeza outgoing tramos that do not end at a chamber entry; after
                /// AsignarCabezaDeAtarjea there is at most one.
                /// </summary>
                public List<Tramo> TramoContinuacionSanitario
                {
                    get
                    {
                        var TA = new List<Tramo>();
                        foreach (var Tramo in this.TramosPorPozoInicial) if (!Tramo.CabezaDeAtarjea && !Tramo.PozoFinal.esPozoEntrada) TA.Add(Tramo);
                        return TA;
                    }
                }

                public List<Pozo> PozoContinuacionSanitario
                {
                    get
                    {
                        var PA = new List<Pozo>();
                        foreach (var Tramo in this.TramoContinuacionSanitario) if (!Tramo.CabezaDeAtarjea && !Tramo.PozoFinal.esPozoEntrada) PA.Add(Tramo.PozoFinal);
                        return PA;
                    }
                }

                public List<Pozo> PozoContinuacionPluvial
                {
                    get
                    {
                        var PA = new List<Pozo>();
                        foreach (var Tramo in this.TramoContinuacionPluvial) PA.Add(Tramo.PozoFinal);
                        return PA;
                    }
                }

                /// <summary>
                /// Non-cabeza tramos into a chamber entry; when there are none, the sanitary list
                /// is returned, which is why TramoS and TramoP coincide at ordinary pozos.
                /// </summary>
                public List<Tramo> TramoContinuacionPluvial
                {
                    get
                    {
                        var TA = new List<Tramo>();
                        foreach (var Tramo in this.TramosPorPozoInicial)
                        {
                            if (!Tramo.CabezaDeAtarjea & Tramo.PozoFinal.esPozoEntrada) TA.Add(Tramo);
                        }
                        if (TA.Count == 0) TA = this.TramoContinuacionSanitario;
                        return TA;
                    }
                }

                /// <summary>
                /// Returns the live TramosPorPozoFinal list itself, not a copy, so a caller that
                /// changes it changes the pozo's adjacency.
                /// </summary>
                public List<Tramo> TramosAnteriores
                {
                    get
                    {
                        return this.TramosPorPozoFinal;
                    }
                }
                #endregion

                #region aAlineacion
                /// <summary>
                /// Sets the starting crown of the last pluvial and last sanitary continuation
                /// (possibly the same tramo) to the lowest invert of the outgoing cabeza tramos,
                /// then evens out the starts; with no outgoing cabeza tramo the crowns are left as
                /// they are.
                /// </summary>
                public void EscalonarTramosContinuacion()
                {
                    var Cota = this.ElevacionMinimaSalidaSinDescarga();
                    if (this.TramoContinuacionPluvial.Count != 0)
                    {
                        var TP = this.TramoContinuacionPluvial.Last();
                        TP.CotaClaveInicial = double.IsNaN(Cota) ? TP.CotaClaveInicial : Cota;
                    }

                    if (this.TramoContinuacionSanitario.Count != 0)
                    {
                        var TS = this.TramoContinuacionSanitario.Last();
                        TS.CotaClaveInicial = double.IsNaN(Cota) ? TS.CotaClaveInicial : Cota;
                    }
                    AlineacionDeDescargas();
                }

                /// <summary>
                /// When the pluvial and sanitary continuations differ, the higher starting invert
                /// is lowered to the lower one; both are then held to minimum slope. When they are
                /// the same tramo, only the slope check has an effect.
                /// </summary>
                public void AlineacionDeDescargas()
                {
                    if (this.TramoContinuacionPluvial.Count != 0 && this.TramoContinuacionSanitario.Count != 0)
                    {
                        if (this.TramoContinuacionPluvial.Last().CotaArrastreInicial < this.TramoContinuacionSanitario.Last().CotaArrastreInicial)
                            this.TramoContinuacionSanitario.Last().CotaArrastreInicial = this.TramoContinuacionPluvial.Last().CotaArrastreInicial;
                        else this.TramoContinuacionPluvial.Last().CotaArrastreInicial = this.TramoContinuacionSanitario.Last().CotaArrastreInicial;
                    }
                    foreach (var Tramo in this.TramoContinuacionPluvial) Tramo.RevisarPendiete();
                    foreach (var Tramo in this.TramoContinuacionSanitario) Tramo.RevisarPendiete();
                }
                #endregion

                #region Guardado

                /// <summary>
                /// Writes arrastre and depth to the base pozo only when they differ by more than
                /// 1e-10, so unchanged values are not reassigned.
                /// </summary>
                public void GuardarANodoBase()
                {
                    if (!this.PozoBase.Arrastre.EqualsByEpsilon(this.Arrastre, 1e-10)) this.PozoBase.Arrastre = this.Arrastre;
                    if (!this.PozoBase.Profundidad.EqualsByEpsilon(this.Elevacion - this.Arrastre, 1e-10)) this.PozoBase.Profundidad = this.Elevacion - this.Arrastre;
                }

                #endregion

                #region Gasto Simplificado Pluvial

                /// <summary>
                /// The regulated peak enters at most one tramo leaving a chamber exit; with three
                /// or more continuations, or with no match among two, it returns 0.
                /// </summary>
                public double GastoSalidaPico(Tramo tramoSalida)
                {
                    if (!this.esPozoSalida | this.TramoContinuacionGeneral.Count == 0) return 0;

                    if (this.TramoContinuacionGeneral.Count == 1) return this.gastoPicoRegulacion;//Si solo tiene una continuación es de regulacion regresa el gasto pluvial
                    if (this.TramoContinuacionGeneral.Count == 2)//Si tiene dos valida si ese equivale a un tramo de la continuación, de lo contrario devuelve 0
                    {
                        if (this.TramoContinuacionSanitario.Count > 1 && this.TramoContinuacionPluvial[0].NombreTramo == this.TramoContinuacionSanitario[1].NombreTramo) return this.gastoPicoRegulacion;
                        if (tramoSalida.NombreTramo == this.TramoContinuacionPluvial[0].NombreTramo)
                        {
                            return this.gastoPicoRegulacion;
                        }
                    }
                    return 0;
                }
                
                /// <summary>
                /// Follows the first sanitary continuation recursively to the outfall and returns
                /// the tramos in downstream order, repeats removed; it requires an acyclic path,
                /// the same first-continuation walk that VerificarCiclos checks.
                /// </summary>
                public List<Tramo> RutaDeDescargaSanitaria()
                {
                    var Ruta = new List<Tramo>();
                    var TramosRuta = new List<Tramo>();
                    if (this.TramoContinuacionSanitario.Count > 0)
                    {
                        TramosRuta.Add(this.TramoContinuacionSanitario[0]);
                        foreach (var Ruts in this.TramoContinuacionSanitario[0].PozoFinal.RutaDeDescargaSanitaria()) TramosRuta.Add(Ruts);
                    }
                    Ruta = TramosRuta.Distinct().ToList();
                    return Ruta;
                }
                #endregion
            }

            #endregion

            #region Tramo

            /// <summary>
            /// Wrapper for one reach. TramoBase is null for synthetic chamber tramos. Crown, axis
            /// and invert at each end are stored separately, but every setter recomputes the other
            /// two from the current Diametro. Flow quantities come in own, tributary and
            /// accumulated forms, and the own values are gated by the model's switches.
            /// </summary>
            public class Tramo     //[Class Tramo] TCPSE 6
            {
                public ZenviTo.Tramo TramoBase;
                #region Switches Universales Awa Kawun Praneppa :u 

                /// <summary>
                /// The switches are read from the model on every access rather than copied, so they
                /// always match DrenajeUrbano.
                /// </summary>
                public bool BPoblacionLongitudinal
                {
                    get
                    {
                        return this.DU.BPoblacionLongitudinal;
                    }
                }
                public bool BUnidadesDrenadas
                {
                    get
                    {
                        return this.DU.BUnidadesDrenadas;
                    }
                }
                public bool BGastoPuntual
                {
                    get
                    {
                        return this.DU.BGastoPuntual;
                    }
                }
                public bool BGastoPuntualPluvial
                {
                    get
                    {
                        return this.DU.BGastoPuntualPluvial;
                    }
                }
                public bool BGastoPuntualPluvialSimplificado
                {
                    get
                    {
                        return this.DU.BGastoPuntualPluvialSimplificado;
                    }
                }

                #endregion

                #region Constantes de calculo
                /// <summary>
                /// Recomputed on each read from the accumulated PoblacionTotal.
                /// </summary>
                public double CoeficienteDeHarmon
                {
                    get
                    {
                        return this.CalcularCoeficienteDeHarmon();
                    }
                }
                #endregion

                #region Diametros

                /// <summary>
                /// The first assignment, while the backing key is still empty, also loads the
                /// catalogue roughness; later assignments keep whatever roughness is set. The
                /// crowns are then assigned to themselves so axis and invert follow the new
                /// diameter with the crown held. Example: crown 100.00 changed from 0.30 to 0.45
                /// moves the invert from 99.70 to 99.55.
                /// </summary>
                public string ClaveDeDiametro
                {
                    get
                    {
                        return claveDiametro;
                    }
                    set
                    {
                        if (this.claveDiametro == string.Empty)
                        {
                            this.claveDiametro = value;
                            this.CoeficienteDeRugosidad = Catalogos.Diametros[this.ClaveDeDiametro].CoeficienteDeRugosidad;
                        }
                        this.claveDiametro = value;
                        this.CotaClaveInicial = CotaClaveInicial;
                        this.CotaClaveFinal = CotaClaveFinal;
                    }
                }
                private string ClaveDeMaterial
                {
                    get
                    {
                        return Catalogos.Diametros[this.ClaveDeDiametro].Material.Clave;
                    }
                }

                /// <summary>
                /// Chamber tramos use the chamber height; others use the catalogue internal
                /// diameter. The value is subtracted directly from cotas, so it is in the same unit
                /// as elevations.
                /// </summary>
                public double Diametro //1 [CP Tramo]  [Var ChangeName] Formateado Diametro
                {
                    get
                    {
                        return esRegulacion ? this.DiametroRegulacion : Catalogos.Diametros[this.ClaveDeDiametro].DiametroInterno;
                    }
                }

                /// <summary>
                /// Chamber tramos derive this from TamañoDelSistema instead of the catalogue.
                /// </summary>
                public double DiametroNominalIN //1 [CP Tramo]  [Var ChangeName] Formateado Diametro
                {
                    get
                    {
                        return esRegulacion ? this.TamañoDelSistema / 39.37 : Catalogos.Diametros[this.ClaveDeDiametro].DiametroNominalIN;
                    }
                }
                public double DiametroInternoMM //1 [CP Tramo]  [Var ChangeName] Formateado Diametro
                {
                    get
                    {
                        return esRegulacion ? this.TamañoDelSistema / 1000 : Catalogos.Diametros[this.ClaveDeDiametro].DiametroInterno;
                    }
                }

                public string NombreMaterial
                {
                    get
                    {
                        return esRegulacion ? "N/A" : Catalogos.Diametros[this.ClaveDeDiametro].Material.Nombre;
                    }
                }

                public string NombreMaterialSiglas
                {
                    get
                    {
                        return esRegulacion ? "N/A" : Catalogos.Diametros[this.ClaveDeDiametro].Material.Clave;
                    }
                }


                #endregion

                #region Pendiente

                /// <summary>
                /// Drop per unit length between the two crowns, positive downhill, e.g. 100.00 to
                /// 99.80 over 40 m gives 0.005; NaN when the length is zero.
                /// </summary>
                public double Pendiente
                { get { return this.CalcularPendiente(this.CotaClaveInicial, this.CotaClaveFinal, this.Longitud); } }
                public double PendienteDeTerreno  //1 [CP Tramo] 6.0.4
                { get { return this.CalcularPendiente(this.PozoInicial.Elevacion, this.PozoFinal.Elevacion, this.Longitud); } }
                /// <summary>
                /// Ground slope floored at PendienteMinima; it is used only to choose which branch
                /// stays the continuation at a split.
                /// </summary>
                public double PendienteDeTerrenoCalculada  //1 [CP Tramo] 6.0.4
                { get { return this.CalcularPendiente(this.PozoInicial.Elevacion, this.PozoFinal.Elevacion, this.Longitud) < this.DU.PendienteMinima ? this.DU.PendienteMinima : this.CalcularPendiente(this.PozoInicial.Elevacion, this.PozoFinal.Elevacion, this.Longitud); } }

                #endregion
                
                #region Propiedades auxiliares para alineación

                /// <summary>
                /// Chamber reference levels derived from the stored crown and invert, with colchon
                /// above the crown and plantilla below the invert.
                /// </summary>
                double cotaClaveDelSistema
                { get { return this.CotaClaveInicial + this.ColchonRegulacion; } }
                double cotaLomoDeCamara
                { get { return this.CotaClaveInicial; } }
                double cotaPieCamara
                { get { return this.CotaArrastreInicial; } }
                double cotaArrastreDelSistema
                { get { return this.CotaArrastreInicial - this.PlantillaDeRegulacion; } }

                #endregion

                #region Propiedades de alineación Gruo clave piezometrica - clave tubo


                /// <summary>
                /// All cota assignments, including object initialisers and constructors, go through
                /// the Modificar methods, so the three levels at an end can never drift apart.
                /// </summary>
                public double CotaClaveInicial  //1
                {
                    get { return this.cotaClaveInicial; }
                    set { ModificarCotaClaveInicial(value); }
                }

                public double CotaClaveFinal
                {
                    get { return this.cotaClaveFinal; }
                    set { ModificarCotaClaveFinal(value); }
                }
                #endregion

                #region Propiedades de alineación Gruo cota de eje

                public double CotaEjeInicial
                {
                    get { return this.cotaEjeInicial; }
                    set { ModificarCotaEjeInicial(value); }
                }

                public double CotaEjeFinal
                {
                    get { return this.cotaEjeFinal; }
                    set { ModificarCotaEjeFinal(value); }
                }

                #endregion

                #region Propiedades de alineación Gruo arrastre tubo - inferior tubo

                public double CotaArrastreInicial  //1
                {
                    get { return this.cotaArrastreInicial; }
                    set { ModificarCotaArrastreInicial(value); }
                }

                public double CotaArrastreFinal  //1
                {
                    get { return this.cotaArrastreFinal; }
                    set { ModificarCotaArrastreFinal(value); }
                }
                /// <summary>
                /// Drop from this tramo's end invert to the lowest invert at its end pozo, e.g.
                /// 98.60 − 98.20 = 0.40; 0 when this tramo sets the pozo's lowest level.
                /// </summary>
                public double Caida
                {
                    get
                    {
                        return this.CotaArrastreFinal - this.PozoFinal.Arrastre;
                    }
                }


                #endregion

                #region Propiedades Aux regulación

                /// <summary>
                /// Chamber setters move both ends together, keeping the chamber level.
                /// </summary>
                public double CotaClaveDelSistema  //1
                {
                    get { return this.cotaClaveDelSistema; }
                    set { ModificarCotaClaveDelSistema(value); }
                }

                public double CotaLomoDeCamara  //1
                {
                    get { return this.cotaLomoDeCamara; }
                    set { ModificarCotaLomoDeCamara(value); }
                }

                public double CotaPieCamara  //1
                {
                    get { return this.cotaPieCamara; }
                    set { ModificarCotaPieCamara(value); }
                }

                public double CotaArrastreDelSistema  //1
                {
                    get { return this.cotaArrastreDelSistema; }
                    set { ModificarCotaArrastreDelSistema(value); }
                }


                /// <summary>
                /// Depth of the level below the start pozo's ground; the Final variants use the end
                /// pozo's elevation.
                /// </summary>
                public double ProfundidadClaveDelSistemaInicial  //1
                {
                    get { return this.PozoInicial.Elevacion - this.CotaClaveDelSistema; }
                    set { ModificarCotaClaveDelSistema(value); }
                }

                public double ProfundidadClaveDelSistemaFinal  //
                {
                    get { return this.PozoFinal.Elevacion - this.CotaClaveDelSistema; }
                    set { ModificarCotaClaveDelSistema(value); }
                }

                public double ProfundidadCotaLomoDeCamaraInicial  //1
                {
                    get { return this.PozoInicial.Elevacion - this.CotaLomoDeCamara; }
                    set { ModificarCotaLomoDeCamara(value); }
                }

                public double ProfundidadCotaLomoDeCamaraFinal  //
                {
                    get { return this.PozoFinal.Elevacion - this.CotaLomoDeCamara; }
                    set { ModificarCotaLomoDeCamara(value); }
                }

                public double ProfundidadCotaPieCamaraInicial  //1
                {
                    get { return this.PozoInicial.Elevacion - this.CotaPieCamara; }
                    set { ModificarCotaPieCamara(value); }
                }

                public double ProfundidadCotaPieCamaraFinal  //
                {
                    get { return this.PozoFinal.Elevacion - this.CotaPieCamara; }
                    set { ModificarCotaPieCamara(value); }
                }

                public double ProfundidadCotaArrastreDelSistemaInicial  //1
                {
                    get { return this.PozoInicial.Elevacion - this.CotaArrastreDelSistema; }
                    set { ModificarCotaArrastreDelSistema(value); }
                }

                public double ProfundidadCotaArrastreDelSistemaFinal  //
                {
                    get { return this.PozoFinal.Elevacion - this.CotaArrastreDelSistema; }
                    set { ModificarCotaArrastreDelSistema(value); }
                }
                #endregion

                #region Propiedades de calculo dependiente extensivo hidraulico
                #region Poblaciones
                #region Poblacion Longitudinal

                /// <summary>
                /// Reads 0 while BPoblacionLongitudinal is off; the setter always stores the value.
                /// </summary>
                public double PoblacionLongitudinal  // G-Tub  TCP +
                { get { return BPoblacionLongitudinal ? poblacionLongitudinal : 0; } set { poblacionLongitudinal = value; } }


                #endregion

                #region Poblacion por Unidades Drenadas

                public double UnidadesDrenadas  // G-Tub  TCP +
                { get { return BUnidadesDrenadas ? unidadesDrenadas : 0; } set { unidadesDrenadas = value; } }

                /// <summary>
                /// Drained units times inhabitants per unit, e.g. 20 × 4.5 = 90; 0 when the units
                /// switch is off.
                /// </summary>
                public double PoblacionPorUnidadesDrenadas  // G-Tub  TCP +
                { get { return DensidadPorUnidadDrenada * this.UnidadesDrenadas; } }

                #endregion

                #region Poblacion General

                public double AportacionPersona  //[PD Var] TCP
                { get { return DU.AportacionPorPersona; } }

                public double Dotacion  //[PD Var] TCP
                { get { return DU.DotacionPorPersona; } }

                public double CoeficienteDeSeguridadPoblacion  //[PD Var] TCP
                { get { return DU.CoeficienteDeSeguridadPoblacion; } }

                /// <summary>
                /// Accumulated population feeding this tramo from the enabled sources; both add
                /// when both switches are on, e.g. 90 + 300 = 390.
                /// </summary>
                public double PoblacionTotal  //[PD Var] TCP
                {
                    get
                    {
                        double PT = 0;
                        if (this.BUnidadesDrenadas) PT = this.PoblacionPorUnidadesDrenadasAcumuladas;
                        if (this.BPoblacionLongitudinal) PT += this.PoblacionLongitudinalAcumulada;
                        return PT;
                    }
                }

                /// <summary>
                /// This variant uses the square root of the population in thousands, as
                /// CalcularCoeficienteDeHarmon does. Example: 25,000 inhabitants gives
                /// 1 + 14/(4 + 5) ≈ 2.556.
                /// </summary>
                public double CoeficienteDeHarmon_Poblacional
                {
                    get
                    {
                        if( this.PoblacionTotal < 1000) return 3.8; 
                        else if( this.PoblacionTotal < 100000) return (1 + (14 / (4 + Math.Sqrt(this.PoblacionTotal / 1000))));
                        else return 2;
                    }
                }

                /// <summary>
                /// Half the computed mean, with no floor; the Adoptado form applies
                /// GastoMinimPorTramo.
                /// </summary>
                public double GastoMinimo_Calculado_Poblacional
                {
                    get
                    {
                        return this.GastoMedio_Calculado_Poblacional / 2;
                    }
                }

                public double GastoMinimo_Adoptado_Poblacional
                {
                    get
                    {
                        return GastoMinimo_Calculado_Poblacional < DU.GastoMinimPorTramo ? DU.GastoMinimPorTramo : GastoMinimo_Calculado_Poblacional;
                    }
                }

                /// <summary>
                /// Accumulated population × aportacion fraction × dotation / 86400, e.g. 2000 ×
                /// 0.75 × 200 / 86400 = 3.47.
                /// </summary>
                public double GastoMedio_Calculado_Poblacional
                {
                    get
                    {
                        return this.PoblacionTotal * this.AportacionPersona * this.Dotacion / 86400;
                    }
                }

                public double GastoMedio_Adoptado_Poblacional
                {
                    get
                    {
                        return this.GastoMedio_Calculado_Poblacional < DU.GastoMinimPorTramo ? DU.GastoMinimPorTramo : this.GastoMedio_Calculado_Poblacional; 
                    }
                }

                /// <summary>
                /// Uses CoeficienteDeHarmon, which is CalcularCoeficienteDeHarmon, not the
                /// _Poblacional variant; the two differ only at exactly 1000 and 100,000
                /// inhabitants.
                /// </summary>
                public double GastoMaximoInstantaneo_Poblacional
                {
                    get
                    {
                        return this.GastoMedio_Calculado_Poblacional * this.CoeficienteDeHarmon;
                    }
                }

                /// <summary>
                /// Instantaneous maximum times the model's safety coefficient, e.g. 12.45 × 1.5 =
                /// 18.68.
                /// </summary>
                public double GastoMaximoExtraordinario_Poblacional
                {
                    get
                    {
                        return this.DU.CoeficienteDeSeguridadPoblacion * this.GastoMaximoInstantaneo_Poblacional;
                    }
                }

                public double GastoTotal_Poblacional
                {
                    get
                    {
                        return GastoMaximoExtraordinario_Poblacional;
                    }
                }

                #endregion

                #endregion

                #region Gastos puntuales
                #region Gastos puntuales sanitarios

                /// <summary>
                /// Reads 0 while BGastoPuntual is off; the setter always stores the value.
                /// </summary>
                public double GastosPuntualesSanitarios  // G-Tub  TCP +
                { get { return BGastoPuntual ? gastosPuntualesSanitarios : 0; } set { gastosPuntualesSanitarios = value; } }

                public double GastoTotal_GastosPuntualesSanitarios
                {
                    get
                    {
                        return GastosPuntualesSanitariosAcumulados;
                    }

                }
                #endregion

                #region Gastos puntuales pluviales simplicados
                /// <summary>
                /// Reads 0 while the simplified pluvial switch is off.
                /// </summary>
                public double GastoPuntualPluvialSimplificado  // G-Tub  TCP +
                { get { return BGastoPuntualPluvialSimplificado ? gastoPuntualPluvialSimplificado : 0; } set { gastoPuntualPluvialSimplificado = value; } }

                public double GastoTotal_GastoPuntualPluvialSimplificado
                {
                    get
                    {
                        return GastoPuntualPluvialSimplificadoAcumulado;
                    }

                }

                #endregion

                #region Gastos puntuales pluviales

                public double GastosPuntualesPluviales // G-Tub  TCP +
                { get { return BGastoPuntualPluvial ? gastosPuntualesPluviales : 0; } set { gastosPuntualesPluviales = value; } }

                public double GastoTotal_GastosPuntualesPluviales
                {
                    get
                    {
                        return GastosPuntualesPluvialesAcumulados*0;
                    }

                }
                public double GastosPuntualesPluvialesNoAsignados
                { get { return BGastoPuntualPluvial ? gastosPuntualesPluviales : 0; } set { gastosPuntualesPluviales = value; } }

                public double GastoTotal_GastosPuntualesPluvialesNoAsignados
                {
                    get
                    {
                        return GastosPuntualesPluvialesNoAsignadosAcumulados;
                    }

                }

                

                #endregion

                #endregion

                #region Sumatorias

                #region Sanitarios
                /// <summary>
                /// These Sumatoria properties are plain aliases of the own, tributary and
                /// accumulated fields.
                /// </summary>
                public double SumatoriaGastosPuntualesSanitarios
                {
                    get
                    {
                        return GastosPuntualesSanitarios;
                    }
                }

                public double SumatoriaGastosPuntualesSanitariosTributarios
                {
                    get
                    {
                        return GastosPuntualesSanitariosTributarios;
                    }
                }

                public double SumatoriaGastosPuntualesSanitariosAcumulados
                {
                    get
                    {
                        return GastosPuntualesSanitariosAcumulados;
                    }
                }
                #endregion

                #region Pluviales

                public double SumatoriaGastosPuntualesPluviales
                {
                    get
                    {
                        return GastosPuntualesPluviales;
                    }
                }

                public double SumatoriaGastosPuntualesPluvialesTributarios
                {
                    get
                    {
                        return GastosPuntualesPluvialesTributarios;
                    }
                }

                public double SumatoriaGastosPuntualesPluvialesAcumulados
                {
                    get
                    {
                        return GastosPuntualesPluvialesAcumulados;
                    }
                }

                public double SumatoriaGastosPuntualesPluvialesSimplificados
                {
                    get
                    {
                        return GastoPuntualPluvialSimplificado;
                    }
                }

                public double SumatoriaGastosPuntualesPluvialesSimplificadosTributarios
                {
                    get
                    {
                        return GastoPuntualPluvialSimplificadoTributario;
                    }
                }

                public double SumatoriaGastosPuntualesPluvialesSimplificadosAcumulados
                {
                    get
                    {
                        return GastoPuntualPluvialSimplificadoAcumulado;
                    }
                }
                #endregion

                #region Gasto minimo ???
                /// <summary>
                /// The minimum and mean flows below are the population-based values with
                /// GastoMinimPorTramo as a floor, e.g. a computed minimum of 0.8 with a floor of
                /// 1.5 is adopted as 1.5.
                /// </summary>
                public double GastoMinimo_Sumatoria
                {
                    get
                    {
                        return this.GastoMinimo_Calculado_Poblacional;
                    }
                }

                public double GastoMinimo_Adoptado
                {
                    get
                    {
                        var GastoMinimo = this.GastoMinimo_Sumatoria;
                        if (GastoMinimo < this.DU.GastoMinimPorTramo) GastoMinimo = this.DU.GastoMinimPorTramo;
                        return GastoMinimo;
                    }
                }
                #endregion

                #region Gasto medio ????
                public double GastoMedio_Sumatoria
                {
                    get
                    {
                        return this.GastoMedio_Calculado_Poblacional;
                    }
                }

                public double GastoMedio_Adoptado
                {
                    get
                    {
                        var GastoMedio = this.GastoMedio_Sumatoria;
                        if (GastoMedio < this.DU.GastoMinimPorTramo) GastoMedio = this.DU.GastoMinimPorTramo;
                        return GastoMedio;
                    }
                }
                #endregion

                #region Gastor max inst y max Ext
                public double GastoMaximoInstantaneo
                {
                    get
                    {
                        return this.GastoMaximoInstantaneo_Poblacional;
                    }
                }
                
                /// <summary>
                /// Design flow per pipe: the population flow plus the accumulated sanitary point,
                /// simplified pluvial and pluvial terms and the routed regulation flows. The sum is
                /// divided by NumeroDeTubos before the floor is applied. Example: 18.68 + 5.0 + 2.0
                /// + 10.0 = 35.68 over two pipes gives 17.84. Zero pipes gives an infinite or NaN
                /// value, which sizing answers by resetting to the minimum diameter.
                /// </summary>
                public double GastoMaximoExtraordinario
                {
                    get
                    {
                        double GMX = GastoTotal_Poblacional + GastoTotal_GastosPuntualesSanitarios + GastoTotal_GastosPuntualesPluviales + GastoTotal_GastosPuntualesPluvialesNoAsignados + GastoTotal_GastoPuntualPluvialSimplificado+ GPPs_TOTALES;
                        GMX /= this.NumeroDeTubos;
                        if (GMX < this.DU.GastoMinimPorTramo) 
                            GMX = this.DU.GastoMinimPorTramo;
                        return GMX;
                    }
                }

                #endregion
                #endregion

                #region Gasto por relación de a sección llena

                public double GastoMinimo
                { get { return this.GastoMinimo_Adoptado; } }

                /// <summary>
                /// Full-pipe capacity: 0.311685 / roughness × Diametro^(8/3) × √Pendiente × 1000.
                /// Example: roughness 0.009, 0.30 m, slope 0.005 gives about 98.8. A negative slope
                /// makes the square root NaN, and every ratio built on it follows.
                /// </summary>
                public double GastoDeTubo
                {
                    get
                    {
                        double Q = 0, K = 0, Rh = 0, S = 0, RhM = 0;
                        K = 0.311685 / CoeficienteDeRugosidad;
                        Rh = Math.Pow(Diametro, 8d / 3d);
                        S = Math.Sqrt(Pendiente);
                        RhM = Rh * S;
                        Q = K * RhM * 1000;
                        return Q;
                    }
                }

                /// <summary>
                /// Full-pipe velocity 4Q/(πD²), with the ×1000 of GastoDeTubo undone first; the
                /// 98.8 example at 0.30 m gives about 1.40.
                /// </summary>
                public double VelocidadDeTubo
                {
                    get
                    {
                        return (4 * GastoDeTubo / 1000 / 3.14159265359 / Math.Pow(Diametro, 2));
                    }
                }

                /// <summary>
                /// Fraction of full-pipe capacity used by the minimum flow; 1 or more sends the
                /// sizing loop to a larger pipe.
                /// </summary>
                public double RelacionDeGastoMinimo
                {
                    get
                    {
                        return GastoMinimo / GastoDeTubo;
                    }
                }

                /// <summary>
                /// Fraction used by the design flow, e.g. 17.84 / 98.8 ≈ 0.18.
                /// </summary>
                public double RelacionDeGastoMaximo
                {
                    get
                    {
                        return GastoMaximoExtraordinario / GastoDeTubo;
                    }
                }

                #region Busqueda de relaciones en tablas

                /// <summary>
                /// Row of the Catalogos.EHSC table found for the ratio; column 1 of that row
                /// supplies the depth ratio and column 2 the velocity ratio below.
                /// </summary>
                public int IndiceEHSCMinimo
                {
                    get
                    {
                        return Catalogos.BuscaGasto(RelacionDeGastoMinimo);
                    }
                }
                public int IndiceEHSCMaximo
                {
                    get
                    {
                        return Catalogos.BuscaGasto(RelacionDeGastoMaximo);
                    }
                }

                public double RelacionDeVelocidadMinima
                {
                    get
                    {
                        return Catalogos.EHSC[IndiceEHSCMinimo][2];
                    }
                }

                public double RelacionDeVelocidadMaxima
                {
                    get
                    {
                        return Catalogos.EHSC[IndiceEHSCMaximo][2];
                    }
                }

                public double RelacionDeTiranteMinimo
                {
                    get
                    {
                        return Catalogos.EHSC[IndiceEHSCMinimo][1];
                    }
                }

                public double RelacionDeTiranteMaximo
                {
                    get
                    {
                        return Catalogos.EHSC[IndiceEHSCMaximo][1];
                    }
                }

                /// <summary>
                /// Depth ratio times diameter, e.g. a ratio of 0.29 on 0.30 m gives 0.087.
                /// </summary>
                public double TiranteMinimo
                {
                    get
                    {
                        return RelacionDeTiranteMinimo * Diametro;
                    }
                }

                public double TiranteMaximo
                {
                    get
                    {
                        return RelacionDeTiranteMaximo * Diametro;
                    }
                }

                /// <summary>
                /// Maximum depth as a percentage of the diameter.
                /// </summary>
                public double PorcentajeDeLlenado
                {
                    get
                    {
                        return TiranteMaximo / Diametro * 100;
                    }
                }

                public double PorcentajeDeLlenadoMinimo
                {
                    get
                    {
                        return TiranteMinimo / Diametro * 100;
                    }
                }

                /// <summary>
                /// Full-pipe velocity scaled by the table's velocity ratio for the minimum and the
                /// maximum flow.
                /// </summary>
                public double VelocidadMinima
                {
                    get
                    {
                        return VelocidadDeTubo * RelacionDeVelocidadMinima;
                    }
                }
                public double VelocidadMaxima
                {
                    get
                    {
                        return VelocidadDeTubo * RelacionDeVelocidadMaxima;
                    }
                }

                #endregion

                #endregion

                #endregion


                #region Propiedades de calculo dependiente extensivo para regulación

                /// <summary>
                /// Full chamber height: plantilla + chamber height + colchon.
                /// </summary>
                public double TamañoDelSistema
                {
                    get { return this.PlantillaDeRegulacion + this.DiametroRegulacion + this.ColchonRegulacion; }
                }

                /// <summary>
                /// Sum of the regulated point flows routed through this tramo; 0 while the pluvial
                /// point switch is off.
                /// </summary>
                public double GPPs_TOTALES
                {
                    get
                    {
                        if (!this.BGastoPuntualPluvial) return 0;
                        double gppt = 0;
                        foreach (GastoPuntualPluvial GPP in this.GPPs)
                            gppt += GPP.Gasto;
                        return gppt;
                    }
                }

                /// <summary>
                /// Formatted as "[start→end] " with a trailing space; AlineacionInicial and
                /// GastoSalidaPico compare tramos by it, so parallel tramos between the same pozos
                /// compare equal.
                /// </summary>
                public string NombreTramo
                {
                    get { return "[" + this.PozoInicial.Id + "→" + this.PozoFinal.Id + "] "; }
                }

                #endregion

                #region Propiedades BaseDeDatos

                public DrenajeUrbano DU = null;  // y de control
                public DrenajeUrbano.Pozo PozoInicial = null;  // y de control
                public DrenajeUrbano.Pozo PozoFinal = null;  // y de control
                public string Id = string.Empty;  // y de control
                public bool Invertir = false;  // y de control
                public List<GastoPuntualSanitario> GastosPuntualesSanitariosL = new List<GastoPuntualSanitario>();  // y de control  
                /// <summary>
                /// A cabeza tramo does not carry its start pozo's upstream flow; the accumulations
                /// stop at it, and the continuation helpers leave it out.
                /// </summary>
                public bool CabezaDeAtarjea = false;  // y de control
                public string claveDiametro = string.Empty;  // y de control  
                public double CoeficienteDeRugosidad = double.NaN;  // y de control  
                /// <summary>
                /// Parallel pipes sharing the flow; the sizing loop raises it up to 6.
                /// </summary>
                public int NumeroDeTubos = 0;  // y de control  
                Catalogos.Espesor Espesor = null;  // y de control
                double cotaClaveInicial = double.NaN;  // y de control  
                double cotaClaveFinal = double.NaN;  // y de control  
                double cotaEjeInicial = double.NaN;  // y de control  
                double cotaEjeFinal = double.NaN;  // y de control  
                double cotaArrastreInicial = double.NaN;  // y de control  
                double cotaArrastreFinal = double.NaN;  // y de control  
                public double Longitud = double.NaN;  //LlenarTramo  y de control  
                /// <summary>
                /// Accumulation fields start NaN and are set to 0 by Cero before each run.
                /// </summary>
                public double LongitudTributaria = double.NaN;  //LlenarTramo y de control  
                public double LongitudAcumulada = double.NaN;  //LlenarTramo y de control  
                double poblacionLongitudinal = double.NaN;  //LlenarTramo y de control  
                public double PoblacionLongitudinalTributaria = double.NaN;  //LlenarTramo y de control  
                public double PoblacionLongitudinalAcumulada = double.NaN;  //LlenarTramo y de control  
                public double unidadesDrenadas = double.NaN;  //LlenarTramo y de control  
                public double UnidadesDrenadasTributarias = double.NaN;  //LlenarTramo y de control  
                public double UnidadesDrenadasAcumuladas = double.NaN;  //LlenarTramo y de control  
                public double DensidadPorUnidadDrenada = double.NaN;  // y de control  
                public double PoblacionPorUnidadesDrenadasTributaria = double.NaN;  //LlenarTramo y de control  
                public double PoblacionPorUnidadesDrenadasAcumuladas = double.NaN;
                double gastosPuntualesSanitarios = 0;  //LlenarTramo y de control  
                public double GastosPuntualesSanitariosTributarios = double.NaN;  //LlenarTramo y de control  
                public double GastosPuntualesSanitariosAcumulados = double.NaN;
                public double gastoPuntualPluvialSimplificado = 0;  //LlenarTramo y de control 
                public double GastoPuntualPluvialSimplificadoTributario = double.NaN;  //LlenarTramo y de control  
                public double GastoPuntualPluvialSimplificadoAcumulado = double.NaN;
                public double gastosPuntualesPluviales = 0;  //LlenarTramo y de control 
                public double GastosPuntualesPluvialesTributarios = double.NaN;  //LlenarTramo y de control 
                public double GastosPuntualesPluvialesAcumulados = double.NaN;
                public double gastosPuntualesPluvialesNoAsignados = 0;  //LlenarTramo y de control 
                public double GastosPuntualesPluvialesNoAsignadosTributarios = 0;  //LlenarTramo y de control 
                public double GastosPuntualesPluvialesNoAsignadosAcumulados = 0;  //LlenarTramo y de control 
                /// <summary>
                /// Set on the chamber tramo by AsignacionDeGastosPuntualesPluviales and read
                /// downstream through the exit pozo's GastoSalidaPico.
                /// </summary>
                public double GastoPicoRegulacion = 0;  //LlenarTramo y de control 
                /// <summary>
                /// Chamber sizes copied from an enabled regulation system; they stay 0 on ordinary
                /// tramos.
                /// </summary>
                public double PlantillaDeRegulacion = 0;
                public double DiametroRegulacion = 0;
                public double ColchonRegulacion = 0;

                public List<GastoPuntualPluvial> GPPs = new List<GastoPuntualPluvial>();
                #endregion

                #region Banderas

                /// <summary>
                /// Set only by the chamber constructor and only when the system is enabled; it
                /// switches Diametro, alignment and slope checking to chamber behaviour.
                /// </summary>
                public bool esRegulacion = false;

                #endregion
                #region Constructores

                /// <summary>
                /// Builds a synthetic chamber tramo with no base. The crowns are set to 0 while
                /// esRegulacion is still false, so the invert uses the catalogue diameter until the
                /// caller sets the crowns again. PozoInicial.PozoBase must be non-null. If the
                /// system is disabled, the tramo stays an ordinary pipe with the minimum diameter.
                /// </summary>
                public Tramo(DrenajeUrbano DrenajeUrbano, Pozo PozoInicial, Pozo PozoFinal, double Longitud)   //Contructor general costura TCPSE 0
                {
                    this.DU = DrenajeUrbano;
                    this.PozoInicial = PozoInicial;
                    this.PozoFinal = PozoFinal;
                    this.TramoBase = null;
                    this.Id = PozoInicial.Id + " - " + PozoFinal.Id;
                    this.Longitud = Longitud;
                    this.CabezaDeAtarjea = false;
                    this.ClaveDeDiametro = PozoInicial.DU.ClaveDiametroMinimo;
                    this.NumeroDeTubos = 1;
                    this.CotaClaveInicial = this.CotaClaveFinal = 0;
                    this.UnidadesDrenadas = 0;
                    this.DensidadPorUnidadDrenada = 0;
                    // Registration into the pozos' lists is what makes the tramo visible to every
                    // walk and accumulation.
                    PozoInicial.TramosPorPozoInicial.Add(this);
                    PozoFinal.TramosPorPozoFinal.Add(this);
                    this.esRegulacion = PozoInicial.PozoBase.TienePozoDeRegulacion;

                    if(this.esRegulacion)
                    {
                        if(PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion.HabilitadoParaCalculoHidraulico)
                        {
                            PozoInicial.esPozoEntrada = true;
                            PozoFinal.esPozoSalida = true;
                            // Chamber height divided by 100 becomes Diametro for this tramo.
                            DiametroRegulacion = PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion.Camara.Alto / 100;
                            PlantillaDeRegulacion = PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion.Plantilla;
                            ColchonRegulacion = PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion.Colchon;
                        }
                        else this.esRegulacion = false;
                    }
                }

                /// <summary>
                /// Builds from a base tramo. The base roughness overrides the catalogue one loaded
                /// by the diameter setter. Crowns are set after the diameter, so inverts reflect
                /// it. The pluvial point flow is computed after TramoBase is assigned because it
                /// reads the base. Registration in the pozos comes last.
                /// </summary>
                public Tramo(DrenajeUrbano DrenajeUrbano, Pozo PozoInicial, Pozo PozoFinal, ZenviTo.Tramo TramoBase)   //Contructor general costura TCPSE 0
                {
                    this.DU = DrenajeUrbano;
                    this.PozoInicial = PozoInicial;
                    this.PozoFinal = PozoFinal;
                    this.TramoBase = TramoBase;

                    this.Id = TramoBase.PozoInicial.Id + " - " + TramoBase.PozoFinal.Id;
                    this.Longitud = TramoBase.Longitud;
                    this.CabezaDeAtarjea = TramoBase.UsarCabezaDeAtarjea;
                    this.ClaveDeDiametro = TramoBase.ClaveDeDiametro;
                    this.CoeficienteDeRugosidad = TramoBase.CoeficienteDeRugosidad;
                    // Only respected user edits keep the base pipe count; otherwise sizing starts
                    // from one pipe.
                    this.NumeroDeTubos = DrenajeUrbano.RespetarCambiosDeUsuario ? TramoBase.NumeroDeTubos : 1;
                    this.CotaClaveInicial = TramoBase.CotaClaveInicial;
                    this.CotaClaveFinal = TramoBase.CotaClaveFinal;

                    this.PoblacionLongitudinal = TramoBase.PoblacionTotal;
                    this.UnidadesDrenadas = TramoBase.UnidadesDrenadas;
                    this.DensidadPorUnidadDrenada = TramoBase.HabitantesPorUnidadesDrenadas;

                    this.GastosPuntualesSanitarios = TramoBase.GastoPuntualSanitario;

                    // Only point flows not handled by an enabled regulation system are stored
                    // here; flows into enabled systems reach tramos instead as GPP entries.
                    this.GastosPuntualesPluviales = this.GastosPuntualesNoAsignadosEnRegulacion();
                    // The base simplified flow is scaled ×1000, e.g. 0.012 becomes 12.
                    this.GastoPuntualPluvialSimplificado = TramoBase.GastoSimplificadoPluvial * 1000;
                    if(!TramoBase.CalculoHidraulicoHabilitado)
                        this.ClaveDeDiametro = TramoBase.Red.ClaveDeDiametro;

                    PozoInicial.TramosPorPozoInicial.Add(this);
                    PozoFinal.TramosPorPozoFinal.Add(this);
                }

                /// <summary>
                /// Unlike the two constructors above, this one does not add itself to its pozos'
                /// tramo lists, so walks and accumulations do not see the tramo.
                /// </summary>
                public Tramo(Pozo Pozo1, Pozo Pozo2, double longitud, bool cabezaDeAtarjea, string claveDeDiametro, int numeroDeTubos, DrenajeUrbano DU)
                {
                    this.PozoInicial = Pozo1;
                    this.PozoFinal = Pozo2;
                    this.Longitud = longitud;
                    this.DU = DU;
                    this.CabezaDeAtarjea = cabezaDeAtarjea;
                    this.ClaveDeDiametro = claveDeDiametro;
                    this.NumeroDeTubos = numeroDeTubos;
                    this.Id = NombreTramo;
                }   //DEP

                /// <summary>
                /// Also left out of its pozos' lists; densidadXUnidadDrenada is not stored.
                /// </summary>
                public Tramo(Pozo Pozo1, Pozo Pozo2, double longitud, bool cabezaDeAtarjea, string claveDeDiametro, int numeroDeTubos, DrenajeUrbano DU, double CotaClaveInicial, double CotaClaveFinal, double unidadesDrenadas_GP, double densidadXUnidadDrenada)
                {
                    this.PozoInicial = Pozo1;
                    this.PozoFinal = Pozo2;
                    this.Longitud = longitud;
                    this.DU = DU;
                    this.CabezaDeAtarjea = cabezaDeAtarjea;
                    this.ClaveDeDiametro = claveDeDiametro;
                    this.NumeroDeTubos = numeroDeTubos;
                    this.Id = NombreTramo;
                    this.CotaClaveInicial = CotaClaveInicial;
                    this.CotaClaveFinal = CotaClaveFinal;
                    this.UnidadesDrenadas = unidadesDrenadas_GP;
                }  //DEP

                /// <summary>
                /// Copies geometry and the flow fields but does not register in the pozos' lists;
                /// roughness comes from the catalogue through the diameter setter rather than from
                /// the source tramo.
                /// </summary>
                public Tramo(Tramo Tramo)
                {
                    this.PozoInicial = Tramo.PozoInicial;
                    this.PozoFinal = Tramo.PozoFinal;
                    this.Longitud = Tramo.Longitud;
                    this.DU = Tramo.DU;
                    this.CabezaDeAtarjea = Tramo.CabezaDeAtarjea;
                    this.ClaveDeDiametro = Tramo.ClaveDeDiametro;
                    this.NumeroDeTubos = Tramo.NumeroDeTubos;
                    this.Id = NombreTramo;
                    this.CotaClaveInicial = Tramo.CotaClaveInicial;
                    this.CotaClaveFinal = Tramo.CotaClaveFinal;

                    this.PoblacionLongitudinal = Tramo.PoblacionLongitudinal;
                    this.PoblacionLongitudinalTributaria = Tramo.PoblacionLongitudinalTributaria;
                    this.PoblacionLongitudinalAcumulada = Tramo.PoblacionLongitudinalAcumulada;

                    this.UnidadesDrenadas = Tramo.UnidadesDrenadas;
                    this.UnidadesDrenadasTributarias = Tramo.UnidadesDrenadasTributarias;
                    this.UnidadesDrenadasAcumuladas = Tramo.UnidadesDrenadasAcumuladas;

                    this.DensidadPorUnidadDrenada = Tramo.DensidadPorUnidadDrenada;

                    this.GastosPuntualesSanitarios = Tramo.GastosPuntualesSanitarios;
                    this.GastosPuntualesSanitariosTributarios = Tramo.GastosPuntualesSanitariosTributarios;
                    this.GastosPuntualesSanitariosAcumulados = Tramo.GastosPuntualesSanitariosAcumulados;

                    this.GastosPuntualesPluviales = Tramo.GastosPuntualesPluviales;
                    this.GastosPuntualesPluvialesTributarios = Tramo.GastosPuntualesPluvialesTributarios;
                    this.GastosPuntualesPluvialesAcumulados = Tramo.GastosPuntualesPluvialesAcumulados;

                    this.GastoPuntualPluvialSimplificado = Tramo.GastoPuntualPluvialSimplificado;
                    this.GastoPuntualPluvialSimplificadoTributario = Tramo.GastoPuntualPluvialSimplificadoTributario;
                    this.GastoPuntualPluvialSimplificadoAcumulado = Tramo.GastoPuntualPluvialSimplificadoAcumulado;
                }

                public Tramo(ZenviTo.Tramo Tramo)
                {

                }
                #endregion

                /// <summary>
                /// One regulated point flow attached to a tramo, tagged with the system suffix and
                /// the container (cuenca or tramo) it comes from.
                /// </summary>
                public class GastoPuntualPluvial
                {
                    public string IdSistema = "", IdContenedor = "";
                    public double Gasto = 0;


                    public GastoPuntualPluvial(string idSistema, string idContenedor, double gastoPropio_M3pS)
                    {
                        this.IdSistema = idSistema;
                        this.IdContenedor = idContenedor;
                        // Input is scaled ×1000, e.g. 0.025 becomes 25, to match the other flow
                        // terms.
                        this.Gasto = gastoPropio_M3pS * 1000;
                    }
                }

                #region Métodos de gastos puntuales

                /// <summary>
                /// Sums the current flow of every enabled point flow on the base tramo and on its
                /// cuencas that either has no regulation system or whose system is disabled for
                /// calculation, then scales ×1000. Example: 0.010 unregulated, 0.020 into a
                /// disabled system and 0.030 into an enabled one give 30. It returns 0 with the
                /// switch off or with no base.
                /// </summary>
                public double GastosPuntualesNoAsignadosEnRegulacion()
                {
                    if (!this.BGastoPuntualPluvial) return 0;
                    double pgppt = 0;  // pgppt = Puntual Gasto Pluvial Puntual Total
                    if( this.TramoBase != null)
                    {
                        foreach (var GastoPuntualPluvial in this.TramoBase.GastosPuntualesPluviales)
                        {
                            if (GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial & !GastoPuntualPluvial.TieneSistemaDeRegulacion)
                            {
                                pgppt += GastoPuntualPluvial.GastoAhora;
                            }
                            else if (GastoPuntualPluvial.TieneSistemaDeRegulacion & GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial)
                            {
                                if (!GastoPuntualPluvial.SistemaDeRegulacion.HabilitadoParaCalculoHidraulico)
                                {
                                    pgppt += GastoPuntualPluvial.GastoAhora;
                                }
                            }
                        }

                        if (this.TramoBase.TieneCuencas)
                        {
                            foreach (Cuenca Cuenca in this.TramoBase.Cuencas)
                            {
                                if (Cuenca.GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial & !Cuenca.GastoPuntualPluvial.TieneSistemaDeRegulacion)
                                {
                                    pgppt += Cuenca.GastoPuntualPluvial.GastoAhora;
                                }
                                else if (Cuenca.GastoPuntualPluvial.TieneSistemaDeRegulacion & Cuenca.GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial)
                                {
                                    if (!Cuenca.GastoPuntualPluvial.SistemaDeRegulacion.HabilitadoParaCalculoHidraulico)
                                    {
                                        pgppt += Cuenca.GastoPuntualPluvial.GastoAhora;
                                    }
                                }
                            }
                        }
                    }
                    return pgppt * 1000;
                }

                #endregion
                #region Métodos de calculo paramétrico

                #region Métodos de calculo de gasto y hodraulico

                /// <summary>
                /// NaN for zero length so that slope-based checks fail instead of dividing by zero.
                /// </summary>
                public double CalcularPendiente(double P1, double P2, double Longitud)
                {
                    if (Longitud == 0) return double.NaN;
                    return (P1 - P2) / (Longitud * 1);
                }
                /// <summary>
                /// This form uses the square root of population in thousands. Example: 25,000
                /// inhabitants gives 1 + 14/(4 + 5) ≈ 2.556. The limits differ slightly from
                /// CoeficienteDeHarmon_Poblacional: 1000 counts as 3.8 here, and 100,000 gives 2 here.
                /// </summary>
                public double CalcularCoeficienteDeHarmon()
                {
                    if (PoblacionTotal <= 1000) return 3.8;
                    else if (PoblacionTotal >= 100000) return 2;
                    else return 1 + (14 / (4 + Math.Sqrt(PoblacionTotal / 1000)));
                }

                /// <summary>
                /// Same sum as PoblacionTotal, added in the other order.
                /// </summary>
                public double CalcularPoblacionTotal()
                {
                    double PoblacionTotal = 0;
                    if (this.BPoblacionLongitudinal) PoblacionTotal += this.PoblacionLongitudinalAcumulada;
                    if (this.BUnidadesDrenadas) PoblacionTotal += this.PoblacionPorUnidadesDrenadasAcumuladas;
                    return PoblacionTotal;
                }
                #endregion

                #endregion

                #region Métodos de debuging, misceláneos y verificación
                public void Ver()
                {
                    MessageBox.Show(this.Info());
                }
                /// <summary>
                /// Debug dump of geometry, flows and hydraulic ratios; reading it triggers several
                /// catalogue lookups and full-model sums.
                /// </summary>
                public string Info()
                {
                    return this.NombreTramo + "\nLongitud: " + Longitud + "\nLongSanitaria: " + this.DU.LongitudSanitaria + "\nDensidad: " + this.DU.DensidadDePoblacion + "\nPoblacion Propia: " + this.PoblacionLongitudinal + "\nPoblacion Acumulada: " + this.PoblacionLongitudinalAcumulada + "\nPoblacion Total: " + this.PoblacionTotal + "\nPoblacion Proyecto Total: " + this.DU.PoblacionDeProyecto + "\nDiametro: " + this.Diametro + " m.\nNumero de Tubos: " + this.NumeroDeTubos + "\nPendiente: " + this.Pendiente + " " + (this.Pendiente > this.DU.PendienteMinima).ToString() + "\nCCI: " + this.CotaClaveInicial + "\nCCF: " + this.CotaClaveFinal + "\nCEI: " + this.CotaEjeInicial + "\nCEF: " + this.CotaEjeFinal + "\nCAI: " + this.CotaArrastreInicial + "\nCAF: " + this.CotaArrastreFinal + "\nGasto Medio: " + this.GastoMedio_Calculado_Poblacional + "\nGasto Máximo extraordinario: " + this.GastoMaximoExtraordinario + "\nGasto de tubo: " + this.GastoDeTubo + "\nVelocidad de tubo: " + this.VelocidadDeTubo + "\nRelación Gasto Máximo: " + this.RelacionDeGastoMaximo + "\nRelación Velocidad Máxima: " + this.RelacionDeVelocidadMaxima + "\nRelación de Tirante Máximo: " + this.RelacionDeTiranteMaximo + "\nTirante Máximo: " + this.TiranteMaximo + "\nPorcentaje de Llenado: " + this.PorcentajeDeLlenado + "\nPob Gasto" + this.GastoTotal_Poblacional + "\nCoeficienteDeRugosidad: " + this.CoeficienteDeRugosidad + "\nCoeficienteDeHarmon: " + this.CoeficienteDeHarmon + "\n\n"
                     + "Unidades Drenadas: " + this.UnidadesDrenadas + " D: " + this.DensidadPorUnidadDrenada + "\n"
                         + "GastosPuntualesSanitarios: " + this.GastosPuntualesSanitarios + "\n"
                         + "GastoPuntualPluvialSimplificado: " + this.GastoPuntualPluvialSimplificado + " | " + this.gastoPuntualPluvialSimplificado + "\n"
                     + "GastosPuntualesPluviales: " + this.GastosPuntualesPluviales + "\n"


                     + "GastoTotal_Poblacional: " + this.GastoTotal_Poblacional + "\n"
                     + "GastoTotal_GastosPuntualesSanitarios: " + this.GastoTotal_GastosPuntualesSanitarios + "\n"
                     + "GastoTotal_GastosPuntualesPluviales: " + this.GastoTotal_GastosPuntualesPluviales + "\n"
                     + "GastoTotal_GastosPuntualesPluvialesNoAsignados: " + this.GastoTotal_GastosPuntualesPluvialesNoAsignados + "\n"
                     + "GastoTotal_GastoPuntualPluvialSimplificado: " + this.GastoTotal_GastoPuntualPluvialSimplificado + "\n"
                     + "GPPs_TOTALES: " + this.GPPs_TOTALES + "\n"+ "GastoMaximoExtraordinario: " + this.GastoMaximoExtraordinario + "\n\n";
                }
                /// <summary>
                /// Copies the profile from another tramo. The diameter key is set last, and since
                /// the key is already non-empty it keeps the copied roughness. The setter
                /// re-derives the inverts, leaving the copied crowns in place.
                /// </summary>
                public void ActualizarInformacionPerfil(Tramo Tramo)
                {
                    this.NumeroDeTubos = Tramo.NumeroDeTubos;
                    this.CoeficienteDeRugosidad = Tramo.CoeficienteDeRugosidad;
                    this.CotaClaveInicial = Tramo.CotaClaveInicial;
                    this.CotaClaveFinal = Tramo.CotaClaveFinal;
                    this.ClaveDeDiametro = Tramo.ClaveDeDiametro;
                }

                /// <summary>
                /// A chamber tramo writes its crown and final invert to the regulation system; a
                /// based tramo copies each value only when it differs by more than 1e-10, with the
                /// slope back in per-thousand.
                /// </summary>
                public void GuardarATramoBase()
                {
                    if (this.TramoBase == null)
                    {
                        if (this.PozoInicial.PozoBase.TienePozoDeRegulacion)
                        {
                            this.PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion.CotaSuperior = 
                            cotaClaveInicial;

                            this.PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion.CotaInferior = 
                            cotaArrastreFinal;
                        }

                    }
                    else
                    {
                        if (!TramoBase.Pendiente.EqualsByEpsilon(this.Pendiente*1000, 1e-10)) this.TramoBase.Pendiente = this.Pendiente * 1000;
                        if (!TramoBase.ClaveDeDiametro.Equals(this.ClaveDeDiametro)) this.TramoBase.ClaveDeDiametro = this.ClaveDeDiametro;
                        if (!this.TramoBase.CoeficienteDeRugosidad.EqualsByEpsilon(this.CoeficienteDeRugosidad, 1e-10)) this.TramoBase.CoeficienteDeRugosidad = this.CoeficienteDeRugosidad;

                        if (!this.TramoBase.CotaClaveInicial.EqualsByEpsilon(this.CotaClaveInicial, 1e-10)) this.TramoBase.CotaClaveInicial = this.CotaClaveInicial;
                        if (!this.TramoBase.CotaClaveFinal.EqualsByEpsilon(this.CotaClaveFinal, 1e-10)) this.TramoBase.CotaClaveFinal = this.CotaClaveFinal;

                        if (!this.TramoBase.CotaArrastreInicial.EqualsByEpsilon(this.CotaArrastreInicial, 1e-10)) this.TramoBase.CotaArrastreInicial = this.CotaArrastreInicial;
                        if (!this.TramoBase.CotaArrastreFinal.EqualsByEpsilon(this.CotaArrastreFinal, 1e-10)) this.TramoBase.CotaArrastreFinal = this.CotaArrastreFinal;

                        if (!this.TramoBase.NumeroDeTubos.Equals(this.NumeroDeTubos)) this.TramoBase.NumeroDeTubos = this.NumeroDeTubos;
                    }
                }

                #endregion

                #region Metodos de alineación

                /// <summary>
                /// Levels a chamber tramo by bringing the higher crown down to the lower one, e.g.
                /// 98.40 and 98.35 both become 98.35.
                /// </summary>
                public void RevisiónDeProfundidadDeRegulacion()
                {
                    if (!this.esRegulacion) return;
                    if (Math.Abs( Math.Abs(CotaClaveInicial - CotaClaveFinal)) > 1E-17)
                    {
                        if (this.CotaClaveInicial < this.CotaClaveFinal) CotaClaveFinal = CotaClaveInicial;
                        else CotaClaveInicial = CotaClaveFinal;
                    }
                }

                public void AsignarMaterialPorDefecto()
                {

                }

                /// <summary>
                /// A regulation reach is first flattened to its lower invert, because the chamber
                /// floor is level. Any other reach whose crown slope is below the network minimum then
                /// has its final crown lowered to exactly that slope. Example: crown 100.00,
                /// minimum 0.002, 50 m gives a final crown of 99.90.
                /// </summary>
                public void RevisarPendiete()
                {
                    if(esRegulacion)
                    {
                        // Equal crowns already mean equal inverts, because both ends use the same
                        // Diametro.
                        if (Pendiente.Equals(0)) return;
                      
                        var Cota = CotaArrastreInicial < CotaArrastreFinal ? CotaArrastreInicial : CotaArrastreFinal;
                        CotaArrastreFinal = CotaArrastreInicial = Cota;
                        return;
                    }
                    // Only ever lowers the final crown, never raises it; the inverts follow
                    // through the setter.
                    if (Pendiente < DU.PendienteMinima) CotaClaveFinal = DU.CalcularPuntoPorPendiente(CotaClaveInicial, DU.PendienteMinima, Longitud);
                }

                #region Diametro comercial y material

                /// <summary>
                /// Grows the diameter along the current pipe series while the tramo fails any of
                /// three checks: minimum flow at or above capacity, design flow at or above
                /// capacity, or maximum depth reaching 80% of the diameter. When the series runs
                /// out, it adds a parallel pipe and restarts from the first diameter of the series,
                /// which halves the per-pipe flow when going from one pipe to two. It stops with a
                /// warning at 6 pipes. Chamber tramos are skipped.
                /// </summary>
                public void CalcularDiametroComercialMaterial()
                {
                    bool entre = false;
                    if (this.esRegulacion) return;
                    // A design flow that is not a finite number cannot be tested against capacity,
                    // so the minimum diameter is assigned and sizing ends.
                    if (double.IsNaN(this.GastoMaximoExtraordinario) | double.IsInfinity(this.GastoMaximoExtraordinario)) { this.ClaveDeDiametro = this.DU.ClaveDiametroMinimo; return; }
                    bool seguir = true;
                    double DiametroI = this.Diametro;
                    while (seguir)
                    {
                        // Next larger effective diameter after DiametroI in the series of the
                        // current diameter's Espesor; null past the largest.
                        var DiametroSiguiente = Catalogos.Diametros[ClaveDeDiametro].Espesor.BuscarSiguienteDiametroEfectivo(DiametroI);

                        #region Minimo alcanzado o superado
                        if (DiametroSiguiente == null & entre)
                        {
                            entre = false;
                            if (NumeroDeTubos == 6)
                            {
                                MyMessageBox.Show("Tuberías", "Se ha rebasado el limite de tubos en bateria, verifique su diseño.", MyMessageBoxIcon.Warning);
                                seguir = false;
                            }
                            else
                            {
                                NumeroDeTubos++;
                                ClaveDeDiametro = Catalogos.Diametros[ClaveDeDiametro].Espesor.Diametros[0].Clave;
                                DiametroI = 0;
                            }
                        }
                        #endregion

                        #region Minimo alcanzado
                        else
                        {
                            // entre marks that the current diameter is already the top of its
                            // series, so the next null result adds a pipe instead of looping.
                            if (Catalogos.Diametros[ClaveDeDiametro].Espesor.BuscarSiguienteDiametroEfectivo(Diametro) == null) entre = true;
                            // 80% rule example: 0.30 m allows a depth of 0.24, so a maximum depth
                            // of 0.25 forces a larger pipe.
                            if (RelacionDeGastoMinimo >= 1 | RelacionDeGastoMaximo >= 1 | Diametro * 0.8 <= TiranteMaximo)
                            {
                                if (DiametroSiguiente == null) DiametroI = 0;
                                else
                                {
                                    ClaveDeDiametro = DiametroSiguiente.Clave;
                                    DiametroI = Diametro;
                                }
                            }
                            else
                            {
                                seguir = false;
                            }
                        }
                        #endregion
                    }
                }

                /// <summary>
                /// Variant of the sizing loop that searches the material's diameter list, adds
                /// pipes up to 6 without a warning and does not skip chamber tramos.
                /// </summary>
                public void OLD2CalcularDiametroComercialMaterial()
                {
                    if (double.IsNaN(this.GastoMaximoExtraordinario) | double.IsInfinity(this.GastoMaximoExtraordinario)) { this.ClaveDeDiametro = this.DU.ClaveDiametroMinimo; return; }
                    bool seguir = true;
                    double DiametroI = this.Diametro;
                    while (seguir)
                    {


                        var DiametroSiguiente = Catalogos.Materiales[ClaveDeMaterial].BuscarSiguienteDiametroEfectivo(DiametroI);

                        #region Minimo alcanzado o superado
                        if (DiametroSiguiente == null)
                        {
                            if (NumeroDeTubos == 6)
                            {
                                seguir = false;
                            }
                            else
                            {
                                NumeroDeTubos++;
                                DiametroI = 0;
                            }
                        }
                        #endregion

                        #region Minimo alcanzado
                        else
                        {
                            if (RelacionDeGastoMinimo >= 1 | RelacionDeGastoMaximo >= 1 | Diametro * 0.8 <= TiranteMaximo)
                            {
                                ClaveDeDiametro = DiametroSiguiente.Clave;
                                DiametroI = Diametro;
                            }
                            else
                            {
                                seguir = false;
                            }
                        }
                        #endregion
                    }
                }

                /// <summary>
                /// Variant of the sizing loop that stops at 3 pipes with a warning and resets to
                /// the first diameter of the Espesor series when it adds a pipe.
                /// </summary>
                public void OLDCalcularDiametroComercialMaterial()
                {

                    bool Seguir = true;
                    bool Enter = false;
                    while (Seguir)
                    {
                        if (RelacionDeGastoMinimo >= 1 | RelacionDeGastoMaximo >= 1)
                        {
                            var Diametro = Catalogos.Materiales[ClaveDeMaterial].BuscarSiguienteDiametroEfectivo(this.Diametro);
                            if (Diametro != null)
                            {
                                this.ClaveDeDiametro = Diametro.Clave;
                            }
                            if (Diametro == null)
                            {
                                if (this.NumeroDeTubos == 3)
                                {
                                    MessageBox.Show("Se ha rebasado el limite de tubos en bateria, verifique su diseño. \n" + this.Info(), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    Seguir = Enter = false;
                                }
                                else
                                {
                                    this.NumeroDeTubos++;
                                    this.Espesor = Catalogos.Diametros[this.ClaveDeDiametro].Espesor;
                                    this.ClaveDeDiametro = this.Espesor.Diametros[0].Clave;
                                }
                            }
                        }
                        else
                        {
                            if (Enter)
                            { Seguir = false; }
                            else
                            {
                                if (Diametro * 0.8 <= TiranteMaximo)
                                {
                                    double DiametroNuevo = 0;
                                    var Diametro = Catalogos.Materiales[this.ClaveDeMaterial].BuscarSiguienteDiametroEfectivo(this.Diametro);
                                    if (Diametro != null)
                                    {
                                        DiametroNuevo = Diametro.DiametroInterno;
                                        this.ClaveDeDiametro = Diametro.Clave;
                                    }
                                    else DiametroNuevo = -1;
                                    if (DiametroNuevo == -1)
                                    {
                                        if (this.NumeroDeTubos == 3)
                                        {
                                            MessageBox.Show("1 Se ha rebasado el limite de tubos en bateria, verifique su diseño.\n" + this.Info(), "Aviso " + this.NombreTramo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            Seguir = false;
                                        }
                                        else
                                        {
                                            this.NumeroDeTubos++;
                                            this.Espesor = Catalogos.Diametros[this.ClaveDeDiametro].Espesor;
                                            this.ClaveDeDiametro = this.Espesor.Diametros[0].Clave;
                                        }
                                    }
                                }
                                else
                                {
                                    Seguir = false;
                                }
                            }
                        }
                    }
                }
                #endregion

                #region Asignación de Profundidades mínimas
                /// <summary>
                /// Ordinary tramos get each crown at its pozo's ground minus ColchonMinimo, then
                /// the minimum-slope check. Example: ground 102.00 and 101.95, cover 1.00, 50 m and
                /// minimum 0.002 give crowns 101.00 and 100.95; the slope 0.001 is too small, so
                /// the final crown becomes 100.90.
                /// </summary>
                public void AsignarProfindidadesMinimas()
                {
                    if (!this.esRegulacion)
                    {
                        this.CotaClaveInicial = this.PozoInicial.Elevacion - this.DU.ColchonMinimo;
                        this.CotaClaveFinal = this.PozoFinal.Elevacion - this.DU.ColchonMinimo;
                        this.RevisarPendiete();
                    }
                    else
                    {
                        // Chambers use the system's own colchon divided by 100 and put both crowns
                        // at the lower of the two ends, so the chamber stays level.
                        var SR = this.PozoInicial.PozoBase.PozoDeRegulacion.SistemaDeRegulacion;
                        double CotaI, CotaF;
                        CotaI = this.PozoInicial.Elevacion - (SR.Camara.Colchon / 100);
                        CotaF = this.PozoFinal.Elevacion - (SR.Camara.Colchon / 100);
                        if (CotaI < CotaF)
                        {
                            this.CotaClaveInicial = CotaI;
                            this.CotaClaveFinal = CotaI;
                        }
                        else
                        {
                            this.CotaClaveInicial = CotaF;
                            this.CotaClaveFinal = CotaF;
                        }
                    }
                }
                #endregion

                #region ModificacionDeTodo

                /// <summary>
                /// Each end keeps crown, axis and invert one Diametro apart, e.g. crown 100.00 at
                /// 0.45 gives axis 99.775 and invert 99.55. Diametro is read at the time of the
                /// call, so a later diameter change takes effect only when a setter runs again, as
                /// the ClaveDeDiametro setter makes happen.
                /// </summary>
                void ModificarCotaClaveInicial(double NuevaCota)
                {
                    cotaClaveInicial = NuevaCota;
                    cotaEjeInicial = NuevaCota - (Diametro / 2);
                    cotaArrastreInicial = NuevaCota - Diametro;
                }

                /// <summary>
                /// Axis set: crown half a diameter above it, invert half a diameter below it.
                /// </summary>
                void ModificarCotaEjeInicial(double NuevaCota)
                {
                    cotaEjeInicial = NuevaCota;
                    cotaClaveInicial = NuevaCota + (Diametro / 2);
                    cotaArrastreInicial = NuevaCota - (Diametro / 2);
                }

                /// <summary>
                /// Invert set: axis half a diameter above it, crown a full diameter above it.
                /// </summary>
                void ModificarCotaArrastreInicial(double NuevaCota)
                {
                    cotaArrastreInicial = NuevaCota;
                    cotaEjeInicial = NuevaCota + (Diametro / 2);
                    cotaClaveInicial = NuevaCota + Diametro;
                }

                void ModificarCotaClaveFinal(double NuevaCota)
                {
                    cotaClaveFinal = NuevaCota;
                    cotaEjeFinal = NuevaCota - (Diametro / 2);
                    cotaArrastreFinal = NuevaCota - Diametro;
                }

                void ModificarCotaEjeFinal(double NuevaCota)
                {
                    cotaEjeFinal = NuevaCota;
                    cotaClaveFinal = NuevaCota + (Diametro / 2);
                    cotaArrastreFinal = NuevaCota - (Diametro / 2);
                }

                void ModificarCotaArrastreFinal(double NuevaCota)
                {
                    cotaArrastreFinal = NuevaCota;
                    cotaEjeFinal = NuevaCota + (Diametro / 2);
                    cotaClaveFinal = NuevaCota + Diametro;
                }
                #endregion

                #region Modificación Paramétrica Regulación
                /// <summary>
                /// Both crowns go colchon below the given level, keeping the chamber level.
                /// </summary>
                public void ModificarCotaClaveDelSistema(double NuevaCota)
                {
                    this.CotaClaveInicial = this.CotaClaveFinal = NuevaCota - this.ColchonRegulacion;
                }

                public void ModificarCotaLomoDeCamara(double NuevaCota)
                {
                    this.CotaClaveInicial = this.CotaClaveFinal = NuevaCota;
                }

                public void ModificarCotaPieCamara(double NuevaCota)
                {
                    this.CotaArrastreInicial = this.CotaArrastreFinal = NuevaCota;
                }
                /// <summary>
                /// Both inverts go plantilla above the given level, e.g. 97.70 with plantilla 0.30
                /// gives 98.00.
                /// </summary>
                public void ModificarCotaArrastreDelSistema(double NuevaCota)
                {
                    this.CotaArrastreInicial = this.CotaArrastreFinal = NuevaCota + this.PlantillaDeRegulacion;
                }

                public void CargarInfo()
                {
                }
                #endregion
                #endregion

            }
            #endregion

            #endregion
        }
        /// <summary>
        /// Static extraordinary maximum flow for a population from integer inputs, computed the
        /// same way as the nested GastoHabitacional class. Example: 2000, 200, 75 and 1.5 give
        /// 18.68. Beta stays 2 at 100,000 inhabitants and above.
        /// </summary>
        internal static class GastoHabitacional
        {
            internal static double Gasto(int Poblacion, int Dotacion, int Aportacion, double CoeficienteDeSeguridad)
            {
                double Beta = 2;
                if (Poblacion < 1000) Beta = 3.8;
                else if (Poblacion < 100000) Beta = 1 + (14 / (4 + Math.Sqrt(Poblacion / 1000d)));
                // Aportacion / 100d turns the entered percentage into a fraction before the
                // multiplication.
                double Med = (Dotacion * (Aportacion / 100d) * Poblacion) / 86400;
                double MIR = Med * Beta;
                return MIR * CoeficienteDeSeguridad;
            }
        }
        #region UnidadesDrenadas

        /// <summary>
        /// Same formula with the population taken as drained units times density, e.g. 400 units at
        /// 5 per unit give 2000 inhabitants and 18.68.
        /// </summary>
        internal static class UnidadesDrenadas
        {
            internal static double Gasto(int UnidadesDrenadas, double Densidad, int Dotacion, int Aportacion, double CoeficienteDeSeguridad)
            {
                double Poblacion = UnidadesDrenadas * Densidad;
                double Beta = 2;
                if (Poblacion < 1000) Beta = 3.8;
                else if (Poblacion < 100000) Beta = 1 + (14 / (4 + Math.Sqrt(Poblacion / 1000)));
                double Med = (Dotacion * (Aportacion / 100d) * Poblacion) / 86400;
                double MIR = Med * Beta;
                return MIR * CoeficienteDeSeguridad;
            }

        }

        #endregion
        /// <summary>
        /// Flow of an area with the Harmon and safety coefficients supplied by the caller, e.g.
        /// area 8640, dotation 200, aportacion 75, Harmon 2 and safety 1.5 give 15 × 2 × 1.5 = 45.
        /// </summary>
        internal static class AreasTributarias
        {
            internal static double Gasto(double Area, int Dotacion, int Aportacion, double CoeficienteDeHarmon, double CoeficienteDeSeguridad)
            {
                double MIR = (Area * Dotacion * (Aportacion / 100d)) / 86400;
                double Inst = MIR * CoeficienteDeHarmon;
                return Inst * CoeficienteDeSeguridad;
            }
        }
    }
}
