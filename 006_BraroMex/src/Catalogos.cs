/*
 * Holds the pipe catalogue as a hierarchy of brand, material, series, thickness and diameter
 * objects, and turns it into WinForms TreeViews whose nodes carry the catalogue objects in their
 * Tag. Each tree builder also writes the created node back into the object's TreeNode field, so
 * the objects and the latest tree point at each other. Materials and thicknesses offer diameter
 * lookups over their own lists, and Diametro computes trench widths from its spacing values.
 * Accessory and chamber catalogues are separate static classes whose static constructors fill
 * their lists the first time either class is touched. BuscaGasto maps a flow value to a row of the
 * EHSC table.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BraroMex
{
    internal static partial class Catalogos
    {
        /// <summary>
        /// A brand in the pipe catalogue; it owns its materials, and the tree builders use Nombre
        /// as the node text.
        /// </summary>
        internal class Marca
        {
            /// <summary>
            /// Every tree builder reassigns this, so after several builds it refers to the node in
            /// the most recently built tree, even when that brand node was left out of the tree for
            /// having no children.
            /// </summary>
            internal TreeNode TreeNode;
            internal readonly Image Imagen;
            internal readonly string Nombre;
            /// <summary>
            /// Filled by callers after construction; the tree builders walk it in list order, so
            /// that order is the display order.
            /// </summary>
            internal readonly List<Material> Materiales = new List<Material>();
            internal Marca(string Nombre)
            {
                this.Nombre = Nombre;
            }

        }

        /// <summary>
        /// A pipe material under a brand, with hydraulic limits and trench spacing defaults. Series
        /// shapes the tree, while the flat Diametros list is what the lookup methods search.
        /// </summary>
        internal class Material
        {
            /// <summary>
            /// Set whenever the material gets a node, even when that node's Tag is then replaced by
            /// the material's only Espesor.
            /// </summary>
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
            #region GALDANEX 2.0
            /// <summary>
            /// These six coefficients and Elasticidad are assigned only by the longer constructor;
            /// with the shorter one they keep the default 0.0.
            /// </summary>
            internal readonly double CoeficienteDeRugosidadHW_N;
            internal readonly double CoeficienteDeRugosidadDW_N;
            internal readonly double CoeficienteDeRugosidadCM_N;
            internal readonly double CoeficienteDeRugosidadHW_S;
            internal readonly double CoeficienteDeRugosidadDW_S;
            internal readonly double CoeficienteDeRugosidadCM_S;
            internal readonly double Elasticidad;
            #endregion
            /// <summary>
            /// Checked only by CrearTreeView(bool, bool): the material is listed when any requested
            /// module matches its own flag.
            /// </summary>
            internal readonly bool UsarEnModuloZenviTo;
            internal readonly bool UsarEnModuloGALDANEXSistemasPresurizados;
            /// <summary>
            /// Both lists start empty and are filled after construction.
            /// </summary>
            internal readonly List<Serie> Series = new List<Serie>();
            internal readonly List<Diametro> Diametros = new List<Diametro>();

            /// <summary>
            /// Parameters are positional and their order differs from the field order
            /// (PendienteMinima comes before the two distances and Grosor), so callers must follow
            /// this signature and not the field list. Imagen is loaded by resource name built from
            /// Clave, e.g. Clave "ABC" gives "Materiales.TuberiasV2.ABC.jpg".
            /// </summary>
            internal Material(Marca Marca, string Nombre, string Clave, int IndiceDeUnidad, double CoeficienteDeRugosidad, double CoeficienteDeRugosidadAbsoluta, double PendienteMinima, double DistanciaConPared, double DistanciaConTubo, double Grosor, double VelocidadMaxima, double VelocidadMinima, bool UsarEnModuloZenviTo, bool UsarEnModuloGALDANEXSistemasPresurizados)
            {
                this.Marca = Marca;
                this.Imagen = Funciones.ImageFromResources("Materiales.TuberiasV2." + Clave + ".jpg");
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
            }
            #region GALDANEX 2.0
            /// <summary>
            /// Same as the shorter constructor, plus the six coefficients and Elasticidad, which
            /// sit between VelocidadMinima and the two module flags in the argument list.
            /// </summary>
            internal Material(Marca Marca, string Nombre, string Clave, int IndiceDeUnidad, double CoeficienteDeRugosidad, double CoeficienteDeRugosidadAbsoluta, double PendienteMinima, double DistanciaConPared, double DistanciaConTubo, double Grosor, double VelocidadMaxima, double VelocidadMinima, double CoeficienteDeRugosidadHW_N, double CoeficienteDeRugosidadDW_N, double CoeficienteDeRugosidadCM_N, double CoeficienteDeRugosidadHW_S, double CoeficienteDeRugosidadDW_S, double CoeficienteDeRugosidadCM_S, double Elasticidad, bool UsarEnModuloZenviTo, bool UsarEnModuloGALDANEXSistemasPresurizados)
            {
                this.Marca = Marca;
                this.Imagen = Funciones.ImageFromResources("Materiales.TuberiasV2." + Clave + ".jpg");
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
            }
            #endregion
            /// <summary>
            /// Returns the first diameter in list order whose inner diameter is strictly greater
            /// than the argument. With inner diameters 10, 15, 20 in that order, 12 or 15 gives 20,
            /// and 20 gives null, so callers must handle null. It returns the smallest larger size
            /// only if Diametros is sorted ascending by DiametroInterno.
            /// </summary>
            internal Diametro BuscarSiguienteDiametroEfectivo(double DiametroEfectivo)
            {
                foreach (Diametro Diametro in Diametros)
                {
                    if (Diametro.DiametroInterno > DiametroEfectivo)
                    {
                        return Diametro;
                    }
                }
                return null;
            }
            /// <summary>
            /// Despite the parameter name, the comparison is against DiametroInterno, via the
            /// VeryEquals extension.
            /// </summary>
            internal Diametro BuscarDiametro(double DiametroNumerico)
            {
                foreach (Diametro Diametro in Diametros)
                {
                    if (DiametroNumerico.VeryEquals(Diametro.DiametroInterno))
                    {
                        return Diametro;
                    }
                }
                // With no match it falls back to the first entry instead of null, so a miss looks
                // like a hit on Diametros[0]. On an empty list the indexer throws
                // ArgumentOutOfRangeException.
                return Diametros[0];
            }
        }

        /// <summary>
        /// A series groups thicknesses under one material. Habilitada is honoured only by
        /// CrearTreeView(bool, bool), and only when the material has more than one series; a lone
        /// series is shown whatever its value.
        /// </summary>
        internal class Serie
        {
            internal TreeNode TreeNode;
            internal readonly Material Material;
            internal readonly string Nombre;
            internal readonly bool Habilitada;
            /// <summary>
            /// Filled after construction; when it holds exactly one entry, the tree builders other
            /// than CrearTreeViewOLD let the parent node stand in for that Espesor.
            /// </summary>
            internal readonly List<Espesor> Espesores = new List<Espesor>();
            internal Serie(Material Material, string Nombre, bool Habilitada = true)
            {
                this.Material = Material;
                this.Nombre = Nombre;
                this.Habilitada = Habilitada;
            }
        }

        /// <summary>
        /// A thickness within a series, with its own list of diameters.
        /// </summary>
        internal class Espesor
        {
            /// <summary>
            /// May point at a thickness node of its own, or at the material or series node that was
            /// given this Espesor as its Tag because it was the only one.
            /// </summary>
            internal TreeNode TreeNode;
            internal readonly string Nombre;
            internal readonly string Siglas;
            /// <summary>
            /// Not readonly, unlike the other back-references, so it can be reassigned after
            /// construction.
            /// </summary>
            internal Serie Serie;
            internal readonly List<Diametro> Diametros = new List<Diametro>();
            internal Espesor(Serie Serie, string Nombre, string Siglas)
            {
                this.Serie = Serie;
                this.Nombre = Nombre;
                this.Siglas = Siglas;
            }
            /// <summary>
            /// Same rule as Material.BuscarSiguienteDiametroEfectivo, but only over this
            /// thickness's diameters: first strictly larger inner diameter in list order, or null.
            /// </summary>
            internal Diametro BuscarSiguienteDiametroEfectivo(double DiametroEfectivo)
            {
                foreach (Diametro Diametro in Diametros)
                {
                    if (Diametro.DiametroInterno > DiametroEfectivo)
                    {
                        return Diametro;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// One concrete pipe size, linked back to its Material and Espesor, with dimensions,
        /// roughness and trench spacing values used by AnchoDeZanja.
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
            #region Sistemas Presurizados
            /// <summary>
            /// Assigned only by the longer constructor; diameters built with the shorter one have
            /// 0.0 here.
            /// </summary>
            internal readonly double Presion;
            #endregion
            /// <summary>
            /// Every value is stored as given; nothing is converted or checked, so the unit
            /// variants of the nominal diameter agree only if the caller passed matching values.
            /// </summary>
            internal Diametro(Material Material, Espesor Espesor, string Clave, double CoeficienteDeRugosidad, double CoeficienteDeRugosidadAbsoluto, double DiametroExterno, double DiametroInterno, double DiametroNominal, double DiametroNominalMM, double DiametroNominalCM, double DiametroNominalIN, double DistanciaConPared, double DistanciaConTubo, double EspesorDePlantilla, double Grosor, double PendienteMinima)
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
            }
            #region Sistemas Presurizados
            /// <summary>
            /// Identical to the shorter constructor except for the trailing Presion argument.
            /// </summary>
            internal Diametro(Material Material, Espesor Espesor, string Clave, double CoeficienteDeRugosidad, double CoeficienteDeRugosidadAbsoluto, double DiametroExterno, double DiametroInterno, double DiametroNominal, double DiametroNominalMM, double DiametroNominalCM, double DiametroNominalIN, double DistanciaConPared, double DistanciaConTubo, double EspesorDePlantilla, double Grosor, double PendienteMinima, double Presion)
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
            #endregion
            /// <summary>
            /// Milimetros, Centimetros and Pulgadas only return the stored nominal values; no unit
            /// conversion happens here.
            /// </summary>
            internal double Milimetros
            {
                get
                {
                    return DiametroNominalMM;
                }
            }
            internal double Centimetros
            {
                get
                {
                    return DiametroNominalCM;
                }
            }
            internal double Pulgadas
            {
                get
                {
                    return DiametroNominalIN;
                }
            }
            /// <summary>
            /// Trench width for NumeroDeTubos pipes side by side: each outer diameter, one pipe gap
            /// between each neighbouring pair, and a wall gap on both sides. With DiametroExterno
            /// 0.30, DistanciaConTubo 0.20, DistanciaConPared 0.15 and 2 pipes: 0.60 + 0.20 + 0.30
            /// = 1.10; with 1 pipe the middle term is 0, giving 0.60. The result is in whatever
            /// unit the stored values use.
            /// </summary>
            internal double AnchoDeZanja(int NumeroDeTubos)
            {
                return DiametroExterno * NumeroDeTubos + DistanciaConTubo * (NumeroDeTubos - 1) + DistanciaConPared * 2;
            }
            /// <summary>
            /// Same layout with each gap scaled by a factor; factors of 1 reproduce the first
            /// overload. With the values above, 2 pipes, EspacioInterior 0.5 and EspacioExterior 2:
            /// 0.60 + 0.20·0.5·1 + 0.15·2·2 = 1.30.
            /// </summary>
            internal double AnchoDeZanja(int NumeroDeTubos, double EspacioExterior, double EspacioInterior)
            {
                return DiametroExterno * NumeroDeTubos + DistanciaConTubo * EspacioInterior * (NumeroDeTubos - 1) + DistanciaConPared * EspacioExterior * 2;
            }
        }

        /// <summary>
        /// Builds the brand → material → series → thickness tree for the requested modules. A level
        /// that holds a single child is folded into its parent by swapping the parent's Tag for
        /// that child, so handlers must check a node's Tag type instead of relying on its depth.
        /// With both flags at their default false, no material passes the filter and the tree comes
        /// back empty.
        /// </summary>
        internal static TreeView CrearTreeView(bool UsarModuloZenviTo = false, bool UsarModuloGALDANEXSistemasPresurizados = false)
        {
            TreeView TreeView = new TreeView();
            // Walks the static Marcas catalogue of this class.
            foreach (Marca Marca in Marcas)
            {
                TreeNode TreeNodeMarca = new TreeNode(Marca.Nombre);
                TreeNodeMarca.Tag = Marca;
                // The back-reference is set before we know whether the brand gets any children.
                Marca.TreeNode = TreeNodeMarca;
                foreach (Material Material in Marca.Materiales)
                {
                    // A material is listed when any requested module is one it is flagged for.
                    if ((UsarModuloZenviTo && Material.UsarEnModuloZenviTo) || (UsarModuloGALDANEXSistemasPresurizados && Material.UsarEnModuloGALDANEXSistemasPresurizados))
                    {
                        TreeNode TreeNodeMaterial = new TreeNode(Material.Nombre);
                        TreeNodeMaterial.Tag = Material;
                        Material.TreeNode = TreeNodeMaterial;
                        TreeNodeMarca.Nodes.Add(TreeNodeMaterial);
                        // With exactly one series, no series node is created, and thicknesses hang
                        // directly under the material node.
                        if (Material.Series.Count == 1)
                        {
                            // A single thickness collapses further: the material node now carries
                            // the Espesor as its Tag and becomes that Espesor's TreeNode, and this
                            // branch does not check whether it has diameters. A series with no
                            // thicknesses falls to the loop below, adds nothing, and leaves the
                            // Tag as the Material.
                            if (Material.Series[0].Espesores.Count == 1)
                            {
                                TreeNodeMaterial.Tag = Material.Series[0].Espesores[0];
                                Material.Series[0].Espesores[0].TreeNode = TreeNodeMaterial;
                            }
                            else
                            {
                                foreach (Espesor Espesor in Material.Series[0].Espesores)
                                {
                                    // Only thicknesses with at least one diameter get a node.
                                    if (Espesor.Diametros.Count > 0)
                                    {
                                        TreeNode TreeNodeEspesor = new TreeNode(Espesor.Nombre);
                                        TreeNodeEspesor.Tag = Espesor;
                                        Espesor.TreeNode = TreeNodeEspesor;
                                        TreeNodeMaterial.Nodes.Add(TreeNodeEspesor);
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (Serie Serie in Material.Series)
                            {
                                // Disabled series are skipped here, which also hides their
                                // thicknesses.
                                if (!Serie.Habilitada)
                                {
                                    continue;
                                }
                                TreeNode TreeNodeSerie = new TreeNode(Serie.Nombre);
                                TreeNodeSerie.Tag = Serie;
                                Serie.TreeNode = TreeNodeSerie;
                                TreeNodeMaterial.Nodes.Add(TreeNodeSerie);
                                // Same collapse one level down: a lone thickness makes the series
                                // node stand for it.
                                if (Serie.Espesores.Count == 1)
                                {
                                    TreeNodeSerie.Tag = Serie.Espesores[0];
                                    Serie.Espesores[0].TreeNode = TreeNodeSerie;
                                }
                                else
                                {
                                    foreach (Espesor Espesor in Serie.Espesores)
                                    {
                                        if (Espesor.Diametros.Count > 0)
                                        {
                                            TreeNode TreeNodeEspesor = new TreeNode(Espesor.Nombre);
                                            TreeNodeEspesor.Tag = Espesor;
                                            Espesor.TreeNode = TreeNodeEspesor;
                                            TreeNodeSerie.Nodes.Add(TreeNodeEspesor);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Brands with no visible material are left out, but their TreeNode field still
                // points at the detached node created above.
                if (TreeNodeMarca.Nodes.Count > 0)
                    TreeView.Nodes.Add(TreeNodeMarca);
            }
            // Fill makes the tree take the whole client area of the control it is added to.
            TreeView.Dock = DockStyle.Fill;
            return TreeView;
        }
        /// <summary>
        /// Same tree shape and folding rules as the filtered overload, but over the given list,
        /// with no module filter and no Habilitada check, so every material and series is listed.
        /// The parameter hides the static Marcas list inside this method.
        /// </summary>
        internal static TreeView CrearTreeView(List<Marca> Marcas)
        {
            TreeView TreeView = new TreeView();
            foreach (Marca Marca in Marcas)
            {
                TreeNode TreeNodeMarca = new TreeNode(Marca.Nombre);
                TreeNodeMarca.Tag = Marca;
                Marca.TreeNode = TreeNodeMarca;
                foreach (Material Material in Marca.Materiales)
                {
                    TreeNode TreeNodeMaterial = new TreeNode(Material.Nombre);
                    TreeNodeMaterial.Tag = Material;
                    Material.TreeNode = TreeNodeMaterial;
                    TreeNodeMarca.Nodes.Add(TreeNodeMaterial);
                    // Exactly one series: no series node, same single-thickness folding as above.
                    if (Material.Series.Count == 1)
                    {
                        if (Material.Series[0].Espesores.Count == 1)
                        {
                            TreeNodeMaterial.Tag = Material.Series[0].Espesores[0];
                            Material.Series[0].Espesores[0].TreeNode = TreeNodeMaterial;
                        }
                        else
                        {
                            foreach (Espesor Espesor in Material.Series[0].Espesores)
                            {
                                if (Espesor.Diametros.Count > 0)
                                {
                                    TreeNode TreeNodeEspesor = new TreeNode(Espesor.Nombre);
                                    TreeNodeEspesor.Tag = Espesor;
                                    Espesor.TreeNode = TreeNodeEspesor;
                                    TreeNodeMaterial.Nodes.Add(TreeNodeEspesor);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every series gets a node here, enabled or not.
                        foreach (Serie Serie in Material.Series)
                        {
                            TreeNode TreeNodeSerie = new TreeNode(Serie.Nombre);
                            TreeNodeSerie.Tag = Serie;
                            Serie.TreeNode = TreeNodeSerie;
                            TreeNodeMaterial.Nodes.Add(TreeNodeSerie);
                            if (Serie.Espesores.Count == 1)
                            {
                                TreeNodeSerie.Tag = Serie.Espesores[0];
                                Serie.Espesores[0].TreeNode = TreeNodeSerie;
                            }
                            else
                            {
                                foreach (Espesor Espesor in Serie.Espesores)
                                {
                                    if (Espesor.Diametros.Count > 0)
                                    {
                                        TreeNode TreeNodeEspesor = new TreeNode(Espesor.Nombre);
                                        TreeNodeEspesor.Tag = Espesor;
                                        Espesor.TreeNode = TreeNodeEspesor;
                                        TreeNodeSerie.Nodes.Add(TreeNodeEspesor);
                                    }
                                }
                            }
                        }
                    }
                }
                // Brands whose materials produced no nodes are left out.
                if (TreeNodeMarca.Nodes.Count > 0)
                    TreeView.Nodes.Add(TreeNodeMarca);
            }
            TreeView.Dock = DockStyle.Fill;
            return TreeView;
        }
        /// <summary>
        /// Uses the same module filter as CrearTreeView(bool, bool) but never folds levels: each
        /// node's Tag is the object at its own level, a single-series material lists thicknesses
        /// directly, and Habilitada is ignored.
        /// </summary>
        internal static TreeView CrearTreeViewOLD(bool UsarModuloZenviTo = false, bool UsarModuloGALDANEXSistemasPresurizados = false)
        {
            TreeView TreeView = new TreeView();
            foreach (Marca Marca in Marcas)
            {
                TreeNode TreeNodeMarca = new TreeNode(Marca.Nombre);
                TreeNodeMarca.Tag = Marca;
                Marca.TreeNode = TreeNodeMarca;
                foreach (Material Material in Marca.Materiales)
                {
                    if ((UsarModuloZenviTo && Material.UsarEnModuloZenviTo) || (UsarModuloGALDANEXSistemasPresurizados && Material.UsarEnModuloGALDANEXSistemasPresurizados))
                    {
                        TreeNode TreeNodeMaterial = new TreeNode(Material.Nombre);
                        TreeNodeMaterial.Tag = Material;
                        Material.TreeNode = TreeNodeMaterial;
                        TreeNodeMarca.Nodes.Add(TreeNodeMaterial);
                        // One series: thickness nodes go straight under the material, without a
                        // series node.
                        if (Material.Series.Count == 1)
                        {
                            foreach (Espesor Espesor in Material.Series[0].Espesores)
                            {
                                if (Espesor.Diametros.Count > 0)
                                {
                                    TreeNode TreeNodeEspesor = new TreeNode(Espesor.Nombre);
                                    TreeNodeEspesor.Tag = Espesor;
                                    Espesor.TreeNode = TreeNodeEspesor;
                                    TreeNodeMaterial.Nodes.Add(TreeNodeEspesor);
                                }
                            }
                        }
                        else
                        {
                            foreach (Serie Serie in Material.Series)
                            {
                                // Series without thicknesses are dropped; the other builders keep
                                // them.
                                if (Serie.Espesores.Count > 0)
                                {
                                    TreeNode TreeNodeSerie = new TreeNode(Serie.Nombre);
                                    TreeNodeSerie.Tag = Serie;
                                    Serie.TreeNode = TreeNodeSerie;
                                    TreeNodeMaterial.Nodes.Add(TreeNodeSerie);
                                    foreach (Espesor Espesor in Serie.Espesores)
                                    {
                                        if (Espesor.Diametros.Count > 0)
                                        {
                                            TreeNode TreeNodeEspesor = new TreeNode(Espesor.Nombre);
                                            TreeNodeEspesor.Tag = Espesor;
                                            Espesor.TreeNode = TreeNodeEspesor;
                                            TreeNodeSerie.Nodes.Add(TreeNodeEspesor);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (TreeNodeMarca.Nodes.Count > 0)
                    TreeView.Nodes.Add(TreeNodeMarca);
            }
            TreeView.Dock = DockStyle.Fill;
            return TreeView;
        }

        /// <summary>
        /// Returns the index of the first EHSC row whose first column is greater than Gasto,
        /// assuming rows are ordered ascending by that column. With first-column values 1, 2, 3, a
        /// Gasto of 2 gives 2 because equality does not stop the scan, and 0.5 gives 0.
        /// </summary>
        internal static int BuscaGasto(double Gasto)
        {
            for (int Contador = 0; Contador < EHSC.Length; Contador++)
            {
                if (Gasto < EHSC[Contador][0])
                {
                    return Contador;
                }
            }
            // Values at or above every row fall back to the last index; an empty EHSC gives -1.
            return EHSC.Length - 1;
        }

        /// <summary>
        /// Fills the three accessory categories and then the combined list. It runs from the
        /// Accesorios static constructor, and the lists are never cleared, so any second call would
        /// append duplicates.
        /// </summary>
        private static void CrearAccesorios()
        {
            // Each entry is a key and a display name.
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

            Accesorios.TapaYBrocalDePolietileno.Add(new Accesorios.Accesorio("TBPOZO", "Pozo de Visita (Tapa y Brocal) H25"));
            Accesorios.TapaYBrocalDePolietileno.Add(new Accesorios.Accesorio("BTCALLE40", "Boca de Tormenta 40 x 60"));
            Accesorios.TapaYBrocalDePolietileno.Add(new Accesorios.Accesorio("BTCALLE50", "Boca de Tormenta 50 x 50"));
            Accesorios.TapaYBrocalDePolietileno.Add(new Accesorios.Accesorio("BTCALLE60", "Boca de Tormenta 60 x 70"));
            Accesorios.TapaYBrocalDePolietileno.Add(new Accesorios.Accesorio("BTCALLE65*56", "Boca de Tormenta 65 x 56"));
            Accesorios.TapaYBrocalDePolietileno.Add(new Accesorios.Accesorio("BTBANQUETA", "Boca de Tormenta Pluvial de Banqueta"));

            Accesorios.Todos.AddRange(Accesorios.ConexionesPADDescarga);
            Accesorios.Todos.AddRange(Accesorios.ConexionesPVCDescarga);
            Accesorios.Todos.AddRange(Accesorios.TapaYBrocalDePolietileno);
        }

        /// <summary>
        /// Registers one brand and its chambers, then indexes every chamber by key. It runs from
        /// the Camaras static constructor.
        /// </summary>
        private static void CrearCamaras()
        {
            Camaras.Marca ADS = new Camaras.Marca("ADS");
            Camaras.Marcas.Add(ADS);
            // Arguments are positional and their order must match the Camaras.Camara constructor.
            // The key given first is the one used in Todas.
            ADS.Camaras.Add(new Camaras.Camara(ADS, "SC160LP", "SC 160 LP", 216.916, 63.5, 30.48, 11.176, 15.24, 10.16, 0.000, 0.194, 0.000, new List<double>() { 06, 08 }, new Dictionary<int, List<int>>() { { 06, new List<int>() { 06 } }, { 08, new List<int>() { 06, 08 } } }));
            ADS.Camaras.Add(new Camaras.Camara(ADS, "SC310", "SC 310", 216.916, 86.36, 40.64, 25.146, 15.24, 15.24, 15.24, 0.4163, 0.0000, new List<double>() { 06, 08, 10, 12 }, new Dictionary<int, List<int>>() { { 06, new List<int>() { 06 } }, { 08, new List<int>() { 06, 08 } }, { 10, new List<int>() { 06, 08, 10 } }, { 12, new List<int>() { 06, 08, 10, 12 } }, { 15, new List<int>() { 06, 08, 10, 12 } }, { 18, new List<int>() { 06, 08, 10, 12 } }, { 24, new List<int>() { 06, 08, 10, 12 } } }));
            ADS.Camaras.Add(new Camaras.Camara(ADS, "SC740", "SC 740", 216.916, 129.54, 76.2, 30.988, 15.24, 15.24, 15.24, 1.2997, 0.0000, new List<double>() { 06, 08, 10, 12, 15, 18, 24 }, new Dictionary<int, List<int>>() { { 06, new List<int>() { 06 } }, { 08, new List<int>() { 06, 08 } }, { 10, new List<int>() { 06, 08, 10 } }, { 12, new List<int>() { 06, 08, 10, 12 } }, { 15, new List<int>() { 06, 08, 10, 12, 15 } }, { 18, new List<int>() { 06, 08, 10, 12, 15, 18 } }, { 24, new List<int>() { 06, 08, 10, 12, 15, 18, 24 } }, { 30, new List<int>() { 12, 15, 18, 24 } }, { 36, new List<int>() { 12, 15, 18, 24 } }, { 42, new List<int>() { 12, 15, 18, 24 } }, { 48, new List<int>() { 12, 15, 18, 24 } } }));
            ADS.Camaras.Add(new Camaras.Camara(ADS, "DC780", "DC 780", 216.916, 129.54, 76.2, 30.988, 15.24, 22.86, 15.24, 1.3102, 0.0000, new List<double>() { 06, 08, 10, 12, 15, 18, 24 }, new Dictionary<int, List<int>>() { { 06, new List<int>() { 06 } }, { 08, new List<int>() { 06, 08 } }, { 10, new List<int>() { 06, 08, 10 } }, { 12, new List<int>() { 06, 08, 10, 12 } }, { 15, new List<int>() { 06, 08, 10, 12, 15 } }, { 18, new List<int>() { 06, 08, 10, 12, 15, 18 } }, { 24, new List<int>() { 06, 08, 10, 12, 15, 18, 24 } }, { 30, new List<int>() { 12, 15, 18, 24 } }, { 36, new List<int>() { 12, 15, 18, 24 } }, { 42, new List<int>() { 12, 15, 18, 24 } }, { 48, new List<int>() { 12, 15, 18, 24 } } }));
            ADS.Camaras.Add(new Camaras.Camara(ADS, "MC3500", "MC 3500", 218.44, 195.58, 114.3, 57.15, 30.48, 22.86, 22.86, 3.1134, 0.4429, new List<double>() { 12, 15, 18, 24 }, new Dictionary<int, List<int>>() { { 12, new List<int>() { 12 } }, { 15, new List<int>() { 12, 15 } }, { 18, new List<int>() { 12, 15, 18 } }, { 24, new List<int>() { 12, 15, 18, 24 } }, { 30, new List<int>() { 12, 15, 18, 24 } }, { 36, new List<int>() { 12, 15, 18, 24 } }, { 42, new List<int>() { 12, 15, 18, 24 } }, { 48, new List<int>() { 12, 15, 18, 24 } } }));
            ADS.Camaras.Add(new Camaras.Camara(ADS, "MC4500", "MC 4500", 122.682, 254, 152.4, 83.312, 30.48, 22.86, 22.86, 3.0160, 1.0112, new List<double>() { 12, 15, 18, 24 }, new Dictionary<int, List<int>>() { { 12, new List<int>() { 12 } }, { 15, new List<int>() { 12, 15 } }, { 18, new List<int>() { 12, 15, 18 } }, { 24, new List<int>() { 12, 15, 18, 24 } }, { 30, new List<int>() { 12, 15, 18, 24 } }, { 36, new List<int>() { 12, 15, 18, 24 } }, { 42, new List<int>() { 12, 15, 18, 24 } }, { 48, new List<int>() { 12, 15, 18, 24 } } }));
            // Runs after all brands are listed, so Todas covers every chamber of every brand.
            // Dictionary.Add throws ArgumentException on a repeated Clave, and inside a static
            // constructor that surfaces as TypeInitializationException, leaving Camaras unusable
            // for the rest of the process.
            foreach (Camaras.Marca Marca in Camaras.Marcas)
            {
                foreach (Camaras.Camara Camara in Marca.Camaras)
                    Camaras.Todas.Add(Camara.Clave, Camara);
            }
        }

        /// <summary>
        /// Accessory catalogue, built on the first access to any member of this class.
        /// </summary>
        internal static class Accesorios
        {
            /// <summary>
            /// Static field initializers run before this body, so the lists exist when
            /// CrearAccesorios fills them; the runtime runs a static constructor at most once per
            /// application domain.
            /// </summary>
            static Accesorios() => CrearAccesorios();
            /// <summary>
            /// Filled last, from the three category lists.
            /// </summary>
            internal static readonly List<Accesorio> Todos = new List<Accesorio>();
            internal static readonly List<Accesorio> ConexionesPADDescarga = new List<Accesorio>();
            internal static readonly List<Accesorio> ConexionesPVCDescarga = new List<Accesorio>();
            internal static readonly List<Accesorio> TapaYBrocalDePolietileno = new List<Accesorio>();
            /// <summary>
            /// An accessory is just a key and a display name.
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
            }
        }
        internal static partial class Camaras
        {
            /// <summary>
            /// As with Accesorios, Marcas and Todas are initialized before CrearCamaras runs, and
            /// the population happens once on first access.
            /// </summary>
            static Camaras() => CrearCamaras();
            internal static readonly List<Marca> Marcas = new List<Marca>();
            /// <summary>
            /// Keyed by Camara.Clave for direct lookup without walking brands.
            /// </summary>
            internal static readonly Dictionary<string, Camara> Todas = new Dictionary<string, Camara>();
            internal partial class Marca
            {
                /// <summary>
                /// Set by CrearTreeViewCamaras and reassigned on every build.
                /// </summary>
                internal TreeNode TreeNode;
                internal readonly Image Imagen;
                internal readonly string Nombre;
            }
        }

        /// <summary>
        /// Builds a two-level brand → chamber tree whose node Tags hold the catalogue objects.
        /// Reading Camaras.Marcas triggers the static constructor on first use, so the catalogue is
        /// filled before the loop starts.
        /// </summary>
        internal static TreeView CrearTreeViewCamaras()
        {
            TreeView TreeView = new TreeView();
            foreach (Camaras.Marca Marca in Camaras.Marcas)
            {
                TreeNode TreeNodeMarca = new TreeNode(Marca.Nombre);
                TreeNodeMarca.Tag = Marca;
                Marca.TreeNode = TreeNodeMarca;
                foreach (Camaras.Camara Camara in Marca.Camaras)
                {
                    TreeNode TreeNodeCamara = new TreeNode(Camara.Nombre);
                    TreeNodeCamara.Tag = Camara;
                    // Each build overwrites this back-reference, as with the pipe catalogue.
                    Camara.TreeNode = TreeNodeCamara;
                    TreeNodeMarca.Nodes.Add(TreeNodeCamara);
                }
                // Brands without chambers are left out of the tree.
                if (TreeNodeMarca.Nodes.Count > 0)
                    TreeView.Nodes.Add(TreeNodeMarca);
            }
            // Fill makes the tree take the whole client area of the control it is added to.
            TreeView.Dock = DockStyle.Fill;
            return TreeView;
        }
    }
}
