using System;
using System.Globalization;
using System.IO;
using System.Threading;
using AcSCurve.Resources;
using AcSCurve.ToolMain;
using Bricscad.ApplicationServices;
using Microsoft.Win32;
using Teigha.DatabaseServices;
using Xunit;

namespace AcSCurve.Tests
{
    public class StartTests
    {
        [Fact]
        public void Initialize_LoadsInGerman_WritesLoadMessagesAndDemandLoading_UnregisterRemovesIt()
        {
            string _dwg = Path.Combine(Path.GetTempPath(), "AcSCurve_Start.dwg");
            using (Database _db = new Database(true, true)) _db.SaveAs(_dwg, DwgVersion.Current);
            Document _doc = Application.DocumentManager.Open(_dwg, false, "");
            CultureInfo _ui = Thread.CurrentThread.CurrentUICulture;
            TextWriter _stdout = Console.Out;
            StringWriter _out = new StringWriter();
            Console.SetOut(_out);
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                new mInitialize().Initialize();
                while (mInitialize._LizenzInProgress) Thread.Sleep(20);

                Assert.Equal("de-DE", Res.Culture.Name);
                Assert.Same(_doc.Editor, mInitialize._ed);
                Assert.Contains("-> cmdAcSCurve (activates AcSCurveShortKey): \"cmdAcSCurve\"", _out.ToString());
                Assert.Contains("-> cmdAcSCurveUnregister (Remove AcSCurve from registry): \"cmdAcSCurveUnregister\"", _out.ToString());
                using (RegistryKey _key = Registry.CurrentUser.OpenSubKey(RegistryUpdate.AppKeyName + "\\Commands"))
                    Assert.Equal("_AcSCurve", _key.GetValue("_AcSCurve"));

                new Commands().UNREGISTER();
                Assert.Null(Registry.CurrentUser.OpenSubKey(RegistryUpdate.AppKeyName));
            }
            finally
            {
                Console.SetOut(_stdout);
                Thread.CurrentThread.CurrentUICulture = _ui;
            }
        }
    }
}
