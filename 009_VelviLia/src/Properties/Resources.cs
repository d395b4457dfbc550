using System.Drawing;
using System.Reflection;

namespace VelviLia.Properties
{
    /// <summary>
    /// Imágenes del ensamblado; el arte no está en el proyecto, así que ambas son el marcador en blanco Resources/Blanco.png.
    /// </summary>
    internal static class Resources
    {
        static Bitmap Blanco => new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("VelviLia.Resources.Blanco.png"));
        internal static Bitmap editarM => Blanco;
        internal static Bitmap SOFTWARE_GALDANEX3chida___copia => Blanco;
    }
}
