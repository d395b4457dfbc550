using System.Collections.Generic;
using System.Linq;

namespace BraroMex
{
    /// <summary>
    /// Documentos abiertos de la aplicación que usa esta biblioteca: ella guarda la lista y la entrega con Registrar.
    /// </summary>
    internal static class Aplicacion
    {
        private static IEnumerable<Documento> Lista = new List<Documento>();
        internal static List<Documento> Documentos => Lista.ToList();
        internal static List<T> Registrar<T>(List<T> Documentos) where T : Documento
        {
            Lista = Documentos;
            return Documentos;
        }
    }
}
