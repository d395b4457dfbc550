/*
 * Measures the widest rendered width of a set of MText strings, so that a table's columns can be
 * sized, and formats decimal degrees as degree-minute-second text. Each measuring method builds
 * temporary MText objects with a shared height and text style, takes the largest ActualWidth, and
 * then disposes every object before returning. The objects are never added to a drawing database,
 * so no transaction is needed to call these methods.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorraRix
{
	public class CuadroExtensiones
    {

		/// <summary>
		/// Both strings of every pair are measured, plus the fixed word "Inicial", so the result
		/// also covers that label; because "Inicial" is always added, the list is never empty and
		/// Max cannot throw.
		/// </summary>
		internal static double ObtenerTamañoTextoMaximoTramos(List<Tuple<string, string>> Tramos, double Tamaño, ObjectId ObjectId)
		{
            List<MText> Textos = new List<MText>();
			foreach(var Tramo in Tramos)
			{
                MText text = new MText
                {
                    Contents = Tramo.Item1,
                    TextHeight = Tamaño,
                    TextStyleId = ObjectId
                };
                Textos.Add(text);

                MText text2 = new MText
                {
                    Contents = Tramo.Item2,
                    TextHeight = Tamaño,
                    TextStyleId = ObjectId
                };
                Textos.Add(text2);
            }

            MText TextoInicial = new MText
            {
                Contents = "Inicial",
                TextHeight = Tamaño,
                TextStyleId = ObjectId
            };
            Textos.Add(TextoInicial);

            // ActualWidth is the rendered width under the given height and style, not a character
            // count.
            double Max = Textos.Max(x => x.ActualWidth);
            // The MText objects are only used for measuring, so each is disposed here to release
            // it once the width is known.
            foreach (var Texto in Textos)
                Texto.Dispose();
			return Max;
		}


        public static string ConvertToDMSfromDecDeg(double MyValue)
        {
            string TheDeg;

            // The value is rounded to whole seconds first, e.g. 12.5 gives 45000 s, then 12°,
            // remainder 1800 s, so 30' and 0".
            int TempSecs = (int)Math.Round(MyValue * 3600);
            int TempDeg = TempSecs / 3600;
            // Math.Abs keeps minutes and seconds non-negative, so only the degree part carries a
            // minus sign.
            TempSecs = Math.Abs(TempSecs % 3600);
            int TempMins = TempSecs / 60;
            TempSecs %= 60;
            TheDeg = TempDeg.ToString() + "°, " + TempMins.ToString() + "', " + TempSecs.ToString() + "\"";
            return TheDeg;


        }

        internal static double ObtenerTamañoTextoMaximoRumbos(List<string> Rumbos, double Tamaño, ObjectId ObjectId)
        {
            List<MText> Textos = new List<MText>();
            foreach (var Tramo in Rumbos)
            {
                MText text = new MText
                {
                    Contents = Tramo,
                    TextHeight = Tamaño,
                    TextStyleId = ObjectId
                };
                Textos.Add(text);

             
            }


            // Unlike the pairs version, nothing else is added, so an empty Rumbos list makes Max
            // throw InvalidOperationException.
            double Max = Textos.Max(x => x.ActualWidth);
            foreach (var Texto in Textos)
                Texto.Dispose();
            return Max;
        }

    }



}
