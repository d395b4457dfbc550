using System.Drawing;

namespace BraroMex.Properties
{
    /// <summary>
    /// Imágenes del ensamblado, incrustadas desde Resources/.
    /// </summary>
    internal static class Resources
    {
        internal static Image UserIcon => Funciones.ImageFromResources("Resources.UserIcon.png");
        internal static Bitmap GALDANEXIcon => (Bitmap)Funciones.ImageFromResources("Resources.GALDANEXIcon.png");
    }
}
