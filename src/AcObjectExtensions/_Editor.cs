using System;
using System.Collections.Generic;
using System.Linq;
using Bricscad.EditorInput;

namespace AcObjectExtensions
{
    internal static class _Editor
    {
        #region Benutzereingaben
        /// <summary>
        /// Fordert zur Wahl eines Objekts auf (wie AutoLISP entsel), nur Objekte der erlaubten Klassen werden angenommen;
        /// bei anderen Objekten erscheint eine Meldung und es wird erneut gefragt.
        /// </summary>
        /// <param name="_ed">Editor der Zeichnung</param>
        /// <param name="_Message">Aufforderung in der Befehlszeile</param>
        /// <param name="_AllowedTypes">erlaubte Klassen (genau diese, ohne abgeleitete)</param>
        /// <returns>Ergebnis mit Status, ObjectId und PickedPoint</returns>
        internal static PromptEntityResult dtEntsel(Editor _ed, string _Message, List<Type> _AllowedTypes)
        {
            PromptEntityOptions _Options = new PromptEntityOptions(_Message);
            _Options.SetRejectMessage("\nNur " + string.Join(", ", _AllowedTypes.Select(_t => _t.Name)) + " erlaubt!");
            foreach (Type _Type in _AllowedTypes)
            {
                _Options.AddAllowedClass(_Type, true);
            }
            return _ed.GetEntity(_Options);
        }
        /// <summary>
        /// Fordert zur Eingabe einer Zahl auf, leere Eingabe übernimmt den Vorgabewert
        /// </summary>
        /// <param name="_ed">Editor der Zeichnung</param>
        /// <param name="_Message">Aufforderung in der Befehlszeile</param>
        /// <param name="_DefaultValue">Vorgabewert</param>
        /// <param name="_AllowNegative">negative Zahlen erlaubt</param>
        /// <param name="_AllowZero">0 erlaubt</param>
        /// <returns>Ergebnis mit Status und Value</returns>
        internal static PromptDoubleResult dtGetDouble(Editor _ed, string _Message, double _DefaultValue, bool _AllowNegative, bool _AllowZero)
        {
            PromptDoubleOptions _Options = new PromptDoubleOptions(_Message);
            _Options.DefaultValue = _DefaultValue;
            _Options.UseDefaultValue = true;
            _Options.AllowNegative = _AllowNegative;
            _Options.AllowZero = _AllowZero;
            return _ed.GetDouble(_Options);
        }
        #endregion
    }
}
