/*
 * Keeps the add-in's in-memory registry for one AutoCAD drawing. It holds networks, wells, pipes,
 * point flows, basins, stations, station clouds and regulation systems, each in a dictionary keyed
 * by handle string. The constructor first copies embedded block definitions into the drawing, then
 * rebuilds each top-level kind in a fixed order from the "_"-joined handle lists stored in
 * GALDANEXPropiedades. The form-based Crear methods build a new object, register it and its
 * children, and rewrite the stored list. The ObjectId overloads only register, because the
 * Recuperar methods call them while reading that list. The Borrar methods erase one object, drop
 * it from its dictionary and, for kinds with child indexes, rebuild those indexes from the objects
 * that remain; the Selecciona methods prompt for one entity and search these registries for its
 * owner.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BraroMex;
using static BraroMex.Overrules;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using static BraroMex.Catalogos;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using WinForms = System.Windows.Forms;

namespace ZenviTo
{
    /// <summary>
    /// Per-drawing state for the add-in. Each kind of object is kept in a dictionary keyed by its
    /// handle string, and the handles of the top-level objects are persisted in GALDANEXPropiedades
    /// so they can be rebuilt when the drawing is opened again.
    /// </summary>
    internal class Documento : BraroMex.Documento
    {
        /// <summary>
        /// Palette set for this document, created first in the constructor with the title "Sistemas
        /// de Regulación", before any block is loaded or any object is recovered.
        /// </summary>
        internal readonly PaletteSet PaletteSet;

        /// <summary>
        /// Layer named "GALDANEXTrazos". CrearLinea reads its Nombre. It is assigned only after
        /// every Recuperar call in the constructor has returned.
        /// </summary>
        internal readonly Capa CapaDeLosTrazos;

        /// <summary>
        /// Type name reported for this object. It uses the same "ZenviTo" prefix as the
        /// "ZenviToRed" type string that SeleccionaRedd looks for in XData.
        /// </summary>
        internal override string GALDANEXTipo => "ZenviToDocumento";

        /// <summary>
        /// Handle.Value is a long, so Convert.ToString gives its decimal digits. For example, a
        /// handle whose value is 0x1F becomes "31". This is the same decimal form that the
        /// Recuperar methods parse back with long.TryParse.
        /// </summary>
        internal override string HandlePadre => Convert.ToString(RegAppTableRecord.Handle.Value);

        /// <summary>
        /// The drawing object that stands for this document is the same RegAppTableRecord whose
        /// handle HandlePadre returns.
        /// </summary>
        internal override DBObject DBObject => RegAppTableRecord;

        /// <summary>
        /// Each get builds a new dictionary holding the five keys that the Crear, Borrar and
        /// Recuperar methods read and write through GALDANEXPropiedades. Each key starts as an
        /// empty string, and an empty stored list is exactly the case in which a Recuperar method
        /// returns at once. A new key here needs matching code elsewhere in this class, because
        /// each kind uses its key as a literal string.
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get
            {
                var Diccionario = new ObservableDictionary<string, string>();
                Diccionario.Add("Redes", string.Empty);
                Diccionario.Add("Cuencas", string.Empty);
                Diccionario.Add("Estaciones", string.Empty);
                Diccionario.Add("NubesDeEstaciones", string.Empty);
                Diccionario.Add("SistemasDeRegulacion", string.Empty);
                return Diccionario;
            }
        }

        /// <summary>
        /// Uses the one instance held by ZenviTo.Aplicacion, so every document shares the same
        /// erase protection object.
        /// </summary>
        internal override EraseProtection EraseProtection => ZenviTo.Aplicacion.EraseProtection;

        /// <summary>
        /// Top-level networks keyed by handle string. Its values' handles, joined with "_", are
        /// what gets stored under "Redes" whenever a network is created with a form or erased.
        /// </summary>
        internal readonly Dictionary<string, Red> Redes = new Dictionary<string, Red>();
        /// <summary>
        /// Flat index of the wells of every network in Redes. Both CrearRed overloads add to it,
        /// and BorrarRed clears it and refills it from the remaining networks.
        /// </summary>
        internal readonly Dictionary<string, Pozo> Pozos = new Dictionary<string, Pozo>();
        /// <summary>
        /// Flat index of the pipes of every network. It is filled and rebuilt at the same points as
        /// Pozos.
        /// </summary>
        internal readonly Dictionary<string, Tramo> Tramos = new Dictionary<string, Tramo>();
        /// <summary>
        /// Point rainfall flows attached to pipes. The ObjectId overload of CrearRed and BorrarRed
        /// fill it; the form overload of CrearRed adds nothing here.
        /// </summary>
        internal readonly Dictionary<string, Tramo.GastoPuntualPluvialClass> GastosPuntualesPluvialesEnTramos = new Dictionary<string, Tramo.GastoPuntualPluvialClass>();
        /// <summary>
        /// Basins keyed by handle string. The handles are stored under "Cuencas".
        /// </summary>
        internal readonly Dictionary<string, Cuenca> Cuencas = new Dictionary<string, Cuenca>();
        /// <summary>
        /// Holds one entry per basin: the single GastoPuntualPluvial of each basin, keyed by that
        /// flow's own handle.
        /// </summary>
        internal readonly Dictionary<string, Cuenca.GastoPuntualPluvialClass> GastosPuntualesPluvialesEnCuencas = new Dictionary<string, Cuenca.GastoPuntualPluvialClass>();
        /// <summary>
        /// Stations keyed by drawing handle. The matching catalog entry in Hidrologia.Estaciones is
        /// keyed by Clave instead, so the two dictionaries are kept in step by Clave.
        /// </summary>
        internal readonly Dictionary<string, Estacion> Estaciones = new Dictionary<string, Estacion>();
        /// <summary>
        /// Station clouds keyed by handle string. No child index is kept for their stations;
        /// SeleccionaEstacion walks each cloud's own Estaciones instead.
        /// </summary>
        internal readonly Dictionary<string, NubeDeEstaciones> NubesDeEstaciones = new Dictionary<string, NubeDeEstaciones>();
        /// <summary>
        /// Regulation systems keyed by handle string. The handles are stored under
        /// "SistemasDeRegulacion".
        /// </summary>
        internal readonly Dictionary<string, SistemaDeRegulacion> SistemasDeRegulacion = new Dictionary<string, SistemaDeRegulacion>();
        /// <summary>
        /// Wells of every regulation system, filled from each system's Pozos.Values and rebuilt in
        /// full by BorrarSistemaDeRegulacion.
        /// </summary>
        internal readonly Dictionary<string, SistemaDeRegulacion.Pozo> PozosDeRegulacion = new Dictionary<string, SistemaDeRegulacion.Pozo>();

        /// <summary>
        /// The base constructor receives the name "ZenviTo", the AutoCAD document and the command
        /// names. CargarBloques runs before any recovery, so the embedded block definitions are
        /// already in the drawing's block table when objects are rebuilt. Recovery then goes in
        /// this order: networks, basins, stations, clouds, regulation systems.
        /// </summary>
        public Documento(Autodesk.AutoCAD.ApplicationServices.Document Document, string[] Comandos) : base("ZenviTo", Document, Comandos)
        {
            PaletteSet = new PaletteSet(Document, "Sistemas de Regulación");
            CargarBloques();
            RecuperarRedes();
            RecuperarCuencas();
            RecuperarEstaciones();
            RecuperarNubeDeEstaciones();
            RecuperarSistemasDeRegulacion();
            // Created last, after all recovery has finished.
            CapaDeLosTrazos = new Capa(this, "GALDANEXTrazos");
        }

        /// <summary>
        /// Adds a circle to model space in its own transaction, committed before returning, with a
        /// default radius of 2.0. No layer is set here, and the Z of Punto is kept, unlike in
        /// CrearLinea. If the block table or the model space record cannot be obtained as the
        /// expected type, the method returns a circle that was never added to the database.
        /// </summary>
        internal Circle CrearCirculo(Point3d Punto, double Radio = 2.0)
        {
            var Circulo = new Circle();
            using (var Transaccion = Database.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                if (Transaccion.GetObject(Database.BlockTableId, OpenMode.ForRead) is not BlockTable BlockTable) return Circulo;
                // Open the Block table record Model space for write
                if (Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) is not BlockTableRecord BlockTableRecord) return Circulo;

                // Center and radius are set only after both lookups succeed, so a circle returned
                // early has neither.
                Circulo.Center = Punto;
                Circulo.Radius = Radio;

                // AppendEntity puts the circle in model space, and AddNewlyCreatedDBObject lets
                // the transaction track it. Without the Commit that follows, disposing the
                // transaction would abort the addition.
                BlockTableRecord.AppendEntity(Circulo);
                Transaccion.AddNewlyCreatedDBObject(Circulo, true);
                Transaccion.Commit();
            }
            // After the commit the circle is resident in the database, so the caller can use its
            // ObjectId.
            return Circulo;
        }

        /// <summary>
        /// Both end points are flattened to Z = 0. For example, (10, 5, 3) to (20, 5, 7) becomes
        /// (10, 5, 0) to (20, 5, 0). The line is placed on the GALDANEXTrazos layer.
        /// </summary>
        internal Line CrearLinea(Point3d PuntoInicial, Point3d PuntoFinal)
        {
            // The line is built before the transaction opens. On an early return the caller gets
            // this flattened line, which has no layer and is not in the database.
            var linea = new Line(new Point3d(PuntoInicial.X, PuntoInicial.Y, 0), new Point3d(PuntoFinal.X, PuntoFinal.Y, 0));
            using (var Transaccion = Document.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                if (Transaccion.GetObject(Database.BlockTableId, OpenMode.ForRead) is not BlockTable BlockTable) return linea;
                // Open the Block table record Model space for write
                if (Transaccion.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) is not BlockTableRecord BlockTableRecord) return linea;

                linea.Layer = CapaDeLosTrazos.Nombre; //Specifies the layer of where each and every line is going to be added
                BlockTableRecord.AppendEntity(linea);
                Transaccion.AddNewlyCreatedDBObject(linea, true);
                Transaccion.Commit();
            }
            return linea;
        }

        /// <summary>
        /// Builds a new network from the design form, the picked points and the traced lines, then
        /// registers the network, its wells and its pipes. AddIfNotExists is used throughout, so an
        /// existing key keeps its earlier object. The point flows of the pipes are not added to
        /// GastosPuntualesPluvialesEnTramos here.
        /// </summary>
        internal Red CrearRed(FormularioParaDiseñoDeRed FormularioParaConfiguracionDeRed, List<Point3d> Puntos, List<Line> Trazos)
        {
            var Red = new Red(this, FormularioParaConfiguracionDeRed, Puntos, Trazos);
            Redes.AddIfNotExists(Red.Handle, Red);
            Red.Pozos.ForEach(P => Pozos.AddIfNotExists(P.Handle, P));
            Red.Tramos.ForEach(T => Tramos.AddIfNotExists(T.Handle, T));
            // Rewrites the stored list from the whole Redes dictionary, so it now includes the new
            // network. For example, networks with handles 412 and 598 are stored as "412_598", in
            // the dictionary's enumeration order.
            GALDANEXPropiedades["Redes"] = string.Join("_", Redes.Values.Select(R => R.Handle));
            return Red;
        }

        /// <summary>
        /// Rebuilds a network that already exists in the drawing. This overload does not rewrite
        /// GALDANEXPropiedades, because it is called while that property is being read. Unlike the
        /// form overload, it also registers each pipe's point flows.
        /// </summary>
        internal Red CrearRed(ObjectId ObjectId)
        {
            var Red = new Red(this, ObjectId);
            Redes.AddIfNotExists(Red.Handle, Red);
            Red.Pozos.ForEach(P => Pozos.AddIfNotExists(P.Handle, P));
            Red.Tramos.ForEach(Tramo =>
            {
                Tramos.AddIfNotExists(Tramo.Handle, Tramo);
                // Each point flow is keyed by its own handle. If the same network is recovered
                // again, AddIfNotExists leaves the existing entries in place.
                Tramo.GastosPuntualesPluviales.ForEach(GPP => GastosPuntualesPluvialesEnTramos.AddIfNotExists(GPP.Handle, GPP));
            });
            return Red;
        }

        /// <summary>
        /// Reads the "Redes" list and rebuilds each listed network through the ObjectId overload of
        /// CrearRed. An entry that does not parse as a long, has no object in the database, or
        /// points to an erased object is skipped without notice. Because later rewrites are built
        /// from Redes, a skipped entry disappears from the stored list the next time the list is
        /// saved. For example, "412_abc_598" tries 412 and 598, and "abc" fails TryParse.
        /// </summary>
        internal void RecuperarRedes()
        {
            var Redes = new string[] { GALDANEXPropiedades["Redes"] };
            // An empty string returns here, before Split. Split would otherwise yield a single
            // empty entry, and that entry would fail TryParse.
            if (Redes[0].Length <= 0) return;
            foreach (var Red in Redes[0].Split(new char[] { '_' }))
            {
                // The three checks short-circuit. TryGetObjectId runs only on a parsed value, and
                // IsErased is read only on an ObjectId that was found.
                if (long.TryParse(Red, out var LongHandle) && Database.TryGetObjectId(new Handle(LongHandle), out var ObjectId) && !ObjectId.IsErased) CrearRed(ObjectId);
            }
        }

        /// <summary>
        /// Borra una red
        /// </summary>
        internal void BorrarRed(Red Red)
        {
            // Borrar runs first, and the Handle of the object it returns is the key removed from
            // Redes. The three child indexes are then cleared and refilled from the remaining
            // networks with Add, not AddIfNotExists, so a handle held by two remaining networks
            // throws ArgumentException. The refill also registers the point flows of networks that
            // were created through the form overload.
            Redes.RemoveIfExists(Red.Borrar().Handle);
            Pozos.Clear();
            Tramos.Clear();
            GastosPuntualesPluvialesEnTramos.Clear();
            Redes.Values.ToList().ForEach(R =>
            {
                R.Pozos.ForEach(P => Pozos.Add(P.Handle, P));
                R.Tramos.ForEach(T =>
                {
                    Tramos.Add(T.Handle, T);
                    T.GastosPuntualesPluviales.ForEach(GPP => GastosPuntualesPluvialesEnTramos.Add(GPP.Handle, GPP));
                });
            });
            // Rewrites "Redes" without the erased network. If no networks remain, string.Join over
            // nothing stores an empty string.
            GALDANEXPropiedades["Redes"] = string.Join("_", Redes.Values.Select(R => R.Handle));
        }

        /// <summary>
        /// Builds a basin from the form and the picked polyline, registers it together with its
        /// single point flow, and rewrites "Cuencas" with every basin handle joined by "_".
        /// </summary>
        internal Cuenca CrearCuenca(FormularioParaDiseñoDeCuenca FormularioParaDiseñoDeCuenca, Polyline Polyline)
        {
            var Cuenca = new Cuenca(this, FormularioParaDiseñoDeCuenca, Polyline);
            Cuencas.AddIfNotExists(Cuenca.Handle, Cuenca);
            GastosPuntualesPluvialesEnCuencas.AddIfNotExists(Cuenca.GastoPuntualPluvial.Handle, Cuenca.GastoPuntualPluvial);
            GALDANEXPropiedades["Cuencas"] = string.Join("_", Cuencas.Values.Select(C => C.Handle));
            return Cuenca;
        }

        /// <summary>
        /// Registers a basin rebuilt from the drawing and does not write "Cuencas".
        /// RecuperarCuencas calls it while that value is being read.
        /// </summary>
        internal Cuenca CrearCuenca(ObjectId ObjectId)
        {
            var Cuenca = new Cuenca(this, ObjectId);
            Cuencas.AddIfNotExists(Cuenca.Handle, Cuenca);
            GastosPuntualesPluvialesEnCuencas.AddIfNotExists(Cuenca.GastoPuntualPluvial.Handle, Cuenca.GastoPuntualPluvial);
            return Cuenca;
        }

        /// <summary>
        /// Follows the same parse-and-skip rules as RecuperarRedes, applied to the "Cuencas" list.
        /// </summary>
        internal void RecuperarCuencas()
        {
            var Cuencas = new string[] { GALDANEXPropiedades["Cuencas"] };
            if (Cuencas[0].Length <= 0) return;
            foreach (var Cuenca in Cuencas[0].Split(new char[] { '_' }))
            {
                if (long.TryParse(Cuenca, out var LongHandle) && Database.TryGetObjectId(new Handle(LongHandle), out var ObjectId) && !ObjectId.IsErased) CrearCuenca(ObjectId);
            }
        }

        /// <summary>
        /// Borra una cuenca
        /// </summary>
        internal void BorrarCuenca(Cuenca Cuenca)
        {
            // Cuencas itself loses only the erased basin. The flow index is cleared and rebuilt
            // from the remaining basins with Add, so two basins whose flows share a handle would
            // throw ArgumentException.
            Cuencas.RemoveIfExists(Cuenca.Borrar().Handle);
            GastosPuntualesPluvialesEnCuencas.Clear();
            // ToList takes a snapshot of the dictionary's pairs before ForEach walks them.
            Cuencas.ToList().ForEach(KeyValuePair => GastosPuntualesPluvialesEnCuencas.Add(KeyValuePair.Value.GastoPuntualPluvial.Handle, KeyValuePair.Value.GastoPuntualPluvial));
            // Stores the handles of the basins that remain, or an empty string when none remain.
            GALDANEXPropiedades["Cuencas"] = string.Join("_", Cuencas.Values.Select(C => C.Handle));
        }

        /// <summary>
        /// Replaces the whole set of stations. Each current station is unlinked from its
        /// municipality, removed from Hidrologia.Estaciones by Clave, and erased from the drawing.
        /// A station is then built for each entry of MisEstaciones and registered in both
        /// dictionaries. Add is used, so two entries with the same handle or the same Clave throw
        /// ArgumentException. An empty list removes every station and stores "" under "Estaciones".
        /// </summary>
        internal void CrearEstaciones(List<FormularioParaMisEstaciones.MiEstacion> MisEstaciones)
        {
            foreach (var estacion in Estaciones.Values)
            {
                // The municipality link must be removed first, because it finds the catalog object
                // through Hidrologia.Estaciones by Clave, and the next statement removes that
                // entry.
                estacion.Municipio.Estaciones.Remove(Hidrologia.Estaciones[estacion.Clave]);
                Hidrologia.Estaciones.Remove(estacion.Clave);
                estacion.Borrar();
            }
            // Cleared only after the loop, because the loop enumerates Estaciones.Values and
            // changing the dictionary during that loop would throw.
            Estaciones.Clear();
            foreach (var miEstacion in MisEstaciones)
            {
                var estacion = new Estacion(this, miEstacion);
                Estaciones.Add(estacion.Handle, estacion);
                // The catalog entry is added before the municipality link, because the next
                // statement reads it back from Hidrologia.Estaciones by Clave.
                Hidrologia.Estaciones.Add(miEstacion.Clave, new BraroMex.Hidrologia.Estacion((BraroMex.Hidrologia.Estacion)miEstacion));
                estacion.Municipio.Estaciones.Add(Hidrologia.Estaciones[miEstacion.Clave]);
            }
            // Stores the handles of the new stations, joined by "_".
            GALDANEXPropiedades["Estaciones"] = string.Join("_", Estaciones.Values.Select(E => E.Handle));
        }


        /// <summary>
        /// Rebuilds a station from the drawing and re-registers it in Hidrologia using its stored
        /// state and municipality indexes. A station whose Clave is already in
        /// Hidrologia.Estaciones (the drawing opened again) keeps that entry, once in its municipality.
        /// </summary>
        internal Estacion CrearEstacion(ObjectId ObjectId)
        {
            var Estacion = new Estacion(this, ObjectId);
            Estaciones.AddIfNotExists(Estacion.Handle, Estacion);
            // C# evaluates the constructor argument before the call, so a new catalog object is
            // always built here, even when Clave is already present. IndiceDeEstado and
            // IndiceDeMunicipio select the state and the municipality from the Hidrologia catalog.
            Hidrologia.Estaciones.AddIfNotExists(Estacion.Clave, new BraroMex.Hidrologia.Estacion(Hidrologia.Estados[Estacion.IndiceDeEstado].Municipios[Estacion.IndiceDeMunicipio], Estacion.Clave, Estacion.Nombre, Estacion.Operando, Estacion.RH, Estacion.Latitud, Estacion.Longitud, Estacion.Altitud, Estacion.RegistrosPluviales.ToList()));
            // The municipality receives whichever object Hidrologia.Estaciones now holds for this
            // Clave, which may be an entry added earlier.
            Estacion.Municipio.Estaciones.AddIfNotExists(Hidrologia.Estaciones[Estacion.Clave]);
            return Estacion;
        }

        /// <summary>
        /// Follows the same parse-and-skip rules as RecuperarRedes, applied to the "Estaciones"
        /// list, and rebuilds each station through CrearEstacion.
        /// </summary>
        internal void RecuperarEstaciones()
        {
            var Estaciones = new string[] { GALDANEXPropiedades["Estaciones"] };
            if (Estaciones[0].Length <= 0) return;
            foreach (var Estacion in Estaciones[0].Split(new char[] { '_' }))
            {
                if (long.TryParse(Estacion, out var LongHandle) && Database.TryGetObjectId(new Handle(LongHandle), out var ObjectId) && !ObjectId.IsErased) CrearEstacion(ObjectId);
            }
        }

        /// <summary>
        /// Builds a station cloud from its two forms, registers it, and rewrites
        /// "NubesDeEstaciones". No child index is updated, because the cloud's stations are reached
        /// through the cloud itself.
        /// </summary>
        internal NubeDeEstaciones CrearNubeDeEstaciones(FormularioParaDiseñoDeNubeDeEstaciones FormularioParaDiseñoDeNubeDeEstaciones, FormularioParaNubeDeEstaciones FormularioParaNubeDeEstaciones)
        {
            var NubeDeEstaciones = new NubeDeEstaciones(this, FormularioParaDiseñoDeNubeDeEstaciones, FormularioParaNubeDeEstaciones);
            NubesDeEstaciones.AddIfNotExists(NubeDeEstaciones.Handle, NubeDeEstaciones);
            GALDANEXPropiedades["NubesDeEstaciones"] = string.Join("_", NubesDeEstaciones.Values.Select(N => N.Handle));
            return NubeDeEstaciones;
        }

        /// <summary>
        /// Registers a cloud rebuilt from the drawing and does not rewrite "NubesDeEstaciones".
        /// RecuperarNubeDeEstaciones calls it while reading that value.
        /// </summary>
        internal NubeDeEstaciones CrearNubeDeEstaciones(ObjectId ObjectId)
        {
            var NubeDeEstaciones = new NubeDeEstaciones(this, ObjectId);
            NubesDeEstaciones.AddIfNotExists(NubeDeEstaciones.Handle, NubeDeEstaciones);
            return NubeDeEstaciones;
        }

        /// <summary>
        /// Reads the stored value under the key "NubesDeEstaciones" and applies the same
        /// parse-and-skip rules as RecuperarRedes.
        /// </summary>
        internal void RecuperarNubeDeEstaciones()
        {
            var NubeDeEstaciones = new string[] { GALDANEXPropiedades["NubesDeEstaciones"] };
            if (NubeDeEstaciones[0].Length <= 0) return;
            foreach (var NubeDeEstacion in NubeDeEstaciones[0].Split(new char[] { '_' }))
            {
                if (long.TryParse(NubeDeEstacion, out var LongHandle) && Database.TryGetObjectId(new Handle(LongHandle), out var ObjectId) && !ObjectId.IsErased) CrearNubeDeEstaciones(ObjectId);
            }
        }

        /// <summary>
        /// Borra una nube de estaciones
        /// </summary>
        internal void BorrarNubeDeEstaciones(NubeDeEstaciones NubeDeEstaciones)
        {
            // There is no child index to rebuild. Once the cloud leaves NubesDeEstaciones, its
            // stations are no longer found by SeleccionaEstacion or SeleccionaCuencaOEstacion.
            NubesDeEstaciones.RemoveIfExists(NubeDeEstaciones.Borrar().Handle);
            GALDANEXPropiedades["NubesDeEstaciones"] = string.Join("_", NubesDeEstaciones.Values.Select(N => N.Handle));
        }

        /// <summary>
        /// Builds a regulation system from the pre-design form and the design form, registers it
        /// along with every well in its Pozos dictionary, and rewrites "SistemasDeRegulacion".
        /// </summary>
        internal SistemaDeRegulacion CrearSistemaDeRegulacion(FormularioParaSistemaDeRegulacionPreDiseño FormularioParaSistemaDeRegulacionPreDiseño, FormularioParaDiseñoDeSistemaDeRegulacion FormularioParaDiseñoDeSistemaDeRegulacion)
        {
            var SistemaDeRegulacion = new SistemaDeRegulacion(this, FormularioParaSistemaDeRegulacionPreDiseño, FormularioParaDiseñoDeSistemaDeRegulacion);
            SistemasDeRegulacion.AddIfNotExists(SistemaDeRegulacion.Handle, SistemaDeRegulacion);
            // Pozos is a dictionary, so its Values are copied to a list to use List.ForEach.
            // AddIfNotExists keeps any well already present under the same handle.
            SistemaDeRegulacion.Pozos.Values.ToList().ForEach(P => PozosDeRegulacion.AddIfNotExists(P.Handle, P));
            GALDANEXPropiedades["SistemasDeRegulacion"] = string.Join("_", SistemasDeRegulacion.Values.Select(S => S.Handle));
            return SistemaDeRegulacion;
        }

        /// <summary>
        /// Registers a system rebuilt from the drawing and its wells, without writing the stored
        /// list.
        /// </summary>
        internal SistemaDeRegulacion CrearSistemaDeRegulacion(ObjectId ObjectId)
        {
            var SistemaDeRegulacion = new SistemaDeRegulacion(this, ObjectId);
            SistemasDeRegulacion.AddIfNotExists(SistemaDeRegulacion.Handle, SistemaDeRegulacion);
            SistemaDeRegulacion.Pozos.Values.ToList().ForEach(P => PozosDeRegulacion.AddIfNotExists(P.Handle, P));
            return SistemaDeRegulacion;
        }

        /// <summary>
        /// Follows the same parse-and-skip rules as RecuperarRedes, applied to the
        /// "SistemasDeRegulacion" list.
        /// </summary>
        internal void RecuperarSistemasDeRegulacion()
        {
            var SistemasDeRegulacion = new string[] { GALDANEXPropiedades["SistemasDeRegulacion"] };
            if (SistemasDeRegulacion[0].Length <= 0) return;
            foreach (var SistemaDeRegulacion in SistemasDeRegulacion[0].Split(new char[] { '_' }))
            {
                if (long.TryParse(SistemaDeRegulacion, out var LongHandle) && Database.TryGetObjectId(new Handle(LongHandle), out var ObjectId) && !ObjectId.IsErased) CrearSistemaDeRegulacion(ObjectId);
            }
        }

        /// <summary>
        /// Borra un sistema de regulación
        /// </summary>
        internal void BorrarSistemaDeRegulacion(SistemaDeRegulacion SistemaDeRegulacion)
        {
            // The well index is cleared and refilled with Add from the systems that remain, so a
            // well handle shared by two systems throws ArgumentException. The stored list is
            // rewritten afterwards.
            SistemasDeRegulacion.RemoveIfExists(SistemaDeRegulacion.Borrar().Handle);
            PozosDeRegulacion.Clear();
            SistemasDeRegulacion.Values.ToList().ForEach(SR => SR.Pozos.Values.ToList().ForEach(P => PozosDeRegulacion.Add(P.Handle, P)));
            GALDANEXPropiedades["SistemasDeRegulacion"] = string.Join("_", SistemasDeRegulacion.Values.Select(S => S.Handle));
        }

        /// <summary>
        /// Carga los bloques necesarios
        /// </summary>
        private void CargarBloques()
        {
            // The document lock is held across all eight block imports, because each import writes
            // to this drawing's block table.
            using (Document.LockDocument())
            {
                // While recording is off, the imports are not recorded as undoable steps.
                // Recording is turned back on at the end of the locked block.
                Document.Database.DisableUndoRecording(true);
                // Each name is both the file written to the temp folder and the suffix of the
                // embedded resource "ZenviTo.Resources.Bloques.<name>". A name with no matching
                // resource makes GetManifestResourceStream return null, and the CopyTo call fails.
                var Names = new string[] { "GALDANEXFlecha.dwg", "GALDANEXCabezaAtarjea.dwg", "GALDANEXCaidaLibre.dwg", "GALDANEXCaidaAdosada.dwg", "GALDANEXCamara.dwg", "GALDANEXTapa.dwg", "GALDANEXPozo.dwg", "GALDANEXPozo30in.dwg" };
                foreach (var Name in Names)
                {
                    // FileMode.Create overwrites any file of the same name left in the temp
                    // folder.
                    var Writer = new System.IO.FileStream(System.IO.Path.GetTempPath() + Name, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Bloques." + Name).CopyTo(Writer);
                    // The stream is closed before ReadDwgFile opens the same path, so the DWG file
                    // is complete on disk.
                    Writer.Close();

                    // The arguments mean no default drawing contents and no associated document,
                    // giving an empty side database that only receives the DWG that is read next.
                    var TemporalDatabase = new Database(false, true);
                    TemporalDatabase.ReadDwgFile(System.IO.Path.GetTempPath() + Name, System.IO.FileShare.ReadWrite, true, ""); //Read the DWG into a side database
                    var SimbolTableDeTemporalDatabase = new ObjectIdCollection(); //Create a variable to store the list of block identifiers
                    using (var Transaccion = TemporalDatabase.TransactionManager.StartTransaction()) //Start a transaction in the new database
                    {
                        // A block table that cannot be read as a SymbolTable aborts the whole load
                        // with an exception.
                        if (Transaccion.GetObject(TemporalDatabase.BlockTableId, OpenMode.ForRead) is not SymbolTable SimbolTable) throw new System.Exception();
                        foreach (var ObjectId in SimbolTable) //Check each block in the block table
                        {
                            using var blockTableRecord = Transaccion.GetObject(ObjectId, OpenMode.ForWrite, false) as BlockTableRecord;
                            if (!blockTableRecord.IsAnonymous && !blockTableRecord.IsLayout) SimbolTableDeTemporalDatabase.Add(ObjectId); //Only add named & non-layout blocks to the copy list
                        }
                    }
                    // DuplicateRecordCloning.Replace means that a block already in the drawing
                    // under the same name is replaced by the embedded definition each time a
                    // Documento is constructed.
                    TemporalDatabase.WblockCloneObjects(SimbolTableDeTemporalDatabase, Document.Database.BlockTableId, new IdMapping(), DuplicateRecordCloning.Replace, false);//Copy blocks from source to destination database                    
                    TemporalDatabase.Dispose(); //Dispose of the source database
                    // The temp file is deleted only after Dispose has released the side database
                    // that read it.
                    System.IO.File.Delete(System.IO.Path.GetTempPath() + Name);
                }
                Document.Database.DisableUndoRecording(false);
            }
        }

        /// <summary>
        /// Writes a fresh copy of the embedded volume-summary template to
        /// LocalApplicationData\GALDANEX, then pastes the formats of A1:CJ70 from the RESUMEN
        /// VOLUMENES sheet of the workbook at Path into it, and saves it.
        /// </summary>
        private void GenerarResumenDeVolumenes(string Path)
        {
            // The GALDANEX folder must already exist. GenerarProyecto creates it before calling this
            // method.
            var PathResumenDeVolumenes = $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX\\ResumenDeVolumenes.xlsx";

            // Creacion de archivo "ResumenDeVolumenes.xlsx"
            var ResumenVolumenes = new System.IO.FileStream(PathResumenDeVolumenes, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            // The embedded workbook is copied over any earlier ResumenDeVolumenes.xlsx, because
            // FileMode.Create truncates an existing file.
            Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Excels.ResumenVolumenes.xlsx").CopyTo(ResumenVolumenes); //Open a stream fn the executing assembly
            ResumenVolumenes.Close();

            // Abrir archivo original (TEMPLATE)
            var ExcelTemplate = (Microsoft.Office.Interop.Excel._Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"))); //Instance to Excel API
            // With alerts off, Open and SaveAs do not stop on dialogs. For example, saving over an
            // existing file overwrites it without asking.
            ExcelTemplate.DisplayAlerts = false;
            // Path is the workbook handed to GenerarProyecto. It must contain a sheet named
            // "RESUMEN VOLUMENES", or the sheet lookups that follow fail.
            ExcelTemplate.Workbooks.Open(Path); //Opens file

            // Selecting the sheet makes it the active sheet, so the unqualified Range call on this
            // application refers to it.
            ExcelTemplate.Worksheets["RESUMEN VOLUMENES"].Select();
            ExcelTemplate.Worksheets["RESUMEN VOLUMENES"].Cells.Copy();

            // A second, separate application instance opens the output file, and the formats reach
            // it through the clipboard.
            var ExcelResumenDeVolumenes = (Microsoft.Office.Interop.Excel._Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            ExcelResumenDeVolumenes.DisplayAlerts = false;
            // The file opened here is the one just written from the embedded resource, so it too
            // must contain a "RESUMEN VOLUMENES" sheet.
            ExcelResumenDeVolumenes.Workbooks.Open(PathResumenDeVolumenes);

            // Pegar los nuevos cálculos
            ExcelResumenDeVolumenes.Worksheets["RESUMEN VOLUMENES"].Select();
            // A1:CJ70 spans columns A to CJ, which is 3 × 26 + 10 = 88 columns, across 70 rows, or
            // 6160 cells. Only their formats are pasted into the output, so its own cell contents
            // are kept.
            ExcelTemplate.Range["A1:CJ70"].Copy();

            //Para pegar todo menos los textos dinamicos:
            ExcelResumenDeVolumenes.Range["A1:CJ70"].PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteFormats, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone);

            // ActiveWorkbook is the only workbook this instance has open, namely the output file.
            ExcelResumenDeVolumenes.ActiveWorkbook.Author = "Software GALDANEX"; //Add property "Authors" to the Excel file
            // Saves back to the same path it was opened from. With alerts off, the existing file
            // is overwritten.
            ExcelResumenDeVolumenes.ActiveWorkbook.SaveAs(PathResumenDeVolumenes);
            //quit the Excel instance            


            ExcelTemplate.Workbooks.Close();
            // The workbooks are closed before Quit. Setting the variable to null then drops this
            // method's reference to the instance.
            ExcelTemplate.Quit();
            ExcelTemplate = null;

            ExcelResumenDeVolumenes.Workbooks.Close();
            // Same shutdown sequence for the output instance.
            ExcelResumenDeVolumenes.Quit();
            ExcelResumenDeVolumenes = null;
        }

        /// <summary>
        /// Totals pipe length by brand, then material, then diameter over every pipe of the
        /// network, and writes the result as XML to LocalApplicationData\GALDANEX\Materiales.xml.
        /// </summary>
        private void GenerarResumenDeMateriales(Red Red)
        {
            // Each pipe's length is added under brand name, material key and diameter key. For
            // example, two pipes of 50.0 and 30.5 sharing one diameter key end as a single entry
            // with a total of 80.5. Diametros, Unidades and the other catalog lookups come from
            // the static Catalogos import.
            var ResumenDeMateriales = new Dictionary<string, Dictionary<string, Dictionary<string, Tuple<Diametro, double>>>>(); //<Marca,<ClaveMaterial,<ClaveDiametro,<Diametro,Longitud>>>>
            foreach (var Tramo in Red.Tramos)
            {
                var Diametro = Diametros[Tramo.ClaveDeDiametro];
                var Material = Diametro.Material;
                var Marca = Diametro.Material.Marca;
                // Each branch either adds the length to an existing total or creates the missing
                // nested levels, seeded with this pipe's length.
                if (ResumenDeMateriales.ContainsKey(Marca.Nombre))
                {
                    var MarcaX = ResumenDeMateriales[Marca.Nombre];
                    if (MarcaX.ContainsKey(Material.Clave))
                    {
                        var MaterialX = MarcaX[Material.Clave];
                        if (MaterialX.ContainsKey(Diametro.Clave))
                        {
                            // Tuple is immutable, so a new tuple carrying the same Diametro and
                            // the summed length replaces the old entry.
                            MaterialX[Diametro.Clave] = Tuple.Create(Diametro, MaterialX[Diametro.Clave].Item2 + Tramo.Longitud);
                        }
                        else MaterialX.Add(Diametro.Clave, new Tuple<Diametro, double>(Diametro, Tramo.Longitud));
                    }
                    else MarcaX.Add(Material.Clave, new Dictionary<string, Tuple<Diametro, double>> { { Diametro.Clave, new Tuple<Diametro, double>(Diametro, Tramo.Longitud) } });
                }
                else ResumenDeMateriales.Add(Marca.Nombre, new Dictionary<string, Dictionary<string, Tuple<Diametro, double>>> { { Material.Clave, new Dictionary<string, Tuple<Diametro, double>> { { Diametro.Clave, new Tuple<Diametro, double>(Diametro, Tramo.Longitud) } } } });
            }

            // Markas
            var Xml = "<Marcas>" + Environment.NewLine;
            // Brands are written ordered by name, and materials within a brand by key. Keys are
            // added to the text as they are.
            foreach (var Marca in ResumenDeMateriales.OrderBy(Item => Item.Key))
            {
                Xml += "<Marca>" + Environment.NewLine;
                Xml += "<Nombre>" + Marca.Key + "</Nombre>" + Environment.NewLine;
                Xml += "<Materiales>" + Environment.NewLine;

                // Materiales
                foreach (var Material in Marca.Value.OrderBy(Item => Item.Key))
                {
                    Xml += "<Material>" + Environment.NewLine;
                    // Every diameter under one material key carries that material, so the name is
                    // read from the first diameter entry.
                    Xml += "<Nombre>" + Material.Value.First().Value.Item1.Material.Nombre + "</Nombre>" + Environment.NewLine;
                    Xml += "<Clave>" + Material.Key + "</Clave>" + Environment.NewLine;

                    //Diametros
                    Xml += "<Diametros>" + Environment.NewLine;
                    // Diameters are written in order of DiametroNominal, not by key.
                    foreach (var Diametro in Material.Value.OrderBy(Item => Item.Value.Item1.DiametroNominal))
                    {
                        Xml += "<Diametro>" + Environment.NewLine;
                        Xml += "<Serie>" + Diametro.Value.Item1.Espesor.Serie.Nombre + "</Serie>" + Environment.NewLine;
                        Xml += "<Espesor>" + Diametro.Value.Item1.Espesor.Nombre + "</Espesor>" + Environment.NewLine;
                        // The unit text comes from Unidades at the material's IndiceDeUnidad.
                        Xml += "<Diametro>" + Diametro.Value.Item1.DiametroNominal + " " + Unidades[Diametro.Value.Item1.Material.IndiceDeUnidad] + "</Diametro>" + Environment.NewLine;
                        // "F" gives fixed-point text with the current culture's default decimal
                        // count. For example, 80.5 becomes "80.50" under a culture that uses two
                        // digits.
                        Xml += "<Longitud>" + Diametro.Value.Item2.ToString("F") + "</Longitud>" + Environment.NewLine;
                        Xml += "</Diametro>" + Environment.NewLine;
                    }
                    Xml += "</Diametros>" + Environment.NewLine;

                    Xml += "</Material>" + Environment.NewLine;
                }
                Xml += "</Materiales>" + Environment.NewLine;
                Xml += "</Marca>" + Environment.NewLine;
            }
            Xml += "</Marcas>" + Environment.NewLine;
            // Overwrites Materiales.xml on each run. The GALDANEX folder must already exist, and
            // GenerarProyecto creates it first.
            System.IO.File.WriteAllText($"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX\\Materiales.xml", Xml);
        }

        private void GenerarVistaPreviaDelProyecto()
        {
        }

        /// <summary>
        /// The work runs on a new thread, and the method returns as soon as that thread has
        /// started. Inside the thread the order is: create the folder, build the volume summary
        /// from Path, build the materials XML, then zip the results. The catch block passes
        /// exceptions to GALDANEX.WebService.SendException along with the assembly and this
        /// document.
        /// </summary>
        internal void GenerarProyecto(Red Red, string Path)
        {
            try
            {
                var tmp = new Thread(() =>
                {
                    // LocalApplicationData\GALDANEX is created here because both generators write
                    // into it.
                    if (!System.IO.Directory.Exists($"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX")) System.IO.Directory.CreateDirectory($"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX");

                    // The volume summary needs the workbook at Path; the materials summary needs
                    // only the network's pipes.
                    GenerarResumenDeVolumenes(Path);
                    GenerarResumenDeMateriales(Red);

                    using (var ZipFile = new ZipFile()) //Initializes a Zip object and assign to a variable
                    {
                        // Proyecto.dwg and ProyectoVistaPrevia.png are not written by this method,
                        // so they enter the archive only if they already exist in the folder.
                        var listTemp = new List<string>
                         {
                                $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX\\Proyecto.dwg",
                                $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX\\ProyectoVistaPrevia.png",
                                $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX\\ResumenDeVolumenes.xlsx",
                                $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX\\Materiales.xml",
                         };

                        // Only files that exist are added. Passing false and "" puts each file at
                        // the archive root without its folder path.
                        ZipFile.AddFiles(listTemp.Where(file => System.IO.File.Exists(file)), false, "");
                        // The archive is named after Red.Id and is written to the same GALDANEX
                        // folder, so a second run for the same network saves over the earlier one.
                        ZipFile.Save($"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\GALDANEX\\{Red.Id}.zip"); //Save the zip file
                    }
                });
                // The thread is started and not joined, so the archive is written after this
                // method has returned.
                tmp.Start();
            }
            catch (Exception E) { GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), E, this, null); }
        }




        //******************************Funciones de seleccionar objetos******************************
        internal Tuple<Red, PromptEntityResult> SeleccionaRed(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                PalabrasClave.ToList().ForEach(PalabraClave => PromptEntityOptions.Keywords.Add(PalabraClave));
                // An empty PalabraClavePredeterminada leaves the keywords without a default.
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Red, PromptEntityResult>(null, PromptEntityResult);
            // Despite its name, Handle holds the picked ObjectId, and that ObjectId is what
            // Contiene receives.
            var Handle = PromptEntityResult.ObjectId;
            foreach (var Red in Redes.Values)
            {
                // Returns the network that the matched object points to through its Red property,
                // not the loop variable.
                foreach (var Pozo in Red.Pozos) { if (Pozo.Contiene(Handle)) return Tuple.Create(Pozo.Red, PromptEntityResult); }
                foreach (var Tramo in Red.Tramos) { if (Tramo.Contiene(Handle)) return Tuple.Create(Tramo.Red, PromptEntityResult); }
            }
            // A pick outside every registered network still returns the result, with a null
            // network, so callers can tell "nothing owned" apart from a cancel only by checking
            // Status.
            return Tuple.Create<Red, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Searches only the wells of registered networks, not the wells of regulation systems.
        /// Keywords, AllowNone and the return values follow the same rules as SeleccionaRed.
        /// </summary>
        internal Tuple<Pozo, PromptEntityResult> SeleccionaPozo(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Pozo, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var Red in Redes.Values)
            {
                foreach (var Pozo in Red.Pozos) { if (Pozo.Contiene(Handle)) return Tuple.Create(Pozo, PromptEntityResult); }
            }
            return Tuple.Create<Pozo, PromptEntityResult>(null, PromptEntityResult);

        }
        /// <summary>
        /// Returns the first registered pipe whose Contiene accepts the picked ObjectId, searching
        /// the networks in dictionary order.
        /// </summary>
        internal Tuple<Tramo, PromptEntityResult> SeleccionaTramo(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Tramo, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;


            foreach (var Red in Redes.Values)
            {
                foreach (var Tramo in Red.Tramos) { if (Tramo.Contiene(Handle)) return Tuple.Create(Tramo, PromptEntityResult); }
            }

            return Tuple.Create<Tramo, PromptEntityResult>(null, PromptEntityResult);

        }

        /// <summary>
        /// Searches the registered basins only, returning the first basin whose Contiene accepts
        /// the pick.
        /// </summary>
        internal Tuple<Cuenca, PromptEntityResult> SeleccionaCuenca(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Cuenca, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var Cuenca in Cuencas.Values) { if (Cuenca.Contiene(Handle)) return Tuple.Create(Cuenca, PromptEntityResult); }
            return Tuple.Create<Cuenca, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Returns the first registered station cloud whose Contiene accepts the picked ObjectId.
        /// </summary>
        internal Tuple<NubeDeEstaciones, PromptEntityResult> SeleccionaNubeDeEstaciones(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<NubeDeEstaciones, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var NubeDeEstaciones in NubesDeEstaciones.Values) { if (NubeDeEstaciones.Contiene(Handle)) return Tuple.Create(NubeDeEstaciones, PromptEntityResult); }
            return Tuple.Create<NubeDeEstaciones, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Searches the stations inside each registered cloud, not the Estaciones dictionary of
        /// this class, and returns the cloud's own Estacion type.
        /// </summary>
        internal Tuple<NubeDeEstaciones.Estacion, PromptEntityResult> SeleccionaEstacion(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<NubeDeEstaciones.Estacion, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var NubeDeEstaciones in NubesDeEstaciones.Values)
            {
                foreach (var Estacion in NubeDeEstaciones.Estaciones.Values) { if (Estacion.Contiene(Handle)) return Tuple.Create(Estacion, PromptEntityResult); }
            }
            return Tuple.Create<NubeDeEstaciones.Estacion, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Basins are searched before pipes, so an entity accepted by both resolves to the basin.
        /// The result is typed as object, so callers test it for Cuenca or Tramo.
        /// </summary>
        internal Tuple<object, PromptEntityResult> SeleccionaTramoOCuenca(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<object, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var Cuenca in Cuencas.Values) { if (Cuenca.Contiene(Handle)) return Tuple.Create<object, PromptEntityResult>(Cuenca, PromptEntityResult); }
            foreach (var Red in Redes.Values)
            {
                foreach (var Tramo in Red.Tramos) { if (Tramo.Contiene(Handle)) return Tuple.Create<object, PromptEntityResult>(Tramo, PromptEntityResult); }
            }
            return Tuple.Create<object, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Basins are searched first, then the stations inside each cloud. The object result holds
        /// either a Cuenca or a NubeDeEstaciones.Estacion.
        /// </summary>
        internal Tuple<object, PromptEntityResult> SeleccionaCuencaOEstacion(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<object, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var Cuenca in Cuencas.Values) { if (Cuenca.Contiene(Handle)) return Tuple.Create<object, PromptEntityResult>(Cuenca, PromptEntityResult); }
            foreach (var NubedeEstaciones in NubesDeEstaciones.Values)
            {
                foreach (var Estacion in NubedeEstaciones.Estaciones.Values) { if (Estacion.Contiene(Handle)) return Tuple.Create<object, PromptEntityResult>(Estacion, PromptEntityResult); }
            }
            return Tuple.Create<object, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// AllowNone is false, so Enter alone does not end the prompt with None. The method returns
        /// only the profile, or null on cancel or when no network's profile accepts the pick.
        /// </summary>
        internal Perfil SeleccionarPerfil(string Mensaje, string MensajeDeReintento)
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = false;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return null;
            foreach (var Red in Redes.Values)
            {
                foreach (var Perfil in Red.Perfiles) { if (Perfil.Contiene(PromptEntityResult.ObjectId)) return Perfil; }
            }
            return null;
        }

        /// <summary>
        /// The default messages let callers prompt for any element of a regulation system without
        /// passing text. The search asks each system's Contiene about the picked ObjectId.
        /// </summary>
        internal Tuple<SistemaDeRegulacion, PromptEntityResult> SeleccionaSistemaDeRegulacion(string Mensaje = "Seleccione cualquier elemento del Sistema de Regulación:", string MensajeDeReintento = "Debe seleccionar cualquier elemento del Sistema de regulación:", string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<SistemaDeRegulacion, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var SistemaDeRegulacion in SistemasDeRegulacion.Values) { if (SistemaDeRegulacion.Contiene(Handle)) return Tuple.Create(SistemaDeRegulacion, PromptEntityResult); }
            return Tuple.Create<SistemaDeRegulacion, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Searches the wells in each regulation system's Pozos dictionary. Network wells are not
        /// searched here.
        /// </summary>
        internal Tuple<SistemaDeRegulacion.Pozo, PromptEntityResult> SeleccionaSistemaDeRegulacionPozo(string Mensaje = "Seleccione un Pozo del Sistema de Regulación:", string MensajeDeReintento = "Debe seleccionar un Pozo del Sistema de regulación:", string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                PalabrasClave.ToList().ForEach(P => PromptEntityOptions.Keywords.Add(P));
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<SistemaDeRegulacion.Pozo, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var SistemaDeRegulacion in SistemasDeRegulacion.Values)
            {
                foreach (var Pozo in SistemaDeRegulacion.Pozos.Values) { if (Pozo.Contiene(Handle)) return Tuple.Create<SistemaDeRegulacion.Pozo, PromptEntityResult>(Pozo, PromptEntityResult); }
            }
            return Tuple.Create<SistemaDeRegulacion.Pozo, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Searches each regulation system's rows and returns the first row whose Contiene accepts
        /// the pick.
        /// </summary>
        internal Tuple<SistemaDeRegulacion.Hilera, PromptEntityResult> SeleccionaSistemaDeRegulacionHilera(string Mensaje = "Seleccione una Hilera del Sistema de Regulación:", string MensajeDeReintento = "Debe seleccionar una Hilera del Sistema de regulación:", string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                PalabrasClave.ToList().ForEach(P => PromptEntityOptions.Keywords.Add(P));
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<SistemaDeRegulacion.Hilera, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var SistemaDeRegulacion in SistemasDeRegulacion.Values)
            {
                foreach (var Hilera in SistemaDeRegulacion.Hileras.Values) { if (Hilera.Contiene(Handle)) return Tuple.Create<SistemaDeRegulacion.Hilera, PromptEntityResult>(Hilera, PromptEntityResult); }
            }
            return Tuple.Create<SistemaDeRegulacion.Hilera, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Compares the picked ObjectId with the upper and lower cover block references of every
        /// row. The result names both the row and the matching cover, and both are null when
        /// nothing matches or the prompt did not return OK.
        /// </summary>
        internal Tuple<SistemaDeRegulacion.Hilera, BlockReference, PromptEntityResult> SeleccionaSistemaDeRegulacionTapa(string Mensaje = "Seleccione una Tapa del Sistema de Regulación:", string MensajeDeReintento = "Debe seleccionar una Tapa del Sistema de regulación:", string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                PalabrasClave.ToList().ForEach(P => PromptEntityOptions.Keywords.Add(P));
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<SistemaDeRegulacion.Hilera, BlockReference, PromptEntityResult>(null, null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var SistemaDeRegulacion in SistemasDeRegulacion.Values)
            {
                foreach (var Hilera in SistemaDeRegulacion.Hileras.Values)
                {
                    // The upper cover is checked before the lower one for each row.
                    if (Hilera.TapaSuperior.ObjectId.Equals(Handle)) return Tuple.Create(Hilera, Hilera.TapaSuperior, PromptEntityResult);
                    if (Hilera.TapaInferior.ObjectId.Equals(Handle)) return Tuple.Create(Hilera, Hilera.TapaInferior, PromptEntityResult);
                }
            }
            return Tuple.Create<SistemaDeRegulacion.Hilera, BlockReference, PromptEntityResult>(null, null, PromptEntityResult);
        }

        /// <summary>
        /// Networks are searched first, through their wells and then their pipes, and then
        /// regulation systems. A match in a network returns the whole Red, not the well or pipe.
        /// </summary>
        internal Tuple<object, PromptEntityResult> SeleccionaRedOSistemaDeRegulacion(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<object, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var Red in Redes.Values)
            {
                foreach (var Pozo in Red.Pozos) { if (Pozo.Contiene(Handle)) return Tuple.Create<object, PromptEntityResult>(Red, PromptEntityResult); }
                foreach (var Tramo in Red.Tramos) { if (Tramo.Contiene(Handle)) return Tuple.Create<object, PromptEntityResult>(Red, PromptEntityResult); }
            }
            foreach (var SistemaDeRegulacion in SistemasDeRegulacion.Values)
            {
                if (SistemaDeRegulacion.Contiene(Handle)) return Tuple.Create<object, PromptEntityResult>(SistemaDeRegulacion, PromptEntityResult);
            }
            return Tuple.Create<object, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Searches the influence areas of every basin and returns the first area whose Contiene
        /// accepts the pick.
        /// </summary>
        internal Tuple<Cuenca.AreaDeInfluencia, PromptEntityResult> SeleccionaPoligono(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Cuenca.AreaDeInfluencia, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var Cuenca in Cuencas.Values)
            {
                foreach (var AreaDeInfluencia in Cuenca.AreasDeInfluencia.Values) { if (AreaDeInfluencia.Contiene(Handle)) return Tuple.Create(AreaDeInfluencia, PromptEntityResult); }
            }
            return Tuple.Create<Cuenca.AreaDeInfluencia, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Window selection filtered to circles carrying ZenviTo XData. Duplicates and objects on
        /// locked layers or outside the current space are rejected. The filter does not check what
        /// kind of object the XData marks.
        /// </summary>
        internal PromptSelectionResult SeleccionaPozos(string Mensaje, string MensajeDeReintento)
        {
            var PromptSelectionOptions = new PromptSelectionOptions();
            PromptSelectionOptions.AllowDuplicates = false;
            PromptSelectionOptions.AllowSubSelections = false;
            PromptSelectionOptions.ForceSubSelections = false;
            PromptSelectionOptions.MessageForAdding = Mensaje;
            PromptSelectionOptions.MessageForRemoval = MensajeDeReintento;
            PromptSelectionOptions.PrepareOptionalDetails = false;
            PromptSelectionOptions.RejectObjectsFromNonCurrentSpace = true;
            PromptSelectionOptions.RejectObjectsOnLockedLayers = true;
            PromptSelectionOptions.RejectPaperspaceViewport = true;
            PromptSelectionOptions.SelectEverythingInAperture = false;
            PromptSelectionOptions.SingleOnly = false;
            PromptSelectionOptions.SinglePickInSpace = false;
            // The entity type must be CIRCLE and the XData must be registered to "ZenviTo"; both
            // values must match for an object to be selected.
            return Document.Editor.GetSelection(PromptSelectionOptions, new SelectionFilter(new TypedValue[] { new(Convert.ToInt32(DxfCode.Start), "CIRCLE"), new(Convert.ToInt32(DxfCode.ExtendedDataRegAppName), "ZenviTo") }));
        }

        /// <summary>
        /// Same search as SeleccionaPozo: the wells of registered networks, with keyword support.
        /// </summary>
        internal Tuple<Pozo, PromptEntityResult> SeleccionaPozoo(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Pozo, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            foreach (var Red in Redes.Values)
            {
                foreach (var Pozo in Red.Pozos) { if (Pozo.Contiene(Handle)) return Tuple.Create(Pozo, PromptEntityResult); }
            }
            return Tuple.Create<Pozo, PromptEntityResult>(null, PromptEntityResult);
        }

        /// <summary>
        /// Unlike the registry searches, this walks XData parent links upward from the picked
        /// object and builds a new Red from the drawing. That Red is not added to Redes. For
        /// example, picking a pipe reads its parent handle, moves to that object, and stops when
        /// the object's type string is "ZenviToRed". The network stays null if the walk ends any
        /// other way.
        /// </summary>
        internal Tuple<Red, PromptEntityResult> SeleccionaRedd(string Mensaje, string MensajeDeReintento)
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = false;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Red, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            Red Red = null;
            // The document is locked and a transaction is opened, because objects are read from
            // the database while the walk runs.
            using (LockDocument())
            {
                using var Transaccion = Database.TransactionManager.StartTransaction();
                var DBObject = Transaccion.GetObject(Handle, OpenMode.ForRead);
                while (true)
                {
                    // Each link's XData is read as item 1, the object's type string, and item 2,
                    // the decimal handle of its parent. The walk ends at a "ZenviToRed" object,
                    // at an entity with no XData, or at a parent handle not found in the database.
                    var ResultBuffer = DBObject.GetXDataForApplication(Aplicacion);
                    if (ResultBuffer != null)
                    {
                        var TypesValues = ResultBuffer.AsArray();
                        if ("ZenviToRed".Equals(Convert.ToString(TypesValues[1].Value), StringComparison.Ordinal))
                        {
                            // A new Red is built on each call, even when the same network is
                            // already registered in Redes.
                            Red = new Red(this, DBObject.ObjectId);
                            break;
                        }
                        else if (!Database.TryGetObjectId(new Handle(Convert.ToInt64(Convert.ToString(TypesValues[2].Value))), out Handle)) break;
                        DBObject = Transaccion.GetObject(Handle, OpenMode.ForRead);
                    }
                    else break;
                }
                // Nothing is modified in this transaction, so the commit only ends it.
                Transaccion.Commit();
            }
            return Tuple.Create(Red, PromptEntityResult);
        }

        /// <summary>
        /// Walks parent links until it reaches an object whose type equals Pozo.HTPDUTipo. That
        /// object's own parent handle is then taken as the network, and a Pozo is built on a new
        /// Red. Neither object is added to the registries.
        /// </summary>
        internal Tuple<Pozo, PromptEntityResult> SeleccionaPozoo(string Mensaje, string MensajeDeReintento)
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = false; //This should be false because we need to make sure the user of software selected a well
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Pozo, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;
            Pozo Pozo = null;
            using (LockDocument())
            {
                using var Transaccion = Database.TransactionManager.StartTransaction();
                var DBObject = Transaccion.GetObject(Handle, OpenMode.ForRead);
                while (true) //Checks to see if the selected object is the pozo, if it is not keep cheking until it finds the pozo
                {
                    var ResultBuffer = DBObject.GetXDataForApplication(Aplicacion);
                    if (ResultBuffer != null)
                    {
                        var TypesValues = ResultBuffer.AsArray();
                        // The type string is item 1 and the parent handle is item 2 of the XData
                        // array, as in SeleccionaRedd.
                        if (Pozo.HTPDUTipo.Equals(Convert.ToString(TypesValues[1].Value), StringComparison.Ordinal))
                        {
                            // If the well's parent handle is not found, the method returns a null
                            // well along with the prompt result.
                            if (Database.TryGetObjectId(new Handle(Convert.ToInt64(Convert.ToString(TypesValues[2].Value))), out Handle)) Pozo = new Pozo(new Red(this, Handle), DBObject.ObjectId);
                            break;
                        }
                        else if (!Database.TryGetObjectId(new Handle(Convert.ToInt64(Convert.ToString(TypesValues[2].Value))), out Handle)) break;
                        DBObject = Transaccion.GetObject(Handle, OpenMode.ForRead);
                    }
                    else break;
                }
                Transaccion.Commit();
            }
            return Tuple.Create(Pozo, PromptEntityResult);
        }

        /// <summary>
        /// Same search as SeleccionaTramo: the first pipe in any registered network whose Contiene
        /// accepts the picked ObjectId.
        /// </summary>
        internal Tuple<Tramo, PromptEntityResult> SeleccionaTramooooo(string Mensaje, string MensajeDeReintento, string[] PalabrasClave = null, string PalabraClavePredeterminada = "")
        {
            var PromptEntityOptions = new PromptEntityOptions("\n" + Mensaje);
            PromptEntityOptions.AllowObjectOnLockedLayer = true;
            PromptEntityOptions.AllowNone = true;
            PromptEntityOptions.SetRejectMessage("\n" + MensajeDeReintento);

            if (PalabrasClave != null)
            {
                PromptEntityOptions.AppendKeywordsToMessage = true;
                foreach (var PalabraClave in PalabrasClave) PromptEntityOptions.Keywords.Add(PalabraClave);
                if (!PalabraClavePredeterminada.Equals(string.Empty)) PromptEntityOptions.Keywords.Default = PalabraClavePredeterminada;
            }
            var PromptEntityResult = Document.Editor.GetEntity(PromptEntityOptions);
            if (PromptEntityResult.Status != PromptStatus.OK) return Tuple.Create<Tramo, PromptEntityResult>(null, PromptEntityResult);
            var Handle = PromptEntityResult.ObjectId;


            foreach (var Red in Redes.Values)
            {
                foreach (var Tramo in Red.Tramos) { if (Tramo.Contiene(Handle)) return Tuple.Create(Tramo, PromptEntityResult); }
            }

            return Tuple.Create<Tramo, PromptEntityResult>(null, PromptEntityResult);

        }

    }
}
