/*
 * Holds fixed lists of states and towns, nested by country and then by state, and flattens them
 * into two arrays whose positions are the numbers the service stores. Static fields initialize in
 * textual order, so the flat arrays are built once, after the nested tables they read.
 */
using System.Linq;

namespace BravaRix
{
    /// <summary>
    ///     States and towns of the profile. The service stores a state as its index in States and a
    ///     town as its index in Towns (a town's first place in that list).
    /// </summary>
    internal static class Regions
    {
        /// <summary>
        /// Its only member has the value 0, which indexes both StatesByCountry and TownsByState.
        /// </summary>
        internal enum Countries { Mexico }

        internal static readonly string[][] StatesByCountry =
        {
            new[] { "Aguascalientes", "Baja California", "Baja California Sur", "Campeche", "Chiapas", "Chihuahua", "Ciudad de México", "Coahuila de Zaragoza",
                "Colima", "Durango", "Guanajuato", "Guerrero", "Hidalgo", "Jalisco", "México", "Michoacán de Ocampo", "Morelos", "Nayarit", "Nuevo León",
                "Oaxaca", "Puebla", "Querétaro", "Quintana Roo", "San Luis Potosí", "Sinaloa", "Sonora", "Tabasco", "Tamaulipas", "Tlaxcala",
                "Veracruz de Ignacio de la Llave", "Yucatán", "Zacatecas" }
        };

        /// <summary>
        /// Indexed as [country][state][town]. Each state's inner array must sit at the same
        /// position as that state's name in StatesByCountry, so reordering or inserting in one
        /// table without the other shifts every stored index after that point.
        /// </summary>
        internal static readonly string[][][] TownsByState =
        {
            new[]
            {
                new[] { "Aguascalientes", "Calvillo", "Jesús María" },
                new[] { "Mexicali", "Tijuana", "Ensenada" },
                new[] { "La Paz", "Los Cabos", "Comondú" },
                new[] { "Campeche", "Carmen", "Champotón" },
                new[] { "Tuxtla Gutiérrez", "Tapachula", "San Cristóbal de las Casas" },
                new[] { "Chihuahua", "Juárez", "Cuauhtémoc" },
                new[] { "Cuauhtémoc", "Benito Juárez", "Coyoacán" },
                new[] { "Saltillo", "Torreón", "Monclova" },
                new[] { "Colima", "Manzanillo", "Tecomán" },
                new[] { "Durango", "Gómez Palacio", "Lerdo" },
                new[] { "Guanajuato", "León", "Irapuato", "Celaya" },
                new[] { "Chilpancingo de los Bravo", "Acapulco de Juárez", "Iguala de la Independencia" },
                new[] { "Pachuca de Soto", "Tulancingo de Bravo", "Tula de Allende" },
                new[] { "Guadalajara", "Zapopan", "Puerto Vallarta" },
                new[] { "Toluca", "Ecatepec de Morelos", "Naucalpan de Juárez" },
                new[] { "Morelia", "Uruapan", "Zamora" },
                new[] { "Cuernavaca", "Cuautla", "Jiutepec" },
                new[] { "Tepic", "Bahía de Banderas", "Santiago Ixcuintla" },
                new[] { "Monterrey", "Guadalupe", "San Nicolás de los Garza" },
                new[] { "Oaxaca de Juárez", "Salina Cruz", "Juchitán de Zaragoza" },
                new[] { "Puebla", "Tehuacán", "San Martín Texmelucan" },
                new[] { "Querétaro", "San Juan del Río", "Corregidora" },
                new[] { "Othón P. Blanco", "Benito Juárez", "Cozumel" },
                new[] { "San Luis Potosí", "Ciudad Valles", "Soledad de Graciano Sánchez" },
                new[] { "Culiacán", "Mazatlán", "Ahome" },
                new[] { "Hermosillo", "Cajeme", "Nogales" },
                new[] { "Centro", "Cárdenas", "Comalcalco" },
                new[] { "Victoria", "Reynosa", "Matamoros", "Tampico" },
                new[] { "Tlaxcala", "Apizaco", "Huamantla" },
                new[] { "Xalapa", "Veracruz", "Coatzacoalcos" },
                new[] { "Mérida", "Valladolid", "Progreso" },
                new[] { "Zacatecas", "Fresnillo", "Guadalupe" }
            }
        };

        /// <summary>
        /// Concatenates every country's states; with one country, an index equals the position in
        /// StatesByCountry[0], from Aguascalientes at 0 to Zacatecas at 31.
        /// </summary>
        internal static readonly string[] States = StatesByCountry.SelectMany(Country => Country).ToArray();

        /// <summary>
        /// Towns are numbered straight through, so a town's index depends on the lengths of all
        /// earlier states: Guanajuato (state 10) takes 30 to 33, which moves Guerrero to 34. Names
        /// repeat across states, so by first place Cuauhtémoc is 17 (Chihuahua), not 18 (Ciudad de
        /// México); null state entries are skipped.
        /// </summary>
        internal static readonly string[] Towns = TownsByState.SelectMany(Country => Country).Where(State => State != null).SelectMany(State => State).ToArray();
    }
}
