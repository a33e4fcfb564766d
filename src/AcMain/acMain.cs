using Bricscad.ApplicationServices;

namespace acMain
{
    /// <summary>
    /// Basisklasse der Tools
    /// </summary>
    internal class acMain
    {
        #region Initialisierung
        /// <summary>
        /// Setzt mInitialize._db und ._ed auf die Datenbank und den Editor der aktiven Zeichnung
        /// </summary>
        internal static void _InitActiveDocument()
        {
            Document _doc = Application.DocumentManager.MdiActiveDocument;
            AcSCurve.ToolMain.mInitialize._db = _doc.Database;
            AcSCurve.ToolMain.mInitialize._ed = _doc.Editor;
        }
        #endregion
    }
}
