using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace BraroMex
{
    internal static class Funciones
    {
        /// <summary>
        /// Imagen incrustada en BraroMex.dll; el nombre se da sin el prefijo del ensamblado, p. ej. "Materiales.Camaras.SC310.png".
        /// </summary>
        internal static Image ImageFromResources(string Nombre) => Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("BraroMex." + Nombre));
        internal static Image StringToImage(string Base64) => Image.FromStream(new MemoryStream(Convert.FromBase64String(Base64)));
        internal static string ImageToBase64(Image Image)
        {
            using (MemoryStream MemoryStream = new MemoryStream())
            {
                Image.Save(MemoryStream, System.Drawing.Imaging.ImageFormat.Png);
                return Convert.ToBase64String(MemoryStream.ToArray());
            }
        }
    }
}
