using Teigha.DatabaseServices;
using Teigha.Geometry;
using System.Collections.Generic;
using System.Linq;
using System;

namespace AcObjectExtensions
{
    internal static class _PointCollection
    {
        /// <summary>
        /// Erstellt aus einer Point3dCollection eine Point2dCollection
        /// </summary>
        /// <param name="_PointCollection">Point3dCollection</param>
        /// <returns></returns>
        internal static Point2dCollection dtToPoint2dCollection(this Point3dCollection _PointCollection)
        {
            Point2dCollection _p2dc = new Point2dCollection();
            foreach (Point3d p3d in _PointCollection)
            {
                _p2dc.Add(new Point2d(p3d.X, p3d.Y));
            }
            return _p2dc;
        }
        /// <summary>
        /// Erstellt aus einer Point2dCollection eine Point3dCollection,
        /// wobei Z = 0 gesetzt wird.
        /// </summary>
        /// <param name="_PointCollection">Point2dCollection</param>
        /// <returns></returns>
        internal static Point3dCollection dtToPoint3dCollection(this Point2dCollection _PointCollection)
        {
            Point3dCollection _p3dc = new Point3dCollection();
            foreach (Point2d p2d in _PointCollection)
            {
                _p3dc.Add(new Point3d(p2d.X, p2d.Y, 0));
            }
            return _p3dc;
        }
        /// <summary>
        /// Erstellt nur die Koordinatenlisten der Point3dCollection und liefert
        /// die einzelne Listen zurück.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <param name="_XCoos"></param>
        /// <param name="_YCoos"></param>
        /// <param name="_ZCoos"></param>
        internal static void dtToCoordinatenListe(this Point3dCollection _PointCollection, out double[] _XCoos, out double[] _YCoos, out double[] _ZCoos)
        {
            _XCoos = new double[_PointCollection.Count];
            _YCoos = new double[_PointCollection.Count];
            _ZCoos = new double[_PointCollection.Count];
            int ii = 0;
            foreach (Point3d p3d in _PointCollection)
            {
                _XCoos[ii] = p3d.X;
                _YCoos[ii] = p3d.Y;
                _ZCoos[ii] = p3d.Z;
                ii++;
            }
        }
        /// <summary>
        /// Erstellt nur die Koordinatenlisten der Point3dCollection und liefert
        /// die einzelne Listen zurück.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <param name="_XCoos"></param>
        /// <param name="_YCoos"></param>
        internal static void dtToCoordinatenListe(this Point3dCollection _PointCollection, out double[] _XCoos, out double[] _YCoos)
        {
            _XCoos = new double[_PointCollection.Count];
            _YCoos = new double[_PointCollection.Count];
            int ii = 0;
            foreach (Point3d p3d in _PointCollection)
            {
                _XCoos[ii] = p3d.X;
                _YCoos[ii] = p3d.Y;
                ii++;
            }
        }
        /// <summary>
        /// Erstellt nur die Koordinatenlisten der Point2dCollection und liefert
        /// die einzelne Listen zurück.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <param name="_XCoos"></param>
        /// <param name="_YCoos"></param>
        internal static void dtToCoordinatenListe(this Point2dCollection _PointCollection, out double[] _XCoos, out double[] _YCoos)
        {
            _XCoos = new double[_PointCollection.Count];
            _YCoos = new double[_PointCollection.Count];
            int ii = 0;
            foreach (Point2d p2d in _PointCollection)
            {
                _XCoos[ii] = p2d.X;
                _YCoos[ii] = p2d.Y;
                ii++;
            }
        }

