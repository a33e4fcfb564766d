using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Bricscad.EditorInput;
using Bricscad.Runtime;
using Bricscad.ApplicationServices;


using Teigha.DatabaseServices;
using Teigha.Runtime;
using Teigha.Geometry;
using Teigha.Colors;
using AcMain;

namespace AcObjectExtensions
{
    internal static class _Database
    {
        #region Sonstige Methoden für Database
        /// <summary>
        /// Entfernt alle PDF-Definitionen, auf die keine PDF-Referenz mehr verweist
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_tr"></param>
        public static void dtRemoveNotReferecedPDFs(this Database _db, Transaction _tr)
        {
            ObjectId _UnderlayDictionaryId = ObjectId.Null;
            List<ObjectId> _UnderlayToRemove = new List<ObjectId>();
            String PdfDictItem;
            using (DBDictionary _Nods = (DBDictionary)_tr.GetObject(_db.NamedObjectsDictionaryId, OpenMode.ForWrite))
            {
                PdfDictItem = UnderlayDefinition.GetDictionaryKey(typeof(PdfDefinition));
                if (!_Nods.Contains(PdfDictItem))
                {
                    using (DBDictionary _DictForUnderlay = new DBDictionary())
                    {
                        _Nods.SetAt(PdfDictItem, _DictForUnderlay);
                        _tr.AddNewlyCreatedDBObject(_DictForUnderlay, true);
                    }
                }
                _UnderlayDictionaryId = _Nods.GetAt(PdfDictItem);
            }

            #region Alle Bestehen Underlay-Links zu rastergrafischen Dateien in der eingebundenen DWG-Datei auflisten
            using (DBDictionary _UnderlayDict = (DBDictionary)_tr.GetObject(_UnderlayDictionaryId, OpenMode.ForRead))
            {
                foreach (DBDictionaryEntry _UnderlayDictItem in _UnderlayDict)
                {
                    _UnderlayToRemove.Add(_UnderlayDictItem.Value);
                }
            }
            if (_UnderlayToRemove.Count == 0) return;
            #endregion
            List<Type> _RefTypes = new List<Type>();
            _RefTypes.Add(typeof(PdfReference));
            ObjectIdCollection _AllUnderlayRefs = _db.dtGetAllObjectIds(_tr, _RefTypes);
            #region Vorhandene überlagernde Grafikdefinitionen aus "Tobedeleted-Liste" entfernen
            foreach (ObjectId _UnderlayRefId in _AllUnderlayRefs)
            {
                using (PdfReference _UnderlayRef = (PdfReference)_tr.GetObject(_UnderlayRefId, OpenMode.ForRead, false, true))
                {
                    if (_UnderlayToRemove.Contains(_UnderlayRef.DefinitionId))
                    {
                        _UnderlayToRemove.Remove(_UnderlayRef.DefinitionId);
                    }
                }
            }
            #endregion
            #region Die überbleibende aus "Tobedeleted-Liste" löschen
            foreach (ObjectId _UnderlayDefId in _UnderlayToRemove)
            {
                using (PdfDefinition _UnderlayDef = (PdfDefinition)_tr.GetObject(_UnderlayDefId, OpenMode.ForWrite))
                {
                    using (DBDictionary _DBDict = (DBDictionary)_tr.GetObject(_UnderlayDictionaryId, OpenMode.ForWrite))
                    {
                        _DBDict.Remove(_UnderlayDefId);
                    }
                    _UnderlayDef.Erase(true);
                }
            }
            #endregion
        }
        public static void dtRemoveNotReferecedImages(this Database _db, Transaction _tr)
        {
            ObjectId _ImageDictionaryId = _db.dtGetDBDictionary(_tr, "ACAD_IMAGE_DICT");
            if (_ImageDictionaryId == ObjectId.Null) return;
            List<ObjectId> _ImageDefsToRemove = new List<ObjectId>();
            #region Alle Bestehde RasterImages in der eingebundenen DWG-Datei auflisten --> Entfernhlen
            using (DBDictionary _ImageDict = (DBDictionary)_tr.GetObject(_ImageDictionaryId, OpenMode.ForRead))
            {
                foreach (DBDictionaryEntry _ImageDictItem in _ImageDict)
                {
                    _ImageDefsToRemove.Add(_ImageDictItem.Value);
                }
            }
            if (_ImageDefsToRemove.Count == 0) return;
            #endregion
            List<Type> _RefTypes = new List<Type>();
            _RefTypes.Add(typeof(RasterImage));
            ObjectIdCollection _AllImageRefs = _db.dtGetAllObjectIds(_tr, _RefTypes);
            #region Vorhande RasterImages aus Entfernenliste entfernen
            foreach (ObjectId _Id in _AllImageRefs)
            {
                using (RasterImage _ImageRef = (RasterImage)_tr.GetObject(_Id, OpenMode.ForRead, false, true))
                {
                    if (_ImageDefsToRemove.Contains(_ImageRef.ImageDefId))
                    {
                        _ImageDefsToRemove.Remove(_ImageRef.ImageDefId);
                    }
                }
            }
            #endregion
            #region Die übrigen entfernen
            foreach (ObjectId _RastImageDefId in _ImageDefsToRemove)
            {
                using (RasterImageDef _RasterImageDef = (RasterImageDef)_tr.GetObject(_RastImageDefId, OpenMode.ForWrite))
                {
                    using (DBDictionary _DBDict = (DBDictionary)_tr.GetObject(_ImageDictionaryId, OpenMode.ForWrite))
                    {
                        _DBDict.Remove(_RastImageDefId);
                    }
                    _RasterImageDef.Erase(true);
                }
            }
            #endregion
        }
        /// <summary>
        /// Boolean ob der angebene Layer in dieser Datenbank vorhaneden ist
        /// </summary>
        /// <param name="_Name">Name des Layer</param>
        /// <param name="_ExactMatch">Gibt gennent werden ob Schreibweise die selbe sein muss</param>
        internal static Boolean dtLayerExists(this Database _db, Transaction _tr, String _Name, bool _ExactMatch = true)
        {
            return dtTableObjectExist(_db, _tr, _db.LayerTableId, _Name, _ExactMatch);
        }
        /// <summary>
        /// Boolean ob der angebene Block in dieser Datenbank vorhaneden ist
        /// </summary>
        /// <param name="_Name">Name des Blocks</param>
        /// <param name="_ExactMatch">Gibt gennent werden ob Schreibweise die selbe sein muss</param>
        internal static Boolean dtBlockExists(this Database _db, Transaction _tr, String _Name, bool _ExactMatch = true)
        {
            return dtTableObjectExist(_db, _tr, _db.BlockTableId, _Name, _ExactMatch);
        }
        /// <summary>
        /// Boolean ob der angebene Linientyp in dieser Datenbank vorhaneden ist
        /// </summary>
        /// <param name="_Name">Name des Linientyp</param>
        /// <param name="_ExactMatch">Gibt gennent werden ob Schreibweise die selbe sein muss</param>
        internal static Boolean dtLineTypeExists(this Database _db, Transaction _tr, String _Name, bool _ExactMatch = true)
        {
            return dtTableObjectExist(_db, _tr, _db.LinetypeTableId, _Name, _ExactMatch);
        }
        /// <summary>
        /// Boolean ob der angebene Textstil in dieser Datenbank vorhaneden ist
        /// </summary>
        /// <param name="_Name">Name des Textstil</param>
        /// <param name="_ExactMatch">Gibt gennent werden ob Schreibweise die selbe sein muss</param>
        internal static Boolean dtTextsytleExists(this Database _db, Transaction _tr, String _Name, bool _ExactMatch = true)
        {
            return dtTableObjectExist(_db, _tr, _db.TextStyleTableId, _Name, _ExactMatch);
        }

