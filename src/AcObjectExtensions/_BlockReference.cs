/*
 * Extension methods on BlockReference that break an insertion into standalone entities, cut them
 * at a spatial clip frame, and read or synchronize attributes and dynamic properties. dtBurst
 * copies the definition's contents through the insertion's BlockTransform into the owner space, or
 * falls back to Explode for non-uniform scaling. dtBurstRecursiv and dtGetClippedObjects build on
 * dtBurst. dtGetClippedObjects also needs dtGetClippFramePoints, which uses
 * dtIsClippedBlockreference to find the filter object. Most methods work inside a caller's
 * Transaction and close the objects they open before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Teigha.DatabaseServices;
using Teigha.DatabaseServices.Filters;
using Teigha.Geometry;
using Teigha.Runtime;
using Teigha.Colors;
using System.Reflection;
using Exception = System.Exception;


namespace AcObjectExtensions
{
    /// <summary>
    /// Holds only static extension methods and keeps no state between calls, so each call re-reads
    /// the database through the transaction it is given.
    /// </summary>
    internal static class _BlockReference
    {
        /// <summary>
        /// Kopiert alle Objecte des Blockdefinitionsspaceis an die OwnerBlock via _Transformation in den aktuellen Space.
        /// </summary>
        /// <param name="_br">zu explodierender BlockRef</param>
        /// <param name="_tr"></param>
        /// <param name="_EraseBlockReference">BlockRef nach dem Auflösen löschen</param>
        /// <param name="_CreateNewObjects">neue Objekrte anlegen</param>
        /// <returns>Liste der Ergebnisentities (Hintergrundattribute, normale Entities, Hintergrundblöcke)</returns>
        internal static List<object> dtBurst(this BlockReference _br, Transaction _tr, bool _EraseBlockReference, bool _CreateNewObjects)
        {
            // Read once up front so that parts and converted attributes on layer "0" can take over
            // the reference's own layer.
            string _BrLayer = _br.Layer;

            // The element type of the result depends on the path: ObjectIds of appended entities
            // when new objects are created in an owner space, otherwise in-memory Entity objects
            // that are not in the database.
            List<object> _Entities = new List<object>();
            // Collects transformed clones and converted attribute texts first, so that all of them
            // can be appended to the owner in one call.
            List<Entity> _BurstEntities = new List<Entity>();
            var _ScaleFactors = _br.ScaleFactors;
            // With unequal X/Y/Z scale the copy-and-transform path is not used; Explode derives
            // the scaled parts instead, after a warning. Example: scale (1, 2.5, 1) prints "... (1
            // 2.5 1) skaliert ...", because "#0.###" drops trailing zeros.
            if (!_ScaleFactors.IsProportional())
            {
                AcMain.ErrorHandler.PrintError(new Exception(_br.Name + " ungleichmäßig (" + _ScaleFactors.X.ToString("#0.###") + " " + _ScaleFactors.Y.ToString("#0.###") + " " + _ScaleFactors.Z.ToString("#0.###") + ") skaliert. Auflösen nicht vollständig möglich!"));
                try
                {
                    DBObjectCollection _DBOC = new DBObjectCollection();
                    _br.Explode(_DBOC);
                    foreach (DBObject _DBO in _DBOC)
                    {
                        Entity _Entity = (Entity)_DBO;
                        // A reference without an owner has no space to append to, so the exploded
                        // parts are returned as in-memory entities whatever _CreateNewObjects
                        // says.
                        if (_br.OwnerId == ObjectId.Null)
                        {
                            try
                            {
                                _Entities.Add(_Entity);
                            }
                            catch { }
                        }
                        else
                        {
                            try
                            {
                                // The owner is opened and closed again for every exploded part.
                                // The part is appended in either case; _CreateNewObjects only
                                // decides whether its id or the object itself is returned.
                                BlockTableRecord _br_OwnerBtr = (BlockTableRecord)_tr.GetObject(_br.OwnerId, OpenMode.ForWrite);
                                _BlockTableRecord.dtAppendEntity(_br_OwnerBtr, _tr, _Entity);
                                _br_OwnerBtr.Close();
                                _Entities.Add(_CreateNewObjects ? (object)_Entity.ObjectId : _Entity);
                            }
                            catch { }
                        }
                    }
                }
                catch { }
            }
            else
            {
                // Proportional path: the definition's contents are cloned and transformed here
                // rather than exploded.
                ObjectId _br_BTRid = _br.BlockTableRecord;
                BlockTableRecord _br_BTR = (BlockTableRecord)_tr.GetObject(_br_BTRid, OpenMode.ForWrite);

                // Walks every ObjectId of the definition; erased entries are skipped and not
                // opened.
                foreach (ObjectId _br_Content_ObjId in _br_BTR)
                {
                    if (_br_Content_ObjId.IsErased == false)
                    {
                        DBObject _br_Content_DBO = _tr.GetObject(_br_Content_ObjId, OpenMode.ForRead);

                        // Attribute definitions are left out because the per-insertion values come
                        // from the reference's AttributeReferences, which are converted to text
                        // further down. The check is an exact type match.
                        if (_br_Content_DBO.GetType() != typeof(Teigha.DatabaseServices.AttributeDefinition))
                        {
                            _br_Content_DBO.UpgradeOpen();
                            // Clone yields a copy outside the database, so the definition's own
                            // content is never transformed.
                            Entity _br_Content_Entity = (Entity)((_br_Content_DBO as Entity).Clone());
                            // Invisible contents are not copied and so do not appear in the
                            // result.
                            if (_br_Content_Entity.Visible)
                            {
                                try
                                {
                                    // Color index 256 with ByLayer makes the part follow its
                                    // layer, which for layer-0 content is the reference's layer
                                    // after the next step.
                                    _br_Content_Entity.Color = Teigha.Colors.Color.FromColorIndex(Teigha.Colors.ColorMethod.ByLayer, 256);
                                    if (_br_Content_Entity.Layer == "0")
                                    { _br_Content_Entity.Layer = _BrLayer; }
                                    // Maps definition coordinates into the owner's space. Example:
                                    // a line (0,0)-(1,0) in a block inserted at (10,5) with scale
                                    // 2 and no rotation becomes (10,5)-(12,5).
                                    _br_Content_Entity.TransformBy(_br.BlockTransform);
                                    _BurstEntities.Add(_br_Content_Entity);
                                }
                                catch (Exception _ex)
                                {
                                    // A failure on one entity is reported and only that entity is
                                    // dropped; the loop goes on with the rest.
                                    AcMain.ErrorHandler.PrintError(_ex);
                                }
                            }
                        }
                        // Each content object is closed whether or not it was copied.
                        _br_Content_DBO.Close();
                    }
                }
                _br_BTR.Close();

                ObjectId _br_OwnerId = _br.OwnerId;
                // The parts are handed on only when the owner id is null or refers to an object
                // that is not erased; otherwise the result stays empty.
                if (!_br_OwnerId.IsErased || _br_OwnerId == ObjectId.Null)
                {
                    // The reference's attribute values become DBText entities and get the same
                    // color and layer treatment as the geometry before they join the burst list.
                    List<DBText> _AttributesToCreate = _AttributeCollection.dtConvertToText(_br.AttributeCollection, _tr, _EraseBlockReference);
                    foreach (var item in _AttributesToCreate)
                    {
                        item.Color = Teigha.Colors.Color.FromColorIndex(Teigha.Colors.ColorMethod.ByLayer, 256);
                        if (item.Layer == "0")
                        { item.Layer = _BrLayer; }
                        _BurstEntities.Add(item);
                    }

                    // When true, all collected parts go into the owner in one call and their new
                    // ObjectIds are returned. When false, the unattached Entity objects themselves
                    // are returned.
                    if (_CreateNewObjects)
                    {
                        BlockTableRecord _br_OwnerBtr = (BlockTableRecord)_tr.GetObject(_br_OwnerId, OpenMode.ForWrite);
                        List<ObjectId> _EntitiesNew = _BlockTableRecord.dtAppendEntity(_br_OwnerBtr, _tr, _BurstEntities);
                        _br_OwnerBtr.Close();
                        foreach (var item in _EntitiesNew)
                        {
                            _Entities.Add(item);
                        }
                    }
                    else
                    {
                        foreach (var item in _BurstEntities)
                        {
                            _Entities.Add(item);
                        }
                    }
                }

                // Erasing comes last because BlockTransform, OwnerId and AttributeCollection of
                // the reference are all read above.
                if (_EraseBlockReference)
                {
                    try
                    {
                        _br.Erase(true);
                    }
                    catch { }
                }
            }
            return _Entities;
        }

        /// <summary>
        /// Bursts this reference, then recurses into each resulting BlockReference and adds only
        /// non-reference parts to _return. The return value holds only the first level. Example:
        /// block A with a line and a nested B holding two circles returns [line, B], and _return
        /// gains the line and both circles.
        /// </summary>
        internal static List<object> dtBurstRecursiv(this BlockReference _br, Transaction _tr, bool _EraseBlockReference, bool _CreateNewObjects, ref List<object> _return)
        {
            List<object> _EntitiesNew = _br.dtBurst(_tr, _EraseBlockReference, _CreateNewObjects);
            if (_CreateNewObjects)
            {
                foreach (var _ObjId in _EntitiesNew)
                {
                    // With _CreateNewObjects the results are ObjectIds, which the cast relies on;
                    // each is opened only to test its type.
                    DBObject _DBOEntity = _tr.GetObject((ObjectId)_ObjId, OpenMode.ForWrite);
                    // Exact type match, so types derived from BlockReference are treated as leaves
                    // and not burst further.
                    if (_DBOEntity.GetType() == typeof(BlockReference))
                    {
                        _BlockReference.dtBurstRecursiv((BlockReference)_DBOEntity, _tr, _EraseBlockReference, _CreateNewObjects, ref _return);
                    }
                    else
                    {
                        _return.Add(_ObjId);
                    }
                    // Closed only after any recursion into it has finished.
                    _DBOEntity.Close();
                }

            }
            else
            {
                foreach (var _O in _EntitiesNew)
                {
                    // Without _CreateNewObjects the nested references are unattached objects.
                    // Their null OwnerId makes the nested dtBurst return its parts as objects too.
                    Entity _Entity = (Entity)_O;
                    if (_Entity.GetType() == typeof(BlockReference))
                    {
                        _BlockReference.dtBurstRecursiv((BlockReference)_Entity, _tr, _EraseBlockReference, _CreateNewObjects, ref _return);
                    }
                    else
                    {
                        _return.Add(_O);
                    }
                }
            }
            return _EntitiesNew;
        }

        /// <summary>
        /// Follows the chain extension dictionary, then "AcAD_FILTER", then "SPATIAL". It returns
        /// true and the filter's id only when every link exists; in every other case it returns
        /// false with ObjectId.Null.
        /// </summary>
        internal static bool dtIsClippedBlockreference(this BlockReference _br, Transaction _tr, out ObjectId _SpatialFilterId)
        {
            _SpatialFilterId = ObjectId.Null;
            bool _return = false;
            ObjectId _extDictionaryId = _br.ExtensionDictionary;
            if (_extDictionaryId != ObjectId.Null)
            {
                // The false argument keeps erased objects from being opened.
                DBDictionary _extDictionary = (DBDictionary)_tr.GetObject(_extDictionaryId, OpenMode.ForRead, false);
                if (_extDictionary.Contains("AcAD_FILTER"))
                {
                    ObjectId _filterDictionaryId = _extDictionary.GetAt("AcAD_FILTER");
                    // Each dictionary is closed and disposed in every branch as soon as the next
                    // id is read, so none stays open after return.
                    _extDictionary.Close();
                    _extDictionary.Dispose();
                    if (_filterDictionaryId != ObjectId.Null)
                    {
                        DBDictionary _filterDictionary = (DBDictionary)_tr.GetObject(_filterDictionaryId, OpenMode.ForRead, false);
                        if (_filterDictionary.Contains("SPATIAL"))
                        {
                            ObjectId _spatialDictionaryId = _filterDictionary.GetAt("SPATIAL");
                            _filterDictionary.Close();
                            _filterDictionary.Dispose();
                            if (_spatialDictionaryId != ObjectId.Null)
                            {
                                _SpatialFilterId = _spatialDictionaryId;
                                _return = true;
                            }
                        }
                        else
                        {
                            _filterDictionary.Close();
                            _filterDictionary.Dispose();
                        }
                    }
                }
                else
                {
                    _extDictionary.Close();
                    _extDictionary.Dispose();
                }
            }
            return _return;
        }

        /// <summary>
        /// Returns the clip boundary in the coordinates of the reference's owner space. The
        /// collection is empty when the reference is not clipped or when building the frame fails.
        /// </summary>
        internal static Point3dCollection dtGetClippFramePoints(this BlockReference _br, Transaction _tr, out ObjectId _SpatialFilterId)
        {
            _SpatialFilterId = ObjectId.Null;
            Point3dCollection _return = new Point3dCollection();
            if (dtIsClippedBlockreference(_br, _tr, out _SpatialFilterId))
            {
                try
                {
                    SpatialFilter _sF = (SpatialFilter)_tr.GetObject(_SpatialFilterId, OpenMode.ForRead, false);
                    Matrix3d _ClipSpaceToWorldCoordinateSystemTransform = new Matrix3d();
                    try
                    {
                        // Read by reflection. A missing property leaves _pi null, and the
                        // resulting exception ends in the catch, which reports the error and keeps
                        // the default-constructed matrix.
                        PropertyInfo _pi = _sF.GetType().GetProperty("ClipSpaceToWorldCoordinateSystemTransform");
                        _ClipSpaceToWorldCoordinateSystemTransform = (Matrix3d)_pi.GetValue(_sF, null);
                    }
                    catch
                    {
                        AcMain.ErrorHandler.PrintError(new Exception("Fehler bei der Ermittlung von ClipSpaceToWorldCoordinateSystemTransform!"));
                    }
                    Matrix3d _OriginalInverseBlockTransform = new Matrix3d();
                    try
                    {
                        PropertyInfo _pi = _sF.GetType().GetProperty("OriginalInverseBlockTransform");
                        _OriginalInverseBlockTransform = (Matrix3d)_pi.GetValue(_sF, null);
                    }
                    catch
                    {
                        AcMain.ErrorHandler.PrintError(new Exception("Fehler bei der Ermittlung von OriginalInverseBlockTransform!"));
                    }
                    // The definition holds the boundary as 2D points in the clip plane.
                    SpatialFilterDefinition _sfd = _sF.Definition;
                    Point2dCollection _p2dRaw = _sfd.GetPoints();

                    //bx - 1> Das ist die Matrix, die der Block von WCS nach OCS in den Einfügepunkt hinein transformiert, macht hier trotz der Transformationsreihenfolge Sinn, da PostMultplyBy verwendet wird
                    Matrix3d _TransformBlock2Target = _br.BlockTransform;
                    //bx - 2> Das ist die Matrix, die der Block durch Transformationen im Block verändert hat, dadurch wird die geclippte Fläche verändert. Transformationen im WCS.
                    _TransformBlock2Target = _TransformBlock2Target.PostMultiplyBy(_OriginalInverseBlockTransform);
                    //bx - 3> Die Selektierten Entities sind ohne Berücksichtigung der ForwardTransformationen des Blocks in den OCS Gezeichnet, deshalb muss diese ForwardTransformation angewendet werden, um die geclippte Fläche für den Block exakt darstellen zu können.
                    _TransformBlock2Target = _TransformBlock2Target.PostMultiplyBy(_ClipSpaceToWorldCoordinateSystemTransform);
                    // mit bx-1...3 ist die Transformation vollstädig beschrieben, aber .PreMultiplyBy zeigt in der Ausgabe ein anderes Ergebnis wie .PostMultiplyBy. Die Ausgabe ist am schlüssigsten bei der Verwendung von .PostMultiplyBy zum daher sserialisieren für die Transformation der Punkte eine verkettung mit PostMultiplyBy nötig

                    {
                        // A boundary of two points is a rectangle given by opposite corners and is
                        // expanded in order. Example: (0,0),(4,3) becomes (0,0),(4,0),(4,3),(0,3).
                        // With fewer than two points the indexing throws, and the outer catch
                        // reports that no frame could be found.
                        if (_p2dRaw.Count < 3)
                        {
                            Point2d _p1 = _p2dRaw[0];
                            Point2d _p2 = _p2dRaw[1];
                            Point2d _p3 = new Point2d(_p2.X, _p1.Y);
                            Point2d _p4 = new Point2d(_p1.X, _p2.Y);
                            _p2dRaw = new Point2dCollection();
                            _p2dRaw.Add(_p1);
                            _p2dRaw.Add(_p3);
                            _p2dRaw.Add(_p2);
                            _p2dRaw.Add(_p4);
                        }
                        foreach (Point2d _p2D in _p2dRaw)
                        {
                            // Boundary points are lifted into the clip plane at z = 0 before the
                            // combined transform takes them into owner space.
                            Point3d _p3D = new Point3d(_p2D.X, _p2D.Y, 0);
                            _p3D = _p3D.TransformBy(_TransformBlock2Target);
                            _return.Add(_p3D);
                        }
                    }
                }
                catch
                {
                    AcMain.ErrorHandler.PrintError(new Exception("Es konnte kein Cliprahmen ermittelt werden!"));
                }
            }
            return _return;
        }

        /// <summary>
        /// eagt alle innerhalb und außerhalb des spatialfilter gelegenen objecte der _br aus
        /// </summary>
        /// <param name="_br"></param>
        /// <param name="_EntitiesInnen"></param>
        /// <param name="_EntitiesAussen"></param>
        internal static void dtGetClippedObjects(this BlockReference _br, Transaction _tr, out List<Entity> _EntitiesInnen, out List<Entity> _EntitiesAussen, bool _recursiv)
        {
            _EntitiesInnen = new List<Entity>();
            _EntitiesAussen = new List<Entity>();
            ObjectId _SpatialFilterId = ObjectId.Null;
            // The frame is read first because dtBurst below erases the reference whose extension
            // dictionary holds the filter.
            Point3dCollection _ClipFrame = dtGetClippFramePoints(_br, _tr, out _SpatialFilterId);
            List<object> _EntitiesInThisContext = new List<object>();
            if (_recursiv)
            {
                // The parts are created in owner space and the reference is erased, so the list
                // holds ObjectIds. Each nested reference is handled by a recursive call, which
                // sorts its own parts by its own clip frame and erases it.
                _EntitiesInThisContext = _br.dtBurst(_tr, true, true);
                foreach (ObjectId _o in _EntitiesInThisContext)
                {
                    Entity _childEntity = (Entity)_tr.GetObject(_o, OpenMode.ForWrite);
                    if (_childEntity.GetType() == typeof(BlockReference))
                    {
                        List<Entity> _EntitiesInnenChild, _EntitiesAussenChild;
                        _BlockReference.dtGetClippedObjects((BlockReference)_childEntity,_tr, out _EntitiesInnenChild, out _EntitiesAussenChild, _recursiv);
                        _EntitiesInnen.AddRange(_EntitiesInnenChild);
                        _EntitiesAussen.AddRange(_EntitiesAussenChild);
                    }
                }
            }
            else
            {
                // In the non-recursive case nested references stay whole and are treated like any
                // other part below.
                _EntitiesInThisContext = _br.dtBurst(_tr, true, true);
            }
            // Without a filter every remaining part counts as inside; the outside list holds only
            // what nested recursive calls have added.
            if (_SpatialFilterId == ObjectId.Null)
            {
                foreach (object item in _EntitiesInThisContext)
                {
                    if (((ObjectId)item).IsErased) continue; //durch die Rekursion aufgelöster Block
                    Entity _childEntity = (Entity)_tr.GetObject((ObjectId)item, OpenMode.ForWrite);
                    _EntitiesInnen.Add(_childEntity);
                }
            }
            else
            {
                // The meter limit is the full list count, erased items included.
                ProgressMeter _ProgressMeter = new ProgressMeter();
                _ProgressMeter.SetLimit(_EntitiesInThisContext.Count);
                _ProgressMeter.Start("Clip Objects" + " (" + _EntitiesInThisContext.Count.ToString() + ")");
                foreach (object item in _EntitiesInThisContext)
                {
                    if (((ObjectId)item).IsErased) continue; //durch die Rekursion aufgelöster Block
                    Entity _childEntity = (Entity)_tr.GetObject((ObjectId)item, OpenMode.ForWrite);
                    List<Entity> _EntitiesInnenChild = new List<Entity>();
                    List<Entity> _EntitiesÄußereChild = new List<Entity>();
                    // The splitting itself is done by _Entity.dtSplitInsideOutSide against the
                    // frame in owner space; both output lists are appended in order.
                    _Entity.dtSplitInsideOutSide(_childEntity, _tr, _ClipFrame, out _EntitiesInnenChild, out _EntitiesÄußereChild);
                    foreach (Entity _item in _EntitiesInnenChild)
                    {
                        _EntitiesInnen.Add(_item);
                    }
                    foreach (Entity _item in _EntitiesÄußereChild)
                    {
                        _EntitiesAussen.Add(_item);
                    }
                    _ProgressMeter.MeterProgress();
                }
                _ProgressMeter.Stop();
            }
        }

        #region Dynamische Blockparameter
        /// <summary>
        /// Delegates to _AttributeCollection.dtGetAttributes; the result maps names to string
        /// values.
        /// </summary>
        internal static Dictionary<string, string> dtGetAttributes(this BlockReference _br, Transaction _tr)
        {
            return _AttributeCollection.dtGetAttributes(_br.AttributeCollection, _tr);
        }
        /// <summary>
        /// Delegates with the flag fixed to true; dtGetAttributeObject casts the values of this
        /// form to ObjectId.
        /// </summary>
        internal static Dictionary<string, object> dtGetAttributes(this BlockReference _br, Transaction _tr, bool _AsObjectId)
        {
            return _AttributeCollection.dtGetAttributes(_br.AttributeCollection, _tr, true);
        }
        /// <summary>
        /// Opens the attribute for write by default.
        /// </summary>
        internal static AttributeReference dtGetAttributeObject(this BlockReference _br, Transaction _tr, string _AttributeName)
        {
            return _br.dtGetAttributeObject(_tr, _AttributeName, false);
        }
        /// <summary>
        /// Exact-key lookup in the helper's dictionary. It returns null when the name is absent,
        /// otherwise the attribute opened in the requested mode.
        /// </summary>
        internal static AttributeReference dtGetAttributeObject(this BlockReference _br, Transaction _tr, string _AttributeName, bool _OpenForRead)
        {
            Dictionary<string, object> _Attributes = _AttributeCollection.dtGetAttributes(_br.AttributeCollection, _tr, true);
            if (_Attributes.ContainsKey(_AttributeName))
            {
                ObjectId _AtrId = (ObjectId)_Attributes[_AttributeName];
                return (AttributeReference)_tr.GetObject(_AtrId, _OpenForRead ? OpenMode.ForRead : OpenMode.ForWrite);
            }
            return null;
        }


        /// <summary>
        /// Diese Methode löscht im _br die AttributeReferences, welche in der Blockdefinition nicht als AttributeDefinitions vorhanden sind, diese changet sie nach neuesten Stand in den solchen um.
        /// </summary>
        /// <param name="_br"></param>
        /// <param name="_tr"></param>
        internal static void dtAttsync(this BlockReference _br, Transaction _tr)
        {
            // This overload keeps attribute references that have no matching definition.
            dtAttsync(_br, _tr, false);

        }
        /// <summary>
        /// Diese Methode löscht im _br die AttributeReferences, welche in der Blockdefinition nicht als AttributeDefinitions vorhanden sind, diese changet sie nach neuesten Stand in den solchen um.
        /// </summary>
        /// <param name="_br"></param>
        /// <param name="_tr"></param>
        /// <param name="_delete">Wenn true Attribute löschen welchs nicht in Blockdefinirion enthalten sind</param>
        internal static void dtAttsync(this BlockReference _br, Transaction _tr, bool _delete)
        {
            // A dynamic reference may point to an anonymous definition, so the dynamic definition
            // is used to look up the attribute definitions.
            BlockTableRecord _btr = (BlockTableRecord)_tr.GetObject(_br.IsDynamicBlock ? _br.DynamicBlockTableRecord : _br.BlockTableRecord, OpenMode.ForRead);
            // Maps definition id to tag. Matching by tag needs a linear scan, and the first
            // definition with an equal tag wins because of the break.
            Dictionary<ObjectId, string> _AttDefs = _BlockTableRecord.dtGetAttributeDefinitions(_btr, _tr);
            _btr.Close();

            foreach (ObjectId item in _br.AttributeCollection)
            {
                if (!item.IsErased)
                {
                    AttributeReference _AR = (AttributeReference)_tr.GetObject(item, OpenMode.ForWrite);
                    // SetAttributeFromBlock takes over the definition's properties, including its
                    // default text, so the current value is saved and written back afterwards.
                    // Example: value "A-12" with default "X" stays "A-12".
                    string _TextString = _AR.TextString;
                    if (_AttDefs.ContainsValue(_AR.Tag))
                    {
                        foreach (KeyValuePair<ObjectId, string> _AttDefEntry in _AttDefs)
                        {
                            if (_AttDefEntry.Value == _AR.Tag)
                            {
                                AttributeDefinition _ad = (AttributeDefinition)_tr.GetObject(_AttDefEntry.Key, OpenMode.ForRead);
                                _AR.SetAttributeFromBlock(_ad, _br.BlockTransform);
                                _ad.Close();
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (_delete)
                        { _AR.Erase(true); }
                    }
                    _AR.TextString = _TextString;
                    _AR.Close();
                }
            }
        }

        /// <summary>
        /// Zum syncen mit der Blockdefinition um versteckte Attributwerte zu ermöglichen.
        /// </summary>
        /// <param name="_br"></param>
        /// <param name="_tr"></param>
        internal static void dtAttsync(this BlockReference _br, Transaction _tr, List<string> _ToSyncAttributeTags)
        {
            // Tags are selected case-insensitively by upper-casing both sides. The later match
            // against the definitions compares tags exactly.
            _ToSyncAttributeTags = csExtensions._String.dtToUpper(_ToSyncAttributeTags);
            // Unlike the other overloads, this one always reads the reference's own
            // BlockTableRecord, even for a dynamic block.
            BlockTableRecord _btr = (BlockTableRecord)_tr.GetObject(_br.BlockTableRecord, OpenMode.ForRead);
            Dictionary<ObjectId, string> _AttDefs = _BlockTableRecord.dtGetAttributeDefinitions(_btr, _tr);
            _btr.Close();

            foreach (ObjectId item in _br.AttributeCollection)
            {
                AttributeReference _AR = (AttributeReference)_tr.GetObject(item, OpenMode.ForWrite);
                // Only the listed tags are synchronized; every other attribute is opened and
                // closed unchanged.
                if (_ToSyncAttributeTags.Contains(_AR.Tag.ToUpper()))
                {
                    string _TextString = _AR.TextString;
                    if (_AttDefs.ContainsValue(_AR.Tag))
                    {
                        foreach (KeyValuePair<ObjectId, string> _AttDefEntry in _AttDefs)
                        {
                            if (_AttDefEntry.Value == _AR.Tag)
                            {
                                AttributeDefinition _ad = (AttributeDefinition)_tr.GetObject(_AttDefEntry.Key, OpenMode.ForRead);
                                _AR.SetAttributeFromBlock(_ad, _br.BlockTransform);
                                _ad.Close();
                                break;
                            }

                        }
                    }
                    _AR.TextString = _TextString;
                }
                _AR.Close();
            }
        }

        /// <summary>
        /// Gibt Den Dynamischen Namen des Blockes anstatt des Anonymous Blocknamens zurück
        /// </summary>
        /// <param name="_br"></param>
        /// <param name="_tr"></param>
        /// <returns></returns>
        internal static string dtGetName(this BlockReference _br, Transaction _tr)
        {
            // For a dynamic block the reference's Name can be an anonymous definition name, so the
            // name of the dynamic definition is returned instead.
            string _return = _br.Name;
            if (_br.IsDynamicBlock)
            {
                // The using block disposes the record as soon as its name has been read.
                using (BlockTableRecord _btr = (BlockTableRecord)_tr.GetObject(_br.DynamicBlockTableRecord, OpenMode.ForRead))
                {
                    _return = _btr.Name;
                }
            }
            return _return;
        }

        /// <summary>
        /// Setzt den _Wert für den Eigenschaftsnamen _Eigenschaft, wenn dieser exisitert im _br;
        /// </summary>
        /// <param name="_br"></param>
        /// <param name="_propName">Eigenschaftsname</param>
        /// <param name="_propValue">Wert der Eigenschaft</param>
        /// <returns></returns>
        internal static bool dtSetDynamicProperty(this BlockReference _br, string _propName, object _propValue)
        {
            // Sets the first property whose name matches case-insensitively. It returns false when
            // the block is not dynamic, when no name matches, or when the assignment throws; the
            // search stops at the first matching name even if setting it fails.
            bool _return = false;
            if (_br.IsDynamicBlock)
            {
                foreach (DynamicBlockReferenceProperty _p in _br.DynamicBlockReferencePropertyCollection)
                {
                    if (_p.PropertyName.ToUpper() == _propName.ToUpper())
                    {
                        try
                        {
                            _p.Value = _propValue;
                            _return = true;
                            break;
                        }
                        catch
                        {
                            _return = false;
                            break;
                        }
                    }
                }
            }
            return _return;
        }

        /// <summary>
        /// Adds a new AttributeReference for each non-constant AttributeDefinition in the
        /// definition found by the reference's Name. Existing references are not checked, so
        /// calling it twice gives duplicates.
        /// </summary>
        internal static void dtAddBlockAttributes(this BlockReference _br, Transaction _tr)
        {
            Database _db = _br.Database;
            BlockTableRecord _btr = _db.dtGetBlockTableRecord(_tr, _br.Name);

            Matrix3d _BlockTransform = _br.BlockTransform;
            System.Collections.IEnumerator ie = _btr.GetEnumerator();

            // Loop through and get each attribute and add a reference in the block reference
            ie.Reset();
            while (ie.MoveNext())
            {
                // Opened directly by id outside the transaction, which is why the object is closed
                // explicitly at the end of each pass.
                DBObject _DBO = ((ObjectId)ie.Current).Open(OpenMode.ForRead, false);
                


                if (typeof(AttributeDefinition) == _DBO.GetType())
                {
                    AttributeDefinition _AttDef = (AttributeDefinition)_DBO;
                    // Constant attributes are skipped; the reference gets no AttributeReference
                    // for them.
                    if (_AttDef.Constant == false)
                    {

                        AttributeReference _ar = new AttributeReference();
                        _ar.SetAttributeFromBlock(_AttDef, _br.BlockTransform);

                        // The position is set explicitly from the definition point transformed by
                        // the insertion's BlockTransform.
                        _ar.Position = _AttDef.Position.TransformBy(_BlockTransform);
                        try
                        {
                            // The alignment point is copied only when it differs from the origin;
                            // exceptions here are ignored so that the attribute is still added.
                            if (_AttDef.AlignmentPoint != new Point3d())
                            {
                                _ar.AlignmentPoint = _AttDef.AlignmentPoint.TransformBy(_BlockTransform);
                            }
                        }
                        catch { }
                        try
                        {
                            // The new attribute is appended to the reference and then registered
                            // with the transaction so that it is committed with it. A failure
                            // silently leaves this attribute out.
                            _br.AttributeCollection.AppendAttribute(_ar);
                            _tr.AddNewlyCreatedDBObject(_ar, true);
                        }
                        catch { }
                    }
                    
                }
                _DBO.Close();
            }

            _btr.Close();
        }
        #endregion

        /// <summary>
        /// Returns false, with both points at the origin, when GeometricExtents throws; otherwise
        /// returns true with the reference's extents.
        /// </summary>
        internal static bool dtGetBoundingBoxFromBlockReference(this BlockReference _br, out Point3d _minPoint, out Point3d _maxPoint)
        {
            bool _return = false;
            _minPoint = new Point3d();
            _maxPoint = new Point3d(); 
            try
            {
                Extents3d _Extents = _br.GeometricExtents;
                _minPoint = _Extents.MinPoint;
                _maxPoint = _Extents.MaxPoint;
                _return = true;

            }
            catch { }
            return _return;
        }

    }
}
