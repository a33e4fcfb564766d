/*
 * Extension methods for lightweight polylines: vertex and arc point sampling, per-segment info,
 * orientation, removal of redundant vertices, extrusion to solids or swept surfaces, offsetting
 * and solid hatching. Parameters are treated as whole numbers counted from 0, so parameter i is
 * vertex i and the span i to i+1 is segment i. Extrusion and offsetting go through a temporary
 * region from dtConvertToRegion, which is disposed once used. New entities are returned without
 * being added to a database, so the caller owns them.
 */
using System;
using System.Collections.Generic;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.BoundaryRepresentation;
using csExtensions;
using Teigha.Colors;

namespace AcObjectExtensions
{
    internal static class _Polyline
    {
        /// <summary>
        /// Only the first region that CreateFromCurves yields is returned.
        /// </summary>
        internal static Region dtConvertToRegion(this Polyline2d _pl)
        {
            DBObjectCollection _Polylist = new DBObjectCollection();                
            _Polylist.Add(_pl);
            DBObjectCollection _regions = Region.CreateFromCurves(_Polylist);
            return (Region)_regions[0];
        }

        /// <summary>
        /// With _ArcInLines true, each arc segment is replaced by points sampled every 0.01
        /// parameter units, and a sample equal to the previous point within 0.00001 is dropped.
        /// Example: an open three-vertex polyline whose first segment is an arc gives vertex 0,
        /// about 99 arc points, vertex 1 and vertex 2.
        /// </summary>
        internal static Point3dCollection dtGetPoints(this Polyline _pl, bool _ArcInLines)
        {
            // A closed polyline whose point at EndParam coincides with its start would repeat
            // vertex 0, so the last parameter is lowered by 1. Example: for a closed four-vertex
            // polyline EndParam is 4, and vertices are read up to parameter 3.
            double _adjust = 0;
            if (_pl.Closed)
            {
                if (_Point.dtIsEqualTo( _pl.GetPointAtParameter(_pl.StartParam), _pl.GetPointAtParameter(_pl.EndParam), .00001))
                    _adjust = 1;
            }

            double _paramEnd = _pl.EndParam - _adjust;
            // The loop is inclusive, so the last vertex of an open polyline is listed.
            double _param = 0;
            Point3dCollection _points = new Point3dCollection();
            while (_param <= _paramEnd)
            {
                double _bulge = 0;
                try
                {
                    // If the bulge cannot be read, the segment counts as straight.
                    _bulge = _pl.GetBulgeAt(Convert.ToInt16(_param));
                }
                catch
                {

                }
                Point3d _pt = _pl.GetPointAtParameter(_param);                
                _points.Add(_pt);
                if (!_Double.dtEqual( _bulge, 0, .000005) && _ArcInLines != false)
                {
                    double _endInt = _param + 1;
                    double _inc = 0.01;
                    _param = _param + _inc;
                    while (_param < _endInt)
                    {
                        try
                        {
                            _pt = _pl.GetPointAtParameter(_param);
                            if (!_Point.dtIsEqualTo(_points[_points.Count - 1], _pt, .00001))
                            {
                                _points.Add(_pt);
                            }
                        }
                        catch
                        {

                        }
                        _param = _param + _inc;
                    }
                    // Snapping to the next whole parameter discards the rounding that builds up
                    // over the 0.01 steps.
                    _param = _endInt;
                }
                else
                {
                    _param = _param + 1;
                }
            }
            return _points;
        }

        /// <summary>
        /// An open polyline with n vertices gives n-1 segments. A closed one has EndParam n and so
        /// also gives its closing segment, n in all.
        /// </summary>
        internal static List<PolyLineSegmentInfo> dtGetSegmentInfo(this Polyline _pl)
        {
            List<PolyLineSegmentInfo> _PolySegs = new List<PolyLineSegmentInfo>();
            double _paramEnd = _pl.EndParam;
            double _param = 0;
            while (_param < _paramEnd)
            {
                PolyLineSegmentInfo _PolyLineSegmentInfo = new PolyLineSegmentInfo(_pl, Convert.ToInt32(_param), Convert.ToInt32(_param + 1));
                _PolySegs.Add( _PolyLineSegmentInfo);
                _param = _param + 1;                
            }
            return _PolySegs;
        }



