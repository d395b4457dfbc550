/*
 * Models one pipe segment of a network as an AutoCAD Line in model space, linked to its network
 * (Red) and its start and end manholes (Pozo). Its settings are kept as text in
 * GALDANEXPropiedades, and the typed properties parse that text on each read. When parsing fails,
 * the getter writes a default back and returns it. The first two constructors either draw a new
 * line or reopen an existing one, and then build the flow arrow, head, drop, label and elevation
 * helpers. Actualizar snaps the line to the manhole centres, trims it by the manhole radii and
 * refreshes those helpers. Borrar erases the line and every attached object. Every database write
 * runs with undo recording switched off, and AutoCAD exceptions are reported through
 * WebService.SendException rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using GALDANEX;
using BraroMex;

namespace ZenviTo
{
    internal partial class Tramo : GALDANEXObjeto
    {
        internal override string GALDANEXTipo => HTPDUTipo;
        internal const string HTPDUTipo = "ZenviToTramo";
        internal override string HandlePadre => Red.Handle;
        internal override DBObject DBObject => Line;

        /// <summary>
        /// Builds a new dictionary of default values on every access. Its keys must match the
        /// string indexes used by the typed properties below, because those properties index
        /// GALDANEXPropiedades directly. All values are text, including numbers and booleans.
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get
            {
                var PD = new ObservableDictionary<string, string>();
                PD.Add("AreasTributarias", "0.0");
                PD.Add("CabezaDeAtarjea", string.Empty);
                PD.Add("Caida", string.Empty);
                PD.Add("CalculoHidraulicoHabilitado", "false");
                PD.Add("ClaveDeDiametro", "PEADCS1E18");
                PD.Add("ClaveDeMaterial", "PEADC");
                PD.Add("CoeficienteDeRugosidad", "0.010");
                PD.Add("CotaArrastreInicial", "0.0");
                PD.Add("CotaArrastreFinal", "0.0");
                PD.Add("CotaClaveInicial", "0.0");
                PD.Add("CotaClaveFinal", "0.0");
                PD.Add("Cuencas", string.Empty);
                PD.Add("Dotaciones", "0.0");
                PD.Add("Elevaciones", string.Empty);
                PD.Add("EtiquetasDePropiedadesInferior", string.Empty);
                PD.Add("EtiquetasDePropiedadesSuperior", string.Empty);
                PD.Add("GastoPuntualSanitario", "0.0");
                PD.Add("GastoPuntualPluvial", "0.0");
                PD.Add("GastosPuntualesSanitarios", string.Empty);
                PD.Add("GastosPuntualesPluviales", string.Empty);
                PD.Add("GastoPuntualPluvialTotal", "0.0");
                PD.Add("GastoPuntualPluvialTributaria", "0.0");
                PD.Add("HabitantesPorUnidadesDrenadas", "5");
                PD.Add("MostrarGastoPuntualSanitario", "false");
                PD.Add("MostrarGastoPuntualPluvial", "false");
                PD.Add("MostrarGastoSimplificadoPluvial", "false");
                PD.Add("MostrarUnidadesDrenadas", "false");
                PD.Add("Pendiente", "0.0");
                PD.Add("PoblacionTotal", "0.0");
                PD.Add("PuntoInicial", string.Empty);
                PD.Add("PuntoFinal", string.Empty);
                PD.Add("NumeroDeTubos", "1");
                PD.Add("UsarGastoSimplificadoPluvial", "false");
                PD.Add("GastoSimplificadoPluvial", "0.0");
                PD.Add("GastoSimplificadoPluvialArea", "0.0");
                PD.Add("GastoSimplificadoPluvialCoeficienteDeEscurrimiento", "0.0");
                PD.Add("GastoSimplificadoPluvialIntensidadDeLluvia", "0.0");
                PD.Add("SentidoDeFlujo", string.Empty);
                PD.Add("UnidadesDrenadas", "0.0");
                PD.Add("UnidadesProporcionalesAcumuladas", "0.0");
                PD.Add("UsarCabezaDeAtarjea", "false");
                return PD;
            }
        }

        /// <summary>
        /// Reads the manholes through TramoBase, not through this instance. For example, manholes
        /// with Id "A" and "B" give "A - B".
        /// </summary>
        internal string Id => TramoBase.PozoInicial.Id + " - " + TramoBase.PozoFinal.Id;
        /// <summary>
        /// The angle comes from the current Line geometry, in radians in the XY plane from the
        /// start point toward the end point. Actualizar depends on it to offset both ends.
        /// </summary>
        internal double Angulo => Line.Angle;
        internal bool CalculoHidraulicoHabilitado
        {
            get
            {
                // Parses the stored text. If parsing fails, the assignment inside Convert stores
                // "false" and converts it, so a read also repairs a corrupt entry. The other typed
                // properties follow the same pattern with their own defaults.
                return bool.TryParse(GALDANEXPropiedades["CalculoHidraulicoHabilitado"], out var B) ? B : Convert.ToBoolean(GALDANEXPropiedades["CalculoHidraulicoHabilitado"] = "false");
            }
            set => GALDANEXPropiedades["CalculoHidraulicoHabilitado"] = Convert.ToString(value);
        }
        internal string ClaveDeDiametro { get => GALDANEXPropiedades["ClaveDeDiametro"]; set => GALDANEXPropiedades["ClaveDeDiametro"] = value; }
        internal double CoeficienteDeRugosidad
        {
            get
            {
                // Parses with the current culture. With a comma decimal separator, the default
                // "0.010" fails under NumberStyles.Float because thousands separators are not
                // allowed. The fallback then stores 0.01 formatted for that culture, for example
                // "0,01".
                return double.TryParse(GALDANEXPropiedades["CoeficienteDeRugosidad"], NumberStyles.Float, CultureInfo.CurrentCulture, out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeRugosidad"] = Convert.ToString(0.010));
            }
            set => GALDANEXPropiedades["CoeficienteDeRugosidad"] = Convert.ToString(value);
        }
        internal double CotaArrastreInicial
        {
            get
            {
                // The double.TryParse overload without a culture also uses the current culture, so
                // the stored text and Convert.ToString in the setter stay in the same format.
                return double.TryParse(GALDANEXPropiedades["CotaArrastreInicial"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["CotaArrastreInicial"] = "0.0");
            }
            set => GALDANEXPropiedades["CotaArrastreInicial"] = Convert.ToString(value);
        }
        internal double CotaArrastreFinal
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["CotaArrastreFinal"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["CotaArrastreFinal"] = "0.0");
            }
            set => GALDANEXPropiedades["CotaArrastreFinal"] = Convert.ToString(value);
        }
        internal double CotaClaveInicial
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["CotaClaveInicial"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["CotaClaveInicial"] = "0.0");
            }
            set => GALDANEXPropiedades["CotaClaveInicial"] = Convert.ToString(value);
        }
        internal double CotaClaveFinal
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["CotaClaveFinal"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["CotaClaveFinal"] = "0.0");
            }
            set => GALDANEXPropiedades["CotaClaveFinal"] = Convert.ToString(value);
        }
        internal Point3d EndPoint => Line.EndPoint;
        internal bool TieneGastosPuntualesSanitarios => GastosPuntualesSanitarios.Count > 0;
        /// <summary>
        /// Adds Gasto only for enabled sanitary point flows. An empty list gives 0.
        /// </summary>
        internal double GastoPuntualSanitario => (from GPS in GastosPuntualesSanitarios where GPS.Habilitado select GPS.Gasto).Sum();
        /// <summary>
        /// Cuencas is rebuilt by scanning the document, so this test also pays for that scan.
        /// </summary>
        internal bool TieneGastosPuntualesPluviales => GastosPuntualesPluviales.Count + Cuencas.Count > 0;
        /// <summary>
        /// Adds GastoAhora from enabled pluvial point flows and from the enabled point flow of each
        /// linked cuenca. For example, enabled flows of 1.5 and 2.0 plus one cuenca at 0.5 give
        /// 4.0.
        /// </summary>
        internal double GastoPuntualPluvial => (from GPP in GastosPuntualesPluviales where GPP.HabilitadoParaGastoPuntualPluvial select GPP.GastoAhora).Sum() + (from C in Cuencas where C.GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial select C.GastoPuntualPluvial.GastoAhora).Sum();
        internal bool UsarGastoSimplificadoPluvial
        {
            get
            {
                return bool.TryParse(GALDANEXPropiedades["UsarGastoSimplificadoPluvial"], out var B) ? B : Convert.ToBoolean(GALDANEXPropiedades["UsarGastoSimplificadoPluvial"] = "false");
            }
            set => GALDANEXPropiedades["UsarGastoSimplificadoPluvial"] = Convert.ToString(value);

        }
        internal double GastoSimplificadoPluvial
        {
            get
            {
                // When UsarGastoSimplificadoPluvial is true, the value is computed from area,
                // runoff coefficient and rainfall intensity, and the stored entry is ignored. The
                // setter still writes that entry, but the value only shows when the flag is false.
                return UsarGastoSimplificadoPluvial ?
                    MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto
                        (
                        GastoSimplificadoPluvialArea,
                        GastoSimplificadoPluvialCoeficienteDeEscurrimiento,
                        GastoSimplificadoPluvialIntensidadDeLluvia
                        )
                       :
                       double.TryParse(GALDANEXPropiedades["GastoSimplificadoPluvial"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["GastoSimplificadoPluvial"] = "0.0");
            }
            set => GALDANEXPropiedades["GastoSimplificadoPluvial"] = Convert.ToString(value);
        }
        internal double GastoSimplificadoPluvialArea
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["GastoSimplificadoPluvialArea"], out var D) ?
                    D : Convert.ToDouble(GALDANEXPropiedades["GastoSimplificadoPluvialArea"] = "0.0");
            }
            set => GALDANEXPropiedades["GastoSimplificadoPluvialArea"] = Convert.ToString(value);
        }
        internal double GastoSimplificadoPluvialCoeficienteDeEscurrimiento
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["GastoSimplificadoPluvialCoeficienteDeEscurrimiento"], out var D) ?
                    D : Convert.ToDouble(GALDANEXPropiedades["GastoSimplificadoPluvialCoeficienteDeEscurrimiento"] = "0.0");
            }
            set => GALDANEXPropiedades["GastoSimplificadoPluvialCoeficienteDeEscurrimiento"] = Convert.ToString(value);
        }
        internal double GastoSimplificadoPluvialIntensidadDeLluvia
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["GastoSimplificadoPluvialIntensidadDeLluvia"], out var D) ?
                    D : Convert.ToDouble(GALDANEXPropiedades["GastoSimplificadoPluvialIntensidadDeLluvia"] = "0.0");
            }
            set => GALDANEXPropiedades["GastoSimplificadoPluvialIntensidadDeLluvia"] = Convert.ToString(value);
        }
        internal double HabitantesPorUnidadesDrenadas
        {
            get
            {
                // Parsing uses the current culture. The fallback default is Convert.ToString(5.0),
                // which is "5".
                return double.TryParse(GALDANEXPropiedades["HabitantesPorUnidadesDrenadas"], NumberStyles.Float, CultureInfo.CurrentCulture, out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["HabitantesPorUnidadesDrenadas"] = Convert.ToString(5.0));
            }
            set => GALDANEXPropiedades["HabitantesPorUnidadesDrenadas"] = Convert.ToString(value);
        }
        internal bool MostrarGastoPuntualSanitario
        {
            get
            {
                return bool.TryParse(GALDANEXPropiedades["MostrarGastoPuntualSanitario"], out var B) ? B : Convert.ToBoolean(GALDANEXPropiedades["MostrarGastoPuntualSanitario"] = "false");
            }
            set => GALDANEXPropiedades["MostrarGastoPuntualSanitario"] = Convert.ToString(value);
        }
        internal bool MostrarGastoPuntualPluvial
        {
            get
            {
                return bool.TryParse(GALDANEXPropiedades["MostrarGastoPuntualPluvial"], out var B) ? B : Convert.ToBoolean(GALDANEXPropiedades["MostrarGastoPuntualPluvial"] = "false");
            }
            set => GALDANEXPropiedades["MostrarGastoPuntualPluvial"] = Convert.ToString(value);
        }
        internal bool MostrarGastoSimplificadoPluvial
        {
            get
            {
                return bool.TryParse(GALDANEXPropiedades["MostrarGastoSimplificadoPluvial"], out var B) ? B : Convert.ToBoolean(GALDANEXPropiedades["MostrarGastoSimplificadoPluvial"] = "false");
            }
            set => GALDANEXPropiedades["MostrarGastoSimplificadoPluvial"] = Convert.ToString(value);
        }
        internal bool MostrarUnidadesDrenadas
        {
            get
            {
                return bool.TryParse(GALDANEXPropiedades["MostrarUnidadesDrenadas"], out var B) ? B : Convert.ToBoolean(GALDANEXPropiedades["MostrarUnidadesDrenadas"] = "false");
            }
            set => GALDANEXPropiedades["MostrarUnidadesDrenadas"] = Convert.ToString(value);
        }
        internal int NumeroDeTubos
        {
            get
            {
                // Only whole numbers parse. For example, "1.0" or "" fails, and the entry is reset
                // to "1".
                return int.TryParse(GALDANEXPropiedades["NumeroDeTubos"], out var I) ? I : Convert.ToInt32(GALDANEXPropiedades["NumeroDeTubos"] = "1");
            }
            set => GALDANEXPropiedades["NumeroDeTubos"] = Convert.ToString(value);
        }
        internal double Pendiente
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["Pendiente"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["Pendiente"] = "0.0");
            }
            set => GALDANEXPropiedades["Pendiente"] = Convert.ToString(value);
        }
        internal double PoblacionTotal
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["PoblacionTotal"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["PoblacionTotal"] = "0.0");
            }
            set => GALDANEXPropiedades["PoblacionTotal"] = Convert.ToString(value);
        }
        internal Point3d PuntoInicial
        {
            get
            {

                // The point is stored as "X,Y,0.0" in invariant culture, so the comma always
                // separates fields and never appears as a decimal mark. The default empty text has
                // no second field, so a value must be written before the first read.
                var SPI = GALDANEXPropiedades["PuntoInicial"].Split(',');
                return new Point3d(Convert.ToDouble(SPI[0], CultureInfo.InvariantCulture), Convert.ToDouble(SPI[1], CultureInfo.InvariantCulture), 0.0);
            }
            // Z is always dropped. For example, (12.5, 3, 7) is stored as "12.5,3,0.0".
            set => GALDANEXPropiedades["PuntoInicial"] = value.X.ToString(CultureInfo.InvariantCulture) + "," + value.Y.ToString(CultureInfo.InvariantCulture) + ",0.0";
        }
        internal Point3d PuntoFinal
        {
            get
            {

                var SPF = GALDANEXPropiedades["PuntoFinal"].Split(',');
                return new Point3d(Convert.ToDouble(SPF[0], CultureInfo.InvariantCulture), Convert.ToDouble(SPF[1], CultureInfo.InvariantCulture), 0.0);
            }
            set => GALDANEXPropiedades["PuntoFinal"] = value.X.ToString(CultureInfo.InvariantCulture) + "," + value.Y.ToString(CultureInfo.InvariantCulture) + ",0.0";
        }
        internal Point3d StartPoint => Line.StartPoint;
        internal double UnidadesDrenadas
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["UnidadesDrenadas"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["UnidadesDrenadas"] = "0.0");
            }
            set => GALDANEXPropiedades["UnidadesDrenadas"] = Convert.ToString(value);
        }
        internal double UnidadesProporcionalesAcumuladas
        {
            get
            {
                return double.TryParse(GALDANEXPropiedades["UnidadesProporcionalesAcumuladas"], out var D) ? D : Convert.ToDouble(GALDANEXPropiedades["UnidadesProporcionalesAcumuladas"] = "0.0");
            }
            set => GALDANEXPropiedades["UnidadesProporcionalesAcumuladas"] = Convert.ToString(value);
        }
        internal bool UsarCabezaDeAtarjea
        {
            get
            {
                return bool.TryParse(GALDANEXPropiedades["UsarCabezaDeAtarjea"], out var B) ? B : Convert.ToBoolean(GALDANEXPropiedades["UsarCabezaDeAtarjea"] = "false");
            }
            set => GALDANEXPropiedades["UsarCabezaDeAtarjea"] = Convert.ToString(value);
        }
        /// <summary>
        /// For example, CotaArrastreFinal 100.25 against a manhole invert of 100.10 gives a drop of
        /// 0.15, so UsarCaida is true; a drop of 0.05 gives false.
        /// </summary>
        internal bool UsarCaida => ProfundidadDeCaida >= 0.1;

        /// <summary>
        /// This is the horizontal distance between manhole centres, not the Line's length, which
        /// Actualizar may trim. For example, centres at (0,0) and (3,4) give 5.
        /// </summary>
        internal double Longitud => Math.Sqrt(Math.Pow(PozoInicial.Centro.X - PozoFinal.Centro.X, 2.0) + Math.Pow(PozoInicial.Centro.Y - PozoFinal.Centro.Y, 2.0));
        internal double ProfundidadDeCaida => CotaArrastreFinal - PozoFinal.Arrastre;
        internal bool TieneCuencas => Cuencas.Count > 0;
        /// <summary>
        /// Scans every cuenca in the document on each call and returns a new list of those whose
        /// Tramo is this instance.
        /// </summary>
        internal List<Cuenca> Cuencas => (from C in Documento.Cuencas.Values where C.TieneTramo && C.Tramo == this select C).ToList();
        internal bool TieneSistemasDeRegulacion => SistemasDeRegulacion.Count > 0;
        internal List<SistemaDeRegulacion> SistemasDeRegulacion
        {
            get
            {
                var SistemasDeRegulacion = new List<SistemaDeRegulacion>();
                // Collects regulation systems first from pluvial point flows and then from linked
                // cuencas, adding each one through AddIfNotExists into a fresh list.
                if (GastosPuntualesPluviales.Count > 0) (from GPP in GastosPuntualesPluviales where GPP.TieneSistemaDeRegulacion select GPP).ToList().ForEach(GPP => SistemasDeRegulacion.AddIfNotExists(GPP.SistemaDeRegulacion));
                if (TieneCuencas) (from C in Cuencas where C.TieneSistemaDeRegulacion select C).ToList().ForEach(C => SistemasDeRegulacion.AddIfNotExists(C.SistemaDeRegulacion));
                return SistemasDeRegulacion;
            }
        }

        /// <summary>
        /// The helper objects below are created by the first two constructors only. Actualizar and
        /// Borrar call into them.
        /// </summary>
        internal CabezaDeAtarjeaClass CabezaDeAtarjea;
        internal CaidaClass Caida;

        internal List<GastoPuntualPluvialClass> GastosPuntualesPluviales = new List<GastoPuntualPluvialClass>();
        internal List<GastoPuntualSanitarioClass> GastosPuntualesSanitarios = new List<GastoPuntualSanitarioClass>();

        /// <summary>
        /// Holds the drawing entity. Actualizar and Borrar replace it with the object reopened in
        /// their own transaction.
        /// </summary>
        private Line Line;
        internal readonly Documento Documento;
        internal readonly Red Red;

        internal GALDANEXLista<Tuple<double, double>> Elevaciones;
        internal Pozo PozoInicial;
        internal Pozo PozoFinal;

        /// <summary>
        /// Points to this instance for drawn segments, and to another Tramo for instances built
        /// with the three-argument constructor.
        /// </summary>
        internal Tramo TramoBase;

        internal EtiquetasDePropiedadesClass EtiquetasDePropiedades;
        internal SentidoDeFlujoClass SentidoDeFlujo;
        /// <summary>
        /// Draws a new segment. The manholes are optional here and are stored as given, even when
        /// null.
        /// </summary>
        internal Tramo(Red Red, Line Line, Pozo PozoInicial = null, Pozo PozoFinal = null) : base(Red.Documento)
        {
            this.Red = Red;
            this.Documento = Red.Documento;
            this.PozoInicial = PozoInicial;
            this.PozoFinal = PozoFinal;
            // Undo recording is turned back on in the finally block, so it is restored even when
            // an AutoCAD exception is reported.
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    var ModelSpace = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    // A new Line is built from the XY of the given line with Z forced to 0. The
                    // given line itself is not added to the drawing.
                    this.Line = new Line(new Point3d(Line.StartPoint.X, Line.StartPoint.Y, 0.0), new Point3d(Line.EndPoint.X, Line.EndPoint.Y, 0.0));
                    this.Line.Layer = Red.Capa.Nombre;
                    // The layer is set before the network style is applied and before the entity
                    // is appended to model space.
                    Red.EstiloDeTramos.Aplicar(this.Line);
                    ModelSpace.AppendEntity(this.Line);
                    Transaction.AddNewlyCreatedDBObject(this.Line, true);
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                // The exception is reported and not rethrown, so construction continues below even
                // if the line was not added.
                WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }

            // TramoBase must be set before the helpers are created and before Id is read, because
            // Id goes through it.
            TramoBase = this;

            // Properties must be initialised before PuntoInicial and PuntoFinal are written,
            // because those setters index into GALDANEXPropiedades.
            InicializarGALDANEXPropiedades();
            // Runs after InicializarGALDANEXPropiedades, because these setters write keys that
            // must already exist. They take the XY of the given line.
            PuntoInicial = Line.StartPoint;
            PuntoFinal = Line.EndPoint;
            SentidoDeFlujo = new SentidoDeFlujoClass(this);
            CabezaDeAtarjea = new CabezaDeAtarjeaClass(this);
            Caida = new CaidaClass(this);
            EtiquetasDePropiedades = new EtiquetasDePropiedadesClass(this);
            // Creates an empty elevation list and stores its handle as text. The ObjectId
            // constructor reopens the list from that entry.
            GALDANEXPropiedades["Elevaciones"] = Convert.ToString((Elevaciones = new GALDANEXLista<Tuple<double, double>>(Documento, "")).Handle);
        }
        /// <summary>
        /// Rebuilds a segment from an existing Line. The manholes are not set here.
        /// </summary>
        internal Tramo(Red Red, ObjectId ObjectId) : base(Red.Documento)
        {
            this.Red = Red;
            this.Documento = Red.Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The line is opened for write only to force it onto the network's layer.
                    Line = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as Line;
                    Line.Layer = Red.Capa.Nombre;
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            TramoBase = this;
            // Properties are initialised before the helpers and before the Elevaciones entry is
            // read.
            InicializarGALDANEXPropiedades();
            SentidoDeFlujo = new SentidoDeFlujoClass(this);
            CabezaDeAtarjea = new CabezaDeAtarjeaClass(this);
            Caida = new CaidaClass(this);
            EtiquetasDePropiedades = new EtiquetasDePropiedadesClass(this);
            // Reopens the elevation list from the handle saved by the other constructor.
            Elevaciones = new GALDANEXLista<Tuple<double, double>>(Documento, GALDANEXPropiedades["Elevaciones"]);
            RecuperarGastosPuntualesSanitarios();
            RecuperarGastosPuntualesPluviales();
        }
        /// <summary>
        /// Builds a light instance that shares TramoBase and carries only the document and a pair
        /// of manholes. It has no Line, Red, properties or helpers of its own.
        /// </summary>
        internal Tramo(Tramo TramoBase, Pozo PozoInicial, Pozo PozoFinal) : base(TramoBase.Red.Documento)
        {
            this.TramoBase = TramoBase;
            this.Documento = TramoBase.Red.Documento;
            this.PozoInicial = PozoInicial;
            this.PozoFinal = PozoFinal;
        }

        /// <summary>
        /// With ConservarCambiosDeUsuario true, user edits to the style are left alone. With
        /// Reposicionar true, the line ends are trimmed even when the network does not use flow
        /// direction.
        /// </summary>
        internal void Actualizar(bool ConservarCambiosDeUsuario = true, bool Reposicionar = false)
        {
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    // The stored entity is reopened for write inside this transaction before any
                    // change.
                    Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                    Line.Layer = Red.Capa.Nombre;
                    // The style is applied only when the network layer is on. When user changes
                    // are being kept, it is applied only if the line shows none.
                    if (Red.Capa.Encendida)
                    {
                        if (ConservarCambiosDeUsuario)
                        {
                            if (!Red.EstiloDeTramos.TieneCambiosDeUsuario(Line)) Red.EstiloDeTramos.Aplicar(Line);
                        }
                        else Red.EstiloDeTramos.Aplicar(Line);
                    }
                    // First both ends are placed on the manhole centres, and those points are
                    // saved. Angulo, read below, therefore follows the centre-to-centre direction.
                    Line.StartPoint = PuntoInicial = new Point3d(PozoInicial.Centro.X, PozoInicial.Centro.Y, 0.0);
                    Line.EndPoint = PuntoFinal = new Point3d(PozoFinal.Centro.X, PozoFinal.Centro.Y, 0.0);
                    // Without flow direction or Reposicionar, the line stays centre to centre.
                    if (Red.UsarSentidoDeFlujo || Reposicionar)
                    {
                        // The start is moved one radius along the angle. For example, centres
                        // (0,0) and (10,0) with radius 1 put the start at (1,0). The direction is
                        // unchanged, so Angulo stays valid for the next steps.
                        Line.StartPoint = new Point3d(PozoInicial.Centro.X + PozoInicial.Radio * Math.Cos(Angulo), PozoInicial.Centro.Y + PozoInicial.Radio * Math.Sin(Angulo), 0.0);
                        if (UsarCabezaDeAtarjea)
                        {
                            // With a sewer head, the offset doubles, so the start moves to (2,0)
                            // in the same example.
                            Line.StartPoint = new Point3d(PozoInicial.Centro.X + PozoInicial.Radio * Math.Cos(Angulo) * 2.0, PozoInicial.Centro.Y + PozoInicial.Radio * Math.Sin(Angulo) * 2.0, 0.0);
                            CabezaDeAtarjea.Actualizar(ConservarCambiosDeUsuario);
                        }
                        // The end is pulled back one radius toward the start, to (9,0) in the
                        // example.
                        Line.EndPoint = new Point3d(PozoFinal.Centro.X - PozoFinal.Radio * Math.Cos(Angulo), PozoFinal.Centro.Y - PozoFinal.Radio * Math.Sin(Angulo), 0.0);
                        if (Caida.Existe())
                        {
                            // A drop named "GALDANEXCaidaLibre" uses a factor of 1.5, and any
                            // other drop uses 2.0. With radius 1, the end becomes (8.5,0) or
                            // (8,0).
                            double Factor = Caida.Nombre.Equals("GALDANEXCaidaLibre", StringComparison.Ordinal) ? 1.5 : 2.0;
                            Line.EndPoint = new Point3d(PozoFinal.Centro.X - PozoFinal.Radio * Math.Cos(Angulo) * Factor, PozoFinal.Centro.Y - PozoFinal.Radio * Math.Sin(Angulo) * Factor, 0.0);
                            Caida.Actualizar(ConservarCambiosDeUsuario, Reposicionar);
                        }
                        SentidoDeFlujo.Actualizar(ConservarCambiosDeUsuario, Reposicionar);
                    }
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }
            // Labels and pluvial point flows are refreshed after the commit, outside this
            // transaction.
            EtiquetasDePropiedades.Actualizar(ConservarCambiosDeUsuario, Reposicionar);
            GastosPuntualesPluviales.ForEach(GPP => GPP.Actualizar(ConservarCambiosDeUsuario));
        }
        /// <summary>
        /// Erases the line first and then each attached helper, elevation list and point flow.
        /// Returns this instance.
        /// </summary>
        internal Tramo Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            // Erase protection is lifted only for this erase and is restored in the finally block
            // together with undo recording.
            Documento.EraseProtection.Disable();
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    Line = Transaction.GetObject(Line.ObjectId, OpenMode.ForWrite) as Line;
                    Line.Erase(true);
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception E)
            {
                WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), E, this);
            }
            finally
            {
                Documento.EraseProtection.Enable();
                Documento.Database.DisableUndoRecording(false);
            }
            // These calls run even if erasing the line failed and the exception was reported.
            SentidoDeFlujo.Borrar();
            CabezaDeAtarjea.Borrar();
            Caida.Borrar();
            EtiquetasDePropiedades.Borrar();
            Elevaciones.Borrar();
            BorrarGastosPuntualesSanitarios();
            BorrarGastosPuntualesPluviales();
            return this;
        }
    }
}
