using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BraroMex
{                                   
    /// <summary>
    /// Static catalogue of chambers grouped by brand. Lookups by key go through Todas, and browsing
    /// by brand goes through Marcas.
    /// </summary>
    internal static class CatalogosV1
    {
        /// <summary>
        /// Catálogo de las cámaras provenientes de la versión uno.
        /// </summary>
        internal static class Camaras
        {
            /// <summary>
            /// Contiene las marcas existentes.
            /// </summary>
            internal static readonly List<Marca> Marcas = new List<Marca>();
            /// <summary>
            /// Contiene las claves de las cámaras existentes.
            /// </summary>
            internal static readonly Dictionary<string, Camara> Todas = new Dictionary<string, Camara>();

            /// <summary>
            /// A brand groups chambers. Only the name is set when it is built, and the other
            /// members are filled in afterwards.
            /// </summary>
            internal class Marca
            {
                /// <summary>
                /// Propiedad utilizada para utilizar el catálogo dentro de un control Treeview.
                /// </summary>
                internal TreeNode TreeNode;
                /// <summary>
                /// Propiedad utilizada para contener la imagen de la marca.
                /// </summary>
                internal readonly Image Imagen;
                /// <summary>
                /// Propiedad utilizada para otorgar el nombre de la marca.
                /// </summary>
                internal readonly string Nombre;
                /// <summary>
                /// Colección de cámaras que pertenecen a la marca.
                /// </summary>
                internal readonly List<Camara> Camaras = new List<Camara>();

                /// <summary>
                /// Constructor por omisión de las marcas.
                /// </summary>
                /// <param name="Nombre">Nombre de la marca.</param>
                internal Marca(string Nombre)
                {
                    this.Nombre = Nombre;
                }
            }

            /// <summary>
            /// Immutable description of one chamber model. Only TreeNode can be changed after
            /// construction.
            /// </summary>
            internal class Camara
            {
                /// <summary>
                /// Propiedad utilizada para utilizar el catálogo dentro de un TreeView.
                /// </summary>
                internal TreeNode TreeNode;
                /// <summary>
                /// Propiedad utilizada para hacer referencia a la marca de la cámara.
                /// </summary>
                internal Marca Marca { get; }
                /// <summary>
                /// Propiedad utilizada para identificar la cámara.
                /// </summary>
                internal string Clave { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar la imagen de la cámara.
                /// </summary>
                internal Image Imagen { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar el nombre de la cámara.
                /// </summary>
                internal string Nombre { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar la longitud de la cámara, expresado en metros.
                /// </summary>
                internal double Longitud { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar el ancho de la cámara, expresado en metros.
                /// </summary>
                internal double Ancho { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar el alto de la cámara, expresado en metros.
                /// </summary>
                internal double Alto { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar la longitud de tapa de la cámara, expresado en metros.
                /// </summary>
                internal double LongitudDeTapa { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar el colchón de la cámara, expresado en metros.
                /// </summary>
                internal double Colchon { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar la plantilla de la cámara, expresado en metros.
                /// </summary>
                internal double Plantilla { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar la separación de la cámara, expresado en metros.
                /// </summary>
                internal double Separacion { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar el volumén de cámara, expresado en metros cúbicos.
                /// </summary>
                internal double VolumenDeCamara { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar el volumén de tapa, expresado en metros cúbicos.
                /// </summary>
                internal double VolumenDeTapa { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar las opciones de diámetros de salida expresados en milímetros.
                /// </summary>
                internal List<double> DiametrosDeSalida { get; }
                /// <summary>
                /// Propiedad utilizada para otorgar la configuración de la cámara, Key representa el número de entrada y Value representa las salidas.
                /// </summary>
                internal Dictionary<int, List<int>> Manifold { get; }

                /// <summary>
                /// Constructor por omisión para las cámaras.
                /// </summary>
                internal Camara(Marca Marca, string Clave, string Nombre, double Longitud, double Ancho, double Alto, double LongitudDeTapa, double Colchon, double Plantilla, double Separacion, double VolumenDeCamara, double VolumenDeTapa, List<double> DiametrosDeSalida, Dictionary<int, List<int>> Manifold)
                {
                    // The brand reference is kept so a chamber found through Todas can reach its
                    // Marca.
                    this.Marca = Marca;
                    this.Clave = Clave;
                    // The resource name is built from Clave, so a chamber with Clave "X1" loads
                    // "Materiales.Camaras.X1.png". Clave must therefore match an embedded image
                    // name.
                    Imagen = Funciones.ImageFromResources("Materiales.Camaras." + Clave + ".png");
                    this.Nombre = Nombre;
                    this.Longitud = Longitud;
                    this.Ancho = Ancho;
                    this.Alto = Alto;
                    this.LongitudDeTapa = LongitudDeTapa;
                    this.Colchon = Colchon;
                    this.Plantilla = Plantilla;
                    this.Separacion = Separacion;
                    this.VolumenDeCamara = VolumenDeCamara;
                    this.VolumenDeTapa = VolumenDeTapa;
                    // The caller's list and dictionary are stored by reference, not copied.
                    // Changing them later also changes this chamber.
                    this.DiametrosDeSalida = DiametrosDeSalida;
                    this.Manifold = Manifold;
                }
            }
        }
    }
}