        /// <summary>
        /// Liefert als Ergebnis, ob der Punkt in der Punktkollektion (als Polygonregion)
        /// enthalten ist.
        /// </summary>
        /// <param name="_PointCollection">Polygonregion</param>
        /// <param name="_Point">Zu prüfender Punkt</param>
        /// <returns></returns>
        internal static bool dtPointIsInside(this Point3dCollection _PointCollection, Point3d _Point)
        {
            return _Point.dtIsInside(_PointCollection);
        }
        /// <summary>
        /// Liefert als Ergebnis, ob der Punkt in der Punktkollektion (als Polygonregion)
        /// enthalten ist.
        /// </summary>
        /// <param name="_PointCollection">Polygonregion</param>
        /// <param name="_Point">Zu prüfender Punkt</param>
        /// <returns></returns>
        internal static bool dtPointIsInside(this Point2dCollection _PointCollection, Point3d _Point)
        {
            return _Point.dtIsInside(_PointCollection);
        }
        /// <summary>
        /// Liefert als Ergebnis, ob der Punkt in der Punktkollektion (als Polygonregion)
        /// enthalten ist.
        /// </summary>
        /// <param name="_PointCollection">Polygonregion</param>
        /// <param name="_Point">Zu prüfender Punkt</param>
        /// <returns></returns>
        internal static bool dtPointIsInside(this Point3dCollection _PointCollection, Point2d _Point)
        {
            return _Point.dtIsInside(_PointCollection);
        }
        /// <summary>
        /// Liefert als Ergebnis, ob der Punkt in der Punktkollektion (als Polygonregion)
        /// enthalten ist.
        /// </summary>
        /// <param name="_PointCollection">Polygonregion</param>
        /// <param name="_Point">Zu prüfender Punkt</param>
        /// <returns></returns>
        internal static bool dtPointIsInside(this Point2dCollection _PointCollection, Point2d _Point)
        {
            return _Point.dtIsInside(_PointCollection);
        }

        #region Erstellen closePolylineAus Punktliste
        /// <summary>
        /// Erstellt ein geschlossenes Polygon aus einer Punktliste
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <returns></returns>
        internal static Polyline2d dtCreatePolyline2dBy(this Point3dCollection _PointCollection)
        {
            DoubleCollection _bulges = new DoubleCollection();
            foreach (Point3d pt3d in _PointCollection)
            {
                _bulges.Add(0);
            }
            return new Polyline2d(Poly2dType.SimplePoly, _PointCollection, 0, true, 0, 0, _bulges);
        }
        /// <summary>
        /// Erstellt ein Polygon aus einer Punktliste
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <param name="_Closing"></param>
        /// <returns></returns>
        internal static Polyline2d dtCreatePolyline2dBy(this Point3dCollection _PointCollection, bool _Closing)
        {
            DoubleCollection _bulges = new DoubleCollection();
            foreach (Point3d pt3d in _PointCollection)
            {
                _bulges.Add(0);
            }
            return new Polyline2d(Poly2dType.SimplePoly, _PointCollection, 0, _Closing, 0, 0, _bulges);
        }

        /// <summary>
        /// Erstellt ein Polygon aus einer Punktliste, der angegebenen Eigenschaften
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <param name="_Closing"></param>
        /// <returns></returns>
        internal static Polyline3d dtCreatePolyline3dBy(this Point3dCollection _PointCollection, bool _Closing)
        {
            return new Polyline3d(Poly3dType.SimplePoly, _PointCollection, _Closing);
        }
        /// <summary>
        /// Erstellt eine ungechlossene Polyline aus der Punktliste.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <returns></returns>
        internal static Polyline dtCreatePolylineBy(this Point3dCollection _PointCollection)
        {
            Point2dCollection _p2dc = new Point2dCollection();
            DoubleCollection _bulges = new DoubleCollection();
            foreach (Point3d pt3d in _PointCollection)
            {
                _bulges.Add(0);
                _p2dc.Add(pt3d.dtToPoint2d());
            }
            return _p2dc.dtCreatePolylineBy(_bulges, false);
        }
        /// <summary>
        /// Erstellt eine ungechlossene Polyline aus der Punktliste.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <returns></returns>
        internal static Polyline dtCreatePolylineBy(this Point2dCollection _PointCollection)
        {
            DoubleCollection _bulges = new DoubleCollection();
            foreach (Point2d _p in _PointCollection)
            {
                _bulges.Add(0);
            }
            return _PointCollection.dtCreatePolylineBy(_bulges, false);
        }

