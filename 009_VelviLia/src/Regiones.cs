using System.Collections.Generic;
using System.Linq;

namespace VelviLia
{
    /// <summary>
    /// Nombres de regiones por país (clave 11: los estados de México en el orden de su clave). Las
    /// listas de municipios no están en el proyecto: cada estado tiene la suya vacía.
    /// </summary>
    internal static class Regiones
    {
        internal static readonly Dictionary<int, string[]> Estados = new Dictionary<int, string[]>
        {
            { 11, new[] { "Aguascalientes", "Baja California", "Baja California Sur", "Campeche", "Coahuila", "Colima", "Chiapas", "Chihuahua",
                "Ciudad de México", "Durango", "Guanajuato", "Guerrero", "Hidalgo", "Jalisco", "México", "Michoacán", "Morelos", "Nayarit",
                "Nuevo León", "Oaxaca", "Puebla", "Querétaro", "Quintana Roo", "San Luis Potosí", "Sinaloa", "Sonora", "Tabasco",
                "Tamaulipas", "Tlaxcala", "Veracruz", "Yucatán", "Zacatecas" } }
        };

        internal static readonly Dictionary<int, List<string[]>> Municipios = Estados.ToDictionary(x => x.Key, x => x.Value.Select(e => new string[0]).ToList());
    }
}
