using System;

using Teigha.Geometry;

using Teigha.DatabaseServices;
using Teigha.Runtime;
using AcObjectExtensions;
using AcSCurve.Properties;

using Bricscad.ApplicationServices;
using Bricscad.EditorInput;

[assembly: ExtensionApplication(typeof(AcSCurve.ToolMain.mInitialize))]

namespace AcSCurve.ToolMain
{
    public static class AutoCADversion { public const string Version = "V14.000"; }

    /// <summary>
    /// Einstiegspunkt des PlugIns: BricsCAD ruft beim Laden Initialize auf
    /// </summary>
    public class mInitialize : IExtensionApplication
    {
        #region Felder
        /// <summary>
        /// Datenbank der aktiven Zeichnung
        /// </summary>
        internal static Database _db;
        /// <summary>
        /// Editor der aktiven Zeichnung
        /// </summary>
        internal static Editor _ed;
        /// <summary>
        /// True, solange die Lizenzprüfung läuft
        /// </summary>
        internal static bool _LizenzInProgress = false;
        /// <summary>
        /// Ergebnis der Lizenzprüfung
        /// </summary>
        internal static bool _IsLizensiert = false;
        #endregion

        #region IExtensionApplication
        public void Initialize()
        {
            LanguageHandling.SetCurrentLanguageRessources();

            acMain.acMain._InitActiveDocument();

            RegistryUpdate.RegisterForDemandLoading();

            foreach (CommandInfo _cmd in GetCommands())
            {
                _ed.WriteMessage("\n" + _cmd.LoadMessage);
            }

            AcSCurve.RenlaDexServiceClient.License.StartLicenseCheck("AcSCurve");
        }

        public void Terminate()
        {
        }
        #endregion

        /// <summary>
        /// Die Befehle des PlugIns mit ihren lokalisierten Namen und Beschreibungen
        /// </summary>
        internal static CommandInfo[] GetCommands()
        {
            return new CommandInfo[]
            {
                new CommandInfo(commands.cmdAcSCurve, commands.cmdAcSCurve_Description, false),
                new CommandInfo(commands.cmdAcSCurveBatch, commands.cmdAcSCurveBatch_Description, false),
                new CommandInfo(commands.cmdAcSCurveUnregister, commands.cmdAcSCurveUnregister_Description, false)
            };
        }
    }
}
