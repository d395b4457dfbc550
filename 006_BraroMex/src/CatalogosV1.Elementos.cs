using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BraroMex
{
    static partial class CatalogosV1
    {
        /// <summary>
        /// Root list walked by the parameterless CrearTreeView and CrearTreeViewOLD. Because it is
        /// readonly and has no initializer, only a static constructor of CatalogosV1 can assign the
        /// reference, though the list's contents remain mutable.
        /// </summary>
        internal static readonly List<Marca> Marcas;

        /// <summary>
        /// String-keyed lookups that sit beside the object graph reachable from Marcas. None of the
        /// tree builders or search methods here read them.
        /// </summary>
        internal static readonly Dictionary<string, Material> Materiales;
        internal static readonly Dictionary<string, Serie> Series;
        internal static readonly Dictionary<string, Espesor> Espesores;
        internal static readonly Dictionary<string, Diametro> Diametros;
        /// <summary>
        /// Jagged table read by BuscaGasto, which looks only at column 0 of each row. BuscaGasto
        /// returns the first bracket above a value only if these rows are sorted ascending by
        /// column 0.
        /// </summary>
        internal static readonly double[][] EHSC;

        #region Métodos

        /// <summary>
        /// Builds a filled, docked TreeView of the brands in Marcas, keeping only materials enabled
        /// for at least one requested module. With both arguments left at their default false, no
        /// material passes the filter, so no brand gets children and the returned tree is empty.
        /// </summary>
        internal static TreeView CrearTreeView(
          bool UsarModuloZenviTo = false,
          bool UsarModuloGALDANEXSistemasPresurizados = false)
        {
            var _TreeView = new TreeView();

            foreach (Marca _Marca in Marcas) // Agregar las Marcas
            {
                var _MarcaTreeNode =
                    new TreeNode(_Marca.Nombre);

                // Tag and TreeNode form a two-way link. Code handling a selected node reads Tag to
                // reach the catalog object, and code holding the object reads TreeNode to reach
                // the node.
                _MarcaTreeNode.Tag = _Marca;
                _Marca.TreeNode = _MarcaTreeNode;

                foreach (var _Material in _Marca.Materiales) // Agregar los Materiales
                {
                    // && binds tighter than ||, so this reads (module A requested and material
                    // enabled for A) or (module B requested and material enabled for B). For
                    // example, a material enabled only for GALDANEX appears when the second
                    // argument is true, whatever the first argument is.
                    if (
                      UsarModuloZenviTo &&
                      _Material.UsarEnModuloZenviTo ||
                      (UsarModuloGALDANEXSistemasPresurizados &&
                      _Material.UsarEnModuloGALDANEXSistemasPresurizados)
                    )
                    {
                        var _MaterialTreeNode =
                            new TreeNode(_Material.Nombre);

                        _MaterialTreeNode.Tag = _Material;
                        _Material.TreeNode = _MaterialTreeNode;
                        _MarcaTreeNode.Nodes.Add(_MaterialTreeNode);

                        // A material with exactly one Serie gets no Serie level: its Espesores
                        // hang directly under the material node. A material with zero Series falls
                        // to the else branch, creates no children and keeps an empty material
                        // node.
                        if (_Material.Series.Count == 1)
                        {
                            // With one Serie and one Espesor the tree collapses to a single node.
                            // The material node's Tag is replaced by the Espesor, so selection
                            // handlers receive an Espesor rather than a Material.
                            // Material.TreeNode and the Espesor's TreeNode both point at this same
                            // node. This collapse does not check whether the Espesor has any
                            // Diametros.
                            if (_Material.Series[0].Espesores.Count == 1)
                            {
                                _MaterialTreeNode.Tag = _Material.Series[0].Espesores[0];
                                _Material.Series[0].Espesores[0].TreeNode = _MaterialTreeNode;
                            }
                            else
                            {
                                foreach (var _Espesor in _Material.Series[0].Espesores)
                                {
                                    // Espesores with no Diametros get no node. Their TreeNode
                                    // field is not touched, so it keeps whatever an earlier build
                                    // stored there.
                                    if (_Espesor.Diametros.Count > 0)
                                    {
                                        var _EspesorTreeNode =
                                            new TreeNode(_Espesor.Nombre);

                                        _EspesorTreeNode.Tag = _Espesor;
                                        _Espesor.TreeNode = _EspesorTreeNode;

                                        _MaterialTreeNode.Nodes.Add(_EspesorTreeNode);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With two or more Series, each Serie gets its own node under the
                            // material, even one with no Espesores. Thickness nodes then go one
                            // level deeper.
                            foreach (var _Serie in _Material.Series)
                            {
                                var _SerieTreeNode =
                                    new TreeNode(_Serie.Nombre);

                                _SerieTreeNode.Tag = _Serie;
                                _Serie.TreeNode = _SerieTreeNode;
                                _MaterialTreeNode.Nodes.Add(_SerieTreeNode);

                                // This repeats the single-Espesor collapse one level down. The
                                // Serie node's Tag becomes the Espesor, and the Espesor's TreeNode
                                // points at the Serie node.
                                if (_Serie.Espesores.Count == 1)
                                {
                                    _SerieTreeNode.Tag = _Serie.Espesores[0];
                                    _Serie.Espesores[0].TreeNode = _SerieTreeNode;
                                }
                                else
                                {
                                    foreach (var _Espesor in _Serie.Espesores)
                                    {
                                        if (_Espesor.Diametros.Count > 0)
                                        {
                                            var _EspesorTreeNode =
                                                new TreeNode(_Espesor.Nombre);

                                            _EspesorTreeNode.Tag = _Espesor;
                                            _Espesor.TreeNode = _EspesorTreeNode;
                                            _SerieTreeNode.Nodes.Add(_EspesorTreeNode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // A brand is added to the view only when at least one material node was created
                // under it. Brands whose materials were all filtered out do not appear.
                if (_MarcaTreeNode.Nodes.Count > 0)
                    _TreeView.Nodes.Add(_MarcaTreeNode);
            }

            // Fill docking lets the caller drop the returned control into a container and have it
            // take all the available space.
            _TreeView.Dock = DockStyle.Fill;
            return _TreeView;
        } // CrearTreeView
        /// <summary>
        /// Same layout and collapsing rules as the filtered overload, but it takes the brand list
        /// as an argument and includes every material without checking module flags. The parameter
        /// hides the static Marcas field, so only the passed list is walked. Its objects still get
        /// their TreeNode fields overwritten.
        /// </summary>
        internal static TreeView CrearTreeView(List<Marca> Marcas)
        {
            var _TreeView = new TreeView();

            foreach (Marca _Marca in Marcas) // Agregar las Marcas
            {
                var _MarcaTreeNode =
                    new TreeNode(_Marca.Nombre);

                _MarcaTreeNode.Tag =
                    _Marca;

                _Marca.TreeNode =
                    _MarcaTreeNode;

                foreach (var _Material in _Marca.Materiales) /* Agregar
                                                                los Materiales */
                {
                    var _MaterialTreeNode =
                        new TreeNode(_Material.Nombre);

                    _MaterialTreeNode.Tag =
                        _Material;

                    _Material.TreeNode =
                        _MaterialTreeNode;

                    _MarcaTreeNode.Nodes.Add(_MaterialTreeNode);

                    // The single-Serie and single-Espesor collapses below behave exactly as in the
                    // filtered overload. A selected node may therefore carry a Material, a Serie
                    // or an Espesor in its Tag.
                    if (_Material.Series.Count == 1)
                    {
                        if (_Material.Series[0].Espesores.Count == 1)
                        {
                            _MaterialTreeNode.Tag =
                                _Material.Series[0].Espesores[0];

                            _Material.Series[0].Espesores[0].TreeNode =
                                _MaterialTreeNode;
                        }
                        else
                        {
                            foreach (var _Espesor in _Material.Series[0].Espesores)
                            {
                                if (_Espesor.Diametros.Count > 0)
                                {
                                    var _EspesorTreeNode =
                                        new TreeNode(_Espesor.Nombre);

                                    _EspesorTreeNode.Tag =
                                        _Espesor;

                                    _Espesor.TreeNode =
                                        _EspesorTreeNode;

                                    _MaterialTreeNode.Nodes.Add(_EspesorTreeNode);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var _Serie in _Material.Series)
                        {
                            var _SerieTreeNode =
                                new TreeNode(_Serie.Nombre);

                            _SerieTreeNode.Tag =
                                _Serie;

                            _Serie.TreeNode =
                                _SerieTreeNode;

                            _MaterialTreeNode.Nodes.Add(_SerieTreeNode);

                            if (_Serie.Espesores.Count == 1)
                            {
                                _SerieTreeNode.Tag =
                                    _Serie.Espesores[0];

                                _Serie.Espesores[0].TreeNode =
                                    _SerieTreeNode;
                            }
                            else
                            {
                                foreach (var _Espesor in _Serie.Espesores)
                                {
                                    if (_Espesor.Diametros.Count > 0)
                                    {
                                        var _EspesorTreeNode =
                                            new TreeNode(_Espesor.Nombre);

                                        _EspesorTreeNode.Tag =
                                            _Espesor;

                                        _Espesor.TreeNode =
                                            _EspesorTreeNode;

                                        _SerieTreeNode.Nodes.Add(_EspesorTreeNode);
                                    }
                                }
                            }
                        }
                    }
                }

                if (_MarcaTreeNode.Nodes.Count > 0)
                    _TreeView.Nodes.Add(_MarcaTreeNode);
            }

            _TreeView.Dock = DockStyle.Fill;
            return _TreeView;
        } // CrearTreeView

        /// <summary>
        /// Builds the same filtered brand and material tree as CrearTreeView, but never collapses a
        /// lone Espesor into its parent. Here a material or series node always keeps its own object
        /// in Tag.
        /// </summary>
        internal 
        static 
        TreeView 
        CrearTreeViewOLD(
          bool UsarModuloZenviTo = false, 
          bool UsarModuloGALDANEXSistemasPresurizados = false
        )
        {
            var _TreeView = 
                new TreeView();

            foreach (Marca _Marca in Marcas) // Agregar las Marcas
            {
                var _MarcaTreeNode =
                    new TreeNode(_Marca.Nombre);

                _MarcaTreeNode.Tag =
                    _Marca;

                _Marca.TreeNode =
                    _MarcaTreeNode;

                foreach (var _Material in _Marca.Materiales) // Agregar los Materiales
                {
                    if (
                      UsarModuloZenviTo && 
                      _Material.UsarEnModuloZenviTo 
                      ||
                      (UsarModuloGALDANEXSistemasPresurizados && 
                      _Material.UsarEnModuloGALDANEXSistemasPresurizados)
                    )
                    {
                        var _MaterialTreeNode =
                            new TreeNode(_Material.Nombre);

                        _MaterialTreeNode.Tag =
                            _Material;

                        _Material.TreeNode =
                            _MaterialTreeNode;

                        _MarcaTreeNode.Nodes.Add(_MaterialTreeNode);

                        // With one Serie, each Espesor that has Diametros becomes a child of the
                        // material node. This happens even when there is only one such Espesor.
                        if (_Material.Series.Count == 1)
                        {
                            foreach (var _Espesor in _Material.Series[0].Espesores)
                            {
                                if (_Espesor.Diametros.Count > 0)
                                {
                                    var _EspesorTreeNode =
                                        new TreeNode(_Espesor.Nombre);

                                    _EspesorTreeNode.Tag =
                                        _Espesor;

                                    _Espesor.TreeNode =
                                        _EspesorTreeNode;

                                    _MaterialTreeNode.Nodes.Add(_EspesorTreeNode);
                                }
                            }
                        }
                        else
                        {
                            foreach (var _Serie in _Material.Series)
                            {
                                // Unlike CrearTreeView, a Serie with no Espesores gets no node
                                // here. A Serie whose Espesores all lack Diametros still gets an
                                // empty node.
                                if (_Serie.Espesores.Count > 0)
                                {
                                    var _SerieTreeNode =
                                        new TreeNode(_Serie.Nombre);

                                    _SerieTreeNode.Tag =
                                        _Serie;

                                    _Serie.TreeNode =
                                        _SerieTreeNode;

                                    _MaterialTreeNode.Nodes.Add(_SerieTreeNode);

                                    foreach (var _Espesor in _Serie.Espesores)
                                    {
                                        if (_Espesor.Diametros.Count > 0)
                                        {
                                            var _EspesorTreeNode =
                                                new TreeNode(_Espesor.Nombre);

                                            _EspesorTreeNode.Tag =
                                                _Espesor;

                                            _Espesor.TreeNode =
                                                _EspesorTreeNode;

                                            _SerieTreeNode.Nodes.Add(_EspesorTreeNode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (_MarcaTreeNode.Nodes.Count > 0)
                    _TreeView.Nodes.Add(_MarcaTreeNode);
            }

            _TreeView.Dock = 
                DockStyle.Fill;

            return _TreeView;
        } // CrearTreeViewOLD

        /// <summary>
        /// Returns the index of the first EHSC row whose column 0 is strictly greater than Gasto,
        /// or the last index when none is. With column 0 values 1, 2 and 5: Gasto 0.5 gives 0,
        /// Gasto 2 gives 2 because the comparison is strict, and Gasto 7 also gives 2. An empty
        /// table returns -1.
        /// </summary>
        internal static int BuscaGasto(double Gasto)
        {
            for (int i = 0; i < EHSC.Length; i++)
                if (Gasto < EHSC[i][0])
                    return i;

            return EHSC.Length - 1;
        } // BuscaGasto
        #endregion Métodos

        #region Clases
        /// <summary>
        /// Top-level catalog node, holding the materials shown under one brand in the trees.
        /// </summary>
        internal class Marca
        {
            /// <summary>
            /// Set by each tree builder to the node just created for this brand. It is not cleared
            /// when the brand is left out of a view.
            /// </summary>
            internal TreeNode TreeNode;

            /// <summary>
            /// The constructor does not assign Imagen, so it keeps its default value.
            /// </summary>
            internal readonly Image Imagen;
            internal readonly string Nombre;
            /// <summary>
            /// Starts empty. The constructor adds nothing, so materials must be added after the
            /// Marca exists; the Material constructor needs that Marca as its parent.
            /// </summary>
            internal readonly List<Material> Materiales = new List<Material>();
            internal Marca(string Nombre) { this.Nombre = Nombre; }
        } // CatalogosV1.Marca

        /// <summary>
        /// Pipe material under a Marca, holding hydraulic and installation figures, module
        /// visibility flags and its own Series and Diametros lists.
        /// </summary>
        internal class Material
        {
            internal TreeNode TreeNode;

            internal readonly Marca Marca;
            internal readonly Image Imagen;
            internal readonly string Nombre;
            internal readonly string Clave;
            internal readonly int IndiceDeUnidad;
            internal readonly double CoeficienteDeRugosidad;
            internal readonly double CoeficienteDeRugosidadAbsoluta;
            internal readonly double DistanciaConTubo;
            internal readonly double DistanciaConPared;
            internal readonly double Grosor;
            internal readonly double PendienteMinima;
            internal readonly double VelocidadMaxima;
            internal readonly double VelocidadMinima;
            /// <summary>
            /// These six coefficients and Elasticidad are set only by the longer constructor. A
            /// Material built with the shorter one leaves them at 0.
            /// </summary>
            internal readonly double CoeficienteDeRugosidadHW_N;
            internal readonly double CoeficienteDeRugosidadDW_N;
            internal readonly double CoeficienteDeRugosidadCM_N;
            internal readonly double CoeficienteDeRugosidadHW_S;
            internal readonly double CoeficienteDeRugosidadDW_S;
            internal readonly double CoeficienteDeRugosidadCM_S;
            internal readonly double Elasticidad;
            /// <summary>
            /// Read by CrearTreeView and CrearTreeViewOLD to decide whether the material appears
            /// for the module the caller requested.
            /// </summary>
            internal readonly bool UsarEnModuloZenviTo;
            internal readonly bool UsarEnModuloGALDANEXSistemasPresurizados;

            /// <summary>
            /// Series drives the tree layout: a count of 1 collapses the Serie level. Diametros is
            /// the list scanned by BuscarSiguienteDiametroEfectivo and BuscarDiametro, so its order
            /// matters there. Both lists start empty.
            /// </summary>
            internal readonly List<Serie> Series = new List<Serie>();
            internal readonly List<Diametro> Diametros = new List<Diametro>();
            
            /// <summary>
            /// The parameters run PendienteMinima, DistanciaConPared, DistanciaConTubo. That order
            /// differs from the field declarations, so callers must follow the parameter order to
            /// avoid swapping the two distances.
            /// </summary>
            internal Material(
                Marca Marca,
                string Nombre,
                string Clave,
                int IndiceDeUnidad,
                double CoeficienteDeRugosidad,
                double CoeficienteDeRugosidadAbsoluta,
                double PendienteMinima,
                double DistanciaConPared,
                double DistanciaConTubo,
                double Grosor,
                double VelocidadMaxima,
                double VelocidadMinima,
                bool UsarEnModuloZenviTo,
                bool UsarEnModuloGALDANEXSistemasPresurizados
            )
            {
                this.Marca = Marca;
                // The image resource name is built from Clave, so a Clave with no matching
                // "Materiales.Tuberias.<Clave>.jpg" resource depends on what
                // Funciones.ImageFromResources does in that case.
                this.Imagen = Funciones.ImageFromResources("Materiales.Tuberias." + Clave + ".jpg");
                this.Nombre = Nombre;
                this.Clave = Clave;
                this.IndiceDeUnidad = IndiceDeUnidad;
                this.CoeficienteDeRugosidad = CoeficienteDeRugosidad;
                this.CoeficienteDeRugosidadAbsoluta = CoeficienteDeRugosidadAbsoluta;
                this.PendienteMinima = PendienteMinima;
                this.DistanciaConPared = DistanciaConPared;
                this.DistanciaConTubo = DistanciaConTubo;
                this.Grosor = Grosor;
                this.VelocidadMaxima = VelocidadMaxima;
                this.VelocidadMinima = VelocidadMinima;
                this.UsarEnModuloZenviTo = UsarEnModuloZenviTo;
                this.UsarEnModuloGALDANEXSistemasPresurizados = UsarEnModuloGALDANEXSistemasPresurizados;
            } // CatalogosV1.Material

            /// <summary>
            /// Same as the shorter constructor, plus the three _N and three _S roughness
            /// coefficients and Elasticidad. It uses the same parameter order for the shared
            /// values.
            /// </summary>
            internal Material(
                Marca Marca,
                string Nombre,
                string Clave,
                int IndiceDeUnidad,
                double CoeficienteDeRugosidad,
                double CoeficienteDeRugosidadAbsoluta,
                double PendienteMinima,
                double DistanciaConPared,
                double DistanciaConTubo,
                double Grosor,
                double VelocidadMaxima,
                double VelocidadMinima,
                double CoeficienteDeRugosidadHW_N,
                double CoeficienteDeRugosidadDW_N,
                double CoeficienteDeRugosidadCM_N,
                double CoeficienteDeRugosidadHW_S,
                double CoeficienteDeRugosidadDW_S,
                double CoeficienteDeRugosidadCM_S,
                double Elasticidad,
                bool UsarEnModuloZenviTo,
                bool UsarEnModuloGALDANEXSistemasPresurizados
            )
            {
                this.Marca = Marca;
                this.Imagen = Funciones.ImageFromResources("Materiales.Tuberias." + Clave + ".jpg");
                this.Nombre = Nombre;
                this.Clave = Clave;
                this.IndiceDeUnidad = IndiceDeUnidad;
                this.CoeficienteDeRugosidad = CoeficienteDeRugosidad;
                this.CoeficienteDeRugosidadAbsoluta = CoeficienteDeRugosidadAbsoluta;
                this.PendienteMinima = PendienteMinima;
                this.DistanciaConPared = DistanciaConPared;
                this.DistanciaConTubo = DistanciaConTubo;
                this.Grosor = Grosor;
                this.VelocidadMaxima = VelocidadMaxima;
                this.VelocidadMinima = VelocidadMinima;
                this.CoeficienteDeRugosidadHW_N = CoeficienteDeRugosidadHW_N;
                this.CoeficienteDeRugosidadDW_N = CoeficienteDeRugosidadDW_N;
                this.CoeficienteDeRugosidadCM_N = CoeficienteDeRugosidadCM_N;
                this.CoeficienteDeRugosidadHW_S = CoeficienteDeRugosidadHW_S;
                this.CoeficienteDeRugosidadDW_S = CoeficienteDeRugosidadDW_S;
                this.CoeficienteDeRugosidadCM_S = CoeficienteDeRugosidadCM_S;
                this.Elasticidad = Elasticidad;
                this.UsarEnModuloZenviTo = UsarEnModuloZenviTo;
                this.UsarEnModuloGALDANEXSistemasPresurizados = UsarEnModuloGALDANEXSistemasPresurizados;
            } // CatalogosV1.Material

            /// <summary>
            /// Returns the first diameter in list order whose DiametroInterno is strictly greater
            /// than the given value. It gives the smallest such diameter only if Diametros is
            /// sorted ascending by DiametroInterno. With internals 10, 15 and 20, an input of 15
            /// returns the 20 entry, not the 15 one.
            /// </summary>
            internal Diametro BuscarSiguienteDiametroEfectivo(double DiametroEfectivo)
            {
                foreach (var _Diametro in Diametros)
                    if (_Diametro.DiametroInterno > DiametroEfectivo)
                        return _Diametro;
                /* Solo si el diámetro efectivo es mayor que todos los del catálogo. 
                   Mejor devolver null en este caso, de lo contrario se genera
                   una inconsistencia. */
                return null;
            } // CatalogosV1.Material.BuscarSiguienteDiametroEfectivo
            /// <summary>
            /// Looks for a diameter whose DiametroInterno matches the number according to the
            /// VeryEquals extension, scanning in list order.
            /// </summary>
            internal Diametro BuscarDiametro(double DiametroNumerico)
            {
                foreach (var _Diametro in Diametros)
                    if (DiametroNumerico.VeryEquals(_Diametro.DiametroInterno))
                        return _Diametro;

                // When nothing matches, this returns the first catalog diameter instead of null,
                // so callers cannot tell a miss from a real match. On an empty Diametros list,
                // indexing [0] throws ArgumentOutOfRangeException.
                return Diametros[0];
            } // CatalogosV1.Material.BuscarDiametro
        } // CatalogosV1.Material

        /// <summary>
        /// Middle level between Material and Espesor. A Material with more than one Serie shows one
        /// tree node per Serie.
        /// </summary>
        internal class Serie
        {
            internal TreeNode TreeNode;

            internal readonly Material Material;
            internal readonly string Nombre;
            /// <summary>
            /// Its Count decides the tree shape: exactly 1 makes the Serie's node carry that
            /// Espesor instead of a separate thickness node.
            /// </summary>
            internal readonly List<Espesor> Espesores = new List<Espesor>();
            internal Serie(Material Material, string Nombre) {
                this.Material = Material;
                this.Nombre = Nombre;
            }
        } // CatalogosV1.Serie

        /// <summary>
        /// Thickness level under a Serie. The tree builders give it a node only when its Diametros
        /// list is non-empty, except when it is the only Espesor and is collapsed into its parent.
        /// </summary>
        internal class Espesor
        {
            internal TreeNode TreeNode;

            internal readonly string Nombre, Siglas;
            /// <summary>
            /// Unlike the other parent references, Serie is not readonly and can be reassigned
            /// after construction.
            /// </summary>
            internal Serie Serie;
            internal readonly List<Diametro> Diametros = new List<Diametro>();

            internal Espesor(Serie Serie, string Nombre, string Siglas)
            {
                this.Serie = Serie;
                this.Nombre = Nombre;
                this.Siglas = Siglas;
            } // CatalogosV1.Espesor

            /// <summary>
            /// Same strict-greater, first-in-list search as
            /// Material.BuscarSiguienteDiametroEfectivo, but over this thickness's own Diametros.
            /// It likewise depends on ascending DiametroInterno order to return the next larger
            /// size.
            /// </summary>
            internal Diametro BuscarSiguienteDiametroEfectivo(double DiametroEfectivo)
            {
                foreach (var _Diametro in Diametros)
                    if (_Diametro.DiametroInterno > DiametroEfectivo)
                        return _Diametro;

                return null; /* Solo si el diámetro efectivo es mayor que todos los del catálogo. 
                                Mejor devolver null en este caso, de lo contrario se genera
                                una inconsistencia. */
            } // CatalogosV1.Espesor.BuscarSiguienteDiametroEfectivo
        } // CatalogosV1.Espesor

        /// <summary>
        /// One concrete pipe size, linked to both its Material and its Espesor, carrying its
        /// dimensions, spacing figures and optional Presion.
        /// </summary>
        internal class Diametro
        {
            internal TreeNode TreeNode;

            internal readonly Material Material;
            internal readonly Espesor Espesor;
            internal readonly string Clave;
            internal readonly double CoeficienteDeRugosidad;
            internal readonly double CoeficienteDeRugosidadAbsoluto;
            internal readonly double DiametroExterno;
            internal readonly double DiametroInterno;
            internal readonly double DiametroNominal;
            internal readonly double DiametroNominalMM;
            internal readonly double DiametroNominalCM;
            internal readonly double DiametroNominalIN;
            internal readonly double DistanciaConPared;
            internal readonly double DistanciaConTubo;
            internal readonly double EspesorDePlantilla;
            internal readonly double Grosor;
            internal readonly double PendienteMinima;
            /// <summary>
            /// Set only by the second constructor. Diameters built with the first constructor leave
            /// Presion at 0.
            /// </summary>
            internal readonly double Presion;

            /// <summary>
            /// Takes DistanciaConPared before DistanciaConTubo, which is the same order as the
            /// fields. Neither constructor adds the new Diametro to any list.
            /// </summary>
            internal Diametro(
                Material Material, 
                Espesor Espesor, 
                string Clave, 
                double CoeficienteDeRugosidad, 
                double CoeficienteDeRugosidadAbsoluto, 
                double DiametroExterno, 
                double DiametroInterno, 
                double DiametroNominal, 
                double DiametroNominalMM, 
                double DiametroNominalCM, 
                double DiametroNominalIN, 
                double DistanciaConPared, 
                double DistanciaConTubo, 
                double EspesorDePlantilla, 
                double Grosor, 
                double PendienteMinima
            )
            {
                this.Material = Material;
                this.Espesor = Espesor;
                this.Clave = Clave;
                this.CoeficienteDeRugosidad = CoeficienteDeRugosidad;
                this.CoeficienteDeRugosidadAbsoluto = CoeficienteDeRugosidadAbsoluto;
                this.DiametroExterno = DiametroExterno;
                this.DiametroInterno = DiametroInterno;
                this.DiametroNominal = DiametroNominal;
                this.DiametroNominalMM = DiametroNominalMM;
                this.DiametroNominalCM = DiametroNominalCM;
                this.DiametroNominalIN = DiametroNominalIN;
                this.DistanciaConPared = DistanciaConPared;
                this.DistanciaConTubo = DistanciaConTubo;
                this.EspesorDePlantilla = EspesorDePlantilla;
                this.Grosor = Grosor;
                this.PendienteMinima = PendienteMinima;
            } // CatalogosV1.Diametro

            /// <summary>
            /// Identical to the first constructor apart from the trailing Presion argument.
            /// </summary>
            internal Diametro(
               Material Material,
               Espesor Espesor,
               string Clave,
               double CoeficienteDeRugosidad,
               double CoeficienteDeRugosidadAbsoluto,
               double DiametroExterno,
               double DiametroInterno,
               double DiametroNominal,
               double DiametroNominalMM,
               double DiametroNominalCM,
               double DiametroNominalIN,
               double DistanciaConPared,
               double DistanciaConTubo,
               double EspesorDePlantilla,
               double Grosor,
               double PendienteMinima,
               double Presion
            )
            {
                this.Material = Material;
                this.Espesor = Espesor;
                this.Clave = Clave;
                this.CoeficienteDeRugosidad = CoeficienteDeRugosidad;
                this.CoeficienteDeRugosidadAbsoluto = CoeficienteDeRugosidadAbsoluto;
                this.DiametroExterno = DiametroExterno;
                this.DiametroInterno = DiametroInterno;
                this.DiametroNominal = DiametroNominal;
                this.DiametroNominalMM = DiametroNominalMM;
                this.DiametroNominalCM = DiametroNominalCM;
                this.DiametroNominalIN = DiametroNominalIN;
                this.DistanciaConPared = DistanciaConPared;
                this.DistanciaConTubo = DistanciaConTubo;
                this.EspesorDePlantilla = EspesorDePlantilla;
                this.Grosor = Grosor;
                this.PendienteMinima = PendienteMinima;
                this.Presion = Presion;
            }

            /// <summary>
            /// Unit-named aliases that return the stored nominal diameters unchanged, with no
            /// conversion done here.
            /// </summary>
            internal double Milimetros { get { return DiametroNominalMM; } }
            internal double Centimetros { get { return DiametroNominalCM; } }
            internal double Pulgadas { get { return DiametroNominalIN; } }

            /// <summary>
            /// Trench width for NumeroDeTubos pipes laid side by side: their outer diameters, one
            /// pipe-to-pipe gap between each neighbouring pair, and a wall gap on both sides. With
            /// DiametroExterno 30, DistanciaConTubo 20, DistanciaConPared 15 and two pipes, the
            /// width is 60 + 20 + 30 = 110. With one pipe the middle term drops to 0.
            /// </summary>
            internal double AnchoDeZanja(int NumeroDeTubos)
            {
                return
                    DiametroExterno * NumeroDeTubos +
                    DistanciaConTubo * (NumeroDeTubos - 1) +
                    DistanciaConPared * 2;
            } // CatalogosV1.Diametro.AnchoDeZanja

            /// <summary>
            /// Same formula, with the pipe-to-pipe gap scaled by EspacioInterior and the wall gap
            /// scaled by EspacioExterior. Passing 1 for both reproduces the one-argument overload.
            /// For example, 110 above becomes 60 + 20 + 60 = 140 when EspacioExterior is 2.
            /// </summary>
            internal double AnchoDeZanja(int NumeroDeTubos, double EspacioExterior, double EspacioInterior)
            {
                return
                    DiametroExterno * NumeroDeTubos +
                    DistanciaConTubo * EspacioInterior * (NumeroDeTubos - 1) +
                    DistanciaConPared * EspacioExterior * 2;
            } // CatalogosV1.Diametro.AnchoDeZanja
        } // CatalogosV1.Diametro

        internal static class Accesorios
        {
            /// <summary>
            /// Filled by CrearAccesorios with the PAD group first, then PVC, then Tapa y Brocal. It
            /// only holds entries that were in the group lists when the AddRange calls ran.
            /// </summary>
            internal static readonly List<Accesorio> Todos = new List<Accesorio>();
            internal static readonly List<Accesorio> ConexionesPADDescarga = new List<Accesorio>();
            internal static readonly List<Accesorio> ConexionesPVCDescarga = new List<Accesorio>();
            internal static readonly List<Accesorio> TapaYBrocalDePolietileno = new List<Accesorio>();

            /// <summary>
            /// Plain code and display-name pair with no link back to any list or material.
            /// </summary>
            internal class Accesorio
            {
                internal readonly string Clave;
                internal readonly string Nombre;
                internal Accesorio(string Clave, string Nombre)
                {
                    this.Clave = Clave;
                    this.Nombre = Nombre;
                }
            } // CatalogosV1.Accesorios.Accesorio

        } // CatalogosV1.Accesorios
        #endregion Clases

        static void CrearAccesorios()
        {
            Accesorios.ConexionesPADDescarga.Add(new Accesorios.Accesorio("12*6twyads", "12*6 Tee Wye Inj Mold. Inc Emp"));
            Accesorios.ConexionesPADDescarga.Add(new Accesorios.Accesorio("10*6twyads", "10*6 Tee Wye Inj Mold. Inc Emp"));
            Accesorios.ConexionesPADDescarga.Add(new Accesorios.Accesorio("8*6twyads", "8*6 Tee Wye Inj Mold. Inc Emp"));
            Accesorios.ConexionesPADDescarga.Add(new Accesorios.Accesorio("8*4twyads", "8*4 Tee Wye Inj Mold. Inc Emp"));
            Accesorios.ConexionesPVCDescarga.Add(new Accesorios.Accesorio("04moi", "Inserción a 45° PVC 04\""));
            Accesorios.ConexionesPVCDescarga.Add(new Accesorios.Accesorio("06moi", "Inserción a 45° PVC 06\""));
            Accesorios.ConexionesPVCDescarga.Add(new Accesorios.Accesorio("08moi", "Inserción a 45° PVC 08\""));
            Accesorios.ConexionesPVCDescarga.Add(new Accesorios.Accesorio("12moi", "Inserción a 45° PVC 12\""));
            Accesorios.ConexionesPVCDescarga.Add(new Accesorios.Accesorio("04insercion", "Inserción de 4\""));
            Accesorios.ConexionesPVCDescarga.Add(new Accesorios.Accesorio("06insercion", "Inserción de 6\""));
            Accesorios.ConexionesPVCDescarga.Add(new Accesorios.Accesorio("08insercion", "Inserción de 8\""));
            Accesorios.ConexionesPVCDescarga.Add(new Accesorios.Accesorio("12insercion", "Inserción de 12\""));
            Accesorios.TapaYBrocalDePolietileno.Add(new 
              Accesorios.Accesorio("TBPOZO", "Pozo de Visita (Tapa y Brocal) H25"));
            Accesorios.TapaYBrocalDePolietileno.Add(new 
              Accesorios.Accesorio("BTCALLE40", "Boca de Tormenta 40 x 60"));
            Accesorios.TapaYBrocalDePolietileno.Add(new 
              Accesorios.Accesorio("BTCALLE50", "Boca de Tormenta 50 x 50"));
            Accesorios.TapaYBrocalDePolietileno.Add(new 
              Accesorios.Accesorio("BTCALLE60", "Boca de Tormenta 60 x 70"));
            Accesorios.TapaYBrocalDePolietileno.Add(new 
              Accesorios.Accesorio("BTCALLE65*56", "Boca de Tormenta 65 x 56"));
            Accesorios.TapaYBrocalDePolietileno.Add(new 
              Accesorios.Accesorio("BTBANQUETA", "Boca de Tormenta Pluvial de Banqueta"));

            // These lines must come after the group lists are filled: AddRange copies only the
            // items present at the time of the call.
            Accesorios.Todos.AddRange(Accesorios.ConexionesPADDescarga);
            Accesorios.Todos.AddRange(Accesorios.ConexionesPVCDescarga);
            Accesorios.Todos.AddRange(Accesorios.TapaYBrocalDePolietileno);
        } // CrearAccesorios

        /// <summary>
        /// Creates one camera brand, adds it to Camaras.Marcas, attaches its fixed Camara entries,
        /// and finally registers every camera of every brand in Camaras.Todas under its Clave.
        /// </summary>
        static void CrearCamaras()
        {
            // The brand is added to Camaras.Marcas before its cameras are attached. This works
            // because the same object is modified afterwards through _ADS.
            var _ADS = new Camaras.Marca("ADS");

            Camaras.Marcas.Add(_ADS);

            // Each Camara receives its brand, a Clave, a display name, nine numeric values, a list
            // of doubles and a dictionary that maps each int key to a list of ints, all passed
            // straight to the Camara constructor.
            _ADS.Camaras.Add(new CatalogosV1.Camaras.Camara(
                _ADS, "SC160LP", "SC 160 LP",
                216.916, 63.5,
                30.48, 11.176, 15.24, 10.16,
                0, 0.194, 0,
                new List<double>() { 6, 8 },
                new Dictionary<int, List<int>>()
                {
                    {  6, new List<int>() {  6 } },
                    {  8, new List<int>() {  6, 8 } },
                }
            ));

            _ADS.Camaras.Add(new CatalogosV1.Camaras.Camara(
                _ADS, "SC310", "SC 310",
                216.916, 86.36,
                40.64, 25.146, 15.24, 15.24, 15.24,
                0.4163, 0,
                new List<double>() { 6, 8, 10, 12 },
                new Dictionary<int, List<int>>()
                {
                    {  6, new List<int>() {  6 } },
                    {  8, new List<int>() {  6, 8 } },
                    { 10, new List<int>() {  6, 8, 10 } },
                    { 12, new List<int>() {  6, 8, 10, 12 } },
                    { 15, new List<int>() {  6, 8, 10, 12 } },
                    { 18, new List<int>() {  6, 8, 10, 12 } },
                    { 24, new List<int>() {  6, 8, 10, 12 } },
                }
            ));

            _ADS.Camaras.Add(new CatalogosV1.Camaras.Camara(
                _ADS, "SC740", "SC 740",
                216.916, 129.54,
                76.2, 30.988, 15.24, 15.24, 15.24,
                1.2997, 0,
                new List<double>() { 6, 8, 10, 12, 15, 18, 24 },
                new Dictionary<int, List<int>>()
                {
                    {  6, new List<int>() {  6 } },
                    {  8, new List<int>() {  6, 8 } },
                    { 10, new List<int>() {  6, 8, 10 } },
                    { 12, new List<int>() {  6, 8, 10, 12 } },
                    { 15, new List<int>() {  6, 8, 10, 12, 15 } },
                    { 18, new List<int>() {  6, 8, 10, 12, 15, 18 } },
                    { 24, new List<int>() {  6, 8, 10, 12, 15, 18, 24 } },
                    { 30, new List<int>() {  12, 15, 18, 24 } },
                    { 36, new List<int>() {  12, 15, 18, 24 } },
                    { 42, new List<int>() {  12, 15, 18, 24 } },
                    { 48, new List<int>() {  12, 15, 18, 24 } },
                }
            ));

            _ADS.Camaras.Add(new CatalogosV1.Camaras.Camara(
                _ADS, "DC780", "DC 780",
                216.916, 129.54,
                76.2, 30.988, 15.24, 22.86, 15.24,
                1.3102, 0,
                new List<double>() { 6, 8, 10, 12, 15, 18, 24 },
                new Dictionary<int, List<int>>()
                {
                    {  6, new List<int>() {  6 } },
                    {  8, new List<int>() {  6, 8 } },
                    { 10, new List<int>() {  6, 8, 10 } },
                    { 12, new List<int>() {  6, 8, 10, 12 } },
                    { 15, new List<int>() {  6, 8, 10, 12, 15 } },
                    { 18, new List<int>() {  6, 8, 10, 12, 15, 18 } },
                    { 24, new List<int>() {  6, 8, 10, 12, 15, 18, 24 } },
                    { 30, new List<int>() {  12, 15, 18, 24 } },
                    { 36, new List<int>() {  12, 15, 18, 24 } },
                    { 42, new List<int>() {  12, 15, 18, 24 } },
                    { 48, new List<int>() {  12, 15, 18, 24 } },
                }
            ));

            _ADS.Camaras.Add(new CatalogosV1.Camaras.Camara(
                _ADS, "MC3500", "MC 3500",
                218.44, 195.58,
                114.3, 57.15, 30.48, 22.86, 22.86,
                3.1134, 0.4429,
                new List<double>() { 12, 15, 18, 24 },
                new Dictionary<int, List<int>>()
                {
                    { 12, new List<int>() {  12 } },
                    { 15, new List<int>() {  12, 15 } },
                    { 18, new List<int>() {  12, 15, 18 } },
                    { 24, new List<int>() {  12, 15, 18, 24 } },
                    { 30, new List<int>() {  12, 15, 18, 24 } },
                    { 36, new List<int>() {  12, 15, 18, 24 } },
                    { 42, new List<int>() {  12, 15, 18, 24 } },
                    { 48, new List<int>() {  12, 15, 18, 24 } },
                }
            ));

            _ADS.Camaras.Add(new CatalogosV1.Camaras.Camara(
                _ADS, "MC4500", "MC 4500",
                122.682, 254,
                152.4, 83.312, 30.48, 22.86, 22.86,
                3.0160, 1.0112,
                new List<double>() { 12, 15, 18, 24 },
                new Dictionary<int, List<int>>()
                {
                    { 12, new List<int>() {  12 } },
                    { 15, new List<int>() {  12, 15 } },
                    { 18, new List<int>() {  12, 15, 18 } },
                    { 24, new List<int>() {  12, 15, 18, 24 } },
                    { 30, new List<int>() {  12, 15, 18, 24 } },
                    { 36, new List<int>() {  12, 15, 18, 24 } },
                    { 42, new List<int>() {  12, 15, 18, 24 } },
                    { 48, new List<int>() {  12, 15, 18, 24 } },
                }
            ));

            // Runs after all cameras are attached, so Todas picks up every camera of every brand
            // in Camaras.Marcas, including brands added before this method ran.
            foreach (var _Marca in Camaras.Marcas)
                foreach (var _Camara in _Marca.Camaras)
                    Camaras.Todas.Add(_Camara.Clave, _Camara);
        } // CrearCamaras

        /// <summary>
        /// Builds a two-level TreeView, brand then camera, from Camaras.Marcas. It uses the same
        /// Tag and TreeNode back-link pattern as the pipe trees, so each call overwrites the
        /// cameras' TreeNode fields.
        /// </summary>
        internal static TreeView CrearTreeViewCamaras()
        {
            var _TreeView = new TreeView();

            foreach (Camaras.Marca _Marca in Camaras.Marcas) // Agregar las Marcas
            {
                var _MarcaTreeNode =
                    new TreeNode(_Marca.Nombre);

                _MarcaTreeNode.Tag =
                    _Marca;

                _Marca.TreeNode =
                    _MarcaTreeNode;

                // The loop variable is named _Material but holds a camera. Each camera becomes a
                // leaf node tagged with the camera object.
                foreach (var _Material in _Marca.Camaras) // Agregar las Cámaras
                {
                    var _MaterialTreeNode =
                        new TreeNode(_Material.Nombre);

                    _MaterialTreeNode.Tag =
                        _Material;

                    _Material.TreeNode =
                        _MaterialTreeNode;

                    _MarcaTreeNode.Nodes.Add(_MaterialTreeNode);
                }

                // Brands with no cameras are left out, matching the pipe trees' rule of hiding
                // empty brands.
                if (_MarcaTreeNode.Nodes.Count > 0)
                    _TreeView.Nodes.Add(_MarcaTreeNode);
            }

            _TreeView.Dock = DockStyle.Fill;
            return _TreeView;
        } // CrearTreeViewCamaras
    }
}
