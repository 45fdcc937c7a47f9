// Stand-in for the Silverlight brushes, colours and fonts that src/ uses (System.Windows.Media).
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            Color c;
            c.A = a;
            c.R = r;
            c.G = g;
            c.B = b;
            return c;
        }
    }

    public static class Colors
    {
        public static Color White
        {
            get { return Color.FromArgb(255, 255, 255, 255); }
        }

        public static Color Transparent
        {
            get { return Color.FromArgb(0, 255, 255, 255); }
        }
    }

    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        /// <summary>
        /// Unlike Silverlight, where SolidColorBrush.Color has a public setter, this stub fixes the
        /// colour at construction.
        /// </summary>
        public Color Color { get; private set; }
    }

    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; private set; }
    }
}

namespace System.Windows.Media.Animation
{
}
