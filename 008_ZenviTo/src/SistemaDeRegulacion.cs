/*
 * Wraps an AutoCAD DBText that belongs to a Documento and keeps every setting as a string in
 * GALDANEXPropiedades. Typed properties parse the text on read, write a default back when it
 * doesn't parse, and format the value on write. Inflows are gathered on each access from the
 * document's GastosPuntualesPluvialesEnTramos and GastosPuntualesPluvialesEnCuencas entries whose
 * SistemaDeRegulacion is this object. Chamber sizes and pipe diameters come from the catalogue
 * entry chosen by the Camara key and the stored diameter indices. Combined with the layout of the
 * Hileras and the inlet and outlet Pozos, they yield widths, the outer perimeter and trunk
 * lengths, all recomputed on every read.
 */
namespace ZenviTo
{
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;
    using BraroMex;
    using static BraroMex.Catalogos;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    internal partial class SistemaDeRegulacion : GALDANEXObjeto
    {
        private readonly DBText DBText;
        /// <summary>
        /// Owning document: supplies HandlePadre and the flow-point collections scanned below, so
        /// it must be set before any of those members is read.
        /// </summary>
        internal Documento Documento;
        #region Características del objetos de AutoCAD
        internal override string GALDANEXTipo => HTPDUTipo;
        internal override string HandlePadre => Documento.Handle;
        /// <summary>
        /// The drawing object behind this system is the DBText field.
        /// </summary>
        internal override DBObject DBObject => DBText;
        internal const string PREFIJO = "SIS_REG";
        internal const string PREFIJO_POZOS_ETIQUETAS = "PE";
        internal const string PREFIJO_POZOS_NUMERACION = "PN";
        internal const double DISTANCIA_DE_TAPA_A_POZO = 0.15480000000000002;
        #endregion
        #region Formularios
        private FormularioParaSistemaDeRegulacionModificacionDeGeometria FormularioParaSistemaDeRegulacionModificacionDeGeometria;
        #endregion
        #region Características del objeto GALDANEX
        /// <summary>
        /// Lists each property key with its default text. Because the body is an expression, a new
        /// dictionary is built on every read, and edits to a returned instance are not kept. The
        /// typed properties below read and write GALDANEXPropiedades with these same keys.
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
            => new ObservableDictionary<string, string>()
            {
                { "Id", string.Empty },
                { "Sufijo", string.Empty },
                { "EstiloDeArea", string.Empty },
                { "EstiloDeColector", string.Empty },
                { "EstiloDeTapas", string.Empty },
                { "EstiloDeCamaras", string.Empty },
                { "EstiloDeDren", string.Empty },
                { "EstiloDePozos", string.Empty },
                { "EstiloDePozosEtiquetas", string.Empty },
                { "EstiloDePozosNumeracion", string.Empty },
                { "Tramo", string.Empty },
                { "Cuenca", string.Empty },
                { "HabilitadoParaCalculoHidraulico", "false" },
                { "VolumenNecesario", "0.0" },
                { "VolumenAlmacenado", "0.0" },
                { "CantidadDeGrava", "0.0" },
                { "Camara", "SC310" },
                { "Colchon", "0.00" },
                { "Plantilla", "0.00" },
                { "Separacion", "0.00" },
                { "PerimetroDeGrava", "0.00" },
                { "PorosidadDeGrava", "0.00" },
                { "TroncalPorOrificio", "true" },
                { "CargaHidraulicaDeTroncal", "0.5" },
                { "CoeficienteDeDescargaDeTroncal", "0.75" },
                { "IndiceDeDiametroDeTroncal", "0" },
                { "OmitirCaracteristicasDeEntrada", "false" },
                { "DerivacionesPorOrificio", "true" },
                { "CargaHidraulicaDeDerivaciones", "0.5" },
                { "CoeficienteDeDescargaDeDerivaciones", "0.75" },
                { "IndiceDeDiametroDeDerivaciones", "0" },
                { "ConsiderarUnicamenteDren", "false" },
                { "IndiceDeDiametroDeSalida", "0" },
                { "AlturaDeSalida", "0.0" },
                { "CoeficienteDeDescargaDeSalida", "0.82" },
                { "DrenHabilitado", "false" },
                { "IndiceDeDiametroDeDren", "0" },
                { "GastoDeSalida", "0.0" },
                { "TiempoDeVaciado", "0" },
                { "CotaSuperior", "0.0" },
                { "CotaInferior", "0.0" },
                { "Posicion", "0.0,0.0,0.0" },
                { "Angulo", "0.0" },
                { "Pozos", string.Empty },
                { "Hileras", string.Empty },
                { "Dren", string.Empty }
            };
        internal string Id => GALDANEXPropiedades["Id"];
        internal string Sufijo => GALDANEXPropiedades["Sufijo"];
        internal const string HTPDUTipo = "ZenviToSistemaDeRegulacion";
        internal Capa Capa;
        internal Estilo EstiloDeArea;
        #endregion
        #region Características del objeto HTC
        internal Estilo EstiloDeColector;
        internal Estilo EstiloDeTapas;
        internal Estilo EstiloDeCamaras;
        internal Estilo EstiloDeDren;
        internal Estilo EstiloDePozos;
        internal Estilo EstiloDePozosEtiquetas;
        internal Estilo EstiloDePozosNumeracion;
        internal EstiloDeTexto EstiloDeTextoDePozosEtiquetas;
        internal EstiloDeTexto EstiloDeTextoDePozosNumeracion;
        internal SubDrenaje Dren;
        /// <summary>
        /// Rebuilt on every read: scans all of the document's tramo flow points, keeps those
        /// assigned to this system by reference, and wraps each in a new
        /// GastoPuntualPluvialEnTramo. Members that read it more than once, such as GastoDeEntrada
        /// and Tramos, repeat the scan each time.
        /// </summary>
        internal List<GastoPuntualPluvialEnTramo> GastosPuntualesPluvialesEnTramo =>
            (
            from GPP in Documento.GastosPuntualesPluvialesEnTramos.Values
            where GPP.SistemaDeRegulacion == this
            select new GastoPuntualPluvialEnTramo(GPP)
            ).ToList();
        /// <summary>
        /// Builds the whole Tramos list only to test its count.
        /// </summary>
        internal bool TieneTramos => Tramos.Count > 0;
        internal List<Tramo> Tramos
        {
            get
            {
                List<Tramo> Tramos = new();
                // Tramos come from two sources: the tramo of each tramo flow point, and the tramo
                // of each cuenca flow point whose cuenca has one. Both are added through
                // AddIfNotExists.
                GastosPuntualesPluvialesEnTramo.ForEach(GPP => Tramos.AddIfNotExists(GPP.Tramo));
                GastosPuntualesPluvialesEnCuenca
                    .Where(GPP => GPP.Cuenca.TieneTramo)
                    .ToList()
                    .ForEach(GPP =>Tramos.AddIfNotExists(GPP.Cuenca.Tramo));
                    return Tramos;
            }
        }

        /// <summary>
        /// Same scan as the tramo list, applied to the document's cuenca flow points.
        /// </summary>
        internal List<GastoPuntualPluvialEnCuenca> GastosPuntualesPluvialesEnCuenca =>
            (
            from GPP in Documento.GastosPuntualesPluvialesEnCuencas.Values
            where GPP.SistemaDeRegulacion == this
            select new GastoPuntualPluvialEnCuenca(GPP)
            ).ToList();
        internal bool TieneCuencas => Cuencas.Count > 0;
        internal List<Cuenca> Cuencas
        {
            get
            {
                List<Cuenca> Cuencas = new();
                // Only cuencas without a tramo are kept here. A cuenca that has a tramo is
                // reported through Tramos instead, so the two lists split the cuenca flow points
                // between them.
                GastosPuntualesPluvialesEnCuenca
                    .Where(GPP => !GPP.Cuenca.TieneTramo)
                    .ToList()
                    .ForEach(GPP => Cuencas.AddIfNotExists(GPP.Cuenca));
                    return Cuencas;
            }
        }
        
        /// <summary>
        /// Total inflow is the GastoAhora of every tramo and cuenca flow point tied to this system.
        /// For example, 0.12 and 0.05 from tramos plus 0.03 from a cuenca gives 0.20. With no flow
        /// points both sums are 0.
        /// </summary>
        internal double GastoDeEntrada => 
                GastosPuntualesPluvialesEnTramo.Sum(GPP => GPP.GastoAhora) +
                GastosPuntualesPluvialesEnCuenca.Sum(GPP => GPP.GastoAhora);
        /// <summary>
        /// Equals the inflow; no reduction is applied here.
        /// </summary>
        internal double GastoDeNecesario => GastoDeEntrada;
        internal double GastoDeSalida
        {
            // Reads the stored text with the current culture. If it doesn't parse, the getter
            // overwrites the entry with "0.0" and returns 0, so a read can change the stored
            // properties. The other numeric and boolean properties follow the same pattern with
            // their own defaults.
            get => 
                double.TryParse(GALDANEXPropiedades["GastoDeSalida"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["GastoDeSalida"]= "0.0");
            set
            {
                // Written with Convert.ToString in the current culture, which is the culture the
                // getter parses with.
                GALDANEXPropiedades["GastoDeSalida"] = Convert.ToString(value);
            }
        }
        /// <summary>
        /// Sum of each flow point's GastoDeSalida, computed live. Unlike GastoDeSalida above, it is
        /// never stored.
        /// </summary>
        internal double GastoPropuestoDeSalida =>
                GastosPuntualesPluvialesEnTramo.Sum(GPP => GPP.GastoDeSalida) +
                GastosPuntualesPluvialesEnCuenca.Sum(GPP => GPP.GastoDeSalida);
        internal double TiempoDeVaciado
        {
            get =>
                double.TryParse(GALDANEXPropiedades["TiempoDeVaciado"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["TiempoDeVaciado"] = "0.0");
            set
            {
                GALDANEXPropiedades["TiempoDeVaciado"] = Convert.ToString(value);
                
            }
        }
        internal double VolumenNecesario
        {
            get =>
                double.TryParse(GALDANEXPropiedades["VolumenNecesario"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["VolumenNecesario"] = "0.0");
            set
            {
                GALDANEXPropiedades["VolumenNecesario"] = Convert.ToString(value);
                
            }
        }
        internal double VolumenAlmacenado
        {
            get =>
                double.TryParse(GALDANEXPropiedades["VolumenAlmacenado"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["VolumenAlmacenado"] = "0.0");
            set
            {
                GALDANEXPropiedades["VolumenAlmacenado"] = Convert.ToString(value);
                
            }
        }
        internal double CantidadDeGrava
        {
            get =>
                double.TryParse(GALDANEXPropiedades["CantidadDeGrava"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["CantidadDeGrava"] = "0.0");
            set
            {
                GALDANEXPropiedades["CantidadDeGrava"] = Convert.ToString(value);
                
            }
        }
        /// <summary>
        /// Void volume held by the gravel: CantidadDeGrava times PorosidadDeGrava, e.g. 100 × 0.4 =
        /// 40. While porosity stays at its 0.00 default the result is 0.
        /// </summary>
        internal double VolumenDeGrava => CantidadDeGrava * PorosidadDeGrava;
        internal Camaras.Camara Camara
        {
            // Looks up the catalogue entry by the key stored under "Camara", which defaults to
            // "SC310". The setter stores the entry's Clave, so the property holds a key rather
            // than the object.
            get => Camaras.Todas[GALDANEXPropiedades["Camara"]];
            set => GALDANEXPropiedades["Camara"] = value.Clave;
        }
        /// <summary>
        /// Catalogue chamber dimensions are divided by 100 here, e.g. an Alto of 76 gives 0.76. The
        /// three lines below scale Ancho, Longitud and LongitudDeTapa the same way.
        /// </summary>
        internal double AltoDeCamara => Camara.Alto / 100;
        internal double AnchoDeCamara => Camara.Ancho / 100;
        internal double LongitudDeCamara => Camara.Longitud / 100;
        internal double LongitudDeTapa => Camara.LongitudDeTapa / 100;
        internal double Colchon
        {
            get =>
                double.TryParse(GALDANEXPropiedades["Colchon"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["Colchon"] = "0.0");
            set
            {
                GALDANEXPropiedades["Colchon"] = Convert.ToString(value);
            }
        }
        internal double Plantilla
        {
            get =>
                double.TryParse(GALDANEXPropiedades["Plantilla"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["Plantilla"] = "0.0");
            set
            {
                GALDANEXPropiedades["Plantilla"] = Convert.ToString(value);
            }
        }
        internal double Separacion
        {
            get =>
                double.TryParse(GALDANEXPropiedades["Separacion"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["Separacion"] = "0.0");
            set
            {
                GALDANEXPropiedades["Separacion"] = Convert.ToString(value);
            }
        }
        internal double PerimetroDeGrava
        {
            get =>
                double.TryParse(GALDANEXPropiedades["PerimetroDeGrava"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["PerimetroDeGrava"] = "0.0");
            set
            {
                GALDANEXPropiedades["PerimetroDeGrava"] = Convert.ToString(value);
            }
        }
        internal double PorosidadDeGrava
        {
            get =>
                double.TryParse(GALDANEXPropiedades["PorosidadDeGrava"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["PorosidadDeGrava"] = "0.0");
            set
            {
                GALDANEXPropiedades["PorosidadDeGrava"] = Convert.ToString(value);
            }
        }
        /// <summary>
        /// Width of an end row band: chamber width, plus the gravel border, plus half the gap to
        /// the next row. With AnchoDeCamara 0.86, PerimetroDeGrava 0.30 and Separacion 0.15 it is
        /// 1.235.
        /// </summary>
        internal double AnchoExterior => AnchoDeCamara + PerimetroDeGrava + (Separacion / 2);
        /// <summary>
        /// Width of an inner row band: chamber width plus a full gap, which is 1.01 with the
        /// figures above. Perimetro uses AnchoExterior for the first and last rows and this width
        /// for the rows between.
        /// </summary>
        internal double AnchoInterior => AnchoDeCamara + Separacion;
        internal bool HabilitadoParaCalculoHidraulico
        {
            // bool.TryParse accepts "True" as written by Convert.ToString(true), and also the
            // lowercase defaults, so the round trip holds.
            get =>
                bool.TryParse(GALDANEXPropiedades["HabilitadoParaCalculoHidraulico"], out bool Valor) ?
                    Valor :
                    Convert.ToBoolean(GALDANEXPropiedades["HabilitadoParaCalculoHidraulico"] = "false");
            set
            {
                GALDANEXPropiedades["HabilitadoParaCalculoHidraulico"] = Convert.ToString(value);
            }
        }
        internal Point3d Posicion
        {
            get
            {
                // Only X and Y are read back. The stored Z is ignored and the point always has Z =
                // 0. A stored text with fewer than two comma-separated parts throws on the index.
                string[] Coordenadas = GALDANEXPropiedades["Posicion"].Split(',');
                return new(
                    Convert.ToDouble(Coordenadas[0], CultureInfo.InvariantCulture),
                    Convert.ToDouble(Coordenadas[1], CultureInfo.InvariantCulture),
                    0);
            }
            // Stored as "X,Y,Z" using the invariant culture's number format, and read back with the
            // same conversion.
            set => GALDANEXPropiedades["Posicion"] = value.X.ToString(CultureInfo.InvariantCulture) + "," + value.Y.ToString(CultureInfo.InvariantCulture) + "," + value.Z.ToString(CultureInfo.InvariantCulture);
        }
        internal double Angulo
        {
            get =>
                double.TryParse(GALDANEXPropiedades["Angulo"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["Angulo"] = "0.0");
            set
            {
                GALDANEXPropiedades["Angulo"] = Convert.ToString(value);
            }
        }
        internal double CotaSuperior
        {
            get =>
                double.TryParse(GALDANEXPropiedades["CotaSuperior"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["CotaSuperior"] = "0.0");
            set
            {
                GALDANEXPropiedades["CotaSuperior"] = Convert.ToString(value);
            }
        }
        internal double CotaInferior
        {
            get =>
                double.TryParse(GALDANEXPropiedades["CotaInferior"], out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["CotaInferior"] = "0.0");
            set
            {
                GALDANEXPropiedades["CotaInferior"] = Convert.ToString(value);
            }
        }
        /// <summary>
        /// Sum of the areas of all rows; 0 when there are none.
        /// </summary>
        internal double Area => Hileras.Values.Sum(H => H.Area);
        internal double Perimetro
        {
            get
            {
                // A single row reports its own perimeter. Without this shortcut the first-row
                // branch would read Hileras[1], which doesn't exist. With no rows the loop below
                // is skipped and 0 is returned.
                if (this.Hileras.Count == 1)
                    return this.Hileras.First().Value.Perimetro;
                double Perimetro = 0;
                // Rows are taken in the enumeration order of Hileras, and each step pairs a row
                // with the one after it, so the result depends on that order.
                List<Hilera> Hileras = this.Hileras.Values.ToList();
                for (int i = 0; i < Hileras.Count; i++)
                {
                    Hilera H = Hileras[i];
                    // The first row adds both end widths and both of its vertical edges, plus the
                    // horizontal run and the link to the next row.
                    if (i == 0)
                    {
                        Hilera S = Hileras[i + 1];
                        Perimetro += 2 * AnchoExterior;
                        Perimetro += H.PuntoSuperiorIzquierda.GetDistanceTo(
                            new(H.PuntoSuperiorIzquierda.X, H.PuntoInferiorDerecha.Y));
                        Perimetro += H.PuntoInferiorDerecha.GetDistanceTo(
                            new(H.PuntoInferiorDerecha.X, H.PuntoSuperiorIzquierda.Y));
                        // The H.PuntoInferiorDerecha.X terms cancel, leaving the span from H's
                        // left edge to the next row's left edge plus one band width. With H's left
                        // X at 0, the next row's at 3 and AnchoExterior 1.2, this adds 4.2.
                        Perimetro += H.PuntoInferiorDerecha.X - H.PuntoSuperiorIzquierda.X +
                            AnchoExterior + S.PuntoSuperiorIzquierda.X - H.PuntoInferiorDerecha.X;
                        // Adds the distance from H's lower-right corner to the point at S's left X
                        // and S's lower Y.
                        Perimetro += H.PuntoInferiorDerecha.GetDistanceTo(
                            new(S.PuntoSuperiorIzquierda.X, S.PuntoInferiorDerecha.Y));
                    }
                    else if (i == Hileras.Count - 1)
                    {
                        // The last row adds only its end widths and its right-hand vertical edge,
                        // since the run and link into it were counted from the row before.
                        Perimetro += 2 * AnchoExterior;
                        Perimetro += H.PuntoInferiorDerecha.GetDistanceTo(
                            new(H.PuntoInferiorDerecha.X, H.PuntoSuperiorIzquierda.Y));
                    }
                    else
                    {
                        Hilera S = Hileras[i + 1];
                        // Rows in between use AnchoInterior and add their right edge, the run to
                        // the next row and the link to it. This matches the first row except that
                        // the left edge is not added.
                        Perimetro += 2 * AnchoInterior;
                        Perimetro += H.PuntoInferiorDerecha.GetDistanceTo(
                            new(H.PuntoInferiorDerecha.X, H.PuntoSuperiorIzquierda.Y));
                        Perimetro += H.PuntoInferiorDerecha.X - H.PuntoSuperiorIzquierda.X +
                            AnchoInterior + S.PuntoSuperiorIzquierda.X - H.PuntoInferiorDerecha.X;
                        Perimetro += H.PuntoInferiorDerecha.GetDistanceTo(
                            new(S.PuntoSuperiorIzquierda.X, S.PuntoInferiorDerecha.Y));
                    }
                }
                return Perimetro;
            }
        }
        /// <summary>
        /// Inlet well size follows the trunk diameter: below 0.762 the interior is 1.22, otherwise
        /// 1.82. A 24 key gives 24 × 0.0254 = 0.6096 and so 1.22; a 36 key gives 0.9144 and so
        /// 1.82.
        /// </summary>
        internal double DIAMETRO_DE_POZO_DE_ENTRADA_INTERIOR => DiametroDeTroncalDeEntrada < 0.762 ? 1.22 : 1.82;
        internal double RADIO_DE_POZO_DE_ENTRADA_INTERIOR => DIAMETRO_DE_POZO_DE_ENTRADA_INTERIOR / 2;
        internal double DIAMETRO_DE_POZO_DE_SALIDA_INTERIOR => 1.22; // Es constante para simplificar los cálculos
        internal double RADIO_DE_POZO_DE_SALIDA_INTERIOR => DIAMETRO_DE_POZO_DE_SALIDA_INTERIOR / 2;
        /// <summary>
        /// Same threshold for the exterior: 1.53 below 0.762, otherwise 2.13.
        /// </summary>
        internal double DIAMETRO_DE_POZO_DE_ENTRADA_EXTERIOR => DiametroDeTroncalDeEntrada < 0.762 ? 1.53 : 2.13;
        internal double RADIO_DE_POZO_DE_ENTRADA_EXTERIOR => DIAMETRO_DE_POZO_DE_ENTRADA_EXTERIOR / 2;
        internal double DIAMETRO_DE_POZO_DE_SALIDA_EXTERIOR => 1.53; // Es constante para simplificar los cálculos
        internal double RADIO_DE_POZO_DE_SALIDA_EXTERIOR => DIAMETRO_DE_POZO_DE_SALIDA_EXTERIOR / 2;
        /// <summary>
        /// Each of these two lengths is the length of the row holding the inlet or outlet well.
        /// </summary>
        internal double LongitudDeHileraAisladoraDeEntrada => PozoDeEntrada.Hilera.Longitud;
        internal double LongitudDeHileraAisladoraDeSalida => PozoDeSalida.Hilera.Longitud;
        internal bool TroncalPorOrificio
        {
            get =>
                bool.TryParse(GALDANEXPropiedades["TroncalPorOrificio"], out bool Valor) ?
                    Valor :
                    Convert.ToBoolean(GALDANEXPropiedades["TroncalPorOrificio"] = "true");
            set
            {
                GALDANEXPropiedades["TroncalPorOrificio"] = Convert.ToString(value);
            }
        }
        internal double CargaHidraulicaDeTroncal
        {
            // Unlike the earlier getters, this one passes NumberStyles.Float and the current
            // culture explicitly. The fallback default is formatted with Convert.ToString(0.5) in
            // that same culture, so the value written back parses on the next read.
            get =>
                double.TryParse(GALDANEXPropiedades["CargaHidraulicaDeTroncal"], NumberStyles.Float, CultureInfo.CurrentCulture, out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["CargaHidraulicaDeTroncal"] = Convert.ToString(0.5));
            set
            {
                GALDANEXPropiedades["CargaHidraulicaDeTroncal"] = Convert.ToString(value);
            }
        }
        internal double CoeficienteDeDescargaDeTroncal
        {
            get =>
                double.TryParse(GALDANEXPropiedades["CoeficienteDeDescargaDeTroncal"], NumberStyles.Float, CultureInfo.CurrentCulture, out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["CoeficienteDeDescargaDeTroncal"] = Convert.ToString(0.75));
            set
            {
                GALDANEXPropiedades["CoeficienteDeDescargaDeTroncal"] = Convert.ToString(value);
            }
        }
        /// <summary>
        /// This is a position in Camara.Manifold, not a diameter. It also selects which list the
        /// derivation index points into.
        /// </summary>
        internal int IndiceDeDiametroDeTroncal
        {
            get =>
                int.TryParse(GALDANEXPropiedades["IndiceDeDiametroDeTroncal"], out int Valor) ?
                    Valor :
                    Convert.ToInt32(GALDANEXPropiedades["IndiceDeDiametroDeTroncal"] = "0");
            set
            {
                GALDANEXPropiedades["IndiceDeDiametroDeTroncal"] = Convert.ToString(value);
            }
        }
        /// <summary>
        /// Takes the Manifold entry at the stored index and scales its key by 0.0254, the
        /// inch-to-metre factor. An index at or past the entry count makes ElementAt throw.
        /// </summary>
        internal double DiametroDeTroncalDeEntrada => Camara.Manifold.ElementAt(IndiceDeDiametroDeTroncal).Key * 0.0254;
        /// <summary>
        /// Horizontal trunk length between the tapas of the rows that share the inlet well, plus an
        /// end allowance that depends on the junction type.
        /// </summary>
        internal double LongitudDeTroncalDeEntrada
        {
            get
            {
                Hilera H = PozoDeEntrada.Hilera;
                // The top side is used when the inlet well is this row's upper well. Otherwise the
                // bottom side is measured with the same steps.
                if (H.TienePozoSuperior && H.PozoSuperior == PozoDeEntrada)
                {
                    // A vertical connection has no horizontal trunk.
                    if (H.TipoDeDerivacionSuperior == Hilera.TipoDeTroncal.Vertical)
                        return 0;
                    Hilera HA = H;
                    // Walks back while the previous row's upper trunk well is the inlet well. It
                    // then walks forward from that row through Siguiente, so HA and HS bound the
                    // run of rows sharing the trunk.
                    while (HA.Anterior != null && HA.Anterior.PozoTroncalSuperior == PozoDeEntrada)
                        HA = HA.Anterior;
                    Hilera HS = HA;
                    while (HS.Siguiente != null && HS.Siguiente.PozoTroncalSuperior == PozoDeEntrada)
                        HS = HS.Siguiente;
                    // A run of one row has no horizontal trunk.
                    if (HA == HS)
                        return 0;
                    // Example: end tapas at X 2.0 and 8.5 give 6.5. With EnTee, a 0.3048
                    // derivation diameter and a well interior diameter of 1.22, this becomes 6.5 +
                    // 0.6096 − 1.22 = 5.8896. Otherwise, with an interior radius of 0.61, it is
                    // 6.5 + 0.3048 − 0.61 = 6.1948.
                    double Longitud = Math.Abs(HA.TapaSuperior.Position.X - HS.TapaSuperior.Position.X);
                    if (H.TipoDeDerivacionSuperior == Hilera.TipoDeTroncal.EnTee)
                        Longitud += 2 * DiametroDeDerivacionesDeEntrada - PozoDeEntrada.DIAMETRO_INTERIOR;
                    else
                        Longitud += DiametroDeDerivacionesDeEntrada - PozoDeEntrada.RADIO_INTERIOR;
                    return Longitud;
                }
                else
                {
                    // Bottom side: the same walk over PozoTroncalInferior and TapaInferior.
                    if (H.TipoDeDerivacionInferior == Hilera.TipoDeTroncal.Vertical)
                        return 0;
                    Hilera HA = H;
                    while (HA.Anterior != null && HA.Anterior.PozoTroncalInferior == PozoDeEntrada)
                        HA = HA.Anterior;
                    Hilera HS = HA;
                    while (HS.Siguiente != null && HS.Siguiente.PozoTroncalInferior == PozoDeEntrada)
                        HS = HS.Siguiente;
                    if (HA == HS)
                        return 0;
                    double Longitud = Math.Abs(HA.TapaInferior.Position.X - HS.TapaInferior.Position.X);
                    if (H.TipoDeDerivacionInferior == Hilera.TipoDeTroncal.EnTee)
                        Longitud += 2 * DiametroDeDerivacionesDeEntrada - PozoDeEntrada.DIAMETRO_INTERIOR;
                    else
                        Longitud += DiametroDeDerivacionesDeEntrada - PozoDeEntrada.RADIO_INTERIOR;
                    return Longitud;
                }
            }
        }
        /// <summary>
        /// The derivation diameter is picked from the list stored as the value of the chosen trunk
        /// entry. Changing IndiceDeDiametroDeTroncal therefore changes which list
        /// IndiceDeDiametroDeDerivaciones indexes, and an index beyond that list makes ElementAt
        /// throw.
        /// </summary>
        internal double DiametroDeDerivacionesDeEntrada => 
            Camara.Manifold.
            ElementAt(IndiceDeDiametroDeTroncal).
            Value.ElementAt(IndiceDeDiametroDeDerivaciones) * 0.0254;
        /// <summary>
        /// Sum of each row's LongitudDeDerivacionDeEntrada.
        /// </summary>
        internal double LongitudDeDerivacionesDeEntrada => 
            Hileras.Values.ToList().Sum(H => H.LongitudDeDerivacionDeEntrada);
        /// <summary>
        /// Outlet diameters come from a separate catalogue list and are scaled by 0.0254 like the
        /// inlet ones.
        /// </summary>
        internal double DiametroDeTroncalDeSalida => Camara.DiametrosDeSalida[IndiceDeDiametroDeSalida] * 0.0254;
        /// <summary>
        /// Mirrors LongitudDeTroncalDeEntrada step for step, using the outlet well and the outlet
        /// derivation diameter for the end allowance.
        /// </summary>
        internal double LongitudDeTroncalDeSalida
        {
            get
            {
                Hilera H = PozoDeSalida.Hilera;
                if (H.TienePozoSuperior && H.PozoSuperior == PozoDeSalida)
                {
                    if (H.TipoDeDerivacionSuperior == Hilera.TipoDeTroncal.Vertical)
                        return 0;
                    Hilera HA = H;
                    while (HA.Anterior != null && HA.Anterior.PozoTroncalSuperior == PozoDeSalida)
                        HA = HA.Anterior;
                    Hilera HS = HA;
                    while (HS.Siguiente != null && HS.Siguiente.PozoTroncalSuperior == PozoDeSalida)
                        HS = HS.Siguiente;
                    if (HA == HS)
                        return 0;
                    double Longitud = Math.Abs(HA.TapaSuperior.Position.X - HS.TapaSuperior.Position.X);
                    if (H.TipoDeDerivacionSuperior == Hilera.TipoDeTroncal.EnTee)
                        Longitud += 2 * DiametroDeDerivacionesDeSalida - PozoDeSalida.DIAMETRO_INTERIOR;
                    else
                        Longitud += DiametroDeDerivacionesDeSalida - PozoDeSalida.RADIO_INTERIOR;
                    return Longitud;
                }
                else
                {
                    if (H.TipoDeDerivacionInferior == Hilera.TipoDeTroncal.Vertical)
                        return 0;
                    Hilera HA = H;
                    while (HA.Anterior != null && HA.Anterior.PozoTroncalInferior == PozoDeSalida)
                        HA = HA.Anterior;
                    Hilera HS = HA;
                    while (HS.Siguiente != null && HS.Siguiente.PozoTroncalInferior == PozoDeSalida)
                        HS = HS.Siguiente;
                    if (HA == HS)
                        return 0;
                    double Longitud = Math.Abs(HA.TapaInferior.Position.X - HS.TapaInferior.Position.X);
                    if (H.TipoDeDerivacionInferior == Hilera.TipoDeTroncal.EnTee)
                        Longitud += 2 * DiametroDeDerivacionesDeSalida - PozoDeSalida.DIAMETRO_INTERIOR;
                    else
                        Longitud += DiametroDeDerivacionesDeSalida - PozoDeSalida.RADIO_INTERIOR;
                    return Longitud;
                }
            }
        }
        /// <summary>
        /// Reads the same catalogue element as DiametroDeTroncalDeSalida, so on the outlet side the
        /// trunk and the derivations share one diameter.
        /// </summary>
        internal double DiametroDeDerivacionesDeSalida => Camara.DiametrosDeSalida[IndiceDeDiametroDeSalida] * 0.0254;
        internal double LongitudDeDerivacionesDeSalida =>
            Hileras.Values.ToList().Sum(H => H.LongitudDeDerivacionDeSalida);
        internal bool OmitirCaracteristicasDeEntrada
        {
            get =>
                bool.TryParse(GALDANEXPropiedades["OmitirCaracteristicasDeEntrada"], out bool Valor) ?
                    Valor :
                    Convert.ToBoolean(GALDANEXPropiedades["OmitirCaracteristicasDeEntrada"] = "false");
            set
            {
                GALDANEXPropiedades["OmitirCaracteristicasDeEntrada"] = Convert.ToString(value);
            }
        }
        internal bool DerivacionesPorOrificio
        {
            get =>
                bool.TryParse(GALDANEXPropiedades["DerivacionesPorOrificio"], out bool Valor) ?
                    Valor :
                    Convert.ToBoolean(GALDANEXPropiedades["DerivacionesPorOrificio"] = "true");
            set
            {
                GALDANEXPropiedades["DerivacionesPorOrificio"] = Convert.ToString(value);
            }
        }
        /// <summary>
        /// Parsed with the explicit current-culture pattern used for CargaHidraulicaDeTroncal, with
        /// the same 0.5 default.
        /// </summary>
        internal double CargaHidraulicaDeDerivaciones
        {
            get =>
                double.TryParse(GALDANEXPropiedades["CargaHidraulicaDeDerivaciones"], NumberStyles.Float, CultureInfo.CurrentCulture, out double Valor) ?
                    Valor :
                    Convert.ToDouble(GALDANEXPropiedades["CargaHidraulicaDeDerivaciones"] = Convert.ToString(0.5));
            set
            {
                GALDANEXPropiedades["CargaHidraulicaDeDerivaciones"] = Convert.ToString(value);
            }
        }
        #endregion
    }
}
