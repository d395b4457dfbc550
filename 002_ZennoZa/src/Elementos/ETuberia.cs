/*
 * Builds, stores, draws and renumbers the pipe (Tuberia) records of a network Sistema in an
 * AutoCAD drawing. The creation methods turn a traced line, or a pair of connection elements, into
 * a Tuberia. Each Tuberia owns a Polilinea and two Dimension labels, each carrying a Texto; all of
 * them point back through IdPadre to the pipe Id and through IdGranPadre to the system Id. The
 * save, update and delete methods pass those child records to the ServicioDatosSP repositories one
 * type at a time, and the drawing methods hand off to a fresh DibujosTuberias. The numbering
 * methods walk the network depth-first from a root, rename elements in visit order, refresh
 * labels, drawings and records, and store the next free number and the name list back into the
 * Sistema.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using ZennoZa.Dibujos;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Dimension = MileLio.AutoCAD.Dimension;
using ObjectId = LiteDB.ObjectId;

namespace ZennoZa.Elementos
{
    /// <summary>
    /// Holds only static helpers. Sistema.IdInicialT and Sistema.IdsElementosT are the shared state
    /// that name generation reads and that CrearTuberias and the numbering methods change.
    /// </summary>
    public class ETuberia :EElementoT
    {
        /// <summary>
        /// Converts each traced Line into a Tuberia joining the connection elements found at its
        /// two endpoints. Traces shorter than 1e-7 are skipped without a message. Traces whose ends
        /// match no element are reported and skipped, so the result can hold fewer items than
        /// Trazos, down to none for an empty input. Created pipes are not saved or drawn here.
        /// </summary>
        public static List<Tuberia> CrearTuberias(List<Line> Trazos, Sistema Sistema)
        {
            List<Tuberia> LTuberias = new List<Tuberia>();
            foreach (Line Trazo in Trazos)
            {
                // The pipe Id is made first because every child record below stores it as IdPadre.
                ObjectId IdT = ObjectId.NewObjectId();
                // Both endpoint lookups run before the length check, so they also run for traces
                // that are then skipped.
                ElementoC InicioTrazo = EElemento.BuscarElementoC(Trazo.StartPoint, Sistema);
                ElementoC FinalTrazo = EElemento.BuscarElementoC(Trazo.EndPoint, Sistema);
                if (Trazo.Length <= 0.0000001)
                    continue;

                if (FinalTrazo != null && InicioTrazo != null)
                {
                    // The name comes from the system's starting id and its list of names already
                    // in use. That list is extended at the end of each successful iteration.
                    string Nombre = EElemento.GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);
                    CoordinateZ p1 = new CoordinateZ(Trazo.StartPoint.X, Trazo.StartPoint.Y, Trazo.StartPoint.Z);
                    CoordinateZ p2 = new CoordinateZ(Trazo.EndPoint.X, Trazo.EndPoint.Y, Trazo.EndPoint.Z);
                    // The length and the stored geometry text come from the trace's own endpoints,
                    // not from the centres of the matched elements.
                    LineString LS = new LineString(new Coordinate[] { p1, p2 });
                    double Longitud = LS.Length;
                    // When schematic length is enabled, every pipe gets the same configured length
                    // no matter how long it is drawn. For example, a trace 37.2 long is stored
                    // with LongitudEsquematica.
                    if (Sistema.Opciones.UsarLongitudEsquematica)
                        Longitud = Sistema.Opciones.LongitudEsquematica;

                    // The vertices are snapped to the circle centres of the end elements, while
                    // Geometria keeps the raw trace endpoints. The two can differ when a trace
                    // ends near, but not exactly on, a centre.
                    Polilinea polilinea = new Polilinea
                    {
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = IdT,
                        Proyectar = false,
                        Vertices = new Tuple<double, double, double>[] { InicioTrazo.Circulo.Centro, FinalTrazo.Circulo.Centro },
                        Geometria = LS.ToText()
                    };

                    // The upper label text starts as the placeholder "[]";
                    // GenerarTextoEtiquetaSuperior fills in length, flow and velocity later,
                    // during numbering.
                    Texto TxtConteido = new Texto { Contenido = "[]", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdGranPadre = Sistema.Id, IdPadre = IdT };
                    // The lower label is formatted with "N2", which follows the current culture. A
                    // length of 1234.5 gives "[ID: 7] [L: 1,234.50]" under an English culture.
                    Texto TxtEtiquetaInferior = new Texto { Contenido = "[ID: " + Nombre + "] [L: " + Longitud.ToString("N2") + "]", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdGranPadre = Sistema.Id, IdPadre = IdT };

                    // Both label Dimensions span the same two centres and differ only in style and
                    // text. DimLinePoint sits on the start centre, and Dimgap uses the system's
                    // flow-direction scale.
                    Dimension Conteido = new Dimension
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = IdT,
                        IdGranPadre = Sistema.Id,
                        PuntoInicial = InicioTrazo.Circulo.Centro,
                        PuntoFinal = FinalTrazo.Circulo.Centro,
                        DimLinePoint = InicioTrazo.Circulo.Centro,
                        Dimgap = Sistema.EscalaSentidoDeFlujo,
                        FechaCreacion = DateTime.Now,
                        EstiloDimension = Sistema.EstiloDimension_Superior,
                        Texto = TxtConteido
                    };

                    // The lower label uses EstiloDimension_Inferior, so it can be placed apart
                    // from the upper one even though both have the same geometry.
                    Dimension EtiquetaInferior = new Dimension
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = IdT,
                        IdGranPadre = Sistema.Id,
                        PuntoInicial = InicioTrazo.Circulo.Centro,
                        PuntoFinal = FinalTrazo.Circulo.Centro,
                        DimLinePoint = InicioTrazo.Circulo.Centro,
                        Dimgap = Sistema.EscalaSentidoDeFlujo,
                        FechaCreacion = DateTime.Now,
                        EstiloDimension = Sistema.EstiloDimension_Inferior,
                        Texto = TxtEtiquetaInferior
                    };

                    // Roughness is fixed at 0.0015 and the initial state at "OPEN" here. The
                    // node-based CrearTuberia takes roughness from Sistema.Opciones instead.
                    Tuberia T = new Tuberia { Inicial = InicioTrazo.Id, Final = FinalTrazo.Id, FechaCreacion = DateTime.Now, IdPadre = Sistema.Id, Bloque = null, Id = IdT, Polilinea = polilinea, EtiquetaSuperior = Conteido, EtiquetaInferior = EtiquetaInferior, Nombre = Nombre, Longitud = Longitud, ClaveDiametro = Sistema.Opciones.ClaveDiametro, Diametro = Sistema.Opciones.DiametroEstatico, Rugosidad = 0.0015, EstadoInicial = "OPEN", PerdidasMenores = new List<MileLio.SPE.DTO.FactorPerdidas>() };

                    LTuberias.Add(T);
                    // Adding the name right away means the next iteration's GenerarIdElemento call
                    // gets a list that already contains it.
                    Sistema.IdsElementosT.Add(Nombre);
                }
                else
                {
                    // Reached when either endpoint has no matching connection element. No pipe is
                    // produced for that trace.
                    Interaction.WriteLine("Error en la comparacion de puntos");
                }
            }
            return LTuberias;
        }
        /// <summary>
        /// Single-trace form of CrearTuberias that returns null when either endpoint matches no
        /// element. It has no zero-length check and does not add the new name to
        /// Sistema.IdsElementosT.
        /// </summary>
        public static Tuberia CrearTuberia(Line Trazo, Sistema Sistema)
        {
            ObjectId IdT = ObjectId.NewObjectId();
            ElementoC InicioTrazo = EElemento.BuscarElementoC(Trazo.StartPoint, Sistema);
            ElementoC FinalTrazo = EElemento.BuscarElementoC(Trazo.EndPoint, Sistema);
            // The name is generated before the endpoint check, so it is computed even when the
            // method then returns null.
            string Nombre = EElemento.GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);

            // Only when both ends match does it build the geometry, labels and pipe, in the same
            // way as CrearTuberias.
            if (FinalTrazo != null && InicioTrazo != null)
            {
                CoordinateZ p1 = new CoordinateZ(Trazo.StartPoint.X, Trazo.StartPoint.Y, Trazo.StartPoint.Z);
                CoordinateZ p2 = new CoordinateZ(Trazo.EndPoint.X, Trazo.EndPoint.Y, Trazo.EndPoint.Z);
                LineString LS = new LineString(new Coordinate[] { p1, p2 });
                double Longitud = LS.Length;
                if (Sistema.Opciones.UsarLongitudEsquematica)
                    Longitud = Sistema.Opciones.LongitudEsquematica;

                Polilinea polilinea = new Polilinea
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = IdT,
                    Proyectar = false,
                    Vertices = new Tuple<double, double, double>[] { InicioTrazo.Circulo.Centro, FinalTrazo.Circulo.Centro },
                    Geometria = LS.ToText()
                };

                Texto TextoId = new Texto { Contenido = "[]", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdGranPadre = Sistema.Id, IdPadre = IdT };
                Texto TextoLongitud = new Texto { Contenido = "[ID: " + Nombre + "] [L: " + Longitud.ToString("N2") + "]", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdGranPadre = Sistema.Id, IdPadre = IdT };

                Dimension Id = new Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdT,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = InicioTrazo.Circulo.Centro,
                    PuntoFinal = FinalTrazo.Circulo.Centro,
                    DimLinePoint = InicioTrazo.Circulo.Centro,
                    Dimgap = Sistema.EscalaSentidoDeFlujo,
                    FechaCreacion = DateTime.Now,
                    EstiloDimension = Sistema.EstiloDimension_Superior,
                    Texto = TextoId
                };
                Dimension Longitud_E = new Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdT,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = InicioTrazo.Circulo.Centro,
                    PuntoFinal = FinalTrazo.Circulo.Centro,
                    DimLinePoint = InicioTrazo.Circulo.Centro,
                    Dimgap = Sistema.EscalaSentidoDeFlujo,
                    FechaCreacion = DateTime.Now,
                    EstiloDimension = Sistema.EstiloDimension_Inferior,
                    Texto = TextoLongitud
                };


                Tuberia T = new Tuberia { Inicial = InicioTrazo.Id,
                    Final = FinalTrazo.Id, FechaCreacion = DateTime.Now,
                    IdPadre = Sistema.Id, Bloque = null, Id = IdT,
                    Polilinea = polilinea, EtiquetaSuperior = Id, EtiquetaInferior = Longitud_E, Nombre = Nombre, 
                    ClaveDiametro = Sistema.Opciones.ClaveDiametro, Longitud = Longitud, Diametro = Sistema.Opciones.DiametroEstatico, Rugosidad = 0.0015, 
                    EstadoInicial = "OPEN", PerdidasMenores = new List<MileLio.SPE.DTO.FactorPerdidas>() };

                return T;
            }
            else
            {
                Interaction.WriteLine("Error en la comparacion de puntos");
                return null;
            }
        }
        /// <summary>
        /// Builds a pipe through a list of points between two given connection elements. Geometry,
        /// Id, name, labels, length and creation date all come from EElementoT.CrearBase. Hydraulic
        /// results (flow, velocity, losses, coefficients, IndexEPANET) start at zero, and the
        /// states and text fields start empty except EstadoInicial.
        /// </summary>
        public static Tuberia CrearTuberia(ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
        {
            // There is no null check on Inicial or Final here, so any such handling depends on
            // CrearBase.
            ElementoT Base = EElementoT.CrearBase(Inicial, Final, Puntos, Sistema);
            Tuberia tuberia = new Tuberia();
            tuberia.Bloque = null;
            tuberia.Calidad = 0;
            tuberia.Caudal = 0;
            tuberia.ClaveDiametro = Sistema.Opciones.ClaveDiametro;
            tuberia.CoeficienteDeFlujo = 0;
            tuberia.CoeficienteDePared = 0;
            tuberia.CoeficienteDePerdidas = 0;
            tuberia.Descripcion = "";
            tuberia.Diametro = Sistema.Opciones.DiametroEstatico;
            tuberia.EstadoFinal = "";
            tuberia.EstadoInicial = "OPEN";
            tuberia.EtiquetaInferior = Base.EtiquetaInferior;
            tuberia.Etiqueta = "";
            tuberia.EtiquetaSuperior = Base.EtiquetaSuperior;
            tuberia.FactorFriccion = 0;
            tuberia.FechaCreacion = Base.FechaCreacion;
            tuberia.Final = Base.Final;
            tuberia.Id = Base.Id;
            tuberia.IdPadre = Base.IdPadre;
            tuberia.IndexEPANET = 0;
            tuberia.Inicial = Base.Inicial;
            tuberia.Longitud = Base.Longitud;
            tuberia.Nombre = Base.Nombre;
            tuberia.PerdidasMenores = new List<MileLio.SPE.DTO.FactorPerdidas>();
            tuberia.PerdidasUnitarias = 0;
            tuberia.Polilinea = Base.Polilinea;
            // Roughness comes from the system's general coefficient option, unlike the fixed
            // 0.0015 used by the trace-based creators.
            tuberia.Rugosidad = Sistema.Opciones.CoeficneteDeRugosidadGeneral;
            tuberia.Velocidad = 0;
            tuberia.VelocidadDeReaccion = 0;
            return tuberia;

        }
        /// <summary>
        /// Older form of the node-based creator that builds everything inline. The polyline follows
        /// all of Puntos, while both label Dimensions still span only the two end centres. It
        /// returns null when either element is null.
        /// </summary>
        public static Tuberia CrearTuberiaOLD(ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
        {
            ObjectId IdT = ObjectId.NewObjectId();
            string Nombre = EElemento.GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);

            if (Final != null && Inicial != null)
            {
                Point3d PF = new Point3d(Inicial.Circulo.Centro.Item1, Inicial.Circulo.Centro.Item2, Inicial.Circulo.Centro.Item3);
                Point3d PI = new Point3d(Final.Circulo.Centro.Item1, Final.Circulo.Centro.Item2, Final.Circulo.Centro.Item3);
                // The length is measured along the whole point path, so a bent route counts longer
                // than the straight distance between the ends.
                LineString LS = new LineString(EElemento.CrarCoordinateZ(Puntos));
                double Longitud = LS.Length;
                if (Sistema.Opciones.UsarLongitudEsquematica)
                    Longitud = Sistema.Opciones.LongitudEsquematica;

                Polilinea polilinea = new Polilinea
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = IdT,
                    Proyectar = false,
                    Vertices = EElemento.Point3dToTuple(Puntos),
                    Geometria = LS.ToText()
                };

                Texto TextoId = new Texto { Contenido = "[]", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdGranPadre = Sistema.Id, IdPadre = IdT };
                Texto TextoLongitud = new Texto { Contenido = "[ID: " + Nombre + "] [L: " + Longitud.ToString("N2") + "]", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdGranPadre = Sistema.Id, IdPadre = IdT };

                Dimension Id = new Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdT,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = Inicial.Circulo.Centro,
                    PuntoFinal = Final.Circulo.Centro,
                    DimLinePoint = Inicial.Circulo.Centro,
                    Dimgap = Sistema.EscalaSentidoDeFlujo,
                    FechaCreacion = DateTime.Now,
                    EstiloDimension = Sistema.EstiloDimension_Superior,
                    Texto = TextoId
                };
                Dimension Longitud_E = new Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdT,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = Inicial.Circulo.Centro,
                    PuntoFinal = Final.Circulo.Centro,
                    DimLinePoint = Inicial.Circulo.Centro,
                    Dimgap = Sistema.EscalaSentidoDeFlujo,
                    FechaCreacion = DateTime.Now,
                    EstiloDimension = Sistema.EstiloDimension_Inferior,
                    Texto = TextoLongitud
                };

                Tuberia T = new Tuberia
                {
                    Inicial = Inicial.Id,
                    Final = Final.Id,
                    FechaCreacion = DateTime.Now,
                    IdPadre = Sistema.Id,
                    Bloque = null,
                    Id = IdT,
                    Polilinea = polilinea,
                    EtiquetaSuperior = Id,
                    ClaveDiametro = Sistema.Opciones.ClaveDiametro,
                    EtiquetaInferior = Longitud_E,
                    Nombre = Nombre,
                    Longitud = Longitud,
                    Diametro = Sistema.Opciones.DiametroEstatico,
                    Rugosidad = 0.0015,
                    EstadoInicial = "OPEN",
                    PerdidasMenores = new List<MileLio.SPE.DTO.FactorPerdidas>()
                };

                return T;
            }
            else
            {
                Interaction.WriteLine("Error en la comparacion de puntos");
                return null;
            }
        }
        /// <summary>
        /// Rebuilds a pipe from an existing one after its end elements may have moved. It keeps the
        /// same Id and Nombre, looks up the current end elements by their stored Ids, and makes a
        /// straight two-vertex polyline between their centres. It returns null when either element
        /// can no longer be found.
        /// </summary>
        public static Tuberia CrearTuberiaDeTuberia(Sistema Sistema, Tuberia TuberiaOLD)
        {
            // Reusing the old Id keeps the rebuilt pipe in place of the original in the repository
            // and keeps the child records linked to it.
            ObjectId IdT = TuberiaOLD.Id;
            ElementoC Initial = EElemento.BuscarElementoC(Sistema, TuberiaOLD.Inicial);
            ElementoC Final = EElemento.BuscarElementoC(Sistema, TuberiaOLD.Final);
            string Nombre = TuberiaOLD.Nombre;

            if (Final != null && Initial != null)
            {
                CoordinateZ p1 = new CoordinateZ(Initial.Circulo.Centro.Item1, Initial.Circulo.Centro.Item2, Initial.Circulo.Centro.Item3);
                CoordinateZ p2 = new CoordinateZ(Final.Circulo.Centro.Item1, Final.Circulo.Centro.Item2, Final.Circulo.Centro.Item3);
                LineString LS = new LineString(new Coordinate[] { p1, p2 });
                // The length is carried over from the old pipe and not measured from the new
                // centres. With schematic or earlier stored lengths, moving the nodes does not
                // change Longitud.
                double Longitud = TuberiaOLD.Longitud;

                // The polyline, texts and dimensions all get fresh Ids, so saving this pipe
                // creates new child records and leaves the old pipe's children unchanged.
                // Geometria here is the string form of LS, not ToText as in the other creators.
                Polilinea polilinea = new Polilinea
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = IdT,
                    Proyectar = false,
                    Vertices = new Tuple<double, double, double>[] { Initial.Circulo.Centro, Final.Circulo.Centro },
                    Geometria = LS + ""
                };

                // The label texts are rebuilt from scratch, so any content the old upper label
                // held is replaced by "[]" and the lower label goes back to the ID/length format.
                Texto TextoId = new Texto { Contenido = "[]", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdGranPadre = Sistema.Id, IdPadre = IdT };
                Texto TextoLongitud = new Texto { Contenido = "[ID: " + Nombre + "] [L: " + Longitud.ToString("N2") + "]", FechaCreacion = DateTime.Now, Id = ObjectId.NewObjectId(), IdGranPadre = Sistema.Id, IdPadre = IdT };

                Dimension Id = new Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdT,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = Initial.Circulo.Centro,
                    PuntoFinal = Final.Circulo.Centro,
                    DimLinePoint = Initial.Circulo.Centro,
                    Dimgap = Sistema.EscalaSentidoDeFlujo,
                    FechaCreacion = DateTime.Now,
                    EstiloDimension = Sistema.EstiloDimension_Superior,
                    Texto = TextoId
                };
                Dimension Longitud_E = new Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = IdT,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = Initial.Circulo.Centro,
                    PuntoFinal = Final.Circulo.Centro,
                    DimLinePoint = Initial.Circulo.Centro,
                    Dimgap = Sistema.EscalaSentidoDeFlujo,
                    FechaCreacion = DateTime.Now,
                    EstiloDimension = Sistema.EstiloDimension_Inferior,
                    Texto = TextoLongitud
                };


                // All hydraulic and descriptive values are copied from the old pipe. Only the
                // labels, polyline and creation date are new.
                Tuberia T = new Tuberia
                {
                    Bloque = null,
                    Calidad = TuberiaOLD.Calidad,
                    Caudal = TuberiaOLD.Caudal,
                    ClaveDiametro = TuberiaOLD.ClaveDiametro,
                    CoeficienteDeFlujo = TuberiaOLD.CoeficienteDeFlujo,
                    CoeficienteDePared = TuberiaOLD.CoeficienteDePared,
                    CoeficienteDePerdidas = TuberiaOLD.CoeficienteDePerdidas,
                    Descripcion = TuberiaOLD.Descripcion,
                    Diametro = TuberiaOLD.Diametro,
                    EstadoFinal = TuberiaOLD.EstadoFinal,
                    EstadoInicial = TuberiaOLD.EstadoInicial,
                    Etiqueta = TuberiaOLD.Etiqueta,
                    EtiquetaInferior = Longitud_E,
                    EtiquetaSuperior = Id,
                    FactorFriccion = TuberiaOLD.FactorFriccion,
                    FechaCreacion = DateTime.Now,
                    Final = TuberiaOLD.Final,
                    Id = IdT,
                    IdPadre = Sistema.Id,
                    IndexEPANET = TuberiaOLD.IndexEPANET,
                    Inicial = TuberiaOLD.Inicial,
                    Longitud = TuberiaOLD.Longitud,
                    Nombre = TuberiaOLD.Nombre,
                    PerdidasUnitarias = TuberiaOLD.PerdidasUnitarias,
                    Polilinea = polilinea,
                    Rugosidad = TuberiaOLD.Rugosidad,
                    Velocidad = TuberiaOLD.Velocidad,
                    VelocidadDeReaccion = TuberiaOLD.VelocidadDeReaccion,
                    PerdidasMenores = new List<MileLio.SPE.DTO.FactorPerdidas>()
                };
                // Minor losses go into a new list, so adding or removing entries on the rebuilt
                // pipe does not change which items the old pipe's list holds.
                foreach (MileLio.SPE.DTO.FactorPerdidas item in TuberiaOLD.PerdidasMenores)
                {
                    T.PerdidasMenores.Add(item);
                }
                return T;
            }
            else
            {
                Interaction.WriteLine("Error en la comparacion de puntos");
                return null;
            }
        }

        /// <summary>
        /// Saves one pipe's children first (polyline, both texts, then both dimensions) and the
        /// pipe last. It returns whatever the pipe repository's Crear returns.
        /// </summary>
        public static Tuberia GuardarTuberia(ServicioDatosSP SD, Tuberia Tuberia)
        {
            SD.RepositorioPolilinea.Crear(Tuberia.Polilinea);
            SD.RepositorioTextoSistema.Crear(Tuberia.EtiquetaSuperior.Texto);
            SD.RepositorioTextoSistema.Crear(Tuberia.EtiquetaInferior.Texto);
            SD.RepositorioDimension.Crear(Tuberia.EtiquetaSuperior);
            SD.RepositorioDimension.Crear(Tuberia.EtiquetaInferior);
            return SD.RepositorioTuberia.Crear(Tuberia);
        }
        /// <summary>
        /// Same save order as GuardarTuberia, but done stage by stage across the whole list. Every
        /// polyline is written before any text, and so on. It returns the input list itself.
        /// </summary>
        public static List<Tuberia> GuardarTuberias(ServicioDatosSP SD, List<Tuberia> Tuberias)
        {
            // An exception in any stage stops the rest. Earlier stages stay written for all pipes,
            // and later stages are written for none.
            Tuberias.ForEach(x=> SD.RepositorioPolilinea.Crear(x.Polilinea));
            Tuberias.ForEach(x => SD.RepositorioTextoSistema.Crear(x.EtiquetaSuperior.Texto));
            Tuberias.ForEach(x => SD.RepositorioTextoSistema.Crear(x.EtiquetaInferior.Texto));
            Tuberias.ForEach(x => SD.RepositorioDimension.Crear(x.EtiquetaSuperior));
            Tuberias.ForEach(x => SD.RepositorioDimension.Crear(x.EtiquetaInferior));
            Tuberias.ForEach(x => SD.RepositorioTuberia.Crear(x));

            return Tuberias;
        }

        /// <summary>
        /// Updates the polyline, dimensions, texts and pipe in that order. Any exception is caught
        /// and shown through VerError together with the step reached. The same Tuberia is returned
        /// whether or not the update succeeded.
        /// </summary>
        public static Tuberia ActualizarTuberia(ServicioDatosSP SD, Tuberia Tuberia)
        {
            // Paso records the last step started, so the error report shows which repository call
            // failed. For example, a failure in the lower text update reports "4".
            string Paso = "0";
            try
            {
                Paso = "1";
                SD.RepositorioPolilinea.Actualizar(Tuberia.Polilinea);
                Paso = "2";
                SD.RepositorioDimension.Actualizar(Tuberia.EtiquetaSuperior);
                Paso = "3";
                SD.RepositorioDimension.Actualizar(Tuberia.EtiquetaInferior);
                Paso = "4";
                SD.RepositorioTextoSistema.Actualizar(Tuberia.EtiquetaInferior.Texto);
                Paso = "5";
                SD.RepositorioTextoSistema.Actualizar(Tuberia.EtiquetaSuperior.Texto);
                Paso = "6";
                Paso = "7";
                SD.RepositorioTuberia.Actualizar(Tuberia);
            }
            catch (Exception ex)
            {
                // Steps before the failing one are not rolled back, so a pipe can end up with its
                // polyline updated but its record unchanged.
                EElemento.VerError(ex, Paso);
            }
            return Tuberia;
        }
        /// <summary>
        /// List form of ActualizarTuberia, stage by stage, with no try/catch. An exception reaches
        /// the caller after earlier stages have already been applied to every pipe.
        /// </summary>
        public static List<Tuberia> ActualizarTuberias(ServicioDatosSP SD, List<Tuberia> Tuberias)
        {
            Tuberias.ForEach(x => SD.RepositorioPolilinea.Actualizar(x.Polilinea));
            Tuberias.ForEach(x => SD.RepositorioTextoSistema.Actualizar(x.EtiquetaSuperior.Texto));
            Tuberias.ForEach(x => SD.RepositorioTextoSistema.Actualizar(x.EtiquetaInferior.Texto));
            Tuberias.ForEach(x => SD.RepositorioDimension.Actualizar(x.EtiquetaSuperior));
            Tuberias.ForEach(x => SD.RepositorioDimension.Actualizar(x.EtiquetaInferior));
            Tuberias.ForEach(x => SD.RepositorioTuberia.Actualizar(x));
            return Tuberias;
        }

        /// <summary>
        /// Deletes by Id in this order: both dimensions, both texts, the polyline, then the pipe
        /// record. It needs both label dimensions and their texts to be non-null.
        /// </summary>
        public static void EliminarTuberia(ServicioDatosSP SD, Tuberia Tuberia)
        {
            SD.RepositorioDimension.Eliminar(Tuberia.EtiquetaSuperior.Id);
            SD.RepositorioDimension.Eliminar(Tuberia.EtiquetaInferior.Id);
            SD.RepositorioTextoSistema.Eliminar(Tuberia.EtiquetaInferior.Texto.Id);
            SD.RepositorioTextoSistema.Eliminar(Tuberia.EtiquetaSuperior.Texto.Id);
            SD.RepositorioPolilinea.Eliminar(Tuberia.Polilinea.Id);
            SD.RepositorioTuberia.Eliminar(Tuberia.Id);
        }
        /// <summary>
        /// List form of EliminarTuberia, run stage by stage. Here polylines go first, then texts,
        /// dimensions and pipes.
        /// </summary>
        public static void EliminarTuberias(ServicioDatosSP SD, List<Tuberia> Tuberias)
        {
            Tuberias.ForEach(x => SD.RepositorioPolilinea.Eliminar(x.Polilinea.Id));
            Tuberias.ForEach(x => SD.RepositorioTextoSistema.Eliminar(x.EtiquetaSuperior.Texto.Id));
            Tuberias.ForEach(x => SD.RepositorioTextoSistema.Eliminar(x.EtiquetaInferior.Texto.Id));
            Tuberias.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaSuperior.Id));
            Tuberias.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaInferior.Id));
            Tuberias.ForEach(x => SD.RepositorioTuberia.Eliminar(x.Id));
        }



        /// <summary>
        /// Each drawing helper makes a new DibujosTuberias from SD and Sistema for that one call
        /// and hands the pipe or list to it.
        /// </summary>
        public static Tuberia DibujarTuberia(ServicioDatosSP SD, Tuberia Tuberia, Sistema Sistema)
        {
            DibujosTuberias DT = new DibujosTuberias(SD, Sistema);
            return DT.DibujarTuberia(Tuberia);
        }
        public static List<Tuberia> DibujarTuberias(ServicioDatosSP SD, List<Tuberia> Tuberias, Sistema Sistema)
        {
            DibujosTuberias DT = new DibujosTuberias(SD, Sistema);
            return DT.DibujarTuberias(Tuberias);
        }

        public static void ActualizarDibujoTuberia(ServicioDatosSP SD, Tuberia Tuberia, Sistema Sistema)
        {
            DibujosTuberias DT = new DibujosTuberias(SD, Sistema);
            DT.ActualizarDibujoTuberia(Tuberia);
        }
        public static void ActualizarDibujoTuberias(ServicioDatosSP SD, List<Tuberia> Tuberias, Sistema Sistema)
        {
            DibujosTuberias DT = new DibujosTuberias(SD, Sistema);
            DT.ActualizarDibujosTuberias(Tuberias);
        }

        public static void EliminarDibujoTuberia(ServicioDatosSP SD, Tuberia Tuberia, Sistema Sistema)
        {
            DibujosTuberias DT = new DibujosTuberias(SD, Sistema);
            DT.EliminarDibujoTuberia(Tuberia);
        }
        public static void EliminarDibujoTuberias(ServicioDatosSP SD, List<Tuberia> Tuberias, Sistema Sistema)
        {
            DibujosTuberias DT = new DibujosTuberias(SD, Sistema);
            DT.EliminarDibujosTuberias(Tuberias);
        }


        /// <summary>
        /// Builds "[L: …m] [C: …lps] [V: …mps]", putting "-" for any value that is NaN. For
        /// example, length 25.5, NaN flow and velocity 1.234 give "[L: 25.50m] [C: -] [V:
        /// 1.23mps]".
        /// </summary>
        public static string GenerarTextoEtiquetaSuperior(Tuberia Tuberia)
        {
            // NaN is tested explicitly because formatting NaN with "N2" would give the culture's
            // NaN symbol instead of a dash.
            string LTexto = double.IsNaN(Tuberia.Longitud) ? "-" : Tuberia.Longitud.ToString("N2") + "m";
            string QTexto = double.IsNaN(Tuberia.Caudal) ? "-" : Tuberia.Caudal.ToString("N2") + "lps";
            string VTexto = double.IsNaN(Tuberia.Velocidad) ? "-" : Tuberia.Velocidad.ToString("N2") + "mps";
            return "[L: " + LTexto + "] [C: " + QTexto + "] [V: " + VTexto + "]";
        }
        /// <summary>
        /// Builds "[ID: name] [D: diametermm]" with default formatting for the diameter. A pipe
        /// named "12" with diameter 110 gives "[ID: 12] [D: 110mm]".
        /// </summary>
        public static string GenerarTextoEtiquetaInferior(Tuberia Tuberia)
        {
            string DTexto = Tuberia.Diametro + "mm";
            return "[ID: " + Tuberia.Nombre + "] [D: " + DTexto + "]";
        }
        #region Numeracion                                               
        /// <summary>
        /// Renames one pipe. It swaps the name in the system's used-name list, rewrites only the
        /// lower label, redraws, saves the pipe and then saves the system. The upper label text is
        /// left unchanged.
        /// </summary>
        public static void EditarNumeracion(ServicioDatosSP SD, string Nombre, Tuberia Tuberia, Sistema Sistema)
        {
            // The old name is removed before the new one is added, so the list always holds the
            // current name and not the previous one.
            Sistema.IdsElementosT.Remove(Tuberia.Nombre);
            Sistema.IdsElementosT.Add(Nombre);
            Tuberia.Nombre = Nombre;
            Tuberia.EtiquetaInferior.Texto.Contenido = GenerarTextoEtiquetaInferior(Tuberia);
            // The drawing is refreshed before the record is saved, both using the already-changed
            // Tuberia object.
            ActualizarDibujoTuberia(SD, Tuberia, Sistema);
            ActualizarTuberia(SD, Tuberia);
            SD.RepositorioSistema.Actualizar(Sistema);
        }
        /// <summary>
        /// Public entry point for renumbering; it passes straight to the repository-backed
        /// IniciarNumeracion.
        /// </summary>
        public static void NumerarTuberias(ServicioDatosSP SD, Sistema Sistema, ElementoT Raiz, int NumeroInicial)
        {
            IniciarNumeracion(SD, Sistema, Raiz, NumeroInicial);
        }
        /// <summary>
        /// Renumbers the network depth-first from Raiz, starting at NumeroInicial. It then
        /// refreshes the labels, drawings and records of every pipe, pump and valve, and saves the
        /// next free number and the new name list into the system.
        /// </summary>
        public static void IniciarNumeracion(ServicioDatosSP SD, Sistema Sistema, ElementoT Raiz, int NumeroInicial)
        {
            // A network that is not connected stops the whole process before any name or flag
            // changes, with only a console message.
            bool RConexo = EElemento.VerificarRedConexa(Sistema);
            if (!RConexo)
            {
                Interaction.WriteLine("Existen Aristas inaccesibles, verifique su diseño");
                return;
            }

            // All visited flags are cleared so that flags left over from an earlier traversal
            // cannot block nodes in this one.
            ESistema.VisitadosFalse(Sistema);
            // The root is looked up again by Id inside Sistema, so the flags and name are set on
            // the instance that the adjacency search returns, not on the caller's object.
            Raiz = EElemento.BuscarElementoT(Sistema, Raiz.Id);
            // The root takes the first number. With NumeroInicial 1, the root becomes "1" and its
            // first unvisited neighbour "2".
            Raiz.Nombre = NumeroInicial + "";
            Raiz.Visitado = true;
            NumeroInicial++;

            //Tramo de red
            List<ElementoT> ElementosT_Nodo = EElemento.ElementosTAdyacentes(Raiz.Id, Sistema);
            // Each neighbour's subtree is numbered before the next neighbour starts, and the
            // running counter is threaded through. Neighbours already reached through an earlier
            // branch keep their number.
            foreach (ElementoT T in ElementosT_Nodo)
            {
                NumeroInicial = IniciarNumeracion(Sistema, T, NumeroInicial);
            }

            // Nuevos_IdsT collects the new names of every pipe, pump and valve. The later Clear and
            // copy store them in IdsElementosT.
            List<string> Nuevos_IdsT = new List<string>();
            foreach (Tuberia T in Sistema.Tuberias)
            {
                Nuevos_IdsT.Add(T.Nombre);
                T.EtiquetaInferior.Texto.Contenido = GenerarTextoEtiquetaInferior(T);
                T.EtiquetaSuperior.Texto.Contenido = GenerarTextoEtiquetaSuperior(T);
                ActualizarDibujoTuberia(SD, T, Sistema);
                ActualizarTuberia(SD, T);
            }

            // Pumps and valves are refreshed in the same way as pipes, through their own helper
            // classes, so their new names are shown and stored too.
            foreach (Bomba B in Sistema.Bombas)
            {
                Nuevos_IdsT.Add(B.Nombre);
                B.EtiquetaInferior.Texto.Contenido = EBomba.GenerarTextoEtiquetaInferior(B);
                B.EtiquetaSuperior.Texto.Contenido = EBomba.GenerarTextoEtiquetaSuperior(B);
                EBomba.ActualizarDibujoBomba(SD, B, Sistema);
                EBomba.ActualizarBomba(SD, B);
            }

            foreach (Valvula V in Sistema.Valvulas)
            {
                Nuevos_IdsT.Add(V.Nombre);
                V.EtiquetaInferior.Texto.Contenido = EValvula.GenerarTextoEtiquetaInferior(V);
                V.EtiquetaSuperior.Texto.Contenido = EValvula.GenerarTextoEtiquetaSuperior(V);
                EValvula.ActualizarDibujoValvula(SD, V, Sistema);
                EValvula.ActualizarValvula(SD, V);
            }


            //Actualizar Sistema con los nuevos valores.                    
            Sistema = SD.RepositorioSistema.EncontrarPorId(Sistema.Id);
            // Sistema is reloaded from the repository before this point, so the stored system gets
            // only these three changes. The next free number, one past the last number assigned,
            // becomes both the connection start option and IdInicialT.
            Sistema.Opciones.NumeroInicialDeConexiones = NumeroInicial;
            Sistema.IdInicialT = NumeroInicial;
            // The used-name list is replaced entirely by the names collected above, which drops
            // any names no longer held by a pipe, pump or valve.
            Sistema.IdsElementosT.Clear();
            Nuevos_IdsT.ForEach(x => Sistema.IdsElementosT.Add(x));
            ESistema.ActualizarSistema(SD, Sistema);
        }
        /// <summary>
        /// Recursive step of the depth-first numbering. It returns the next unused number after
        /// naming this element and everything reachable through unvisited neighbours.
        /// </summary>
        public static int IniciarNumeracion(Sistema Sistema, ElementoT Raiz, int NumeroInicial)
        {

            // An element already visited returns the counter unchanged. This stops the walk from
            // going round loops in the network forever.
            if (Raiz.Visitado) return NumeroInicial;

            //Numerar Nodos del sistema - Tramos             
            Raiz.Visitado = true;
            Raiz.Nombre = NumeroInicial + "";
            NumeroInicial++;

            // The flag is set before the neighbours are searched, so a neighbour that links back
            // to this element sees it as visited.
            List<ElementoT> ElementosT_Nodo = EElemento.ElementosTAdyacentes(Raiz.Id, Sistema);
            foreach (ElementoT T in ElementosT_Nodo)
            {
                NumeroInicial = IniciarNumeracion(Sistema, T, NumeroInicial);

            }
            // The postfix increment does not change the value returned. A leaf reached with 5 is
            // named "5" and returns 6.
            return NumeroInicial++;
        }
        #endregion
    }
}