        /// <summary>
        /// Orientation is judged from the vertices alone; arc segments are not sampled.
        /// </summary>
        internal static bool dtIsClockwise(this Polyline _pl)
        {
            return dtGetPoints(_pl,false).dtIsClockwise();
        }

        /// <summary>
        /// A vertex is removed when the segments into and out of it are both straight and either
        /// has zero length or both have the same unit direction. _paramP1, _paramP and _paramP2 are
        /// three consecutive vertices, and _paramP is the candidate. After a removal _paramP1 stays
        /// put, so it is tested again against its new neighbour. Example: open
        /// (0,0),(1,0),(2,0),(2,1) becomes (0,0),(2,0),(2,1).
        /// </summary>
        internal static void dtOptimizeVertizies(this Polyline _pl)
        {
            //entfernt überflüssige vertices (kollineare punkte ohne bulge)
            double _paramStart = _pl.StartParam;
            // For a closed polyline EndParam equals the vertex count, so the decrement below makes
            // _paramEnd the last vertex index in both cases.
            double _paramEnd = _pl.EndParam;
            bool _Closed = _pl.Closed;
            if (_Closed)
                _paramEnd = _paramEnd - 1;

            double _paramP1 = _paramStart;
            while (_paramP1 <= (_Closed ? _paramEnd : _paramEnd - 2)) //offen: kein Umlauf über das Ende hinaus
            {
                double _paramP = _paramP1 + 1;
                // Wrapping to vertex 0 lets a closed polyline test the corners at its last and
                // first vertices.
                if (_paramP > _paramEnd) _paramP = 0;
                double _paramP2 = _paramP + 1;
                if (_paramP2 > _paramEnd) _paramP2 = 0;
                bool _delete = false;

                //überprüfen ob die aktuellen 3 Punkte kollinear sind
                if (_pl.GetBulgeAt(Convert.ToInt16(_paramP1)) == 0 && _pl.GetBulgeAt(Convert.ToInt16(_paramP)) == 0)
                {
                    //überprüfen ob die Vektoren (Punkt1 zu Punkt2; Punkt2 zu Punkt3) in die selbe Richtung zeigen
                    Point3d _p1 = _pl.GetPointAtParameter(_paramP1);
                    Point3d _p2 = _pl.GetPointAtParameter(_paramP);
                    Point3d _p3 = _pl.GetPointAtParameter(_paramP2);

                    double _dist1 = _p1.DistanceTo(_p2);
                    double _dist2 = _p2.DistanceTo(_p3);

                    // A zero-length segment makes _p2 a duplicate of a neighbour, and skipping the
                    // direction test avoids normalising a zero vector.
                    if (_Double.dtEqual( _dist1,0,0.000005) || _Double.dtEqual(_dist2, 0, 0.000005))
                        _delete = true;

                    if (!_delete)
                    {
                        Vector3d _v1 = _p1.GetVectorTo(_p2).GetNormal();
                        Vector3d _v2 = _p2.GetVectorTo(_p3).GetNormal();

                        // Opposite directions, where the outline doubles back, do not match, so
                        // such a vertex is kept.
                        if (_v1.IsEqualTo(_v2, new Tolerance(.0000001, .0000001)))
                            _delete = true;
                    }
                }

               

                if (_delete)
                {
                    try
                    {
                        // On a closed polyline the last vertex is never removed. The two
                        // increments cancel the decrement below, so the only effect is moving on
                        // to the next _paramP1.
                        if (_Closed && _paramP == _paramEnd)
                        {
                            _paramP1++;
                            _paramEnd++;
                        }
                        else
                        {
                            _pl.RemoveVertexAt(Convert.ToInt16(_paramP));
                        }
                        _paramEnd--;
                    }
                    catch (Exception ex) { }
                }
                else
                {
                    _paramP1++;
                }               
            }

        }
        /// <summary>
        /// Uses the DBObject overload of dtConvertToRegion. The result is null when no region can
        /// be made or when Extrude throws; in that case the new solid is disposed.
        /// </summary>
        internal static Solid3d dtExtrude(this Polyline _polyline, double _Length, double _Verjüngungswinkel)
        {   
            using (Region _Region = _polyline.dtConvertToRegion())
            {
                if (_Region != null)
                {
                    Solid3d _solid = new Solid3d();

                    try
                    {
                        _solid.Extrude(_Region, _Length, _Verjüngungswinkel);
                    }
                    catch (Exception ex)
                    {
                        _solid.Dispose();
                        _solid = null;
                    }
                    finally
                    {
                        _Region.Dispose();
                    }
                    return _solid;
                }
                else
                {
                    return null;
                }
            }
        }