        /// <summary>
        /// Boolean ob der angebene Eintrag in der angegebenen Datenbanktabelle der Datenbank in der sich  das Objekt befindet
        /// vorhaneden ist
        /// </summary>
        /// <param name="_TableId">ID für das ein Eintrag gesucht wird</param>
        /// <param name="_Name">Name des Eintrages der gesucht wird</param>
        /// <param name="_ExactMatch">Gibt gennent werden ob Schreibweise die selbe sein muss</param>
        private static Boolean dtTableObjectExist(Database _db, Transaction _tr, ObjectId _TableId, String _Name, bool _ExactMatch)
        {
            Boolean _Exist = false;
            using (SymbolTable _Table = (SymbolTable)_tr.GetObject(_TableId, OpenMode.ForRead))
            {
                if (_ExactMatch)
                {
                    try
                    {
                        ObjectId _TestId = _Table[_Name];
                        if (_TestId != ObjectId.Null) _Exist = true;
                    }
                    catch { }
                }
                else
                {
                    foreach (ObjectId _SymbId in _Table)
                    {
                        using (SymbolTableRecord _SymbRec = (SymbolTableRecord)_tr.GetObject(_SymbId, OpenMode.ForRead))
                        {
                            if (_SymbRec.Name.ToUpper() == _Name.ToUpper()) _Exist = true;
                        }
                    }
                }
            }
            return _Exist;
        }
        /// <summary>
        /// Listet alle BlockTableRecords
        /// </summary>
        /// <param name="_db">Database mit der gecheckt wird</param>
        /// <returns></returns>
        internal static ObjectIdCollection dtGetAllBlockTableRecordsAndLayouts(this Database _db, Transaction _tr)
        {
            ObjectIdCollection _ObjIdCol = dtGetBlockTableRecords(_db, _tr, true);
            BlockTableRecord _Ms = _db.dtGetModelSpace(_tr);
            if (!_ObjIdCol.Contains(_Ms.ObjectId)) _ObjIdCol.Add(_Ms.ObjectId);
            _Ms.Close();
            foreach (ObjectId _Objid in _db.dtGetLayoutsBlockTableRecords(_tr))
            {
                if (!_ObjIdCol.Contains(_Objid)) _ObjIdCol.Add(_Objid);
            }
            return _ObjIdCol;
        }
        /// <summary>
        /// Alle Blatteintragungen werden aufgelitet und die ojekt-Id's wieder gegeben
        /// </summary>
        /// <param name="_db">Datenbank in der der Eintrag zu finden ist</param>
        /// <returns></returns>
        internal static ObjectIdCollection dtGetAllObjectIds(this Database _db, Transaction _tr)
        {
            return _db.dtGetAllObjectIds(_tr, new List<Type>());
        }
        /// <summary>
        /// Alle Objekt-Ids aller Blöcke, Layouts u. Blatteinträge werden zurueck gegeben
        /// </summary>
        /// <param name="_db">Datenbank in der der Eintrag zu finden ist</param>
        /// <returns></returns>
        internal static ObjectIdCollection dtGetAllObjectIds(this Database _db, Transaction _tr, List<Type> _ofTypeList)
        {
            ObjectIdCollection _Ret = new ObjectIdCollection();
            foreach (ObjectId _Btrid in _db.dtGetAllBlockTableRecordsAndLayouts(_tr))
            {
                BlockTableRecord _Btr = (BlockTableRecord)_tr.GetObject(_Btrid, OpenMode.ForRead);
                foreach (ObjectId _ObjId in _Btr)
                {
                    DBObject _DBObj = _tr.GetObject(_ObjId, OpenMode.ForRead);
                    if (_ofTypeList.Count == 0 || _ofTypeList.Contains(_DBObj.GetType()))
                    {
                        _Ret.Add(_ObjId);
                    }
                    //Füge Attribute von Blöcke hinzu
                    if (_DBObj.GetType() == typeof(BlockReference))
                    {
                        if (_ofTypeList.Count == 0 || _ofTypeList.Contains(typeof(AttributeReference)))
                        {
                            if (((BlockReference)_DBObj).AttributeCollection != null && ((BlockReference)_DBObj).AttributeCollection.Count > 0)
                            {
                                foreach (ObjectId _AttObjId in ((BlockReference)_DBObj).AttributeCollection)
                                {
                                    Entity _AttEntity = (Entity)_tr.GetObject(_AttObjId, OpenMode.ForRead);
                                    _Ret.Add(_AttObjId);
                                    _AttEntity.Close();
                                }
                            }
                        }
                    }
                    _DBObj.Close();   
                }
                _Btr.Close();
            }
            return _Ret;
        }
        /// <summary>
        /// Gibt den ModelSpace zurück
        /// </summary>
        /// <param name="_db">Datenbank in der Gesucht werden soll</param>
        /// <returns>Der ModelSpace</returns>
        internal static BlockTableRecord dtGetModelSpace(this Database _db, Transaction _tr)
        {
            return dtGetBlockTableRecord(_db, _tr, BlockTableRecord.ModelSpace);
        }
        /// <summary>
        /// Gibt den aktuell zugridffenden Bereich zurück (CurrentSpace)
        /// </summary>
        /// <param name="_db">Datenbank in der Gesucht werden soll</param>
        /// <returns>Der CurrentSpace</returns>
        internal static BlockTableRecord dtGetCurrentSpace(this Database _db, Transaction _tr)
        {
            if (_db.CurrentSpaceId == ObjectId.Null)
            {
                String _VorTab = (String)Application.GetSystemVariable("CTAB");
                Application.SetSystemVariable("CTAB", "Model");
                Application.SetSystemVariable("CTAB", _VorTab);
            }
            return (BlockTableRecord)_tr.GetObject(_db.CurrentSpaceId, OpenMode.ForWrite);
        }
        /// <summary>
        /// Gibt die Symboltabelle für den angegebenen _SymbolTableName aus
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_SymbolTableName">(Layer,Block,Style,Linetype,RegApp) etc. </param>
        /// <returns>die beschriebene SymbolTable</returns>
        internal static SymbolTable dtGetTable(this Database _db, Transaction _tr, String _SymbolTableName)
        {
            ObjectId _SymbTableID = ObjectId.Null;
            switch (_SymbolTableName.ToUpper())
            {
                case AcTableNames.Layer:
                    _SymbTableID = _db.LayerTableId;
                    break;
                case AcTableNames.Block:
                    _SymbTableID = _db.BlockTableId;
                    break;
                case AcTableNames.Style:
                    _SymbTableID = _db.TextStyleTableId;
                    break;
                case AcTableNames.LTyp:
                    _SymbTableID = _db.LinetypeTableId;
                    break;
                case AcTableNames.Appid:
                    _SymbTableID = _db.RegAppTableId;
                    break;
                case AcTableNames.DimStyle:
                    _SymbTableID = _db.DimStyleTableId;
                    break;
                case AcTableNames.ViewPort:
                    _SymbTableID = _db.ViewportTableId;
                    break;
                case AcTableNames.View:
                    _SymbTableID = _db.ViewTableId;
                    break;
                case AcTableNames.Ucs:
                    _SymbTableID = _db.UcsTableId;
                    break;
            }
            return (SymbolTable)_tr.GetObject(_SymbTableID, OpenMode.ForRead);
        }
        /// <summary>
        /// Fügt einen BlockTableRecord hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_BlockName">Name des BlockTableRecords</param>
        /// <returns></returns>
        internal static ObjectId dtAddNamedBlock(this Database _db, Transaction _tr, String _BlockName)
        {
            BlockTable _Bt = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForWrite);
            BlockTableRecord _Btr = new BlockTableRecord();
            _Btr.Name = _BlockName;
            ObjectId _RetId = _Bt.Add(_Btr);
            _Btr.Close();
            _Bt.Close();
            return _RetId;
        }
        /// <summary>
        /// Fügt einen BlockTableRecord hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_BlockName">Name des BlockTableRecords</param>
        /// <param name="_ToAddEntities">Liste mit den gewünschten Entitäten</param>
        /// <param name="_BasePoint"></param>
        /// <returns></returns>
        internal static ObjectId dtAddNamedBlock(this Database _db, Transaction _tr, String _BlockName, List<Entity> _ToAddEntities, Point3d _BasePoint)
        {
            BlockTable _Bt = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForWrite);
            BlockTableRecord _Btr = new BlockTableRecord();
            _Btr.Name = _BlockName;
            Plane _Plane = new Plane(_BasePoint, Vector3d.ZAxis);
            Matrix3d _Matrix = Matrix3d.WorldToPlane(_Plane);
            ObjectId _RetId = _Bt.Add(_Btr);
            foreach (Entity _Ent in _ToAddEntities)
            {
                try
                {
                    _Ent.TransformBy(_Matrix);
                    _Btr.dtAppendEntity(_tr, _Ent);
                    _Ent.Close();
                }
                catch { }
            }
            _Btr.Close();
            _Bt.Close();

