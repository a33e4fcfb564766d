using System;
using System.Collections.Generic;
using Teigha.DatabaseServices;
using Teigha.Geometry;

namespace AcObjectExtensions
{
    internal static class _Entity
    {
        #region Schnittpunkte
        /// <summary>
        /// Liefert die Schnittpunkte zweier Entities
        /// </summary>
        /// <param name="_Entity"></param>
        /// <param name="_OtherEntity"></param>
        /// <param name="_Mode">z.B. Intersect.ExtendBoth: beide Objekte gedanklich verlängern</param>
        /// <returns>die Schnittpunkte, leer wenn es keine gibt</returns>
        internal static Point3dCollection dtIntersectWith(this Entity _Entity, Entity _OtherEntity, Intersect _Mode)
        {
            Point3dCollection _Points = new Point3dCollection();
            _Entity.IntersectWith(_OtherEntity, _Mode, _Points, IntPtr.Zero, IntPtr.Zero);
            return _Points;
        }
        #endregion

        #region Clippen
        /// <summary>
        /// Teilt die Entity am Cliprahmen in die Teile innerhalb und außerhalb des Rahmens.
        /// Kurven werden an den Schnittpunkten mit dem Rahmen geteilt (die Teile sind neue, nicht in der Zeichnung
        /// enthaltene Kurven); ungeteilte Entities landen selbst in einer der Listen. Maßgebend ist die Mitte des Teils
        /// (bei Kurven der mittlere Parameter, sonst die Mitte der Ausdehnung).
        /// </summary>
        /// <param name="_Entity">zu teilende Entity</param>
        /// <param name="_tr"></param>
        /// <param name="_ClipFrame">Punkte des Cliprahmens (Polygon)</param>
        /// <param name="_EntitiesInnen">Teile innerhalb des Rahmens</param>
        /// <param name="_EntitiesAussen">Teile außerhalb des Rahmens</param>
        internal static void dtSplitInsideOutSide(Entity _Entity, Transaction _tr, Point3dCollection _ClipFrame, out List<Entity> _EntitiesInnen, out List<Entity> _EntitiesAussen)
        {
            _EntitiesInnen = new List<Entity>();
            _EntitiesAussen = new List<Entity>();

            List<Entity> _Teile = new List<Entity>();
            Curve _Curve = _Entity as Curve;
            Point3dCollection _Schnittpunkte = new Point3dCollection();
            if (_Curve != null)
            {
                using (Polyline _Rahmen = _ClipFrame.dtCreatePolylineBy(true))
                {
                    _Schnittpunkte = _Curve.dtIntersectWith(_Rahmen, Intersect.OnBothOperands);
                }
            }
            if (_Schnittpunkte.Count > 0)
            {
                foreach (DBObject _Teil in _Curve.GetSplitCurves(_Schnittpunkte))
                {
                    _Teile.Add((Entity)_Teil);
                }
            }
            else
            {
                _Teile.Add(_Entity);
            }

            foreach (Entity _Teil in _Teile)
            {
                Point3d _Mitte;
                Curve _TeilCurve = _Teil as Curve;
                if (_TeilCurve != null)
                {
                    _Mitte = _TeilCurve.GetPointAtParameter((_TeilCurve.StartParam + _TeilCurve.EndParam) / 2);
                }
                else
                {
                    Extents3d _Ext = _Teil.GeometricExtents;
                    _Mitte = new Point3d((_Ext.MinPoint.X + _Ext.MaxPoint.X) / 2, (_Ext.MinPoint.Y + _Ext.MaxPoint.Y) / 2, 0);
                }
                if (_Mitte.dtIsInside(_ClipFrame))
                    _EntitiesInnen.Add(_Teil);
                else
                    _EntitiesAussen.Add(_Teil);
            }
        }
        #endregion
    }
}
