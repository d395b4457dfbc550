/*
 * Propiedades holds parallel string arrays: each display list pairs by index with an EPA_ list of
 * the same length, so a choice's position converts it between display text and EPANET keyword
 * text. Opciones is the stored set of settings referenced from Sistema: numbering starts,
 * defaults, hydraulic, quality, time and energy options, and one embedded Leyenda per node or line
 * quantity.
 */
using MileLio.BaseDatos;
using MileLio.SPE.DTO;
using LiteDB;

namespace MileLio.SPE.ElementosFisicos
{
    public static class Propiedades
    {
        /// <summary>
        /// Ten flow-unit keywords; the same index in UnidadesDeCaudal_Nombre and
        /// UnidadesDeCaudal_NombreCompleto gives the short and long labels, e.g. index 5 gives
        /// "LPS", "L/s" and "Litros por segundo (L/s)".
        /// </summary>
        public static string[] EPA_UnidadesDeCaudal = new string[] { "CFS", "GPM", "MGD", "IMGD", "AFD", "LPS", "LPM", "MLD", "CMH", "CMD" };
        /// <summary>
        /// The ninth and tenth display entries read m³/H and m³/d while the keywords are CMH and
        /// CMD; only the position ties them together.
        /// </summary>
        public static string[] UnidadesDeCaudal_Nombre = new string[] { "p³/s", "G/m", "MG/d", "IMG/d", "ac·ft/d", "L/s", "L/m", "ML/d", "m³/H", "m³/d" };
        /// <summary>
        /// Long labels in the same ten positions; reordering one of the three flow-unit arrays
        /// without the others pairs units with the wrong labels.
        /// </summary>
        public static string[] UnidadesDeCaudal_NombreCompleto = new string[] { "Pies cubicos por segundo (p³/s)", "Galones por minuto (G/m)", "Millones de galones por día (MG/d)"
            , "Millones de galones imperiales por día (IMG/d)", "Acre-Pie por día (ac·ft/d)", "Litros por segundo (L/s)", "Litros por minuto (L/m)", "Megalitros por día (ML/d)"
            ,"Metros cubicos por hora (m³/h)", "Metros cubicos por día (m³/d)"
        };

        /// <summary>
        /// Pipe states; EPA_EstadosTramo holds the same three strings in the same order, so
        /// converting by index leaves the text unchanged.
        /// </summary>
        public static string[] EstadosTramo = new string[] { "Abierto", "Cerrado", "V. Retencion" };
        public static string[] EPA_EstadosTramo = new string[] { "Abierto", "Cerrado", "V. Retencion" };
        /// <summary>
        /// Pump and valve lists work the same way: each EPA_ list repeats its display list, two
        /// entries for pumps and three for valves.
        /// </summary>
        public static string[] EstadosBomba = new string[] { "Abierto", "Cerrado" };
        public static string[] EPA_EstadosBomba = new string[] { "Abierto", "Cerrado" };
        public static string[] EstadosValvula = new string[] { "Ninguno", "Abierto", "Cerrado" };
        public static string[] EPA_EstadosValvula = new string[] { "Ninguno", "Abierto", "Cerrado" };
        /// <summary>
        /// Three loss formulas paired by index with their abbreviations, e.g. index 1 turns
        /// "Darcy-Weisbach" into "D-W".
        /// </summary>
        public static string[] EcuacionesDePerdidas = new string[] { "Hazen-Williams", "Darcy-Weisbach", "Chezy-Manning" };
        public static string[] EPA_EcuacionesDePerdidas = new string[] { "H-W", "D-W", "C-M" };

