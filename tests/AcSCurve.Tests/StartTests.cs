/*
 * Runs mInitialize.Initialize on a freshly opened document with the UI culture set to German. It
 * checks that the resource culture follows the UI culture, the document's editor is captured, load
 * messages for both commands are written and a command entry is created under the application's
 * registry key. UNREGISTER must then remove the whole key. The original UI culture is restored in
 * finally so later tests run unchanged.
 */
using System;
using System.Globalization;
using System.Threading;
using AcSCurve.Resources;
using AcSCurve.ToolMain;
using Bricscad.ApplicationServices;
using Microsoft.Win32;
using Xunit;

namespace AcSCurve.Tests
{
    public class StartTests
    {
        [Fact]
        public void Initialize_LoadsInGerman_WritesLoadMessagesAndDemandLoading_UnregisterRemovesIt()
        {
            Document _doc = CommandLine.Open("");
            CultureInfo _ui = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                // Initialize leaves a licence check running, so the test waits for the shared flag
                // to clear before asserting.
                string _out = CommandLine.Run("", () => new mInitialize().Initialize());
                while (mInitialize._LizenzInProgress) Thread.Sleep(20);

                Assert.Equal("de-DE", Res.Culture.Name);
                Assert.Same(_doc.Editor, mInitialize._ed);
                Assert.Contains("-> cmdAcSCurve (activates AcSCurveShortKey): \"cmdAcSCurve\"", _out);
                Assert.Contains("-> cmdAcSCurveUnregister (Remove AcSCurve from registry): \"cmdAcSCurveUnregister\"", _out);
                using (RegistryKey _key = Registry.CurrentUser.OpenSubKey(RegistryUpdate.AppKeyName + "\\Commands"))
                    Assert.Equal("_AcSCurve", _key.GetValue("_AcSCurve"));

                new Commands().UNREGISTER();
                Assert.Null(Registry.CurrentUser.OpenSubKey(RegistryUpdate.AppKeyName));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = _ui;
            }
        }
    }
}
