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
		/// These indices match positions in Unidades; reordering or inserting entries there changes
		/// which label each constant selects.
		/// </summary>
		internal const int UnidadMilimetro = 0;
		internal const int UnidadCentimetro = 1;
		internal const int UnidadPulgada = 2;

		/// <summary>
		/// These fields have no initializer here, so they stay null unless another part assigns
		/// them.
		/// </summary>
		internal static readonly List<Marca> Marcas;
		internal static readonly Dictionary<string, Material> Materiales;
		internal static readonly Dictionary<string, Serie> Series;
		internal static readonly Dictionary<string, Espesor> Espesores;
		internal static readonly Dictionary<string, Diametro> Diametros;
		internal static readonly double[][] EHSC;
	}

}