        /// <summary>
        /// Erstellt ein Polygone mit den angegebenen Eigenschaften aus der Punktliste.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <returns></returns>
        internal static Polyline dtCreatePolylineBy(this Point3dCollection _PointCollection, bool _Closing)
        {
            Point2dCollection _p2dc = new Point2dCollection();
            DoubleCollection _bulges = new DoubleCollection();
            foreach (Point3d pt3d in _PointCollection)
            {
                _bulges.Add(0);
                _p2dc.Add(pt3d.dtToPoint2d());
            }
            return _p2dc.dtCreatePolylineBy(_bulges, _Closing);
        }
        /// <summary>
        /// Erstellt ein Polygone mit den angegebenen Eigenschaften aus der Punktliste.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <returns></returns>
        internal static Polyline dtCreatePolylineBy(this Point2dCollection _PointCollection, bool _Closing)
        {
            DoubleCollection _bulges = new DoubleCollection();
            foreach (Point2d _p in _PointCollection)
            {
                _bulges.Add(0);
            }
            return _PointCollection.dtCreatePolylineBy(_bulges, _Closing);
        }
        /// <summary>
        /// Erstellt ein Polygon aus der Punktliste mit den angegebenen Eigenschaften.
        /// Bulges treten hier Z-Wertig auf.
        /// Der Justsierung bei der Polylinie ist dann die XY-Ebene.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <param name="_bulges"></param>
        /// <param name="_Closing"></param>
        /// <returns></returns>
        internal static Polyline dtCreatePolylineBy(this Point3dCollection _PointCollection, DoubleCollection _bulges, bool _Closing)
        {
            Point2dCollection _p2dc = new Point2dCollection();
            foreach (Point3d pt3d in _PointCollection)
            {
                _p2dc.Add(pt3d.dtToPoint2d());
            }
            return _p2dc.dtCreatePolylineBy(_bulges, _Closing);
        }
        /// <summary>
        /// Erstellt ein Polygon aus der Punktliste mit den angegebenen Eigenschaften.
        /// Bulges treten hier Z-Wertig auf.
        /// Der Justsierung bei der Polylinie ist dann die XY-Ebene.
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <param name="_bulges"></param>
        /// <param name="_Closing"></param>
        /// <returns></returns>
        internal static Polyline dtCreatePolylineBy(this Point2dCollection _PointCollection, DoubleCollection _bulges, bool _Closing)
        {
            Polyline _pl = new Polyline();
            for (int ii = 0; ii < _PointCollection.Count; ii++)
            {
                _pl.AddVertexAt(ii, _PointCollection[ii], _bulges[ii], 0, 0);
            }
            _pl.Closed = _Closing;
            return _pl;
        }
        #endregion

        /// <summary>
        /// Konvertiert die Point3dCollection in eine Liste non Point3d
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <returns></returns>
        internal static List<Point3d> dtToList(this Point3dCollection _PointCollection)
        {
            List<Point3d> _plist = new List<Point3d>();
            foreach (Point3d pt3d in _PointCollection)
            {
                _plist.Add(pt3d);
            }
            return _plist;
        }
        /// <summary>
        /// Konvertiert die Point2dCollection in eine Liste non Point2d
        /// </summary>
        /// <param name="_PointCollection"></param>
        /// <returns></returns>
        internal static List<Point2d> dtToList(this Point2dCollection _PointCollection)
        {
            List<Point2d> _plist = new List<Point2d>();
            foreach (Point2d pt2d in _PointCollection)
            {
                _plist.Add(pt2d);
            }
            return _plist;
        }

        /// <summary>
        /// Konvertiert eine Liste von Point3d in eine Point3dCollection.
        /// </summary>
        /// <param name="_plist"></param>
        /// <returns></returns>
        internal static Point3dCollection dtToPoint3dCollection(this List<Point3d> _plist)
        {
            Point3dCollection p3dC = new Point3dCollection();
            foreach (Point3d pt3d in _plist)
            {
                p3dC.Add(pt3d);
            }
            return p3dC;
        }
        /// <summary>
        /// Konvertiert eine Liste von Point2d in eine Point2dCollection.
        /// </summary>
        /// <param name="_plist"></param>
        /// <returns></returns>
        internal static Point2dCollection dtToPoint2dCollection(this List<Point2d> _plist)
        {
            Point2dCollection p2dC = new Point2dCollection();
            foreach (Point2d pt2d in _plist)
            {
                p2dC.Add(pt2d);
            }
            return p2dC;
        }

