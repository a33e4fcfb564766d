using System;
using System.Collections.Generic;
using Teigha.DatabaseServices;
using Teigha.Geometry;

namespace AcObjectExtensions
{
    #region PolyLine/VertexInfo
    public class VertexInfo
    {
        private int _param;
        private double _width;
        private double _bulge;
        private Point3d _position;
        private Point2d _position2d;
        private double _distFromPolylineStart;
        private double _distToPolyLineEnd;
        private bool _IsStartParam;
        private bool _IsEndParam;
        /// <summary>
        /// Liefert den Punkt Parameterwert zurück
        /// </summary>
        public int Param { get { return _param; } }
        /// <summary>
        /// Liefert die geltende Breite der Pline für den Punkt zurück
        /// </summary>
        public double Width { get { return _width; } }
        /// <summary>
        /// Liefert die geltende Wölbung der Line für den Punkt zurück
        /// </summary>
        public double Bulge { get { return _bulge; } }
        /// <summary>
        /// Liefert die Lage des Punktes in 3d Space zurück
        /// </summary>
        public Point3d Position { get { return _position; } }
        /// <summary>
        /// Liefert die Lage des Punktes in 2d Space zurück
        /// </summary>
        public Point2d Position2d { get { return _position2d; } }
        /// <summary>
        /// Liefert die Länge vom StartPunkt der Pline bis zu diesem Punkt
        /// </summary>
        public double DistFromPolylineStart { get { return _distFromPolylineStart; } }
        /// <summary>
        /// Liefert die Länge vom Punkt bis zum Ende der Polyline
        /// </summary>
        public double DistToPolyLineEnd { get { return _distToPolyLineEnd; } }
        /// <summary>
        /// Liefert zurück, ob der Punkt ein StartParameter ist
        /// </summary>
        public bool IsStartParam { get { return _IsStartParam; } }
        /// <summary>
        /// Liefert zurück, ob der Punkt ein EndParameter ist
        /// </summary>
        public bool IsEndParam { get { return _IsEndParam; } }

        public VertexInfo(Polyline _polyline, int _Parameter, bool _AsEndPunkt)
        {
            _param = _Parameter;
            if (_AsEndPunkt)
            {
                _width = _polyline.GetEndWidthAt(_param - 1);
            }
            else
            {
                _width = _polyline.GetStartWidthAt(_param);
            }
            double _wi = 0;
            try { _wi = _polyline.ConstantWidth; }
            catch { }
            if (_width == 0 && _wi != 0)
            {
                _width = _wi;
            }
            _bulge = 0;
            try { _bulge = _polyline.GetBulgeAt(_param); }
            catch { }
            try
            {
                _position = _polyline.GetPoint3dAt(_param);
            }
            catch
            {
                _position = _polyline.GetPoint3dAt((int)_polyline.StartParam);
            }
            _position2d = _position.dtToPoint2d();
            _distFromPolylineStart = _polyline.GetDistanceAtParameter(_param);
            _distToPolyLineEnd = _polyline.Length - _distFromPolylineStart;
            _IsStartParam = _param == 0;
            _IsEndParam = _param == _polyline.EndParam;
        }
    }
    /// <summary>
    /// Ermittelt die  Eigenschaften vom Abschnitt einer Polyline
    /// </summary>
    public class PolyLineSegmentInfo
    {
        private Polyline _pl;
        private VertexInfo _StartVertex;
        private VertexInfo _EndVertex;

        /// <summary>
        /// Die Länge der Polyline in AdUnits
        /// </summary>
        public double Length { get { return _EndVertex.DistFromPolylineStart - _StartVertex.DistFromPolylineStart; } }
        /// <summary>
        /// Die Länge in AdUnits bis zum Start der Sekion der Polyline vom nergehenden Start der Polyline
        /// </summary>
        public double DistFromPolylineStart { get { return _StartVertex.DistFromPolylineStart; } }
        /// <summary>
        /// Die Länge vom Ende der Section der Polyline in AdUnits
        /// </summary>
        public double DistToPolyLineEnd { get { return _EndVertex.DistToPolyLineEnd; } }
        /// <summary>
        /// StartParameter der Section der Polyline.<br></br>
        /// Es wird nicht zwischen die Vertexpunkte unterschieden.
        /// </summary>
        public int StartParam { get { return _StartVertex.Param; } }
        /// <summary>
        /// EndParameter der Section der Polyline.<br></br>
        /// Es wird nicht zwischen die Vertexpunkte unterschieden.
        /// </summary>
        public int EndParam { get { return _EndVertex.Param; } }
        /// <summary>
        /// Start Breite der Section der Polyline
        /// </summary>
        public double StartWidth { get { return _StartVertex.Width; } }
        /// <summary>
        /// Liefert die Breite vom letzten Punkt vom Section einer Polyline
        /// </summary>
        public double EndWidth { get { return _EndVertex.Width; } }
        /// <summary>
        /// Liefert die Wölbung vom ersten Punkt vom Section einer Polyline zurück.
        /// </summary>
        public double StartBulge { get { return _StartVertex.Bulge; } }
        /// <summary>
        /// Liefert die Wölbung vom letzten Punkt vom Section einer Polyline zurück.
        /// </summary>
        public double EndBulge { get { return _EndVertex.Bulge; } }

