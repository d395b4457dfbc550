using MileLio.SPE.ElementosFisicos;

namespace VelviLia
{
    public partial class Excel
    {
        /// <summary>
        /// Llena la hoja activa con una fila por conexión: nombre, cotas, altura, demanda y presión.
        /// </summary>
        void HojaDeConexion(dynamic App)
        {
            dynamic Hoja = App.ActiveWorkbook.Worksheets[1];
            string[] Titulos = { "Conexión", "Cota de terreno", "Cota piezométrica", "Altura", "Demanda", "Presión" };
            for (int c = 0; c < Titulos.Length; c++) Hoja.Cells[1, c + 1].Value = Titulos[c];
            for (int i = 0; i < SP.Conexiones.Count; i++)
            {
                Conexion C = SP.Conexiones[i];
                object[] Fila = { C.Nombre, C.CotaDeTerreno, C.CotaPiezometrica, C.Altura, C.DemandaBase, C.Presion };
                for (int c = 0; c < Fila.Length; c++) Hoja.Cells[i + 2, c + 1].Value = Fila[c];
            }
        }

        /// <summary>
        /// Llena la segunda hoja con una fila por tubería: nombre, longitud, diámetro, caudal, velocidad y pérdidas.
        /// </summary>
        void HojaDeTuberia(dynamic App)
        {
            dynamic Hoja = App.ActiveWorkbook.Worksheets[2];
            string[] Titulos = { "Tubería", "Longitud", "Diámetro", "Caudal", "Velocidad", "Pérdidas unitarias" };
            for (int c = 0; c < Titulos.Length; c++) Hoja.Cells[1, c + 1].Value = Titulos[c];
            for (int i = 0; i < SP.Tuberias.Count; i++)
            {
                Tuberia T = SP.Tuberias[i];
                object[] Fila = { T.Nombre, T.Longitud, T.Diametro, T.Caudal, T.Velocidad, T.PerdidasUnitarias };
                for (int c = 0; c < Fila.Length; c++) Hoja.Cells[i + 2, c + 1].Value = Fila[c];
            }
        }
    }
}
