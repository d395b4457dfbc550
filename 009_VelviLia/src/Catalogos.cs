/*
 * Lists measurement-unit display labels and integer constants that index into them.
 */
using System.Collections.Generic;

namespace VelviLia
{
	public static partial class Catalogos
	{

		private static readonly bool Inicializado = false;

		internal static readonly string[] Unidades = new[]
		{
			"Milímetros [mm]",
			"Centímetros [cm]",
			"Pulgadas [in]"
		};
		/// <summary>
		/// Each constant is a position in Unidades, so reordering that array changes its label.
		/// </summary>
		internal const int UnidadMilimetro = 0;
		internal const int UnidadCentimetro = 1;
		internal const int UnidadPulgada = 2;

	}

}
