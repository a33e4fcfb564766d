/*
 * Covers the licence gate in front of the S-curve command. While a check is in progress, the
 * command only reports that. Once a check that finds no server ends, the command prints the
 * licence error. A second test starts a server executable under mono on port 8733 and waits for
 * its listening line. It then expects LizenzInfo to report no licence and the server to log a
 * query carrying this machine's name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using AcSCurve.Lizenz;
using AcSCurve.Resources;
using AcSCurve.ToolMain;
using Xunit;

namespace AcSCurve.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void AcSCurve_WaitsForTheCheck_ThenRefusesWithoutServer()
        {
            // Setting the flag by hand makes the command see a running check without contacting
            // anything.
            mInitialize._LizenzInProgress = true;
            Assert.Contains(Res.LicenseInProgress, CommandLine.Run("", () => new Commands().cmdCommand()));

            // The check clears _LizenzInProgress when it finishes, and the loop below polls that
            // flag every 20 ms.
            RenlaDexServiceClient.License.StartLicenseCheck("AcSCurve");
            while (mInitialize._LizenzInProgress) Thread.Sleep(20);

            Assert.False(mInitialize._IsLizensiert);
            Assert.Contains(String.Format(CommonRes.LicenseError, "AcSCurve"), CommandLine.Run("", () => new Commands().cmdCommand()));
        }

        [Fact]
        public void LizenzInfo_AsksTheStandInServer_NoLicence()
        {
            string _server = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CyveLio.exe");
            ProcessStartInfo _start = new ProcessStartInfo("mono", "\"" + _server + "\" 8733") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process _process = Process.Start(_start))
            {
                try
                {
                    Assert.Contains("listening", _process.StandardOutput.ReadLine());
                    Assert.Contains(String.Format(CommonRes.NoLicense, "AcSCurve"), CommandLine.Run("", () => new Commands().LizenzInfo()));
                    Assert.StartsWith("getLicenseInfoByMachineId(" + Environment.MachineName + ", AcSCurve, V14.000)", _process.StandardOutput.ReadLine());
                }
                finally { _process.Kill(); }
            }
        }
    }
}
