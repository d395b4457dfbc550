using System;

namespace VelviLia
{
    internal static class Extensiones
    {
        /// <summary>
        /// Muestra el error en la línea de comandos, como EElemento.VerError.
        /// </summary>
        internal static void VerError(this Exception Exception, string Descripcion = "") => ZennoZa.Elementos.EElemento.VerError(Exception, Descripcion);
    }
}
