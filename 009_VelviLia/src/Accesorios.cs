/*
 * Holds the in-memory catalogs of accessories and camera models as static lists and dictionaries
 * shared across the program. The nested types are plain data holders: an Accesorio pairs a key
 * with a name, a Marca groups its Camara objects, and each Camara points back to its Marca. The
 * collections start empty and their references are fixed, so callers fill and read them in place.
 * A new Camara must be added to its Marca's list and to Todas separately to appear in both.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VelviLia
{
    public static partial class Catalogos
    {
        internal static class Accesorios
        {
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

            internal static readonly List<Accesorio> Todos = new List<Accesorio>();
            internal static readonly List<Accesorio> ConexionesPADDescarga = new List<Accesorio>();
            internal static readonly List<Accesorio> ConexionesPVCDescarga = new List<Accesorio>();
            internal static readonly List<Accesorio> TapaYBrocalDePolietileno = new List<Accesorio>();
        }

        internal static class Camaras
        {
            internal class Marca
            {
                /// <summary>
                /// The only field of Marca that can be reassigned; the constructor leaves it null
                /// until a tree node is assigned.
                /// </summary>
                internal TreeNode TreeNode;
                internal readonly Image Imagen;
                internal readonly string Nombre;
                /// <summary>
                /// Starts empty, and the Camara constructor does not register itself here, so the
                /// marca-to-camera link stays one-way until a caller adds the camera.
                /// </summary>
                internal readonly List<Camara> Camaras = new List<Camara>();

                internal Marca(string Nombre)
                {
                    this.Nombre = Nombre;
                }
            }

            internal static readonly List<Marca> Marcas = new List<Marca>();

            internal class Camara
            {
                /// <summary>
                /// Not set by the constructor, so it stays null until a tree node is assigned.
                /// </summary>
                internal TreeNode TreeNode;
                internal Marca Marca { get; }
                internal string Clave { get; }
                internal Image Imagen { get; }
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
                internal List<double> DiametrosDeSalida { get; }
                /// <summary>
                /// Stored by reference, as is DiametrosDeSalida: the property has no setter, but
                /// whoever holds the same list or dictionary can still change its contents.
                /// </summary>
                internal Dictionary<int, List<int>> Manifold { get; }

                internal Camara(Marca Marca,
                                string Clave,
                                string Nombre,
                                double Longitud,
                                double Ancho,
                                double Alto,
                                double LongitudDeTapa,
                                double Colchon,
                                double Plantilla,
                                double Separacion,
                                double VolumenDeCamara,
                                double VolumenDeTapa,
                                List<double> DiametrosDeSalida,
                                Dictionary<int, List<int>> Manifold)
                {
                    this.Marca = Marca;
                    this.Clave = Clave;
                    this.Imagen = null;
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
                    this.DiametrosDeSalida = DiametrosDeSalida;
                    this.Manifold = Manifold;
                }
            }

            /// <summary>
            /// Keyed by string; Dictionary.Add throws ArgumentException on a duplicate key while
            /// the indexer overwrites it, and reading a missing key through the indexer throws
            /// KeyNotFoundException.
            /// </summary>
            internal static readonly Dictionary<string, Camara> Todas = new Dictionary<string, Camara>();

        }
    }
}
