/*
 * Builds valve records for a pressurised network from drawn lines or point lists that join two
 * connection elements (ElementoC), and persists, draws, edits and deletes them. Each creator looks
 * up the end elements, derives a length and a rotation, and assembles a polyline, two dimension
 * labels with their texts and, in most variants, a block, all tied to the valve id through
 * IdPadre. The valve name comes from EElemento.GenerarIdElemento and is registered in
 * Sistema.IdsElementosT, a list shared by every creator and by EditarNumeracion. Storage writes go
 * through the ServicioDatosSP repositories, and drawing is handed to a DibujosValvulas built per
 * call, so callers normally create, then save, then draw.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Dreambuild.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using System;
using System.Collections.Generic;
using System.Linq;
using Bloque = MileLio.AutoCAD.Bloque;
using LiteDB;
using ObjectId = LiteDB.ObjectId;
using NetTopologySuite.Geometries;
using LineString = NetTopologySuite.Geometries.LineString;
using Polilinea = MileLio.Topografia.Geometrias.Polilinea;
using Texto = MileLio.AutoCAD.Texto;
using Dimension = MileLio.AutoCAD.Dimension;
using RalmeRio;
using GALDANEXCommon;
using ZennoZa.Dibujos;
using Autodesk.AutoCAD.Internal;
using System.Dynamic;
using Autodesk.AutoCAD.Runtime;
using DATA = GALDANEXCommon.VariablesSP;

namespace ZennoZa.Elementos
{
    /// <summary>
    /// All members are static helpers; none holds state of its own, and every change they make
    /// lands on the Sistema, the Valvula objects or the repositories passed in.
    /// </summary>
    public class EValvula : EElementoT
    {

        /// <summary>
        /// Builds one valve per line, but only for lines whose start and end points both resolve to
        /// an ElementoC; other lines print a message and are skipped, so the result can be shorter
        /// than Trazos, and an empty input gives an empty list. Bloque is left null on every valve
        /// built here.
        /// </summary>
        public static List<Valvula> CrearValvulas(List<Autodesk.AutoCAD.DatabaseServices.Line> Trazos, Sistema Sistema)
        {
            List<Valvula> valvulas = new List<Valvula>();
            ObjectId idElemento;
            string nombreEstilo = Variables.ModuloSistemasPresurizados + "_" + Sistema.Nombre + "_EstiloDimension";

            foreach (var l in Trazos)
            {
                // A fresh id is drawn for every line before the lookup, so a skipped line just
                // discards it; the same id becomes IdPadre of the texts and dimensions, which is
                // what links them back to the valve.
                idElemento = ObjectId.NewObjectId();

                // Both ends are looked up by point in the system, so a line must start and end
                // where connection elements sit for it to count.
                ElementoC inicialT = EElemento.BuscarElementoC(l.StartPoint, Sistema);
                ElementoC finalT = EElemento.BuscarElementoC(l.EndPoint, Sistema);

                if (finalT != null && inicialT != null)
                {
                    // The name is added to Sistema.IdsElementosT only at the end of a successful
                    // iteration, so the next line's call already gets the updated list.
                    var id = EElemento.GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);

                    var inicio = new CoordinateZ(l.StartPoint.X, l.StartPoint.Y, l.StartPoint.Z);
                    var fin = new CoordinateZ(l.EndPoint.X, l.EndPoint.Y, l.EndPoint.Z);

                    var puntos = new Coordinate[]
                    {
                        inicio,
                        fin,

                    };

                    // NetTopologySuite measures Length in the XY plane, so Z is ignored; a line
                    // from (0,0,0) to (3,4,10) gives 5.
                    var lineString = new LineString(puntos);
                    var longitud = lineString.Length;

                    // With the schematic option on, every valve gets a length of 1000 whatever its
                    // drawn size.
                    if (Sistema.Opciones.UsarLongitudEsquematica) { longitud = 1000; }

                    // The vertices are the circle centres of the matched elements, while Geometria
                    // is the WKT of the raw line ends, so the two match only when the line was
                    // drawn exactly on the centres. Here the polyline is parented to the system
                    // id.
                    var polilinea = new Polilinea()
                    {
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = Sistema.Id,
                        Proyectar = false,
                        Vertices = new Tuple<double, double, double>[]
                        {
                            inicialT.Circulo.Centro,
                            finalT.Circulo.Centro,
                        },
                        Geometria = lineString.ToText()
                    };


                    // The upper label text starts as a " - " placeholder.
                    var textoSE = new Texto()
                    {
                        Contenido = " - ",
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = idElemento

                    };
                    // This variant prefixes the lower label with "[N: "; the other creators and
                    // GenerarTextoEtiquetaInferior use "[ID: ", and EditarNumeracion rewrites it
                    // in that form.
                    var textoIE = new Texto()
                    {
                        Contenido = "[N: " + id + "]",
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = idElemento
                    };


                    // Both dimensions span the two element centres with the dimension line
                    // anchored on the start centre; they differ only in style and text, and Dimgap
                    // comes from the style's Dimtad cast to double.
                    var dimSE = new Dimension()
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = idElemento,
                        IdGranPadre = Sistema.Id,
                        PuntoInicial = inicialT.Circulo.Centro,
                        PuntoFinal = finalT.Circulo.Centro,
                        DimLinePoint = inicialT.Circulo.Centro,
                        Dimgap = (double)Sistema.EstiloDimension_Superior.Dimtad,
                        FechaCreacion = DateTime.Now,
                        Texto = textoSE,
                        EstiloDimension = Sistema.EstiloDimension_Superior,
                    };
                    var dimIE = new Dimension()
                    {
                        Id = ObjectId.NewObjectId(),
                        IdPadre = idElemento,
                        IdGranPadre = Sistema.Id,
                        PuntoInicial = inicialT.Circulo.Centro,
                        PuntoFinal = finalT.Circulo.Centro,
                        DimLinePoint = inicialT.Circulo.Centro,
                        Dimgap = (double)Sistema.EstiloDimension_Inferior.Dimtad,
                        FechaCreacion = DateTime.Now,
                        Texto = textoIE,
                        EstiloDimension = Sistema.EstiloDimension_Inferior,
                    };

                    // Hydraulic fields start at fixed defaults: EstadoFijo "NONE", zero Consigna
                    // and loss coefficient, and the diameter fixed in the system options.
                    var valvula = new Valvula()
                    {
                        Inicial = inicialT.Id,
                        Final = finalT.Id,
                        FechaCreacion = DateTime.Now,
                        IdPadre = Sistema.Id,
                        Bloque = null,
                        Id = idElemento,
                        Polilinea = polilinea,
                        EtiquetaSuperior = dimSE,
                        EtiquetaInferior = dimIE,
                        Nombre = id,
                        Longitud = longitud,
                        Diametro = Sistema.Opciones.DiametroEstatico,
                        EstadoFijo = "NONE",
                        Consigna = 0,
                        CoeficienteDePerdidas = 0,
                        Tipo = "PRV",
                    };

                    valvulas.Add(valvula);
                    // Registering the name here is what lets later GenerarIdElemento calls see it
                    // as taken.
                    Sistema.IdsElementosT.Add(id);
                }
                else { Interaction.WriteLine("Error en la comparacion de puntos"); }

                
            }

            return valvulas;
        }
        /// <summary>
        /// Single-line version that also builds a block symbol. It returns null when either end has
        /// no ElementoC, so callers must check the result before saving or drawing.
        /// </summary>
        public static Valvula CrearValvula(Autodesk.AutoCAD.DatabaseServices.Line Trazo, Sistema Sistema)
        {
            Valvula valvula = null;
            ObjectId idElemento;
            string nombreEstilo = Variables.ModuloSistemasPresurizados + "_" + Sistema.Nombre + "_EstiloDimension";

                // The id is drawn before the lookup even though a failed lookup returns null and
                // never uses it.
                idElemento = ObjectId.NewObjectId();

                ElementoC inicialT = EElemento.BuscarElementoC(Trazo.StartPoint, Sistema);
                ElementoC finalT = EElemento.BuscarElementoC(Trazo.EndPoint, Sistema);

                if (finalT != null && inicialT != null)
                {
                    var id = EElemento.GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);

                    var inicio = new CoordinateZ(Trazo.StartPoint.X, Trazo.StartPoint.Y, Trazo.StartPoint.Z);
                    var fin = new CoordinateZ(Trazo.EndPoint.X, Trazo.EndPoint.Y, Trazo.EndPoint.Z);

                    var puntos = new Coordinate[]
                    {
                        inicio,
                        fin,

                    };

                    var lineString = new NetTopologySuite.Geometries.LineString(puntos);
                    // The centroid of a two-point line is its midpoint, with Z forced to 0;
                    // (0,0)-(10,4) gives (5,2,0), which becomes the block's base point.
                    var centro = new Point3d(lineString.Centroid.X, lineString.Centroid.Y, 0);


                    var longitud = lineString.Length;
                    // NoDraw builds the Line in memory only; it is used solely for its Angle, the
                    // radians from the X axis in the XY plane, so (0,0)-(0,5) gives about 1.571.
                    var linea = Dreambuild.AutoCAD.NoDraw.Line(Trazo.StartPoint, Trazo.EndPoint);

                    if(Sistema.Opciones.UsarLongitudEsquematica) { longitud = 1000; }

                    // The block symbol comes from a fixed DWG path and block name, is scaled by
                    // Sistema.EscalaDeValvula, rotated to follow the line and placed at the
                    // midpoint so it sits centred on the segment.
                    var bloque = new Bloque()
                    {
                        Escala = Sistema.EscalaDeValvula,
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = idElemento,
                        Nombre = id,
                        OrigenDWG = "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPValvula.dwg",
                        NombreBloque = "HTPSPValvula",
                        Proyectar = false,
                        Rotacion = linea.Angle,

                        PuntoBase = EElemento.Point3d_Tuple(centro),
                    };

                    // Unlike CrearValvulas, the polyline here is parented to the valve id.
                    var polilinea =new Polilinea()
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento,
                    Proyectar = false,
                    Vertices = new Tuple<double, double, double>[]
                    {
                            inicialT.Circulo.Centro,
                            finalT.Circulo.Centro,
                    },
                    Geometria = lineString.ToText()
                };


                var textoSE = new Texto()
                    {
                        Contenido = " - ",
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = idElemento

                    };
                    // Lower label carries only the name at creation; GenerarTextoEtiquetaInferior
                    // adds the diameter when labels are regenerated.
                    var textoIE = new Texto()
                    {
                        Contenido = "[ID: " + id + "]",
                        FechaCreacion = DateTime.Now,
                        Id = ObjectId.NewObjectId(),
                        IdGranPadre = Sistema.Id,
                        IdPadre = idElemento
                    };


                    var dimSE = new Dimension()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idElemento,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = inicialT.Circulo.Centro,
                    PuntoFinal = finalT.Circulo.Centro,
                    DimLinePoint = inicialT.Circulo.Centro,
                    Dimgap = (double)Sistema.EstiloDimension_Superior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = textoSE,
                    EstiloDimension = Sistema.EstiloDimension_Superior,
                };
                    var dimIE = new Dimension()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idElemento,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = inicialT.Circulo.Centro,
                    PuntoFinal = finalT.Circulo.Centro,
                    DimLinePoint = inicialT.Circulo.Centro,
                    Dimgap = (double)Sistema.EstiloDimension_Inferior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = textoIE,
                    EstiloDimension = Sistema.EstiloDimension_Inferior,
                };

                     // The valve reuses the same idElemento that every child got as IdPadre, which
                     // keeps the parent links consistent.
                     valvula = new Valvula()
                     {
                    Inicial = inicialT.Id,
                    Final = finalT.Id,
                    FechaCreacion = DateTime.Now,
                    IdPadre = Sistema.Id,
                    Bloque = bloque,
                    Id = idElemento,
                    Polilinea = polilinea,
                    EtiquetaSuperior = dimSE,
                    EtiquetaInferior = dimIE,
                    Nombre = id,
                    Longitud = longitud,
                    Diametro = Sistema.Opciones.DiametroEstatico,
                    Descripcion = "",
                    EstadoFijo = "NONE",
                    Consigna = 0,
                    CoeficienteDePerdidas = 0,
                    Tipo = "PRV",
                     };

                    // The name is registered only on the success path, so a null result leaves
                    // IdsElementosT unchanged.
                    Sistema.IdsElementosT.Add(id);
                }
                else { Interaction.WriteLine("Error en la comparacion de puntos"); }
             
            return valvula;
        }

        /// <summary>
        /// Builds a valve along an arbitrary point path between two given elements, taking the
        /// shared fields (ids, labels, polyline, length, ends, dates) from CrearBase and then
        /// adding the block and valve-specific values.
        /// </summary>
        public static Valvula CrearValvula(ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
        {
            var infoBase = CrearBase(Inicial, Final, Puntos, Sistema);
            // The label contents are set after CrearBase so this valve's upper text is the " - "
            // placeholder and the lower one shows its name.
            infoBase.EtiquetaSuperior.Texto.Contenido = " - ";
            infoBase.EtiquetaInferior.Texto.Contenido = "[ID: " + infoBase.Nombre + "]";

            // Rotation and placement come from the point list, so the symbol follows the path
            // rather than the straight line between the two element centres.
            var angle = CenterAngle(Puntos);
            var linea = Dreambuild.AutoCAD.NoDraw.Pline(Puntos.ToArray());
            var centro = Center(Puntos);
            // The block is parented to the valve id from the base record and grandparented to the
            // system, with the valve scale from the system.
            var bloque = CrearBloque("C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPValvula.dwg", "HTPSPValvula", centro, angle, Sistema.EscalaDeValvula, infoBase.Id, Sistema.Id);

            // Flow, velocity, losses, quality and EPANET index all start at 0, EstadoFijo takes
            // the third entry of the shared state table, and Vertices starts as an empty list.
            var valvula =new Valvula()
            {
                Bloque = bloque,
                   Calidad = 0,
                   Caudal = 0,
                    CoeficienteDePerdidas = 0,
                     Consigna = 0,
                     Descripcion = "",
                      Diametro = Sistema.Opciones.DiametroEstatico,
                      EstadoFijo = DATA.EPA_ESTADOS_VALVULAS[2],
                       Etiqueta = "",
                       EtiquetaInferior = infoBase.EtiquetaInferior,
                       EtiquetaSuperior = infoBase.EtiquetaSuperior,
                       FechaCreacion = infoBase.FechaCreacion,
                       Final = infoBase.Final,
                       Id = infoBase.Id,
                       IdPadre = infoBase.IdPadre,
                     IndexEPANET = 0,
                       Inicial = infoBase.Inicial,
                       Longitud = infoBase.Longitud,
                       Nombre = infoBase.Nombre,
                        Perdidas = 0,
                         Polilinea = infoBase.Polilinea,
                        Tipo = "PRV",
                        Velocidad = 0,
                        Vertices = new List<Tuple<double, double>>()
            };

            return valvula;
        }
        /// <summary>
        /// Path variant that builds every part inline: the length runs along all of Puntos, the
        /// rotation follows the straight line between the two element centres, and the block sits
        /// at the polyline's centre. It returns null when either element is null.
        /// </summary>
        public static Valvula CrearValvulaOLD(ElementoC Inicial, ElementoC Final, List<Point3d> Puntos, Sistema Sistema)
        {
            Valvula valvula = null;
            ObjectId idElemento;
            string nombreEstilo = Variables.ModuloSistemasPresurizados + "_" + Sistema.Nombre + "_EstiloDimension";

            idElemento = ObjectId.NewObjectId();

            if (Final != null && Inicial != null)
            {
                var id = EElemento.GenerarIdElemento(Sistema.IdInicialT, Sistema.IdsElementosT);

                var inicio = new CoordinateZ(Inicial.Circulo.Centro.Item1, Inicial.Circulo.Centro.Item2, Inicial.Circulo.Centro.Item3);
                var fin = new CoordinateZ(Final.Circulo.Centro.Item1, Final.Circulo.Centro.Item2, Final.Circulo.Centro.Item3);

                // The polyline length adds up every segment in XY; points (0,0),(3,0),(3,4) give 3
                // + 4 = 7.
                var puntos = EElemento.CrarCoordinateZ(Puntos);

                var lineString = new NetTopologySuite.Geometries.LineString(puntos);


                var longitud = lineString.Length;
                // The rotation uses the chord between the element centres, not the first segment
                // of the path; centres (0,0) and (3,4) give about 0.927 radians.
                var linea = Dreambuild.AutoCAD.NoDraw.Line(new Point3d(inicio.X, inicio.Y, inicio.Z), new Point3d(fin.X, fin.Y, fin.Z));
                Polyline lineaP = Dreambuild.AutoCAD.NoDraw.Pline(Puntos.ToArray());
                // The base point comes from the library's centre of the in-memory polyline rather
                // than from the chord midpoint.
                var centro = Dreambuild.AutoCAD.Algorithms.GetCenter(lineaP);
                if(Sistema.Opciones.UsarLongitudEsquematica) { longitud = 1000; }
                var bloque = new Bloque()
                {
                    Escala = Sistema.EscalaDeValvula,
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento,
                    Nombre = id,
                    OrigenDWG = "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPValvula.dwg",
                    NombreBloque = "HTPSPValvula",
                    Proyectar = false,
                    Rotacion = linea.Angle,
                    PuntoBase = EElemento.Point3d_Tuple(centro),
                };

                // Vertices here are every point of the path, not just the two element centres.
                var polilinea = new Polilinea()
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento,
                    Proyectar = false,
                    Vertices = EElemento.Point3dToTuple(Puntos),
                    Geometria = lineString.ToText()
                };


                var textoSE = new Texto()
                {
                    Contenido = " - ",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento

                };
                var textoIE = new Texto()
                {
                    Contenido = "[ID: " + id + "]",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento
                };


                // Labels still measure the straight distance between the element centres, even
                // when the path bends.
                var dimSE = new Dimension()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idElemento,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = Inicial.Circulo.Centro,
                    PuntoFinal = Final.Circulo.Centro,
                    DimLinePoint = Inicial.Circulo.Centro,
                    Dimgap = (double)Sistema.EstiloDimension_Superior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = textoSE,
                    EstiloDimension = Sistema.EstiloDimension_Superior,
                };
                var dimIE = new Dimension()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idElemento,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = Inicial.Circulo.Centro,
                    PuntoFinal = Final.Circulo.Centro,
                    DimLinePoint = Inicial.Circulo.Centro,
                    Dimgap = (double)Sistema.EstiloDimension_Inferior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = textoIE,
                    EstiloDimension = Sistema.EstiloDimension_Inferior,
                };

                valvula = new Valvula()
                {
                    Inicial = Inicial.Id,
                    Final = Final.Id,
                    FechaCreacion = DateTime.Now,
                    IdPadre = Sistema.Id,
                    Bloque = bloque,
                    Id = idElemento,
                    Polilinea = polilinea,
                    EtiquetaSuperior = dimSE,
                    EtiquetaInferior = dimIE,
                    Nombre = id,
                    Longitud = longitud,
                    Diametro = Sistema.Opciones.DiametroEstatico,
                    Descripcion = "",
                    EstadoFijo = "NONE",
                    Consigna = 0,
                    CoeficienteDePerdidas = 0,
                    Tipo = "PRV",
                };

                Sistema.IdsElementosT.Add(id);
            }
            else { Interaction.WriteLine("Error en la comparacion de puntos"); }

            return valvula;
        }

        /// <summary>
        /// Rebuilds a valve from a stored one: it keeps the id, name and every hydraulic value,
        /// looks the end elements up again by their stored ids, and regenerates the block,
        /// polyline, texts and dimensions with new ids as a straight segment between the current
        /// centres. It returns null if either element can no longer be found.
        /// </summary>
        public static Valvula CrearValvulaDeValvula(Sistema Sistema, Valvula ValvulaOLD)
        {
            Valvula valvula = null;
            // Reusing the old id keeps the valve's identity, so the new children parent to the
            // same valve; only the children's own ids are new.
            ObjectId idElemento = ValvulaOLD.Id;

            var inicialT = EElemento.BuscarElementoC(Sistema, ValvulaOLD.Inicial);
            var finalT = EElemento.BuscarElementoC(Sistema, ValvulaOLD.Final);

            if (finalT != null && inicialT != null)
            {
                var id = ValvulaOLD.Nombre;

                var inicio = new CoordinateZ(inicialT.Circulo.Centro.Item1, inicialT.Circulo.Centro.Item2, inicialT.Circulo.Centro.Item3);
                var fin = new CoordinateZ(finalT.Circulo.Centro.Item1, finalT.Circulo.Centro.Item2, finalT.Circulo.Centro.Item3);

                var puntos = new Coordinate[]
                {
                    inicio,
                    fin,

                };

                var lineString = new LineString(puntos);
                // The block is re-centred on the midpoint between the current element centres, so
                // moved elements move the symbol too.
                var centro = new Point3d(lineString.Centroid.X, lineString.Centroid.Y, 0);

                // The schematic-length option is not applied here, so Longitud is always the XY
                // distance between the centres.
                var longitud = lineString.Length;
                var linea = Dreambuild.AutoCAD.NoDraw.Line(new Point3d(inicio.X, inicio.Y, inicio.Z), new Point3d(fin.X, fin.Y, fin.Z));

                Bloque bloque = new Bloque()
                {
                    Escala = Sistema.EscalaDeValvula,
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento,
                    Nombre = id,
                    OrigenDWG = "C:\\Program Files\\Autodesk\\ApplicationPlugins\\GALDANEX.Bundle\\Contents\\SistemasPresurizados\\HTPSPValvula.dwg",
                    NombreBloque = "HTPSPValvula",
                    Proyectar = false,
                    Rotacion = linea.Angle,
                    PuntoBase = EElemento.Point3d_Tuple(centro),
                };

                var polilinea = new Polilinea()
                {
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento,
                    Proyectar = false,
                    Vertices = new Tuple<double, double, double>[]
                    {
                        inicialT.Circulo.Centro,
                        finalT.Circulo.Centro,
                    },
                    Geometria = lineString.ToText()
                };


                var textoSE = new Texto()
                {
                    Contenido = " - ",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento

                };
                var textoIE = new Texto()
                {
                    Contenido = "[ID: " + id + "]",
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdGranPadre = Sistema.Id,
                    IdPadre = idElemento
                };


                var dimSE = new Dimension()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idElemento,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = inicialT.Circulo.Centro,
                    PuntoFinal = finalT.Circulo.Centro,
                    DimLinePoint = inicialT.Circulo.Centro,
                    Dimgap = (double)Sistema.EstiloDimension_Superior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = textoSE,
                    EstiloDimension = Sistema.EstiloDimension_Superior,
                };
                var dimIE = new Dimension()
                {
                    Id = ObjectId.NewObjectId(),
                    IdPadre = idElemento,
                    IdGranPadre = Sistema.Id,
                    PuntoInicial = inicialT.Circulo.Centro,
                    PuntoFinal = finalT.Circulo.Centro,
                    DimLinePoint = inicialT.Circulo.Centro,
                    Dimgap = (double)Sistema.EstiloDimension_Inferior.Dimtad,
                    FechaCreacion = DateTime.Now,
                    Texto = textoIE,
                    EstiloDimension = Sistema.EstiloDimension_Inferior,
                };

                // Simulation results and settings are copied from the old valve; only the
                // geometry, the labels and FechaCreacion are new.
                valvula = new Valvula()
                {
                    Bloque = bloque,
                    Calidad = ValvulaOLD.Calidad,
                    Caudal = ValvulaOLD.Caudal,
                    CoeficienteDePerdidas = ValvulaOLD.CoeficienteDePerdidas,
                    Consigna = ValvulaOLD.Consigna,
                    Descripcion = ValvulaOLD.Descripcion,
                    Diametro = ValvulaOLD.Diametro,
                    EstadoFijo = ValvulaOLD.EstadoFijo,
                    Etiqueta = ValvulaOLD.Etiqueta,
                    EtiquetaInferior = dimIE,
                    EtiquetaSuperior = dimSE,
                    FechaCreacion = DateTime.Now,
                    Final = finalT.Id,
                    Id = idElemento,
                    IdPadre = Sistema.Id,
                    IndexEPANET = ValvulaOLD.IndexEPANET,
                    Inicial = inicialT.Id,
                    Longitud = longitud,
                    Nombre = id,
                    Perdidas = ValvulaOLD.Perdidas,
                    Polilinea = polilinea,
                    Tipo = ValvulaOLD.Tipo,
                    Velocidad = ValvulaOLD.Velocidad,
                };

                // The existing name is added to IdsElementosT again after the rebuild.
                Sistema.IdsElementosT.Add(id);
            }
            else { Interaction.WriteLine("Error en la comparacion de puntos"); }

            return valvula;
        }
        /// <summary>
        /// Stores the children first (polyline, both texts, both dimensions, block) and the valve
        /// last, returning whatever the valve repository's Crear returns.
        /// </summary>
        public static Valvula GuardarValvula(ServicioDatosSP SD, Valvula Valvula)
        {
            SD.RepositorioPolilinea.Crear(Valvula.Polilinea);

            SD.RepositorioTextoSistema.Crear(Valvula.EtiquetaSuperior.Texto);
            SD.RepositorioTextoSistema.Crear(Valvula.EtiquetaInferior.Texto);

            SD.RepositorioDimension.Crear(Valvula.EtiquetaSuperior);
            SD.RepositorioDimension.Crear(Valvula.EtiquetaInferior);

            SD.RepositorioBloque.Crear(Valvula.Bloque);

            return SD.RepositorioValvula.Crear(Valvula);
        }
        /// <summary>
        /// Stores each kind of child in one pass over all valves, then the valves. No block
        /// repository call is made here, in line with CrearValvulas leaving Bloque null.
        /// </summary>
        public static List<Valvula> GuardarValvulas(ServicioDatosSP SD, List<Valvula> Valvulas)
        {
            Valvulas.ForEach(x => SD.RepositorioPolilinea.Crear(x.Polilinea));
            Valvulas.ForEach(x => SD.RepositorioTextoSistema.Crear(x.EtiquetaSuperior.Texto));
            Valvulas.ForEach(x => SD.RepositorioTextoSistema.Crear(x.EtiquetaInferior.Texto));
            Valvulas.ForEach(x => SD.RepositorioDimension.Crear(x.EtiquetaSuperior));
            Valvulas.ForEach(x => SD.RepositorioDimension.Crear(x.EtiquetaInferior));
            Valvulas.ForEach(x => SD.RepositorioValvula.Crear(x));

            return Valvulas;
        }
        /// <summary>
        /// Updates the same parts in the same order as GuardarValvula, with s recording the step
        /// reached so VerError can report where it failed.
        /// </summary>
        public static Valvula ActualizarValvula(ServicioDatosSP SD,Valvula Valvula)
        {
            string s = "0";
            // A failure stops the remaining updates: if the lower text update throws, s is "3" and
            // the dimensions, block and valve keep their stored values, yet the valve is still
            // returned.
            try
            {
                s = "1";
                SD.RepositorioPolilinea.Actualizar(Valvula.Polilinea);
                s = "2";
                SD.RepositorioTextoSistema.Actualizar(Valvula.EtiquetaSuperior.Texto);
                s = "3";
                SD.RepositorioTextoSistema.Actualizar(Valvula.EtiquetaInferior.Texto);
                s = "4";
                SD.RepositorioDimension.Actualizar(Valvula.EtiquetaSuperior);
                s = "5";
                SD.RepositorioDimension.Actualizar(Valvula.EtiquetaInferior);
                s = "6";
                SD.RepositorioBloque.Actualizar(Valvula.Bloque);
                s = "7";
                SD.RepositorioValvula.Actualizar(Valvula);
            }
            catch (System.Exception e) { VerError(e, s); }
            return Valvula;
        }
        /// <summary>
        /// Batch update without a block step or any error handling; an exception leaves the earlier
        /// passes applied for every valve and skips the rest.
        /// </summary>
        public static List<Valvula> ActualizarValvulas(ServicioDatosSP SD,List<Valvula> Valvulas)
        {
            Valvulas.ForEach(x => SD.RepositorioPolilinea.Actualizar(x.Polilinea));
            Valvulas.ForEach(x => SD.RepositorioTextoSistema.Actualizar(x.EtiquetaSuperior.Texto));
            Valvulas.ForEach(x => SD.RepositorioTextoSistema.Actualizar(x.EtiquetaInferior.Texto));
            Valvulas.ForEach(x => SD.RepositorioDimension.Actualizar(x.EtiquetaSuperior));
            Valvulas.ForEach(x => SD.RepositorioDimension.Actualizar(x.EtiquetaInferior));

            Valvulas.ForEach(x => SD.RepositorioValvula.Actualizar(x));

            return Valvulas;
        }
        /// <summary>
        /// Removes only the two dimensions, the block and the valve record by id; the polyline and
        /// the two texts are not passed to any repository here.
        /// </summary>
        public static void EliminarValvula(ServicioDatosSP SD, Valvula Valvula)
        {
            SD.RepositorioDimension.Eliminar(Valvula.EtiquetaSuperior.Id);
            SD.RepositorioDimension.Eliminar(Valvula.EtiquetaInferior.Id);

            SD.RepositorioBloque.Eliminar(Valvula.Bloque.Id);
            SD.RepositorioValvula.Eliminar(Valvula.Id);
        }
        /// <summary>
        /// Removes the polyline, both texts, both dimensions and the valve for each item, one kind
        /// at a time; no block repository call is made.
        /// </summary>
        public static void EliminarValvulas(ServicioDatosSP SD, List<Valvula> Valvulas)
        {
            Valvulas.ForEach(x => SD.RepositorioPolilinea.Eliminar(x.Polilinea.Id));

            Valvulas.ForEach(x => SD.RepositorioTextoSistema.Eliminar(x.EtiquetaSuperior.Texto.Id));
            Valvulas.ForEach(x => SD.RepositorioTextoSistema.Eliminar(x.EtiquetaInferior.Texto.Id));

            Valvulas.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaSuperior.Id));
            Valvulas.ForEach(x => SD.RepositorioDimension.Eliminar(x.EtiquetaInferior.Id));

            Valvulas.ForEach(x => SD.RepositorioValvula.Eliminar(x.Id));
        }

        /// <summary>
        /// Each drawing helper builds a new DibujosValvulas from the data service and system and
        /// hands the work to it, so no drawing state carries over between calls.
        /// </summary>
        public static Valvula DibujarValvula(ServicioDatosSP SD, Valvula Valvula, Sistema Sistema)
        {
            DibujosValvulas buscador = new DibujosValvulas(SD, Sistema);
            return buscador.DibujarValvula(Valvula);
        }
        public static List<Valvula> DibujarValvulas(ServicioDatosSP SD, List<Valvula> Valvulas, Sistema Sistema)
        {
            DibujosValvulas buscador = new DibujosValvulas(SD, Sistema);
            return buscador.DibujarValvulas(Valvulas);
        }

        /// <summary>
        /// Refreshes the drawing of one valve from its current values; EditarNumeracion calls it
        /// after changing the label text.
        /// </summary>
        public static void ActualizarDibujoValvula(ServicioDatosSP SD, Valvula Valvula,Sistema Sistema) 
        {
            DibujosValvulas buscador = new DibujosValvulas(SD, Sistema);
            buscador.ActualizarDibujoValvula(Valvula);
        }
        public static void ActualizarDibujoValvulas(ServicioDatosSP SD, List<Valvula> Valvulas,Sistema Sistema)
        {
            DibujosValvulas buscador = new DibujosValvulas(SD, Sistema);
            buscador.ActualizarDibujosValvulas(Valvulas);
        }
        /// <summary>
        /// Only the drawing is removed here; the stored records need EliminarValvula or
        /// EliminarValvulas.
        /// </summary>
        public static void EliminarDibujoValvula(ServicioDatosSP SD, Valvula Valvula, Sistema Sistema)
        {
            DibujosValvulas buscador = new DibujosValvulas(SD, Sistema);
            buscador.EliminarDibujoValvula(Valvula);
        }
        public static void EliminarDibujoValvulas(ServicioDatosSP SD, List<Valvula> Valvulas, Sistema Sistema)
        {
            DibujosValvulas buscador = new DibujosValvulas(SD, Sistema);
            buscador.EliminarDibujosValvulas(Valvulas);
        }

        //Obtener textos
        public static string GenerarTextoEtiquetaSuperior(Valvula Valvula)
        {
            // A NaN result shows as "-"; otherwise "N2" gives two decimals with the current
            // culture's grouping, so 1234.5 becomes "1,234.50lps" under an English culture.
            var caudal = double.IsNaN(Valvula.Caudal) ? "-" : Valvula.Caudal.ToString("N2") + "lps";
            var velocidad = double.IsNaN(Valvula.Velocidad) ? "-" : Valvula.Velocidad.ToString("N2") + "mps";

            // Example: flow 12.345 and velocity NaN give "[C: 12.35lps] [V: -]".
            return "[C: " + caudal + "] [V: " + velocidad + "]";
        }
        public static string GenerarTextoEtiquetaInferior(Valvula Valvula)
        {
            // The diameter is printed with no format string, so a diameter of 110 and the name "7"
            // give "[ID: 7] [D: 110mm]".
            var diametro = Valvula.Diametro.ToString() + "mm";
            return "[ID: " + Valvula.Nombre + "] [D: " + diametro + "]";
        }


        /// <summary>
        /// Renames a valve: the system's name list is updated first, then the valve name and lower
        /// label, then the drawing, the valve records and finally the system record. The new name
        /// is not checked against existing ones, and the block's own Nombre and the upper label are
        /// left as they were.
        /// </summary>
        public static void EditarNumeracion(ServicioDatosSP SD, string Nombre, Valvula Valvula,Sistema Sistema) 
        {
            // The old name is removed before the new one is added.
            Sistema.IdsElementosT.Remove(Valvula.Nombre);
            Sistema.IdsElementosT.Add(Nombre);
            Valvula.Nombre = Nombre;
            // The label is regenerated after the name changes, so it shows the new name with the
            // current diameter.
            Valvula.EtiquetaInferior.Texto.Contenido = GenerarTextoEtiquetaInferior(Valvula);
            ActualizarDibujoValvula(SD, Valvula, Sistema);
            ActualizarValvula(SD, Valvula);
            // Saving the system last persists the edited IdsElementosT, so later name generation
            // sees the change.
            SD.RepositorioSistema.Actualizar(Sistema);
        }
    }
}
