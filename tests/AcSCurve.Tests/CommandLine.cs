using System;
using System.IO;
using Bricscad.ApplicationServices;

namespace AcSCurve.Tests
{
    /// <summary>
    /// Die Befehlszeile des Stand-ins: Antworten auf Console.In, Meldungen auf Console.Out
    /// </summary>
    internal static class CommandLine
    {
        /// <summary>
        /// Führt _Action aus, beantwortet ihre Eingabeaufforderungen mit _Input und liefert, was sie geschrieben hat
        /// </summary>
        internal static string Run(string _Input, Action _Action)
        {
            TextReader _In = Console.In;
            TextWriter _Out = Console.Out;
            StringWriter _Written = new StringWriter();
            Console.SetIn(new StringReader(_Input));
            Console.SetOut(_Written);
            try { _Action(); }
            finally
            {
                Console.SetIn(_In);
                Console.SetOut(_Out);
            }
            return _Written.ToString();
        }

        /// <summary>
        /// Öffnet eine Zeichnung im Textformat des Stand-ins als aktives Dokument
        /// </summary>
        internal static Document Open(string _Drawing)
        {
            string _Path = Path.Combine(Path.GetTempPath(), "AcSCurveTests_" + Guid.NewGuid().ToString("N") + ".dwg");
            File.WriteAllText(_Path, _Drawing);
            return Application.DocumentManager.Open(_Path, false, "");
        }
    }
}
