using Bricscad.ApplicationServices;

namespace AcMain
{
    internal static class ErrorHandler
    {
        #region Fehlerausgabe
        /// <summary>
        /// Schreibt die Fehlermeldung in die Befehlszeile der aktiven Zeichnung
        /// </summary>
        /// <param name="_ex">aufgetretener Fehler</param>
        internal static void PrintError(System.Exception _ex)
        {
            Document _doc = Application.DocumentManager.MdiActiveDocument;
            if (_doc != null)
                _doc.Editor.WriteMessage("\n" + _ex.Message.TrimStart('\n'));
        }
        #endregion
    }
}
