/*
 * Reads symbol tables within a transaction. Single records or ids are looked up by name, and a
 * failed lookup gives null or ObjectId.Null. Name-to-id dictionaries can leave out, or keep only,
 * names containing '|', the mark of xref-dependent names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.BoundaryRepresentation;

namespace AcObjectExtensions
{
    internal static class _SystemTable
    {
        /// <summary>
        /// Opens the record for write. An unknown name or any other failure returns null.
        /// </summary>
        internal static SymbolTableRecord dtGetTableRecord( this SymbolTable _lt, Transaction _tr, String _Name)
        {
            SymbolTableRecord _TableRecord = null;
            try
            {
                _TableRecord = (SymbolTableRecord)_tr.GetObject(_lt[_Name], OpenMode.ForWrite);
            }
            catch
            {

            }
            return _TableRecord;
        }

        internal static ObjectId dtGetTableRecordId(this SymbolTable _lt, Transaction _tr, String _Name)
        {
            ObjectId _TableRecordId = ObjectId.Null;
            try
            {
                _TableRecordId = _lt[_Name];
            }
            catch
            {

            }
            return _TableRecordId;
        }

        internal static Dictionary<String, ObjectId> dtGetLayerTableRecord(this SymbolTable _lt, Transaction _tr)
        {
            // These flags keep every record of whatever table this is called on.
            return _lt.dtGetTableRecord(_tr, true, false);
        }

        internal static Dictionary<String, ObjectId> dtGetTableRecord(this SymbolTable _lt, Transaction _tr, bool _OhneXRefLayer)
        {
            return _lt.dtGetTableRecord(_tr, !_OhneXRefLayer, false);
        }

        /// <summary>
        /// With _IncludeXRefLayers true and _OnlyXRefLayers false every name is kept, and with both
        /// true only names containing '|'. With _IncludeXRefLayers false only names without '|' are
        /// kept, whatever _OnlyXRefLayers is.
        /// </summary>
        internal static Dictionary<String, ObjectId> dtGetTableRecord(this SymbolTable _lt, Transaction _tr, bool _IncludeXRefLayers, bool _OnlyXRefLayers)
        {
            Dictionary<String, ObjectId> _TableRecords = new Dictionary<String, ObjectId>();
            foreach (ObjectId _id in _lt)
            {
                SymbolTableRecord _TableRecord = (SymbolTableRecord)_tr.GetObject(_id, OpenMode.ForRead);

                if (_IncludeXRefLayers && !_OnlyXRefLayers || (!_IncludeXRefLayers && !_TableRecord.Name.Contains("|") || (_IncludeXRefLayers && _OnlyXRefLayers && _TableRecord.Name.Contains("|"))))
                    _TableRecords.Add(_TableRecord.Name, _id);

                _TableRecord.Close();
            }
            return _TableRecords;
        }

        /// <summary>
        /// Maps every record's name to its id, with no filtering.
        /// </summary>
        internal static Dictionary<String, ObjectId> dtGetTableRecords(this SymbolTable _lt, Transaction _tr)
        {
            Dictionary<String, ObjectId> _TableRecords = new Dictionary<String, ObjectId>();
            foreach (ObjectId _id in _lt)
            {
                SymbolTableRecord _TableRecord = (SymbolTableRecord)_tr.GetObject(_id, OpenMode.ForRead);
                _TableRecords.Add(_TableRecord.Name, _id);
                _TableRecord.Close();
            }
            return _TableRecords;
        }


    }
}
