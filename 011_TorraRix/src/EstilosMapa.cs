/*
 * Builds Mapsui styles for map features: a point style list with an optional label, and fixed
 * vector styles for polygons and polylines. Each call returns new style objects, so callers can
 * change them without affecting other features. The point method reads its label text from an
 * object argument, while the other two take no input and return the same orange-outlined look,
 * with and without a fill.
 */
using Mapsui.Styles;
using System;
using System.Collections.Generic;

namespace TorraRix
{
    [System.CLSCompliant(false)]

    public class EstilosMapa
    {
        /// <summary>
        /// Objeto is the feature's attached data; a label is added only when it is a string array
        /// whose first element is not empty, otherwise only the symbol is returned.
        /// </summary>
        public static ICollection<IStyle> CrearEstiloPuntoMapa(object Objeto)
        {

            List<IStyle> Estilos = new List<IStyle>();
            // The symbol is drawn at 0.6 scale and shifted by the offset so it does not sit
            // exactly on the point.
            Estilos.Add(new SymbolStyle
            {
                SymbolScale = 0.6,
                SymbolOffset = new Offset(0.6, 0.6, false)
            });
            if (Objeto != null)
            {
                if (Objeto is string[] strings)
                {
                    if (strings.Length >= 1)
                    {
                        // Only the first element is used as label text; any further array elements
                        // are ignored.
                        if (strings[0] != string.Empty)
                            Estilos.Add(new LabelStyle()
                            {
                                Text = strings[0],
                                BackColor = new Brush(Color.Gray),
                                ForeColor = Color.White,
                                Halo = new Pen(Color.Black, 2),
                                MaxWidth = 40,
                                WordWrap = LabelStyle.LineBreakMode.MiddleTruncation,
                                HorizontalAlignment = LabelStyle.HorizontalAlignmentEnum.Right,
                                VerticalAlignment = LabelStyle.VerticalAlignmentEnum.Bottom,

                            });
                    }
                }
            }
            return Estilos;
        }

        /// <summary>
        /// Polygons get a solid fill plus a 2-pixel round-capped orange outline, with the whole
        /// style drawn at 0.7 opacity.
        /// </summary>
        public static IStyle CrearEstiloPoligonoMapa()
        {

            IStyle Estilo = new VectorStyle
            {
                Fill = new Brush(new Color(150, 150, 30, 255)),
                Outline = new Pen
                {
                    Color = Color.Orange,
                    Width = 2,
                    PenStyle = PenStyle.Solid,
                    PenStrokeCap = PenStrokeCap.Round,
                },
                Opacity = 0.7f
            };
            return Estilo;
        }


        /// <summary>
        /// Same outline as the polygon style but without a Fill, since a polyline encloses no area.
        /// </summary>
        public static IStyle CrearEstiloPolilineaMapa()
        {

            IStyle Estilo = new VectorStyle
            {
                Outline = new Pen
                {
                    Color = Color.Orange,
                    Width = 2,
                    PenStyle = PenStyle.Solid,
                    PenStrokeCap = PenStrokeCap.Round,
                },
                Opacity = 0.7f
            };
            return Estilo;
        }




    }
}
