// Example host: does BricsCAD's part and no more, on the stand-in of stubs/BricsCAD.
// Opens a drawing (the stand-in's text format) as the active document, loads AcSCurve.dll, calls Initialize,
// then reads command names from standard input and invokes the matching [CommandMethod], known under its global
// name and under its localized name from the plug-in's resources, as BricsCAD knows it; the following lines
// answer its prompts. At the end of input it saves the drawing and prints its entities.
// Usage: mono AcSCurveHost.exe drawing.dwg < session.txt
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Bricscad.ApplicationServices;
using Teigha.DatabaseServices;
using Teigha.Runtime;

namespace AcSCurveHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            string _dwg = Path.GetFullPath(args[0]);
            Document _doc = Application.DocumentManager.Open(_dwg, false, "");

            Assembly _plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AcSCurve.dll"));
            ExtensionApplicationAttribute _app = (ExtensionApplicationAttribute)_plugin.GetCustomAttribute(typeof(ExtensionApplicationAttribute));
            ((IExtensionApplication)Activator.CreateInstance(_app.Type)).Initialize();

            var _resources = _plugin.GetManifestResourceNames().Where(_res => _res.EndsWith(".resources"))
                .Select(_res => new ResourceManager(_res.Substring(0, _res.Length - ".resources".Length), _plugin)).ToList();
            var _commands = (from _type in _plugin.GetTypes()
                             from _method in _type.GetMethods()
                             from CommandMethodAttribute _cmd in _method.GetCustomAttributes(typeof(CommandMethodAttribute), false)
                             let _localName = _cmd.LocalizedNameId == null ? null : _resources.Select(_rm => _rm.GetString(_cmd.LocalizedNameId)).FirstOrDefault(_name => _name != null)
                             select new { _names = new[] { _cmd.GlobalName.TrimStart('_'), _localName }, _method }).ToList();

            string _line;
            while ((_line = Console.ReadLine()) != null)
            {
                if (_line.Trim() == "") continue;
                Console.WriteLine("\nBefehl: " + _line);
                var _match = _commands.FirstOrDefault(_c => _c._names.Contains(_line.Trim().TrimStart('_'), StringComparer.OrdinalIgnoreCase));
                if (_match == null)
                {
                    Console.WriteLine("Unbekannter Befehl \"" + _line.Trim() + "\".");
                    continue;
                }
                try
                {
                    _match._method.Invoke(_match._method.IsStatic ? null : Activator.CreateInstance(_match._method.DeclaringType), null);
                }
                catch (TargetInvocationException _ex)
                {
                    Console.WriteLine("\n; Fehler: " + _ex.InnerException.Message);
                }
            }

            _doc.Database.SaveAs(_dwg, DwgVersion.Current);
            Console.WriteLine("\n" + _dwg + ":");
            Console.Write(File.ReadAllText(_dwg));
        }
    }
}
