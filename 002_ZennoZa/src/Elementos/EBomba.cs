/*
 * Builds, stores, redraws and renames pump links in a pressurized system, each joining two node
 * elements found either at a line's endpoints or by stored id. The create methods assemble one
 * pump from its parts: a polyline, an upper and a lower dimension label each holding a text,
 * usually a scaled block at the segment midpoint, and the Bomba record that points to all of them
 * under the system's id. Each builder that generates or reuses a name adds it to
 * Sistema.IdsElementosT, and GenerarIdElemento reads that list on the next call. The save, update
 * and delete methods pass those same parts through the repositories of ServicioDatosSP. The
 * drawing methods hand off to Dibujos.DibujosBombas.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using ObjectId = LiteDB.ObjectId;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZennoZa.Elementos
{
    /// <summary>
    /// Holds only static helpers. BuscarElementoC, GenerarIdElemento, CrearBase, CrearBloque,
    /// Center, CenterAngle, Point3d_Tuple and VerError are called without qualification and are not
    /// declared in this class, so they are reached through EElementoT.
    /// </summary>
    public class EBomba : EElementoT
    {
        /// <summary>
        /// Turns each line into a pump between the nodes found at its two endpoints. A line whose
        /// endpoints do not both match a node is reported on the command line and left out, so the
        /// result can be shorter than Trazos, and an empty input gives an empty list. These pumps
        /// get no block, a fixed Diametro of 300 and no hydraulic defaults.
        /// </summary>
        public static List<Bomba> CrearBombas(List<Line> Trazos, Sistema Sistema)
        {
            var Bombas = new List<Bomba>();
            ObjectId idP;
            var idED = Variables.ModuloSistemasPresurizados + "_" + Sistema.Nombre + "_EstiloDimension";

            foreach (var Trazo in Trazos)
            {
                // Makes a new id on every pass, even for lines that are later skipped. The pump
                // takes it as its Id, and its texts and dimensions take it as IdPadre, which ties
                // them to the pump.
                idP = ObjectId.NewObjectId();

                // Matches each endpoint to a node element by position. The test below needs both
                // lookups to return a node, otherwise the whole line is skipped.
                var CInicial = BuscarElementoC(Trazo.StartPoint, Sistema);
                var CFinal = BuscarElementoC(Trazo.EndPoint, Sistema);

                if (CFinal != null && CInicial != null)
                {
                    // Generates the name from the system's starting id and its list of used ids.
                    // The name is added to that list at the end of this branch, so the next line
                    // in the loop is named against a list that already contains it.
                    var Nombre = GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);

                    var coordInicio = new CoordinateZ(Trazo.StartPoint.X, Trazo.StartPoint.Y, Trazo.StartPoint.Z);
                    var coordFin = new CoordinateZ(Trazo.EndPoint.X, Trazo.EndPoint.Y, Trazo.EndPoint.Z);

                    // Builds a two-point NetTopologySuite line string that gives the length and,
                    // through ToText as WKT, the stored Geometria. For example, a line from
                    // (0,0,0) to (3,4,0) has a length of 5.
                    var geo = new LineString(new Coordinate[] { coordInicio, coordFin });

                    var Long = geo.Length;

                    // When the schematic-length option is on, every pump gets a length of 1000
                    // whatever its drawn size, so the 5 above becomes 1000.
                    if (Sistema.Opciones.UsarLongitudEsquematica)
                        Long = 1000;

                    // The vertices are the matched nodes' circle centres, while Geometria keeps
                    // the raw line endpoints, so the two can differ slightly. Unlike the labels,
                    // this polyline takes the system as its parent.
                    var PL = new Polilinea
                    {
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = Sistema.Id,
                        Proyectar = false,
                        Vertices = new[] {
                            CInicial.Circulo.Centro,
                            CFinal.Circulo.Centro }
                        ,
                        Geometria = geo.ToText()
                    };

                    // The upper text starts as "[]". The lower text carries the generated name,
                    // for example "[N: P-7]".
                    var TBloque = new Texto
                    {
                        Contenido = "[]",
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = idP
                    };
                    var TTag = new Texto
                    {
                        Contenido = "[N: " + Nombre + "]",
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = idP
                    };
                    // Both dimensions run from the start node's centre to the end node's centre,
                    // with the dimension line placed at the start centre. The upper one takes its
                    // gap from the upper style's Dimtad and holds the "[]" text. The lower one,
                    // built next, does the same with the lower style and the name text.
                    var DTB = new MileLio.AutoCAD.Dimension
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = idP,
                        IdGranPadre = Sistema.Id,
                        PuntoInicial = CInicial.Circulo.Centro,
                        PuntoFinal = CFinal.Circulo.Centro,
                        DimLinePoint = CInicial.Circulo.Centro,
                        Dimgap = Sistema.EstiloDimension_Superior.Dimtad,
                        FechaCreacion = DateTime.Now,
                        Texto = TBloque,
                        EstiloDimension = Sistema.EstiloDimension_Superior
                    };

                    var DT = new MileLio.AutoCAD.Dimension
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = idP,
                        IdGranPadre = Sistema.Id,
                        PuntoInicial = CInicial.Circulo.Centro,
                        PuntoFinal = CFinal.Circulo.Centro,
                        DimLinePoint = CInicial.Circulo.Centro,
                        Dimgap = Sistema.EstiloDimension_Inferior.Dimtad,
                        FechaCreacion = DateTime.Now,
                        Texto = TTag,
                        EstiloDimension = Sistema.EstiloDimension_Inferior
                    };

                    // Bloque is left null for pumps built here. Among the delete paths, only
                    // EliminarBombas skips a null block.
                    var Tramo = new Bomba
                    {
                        Inicial = CInicial.Id,
                        Final = CFinal.Id,
                        FechaCreacion = DateTime.Now,
                        IdPadre = Sistema.Id,
                        Bloque = null,
                        Id = idP,
                        Polilinea = PL,
                        EtiquetaSuperior = DTB,
                        EtiquetaInferior = DT,
                        Nombre = Nombre,
                        Longitud = Long,
                        Diametro = 300
                    };

                    // Adds the pump to the result and registers its name right away, so the next
                    // iteration's GenerarIdElemento sees it.
                    Bombas.Add(Tramo);
                    Sistema.IdsElementosT.Add(Nombre);
                }
                else
                    Interaction.WriteLine("Error en la comparacion de puntos");
            }
            return Bombas;
        }

        /// <summary>
        /// Builds a single pump from one line with the same endpoint matching as CrearBombas. It
        /// writes a message and returns null when either endpoint has no node. Unlike the list
        /// version, it adds a block and fills the hydraulic fields with defaults.
        /// </summary>
        public static Bomba CrearBomba(Line Trazo, Sistema Sistema)
        {
            Bomba Tramo = null;

            // idT becomes the pump's Id and the IdPadre of every part built below, including the
            // polyline.
            var idT = ObjectId.NewObjectId();
            var idED = Variables.ModuloSistemasPresurizados + "_" + Sistema.Nombre + "_EstiloDimension";

            var CInicial = BuscarElementoC(Trazo.StartPoint, Sistema);
            var CFinal = BuscarElementoC(Trazo.EndPoint, Sistema);

            if (CFinal != null && CInicial != null)
            {
                var Nombre = GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);

                var coordInicio = new CoordinateZ(Trazo.StartPoint.X, Trazo.StartPoint.Y, Trazo.StartPoint.Z);
                var coordFin = new CoordinateZ(Trazo.EndPoint.X, Trazo.EndPoint.Y, Trazo.EndPoint.Z);

                var geo = new LineString(new Coordinate[] { coordInicio, coordFin });

                // The centroid of a two-point line string is its midpoint, so (0,0) to (3,4) gives
                // (1.5, 2). Z is forced to 0, so the block base point lies on the XY plane
                // whatever the endpoint heights.
                var CenterBomba = new Point3d(geo.Centroid.X, geo.Centroid.Y, 0);
                var Long = geo.Length;

                #region dibujo
                // Builds a Line that is used here only for its Angle, which becomes the block
                // rotation. A segment from (0,0) to (0,10) gives π/2 radians.
                var dibujo = NoDraw.Line(Trazo.StartPoint, Trazo.EndPoint);
                #endregion dibujo

                // The schematic override runs after the midpoint and angle are taken, so it
                // changes only Longitud, not where the block sits.
                if (Sistema.Opciones.UsarLongitudEsquematica)
                    Long = 1000;

                // Places the pump symbol at the midpoint, turned to follow the segment and scaled
                // by Sistema.EscalaDeBomba. The block is named after the pump and parented to it.
                var Bloque = new Bloque
                {
                    Escala = Sistema.EscalaDeBomba,
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idT,
                    Nombre = Nombre,
                    OrigenDWG = "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPBomba.dwg",
                    NombreBloque = "HTPSPBomba",
                    Proyectar = false,
                    Rotacion = dibujo.Angle,
                    PuntoBase = Point3d_Tuple(CenterBomba),
                };

                var PL = new Polilinea
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idT,
                    Proyectar = false,
                    Vertices = new[] {
                            CInicial.Circulo.Centro,
                            CFinal.Circulo.Centro }
                    ,
                    Geometria = geo.ToText()
                };

                var TBloque = new Texto
                {
                    Contenido = "[]",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idT
                };
                var TTag = new Texto
                {
                    Contenido = "[N: " + Nombre + "]",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idT
                };
                var DTB = new MileLio.AutoCAD.Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idT,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = CInicial.Circulo.Centro,
                    PuntoFinal = CFinal.Circulo.Centro,
                    DimLinePoint = CInicial.Circulo.Centro,
                    Dimgap = Sistema.EstiloDimension_Superior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = TBloque,
                    EstiloDimension = Sistema.EstiloDimension_Superior
                };

                var DT = new MileLio.AutoCAD.Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idT,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = CInicial.Circulo.Centro,
                    PuntoFinal = CFinal.Circulo.Centro,
                    DimLinePoint = CInicial.Circulo.Centro,
                    Dimgap = Sistema.EstiloDimension_Inferior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = TTag,
                    EstiloDimension = Sistema.EstiloDimension_Inferior
                };

                // Every hydraulic quantity starts at 0 with state "OPEN". The curves and price
                // pattern come from the system defaults, the pattern from
                // Opciones.PatronPredeterminado and the diameter from Opciones.DiametroEstatico.
                Tramo = new Bomba
                {
                    FechaCreacion = DateTime.Now,
                    IdPadre = Sistema.Id,
                    Inicial = CInicial.Id,
                    Final = CFinal.Id,
                    Bloque = Bloque,
                    Descripcion = " ",
                    Id = idT,
                    Polilinea = PL,
                    EtiquetaSuperior = DTB,
                    EtiquetaInferior = DT,
                    Nombre = Nombre,
                    Longitud = Long,
                    AlturaManometrica = 0,
                    Calidad = 0,
                    Caudal = 0,
                    Diametro = Sistema.Opciones.DiametroEstatico,
                    Estado = "OPEN",
                    Etiqueta = " ",
                    Patron = Sistema.Opciones.PatronPredeterminado,
                    PatronDePrecios = Sistema.PatronPorDefecto,
                    Potencia = 0,
                    VelocidadRelativa = 0,
                    PrecioEnergia = 0,
                    CurvaCaracteristica = Sistema.CurvaPorDefecto,
                    CurvaDeRend = Sistema.CurvaPorDefecto
                };

                // The name is registered only on success, so a failed lookup leaves IdsElementosT
                // unchanged.
                Sistema.IdsElementosT.Add(Nombre);
            }
            else
                Interaction.WriteLine("Error en la comparacion de puntos");

            return Tramo;
        }
        /// <summary>
        /// Builds a pump along a path of several points between two given nodes. CrearBase supplies
        /// the id, name, polyline, labels, length and links, and this method adds the pump block
        /// and copies those values into a Bomba.
        /// </summary>
        public static Bomba CrearBomba(ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
        {
            var Base = CrearBase(Inicial, Final, Puntos, Sistema);

            // Replaces the base label texts: the upper one becomes " - " and the lower one shows
            // the id, for example "[ID: P-7]".
            Base.EtiquetaSuperior.Texto.Contenido = " - ";
            Base.EtiquetaInferior.Texto.Contenido = "[ID: " + Base.Nombre + "]";

            // Takes the block's rotation and position from the whole point list rather than from
            // only its first and last points.
            var angle = CenterAngle(Puntos);
            var polynomioNotDraw = NoDraw.Pline(Puntos.ToArray());
            var Tramocenter = Center(Puntos);

            // The block's parent is the base id, which the new Bomba also takes as its Id, and its
            // grandparent is the system.
            var Bloque = CrearBloque(
                    "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPBomba.dwg",
                    "HTPSPBomba",
                    Tramocenter,
                    angle,
                    Sistema.EscalaDeBomba,
                    Base.Id,
                    Sistema.Id);

            // Estado is the first entry of VariablesSP.EPA_ESTADOS_BOMBAS and IndexEPANET starts
            // at 0. Patron here comes from Sistema.PatronPorDefecto, whereas the line-based
            // builders use Opciones.PatronPredeterminado.
            var Tramo = new Bomba
            {
                AlturaManometrica = 0,
                Bloque = Bloque,
                Calidad = 0,
                Caudal = 0,
                CurvaCaracteristica = Sistema.CurvaPorDefecto,
                CurvaDeRend = Sistema.CurvaPorDefecto,
                Descripcion = "",
                Diametro = Sistema.Opciones.DiametroEstatico,
                Estado = VariablesSP.EPA_ESTADOS_BOMBAS[0],
                Etiqueta = "",
                EtiquetaInferior = Base.EtiquetaInferior,
                EtiquetaSuperior = Base.EtiquetaSuperior,
                FechaCreacion = Base.FechaCreacion,
                Final = Base.Final,
                Id = Base.Id,
                IdPadre = Base.IdPadre,
                IndexEPANET = 0,
                Inicial = Base.Inicial,
                Longitud = Base.Longitud,
                Nombre = Base.Nombre,
                Patron = Sistema.PatronPorDefecto,
                PatronDePrecios = Sistema.PatronPorDefecto,
                Polilinea = Base.Polilinea,
                Potencia = 0,
                PrecioEnergia = 0,
                VelocidadRelativa = 0
            };

            return Tramo;
        }
        /// <summary>
        /// Builds a straight pump between two given nodes, using their circle centres as endpoints.
        /// It writes a message and returns null if either node is null. Its lower label adds the
        /// length to the name.
        /// </summary>
        public static Bomba CrearBombaOLD(ElementoC Inicial, ElementoC Final, Sistema Sistema)
        {
            Bomba Tramo = null;

            var idP = ObjectId.NewObjectId();
            var idED = Variables.ModuloSistemasPresurizados + "_" + Sistema.Nombre + "_EstiloDimension";

            if (Final != null && Inicial != null)
            {
                var Nombre = GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);

                // Circulo.Centro is a three-part tuple read as X, Y and Z through Item1, Item2 and
                // Item3.
                var coordInicio = new CoordinateZ(
                    Inicial.Circulo.Centro.Item1,
                    Inicial.Circulo.Centro.Item2,
                    Inicial.Circulo.Centro.Item3
                    );
                var coordFin = new CoordinateZ(
                    Final.Circulo.Centro.Item1,
                    Final.Circulo.Centro.Item2,
                    Final.Circulo.Centro.Item3
                    );

                var geo = new LineString(new Coordinate[] { coordInicio, coordFin });

                var CenterBomba = new Point3d(geo.Centroid.X, geo.Centroid.Y, 0);
                var Long = geo.Length;

                #region dibujo
                // The line from centre to centre is used only to read its Angle for the block
                // rotation.
                var dibujo = NoDraw.Line(
                    new Point3d(
                        coordInicio.X,
                        coordInicio.Y,
                        coordInicio.Z),
                    new Point3d(
                        coordFin.X,
                        coordFin.Y,
                        coordFin.Z));
                #endregion dibujo

                if (Sistema.Opciones.UsarLongitudEsquematica)
                    Long = 1000;

                var Bloque = new Bloque
                {
                    Escala = Sistema.EscalaDeBomba,
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idP,
                    Nombre = Nombre,
                    OrigenDWG = "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPBomba.dwg",
                    NombreBloque = "HTPSPBomba",
                    Proyectar = false,
                    Rotacion = dibujo.Angle,
                    PuntoBase = Point3d_Tuple(CenterBomba),
                };

                var PL = new Polilinea
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idP,
                    Proyectar = false,
                    Vertices = new[] { Inicial.Circulo.Centro, Final.Circulo.Centro }
                    ,
                    Geometria = geo.ToText()
                };

                var TBloque = new Texto
                {
                    Contenido = "[]",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idP
                };
                // The length is formatted with "N2" in the current culture. With the schematic
                // option and an en-US culture this gives "[N: P-7][L: 1,000.00]".
                var TTag = new Texto
                {
                    Contenido = "[N: " + Nombre + "]" +
                    "[L: " + Long.ToString("N2") + "]",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idP
                };
                var DTB = new MileLio.AutoCAD.Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idP,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = Inicial.Circulo.Centro,
                    PuntoFinal = Final.Circulo.Centro,
                    DimLinePoint = Inicial.Circulo.Centro,
                    Dimgap = Sistema.EstiloDimension_Superior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = TBloque,
                    EstiloDimension = Sistema.EstiloDimension_Superior
                };

                var DT = new MileLio.AutoCAD.Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idP,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = Inicial.Circulo.Centro,
                    PuntoFinal = Final.Circulo.Centro,
                    DimLinePoint = Inicial.Circulo.Centro,
                    Dimgap = Sistema.EstiloDimension_Inferior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = TTag,
                    EstiloDimension = Sistema.EstiloDimension_Inferior
                };

                Tramo = new Bomba
                {
                    FechaCreacion = DateTime.Now,
                    IdPadre = Sistema.Id,
                    Inicial = Inicial.Id,
                    Final = Final.Id,
                    Bloque = Bloque,
                    Descripcion = " ",
                    Id = idP,
                    Polilinea = PL,
                    EtiquetaSuperior = DTB,
                    EtiquetaInferior = DT,
                    Nombre = Nombre,
                    Longitud = Long,
                    AlturaManometrica = 0,
                    Calidad = 0,
                    Caudal = 0,
                    Diametro = Sistema.Opciones.DiametroEstatico,
                    Estado = "OPEN",
                    Etiqueta = " ",
                    Patron = Sistema.Opciones.PatronPredeterminado,
                    PatronDePrecios = Sistema.PatronPorDefecto,
                    Potencia = 0,
                    VelocidadRelativa = 0,
                    PrecioEnergia = 0,
                    CurvaCaracteristica = Sistema.CurvaPorDefecto,
                    CurvaDeRend = Sistema.CurvaPorDefecto
                };

                Sistema.IdsElementosT.Add(Nombre);
            }
            else
                Interaction.WriteLine("Error en la comparacion de puntos");
            
            return Tramo;
        }
        /// <summary>
        /// Rebuilds an existing pump from the node ids it stores. It keeps the old Id and Nombre
        /// and copies every hydraulic field, but recomputes the geometry, block, polyline and
        /// labels. There is no schematic override here, so Longitud is always the measured distance
        /// between the node centres. It returns null with a message if either id no longer finds a
        /// node.
        /// </summary>
        public static Bomba CrearBombaDeBomba(Sistema Sistema, Bomba BombaOLD)
        {
            Bomba Tramo = null;

            var idP = BombaOLD.Id;
            var idED = Variables.ModuloSistemasPresurizados + "_" + Sistema.Nombre + "_EstiloDimension";

            // Looks up each node by the id stored in the old pump, not by position, so the pump
            // follows its nodes wherever they have moved.
            var CInicial = BuscarElementoC(Sistema, BombaOLD.Inicial);
            var CFinal = BuscarElementoC(Sistema, BombaOLD.Final);

            if (CFinal != null && CInicial != null)
            {
                // Reuses the old name instead of generating one, so the label and block name stay
                // the same.
                var Nombre = BombaOLD.Nombre;

                var coordInicio = new CoordinateZ(
                    CInicial.Circulo.Centro.Item1,
                    CInicial.Circulo.Centro.Item2,
                    CInicial.Circulo.Centro.Item3
                    );
                var coordFin = new CoordinateZ(
                    CFinal.Circulo.Centro.Item1,
                    CFinal.Circulo.Centro.Item2,
                    CFinal.Circulo.Centro.Item3
                    );

                var geo = new LineString(new Coordinate[] { coordInicio, coordFin });

                var CenterBomba = new Point3d(geo.Centroid.X, geo.Centroid.Y, 0);
                var Long = geo.Length;

                #region dibujo
                var dibujo = NoDraw.Line(
                    new Point3d(
                        coordInicio.X,
                        coordInicio.Y,
                        coordInicio.Z),
                    new Point3d(
                        coordFin.X,
                        coordFin.Y,
                        coordFin.Z));
                #endregion dibujo

                // The block, polyline, texts and dimensions all get new ids on each rebuild. Only
                // the pump keeps its old Id, which the parts take as IdPadre.
                var Bloque = new Bloque
                {
                    Escala = Sistema.EscalaDeBomba,
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idP,
                    Nombre = Nombre,
                    OrigenDWG = "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPBomba.dwg",
                    NombreBloque = "HTPSPBomba",
                    Proyectar = false,
                    Rotacion = dibujo.Angle,
                    PuntoBase = Point3d_Tuple(CenterBomba),
                };

                var PL = new Polilinea
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idP,
                    Proyectar = false,
                    Vertices = new[] {
                        CInicial.Circulo.Centro,
                        CFinal.Circulo.Centro }
                    ,
                    Geometria = geo.ToText()
                };

                var TBloque = new Texto
                {
                    Contenido = "[]",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idP
                };
                // The lower label shows the name and the measured length, for example "[N: P-7][L:
                // 5.00]" for a 5-unit span.
                var TTag = new Texto
                {
                    Contenido = "[N: " + Nombre + "]" +
                    "[L: " + Long.ToString("N2") + "]",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idP
                };
                var DTB = new MileLio.AutoCAD.Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idP,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = CInicial.Circulo.Centro,
                    PuntoFinal = CFinal.Circulo.Centro,
                    DimLinePoint = CInicial.Circulo.Centro,
                    Dimgap = Sistema.EstiloDimension_Superior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = TBloque,
                    EstiloDimension = Sistema.EstiloDimension_Superior
                };

                var DT = new MileLio.AutoCAD.Dimension
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idP,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = CInicial.Circulo.Centro,
                    PuntoFinal = CFinal.Circulo.Centro,
                    DimLinePoint = CInicial.Circulo.Centro,
                    Dimgap = Sistema.EstiloDimension_Inferior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = TTag,
                    EstiloDimension = Sistema.EstiloDimension_Inferior
                };

                // Copies the hydraulic data and the EPANET index from the old pump. Its links,
                // length, labels and FechaCreacion come from this rebuild.
                Tramo = new Bomba
                {
                    AlturaManometrica = BombaOLD.AlturaManometrica,
                    Bloque = Bloque,
                    Calidad = BombaOLD.Calidad,
                    Caudal = BombaOLD.Caudal,
                    CurvaCaracteristica = BombaOLD.CurvaCaracteristica,
                    CurvaDeRend = BombaOLD.CurvaDeRend,
                    Descripcion = BombaOLD.Descripcion,
                    Diametro = BombaOLD.Diametro,
                    Estado = BombaOLD.Estado,
                    Etiqueta = BombaOLD.Etiqueta,
                    EtiquetaInferior = DT,
                    EtiquetaSuperior = DTB,
                    FechaCreacion = DateTime.Now,
                    Final = CFinal.Id,
                    Id = idP,
                    IdPadre = Sistema.Id,
                    IndexEPANET = BombaOLD.IndexEPANET,
                    Inicial = CInicial.Id,
                    Longitud = Long,
                    Nombre = Nombre,
                    Patron = BombaOLD.Patron,
                    PatronDePrecios = BombaOLD.PatronDePrecios,
                    Polilinea = PL,
                    Potencia = BombaOLD.Potencia,
                    PrecioEnergia = BombaOLD.PrecioEnergia,
                    VelocidadRelativa = BombaOLD.VelocidadRelativa
                };

                // Adds the reused name to the system's id list, as the other builders do with
                // their new names.
                Sistema.IdsElementosT.Add(Nombre);
            }
            else
                Interaction.WriteLine("Error en la comparacion de puntos");

            return Tramo;
        }

        /// <summary>
        /// Writes the polyline, both texts, both dimensions and the block, then the pump that
        /// references them. It returns the value of the pump repository's Crear. Bloque is passed
        /// as it stands, including the null set by CrearBombas.
        /// </summary>
        public static Bomba GuardarBomba(ServicioDatosSP SD, Bomba Bomba)
        {
            SD.RepositorioPolilinea.Crear(Bomba.Polilinea);
            SD.RepositorioTextoSistema.Crear(Bomba.EtiquetaSuperior.Texto);
            SD.RepositorioTextoSistema.Crear(Bomba.EtiquetaInferior.Texto);
            SD.RepositorioDimension.Crear(Bomba.EtiquetaSuperior);
            SD.RepositorioDimension.Crear(Bomba.EtiquetaInferior);
            SD.RepositorioBloque.Crear(Bomba.Bloque);

            return SD.RepositorioBomba.Crear(Bomba);
        }
        /// <summary>
        /// Works in passes by kind: every polyline, then every upper text, and so on, with the
        /// pumps last. If a call throws partway, earlier kinds are stored for all pumps and later
        /// kinds for none. It returns the input list, not the repository results.
        /// </summary>
        public static List<Bomba> GuardarBombas(ServicioDatosSP SD, List<Bomba> Bombas)
        {
            Bombas.ForEach(x => SD.RepositorioPolilinea.Crear(x.Polilinea));
            Bombas.ForEach(x => SD.RepositorioTextoSistema.Crear(x.EtiquetaSuperior.Texto));
            Bombas.ForEach(x => SD.RepositorioTextoSistema.Crear(x.EtiquetaInferior.Texto));
            Bombas.ForEach(x => SD.RepositorioDimension.Crear(x.EtiquetaSuperior));
            Bombas.ForEach(x => SD.RepositorioDimension.Crear(x.EtiquetaInferior));
            Bombas.ForEach(x => SD.RepositorioBloque.Crear(x.Bloque));
            Bombas.ForEach(x => SD.RepositorioBomba.Crear(x));
            return Bombas;
        }
        /// <summary>
        /// Estado records how far the update got before an exception. "0" means the polyline
        /// failed, "1" the upper text, "2" the lower text, "3" the upper dimension, "4" the lower
        /// dimension, "5" the block and "6" the pump record. VerError receives that stage and the
        /// method returns null. Nothing here undoes the updates that had already gone through.
        /// </summary>
        public static Bomba ActualizarBomba(ServicioDatosSP SD, Bomba Bomba)
        {
            var Estado = "0";
            try
            {
                SD.RepositorioPolilinea.Actualizar(Bomba.Polilinea);
                Estado = "1";
                SD.RepositorioTextoSistema.Actualizar(Bomba.EtiquetaSuperior.Texto);
                Estado = "2";
                SD.RepositorioTextoSistema.Actualizar(Bomba.EtiquetaInferior.Texto);
                Estado = "3";
                SD.RepositorioDimension.Actualizar(Bomba.EtiquetaSuperior);
                Estado = "4";
                SD.RepositorioDimension.Actualizar(Bomba.EtiquetaInferior);
                Estado = "5";
                SD.RepositorioBloque.Actualizar(Bomba.Bloque);
                Estado = "6";
                SD.RepositorioBomba.Actualizar(Bomba);
                return Bomba;
            }
            catch (Exception EX)
            {
                VerError(EX, Estado);
            }

            return null;
        }
        /// <summary>
        /// Uses the same pass-by-kind order as GuardarBombas but has no catch, so an exception
        /// leaves the earlier passes applied and goes to the caller.
        /// </summary>
        public static List<Bomba> ActualizarBombas(ServicioDatosSP SD, List<Bomba> Bombas)
        {
            Bombas.ForEach(x => SD.RepositorioPolilinea.Actualizar(x.Polilinea));
            Bombas.ForEach(x => SD.RepositorioTextoSistema.Actualizar(x.EtiquetaSuperior.Texto));
            Bombas.ForEach(x => SD.RepositorioTextoSistema.Actualizar(x.EtiquetaInferior.Texto));
            Bombas.ForEach(x => SD.RepositorioDimension.Actualizar(x.EtiquetaSuperior));
            Bombas.ForEach(x => SD.RepositorioDimension.Actualizar(x.EtiquetaInferior));
            Bombas.ForEach(x => SD.RepositorioBloque.Actualizar(x.Bloque));
            Bombas.ForEach(x => SD.RepositorioBomba.Actualizar(x));
            return Bombas;
        }

        /// <summary>
        /// Deletes by id the two dimensions, the block and the pump record. Bloque.Id is read, so
        /// the pump must have a block, which pumps from CrearBombas do not.
        /// </summary>
        public static void EliminarBomba(ServicioDatosSP SD, Bomba Bomba)
        {
            SD.RepositorioDimension.Eliminar(Bomba.EtiquetaSuperior.Id);
            SD.RepositorioDimension.Eliminar(Bomba.EtiquetaInferior.Id);
            SD.RepositorioBloque.Eliminar(Bomba.Bloque.Id);
            SD.RepositorioBomba.Eliminar(Bomba.Id);
        }
        /// <summary>
        /// Besides the dimensions, blocks and pumps, this also deletes each pump's polyline and
        /// both label texts. A Bloque is removed only when it is not null, so pumps from
        /// CrearBombas can pass through here.
        /// </summary>
        public static void EliminarBombas(ServicioDatosSP SD, List<Bomba> Bombas)
        {
            Bombas.ForEach(x => SD.RepositorioPolilinea.Eliminar(x.Polilinea.Id));
            Bombas.ForEach(x => SD.RepositorioTextoSistema.Eliminar(x.EtiquetaSuperior.Texto.Id));
            Bombas.ForEach(x => SD.RepositorioTextoSistema.Eliminar(x.EtiquetaInferior.Texto.Id));
            Bombas.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaSuperior.Id));
            Bombas.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaInferior.Id));
            Bombas.Where(x => x.Bloque != null).ToList().ForEach(x => SD.RepositorioBloque.Eliminar(x.Bloque.Id));
            Bombas.ForEach(x => SD.RepositorioBomba.Eliminar(x.Id));
        }

        /// <summary>
        /// Each drawing method builds a new DibujosBombas bound to SD and Sistema, so no drawing
        /// state carries over from one call to the next.
        /// </summary>
        public static Bomba DibujarBomba(ServicioDatosSP SD, Bomba Bomba, Sistema Sistema)
        {
            var DB = new Dibujos.DibujosBombas(SD, Sistema);
            return DB.DibujarBomba(Bomba);
        }
        /// <summary>
        /// Returns what DibujosBombas.DibujarBombas gives back for the whole list.
        /// </summary>
        public static List<Bomba> DibujarBombas(ServicioDatosSP SD, List<Bomba> Bombas, Sistema Sistema)
        {
            var DB = new Dibujos.DibujosBombas(SD, Sistema);
            return DB.DibujarBombas(Bombas);
        }

        /// <summary>
        /// Refreshes the drawn entities of one pump after its stored parts or label texts change,
        /// as EditarNumeracion does.
        /// </summary>
        public static void ActualizarDibujoBomba(ServicioDatosSP SD, Bomba Bomba, Sistema Sistema)
        {
            var DB = new Dibujos.DibujosBombas(SD, Sistema);
            DB.ActualizarDibujoBomba(Bomba);
        }
        public static void ActualizarDibujoBombas(ServicioDatosSP SD, List<Bomba> Bombas, Sistema Sistema)
        {
            var DB = new Dibujos.DibujosBombas(SD, Sistema);
            DB.ActualizarDibujosBombas(Bombas);
        }

        /// <summary>
        /// Removes the drawing of one pump through the same helper and leaves its stored records
        /// alone. EliminarBomba handles those.
        /// </summary>
        public static void EliminarDibujoBomba(ServicioDatosSP SD, Bomba Bomba, Sistema Sistema)
        {
            Dibujos.DibujosBombas DB = new Dibujos.DibujosBombas(SD, Sistema);
            DB.EliminarDibujoBomba(Bomba);
        }
        public static void EliminarDibujoBombas(ServicioDatosSP SD, List<Bomba> Bombas, Sistema Sistema)
        {
            Dibujos.DibujosBombas DB = new Dibujos.DibujosBombas(SD, Sistema);
            DB.EliminarDibujosBombas(Bombas);
        }

        /// <summary>
        /// Shows "-" when the flow is NaN, otherwise two decimals in the current culture followed
        /// by "lps". For example, 12.5 gives "[C: 12.50lps]".
        /// </summary>
        public static string GenerarTextoEtiquetaSuperior(Bomba Bomba)
        {
            var Caudal = double.IsNaN(Bomba.Caudal) ? "-" : Bomba.Caudal.ToString("N2") + "lps"; 
            return "[C: " + Caudal + "]";
        }
        /// <summary>
        /// Builds the lower label from the current name, diameter and power. Diametro 300, Nombre
        /// "P-7" and Potencia 0 give "[ID: P-7] [D: 300mm] [P: 0]".
        /// </summary>
        public static string GenerarTextoEtiquetaInferior(Bomba Bomba)
        {
            var DiaS = Bomba.Diametro.ToString() + "mm";
            return "[ID: " + Bomba.Nombre + "] [D: " + DiaS + "] [P: " + Bomba.Potencia.ToString() + "]";
        }

        /// <summary>
        /// Renames a pump. It swaps the old name for the new one in the system's id list, and it
        /// sets Nombre before rebuilding the lower label because that text reads Nombre. It then
        /// redraws, stores the pump, and finally stores the system so that the saved id list
        /// matches. A failure in ActualizarBomba is only logged there, so the system update at the
        /// end still runs.
        /// </summary>
        public static void EditarNumeracion(ServicioDatosSP SD, string Nombre, Bomba Tuberia, Sistema Sistema)
        {
            Sistema.IdsElementosT.Remove(Tuberia.Nombre);
            Sistema.IdsElementosT.Add(Nombre);
            Tuberia.Nombre = Nombre;
            Tuberia.EtiquetaInferior.Texto.Contenido = GenerarTextoEtiquetaInferior(Tuberia);
            ActualizarDibujoBomba(SD, Tuberia, Sistema);
            ActualizarBomba(SD, Tuberia); 
            SD.RepositorioSistema.Actualizar(Sistema);
        }
    }
}
