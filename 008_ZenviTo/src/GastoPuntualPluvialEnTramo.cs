/*
 * Keeps an editable working copy of a Tramo.GastoPuntualPluvialClass: peak-flow settings,
 * regulation-volume settings, a hydrograph, and two lists of Superficie objects, one for the Ahora
 * state and one for the Antes state. The second constructor copies every setting, surface, channel
 * and hydrograph row from the source. Edits stay local until AplicarCambiosDeGastos,
 * AplicarCambiosDeVolumenes or AplicarTodosLosCambios writes them back. Area-weighted properties
 * merge each surface list into one area, curve number, runoff coefficient, pond factor and
 * concentration time. The flow methods feed these values, plus rainfall from the Estacion or
 * Cuenca, into the MotorParaMetodosDeGastoPico engines and, as a side effect, cache excess
 * precipitation and peak time in this object's fields.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviTo
{
    internal partial class GastoPuntualPluvialEnTramo
    {

        /// <summary>
        /// Reach this flow point belongs to; both constructors set it and it is never reassigned
        /// afterwards.
        /// </summary>
        internal readonly Tramo                                     Tramo                                      ;
        /// <summary>
        /// Source object that the second constructor reads and the Aplicar methods write back into.
        /// The first constructor never sets it, so the Aplicar methods need an instance built by
        /// the second constructor.
        /// </summary>
        internal readonly Tramo.GastoPuntualPluvialClass            GastoPuntualPluvial                        ;
        /// <summary>
        /// When this is null, IntensidadDeLluvia and PrecipitacionDeLluvia return NaN no matter
        /// what Estacion and Cuenca hold.
        /// </summary>
        internal         NubeDeEstaciones                           NubeDeEstaciones                           ;
        /// <summary>
        /// Rainfall source asked first when NubeDeEstaciones is set; when Estacion is null, the
        /// Cuenca answers instead.
        /// </summary>
        internal         NubeDeEstaciones.Estacion                  Estacion                                   ;
        internal         Cuenca                                     Cuenca                                     ;

        /// <summary>
        /// Both flags start true in the first constructor and are copied from the source in the
        /// second. Each one is written back only by its own Aplicar method: gastos for the first,
        /// volumenes for the second.
        /// </summary>
        internal         bool                                       HabilitadoParaGastoPuntualPluvial          ;
        internal         bool                                       HabilitadoParaVolumenDeRegulacion          ;
        internal         string                                     Id                                         ;
        /// <summary>
        /// Chooses the method behind GastoAhora and GastoAntes: 1 is TR55, 2 is VenTChow, 3 is HUT.
        /// A value of 0, or any value outside 1 to 3, falls through to the RacionalAmericano
        /// formula.
        /// </summary>
        internal         int                                        IndiceDeMetodoDeGastoPico                  ;
        /// <summary>
        /// When true, the largest surface concentration time is the combined one; when false, the
        /// surface times are added up.
        /// </summary>
        internal         bool                                       Concurrente                                ;

        /// <summary>
        /// Cache fields that GastoAhoraPorIndiceDeMetodoDeGastoPico writes as a side effect: index
        /// 1 sets the TR55 value, 2 the VenTChow value, and 3 the peak time and HUT value. Each
        /// keeps the last value computed by any caller, not only by the selected method.
        /// </summary>
        internal         double                                     TiempoPicoAhora                            ;
        internal         double                                     PrecipitacionEnExcesoTR55Ahora             ;
        internal         double                                     PrecipitacionEnExcesoVenTChowAhora         ;
        internal         double                                     PrecipitacionEnExcesoHUTAhora              ;

        /// <summary>
        /// Antes counterparts of the cache fields above, written in the same way by
        /// GastoAntesPorIndiceDeMetodoDeGastoPico.
        /// </summary>
        internal         double                                     TiempoPicoAntes                            ;
        internal         double                                     PrecipitacionEnExcesoTR55Antes             ;
        internal         double                                     PrecipitacionEnExcesoVenTChowAntes         ;
        internal         double                                     PrecipitacionEnExcesoHUTAntes              ;
        /// <summary>
        /// Copied from the source and written back by both Aplicar methods. AplicarCambiosDeGastos
        /// stores the computed GastoAntes there, while AplicarCambiosDeVolumenes stores this field.
        /// </summary>
        internal         double                                     GastoAntesTR55                             ;

        /// <summary>
        /// Regulation-volume settings; the second constructor copies them and only
        /// AplicarCambiosDeVolumenes writes them back.
        /// </summary>
        internal         int                                        IndiceDeMetodoDeCalculoDeVolumen           ;
        internal         int                                        IndiceDeTipoDeHidrograma                   ;
        internal         int                                        IndiceDeTipoDeGastoDeSalida                ;
        internal         double                                     GastoDeSalida                              ;
        internal         int                                        TiempoDeRetencion                          ;
        internal         int                                        DuracionDeTormentaCurvasIDF                ;
        internal         int                                        DuracionDeTormentaJamesCGUO                ;
        internal         List< double >                             Hidrograma                                 ;
        internal         SistemaDeRegulacion                        SistemaDeRegulacion                        ;

        internal         int                                        NumeroDeAreasAhora
        {
            get
            {
                return SuperficiesAhora.Count;
            }
        }

        /// <summary>
        /// Sum of surface areas. For an empty list this is 0, so each weighted average below
        /// computes 0.0 / 0.0 and returns NaN.
        /// </summary>
        internal         double                                     AreaAhora
        {
            get
            {
                return SuperficiesAhora.Sum( S => S.Area );
            }
        }

        /// <summary>
        /// Area-weighted mean curve number. Surfaces of area 30 with 80 and area 10 with 60 give
        /// (2400 + 600) / 40 = 75.
        /// </summary>
        internal         double                                     CurvaDeEscurrimientoAhora
        {
            get
            {
                return SuperficiesAhora.Sum( S => S.CurvaDeEscurrimiento * S.Area ) / AreaAhora;
            }
        }

        /// <summary>
        /// Weighted by area like the curve number, using each surface's effective coefficient,
        /// which may itself be a weighted sum of its entries.
        /// </summary>
        internal         double                                     CoeficienteDeEscurrimientoAhora
        {
            get
            {
                return SuperficiesAhora.Sum( S => S.CoeficienteDeEscurrimiento * S.Area ) / AreaAhora;
            }
        }

        internal         double                                     TiempoDeConcentracionAhora
        {
            get
            {
                // Max throws on an empty sequence, hence the count check, whereas Sum returns 0.
                // Surfaces with 10 and 25 give 25 when concurrent and 35 otherwise.
                if( Concurrente ) return SuperficiesAhora.Count > 0 ? SuperficiesAhora.Max( S => S.TiempoDeConcentracion ) : 0.0;
                else              return SuperficiesAhora.Sum( S => S.TiempoDeConcentracion );
            }
        }

        /// <summary>
        /// Area-weighted pond factor. Each surface defaults to 1.0, so the average stays 1.0 unless
        /// some surface has been changed.
        /// </summary>
        internal         double                                     FactorDeAjusteParaEstanquesAhora
        {
            get
            {
                return SuperficiesAhora.Sum( S => S.FactorDeAjusteParaEstanques * S.Area ) / AreaAhora;
            }
        }

        internal         double                                     TiempoDeRetardoAhora
        {
            get
            {
                // Divides the combined concentration time by 60, then multiplies by 0.67: a value
                // of 30 gives 0.335. Only the VenTChow branch uses it, in place of the
                // concentration time.
                return TiempoDeConcentracionAhora / 60.0 * 0.67;
            }
        }

        /// <summary>
        /// Runs all four methods, so reading it overwrites every Ahora cache field. If missing
        /// rainfall data makes any result NaN, the sum is NaN and the comparison is false.
        /// </summary>
        internal         bool                                       TieneGastoAhora
        {
            get
            {
                double UnoPrimo  = GastoAhoraPorIndiceDeMetodoDeGastoPico( 0 );
                double UnoSegundo= GastoAhoraPorIndiceDeMetodoDeGastoPico( 1 );
                double UnoTercero= GastoAhoraPorIndiceDeMetodoDeGastoPico( 2 );
                double UnoCuarto = GastoAhoraPorIndiceDeMetodoDeGastoPico( 3 );
                return UnoPrimo + UnoSegundo + UnoTercero + UnoCuarto > 0.0;
            }
        }

        /// <summary>
        /// Counts how many of the four methods give a positive flow. Each Tiene property below
        /// recomputes its own flow, so reading this runs every method once and refreshes the
        /// caches.
        /// </summary>
        internal         bool                                       TieneMasDeUnGastoAhora
        {
            get
            {
                int MunoPrimo                                       = 0;
                if( TieneGastoRacionalAhora    ) MunoPrimo         ++;
                if( TieneGastoTR55Ahora        ) MunoPrimo         ++;
                if( TieneGastoVenTChowAhora    ) MunoPrimo         ++;
                if( TieneGastoHUTAhora         ) MunoPrimo         ++;
                return MunoPrimo > 1;
            }
        }

        /// <summary>
        /// Index 0 reaches the default RacionalAmericano branch of the switch.
        /// </summary>
        internal         bool                                       TieneGastoRacionalAhora
        {
            get
            {
                return GastoAhoraPorIndiceDeMetodoDeGastoPico( 0 ) > 0.0;
            }
        }

        internal         bool                                       TieneGastoTR55Ahora
        {
            get
            {
                return GastoAhoraPorIndiceDeMetodoDeGastoPico( 1 ) > 0.0;
            }
        }

        internal         bool                                       TieneGastoVenTChowAhora
        {
            get
            {
                return GastoAhoraPorIndiceDeMetodoDeGastoPico( 2 ) > 0.0;
            }
        }

        internal         bool                                       TieneGastoHUTAhora
        {
            get
            {
                return GastoAhoraPorIndiceDeMetodoDeGastoPico( 3 ) > 0.0;
            }
        }

        /// <summary>
        /// Returns 0 for an empty Ahora list before any averaging, so the NaN averages of an empty
        /// list never reach the engines. The parameter shadows the field, so any method can be
        /// tried without changing the selected one.
        /// </summary>
        internal         double                                     GastoAhoraPorIndiceDeMetodoDeGastoPico( int IndiceDeMetodoDeGastoPico )
        {
            if( SuperficiesAhora.Count   == 0 ) return 0.0;
            else
            {
                switch( IndiceDeMetodoDeGastoPico )
                {
                    case 1:
                        double PrecipitacionEnExcesoTR55Ahora1 = 0.0;
                        // TR55 gets the intensity for a fixed 1440.0 rather than the concentration
                        // time, the weighted pond factor, and the storm type of the first surface
                        // only; storm types of the other surfaces are not read.
                        double UnoPrimo = MotorParaMetodosDeGastoPico.TR55.Gasto( AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeConcentracionAhora, IntensidadDeLluvia( 1440.0 ), FactorDeAjusteParaEstanquesAhora, SuperficiesAhora.First().IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55Ahora1 );
                        // Copies the ref output into the cache field. In cases 2 and 3 the locals
                        // share the field names, which is why those assignments need the explicit
                        // this.
                        this.PrecipitacionEnExcesoTR55Ahora = PrecipitacionEnExcesoTR55Ahora1;
                        return UnoPrimo;
                    case 2:
                        double PrecipitacionEnExcesoVenTChowAhora = 0.0;
                        // Passes the PrecipitacionDeLluvia method itself, not a computed value,
                        // along with the lag time instead of the concentration time.
                        double UnoSegundo = MotorParaMetodosDeGastoPico.VenTChow.Gasto( AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeRetardoAhora, PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChowAhora );
                        this.PrecipitacionEnExcesoVenTChowAhora = PrecipitacionEnExcesoVenTChowAhora;
                        return UnoSegundo;
                    case 3:
                        double TiempoPicoAhora = 0.0;
                        double PrecipitacionEnExcesoHUTAhora = 0.0;
                        // HUT fills the peak time and excess precipitation through refs; both are
                        // copied into the fields on the next two lines.
                        double UnoTercero = MotorParaMetodosDeGastoPico.HUT.Gasto( AreaAhora, CurvaDeEscurrimientoAhora, TiempoDeConcentracionAhora, IntensidadDeLluvia( 1440.0 ), ref TiempoPicoAhora, ref PrecipitacionEnExcesoHUTAhora );
                        this.TiempoPicoAhora = TiempoPicoAhora;
                        this.PrecipitacionEnExcesoHUTAhora = PrecipitacionEnExcesoHUTAhora;
                        return UnoTercero;
                }
                // Index 0 and any index outside 1 to 3 end here: the rational formula with the
                // weighted coefficient and the intensity for the combined concentration time,
                // which depends on Concurrente.
                return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto( AreaAhora, CoeficienteDeEscurrimientoAhora, IntensidadDeLluvia( TiempoDeConcentracionAhora ) );
            }
        }

        internal         double                                     GastoAhora
        {
            get
            {
                // Uses the selected method index, so reading this also refreshes that method's
                // Ahora cache fields.
                return GastoAhoraPorIndiceDeMetodoDeGastoPico( IndiceDeMetodoDeGastoPico );
            }
        }

        internal         int                                        NumeroDeAreasAntes
        {
            get
            {
                return SuperficiesAntes.Count;
            }
        }

        /// <summary>
        /// The Antes properties repeat the Ahora ones over SuperficiesAntes, with the same
        /// NaN-on-empty averages and the same Concurrente rule.
        /// </summary>
        internal         double                                     AreaAntes
        {
            get
            {
                return SuperficiesAntes.Sum( S => S.Area );
            }
        }

        internal         double                                     CurvaDeEscurrimientoAntes
        {
            get
            {
                return SuperficiesAntes.Sum( S => S.CurvaDeEscurrimiento * S.Area ) / AreaAntes;
            }
        }

        internal         double                                     CoeficienteDeEscurrimientoAntes
        {
            get
            {
                return SuperficiesAntes.Sum( S => S.CoeficienteDeEscurrimiento * S.Area ) / AreaAntes;
            }
        }

        internal         double                                     TiempoDeConcentracionAntes
        {
            get
            {
                if( Concurrente ) return SuperficiesAntes.Count > 0 ? SuperficiesAntes.Max( S => S.TiempoDeConcentracion ) : 0.0;
                else              return SuperficiesAntes.Sum( S => S.TiempoDeConcentracion );
            }
        }

        internal         double                                     FactorDeAjusteParaEstanquesAntes
        {
            get
            {
                return SuperficiesAntes.Sum( S => S.FactorDeAjusteParaEstanques * S.Area ) / AreaAntes;
            }
        }

        internal         double                                     TiempoDeRetardoAntes
        {
            get
            {
                return TiempoDeConcentracionAntes / 60.0 * 0.67;
            }
        }

        /// <summary>
        /// Like TieneGastoAhora, this runs all four methods and so rewrites every Antes cache
        /// field.
        /// </summary>
        internal         bool                                       TieneGastoAntes
        {
            get
            {
                double UnoPrimo  = GastoAntesPorIndiceDeMetodoDeGastoPico( 0 );
                double UnoSegundo= GastoAntesPorIndiceDeMetodoDeGastoPico( 1 );
                double UnoTercero= GastoAntesPorIndiceDeMetodoDeGastoPico( 2 );
                double UnoCuarto = GastoAntesPorIndiceDeMetodoDeGastoPico( 3 );
                return UnoPrimo + UnoSegundo + UnoTercero + UnoCuarto > 0.0;
            }
        }

        internal         bool                                       TieneGastoRacionalAntes
        {
            get
            {
                return GastoAntesPorIndiceDeMetodoDeGastoPico( 0 ) > 0.0;
            }
        }

        internal         bool                                       TieneGastoTR55Antes
        {
            get
            {
                return GastoAntesPorIndiceDeMetodoDeGastoPico( 1 ) > 0.0;
            }
        }

        internal         bool                                       TieneGastoVenTChowAntes
        {
            get
            {
                return GastoAntesPorIndiceDeMetodoDeGastoPico( 2 ) > 0.0;
            }
        }

        internal         bool                                       TieneGastoHUTAntes
        {
            get
            {
                return GastoAntesPorIndiceDeMetodoDeGastoPico( 3 ) > 0.0;
            }
        }

        /// <summary>
        /// Same switch as the Ahora version, including the 0 result for an empty list and the
        /// fallback to the rational formula; its TR55, VenTChow and HUT branches write the Antes
        /// cache fields.
        /// </summary>
        internal         double                                     GastoAntesPorIndiceDeMetodoDeGastoPico( int IndiceDeMetodoDeGastoPico )
        {
            if( SuperficiesAntes.Count == 0 ) return 0.0;
            else
            {
                switch( IndiceDeMetodoDeGastoPico )
                {
                    case 1:
                        double PrecipitacionEnExcesoTR55Antes1 = 0.0;
                        // The storm type again comes only from the first Antes surface.
                        double UnoPrimo = MotorParaMetodosDeGastoPico.TR55.Gasto( AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeConcentracionAntes, IntensidadDeLluvia( 1440.0 ), FactorDeAjusteParaEstanquesAntes, SuperficiesAntes.First().IndiceDeTipoDeTormenta, ref PrecipitacionEnExcesoTR55Antes1 );
                        this.PrecipitacionEnExcesoTR55Antes = PrecipitacionEnExcesoTR55Antes1;
                        return UnoPrimo;
                    case 2:
                        double PrecipitacionEnExcesoVenTChowAntes = 0.0;
                        double UnoSegundo = MotorParaMetodosDeGastoPico.VenTChow.Gasto( AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeRetardoAntes, PrecipitacionDeLluvia, ref PrecipitacionEnExcesoVenTChowAntes );
                        this.PrecipitacionEnExcesoVenTChowAntes = PrecipitacionEnExcesoVenTChowAntes;
                        return UnoSegundo;
                    case 3:
                        double TiempoPicoAntes = 0.0;
                        double PrecipitacionEnExcesoHUTAntes = 0.0;
                        double UnoTercero = MotorParaMetodosDeGastoPico.HUT.Gasto( AreaAntes, CurvaDeEscurrimientoAntes, TiempoDeConcentracionAntes, IntensidadDeLluvia( 1440.0 ), ref TiempoPicoAntes, ref PrecipitacionEnExcesoHUTAntes );
                        this.TiempoPicoAntes = TiempoPicoAntes;
                        this.PrecipitacionEnExcesoHUTAntes = PrecipitacionEnExcesoHUTAntes;
                        return UnoTercero;
                }
                return MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto( AreaAntes, CoeficienteDeEscurrimientoAntes, IntensidadDeLluvia( TiempoDeConcentracionAntes ) );
            }
        }

        internal         double                                     GastoAntes
        {
            get
            {
                // Reading this runs the selected method and updates the matching Antes cache
                // fields; AplicarCambiosDeGastos relies on it.
                return GastoAntesPorIndiceDeMetodoDeGastoPico( IndiceDeMetodoDeGastoPico );
            }
        }

        /// <summary>
        /// Working lists owned by this object. The second constructor fills them with new
        /// Superficie copies, so edits reach the source only when AplicarCambiosDeGastos clears and
        /// refills its lists.
        /// </summary>
        internal         List< Superficie >                         SuperficiesAhora                            = new List< Superficie >();
        internal         List< Superficie >                         SuperficiesAntes                            = new List< Superficie >();

        /// <summary>
        /// Hydrograph stored as rows of two numbers, taken from Item1 and Item2 of the source
        /// tuples. It starts empty, so a first-constructor instance writes back no rows.
        /// </summary>
        internal         double [][]                                HidrogramaDeSalida                          = new double [ 0 ] [];
        /// <summary>
        /// Copied from the source and written back by AplicarCambiosDeVolumenes; nothing in this
        /// class computes it.
        /// </summary>
        internal         double                                     VolumenDeRegulacion                         = 0.0;

        /// <summary>
        /// Builds a fresh entry with defaults: both features enabled, method index 0 (the rational
        /// branch) and concurrent surfaces. NubeDeEstaciones, Estacion and Cuenca stay null, so
        /// rainfall lookups return NaN until NubeDeEstaciones is assigned.
        /// </summary>
        internal GastoPuntualPluvialEnTramo( Tramo Tramo, string Id )
        {
            this.Tramo                                              = Tramo;
            this.Id                                                 = Id;
            HabilitadoParaGastoPuntualPluvial                       = true;
            HabilitadoParaVolumenDeRegulacion                       = true;
            IndiceDeMetodoDeGastoPico                               = 0;
            Concurrente                                             = true;
        }

        /// <summary>
        /// Loads every field from the source, converting surfaces and hydrograph rows into this
        /// class's own forms.
        /// </summary>
        internal GastoPuntualPluvialEnTramo( Tramo.GastoPuntualPluvialClass GastoPuntualPluvial )
        {
            // Keeps the source reference so the Aplicar methods can later write back into it.
            this.GastoPuntualPluvial = GastoPuntualPluvial;
            this.Tramo                                              = GastoPuntualPluvial.Tramo;
            this.NubeDeEstaciones                                   = GastoPuntualPluvial.NubeDeEstaciones;
            this.Estacion                                           = GastoPuntualPluvial.Estacion;
            this.Cuenca                                             = GastoPuntualPluvial.Cuenca;
            HabilitadoParaGastoPuntualPluvial                       = GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial;
            HabilitadoParaVolumenDeRegulacion                       = GastoPuntualPluvial.HabilitadoParaVolumenDeRegulacion;
            Id                                                      = GastoPuntualPluvial.Id;
            IndiceDeMetodoDeGastoPico                               = GastoPuntualPluvial.IndiceDeMetodoDeGastoPico;
            Concurrente                                             = GastoPuntualPluvial.Concurrente;
            // Each source surface becomes a new Superficie owned by this object, with its own
            // lists of weighted entries and channels.
            GastoPuntualPluvial.SuperficiesAhora.ForEach( S => SuperficiesAhora.Add( new Superficie( this, S ) ) );
            TiempoPicoAhora                                         = GastoPuntualPluvial.TiempoPicoAhora;
            PrecipitacionEnExcesoTR55Ahora                          = GastoPuntualPluvial.PrecipitacionEnExcesoTR55Ahora;
            PrecipitacionEnExcesoVenTChowAhora                      = GastoPuntualPluvial.PrecipitacionEnExcesoVenTChowAhora;
            PrecipitacionEnExcesoHUTAhora                           = GastoPuntualPluvial.PrecipitacionEnExcesoHUTAhora;
            GastoPuntualPluvial.SuperficiesAntes.ForEach( S => SuperficiesAntes.Add( new Superficie( this, S ) ) );
            TiempoPicoAntes                                         = GastoPuntualPluvial.TiempoPicoAntes;
            PrecipitacionEnExcesoTR55Antes                          = GastoPuntualPluvial.PrecipitacionEnExcesoTR55Antes;
            PrecipitacionEnExcesoVenTChowAntes                      = GastoPuntualPluvial.PrecipitacionEnExcesoVenTChowAntes;
            PrecipitacionEnExcesoHUTAntes                           = GastoPuntualPluvial.PrecipitacionEnExcesoHUTAntes;
            IndiceDeMetodoDeCalculoDeVolumen                        = GastoPuntualPluvial.IndiceDeMetodoDeCalculoDeVolumen;
            IndiceDeTipoDeHidrograma                                = GastoPuntualPluvial.IndiceDeTipoDeHidrograma;
            IndiceDeTipoDeGastoDeSalida                             = GastoPuntualPluvial.IndiceDeTipoDeGastoDeSalida;
            GastoDeSalida                                           = GastoPuntualPluvial.GastoDeSalida;
            TiempoDeRetencion                                       = GastoPuntualPluvial.TiempoDeRetencion;
            // The array is sized to the source list, and each tuple becomes a two-element row with
            // Item1 first and Item2 second.
            HidrogramaDeSalida = new double[ GastoPuntualPluvial.Hidrograma.Count ][];
            for( int i = 0; i < HidrogramaDeSalida.Length; i++ )
                HidrogramaDeSalida[ i ] = new[] { GastoPuntualPluvial.Hidrograma[ i ].Item1, GastoPuntualPluvial.Hidrograma[ i ].Item2 };
            DuracionDeTormentaCurvasIDF                             = GastoPuntualPluvial.DuracionDeTormentaCurvasIDF;
            GastoAntesTR55                                          = GastoPuntualPluvial.GastoAntesTR55;
            DuracionDeTormentaJamesCGUO                             = GastoPuntualPluvial.DuracionDeTormentaJamesCGUO;
            VolumenDeRegulacion                                     = GastoPuntualPluvial.VolumenDeRegulacion;
            this.SistemaDeRegulacion                               = GastoPuntualPluvial.SistemaDeRegulacion;
        }

        /// <summary>
        /// Writes the flow settings back in this order: scalar settings, the Ahora surfaces and
        /// cache fields, then the Antes surfaces and cache fields, then GastoAntesTR55.
        /// </summary>
        internal         void                                       AplicarCambiosDeGastos()
        {
            GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial   = HabilitadoParaGastoPuntualPluvial;
            GastoPuntualPluvial.IndiceDeMetodoDeGastoPico           = IndiceDeMetodoDeGastoPico;
            GastoPuntualPluvial.Concurrente                         = Concurrente;
            // Clearing first means the source ends with exactly this object's surfaces rather than
            // old ones plus new ones.
            GastoPuntualPluvial.BorrarSuperficiesAhora();
            SuperficiesAhora.ForEach( S => GastoPuntualPluvial.AgregarSuperficieAhora( S ) );
            GastoPuntualPluvial.TiempoPicoAhora                     = TiempoPicoAhora;
            GastoPuntualPluvial.PrecipitacionEnExcesoTR55Ahora      = PrecipitacionEnExcesoTR55Ahora;
            GastoPuntualPluvial.PrecipitacionEnExcesoVenTChowAhora  = PrecipitacionEnExcesoVenTChowAhora;
            GastoPuntualPluvial.PrecipitacionEnExcesoHUTAhora       = PrecipitacionEnExcesoHUTAhora;
            GastoPuntualPluvial.BorrarSuperficiesAntes();
            SuperficiesAntes.ForEach( S => GastoPuntualPluvial.AgregarSuperficieAntes( S ) );
            GastoPuntualPluvial.TiempoPicoAntes                     = TiempoPicoAntes;
            GastoPuntualPluvial.PrecipitacionEnExcesoTR55Antes      = PrecipitacionEnExcesoTR55Antes;
            GastoPuntualPluvial.PrecipitacionEnExcesoVenTChowAntes  = PrecipitacionEnExcesoVenTChowAntes;
            GastoPuntualPluvial.PrecipitacionEnExcesoHUTAntes       = PrecipitacionEnExcesoHUTAntes;
            // GastoAntes is evaluated here with the selected method index. The call can rewrite
            // this object's Antes cache fields after the lines above have already copied them.
            GastoPuntualPluvial.GastoAntesTR55                      = GastoAntes;
        }

        /// <summary>
        /// Writes the regulation-volume settings and the hydrograph back to the source.
        /// </summary>
        internal         void                                       AplicarCambiosDeVolumenes()
        {
            GastoPuntualPluvial.HabilitadoParaVolumenDeRegulacion   = HabilitadoParaVolumenDeRegulacion;
            GastoPuntualPluvial.IndiceDeMetodoDeCalculoDeVolumen    = IndiceDeMetodoDeCalculoDeVolumen;
            GastoPuntualPluvial.IndiceDeTipoDeHidrograma            = IndiceDeTipoDeHidrograma;
            GastoPuntualPluvial.IndiceDeTipoDeGastoDeSalida         = IndiceDeTipoDeGastoDeSalida;
            GastoPuntualPluvial.GastoDeSalida                       = GastoDeSalida;
            GastoPuntualPluvial.TiempoDeRetencion                   = TiempoDeRetencion;
            // The source hydrograph is rebuilt from scratch, so rows removed here are removed
            // there too.
            GastoPuntualPluvial.Hidrograma.Clear();
            // Convert.ToInt32 rounds the first value to the nearest integer with ties to even, so
            // 2.5 becomes 2 and 3.5 becomes 4.
            for( int i = 0; i < HidrogramaDeSalida.Length; i++ )
                GastoPuntualPluvial.Hidrograma.Add( Tuple.Create( Convert.ToInt32( HidrogramaDeSalida[ i ][ 0 ] ), HidrogramaDeSalida[ i ][ 1 ] ) );
            GastoPuntualPluvial.DuracionDeTormentaCurvasIDF         = DuracionDeTormentaCurvasIDF;
            // Writes this object's field, not the computed GastoAntes. Under
            // AplicarTodosLosCambios this step runs second, so the source keeps this value.
            GastoPuntualPluvial.GastoAntesTR55                      = GastoAntesTR55;
            GastoPuntualPluvial.DuracionDeTormentaJamesCGUO         = DuracionDeTormentaJamesCGUO;
            GastoPuntualPluvial.VolumenDeRegulacion                 = VolumenDeRegulacion;
        }

        /// <summary>
        /// Order matters: flows are written first and volumes second, so the shared GastoAntesTR55
        /// takes the value from the volume step.
        /// </summary>
        internal         void                                       AplicarTodosLosCambios()
        {
            AplicarCambiosDeGastos();
            AplicarCambiosDeVolumenes();
        }

        /// <summary>
        /// The argument is a duration: the flow methods pass either the combined concentration time
        /// or the fixed 1440.0. The NaN returned without NubeDeEstaciones spreads into every flow
        /// and makes their positivity checks false.
        /// </summary>
        internal         double                                     IntensidadDeLluvia( double TiempoDeConcentracion )
        {
            if( this.NubeDeEstaciones != null )
            {
                // Estacion takes priority over Cuenca whenever both are set.
                if( this.Estacion != null ) return this.Estacion.IntensidadDeLluvia( TiempoDeConcentracion );
                else                        return this.Cuenca.IntensidadDeLluvia(   TiempoDeConcentracion );
            }
            return double.NaN;
        }

        /// <summary>
        /// Same source choice and NaN fallback as IntensidadDeLluvia, for precipitation depth; the
        /// VenTChow branches receive this method rather than a value.
        /// </summary>
        internal         double                                     PrecipitacionDeLluvia( double TiempoDeConcentracion )
        {
            if( this.NubeDeEstaciones != null )
            {
                if( this.Estacion != null ) return this.Estacion.PrecipitacionDeLluvia( TiempoDeConcentracion );
                else                        return this.Cuenca.PrecipitacionDeLluvia(   TiempoDeConcentracion );
            }
            return double.NaN;
        }

        internal partial class Superficie
        {
            /// <summary>
            /// Owning flow point, fixed at construction; every constructor requires one, and copies
            /// may be given a different owner.
            /// </summary>
            internal         readonly GastoPuntualPluvialEnTramo                     GastoPuntualPluvialEnTramo                                 ;
            internal         string                                                  Id                                                        ;
            internal Point2dCollection                                               Point2dCollection                   = null               ;
            /// <summary>
            /// Stored value, copied from the source or set by callers, not derived from
            /// Point2dCollection. The weighted averages and four natural-channel algorithms read
            /// it.
            /// </summary>
            internal double                                                          Area                                = 0.0                ;

            /// <summary>
            /// True only when geometry is present. Copying from a source whose polyline is not
            /// Visible leaves the collection null and this false.
            /// </summary>
            internal         bool                                                    Asignada                                               
            {
                get
                {
                    return Point2dCollection != null;
                }
            }

            internal                 bool                                            UsarCoeficienteDeEscurrimientoPonderado = false              ;
            private                  double                                          _CoeficienteDeEscurrimiento             = 0.0                ;
            internal                 List< CoeficienteDeEscurrimientoClass >         CoeficientesDeEscurrimiento             = new List< CoeficienteDeEscurrimientoClass >();
            /// <summary>
            /// With the weighted flag on, the getter sums each entry's Ponderacion and ignores the
            /// stored value: 60 at 0.8 and 40 at 0.3 give 0.48 + 0.12 = 0.60. Nothing checks that
            /// the percentages add up to 100.
            /// </summary>
            internal                 double                                          CoeficienteDeEscurrimiento
            {
                get
                {
                    if( UsarCoeficienteDeEscurrimientoPonderado ) return CoeficientesDeEscurrimiento.Sum( Ce => Ce.Ponderacion );
                    else                                          return _CoeficienteDeEscurrimiento;
                }
                // Always writes the backing field, even in weighted mode, where the value stays
                // hidden until the flag is turned off.
                set
                {
                    _CoeficienteDeEscurrimiento                             = value;
                }
            }

            internal                 bool                                            UsarCurvaDeEscurrimientoPonderado       = false              ;
            private                  double                                          _CurvaDeEscurrimiento                   = 0.0                ;
            internal                 List< CurvaDeEscurrimientoClass >               CurvasDeEscurrimiento                   = new List< CurvaDeEscurrimientoClass >();
            /// <summary>
            /// Same rule for curve numbers: entries of 70 at 80 and 30 at 60 give 56 + 18 = 74
            /// while the flag is on.
            /// </summary>
            internal                 double                                          CurvaDeEscurrimiento
            {
                get
                {
                    if( UsarCurvaDeEscurrimientoPonderado ) return CurvasDeEscurrimiento.Sum( Ce => Ce.Ponderacion );
                    else                                    return _CurvaDeEscurrimiento;
                } 
                set
                {
                    _CurvaDeEscurrimiento                                   = value;
                }
            }

            /// <summary>
            /// The two flags passed to the terrain travel-time engine; KerbyHathaWay is on by
            /// default.
            /// </summary>
            internal                 bool                                            UsarAlgoritmoKerbyHathaWay              = true               ;
            internal                 bool                                            UsarAlgoritmoFederalAviationAgency      = false              ;
            internal                 List< CauceEnTerreno >                          CaucesEnTerreno                         = new List< CauceEnTerreno >();
            /// <summary>
            /// Sum of the stored terrain travel times, or 0 with no terrain channels;
            /// ActualizarCauces refreshes the values summed here.
            /// </summary>
            internal              double                                          TiempoDeViajeUno
            {
                get
                {
                    return CaucesEnTerreno.Sum( C => C.TiempoDeViaje );
                }
            }

            /// <summary>
            /// The ten flags handed to the natural-channel engine; only Kirpich is on by default.
            /// </summary>
            internal                 bool                                            UsarAlgoritmoBransBay                   = false              ;
            internal                 bool                                            UsarAlgoritmoClark                      = false              ;
            internal                 bool                                            UsarAlgoritmoGiandotti                  = false              ;
            internal                 bool                                            UsarAlgoritmoKirpich                    = true               ;
            internal                 bool                                            UsarAlgoritmoPassini                    = false              ;
            internal                 bool                                            UsarAlgoritmoRowe                       = false              ;
            internal                 bool                                            UsarAlgoritmoTemez                      = false              ;
            internal                 bool                                            UsarAlgoritmoUSCorpsEngineers           = false              ;
            internal                 bool                                            UsarAlgoritmoValencia                   = false              ;
            internal                 bool                                            UsarAlgoritmoVenTChow                   = false              ;
            internal                 List< CauceNatural >                            CaucesNaturales                         = new List< CauceNatural >();
            internal              double                                          TiempoDeViajeDos
            {
                get
                {
                    return CaucesNaturales.Sum( C => C.TiempoDeViaje );
                }
            }

            /// <summary>
            /// Canal stretches; ActualizarCauces never recomputes their travel times, so this sum
            /// uses the stored values.
            /// </summary>
            internal                 List< CauceEnCanal >                            CaucesEnCanal                           = new List< CauceEnCanal >();
            internal              double                                          TiempoDeViajeTres
            {
                get
                {
                    return CaucesEnCanal.Sum( C => C.TiempoDeViaje );
                }
            }

            /// <summary>
            /// In a flow point list, TR55 reads this only from the first surface.
            /// </summary>
            internal                 int                                             IndiceDeTipoDeTormenta                  = 0                  ;
            internal                 double                                          FactorDeAjusteParaEstanques             = 1.0                ;

            /// <summary>
            /// Sum of the three travel-time groups, such as 5 + 12 + 3 = 20. The flow point
            /// combines this per-surface value by maximum or by sum, depending on Concurrente.
            /// </summary>
            internal                 double                                          TiempoDeConcentracion                                      
            {
                get
                {
                    return TiempoDeViajeUno + TiempoDeViajeDos + TiempoDeViajeTres;
                }
            }

            /// <summary>
            /// Same divide-by-60, times-0.67 rule as the flow point lag time; a concentration time
            /// of 20 gives about 0.223.
            /// </summary>
            internal                 double                                          TiempoDeRetardo                                            
            {
                get
                {
                    return TiempoDeConcentracion / 60.0 * 0.67;
                }
            }

            /// <summary>
            /// Reads the four stored per-surface flows rather than computing them. They start at 0,
            /// so the result is false until they are assigned.
            /// </summary>
            internal                 bool                                            TieneGasto                                                 
            {
                get
                {
                    return GastoRacionalAmericano + GastoTR55 + GastoVenTChow + GastoHUT > 0.0;
                }
            }

            /// <summary>
            /// Per-surface results that neither copy constructor transfers, so every copy starts
            /// with all of them at 0.
            /// </summary>
            internal                 double                                          TiempoPico                          = 0.0                ;
            internal                 double                                          PrecipitacionEnExcesoTR55            = 0.0                ;
            internal                 double                                          PrecipitacionEnExcesoVenTChow        = 0.0                ;
            internal                 double                                          PrecipitacionEnExcesoHUT             = 0.0                ;
            internal                 double                                          GastoRacionalAmericano               = 0.0                ;
            internal                 double                                          GastoTR55                            = 0.0                ;
            internal                 double                                          GastoVenTChow                        = 0.0                ;
            internal                 double                                          GastoHUT                             = 0.0                ;

            /// <summary>
            /// Blank surface: no geometry, coefficient and curve number 0, Kirpich and
            /// KerbyHathaWay on, and no channels.
            /// </summary>
            internal Superficie( GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo, string Id )
            {
                this.GastoPuntualPluvialEnTramo                   = GastoPuntualPluvialEnTramo;
                this.Id                                           = Id;
            }

            /// <summary>
            /// Copies from the source SuperficieClass, reading vertices only from a Visible
            /// polyline; a hidden one leaves the surface unassigned.
            /// </summary>
            internal Superficie( GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo, Tramo.GastoPuntualPluvialClass.SuperficieClass Superficie )
            {
                this.GastoPuntualPluvialEnTramo                   = GastoPuntualPluvialEnTramo;
                Id                                              = Superficie.Id;
                Area                                            = Superficie.Area;
                if( Superficie.Polyline.Visible )
                {
                    Point2dCollection = new Point2dCollection();
                    for( int i = 0; i < Superficie.Polyline.NumberOfVertices; i++ )
                        Point2dCollection.Add( new Point2d( Superficie.Polyline.GetPoint2dAt( i ).ToArray() ) );
                }
                UsarCoeficienteDeEscurrimientoPonderado         = Superficie.UsarCoeficienteDeEscurrimientoPonderado;
                // Assigning the property stores the source's effective value, which is the
                // weighted sum when the source flag is on. The entry list is copied as well, so
                // both forms come across.
                CoeficienteDeEscurrimiento                      = Superficie.CoeficienteDeEscurrimiento;
                foreach( var CEs in Superficie.CoeficientesDeEscurrimiento )
                    CoeficientesDeEscurrimiento.Add( new CoeficienteDeEscurrimientoClass( CEs.Area, CEs.Porcentaje, CEs.CoeficienteDeEscurrimiento ) );
                UsarCurvaDeEscurrimientoPonderado               = Superficie.UsarCurvaDeEscurrimientoPonderado;
                CurvaDeEscurrimiento                            = Superficie.CurvaDeEscurrimiento;
                foreach( var CIs in Superficie.CurvasDeEscurrimiento )
                    CurvasDeEscurrimiento.Add( new CurvaDeEscurrimientoClass( CIs.Area, CIs.Porcentaje, CIs.NumeroDeCurva ) );
                UsarAlgoritmoKerbyHathaWay                      = Superficie.UsarAlgoritmoKerbyHathaWay;
                UsarAlgoritmoFederalAviationAgency              = Superficie.UsarAlgoritmoFederalAviationAgency;
                // Each terrain channel is rebuilt from its source polyline, and its stored travel
                // time is kept rather than recomputed.
                foreach( var CTs in Superficie.CaucesEnTerreno )
                    CaucesEnTerreno.Add( new CauceEnTerreno( this, CTs.Polyline, CTs.Longitud, CTs.Inclinacion, CTs.Pendiente, CTs.IndiceDeTerreno, CTs.NumeroDeRugosidad, CTs.TiempoDeViaje ) );
                UsarAlgoritmoBransBay                           = Superficie.UsarAlgoritmoBransBay;
                UsarAlgoritmoClark                              = Superficie.UsarAlgoritmoClark;
                UsarAlgoritmoGiandotti                          = Superficie.UsarAlgoritmoGiandotti;
                UsarAlgoritmoKirpich                            = Superficie.UsarAlgoritmoKirpich;
                UsarAlgoritmoPassini                            = Superficie.UsarAlgoritmoPassini;
                UsarAlgoritmoRowe                               = Superficie.UsarAlgoritmoRowe;
                UsarAlgoritmoTemez                              = Superficie.UsarAlgoritmoTemez;
                UsarAlgoritmoUSCorpsEngineers                   = Superficie.UsarAlgoritmoUSCorpsEngineers;
                UsarAlgoritmoValencia                           = Superficie.UsarAlgoritmoValencia;
                UsarAlgoritmoVenTChow                           = Superficie.UsarAlgoritmoVenTChow;
                foreach( var CNs in Superficie.CaucesNaturales )
                    CaucesNaturales.Add( new CauceNatural( this, CNs.Polyline, CNs.Longitud, CNs.Inclinacion, CNs.Pendiente, CNs.TiempoDeViaje ) );
                // Canal entries carry no geometry, only their numbers.
                foreach( var CCs in Superficie.CaucesEnCanal )
                    CaucesEnCanal.Add( new CauceEnCanal( this, CCs.Longitud, CCs.Tirante, CCs.NumeroDeRugosidad, CCs.Inclinacion, CCs.Pendiente, CCs.TiempoDeViaje ) );
                IndiceDeTipoDeTormenta                          = Superficie.IndiceDeTipoDeTormenta;
                FactorDeAjusteParaEstanques                     = Superficie.FactorDeAjusteParaEstanques;
            }

            /// <summary>
            /// Copies another Superficie of this class under the given owner; the surface points go
            /// into a new collection.
            /// </summary>
            internal Superficie( GastoPuntualPluvialEnTramo GastoPuntualPluvialEnTramo, Superficie Superficie )
            {
                this.GastoPuntualPluvialEnTramo                   = GastoPuntualPluvialEnTramo;
                Id                                              = Superficie.Id;
                Area                                            = Superficie.Area;
                // Null geometry stays null, so Asignada keeps the same value in the copy.
                if( Superficie.Point2dCollection != null )
                {
                    Point2dCollection = new Point2dCollection();
                    for( int i = 0; i < Superficie.Point2dCollection.Count; i++ )
                        Point2dCollection.Add( new Point2d( Superficie.Point2dCollection.ToArray()[ i ].ToArray() ) );
                }
                UsarCoeficienteDeEscurrimientoPonderado         = Superficie.UsarCoeficienteDeEscurrimientoPonderado;
                CoeficienteDeEscurrimiento                      = Superficie.CoeficienteDeEscurrimiento;
                foreach( var CEs in Superficie.CoeficientesDeEscurrimiento )
                    CoeficientesDeEscurrimiento.Add( new CoeficienteDeEscurrimientoClass( CEs.Area, CEs.Porcentaje, CEs.CoeficienteDeEscurrimiento ) );
                UsarCurvaDeEscurrimientoPonderado               = Superficie.UsarCurvaDeEscurrimientoPonderado;
                CurvaDeEscurrimiento                            = Superficie.CurvaDeEscurrimiento;
                foreach( var CIs in Superficie.CurvasDeEscurrimiento )
                    CurvasDeEscurrimiento.Add( new CurvaDeEscurrimientoClass( CIs.Area, CIs.Porcentaje, CIs.NumeroDeCurva ) );
                UsarAlgoritmoKerbyHathaWay                      = Superficie.UsarAlgoritmoKerbyHathaWay;
                UsarAlgoritmoFederalAviationAgency              = Superficie.UsarAlgoritmoFederalAviationAgency;
                // The channel constructor stores the given Point2dCollection object as is, so the
                // old and new terrain channel hold the same collection and see each other's point
                // changes.
                foreach( var CTs in Superficie.CaucesEnTerreno )
                    CaucesEnTerreno.Add( new CauceEnTerreno( this, CTs.Point2dCollection, CTs.Longitud, CTs.Inclinacion, CTs.Pendiente, CTs.IndiceDeTerreno, CTs.NumeroDeRugosidad, CTs.TiempoDeViaje ) );
                UsarAlgoritmoBransBay                           = Superficie.UsarAlgoritmoBransBay;
                UsarAlgoritmoClark                              = Superficie.UsarAlgoritmoClark;
                UsarAlgoritmoGiandotti                          = Superficie.UsarAlgoritmoGiandotti;
                UsarAlgoritmoKirpich                            = Superficie.UsarAlgoritmoKirpich;
                UsarAlgoritmoPassini                            = Superficie.UsarAlgoritmoPassini;
                UsarAlgoritmoRowe                               = Superficie.UsarAlgoritmoRowe;
                UsarAlgoritmoTemez                              = Superficie.UsarAlgoritmoTemez;
                UsarAlgoritmoUSCorpsEngineers                   = Superficie.UsarAlgoritmoUSCorpsEngineers;
                UsarAlgoritmoValencia                           = Superficie.UsarAlgoritmoValencia;
                UsarAlgoritmoVenTChow                           = Superficie.UsarAlgoritmoVenTChow;
                // Natural channels hand over their point collection the same way, so that
                // collection is shared between the copies too.
                foreach( var CNs in Superficie.CaucesNaturales )
                    CaucesNaturales.Add( new CauceNatural( this, CNs.Point2dCollection, CNs.Longitud, CNs.Inclinacion, CNs.Pendiente, CNs.TiempoDeViaje ) );
                foreach( var CCs in Superficie.CaucesEnCanal )
                    CaucesEnCanal.Add( new CauceEnCanal( this, CCs.Longitud, CCs.Tirante, CCs.NumeroDeRugosidad, CCs.Inclinacion, CCs.Pendiente, CCs.TiempoDeViaje ) );
                IndiceDeTipoDeTormenta                          = Superficie.IndiceDeTipoDeTormenta;
                FactorDeAjusteParaEstanques                     = Superficie.FactorDeAjusteParaEstanques;
            }

            /// <summary>
            /// Recomputes terrain and natural channel times from their current length, drop and
            /// surface settings; canal times stay as stored. Run it after editing those inputs and
            /// before reading TiempoDeConcentracion.
            /// </summary>
            internal         void                                                    ActualizarCauces()
            {
                CaucesEnTerreno.ForEach( CT => CT.ActualizarTiempoDeViaje() );
                CaucesNaturales.ForEach( CN => CN.ActualizarTiempoDeViaje() );
            }

            /// <summary>
            /// One part of a weighted runoff coefficient; Area is stored, but Ponderacion uses only
            /// Porcentaje and the coefficient.
            /// </summary>
            internal class CoeficienteDeEscurrimientoClass
            {
                internal double                  Area                        = 0.0;
                internal double                  Porcentaje                  = 0.0;
                internal double                  CoeficienteDeEscurrimiento  = 0.0;
                internal double                  Ponderacion
                {
                    get
                    {
                        // Porcentaje is a percentage, so 25 at 0.9 gives 0.225.
                        return ( ( Porcentaje * CoeficienteDeEscurrimiento ) / 100.00 );
                    }
                }
                internal CoeficienteDeEscurrimientoClass( double Area, double Porcentaje, double CoeficienteDeEscurrimiento )
                {
                    this.Area                                     = Area;
                    this.Porcentaje                               = Porcentaje;
                    this.CoeficienteDeEscurrimiento               = CoeficienteDeEscurrimiento;
                }
            }

            /// <summary>
            /// One part of a weighted curve number, built the same way as the coefficient entries.
            /// </summary>
            internal class CurvaDeEscurrimientoClass
            {
                internal double                  Area                        = 0.0;
                internal double                  Porcentaje                  = 0.0;
                internal double                  NumeroDeCurva               = 0.0;
                internal double                  Ponderacion
                {
                    get
                    {
                        // Porcentaje 50 at curve number 85 gives 42.5.
                        return ( ( Porcentaje * NumeroDeCurva ) / 100.00 );
                    }
                }
                internal CurvaDeEscurrimientoClass( double Area, double Porcentaje, double NumeroDeCurva )
                {
                    this.Area                                     = Area;
                    this.Porcentaje                               = Porcentaje;
                    this.NumeroDeCurva                            = NumeroDeCurva;
                }
            }

            /// <summary>
            /// Overland stretch of a surface: geometry, length, drop, slope, terrain index,
            /// roughness and the last computed travel time.
            /// </summary>
            internal class CauceEnTerreno
            {
                internal Superficie                Superficie;
                internal Point2dCollection         Point2dCollection;
                internal double                    Longitud;
                internal double                    Inclinacion;
                internal double                    Pendiente;
                internal int                       IndiceDeTerreno;
                internal double                    NumeroDeRugosidad;
                internal double                    TiempoDeViaje;

                /// <summary>
                /// True only when geometry was read or given; a hidden source polyline or a null
                /// collection leaves it false.
                /// </summary>
                internal         bool              Asignada
                {
                    get
                    {
                        return Point2dCollection != null;
                    }
                }

                /// <summary>
                /// Reads vertices only from a Visible polyline; otherwise the geometry stays null.
                /// The travel time is stored as given and is not recomputed here.
                /// </summary>
                internal CauceEnTerreno( Superficie Superficie, Polyline Polyline, double Longitud, double Inclinacion, double Pendiente, int IndiceDeTerreno, double NumeroDeRugosidad, double TiempoDeViaje )
                {
                    this.Superficie = Superficie;
                    if( Polyline.Visible )
                    {
                        Point2dCollection = new Point2dCollection();
                        for( int i = 0; i < Polyline.NumberOfVertices; i++ )
                        {
                            Point2dCollection.Add( new Point2d( Polyline.GetPoint2dAt( i ).ToArray() ) );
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
                /// Stores the given collection without copying its points, so the caller and this
                /// channel share it.
                /// </summary>
                internal CauceEnTerreno( Superficie Superficie, Point2dCollection Point2dCollection, double Longitud, double Inclinacion, double Pendiente, int IndiceDeTerreno, double NumeroDeRugosidad, double TiempoDeViaje )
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
                /// Slope is drop over length: 2 over 100 gives 0.02, and a Longitud of 0 gives an
                /// infinite or NaN slope. It uses the surface's effective runoff coefficient, so
                /// set the weighting before calling.
                /// </summary>
                internal         void      ActualizarTiempoDeViaje()
                {

                    Pendiente = Inclinacion / Longitud;
                    TiempoDeViaje = MotorParaTiemposDeViaje.TiempoDeViajeUno.CalcularTiempoDeViaje(
                        Longitud, 
                        Pendiente, 
                        NumeroDeRugosidad, 
                        Superficie.CoeficienteDeEscurrimiento, 
                        Superficie.UsarAlgoritmoKerbyHathaWay, 
                        Superficie.UsarAlgoritmoFederalAviationAgency);
                }

            }

            /// <summary>
            /// Natural channel stretch of a surface: geometry, length, drop, slope and the last
            /// computed travel time.
            /// </summary>
            internal class CauceNatural
            {
                internal         Superficie          Superficie                                                                                 ;
                internal         Point2dCollection   Point2dCollection                                                                          ;
                internal         double              Longitud                                                                                   ;
                internal         double              Inclinacion                                                                                ;
                internal         double              Pendiente                                                                                  ;
                internal         double              TiempoDeViaje                                                                              ;

                internal         bool                Asignada                                                  
                {
                    get
                    {
                        return this.Point2dCollection != null;
                    }
                }

                /// <summary>
                /// Same Visible rule as for terrain channels; the travel time and slope are stored
                /// as given.
                /// </summary>
                internal CauceNatural( Superficie Superficie, Polyline Polyline, double Longitud, double Inclinacion, double Pendiente, double TiempoDeViaje )
                {
                    this.Superficie = Superficie;
                    if( Polyline.Visible )
                    {
                        Point2dCollection = new Point2dCollection();
                        for( int i = 0; i < Polyline.NumberOfVertices; i++ )
                        {
                            Point2dCollection.Add( new Point2d( Polyline.GetPoint2dAt( i ).ToArray() ) );
                        }
                    }
                    this.Longitud = Longitud;
                    this.Inclinacion = Inclinacion;
                    this.Pendiente = Pendiente;
                    this.TiempoDeViaje = TiempoDeViaje;
                }

                /// <summary>
                /// Stores the given collection as is, sharing it with the caller.
                /// </summary>
                internal CauceNatural( Superficie Superficie, Point2dCollection Point2dCollection, double Longitud, double Inclinacion, double Pendiente, double TiempoDeViaje )
                {
                    this.Superficie = Superficie;
                    this.Point2dCollection = Point2dCollection;
                    this.Longitud = Longitud;
                    this.Inclinacion = Inclinacion;
                    this.Pendiente = Pendiente;
                    this.TiempoDeViaje = TiempoDeViaje;
                }

                /// <summary>
                /// Turns off BransBay, Giandotti, Passini and Valencia for this call when the
                /// surface Area is not positive; the other six follow the surface flags as they
                /// are. The surface flags themselves are left unchanged.
                /// </summary>
                internal         void      ActualizarTiempoDeViaje()
                {
                    bool UsarAlgoritmoBransBay = Superficie.UsarAlgoritmoBransBay && Superficie.Area > 0.0;
                    bool UsarAlgoritmoClark = Superficie.UsarAlgoritmoClark;
                    bool UsarAlgoritmoGiandotti = Superficie.UsarAlgoritmoGiandotti && Superficie.Area > 0.0;
                    bool UsarAlgoritmoKirpich = Superficie.UsarAlgoritmoKirpich;
                    bool UsarAlgoritmoPassini = Superficie.UsarAlgoritmoPassini && Superficie.Area > 0.0;
                    bool UsarAlgoritmoRowe = Superficie.UsarAlgoritmoRowe;
                    bool UsarAlgoritmoTemez = Superficie.UsarAlgoritmoTemez;
                    bool UsarAlgoritmoUSCorpsEngineers = Superficie.UsarAlgoritmoUSCorpsEngineers;
                    bool UsarAlgoritmoValencia = Superficie.UsarAlgoritmoValencia && Superficie.Area > 0.0;
                    bool UsarAlgoritmoVenTChow = Superficie.UsarAlgoritmoVenTChow;
                    // Slope recomputed as drop over length before the engine call, so a stored
                    // Pendiente is replaced even when the engine ignores it.
                    Pendiente = Inclinacion / Longitud;
                    TiempoDeViaje = MotorParaTiemposDeViaje.TiempoDeViajeDos.CalcularTiempoDeViaje(
                        Superficie.Area, 
                        Longitud, 
                        Inclinacion, 
                        Pendiente, 
                        UsarAlgoritmoBransBay, 
                        UsarAlgoritmoClark, 
                        UsarAlgoritmoGiandotti, 
                        UsarAlgoritmoKirpich, 
                        UsarAlgoritmoPassini, 
                        UsarAlgoritmoRowe, 
                        UsarAlgoritmoTemez, 
                        UsarAlgoritmoUSCorpsEngineers, 
                        UsarAlgoritmoValencia, 
                        UsarAlgoritmoVenTChow);
                }

            }

            /// <summary>
            /// Canal stretch with length, Tirante, roughness, drop and slope. Nothing in this class
            /// recomputes its Pendiente or TiempoDeViaje, so both keep the values given to the
            /// constructor.
            /// </summary>
            internal class CauceEnCanal
            {
                internal         Superficie          Superficie                                                                                 ;
                internal         double              Longitud                                                                                   ;
                internal         double              Tirante                                                                                    ;
                internal         double              NumeroDeRugosidad                                                                          ;
                internal         double              Inclinacion                                                                                ;
                internal         double              Pendiente                                                                                  ;
                internal         double              TiempoDeViaje                                                                              ;

                internal CauceEnCanal( Superficie Superficie, double Longitud, double Tirante, double NumeroDeRugosidad, double Inclinacion, double Pendiente, double TiempoDeViaje )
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
        }

    }

}
