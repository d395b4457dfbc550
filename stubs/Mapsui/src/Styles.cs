// Stand-in for Mapsui 2.x (not served by any registry here): the styles the map draws features with.
namespace Mapsui.Styles
{
    public interface IStyle
    {
        double Opacity { get; set; }
        bool Enabled { get; set; }
    }

    public class Style : IStyle
    {
        public double Opacity { get; set; } = 1;
        public bool Enabled { get; set; } = true;
    }

    public class Color
    {
        public Color() { }
        public Color(int red, int green, int blue, int alpha = 255) { R = red; G = green; B = blue; A = alpha; }
        public Color(Color color) : this(color.R, color.G, color.B, color.A) { }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
        public int A { get; set; } = 255;

        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Gray => new Color(128, 128, 128);
        public static Color Orange => new Color(255, 165, 0);
        public static Color Red => new Color(255, 0, 0);

        /// <summary>A colour written "#rrggbb" or "#aarrggbb".</summary>
        public static Color FromString(string color)
        {
            uint value = System.Convert.ToUInt32(color.TrimStart('#'), 16);
            int alpha = color.TrimStart('#').Length > 6 ? (int)(value >> 24) : 255;
            return new Color((int)(value >> 16) & 255, (int)(value >> 8) & 255, (int)value & 255, alpha);
        }
    }

    public class Brush
    {
        public Brush() { }
        public Brush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public enum PenStyle { Solid, Dash, Dot }

    public enum PenStrokeCap { Butt, Round, Square }

    public class Pen
    {
        public Pen() { }
        public Pen(Color color, double width = 1) { Color = color; Width = width; }
        public Color Color { get; set; }
        public double Width { get; set; } = 1;
        public PenStyle PenStyle { get; set; }
        public PenStrokeCap PenStrokeCap { get; set; }
    }

    public class Offset
    {
        public Offset() { }
        public Offset(double x, double y, bool isRelative = false) { X = x; Y = y; IsRelative = isRelative; }
        public double X { get; set; }
        public double Y { get; set; }
        public bool IsRelative { get; set; }
    }

    public class VectorStyle : Style
    {
        public Brush Fill { get; set; }
        public Pen Outline { get; set; }
        public Pen Line { get; set; }
    }

    public class SymbolStyle : VectorStyle
    {
        public double SymbolScale { get; set; } = 1;
        public Offset SymbolOffset { get; set; } = new Offset();
    }

    public class LabelStyle : Style
    {
        public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
        public enum HorizontalAlignmentEnum { Left, Center, Right }
        public enum VerticalAlignmentEnum { Bottom, Center, Top }

        public string Text { get; set; }
        public Brush BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Pen Halo { get; set; }
        public double MaxWidth { get; set; }
        public LineBreakMode WordWrap { get; set; }
        public HorizontalAlignmentEnum HorizontalAlignment { get; set; }
        public VerticalAlignmentEnum VerticalAlignment { get; set; }
    }

    /// <summary>Several styles drawn one over the other, in order.</summary>
    public class StyleCollection : Style, System.Collections.Generic.IEnumerable<IStyle>
    {
        private readonly System.Collections.Generic.List<IStyle> styles = new System.Collections.Generic.List<IStyle>();
        public void Add(IStyle style) => styles.Add(style);
        public System.Collections.Generic.IEnumerator<IStyle> GetEnumerator() => styles.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Mapsui.Styles.Thematics
{
    /// <summary>A style chosen per feature by a function (the map control draws the layer's style).</summary>
    public class ThemeStyle : Style
    {
        public ThemeStyle(System.Func<Mapsui.Providers.IFeature, IStyle> method) { }
    }
}
