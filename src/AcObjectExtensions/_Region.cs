/*
 * Converts between regions and polylines. dtConvertToPolylines explodes a region and chains its
 * open curves end to end into new polylines. The chaining is done in 2D on a plane through the
 * origin with the region's normal, and the result is mapped back to world coordinates. Closed
 * curves are passed through unchanged, and nested regions are converted recursively.
 * dtConvertToRegion returns null for empty input, a failure or an empty result, and keeps only the
 * first region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.BoundaryRepresentation;
using csExtensions;
using Teigha.Colors;
using Teigha.Runtime;

namespace AcObjectExtensions
{
    internal static class _Region
    {
        internal static DBObjectCollection dtConvertToPolylines(this Region reg)
        {
            DBObjectCollection _Pls = new DBObjectCollection();

            DBObjectCollection _curves = new DBObjectCollection();
            reg.Explode(_curves);            

            Plane _plane = new Plane(Point3d.Origin, reg.Normal);


            using (_plane)
            {
                //Create plines from the curves...
                bool _done = false;
                // Each pass moves every closed curve to the result, then builds one polyline from
                // the first open curve. Passes repeat until only non-curve objects remain or
                // nothing is left.
                while (!_done && _curves.Count > 0)
                {
                    Int32 _numNonCurves = 0;
                    Int32 _firstOpen = -1;

                    for (int i = 0; i < _curves.Count; i++)
                    {
                        Curve _curv = _curves[i] as Curve;
                        if (_curv == null)
                        {
                            _numNonCurves++;
                            continue;
                        }

                        // If the curve is closed then we have a loop
                        if (_curv.Closed)
                        {
                            _Pls.Add(_curv);
                            _curves.Remove(_curv);
                            // Stepping back keeps the element that shifted into index i after
                            // Remove from being skipped.
                            i--;
                            continue;
                        }

                        if (_firstOpen == -1) _firstOpen = i;
                    }
                    // We'll create a pline out of our first open curve
                    if (_firstOpen >= 0)
                    {
                        // start the polyline from this curve
                        Curve _curv = (Curve)_curves[_firstOpen];
                        // The polyline is never marked Closed; when the chain returns to its
                        // start, its last vertex repeats the first.
                        Polyline _pl = new Polyline();
                        _pl.SetPropertiesFrom(reg);
                        // The bulge sits on the start vertex because a bulge describes the segment
                        // leaving that vertex.
                        _pl.AddVertexAt(_pl.NumberOfVertices, _curv.StartPoint.Convert2d(_plane), BulgeFromCurve(_curv, false), 0, 0);
                        _pl.AddVertexAt(_pl.NumberOfVertices, _curv.EndPoint.Convert2d(_plane), 0, 0, 0);
                        _curves.Remove(_curv);
                        Point3d _pt = _curv.EndPoint;
                        // Starting one above the count makes the loop run at least once. It stops
                        // as soon as a pass consumes no curve, meaning the chain has hit a gap or
                        // its end.
                        Int32 _curNum = _curves.Count + 1;

                        // loop while we have no gaps and there are curves left
                        while (_curves.Count > _numNonCurves && _curves.Count < _curNum)
                        {
                            _curNum = _curves.Count;
                            foreach (DBObject _obj in _curves)
                            {
                                Curve _curv2 = _obj as Curve;
                                if (_curv2 == null) continue;
                                if (_curv2.StartPoint != _pt && _curv2.EndPoint != _pt) continue;

                                // Add bulge to previous vertex based
                                // If we connect from the start then
                                // clockwise is the opposite of the norm
                                double _bulg = BulgeFromCurve(
                                    _curv2, (_curv2.EndPoint == _pt));
                                if (_bulg != 0)
                                {
                                    _pl.SetBulgeAt(_pl.NumberOfVertices - 1, _bulg);
                                }

                                // Which is the next point?

                                if (_curv2.StartPoint == _pt)
                                    _pt = _curv2.EndPoint;
                                else
                                    _pt = _curv2.StartPoint;

                                _pl.AddVertexAt(_pl.NumberOfVertices, _pt.Convert2d(_plane), 0, 0, 0);
                                _curves.Remove(_curv2);
                                // Leaving right after Remove stops the enumeration of a changed
                                // collection; the while loop then scans again from the new end
                                // point.
                                break;
                            }

                        }
                        // Now we transform our polyline to our original plane
                        _pl.TransformBy(Matrix3d.PlaneToWorld(_plane));

                        // And add it to our collection
                        _Pls.Add(_pl);
                        if (_curves.Count == _numNonCurves) _done = true;
                    }
                    // Leftovers
                    if (_numNonCurves > 0 && _curves.Count > 0)
                    {
                        foreach (DBObject _obj in _curves)
                        {
                            Region _reg2 = _obj as Region;
                            if (_reg2 != null)
                            {
                                // Nested regions among the leftovers are converted by recursion,
                                // and their polylines are added to the result.
                                DBObjectCollection _l2 = _reg2.dtConvertToPolylines();
                                foreach (DBObject _obj2 in _l2)
                                {
                                    _Pls.Add(_obj2);
                                }
                                _curves.Remove(_reg2);
                            }
                        }
                    }
                    if (_curves.Count == 0) _done = true;// Nothing left to do
                }
            }
            return _Pls;
        }

        /// <summary>
        /// For an arc, the bulge is the tangent of a quarter of its sweep; any other curve gives 0.
        /// The start angle is lowered by 2π when it exceeds the end angle, so the sweep counts
        /// counter-clockwise. Example: start 3π/2 and end π/2 give st = -π/2, a sweep of π and a
        /// bulge of 1, a half circle. clockwise flips the sign.
        /// </summary>
        private static double BulgeFromCurve(
           Curve cv, bool clockwise)
        {
            double bulge = 0.0;
            Arc arc = cv as Arc;
            if (arc != null)
            {
                double st;
                if (arc.StartAngle > arc.EndAngle)
                    st = arc.StartAngle - 2 * Math.PI;
                else
                    st = arc.StartAngle;
                bulge = Math.Tan((arc.EndAngle - st) / 4.0);
                if (clockwise) bulge = -bulge;
            }
            return bulge;
        }




        /// <summary>
        /// Wraps one object in a collection so that it can use the collection overload.
        /// </summary>
        internal static Region dtConvertToRegion(this DBObject _obj)
        {
            DBObjectCollection _col = new DBObjectCollection();
            _col.Add(_obj);
            return _col.dtConvertToRegion();
        }


        internal static Region dtConvertToRegion(this DBObjectCollection _col)
        {
            if (_col != null && _col.Count > 0)
            {
                try
                {
                    DBObjectCollection _colReg = Region.CreateFromCurves(_col);
                    if (_colReg != null && _colReg.Count > 0)
                    {
                        return _colReg[0] as Region;
                    }
                }
                catch (System.Exception ex)
                {
                    return null;
                }
                return null;
            }
            return null;
        }
    }
}
