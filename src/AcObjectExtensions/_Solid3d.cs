/*
 * Probes a solid along a line with boundary-representation containment tests (inside, outside or
 * on boundary) rather than computing an exact intersection. It returns a point where the probe
 * reads Outside, paired with a unit direction along the line. If any exception occurs, the result
 * stays Point3d.Origin with a zero vector.
 */
using System;
using System.Collections.Generic;
using Teigha.BoundaryRepresentation;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.Colors;

namespace AcObjectExtensions
{
    internal static class _Solid3d
    {
        /// <summary>
        /// When one end is inside and the other outside, the outside end itself is returned. Only
        /// an inside end paired with an on-boundary end makes the loop step. The boundary end first
        /// moves 1 unit toward the inside end, then moves outward in steps of 0.1 once it reads
        /// Inside. Each further change in its containment divides the step by ten, until it reads
        /// Outside.
        /// </summary>
        internal static KeyValuePair<Point3d, Vector3d> dtGetIntersectWithLine(this Solid3d _solid, Transaction _tr, Line _LinEnt)
        {
            KeyValuePair<Point3d, Vector3d> _PointWithNormal = new KeyValuePair<Point3d, Vector3d>(Point3d.Origin, new Vector3d(0, 0, 0));

            Extents3d _Extents3d = _solid.GeometricExtents;

            try
            {
                using (Brep _Brep = new Brep(_solid))
                {
                    double _multiplier = 1;
                    PointContainment _PointBBeingBefore = PointContainment.Outside;
                    Point3d _PointBetween = _LinEnt.StartPoint;


                    Point3d _Point1 = _LinEnt.StartPoint;
                    Point3d _Point2 = _LinEnt.StartPoint;
                    Point3d _Point3 = _LinEnt.EndPoint;

                    PointContainment _PointABeing = PointContainment.Inside;
                    PointContainment _PointBBeing = PointContainment.Inside;
                    _Brep.GetPointContainment(_Point2, out _PointABeing);
                    _Brep.GetPointContainment(_Point3, out _PointBBeing);

                    // The swap makes _Point2 the inside point and _Point3 the one that moves, so
                    // the returned direction points from the end toward the start.
                    if ((_PointABeing == PointContainment.OnBoundary) && (_PointBBeing == PointContainment.Inside))
                    {
                        _Point2 = _Point3;
                        _Point3 = _Point1;
                    }
                    else if (_PointABeing == _PointBBeing)
                    {
                        // Ends with equal containment give no crossing to find. The exception is
                        // caught below, and the default result is returned.
                        throw new Exception("beide Punkte " + ((_PointABeing == PointContainment.Inside) ? "innerhalb" : "außerhalb") + " des Polygons ist nicht zulässig!");
                    }

                    Vector3d _MittelVector = _Point2.GetVectorTo(_Point3);
                    Vector3d _MittelVectorNormalized = _MittelVector.GetNormal();

                    PointContainment _currentBeing = PointContainment.Inside;
                    while (_currentBeing != PointContainment.Outside)
                    {
                        // Stops once the step has shrunk to 1e-10; the last moved point is
                        // returned even if it never read Outside.
                        if (_multiplier >= 10000000000)
                        {
                            break;
                        }

                        _PointBBeingBefore = _PointBBeing;
                        _Brep.GetPointContainment(_Point2, out _PointABeing);
                        // Once _Point2 reads Outside, _Point3 is not queried again, so the _Point2
                        // branch below is taken.
                        if (_PointABeing != PointContainment.Outside)
                            _Brep.GetPointContainment(_Point3, out _PointBBeing);


                        if (_PointABeing == PointContainment.Outside || _PointBBeing == PointContainment.Outside)
                        {
                            if (_PointABeing == PointContainment.Outside)
                            {
                                _currentBeing = _PointABeing;
                                _PointBetween = _Point2;
                            }
                            else
                            {
                                _currentBeing = _PointBBeing;
                                _PointBetween = _Point3;
                            }
                        }
                        else
                        {
                            if (_PointABeing == PointContainment.Inside && _PointBBeing == PointContainment.Inside)  
                            {
                                // The step shrinks only when _Point3's containment changed since
                                // the previous pass, which is each time it crosses the boundary.
                                if (_PointBBeingBefore != _PointBBeing)
                                {
                                    _multiplier = _multiplier * 10;
                                }

                                Vector3d _MittelVector2 = _Point2.GetVectorTo(_Point3);
                                Vector3d _MittelVectorNormalized2 = _MittelVector2.GetNormal();
                                Vector3d _NMittelVector = _MittelVectorNormalized2.MultiplyBy(1 / _multiplier);
                                _Point3 = _Point3.Add(_NMittelVector);
                            }
                            else if (_PointABeing == PointContainment.Inside && _PointBBeing == PointContainment.OnBoundary)
                            {
                                if (_PointBBeingBefore != _PointBBeing)
                                {
                                    _multiplier = _multiplier * 10;
                                }
                                Vector3d _MittelVector2 = _Point3.GetVectorTo(_Point2);
                                Vector3d _NMittelVector = _MittelVector2.GetNormal().MultiplyBy(1 / _multiplier);
                                _Point3 = _Point3.Add(_NMittelVector);
                            }

                            _PointBetween = _Point3;

                        }
                    }

                    // The direction is the one taken before the loop, not recomputed from the
                    // moved point.
                    _PointWithNormal = new KeyValuePair<Point3d, Vector3d>(_PointBetween, _MittelVectorNormalized);
                }
            }
            catch (Exception ex)
            {

            }

            return _PointWithNormal;
        }

    }
}