        /// <summary>
        /// Four mixing models; ModelosDeMezcla_EPA holds the same strings in the same order.
        /// </summary>
        public static string[] ModelosDeMezcla = new string[] { "Mezcla", "2 Compartimientos", "LIFO", "FIFO" };
        public static string[] ModelosDeMezcla_EPA = new string[] { "Mezcla", "2 Compartimientos", "LIFO", "FIFO" };
        /// <summary>
        /// Display words map by index to keywords, e.g. "Continuar" at index 1 becomes "CONTINUE",
        /// and "Completo" at index 2 of InformeDeEstado becomes "FULL".
        /// </summary>
        public static string[] SistemaNoEquilibrado = new string[] { "Parar", "Continuar" };
        public static string[] EPA_SistemaNoEquilibrado = new string[] { "STOP", "CONTINUE" };
        public static string[] InformeDeEstado = new string[] { "No", "Si", "Completo" };
        public static string[] EPA_InformeDeEstado = new string[] { "NONE", "YES", "FULL" };
        /// <summary>
        /// Both density unit lists hold "mg/L" and "ug/L" in the same order.
        /// </summary>
        public static string[] UnidadesDeDensidad = new string[] { "mg/L", "ug/L" };
        public static string[] EPA_UnidadesDeDensidad = new string[] { "mg/L", "ug/L" };
        /// <summary>
        /// Here the keyword list comes before its display list; the pairing is still by index,
        /// "Cero" with "ZERO" and "Primer" with "FIRST".
        /// </summary>
        public static string[] EPA_OrdenReaccionPared = new string[] { "ZERO", "FIRST" };
        public static string[] OrdenReaccionPared = new string[] { "Cero", "Primer" };
        /// <summary>
        /// Five statistic options paired by position, so "Incremento" at index 1 maps to "AVERAGE"
        /// and "Rango" at index 4 to "RANGE".
        /// </summary>
        public static string[] EPA_Estadistica = new string[] { "NONE", "AVERAGE", "MINIMUM", "MAXIMUM", "RANGE" };
        public static string[] Estadistica = new string[] { "Ninguno", "Incremento", "Mínimo", "Máximo", "Rango" };
        /// <summary>
        /// Four quality parameters: "Tiempo Permanencia" at index 2 pairs with "AGE", and
        /// "Procedencia" at index 3 with "TRACE".
        /// </summary>
        public static string[] EPA_Parametro = new string[] { "NONE", "CHEMICAL", "AGE", "TRACE" };
        public static string[] Parametro = new string[] { "Ninguno", "Quimico", "Tiempo Permanencia", "Procedencia" };
    }

    /// <summary>
    /// Stored settings with an IdGranPadre link. The string options are plain text; nothing in this
    /// class restricts them to the entries of the matching Propiedades arrays.
    /// </summary>
    public class Opciones : EntidadBase
    {
        public ObjectId IdGranPadre { get; set; }
        public int NumeroInicialDeConexiones { get; set; }
        public int NumeroInicialDeTuberias { get; set; }
        /// <summary>
        /// Each Usar flag has a matching value property; nothing here requires the value to be set
        /// when its flag is true.
        /// </summary>
        public bool UsarDiametroEstatico { get; set; }
        public bool UsarLongitudEsquematica { get; set; }
        public double LongitudEsquematica { get; set; }
        public double DiametroEstatico { get; set; }
        public double CoeficneteDeRugosidadGeneral { get; set; }
        public string ClaveDiametro { get; set; } //Diametro en mm, in(pulgadas), decimas (centecimas)
        public string UnidadesDeCaudal { get; set; }
        public string EcuacionDePerdidas { get; set; } //HazenWilliams - DarcyWeisbach - ChezyManning
        /// <summary>
        /// Fluid and solver settings held as plain numbers; no range checks happen here, so a zero
        /// or negative value is stored as given.
        /// </summary>
        public double PesoEspecifico { get; set; }
        public double ViscosidadRelativa { get; set; }
        public int IteraccionesMaximas { get; set; }
        public double Precision { get; set; }
        public string SistemaNoEquilibrado { get; set; }
        /// <summary>
        /// Held as a reference to a Patron document, not an embedded copy; it is filled on load
        /// only when the query includes it.
        /// </summary>
        [BsonRef("Patron")]
        public Complementos.Patron PatronPredeterminado { get; set; }
        public double FactorDemanda { get; set; }
        public double ExponenteEmisores { get; set; }
        public string InformeDeEstado { get; set; }
        /// <summary>
        /// These three use the EPANET option keywords CHECKFREQ, MAXCHECK and DAMPLIMIT as property
        /// names, so those are also the field names in the stored document.
        /// </summary>
        public double CHECKFREQ { get; set; }
        public double MAXCHECK { get; set; }
        public double DAMPLIMIT { get; set; }

