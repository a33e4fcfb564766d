/*
 * Copies Teigha object-id collections into new dictionaries and lists without changing the inputs.
 */
using System;
using System.Collections.Generic;
using Teigha.DatabaseServices;
using Teigha.Geometry;

namespace AcObjectExtensions
{
    static class _HelperExtensions
    {
        internal static Dictionary<string, ObjectId> dtKeyToUpper(this Dictionary<string, ObjectId> _InputDictionary)
        {
            Dictionary<string, ObjectId> dicRet = new Dictionary<string, ObjectId>();

            foreach (KeyValuePair<string, ObjectId> dicValue in _InputDictionary)
            {
                // Uppercasing uses the current culture; keys differing only by case, such as
                // "Wall" and "WALL", collide here and Add throws.
                dicRet.Add(dicValue.Key.ToUpper(), dicValue.Value);
            }

            return dicRet;
        }

        internal static List<ObjectId> dtToList(this ObjectIdCollection _oids)
        {
            List<ObjectId> lstRet = new List<ObjectId>();
            // Ids keep the collection's enumeration order; an empty collection yields an empty
            // list.
            foreach (ObjectId oid in _oids)
            {
                lstRet.Add(oid);
            }
            return lstRet;
        }
    }

}
