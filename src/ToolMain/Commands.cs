/*
 * Registers the plugin's editor commands: one removes its demand-loading registration, one shows
 * license information, and two run the tool, either on the current drawing or as a batch over
 * drawings chosen in a directory dialog. Both tool commands check the license state in the same
 * order: while mInitialize._LizenzInProgress is set they only show an alert, otherwise they run
 * only when mInitialize._IsLizensiert is true and show a license error if not.
 */
using Teigha.Runtime;
using Bricscad.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Geometry;

using AcApp = Bricscad.ApplicationServices.Application;

namespace AcSCurve.ToolMain
{
    /// <summary>
    /// Defines the commands of this plugin for use within AutoCAD.
    /// </summary>
    public class Commands
    {
        #region Commands

        /// <summary>
        /// This command runs when unregistering the plugin
        /// </summary>
        [CommandMethod("AcSCurve", "_Unregister-AcSCurve", "cmdAcSCurveUnregister", CommandFlags.Modal)]
        public void UNREGISTER()
        {
            RegistryUpdate.UnregisterForDemandLoading();
            return;
        }

        [CommandMethod("LizenzInfo-AcSCurve")]
        public void LizenzInfo()
        { 
            AcSCurve.RenlaDexServiceClient.License.showLicenseInfo("AcSCurve");
        }

        [CommandMethod("AcSCurve", "_AcSCurve", "cmdAcSCurve", CommandFlags.Modal)]
        public void cmdCommand()
        {
            // Checking in-progress first means a pending license check shows the alert, not a
            // license error.
            if (mInitialize._LizenzInProgress)
            {
                AcApp.ShowAlertDialog("AcSCurve" + "\n" + Resources.Res.LicenseInProgress);
            }
            else
            {
                if (mInitialize._IsLizensiert)
                {
                    Tool.RunTool(false, false);
                }
                else
                {
                    AcSCurve.RenlaDexServiceClient.License.showLicenseError("AcSCurve");
                }
            }
        }

        [CommandMethod("AcSCurve", "_AcSCurveBatch", "cmdAcSCurveBatch", CommandFlags.Modal)]
        public void cmdCommandBatch()
        {
            if (mInitialize._LizenzInProgress)
            {
                AcApp.ShowAlertDialog("AcSCurve" + "\n" + Resources.Res.LicenseInProgress);
            }
            else
            {
                if (mInitialize._IsLizensiert)
                {
                    // With the default argument, each drawing is read in the background with
                    // FileShare.Read and never saved.
                    BatchTool.RunToolBatch();
                }
                else
                {
                    AcSCurve.RenlaDexServiceClient.License.showLicenseError("AcSCurve");
                }
            }
        }

        #endregion //COMMANDS
    }
}
