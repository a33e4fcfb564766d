using System;

namespace AcObjectExtensions
{
    internal static class _Double
    {
        #region Vergleichen
        /// <summary>
        /// Vergleicht zwei Zahlen mit Toleranz (wie AutoLISP equal mit fuzz)
        /// </summary>
        /// <param name="_Value">erste Zahl</param>
        /// <param name="_OtherValue">zweite Zahl</param>
        /// <param name="_Tolerance">größte zulässige Abweichung</param>
        /// <returns>true, wenn die Zahlen höchstens um _Tolerance voneinander abweichen</returns>
        internal static bool dtEqual(this double _Value, double _OtherValue, double _Tolerance)
        {
            return Math.Abs(_Value - _OtherValue) <= _Tolerance;
        }
        #endregion
    }
}
