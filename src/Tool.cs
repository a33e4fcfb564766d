namespace AcSCurve
{
    using AcObjectExtensions;
    using Teigha.DatabaseServices;
    using Bricscad.EditorInput;
    using Teigha.Geometry;
    using csExtensions;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class Tool : acMain.acMain
    {
        internal static Properties.Settings _Settings;

        public static void RunTool(bool _ExportToAutoCAD, bool _Batch)
        {
            _Settings = Properties.Settings.Default;
            acMain.acMain._myInit();
            RunTool(ToolMain.mInitialize._db);
        }

        public static void RunTool(Database _db)
        {
            _Settings = Properties.Settings.Default;
            using (Transaction transaction = _db.TransactionManager.StartTransaction())
            {
                Point3d _ePoint = Point3d.Origin;
                Point3d _sPoint = Point3d.Origin;
                List<Type> list = new List<Type> { typeof(Line), typeof(Polyline), typeof(Arc) };
                PromptEntityResult result = _Editor.dtEntsel(ToolMain.mInitialize._ed, "\nAnschlusslinie 1 wählen: ", list);
                if (result.Status == PromptStatus.OK && GetRelevantPoints(transaction, result.ObjectId, result.PickedPoint.TransformBy(ToolMain.mInitialize._ed.CurrentUserCoordinateSystem), out _ePoint, out _sPoint, true))
                {
                    Point3d point5 = Point3d.Origin;
                    Point3d point6 = Point3d.Origin;
                    PromptEntityResult result2 = _Editor.dtEntsel(ToolMain.mInitialize._ed, "\nAnschlusslinie 2 wählen: ", list);
                    if (result2.Status == PromptStatus.OK && GetRelevantPoints(transaction, result2.ObjectId, result2.PickedPoint.TransformBy(ToolMain.mInitialize._ed.CurrentUserCoordinateSystem), out point6, out point5, false))
                    {
                        PromptDoubleResult result3 = _Editor.dtGetDouble(ToolMain.mInitialize._ed, "\nVerhältnisfaktor Radius 1: ", 1.0, false, false);
                        if (result3.Status == PromptStatus.OK)
                        {
                            PromptDoubleResult result4 = _Editor.dtGetDouble(ToolMain.mInitialize._ed, "\nVerhältnisfaktor Radius 2: ", 1.0, false, false);
                            if (result4.Status == PromptStatus.OK)
                            {
                                CalculatePoints(result3.Value, result4.Value, _ePoint, _sPoint, point6, point5, transaction, result.ObjectId);
                            }
                        }
                    }
                }
                transaction.Commit();
            }
        }

        private static bool GetRelevantPoints(Transaction _tr, ObjectId _oid, Point3d _PickPoint, out Point3d _ePoint, out Point3d _sPoint, bool _First)
        {
            bool flag = false;
            _ePoint = Point3d.Origin;
            _sPoint = Point3d.Origin;
            using (DBObject obj2 = _tr.GetObject(_oid, OpenMode.ForWrite, false, true))
            {
                if (obj2.GetType() == typeof(Line))
                {
                    Line line = (Line) obj2;
                    Point3d closestPointTo = line.GetClosestPointTo(_PickPoint, false);
                    if (closestPointTo.DistanceTo(line.EndPoint) < closestPointTo.DistanceTo(line.StartPoint))
                    {
                        _sPoint = ((Line) obj2).StartPoint;
                        _ePoint = ((Line) obj2).EndPoint;
                        return true;
                    }
                    _sPoint = ((Line) obj2).EndPoint;
                    _ePoint = ((Line) obj2).StartPoint;
                    return true;
                }
                if (typeof(Curve).IsAssignableFrom(obj2.GetType()) || (obj2.GetType() == typeof(Polyline)))
                {
                    double num2;
                    Curve curve = (Curve) obj2;
                    Point3d point = curve.GetClosestPointTo(_PickPoint, false);
                    double num = 0.0;
                    double num3 = curve.GetDistanceAtParameter(curve.StartParam);
                    double num4 = curve.GetDistanceAtParameter(curve.EndParam);
                    double paramEps = curve.EndParam / num4;
                    for (Point3d point2 = curve.GetPointAtDist(num); !_Double.dtEqual(point2.DistanceTo(point), 0.0, paramEps); point2 = curve.GetPointAtDist(num))
                    {
                        num += paramEps;
                    }
                    num2 = curve.GetParameterAtDistance(num);
                    if ((num - num3) < (num4 - num))
                    {
                        num2 = curve.StartParam;
                    }
                    else
                    {
                        num2 = curve.EndParam;
                    }
                    double num6 = 0.0;
                    if ((num2 == curve.EndParam) || (num2 == (curve.EndParam - 1.0)))
                    {
                        _ePoint = curve.EndPoint;
                        _sPoint = curve.GetPointAtParameter(Math.Max(curve.EndParam - 1.0, curve.StartParam));
                        num6 = Math.Max(curve.EndParam - 0.1, curve.StartParam);
                        flag = true;
                    }
                    else if (num2 == curve.StartParam)
                    {
                        _ePoint = curve.StartPoint;
                        _sPoint = curve.GetPointAtParameter(Math.Min(curve.StartParam + 1.0, curve.EndParam));
                        num6 = Math.Min(curve.StartParam + 0.1, curve.EndParam);
                        flag = true;
                    }
                    if (flag)
                    {
                        Vector3d objEx = curve.GetFirstDerivative(_ePoint).GetNormal();
                        Vector3d result = _ePoint.GetVectorTo(curve.GetPointAtParameter(num6)).GetNormal();
                        objEx.GetAngleTo(result);
                        if (objEx.GetAngleTo(result) > 1.5707963267948966)
                        {
                            objEx = objEx.Negate();
                        }
                        _sPoint = _ePoint.Add(objEx);
                    }
                }
            }
            return flag;
        }

        private static double VectorBetrag(double dx, double dy)
        {
            return Math.Sqrt(quad(dx) + quad(dy));
        }

        private static double quad(double z)
        {
            return (z * z);
        }

        private static double GetRaduis(double p1x, double p1y, double p3x, double p3y, double m1x, double m1y, double m2x, double m2y, double F)
        {
            double num = (m2x * F) - m1x;
            double num2 = p3x - p1x;
            double num3 = (m2y * F) - m1y;
            double num4 = p3y - p1y;
            double num5 = (((quad(num) + quad(num3)) - 1.0) - (2.0 * F)) - (1.0 * quad(F));
            double num6 = (num * num2) + (num3 * num4);
            double num7 = quad(num2) + quad(num4);
            double d = (quad(num6 / num5) - (num7 / num5));
            double num9 = 0.0;
            if (Math.Abs(num5) < 1E-09)
            {
                return Math.Max(0.0, -num7 / (2.0 * num6)); //parallele Linien: die Gleichung ist linear
            }
            if (d > 0.0)
            {
                num9 = Math.Sqrt(d) - (num6 / num5);
            }
            return num9;
        }

        private static Point3d polar(Point3d _basis, Point3d _wp1, Point3d _wp2, double _L)
        {
            Vector3d vector = new Vector3d(_L, 0.0, 0.0);
            Plane orPlane = new Plane(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis);
            double angle = _wp1.GetVectorTo(_wp2).AngleOnPlane(orPlane);
            Vector3d vector2 = vector.RotateBy(angle, Vector3d.ZAxis);
            return _basis.Add(vector2);
        }

        private static void DrawPoints(Point3d p1, Point3d p2, Point3d p3, Point3d p4, double p1x, double p1y, double p3x, double p3y, double v1dxn, double v1dx90n, double v2dxn, double v2dx90n, double _R, double F, int color, Transaction _tr, ObjectId _Object1)
        {
            bool flag;
            Point3d _Point = new Point3d(p1x + (_R * v1dx90n), p1y + (_R * v1dxn), 0.0);
            Point3d d = new Point3d(p1x - (_R * v1dx90n), p1y - (_R * v1dxn), 0.0);
            Point3d point5 = new Point3d(p3x + ((_R * F) * v2dx90n), p3y + ((_R * F) * v2dxn), 0.0);
            Point3d point6 = new Point3d(p3x - ((_R * F) * v2dx90n), p3y - ((_R * F) * v2dxn), 0.0);
            bool flag2 = false;
            double num = 1E-05;
            _MATH.dtInters(p1, p3, _Point, point5, false, out flag, out flag2);
            if (_Double.dtEqual(_Point.DistanceTo(point5), _R + (_R * F), num) && !flag2)
            {
                Point3d _wp = polar(_Point, _Point, point5, _R);
                DrawArc(_Point, p1, p2, _wp, _R, color, _tr, _Object1);
                DrawArc(point5, p3, p4, _wp, F * _R, color, _tr, _Object1);
            }
            _MATH.dtInters(p1, p3, d, point6, false, out flag, out flag2);
            if (_Double.dtEqual(d.DistanceTo(point6), _R + (_R * F), num) && !flag2)
            {
                Point3d point7 = polar(d, d, point6, _R);
                DrawArc(d, p1, p2, point7, _R, color, _tr, _Object1);
                DrawArc(point6, p3, p4, point7, F * _R, color, _tr, _Object1);
            }
            _MATH.dtInters(p1, p3, _Point, point6, false, out flag, out flag2);
            if (_Double.dtEqual(_Point.DistanceTo(point6), _R + (_R * F), num) && !flag2)
            {
                Point3d point8 = polar(_Point, _Point, point6, _R);
                DrawArc(_Point, p1, p2, point8, _R, color, _tr, _Object1);
                DrawArc(point6, p3, p4, point8, F * _R, color, _tr, _Object1);
            }
            _MATH.dtInters(p1, p3, d, point5, false, out flag, out flag2);
            if (_Double.dtEqual(d.DistanceTo(point5), _R + (_R * F), num) && !flag2)
            {
                Point3d point9 = polar(d, d, point5, _R);
                DrawArc(d, p1, p2, point9, _R, color, _tr, _Object1);
                DrawArc(point5, p3, p4, point9, F * _R, color, _tr, _Object1);
            }
        }

        private static void DrawArc(Point3d center, Point3d start, Point3d Plende, Point3d ende, double _R, int COLORindex, Transaction _tr, ObjectId _Object1)
        {
            double num;
            double num2;
            Plane orPlane = new Plane(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis);
            Vector3d vector = center.GetVectorTo(start);
            num = vector.AngleOnPlane(orPlane);
            Vector3d vector2 = center.GetVectorTo(ende);
            num2 = vector2.AngleOnPlane(orPlane);
            using (Arc arc = new Arc(center, _R, num, num2))
            {
                if (arc.Length > 0.0)
                {
                    Vector3d v = ((Curve) arc).GetFirstDerivative(start).GetNormal();
                    Vector3d vector4 = Plende.GetVectorTo(start).GetNormal();
                    if (!v.Equals(vector4))
                    {
                        arc.StartAngle = num2;
                        arc.EndAngle = num;
                    }
                    using (Entity entity = (Entity) _tr.GetObject(_Object1, OpenMode.ForRead))
                    {
                        Dictionary<string, PropertyInfo> dictionary = new Dictionary<string, PropertyInfo>();
                        foreach (PropertyInfo info in typeof(Entity).GetProperties())
                        {
                            if (info.CanRead && info.CanWrite)
                            {
                                dictionary.Add(info.Name, info);
                            }
                        }
                        foreach (PropertyInfo info2 in entity.GetType().GetProperties())
                        {
                            if (info2.CanRead && (info2.CanWrite && dictionary.ContainsKey(info2.Name)))
                            {
                                try
                                {
                                    info2.SetValue(arc, info2.GetValue(entity, null), null);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    using (BlockTableRecord record = _Database.dtGetModelSpace(ToolMain.mInitialize._db, _tr))
                    {
                        _BlockTableRecord.dtAppendEntity(record, _tr, arc);
                    }
                }
            }
        }

        private static List<Point3d> CalculatePoints(double _fR1, double _fR2, Point3d _P1, Point3d _P2, Point3d _P3, Point3d _P4, Transaction _tr, ObjectId _Object1)
        {
            double num5;
            double num7;
            double num8;
            double num9;
            double num10;
            double num11;
            double num3;
            double num = _fR2;
            double num2 = num / _fR1;
            double x = _P1.X;
            double y = _P1.Y;
            double num15 = _P2.X;
            double num16 = _P2.Y;
            double num17 = _P3.X;
            double num18 = _P3.Y;
            double num19 = _P4.X;
            double num20 = _P4.Y;
            double num22 = num15 - x;
            double num23 = num16 - y;
            num3 = VectorBetrag(num22, num23);
            double num13 = (num22 / num3);
            double num24 = num19 - num17;
            double num25 = num20 - num18;
            double num14 = VectorBetrag(num24, num25);
            num5 = (num24 / num14);
            num7 = ((y - num16) / num3);
            num8 = ((num18 - num20) / num14);
            num9 = ((y - num16) / num3);
            num10 = ((num15 - x) / num3);
            num11 = ((num18 - num20) / num14);
            double num26 = (num19 - num17) / num14;
            double num27 = GetRaduis(x, y, num17, num18, num9, num10, num11, num26, num2);
            DrawPoints(_P1, _P2, _P3, _P4, x, y, num17, num18, num13, num7, num5, num8, num27, num2, 1, _tr, _Object1);
            num9 = -1.0 * ((y - num16) / num3);
            num10 = -1.0 * ((num15 - x) / num3);
            num11 = 1.0 * ((num18 - num20) / num14);
            num26 = 1.0 * ((num19 - num17) / num14);
            double num28 = GetRaduis(x, y, num17, num18, num9, num10, num11, num26, num2);
            DrawPoints(_P1, _P2, _P3, _P4, x, y, num17, num18, num13, num7, num5, num8, num28, num2, 1, _tr, _Object1);
            num9 = -1.0 * ((y - num16) / num3);
            num10 = -1.0 * ((num15 - x) / num3);
            num11 = -1.0 * ((num18 - num20) / num14);
            num26 = -1.0 * ((num19 - num17) / num14);
            double num29 = GetRaduis(x, y, num17, num18, num9, num10, num11, num26, num2);
            DrawPoints(_P1, _P2, _P3, _P4, x, y, num17, num18, num13, num7, num5, num8, num29, num2, 1, _tr, _Object1);
            num9 = 1.0 * ((y - num16) / num3);
            num10 = 1.0 * ((num15 - x) / num3);
            num11 = -1.0 * ((num18 - num20) / num14);
            num26 = -1.0 * ((num19 - num17) / num14);
            double num30 = GetRaduis(x, y, num17, num18, num9, num10, num11, num26, num2);
            DrawPoints(_P1, _P2, _P3, _P4, x, y, num17, num18, num13, num7, num5, num8, num30, num2, 1, _tr, _Object1);
            List<Point3d> list = new List<Point3d>();
            return list;
        }
    }
}