        public string Parametro { get; set; }

        /// <summary>
        /// Water-quality settings; ConexionDeProcedencia is a string, not an ObjectId reference.
        /// </summary>
        public string UnidadesDensidad { get; set; }
        public double DifusividadRelativa { get; set; }
        public string ConexionDeProcedencia { get; set; }
        public double ToleranciaDeCalidad { get; set; }
        public double OrdenDeReaccionDeFlujo { get; set; }

        public string OrdenDeReaccionPared { get; set; } //ZERO(pred) or FIRST
        public double CoeficienteGlobalFlujo { get; set; }
        public double CoeficienteGlobalPared { get; set; }
        public double ConcentracionLimite { get; set; }

        public double CoeficienteDeCoorelacionPared { get; set; }

        public string DuracionTotal { get; set; } //0:0 --- 1 hr(defecto) --- hh:mm:ss --- hora:hora

        /// <summary>
        /// Intervals and start times are strings like DuracionTotal; this class neither parses nor
        /// checks their format.
        /// </summary>
        public string IntervaloCalculoHidraulico { get; set; }
        public string IntervaloCalculoCalidad { get; set; }
        public string IntervaloPatrones { get; set; }
        public string IntervaloIniforme { get; set; }
        public string TiempoInicioPatron { get; set; }
        public string TiempoInicioInforme { get; set; }
        public string TiempoInicioReloj { get; set; }

        public string Estadistica { get; set; }


        public double RendimientoBomba { get; set; }
        public double PrecioEnergia { get; set; }
        /// <summary>
        /// Another Patron reference, loaded the same way as PatronPredeterminado.
        /// </summary>
        [BsonRef("Patron")]
        public Complementos.Patron PatronDePrecios { get; set; }
        public double TerminoDePotencia { get; set; }

        #region Leyendas

        /// <summary>
        /// None of these Leyenda properties carries BsonRef, so each is saved inside the Opciones
        /// document rather than in its own collection.
        /// </summary>
        public Leyenda Leyenda_Nodo_Cota { get; set; }

        public Leyenda Leyenda_Nodo_DemandaBase { get; set; }

        public Leyenda Leyenda_Nodo_CalidadInicial { get; set; }

        public Leyenda Leyenda_Nodo_Demanda { get; set; }
        public Leyenda Leyenda_Nodo_Altura { get; set; }
        public Leyenda Leyenda_Nodo_Presion { get; set; }
        public Leyenda Leyenda_Nodo_Calidad { get; set; }
        public Leyenda Leyenda_Linea_Longitud { get; set; }
        public Leyenda Leyenda_Linea_Diametro { get; set; }
        public Leyenda Leyenda_Linea_Rugosidad { get; set; }
        public Leyenda Leyenda_Linea_CoeficienteDeFlujo { get; set; }
        public Leyenda Leyenda_Linea_CoeficienteDePared { get; set; }
        public Leyenda Leyenda_Linea_Caudal { get; set; }
        public Leyenda Leyenda_Linea_Velocidad { get; set; }
        public Leyenda Leyenda_Linea_PerdidasInit { get; set; }
        public Leyenda Leyenda_Linea_FactorFriccion { get; set; }
        public Leyenda Leyenda_Linea_VelocidadDeReaccion { get; set; }

        public Leyenda Leyenda_Linea_Calidad { get; set; }
        #endregion
    }
}
