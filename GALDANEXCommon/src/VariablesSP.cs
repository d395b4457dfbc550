/*
 * Holds read-only tables for the pressurized-systems module and turns engine codes into message
 * texts. MsgWarning and MsgError both go through Texto, each passing its own dictionary, so a code
 * is looked up only in the table of its own kind.
 */
using System.Collections.Generic;

namespace GALDANEXCommon
{
    /// <summary>
    /// Fixed values of the pressurized-systems module: the keywords the hydraulic engine takes for
    /// pump and valve states, the values the network review can show (both lists start with
    /// "Ocultar" at the same position; in the order of the review form's lists), and the texts of the engine's warning (1-6) and error
    /// (100 and up) codes.
    /// </summary>
    public static class VariablesSP
    {
        /// <summary>
        /// readonly fixes only the array reference, so callers can still overwrite elements, and
        /// that would change the values for every user of this class.
        /// </summary>
        public static readonly string[] EPA_ESTADOS_BOMBAS = { "OPEN", "CLOSED" };

        public static readonly string[] EPA_ESTADOS_VALVULAS = { "OPEN", "CLOSED", "NONE" };

        /// <summary>
        /// Eight entries, matched by position to the review form's list, so reordering or inserting
        /// here shifts what each position of that list means.
        /// </summary>
        public static readonly string[] REV_Nodos = { "Ocultar", "Cota", "Demanda Base", "Calidad Inicial", "Demanda", "Altura", "Presión", "Calidad" };

        public static readonly string[] REV_Tramos = { "Ocultar", "Longitud", "Diametro", "Rugosidad", "Caudal", "Velocidad", "Perdidas Unitarias.", "Calidad" };

        /// <summary>
        /// Only codes 1 to 6 are keys, so any other number given to MsgWarning gets the fallback
        /// text.
        /// </summary>
        private static readonly Dictionary<int, string> Advertencias = new Dictionary<int, string>
        {
            [1] = "Sistema hidráulicamente desequilibrado: no se alcanzó la convergencia en el número de iteraciones permitido.",
            [2] = "Sistema posiblemente inestable: la convergencia sólo se alcanzó fijando el estado de todas las líneas.",
            [3] = "Sistema desconectado: uno o más nodos con demanda quedaron sin conexión con las fuentes.",
            [4] = "Las bombas no pueden dar el caudal o la altura pedidos.",
            [5] = "Las válvulas no pueden dar el caudal pedido.",
            [6] = "El sistema tiene presiones negativas.",
        };

        /// <summary>
        /// The codes are sparse (201 is absent, for example), and every missing code gets the
        /// fallback text rather than an exception.
        /// </summary>
        private static readonly Dictionary<int, string> Errores = new Dictionary<int, string>
        {
            [101] = "Memoria insuficiente.",
            [102] = "No hay datos de red para analizar.",
            [103] = "El análisis hidráulico no fue iniciado.",
            [104] = "No hay resultados hidráulicos.",
            [110] = "No se pueden resolver las ecuaciones hidráulicas de la red.",
            [200] = "Se detectaron uno o más errores en los datos de entrada.",
            [202] = "Valor numérico no válido.",
            [203] = "Nodo no definido.",
            [204] = "Línea no definida.",
            [205] = "Patrón de tiempo no definido.",
            [206] = "Curva no definida.",
            [207] = "Se intentó controlar una válvula de retención.",
            [223] = "No hay suficientes nodos en la red.",
            [224] = "No hay depósitos ni embalses en la red.",
            [233] = "Un nodo no está conectado a ninguna línea.",
            [240] = "Fuente no definida.",
            [241] = "Control no definido.",
            [250] = "Formato de función no válido.",
            [251] = "Código de parámetro no válido.",
            [301] = "Los archivos tienen el mismo nombre.",
            [302] = "No se puede abrir el archivo de entrada.",
            [303] = "No se puede abrir el archivo de informe.",
            [304] = "No se puede abrir el archivo de resultados.",
            [305] = "No se puede abrir el archivo temporal hidráulico.",
            [308] = "No se pueden guardar los resultados en el archivo.",
            [309] = "No se pueden escribir los resultados en el informe.",
        };

        /// <summary>
        /// When ConCodigo is set, the code is put first in brackets; then comes the table text, or
        /// "Código sin descripción." if the code is not a key. For example, MsgError(302, true)
        /// gives "[302] No se puede abrir el archivo de entrada.", and MsgWarning(9, false) gives
        /// only the fallback.
        /// </summary>
        private static string Texto(Dictionary<int, string> Textos, int Codigo, bool ConCodigo) =>
            (ConCodigo ? "[" + Codigo + "] " : "") + (Textos.TryGetValue(Codigo, out string t) ? t : "Código sin descripción.");

        public static string MsgWarning(int Codigo, bool ConCodigo) => Texto(Advertencias, Codigo, ConCodigo);

        public static string MsgError(int Codigo, bool ConCodigo) => Texto(Errores, Codigo, ConCodigo);
    }
}