        internal static Solid3d dtExtrude(this Polyline _polyline, double _Length)
        {
            return _polyline.dtExtrude(_Length, 0);
        }

        /// <summary>
        /// The sweep path starts at the polyline's start point and runs _Length along its Normal.
        /// The region and the path are disposed after the surface is built.
        /// </summary>
        internal static SweptSurface dtExtrudeAsSurface(this Polyline _polyline, double _Length)
        {
            SweptSurface _swpSfc = new SweptSurface();
            Region _Region = _polyline.dtConvertToRegion();
            Line _LinEnt = new Line(_polyline.StartPoint,_polyline.StartPoint.Add( _polyline.Normal.MultiplyBy(_Length) ) );
            _swpSfc.CreateSweptSurface(_Region, _LinEnt, new SweepOptions());
            _Region.Dispose();
            _LinEnt.Dispose();
            return _swpSfc;
        }

        /// <summary>
        /// Same steps as the polyline overload for a 2D Solid entity. Any exception from Extrude
        /// disposes the solid and returns null.
        /// </summary>
        internal static Solid3d dtExtrude(this Solid _solid2d, double _Length, double _Verjüngungswinkel)
        {
            using (Region _Region = _solid2d.dtConvertToRegion())
            {
                Solid3d _solid = new Solid3d();

                try
                {
                    _solid.Extrude(_Region, _Length, _Verjüngungswinkel);
                }
                catch (Exception ex)
                {
                    _solid.Dispose();
                    _solid = null;
                }
                finally
                {
                    _Region.Dispose();
                }
                return _solid;
            }
        }

        internal static Solid3d dtExtrude(this Solid _solid2d, double _Length)
        {
            return _solid2d.dtExtrude(_Length, 0);
        }

        /// <summary>
        /// Merges the offset curves into one region and explodes it back into polylines, returning
        /// the first one. The region and the raw offset curves are disposed. The source polyline is
        /// disposed only when _DisposePolyline is true.
        /// </summary>
        internal static Polyline dtOffset(this Polyline _pl, double _offset, bool _DisposePolyline)
        {
            DBObjectCollection _polys = _pl.GetOffsetCurves(_offset);
            Region _reg = _polys.dtConvertToRegion();

            if (_DisposePolyline) _pl.Dispose();
            _pl = (Polyline)_reg.dtConvertToPolylines()[0];

            _reg.Dispose();
            foreach (DBObject _Obj in _polys) _Obj.Dispose();

            return _pl;
        }

        internal static Polyline dtOffset(this Polyline _pl, double _offset)
        {
            return _pl.dtOffset(_offset, false);
        }

        /// <summary>
        /// The polyline must already have an ObjectId, since the loop refers to it by id. The hatch
        /// copies the polyline's display properties, uses the predefined SOLID pattern and places
        /// its origin at vertex 0.
        /// </summary>
        internal static Hatch dtHatchIt(this Polyline _pl)
        {
            Hatch _HatchObject = new Hatch();
            _HatchObject.AppendLoop(HatchLoopTypes.External, new ObjectIdCollection(new ObjectId[] { _pl.ObjectId }));
            //Hatch Properties            
            _HatchObject.LayerId = _pl.LayerId;
            _HatchObject.Color = _pl.Color;
            _HatchObject.LinetypeId = _pl.LinetypeId;
            _HatchObject.LineWeight = _pl.LineWeight;
            _HatchObject.SetHatchPattern(HatchPatternType.PreDefined, "SOLID");
            _HatchObject.Origin = _Point.dtToPoint2d(_pl.GetPointAtParameter(0));
            _HatchObject.Visible = true;
            _HatchObject.Transparency = _pl.Transparency;
            _HatchObject.PlotStyleNameId = _pl.PlotStyleNameId;
            _HatchObject.EvaluateHatch(true);            
            return _HatchObject;
        }
    }
}
