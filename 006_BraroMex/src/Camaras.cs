/*
 * Groups catalog data by Marca, each holding the Camara entries added to its list, with every
 * Camara keeping a back reference to its Marca. A Camara is built once from its measurements and
 * outlet data, and all values except TreeNode are fixed after construction. The Camara constructor
 * does not add itself to Marca.Camaras, so the caller must add each new Camara to its Marca's list
 * to keep both sides consistent.
 */
namespace BraroMex
{
    internal static partial class Catalogos
    {
        internal static partial class Camaras
        {
            internal partial class Marca
            {
                /// <summary>
                /// The field is readonly, but the list itself stays mutable; entries are added
                /// through it after the Marca exists.
                /// </summary>
                internal readonly System.Collections.Generic.List<Camara> Camaras = new System.Collections.Generic.List<Camara>();

                internal Marca(string Nombre)
                {
                    this.Nombre = Nombre;
                }
            }

            internal class Camara
            {
                internal Marca Marca { get; }
                internal string Clave { get; }
                internal System.Drawing.Image Imagen { get; }
                internal string Nombre { get; }
                internal double Longitud { get; }
                internal double Ancho { get; }
                internal double Alto { get; }
                internal double LongitudDeTapa { get; }
                internal double Colchon { get; }
                internal double Plantilla { get; }
                internal double Separacion { get; }
                internal double VolumenDeCamara { get; }
                internal double VolumenDeTapa { get; }
                internal System.Collections.Generic.List<double> DiametrosDeSalida { get; }
                internal System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> Manifold { get; }
                /// <summary>
                /// Unlike the get-only properties, this is a plain field, so it can be set after
                /// construction to link the entry to a tree view node.
                /// </summary>
                internal System.Windows.Forms.TreeNode TreeNode;

                internal Camara(Marca Marca, string Clave, string Nombre, double Longitud, double Ancho, double Alto, double LongitudDeTapa, double Colchon, double Plantilla, double Separacion, double VolumenDeCamara, double VolumenDeTapa, System.Collections.Generic.List<double> DiametrosDeSalida, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> Manifold)
                {
                    this.Marca = Marca;
                    this.Clave = Clave;
                    // The resource name is built from Clave, so "X1" gives
                    // "Materiales.Camaras.X1.png"; each Clave needs a matching embedded image.
                    this.Imagen = Funciones.ImageFromResources("Materiales.Camaras." + Clave + ".png");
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
                    // Both collections are stored by reference, so later changes made by the
                    // caller to the list or dictionary show through this Camara.
                    this.DiametrosDeSalida = DiametrosDeSalida;
                    this.Manifold = Manifold;
                }
            }
        }
    }
}
