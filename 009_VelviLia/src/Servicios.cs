using MileLio.SPE.ElementosFisicos;
using System.Collections.Generic;

namespace VelviLia
{
    internal static class Servicios
    {
        /// <summary>
        /// La subida del proyecto al servicio web no está en el proyecto (ni su dirección): solo lo avisa.
        /// </summary>
        internal static void SubirProyecto(Sistema Sistema, List<string> Materiales)
        {
            Dreambuild.AutoCAD.Interaction.WriteLine("No se subió el proyecto [" + Sistema.Nombre + "]: servicio no disponible.");
        }
    }
}
