/*
 * Declares a read-only static flag and a method that reads it into a local.
 */
using BraroMex.Models;

namespace BraroMex
{
    internal static partial class CatalogosV1
    {
        private static readonly bool Inicializado;

        internal static void Inicializar()
        {
            bool b = Inicializado;
        }
    }
}