        /// <summary>
        /// Erstellt eine neue Kollektion an Punkten, aus der ursprünlichen Liste, in der alle anfänglichen
        /// Duplikate entfernt sind.<br></br>
        /// Liefert die Liste ohne doppelte anfängliche Punkte zurück.
        /// </summary>
        /// <param name="_pcs"></param>
        /// <returns></returns>
        internal static Point3dCollection dtRemoveDuplicates(this Point3dCollection _pcs)
        {
            Point3dCollection _p3c = new Point3dCollection();
            foreach (Point3d pt3d in _pcs)
            {
                if (_p3c.Count == 0)
                {
                    _p3c.Add(pt3d);
                }
                else
                {
                    if (_p3c[_p3c.Count - 1].dtIsEqualTo(pt3d, 5e-06))
                    {
						// Punkt ist gleich dem angefänglichsten
                    }
                    else
                    {
						// Wird nicht vom vorherigen überdeckt.
                        _p3c.Add(pt3d);
                    }
                }
            }
            return _p3c;
        }
        /// <summary>
        /// Erstellt eine neue Kollektion an Punkten, aus der ursprünlichen Liste, in der alle anfänglichen
        /// Duplikate entfernt sind.<br></br>
        /// Ist _AuchWennNichtAufeinanderFolgend == true, dann werden auch false die Duplikate gelöscht,
        /// das ursprüngliche Original bleibt erhalten.
        /// Liefert die Liste ohne doppelte anfängliche Punkte zurück.
        /// </summary>
        /// <param name="_pcs"></param>
        /// <param name="_AuchWennNichtAufeinanderFolgend"></param>
        /// <returns></returns>
        internal static Point3dCollection dtRemoveDuplicates(this Point3dCollection _pcs, bool _AuchWennNichtAufeinanderFolgend)
        {
            Point3dCollection _p3c = new Point3dCollection();
            foreach (Point3d pt3d in _pcs)
            {
                if (_p3c.Count == 0)
                {
                    _p3c.Add(pt3d);
                }
                else
                {
                    if (!_AuchWennNichtAufeinanderFolgend)
                    {
                        if (_p3c[_p3c.Count - 1].dtIsEqualTo(pt3d, 5e-06))
                        {
                            // Punkt ist gleich dem angefänglichsten
                        }
                        else
                        {
							// Wird nicht vom vorherigen überdeckt.
                            _p3c.Add(pt3d);
                        }
                    }
                    else
                    {
						// Prüfe, ob ein Duplikat vorliegt
						bool _isDuplicate = false;
                        foreach (Point3d _p in _p3c)
                        {
                            if (_p.dtIsEqualTo(pt3d, 5e-06))
                            {
                                _isDuplicate = true;
                                break;
                            }
                        }
                        if (!_isDuplicate)
                        {
                            _p3c.Add(pt3d);
                        }
                    }
                }
            }
            return _p3c;
        }
        /// <summary>
        /// Evaluiert, ob die eingegebenen Punkte im Uhrzeigersinn angegeben sind. 
        /// Hinweis: Nullpadded sind erforderlich. Maybe nicht.
        /// </summary>
        /// <param name="_p2c"></param>
        /// <returns></returns>
        internal static bool dtIsClockwise(this Point2dCollection _p2c)
        {
            return GetIsClockwise(_p2c.dtToPoint3dCollection().dtToList());
        }
        /// <summary>
        /// Evaluiert, ob die eingegebenen Punkte im Uhrzeigersinn angegeben sind.
        /// Hinweis: Nullpadded sind erforderlich. Maybe nicht.
        /// </summary>
        /// <param name="_p3c"></param>
        /// <returns></returns>
        internal static bool dtIsClockwise(this Point3dCollection _p3c)
        {
            return GetIsClockwise(_p3c.dtToList());
        }
        /// <summary>
        /// Evaluiert, ob die eingegebenen Punkte im Uhrzeigersinn angegeben sind. 
        /// Hinweis: Nullpadded sind erforderlich. Maybe nicht.
        /// </summary>
        /// <param name="_points"></param>
        /// <returns></returns>
        internal static bool GetIsClockwise(List<Point3d> _points)
        {
            // Empiricals toleranzen
            if (_points[0].dtIsEqualTo(_points[_points.Count - 1], 0.000001))
            {
            }
            else
            {
                _points.Add(_points[0]);
            }
            List<Vector3d> _edgeVectors = new List<Vector3d>();
            Boolean _clockwise = true;
            float _pi2 = (float)(2 * Math.PI);
            int _pointCount = _points.Count;
            if (_points[0] != _points[_pointCount - 1]) _pointCount++;
            Point3d[] _points2 = new Point3d[_pointCount];
            _points.CopyTo(_points2);
            if (_pointCount != _points.Count) _points2[_pointCount - 1] = _points2[0];
            for (int ii = 0; ii < _pointCount - 1; ii++)
            {
                Point3d _point1 = _points2[ii];
                Point3d _point2 = _points2[ii + 1];
                _edgeVectors.Add(_point1.GetVectorTo(_point2));
            }
            int _numberOfEdgeVectors = _edgeVectors.Count;

            float _totalTurnsAngle = 0;

            for (int ii = 0; ii < _edgeVectors.Count; ii++)
            {
                float _turnAngle = (float)_edgeVectors[ii].GetAngleTo(_edgeVectors[(ii + 1) % _numberOfEdgeVectors]);
                Vector3d _cross = _edgeVectors[ii].CrossProduct(_edgeVectors[(ii + 1) % _numberOfEdgeVectors]);
                if (_cross.Z > 0) _turnAngle = -_turnAngle;
                
                _totalTurnsAngle = _totalTurnsAngle + _turnAngle;
            }
            _totalTurnsAngle = _totalTurnsAngle / _pi2;
            float _winding = (float)Math.Floor(_totalTurnsAngle);
            float _epsilon = 0.005F;
            
            if (  !(_totalTurnsAngle-_winding < _epsilon) && !(_winding+1-_totalTurnsAngle < _epsilon)) _clockwise = false;
            if (_totalTurnsAngle < 0) _clockwise = false;
            
            return _clockwise;
        }
        /// <summary>
        /// Evaluiert, ob die eingegebenen Punkte im Uhrzeigersinn angegeben sind. 
        /// Hinweis: Nullpadded sind erforderlich. Maybe nicht.
        /// </summary>
        /// <param name="_points"></param>
        /// <returns></returns>
        internal static bool GetIsClockwiseALT(List<Point3d> _points)
        {
            // Empiricals toleranzen
            List<Vector3d> _edgeVectors = new List<Vector3d>();
            Boolean _clockwise = true;
            Double _pi2 = 2 * Math.PI;
            int _pointCount = _points.Count;
            if (_points[0] != _points[_pointCount - 1]) _pointCount++;
            Point3d[] _points2 = new Point3d[_pointCount];
            _points.CopyTo(_points2);
            if (_pointCount != _points.Count) _points2[_pointCount - 1] = _points2[0];
            for (int ii = 0; ii < _pointCount - 1; ii++)
            {
                Point3d _point1 = _points2[ii];
                Point3d _point2 = _points2[ii + 1];
                _edgeVectors.Add(_point1.GetVectorTo(_point2));
            }
            int _numberOfEdgeVectors = _edgeVectors.Count;

            double _totalTurnsAngle = 0;

            for (int ii = 0; ii < _edgeVectors.Count; ii++)
            {
                double _turnAngle = _edgeVectors[ii].GetAngleTo(_edgeVectors[(ii + 1) % _numberOfEdgeVectors]);
                Vector3d _cross = _edgeVectors[ii].CrossProduct(_edgeVectors[(ii + 1) % _numberOfEdgeVectors]);
                if (_cross.Z > 0) _turnAngle = -_turnAngle;

                _totalTurnsAngle = _totalTurnsAngle + _turnAngle;
            }
            _totalTurnsAngle = _totalTurnsAngle / _pi2;
            double _winding = Math.Floor(_totalTurnsAngle);
            double _epsilon = 0.000001;
            if (!(_totalTurnsAngle - _winding < _epsilon) && !(_winding + 1 - _totalTurnsAngle < _epsilon)) _clockwise = false;
            if (_totalTurnsAngle < 0) _clockwise = false;

            return _clockwise;
        }
    }
}
