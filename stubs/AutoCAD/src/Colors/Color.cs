// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): true colours, index colours and transparency.
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByLayer = 192, ByBlock = 193, ByColor = 194, ByAci = 195 }

    public sealed class Color
    {
        private Color(ColorMethod method, short index, byte r, byte g, byte b) { ColorMethod = method; ColorIndex = index; Red = r; Green = g; Blue = b; }

        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }

        public static Color FromRgb(byte red, byte green, byte blue) => new Color(ColorMethod.ByColor, NearestIndex(red, green, blue), red, green, blue);

        public static Color FromColor(System.Drawing.Color value) => FromRgb(value.R, value.G, value.B);

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            if (colorMethod == ColorMethod.ByLayer || colorIndex == 256) return new Color(ColorMethod.ByLayer, 256, 255, 255, 255);
            if (colorMethod == ColorMethod.ByBlock || colorIndex == 0) return new Color(ColorMethod.ByBlock, 0, 255, 255, 255);
            var c = IndexToRgb(colorIndex);
            return new Color(ColorMethod.ByAci, colorIndex, c.R, c.G, c.B);
        }

        public System.Drawing.Color ColorValue => System.Drawing.Color.FromArgb(Red, Green, Blue);

        public override string ToString() => ColorMethod == ColorMethod.ByLayer ? "BYLAYER" : ColorMethod == ColorMethod.ByBlock ? "BYBLOCK" : ColorMethod == ColorMethod.ByAci ? ColorIndex.ToString() : Red + "," + Green + "," + Blue;

        public override bool Equals(object obj) => obj is Color c && c.ColorMethod == ColorMethod && c.ColorIndex == ColorIndex && c.Red == Red && c.Green == Green && c.Blue == Blue;
        public override int GetHashCode() => ((int)ColorMethod << 24) ^ (Red << 16) ^ (Green << 8) ^ Blue;

        /// <summary>RGB of an AutoCAD colour index (1-255): the 9 standard colours, the hue wheel 10-249 and the greys 250-255.</summary>
        internal static System.Drawing.Color IndexToRgb(int index)
        {
            switch (index)
            {
                case 1: return System.Drawing.Color.FromArgb(255, 0, 0);
                case 2: return System.Drawing.Color.FromArgb(255, 255, 0);
                case 3: return System.Drawing.Color.FromArgb(0, 255, 0);
                case 4: return System.Drawing.Color.FromArgb(0, 255, 255);
                case 5: return System.Drawing.Color.FromArgb(0, 0, 255);
                case 6: return System.Drawing.Color.FromArgb(255, 0, 255);
                case 7: return System.Drawing.Color.FromArgb(255, 255, 255);
                case 8: return System.Drawing.Color.FromArgb(128, 128, 128);
                case 9: return System.Drawing.Color.FromArgb(192, 192, 192);
            }
            // The greys here are spaced evenly from 51 to 255 (index 251 gives 92), while
            // AutoCAD's colour table has fixed grey values that are not evenly spaced. The RGB for
            // these indexes therefore differs from AutoCAD's.
            if (index >= 250 && index <= 255)
            {
                var g = (int)Math.Round(51 + (index - 250) * (204.0 / 5));
                return System.Drawing.Color.FromArgb(g, g, g);
            }
            if (index < 10 || index > 249) return System.Drawing.Color.FromArgb(255, 255, 255);
            double hue = (index / 10 - 1) * 15;
            int row = index % 10;
            double[] value = { 1, 1, 0.8, 0.8, 0.6, 0.6, 0.5, 0.5, 0.3, 0.3 };
            double sat = row % 2 == 0 ? 1 : 0.5;
            return Hsv(hue, sat, value[row]);
        }

        private static System.Drawing.Color Hsv(double h, double s, double v)
        {
            double c = v * s, x = c * (1 - Math.Abs(h / 60 % 2 - 1)), m = v - c;
            double r = 0, g = 0, b = 0;
            if (h < 60) { r = c; g = x; } else if (h < 120) { r = x; g = c; } else if (h < 180) { g = c; b = x; }
            else if (h < 240) { g = x; b = c; } else if (h < 300) { r = x; b = c; } else { r = c; b = x; }
            return System.Drawing.Color.FromArgb((int)Math.Round((r + m) * 255), (int)Math.Round((g + m) * 255), (int)Math.Round((b + m) * 255));
        }

        internal static short NearestIndex(byte r, byte g, byte b)
        {
            short best = 7; double bd = double.MaxValue;
            for (short i = 1; i <= 255; i++)
            {
                var c = IndexToRgb(i);
                double d = (c.R - r) * (c.R - r) + (c.G - g) * (c.G - g) + (c.B - b) * (c.B - b);
                if (d < bd) { bd = d; best = i; }
            }
            return best;
        }
    }

    public enum TransparencyMethod { ByLayer = 0, ByAlpha = 2 }

    public struct Transparency
    {
        public Transparency(byte alpha) { Alpha = alpha; TransparencyMethod = TransparencyMethod.ByAlpha; }
        public Transparency(TransparencyMethod transparencyMethod) { Alpha = 255; TransparencyMethod = transparencyMethod; }
        public byte Alpha { get; }
        public TransparencyMethod TransparencyMethod { get; }
        public static bool operator ==(Transparency a, Transparency b) => a.Alpha == b.Alpha && a.TransparencyMethod == b.TransparencyMethod;
        public static bool operator !=(Transparency a, Transparency b) => !(a == b);
        public override bool Equals(object obj) => obj is Transparency t && this == t;
        public override int GetHashCode() => Alpha ^ ((int)TransparencyMethod << 8);
    }
}
