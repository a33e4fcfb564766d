using System.Collections.Generic;
using Teigha.DatabaseServices;

namespace AcObjectExtensions
{
    internal static class Helper
    {
        #region Plotten
        /// <summary>
        /// Liefert die Namen der Plotgeräte; lädt damit zugleich die Geräteliste des PlotSettingsValidator,
        /// die vor dem Setzen von Plotkonfigurationen geladen sein muss.
        /// </summary>
        /// <returns>Namen der Plotgeräte</returns>
        internal static List<string> GetPrinters()
        {
            List<string> _Printers = new List<string>();
            foreach (string _Name in PlotSettingsValidator.Current.GetPlotDeviceList())
            {
                _Printers.Add(_Name);
            }
            return _Printers;
        }
        /// <summary>
        /// Liefert die Namen der Plotstiltabellen; lädt damit zugleich die Liste des PlotSettingsValidator.
        /// </summary>
        /// <returns>Namen der Plotstiltabellen</returns>
        internal static List<string> GetPlotStyleSheets()
        {
            List<string> _StyleSheets = new List<string>();
            foreach (string _Name in PlotSettingsValidator.Current.GetPlotStyleSheetList())
            {
                _StyleSheets.Add(_Name);
            }
            return _StyleSheets;
        }
        #endregion
    }
}
