using Teigha.Geometry;

namespace AcObjectExtensions
{
    internal static class _Point
    {
        #region Vergleichen und Umwandeln
        /// <summary>
        /// Prüft, ob zwei Punkte innerhalb der Toleranz gleich sind
        /// </summary>
        /// <param name="_Point">erster Punkt</param>
        /// <param name="_OtherPoint">zweiter Punkt</param>
        /// <param name="_Tolerance">größter zulässiger Abstand</param>
        /// <returns>true, wenn der Abstand der Punkte höchstens _Tolerance beträgt</returns>
        internal static bool dtIsEqualTo(this Point3d _Point, Point3d _OtherPoint, double _Tolerance)
        {
            return _Point.DistanceTo(_OtherPoint) <= _Tolerance;
        }
        /// <summary>
        /// Wandelt einen Point3d in einen Point2d um (Z entfällt)
        /// </summary>
        /// <param name="_Point"></param>
        /// <returns></returns>
        internal static Point2d dtToPoint2d(this Point3d _Point)
        {
            return new Point2d(_Point.X, _Point.Y);
        }
        /// <summary>
        /// Wandelt einen Point2d in einen Point3d um, wobei Z = 0 gesetzt wird
        /// </summary>
        /// <param name="_Point"></param>
        /// <returns></returns>
        internal static Point3d dtToPoint3d(this Point2d _Point)
        {
            return new Point3d(_Point.X, _Point.Y, 0);
        }
        #endregion

        #region Punkt im Polygon
        /// <summary>
        /// Liefert als Ergebnis, ob der Punkt (in XY) innerhalb der Punktkollektion (als Polygonregion) liegt.
        /// </summary>
        /// <param name="_Point">Zu prüfender Punkt</param>
        /// <param name="_PointCollection">Polygonregion, der Schluss vom letzten zum ersten Punkt ist implizit</param>
        /// <returns></returns>
        internal static bool dtIsInside(this Point3d _Point, Point3dCollection _PointCollection)
        {
            double[] _XCoos, _YCoos;
            _PointCollection.dtToCoordinatenListe(out _XCoos, out _YCoos);
            return dtIsInside(_Point.X, _Point.Y, _XCoos, _YCoos);
        }
        /// <summary>
        /// Liefert als Ergebnis, ob der Punkt (in XY) innerhalb der Punktkollektion (als Polygonregion) liegt.
        /// </summary>
        /// <param name="_Point">Zu prüfender Punkt</param>
        /// <param name="_PointCollection">Polygonregion, der Schluss vom letzten zum ersten Punkt ist implizit</param>
        /// <returns></returns>
        internal static bool dtIsInside(this Point3d _Point, Point2dCollection _PointCollection)
        {
            double[] _XCoos, _YCoos;
            _PointCollection.dtToCoordinatenListe(out _XCoos, out _YCoos);
            return dtIsInside(_Point.X, _Point.Y, _XCoos, _YCoos);
        }
        /// <summary>
        /// Liefert als Ergebnis, ob der Punkt innerhalb der Punktkollektion (in XY, als Polygonregion) liegt.
        /// </summary>
        /// <param name="_Point">Zu prüfender Punkt</param>
        /// <param name="_PointCollection">Polygonregion, der Schluss vom letzten zum ersten Punkt ist implizit</param>
        /// <returns></returns>
        internal static bool dtIsInside(this Point2d _Point, Point3dCollection _PointCollection)
        {
            double[] _XCoos, _YCoos;
            _PointCollection.dtToCoordinatenListe(out _XCoos, out _YCoos);
            return dtIsInside(_Point.X, _Point.Y, _XCoos, _YCoos);
        }
        /// <summary>
        /// Liefert als Ergebnis, ob der Punkt innerhalb der Punktkollektion (als Polygonregion) liegt.
        /// </summary>
        /// <param name="_Point">Zu prüfender Punkt</param>
        /// <param name="_PointCollection">Polygonregion, der Schluss vom letzten zum ersten Punkt ist implizit</param>
        /// <returns></returns>
        internal static bool dtIsInside(this Point2d _Point, Point2dCollection _PointCollection)
        {
            double[] _XCoos, _YCoos;
            _PointCollection.dtToCoordinatenListe(out _XCoos, out _YCoos);
            return dtIsInside(_Point.X, _Point.Y, _XCoos, _YCoos);
        }
        /// <summary>
        /// Strahlverfahren (gerade/ungerade Regel): zählt, wie oft ein Strahl vom Punkt in +X-Richtung
        /// die Kanten des Polygons kreuzt. Punkte genau auf dem Rand gelten nicht sicher als innen.
        /// </summary>
        private static bool dtIsInside(double _X, double _Y, double[] _XCoos, double[] _YCoos)
        {
            bool _Inside = false;
            for (int i = 0, j = _XCoos.Length - 1; i < _XCoos.Length; j = i++)
            {
                if ((_YCoos[i] > _Y) != (_YCoos[j] > _Y)
                    && _X < (_XCoos[j] - _XCoos[i]) * (_Y - _YCoos[i]) / (_YCoos[j] - _YCoos[i]) + _XCoos[i])
                {
                    _Inside = !_Inside;
                }
            }
            return _Inside;
        }
        #endregion
    }
}
