using System;
using System.Collections.Generic;
using Teigha.Runtime;
using Bricscad.ApplicationServices;
using Teigha.Geometry;
using Bricscad.EditorInput;
using Teigha.Colors;
using Teigha.DatabaseServices;
using System.Windows.Forms;
using System.IO;

using AcApp = Bricscad.ApplicationServices.Application;


namespace AcSCurve
{
    class BatchTool : AcObjectExtensions.StatusDialogByLisp
    {
        internal static string _LogEntry = "";

        internal static Properties.Settings _Settings;

        /// <summary>
        /// Batchverarbeitung - Die Zeichnungen dabei im Hintergrund öffnen => Dok ist geschlossen
        /// </summary>
        /// <param name="_SAVEDRAWING">optional. False (default) bedeutet, die Zeichnung nur zum lesen zu öffnen => ReadOnly - False bedeutet FileShare.Read. True heißt Dokument öffnen und speichern (Achtung Sichern)</param>
        public static void RunToolBatch(bool _SAVEDRAWING = false)
        { 
            _Settings = Properties.Settings.Default; //Settings einlesen   

            frmsExtensions.DirectorySelector _frmDirectorySelector = new frmsExtensions.DirectorySelector();
            if (_frmDirectorySelector.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            { 
                string _LogPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\AcSCurve_LOG_" + DateTime.Now.ToLongDateString().Replace(".", "") + "_" + DateTime.Now.ToLongTimeString().Replace(":", "") + ".txt";
                StreamWriter _sw = new StreamWriter(_LogPath);

                List<string> _DwgFiles = _frmDirectorySelector.DwgFiles;

                SD_Initialize(_ToolName,"Was wird gemacht", "Zeichnungen");
                foreach (string _dwgFullPath in _DwgFiles)
                {
                    SD_AddItem(_dwgFullPath);
                }

                foreach (string _dwgFullPath in _DwgFiles)
                {
                    _LogEntry = _dwgFullPath;

                    Database _selectedDB = new Database(false, false); //Neue Zeichnungsinstanz   
                    bool _HasError = false;
                    try //Reading the file:
                    {
                        _selectedDB.ReadDwgFile(_dwgFullPath, _SAVEDRAWING ? FileShare.ReadWrite : FileShare.Read, true, ""); //end reading
                        //If this crashes, the database does not exist in Memory so the following steps should not be done
                        try //Working in Database
                        {
                            //Arbeiten in der Zeichnung
                            BatchWork(_selectedDB, _dwgFullPath);

                        }
                        catch (System.Exception ex)
                        {
                            _LogEntry += "\t*ERROR*[002]: " + ex.Message;
                            _HasError = true;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        _LogEntry += "\t*ERROR*[001]: " + ex.Message;
                        _HasError = true;
                    }
                    finally
                    {
                        //Only necessary if the drawing is to be saved (and was read and worked without error)
                        if (_SAVEDRAWING && !_HasError)
                        {
                            try
                            {
                                _selectedDB.SaveAs(_dwgFullPath, DwgVersion.Current);
                            }
                            catch (System.Exception ex)
                            {
                                _LogEntry += "\t*ERROR*[003]: " + ex.Message;
                                _HasError = true;
                            }
                        }

                        _selectedDB.CloseInput(true); //prvent file is open
                        _selectedDB.Dispose(); //This doesnt really close the file, this has to be done by close input because the Read versions keeps file accessible
                        _sw.WriteLine(_LogEntry);
                    }

                    SD_PerformStep(_HasError);

                }

                SD_Close(true);
                _sw.Close();
                _sw.Dispose();

            }
        }

        /// <summary>
        /// Batchverarbeitungs Routine/Code. Erhält Zeichnungsdatenbank und Pfad
        /// </summary>
        /// <param name="_selectedDB"></param>
        /// <param name="_dwgFullPath"></param>
        /// <returns></returns>
        private static bool BatchWork(Database _selectedDB, string _dwgFullPath)
        {
            bool _HasError = false;

            try
            {
                Tool.RunTool(_selectedDB);
            }
            catch (System.Exception ex)
            {
                _LogEntry += "\t*ERROR*[W01]: " + ex.Message;
                _HasError = true;
            }

            return _HasError;
        }

        /// <summary>
        /// Batchverarbeitung mit echt geöffneten Zeichnungen
        /// </summary>
        /// <param name="_SAVEDRAWING">optional. False (default) bedeutet, die Zeichnung nur zu öffnen und wieder zu schließen. True heißt Dokument öffnen und speichern (Achtung Sichern)</param>
        public static void RunToolBatchReallyOpenDocument(bool _SAVEDRAWING = false)
        {
            String _StartupCommand=AcApp.DocumentManager.MdiActiveDocument.CommandInProgress;

            frmsExtensions.DirectorySelector _frmDirectorySelector = new frmsExtensions.DirectorySelector("Zeichnungsverzeichnis wählen","Zeichnungen die bearbeitet werden sollen:");
            if (_frmDirectorySelector.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string _LogPath = _frmDirectorySelector.SelectedPath;
                _LogPath += (_LogPath.EndsWith("\\") ? "" : "\\");
                _LogPath += "AcSCurve_LOG_" + DateTime.Now.ToLongDateString().Replace(".", "") +"_" + DateTime.Now.ToLongTimeString().Replace(":", "") + ".txt";

                StreamWriter _sw = new StreamWriter(_LogPath);

                List<string> _DwgFiles = _frmDirectorySelector.DwgFiles;

                SD_Initialize(_ToolName, "Was wird gemacht", "Zeichnungen");
                foreach (string _dwgFullPath in _DwgFiles)
                {
                    SD_AddItem(_dwgFullPath);
                }

                //Event anhängen, um neu geöffnete Zeichnungen zu "neutralisieren"
                AcApp.DocumentManager.DocumentCreated += new DocumentCollectionEventHandler(DocumentManager_DocumentCreated);

                bool _HasError;
                foreach (string _dwgFullPath in _DwgFiles)
                {
                    _HasError = false;

                    try
                    {
                        _LogEntry = _dwgFullPath;

                        //Zeichnung öffnen
                        Document _OpenedDoc = AcApp.DocumentManager.Open(_dwgFullPath, false, "");

                        foreach (Document _doc in AcApp.DocumentManager)
                        {
                            if (_doc == _OpenedDoc && _doc.CommandInProgress.ToUpper() != _StartupCommand)
                            {
                                _doc.PushDbmod();
                                if (_SAVEDRAWING)
                                {
                                    _doc.SendStringToExecute("(Command \"_.QSAVE\" \"_.CLOSE\") ", false, true, true);
                                }
                                else
                                {
                                    _doc.SendStringToExecute("(Command \"_.CLOSE\") ", false, true, true);
                                }
                            }
                        }
                    }
                    catch
                    {
                        _HasError = true;
                    }

                    SD_PerformStep(_HasError);

                }

                //Event entfernen, um neu geöffnete Zeichnungen zu "neutralisieren"
                AcApp.DocumentManager.DocumentCreated -= new DocumentCollectionEventHandler(DocumentManager_DocumentCreated);

                SD_Close(true);
                _sw.Close();
                _sw.Dispose();

            }
        }

        /// <summary>
        /// Eventhandler für neu geöffnete Zeichnungen
        /// </summary>
        private static void DocumentManager_DocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            e.Document.TryGetDatabase();
        }
    }
}
