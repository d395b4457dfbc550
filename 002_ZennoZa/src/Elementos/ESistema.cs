/*
 * Builds, stores, draws, queries and analyses a pressurised water network model (Sistema) inside
 * AutoCAD, with every element identified by a LiteDB ObjectId and kept in the repositories of a
 * ServicioDatosSP. A typical path runs as follows. CrearSistema() yields a blank model with
 * defaults, CrearSistema(Lineas, Sistema) turns selected AutoCAD lines into junctions and pipes
 * through LimpiarTrazos, GuardarSistema stores the result and DibujarSistema draws it. Topology
 * helpers derive neighbours only from each link's Inicial and Final ids. For analysis, GenerarINP
 * writes an EPANET input file, Calcular opens and solves it and leaves the toolkit open, and
 * CargarResultadosSistema copies node and link results back into the in-memory elements before
 * closing it. Junction and pipe results are read by position, so they depend on the row order
 * GenerarINP wrote.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Gile.AutoCAD.Geometry;
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.SPE.Complementos;
using MileLio.SPE.DTO;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using ZennoZa.Dibujos;
using ZennoZa.EPANET;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Interaction = Dreambuild.AutoCAD.Interaction;
using QuickSelection = Dreambuild.AutoCAD.QuickSelection;
using ObjectId = LiteDB.ObjectId;

namespace ZennoZa.Elementos
{
    /// <summary>
    /// Every member is static and receives the Sistema, and usually the ServicioDatosSP, as
    /// arguments, so ESistema keeps no state of its own between calls. Several methods record a
    /// step marker string before each action and pass it to the inherited VerError when an
    /// exception is caught, so a report names the step that failed.
    /// </summary>
    public class ESistema : EElemento
    {

        
        #region MÉTODOS PRÁCTICOS - CONSTRUCCIÓN/ELIMINACIÓN

        /// <summary>
        /// Crear un sistema hidráulico en blanco, con todos los elementos y parámetros básicos. Se recomienda utilizar esta clase para partir en la elaboración de un proyecto nuevo.
        /// </summary>
        public static Sistema CrearSistema()
        {
            // Builds an in-memory model only: nothing is written to a repository here, that
            // happens later in GuardarSistema through CrearPropiedades. Every list is created
            // empty so that later ForEach, Count and Add calls need no null checks.
            var Sistema = new Sistema();
            // The Id is assigned first because the dimension style names and the IdPadre and
            // IdGranPadre of every default object created below are taken from it.
            Sistema.Id = ObjectId.NewObjectId();
            // Tolerancia is the distance LimpiarTrazos uses when CrearSistema(Lineas, Sistema)
            // runs: line ends up to 1 drawing unit apart are snapped together, and lines shorter
            // than 1 are dropped.
            Sistema.Tolerancia = 1;
            Sistema.Bombas = new List<Bomba>();
            Sistema.Conexiones = new List<Conexion>();
            Sistema.Embalses = new List<Embalse>();
            Sistema.Depositos = new List<Deposito>();
            Sistema.Patrones = new List<Patron>();
            Sistema.Curvas = new List<MileLio.SPE.Complementos.Curva>();
            Sistema.Opciones = new Opciones();
            Sistema.Tuberias = new List<Tuberia>();
            Sistema.Valvulas = new List<Valvula>();

            // Each layer starts as an empty Capa. Its Id is what CrearPropiedades,
            // ActualizarPropiedades, EliminarPropiedades and EliminarSistema pass to
            // RepositorioCapa.
            Sistema.CapaDeConexion_Anotaciones = new Capa();
            Sistema.CapaDeTuberia_Anotacion = new Capa();
            Sistema.CapaDeConexion_Numeracion = new Capa();
            Sistema.CapaDeTuberia_Bomba = new Capa();
            Sistema.CapaDeConexion_Simbolo = new Capa();
            Sistema.CapaDeConexion_Embalse = new Capa();
            Sistema.CapaDeConexion_Deposito = new Capa();
            Sistema.CapaDeTuberia_Linea = new Capa();
            Sistema.CapaDeTuberia_Valvula = new Capa();
            Sistema.CapaDeTuberia_SentidoDeFlujo = new Capa();

            // Both name lists start empty. RemoverTuberiaPorNombre is the only method here that
            // removes an entry from IdsElementosT.
            Sistema.IdsElementosC = new List<string>();
            Sistema.IdsElementosT = new List<string>();

            // The scales are set before ConexionPorDefecto is built further down, because its
            // circle radius copies EscalaConexion at that moment. Changing EscalaConexion
            // afterwards does not resize that template circle.
            Sistema.EscalaConexion = 1;
            Sistema.EscalaDeBomba = 1;
            Sistema.EscalaDeValvula = 1;
            Sistema.EscalaEmbalse = 1;
            Sistema.EscalaDeposito = 1;
            Sistema.EscalaSentidoDeFlujo = 1;

            // The layer suffix and the two starting counters, IdInicialC and IdInicialT, both
            // begin at 1 for a new system.
            Sistema.SufijoDeCapa = "Sistema1";
            Sistema.IdInicialC = 1;
            Sistema.IdInicialT = 1;

            // Example: the module text, then "_", the new Id and "_EstiloDimension", after which
            // "_Superior" or "_Inferior" is appended for each style. The ?. operator would turn a
            // null Id into an empty segment, but the Id was set a few lines above, so the segment
            // is always present here.
            string NombrePadre = GALDANEXCommon.Variables.ModuloSistemasPresurizados + "_" + Sistema.Id?.ToString() + "_EstiloDimension";
            // The two dimension styles differ only in the second argument, 1 against 4, and both
            // are owned by Sistema.Id, so they can be found and deleted together with the system.
            Sistema.EstiloDimension_Superior = GenerarEstiloDimension(NombrePadre + "_Superior", 1, 0, false, true, true, true, true, Sistema.Id);
            Sistema.EstiloDimension_Inferior = GenerarEstiloDimension(NombrePadre + "_Inferior", 4, 0, false, true, true, true, true, Sistema.Id);

            ObjectId IdPadre = Sistema.Id;
            // "_N/A" acts as a "no pattern" name. GenerarINP writes an empty pattern column
            // wherever a junction, reservoir or demand refers to a pattern with that name, and
            // BuscarPatron returns this object when no listed pattern matches. Because it is not
            // in Sistema.Patrones, it never appears in the [PATTERNS] section.
            Sistema.PatronPorDefecto = new Patron() { Descripcion = "_N/A", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdPadre = IdPadre, Multiplicadores = new List<double>() { 2.2 }, Nombre = "_N/A", };
            // The default curve has no points. GenerarINP compares pump curves to it by name, so a
            // pump whose characteristic curve carries this name is written with POWER rather than
            // HEAD.
            Sistema.CurvaPorDefecto = new MileLio.SPE.Complementos.Curva() { Descripcion = "_N/A", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdPadre = IdPadre, Nombre = "_N/A", Puntos = new List<Tuple<double, double>>(), Tipo = "_N/A" };
            // The default demand holds a reference to the same Patron object as PatronPorDefecto,
            // not a separate copy, so a change made through either one is seen by both.
            Sistema.DemandaPorDefecto = new Demanda() { Categoria = "_N/A", DemandaBase = 0, FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdPadre = IdPadre, Nombre = "_N/A", Act = 0, Patron = Sistema.PatronPorDefecto };
            // The template junction sits at the origin with radius EscalaConexion (1 here) and
            // empty numbering text, and every hydraulic value is zero. Its geometry is owned by
            // the system through both IdPadre and IdGranPadre.
            var Conexion = new Conexion();
            Conexion.Id = ObjectId.NewObjectId();
            Conexion.Circulo = new Circulo() { Centro = new Tuple<double, double, double>(0, 0, 0), Radio = Sistema.EscalaConexion, Id = ObjectId.NewObjectId(), FechaCreacion = DateTime.Now, Proyectar = false, IdPadre = Sistema.Id, IdGranPadre = Sistema.Id };
            Conexion.Numeracion = new Texto() { Contenido = "", Posicion = new Tuple<double, double, double>(0, 0, 0), FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdPadre = Sistema.Id, IdGranPadre = Sistema.Id };
            Conexion.IdPadre = Sistema.Id;
            Conexion.Nombre = "_N/A";
            Conexion.AlturaTotal = 0;
            Conexion.Calidad = 0;
            Conexion.CotaPiezometrica = 0;
            Conexion.CoeficienteEmisor = 0;
            Conexion.DemandaActual = 0;
            Conexion.Descripcion = "";
            Conexion.CotaDeTerreno = 0;
            Conexion.Presion = 0;
            Conexion.ProfundidadDeLaInstalacion = 0;
            Conexion.CalidadInicial = 0;
            Conexion.FechaCreacion = DateTime.Now;
            // The template refers to the shared default pattern, so new junctions copied from it
            // start without a real pattern, and GenerarINP writes an empty pattern column for
            // them.
            Conexion.Patron = Sistema.PatronPorDefecto;
            // Demandas starts empty, so the template contributes no rows to the [DEMANDS] section
            // of GenerarINP.
            Conexion.Demandas = new List<Demanda>();
            Sistema.ConexionPorDefecto = Conexion;

            // Project metadata defaults. The same block is repeated in the other overload, so
            // building a network from lines also resets these fields. Fecha stores the current
            // date as text in the format of the current culture.
            Sistema.NombreDeProyecyto = string.Empty;
            Sistema.Estado = 0;
            Sistema.EstadoStr = "Aguascalientes";
            Sistema.Municipio = 0;
            Sistema.MunicipioStr = "Aguascalientes";
            Sistema.Localidad = string.Empty;
            Sistema.Fecha = DateTime.Now.ToString();
            Sistema.GenerarMemoria = true;

            return Sistema;
        }

        /// <summary>
        /// Crear un sistema hidráulico preconfigurado, con un trazo seleccionado por el usuario y parámetros básicos. Se recomienda utilizar esta clase para partir en la elaboración de un proyecto nuevo.
        /// </summary>
        public static Sistema CrearSistema(Autodesk.AutoCAD.DatabaseServices.ObjectId[] Lineas, Sistema Sistema)
        {

            // Collects the Line objects that QuickSelection.QForEach hands to the callback. They
            // are only read: LimpiarTrazos snaps copies, never these entities.
            var TrazosSeleccionados = new List<Line>();
            QuickSelection.QForEach<Line>(Lineas, L =>
            {
                TrazosSeleccionados.Add(L);
            });

            // The returned points are the snapped vertices that become junctions. The pipes below,
            // however, are built from TrazosSeleccionados, the lines as selected, not the snapped
            // copies.
            var VertexConexion = LimpiarTrazos(TrazosSeleccionados, Sistema.Tolerancia);
            // A fresh Opciones with its own Id replaces whatever options the incoming Sistema
            // held, and IdGranPadre ties it to the system. OpcionesPorDefecto gives
            // PatronPorDefecto to both the default pattern and the price pattern, so the incoming
            // Sistema must already have PatronPorDefecto, as CrearSistema() provides.
            var Opciones = new Opciones();
            Opciones.Id = ObjectId.NewObjectId();
            Opciones.IdGranPadre = Sistema.Id;
            Opciones = OpcionesPorDefecto(Opciones, Sistema.PatronPorDefecto);
            Sistema.Opciones = Opciones;

            // Conexiones is assigned before CrearTuberias runs, so the Sistema that method
            // receives already holds the new junctions. Both lists replace any elements that were
            // there before.
            Sistema.Conexiones = EConexion.CrearConexiones(VertexConexion, Sistema);
            Sistema.Tuberias = ETuberia.CrearTuberias(TrazosSeleccionados, Sistema);

            
            // These assignments overwrite any project name, place or date already set on the
            // passed Sistema.
            Sistema.NombreDeProyecyto = string.Empty;
            Sistema.Estado = 0;
            Sistema.EstadoStr = "Aguascalientes";
            Sistema.Municipio = 0;
            Sistema.MunicipioStr = "Aguascalientes";
            Sistema.Localidad = string.Empty;
            Sistema.Fecha = DateTime.Now.ToString();
            Sistema.GenerarMemoria = true;

            return Sistema;
        }

        /// <summary>
        /// Establecere dos valores predeterminados para el sistema, la clave de diametro mayorista a suministrar puede verse modificada posteriormente en la parte grafica.
        /// </summary>
        public static Opciones OpcionesPorDefecto(Opciones Opciones, Patron PatronPredeterminado)
        {
            //1.- Establecer clave de diametro en el sistema
            Opciones.ClaveDiametro = "PVC500S1PN1690";
            // Of the two fixed values only the diameter is switched on here: UsarDiametroEstatico
            // is true and UsarLongitudEsquematica is false, so the 1000 schematic length is stored
            // but inactive.
            Opciones.LongitudEsquematica = 1000;
            Opciones.DiametroEstatico = 200;
            Opciones.UsarDiametroEstatico = true;
            Opciones.UsarLongitudEsquematica = false;
            // The numbering for new junctions and pipes starts at 1.
            Opciones.NumeroInicialDeConexiones = 1;
            Opciones.NumeroInicialDeTuberias = 1;
            // 1.5 / 1000.0 gives 0.0015, stored as the general roughness coefficient.
            Opciones.CoeficneteDeRugosidadGeneral = 1.5 / 1000.0;
            // These defaults are taken from fixed positions of the Propiedades.EPA_* lists, so
            // reordering a list changes the default, and each list needs at least as many entries
            // as the position used (position 5 for flow units). GenerarINP copies UnidadesDeCaudal
            // and EcuacionDePerdidas straight into [OPTIONS], so those entries must be keywords
            // EPANET accepts.
            Opciones.UnidadesDeCaudal = Propiedades.EPA_UnidadesDeCaudal[5];
            Opciones.EcuacionDePerdidas = Propiedades.EPA_EcuacionesDePerdidas[1];
            Opciones.PesoEspecifico = 1;
            Opciones.ViscosidadRelativa = 1;
            // Solver settings for 40 trials, an accuracy of 0.001, a CHECKFREQ of 2, a MAXCHECK of
            // 10 and a DAMPLIMIT of 0. GenerarINP writes each of these values unchanged into the
            // [OPTIONS] section.
            Opciones.IteraccionesMaximas = 40;
            Opciones.Precision = 0.001;
            Opciones.SistemaNoEquilibrado = Propiedades.EPA_SistemaNoEquilibrado[1];
            // The same Patron object is assigned here and again to PatronDePrecios below, so after
            // this call both option fields refer to the caller's default pattern.
            Opciones.PatronPredeterminado = PatronPredeterminado;
            Opciones.FactorDemanda = 1.0;
            Opciones.ExponenteEmisores = 0.5;
            Opciones.InformeDeEstado = Propiedades.EPA_InformeDeEstado[0];
            Opciones.CHECKFREQ = 2;
            Opciones.MAXCHECK = 10;
            Opciones.DAMPLIMIT = 0;
            Opciones.Parametro = Propiedades.EPA_Parametro[0];
            Opciones.UnidadesDensidad = Propiedades.EPA_UnidadesDeDensidad[0];
            Opciones.DifusividadRelativa = 1.0;
            // No source junction is set; "_N/A" marks that no junction is chosen.
            Opciones.ConexionDeProcedencia = "_N/A";
            Opciones.ToleranciaDeCalidad = 0.01;
            Opciones.OrdenDeReaccionDeFlujo = 1;
            Opciones.OrdenDeReaccionPared = Propiedades.EPA_OrdenReaccionPared[1];
            Opciones.CoeficienteGlobalFlujo = 0.0;
            Opciones.CoeficienteGlobalPared = 0.0;
            Opciones.ConcentracionLimite = 0.0;
            Opciones.CoeficienteDeCoorelacionPared = 0.0;
            // The time values are text in hours:minutes form and are copied as-is into [TIMES]. A
            // duration of "0" asks EPANET for a single-period run.
            Opciones.DuracionTotal = "0";
            Opciones.IntervaloCalculoHidraulico = "1:00";
            Opciones.IntervaloCalculoCalidad = "0:05";
            Opciones.IntervaloIniforme = "1:00";
            Opciones.IntervaloPatrones = "1:00";
            Opciones.TiempoInicioPatron = "0:00";
            Opciones.TiempoInicioInforme = "1:00";
            // This clock text is written verbatim as Start ClockTime by GenerarINP.
            Opciones.TiempoInicioReloj = "12 am";
            Opciones.Estadistica = Propiedades.EPA_Estadistica[0];
            // A pump efficiency of 75 is stored here. GenerarINP writes a literal 75 in [ENERGY]
            // rather than reading this field.
            Opciones.RendimientoBomba = 75;
            Opciones.PrecioEnergia = 0;
            Opciones.PatronDePrecios = PatronPredeterminado;
            Opciones.TerminoDePotencia = 0;

            // Every legend pairs a unit text with the same five-colour ramp (blue, cyan, green,
            // yellow, red) and four break values, Valor1 to Valor4. For flow, for example, the
            // breaks are 25, 50, 75 and 100 LPS. The legends that follow change only the unit and
            // the breaks.
            Opciones.Leyenda_Linea_Calidad = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.5,
                Valor3 = 0.75,
                Valor4 = 1
            };

            Opciones.Leyenda_Linea_Caudal = new Leyenda()
            {
                Unidad = "LPS",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100
            };

            Opciones.Leyenda_Linea_CoeficienteDeFlujo = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.5,
                Valor3 = 0.75,
                Valor4 = 1
            };
            Opciones.Leyenda_Linea_CoeficienteDePared = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.5,
                Valor3 = 0.75,
                Valor4 = 1
            };
            // The diameter breaks are in millimetres and double at each step: 50, 100, 200 and
            // 400.
            Opciones.Leyenda_Linea_Diametro = new Leyenda()
            {
                Unidad = "mm",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 50,
                Valor2 = 100,
                Valor3 = 200,
                Valor4 = 400
            };
            Opciones.Leyenda_Linea_FactorFriccion = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.001,
                Valor2 = 0.01,
                Valor3 = 0.1,
                Valor4 = 1
            };
            // The length breaks are uneven, at 100, 500, 1000 and 5000 metres.
            Opciones.Leyenda_Linea_Longitud = new Leyenda()
            {
                Unidad = "m",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 100,
                Valor2 = 500,
                Valor3 = 1000,
                Valor4 = 5000
            };

            // The unit head-loss breaks are in m/km: 0.03, 0.05, 0.08 and 0.1.
            Opciones.Leyenda_Linea_PerdidasInit = new Leyenda()
            {
                Unidad = "m/km",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.03,
                Valor2 = 0.05,
                Valor3 = 0.08,
                Valor4 = 0.1
            };
             
            Opciones.Leyenda_Linea_Rugosidad = new Leyenda()
            {
                Unidad = "mm",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.1,
                Valor2 = 0.5,
                Valor3 = 1,
                Valor4 = 5
            };

            Opciones.Leyenda_Linea_Velocidad = new Leyenda()
            {
                Unidad = "m/s",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.01,
                Valor2 = 0.1,
                Valor3 = 1,
                Valor4 = 2
            };
             
            // The reaction-rate legend gives all four breaks the same value, 10 mg/L/d.
            Opciones.Leyenda_Linea_VelocidadDeReaccion = new Leyenda()
            {
                Unidad = "mg/L/d",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 10,
                Valor2 = 10,
                Valor3 = 10,
                Valor4 = 10
            };
            Opciones.Leyenda_Nodo_Altura = new Leyenda()
            {
                Unidad = "m",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100
            };
             
            Opciones.Leyenda_Nodo_Calidad = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.5,
                Valor3 = 0.75,
                Valor4 = 1
            };
             
            Opciones.Leyenda_Nodo_CalidadInicial = new Leyenda()
            {
                Unidad = "",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 0.25,
                Valor2 = 0.5,
                Valor3 = 0.75,
                Valor4 = 1
            };
             
            Opciones.Leyenda_Nodo_Cota = new Leyenda()
            {
                Unidad = "m",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100
            };
             
            Opciones.Leyenda_Nodo_Demanda = new Leyenda()
            {
                Unidad = "LPS",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100
            };
             
            Opciones.Leyenda_Nodo_DemandaBase = new Leyenda()
            {
                Unidad = "LPS",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100
            };
             
            Opciones.Leyenda_Nodo_Presion = new Leyenda()
            {
                Unidad = "m",
                Color1 = System.Windows.Media.Color.FromRgb(0, 0, 255),
                Color2 = System.Windows.Media.Color.FromRgb(0, 255, 255),
                Color3 = System.Windows.Media.Color.FromRgb(0, 255, 0),
                Color4 = System.Windows.Media.Color.FromRgb(255, 255, 0),
                Color5 = System.Windows.Media.Color.FromRgb(255, 0, 0),
                Valor1 = 25,
                Valor2 = 50,
                Valor3 = 75,
                Valor4 = 100
            };
            // Returns the same Opciones instance it received, now filled in, so callers may either
            // use the return value or keep their own reference.
            return Opciones;
        }

        /// <summary>
        /// Elimina de por completo el sistema, con todo y sus dependencias, a excepción de las entidades que no se han guardado en la base de datos. 
        /// </summary>
        public static void EliminarSistema(ServicioDatosSP SD, Sistema Sistema)
        {
            #region DIBUJOS
            // Descripcion is a step marker: each block sets it before acting, so VerError in the
            // catch reports where the failure happened. For example, "19" means that deleting the
            // first layer record threw. Any exception ends the method, so the records and the
            // AutoCAD layer that come later in the sequence remain.
            string Descripcion = "0";
            try
            {

                // Drawings are erased first, while every element is still complete in the lists,
                // and Sistema is passed so that each helper can reach the system's layers and
                // styles.
                Descripcion = "1";
                //Conexiones
                foreach (var item in Sistema.Conexiones) { EConexion.EliminarDibujoConexion(SD, item, Sistema); }

                Descripcion = "2";
                //Embalses
                foreach (var item in Sistema.Embalses) { EEmbalse.EliminarDibujoEmbalse(SD, item, Sistema); }

                Descripcion = "3";
                //Depositos
                foreach (var item in Sistema.Depositos) { EDeposito.EliminarDibujoDeposito(SD, item, Sistema);  }

                Descripcion = "4";
                //Tuberias
                foreach (var item in Sistema.Tuberias) { ETuberia.EliminarDibujoTuberia(SD, item, Sistema); }

                Descripcion = "5";
                //Valvulas
                foreach (var item in Sistema.Valvulas) { EValvula.EliminarDibujoValvula(SD, item, Sistema); }

                Descripcion = "6";
                //Bombas
                foreach (var item in Sistema.Bombas) { EBomba.EliminarDibujoBomba(SD, item, Sistema); }

                #endregion

                #region DATOS HIDRÁULICOS

                // Junctions, reservoirs and tanks are deleted through their E* helpers, whereas
                // pipes, valves and pumps are removed directly from their repositories by Id.
                Descripcion = "7";
                //Conexiones
                foreach (var item in Sistema.Conexiones) { EConexion.EliminarConexion(SD, item); }

                Descripcion = "8";
                //Embalses
                foreach (var item in Sistema.Embalses) { EEmbalse.EliminarEmbalse(SD, item); }

                Descripcion = "9";
                //Depositos
                foreach (var item in Sistema.Depositos) { EDeposito.EliminarDeposito(SD, item); }

                Descripcion = "10";
                //Tuberias
                foreach (var item in Sistema.Tuberias) { SD.RepositorioTuberia.Eliminar(item.Id); }

                Descripcion = "11";
                //Valvulas
                foreach (var item in Sistema.Valvulas) { SD.RepositorioValvula.Eliminar(item.Id); }

                Descripcion = "12";
                //Bombas
                foreach (var item in Sistema.Bombas) { SD.RepositorioBomba.Eliminar(item.Id); }

                //Patrones y curvas, a partir de;
                Descripcion = "13";
                // The patterns and curves listed in Sistema are removed by Id. The defaults are
                // removed separately below.
                foreach (var item in Sistema.Patrones) { SD.RepositorioPatron.Eliminar(item.Id); }
                Descripcion = "14";
                foreach (var item in Sistema.Curvas) { SD.RepositorioCurva.Eliminar(item.Id); } 
                #endregion 


                #region CLAVES DE DATOS

                // The default pattern, default curve and default demand are deleted in that order,
                // each by its Id.
                Descripcion = "15"; Descripcion = "16"; SD.RepositorioPatron.Eliminar(Sistema.PatronPorDefecto.Id);
                Descripcion = "17"; SD.RepositorioCurva.Eliminar(Sistema.CurvaPorDefecto.Id);
                Descripcion = "18"; SD.RepositorioDemanda.Eliminar(Sistema.DemandaPorDefecto.Id); 
                #endregion

                #region CLAVES GRAFICAS

                // Deletes the ten layer records, the two dimension styles and the three text
                // styles. This is the same set that CrearPropiedades inserts.
                Descripcion = "19"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Anotaciones.Id);
                Descripcion = "20"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Deposito.Id);
                Descripcion = "21"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Embalse.Id);
                Descripcion = "22"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Numeracion.Id);
                Descripcion = "23"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Simbolo.Id);
                Descripcion = "24"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_Anotacion.Id);
                Descripcion = "25"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_Bomba.Id);
                Descripcion = "26"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_Linea.Id);
                Descripcion = "27"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_SentidoDeFlujo.Id);
                Descripcion = "28"; SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_Valvula.Id);
                Descripcion = "29"; SD.RepositorioEstiloDimension.Eliminar(Sistema.EstiloDimension_Inferior.Id);
                Descripcion = "30"; SD.RepositorioEstiloDimension.Eliminar(Sistema.EstiloDimension_Superior.Id);
                Descripcion = "31"; SD.RepositorioEstiloTexto.Eliminar(Sistema.EstiloTextoDeConexion_Anotacion.Id);
                Descripcion = "32"; SD.RepositorioEstiloTexto.Eliminar(Sistema.EstiloTextoDeConexion_Numeracion.Id);
                Descripcion = "33"; SD.RepositorioEstiloTexto.Eliminar(Sistema.EstiloTextoDeTuberia_Anotacion.Id); 
                #endregion


                #region OPCIONES

                // After CrearSistema(Lineas, Sistema), PatronDePrecios and PatronPredeterminado
                // are the same object as PatronPorDefecto, so these calls repeat the Id already
                // removed in step 16.
                Descripcion = "34"; SD.RepositorioPatron.Eliminar(Sistema.Opciones.PatronDePrecios.Id);
                Descripcion = "35"; SD.RepositorioPatron.Eliminar(Sistema.Opciones.PatronPredeterminado.Id);
                Descripcion = "36"; SD.RepositorioOpciones.Eliminar(Sistema.Opciones.Id);
                #endregion

                // Last of all, the AutoCAD layer named NombreCapa is erased. eraseLayer handles
                // its own exceptions, so a failure there is written to the editor and never
                // reaches VerError.
                eraseLayer(Sistema.NombreCapa);
            }
            catch (Exception ex)
            {
                VerError(ex, Descripcion);
            }
        }

        private static void eraseLayer(string Nombre)
        {
            // The working database and the active editor are fetched before the try block, so that
            // the catch can still write its message.
            Database acCurDb = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            try
            {
                // Start a transaction
                using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    //NOTE :: the the layer you are trying to delete should not be current else it does not delete the layer

                    Autodesk.AutoCAD.DatabaseServices.LayerTable acLyrTbl;
                    // The layer table is opened for write, and each record is also opened for
                    // write inside the loop, so that a matching record can be erased.
                    acLyrTbl = (Autodesk.AutoCAD.DatabaseServices.LayerTable)acTrans.GetObject(acCurDb.LayerTableId,
                                                    Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                    Autodesk.AutoCAD.DatabaseServices.SymbolTableEnumerator itLyrTbl = acLyrTbl.GetEnumerator();
                    while (itLyrTbl.MoveNext())
                    {
                        Autodesk.AutoCAD.DatabaseServices.ObjectId pObjectId = itLyrTbl.Current;

                        Autodesk.AutoCAD.DatabaseServices.LayerTableRecord pLyrTblRcd;
                        pLyrTblRcd = (Autodesk.AutoCAD.DatabaseServices.LayerTableRecord)acTrans.GetObject(pObjectId,
                                                                    Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                        // This is an ordinal, case-sensitive comparison, so a layer whose name
                        // differs only in letter case is not erased. A non-matching record is
                        // opened for write but left unchanged.
                        if (Nombre.Equals(pLyrTblRcd.Name))
                            pLyrTblRcd.Erase();
                    }

                    // Commit makes the erase permanent. If anything throws earlier, the using
                    // block disposes the transaction without committing, and the erase is
                    // discarded.
                    acTrans.Commit();
                }
            }
            catch (Exception er)
            {
                // Errors are reported only as text on the command line. The caller is not told
                // that the layer remains.
                ed.WriteMessage("Error in iterateLayers :: " + er.Message);
            }
        }

        #endregion

        #region MÉTODOS PRÁCTICOS - PROPIEDADES        

        /// <summary>
        /// Hace un llamado a los métodos para persistir los cambios a nivel base de datos del sistema y por lo tanto
        /// hace un llamado a los metodos de guardado de conexiones y tuberias para guardarlos en el sistema
        /// </summary>
        /// <param name="SD"></param>
        /// <param name="Sistema"></param>
        /// <returns></returns>
        public static Sistema GuardarSistema(ServicioDatosSP SD, Sistema Sistema)
        {
            // Junctions and pipes are saved through their own helpers first, then the system-level
            // objects through CrearPropiedades, then the Sistema record itself. Valves, pumps,
            // tanks and reservoirs are not saved by this method.
            Sistema.Conexiones.ForEach(x => EConexion.GuardarConexion(SD, x));
            Sistema.Tuberias.ForEach(x => ETuberia.GuardarTuberia(SD, x));

            CrearPropiedades(SD, Sistema);

            // The Sistema returned by the repository replaces the local reference, and that object
            // is what the caller receives.
            Sistema = SD.RepositorioSistema.Crear(Sistema);

            // GuardarDB runs once, after every insert above, so the stored state is flushed in a
            // single step.
            SD.GuardarDB();
            return Sistema;
        }

        /// <summary>
        /// Elimina todo lo referente al sistema tal salvo los elementos que sirvecen de soporte para su funcionamiento, es decir las conexiones y su informacion complementaria (multimples de demanda,demanda base, coeficiente emisor)
        /// </summary>
        /// <param name="SD"></param>
        /// <param name="Sistema"></param>
        public static void EliminarSistemaOLD(ServicioDatosSP SD, Sistema Sistema)
        {

            // Deletes only the system-level objects through EliminarPropiedades. Elements,
            // drawings, the default demand, the AutoCAD layer and the Sistema record itself stay.
            EliminarPropiedades(SD, Sistema);

        } 
        #endregion




        #region MÉTODOS PRÁCTICOS - GRÁFICA

        public static Sistema DibujarSistema(ServicioDatosSP SD, Sistema Sistema)
        {
            // A new DibujosSistemasPresurizados is created on each call, bound to this SD and this
            // Sistema. The Sistema it returns is handed back to the caller.
            DibujosSistemasPresurizados Dibujos = new DibujosSistemasPresurizados(SD, Sistema);
            Sistema = Dibujos.DibujarSistema(Sistema);
            return Sistema;
        }
        public static void ActualizarDibujosDeSistema(ServicioDatosSP SD, Sistema Sistema, bool RN)
        {
            // Nodes are updated before links. The RN flag is passed only to the junction,
            // reservoir and tank updates, because the link updates take no such argument.
            foreach (var item in Sistema.Conexiones) { EConexion.ActualizarDibujoConexion(SD, item, Sistema, RN); }
            foreach (var item in Sistema.Embalses) { EEmbalse.ActualizarDibujoEmbalse(SD, item, Sistema, RN); }
            foreach (var item in Sistema.Depositos) { EDeposito.ActualizarDibujoDeposito(SD, item, Sistema, RN); }
            foreach (var item in Sistema.Tuberias) { ETuberia.ActualizarDibujoTuberia(SD, item, Sistema); }
            foreach (var item in Sistema.Valvulas) { EValvula.ActualizarDibujoValvula(SD, item, Sistema); }
            foreach (var item in Sistema.Bombas) { EBomba.ActualizarDibujoBomba(SD, item, Sistema); }
        }                                                            
        #endregion                                                   
                                                                     
                                                                     
                                                                     
        #region MÉTODOS PRÁCTICOS - MANEJO DE DATOS                  
                                                                     
        /// <summary>
        /// Esta función realiza todos los llamados a actualizacion de propiedades hacia la persistencia de datos (DATABASE)
        /// </summary>
        public static Sistema ActualizarSistema(ServicioDatosSP SD, Sistema Sistema)
        {
            // Updates the system-level objects first, then every element list, including valves,
            // pumps, tanks and reservoirs, unlike GuardarSistema. After that it updates the
            // Sistema record, and finally calls GuardarDB once.
            ActualizarPropiedades(SD, Sistema);

            Sistema.Tuberias.ForEach(x => ETuberia.ActualizarTuberia(SD, x));
            Sistema.Valvulas.ForEach(x => EValvula.ActualizarValvula(SD, x));
            Sistema.Bombas.ForEach(x => EBomba.ActualizarBomba(SD, x));
            Sistema.Conexiones.ForEach(x => EConexion.ActualizarConexion(SD, x));
            Sistema.Depositos.ForEach(x => EDeposito.ActualizarDeposito(SD, x));
            Sistema.Embalses.ForEach(x => EEmbalse.ActualizarEmbalse(SD, x));

            SD.RepositorioSistema.Actualizar(Sistema);
            SD.GuardarDB();

            return Sistema;
        }

        /// <summary>
        /// Crea todas las propiedades del sistema
        /// </summary>
        /// <param name="SD"></param>
        /// <param name="Sistema"></param>
        /// <returns></returns>
        public static Sistema CrearPropiedades(ServicioDatosSP SD, Sistema Sistema)
        {

            // Inserts, in order: the two dimension styles, Opciones, the default pattern and the
            // listed patterns, the default curve and the listed curves, the three text styles and
            // the ten layers. DemandaPorDefecto and ConexionPorDefecto are not inserted here.
            // ActualizarPropiedades updates exactly the same set in the same order.
            SD.RepositorioEstiloDimension.Crear(Sistema.EstiloDimension_Superior);
            SD.RepositorioEstiloDimension.Crear(Sistema.EstiloDimension_Inferior);
            SD.RepositorioOpciones.Crear(Sistema.Opciones);
            SD.RepositorioPatron.Crear(Sistema.PatronPorDefecto);
            Sistema.Patrones.ForEach(x => SD.RepositorioPatron.Crear(x));
            SD.RepositorioCurva.Crear(Sistema.CurvaPorDefecto);
            Sistema.Curvas.ForEach(x => SD.RepositorioCurva.Crear(x));
            SD.RepositorioEstiloTexto.Crear(Sistema.EstiloTextoDeConexion_Anotacion);
            SD.RepositorioEstiloTexto.Crear(Sistema.EstiloTextoDeConexion_Numeracion);
            SD.RepositorioEstiloTexto.Crear(Sistema.EstiloTextoDeTuberia_Anotacion);
            SD.RepositorioCapa.Crear(Sistema.CapaDeConexion_Anotaciones);
            SD.RepositorioCapa.Crear(Sistema.CapaDeConexion_Deposito);
            SD.RepositorioCapa.Crear(Sistema.CapaDeConexion_Embalse);
            SD.RepositorioCapa.Crear(Sistema.CapaDeConexion_Numeracion);
            SD.RepositorioCapa.Crear(Sistema.CapaDeConexion_Simbolo);
            SD.RepositorioCapa.Crear(Sistema.CapaDeTuberia_Anotacion);
            SD.RepositorioCapa.Crear(Sistema.CapaDeTuberia_Bomba);
            SD.RepositorioCapa.Crear(Sistema.CapaDeTuberia_Linea);
            SD.RepositorioCapa.Crear(Sistema.CapaDeTuberia_SentidoDeFlujo);
            SD.RepositorioCapa.Crear(Sistema.CapaDeTuberia_Valvula);

            return Sistema;
        }

        /// <summary>
        /// Actualiza todas las propiedades del sistema
        /// </summary>
        public static Sistema ActualizarPropiedades(ServicioDatosSP SD, Sistema Sistema)
        {

            // Mirrors CrearPropiedades but calls Actualizar, so it needs records that already
            // exist under the same Ids.
            SD.RepositorioEstiloDimension.Actualizar(Sistema.EstiloDimension_Superior);
            SD.RepositorioEstiloDimension.Actualizar(Sistema.EstiloDimension_Inferior);
            SD.RepositorioOpciones.Actualizar(Sistema.Opciones);
            SD.RepositorioPatron.Actualizar(Sistema.PatronPorDefecto);
            Sistema.Patrones.ForEach(x => SD.RepositorioPatron.Actualizar(x));
            SD.RepositorioCurva.Actualizar(Sistema.CurvaPorDefecto);
            Sistema.Curvas.ForEach(x => SD.RepositorioCurva.Actualizar(x));
            SD.RepositorioEstiloTexto.Actualizar(Sistema.EstiloTextoDeConexion_Anotacion);
            SD.RepositorioEstiloTexto.Actualizar(Sistema.EstiloTextoDeConexion_Numeracion);
            SD.RepositorioEstiloTexto.Actualizar(Sistema.EstiloTextoDeTuberia_Anotacion);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeConexion_Anotaciones);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeConexion_Deposito);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeConexion_Embalse);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeConexion_Numeracion);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeConexion_Simbolo);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeTuberia_Anotacion);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeTuberia_Bomba);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeTuberia_Linea);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeTuberia_SentidoDeFlujo);
            SD.RepositorioCapa.Actualizar(Sistema.CapaDeTuberia_Valvula);

            return Sistema;
        }

        /// <summary>
        /// Elimina todas las propiedades del sistema tal salvo las curvas de flujo
        /// </summary>
        public static Sistema EliminarPropiedades(ServicioDatosSP SD, Sistema Sistema)
        {

            // Removes by Id the same set that CrearPropiedades inserts, with the default curve
            // removed before the default pattern. DemandaPorDefecto is left in its repository.
            SD.RepositorioEstiloDimension.Eliminar(Sistema.EstiloDimension_Superior.Id);
            SD.RepositorioEstiloDimension.Eliminar(Sistema.EstiloDimension_Inferior.Id);
            SD.RepositorioOpciones.Eliminar(Sistema.Opciones.Id);
            SD.RepositorioCurva.Eliminar(Sistema.CurvaPorDefecto.Id);
            SD.RepositorioPatron.Eliminar(Sistema.PatronPorDefecto.Id);
            Sistema.Patrones.ForEach(x => SD.RepositorioPatron.Eliminar(x.Id));
            Sistema.Curvas.ForEach(x => SD.RepositorioCurva.Eliminar(x.Id));
            SD.RepositorioEstiloTexto.Eliminar(Sistema.EstiloTextoDeConexion_Anotacion.Id);
            SD.RepositorioEstiloTexto.Eliminar(Sistema.EstiloTextoDeConexion_Numeracion.Id);
            SD.RepositorioEstiloTexto.Eliminar(Sistema.EstiloTextoDeTuberia_Anotacion.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Anotaciones.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Deposito.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Embalse.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Numeracion.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeConexion_Simbolo.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_Anotacion.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_Bomba.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_Linea.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_SentidoDeFlujo.Id);
            SD.RepositorioCapa.Eliminar(Sistema.CapaDeTuberia_Valvula.Id);

            return Sistema;
        }

        #endregion


        #region METODOS PRÁCTICOS - MANIPULACIÓN TOPOLÓGICA

        /// <summary>
        /// Lee los elementos de tipo arista asociados a la conexión y retorna la lista de conexiones adyacentes
        /// </summary>
        public static List<ElementoC> ElementosCAdyacentes(ServicioDatosSP SD, ElementoC Vertice)
        {
            // The Sistema is re-read from the repository through Vertice.IdPadre, so the links
            // examined are the stored ones, not edits still held only in memory.
            List<ElementoC> Adyacentes = new List<ElementoC>();
            List<ElementoT> Aristas = new List<ElementoT>();

            Sistema Sistema = SD.RepositorioSistema.EncontrarPorId(Vertice.IdPadre);

            foreach (var Tuberia in Sistema.Tuberias)
            {
                // For a link leaving the vertex, the neighbour is the link's Final, looked up only
                // among junctions. A reservoir or tank at that end is therefore not returned.
                if (Tuberia.Inicial.Equals(Vertice.Id))
                {
                    Conexion Conexion = SD.RepositorioConexion.EncontrarPorId(Tuberia.Final);
                    if (Conexion != null)
                        Adyacentes.Add(Conexion);
                }


                // For a link arriving at the vertex, the neighbour is the link's Inicial, looked
                // up among junctions, then reservoirs, then tanks, and the first hit is added.
                // Example: with pipe P1 from R1 to J1 and pipe P2 from J1 to J2, the result for J1
                // is [R1, J2]. Parallel links add the same neighbour once per link.
                if (Tuberia.Final.Equals(Vertice.Id))
                {
                    ElementoC Conexion = SD.RepositorioConexion.EncontrarPorId(Tuberia.Inicial);
                    if (Conexion != null)
                        Adyacentes.Add(Conexion);
                    else
                    {
                        Conexion = SD.RepositorioEmbalse.EncontrarPorId(Tuberia.Inicial);
                        if (Conexion != null)
                            Adyacentes.Add(Conexion);

                        else
                        {
                            Conexion = SD.RepositorioDeposito.EncontrarPorId(Tuberia.Inicial);
                            if (Conexion != null)
                                Adyacentes.Add(Conexion);
                        }
                    }
                }

            }

            // Valves follow the same two rules as the pipes above.
            foreach (var Valvula in Sistema.Valvulas)
            {
                if (Valvula.Inicial.Equals(Vertice.Id))
                {
                    Conexion Conexion = SD.RepositorioConexion.EncontrarPorId(Valvula.Final);
                    if (Conexion != null)
                        Adyacentes.Add(Conexion);
                }


                if (Valvula.Final.Equals(Vertice.Id))
                {
                    ElementoC Conexion = SD.RepositorioConexion.EncontrarPorId(Valvula.Inicial);
                    if (Conexion != null)
                        Adyacentes.Add(Conexion);
                    else
                    {
                        Conexion = SD.RepositorioEmbalse.EncontrarPorId(Valvula.Inicial);
                        if (Conexion != null)
                            Adyacentes.Add(Conexion);

                        else
                        {
                            Conexion = SD.RepositorioDeposito.EncontrarPorId(Valvula.Inicial);
                            if (Conexion != null)
                                Adyacentes.Add(Conexion);
                        }
                    }
                }

            }

            // Pumps follow the same two rules again, so the result lists neighbours found through
            // pipes, then valves, then pumps.
            foreach (var Bomba in Sistema.Bombas)
            {
                if (Bomba.Inicial.Equals(Vertice.Id))
                {
                    Conexion Conexion = SD.RepositorioConexion.EncontrarPorId(Bomba.Final);
                    if (Conexion != null)
                        Adyacentes.Add(Conexion);
                }


                if (Bomba.Final.Equals(Vertice.Id))
                {
                    ElementoC Conexion = SD.RepositorioConexion.EncontrarPorId(Bomba.Inicial);
                    if (Conexion != null)
                        Adyacentes.Add(Conexion);
                    else
                    {
                        Conexion = SD.RepositorioEmbalse.EncontrarPorId(Bomba.Inicial);
                        if (Conexion != null)
                            Adyacentes.Add(Conexion);

                        else
                        {
                            Conexion = SD.RepositorioDeposito.EncontrarPorId(Bomba.Inicial);
                            if (Conexion != null)
                                Adyacentes.Add(Conexion);
                        }
                    }
                }

            }


            return Adyacentes;
        }

        /// <summary>
        /// Devuelve los elementos de tipo arista que inician o terminan en la conexión
        /// </summary>
        public static List<ElementoT> ElementosTAdyacentes(ServicioDatosSP SD, ElementoC Vertice)
        {
            // Returns every link with either end at the vertex: pipes first, then valves, then
            // pumps. If an exception occurs, VerError reports the step marker and the links
            // collected so far are still returned.
            List<ElementoT> Aristas = new List<ElementoT>();
            string descripcion = "0";
            try
            {

                descripcion = "1";
                Sistema Sistema = SD.RepositorioSistema.EncontrarPorId(Vertice.IdPadre);

                descripcion = "2";
                foreach (var Tuberia in Sistema.Tuberias)
                {
                    descripcion = "3";
                    // The non-short-circuit | evaluates both comparisons. A link that starts and
                    // ends at the vertex still passes only one if, so it is added once.
                    if (Tuberia.Inicial.Equals(Vertice.Id) | Tuberia.Final.Equals(Vertice.Id))
                    {
                        descripcion = "4";
                        Aristas.Add(Tuberia);
                    }

                }

                descripcion = "5";
                foreach (var Valvula in Sistema.Valvulas)
                {
                    if (Valvula.Inicial.Equals(Vertice.Id) | Valvula.Final.Equals(Vertice.Id))
                    {
                        descripcion = "6";
                        Aristas.Add(Valvula);
                    }

                }


                descripcion = "7";
                foreach (var Bomba in Sistema.Bombas)
                {
                    descripcion = "8";
                    if (Bomba.Inicial.Equals(Vertice.Id) | Bomba.Final.Equals(Vertice.Id))
                    {
                        descripcion = "9";
                        Aristas.Add(Bomba);
                    }

                }

            }
            catch (Exception ex)
            {
                VerError(ex, descripcion);
            }

            return Aristas;
        }

        /// <summary>
        /// Devuelve las tuberias adyacentes a ella, tanto iniciales, finales como adyacentes
        /// </summary>
        public static List<ElementoT> ElementosTAdyacentes(ServicioDatosSP SD, ElementoT Arista)
        {
            // Only pipes are examined. The result holds pipes that continue from this pipe's end
            // (their Inicial equals its Final) and pipes that feed its start (their Final equals
            // its Inicial). Example: for P1 from A to B, pipes from B to C and from X to A are
            // returned, but another pipe starting at A is not.
            List<ElementoT> Adyacentes = new List<ElementoT>();
            Sistema Sistema = SD.RepositorioSistema.EncontrarPorId(Arista.IdPadre);

            foreach (var Tuberia in Sistema.Tuberias)
            {
                // A pipe from B back to A passes both tests and is added twice.
                if (Arista.Final.Equals(Tuberia.Inicial))
                    Adyacentes.Add(Tuberia);

                if (Arista.Inicial.Equals(Tuberia.Final))
                    Adyacentes.Add(Tuberia);
            }

            return Adyacentes;
        }

        /// <summary>
        /// Devuelve las Conexiones adyacentes a ella, tanto iniciales, finales como adyacentes
        /// </summary>
        public static List<ElementoC> ElementosCAdyacentes(ServicioDatosSP SD, ElementoT Arista)
        {
            // Returns at most two nodes, the end node first and the start node second. The Sistema
            // read here is not used for the lookups.
            List<ElementoC> Adyacentes = new List<ElementoC>();
            Sistema Sistema = SD.RepositorioSistema.EncontrarPorId(Arista.IdPadre);

            // The end node is looked up only among junctions.
            ElementoC Conexion = SD.RepositorioConexion.EncontrarPorId(Arista.Final);
            if (Conexion != null)
            {
                Adyacentes.Add(Conexion);
            }

            Conexion = SD.RepositorioConexion.EncontrarPorId(Arista.Inicial);
            if (Conexion != null)
            {
                Adyacentes.Add(Conexion);
            }
            else
            {
                // The start node is looked up among junctions, then tanks, then reservoirs. This
                // order differs from the vertex overload, which checks reservoirs before tanks.
                Conexion = SD.RepositorioDeposito.EncontrarPorId(Arista.Inicial);
                if (Conexion != null)
                    Adyacentes.Add(Conexion);
                else
                {
                    Conexion = SD.RepositorioEmbalse.EncontrarPorId(Arista.Inicial);
                    if (Conexion != null)
                        Adyacentes.Add(Conexion);
                }
            }

            return Adyacentes;
        }

        /// <summary>
        /// Devuelve las conexiones finales del sistema
        /// </summary>
        public static List<ElementoC> ElementosCFinales(ServicioDatosSP SD, Sistema Sistema)
        {
            // Gathers the distinct end ids and distinct start ids of all pipes, valves and pumps.
            // Each Exists call scans its list, so the gathering is quadratic in the number of
            // links.
            List<ElementoC> Finales = new List<ElementoC>();
            List<ObjectId> IdF = new List<ObjectId>();
            List<ObjectId> IdI = new List<ObjectId>();

            foreach (var tuberia in Sistema.Tuberias)
            {
                if (!IdF.Exists(x => x.Equals(tuberia.Final)))
                {
                    IdF.Add(tuberia.Final);
                }
                if (!IdI.Exists(x => x.Equals(tuberia.Inicial)))
                {
                    IdI.Add(tuberia.Inicial);
                }
            }

            foreach (var tuberia in Sistema.Valvulas)
            {
                if (!IdF.Exists(x => x.Equals(tuberia.Final)))
                {
                    IdF.Add(tuberia.Final);
                }
                if (!IdI.Exists(x => x.Equals(tuberia.Inicial)))
                {
                    IdI.Add(tuberia.Inicial);
                }
            }

            foreach (var tuberia in Sistema.Bombas)
            {
                if (!IdF.Exists(x => x.Equals(tuberia.Final)))
                {
                    IdF.Add(tuberia.Final);
                }
                if (!IdI.Exists(x => x.Equals(tuberia.Inicial)))
                {
                    IdI.Add(tuberia.Inicial);
                }
            }

            // A final node is an id that appears as some link's end but never as any link's start.
            // Example: with links A to B and B to C, the end ids are {B, C}, the start ids are {A,
            // B}, and the result is {C}.
            List<ObjectId> FinalesDiferentesDeIniciales = IdF.Where(x => !IdI.Exists(y => y.Equals(x))).ToList();

            foreach (var idC in FinalesDiferentesDeIniciales)
            {
                // Each id is tried in all three repositories without else, and every hit is
                // appended. Nodes with no links at all never appear in the result.
                Deposito Deposito = SD.RepositorioDeposito.EncontrarPorId(idC);
                if (Deposito != null)
                {
                    Finales.Add(Deposito);
                }

                Conexion Conexion = SD.RepositorioConexion.EncontrarPorId(idC);
                if (Conexion != null)
                {
                    Finales.Add(Conexion);
                }

                Embalse Embalse = SD.RepositorioEmbalse.EncontrarPorId(idC);
                if (Embalse != null)
                {
                    Finales.Add(Embalse);
                }

            }

            return Finales;
        }

        /// <summary>
        /// Devuelve las conexiones iniciales del sistema
        /// </summary>
        public static List<ElementoC> ElementosCIniciales(ServicioDatosSP SD, Sistema Sistema)
        {
            // Mirrors ElementosCFinales. Despite the variable names Finales and
            // FinalesDiferentesDeIniciales, this method collects start nodes.
            List<ElementoC> Finales = new List<ElementoC>();
            List<ObjectId> IdF = new List<ObjectId>();
            List<ObjectId> IdI = new List<ObjectId>();

            foreach (var tuberia in Sistema.Tuberias)
            {
                if (!IdF.Exists(x => x.Equals(tuberia.Final)))
                {
                    IdF.Add(tuberia.Final);
                }
                if (!IdI.Exists(x => x.Equals(tuberia.Inicial)))
                {
                    IdI.Add(tuberia.Inicial);
                }
            }

            foreach (var tuberia in Sistema.Valvulas)
            {
                if (!IdF.Exists(x => x.Equals(tuberia.Final)))
                {
                    IdF.Add(tuberia.Final);
                }
                if (!IdI.Exists(x => x.Equals(tuberia.Inicial)))
                {
                    IdI.Add(tuberia.Inicial);
                }
            }

            foreach (var tuberia in Sistema.Bombas)
            {
                if (!IdF.Exists(x => x.Equals(tuberia.Final)))
                {
                    IdF.Add(tuberia.Final);
                }
                if (!IdI.Exists(x => x.Equals(tuberia.Inicial)))
                {
                    IdI.Add(tuberia.Inicial);
                }
            }

            // A start node is an id that appears as a link's start but never as any link's end.
            // With links A to B and B to C, the result is {A}.
            List<ObjectId> FinalesDiferentesDeIniciales = IdI.Where(x => !IdF.Exists(y => y.Equals(x))).ToList();

            foreach (var idC in FinalesDiferentesDeIniciales)
            {
                Deposito Deposito = SD.RepositorioDeposito.EncontrarPorId(idC);
                if (Deposito != null)
                {
                    Finales.Add(Deposito);
                }

                Conexion Conexion = SD.RepositorioConexion.EncontrarPorId(idC);
                if (Conexion != null)
                {
                    Finales.Add(Conexion);
                }

                Embalse Embalse = SD.RepositorioEmbalse.EncontrarPorId(idC);
                if (Embalse != null)
                {
                    Finales.Add(Embalse);
                }

            }

            return Finales;
        }

        /// <summary>
        /// Devuelve todos los elementos de tipo arista del sistema
        /// </summary>
        public static List<ElementoT> ElementosTTotales(Sistema Sistema)
        {
            // Pipes come first, then valves, then pumps. The list holds the same objects as
            // Sistema, not copies.
            List<ElementoT> Elementos = new List<ElementoT>();

            foreach (var Tuberia in Sistema.Tuberias)
            {
                Elementos.Add(Tuberia);
            }

            foreach (var Valvula in Sistema.Valvulas)
            {
                Elementos.Add(Valvula);
            }

            foreach (var Bomba in Sistema.Bombas)
            {
                Elementos.Add(Bomba);
            }

            return Elementos;
        }

        /// <summary>
        /// Devuelve todos los elementos de tipo vertice del sistema
        /// </summary>
        public static List<ElementoC> ElementosCTotales(Sistema Sistema)
        {
            // Junctions come first, then reservoirs, then tanks.
            List<ElementoC> Elementos = new List<ElementoC>();

            foreach (var Conexion in Sistema.Conexiones)
            {
                Elementos.Add(Conexion);
            }

            foreach (var Embalse in Sistema.Embalses)
            {
                Elementos.Add(Embalse);
            }

            foreach (var Deposito in Sistema.Depositos)
            {
                Elementos.Add(Deposito);
            }

            return Elementos;
        }

        #endregion



        #region MÉTODOS PRÁCTICOS - MANEJO DE DATOS DE RESULTADOS DEL ANÁLISIS



        /// <summary>
        /// Always returns true and reads no data.
        /// </summary>
        public static bool CargarDatosDeRoporte()
        {
            return true;
        }

        /// <summary>
        /// Recorre todos los nodos y revisa si los elementos del sistema tienen presiones negativas
        /// </summary>
        public static string VerPresionesNegativas(Sistema Sistema)
        {
            // Only junctions are checked. Example: J3 at -2.1 and J7 at -0.4 give "[J3] [J7] "
            // with a trailing space. With no negative pressures the method returns an empty
            // string.
            string NombresPresionesNegativas = "";
            bool PN = false;

            foreach (var Elemento in Sistema.Conexiones)
            {
                if (Elemento.Presion < 0)
                {
                    PN = true;
                    NombresPresionesNegativas += "[" + Elemento.Nombre + "] ";
                }
            }

            if (PN)
                return NombresPresionesNegativas;
            else
                return string.Empty;
        }

        /// <summary>
        /// Pone en False la propiedad de visitados para todos los elementos tipo Conexion y Tuberia
        /// </summary>
        public static void VisitadosFalse(Sistema Sistema)
        {
            // Clears Visitado on all six element lists. Call this before a traversal that sets
            // Visitado, so that NodosNoVisitados sees only that traversal's marks.
            Sistema.Conexiones.ForEach(x => x.Visitado = false);
            Sistema.Embalses.ForEach(x => x.Visitado = false);
            Sistema.Depositos.ForEach(x => x.Visitado = false);
            Sistema.Tuberias.ForEach(x => x.Visitado = false);
            Sistema.Bombas.ForEach(x => x.Visitado = false);
            Sistema.Valvulas.ForEach(x => x.Visitado = false);
        }

        /// <summary>
        /// Encuentra los nodos (Conexiones|Embalses|Depositos) que no han sido visitados
        /// </summary>
        public static List<ElementoC> NodosNoVisitados(Sistema Sistema)
        {
            // Returns the unvisited junctions first, then tanks, then reservoirs. The objects are
            // the ones held in Sistema.
            List<ElementoC> NNV = new List<ElementoC>();

            foreach (var item in Sistema.Conexiones) { if (!item.Visitado) NNV.Add(item); }
            foreach (var item in Sistema.Depositos) { if (!item.Visitado) NNV.Add(item); }
            foreach (var item in Sistema.Embalses) { if (!item.Visitado) NNV.Add(item); }

            return NNV;
        }

        #endregion



        #region MÉTODOS PRÁCTICOS - MANEJO DE DATOS GRAFICOS

        /// <summary>
        /// Determina qué nodo se esta comprobando, y realiza una operación de remplazo de dicho elemento, sin cambiar sus propiedades, sólo la geometria asociada
        /// </summary>
        public static ElementoC RemplazarNodoGrafico(ServicioDatosSP SD, Sistema Sistema, ElementoC ElementoC, Point3d Punto)
        {
            // descripcion is the step marker passed to VerError if any replacement step throws.
            string descripcion = "0";
            try
            {
                descripcion = "1";
                // A null Sistema returns null before any repository lookup.
                if (Sistema == null) return null;
                descripcion = "2";
                // The element type is decided by which repository holds ElementoC.Id, checking
                // junctions first. The object passed in supplies only its Id; the stored record is
                // the one changed and returned.
                Conexion Conexion = SD.RepositorioConexion.EncontrarPorId(ElementoC.Id);
                if (Conexion != null)
                {
                    descripcion = "3";
                    // A new junction is built at Punto from the stored one, and only its geometry
                    // is used: the label, circle and numbering. The old drawing is erased before
                    // the old geometry records are deleted and replaced, then the junction is
                    // redrawn and updated. It keeps its Id, name and hydraulic values.
                    var NuevaConexion = EConexion.CrearConexionDeConexion(Punto, Sistema, Conexion);
                    descripcion = "4";
                    EConexion.EliminarDibujoConexion(SD, Conexion, Sistema);
                    descripcion = "5";
                    SD.RepositorioEtiquetaConexion.Eliminar(Conexion.EtiquetaConexion.Id);
                    Conexion.EtiquetaConexion = NuevaConexion.EtiquetaConexion;
                    descripcion = "6";
                    SD.RepositorioCirculo.Eliminar(Conexion.Circulo.Id);
                    descripcion = "7";
                    Conexion.Circulo = NuevaConexion.Circulo;
                    descripcion = "8";
                    SD.RepositorioTextoSistema.Eliminar(Conexion.Numeracion.Id);
                    descripcion = "9";
                    Conexion.Numeracion = NuevaConexion.Numeracion;
                    descripcion = "10";
                    EConexion.DibujarConexion(SD, Conexion, Sistema);
                    descripcion = "11";
                    EConexion.ActualizarConexion(SD, Conexion);
                    return Conexion;
                }

                descripcion = "12";
                // Reservoirs follow the same sequence, and their symbol block record is also
                // deleted and replaced.
                Embalse Embalse = SD.RepositorioEmbalse.EncontrarPorId(ElementoC.Id);
                if (Embalse != null)
                {
                    descripcion = "13";
                    var NuevoEmbalse = EEmbalse.CrearEmbalseDeEmbalse(Punto, Sistema, Embalse);
                    descripcion = "14";
                    EEmbalse.EliminarDibujoEmbalse(SD, Embalse, Sistema);
                    descripcion = "15 [" + (NuevoEmbalse == null) + "]";
                    descripcion = "16";
                    SD.RepositorioCirculo.Eliminar(Embalse.Circulo.Id);
                    descripcion = "17";
                    Embalse.Circulo = NuevoEmbalse.Circulo;
                    descripcion = "18";
                    SD.RepositorioEtiquetaConexion.Eliminar(Embalse.EtiquetaConexion.Id);
                    Embalse.EtiquetaConexion = NuevoEmbalse.EtiquetaConexion;
                    descripcion = "19";
                    SD.RepositorioBloque.Eliminar(Embalse.Bloque.Id);
                    descripcion = "20";
                    Embalse.Bloque = NuevoEmbalse.Bloque;
                    descripcion = "21";
                    SD.RepositorioTextoSistema.Eliminar(Embalse.Numeracion.Id);
                    descripcion = "22";
                    Embalse.Numeracion = NuevoEmbalse.Numeracion;
                    descripcion = "23";
                    // The object returned by DibujarEmbalse is the one that is updated in the
                    // repository and returned to the caller.
                    Embalse = EEmbalse.DibujarEmbalse(SD, Embalse, Sistema);
                    descripcion = "24";
                    EEmbalse.ActualizarEmbalse(SD, Embalse);
                    return Embalse;
                }

                descripcion = "25";
                Deposito Deposito = SD.RepositorioDeposito.EncontrarPorId(ElementoC.Id);

                if (Deposito != null)
                {
                    descripcion = "26";
                    // Tanks follow the same sequence of building new geometry, erasing the
                    // drawing, swapping the label, circle, numbering and block, redrawing and
                    // updating.
                    var NuevoDeposito = EDeposito.CrearDepositoDeDeposito(Punto, Sistema, Deposito);
                    descripcion = "27";
                    EDeposito.EliminarDibujoDeposito(SD, Deposito, Sistema);
                    descripcion = "28";
                    SD.RepositorioEtiquetaConexion.Eliminar(Deposito.EtiquetaConexion.Id);
                    descripcion = "29";
                    Deposito.EtiquetaConexion = NuevoDeposito.EtiquetaConexion;
                    descripcion = "30";
                    SD.RepositorioCirculo.Eliminar(Deposito.Circulo.Id);
                    descripcion = "31";
                    Deposito.Circulo = NuevoDeposito.Circulo;
                    descripcion = "32";
                    SD.RepositorioTextoSistema.Eliminar(Deposito.Numeracion.Id);
                    descripcion = "33";
                    Deposito.Numeracion = NuevoDeposito.Numeracion;
                    descripcion = "34";
                    Deposito.Bloque = NuevoDeposito.Bloque;
                    descripcion = "35";
                    Deposito = EDeposito.DibujarDeposito(SD, Deposito, Sistema);
                    descripcion = "36";
                    EDeposito.ActualizarDeposito(SD, Deposito);
                    return Deposito;
                }
            }
            catch (Exception ex)
            {
                VerError(ex, descripcion);
            }

            // Null is returned when the Id is in none of the three repositories or when a step
            // throws.
            return null;
        }

        /// <summary>
        /// Determina qué arista se esta comprobando, y realiza una operación de remplazo de dicho elemento, sin cambiar sus propiedades, sólo la geometria asociada
        /// </summary>
        public static ElementoT RemplazarAristaGrafica(ServicioDatosSP SD, Sistema Sistema, ElementoT ElementoT)
        {
            string descripcion = "0";
            try
            {
                descripcion = "1";
                if (Sistema == null) return null;
                descripcion = "2";
                // Pipes are checked first. The new pipe is built from Sistema and the stored pipe
                // alone, with no point argument. For each of the lower and upper labels, both the
                // dimension record and its text record are deleted before the new label is
                // assigned, and the polyline record is swapped the same way.
                Tuberia Tuberia = SD.RepositorioTuberia.EncontrarPorId(ElementoT.Id);
                if (Tuberia != null)
                {
                    descripcion = "3";
                    var NuevaTuberia = ETuberia.CrearTuberiaDeTuberia(Sistema, Tuberia);
                    descripcion = "4";
                    ETuberia.EliminarDibujoTuberia(SD, Tuberia, Sistema);
                    descripcion = "5";
                    SD.RepositorioDimension.Eliminar(Tuberia.EtiquetaInferior.Id);
                    descripcion = "6";
                    SD.RepositorioTextoSistema.Eliminar(Tuberia.EtiquetaInferior.Texto.Id);
                    descripcion = "7";
                    Tuberia.EtiquetaInferior = NuevaTuberia.EtiquetaInferior;
                    descripcion = "8";
                    SD.RepositorioDimension.Eliminar(Tuberia.EtiquetaSuperior.Id);
                    descripcion = "9";
                    SD.RepositorioTextoSistema.Eliminar(Tuberia.EtiquetaSuperior.Texto.Id);
                    descripcion = "10";
                    Tuberia.EtiquetaSuperior = NuevaTuberia.EtiquetaSuperior;
                    descripcion = "11";
                    SD.RepositorioPolilinea.Eliminar(Tuberia.Polilinea.Id);
                    descripcion = "12";
                    Tuberia.Polilinea = NuevaTuberia.Polilinea;
                    descripcion = "13";
                    // The object returned by DibujarTuberia is the one updated and returned.
                    Tuberia = ETuberia.DibujarTuberia(SD, Tuberia, Sistema);
                    descripcion = "14";
                    ETuberia.ActualizarTuberia(SD, Tuberia);
                    return Tuberia;
                }
                Valvula Valvula = SD.RepositorioValvula.EncontrarPorId(ElementoT.Id);
                descripcion = "15";
                if (Valvula != null)
                {
                    descripcion = "16";
                    // Valves follow the same steps but delete each label's text before its
                    // dimension, and they also swap the symbol block.
                    var NuevaValvula = EValvula.CrearValvulaDeValvula(Sistema, Valvula);
                    descripcion = "17";
                    EValvula.EliminarDibujoValvula(SD, Valvula, Sistema);
                    descripcion = "18";
                    SD.RepositorioTextoSistema.Eliminar(Valvula.EtiquetaInferior.Texto.Id);
                    descripcion = "19";
                    SD.RepositorioDimension.Eliminar(Valvula.EtiquetaInferior.Id);
                    descripcion = "20";
                    Valvula.EtiquetaInferior = NuevaValvula.EtiquetaInferior;
                    descripcion = "21";
                    SD.RepositorioTextoSistema.Eliminar(Valvula.EtiquetaSuperior.Texto.Id);
                    descripcion = "22";
                    SD.RepositorioDimension.Eliminar(Valvula.EtiquetaSuperior.Id);
                    descripcion = "23";
                    Valvula.EtiquetaSuperior = NuevaValvula.EtiquetaSuperior;
                    descripcion = "24";
                    SD.RepositorioPolilinea.Eliminar(Valvula.Polilinea.Id);
                    descripcion = "25";
                    Valvula.Polilinea = NuevaValvula.Polilinea;
                    descripcion = "26";
                    SD.RepositorioBloque.Eliminar(Valvula.Bloque.Id);
                    descripcion = "27";
                    Valvula.Bloque = NuevaValvula.Bloque;
                    descripcion = "28";
                    EValvula.DibujarValvula(SD, Valvula, Sistema);
                    descripcion = "29";
                    EValvula.ActualizarValvula(SD, Valvula);
                    return Valvula;
                }
                descripcion = "30";
                Bomba Bomba = SD.RepositorioBomba.EncontrarPorId(ElementoT.Id);
                if (Bomba != null)
                {
                    descripcion = "31";
                    // Pumps follow the same sequence as valves, including the block.
                    var NuevaBomba = EBomba.CrearBombaDeBomba(Sistema, Bomba);
                    descripcion = "32";
                    EBomba.EliminarDibujoBomba(SD, Bomba, Sistema);
                    descripcion = "33";
                    SD.RepositorioTextoSistema.Eliminar(Bomba.EtiquetaInferior.Texto.Id);
                    descripcion = "34";
                    SD.RepositorioDimension.Eliminar(Bomba.EtiquetaInferior.Id);
                    descripcion = "35";
                    Bomba.EtiquetaInferior = NuevaBomba.EtiquetaInferior;
                    descripcion = "36";
                    SD.RepositorioTextoSistema.Eliminar(Bomba.EtiquetaSuperior.Texto.Id);
                    descripcion = "37";
                    SD.RepositorioDimension.Eliminar(Bomba.EtiquetaSuperior.Id);
                    descripcion = "38";
                    Bomba.EtiquetaSuperior = NuevaBomba.EtiquetaSuperior;
                    descripcion = "39";
                    SD.RepositorioPolilinea.Eliminar(Bomba.Polilinea.Id);
                    descripcion = "40";
                    Bomba.Polilinea = NuevaBomba.Polilinea;
                    descripcion = "41";
                    SD.RepositorioBloque.Eliminar(Bomba.Bloque.Id);
                    descripcion = "42";
                    Bomba.Bloque = NuevaBomba.Bloque;
                    descripcion = "43";
                    EBomba.DibujarBomba(SD, Bomba, Sistema);
                    descripcion = "44";
                    EBomba.ActualizarBomba(SD, Bomba);
                    return Bomba;
                }
            }
            catch (Exception ex)
            {
                VerError(ex, descripcion);
            }

            // Null is returned when the Id is in none of the three repositories or when a step
            // throws.
            return null;
        }

        /// <summary>
        /// Suprime el elemento de tipo Tuberia mediante la captura de la linea que la compone sólo si es una conexiòn T válida
        /// </summary>
        public static void SuprimirElementoT(ServicioDatosSP SD, Sistema Sistema, ElementoT ElementoT)
        {
            string descripcion = "0";
            try
            {
                descripcion = "1";
                // The pipe, pump and valve repositories are each checked without else, so every
                // one that holds the Id is processed. For each hit the element is removed from the
                // in-memory Sistema list by name, its drawing is erased and its record deleted.
                // The changed Sistema is not saved here.
                Tuberia Tuberia = SD.RepositorioTuberia.EncontrarPorId(ElementoT.Id);
                if (Tuberia != null)
                {
                    descripcion = "2";
                    RemoverTuberiaPorNombre(Sistema, Tuberia.Nombre);
                    descripcion = "3";
                    ETuberia.EliminarDibujoTuberia(SD, Tuberia, Sistema);
                    descripcion = "4";
                    ETuberia.EliminarTuberia(SD, Tuberia);
                    // The record is queried again after deletion, and a line on the command line
                    // reports whether it is gone.
                    Tuberia T = SD.RepositorioTuberia.EncontrarPorId(Tuberia.Id);
                    if (T == null)
                        Interaction.WriteLine("Tuberia Borrada correctamente");
                    else
                        Interaction.WriteLine("Tuberia Aun existe en memoria");
                }
                Bomba Bomba = SD.RepositorioBomba.EncontrarPorId(ElementoT.Id);
                if (Bomba != null)
                {
                    descripcion = "5";
                    RemoverBombaPorNombre(Sistema, Bomba.Nombre);
                    descripcion = "6";
                    EBomba.EliminarDibujoBomba(SD, Bomba, Sistema);
                    descripcion = "7";
                    EBomba.EliminarBomba(SD, Bomba);
                    Bomba T = SD.RepositorioBomba.EncontrarPorId(Bomba.Id);
                    if (T == null)
                        Interaction.WriteLine("Bomba Borrada correctamente");
                    else
                        Interaction.WriteLine("Bomba aún existe en memoria");
                }
                Valvula Valvula = SD.RepositorioValvula.EncontrarPorId(ElementoT.Id);
                if (Valvula != null)
                {
                    descripcion = "8";
                    RemoverValvulaPorNombre(Sistema, Valvula.Nombre);
                    descripcion = "9";
                    EValvula.EliminarDibujoValvula(SD, Valvula, Sistema);
                    descripcion = "10";
                    EValvula.EliminarValvula(SD, Valvula);
                    Valvula T = SD.RepositorioValvula.EncontrarPorId(Valvula.Id);
                    if (T == null)
                        Interaction.WriteLine("Valvula Borrada correctamente");
                    else
                        Interaction.WriteLine("Valvula aún existe en memoria");
                }

            }
            catch (Exception ex)
            {
                VerError(ex, descripcion);
            }
        }

        /// <summary>
        /// Remueve una tuberia del sistema mediante su nombre
        /// </summary>
        public static void RemoverTuberiaPorNombre(Sistema Sistema, string Nombre)
        {
            // The whole list is scanned and the index of the last match is kept. With the names
            // [P1, P2, P1], only index 2 is removed. When no name matches, nothing changes.
            int Index = -1;

            for (int i = 0; i < Sistema.Tuberias.Count; i++)
            {
                if (Sistema.Tuberias[i].Nombre.Equals(Nombre))
                    Index = i;
            }

            // si el elemento existe, lo elimina
            if (Index != -1)
            {
                Sistema.Tuberias.RemoveAt(Index);
                // The pipe's name is also removed from IdsElementosT (its first occurrence). The
                // pump and valve removers leave the name lists untouched.
                Sistema.IdsElementosT.Remove(Nombre);
            }
        }

        /// <summary>
        /// Remueve una bomba del sistema mediante su nombre
        /// </summary>
        public static void RemoverBombaPorNombre(Sistema Sistema, string Nombre)
        {
            // Uses the same last-match rule as RemoverTuberiaPorNombre, applied to Bombas.
            int Index = -1;

            for (int i = 0; i < Sistema.Bombas.Count; i++)
            {
                if (Sistema.Bombas[i].Nombre.Equals(Nombre))
                    Index = i;
            }

            // si el elemento existe, lo elimina
            if (Index != -1)
                Sistema.Bombas.RemoveAt(Index);
        }

        /// <summary>
        /// Remueve una valvula del sistema mediante su nombre
        /// </summary>
        public static void RemoverValvulaPorNombre(Sistema Sistema, string Nombre)
        {
            // Uses the same last-match rule, applied to Valvulas.
            int Index = -1;

            for (int i = 0; i < Sistema.Valvulas.Count; i++)
            {
                if (Sistema.Valvulas[i].Nombre.Equals(Nombre))
                    Index = i;
            }

            // si el elemento existe, lo elimina
            if (Index != -1)
                Sistema.Valvulas.RemoveAt(Index);
        }

        #endregion



        #region METODOS PRÁCTICOS - MANEJO DE LOS ELEMENTOS DEL SISTEMA

        public static List<ElementoC> MaximoRecorrido(ServicioDatosSP SD, ElementoC Inicial, Sistema Sistema)
        {
            Inicial.Visitado = true;
            List<ElementoC> ResultanteON = new List<ElementoC>();
            double Maximo = Double.MinValue;

            List<ElementoC> CAdyacentes = ElementosCAdyacentes(SD, Inicial);

            foreach (var item in CAdyacentes)
            {
            }

            return ResultanteON;
        }

        public static List<ElementoC> MaximoRecorridoREC(ElementoC Actual, Sistema Sistema)
        {
            List<ElementoC> ResultanteON = new List<ElementoC>();

            if (Actual.Visitado)
            {
            }

            return ResultanteON;
        }

        /// <summary>
        /// Devuelve en caso de encontrarlo, un objeto ElementoC por su Nombre en el sistema
        /// </summary>
        /// <param name="Sistema"></param>
        /// <param name="Nombre"></param>
        /// <returns></returns>
        public static ElementoC BuscarElementoC(Sistema Sistema, string Nombre)
        {
            // Returns the first exact, case-sensitive name match, searching junctions, then
            // reservoirs, then tanks, so a junction wins when names repeat across kinds. Returns
            // null when nothing matches.
            ElementoC Elemento = null;

            foreach (var item in Sistema.Conexiones)
            {
                if (item.Nombre.Equals(Nombre)) return item;
            }
            foreach (var item in Sistema.Embalses)
            {
                if (item.Nombre.Equals(Nombre)) return item;
            }
            foreach (var item in Sistema.Depositos)
            {
                if (item.Nombre.Equals(Nombre)) return item;
            }

            return Elemento;
        }

        /// <summary>
        /// Devuelve en caso de encontrarlo, un objeto ElementoT por su Nombre en el sistema
        /// </summary>
        /// <param name="Sistema"></param>
        /// <param name="Nombre"></param>
        /// <returns></returns>
        public static ElementoT BuscarElementoT(Sistema Sistema, string Nombre)
        {
            // Searches pipes, then pumps, then valves, and returns null when nothing matches.
            ElementoT Elemento = null;

            foreach (var item in Sistema.Tuberias)
            {
                if (item.Nombre.Equals(Nombre)) return item;
            }
            foreach (var item in Sistema.Bombas)
            {
                if (item.Nombre.Equals(Nombre)) return item;
            }
            foreach (var item in Sistema.Valvulas)
            {
                if (item.Nombre.Equals(Nombre)) return item;
            }

            return Elemento;
        }

        /// <summary>
        /// An unknown name returns PatronPorDefecto instead of null, so callers receive a pattern
        /// whenever the default is set.
        /// </summary>
        public static Patron BuscarPatron(Sistema Sistema, string Nombre)
        {
            foreach (var item in Sistema.Patrones)
            {
                if (item.Nombre.Equals(Nombre)) return item;
            }

            return Sistema.PatronPorDefecto;
        }

        /// <summary>
        /// An unknown name falls back to CurvaPorDefecto in the same way.
        /// </summary>
        public static MileLio.SPE.Complementos.Curva BuscarCurva(Sistema Sistema, string Nombre)
        {
            foreach (var item in Sistema.Curvas)
            {
                if (item.Nombre.Equals(Nombre)) return item;
            }

            return Sistema.CurvaPorDefecto;
        }
        #endregion



        #region MÉTODOS PRÁCTICOS - MANEJO DE LOGICA DE ALGORITMO

        /// <summary>
        /// Limpia los trazos seleccionados con el objetivo de crear una red alambrica
        /// </summary>
        public static List<Point3d> LimpiarTrazos(List<Line> TrazosSeleccionados, double Tolerancia)
        {
            // Copies each selected line of length at least Tolerancia into a new Line, and drops
            // shorter lines. Working on copies means the snapping below never moves the drawing's
            // entities. Despite its name, this list holds the lines that are kept.
            List<Line> TrazosSeleccionadosNoValidos = new List<Line>();

            foreach (Line Linea in TrazosSeleccionados)
            {
                if (Linea.Length >= Tolerancia)
                    TrazosSeleccionadosNoValidos.Add(new Line(Linea.StartPoint, Linea.EndPoint));
            }

            // Snapping runs only when Tolerancia is positive. With a value of 0 or less, the
            // length filter above keeps every line and the ends are left as drawn.
            if (Tolerancia > 0.0)
            {
                foreach (Line changingLine in TrazosSeleccionadosNoValidos)
                {
                    // Find the other lines whose endpoints are within the
                    // specified tolerance of one of the endpoints of the changing line.
                    foreach (Line staticLine in TrazosSeleccionadosNoValidos)
                    {
                        // A reference comparison keeps a line from snapping to itself.
                        if (changingLine != staticLine)
                        {
                            // Each of the four end pairings is tested. When the distance is above
                            // 0 and no more than Tolerancia, the static line's end is moved onto
                            // the changing line's end. Example: with Tolerancia 1, a changing end
                            // at (10,0) and a static start at (10.4,0.3) are 0.5 apart, so the
                            // start becomes (10,0). Since every line later acts as the changing
                            // line, an end can move more than once, and the result depends on list
                            // order.
                            double a_b = changingLine.StartPoint.DistanceTo(staticLine.StartPoint);
                            if (a_b != 0 & a_b <= Tolerancia)
                                staticLine.StartPoint = new Point3d(changingLine.StartPoint.X, changingLine.StartPoint.Y, changingLine.StartPoint.Z);

                            double a_c = changingLine.StartPoint.DistanceTo(staticLine.EndPoint);
                            if (a_c != 0 & a_c <= Tolerancia)
                                staticLine.EndPoint = new Point3d(changingLine.StartPoint.X, changingLine.StartPoint.Y, changingLine.StartPoint.Z);

                            double b_b = changingLine.EndPoint.DistanceTo(staticLine.StartPoint);
                            if (b_b != 0 & b_b <= Tolerancia)
                                staticLine.StartPoint = new Point3d(changingLine.EndPoint.X, changingLine.EndPoint.Y, changingLine.EndPoint.Z);

                            double b_c = changingLine.EndPoint.DistanceTo(staticLine.EndPoint);
                            if (b_c != 0 & b_c <= Tolerancia)
                                staticLine.EndPoint = new Point3d(changingLine.EndPoint.X, changingLine.EndPoint.Y, changingLine.EndPoint.Z);
                        }
                    }
                }
            }

            // The segments are projected onto the XY plane through the origin, so Z is dropped. A
            // bulge of 0 keeps each segment straight.
            var collection = new PolylineSegmentCollection();
            var Plane = new Plane(Point3d.Origin, Vector3d.ZAxis);

            foreach (Line item in TrazosSeleccionadosNoValidos) collection.Add(new PolylineSegment(item.StartPoint.Convert2d(Plane), item.EndPoint.Convert2d(Plane), 0, 0));

            // Join links segments that share ends into chains, and each chain becomes a Polyline.
            var polylines = collection.Join().ConvertAll(P => P.ToPolyline());

            // The chain with the most vertices is chosen, and on a tie the first such chain in the
            // list. If no line passed the length filter, polylines is empty and Max throws
            // InvalidOperationException.
            int Max = polylines.Max(P => P.NumberOfVertices);

            var LineaFinal = polylines.Find(P => P.NumberOfVertices == Max);

            List<Point3d> XYZPoints = new List<Point3d>();
            for (int i = 0; i < LineaFinal.NumberOfVertices; i++)
            {
                XYZPoints.Add(LineaFinal.GetPoint3dAt(i));
            }

            // PuntosEnL is the same list object as XYZPoints, so the points appended below also
            // extend XYZPoints.
            var PuntosEnL = XYZPoints;
            var UsadosPorPunto = new List<Line>();
            //Creacion de grafo


            for (int i = 0; i < PuntosEnL.Count - 1; i++)
            {
                foreach (var item in TrazosSeleccionadosNoValidos)
                {
                    // Marks as used every line that runs from vertex i to vertex i+1 in that
                    // direction, compared by exact X and Y, so that lines already in the longest
                    // chain are not expanded again below.
                    if ((PuntosEnL[i].X.Equals(item.StartPoint.X) & PuntosEnL[i].Y.Equals(item.StartPoint.Y) & PuntosEnL[i + 1].X.Equals(item.EndPoint.X) & PuntosEnL[i + 1].Y.Equals(item.EndPoint.Y)) |
                        (PuntosEnL[i + 1].X.Equals(item.EndPoint.X) & PuntosEnL[i + 1].Y.Equals(item.EndPoint.Y) & PuntosEnL[i + 1].X.Equals(item.StartPoint.X) & PuntosEnL[i + 1].Y.Equals(item.StartPoint.Y)))
                        UsadosPorPunto.Add(item);
                }
            }

            // Grows the point list. For each point, every unused line with an end equal to that
            // point adds its other end to the list. The loop bound re-reads Count, so added points
            // are processed as well. Example: for the chain A-B-C plus a branch line from B to D,
            // D is appended when B is reached. Lines that share no exact end with the growing set
            // are never reached.
            for (int i = 0; i < PuntosEnL.Count; i++)
            {
                foreach (var item in TrazosSeleccionadosNoValidos)
                {
                    if (!UsadosPorPunto.Contains(item))
                    {
                        if (PuntosEnL[i] == item.StartPoint)
                        {
                            UsadosPorPunto.Add(item);
                            PuntosEnL.Add(item.EndPoint);
                        }
                        else if (PuntosEnL[i] == item.EndPoint)
                        {
                            UsadosPorPunto.Add(item);
                            PuntosEnL.Add(item.StartPoint);
                        }
                    }
                }
            }

            // Distinct removes repeated points. The order is the chain's vertices first, then the
            // points in the order they were found.
            PuntosEnL = PuntosEnL.Distinct().ToList();
            return PuntosEnL;
        }

        #endregion


        #region MÉTODO PRÁCTICOS - MANEJO DE ARCHIVOS

        public static void GenerarINP(Sistema Sistema, string Path)
        {
            // DESC is the section marker passed to VerError. Because the file is opened only after
            // every line is built, an exception in any section stops the method before the file is
            // touched.
            string DESC = "";
            try
            {
                List<string> lineas = new List<string>();
                // Columns are separated by tabs and padded with PadRight, to 16 for ids and
                // usually 12 for numbers. PadRight never truncates, so a longer value only pushes
                // the tab further along. Numbers are written with ToString() under the current
                // culture.
                char separador = '\t';
                // An empty item becomes a blank line in the output, because each item is followed
                // by a "{0}" placeholder that turns into a newline at write time.
                string salto_de_linea = string.Empty;

                // The "{0}" after [TITLE] produces a newline, followed by the newline added for
                // the item itself, so the title section holds only blank lines.
                lineas.Add("[TITLE]{0}");
                lineas.Add(salto_de_linea);

                #region JUNCTIONS

                DESC = "JUNCTIONS";
                lineas.Add("[JUNCTIONS]");
                lineas.Add(";ID              \tElev        \tDemand      \tPattern         ");
                // One row is written per junction, in list order. Because this is the first node
                // section, the order sets EPANET node indices 1..n, which CargarValoresConexion
                // reads by position.
                for (int i = 0; i < Sistema.Conexiones.Count; i++)
                {
                    DESC = "JUNCTIONS[" + i.ToString() + "]";
                    Conexion Conexion = Sistema.Conexiones[i];
                    string Datos;

                    DESC = "JUNCTIONS";
                    Datos = "";
                    Datos += " " + Conexion.Nombre.ToString().PadRight(16, ' ') + separador;

                    DESC = "JUNCTIONS - 1";
                    Datos += Conexion.ElevacionDeLaTuberia.ToString().PadRight(12, ' ') + separador;

                    DESC = "JUNCTIONS - 2";
                    Datos += Conexion.DemandaBase.ToString().PadRight(12, ' ') + separador;

                    DESC = "JUNCTIONS - 3";
                    // A pattern named "_N/A" is written as an empty column, so no pattern id
                    // appears for that junction.
                    var NP = Conexion.Patron.Nombre == "_N/A" ? "" : Conexion.Patron.Nombre; 
                    // The trailing ";" starts an INP comment, so anything after it on the row is
                    // ignored by the reader.
                    Datos +=  NP.PadRight(16, ' ') + separador + ";";

                    DESC = "JUNCTIONS - 4";
                    lineas.Add(Datos);
                }

                lineas.Add(salto_de_linea);

                #endregion

                #region RESERVOIRS

                DESC = "RESERVOIRS";
                lineas.Add("[RESERVOIRS]");
                lineas.Add(";ID              \tHead        \tPattern         ");
                for (int i = 0; i < Sistema.Embalses.Count; i++)
                {
                    Embalse embalse = Sistema.Embalses[i];

                    // A reservoir's head pattern follows the same "_N/A" rule as junction
                    // patterns.
                    string PA = embalse.PatronDeAltura.Nombre == "_N/A" ? "" : embalse.PatronDeAltura.Nombre;
                    string Datos = "";

                    Datos += " " + embalse.Nombre.ToString().PadRight(16, ' ') + separador;
                    Datos += embalse.AlturaTotal.ToString().PadRight(12, ' ') + separador;
                    Datos += PA.PadRight(16, ' ') + separador + ";";

                    lineas.Add(Datos);
                }

                lineas.Add(salto_de_linea);

                #endregion

                #region TANKS

                DESC = "TANKS";
                lineas.Add("[TANKS]");
                lineas.Add(";ID              \tElevation   \tInitLevel   \tMinLevel    \tMaxLevel    \tDiameter    \tMinVol      \tVolCurve");
                for (int i = 0; i < Sistema.Depositos.Count; i++)
                {
                    Deposito Deposito = Sistema.Depositos[i];

                    string Daros;
                    // A tank's volume curve named "_N/A" is written as an empty column. The tank's
                    // elevation is padded to 16 instead of 12.
                    string CV = Deposito.CurvaDeVolumen.Nombre == "_N/A" ? "" : Deposito.CurvaDeVolumen.Nombre;

                    Daros = "";
                    Daros += " " + Deposito.Nombre.ToString().PadRight(16, ' ') + separador;
                    Daros += Deposito.ElevacionDeLaTuberia.ToString().PadRight(16, ' ') + separador;
                    Daros += Deposito.NivelInicial.ToString().PadRight(12, ' ') + separador;
                    Daros += Deposito.NivelMinimo.ToString().PadRight(12, ' ') + separador;
                    Daros += Deposito.NivelMaximo.ToString().PadRight(12, ' ') + separador;
                    Daros += Deposito.Diametro.ToString().PadRight(12, ' ') + separador;
                    Daros += Deposito.VolumenMinimo.ToString().PadRight(12, ' ') + separador;
                    Daros += CV.PadRight(16, ' ') + ";";

                    lineas.Add(Daros);
                }

                lineas.Add(salto_de_linea);

                #endregion

                #region PIPES

                DESC = "PIPES";
                lineas.Add("[PIPES]");
                lineas.Add(";ID              \tNode1           \tNode2           \tLength      \tDiameter    \tRoughness   \tMinorLoss   \tStatus");
                // Pipes are written in list order, and CargarValoresTuberia reads link indices
                // 1..n by position. A pipe left out below would therefore shift the index of every
                // pipe after it.
                int Tuberias = 0;

                while (Tuberias < Sistema.Tuberias.Count)
                {
                    DESC = "PIPES - 1";
                    Tuberia Tuberia = Sistema.Tuberias[Tuberias];
                    DESC = "PIPES - 2";
                    // Both ends are resolved by Id through EElemento.BuscarElementoC and written
                    // by Nombre. EPANET matches links to nodes by these names, so node names must
                    // be unique and non-empty.
                    ElementoC N1 = EElemento.BuscarElementoC(Sistema, Tuberia.Inicial);
                    DESC = "PIPES - 3";
                    ElementoC N2 = EElemento.BuscarElementoC(Sistema, Tuberia.Final);
                    DESC = "PIPES - 4";
                    // A link with either end node missing has no row to write, so it is left out,
                    // as are pumps and valves below.
                    if (N1 == null | N2 == null)
                    {
                    }
                    else
                    {
                        string linea;

                        DESC = "PIPES - 5";
                        linea = " " + Tuberia.Nombre.ToString().PadRight(16, ' ') + separador;

                        DESC = "PIPES - 6 [" + Tuberia.Nombre + "]";
                        linea += N1.Nombre.ToString().PadRight(16, ' ') + separador;

                        DESC = "PIPES - 7";
                        linea += N2.Nombre.ToString().PadRight(16, ' ') + separador;

                        DESC = "PIPES - 8";
                        linea += Tuberia.Longitud.ToString().PadRight(12, ' ') + separador;

                        DESC = "PIPES - 9";
                        linea += Tuberia.Diametro.ToString().PadRight(12, ' ') + separador;

                        DESC = "PIPES - 10";
                        linea += Tuberia.Rugosidad.ToString().PadRight(12, ' ') + separador;

                        DESC = "PIPES - 11";
                        linea += Tuberia.CoeficienteDePerdidas.ToString().PadRight(12, ' ') + separador;

                        DESC = "PIPES - 12";
                        // The initial status text is padded to 6 and ends the row before the
                        // comment mark.
                        linea += Tuberia.EstadoInicial.ToString().PadRight(6, ' ') + separador + ";";

                        DESC = "PIPES - 13";
                        lineas.Add(linea);
                    }
                    Tuberias++;
                }
                lineas.Add(salto_de_linea);

                #endregion

                #region PUMPS

                DESC = "PUMPS";
                lineas.Add("[PUMPS]");
                lineas.Add(";ID              \tNode1           \tNode2           \tParameters");

                int Bombas = 0;
                string Linea;

                while (Bombas < Sistema.Bombas.Count)
                {

                    Linea = "";
                    DESC = "PUMPS [1]";
                    Bomba Bomba = Sistema.Bombas[Bombas];
                    DESC = "PUMPS [2]";
                    ElementoC eX = EElemento.BuscarElementoC(Sistema, Bomba.Inicial);
                    DESC = "PUMPS [3]";
                    ElementoC eY = EElemento.BuscarElementoC(Sistema, Bomba.Final);
                    DESC = "PUMPS [4]";
                    if (eX == null | eY == null)
                    {
                        

                    }
                    else
                    {
                        DESC = "PUMPS [5]";
                        Linea += " " + Bomba.Nombre.ToString().PadRight(16, ' ') + separador;
                        DESC = "PUMPS [6]";
                        Linea += eX.Nombre.ToString().PadRight(16, ' ') + separador;
                        DESC = "PUMPS [7]";
                        Linea += eY.Nombre.ToString().PadRight(16, ' ') + separador;
                        //Determinar la curva
                        DESC = "PUMPS [8] [" + (Bomba.CurvaCaracteristica == null) + "][" + (Sistema.CurvaPorDefecto == null) + "]";
                        // The choice is made by name. A characteristic curve whose name differs
                        // from the default curve's name gives "HEAD name", and otherwise the row
                        // gets "POWER value". For example, curve "C1" gives "HEAD C1", while the
                        // "_N/A" curve gives "POWER" followed by Bomba.Potencia.
                        if (Bomba.CurvaCaracteristica.Nombre != Sistema.CurvaPorDefecto.Nombre)
                        {
                            DESC = "PUMPS [9]";
                            Linea += "HEAD " + Bomba.CurvaCaracteristica.Nombre + separador;
                        }
                        else
                        {
                            DESC = "PUMPS [10]";
                            Linea += "POWER " + Bomba.Potencia.ToString() + separador;
                        }

                        DESC = "PUMPS [11]";
                        // The SPEED keyword is written only for a positive relative speed. A speed
                        // of 0 or less leaves it out.
                        if (Bomba.VelocidadRelativa > 0) Linea += "SPEED " + Bomba.VelocidadRelativa.ToString() + separador;

                        DESC = "PUMPS [12]";
                        // The PATTERN keyword is written only when the pump's pattern name differs
                        // from the default pattern's name.
                        if (Bomba.Patron.Nombre != Sistema.PatronPorDefecto.Nombre)
                        {
                            DESC = "PUMPS [13]";
                            Linea += "PATTERN " + Bomba.Patron.Nombre + separador;
                        }

                        DESC = "PUMPS [14]";
                        // An empty item is added before each pump row, so every pump row is
                        // preceded by a blank line.
                        lineas.Add("");

                        DESC = "PUMPS [15]";
                        lineas.Add(Linea);
                    }
                    Bombas++;


                }
                lineas.Add(salto_de_linea);

                #endregion

                #region VALVES

                DESC = "VALVES";
                //<Name> <Node-InID> <Node-OutID> <Diameter> <Type> <Setting> [MinorLoss]


                lineas.Add("[VALVES]");
                lineas.Add(";ID              \tNode1           \tNode2           \tDiameter    \tType\tSetting     \tMinorLoss   ");

                int Valvulas = 0;
                while (Valvulas < Sistema.Valvulas.Count)
                {
                    string Linea2 = "";
                    Valvula Valvula = Sistema.Valvulas[Valvulas];
                    ElementoC eX = EElemento.BuscarElementoC(Sistema, Valvula.Inicial);
                    ElementoC eY = EElemento.BuscarElementoC(Sistema, Valvula.Final);

                    if (eX == null | eY == null)
                    {
                        
                    }
                    else
                    {
                        Linea2 += " " + Valvula.Nombre.ToString().PadRight(16, ' ') + separador;
                        Linea2 += eX.Nombre.ToString().PadRight(16, ' ') + separador;
                        Linea2 += eY.Nombre.ToString().PadRight(16, ' ') + separador;
                        Linea2 += Valvula.Diametro.ToString().PadRight(12, ' ') + separador;
                        // Tipo is written as stored, padded to 4, so it must already be a valve
                        // type keyword that EPANET recognises.
                        Linea2 += Valvula.Tipo.PadRight(4, ' ') + separador;
                        Linea2 += Valvula.Consigna.ToString().PadRight(12, ' ') + separador;
                        Linea2 += Valvula.CoeficienteDePerdidas.ToString().PadRight(12, ' ') + separador + ";";
                        lineas.Add(Linea2);
                    }

                    Valvulas++;
                }


                lineas.Add(salto_de_linea);

                #endregion

                #region TAGS

                DESC = "TAGS";
                lineas.Add("[TAGS]");
                lineas.Add(salto_de_linea);

                #endregion

                #region DEMANDS

                DESC = "DEMANDS";
                lineas.Add("[DEMANDS]");
                lineas.Add(";Junction        \tDemand      \tPattern         \tCategory");
                // One row is written per entry in each junction's Demandas. The category follows a
                // ";" and is therefore read as a comment. A junction's base demand is also written
                // separately in [JUNCTIONS].
                for (int i = 0; i < Sistema.Conexiones.Count; i++)
                {
                    for (int j = 0; j < Sistema.Conexiones[i].Demandas.Count; j++)
                    {
                        string Linea2 = "";
                        Demanda Demanda = Sistema.Conexiones[i].Demandas[j];

                        Linea2 += " " + Sistema.Conexiones[i].Nombre.ToString().PadRight(16, ' ') + separador;
                        Linea2 += Demanda.DemandaBase.ToString().PadRight(14, ' ') + separador;
                        Linea2 += (Demanda.Patron.Nombre == "_N/A" ? "" : Demanda.Patron.Nombre).PadRight(16, ' ') + separador;
                        Linea2 += ";" + Demanda.Categoria.PadRight(16, ' ') + separador;
                        lineas.Add(Linea2);
                    }
                }


                lineas.Add(salto_de_linea);

                #endregion

                #region STATUS

                DESC = "STATUS";
                lineas.Add("[STATUS]");
                lineas.Add(";ID              \tStatus/Setting");

                lineas.Add(salto_de_linea);

                #endregion

                #region PATTERNS

                DESC = "PATTERNS";
                lineas.Add("[PATTERNS]");
                lineas.Add(";ID              \tMultipliers");
                for (int i = 0; i < Sistema.Patrones.Count; i++)
                {
                    Patron Patron = Sistema.Patrones[i];
                    // Patterns without multipliers are skipped entirely. For the others, the
                    // description is written first as a comment line.
                    int Mults = Patron.Multiplicadores.Count;
                    if (Mults > 0)
                    {
                        string Linea2 = ";" + Patron.Descripcion + salto_de_linea;
                        lineas.Add(Linea2);
                        // Multipliers are written in rows of up to six. Example: with 8
                        // multipliers, the row at y=0 holds indices 0 to 5 and the row at y=6
                        // holds 6 and 7, since the check y+2 < 8 fails there. Each row is followed
                        // by a blank line, and all rows repeat the pattern id.
                        for (int y = 0; y < Mults; y += 6)
                        {
                            Linea2 = " " + Patron.Nombre.PadRight(16, ' ');
                            if (y < Mults)
                            {
                                Linea2 += Patron.Multiplicadores[y].ToString().PadRight(13, ' ') + separador;
                            }

                            if (y + 1 < Mults)
                            {
                                Linea2 += Patron.Multiplicadores[y + 1].ToString().PadRight(13, ' ') + separador;
                            }

                            if (y + 2 < Mults)
                            {
                                Linea2 += Patron.Multiplicadores[y + 2].ToString().PadRight(13, ' ') + separador;
                            }

                            if (y + 3 < Mults)
                            {
                                Linea2 += Patron.Multiplicadores[y + 3].ToString().PadRight(13, ' ') + separador;
                            }

                            if (y + 4 < Mults)
                            {
                                Linea2 += Patron.Multiplicadores[y + 4].ToString().PadRight(13, ' ') + separador;
                            }

                            if (y + 5 < Mults)
                            {
                                Linea2 += Patron.Multiplicadores[y + 5].ToString().PadRight(13, ' ') + separador;
                            }

                            lineas.Add(Linea2);
                            lineas.Add(salto_de_linea);
                        }
                    }
                }

                lineas.Add(salto_de_linea);

                #endregion

                #region CURVES

                DESC = "CURVES";
                lineas.Add("[CURVES]");
                lineas.Add(";ID              \tX-Value     \tY-Value");
                for (int i = 0; i < Sistema.Curvas.Count; i++)
                {
                    MileLio.SPE.Complementos.Curva Curva = Sistema.Curvas[i];
                    // The type and description comment line is repeated before every point. A
                    // curve with no points writes nothing at all.
                    for (int j = 0; j < Curva.Puntos.Count; j++)
                    {
                        lineas.Add(";" + Curva.Tipo + ": " + Curva.Descripcion);

                        Tuple<double, double> XY = Curva.Puntos[j];
                        string Linea2 = "";
                        Linea2 += " " + Curva.Nombre.PadRight(16, ' ') + separador;
                        Linea2 += XY.Item1.ToString().PadRight(12, ' ') + separador;
                        Linea2 += XY.Item2.ToString().PadRight(12, ' ') + separador;
                        lineas.Add(Linea2);
                    }
                }

                lineas.Add(salto_de_linea);

                #endregion

                #region CONTROLS

                DESC = "CONTROLS";
                lineas.Add("[CONTROLS]");


                lineas.Add(salto_de_linea);

                #endregion

                #region RULES

                DESC = "RULES";
                lineas.Add("[RULES]");


                lineas.Add(salto_de_linea);

                #endregion

                #region ENERGY

                DESC = "ENERGY";
                lineas.Add("[ENERGY]");
                // The global efficiency, price and demand charge are written as literals here: 75,
                // 0 and 0, not taken from Opciones.
                lineas.Add(" " + "Global Efficiency".PadRight(19, ' ') + separador + 75);
                lineas.Add(" " + "Global Price".PadRight(19, ' ') + separador + 0);
                lineas.Add(" " + "Demand Charge".PadRight(19, ' ') + separador + 0);
                for (int i = 0; i < Sistema.Bombas.Count; i++)
                {
                    string Dat = "";
                    //[PUMPS]
                    //Pump <ID label>   Efficiency  <curve ID> & Price         <n> & Pattern     <id>
                    Bomba Bomba = Sistema.Bombas[i];
                    if (Bomba.CurvaDeRend.Nombre != Sistema.CurvaPorDefecto.Nombre) Dat = " Pump " + separador + Bomba.Id.ToString().PadRight(16, ' ') + "Efficiency" +
                        separador + Bomba.CurvaDeRend.Id?.ToString();
                    if (Bomba.PrecioEnergia != double.NaN) Dat = " Pump " + separador + Bomba.Id.ToString().PadRight(16, ' ') + "Price         " + separador + Bomba.CurvaDeRend.Id?.ToString();
                    if (Bomba.Patron.Nombre != Sistema.PatronPorDefecto.Nombre) Dat = " Pump " + separador + Bomba.Id.ToString().PadRight(16, ' ') + "Pattern   " + separador + Bomba.Patron.Nombre;
                }

                #endregion

                #region EMITTERS

                DESC = "EMITTERS";
                lineas.Add("[EMITTERS]");
                lineas.Add(";Junction        \tCoefficient");
                // Only junctions with a non-zero emitter coefficient get a row.
                for (int i = 0; i < Sistema.Conexiones.Count; i++)
                {
                    if (!Sistema.Conexiones[i].CoeficienteEmisor.Equals(0)) lineas.Add(" " + Sistema.Conexiones[i].Nombre.ToString().PadRight(16, ' ') + separador + Sistema.Conexiones[i].CoeficienteEmisor.ToString());
                }

                lineas.Add(salto_de_linea);

                #endregion

                #region QUALITY

                DESC = "QUALITY";
                lineas.Add("[QUALITY]");
                lineas.Add(";Node            \tInitQual");
                // Every junction gets an initial quality row, even at 0. Tanks and reservoirs are
                // not written here.
                for (int i = 0; i < Sistema.Conexiones.Count; i++)
                {
                    lineas.Add(" " + Sistema.Conexiones[i].Nombre.ToString().PadRight(16, ' ') + separador + Sistema.Conexiones[i].CalidadInicial.ToString());
                }

                lineas.Add(salto_de_linea);

                #endregion

                #region SOURCES

                DESC = "SOURCES";
                lineas.Add("[SOURCES]");
                lineas.Add(";Node            \tType        \tQuality     \tPattern");


                lineas.Add(salto_de_linea);

                #endregion

                #region REACTIONS

                DESC = "REACTIONS";
                lineas.Add("[REACTIONS]");
                lineas.Add(";Type     \tPipe/Tank       \tCoefficient");


                lineas.Add(salto_de_linea);
                lineas.Add(salto_de_linea);

                #endregion

                #region REACTIONS

                DESC = "REACTIONS";
                // A second [REACTIONS] section is written with fixed values: reaction orders of 1
                // and global coefficients of 0. The reaction settings stored in Opciones are not
                // used.
                lineas.Add("[REACTIONS]");


                lineas.Add(" " + "Order Bulk".PadRight(22, ' ') + separador + 1);
                lineas.Add(" " + "Order Tank".PadRight(22, ' ') + separador + 1);
                lineas.Add(" " + "Order Wall".PadRight(22, ' ') + separador + 1);
                lineas.Add(" " + "Global Bulk".PadRight(22, ' ') + separador + 0);
                lineas.Add(" " + "Global Wall".PadRight(22, ' ') + separador + 0);
                lineas.Add(" " + "Limiting Potential".PadRight(22, ' ') + separador + 0);
                lineas.Add(" " + "Roughness Correlation".PadRight(22, ' ') + separador + 0);
                lineas.Add(salto_de_linea);
                #endregion
                #region MIXING

                DESC = "MIXING";
                lineas.Add("[MIXING]");
                lineas.Add(";Tank            \tModel");


                lineas.Add(salto_de_linea);

                #endregion
                #region TIMES

                DESC = "TIMES";
                lineas.Add("[TIMES]");
                // The [TIMES] values are copied from the Opciones text fields as they stand.
                lineas.Add(" " + "Duration".PadRight(22, ' ') + separador + Sistema.Opciones.DuracionTotal);
                lineas.Add(" " + "Hydraulic Timestep".PadRight(22, ' ') + separador + Sistema.Opciones.IntervaloCalculoHidraulico);
                lineas.Add(" " + "Quality Timestep".PadRight(22, ' ') + separador + Sistema.Opciones.IntervaloCalculoCalidad);
                lineas.Add(" " + "Pattern Timestep".PadRight(22, ' ') + separador + Sistema.Opciones.IntervaloPatrones);
                lineas.Add(" " + "Pattern Start".PadRight(22, ' ') + separador + Sistema.Opciones.TiempoInicioPatron);
                lineas.Add(" " + "Report Timestep".PadRight(22, ' ') + separador + Sistema.Opciones.IntervaloIniforme);
                lineas.Add(" " + "Report Start".PadRight(22, ' ') + separador + Sistema.Opciones.TiempoInicioInforme);
                lineas.Add(" " + "Start ClockTime".PadRight(22, ' ') + separador + Sistema.Opciones.TiempoInicioReloj.ToString());
                lineas.Add(" " + "Statistic".PadRight(22, ' ') + separador + Sistema.Opciones.Estadistica);
                lineas.Add(salto_de_linea);
                #endregion
                #region REPORT

                DESC = "REPORT";
                lineas.Add("[REPORT]");
                // The report settings are fixed: no status or summary, and page 0.
                lineas.Add(" " + "Status".PadRight(22, ' ') + separador + "No");
                lineas.Add(" " + "Summary".PadRight(22, ' ') + separador + "No");
                
                lineas.Add(" " + "Page".PadRight(22, ' ') + separador + 0);

                lineas.Add(salto_de_linea);

                #endregion
                #region OPTIONS

                DESC = "OPTIONS";
                lineas.Add("[OPTIONS]");
                // Most [OPTIONS] values come from Opciones. Unbalanced, Pattern and Quality,
                // however, are written as fixed text.
                lineas.Add(" " + "Units".PadRight(22, ' ') + separador + Sistema.Opciones.UnidadesDeCaudal);
                lineas.Add(" " + "Headloss".PadRight(22, ' ') + separador + Sistema.Opciones.EcuacionDePerdidas);
                lineas.Add(" " + "Specific Gravity".PadRight(22, ' ') + separador + Sistema.Opciones.PesoEspecifico);
                lineas.Add(" " + "Viscosity".PadRight(22, ' ') + separador + Sistema.Opciones.ViscosidadRelativa);
                lineas.Add(" " + "Trials".PadRight(22, ' ') + separador + Sistema.Opciones.IteraccionesMaximas);
                lineas.Add(" " + "Accuracy".PadRight(22, ' ') + separador + Sistema.Opciones.Precision);
                lineas.Add(" " + "CHECKFREQ".PadRight(22, ' ') + separador + Sistema.Opciones.CHECKFREQ);
                lineas.Add(" " + "MAXCHECK".PadRight(22, ' ') + separador + Sistema.Opciones.MAXCHECK);
                lineas.Add(" " + "DAMPLIMIT".PadRight(22, ' ') + separador + Sistema.Opciones.DAMPLIMIT);
                lineas.Add(" " + "Unbalanced".PadRight(22, ' ') + separador + "Continue 10");
                lineas.Add(" " + "Pattern".PadRight(22, ' ') + separador + 1);
                lineas.Add(" " + "Demand Multiplier".PadRight(22, ' ') + separador + Sistema.Opciones.FactorDemanda);
                lineas.Add(" " + "Emitter Exponent".PadRight(22, ' ') + separador + Sistema.Opciones.ExponenteEmisores);
                lineas.Add(" " + "Quality".PadRight(22, ' ') + separador + "None mg/L");
                lineas.Add(" " + "Diffusivity".PadRight(22, ' ') + separador + Sistema.Opciones.DifusividadRelativa);
                lineas.Add(" " + "Tolerance".PadRight(22, ' ') + separador + Sistema.Opciones.ToleranciaDeCalidad);

                lineas.Add(salto_de_linea);
                #endregion
                #region COORDINATES

                DESC = "COORDINATES";
                lineas.Add("[COORDINATES]");
                lineas.Add(";Node            \tX-Coord         \tY-Coord");
                // Coordinates are the X and Y of each circle centre, with Z ignored. They are
                // written for junctions, then tanks, then reservoirs.
                for (int i = 0; i < Sistema.Conexiones.Count; i++)
                {
                    Conexion C = Sistema.Conexiones[i];
                    string Datosa;
                    Datosa = " " + C.Nombre.ToString().PadRight(16, ' ') + separador;
                    Datosa += C.Circulo.Centro.Item1.ToString().PadRight(16, ' ') + separador;
                    Datosa += C.Circulo.Centro.Item2.ToString().PadRight(16, ' ');
                    lineas.Add(Datosa);
                }
                for (int i = 0; i < Sistema.Depositos.Count; i++)
                {
                    Deposito Deposito = Sistema.Depositos[i];
                    string Datos;
                    Datos = " " + Deposito.Nombre.ToString().PadRight(16, ' ') + separador;
                    Datos += Deposito.Circulo.Centro.Item1.ToString().PadRight(16, ' ') + separador;
                    Datos += Deposito.Circulo.Centro.Item2.ToString().PadRight(16, ' ');
                    lineas.Add(Datos);
                }

                for (int i = 0; i < Sistema.Embalses.Count; i++)
                {
                    Embalse Embalse = Sistema.Embalses[i];
                    string Datos;
                    Datos = " " + Embalse.Nombre.ToString().PadRight(16, ' ') + separador;
                    Datos += Embalse.Circulo.Centro.Item1.ToString().PadRight(16, ' ') + separador;
                    Datos += Embalse.Circulo.Centro.Item2.ToString().PadRight(16, ' ');
                    lineas.Add(Datos);
                }

                lineas.Add(salto_de_linea);
                #endregion
                #region LABELS

                DESC = "LABELS";
                lineas.Add("[LABELS]");
                lineas.Add(";X-Coord           Y-Coord          Label & Anchor Node");

                lineas.Add(salto_de_linea);
                #endregion
                #region BACKDROP

                DESC = "BACKDROP";
                // The backdrop uses fixed dimensions from 0 to 10000, a units text of "Ninguno"
                // and no file.
                lineas.Add("[BACKDROP]");
                Linea = "";
                DESC = "DIMENSIONS";
                Linea = " " + "DIMENSIONS".PadRight(15, ' ') + separador;
                Linea += "0.00".PadRight(16, ' ') + separador;
                Linea += "0.00".PadRight(16, ' ') + separador;
                Linea += "10000.00".PadRight(16, ' ') + separador;
                Linea += "10000.00".PadRight(16, ' ');
                lineas.Add(Linea);
                Linea = "";
                Linea = " " + "UNITS".PadRight(15, ' ') + separador + "Ninguno";
                lineas.Add(Linea);
                Linea = " " + "FILE".PadRight(15, ' ');
                lineas.Add(Linea);
                Linea = " " + "OFFSET".PadRight(15, ' ') + separador;
                Linea += "0.00".PadRight(16, ' ') + separador;
                Linea += "0.00".PadRight(16, ' ');
                lineas.Add(Linea);
                lineas.Add(salto_de_linea);

                #endregion

                #region END

                DESC = "END";
                // [END] closes the input; a blank line follows it.
                Linea = "[END]";
                lineas.Add(Linea);
                lineas.Add(salto_de_linea);

                #endregion

                //begin unir todas las lineas en un solo string
                string txt = "";
                DESC = "";
                // Every item is followed by "{0}". The placeholder becomes a newline only when the
                // text is written.
                foreach (var item in lineas)
                {
                    txt += item + "{0}";
                }
                //end unir todas las lineas en un solo string

                DESC = "Escribiendo";

                //begin guardar en directorio
                string path = Path;
                // StreamWriter(path) creates the file or truncates an existing one.
                // WriteLine(format, arg) treats txt as a composite format string and replaces each
                // {0} with Environment.NewLine. Any other brace in a name, description or category
                // makes that call throw FormatException, which is reported as "Escribiendo" and
                // leaves an empty file behind.
                using (StreamWriter file = new StreamWriter(path))
                {
                    file.WriteLine(txt, Environment.NewLine);
                }
                
            }
            catch (Exception ex)
            {
                EElemento.VerError(ex, DESC);
            }
        }
        #endregion

        #region MÉTODOS PRÁCTICOS - EPANET



        public static ElementoC getElementoC(ServicioDatosSP SD, ObjectId ObjectId)
        {
            // Tries the junction, reservoir and tank repositories in turn, returns the first hit,
            // and returns null when none holds the id.
            var Conexion = SD.RepositorioConexion.EncontrarPorId(ObjectId);
            if (Conexion != null) return Conexion;
            else
            {
                var Embalse = SD.RepositorioEmbalse.EncontrarPorId(ObjectId);
                if (Embalse != null) return Embalse;
                else
                {
                    var Deposito = SD.RepositorioDeposito.EncontrarPorId(ObjectId);
                    if (Deposito != null) return Deposito;
                    else return null;
                }
            }
        }

        public static ElementoT getElementoT(ServicioDatosSP SD, ObjectId ObjectId)
        {
            // Tries the pipe, valve and pump repositories in turn, and returns null when none
            // holds the id.
            var Tuberia = SD.RepositorioTuberia.EncontrarPorId(ObjectId);
            if (Tuberia != null) return Tuberia;
            else
            {
                var Valvula = SD.RepositorioValvula.EncontrarPorId(ObjectId);
                if (Valvula != null) return Valvula;
                else
                {
                    var Bomva = SD.RepositorioBomba.EncontrarPorId(ObjectId);
                    if (Bomva != null) return Bomva;
                    else return null;
                }
            }
        }

        public static ElementoT getElementoT(ServicioDatosSP SD, Handle Handle)
        {
            // The key is the handle's numeric value written in decimal, not the hexadecimal text
            // that Handle.ToString gives. The lookup order is the same as in the ObjectId
            // overload.
            var Tuberia = SD.RepositorioTuberia.ObtenerPorHandle(Handle.Value.ToString());
            if (Tuberia != null) return Tuberia;
            else
            {
                var Valvula = SD.RepositorioValvula.ObtenerPorHandle(Handle.Value.ToString());
                if (Valvula != null) return Valvula;
                else
                {
                    var Bomva = SD.RepositorioBomba.ObtenerPorHandle(Handle.Value.ToString());
                    if (Bomva != null) return Bomva;
                    else return null;
                }
            }
        }

        //******************************************************** DE AQUI, SE EJECUTA UN MODELO
        //Ejecutar el modelo
        public static int Calcular(ServicioDatosSP SD, Sistema Sistema, string RutaINP, string RutaOUT, string RutaRPT)
        {
            string DESC = "";
            int Error = -1;
            try
            {
                // DESC is built while Error is still -1, so a throw inside ENopen is reported with
                // "[-1]".
                DESC = "[" + Error.ToString() + "] Error al iniciar ENOpen";
                // Opens the INP file together with the given output and report paths.
                Error = ZennoZa.EPANET.Epanet.ENopen(RutaINP, RutaOUT, RutaRPT);

                // Return codes 0 and 1 continue to the solve. Any code above 1 closes the toolkit
                // and is returned at once.
                if (Error > 1)
                {
                    ZennoZa.EPANET.Epanet.ENclose();
                    return Error;
                }

                // ENsolveH runs the hydraulic solution and leaves the project open, so that
                // CargarResultadosSistema can read values before closing it. Its return code is
                // printed and returned. If an exception occurs, the last code is returned instead.
                Error = ZennoZa.EPANET.Epanet.ENsolveH();
                Interaction.WriteLine("Archivo generado! " + Error.ToString());
                return Error;
            }
            catch (Exception ex)
            {
                EElemento.VerError(ex, "[" + DESC + "]EPA[" + Error.ToString() + "]");
                return Error;
            }
        }

        public static void Close()
        {
            // Closes the toolkit for callers that solved a model but will not load its results.
            ZennoZa.EPANET.Epanet.ENclose();
        }

        public static void CargarResultadosSistema(Sistema Sistema)
        {
            #region NODO

            // Reads nodes and then links, and closes the toolkit at the end. Call this only after
            // a successful Calcular, while the project is still open.
            CargarValoresConexion(Sistema);
            CargarValoresDeposito(Sistema);
            CargarValoresEmbalse(Sistema);
            #endregion

            #region ARCO

            CargarValoresTuberia(Sistema);
            CargarValoresValvula(Sistema);
            CargarValoresBomba(Sistema);
            #endregion

            ZennoZa.EPANET.Epanet.ENclose();
        }

        //Cargue de datos para el modelo
        public static void CargarValoresConexion(Sistema Sistema)
        {
            // Negative results above min_value (-1e-22) are set to 0, and more negative ones are
            // kept. Example: -1e-25 becomes 0, while -0.5 stays. The labels are formatted with
            // "N2" from the raw value, so 45.678 shows as "45.68".
            double min_value = -0.0000000000000000000001;
            string descricion = "";
            int err = 0;
            try
            {
                int conexionIndex;

                for (int i = 0; i < Sistema.Conexiones.Count; i++)
                {
                    // Junction i is read at EPANET node index i+1. This holds only when the open
                    // INP was written by GenerarINP for this same Sistema, with the junctions
                    // first and in list order.
                    conexionIndex = i + 1;
                    //1.- Altura de Carga Hidráulica - EN_HEAD
                    descricion = "CotaPiezometrica - Altura Total - EN_HEAD";
                    float value = float.NaN;
                    err = ZennoZa.EPANET.Epanet.ENgetnodevalue(conexionIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_HEAD, ref value);
                    Sistema.Conexiones[i].CotaPiezometrica = value < 0 ? value > min_value ? 0 : value : value;
                    Sistema.Conexiones[i].EtiquetaConexion.CotaPiezometrica.Contenido = value.ToString("N2");

                    //2.- Carga - EN_PRESSURE
                    descricion = "Presión - Carga - EN_PRESSURE";
                    float value1 = float.NaN;
                    err = ZennoZa.EPANET.Epanet.ENgetnodevalue(conexionIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_PRESSURE, ref value1);
                    Sistema.Conexiones[i].Presion = value1 < 0 ? value1 > min_value ? 0 : value1 : value1;

                    float value2 = float.NaN;
                    descricion = "Altura";
                    err = ZennoZa.EPANET.Epanet.ENgetnodevalue(conexionIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_PRESSURE, ref value2);
                    Sistema.Conexiones[i].Altura = value2 < 0 ? value2 > min_value ? 0 : value2 : value2;
                    Sistema.Conexiones[i].EtiquetaConexion.Altura.Contenido = value2.ToString("N2");

                }
            }
            catch (Exception ex)
            {
                VerError(ex, "[" + descricion + "][" + err.ToString() + "]");
            }
        }

        public static void CargarValoresDeposito(Sistema Sistema)
        {
            string descricion = "";
            int erri = 0;
            try
            {
                int nodeIndex = -1;
                for (int i = 0; i < Sistema.Depositos.Count; i++)
                {

                    float value = float.NaN;

                    // Tanks are found by name through ENgetnodeindex, not by position. Their
                    // values are stored without the near-zero clamp.
                    ZennoZa.EPANET.Epanet.ENgetnodeindex(Sistema.Depositos[i].Nombre, ref nodeIndex);
                    descricion = "Altura";
                    erri = ZennoZa.EPANET.Epanet.ENgetnodevalue(nodeIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_PRESSURE, ref value);
                    Sistema.Depositos[i].Altura = value;
                    Sistema.Depositos[i].EtiquetaConexion.Altura.Contenido = value.ToString("N2");


                    descricion = "CotaPiezometrica";
                    float value1 = float.NaN;
                    erri = ZennoZa.EPANET.Epanet.ENgetnodevalue(nodeIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_HEAD, ref value1);
                    Sistema.Depositos[i].CotaPiezometrica = value1;
                    Sistema.Depositos[i].EtiquetaConexion.CotaPiezometrica.Contenido = value1.ToString("N2");

                    descricion = "Demanda";
                    float value2 = float.NaN;
                    erri = ZennoZa.EPANET.Epanet.ENgetnodevalue(nodeIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_DEMAND, ref value2);
                    // The EN_DEMAND value is stored as the tank's net flow.
                    Sistema.Depositos[i].CaudalNetoNoEntrante = value2;
                }
            }
            catch (Exception ex)
            {
                VerError(ex, "[" + descricion + "][" + erri.ToString() + "]");
            }
        }

        public static void CargarValoresEmbalse(Sistema Sistema)
        {

            string descricion = "";
            int erri = 0;
            try
            {
                int nodeIndex = 0;
                for (int i = 0; i < Sistema.Embalses.Count; i++)
                {

                    // Reservoirs are also found by name, and EN_DEMAND is stored as the supplied
                    // flow.
                    ZennoZa.EPANET.Epanet.ENgetnodeindex(Sistema.Embalses[i].Nombre, ref nodeIndex);
                    float value = float.NaN;
                    descricion = "Altura";
                    erri = ZennoZa.EPANET.Epanet.ENgetnodevalue(nodeIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_PRESSURE, ref value);
                    Sistema.Embalses[i].Altura = value;
                    Sistema.Embalses[i].EtiquetaConexion.Altura.Contenido = value.ToString("N2");


                    descricion = "CotaPiezometrica";
                    float value1 = float.NaN;
                    erri = ZennoZa.EPANET.Epanet.ENgetnodevalue(nodeIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_HEAD, ref value1);
                    Sistema.Embalses[i].CotaPiezometrica = value1;
                    Sistema.Embalses[i].EtiquetaConexion.CotaPiezometrica.Contenido = value1.ToString("N2");

                    descricion = "Demanda";
                    float value2 = float.NaN;
                    erri = ZennoZa.EPANET.Epanet.ENgetnodevalue(nodeIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeNodo.EN_DEMAND, ref value2);
                    Sistema.Embalses[i].CaudalSuministrado = value2;
                }
            }
            catch (Exception ex)
            {
                VerError(ex, "[" + descricion + "][" + erri.ToString() + "]");
            }
        }

        public static void CargarValoresTuberia(Sistema Sistema)
        {
            string descricion = "";
            double margen_error = -0.0000000000000000000001;
            int err = 0;
            try
            {
                int tuberiaIndex;

                for (int i = 0; i < Sistema.Tuberias.Count; i++)
                {
                    // Pipe i is read at link index i+1, which relies on every pipe having been
                    // written, in list order, as the first link section of the INP.
                    tuberiaIndex = i + 1;
                    // The same variable receives each of the four readings, and each call
                    // overwrites the previous value.
                    float value = float.NaN;
                    //1.- Caudal - EN_FLOW
                    descricion = "Caudal";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(tuberiaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_FLOW, ref value);
                    Sistema.Tuberias[i].Caudal = value < 0 ? value > margen_error ? 0 : value : value;

                    //2.- Velocidad - EN_VELOCITY
                    descricion = "Velocidad";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(tuberiaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_VELOCITY, ref value);
                    Sistema.Tuberias[i].Velocidad = value < 0 ? value > margen_error ? 0 : value : value;

                    //3.- Perdida de carga - EN_HEADLOSS
                    descricion = "Perdidas de carga";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(tuberiaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_HEADLOSS, ref value);
                    Sistema.Tuberias[i].PerdidasUnitarias = value < 0 ? value > margen_error ? 0 : value : value;

                    //4.- Estado - EN_STATUS
                    descricion = "Estado";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(tuberiaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_STATUS, ref value);
                    Sistema.Tuberias[i].EstadoFinal = "OPEN";

                    // Both labels are regenerated after the flow, velocity and losses are set, so
                    // they show the new results.
                    Sistema.Tuberias[i].EtiquetaSuperior.Texto.Contenido = ETuberia.GenerarTextoEtiquetaSuperior(Sistema.Tuberias[i]);
                    Sistema.Tuberias[i].EtiquetaInferior.Texto.Contenido = ETuberia.GenerarTextoEtiquetaInferior(Sistema.Tuberias[i]);

                }
            }
            catch (Exception ex)
            {
                VerError(ex, "[" + descricion + "]EPA[" + err.ToString() + "]");
            }
        }

        public static void CargarValoresValvula(Sistema Sistema)
        {
            string descricion = "";
            int err = 0;
            try
            {
                int valvulaIndex;

                for (int i = 0; i < Sistema.Valvulas.Count; i++)
                {
                    valvulaIndex = 0;
                    // Valves are found by name. Their readings are stored as returned, without the
                    // near-zero clamp.
                    ZennoZa.EPANET.Epanet.ENgetlinkindex(Sistema.Valvulas[i].Nombre, ref valvulaIndex);

                    //1.- Caudal - EN_FLOW
                    float value = float.NaN;
                    descricion = "Caudal";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(valvulaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_FLOW, ref value);
                    Sistema.Valvulas[i].Caudal = value;
                    //2.- Fuerza / Longitud - EN_VELOCITY
                    float value1 = float.NaN;
                    descricion = "Velocidad";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(valvulaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_VELOCITY, ref value1);
                    Sistema.Valvulas[i].Velocidad = value1;

                    //3.- Perdida de carga - EN_HEADLOSS
                    float value2 = float.NaN;
                    descricion = "Perdidas de carga";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(valvulaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_HEADLOSS, ref value2);
                    Sistema.Valvulas[i].Perdidas = value2;

                    //6.- Calidad - EN_LINKQUAL
                    float value5 = float.NaN;
                    descricion = "Calidad";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(valvulaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_LINKQUAL, ref value5);
                    Sistema.Valvulas[i].Calidad = value5;

                    // The valve labels are rebuilt from the values just loaded.
                    Sistema.Valvulas[i].EtiquetaSuperior.Texto.Contenido = EValvula.GenerarTextoEtiquetaSuperior(Sistema.Valvulas[i]);
                    Sistema.Valvulas[i].EtiquetaInferior.Texto.Contenido = EValvula.GenerarTextoEtiquetaInferior(Sistema.Valvulas[i]);
                }
            }
            catch (Exception ex)
            {
                VerError(ex, "[" + descricion + "]EPA[" + err.ToString() + "]");
            }
        }

        public static void CargarValoresBomba(Sistema Sistema)
        {
            string descricion = "";
            double margen_error = -0.0000000000000000000001;
            int err = 0;
            try
            {
                int bombaIndex;

                for (int i = 0; i < Sistema.Bombas.Count; i++)
                {
                    bombaIndex = 0;
                    // Pumps are found by name, with the index reset to 0 before each lookup.
                    ZennoZa.EPANET.Epanet.ENgetlinkindex(Sistema.Bombas[i].Nombre, ref bombaIndex);
                    float value = float.NaN;
                    string str = "";
                    //1.- Caudal
                    descricion = "Caudal";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(bombaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_FLOW, ref value);
                    Sistema.Bombas[i].Caudal = value < 0 ? value > margen_error ? 0 : value : value;

                    //2.- altura
                    descricion = "Altura";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(bombaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_HEADLOSS, ref value);
                    Sistema.Bombas[i].AlturaManometrica = value < 0 ? value > margen_error ? 0 : value : value;

                    //3.- Estado
                    descricion = "Estado";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(bombaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_STATUS, ref value);
                    // A status reading above 0.1 gives "OPEN", and anything else gives "CLOSE".
                    // For example, 3 gives "OPEN" and 0 gives "CLOSE".
                    Sistema.Bombas[i].Estado = value > 0.1 ? "OPEN" : "CLOSE";

                    //6.- Calidad
                    descricion = "Calidad";
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(bombaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_LINKQUAL, ref value);
                    Sistema.Bombas[i].Calidad = value < 0 ? value > margen_error ? 0 : value : value;

                    //4.- Pedidas de carga
                    descricion = "Perdidas de carga";
                    // EN_HEADLOSS is read a second time, so AlturaManometrica and
                    // PerdidasUnitarias receive the same value.
                    err = ZennoZa.EPANET.Epanet.ENgetlinkvalue(bombaIndex, (int)MileLio.SPE.ElementosFisicos.PropiedadesEPA.EPA_ValoresDeArco.EN_HEADLOSS, ref value);
                    Sistema.Bombas[i].PerdidasUnitarias = value < 0 ? value > margen_error ? 0 : value : value;

                    // The pump labels are rebuilt after all the readings are stored.
                    Sistema.Bombas[i].EtiquetaSuperior.Texto.Contenido = EBomba.GenerarTextoEtiquetaSuperior(Sistema.Bombas[i]);
                    Sistema.Bombas[i].EtiquetaInferior.Texto.Contenido = EBomba.GenerarTextoEtiquetaInferior(Sistema.Bombas[i]);

                }
            }
            catch (Exception ex)
            {
                VerError(ex, "[" + descricion + "]EPA[" + err.ToString() + "]");
            }
        }

        public static void ErroresEpanet(int codigo)
        {
        }
        #endregion
    }
}
