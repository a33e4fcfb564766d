/*
 * Runs BatchTool.RunToolBatch end to end on a temporary folder holding three .dwg files: two
 * contain a one-line drawing in the host's text format, and one contains plain text. A WinForms
 * timer waits for the directory dialog to appear. It then types the folder into the dialog,
 * records how many drawings the dialog lists and presses the accept button. Meanwhile,
 * CommandLine.Run supplies empty console input. Afterwards the newest log file next to the tool
 * assembly is read and deleted, and its lines must follow the three paths in order, with an error
 * only on the third. The test runs once without saving and once with saving.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

using AcApp = Bricscad.ApplicationServices.Application;

namespace AcSCurve.Tests
{
    public class BatchTests
    {
        /// <summary>
        /// Batch (hinter der Lizenzabfrage): Verzeichnis im DirectorySelector wählen, jede Zeichnung lesen und bearbeiten,
        /// Log schreiben. Ohne Eingaben bricht jede Auswahl ab (kein Fehler); die defekte Datei ist nicht lesbar ([001])
        /// und wird auch beim Sichern nicht überschrieben.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RunToolBatch_ListetLiestUndProtokolliertJedeZeichnung(bool _SAVEDRAWING)
        {
            // A fresh folder named from a GUID keeps leftovers from earlier runs out of the
            // listing, which must count exactly three drawings.
            string _dir = Path.Combine(Path.GetTempPath(), "AcSCurveBatch_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            string[] _dwgs = { Path.Combine(_dir, "a.dwg"), Path.Combine(_dir, "b.dwg"), Path.Combine(_dir, "c.dwg") };
            File.WriteAllText(_dwgs[0], "LINE;0;256;0,0,0;10,0,0\n");
            File.WriteAllText(_dwgs[1], "LINE;0;256;0,0,0;10,0,0\n");
            File.WriteAllText(_dwgs[2], "keine Zeichnung");

            // Opening the first drawing gives the batch an active document, whose database and
            // editor are stored in mInitialize's static fields before the run.
            var _doc = AcApp.DocumentManager.Open(_dwgs[0], false, "");
            ToolMain.mInitialize._db = _doc.Database;
            ToolMain.mInitialize._ed = _doc.Editor;

            // Den Dialog wie ein Anwender bedienen: Verzeichnis eintippen, OK
            int _listed = -1;
            // RunToolBatch does not return while the dialog is open, so the dialog can only be
            // driven from timer ticks handled by the message loop it runs.
            Timer _timer = new Timer { Interval = 100 };
            _timer.Tick += (s, e) =>
            {
                // Until the dialog exists, each tick returns early and polling continues every 100
                // ms.
                frmsExtensions.DirectorySelector _ds = Application.OpenForms.OfType<frmsExtensions.DirectorySelector>().FirstOrDefault();
                if (_ds == null) return;
                // Stopping first keeps a later tick from acting on the dialog a second time after
                // the click.
                _timer.Stop();
                // The text box sits one level down inside a container control, and Single fails
                // the test unless there is exactly one.
                _ds.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<TextBox>().Single().Text = _dir;
                // This is read before the click, so it counts what the dialog listed for the typed
                // folder: three files, including the unreadable one.
                _listed = _ds.DwgFiles.Count;
                ((Button)_ds.AcceptButton).PerformClick();
            };

            string _logPrefix = Path.GetDirectoryName(typeof(BatchTool).Assembly.Location) + "\\AcSCurve_LOG_";
            _timer.Start();
            CommandLine.Run("", () => BatchTool.RunToolBatch(_SAVEDRAWING));
            _timer.Dispose();

            // Older logs with the same prefix may exist, so ordering by last write time and taking
            // the last one picks this run's log.
            string _log = Directory.GetFiles(Path.GetDirectoryName(_logPrefix), Path.GetFileName(_logPrefix) + "*.txt").OrderBy(File.GetLastWriteTime).Last();
            string[] _lines = File.ReadAllLines(_log);
            File.Delete(_log);
            // The file is read before the folder is deleted, so the test can confirm that saving
            // did not rewrite the broken file.
            string _defekt = File.ReadAllText(_dwgs[2]);
            Directory.Delete(_dir, true);

            Assert.Equal(3, _listed);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == BatchTool._ToolName);
            // Each log line starts with the drawing path before a tab, and the order must be a, b,
            // c.
            Assert.Equal(_dwgs, _lines.Select(l => l.Split('\t')[0]));
            Assert.DoesNotContain("*ERROR*", _lines[0]);
            Assert.DoesNotContain("*ERROR*", _lines[1]);
            Assert.Contains("*ERROR*[001]", _lines[2]);
            Assert.Equal("keine Zeichnung", _defekt);
        }
    }
}
