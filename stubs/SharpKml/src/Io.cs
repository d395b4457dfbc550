// Stand-in for SharpKml.Core (not served by any registry here): reading KML text and KMZ archives, writing KML files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using SharpKml.Dom;

namespace SharpKml.Base
{
    /// <summary>Reads KML text into elements; Root is the top element (a Kml for a KML document).</summary>
    public sealed class Parser
    {
        internal static readonly XNamespace Ns = "http://www.opengis.net/kml/2.2";

        public Element Root { get; private set; }

        public void Parse(TextReader input, bool namespaces) => Root = Leer(XDocument.Load(input).Root);

        public void Parse(Stream input, bool namespaces) => Root = Leer(XDocument.Load(input).Root);

        public void ParseString(string xml, bool namespaces) => Root = Leer(XDocument.Parse(xml).Root);

        private static string Texto(XElement e, string nombre) => e.Elements().FirstOrDefault(x => x.Name.LocalName == nombre)?.Value;

        private static CoordinateCollection Coordenadas(XElement e)
        {
            var texto = Texto(e, "coordinates") ?? "";
            return new CoordinateCollection(texto.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(t =>
            {
                var v = t.Split(',').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                return v.Length > 2 ? new Vector(v[1], v[0], v[2]) : new Vector(v[1], v[0]);
            }));
        }

        /// <summary>Builds the element for a KML tag and its known children; unknown tags are skipped.</summary>
        private static Element Leer(XElement e)
        {
            Element r;
            switch (e.Name.LocalName)
            {
                case "kml": r = new Kml(); break;
                case "Document": r = new Document(); break;
                case "Folder": r = new Folder(); break;
                case "Placemark": r = new Placemark(); break;
                case "MultiGeometry": r = new MultipleGeometry(); break;
                case "Point": return new Dom.Point { Coordinate = Coordenadas(e).FirstOrDefault() };
                case "LineString": return new Dom.LineString { Coordinates = Coordenadas(e) };
                case "Polygon":
                    var anillo = e.Elements().FirstOrDefault(x => x.Name.LocalName == "outerBoundaryIs")?.Elements().FirstOrDefault(x => x.Name.LocalName == "LinearRing");
                    return new Dom.Polygon { OuterBoundary = new OuterBoundary { LinearRing = new LinearRing { Coordinates = anillo == null ? new CoordinateCollection() : Coordenadas(anillo) } } };
                default: return null;
            }
            if (r is Dom.Feature f)
            {
                f.Name = Texto(e, "name");
                var d = Texto(e, "description");
                if (d != null) f.Description = new Description { Text = d };
            }
            foreach (var hijo in e.Elements().Select(Leer).Where(h => h != null)) r.Children.Add(hijo);
            return r;
        }
    }

    /// <summary>Writes elements as KML text.</summary>
    public sealed class Serializer
    {
        private static XName N(string nombre) => Parser.Ns + nombre;

        private static string Coordenadas(IEnumerable<Vector> v) => string.Join(" ", v.Select(p =>
            string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.Longitude, p.Latitude) + (p.Altitude.HasValue ? "," + p.Altitude.Value.ToString(CultureInfo.InvariantCulture) : "")));

        internal static XElement Escribir(Element e)
        {
            switch (e)
            {
                case Kml k:
                    var raiz = new XElement(N("kml"), k.Prefixes.Select(p => new XAttribute(XNamespace.Xmlns + p.Key, p.Value)));
                    raiz.Add(k.Children.Select(Escribir));
                    return raiz;
                case Dom.Feature f:
                    var x = new XElement(N(f is Placemark ? "Placemark" : f is Folder ? "Folder" : "Document"));
                    if (f.Name != null) x.Add(new XElement(N("name"), f.Name));
                    if (f.Description != null) x.Add(new XElement(N("description"), f.Description.Text));
                    x.Add(f.Children.Select(Escribir));
                    return x;
                case Dom.Point p:
                    return new XElement(N("Point"),
                        p.Extrude.HasValue ? new XElement(N("extrude"), p.Extrude.Value ? 1 : 0) : null,
                        p.AltitudeMode.HasValue ? new XElement(N("altitudeMode"), char.ToLowerInvariant(p.AltitudeMode.Value.ToString()[0]) + p.AltitudeMode.Value.ToString().Substring(1)) : null,
                        new XElement(N("coordinates"), Coordenadas(new[] { p.Coordinate })));
                case Dom.LineString l:
                    return new XElement(N("LineString"), new XElement(N("coordinates"), Coordenadas(l.Coordinates)));
                case Dom.Polygon g:
                    return new XElement(N("Polygon"), new XElement(N("outerBoundaryIs"), new XElement(N("LinearRing"), new XElement(N("coordinates"), Coordenadas(g.OuterBoundary.LinearRing.Coordinates)))));
                default:
                    return new XElement(N("MultiGeometry"), e.Children.Select(Escribir));
            }
        }
    }
}

namespace SharpKml.Engine
{
    public static class ElementExtensions
    {
        /// <summary>The element and all elements below it, depth first.</summary>
        public static IEnumerable<Element> Flatten(this Element element) => new[] { element }.Concat(element.Children.SelectMany(Flatten));
    }

    public sealed class KmlFile
    {
        private KmlFile(Element root) { Root = root; }

        public Element Root { get; }

        public static KmlFile Create(Element root, bool duplicates) => new KmlFile(root);

        public static KmlFile Load(TextReader reader)
        {
            var parser = new Base.Parser();
            parser.Parse(reader, true);
            return new KmlFile(parser.Root);
        }

        public void Save(Stream stream)
        {
            var documento = new XDocument(new XDeclaration("1.0", "utf-8", null), Base.Serializer.Escribir(Root));
            documento.Save(stream);
        }
    }

    /// <summary>A KMZ archive: a zip holding a KML document (doc.kml, or else its first .kml entry).</summary>
    public sealed class KmzFile
    {
        private readonly ZipArchive archivo;

        private KmzFile(ZipArchive archivo) { this.archivo = archivo; }

        public static KmzFile Open(Stream stream) => new KmzFile(new ZipArchive(stream, ZipArchiveMode.Read, true));

        /// <summary>The archive's KML document, parsed; null when it holds none.</summary>
        public KmlFile GetDefaultKmlFile()
        {
            var texto = ReadKml();
            return texto == null ? null : KmlFile.Load(new StringReader(texto));
        }

        public string ReadKml()
        {
            var entrada = archivo.GetEntry("doc.kml") ?? archivo.Entries.FirstOrDefault(e => e.FullName.EndsWith(".kml", StringComparison.OrdinalIgnoreCase));
            if (entrada == null) return null;
            using (var lector = new StreamReader(entrada.Open())) return lector.ReadToEnd();
        }
    }
}
