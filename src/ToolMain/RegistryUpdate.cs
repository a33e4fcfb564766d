using System.Reflection;

using Microsoft.Win32;
using Teigha.DatabaseServices;
using Teigha.Runtime;

namespace AcSCurve.ToolMain
{
    /// <summary>
    /// Eintrag des PlugIns für das Laden bei Bedarf (Demand Loading) unter dem Produktschlüssel von BricsCAD
    /// </summary>
    internal static class RegistryUpdate
    {
        /// <summary>
        /// Schlüssel der Anwendung: HKCU\[RegistryProductRootKey]\Applications\AcSCurve
        /// </summary>
        internal static string AppKeyName
        {
            get { return HostApplicationServices.Current.RegistryProductRootKey + "\\Applications\\AcSCurve"; }
        }

        /// <summary>
        /// Schreibt den Eintrag: Lader, Beschreibung, Ladeverhalten und die Befehle
        /// </summary>
        internal static void RegisterForDemandLoading()
        {
            using (RegistryKey _appKey = Registry.CurrentUser.CreateSubKey(AppKeyName))
            {
                _appKey.SetValue("DESCRIPTION", "AcSCurve", RegistryValueKind.String);
                _appKey.SetValue("LOADCTRLS", 12, RegistryValueKind.DWord); //4 = beim Aufruf eines Befehls, 8 = auf Anforderung
                _appKey.SetValue("LOADER", Assembly.GetExecutingAssembly().Location, RegistryValueKind.String);
                _appKey.SetValue("MANAGED", 1, RegistryValueKind.DWord);

                using (RegistryKey _cmdKey = _appKey.CreateSubKey("Commands"))
                {
                    foreach (MethodInfo _method in typeof(Commands).GetMethods())
                    {
                        foreach (CommandMethodAttribute _cmd in _method.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                        {
                            _cmdKey.SetValue(_cmd.GlobalName, _cmd.GlobalName, RegistryValueKind.String);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entfernt den Eintrag wieder
        /// </summary>
        internal static void UnregisterForDemandLoading()
        {
            Registry.CurrentUser.DeleteSubKeyTree(AppKeyName, false);
        }
    }
}
