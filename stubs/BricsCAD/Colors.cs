// Stand-in for BricsCAD V14's .NET API (TD_Mgd): namespace Teigha.Colors.
// Colours by AutoCAD colour index only (no true colours, no colour books).

namespace Teigha.Colors
{
    /// <summary>Art der Farbangabe.</summary>
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByAci = 195
    }

    /// <summary>
    /// Farbe nach Farbindex (0 = VonBlock, 256 = VonLayer, 1..255 = ACI).
    /// </summary>
    public sealed class Color
    {
        private Color(ColorMethod _method, short _index)
        {
            ColorMethod = _method;
            ColorIndex = _index;
        }

        /// <summary>Farbe aus Methode und Farbindex.</summary>
        public static Color FromColorIndex(ColorMethod _method, short _index)
        {
            return new Color(_method, _index);
        }

        public ColorMethod ColorMethod { get; private set; }

        public short ColorIndex { get; private set; }

        public override bool Equals(object _obj)
        {
            Color _other = _obj as Color;
            return _other != null && _other.ColorMethod == ColorMethod && _other.ColorIndex == ColorIndex;
        }

        public override int GetHashCode()
        {
            return ((int)ColorMethod << 16) ^ ColorIndex;
        }
    }

    /// <summary>Transparenz (Alpha-Wert).</summary>
    public struct Transparency
    {
        public Transparency(byte _alpha) : this()
        {
            Alpha = _alpha;
        }

        public byte Alpha { get; private set; }
    }
}