            return _RetId;
        }
        /// <summary>
        /// Fügt einen unbenannten BlockTableRecord hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_KennBuchstabe">Anfngs Buchstabe zu kennzeichung</param>
        /// <returns></returns>
        internal static ObjectId dtAddUnnamedBlock(this Database _db, Transaction _tr, String _KennBuchstabe)
        {
            BlockTable _Bt = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForWrite);
            BlockTableRecord _Btr = new BlockTableRecord();
            _Btr.Name = "*" + _KennBuchstabe;
            ObjectId _RetId = _Bt.Add(_Btr);
            _Btr.Close();
            _Bt.Close();
            return _RetId;
        }
        /// <summary>
        /// Fügt einen uneineindeutigen BlockTableRecord hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_KennBuchstabe">Anfangsbuchstabe zur Kennzeichnung</param>
        /// <param name="_ToAddEntities"></param>
        /// <param name="_BasePoint"></param>
        /// <returns></returns>
        internal static ObjectId dtAddUnnamedBlock(this Database _db, Transaction _tr, String _KennBuchstabe, List<Entity> _ToAddEntities, Point3d _BasePoint)
        {
            ObjectId _RetId = ObjectId.Null;
            using (BlockTable _Bt = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForWrite))
            {
                using (BlockTableRecord _Btr = new BlockTableRecord())
                {
                    _Btr.Name = "*" + _KennBuchstabe;
                    Plane _Plane = new Plane(_BasePoint, Vector3d.ZAxis);
                    Matrix3d _Matrix = Matrix3d.WorldToPlane(_Plane);
                    _RetId = _Bt.Add(_Btr);
                    foreach (Entity _Ent in _ToAddEntities)
                    {
                        try
                        {
                            _Ent.TransformBy(_Matrix);
                            _Btr.dtAppendEntity(_tr, _Ent);
                        }
                        catch { }
                    }
                }
            }
            return _RetId;
        }
        /// <summary>
        /// Gibt alle Xref-Blöcke zurück
        /// </summary>
        /// <param name="_db">Datenbank mit der Xrefs gesucht werden sollen</param>
        internal static ObjectIdCollection dtGetXrefs(this Database _db, Transaction _tr)
        {
            BlockTable _BlockTable = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForRead);
            ObjectIdCollection _Retval = _BlockTable.dtGetXrefs(_tr);
            _BlockTable.Close();
            return _Retval;
        }
        /// <summary>
        /// Gibt alle Layout-BlockTableRecords zurück
        /// </summary>
        /// <param name="_db">Datenbank mit der Layouts gesucht werden sollen</param>
        internal static ObjectIdCollection dtGetLayoutsBlockTableRecords(this Database _db, Transaction _tr)
        {
            BlockTable _BlockTable = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForRead);
            ObjectIdCollection _Retval = _BlockTable.dtGetLayouts(_tr);
            _BlockTable.Close();
            return _Retval;
        }
        /// <summary>
        /// Gibt alle Blöcke zurück
        /// </summary>
        /// <param name="_db">Datenbank mit der Blöcke gesucht werden sollen</param>
        internal static ObjectIdCollection dtGetBlockTableRecords(this Database _db, Transaction _tr, Boolean _IncludeAnonym)
        {
            BlockTable _BlockTable = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForRead);
            ObjectIdCollection _Retval = _BlockTable.dtGetBlocks(_tr, _IncludeAnonym);
            _BlockTable.Close();
            return _Retval;
        }
        /// <summary>
        /// Gibt alle Blocknamen zurück
        /// </summary>
        /// <param name="_db">Datenbank mit der Blöcke gesucht werden sollen</param>
        internal static List<string> dtGetBlockNames(this Database _db, Transaction _tr, Boolean _IncludeAnonym)
        {
            BlockTable _BlockTable = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForRead);
            List<string> _Retval = _BlockTable.dtGetBlockNames(_tr, _IncludeAnonym);
            _BlockTable.Close();
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Block 
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Bloecks</param>
        internal static BlockTableRecord dtGetBlockTableRecord(this Database _db, Transaction _tr, String _Name)
        {
            BlockTableRecord _Retval = (BlockTableRecord)dtGetTableRecord(_db, _tr, AcTableNames.Block, _Name, true);
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Block 
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Bloecks</param>
        internal static ObjectId dtGetBlockTableRecordId(this Database _db, Transaction _tr, String _Name)
        {
            ObjectId _Retval = (ObjectId)dtGetTableRecord(_db, _tr, AcTableNames.Block, _Name, false);
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Layer mit dem übergebenen Namen.
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Layers</param>
        internal static LayerTableRecord dtGetLayerTableRecord(this Database _db, Transaction _tr, String _Name)
        {
            LayerTableRecord _Retval = (LayerTableRecord)dtGetTableRecord(_db, _tr, AcTableNames.Layer, _Name, true);
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Layer mit dem übergebenen Namen.
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Layers</param>
        internal static ObjectId dtGetLayerTableRecordId(this Database _db, Transaction _tr, String _Name)
        {
            ObjectId _Retval = (ObjectId)dtGetTableRecord(_db, _tr, AcTableNames.Layer, _Name, false);
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Layer mit dem übergebenen Namen.
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Layers</param>
        /// <param name="_CreateIfDoesntExist">Wenn nicht vorhanden soll er erstellt werden</param>
        internal static ObjectId dtGetLayerTableRecord(this Database _db, Transaction _tr, String _Name, Boolean _CreateIfDoesntExist)
        {
            ObjectId _Retval = (ObjectId)dtGetTableRecord(_db, _tr, AcTableNames.Layer, _Name, false);
            if (_Retval == ObjectId.Null)
            {
                if (_CreateIfDoesntExist)
                {
                    LayerTable _lt = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForWrite);
                    LayerTableRecord _LayerTableR = new LayerTableRecord();
                    _LayerTableR.Name = _Name;
                    _lt.Add(_LayerTableR);
                    _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                    _Retval = _LayerTableR.ObjectId;
                    _LayerTableR.Close();
                    _lt.Close();
                }
            }
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Layer mit dem übergebenen Namen.
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Layers</param>
        /// <param name="_CreateIfDoesntExist">Wenn nicht vorhanden soll er erstellt werden</param>
        /// <param name="_AcCol">FARBE</param>
        internal static ObjectId dtGetLayerTableRecord(this Database _db, Transaction _tr, String _Name, Boolean _CreateIfDoesntExist, Color _AcCol)
        {
            ObjectId _Retval = (ObjectId)dtGetTableRecord(_db, _tr, AcTableNames.Layer, _Name, false);
            if (_Retval == ObjectId.Null)
            {
                if (_CreateIfDoesntExist)
                {
                    LayerTable _lt = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForWrite);
                    LayerTableRecord _LayerTableR = new LayerTableRecord();
                    _LayerTableR.Name = _Name;
                    _LayerTableR.Color = _AcCol;
                    _lt.Add(_LayerTableR);
                    _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                    _Retval = _LayerTableR.ObjectId;
                    _LayerTableR.Close();
                    _lt.Close();
                }
            }
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Layer mit dem übergebenen Namen.
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Layers</param>
        /// <param name="_CreateIfDoesntExist">Wenn nicht vorhanden soll er erstellt werden</param>
        /// <param name="_AcCol">FARBE</param>
        /// <param name="_LineTypeId">LINETYPE</param>
        internal static ObjectId dtGetLayerTableRecord(this Database _db, Transaction _tr, String _Name, Boolean _CreateIfDoesntExist, Color _AcCol, ObjectId _LineTypeId)
        {
            ObjectId _Retval = (ObjectId)dtGetTableRecord(_db, _tr, AcTableNames.Layer, _Name.Replace("*", "").Replace(":", ""), false);
            if (_Retval == ObjectId.Null)
            {
                if (_CreateIfDoesntExist)
                {
                    LayerTable _lt = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForWrite);
                    LayerTableRecord _LayerTableR = new LayerTableRecord();
                    _LayerTableR.Name = _Name.Replace("*", "").Replace(":", "");
                    _LayerTableR.Color = _AcCol;
                    _LayerTableR.LinetypeObjectId = _LineTypeId;
                    _lt.Add(_LayerTableR);
                    _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                    _Retval = _LayerTableR.ObjectId;
                    _LayerTableR.Close();
                    _lt.Close();
                }
            }
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Textstyle mit entsprechendem Namen
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Texstile</param>
        internal static TextStyleTableRecord dtGetTextStyleTableRecord(this Database _db, Transaction _tr, String _Name)
        {
            TextStyleTableRecord _Retval = (TextStyleTableRecord)dtGetTableRecord(_db, _tr, AcTableNames.Style, _Name, true);
            return _Retval;
        }
        /// <summary>
        /// Ermittelt den Textstyle mit entsprechendem Namen
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_Name">Name des Texstile</param>
        internal static ObjectId dtGetTextStyleTableRecordId(this Database _db, Transaction _tr, String _Name)
        {
            ObjectId _Retval = (ObjectId)dtGetTableRecord(_db, _tr, AcTableNames.Style, _Name, false);
            return _Retval;
        }
        /// <summary>
        /// Gibt in der Datenbank die ensprechenden als Objekt oder Id 
        /// </summary>
        /// <param name="_db">Datenbank in welcher gesucht wird</param>
        /// <param name="_AsObject">Muss auf jeden Fall als Objekt zurueckgegeben werden?</param>
        /// <param name="_SymbolTableName">Name des Tables SymbolTable Referenz aus Datenbankklasse</param>
        /// <param name="_Name">Name des Eintrags</param>
        /// <returns></returns>
        internal static Object dtGetTableRecord(this Database _db, Transaction _tr, String _SymbolTableName, String _Name, Boolean _AsObject)
        {
            ObjectId _SymbTableID = ObjectId.Null;
            switch (_SymbolTableName.ToUpper())
            {
                case AcTableNames.Layer:
                    _SymbTableID = _db.LayerTableId;
                    break;
                case AcTableNames.Block:
                    _SymbTableID = _db.BlockTableId;
                    break;
                case AcTableNames.Style:
                    _SymbTableID = _db.TextStyleTableId;
                    break;
                case AcTableNames.LTyp:
                    _SymbTableID = _db.LinetypeTableId;
                    break;
                case AcTableNames.Appid:
                    _SymbTableID = _db.RegAppTableId;
                    break;
                case AcTableNames.DimStyle:
                    _SymbTableID = _db.DimStyleTableId;
                    break;
                case AcTableNames.ViewPort:
                    _SymbTableID = _db.ViewportTableId;
                    break;
                case AcTableNames.View:
                    _SymbTableID = _db.ViewTableId;
                    break;
                case AcTableNames.Ucs:
                    _SymbTableID = _db.UcsTableId;
                    break;
            }
            ObjectId _RetId = ObjectId.Null;

            using (SymbolTable _SymbolTable = (SymbolTable)_tr.GetObject(_SymbTableID, OpenMode.ForRead))
            {
                try
                {
                    _RetId = _SymbolTable[_Name];
                }
                catch { }
            }
            if (_AsObject)
            {
                return (SymbolTableRecord)_tr.GetObject(_RetId, OpenMode.ForWrite);
            }
            return _RetId;
        }
        /// <summary>
        /// Exportiert im Moment nur Blöcke in die angegebene Datei -> returnt ob erfolgreich
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_TargetFileName"></param>
        /// <param name="_BlockNameForExport"></param>
        /// <returns></returns>
        internal static Boolean dtExportBlocks(this Database _db, Transaction _tr, String _TargetFileName, String _BlockNameForExport)
        {
            Boolean _OK = false;
            if (File.Exists(_TargetFileName))
            {
                try
                {
                    Database _TargetDb = new Database(false, false);
                    _TargetDb.ReadDwgFile(_TargetFileName, FileShare.ReadWrite, true, "");
                    using (Transaction _Tr = _TargetDb.TransactionManager.StartTransaction())
                    {
                        _OK = dtImportBlocks(_TargetDb, _Tr, _db, new List<String>() { _BlockNameForExport });
                        _Tr.Commit();
                    }
                    if (_OK)
                    {
                        _TargetDb.SaveAs(_TargetFileName, DwgVersion.Current);
                    }
                    _TargetDb.CloseInput(true);
                    _TargetDb.Dispose();
                }
                catch { }
            }
            return _OK;
        }
        /// <summary>
        /// Die angegebenen Block werden aus der angegebenen Datei importiert
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_SourceFileName"></param>
        /// <param name="_BlockNameForImport"></param>
        internal static Boolean dtImportBlocks(this Database _db, Transaction _tr, String _SourceFileName, String _BlockNameForImport)
        { return dtImportBlocks(_db, _tr, _SourceFileName, new List<string>() { _BlockNameForImport }); }
        internal static Boolean dtImportBlocks(this Database _db, Transaction _tr, String _SourceFileName, List<String> _BlockNamesForImport)
        {
            Boolean _OK = false;
            if (File.Exists(_SourceFileName))
            {
                Database _SourceDb = new Database(true, true);
                _SourceDb.ReadDwgFile(_SourceFileName, FileShare.Read, true, "");
                _OK = _db.dtImportBlocks(_tr, _SourceDb, _BlockNamesForImport);
                _SourceDb.CloseInput(true);
                _SourceDb.Dispose();
            }
            return _OK;
        }

        /// <summary>
        /// Alle Blocks werden aus der angegebenen Quelldatei importiert
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_SourceFileName"></param>
        internal static Boolean dtImportBlocks(this Database _db, Transaction _tr, String _SourceFileName)
        {
            Boolean _OK = false;
            if (File.Exists(_SourceFileName))
            {
                Database _SourceDb = new Database(true, true);
                _SourceDb.ReadDwgFile(_SourceFileName, FileShare.Read, true, "");
                _OK = _db.dtImportBlocks(_tr, _SourceDb, new List<string>());
                _SourceDb.CloseInput(true);
                _SourceDb.Dispose();
            }
            return _OK;
        }
        /// <summary>
        /// Die angegebenen Blöcke werden aus der angegebenen Quelldatenbank importiert
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_sourceDb"></param>
        /// <param name="_BlockNamesForImport"></param>
        internal static Boolean dtImportBlocks(this Database _db, Transaction _tr, Database _sourceDb, List<String> _BlockNamesForImport)
        {
            Boolean _Alle = (_BlockNamesForImport.Count == 0);
            Boolean _WasIm = false;
            List<String> _BlockNamesToUpper = new List<string>();
            foreach (String _Str in _BlockNamesForImport) { _BlockNamesToUpper.Add(_Str.ToUpper()); }

            try
            {
                ObjectIdCollection _blockIds = new ObjectIdCollection();

                using (Transaction _trans = _sourceDb.TransactionManager.StartTransaction())
                {
                    BlockTable _blockTable;
                    _blockTable = (BlockTable)_trans.GetObject(_sourceDb.BlockTableId, OpenMode.ForRead, false);

                    // Check each block in the block table
                    foreach (ObjectId _blkid in _blockTable)
                    {
                        BlockTableRecord _btr;
                        _btr = (BlockTableRecord)_trans.GetObject(_blkid, OpenMode.ForRead, false);

                        if (_BlockNamesToUpper.Contains(_btr.Name.ToUpper()))
                        {
                            _blockIds.Add(_blkid);
                        }
                        else if (_Alle)
                        {
                            if (!_btr.IsAnonymous && !_btr.IsAProxy && !_btr.IsErased && !_btr.IsFromExternalReference && !_btr.IsFromOverlayReference && !_btr.IsLayout) 
                                _blockIds.Add(_blkid);
                        }
                        _btr.Close();
                    }

                    _blockTable.Close();

                    if (_blockIds.Count > 0)
                    {
                        // Copy block to destination database

                        foreach (ObjectId _Id in _blockIds)
                        {
                            ObjectIdCollection _blockIds2 = new ObjectIdCollection();
                            _blockIds2.Add(_Id);
                            try
                            {
                                using (IdMapping _mapping = new IdMapping())
                                {
                                    _sourceDb.WblockCloneObjects(_blockIds2, _db.BlockTableId, _mapping, DuplicateRecordCloning.Replace, false);
                                    _WasIm = true;
                                }
                            }
                            catch
                            {
                                if (!_Alle)
                                {
                                    _WasIm = false;
                                }
                            }
                        }
                    }
                }

            }
            catch (System.Exception _ex)
            {
                ErrorHandler.PrintError(new System.Exception("\nBeim Import ist ein Fehler aufgetreten (" + _ex.Message + ")"));
            }
            return _WasIm;
        }
        /// <summary>
        /// Importiert Symbole in diese Datenbank
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_SourceFileName">Datei aus der Importiert werden soll</param>
        /// <param name="_SymTableClassName">Symboltabelle aus der importiert werden soll</param>
        /// <param name="_SymbolNamesForImport">Namen der zu importierenden Symbole</param>
        internal static Boolean dtImportSymbols(this Database _db, String _SourceFileName, String _SymTableClassName, List<String> _SymbolNamesForImport)
        {//z.B. _SymTableClassName="LayerTable" _SymbolNamesForImport= Liste der Namen der Layer
            Boolean _OK = false;
            if (File.Exists(_SourceFileName))
            {
                Database _SourceDb = new Database(true, true);
                _SourceDb.ReadDwgFile(_SourceFileName, FileShare.Read, true, "");
                _OK = _db.dtImportSymbols(_SourceDb, _SymTableClassName, _SymbolNamesForImport);
                _SourceDb.CloseInput(true);
                _SourceDb.Dispose();
            }
            return _OK;
        }
        /// <summary>
        /// Importiert Symbole in diese Datenbank
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_sourceDb">Datenbank aus der der Symbol imp. erfolgen soll</param>
        /// <param name="_SymTableClassName">Neme der Symbol-Tabellen-Klasse</param>
        /// <param name="_SymbolNamesForImport">Namen der zu importierenden Symbole</param>
        internal static Boolean dtImportSymbols(this Database _db, Database _sourceDb, String _SymTableClassName, List<String> _SymbolNamesForImport)
        {//z.B. _SymTableClassName="LayerTable" _SymbolNamesForImport= Liste der Namen der Layer
            Boolean _OK = false;
            if (!_SymTableClassName.ToUpper().EndsWith("TABLE")) _SymTableClassName += "Table";
            List<String> _SymbolNamesForImportToUpper = new List<string>();
            foreach (String _Str in _SymbolNamesForImport) { _SymbolNamesForImportToUpper.Add(_Str.ToUpper()); }

            try
            {
                ObjectIdCollection _symbolIds = new ObjectIdCollection();

                ObjectId _srcTableId = _sourceDb.GetSymbolTableByClassName(_SymTableClassName);
                ObjectId _TargetTableId = _db.GetSymbolTableByClassName(_SymTableClassName);

                using (Transaction _trans = _sourceDb.TransactionManager.StartTransaction())
                {

                    SymbolTable _symTable = (SymbolTable)_trans.GetObject(_srcTableId, OpenMode.ForRead, false);
                    foreach (ObjectId _srcSymId in _symTable)
                    {
                        SymbolTableRecord _srcSymR = (SymbolTableRecord)_trans.GetObject(_srcSymId, OpenMode.ForRead, false);
                        if (_SymbolNamesForImportToUpper.Contains(_srcSymR.Name.ToUpper()))
                        {
                            _symbolIds.Add(_srcSymId);
                        }
                        _srcSymR.Close();
                    }

                    _symTable.Close();
                }

                if (_symbolIds.Count > 0)
                {
                    // Copy symbols to destination database
                    IdMapping _mapping = new IdMapping();
                    try
                    {
                        _sourceDb.WblockCloneObjects(_symbolIds, _TargetTableId, _mapping, DuplicateRecordCloning.Replace, false);
                        _OK = true;
                    }
                    catch
                    {
                        _sourceDb.WblockCloneObjects(_symbolIds, _TargetTableId, _mapping, DuplicateRecordCloning.Ignore, false);
                        _OK = true;
                    }
                }

            }
            catch (System.Exception _ex)
            {
                ErrorHandler.PrintError(new System.Exception("\nBeim Import ist ein Fehler aufgetreten (" + _ex.Message + ")"));
            }
            return _OK;
        }
        internal static ObjectId GetSymbolTableByClassName(this Database _cdb, String _SymTableClassName)
        {
            ObjectId _rId = ObjectId.Null;
            System.Reflection.PropertyInfo[] _Infos = typeof(Database).GetProperties();

            ObjectIdCollection _AlleIds = new ObjectIdCollection();
            foreach (System.Reflection.PropertyInfo _Info in _Infos)
            {
                if (_Info.PropertyType == typeof(ObjectId))
                {
                    try
                    {
                        ObjectId _Id = (ObjectId)_Info.GetValue(_cdb, null);
                        if (_Id != ObjectId.Null) _AlleIds.Add(_Id);
                    }
                    catch { }
                }
            }

            using (Transaction _tr = _cdb.TransactionManager.StartTransaction())
            {
                foreach (ObjectId _Id in _AlleIds)
                {
                    try
                    {
                        //Hier kann es zu einem Fehler kommen, weil ggf. nicht alle Tabellen angelegt worden sein müssen. 
                        SymbolTable _SymTab = _tr.GetObject(_Id, OpenMode.ForRead) as SymbolTable;
                        if (_SymTab != null && _SymTab.GetType().Name.ToUpper() == _SymTableClassName.ToUpper())
                        {
                            _rId = _Id;
                            _SymTab.Close();
                        }
                    }
                    catch { }
                }
            }
            return _rId;
        }
        /// <summary>
        /// Importiert eine Block-Zeichnung als eingebundenen Block in die Online-Datenbank
        /// </summary>
        internal static Boolean dtImportBlockDWG(this Database _db, Transaction _tr, String _Blockdatei, out ObjectId _BtrId)
        {
            _BtrId = ObjectId.Null;
            Boolean _OK = false;

            FileInfo _Fileinfo = new FileInfo(_Blockdatei);

            String _BlockName = _Fileinfo.Name.Substring(0, _Fileinfo.Name.Length - 4);

            if (File.Exists(_Blockdatei))
            {
                using (Database _import = new Database(false, true))
                {
                    try
                    {
                        _import.ReadDwgFile(_Blockdatei, FileShare.Read, true, null);
                        _db.Insert(_BlockName, _import, false);
                        _OK = true;
                    }
                    catch (Teigha.Runtime.Exception _Ex)
                    {
                        Application.ShowAlertDialog("006 - " + _Ex.Message);
                    }
                }
            }
            if (_OK)
            {
                _BtrId = _db.dtGetBlockTableRecordId(_tr, _BlockName);
            }
            return _OK;
        }
        /// <summary>
        /// Importiert ein bestimmtes Plot-Setting aus einer Datei als PlotSetting in diese Datenbank 
        /// WICHTIG: Kann nur unterschiedliche einträge hinzufügen. Plot-Settings die bereits vorhanden sind, etc.
        /// muessen vorher entfernt werden.
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_SourceFileName">Datei aus der das Plotsetting kommt</param>
        /// <param name="_PlotSettingsName">Name des neuen Plottsettings-Names (bereits vorahnden Namen werden wie im AutoCad mit *
        /// versehen)</param>
        internal static void dtImportPlotSettings(this Database _db, Transaction _tr, String _SourceFileName, String _PlotSettingsName)
        {
            if (File.Exists(_SourceFileName))
            {
                Database _SourceDb = new Database(true, true);
                _SourceDb.ReadDwgFile(_SourceFileName, FileShare.Read, true, "");
                _db.dtImportPlotSettings(_tr, _SourceDb, _PlotSettingsName);
                _SourceDb.CloseInput(true);
                _SourceDb.Dispose();
            }
        }
        /// <summary>
        /// Importiert ein bestimmtes Plot-Setting aus einer Database als PlotSetting in diese Datenbank 
        /// WICHTIG: Kann nur unterschiedliche einträge hinzufügen. Plot-Settings die bereits vorhanden sind, etc.
        /// muessen vorher entfernt werden.
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_dbSource">Datenbank aus der die Plotsettings-Kommen</param>
        /// <param name="_PlottSettingsName">Name des neuen Plottsettings-Names (bereits vorahnden Namen werden wie im AutoCad mit *
        /// versehen)</param>
        internal static void dtImportPlotSettings(this Database _db, Transaction _tr, Database _dbSource, String _PlottSettingsName)
        {
            using (Transaction _Tr = _dbSource.TransactionManager.StartTransaction())
            {
                ObjectId _plotId;

                if (_PlottSettingsName != "")
                {
                    ObjectId _PlotSettingsDictId = _dbSource.PlotSettingsDictionaryId;
                    DBDictionary _PlotSettingsDict = (DBDictionary)_Tr.GetObject(_PlotSettingsDictId, OpenMode.ForRead, false, false);
                    foreach (DBDictionaryEntry _entry in _PlotSettingsDict)
                    {
                        _plotId = _entry.Value;
                        PlotSettings _ps = (PlotSettings)_plotId.Open(OpenMode.ForRead);
                        if (_ps.PlotSettingsName == _PlottSettingsName)
                        {
                            PlotSettings _psln = new PlotSettings(false);
                            _psln.CopyFrom(_ps);
                            _psln.AddToPlotSettingsDictionary(_db);
                            _psln.Close();
                           
                        }
                        _ps.Close();
                    }
                    _PlotSettingsDict.Close();
                }
            }
        }
        /// <summary>
        /// Gibt alle PlotSettings wieder
        /// </summary>
        /// <param name="_db"></param>
        /// <returns>Key= Name des PLotSettings, 
        /// Dictionary: 
        ///         "Druckername", 
        ///         "Papierformat (Medium)", 
        ///         "Name der Plotansicht (nur Plotten Ansicht)",
        ///         "Name der cbt Datei",
        ///         "Papierrand links",
        ///         "Papierrand unten",
        ///         "Papierrand rechts",
        ///         "Papierrand oben",
        ///         "Papierbreite",
        ///         "PapierHöhe",
        ///         "Plotursprung X",
        ///         "Plotursprung Y",
        ///         "PlotFenster links (nur Plotten Fenster)",
        ///         "PlotFenster unten (nur Plotten Fenster)",
        ///         "Papiereinheiten beim Plotten",
        ///         "Plotdrehung (0=90, 1=180, ..)",
        ///         "Plottyp (0=Ansicht,1=Extents, 2=Limits,3=View, 4=Window)",
        ///         "Skalierung (16=1:1)",
        ///         "PlotFenster rechts (nur Plotten Fenster)",
        ///         "PlotFenster oben (nur Plotten Fenster)",
        ///         "Druckmasstab Zähler (Papier)",
        ///         "Druckmasstab Nenner (Medium)"
        ///         
        ///</returns>
        internal static Dictionary<string, Dictionary<string, object>> dtPlotSettingsList(this Database _db, Transaction _tr)
        {
            Helper.GetPrinters();
            Helper.GetPlotStyleSheets();

            Dictionary<string, Dictionary<string, object>> _Ret = new Dictionary<string, Dictionary<string, object>>();
            ObjectId _plotId;
            ObjectId _PlotSettingsDictId = _db.PlotSettingsDictionaryId;
            DBDictionary _PlotSettingsDict = (DBDictionary)_tr.GetObject(_PlotSettingsDictId, OpenMode.ForRead, false, false);
            foreach (DBDictionaryEntry _entry in _PlotSettingsDict)
            {
                Dictionary<string, object> _dict = new Dictionary<string, object>();
                _plotId = _entry.Value;
                PlotSettings _ps = (PlotSettings)_plotId.Open(OpenMode.ForRead);
                _dict.Add("Druckername", _ps.PlotConfigurationName);
                _dict.Add("Papierformat (Medium)", _ps.CanonicalMediaName);
                _dict.Add("Name der Plotansicht (nur Plotten Ansicht)", _ps.PlotViewName);
                _dict.Add("Name der cbt Datei", _ps.CurrentStyleSheet);
                _dict.Add("Papierrand links", _ps.PlotPaperMargins.MinPoint.X);
                _dict.Add("Papierrand unten", _ps.PlotPaperMargins.MinPoint.Y);
                _dict.Add("Papierrand rechts", _ps.PlotPaperMargins.MaxPoint.X);
                _dict.Add("Papierrand oben", _ps.PlotPaperMargins.MaxPoint.Y);
                _dict.Add("Papierbreite", _ps.PlotPaperSize.X);
                _dict.Add("PapierHöhe", _ps.PlotPaperSize.Y);
                _dict.Add("Plotursprung X", _ps.PlotOrigin.X);
                _dict.Add("Plotursprung Y", _ps.PlotOrigin.Y);
                _dict.Add("PlotFenster links (nur Plotten Fenster)", _ps.PlotWindowArea.MinPoint.X);
                _dict.Add("PlotFenster unten (nur Plotten Fenster)", _ps.PlotWindowArea.MinPoint.Y);
                _dict.Add("Papiereinheiten beim Plotten", _ps.PlotPaperUnits);
                _dict.Add("Plotdrehung (0=90, 1=180, ..)", _ps.PlotRotation);
                _dict.Add("Plottyp (0=Ansicht,1=Extents, 2=Limits,3=View, 4=Window)", _ps.PlotType);
                _dict.Add("Skalierung (16=1:1)", _ps.StdScaleType);
                _dict.Add("PlotFenster rechts (nur Plotten Fenster)", _ps.PlotWindowArea.MaxPoint.X);
                _dict.Add("PlotFenster oben (nur Plotten Fenster)", _ps.PlotWindowArea.MaxPoint.Y);
                _dict.Add("Druckmasstab Zähler (Papier)", _ps.CustomPrintScale.Numerator);
                _dict.Add("Druckmasstab Nenner (Medium)", _ps.CustomPrintScale.Denominator);
                _Ret.Add(_ps.PlotSettingsName, _dict);
                _ps.Close();
            }
            _PlotSettingsDict.Close();
            _PlotSettingsDict.Dispose();
            return _Ret;
        }
        /// <summary>
        /// Fügt ein neues in diese Datenbank PlottingSetting-Element hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_Name">Name des neuen PlottingSetting-Band</param>
        /// <param name="_PlotModelType">Grundeinstellung "MODELL" : Darstellungs-Band, etc. -> Darstellung muss verändert werden wegen entsprechenden 
        /// Einstellungen für die anderen einstellungen -> siehe doku</param>
        /// <param name="_PlotConfigurationName">EIn existieren Drucker-Name(DruckerTreiber Namen)</param>
        /// <param name="_MediaName">Zu verwendende Medien-Namen (auch PapierTyp genannt), Leer==keines!</param>
        /// <param name="_PlotViewName">Name der Plotzeichnungsansicht</param>
        /// <param name="_cStyleSheetName">Je nach einstellungen: .ctb oder .stb) - Die MODellbandeinstellungen müssen unbedingt
        /// entsprechend sein. Denn es kann nicht erkannt werden, ob das Modell-Band gerade das aktuelle Band ist</param>
        /// <param name="_Origin">Neuer Plotursprung</param>
        /// <param name="_WindowArea">Neues Plotfenster</param>
        /// <param name="_PlotPaperUnit"></param>
        /// <param name="_PlotRotation">Plotdrehung</param>
        /// <param name="_PlotType">Plottyp (Fenster,Anzeige,Anzeige-Grenze(wenn Grenze nicht verwendet), Grenze)</param>
        /// <param name="_StdScaleType">Standart-Skalierungs-Typ => Muss bei Verwendung von _CustomScale auf keine- Skalierung gesetzt werden</param>
        /// <param name="_CustomScale">Masstab (Medium/Papier) Verhaeltniss</param>
        internal static void dtCreateNewPlotSettings(this Database _db, Transaction _tr, String _Name, String _PlotModelType, String _PlotConfigurationName, String _MediaName,
            String _PlotViewName, String _cStyleSheetName, Point2d _Origin, Extents2d _WindowArea, PlotPaperUnit _PlotPaperUnit, PlotRotation _PlotRotation, PlotType _PlotType,
            StdScaleType _StdScaleType, CustomScale _CustomScale, Boolean OverwriteIfExists)
        {
            ObjectId _plotId;
            ObjectId _PlotSettingsDictId = _db.PlotSettingsDictionaryId;
            DBDictionary _PlotSettingsDict = (DBDictionary)_tr.GetObject(_PlotSettingsDictId, OpenMode.ForRead, false, false);
            Boolean _Vorhanden = false;
            foreach (DBDictionaryEntry _entry in _PlotSettingsDict)
            {
                _plotId = _entry.Value;
                PlotSettings _ps = (PlotSettings)_plotId.Open(OpenMode.ForRead);
                if (_Name.ToUpper() == _ps.PlotSettingsName.ToUpper())
                {
                    _Vorhanden = true;
                    if (OverwriteIfExists)
                    {
                        _ps.UpgradeOpen();
                        _ps.Erase();
                        _PlotSettingsDict.UpgradeOpen();
                        _PlotSettingsDict.Remove(_plotId);
                        _Vorhanden = false;
                    }
                    _ps.Close();
                    break;
                }
                _ps.Close();
            }
            _PlotSettingsDict.Close();

            PlotSettingsValidator _psv;
            PlotSettings _ps1;
            if (!_Vorhanden)
            {
                _psv = PlotSettingsValidator.Current;
                _ps1 = new PlotSettings(_PlotModelType.ToUpper() == "MODELL");
                _ps1.PlotSettingsName = _Name;
                try { _psv.SetPlotConfigurationName(_ps1, _PlotConfigurationName, _MediaName); }
                catch { try { _psv.SetPlotConfigurationName(_ps1, _PlotConfigurationName + ".pc3", _MediaName); } catch { } }
                //Setzt den Plot-Namen
                try { _psv.SetPlotViewName(_ps1, _PlotViewName); } catch { }
                //Setzt den Plot-Styletable
                try { _psv.SetCurrentStyleSheet(_ps1, _cStyleSheetName); } catch { }
                //Setzt den Plot-Ursprung
                try { _psv.SetPlotOrigin(_ps1, _Origin); } catch { }
                //Setzt den Plot-Area
                try { _psv.SetPlotWindowArea(_ps1, _WindowArea); } catch { }
                //Setzt die Plot-Units
                try { _psv.SetPlotPaperUnits(_ps1, _PlotPaperUnit); } catch { }
                //Setzt die Plot-Drehung
                try { _psv.SetPlotRotation(_ps1, _PlotRotation); } catch { }
                //Setzt den Plot-Typ
                try { _psv.SetPlotType(_ps1, _PlotType); } catch { }
                //Setzt den Standart-Skalierungstyp
                try { _psv.SetStdScaleType(_ps1, _StdScaleType); } catch { }
                //Wenn Standart nicht verwedent wird, fals benutzerdefiniert
                try { _psv.SetCustomPrintScale(_ps1, _CustomScale); } catch { }

                //Hinzufügen der Einstellungen zum Druckeinstellungsverzeichnis
                try
                {
                    _ps1.AddToPlotSettingsDictionary(_db);// Löst ein Update des Dialogfeldes, 
                    //falls der Plot-Ein-stellungen-Verarbeiter gerade zum Plotten geöffnet ist. 
                    _psv.RefreshLists(_ps1);
                    _ps1.Close();
                }
                catch { }
            }
            else if (OverwriteIfExists)
            {
                PlotSettings _psu = null;
                _PlotSettingsDict = (DBDictionary)_tr.GetObject(_PlotSettingsDictId, OpenMode.ForRead, false, false);
                foreach (DBDictionaryEntry _entry in _PlotSettingsDict)
                {
                    _plotId = _entry.Value;
                    _psu = (PlotSettings)_plotId.Open(OpenMode.ForWrite);
                    if (_Name.ToUpper() == _psu.PlotSettingsName.ToUpper())
                    {
                        _Vorhanden = true;
                        break;
                    }
                    _psu.Close();
                }
                _PlotSettingsDict.Close();
                _psv = PlotSettingsValidator.Current;
                try { _psv.SetPlotConfigurationName(_psu, _PlotConfigurationName, _MediaName); }
                catch { try { _psv.SetPlotConfigurationName(_psu, _PlotConfigurationName + ".pc3", _MediaName); } catch { } }
                //Setzt den Plot-Namen
                try { _psv.SetPlotViewName(_psu, _PlotViewName); } catch { }
                //Setzt den Plot-Styletable
                try { _psv.SetCurrentStyleSheet(_psu, _cStyleSheetName); } catch { }
                //Setzt den Plot-Ursprung
                try { _psv.SetPlotOrigin(_psu, _Origin); } catch { }
                //Setzt den Plot-Area
                try { _psv.SetPlotWindowArea(_psu, _WindowArea); } catch { }
                //Setzt die Plot-Units
                try { _psv.SetPlotPaperUnits(_psu, _PlotPaperUnit); } catch { }
                //Setzt die Plot-Drehung
                try { _psv.SetPlotRotation(_psu, _PlotRotation); } catch { }
                //Setzt den Plot-Typ
                try { _psv.SetPlotType(_psu, _PlotType); } catch { }
                //Setzt den Standart-Skalierungstyp
                try { _psv.SetStdScaleType(_psu, _StdScaleType); } catch { }
                //Wenn Standart nicht verwedent wird, fals benutzerdefiniert
                try { _psv.SetCustomPrintScale(_psu, _CustomScale); } catch { }

                //Hinzufügen der Einstellungen zum Druckeinstellungsverzeichnis
                try
                {
                    _psv.RefreshLists(_psu);
                    _psu.Close();
                }
                catch { }
            }
        }
        #endregion

        #region Layer        
        /// <summary>
        /// Fügt einen Layer hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_LayerName">Der Name des Layer</param>
        internal static ObjectId dtAddLayer(this Database _db, Transaction _tr, String _LayerName)
        {
            LayerTable _LayerTable = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForWrite);
            ObjectId _Id = _LayerTable.dtGetLayerTableRecordId(_tr, _LayerName);
            if (_Id == ObjectId.Null)//Und wenn Layer nicht vorhanden, dann füg ihn hinzu ;
            {
                LayerTableRecord _LayerTableR = new LayerTableRecord();
                //Check ob Layer-Name gültig ist
                ErrorStatus _Ok = SymbolUtilityServices.ValidateCompatibleSymbolName(_LayerName, true, false, false);
                if (_Ok == ErrorStatus.OK)
                {
                    _LayerTableR.Name = _LayerName;
                    _LayerTable.Add(_LayerTableR);
                    _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                    _Id = _LayerTableR.ObjectId;
                    _LayerTableR.Close();
                }
                else//night wegen ungültigen layerNamen - soll aber trotzdem versucht werden (tja die bricscad api macht manchmal was sie will)
                {
                    try
                    {
                        _LayerTableR.Name = _LayerName;
                        _LayerTable.Add(_LayerTableR);
                        _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                        _Id = _LayerTableR.ObjectId;
                        _LayerTableR.Close();
                    }
                    catch { }
                }
            }
            _LayerTable.Close();
            return _Id;
        }
        /// <summary>
        /// Fügt einen Layer hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_LayerName">Der Name des Layer</param>
        internal static ObjectId dtAddLayer(this Database _db, Transaction _tr, String _LayerName, Boolean _PlottAble)
        {
            LayerTable _LayerTable = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForWrite);
            ObjectId _Id = _LayerTable.dtGetLayerTableRecordId(_tr, _LayerName);
            if (_Id == ObjectId.Null)//Und wenn Layer nicht vorhanden, dann füg ihn hinzu ;
            {
                LayerTableRecord _LayerTableR = new LayerTableRecord();
                //Check ob Layer-Name gültig ist
                ErrorStatus _Ok = SymbolUtilityServices.ValidateCompatibleSymbolName(_LayerName, true, false, false);
                if (_Ok == ErrorStatus.OK)
                {
                    _LayerTableR.Name = _LayerName;
                    _LayerTableR.IsPlottable = _PlottAble;
                    _LayerTable.Add(_LayerTableR);
                    _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                    _Id = _LayerTableR.ObjectId;
                    _LayerTableR.Close();
                }
            }
            _LayerTable.Close();
            return _Id;
        }
        /// <summary>
        /// Fügt einen Layer hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_LayerName">Der Name des Layer</param>
        internal static ObjectId dtAddLayer(this Database _db, Transaction _tr, String _LayerName, Color _color)
        {
            LayerTable _LayerTable = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForWrite);
            ObjectId _Id = _LayerTable.dtGetLayerTableRecordId(_tr, _LayerName);
            if (_Id == ObjectId.Null)//Und wenn Layer nicht vorhanden, dann füg ihn hinzu ;
            {
                LayerTableRecord _LayerTableR = new LayerTableRecord();
                //Check ob Layer-Name gültig ist
                ErrorStatus _Ok = SymbolUtilityServices.ValidateCompatibleSymbolName(_LayerName, true, false, false);
                if (_Ok == ErrorStatus.OK)
                {
                    _LayerTableR.Name = _LayerName;
                    _LayerTableR.Color = _color;
                    _LayerTable.Add(_LayerTableR);
                    _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                    _Id = _LayerTableR.ObjectId;
                    _LayerTableR.Close();
                }
            }
            _LayerTable.Close();
            return _Id;
        }
        /// <summary>
        /// Fügt einen Layer hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_LayerName">Der Neue Layername</param>
        /// <param name="_color">Die Farbe (Aktuelle Ansicht ist auch andere Ansichten)</param>
        /// <param name="_LintypeName">Der "Neme" des Linientyp Namen</param>
        internal static ObjectId dtAddLayer(this Database _db, Transaction _tr, String _LayerName, Color _color, String _LintypeName)
        {
            LayerTable _LayerTable = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForWrite);
            ObjectId _Id = _LayerTable.dtGetLayerTableRecordId(_tr, _LayerName);
            LayerTableRecord _LayerTableR = null;
            if (_Id == ObjectId.Null)//Und wenn Layer nicht vorhanden, dann füg ihn hinzu ;
            {
                _LayerTableR = new LayerTableRecord();
                //Check ob Layer-Name gültig ist
                ErrorStatus _Ok = SymbolUtilityServices.ValidateCompatibleSymbolName(_LayerName, true, false, false);
                if (_Ok == ErrorStatus.OK)
                {
                    _LayerTableR.Name = _LayerName;
                    _LayerTable.Add(_LayerTableR);
                    _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                    _Id = _LayerTableR.ObjectId;
                }
            }
            else
            {
                _LayerTableR = (LayerTableRecord)_tr.GetObject(_Id, OpenMode.ForWrite);//Layer vorhanden
            }

            if (_LayerTableR != null)
            {
                _LayerTableR.Color = _color;
                try
                {
                    LinetypeTable _LineTypeTable = _tr.GetObject(_db.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
                    _LayerTableR.LinetypeObjectId = _LineTypeTable[_LintypeName];
                }
                catch (Teigha.Runtime.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung des Linientyps ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                catch (System.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung des Linientyps ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                finally
                {
                    _LayerTableR.Close();
                }
            }

            _LayerTable.Close();
            return _Id;
        }
        /// <summary>
        /// Fügt einen Layer hinzu
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_update">Es brauch nicht unbedingt ein neuer layer erstellt werden</param>
        /// <param name="_LayerName">Der Neue Layername</param>
        /// <param name="_incXref">XRef wird einbezogen in prüfung</param>
        /// <param name="_color">Die Farbe (Aktuelle Ansicht ist auch andere Ansichten)</param>
        /// <param name="_PlottAble">Gibt an, ob der Layer drucktBar sein soll</param>
        /// <param name="_LineTypeFileName">Die ACAD_ISO_linien Typ datei z.B. "acadiso.lin"</param>
        /// <param name="_LintypeName">Der "Neme" des Layer-Typ "im Layer ganannt Linetype"</param>
        /// <param name="_LineWeightName">"Name" des lineweights (1/20mm, 1/40mm,1/100mm,2/100mm,3/100mm,4/100mm,5/100mm, 1/10mm, 2/10mm,3/10mm,4/10mm,5/10mm, 6/10mm,7/10mm,8/10mm,9/10mm, 7/100mm)</param>
        /// <param name="_Transparenz">Layer TransPerenz Wert (0-100%)</param>
        internal static ObjectId dtAddLayer_DB(this Database _db, Transaction _tr, Boolean _update, String _LayerName, Boolean _incXref, Color _color, Boolean _PlottAble,
            String _LineTypeFileName, String _LintypeName, String _LineWeightName, int _Transparenz, String _LayerDescription)
        {
            LayerTable _LayerTable = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForWrite);
            ObjectId _Id = _LayerTable.dtGetLayerTableRecordId(_tr, _LayerName);
            LayerTableRecord _LayerTableR = null;
            if (!(_Id == ObjectId.Null) || !_update)//Update true=> Gibt es beitet sich die Möglichkeit das
            //vorhandene tabellenItem upzudaten
            {
                if (_Id == ObjectId.Null && !_update)//bestand der layer noch nicht, muss er erstellt werden
                {
                    _LayerTableR = new LayerTableRecord();
                    //Check ob Layer-Name gültig ist
                    ErrorStatus _Ok = SymbolUtilityServices.ValidateCompatibleSymbolName(_LayerName, true, false, true);
                    if (_Ok == ErrorStatus.OK)
                    {
                        _LayerTableR.Name = _LayerName;
                        _LayerTableR.Description = _LayerDescription;
                        _LayerTable.Add(_LayerTableR);
                        _tr.AddNewlyCreatedDBObject(_LayerTableR, true);
                        _Id = _LayerTableR.ObjectId;
                    }
                    else//Falscher Name
                    {
                        _LayerTable.Close();//nur schließen, light zurueckgeben
                        return ObjectId.Null;
                    }
                }
                else//muss letztlich upgedated werden
                {
                    if (_update && _Id != ObjectId.Null)//Layer ist vorhanden
                    {
                        _LayerTableR = (LayerTableRecord)_tr.GetObject(_Id, OpenMode.ForWrite);
                    }
                    else//Layer noch nicht vorhanden
                    {
                        if (_LayerTableR != null) { _LayerTableR.Close(); _LayerTable.Close(); }
                        return _Id;
                    }

                    if (_LayerTableR.Name.Contains("|") && !_incXref)//gefunden aber xref => zurück
                    {
                        if (_LayerTableR != null) { _LayerTableR.Close(); _LayerTable.Close(); }
                        return _Id;
                    }

                }
            }

            if (_LayerTableR != null)//nicht updatbar und nicht neu erstellter =>nix passiert... verlassen
            {
                try
                {
                    Byte _Transp = Convert.ToByte((100 - _Transparenz) * 255 / 100);
                    _LayerTableR.Transparency = new Transparency(_Transp);
                }
                catch (Teigha.Runtime.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung der Transparenz ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                catch (System.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung der Transparenz ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                try
                {
                    _LayerTableR.Description = _LayerDescription;
                }
                catch (Teigha.Runtime.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung der Beschreibung ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                catch (System.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung der FarBeschreibung ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                try
                {
                    _LayerTableR.Color = _color;
                }
                catch (Teigha.Runtime.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung der Farbe ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                catch (System.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung der Farbe ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                _LayerTableR.IsPlottable = _PlottAble;
                try
                {
                    _LayerTableR.LineWeight = (LineWeight)System.Enum.Parse(typeof(LineWeight), _LineWeightName);
                }
                catch (Teigha.Runtime.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung der Linienstärke ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                catch (System.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung der Linienstärke ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                try
                {
                    LinetypeTable _LineTypeTable = _tr.GetObject(_db.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
                    ObjectId _LinetypeId = ObjectId.Null;//Linientyp ermitteln
                    try { _LinetypeId = _LineTypeTable[_LintypeName]; }
                    catch { }
                    if (_LinetypeId == ObjectId.Null)//den Linientyp laden
                    {
                        String _Loadfile = HostApplicationServices.Current.FindFile(_LineTypeFileName, _db, FindFileHint.Default);//LoadFile ermitteln
                        _db.LoadLineTypeFile(_LintypeName, _Loadfile);
                    }
                    try { _LinetypeId = _LineTypeTable[_LintypeName]; }
                    catch { }//Linientyp ermitteln
                    if (_LinetypeId != ObjectId.Null)
                    {
                        _LayerTableR.LinetypeObjectId = _LinetypeId;
                    }
                }
                catch (Teigha.Runtime.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung des Linientyps ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                catch (System.Exception _Ex)
                {
                    ErrorHandler.PrintError(new System.Exception("\nBei Zuweisung des Linientyps ist ein Fehler aufgetreten (" + _Ex.Message + ")"));
                }
                _LayerTableR.Close();
            }
            _LayerTable.Close();
            return _Id;
        }
        /// <summary>
        /// Hebt alle Sperren auf in er Datenbank für die Layer ab
        /// </summary>
        /// <param name="_db"></param>
        internal static List<String> dtLayerUnlockAll(this Database _db, Transaction _tr)
        {
            List<String> _RetStrings = new List<string>();
            Dictionary<String, ObjectId> _Layers = _db.dtGetLayers(_tr);
            foreach (String _Key in _Layers.Keys)
            {
                ObjectId _Id = _Layers[_Key];
                using (LayerTableRecord _LTR = (LayerTableRecord)_tr.GetObject(_Id, OpenMode.ForRead))
                {
                    if (_LTR.IsLocked)
                    {
                        _LTR.UpgradeOpen();
                        _LTR.IsLocked = false;
                        _RetStrings.Add(_Key);
                    }
                }
            }
            return _RetStrings;
        }
        /// <summary>
        /// Sperrt die extra für Layer
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_LayerToLock">Die Layer die gesperrt werden sowllen</param>
        internal static void dtLayerLock(this Database _db, Transaction _tr, List<String> _LayerToLock)
        { _db.dtLayerLock(_tr, _LayerToLock, true); }
        internal static void dtLayerLock(this Database _db, Transaction _tr, List<String> _LayerToLock, Boolean _Lock)
        {
            Dictionary<String, ObjectId> _Layers = _db.dtGetLayers(_tr);
            foreach (String _LayerName in _LayerToLock)
            {
                if (_Layers.ContainsKey(_LayerName))
                {
                    ObjectId _Id = _Layers[_LayerName];
                    LayerTableRecord _LTR = (LayerTableRecord)_tr.GetObject(_Id, OpenMode.ForWrite);
                    _LTR.IsLocked = _Lock;
                    _LTR.Close();
                }
            }
        }
        /// <summary>
        /// Friert die angegebenen Layer ein
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_LayerToFreeze">Die Layer die eingefroren werden sollen</param>
        internal static void dtLayerFreeze(this Database _db, Transaction _tr, List<String> _LayerToFreeze)
        { _db.dtLayerFreeze(_tr, _LayerToFreeze, false); }
        internal static void dtLayerFreeze(this Database _db, Transaction _tr, List<String> _LayerToFreeze, Boolean _Tauen)
        {
            Dictionary<String, ObjectId> _Layers = _db.dtGetLayers(_tr);
            foreach (String _LayerName in _LayerToFreeze)
            {
                if (_Layers.ContainsKey(_LayerName))
                {
                    ObjectId _Id = _Layers[_LayerName];
                    LayerTableRecord _LTR = (LayerTableRecord)_tr.GetObject(_Id, OpenMode.ForWrite);
                    _LTR.IsFrozen = !_Tauen;
                    _LTR.Close();
                }
            }
        }
        /// <summary>
        /// Setzt Layer in der angegebene Datenbank aus
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_LayerToSwitchOff">Namen der zubehandelnden Layer</param>
        internal static void dtLayerOff(this Database _db, Transaction _tr, List<String> _LayerToSwitchOff)
        { _db.dtLayerOff(_tr, _LayerToSwitchOff, false); }
        internal static void dtLayerOff(this Database _db, Transaction _tr, List<String> _LayerToSwitchOff, Boolean _On)
        {
            Dictionary<String, ObjectId> _Layers = _db.dtGetLayers(_tr);
            foreach (String _LayerName in _LayerToSwitchOff)
            {
                if (_Layers.ContainsKey(_LayerName))
                {
                    ObjectId _Id = _Layers[_LayerName];
                    LayerTableRecord _LTR = (LayerTableRecord)_tr.GetObject(_Id, OpenMode.ForWrite);
                    _LTR.IsOff = !_On;
                    _LTR.Close();
                }
            }
        }
        /// <summary>
        /// Gibt alle vorhandenen Layer der angegeben Datenbank wieder
        /// </summary>
        /// <param name="_db"></param>
        /// <returns>Dict(Layername,ObjectId)</returns>
        internal static Dictionary<String, ObjectId> dtGetLayers(this Database _db, Transaction _tr)
        {
            Dictionary<String, ObjectId> _Layers = new Dictionary<string, ObjectId>();
            using (LayerTable _LayerTable = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForRead))
            {
                _Layers = _LayerTable.dtGetLayerTableRecord(_tr);
            }
            return _Layers;
        }
        /// <summary>
        /// Gibt alle vorhandenen Layer der angegeben Datenbank wieder
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_OhneXRefLayer">Gibt an, ob Xref-Layer mit einbezogen werden sollen</param>
        /// <returns>Dict(Layername,ObjectId)</returns>
        internal static Dictionary<String, ObjectId> dtGetLayers(this Database _db, Transaction _tr, Boolean _OhneXRefLayer)
        {
            LayerTable _LayerTable = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForRead);
            Dictionary<String, ObjectId> _Volldict = _LayerTable.dtGetLayerTableRecord(_tr, _OhneXRefLayer);
            _LayerTable.Close();
            return _Volldict;
        }
        /// <summary>
        /// Gibt alle vorhandenen Layer der angegeben Datenbank wieder
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_IncludeXRefLayers">Gibt an, ob Xref-Layer mit einbezogen werden sollen</param>
        /// <param name="_OnlyXRefLayers">Gibt an, ob nur Xref-Layer zurückgegeben werden sollen</param>
        /// <returns>Dict(Layername,ObjectId)</returns>
        internal static Dictionary<String, ObjectId> dtGetLayers(this Database _db, Transaction _tr, Boolean _IncludeXRefLayers, Boolean _OnlyXRefLayers)
        {
            LayerTable _LayerTable = (LayerTable)_tr.GetObject(_db.LayerTableId, OpenMode.ForRead);
            Dictionary<String, ObjectId> _Volldict = _LayerTable.dtGetLayerTableRecord(_tr, _IncludeXRefLayers, _OnlyXRefLayers);
            _LayerTable.Close();
            return _Volldict;
        }
        /// <summary>
        /// Die Namen Aller Layer
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_tr"></param>
        /// <param name="_Message"></param>
        /// <returns></returns>
        internal static String dtSelectLayerDialog(this Database _db, Transaction _tr, String _Message)
        { return _db.dtSelectLayerDialog(_tr, _Message, false, false); }
        /// <summary>
        /// Zeit einen Dialog zu Layer-Auwahl an und gibt den Layernamen zurück
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_tr"></param>
        /// <param name="_Message"></param>
        /// <param name="_OhneXRefLayers"></param>
        /// <returns></returns>
        internal static String dtSelectLayerDialog(this Database _db, Transaction _tr, String _Message, Boolean _OhneXRefLayers)
        { return _db.dtSelectLayerDialog(_tr, _Message, !_OhneXRefLayers, false); }
        /// <summary>
        /// Zeit einen Dialog zu Layer-Auwahl an und gibt den Layernamen zurück
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_tr"></param>
        /// <param name="_Message"></param>
        /// <param name="_IncludeXRefLayers"></param>
        /// <param name="_OnlyXRefLayers"></param>
        /// <returns></returns>
        internal static String dtSelectLayerDialog(this Database _db, Transaction _tr, String _Message, Boolean _IncludeXRefLayers, Boolean _OnlyXRefLayers)
        {
            String _RetLayer = "";
            List<String> _LayerListe = new List<string>();
            foreach (String _KeyLayer in _db.dtGetLayers(_tr, _IncludeXRefLayers, _OnlyXRefLayers).Keys) { _LayerListe.Add(_KeyLayer); }
            if (_LayerListe.Count == 0) return null;
            if (_LayerListe.Count > 1)
            {
                frmsExtensions.SelectListItemDialog _Dial = new frmsExtensions.SelectListItemDialog("Layer wählen", _Message, _LayerListe);
                _Dial.ShowDialog();
                _RetLayer = _Dial._StyleName;
            }
            else
            {
                _RetLayer = _LayerListe[0];
            }
            return _RetLayer;
        }

        #endregion

        #region Temporaerer Kram
        internal static ObjectId dtHandleToObjectId(this Database _db, String _HandleStr)
        {
            try
            {
                ulong _HandleValue = System.Convert.ToUInt64(_HandleStr, 16);
                Teigha.DatabaseServices.Handle _Hand = new Teigha.DatabaseServices.Handle((long)_HandleValue);
                ObjectId _RetId = _db.GetObjectId(false, _Hand, 0);
                return _RetId;
            }
            catch { }
            return ObjectId.Null;
        }
        /// <summary>
        /// Bereinigt die angebene Datenbank (PURGE)
        /// </summary>
        /// <param name="_db">die zu purgende Zeichnung</param>
        internal static void dtPurge(this Database _db, Transaction _tr)
        {
            for (Int32 _i = 0; _i <= 2; _i++)//Wenn Layer gelöscht wurden müssen viele neue Blöcke(*D1,*D2,...)gelöscht werden	
            {
                _db.dtPurgeTable(_tr, AcTableNames.Block);
                _db.dtPurgeTable(_tr, AcTableNames.Layer);
                _db.dtPurgeTable(_tr, AcTableNames.Style);
                _db.dtPurgeTable(_tr, AcTableNames.LTyp);
                _db.dtPurgeTable(_tr, AcTableNames.Appid);
                _db.dtPurgeTable(_tr, AcTableNames.DimStyle);
                _db.dtPurgeTable(_tr, AcTableNames.ViewPort);
                _db.dtPurgeTable(_tr, AcTableNames.View);
                _db.dtPurgeTable(_tr, AcTableNames.Ucs);
            }
        }
        /// <summary>
        /// Leert die angegebente SymobleTabelle
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_SymbolTableName">Name der SymbolTabelle die von der Datenbank mit OpenMode.ForRead zurückgegeben werden soll</param>
        internal static void dtPurgeTable(this Database _db, Transaction _tr, String _SymbolTableName)
        {
            ObjectId _SymbTableID = ObjectId.Null;
            switch (_SymbolTableName.ToUpper())
            {
                case AcTableNames.Layer:
                    _SymbTableID = _db.LayerTableId;
                    break;
                case AcTableNames.Block:
                    _SymbTableID = _db.BlockTableId;
                    break;
                case AcTableNames.Style:
                    _SymbTableID = _db.TextStyleTableId;
                    break;
                case AcTableNames.LTyp:
                    _SymbTableID = _db.LinetypeTableId;
                    break;
                case AcTableNames.Appid:
                    _SymbTableID = _db.RegAppTableId;
                    break;
                case AcTableNames.DimStyle:
                    _SymbTableID = _db.DimStyleTableId;
                    break;
                case AcTableNames.ViewPort:
                    _SymbTableID = _db.ViewportTableId;
                    break;
                case AcTableNames.View:
                    _SymbTableID = _db.ViewTableId;
                    break;
                case AcTableNames.Ucs:
                    _SymbTableID = _db.UcsTableId;
                    break;
            }
            using (SymbolTable _SymbobleTable = (SymbolTable)_tr.GetObject(_SymbTableID, OpenMode.ForRead))
            {
                ObjectIdCollection _Ids = new ObjectIdCollection();
                foreach (ObjectId _Id in _SymbobleTable)
                {
                    _Ids.Add(_Id);
                }
                _db.Purge(_Ids);
                while (_Ids.Count > 0)
                {
                    foreach (ObjectId _Id in _Ids)
                    {
                        using (SymbolTableRecord _STR = (SymbolTableRecord)_tr.GetObject(_Id, OpenMode.ForWrite))
                        {
                            _STR.Erase(true);
                        }
                    }
                    _Ids = new ObjectIdCollection();
                    foreach (ObjectId _Id in _SymbobleTable)
                    {
                        if (!_Id.IsErased) _Ids.Add(_Id);
                    }
                    _db.Purge(_Ids);
                }
            }
        }
        /// <summary>
        /// Bereinigt die angebene Datenbank (PURGE)
        /// </summary>
        /// <param name="_db">die zu purgende Zeichnung</param>
        internal static void dtPurgeGetToPurgeableItems(this Database _db, Transaction _tr, ref ObjectIdCollection _purgeableObjects)
        {
            for (Int32 _i = 0; _i <= 2; _i++)//Wenn Layer gelöscht wurden müssen neue Blöcke(*D1,*D2,...)gelöscht werden	
            {
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.Block, ref _purgeableObjects);
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.Layer, ref _purgeableObjects);
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.Style, ref _purgeableObjects);
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.LTyp, ref _purgeableObjects);
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.Appid, ref _purgeableObjects);
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.DimStyle, ref _purgeableObjects);
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.ViewPort, ref _purgeableObjects);
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.View, ref _purgeableObjects);
                _db.dtPurgeTableGetToPurgeItems(_tr, AcTableNames.Ucs, ref _purgeableObjects);
            }
        }
        /// <summary>
        /// Leert die angegebente SymobleTabelle
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_SymbolTableName">Name der SymbolTabelle die von der Datenbank mit OpenMode.ForRead zurückgegeben werden soll</param>
        /// <param name="_PurgeableObjects">Alle zu löschenden Objekt Id's</param>
        internal static void dtPurgeTableGetToPurgeItems(this Database _db, Transaction _tr, String _SymbolTableName, ref ObjectIdCollection _PurgeableObjects)
        {
            ObjectId _SymbTableID = ObjectId.Null;
            switch (_SymbolTableName.ToUpper())
            {
                case AcTableNames.Layer:
                    _SymbTableID = _db.LayerTableId;
                    break;
                case AcTableNames.Block:
                    _SymbTableID = _db.BlockTableId;
                    break;
                case AcTableNames.Style:
                    _SymbTableID = _db.TextStyleTableId;
                    break;
                case AcTableNames.LTyp:
                    _SymbTableID = _db.LinetypeTableId;
                    break;
                case AcTableNames.Appid:
                    _SymbTableID = _db.RegAppTableId;
                    break;
                case AcTableNames.DimStyle:
                    _SymbTableID = _db.DimStyleTableId;
                    break;
                case AcTableNames.ViewPort:
                    _SymbTableID = _db.ViewportTableId;
                    break;
                case AcTableNames.View:
                    _SymbTableID = _db.ViewTableId;
                    break;
                case AcTableNames.Ucs:
                    _SymbTableID = _db.UcsTableId;
                    break;
            }
            using (SymbolTable _SymbobleTable = (SymbolTable)_tr.GetObject(_SymbTableID, OpenMode.ForRead))
            {
                ObjectIdCollection _Ids = new ObjectIdCollection();
                foreach (ObjectId _Id in _SymbobleTable)
                {
                    _Ids.Add(_Id);
                }
                _db.Purge(_Ids);
                while (_Ids.Count > 0)
                {
                    foreach (ObjectId _Id in _Ids)
                    {
                        _PurgeableObjects.Add(_Id);
                        SymbolTableRecord _STR = (SymbolTableRecord)_tr.GetObject(_Id, OpenMode.ForWrite);
                        _STR.Erase(true);
                        _STR.Close();
                    }
                    _Ids = new ObjectIdCollection();
                    foreach (ObjectId _Id in _SymbobleTable)
                    {
                        if (!_Id.IsErased) _Ids.Add(_Id);
                    }
                    _db.Purge(_Ids);
                }
            }
        }
        /// <summary>
        /// Bindet die Xrefs der angegebenen Zeichnung
        /// </summary>
        /// <param name="_db"></param>
        /// <returns>_Listen mit Xref die gebundet wurden</returns>
        internal static List<String> dtXRefsBind(this Database _db)
        {
            ObjectIdCollection _Xrefids = new ObjectIdCollection();
            List<String> _RetStrings = new List<string>();
            List<String> _UnlockedLayers = new List<string>();
            //Alle Layer unlocken (da evt. XRefs gelocked sind)
            using (Transaction _Tra = _db.TransactionManager.StartTransaction())
            {
                _UnlockedLayers = _db.dtLayerUnlockAll(_Tra);
                _Tra.Commit();
            }
            using (Transaction _Tra = _db.TransactionManager.StartTransaction())
            {
                _Xrefids = _db.dtGetXrefs(_Tra);
            }
            foreach (ObjectId _Xrefid in _Xrefids)
            { //Binden der Xrefs
                using (Transaction _Tra = _db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord _TmpBlTaRe = (BlockTableRecord)_Tra.GetObject(_Xrefid, OpenMode.ForWrite);
                    _RetStrings.Add(_TmpBlTaRe.Name);
                     Boolean _IsXref = _TmpBlTaRe.IsFromExternalReference || _TmpBlTaRe.IsFromOverlayReference;
                    _TmpBlTaRe.Close();
                    ObjectIdCollection _Tmps = new ObjectIdCollection();
                    _Tmps.Add(_Xrefid);
                    if (_IsXref)//Verhindert einen Fehler für Overlays
                    {
                        try
                        {
                            _db.ReloadXrefs(_Tmps);
                            _db.BindXrefs(_Tmps, true);
                        }
                        catch { }
                    }
                    _Tra.Commit();
                }
            }
            using (Transaction _Tra = _db.TransactionManager.StartTransaction())
            {
                _db.dtLayerLock(_Tra, _UnlockedLayers);
                _Tra.Commit();
            }
            return _RetStrings;
        }

        /// <summary>
        /// Gibt alle Datenbank Disctionairez zurück, des angegbene Datenbank
        /// </summary>
        /// <param name="_db"></param>
        internal static List<ObjectId> dtGetDBDictionaries(this Database _db, Transaction _tr)
        {
            List<ObjectId> _List = new List<ObjectId>();
            using (DBDictionary _DBDict = (DBDictionary)_tr.GetObject(_db.NamedObjectsDictionaryId, OpenMode.ForWrite))
            {
                foreach (DBDictionaryEntry _DdictEntry in _DBDict)
                {
                    _List.Add(_DdictEntry.Value);
                }
                _DBDict.Close();
            }
            return _List;
        }
        internal static ObjectId dtGetDBDictionary(this Database _db, Transaction _tr, String _Key)
        {
            ObjectId _RetId = ObjectId.Null;
            using (DBDictionary _DBDict = (DBDictionary)_tr.GetObject(_db.NamedObjectsDictionaryId, OpenMode.ForWrite))
            {
                foreach (DBDictionaryEntry _DdictEntry in _DBDict)
                {
                    if (_DdictEntry.Key.ToUpper() == _Key.ToUpper()) _RetId = _DdictEntry.Value;
                }
                _DBDict.Close();
            }
            return _RetId;
        }
        /// <summary>
        /// Der Layout mit dem angegebenen Namen wird auf aktiv gesetzt
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_LayoutName"></param>
        internal static void dtSetLayoutToCurrent(this Database _db, string _LayoutName)
        {
            using (Transaction _Tra = _db.TransactionManager.StartTransaction())
            {
                Application.SetSystemVariable("CTAB", _LayoutName);
                _Tra.Commit();
            }
        }
        internal static void dtSetLayoutToCurrent(this Database _db, ObjectId _LayoutId, Boolean _IdIsBlocktableRecordId)
        {
            using (Transaction _Tra = _db.TransactionManager.StartTransaction())
            {
                ObjectId _LayoutObjId = _LayoutId;
                if (_IdIsBlocktableRecordId)
                {
                    BlockTableRecord _BlockTableRec = (BlockTableRecord)_Tra.GetObject(_LayoutId, OpenMode.ForRead);
                    _LayoutObjId = _BlockTableRec.LayoutId;
                    _BlockTableRec.Close();
                }
                Layout _Layout = (Layout)_Tra.GetObject(_LayoutObjId, OpenMode.ForRead);
                String _LayoutName = _Layout.LayoutName;
                _Layout.Close();
                Application.SetSystemVariable("CTAB", _LayoutName);
                _Tra.Commit();
            }
        }
        /// <summary>
        /// Setzt einen Custumitem für die Datenbank
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_PropertyName"></param>
        /// <param name="_PropertyValue"></param>
        internal static void dtSetDwgProperty(this Database _db, String _PropertyName, String _PropertyValue, Boolean _Overwrite)
        { using (Transaction _tr = _db.TransactionManager.StartTransaction()) { DrawingProperties.dtSetCostumProperties(_db, _PropertyName, _PropertyValue, _Overwrite); _tr.Commit(); } }
        internal static void dtSetDwgProperties(this Database _db, List<KeyValuePair<String, String>> _Properties, Boolean _Overwrite)
        { using (Transaction _tr = _db.TransactionManager.StartTransaction()) { foreach (KeyValuePair<String, String> _KeyPair in _Properties) { DrawingProperties.dtSetCostumProperties(_db, _KeyPair.Key, _KeyPair.Value, _Overwrite); } _tr.Commit(); } }
        /// <summary>
        /// Gibt die Namen der Blöcke wieder welche ein Attribut in der angegeben Datenbak besitzen
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_Attribute">Attribut nach dem gesucht werden sollen</param>
        /// <returns></returns>
        internal static List<String> dtGetBlocksWithAttribute(this Database _db, String _Attribute)
        {
            List<String> _Attr = new List<string>();
            _Attr.Add(_Attribute);
            return _db.dtGetBlocksWithAttribute(_Attr);
        }
        /// <summary>
        /// Gibt die Namen der Blöcke wieder (welche MÜSSEN ODER KANN gefunden werden)
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_Attribute">Attribut nach dem gesucht werden sollen</param>
        /// <param name="_MustHaveAll">Alle Attribute müssen im Block vorhanden sein oder beliebig</param>
        /// <returns></returns>
        internal static List<String> dtGetBlocksWithAttribute(this Database _db, String _Attribute, Boolean _MustHaveAll)
        {
            List<String> _Attr = new List<string>();
            _Attr.Add(_Attribute);
            return _db.dtGetBlocksWithAttribute(_Attr, _MustHaveAll);
        }

        /// <summary>
        /// Gibt die Namen der Blöcke wieder welche alle angegebenen Attribute besitzen besitzen
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_Attributes">Attributeliste nach dem gesucht werden sollen (Wenn "*" am Ende vorhanden wird sternchenfrei nach ganzen Anfang gesucht)</param>
        internal static List<String> dtGetBlocksWithAttribute(this Database _db, List<String> _Attributes)
        {
            Dictionary<String, Boolean> _AttributeToUpperDictionary = new Dictionary<string, bool>();
            foreach (String _Att in _Attributes) { _AttributeToUpperDictionary.Add(_Att.ToUpper(), false); }

            List<String> _RetStr = new List<string>();

            using (Transaction _tr = _db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId _Id in _db.dtGetBlockTableRecords(_tr, true))
                {//_Elemente
                    BlockTableRecord _BTR = (BlockTableRecord)_tr.GetObject(_Id, OpenMode.ForRead);
                    String _Name = _BTR.Name;
                    List<String> _BlockAttributes = new List<String>(_Attributes); //gefundene Tags gelten nur für diesen Block
                    foreach (ObjectId _InBld in _BTR)
                    {
                        Entity _En = (Entity)_tr.GetObject(_InBld, OpenMode.ForRead);
                        if (_En.GetType() == typeof(AttributeDefinition))
                        {
                            if (_AttributeToUpperDictionary.ContainsKey(((AttributeDefinition)_En).Tag.ToUpper()))
                            {
                                _AttributeToUpperDictionary[((AttributeDefinition)_En).Tag.ToUpper()] = true;
                            }
                            else
                            {
                                Boolean _Exist = false;
                                foreach (String _Attrz in _Attributes)
                                {
                                    String _Prefix = _Attrz.Substring(0, _Attrz.Length - 1);
                                    if (_Attrz.EndsWith("*") && ((AttributeDefinition)_En).Tag.ToUpper().StartsWith(_Prefix.ToUpper()))
                                    {
                                        _AttributeToUpperDictionary[((AttributeDefinition)_En).Tag.ToUpper()] = true;
                                        _Exist = true;
                                        break;
                                    }
                                }
                                if (_Exist && !_BlockAttributes.Contains(((AttributeDefinition)_En).Tag)) _BlockAttributes.Add(((AttributeDefinition)_En).Tag);
                            }
                        }
                        _En.Close();
                    }
                    _BTR.Close();
                    Boolean _Ok = true;
                    foreach (String _Attribute in _BlockAttributes)
                    {//alle vollständig dann geht er los
                        if (!_Attribute.EndsWith("*"))
                        {
                            if (_AttributeToUpperDictionary[_Attribute.ToUpper()] == false) _Ok = false;
                            _AttributeToUpperDictionary[_Attribute.ToUpper()] = false;
                        }
                    }
                    if (_Ok) _RetStr.Add(_Name);
                }
                _tr.Commit();
            }
            return _RetStr;
        }

        /// <summary>
        /// Get blocks that have the specified attributes (sternchenget)
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_Attributes"></param>
        /// <param name="_MustHaveAll">All attributes must be there</param>
        /// <returns></returns>
        internal static List<String> dtGetBlocksWithAttribute(this Database _db, List<String> _Attributes, Boolean _MustHaveAll)
        {
            if (_MustHaveAll) return _db.dtGetBlocksWithAttribute(_Attributes);
            Dictionary<String, Boolean> _AttributeToUpperDictionary = new Dictionary<string, bool>();
            foreach (String _Att in _Attributes) { _AttributeToUpperDictionary.Add(_Att.ToUpper(), false); }

            List<String> _RetStr = new List<string>();

            using (Transaction _tr = _db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId _Id in _db.dtGetBlockTableRecords(_tr, true))
                {//_Elemente alle gefundenen Elemnte
                    BlockTableRecord _BTR = (BlockTableRecord)_tr.GetObject(_Id, OpenMode.ForRead);
                    String _Name = _BTR.Name;
                    foreach (ObjectId _InBld in _BTR)
                    {//entity ermitteln - Blockdefinition
                        Entity _En = (Entity)_tr.GetObject(_InBld, OpenMode.ForRead);
                        if (_En.GetType() == typeof(AttributeDefinition) && _AttributeToUpperDictionary.ContainsKey(((AttributeDefinition)_En).Tag.ToUpper()))
                        {//attribut-definitioon
                            _AttributeToUpperDictionary[((AttributeDefinition)_En).Tag.ToUpper()] = true;
                        }
                        _En.Close();
                    }
                    _BTR.Close();
                    Boolean _BlockHasAttribute = false;
                    foreach (String _Attribute in _Attributes)
                    {
                        if (_AttributeToUpperDictionary[_Attribute.ToUpper()]) _BlockHasAttribute = true;
                        _AttributeToUpperDictionary[_Attribute.ToUpper()] = false;
                    }
                    if (_BlockHasAttribute) _RetStr.Add(_Name);
                }
                _tr.Commit();
            }
            return _RetStr;
        }

        /// <summary>
        /// Gibt den CurrentSpace des angegebenen LayoutSpace zurück
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_om"></param>
        /// <returns></returns>
        internal static BlockTableRecord dtGetCurrentSpace(this Database _db, OpenMode _om)
        {
            BlockTable _bt = null;
            BlockTableRecord _btr = null;
            try
            {
                // Retrieve the block table from the database
                ObjectId _btId = _db.BlockTableId;
                _bt = (BlockTable)_btId.Open(OpenMode.ForRead);

                // Retrieve the paper/model space record 
                //from the block table 
                if (_db.TileMode == true)
                {
                    ObjectId _mspace = _bt[BlockTableRecord.ModelSpace];
                    _btr = (BlockTableRecord)_mspace.Open(_om);
                }
                else
                {
                    _btr = (BlockTableRecord)_bt[BlockTableRecord.PaperSpace].Open(_om);
                }
            }
            catch
            {
            }
            finally
            {
                if (_bt != null)
                {
                    // Close the block table
                    _bt.Close();
                }
            }
            return _btr;
        }

        /// <summary>
        /// Prüft ob der angergebene Block in der angegebenen Datenbank vorhanden ist
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="Blockname"></param>
        /// <returns></returns>
        internal static Boolean dtBlockExist(this Database _db, Editor _ed, String Blockname, Boolean _showMessage)
        {
            String _OutPutString = "\nBlock \"" + Blockname + "\" ";
            Boolean _Retbool = false;

            BlockTable _bt = null;
            try
            {
                // Open the Block table for read
                _bt = (BlockTable)_db.BlockTableId.Open(OpenMode.ForRead);

                // Check if the block is in the block table
                ObjectId _btrId = _bt[Blockname];
                if (!_btrId.IsNull)
                {
                    _Retbool = true;
                }
            }
            catch
            {
            }
            finally
            {
                if (_bt != null)
                {
                    // Close the block table
                    _bt.Close();
                }
            }
            if (!_Retbool) _OutPutString = _OutPutString + " NICHT ";
            _OutPutString = _OutPutString + "gefunden.";
            if (_showMessage) _ed.WriteMessage(_OutPutString);
            return _Retbool;
        }
        #endregion
        #region lW
        /// <summary>
        /// Gleicht den angegebenen Layer dem anderen Layer an
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_vonLayer"></param>
        /// <param name="_nachLayer"></param>
        internal static void dtMergeLayer(this Database _db, Transaction _tr, String _vonLayer, String _nachLayer)
        {
            _db.dtMergeLayer(_tr, _vonLayer, _nachLayer, _db.dtGetAllObjectIds(_tr));
        }
        /// <summary>
        /// Gleicht den angegebenen Layer dem anderen Layer an
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_vonLayer"></param>
        /// <param name="_nachLayer"></param>
        /// <param name="_EntityIdsForChangeLayer"></param>
        internal static void dtMergeLayer(this Database _db, Transaction _tr, String _vonLayer, String _nachLayer, ObjectIdCollection _EntityIdsForChangeLayer)
        {
            LayerTableRecord _vonLayerTableR = _db.dtGetLayerTableRecord(_tr, _vonLayer);
            _vonLayerTableR.dtLayerMergeTo(_tr, _nachLayer, _EntityIdsForChangeLayer);
            _vonLayerTableR.Close();
        }
        /// <summary>
        /// Gleicht den angegebenen Layer dem anderen Layer an
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_vonLayerId"></param>
        /// <param name="_nachLayerId"></param>
        internal static void dtMergeLayer(this Database _db, Transaction _tr, ObjectId _vonLayerId, ObjectId _nachLayerId)
        {
            _db.dtMergeLayer(_tr, _vonLayerId, _nachLayerId, _db.dtGetAllObjectIds(_tr));
        }
        /// <summary>
        /// Gleicht den angegebenen Layer dem anderen Layer an
        /// </summary>
        /// <param name="_db"></param>
        /// <param name="_vonLayerId"></param>
        /// <param name="_nachLayerId"></param>
        /// <param name="_EntityIdsForChangeLayer"></param>
        internal static void dtMergeLayer(this Database _db, Transaction _tr, ObjectId _vonLayerId, ObjectId _nachLayerId, ObjectIdCollection _EntityIdsForChangeLayer)
        {
            LayerTableRecord _vonLayerTableR = (LayerTableRecord)_tr.GetObject(_vonLayerId, OpenMode.ForRead);
            _vonLayerTableR.dtLayerMergeTo(_tr,  _nachLayerId, _EntityIdsForChangeLayer);
            _vonLayerTableR.Close();
        }

        #endregion
    }
}
