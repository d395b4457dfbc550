/*
 * Defines an in-memory catalog of pipe brands, materials, series, wall thicknesses and diameters,
 * each linked to its parent and holding its children in lists, and builds WinForms TreeViews that
 * let the user browse it. The tree builders walk Marca → Material → Serie → Espesor, collapse
 * levels that have a single child, and write each created node back into the object's TreeNode
 * field, so the objects and the most recently built tree point at each other. It also holds a
 * flow-range lookup table and its index search, fills the accessory lists, creates the chamber
 * catalog, and builds the chamber tree.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace VelviLia
{
	public static partial class Catalogos
    {
		/// <summary>
		/// Top of the catalog hierarchy; its Materiales list gives the order in which material
		/// nodes appear under the brand node.
		/// </summary>
		internal class Marca
		{
			/// <summary>
			/// Set by the tree builders, not by the constructor; each new tree overwrites it, so it
			/// refers to the node of the latest tree built.
			/// </summary>
			internal TreeNode TreeNode = null;
			internal readonly Image Imagen = null;
			internal readonly string Nombre = "";
			internal readonly System.Collections.Generic.List<Material> Materiales = new System.Collections.Generic.List<Material>();
			/// <summary>
			/// Only the name is set; Imagen stays null and Materiales starts empty, to be filled
			/// after construction.
			/// </summary>
			internal Marca(string Nombre)
			{			
				this.Nombre = Nombre;
			}
		}
		/// <summary>
		/// Holds the hydraulic and installation values shared by a material's diameters, plus the
		/// Serie and Diametro lists used for browsing and lookup.
		/// </summary>
		internal class Material
		{
			/// <summary>
			/// Reassigned by each tree build; under the collapsing builders the same node may also
			/// be stored in an Espesor's TreeNode.
			/// </summary>
			internal TreeNode TreeNode = null;
			internal readonly Marca Marca = null;
			internal readonly Image Imagen = null;
			internal readonly string Nombre = "";
			internal readonly string Clave = "";
			internal readonly System.Collections.Generic.List<Serie> Series = new System.Collections.Generic.List<Serie>();
			internal readonly System.Collections.Generic.List<Diametro> Diametros = new System.Collections.Generic.List<Diametro>();
			/// <summary>
			/// Stored exactly as passed; this class does no unit conversion with it.
			/// </summary>
			internal readonly int IndiceDeUnidad = 0;
			internal readonly double CoeficienteDeRugosidad = 0;
			internal readonly double CoeficienteDeRugosidadAbsoluta = 0;
			internal readonly double DistanciaConTubo = 0;
			internal readonly double DistanciaConPared = 0;
			internal readonly double Grosor = 0;
			internal readonly double PendienteMinima = 0;
			internal readonly double VelocidadMaxima = 0;
			internal readonly double VelocidadMinima = 0;
			
			/// <summary>
			/// These six coefficients and Elasticidad are set only by the longer constructor and
			/// stay 0 when the shorter one is used.
			/// </summary>
			internal readonly double CoeficienteDeRugosidadHW_N = 0;
			internal readonly double CoeficienteDeRugosidadDW_N = 0;
			internal readonly double CoeficienteDeRugosidadCM_N = 0;
			internal readonly double CoeficienteDeRugosidadHW_S = 0;
			internal readonly double CoeficienteDeRugosidadDW_S = 0;
			internal readonly double CoeficienteDeRugosidadCM_S = 0;
			internal readonly double Elasticidad;
			/// <summary>
			/// Read by CrearTreeView(bool, bool): a material appears only if a module flag
			/// requested by the caller is also true here.
			/// </summary>
			internal readonly bool UsarEnModuloZenviTo = false;
			internal readonly bool UsarEnModuloGALDANEXSistemasPresurizados = false;
		    /// <summary>
		    /// Loads an embedded resource from this assembly as a Bitmap, returning null when no
		    /// resource has that name or when loading fails.
		    /// </summary>
		    public static Image ImageFromResources(string ResourceName)
		    {
				// Records how far the load got ("1" before opening the stream, "2" before
				// decoding), so the error dialog shows which step threw.
				string Respuesta = "0";
				Bitmap bmp = null;
				try
				{
					Respuesta = "1";
					Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceName);
					// A missing resource is not an error here; the caller just receives a null
					// image.
					if (s == null) return null;
					Respuesta = "2";
					// The Bitmap is built on the resource stream, and the stream is left open.
					bmp = new Bitmap(s);
				}
				catch (Exception ex)
				{
					// After the dialog is closed, bmp is still null if the Bitmap constructor
					// threw, so the method returns null instead of rethrowing.
					VerError(ex, Respuesta);
				}

				return bmp;
		    }
			/// <summary>
			/// Builds a multi-line report of the exception's properties and shows it in a modal
			/// MessageBox, which blocks until the user closes it.
			/// </summary>
			public static void VerError(Exception e, string Mensaje)
			{
				string Msj = "";
				Msj += "--------- Error---------- \n";
				Msj += "Error [" + Mensaje + "]\n";
				// The null-conditional operators keep a null Data, InnerException or TargetSite
				// from throwing while the report is built; they print as empty text.
				Msj += "Data: " + e.Data?.ToString() + "\n";
				Msj += "HelpLink: " + e.HelpLink + "\n";
				Msj += "HResult: " + e.HResult + "\n";
				Msj += "InnerException: " + e.InnerException?.ToString() + "\n";
				Msj += "Message: " + e.Message + "\n";
				Msj += "Source: " + e.Source + "\n";
				Msj += "StackTrace: " + e.StackTrace + "\n";
				Msj += "TargetSite: " + e.TargetSite?.ToString() + "\n";
				MessageBox.Show(Msj);
			}
			/// <summary>
			/// Shorter form: Imagen is not loaded, and the HW/DW/CM roughness values and
			/// Elasticidad keep their default of 0.
			/// </summary>
			internal Material(Marca Marca, string Nombre, string Clave, int IndiceDeUnidad, double CoeficienteDeRugosidad, double CoeficienteDeRugosidadAbsoluta, double PendienteMinima,double DistanciaConPared,double DistanciaConTubo, double Grosor, double VelocidadMaxima, double VelocidadMinima, bool UsarEnModuloZenviTo, bool UsarEnModuloGALDANEXSistemasPresurizados)
			{
				this.Marca = Marca;
				this.Imagen = null;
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
			/// <summary>
			/// Full form: also sets the six HW/DW/CM roughness coefficients and Elasticidad, and
			/// loads the material image.
			/// </summary>
			internal Material(Marca Marca, string Nombre, string Clave, int IndiceDeUnidad, double CoeficienteDeRugosidad, double CoeficienteDeRugosidadAbsoluta
				, double PendienteMinima,double DistanciaConPared,double DistanciaConTubo, double Grosor, double VelocidadMaxima, double VelocidadMinima,
				double CoeficienteDeRugosidadHW_N, double CoeficienteDeRugosidadDW_N, double CoeficienteDeRugosidadCM_N,
				double CoeficienteDeRugosidadHW_S, double CoeficienteDeRugosidadDW_S, double CoeficienteDeRugosidadCM_S, double Elasticidad, bool UsarEnModuloZenviTo, bool UsarEnModuloGALDANEXSistemasPresurizados)
			{
				this.Marca = Marca;
				// The resource name is built from Clave; for Clave "X" the name is
				// "VelviLia.Resources.Materiales.X.jpg", and if no such resource exists Imagen is
				// null.
				this.Imagen = ImageFromResources("VelviLia.Resources.Materiales." + Clave + ".jpg");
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
			/// <summary>
			/// Returns the first diameter, in list order, whose inner diameter is strictly greater
			/// than the value, or null if none is; it returns the smallest larger size only if
			/// Diametros is sorted in ascending order.
			/// </summary>
			internal Diametro BuscarSiguienteDiametroEfectivo(double DiametroEfectivo)
			{
				foreach (Diametro D in this.Diametros)
				{
					// The test is strict, so a pipe whose inner diameter equals the requested
					// value is passed over in favor of the next one.
					if (D.DiametroInterno > DiametroEfectivo)
						return D;
				}
				return null;
			}
			/// <summary>
			/// Treats two doubles as equal when they differ by less than 1e-7 in absolute terms,
			/// e.g. 0.15 and 0.15000005 match while 0.15 and 0.1500002 do not.
			/// </summary>
			internal bool CompararDouble(double d1, double d2)
			{

				return(0.0000001 > Math.Abs(d1-d2));
			}
			/// <summary>
			/// Finds a diameter by inner diameter using the tolerance comparison, falling back to
			/// the first diameter when nothing matches.
			/// </summary>
			internal Diametro BuscarDiametro(double DiametroNumerico)
			{
				foreach (Diametro D in this.Diametros)
				{
					if (CompararDouble(DiametroNumerico, D.DiametroInterno))
						return D;
				}
				// With no match this returns the first entry instead of null; with an empty
				// Diametros list the indexer throws ArgumentOutOfRangeException.
				return Diametros[0];
			}
		}
		/// <summary>
		/// Groups a material's thicknesses; the tree builders skip this level when its material has
		/// only one series.
		/// </summary>
		internal class Serie
		{
			internal TreeNode TreeNode = null;
			internal readonly Material Material = null;
			internal readonly string Nombre = "";
			
			/// <summary>
			/// When this list holds exactly one entry, the collapsing tree builders put that
			/// Espesor in the series node's Tag.
			/// </summary>
			internal readonly System.Collections.Generic.List<Espesor> Espesores = new System.Collections.Generic.List<Espesor>();
			internal Serie(Material Material, string Nombre)
			{
				this.Material = Material;
				this.Nombre = Nombre;
			}
		}
		/// <summary>
		/// Thickness class within a series; its Diametros list decides whether it gets a tree node.
		/// </summary>
		internal class Espesor
		{
			internal TreeNode TreeNode = null;
			internal readonly string Nombre = "";
			internal readonly string Siglas ="";
			/// <summary>
			/// Not readonly, unlike the other references in this class, so the owning series can be
			/// reassigned after construction.
			/// </summary>
			internal Serie Serie = null;
			internal readonly System.Collections.Generic.List<Diametro> Diametros = new System.Collections.Generic.List<Diametro>();
			internal Espesor (Serie Serie, string Nombre, string Siglas)
			{
				this.Serie = Serie;
				this.Nombre = Nombre;
				this.Siglas = Siglas;
				
			}
			
			/// <summary>
			/// Same search as in Material: first diameter in list order with an inner diameter
			/// strictly above the value, or null when none is.
			/// </summary>
			internal Diametro BuscarSiguienteDiametroEfectivo(double DiametroEfectivo)
			{
				foreach (Diametro D in this.Diametros)
				{
					if (D.DiametroInterno > DiametroEfectivo)
						return D;
				}
				return null;
			}
		}
		/// <summary>
		/// A single pipe size, holding back-references to its Material and Espesor plus the
		/// dimensions and clearances used for trench width.
		/// </summary>
		internal class Diametro
		{
			internal TreeNode TreeNode = null;
			internal readonly Material Material = null;
			internal readonly Espesor Espesor = null;
			internal readonly string Clave = "";
			internal readonly double CoeficienteDeRugosidad = 0;
			internal readonly double CoeficienteDeRugosidadAbsoluto = 0;
			internal readonly double DiametroExterno = 0;
			/// <summary>
			/// Compared by both BuscarSiguienteDiametroEfectivo methods and by
			/// Material.BuscarDiametro.
			/// </summary>
			internal readonly double DiametroInterno = 0;
			internal readonly double DiametroNominal = 0;
			internal readonly double DiametroNominalMM = 0;
			internal readonly double DiametroNominalCM = 0;
			internal readonly double DiametroNominalIN = 0;
			internal readonly double DistanciaConPared = 0;
			internal readonly double DistanciaConTubo = 0;
			internal readonly double EspesorDePlantilla = 0;
			internal readonly double Grosor = 0;
			internal readonly double PendienteMinima = 0;
			internal readonly double Presion = 0;
			/// <summary>
			/// Form without pressure; Presion keeps its default of 0.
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
			/// <summary>
			/// Same as the other constructor but also stores Presion.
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
			/// <summary>
			/// Returns the stored nominal value as given; no conversion from DiametroNominal or the
			/// other units is done.
			/// </summary>
			internal double Milimetros
			{
				get
				{
					return this.DiametroNominalMM;
				}
			}
			internal double Centimetros
			{
				get
				{
					return this.DiametroNominalCM;
				}
			}
			internal double Pulgadas
			{
				get
				{
					return this.DiametroNominalIN;
				}
			}
			/// <summary>
			/// Trench width for n pipes side by side: n outer diameters, plus a DistanciaConTubo
			/// gap between each neighboring pair, plus a DistanciaConPared gap at both walls.
			/// </summary>
			internal double AnchoDeZanja(int NumeroDeTubos)
			{
				// Example: outer diameter 0.3, DistanciaConTubo 0.1, DistanciaConPared 0.2 and 2
				// pipes give 0.6 + 0.1 + 0.4 = 1.1; for 1 pipe the middle term is 0, and for 0
				// pipes it becomes negative.
				return this.DiametroExterno * NumeroDeTubos + this.DistanciaConTubo * (NumeroDeTubos - 1) + this.DistanciaConPared * 2;
			}
			/// <summary>
			/// Same formula with the gaps scaled: EspacioInterior multiplies the gap between pipes
			/// and EspacioExterior the gap at each wall.
			/// </summary>
			internal double AnchoDeZanja(int NumeroDeTubos, double EspacioExterior, double EspacioInterior)
			{
				// With both factors equal to 1 this gives the same result as the single-argument
				// overload.
				return this.DiametroExterno * NumeroDeTubos + this.DistanciaConTubo * EspacioInterior * (NumeroDeTubos - 1) + this.DistanciaConPared * EspacioExterior * 2;
			}
	}

		/// <summary>
		/// The brand list that CrearTreeView(bool, bool) and CrearTreeViewOLD walk; its order is
		/// the display order of the brand nodes.
		/// </summary>
		internal static readonly System.Collections.Generic.List<Marca> Marcas = new System.Collections.Generic.List<Marca>();
		/// <summary>
		/// String-keyed lookup tables for the catalog objects; the tree builders in this file do
		/// not read them.
		/// </summary>
		internal static readonly System.Collections.Generic.Dictionary<string, Material> Materiales = new System.Collections.Generic.Dictionary<string, Material>();
		internal static readonly System.Collections.Generic.Dictionary<string, Serie> Series = new System.Collections.Generic.Dictionary<string, Serie>();
		internal static readonly System.Collections.Generic.Dictionary<string, Espesor> Espesores = new System.Collections.Generic.Dictionary<string, Espesor>();
		internal static readonly System.Collections.Generic.Dictionary<string, Diametro> Diametros = new System.Collections.Generic.Dictionary<string, Diametro>();
		/// <summary>
		/// Builds the material tree, filtered by module flags, in which single-child levels are
		/// collapsed and the selectable object is found in each node's Tag.
		/// </summary>
		internal static TreeView CrearTreeView(bool UsarModuloZenviTo = false, bool UsarModuloGALDANEXSistemasPresurizados = false)
		{
			// Each call returns a new TreeView, and the objects' TreeNode fields are repointed to
			// its nodes.
			TreeView TreeView = new TreeView();
			foreach (Marca Marca in Marcas)
			{
				TreeNode TreeNodeMarca = new TreeNode(Marca.Nombre);
				TreeNodeMarca.Tag = Marca;
				Marca.TreeNode = TreeNodeMarca;
				foreach (Material Material in Marca.Materiales)
				{
					// A material is shown if any requested module is enabled for it; with both
					// arguments at their default of false no material passes, every brand is left
					// without children, and the tree is empty.
					if ((UsarModuloZenviTo && Material.UsarEnModuloZenviTo) ||
						(UsarModuloGALDANEXSistemasPresurizados && Material.UsarEnModuloGALDANEXSistemasPresurizados))
					{
						TreeNode TreeNodeMaterial = new TreeNode(Material.Nombre);
						TreeNodeMaterial.Tag = Material;
						Material.TreeNode = TreeNodeMaterial;
						TreeNodeMarca.Nodes.Add(TreeNodeMaterial);
						// A material with exactly one series skips the series level. A material
						// with no series falls to the else branch, loops over nothing, and stays
						// as a childless node.
						if (Material.Series.Count == 1)
						{
							// With a single thickness the material node stands in for it: Tag
							// becomes the Espesor, so selection code sees an Espesor rather than a
							// Material, and this branch does not check Diametros.
							if (Material.Series[0].Espesores.Count == 1)
							{
								TreeNodeMaterial.Tag = Material.Series[0].Espesores[0];
								Material.Series[0].Espesores[0].TreeNode = TreeNodeMaterial;
							}
							else
								foreach (Espesor Espesor in Material.Series[0].Espesores)
								{
									// Thicknesses with no diameters get no node, so only sizes
									// that can actually be chosen are listed.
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
							// Every series gets a node even when it has no thicknesses, in which
							// case the node has no children.
							foreach (Serie Serie in Material.Series)
							{
								TreeNode TreeNodeSerie = new TreeNode(Serie.Nombre);
								TreeNodeSerie.Tag = Serie;
								Serie.TreeNode = TreeNodeSerie;
								TreeNodeMaterial.Nodes.Add(TreeNodeSerie);
								// Same collapse as above one level down: a series with one
								// thickness has its Tag replaced by that Espesor.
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
				// Brands are added only when at least one material passed the filter, so a brand
				// with nothing to show is left out.
				if (TreeNodeMarca.Nodes.Count > 0)
					TreeView.Nodes.Add(TreeNodeMarca);
			}
			// Fill docking lets the caller drop the returned tree into a container and have it
			// take the whole client area.
			TreeView.Dock = DockStyle.Fill;
			return TreeView;
		}
		/// <summary>
		/// Same tree layout as the overload above, but shows every material of the given brands
		/// with no module filter; the parameter hides the static Marcas field inside this method.
		/// </summary>
		internal static TreeView CrearTreeView(System.Collections.Generic.List<Marca> Marcas)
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
					// Collapsing rules are the same: one series skips the series level, one
					// thickness moves the Espesor into the parent node's Tag.
					if (Material.Series.Count == 1)
					{
						if (Material.Series[0].Espesores.Count == 1)
						{
							TreeNodeMaterial.Tag = Material.Series[0].Espesores[0];
							Material.Series[0].Espesores[0].TreeNode = TreeNodeMaterial;
						}
						else
							foreach (Espesor Espesor in Material.Series[0].Espesores)
							{
								// As in the filtered version, a thickness with no diameters gets
								// no node.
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
				// A brand with no materials has no children and is left out of the tree.
				if (TreeNodeMarca.Nodes.Count > 0)
					TreeView.Nodes.Add(TreeNodeMarca);
			}
			TreeView.Dock = DockStyle.Fill;
			return TreeView;
		}
		/// <summary>
		/// Module-filtered tree that never collapses levels: material and series nodes always keep
		/// their own object in Tag, and thicknesses always get their own nodes.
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
					if ((UsarModuloZenviTo && Material.UsarEnModuloZenviTo) ||
						(UsarModuloGALDANEXSistemasPresurizados && Material.UsarEnModuloGALDANEXSistemasPresurizados))
					{
						TreeNode TreeNodeMaterial = new TreeNode(Material.Nombre);
						TreeNodeMaterial.Tag = Material;
						Material.TreeNode = TreeNodeMaterial;
						TreeNodeMarca.Nodes.Add(TreeNodeMaterial);
						// With one series, its thicknesses that have diameters go directly under
						// the material node, even when there is only one.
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
								// Unlike CrearTreeView, a series with no thicknesses is skipped
								// here rather than shown as an empty node.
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
		/// Each row pairs a flow threshold (first value) with a second value, and rows are ordered
		/// by rising threshold; BuscaGasto searches only the first column.
		/// </summary>
		internal static readonly double[][] EHSC = {new double[]{0.8,         0.720},// ' 0.8 l/s
															new double[]{3.1,         1.565},// ' 3.1 l/s
															new double[]{6,           1.685},// ' 6 l/s
															new double[]{10,          1.741},// ' 10 l/s
															new double[]{18,          2.083},// ' 18 l/s
															new double[]{40,          2.518},// ' 40 l/s
															new double[]{70,          2.643},// ' 70 l/s
															new double[]{100,         2.716},// ' 100 l/s
															new double[]{150,         2.819},// ' 150 l/s
															new double[]{300,         3.020},// ' 300 l/s
															new double[]{00,          3.340}// ' mas de 300 l/s
		};

		/// <summary>
		/// Returns the index of the first row whose threshold is strictly greater than Gasto, or
		/// the last index when no row qualifies.
		/// </summary>
		internal static int BuscaGasto(double Gasto)
		{
			for (int I = 0; I < EHSC.Length; I++)
			{
				// Example: Gasto 5 fails 0.8 and 3.1 and passes 6, giving index 2; Gasto 6 is not
				// below 6 and gives index 3; any negative or sub-0.8 flow gives 0.
				if (Gasto < EHSC[I][0])
					return I;
			}
			// For flows of 300 and above, no earlier row matches and the last row's first value of
			// 0 fails the test too, so the result is 10, the last row.
			return EHSC.Length - 1;
		}

		private static void CrearAccesorios()
		{
			// Each accessory is created from a key and a display text, in the order listed here.
			Accesorios.ConexionesPADDescarga.Add( new Accesorios.Accesorio("12*6twyads", "12*6 Tee Wye Inj Mold. Inc Emp"));
			Accesorios.ConexionesPADDescarga.Add( new Accesorios.Accesorio("10*6twyads", "10*6 Tee Wye Inj Mold. Inc Emp"));
			Accesorios.ConexionesPADDescarga.Add( new Accesorios.Accesorio("8*6twyads", "8*6 Tee Wye Inj Mold. Inc Emp"));
			Accesorios.ConexionesPADDescarga.Add( new Accesorios.Accesorio("8*4twyads", "8*4 Tee Wye Inj Mold. Inc Emp"));

			Accesorios.ConexionesPVCDescarga.Add( new Accesorios.Accesorio("04moi", "Inserción a 45° PVC 04\""));
			Accesorios.ConexionesPVCDescarga.Add( new Accesorios.Accesorio("06moi", "Inserción a 45° PVC 06\""));
			Accesorios.ConexionesPVCDescarga.Add( new Accesorios.Accesorio("08moi", "Inserción a 45° PVC 08\""));
			Accesorios.ConexionesPVCDescarga.Add( new Accesorios.Accesorio("12moi", "Inserción a 45° PVC 12\""));
			Accesorios.ConexionesPVCDescarga.Add( new Accesorios.Accesorio("04insercion", "Inserción de 4\""));
			Accesorios.ConexionesPVCDescarga.Add( new Accesorios.Accesorio("06insercion", "Inserción de 6\""));
			Accesorios.ConexionesPVCDescarga.Add( new Accesorios.Accesorio("08insercion", "Inserción de 8\""));
			Accesorios.ConexionesPVCDescarga.Add( new Accesorios.Accesorio("12insercion", "Inserción de 12\""));

			Accesorios.TapaYBrocalDePolietileno.Add( new Accesorios.Accesorio("TBPOZO", "Pozo de Visita (Tapa y Brocal) H25"));
			Accesorios.TapaYBrocalDePolietileno.Add( new Accesorios.Accesorio("BTCALLE40", "Boca de Tormenta 40 x 60"));
			Accesorios.TapaYBrocalDePolietileno.Add( new Accesorios.Accesorio("BTCALLE50", "Boca de Tormenta 50 x 50"));
			Accesorios.TapaYBrocalDePolietileno.Add( new Accesorios.Accesorio("BTCALLE60", "Boca de Tormenta 60 x 70"));
			Accesorios.TapaYBrocalDePolietileno.Add( new Accesorios.Accesorio("BTCALLE65*56", "Boca de Tormenta 65 x 56"));
			Accesorios.TapaYBrocalDePolietileno.Add( new Accesorios.Accesorio("BTBANQUETA", "Boca de Tormenta Pluvial de Banqueta"));


			Accesorios.Todos.AddRange(Accesorios.ConexionesPADDescarga);
			Accesorios.Todos.AddRange(Accesorios.ConexionesPVCDescarga);
			Accesorios.Todos.AddRange(Accesorios.TapaYBrocalDePolietileno);
		}

		/// <summary>
		/// Creates the chamber brand and its models, then indexes every chamber by Clave in
		/// Camaras.Todas.
		/// </summary>
		private static void CrearCamaras()
		{
			// The brand is registered before its chambers are added, so Camaras.Marcas holds it
			// even if a later constructor throws.
			Camaras.Marca ADS = new Camaras.Marca("ADS");
			Camaras.Marcas.Add(ADS);
			// Each chamber gets its brand, a key, a display name, a set of numeric values, a list
			// of doubles and a dictionary from int to int lists; the values are passed on
			// unchanged.
			ADS.Camaras.Add(new Camaras.Camara(ADS,  "SC160LP", "SC 160 LP", 216.916, 63.5, 30.48, 11.176, 15.24, 10.16, 0.000, 0.1940, 0.0000, new System.Collections.Generic.List<double>{6,8}, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>{{  6, new System.Collections.Generic.List<int> { 6 } },{   8, new System.Collections.Generic.List<int> { 6, 8 } }}));
			ADS.Camaras.Add(new Camaras.Camara(ADS,  "SC310", "SC 310", 216.916, 86.36,	40.64, 25.146, 15.24, 15.24, 15.24, 0.4163, 0.0000, new System.Collections.Generic.List<double>{6,8,10,12}, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>{{  6 , new System.Collections.Generic.List<int> { 6 }       },{   8 , new System.Collections.Generic.List<int> { 6, 8 }       },{  10 , new System.Collections.Generic.List<int> { 6 , 8 , 10 }       },{  12 , new System.Collections.Generic.List<int> { 6, 8 , 10 , 12 }     },{  15 , new System.Collections.Generic.List<int> { 6, 8 , 10 , 12	 }     },{  18 , new System.Collections.Generic.List<int> { 6, 8 , 10 , 12  } },{  24 , new System.Collections.Generic.List<int> { 6, 8, 10, 12  } }}));
			ADS.Camaras.Add(new Camaras.Camara(ADS,  "SC740", "SC 740", 216.916, 129.540, 76.200, 30.988, 15.240, 15.240, 15.240, 1.2997, 0.0000, new System.Collections.Generic.List<double>{6,8,10,12,15,18,24}, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>{{   6, new System.Collections.Generic.List<int> { 6 } },{   8, new System.Collections.Generic.List<int> { 6, 8 } },{  10, new System.Collections.Generic.List<int> { 6, 8, 10 } },{  12, new System.Collections.Generic.List<int> { 6, 8, 10, 12 } },{  15, new System.Collections.Generic.List<int> { 6, 8, 10, 12, 15 } },{  18, new System.Collections.Generic.List<int> { 6, 8, 10, 12, 15, 18 } },{  24, new System.Collections.Generic.List<int> { 6, 8, 10, 12, 15, 18, 24 } },{  30, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } },{  36, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } },{  42, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } },{  48, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } }));
			ADS.Camaras.Add(new Camaras.Camara(ADS,  "DC780", "DC 780", 216.916, 129.540, 76.200,30.988, 15.240, 22.860, 15.240, 1.3102, 0.0000, new System.Collections.Generic.List<double>{6,8,10,12,15,18,24},	  new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>{{   6, new System.Collections.Generic.List<int> { 6 } },{   8, new System.Collections.Generic.List<int> { 6, 8 } },{  10, new System.Collections.Generic.List<int> { 6, 8, 10 } },{  12, new System.Collections.Generic.List<int> { 6, 8, 10, 12 } },{  15, new System.Collections.Generic.List<int> { 6, 8, 10, 12, 15 } },{  18, new System.Collections.Generic.List<int> { 6, 8, 10, 12, 15, 18 } },{  24, new System.Collections.Generic.List<int> { 6, 8, 10, 12, 15, 18, 24 } },{  30, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } },{  36, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } },{  42, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } },{  48, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } }));

			ADS.Camaras.Add(new Camaras.Camara(ADS,  "MC3500", "MC 3500", 218.44, 195.58, 114.300, 57.150, 30.480, 22.860, 22.860, 3.1134, 0.4429, new System.Collections.Generic.List<double>{12, 15, 18, 24},	  new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>{{   12, new System.Collections.Generic.List<int> { 12 } },{  15, new System.Collections.Generic.List<int> {    12, 15 } },{  18, new System.Collections.Generic.List<int> {    12, 15, 18 } },{  24, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } ,{  30, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } ,{  36, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } ,{  42, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } ,{  48, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } }));
			ADS.Camaras.Add(new Camaras.Camara(ADS,  "MC4500", "MC 4500", 122.682, 254.000, 152.400, 83.312, 30.480, 22.860, 22.860,  3.0160, 1.0112, new System.Collections.Generic.List<double>{12, 15, 18, 24},	  new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>{{   12, new System.Collections.Generic.List<int> { 12 } },{  15, new System.Collections.Generic.List<int> {    12, 15 } },{  18, new System.Collections.Generic.List<int> {    12, 15, 18 } },{  24, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } ,{  30, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } ,{  36, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } ,{  42, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } ,{  48, new System.Collections.Generic.List<int> {    12, 15, 18, 24 } } }));

			// Runs after all chambers exist, so the index covers every brand; it uses Clave as the
			// key, so each chamber's Clave must be unique for lookups by key to find it.
			foreach (Camaras.Marca M in Camaras.Marcas)
			foreach (Camaras.Camara C in M.Camaras)
			Camaras.Todas.Add(C.Clave, C);
		}

		/// <summary>
		/// Two-level tree of chamber brands and chambers; each node's Tag holds its object, and
		/// that object's TreeNode is pointed back at the node.
		/// </summary>
		internal static TreeView CrearTreeViewCamaras()
		{
			TreeView TreeView = new TreeView();
			foreach (Camaras.Marca Marca in Camaras.Marcas)
			{
				TreeNode TreeNodeMarca  = new TreeNode(Marca .Nombre);
				TreeNodeMarca.Tag = Marca;
				Marca.TreeNode = TreeNodeMarca;
				// No filtering or collapsing here: every chamber of the brand gets its own node.
				foreach (Camaras.Camara Camara in Marca.Camaras)
				{
					TreeNode TreeNodeCamara = new TreeNode(Camara .Nombre);
					TreeNodeCamara.Tag = Camara;
					Camara .TreeNode = TreeNodeCamara;
					TreeNodeMarca.Nodes.Add(TreeNodeCamara);
				}
				// A brand is shown only if it has at least one chamber.
				if (TreeNodeMarca.Nodes.Count > 0)
					TreeView.Nodes.Add(TreeNodeMarca);
			}
			TreeView.Dock = DockStyle.Fill;
			return TreeView;
		}
	}
}
