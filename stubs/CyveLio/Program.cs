// Stand-in for the CyveLio licence server (the real one is the vendor's and can't be had here).
// A console WCF service (BasicHttpBinding) implementing the plug-in's ICyveLio contract on 127.0.0.1.
// It always refuses: nothing is executable, no licence is activated, no licence information or key is returned.
// Usage: mono CyveLio.exe [port]   (default 8733; address http://127.0.0.1:<port>/CyveLio)
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using AcSCurve.CyveLio;

namespace CyveLioStandIn
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class RefusingCyveLio : ICyveLio
    {
        public string[] requestCompany(string _machineid) { return new string[0]; }
        public void saveCompany(int _companyID, string _name, string _ort, string _ansprechpartner, string _email, bool _doAdvertise) { }
        public void requestOffer(string _snr) { }
        public void killLicenseUsage(string _toolID, string _toolName, string _acadVersion, string _machineID, string _key) { }
        public int registerTool(string _toolName, string _acadVersion) { return 0; }
        public bool isExecutable(string _machineId, string _name, string _domain, string _os, string _key) { return false; }
        public string getActiveTestLicenseKey(string _machineId, string _key) { return ""; }
        public bool activateLicense(string _machineId, string _name, string _domain, string _os, string _key) { return false; }
        public string getUpdateLocation(int productID, string version) { return ""; }
        public bool addCompany(string _name, string _ort, string _ansprechpartner, string _email, bool _doAdvertise, string _key) { return false; }
        public Dictionary<string, string> getLicenseInfo(string _key) { return new Dictionary<string, string>(); }
        public Dictionary<string, string> getLicenseInfoByMachineId(string _machineId, string _toolName, string _acadVersion)
        {
            Console.WriteLine("getLicenseInfoByMachineId(" + _machineId + ", " + _toolName + ", " + _acadVersion + "): no licence");
            return new Dictionary<string, string>();
        }
        public Dictionary<string, string> getCompany(string _key) { return new Dictionary<string, string>(); }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string _address = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8733") + "/CyveLio";
            ServiceHost _host = new ServiceHost(new RefusingCyveLio(), new Uri(_address));
            _host.AddServiceEndpoint(typeof(ICyveLio), new BasicHttpBinding(), "");
            _host.Open();
            Console.WriteLine("CyveLio stand-in (always refuses) listening on " + _address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