        /// <summary>
        /// Liefert zurück, ob der Section der Polylinie ein LinienSegment ist
        /// </summary>
        public bool IsLineSegment { get { return _StartVertex.Bulge == 0; } }
        /// <summary>
        /// Liefert zurück, ob der Section der Polylinie ein BogenSegment ist
        /// </summary>
        public bool IsArcSegment { get { return !IsLineSegment; } }


        /// <summary>
        /// Ermittelt die Eigenschaften der Section einer Polyline.
        /// </summary> 
        /// <param name="_polyline">Polyline</param>
        /// <param name="_StartParameter">StartParameter der Section</param>
        /// <param name="_EndParameter">EndParameter der Section</param>
        public PolyLineSegmentInfo(Polyline _polyline, int _StartParameter, int _EndParameter)
        {
            _pl = _polyline;
            _StartVertex = new VertexInfo(_polyline, _StartParameter, false);
            _EndVertex = new VertexInfo(_polyline, _EndParameter, true);
        }

        /// <summary>
        /// Erstellt aus der Section der Polylinie einen separate Objekt,
        /// wobei die Windungsverlauf zu berücksichtigen ist.
        /// </summary>
        /// <returns></returns>
        public Curve GetAsCurve()
        {
            DoubleCollection _dc = new DoubleCollection();
            _dc.Add(_StartVertex.Param);
            _dc.Add(_EndVertex.Param);
            DBObjectCollection _dbo = _pl.GetSplitCurves(_dc);
            if (_StartVertex.IsStartParam)
            {
                return (Curve)_dbo[0];
            }
            else
            {
                return (Curve)_dbo[1];
            }
        }

