using System;
using Teigha.Geometry;

namespace AcObjectExtensions
{
    internal static class _MATH
    {
        #region Schnittpunkt
        /// <summary>
        /// Schnittpunkt der Geraden p1-p2 und p3-p4 in der XY-Ebene (wie AutoLISP inters);
        /// Z wird entlang der ersten Geraden interpoliert.
        /// </summary>
        /// <param name="_p1">Startpunkt der ersten Linie</param>
        /// <param name="_p2">Endpunkt der ersten Linie</param>
        /// <param name="_p3">Startpunkt der zweiten Linie</param>
        /// <param name="_p4">Endpunkt der zweiten Linie</param>
        /// <param name="_NurAufSegmenten">true: nur Schnittpunkte, die auf beiden Segmenten liegen, gelten (sonst Point3d.Origin)</param>
        /// <param name="_Ausserhalb">true, wenn es keinen Schnittpunkt gibt oder er außerhalb eines der beiden Segmente liegt</param>
        /// <param name="_Parallel">true, wenn die Linien parallel sind (oder eine keine Länge hat); dann gibt es keinen Schnittpunkt</param>
        /// <returns>der Schnittpunkt, Point3d.Origin wenn es keinen gibt</returns>
        internal static Point3d dtInters(Point3d _p1, Point3d _p2, Point3d _p3, Point3d _p4, bool _NurAufSegmenten, out bool _Ausserhalb, out bool _Parallel)
        {
            double _dx1 = _p2.X - _p1.X;
            double _dy1 = _p2.Y - _p1.Y;
            double _dx2 = _p4.X - _p3.X;
            double _dy2 = _p4.Y - _p3.Y;
            double _Nenner = _dx1 * _dy2 - _dy1 * _dx2;

            //parallel, wenn das Kreuzprodukt relativ zu den Längen verschwindet
            _Parallel = Math.Abs(_Nenner) <= 1e-10 * Math.Sqrt((_dx1 * _dx1 + _dy1 * _dy1) * (_dx2 * _dx2 + _dy2 * _dy2));
            _Ausserhalb = true;
            if (_Parallel)
                return Point3d.Origin;

            //Parameter des Schnittpunkts auf der ersten (_t) und der zweiten (_u) Linie
            double _t = ((_p3.X - _p1.X) * _dy2 - (_p3.Y - _p1.Y) * _dx2) / _Nenner;
            double _u = ((_p3.X - _p1.X) * _dy1 - (_p3.Y - _p1.Y) * _dx1) / _Nenner;
            _Ausserhalb = _t < 0 || _t > 1 || _u < 0 || _u > 1;
            if (_NurAufSegmenten && _Ausserhalb)
                return Point3d.Origin;

            return new Point3d(_p1.X + _t * _dx1, _p1.Y + _t * _dy1, _p1.Z + _t * (_p2.Z - _p1.Z));
        }
        #endregion
    }
}
