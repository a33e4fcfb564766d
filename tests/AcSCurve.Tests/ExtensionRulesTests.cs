using System;
using System.Collections.Generic;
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
            Point3d _p = _MATH.dtInters(new Point3d(0, 0, 0), new Point3d(2, 2, 0), new Point3d(0, 2, 0), new Point3d(2, 0, 0), false, out _Ausserhalb, out _Parallel);
            Assert.False(_Parallel);
            Assert.Equal(1.0, _p.X, 9);
            Assert.Equal(1.0, _p.Y, 9);

            _MATH.dtInters(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0), new Point3d(5, 1, 0), false, out _Ausserhalb, out _Parallel);
            Assert.True(_Parallel);
        }

        [Fact]
        public void DtEqual_HoldsInsideTolerance_NotOutside()
        {
            Assert.True(1.0.dtEqual(1.000009, 0.00001));
            Assert.False(1.0.dtEqual(1.00002, 0.00001));
        }

        [Fact]
        public void Entsel_RejectsClassNotAllowed_AndAsksAgain()
        {
            Document _doc = CommandLine.Open("LINE;0;256;0,0,0;10,0,0\nCIRCLE;0;256;5,5,0;1\n");
            string _Out = CommandLine.Run("5,6\n5,0\n", () =>
            {
                PromptEntityResult _Res = _Editor.dtEntsel(_doc.Editor, "\nLinie wählen: ", new List<Type> { typeof(Line), typeof(Polyline), typeof(Arc) });
                Assert.Equal(PromptStatus.OK, _Res.Status);
                using (Transaction _tr = _doc.Database.TransactionManager.StartTransaction())
                {
                    Assert.IsType<Line>(_tr.GetObject(_Res.ObjectId, OpenMode.ForRead));
                }
            });
            Assert.Contains("Nur Line, Polyline, Arc erlaubt!", _Out);
        }

        [Fact]
        public void GetDouble_AsksAgainOnZero_TakesDefaultOnEmptyInput()
        {
            Document _doc = CommandLine.Open("");
            CommandLine.Run("0\n\n", () =>
            {
                PromptDoubleResult _Res = _Editor.dtGetDouble(_doc.Editor, "\nFaktor: ", 1.5, false, false);
                Assert.Equal(PromptStatus.OK, _Res.Status);
                Assert.Equal(1.5, _Res.Value);
            });
        }
    }
}
