/*
 * Pins down the rules of the AcObjectExtensions helpers that the S-curve command depends on.
 * Geometry and polyline tests work on in-memory objects. Block tests build their own Database
 * inside a transaction. Prompt tests open a drawing through CommandLine.Open and answer from
 * scripted console input. Each test uses small coordinates whose expected results can be worked
 * out by hand, so a failure points straight at the helper whose behaviour changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AcObjectExtensions;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Xunit;

namespace AcSCurve.Tests
{
    /// <summary>
    /// Regeln der Objekterweiterungen, auf denen der S-Kurven-Befehl beruht
    /// </summary>
    public class ExtensionRulesTests
    {
        [Fact]
        public void Inters_CrossingLinesMeet_ParallelLinesAreFlagged()
        {
            bool _Ausserhalb, _Parallel;
            // The diagonals of the 2 by 2 square meet at (1,1), which is checked to nine decimal
            // places.
            Point3d _p = _MATH.dtInters(new Point3d(0, 0, 0), new Point3d(2, 2, 0), new Point3d(0, 2, 0), new Point3d(2, 0, 0), false, out _Ausserhalb, out _Parallel);
            Assert.False(_Parallel);
            Assert.Equal(1.0, _p.X, 9);
            Assert.Equal(1.0, _p.Y, 9);

            // The lines y=0 and y=1 never meet, so only the parallel flag is checked and the
            // returned point is ignored.
            _MATH.dtInters(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0), new Point3d(5, 1, 0), false, out _Ausserhalb, out _Parallel);
            Assert.True(_Parallel);
        }

        [Fact]
        public void DtEqual_HoldsInsideTolerance_NotOutside()
        {
            // A difference of 0.000009 lies inside the tolerance of 0.00001 and 0.00002 lies
            // outside; the exact boundary is not pinned.
            Assert.True(1.0.dtEqual(1.000009, 0.00001));
            Assert.False(1.0.dtEqual(1.00002, 0.00001));
        }

        [Fact]
        public void Entsel_RejectsClassNotAllowed_AndAsksAgain()
        {
            // The drawing holds a line from (0,0) to (10,0) and a circle of radius 1 around (5,5).
            Document _doc = CommandLine.Open("LINE;0;256;0,0,0;10,0,0\nCIRCLE;0;256;5,5,0;1\n");
            // The first answer, 5,6, lies on the circle, a class missing from the allowed list, so
            // the prompt must reject it and ask again; the second answer, 5,0, hits the line.
            string _Out = CommandLine.Run("5,6\n5,0\n", () =>
            {
                PromptEntityResult _Res = _Editor.dtEntsel(_doc.Editor, "\nLinie wählen: ", new List<Type> { typeof(Line), typeof(Polyline), typeof(Arc) });
                Assert.Equal(PromptStatus.OK, _Res.Status);
                using (Transaction _tr = _doc.Database.TransactionManager.StartTransaction())
                {
                    Assert.IsType<Line>(_tr.GetObject(_Res.ObjectId, OpenMode.ForRead));
                }
            });
            // The rejection message names the allowed classes in the order of the list that was
            // passed.
            Assert.Contains("Nur Line, Polyline, Arc erlaubt!", _Out);
        }

        [Fact]
        public void GetDouble_AsksAgainOnZero_TakesDefaultOnEmptyInput()
        {
            Document _doc = CommandLine.Open("");
            // The answer 0 must be refused with a new prompt, and the following empty line must
            // accept the default of 1.5.
            CommandLine.Run("0\n\n", () =>
            {
                PromptDoubleResult _Res = _Editor.dtGetDouble(_doc.Editor, "\nFaktor: ", 1.5, false, false);
                Assert.Equal(PromptStatus.OK, _Res.Status);
                Assert.Equal(1.5, _Res.Value);
            });
        }

        [Fact]
        public void OptimizeVertizies_RemovesCollinearVertices_NotTheEndsOfAnOpenPolyline_NorAnArcsEnd()
        {
            //offen, letzter Scheitel auf dem ersten: nur (5,0) ist überflüssig
            Polyline _pl = new Polyline();
            // The vertices run (0,0),(5,0),(10,0),(10,10),(0,10),(0,0). Only (5,0) sits on a
            // straight run and is dropped, and the closing vertex stays although it equals the
            // first one. Six vertices become five, and index 1 becomes (10,0).
            double[,] _xy = { { 0, 0 }, { 5, 0 }, { 10, 0 }, { 10, 10 }, { 0, 10 }, { 0, 0 } };
            for (int i = 0; i < 6; i++) _pl.AddVertexAt(i, new Point2d(_xy[i, 0], _xy[i, 1]), 0, 0, 0);
            _pl.dtOptimizeVertizies();
            Assert.Equal(5, _pl.NumberOfVertices);
            Assert.Equal(new Point2d(10, 0), _pl.GetPoint2dAt(1));
            Assert.Equal(new Point2d(0, 0), _pl.GetPoint2dAt(4));

            //Bogen bis (10,0), dann gerade weiter: (10,0) bleibt
            _pl = new Polyline();
            // A bulge of 1 makes the first segment a half circle ending at (10,0). The next
            // segment is straight and in line with that chord, but the vertex joins an arc to a
            // line, so all three vertices must remain.
            _pl.AddVertexAt(0, new Point2d(0, 0), 1, 0, 0);
            _pl.AddVertexAt(1, new Point2d(10, 0), 0, 0, 0);
            _pl.AddVertexAt(2, new Point2d(20, 0), 0, 0, 0);
            _pl.dtOptimizeVertizies();
            Assert.Equal(3, _pl.NumberOfVertices);
        }

        [Fact]
        public void JoinToPolyLine_JoinsCurvesBeforeTheFirstOne()
        {
            DBObjectCollection _Kurven = new DBObjectCollection();
            // Three curves are added out of order: the vertical line, a half arc around (5,10)
            // from (10,10) to (0,10), and a base line that meets the first curve at (10,0). That
            // base line has to be placed in front of the first curve, giving
            // (0,0),(10,0),(10,10),(0,10).
            _Kurven.Add(new Line(new Point3d(10, 0, 0), new Point3d(10, 10, 0)));
            _Kurven.Add(new Arc(new Point3d(5, 10, 0), 5, 0, Math.PI));
            _Kurven.Add(new Line(new Point3d(10, 0, 0), new Point3d(0, 0, 0)));
            Polyline _pl = (Polyline)_Kurven.dtJoinToPolyLine().Cast<DBObject>().Single();
            Assert.Equal(4, _pl.NumberOfVertices);
            Assert.Equal(new Point2d(0, 0), _pl.GetPoint2dAt(0));
            Assert.Equal(new Point2d(0, 10), _pl.GetPoint2dAt(3));
            // The arc sweeps from angle 0 to π counterclockwise, so segment 2 gets a bulge of
            // tan(π/4) = 1.
            Assert.Equal(1.0, _pl.GetBulgeAt(2), 9);
        }

        [Fact]
        public void GetClippedObjects_Recursive_KeepsTheNestedBlocksContentsInside()
        {
            // A separate database that is not opened as a document keeps the block setup away from
            // the active drawing.
            Database _db = new Database(true, true);
            using (Transaction _tr = _db.TransactionManager.StartTransaction())
            {
                BlockTable _bt = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForWrite);
                BlockTableRecord _Innen = new BlockTableRecord { Name = "INNEN" };
                _bt.Add(_Innen);
                _Innen.AppendEntity(new Circle(new Point3d(5, 5, 0), Vector3d.ZAxis, 1));
                BlockTableRecord _Aussen = new BlockTableRecord { Name = "AUSSEN" };
                _bt.Add(_Aussen);
                _Aussen.AppendEntity(new Line(Point3d.Origin, new Point3d(10, 0, 0)));
                // AUSSEN holds a line and a reference to INNEN, so a reference to AUSSEN nests the
                // circle two levels deep.
                _Aussen.AppendEntity(new BlockReference(Point3d.Origin, _Innen.ObjectId));
                BlockReference _br = new BlockReference(Point3d.Origin, _Aussen.ObjectId);
                _db.dtGetModelSpace(_tr).AppendEntity(_br);

                List<Entity> _EntitiesInnen, _EntitiesAussen;
                // With the recursive flag set, the circle from the nested block must come back
                // next to the line, and the outer list must stay empty.
                _br.dtGetClippedObjects(_tr, out _EntitiesInnen, out _EntitiesAussen, true);
                // Type names are sorted because the test does not rely on the order in which
                // entities are returned.
                Assert.Equal(new[] { "Circle", "Line" }, _EntitiesInnen.Select(_e => _e.GetType().Name).OrderBy(_n => _n));
                Assert.Empty(_EntitiesAussen);
            }
        }

        [Fact]
        public void BlocksWithAttribute_WildcardMatchesOtherTagsInOtherBlocks()
        {
            Database _db = new Database(true, true);
            using (Transaction _tr = _db.TransactionManager.StartTransaction())
            {
                BlockTable _bt = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForWrite);
                foreach (string _Name in new[] { "A", "B" })
                {
                    BlockTableRecord _btr = new BlockTableRecord { Name = _Name };
                    _bt.Add(_btr);
                    _btr.AppendEntity(new AttributeDefinition { Tag = "NR" + _Name });
                }
                // The commit comes before the query because the query receives only the database
                // and no transaction.
                _tr.Commit();
            }
            // The pattern NR* must match tag NRA in block A and tag NRB in block B.
            List<string> _Attribute = new List<string> { "NR*" };
            Assert.Equal(new[] { "A", "B" }, _db.dtGetBlocksWithAttribute(_Attribute));
            // The pattern list passed in must come back unchanged.
            Assert.Equal(new[] { "NR*" }, _Attribute);
        }
    }
}
