/*
 * Runs Tool.RunTool on drawings opened through CommandLine.Open and answers its prompts with two
 * picks and two factors. It then gathers every arc in model space and compares centres, radii and
 * end points with values worked out by hand. The private GetRelevantPoints method is reached by
 * reflection. For a pick near a line, an arc or a polyline, it must return the nearest end and a
 * second point that gives the direction into the curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AcObjectExtensions;
using Bricscad.ApplicationServices;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Xunit;

namespace AcSCurve.Tests
{
    /// <summary>
    /// Der S-Kurven-Befehl hinter der Lizenzprüfung: Tool.RunTool auf Zeichnungen im Textformat des Stand-ins
    /// </summary>
    public class ToolTests
    {
        /// <summary>
        /// Two horizontal lines: (0,0) to (10,0) on layer Strasse with explicit colour 1, and
        /// (20,5) to (30,5) on layer 0.
        /// </summary>
        private const string _ZweiLinien = "LAYER;Strasse;3\nLINE;Strasse;1;0,0,0;10,0,0\nLINE;0;256;20,5,0;30,5,0\n";

        private static List<Arc> RunTool(string _Drawing, string _Input)
        {
            Document _doc = CommandLine.Open(_Drawing);
            // Each call opens a new document, so arcs drawn by an earlier run are not counted
            // again.
            CommandLine.Run(_Input, () => Tool.RunTool(false, false));
            using (Transaction _tr = _doc.Database.TransactionManager.StartTransaction())
            {
                // OfType keeps only arcs, which drops the two source lines that are still in model
                // space.
                return _doc.Database.dtGetModelSpace(_tr).Cast<ObjectId>().Select(_id => _tr.GetObject(_id, OpenMode.ForRead)).OfType<Arc>().ToList();
            }
        }

        private static void AssertArc(Arc _Arc, double _cx, double _cy, double _R, Point3d _Anfang, Point3d _Ende)
        {
            // Ends are checked as a pair because the arc's direction decides which end is
            // StartPoint.
            Assert.True(_Arc.Center.DistanceTo(new Point3d(_cx, _cy, 0)) < 1e-9 && Math.Abs(_Arc.Radius - _R) < 1e-9, "Mittelpunkt/Radius");
            Point3d[] _Enden = { _Arc.StartPoint, _Arc.EndPoint };
            Assert.Contains(_Enden, _p => _p.DistanceTo(_Anfang) < 1e-9);
            Assert.Contains(_Enden, _p => _p.DistanceTo(_Ende) < 1e-9);
        }

        [Fact]
        public void RunTool_ParallelLines_DrawsTangentArcsWithTheFirstPicksProperties()
        {
            //Faktoren 1 und 1: beide Radien 6.25, tangential an (10,0) und (20,5), berühren sich in (15,2.5)
            List<Arc> _Arcs = RunTool(_ZweiLinien, "9,0\n21,5\n1\n1\n");
            Assert.Equal(2, _Arcs.Count);
            AssertArc(_Arcs[0], 10, 6.25, 6.25, new Point3d(10, 0, 0), new Point3d(15, 2.5, 0));
            AssertArc(_Arcs[1], 20, -1.25, 6.25, new Point3d(20, 5, 0), new Point3d(15, 2.5, 0));
            // Both arcs take layer and colour from the first picked line, not from the second line
            // on layer 0.
            Assert.All(_Arcs, _a => Assert.Equal("Strasse", _a.Layer));
            Assert.All(_Arcs, _a => Assert.Equal(1, _a.Color.ColorIndex));

            //Faktoren 1 und 2: der zweite Radius ist doppelt so groß
            _Arcs = RunTool(_ZweiLinien, "9,0\n21,5\n1\n2\n");
            // With r and 2r the condition becomes 10² + (3r-5)² = 9r², so r = 25/6, and the second
            // centre is at 5 - 50/6 = -10/3.
            Assert.Contains(_Arcs, _a => Math.Abs(_a.Radius - 25.0 / 6) < 1e-9 && _a.Center.DistanceTo(new Point3d(10, 25.0 / 6, 0)) < 1e-9);
            Assert.Contains(_Arcs, _a => Math.Abs(_a.Radius - 50.0 / 6) < 1e-9 && _a.Center.DistanceTo(new Point3d(20, -10.0 / 3, 0)) < 1e-9);

            //Abbruch der ersten Auswahl: kein Absturz, nichts gezeichnet
            Assert.Empty(RunTool(_ZweiLinien, ""));
        }

        /// <summary>
        /// Each row gives the entity, the pick point, the expected end and the expected direction
        /// point. A line yields its far end. An arc around (20,10) with radius 5 yields a point one
        /// unit along the tangent, (19,5) or (15,9), even when the arc is shortened. The polyline's
        /// bulge segment yields (20.6,4.2), which is one unit from (20,5).
        /// </summary>
        [Theory]
        [InlineData("LINE;0;256;0,0,0;10,0,0", 9, 0, 10, 0, 0, 0)]
        [InlineData("ARC;0;256;20,10,0;5;3.141592653589793;4.71238898038469", 19.9, 5.1, 20, 5, 19, 5)]
        [InlineData("ARC;0;256;20,10,0;5;3.141592653589793;4.71238898038469", 15.1, 9.8, 15, 10, 15, 9)]
        [InlineData("ARC;0;256;20,10,0;5;3.141592653589793;3.641592653589793", 15.1, 9.8, 15, 10, 15, 9)]
        [InlineData("LWPOLYLINE;0;256;0;40,10,0;30,5,-0.5;20,5,0", 21, 4.5, 20, 5, 20.6, 4.2)]
        public void GetRelevantPoints_PickedEndAndDirectionIntoTheCurve(string _Entity, double _px, double _py, double _ex, double _ey, double _sx, double _sy)
        {
            MethodInfo _GetRelevantPoints = typeof(Tool).GetMethod("GetRelevantPoints", BindingFlags.NonPublic | BindingFlags.Static);
            Document _doc = CommandLine.Open(_Entity + "\n");
            using (Transaction _tr = _doc.Database.TransactionManager.StartTransaction())
            {
                // The arguments are the transaction, the single entity, the pick point, two out
                // slots that the method fills and a final true; the out values are read back from
                // the array.
                object[] _Args = { _tr, _doc.Database.dtGetModelSpace(_tr).Cast<ObjectId>().Single(), new Point3d(_px, _py, 0), null, null, true };
                Assert.True((bool)_GetRelevantPoints.Invoke(null, _Args));
                Assert.True(((Point3d)_Args[3]).DistanceTo(new Point3d(_ex, _ey, 0)) < 1e-9, "Endpunkt");
                Assert.True(((Point3d)_Args[4]).DistanceTo(new Point3d(_sx, _sy, 0)) < 1e-9, "Richtung ins Innere");
            }
        }
    }
}