        /// <summary>
        /// Erstellt aus den vorhanden Section Informationen der Polyline 2 Wege,
        /// die aufgrund der Breite des Original-Orig-Wegs rechts und links verlaufen, wenn Breite positiv ist.
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<Curve, Curve> GetCurvesByWidth()
        {
            KeyValuePair<Curve, Curve> _kvp = new KeyValuePair<Curve, Curve>();
            Curve _kurve = GetAsCurve();
            bool _isOk = true;
            if (_kurve.GetType() == typeof(Line))
            {
                if (Double.IsNaN(((Line)_kurve).Length) || ((Line)_kurve).Length == 0) _isOk = false;
            }
            if (_kurve.GetType() == typeof(Polyline2d))
            {
                if (Double.IsNaN(((Polyline2d)_kurve).Length) || ((Polyline2d)_kurve).Length == 0) _isOk = false;
            }
            if (_kurve.GetType() == typeof(Polyline))
            {
                if (Double.IsNaN(((Polyline)_kurve).Length) || ((Polyline)_kurve).Length == 0) _isOk = false;
            }
            if (!_isOk)
            {
                return new KeyValuePair<Curve, Curve>(_kurve, _kurve);
            }
            if (IsLineSegment)
            {
                DBObjectCollection _dbolist = _kurve.GetOffsetCurves(_StartVertex.Width / 2);
                DBObjectCollection _dbolist2 = _kurve.GetOffsetCurves(_EndVertex.Width / 2);
                Line _line = new Line(((Curve)_dbolist[0]).StartPoint, ((Curve)_dbolist2[0]).EndPoint);
                _dbolist = _kurve.GetOffsetCurves(_StartVertex.Width / -2);
                _dbolist2 = _kurve.GetOffsetCurves(_EndVertex.Width / -2);
                Line _line2 = new Line(((Curve)_dbolist[0]).StartPoint, ((Curve)_dbolist2[0]).EndPoint);
                _kvp = new KeyValuePair<Curve, Curve>(_line, _line2);
            }
            else
            {
                Vector3d _v3dStart = _kurve.GetFirstDerivative(0);
                Vector3d _v3dStart_ = _v3dStart.GetNormal();
                Vector3d _v3dEnd = _kurve.GetSecondDerivative(0);
                Vector3d _v3dEnd_ = _v3dEnd.GetNormal();
                Vector3d _v3dMid = _kurve.GetFirstDerivative(1);
                Vector3d _v3dMid_ = _v3dMid.GetNormal();
                Vector3d _v3dNormEnd = _kurve.GetSecondDerivative(1);
                Vector3d _v3dNormEnd_ = _v3dNormEnd.GetNormal();

                Point3d _p3dStart = _StartVertex.Position;
                Point3d _p3dStart2 = _p3dStart.Add(_v3dEnd_);
                Point3d _p3dEnd = _EndVertex.Position;
                Point3d _p3dEnd2 = _p3dEnd.Add(_v3dNormEnd_);
                Point3d _p3dBogenmitte = _p3dStart;

                #region Gelegencheit zu Bogenkalulation über SchnittPunkt
                Line _l_Auffaenger1 = new Line(_p3dStart, _p3dStart2);
                Line _l_Auffaenger2 = new Line(_p3dEnd, _p3dEnd2);
                Point3dCollection _p3DC = _l_Auffaenger1.dtIntersectWith(_l_Auffaenger2, Intersect.ExtendBoth);
                if (_p3DC.Count == 0)
                {
                    Vector3d _VectorDiffer = _p3dStart.GetVectorTo(_p3dEnd);
                    _p3dBogenmitte = _p3dStart.Add(_VectorDiffer.MultiplyBy(0.5));
                }
                else
                {
                    _p3dBogenmitte = _p3DC[0];
                }
                #endregion

                Vector3d _v3dBlg = _p3dBogenmitte.GetVectorTo(_p3dStart);
                Vector3d _v3dBlg_ = _v3dBlg.GetNormal();
                bool _LinksGekruemmt = !_v3dBlg_.IsCodirectionalTo(_v3dEnd_, new Tolerance(0.0005, 0.00005));

                Plane _plXY = new Plane(new Point3d(_v3dStart_.X, _v3dStart_.Y, 0), Point3d.Origin, new Point3d(_v3dEnd_.X, _v3dEnd_.Y, 0));

                double _w1_StartV = _v3dMid_.AngleOnPlane(_plXY);
                double _w1_DegressAngleMid = _w1_StartV * 180 / Math.PI;

                double _w2_EndVect = _v3dNormEnd_.AngleOnPlane(_plXY);

                if (_w2_EndVect > Math.PI) _w1_StartV = 2 * Math.PI - _w1_StartV;
                _w1_DegressAngleMid = _w1_StartV * 180 / Math.PI;

                int _NumSegments = (int)Math.Floor(_w1_DegressAngleMid) + 1;
                double _StepAngle = 1.0 / _NumSegments;
                int _NumJStart = _NumSegments;

                Point3dCollection _pl1 = new Point3dCollection();
                Point3dCollection _pl2 = new Point3dCollection();

                double _w1 = _StartVertex.Width / 2;
                double _w2 = _EndVertex.Width / 2;
                double _wDiff = Math.Abs(_w1 - _w2);
                double _wStep = _wDiff / _NumSegments;

                while (_NumSegments >= 0)
                {
                    try
                    {
                        Point3d _p1 = _pl.GetPointAtParameter(_StartVertex.Param + (_NumJStart - _NumSegments) * _StepAngle);
                        Vector3d _pTot_p1 = _p3dBogenmitte.GetVectorTo(_p1).GetNormal();
                        Point3d _PlusPoint = _p1.Add(_pTot_p1.MultiplyBy(_w1 < _w2 ? (_w1 + (_NumJStart - _NumSegments) * _wStep) : (_w1 - (_NumJStart - _NumSegments) * _wStep)));
                        Vector3d _vP1_ = _pTot_p1.Negate();
                        Point3d _MinusPoint = _p1.Add(_vP1_.MultiplyBy(_w1 < _w2 ? (_w1 + (_NumJStart - _NumSegments) * _wStep) : (_w1 - (_NumJStart - _NumSegments) * _wStep)));
                        _pl1.Add(_LinksGekruemmt ? _PlusPoint : _MinusPoint);
                        _pl2.Add(_LinksGekruemmt ? _MinusPoint : _PlusPoint);
                    }
                    catch { }
                    _NumSegments--;
                }
                Polyline2d _plOrig1 = _PointCollection.dtCreatePolyline2dBy(_pl1, false);
                Polyline2d _plOrig2 = _PointCollection.dtCreatePolyline2dBy(_pl2, false);
                _kvp = new KeyValuePair<Curve, Curve>(_plOrig1, _plOrig2);
            }
            return _kvp;
        }
    }
    #endregion
}
